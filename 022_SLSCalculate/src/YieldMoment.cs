/*
 * Sets the characteristic yield moment myk from the product's my_k, scaled by 1000. When fu is 200
 * or more, the result is capped by a formula in fu and d_eff.
 */
using System;
using System.Linq;
using DORVADEX.Project;
using DORVADEX.CalcClasses;

namespace SLS.Calculate
{
    /// <summary>
    /// Yield moment.
    /// </summary>
    public class YieldMoment
    {
        public double myk;

        /// <summary>
        /// Main calculate method.
        /// </summary>
        /// <param name="product">Product data.</param>
        public void Calculate(ProductDORVADEX product)
        {
            double fu = product.fu;

            /* self drill*/
            if (fu < 200)
            {
                myk = 1000 * (double)product.screw_diam.my_k;
                return;
            }

            /* tapping */
            double tmp = ((product.screw_diam.d_eff > 6) ? 0.3 : 0.45) * fu * Math.Pow((double)product.screw_diam.d_eff, 2.6);
            myk = Math.Min(1000 * (double)product.screw_diam.my_k, tmp);
        }
    }
}
