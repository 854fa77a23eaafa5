using GARVEDOR.Project;

namespace GARVEDOR.Calculate {
    public abstract class CalcConnection {

        #region Methods
        public abstract ConnectionType GetConnectionType();

        public CalcConnection(PlatesType plateType) {
            member1 = new CalcMember();
            member2 = new CalcMember();

            switch (plateType) {
                case PlatesType.JOIST_HANGER:
                    plate = new JoistHanger(); break;
                case PlatesType.ANGLE_BRACKETS:
                    plate = new AngleBrackets(); break;
                case PlatesType.POST_BASE:
                    plate = new PostBase(); break;
            }
        }

        /// <summary>
        /// Метод призван вычислять kdens для перекрытий. (мета-данные)
        /// </summary>
        /// <param name="isMember1"></param>
        /// <returns></returns>
        public virtual double KdensCalculation(bool isMember1) {
            return isMember1 ? 1 : System.Math.Min(1, KdensCandidate(plate.rhok2));
        }
        /// <summary>
        /// Метод призван выявлять kdens по формуле. (частное значение)
        /// </summary>
        /// <param name="rhok"></param>
        /// <returns></returns>
        protected double KdensCandidate(double rhok) {
            double rhoa = plate.rhoa;
            double rdf = plate.rdf;

            return System.Math.Pow(rhok / rhoa, rdf);
        }
        /// <summary>
        /// Метод призван вычислять KmodС для перекрытий.
        /// </summary>
        /// <param name="isMember1"></param>
        /// <param name="loadDuration"></param>
        /// <param name="serviceClass"></param>
        /// <returns></returns>
        public virtual double KmodcCalculation(bool isMember1, LoadDuration loadDuration, int serviceClass) {
            return isMember1 ? 1 : Kmodc(loadDuration, serviceClass);
        }

        /// <summary>
        /// Метод высчитывающий kmodc. (частное значение)
        /// </summary>
        /// <param name="loadDuration"></param>
        /// <param name="serviceClass"></param>
        /// <returns></returns>
        protected double Kmodc(LoadDuration loadDuration, int serviceClass) {
            double[] kmod;
            #region Получение массива корректировки значений для kmod
            if (loadDuration.Equals(LoadDuration.PERMANENT)) {
                kmod = new double[] { 0.60, 0.50 };
            } else if (loadDuration.Equals(LoadDuration.LONG_TERM)) {
                kmod = new double[] { 0.70, 0.55 };
            } else if (loadDuration.Equals(LoadDuration.MEDIUM_TERM)) {
                kmod = new double[] { 0.80, 0.65 };
            } else if (loadDuration.Equals(LoadDuration.SHORT_TERM)) {
                kmod = new double[] { 0.90, 0.70 };
            } else {
                kmod = new double[] { 1.10, 0.90 };
            }
            #endregion
            if (serviceClass < 3) {
                return kmod[0];
            } else {
                return kmod[1];
            }

        }
        #endregion

        /// <summary>
        /// Элемент соединения снизу
        /// </summary>
        public CalcMember member1;
        /// <summary>
        /// Элемент соединения сверху
        /// </summary>
        public CalcMember member2;

        /// <summary>
        /// Пластина
        /// </summary>
        public CalcPlate plate;
    }
}
