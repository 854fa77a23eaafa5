namespace SLS.Calculate
{
    /// <summary>
    /// Shear resistance
    /// </summary>
    public class ShearResistance
    {
        #region Members
        public double fvd;
        #endregion Members

        /// <summary>
        /// Main ccalculate method.
        /// </summary>
        /// <param name="fvk"> Shear load bearing capacity.</param>
        /// <param name="psidw2"> Design factor psidw2.</param>
        public void Calculate(double fvk, double psidw2)
        {
            fvd = fvk * psidw2;
        }
    }
}
