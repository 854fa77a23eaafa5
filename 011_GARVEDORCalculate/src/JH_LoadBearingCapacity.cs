namespace GARVEDOR.Calculate {
    public class JH_LoadBearingCapacity : LoadBearingCapacity {

        #region SetCalculationData
        /// <summary>
        /// Этот метод используется в расчетах, записывает данные фактических нагрузок в Capacity
        /// </summary>
        /// <param name="fvrk1j">Характерное значение несущей способности анкера в дереве 1</param>
        /// <param name="fvrk2j">Характерное значение несущей способности анкера в дереве 2</param>
        /// <param name="fvrd1j">Расчетное значение несущей способности анкера в дереве 1</param>
        /// <param name="fvrd2j">Расчетное значение несущей способности анкера в дереве 2</param>
        internal void SetCalculationData(double fvrk1j, double fvrk2j, double fvrd1j, double fvrd2j) {
            this.fvrk1j = fvrk1j;
            this.fvrk2j = fvrk2j;
            this.fvrd1j = fvrd1j;
            this.fvrd2j = fvrd2j;
        }
        #endregion
        #region SetResult
        /// <summary>
        /// Этот метод используется в расчетах, записывает итоговые значени Capacity
        /// </summary>
        /// <param name="fvrdj">Расчетное значение несущей способности соединения</param>
        internal void SetResult(double fvrdj) {
            this.fvrdj = fvrdj;
        }
        #endregion

        /// <summary>
        /// Характерное значение несущей способности анкера в дереве 1: frk1j
        /// </summary>
        public double fvrk1j;
        /// <summary>
        /// Характерное значение несущей способности анкера в дереве 2: frk2j
        /// </summary>
        public double fvrk2j;
        /// <summary>
        /// Расчетное значение несущей способности анкера в дереве 1: frd1j
        /// </summary>
        public double fvrd1j;
        /// <summary>
        /// Расчетное значение несущей способности анкера в дереве 2: frd2j
        /// </summary>
        public double fvrd2j;
        /// <summary>
        /// Расчетное значение несущей способности соединения frdj
        /// </summary>
        public double fvrdj;
    }
}
