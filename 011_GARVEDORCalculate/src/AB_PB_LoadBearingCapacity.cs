using System.Collections.Generic;

namespace GARVEDOR.Calculate {
    public class AB_PB_LoadBearingCapacity : LoadBearingCapacity {

        #region SetCalculationData
        /// <summary>
        /// Этот метод используется в расчетах, записывает данные фактических нагрузок в Capacity
        /// </summary>
        /// <param name="frkj1">Характерное значение несущей способности анкера в дереве 1</param>
        /// <param name="frkj2">Характерное значение несущей способности анкера в дереве 2</param>
        /// <param name="frdj1">Расчетное значение несущей способности анкера в дереве 1</param>
        /// <param name="frdj2">Расчетное значение несущей способности анкера в дереве 2</param>
        internal void SetCalculationData(List<double> frkj1, List<double> frkj2, List<double> frdj1, List<double> frdj2) {
            this.frkj1 = frkj1;
            this.frkj2 = frkj2;
            this.frdj1 = frdj1;
            this.frdj2 = frdj2;
        }
        #endregion
        #region SetResult
        /// <summary>
        /// Этот метод используется в расчетах, записывает итоговые значени Capacity
        /// </summary>
        /// <param name="frdj">Расчетное значение несущей способности соединения</param>
        internal void SetResult(List<double> frdj) {
            this.frdj = frdj;
        }
        #endregion

        /// <summary>
        /// Характерное значение несущей способности анкера в дереве 1
        /// </summary>
        public List<double> frkj1;
        /// <summary>
        /// Характерное значение несущей способности анкера в дереве 2 
        /// </summary>
        public List<double> frkj2;
        /// <summary>
        /// Расчетное значение несущей способности анкера в дереве 1 
        /// </summary>
        public List<double> frdj1;
        /// <summary>
        /// Расчетное значение несущей способности анкера в дереве 2 
        /// </summary>
        public List<double> frdj2;
        /// <summary>
        /// массив минимальных frdj(1/2)
        /// </summary>
        public List<double> frdj;
    }
}
