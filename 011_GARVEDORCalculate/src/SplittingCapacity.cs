namespace GARVEDOR.Calculate {
    public class SplittingCapacity {

        #region SetResult
        /// <summary>
        /// Этот метод используется в расчетах, записывает результаты в fvrd90c
        /// </summary>
        /// <param name="fvrd90c">Расчетная способность к раскалыванию</param>
        internal void SetResult(double fvrd90c) {
            this.fvrd90c = fvrd90c;
        }
        #endregion
        #region SetCalculatedData
        /// <summary>
        /// Этот метод используется в расчетах, для записи промежуточных значений
        /// </summary>
        /// <param name="fvrk90c1">Характерное значение расщепления в дереве 1</param>
        /// <param name="fvrk90c2">Характерное значение расщепления в дереве 2</param>
        /// <param name="fvrd90c1">Расчетное значение несущей способности анкера в дереве 1</param>
        /// <param name="fvrd90c2">Расчетное значение несущей способности анкера в дереве 2</param>
        internal void SetCalculatedData(double fvrk90c1, double fvrk90c2, double fvrd90c1, double fvrd90c2) {
            this.fvrk90c1 = fvrk90c1;
            this.fvrk90c2 = fvrk90c2;
            this.fvrd90c1 = fvrd90c1;
            this.fvrd90c2 = fvrd90c2;
        }
        #endregion

        /// <summary>
        /// Характерная способность к расдалыванию в дереве 1 fvrk90c1
        /// </summary>
        public double fvrk90c1;
        /// <summary>
        /// Характерная способность к расдалыванию в дереве 2 fvrk90c2
        /// </summary>
        public double fvrk90c2;
        /// <summary>
        /// Расчетная способность к расдалыванию в дереве 1 fvrd90c1
        /// </summary>
        public double fvrd90c1;
        /// <summary>
        /// 2-е дерево
        /// Расчетная способность к расдалыванию в дереве 2 fvrd90c2
        /// </summary>
        public double fvrd90c2;
        /// <summary>
        /// Расчетная способность к расдалыванию для соединения fvrd90c
        /// </summary>
        public double fvrd90c;
    }
}
