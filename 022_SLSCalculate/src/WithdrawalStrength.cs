/*
 * Computes the characteristic withdrawal strength in each member. It takes the smaller of the
 * product's fax_k and a value computed from diameter, penetration length and density, then scales
 * that to the member density relative to rho_a1.
 */
using System;
using System.Linq;
using DORVADEX.CalcClasses;
using DORVADEX.Project;

namespace SLS.Calculate
{
    /// <summary>
    /// Withdrawal strength.
    /// </summary>
    public class WithdrawalStrength : Withdrawall
    {
        #region Members
        public double fax90k1;
        public double fax90k2;
        #endregion Members

        /// <summary>
        /// Main calculate method.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        /// <param name="penetrationLength">Penetration lengths (Ld).</param>
        public void Calculate(BaseDORVADEX projectData, ProductDORVADEX product, PenetrationLength penetrationLength)
        {
            double fax_k = (double)product.screw_diam.fax_k;
            // Larger diameters and longer penetration lower this value, while a higher density
            // raises it.
            double fax_k1 = 0.52 * Math.Pow((double)product.screw_diam.d, -0.5) * Math.Pow(penetrationLength.lgh, -0.1) * Math.Pow(projectData.projectArea.member1.material.rho_k, 0.8);
            double fax_k2 = 0.52 * Math.Pow((double)product.screw_diam.d, -0.5) * Math.Pow(penetrationLength.lgp, -0.1) * Math.Pow(projectData.projectArea.member2.material.rho_k, 0.8);
            double rhoa = (double)product.screw_diam.rho_a1;

            // The minimum is taken before the density scaling, so both candidates are scaled by
            // the same ratio.
            fax90k1 = CalculateStrength(Math.Min(fax_k, fax_k1), projectData.projectArea.member1.material.rho_k, rhoa);
            fax90k2 = CalculateStrength(Math.Min(fax_k, fax_k2), projectData.projectArea.member2.material.rho_k, rhoa);
        }
    }
}
