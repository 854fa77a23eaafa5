using GARVEDOR.Project;

namespace GARVEDOR.Calculate {
    public abstract class CalcPlate {

        #region Methods
        public abstract PlatesType GetPlateType();
        public abstract void LoadBearingCalculation(LoadBearingCapacity capacity, DesignFactors member1, DesignFactors member2);
        public abstract void SplittingCalculation(CalcLoads loads, CalcConnection connection, SplittingCapacity capacity);
        public abstract void Verification(CalcLoads loads, ResultData resultdata, bool splittingCheck);
        public virtual void Combined(ResultData resultData, bool splittingCheck) {
            if (splittingCheck) {
                resultData.verdict = (resultData.verification.juf < 1 && resultData.verification.suf < 1) ? 1 : 0;
            } else {
                resultData.verdict = (resultData.verification.juf < 1) ? 1 : 0;
            }
            
        }
        #endregion

        /// <summary>
        /// Характерная плотность элемента 1
        /// </summary>
        public double rhok1;
        /// <summary>
        /// Характерная плотность элемента 2
        /// </summary>
        public double rhok2;
        /// <summary>
        /// Характерный ориентир значения плотности
        /// </summary>
        public double rhoa;
        /// <summary>
        /// Показатель степени зависимости kdens от плотности
        /// </summary>
        public double rdf;

        public CalcLoads DBLoads;
        /// <summary>
        /// 0.000001 - эпсилон
        /// </summary>
        public double nullr = 0.000001;
        /// <summary>
        /// 1000 - множитель единиц
        /// </summary>
        public double umff = 1000;
    }
}
