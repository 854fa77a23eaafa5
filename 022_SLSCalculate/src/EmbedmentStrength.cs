using System;
using DORVADEX.Project;
using DORVADEX.CalcClasses;

namespace SLS.Calculate
{
    /// <summary>
    /// Embedment strength.
    /// </summary>
    public class EmbedmentStrength
    {
        #region Members
        public double k901;
        public double k902;
        public double fhk1;
        public double fhk2;
        #endregion Members

        /// <summary>
        /// Main calculate method.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        public void Calculate(BaseDORVADEX projectData, ProductDORVADEX product)
        {
            double def = (double)product.screw_diam.d_eff;
            k901 = CalculateK90(projectData.projectArea.member1.material.rho_k, def);
            k902 = CalculateK90(projectData.projectArea.member2.material.rho_k, def);
            fhk1 = CalculateFhk(projectData.projectArea.member1.material.rho_k, def, k901, projectData.projectArea.predrill);
            fhk2 = CalculateFhk(projectData.projectArea.member2.material.rho_k, def, k902, projectData.projectArea.predrill);
        }

        /// <summary>
        /// Calcualtes k90 for specific member.
        /// </summary>
        /// <param name="rhok">Member rho_k.</param>
        /// <param name="def">Effective diameter of product.</param>
        private double CalculateK90(double rhok, double def)
        {
            double tmp = def * 0.015;

            if (rhok <= 500)
                return tmp + 1.35;

            return tmp + 0.9;
        }

        /// <summary>
        /// Calculates fhk for specific member.
        /// </summary>
        /// <param name="rhok">Member rho_k.</param>
        /// <param name="def">Effective diameter of product.</param>
        /// <param name="k90">k90 value for specifuc member.</param>
        /// <param name="predrill">True if member 2 is predrilled, false if not.</param>
        private double CalculateFhk(double rhok, double def, double k90, bool predrill)
        {
            double tmp = 0.082 * rhok;

            if (def <= 6)
            {
                if (predrill)
                    return tmp * (1 - 0.01 * def);

                return tmp * Math.Pow(def, -0.3);
            }

            return tmp * (1 - 0.01 * def)/k90;
        }
    }
}
