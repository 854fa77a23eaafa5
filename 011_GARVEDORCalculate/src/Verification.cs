namespace GARVEDOR.Calculate {
    public class Verification {
        #region SetResult
        /// <summary>
        ///  Этот метод используется в расчетах, записывает все результаты в Verification
        /// </summary>
        /// <param name="juf">Результат проверки несущей способности</param>
        /// <param name="suf">Результат проверки расщепляющей способности</param>
        /// <param name="alphac">alphac нагрузка (1/2/-1): -1 значит не актуально</param>
        /// <param name="suf_n">Результаты проверки на расщепление по каждой нагрузке</param>
        internal void SetResult(double juf, double suf, int alphac, double[] suf_n) {
            this.juf = juf;
            this.suf = suf;
            this.alphac = alphac;
            this.suf_n = suf_n;
        }
        #endregion


        /// <summary>
        /// Результат проверки на несущую способность
        /// </summary>
        public double juf;
        /// <summary>
        /// Результат проверки на расщепление
        /// </summary>
        public double suf;
        /// <summary>
        /// alphac нагрузка (1/2/-1): -1 значит не актуально
        /// </summary>
        public int alphac;
        /// <summary>
        /// Результаты проверки на расщепление по каждой нагрузке
        /// </summary>
        public double[] suf_n;
    }
}
