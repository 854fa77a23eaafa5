using GARVEDOR.Project;

namespace GARVEDOR.Calculate {
    public class CalcMember {

        /// <summary>
        /// (a) - высота древесины
        /// </summary>
        public double a;
        /// <summary>
        /// (b) - ширина древесины
        /// </summary>
        public double b;
        /// <summary>
        /// (l) - длина несущей части пластины
        /// </summary>
        public double l;

        /// <summary>
        /// Материал древесина
        /// </summary>
        public Material material;
        /// <summary>
        /// Расчетные значения древесины
        /// </summary>
        public DesignFactors designFactors;

        public CalcMember() {
            designFactors = new DesignFactors();
        }
    }
}
