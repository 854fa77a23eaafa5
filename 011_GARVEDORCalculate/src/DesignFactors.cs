namespace GARVEDOR.Calculate {
    public class DesignFactors {
        /// <summary>
        /// kdens
        /// </summary>
        public double kdens;

        /// <summary>
        /// ψd
        /// </summary>
        public double psid;

        /// <summary>
        /// kmodc
        /// </summary>
        public double kmodc;

        /// <summary>
        /// γmc
        /// </summary>
        public double gammamc;

    }
}
