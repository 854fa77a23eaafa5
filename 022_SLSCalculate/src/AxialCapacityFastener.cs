/*
 * Computes the characteristic and design axial capacity of one screw from the withdrawal, head
 * pull-through and tensile values already stored in a Strength object, scaled by the efficiency
 * factors. For a crossed screw pair it also computes a buckling capacity. Calculate reads fields
 * of Strength and EfficiencyFactors, so both must be calculated first. The results stay in public
 * fields, which the lateral capacity and connection capacity calculations read afterwards.
 */
using System;
using System.Linq;
using DORVADEX.Project;
using DORVADEX.CalcClasses;

namespace SLS.Calculate
{
    /// <summary>
    /// Axial capacity of fasteners.
    /// </summary>
    public class AxialCapacityFastener
    {
        #region Members
        public double faxrdef;
        public double faxrkef;
        public double faxrkef1;
        public double faxrkef2;
        public double fheadrkef;
        public double ftrkef;
        public double faxbrkef; // Buckling
        public double kc; // Buckling
        public double nplk; // Buckling
        public double k;
        public double lambdak; // Buckling
        public double nkik; // Buckling
        public double ch; // Buckling
        public double ls; // Buckling
        #endregion Members

        /// <summary>
        /// Main calculate method.
        /// </summary>
        /// <param name="arrangement">Screw arrangement.</param>
        /// <param name="product">Product data.</param>
        /// <param name="rhok">lowest rho_k</param>
        /// <param name="psidc">Design factor psidc.</param>
        /// <param name="strength">Strength.</param>
        /// <param name="efficiencyFactors">Efficiency factors.</param>
        /// <param name="penetrationLength">Penetration lengths (Ld).</param>
        public void Calculate(ScrewArrangement arrangement, ProductDORVADEX product, double rhok, double psidc, Strength strength, EfficiencyFactors efficiencyFactors, PenetrationLength penetrationLength)
        {
            // Withdrawal on the member 1 side uses the penetration length lgh and psiefa1.
            faxrkef1 = strength.withdrawalStrength.fax90k1 * (double)product.screw_diam.d * penetrationLength.lgh * efficiencyFactors.psiefa1;
            // The member 2 side uses lgp and psiefa2, and the result is further divided by 1.1.
            faxrkef2 = strength.withdrawalStrength.fax90k2 * (double)product.screw_diam.d * penetrationLength.lgp * efficiencyFactors.psiefa2 / 1.1;
            // Head pull-through grows with the square of the head diameter dh.
            fheadrkef = strength.headPullThroughStrength.fheadk1 * Math.Pow((double)product.screw_diam.dh, 2) * efficiencyFactors.psiefa1;
            ftrkef = strength.tensileCapacity.ftensk * efficiencyFactors.psiefa1;
            
            // Buckling is only evaluated for a crossed pair; for other arrangements the buckling
            // fields keep whatever values they held before.
            if (arrangement.Equals(ScrewArrangement.CROSSED_SCREW_PAIR))
            {
                // Plastic axial force of the core: fy_k times the core area π·d1²/4.
                nplk = (double)product.screw_diam.fy_k * Math.PI * Math.Pow((double)product.screw_diam.d1, 2) / 4;
                ch = (0.19 + 0.012 * (double)product.screw_diam.d) * rhok;
                // Second moment of area of the circular core, π·d1⁴/64.
                ls = Math.PI * Math.Pow((double)product.screw_diam.d1, 4) / 64;
                nkik = Math.Sqrt(ch * 210000 * ls);
                lambdak = Math.Sqrt(nplk / nkik);
                k = 0.5 * (1 + 0.49 * (lambdak - 0.2) + Math.Pow(lambdak, 2));

                // Below a slenderness of 0.2 there is no reduction. For example, lambdak = 1 gives
                // k = 0.5·(1 + 0.392 + 1) = 1.196 and kc = 1/(1.196 + √(1.430 − 1)) ≈ 0.54.
                if (lambdak < 0.2)
                    kc = 1;
                else
                    kc = 1 / (k + Math.Sqrt(Math.Pow(k, 2) - Math.Pow(lambdak, 2)));

                faxbrkef = kc * nplk * efficiencyFactors.psiefa2;
            }

            // The head side is governed by the larger of withdrawal in member 1 and head
            // pull-through. The result is the smallest of that value, the tensile capacity and the
            // member 2 withdrawal.
            faxrkef = new double[] { Math.Max(faxrkef1, fheadrkef), ftrkef, faxrkef2 }.Min();
            
            if (arrangement.Equals(ScrewArrangement.CROSSED_SCREW_PAIR))
                faxrkef = Math.Min(faxrkef, faxbrkef);

            faxrdef = faxrkef * psidc;
        }
    }
}
