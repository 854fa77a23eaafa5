/*
 * Scales the product's head pull-through strength to each member's density through the inherited
 * CalculateStrength, giving one value per member. A member whose rho_k equals rho_a2 keeps fhead_k
 * unchanged.
 */
using DORVADEX.Project;
using DORVADEX.CalcClasses;

namespace SLS.Calculate
{
    /// <summary>
    /// Head pull through strength.
    /// </summary>
    public class HeadPullThroughStrength : Withdrawall
    {
        #region Members
        public double fheadk1;
        public double fheadk2;
        #endregion Members

        /// <summary>
        /// Main calculate method.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        public void Calculate(BaseDORVADEX projectData, ProductDORVADEX product)
        {
            double fhead_k = (double)product.screw_diam.fhead_k;
            double rhoa = (double)product.screw_diam.rho_a2;

            fheadk1 = CalculateStrength(fhead_k, projectData.projectArea.member1.material.rho_k, rhoa);
            fheadk2 = CalculateStrength(fhead_k, projectData.projectArea.member2.material.rho_k, rhoa);
        }
    }
}
