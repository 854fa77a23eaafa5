/*
 * Computes the lateral capacity of one screw as the smallest of six mode capacities for the two
 * members, with a rope-effect term added to four of them. The inputs are the embedment strengths
 * and yield moment from Strength and the characteristic axial capacity, so both of those must be
 * calculated first.
 */
using System;
using System.Linq;
using DORVADEX.Project;
using DORVADEX.CalcClasses;

namespace SLS.Calculate
{
    /// <summary>
    /// Lateral load bearing capacity of fasteners.
    /// </summary>
    public class LateralLoadBearingCapacityFasteners
    {
        #region Members
        public double beta;
        public double remax;
        public double jh;
        public double a;
        public double b;
        public double jhc;
        public double jhd;
        public double jhe;
        public double jhf;
        public double rea;
        public double fvrk;
        public double fvrd;
        #endregion Members

        /// <summary>
        /// Main calculate method.
        /// </summary>
        /// <param name="def">Effective diameter of product.</param>
        /// <param name="penetration">Penetration lengths (Ld).</param>
        /// <param name="strength">Strength.</param>
        /// <param name="psidc">Design factor psidc.</param>
        /// <param name="psires">Design factor psires.</param>
        /// <param name="faxrkef">Axial capacity of fastener.</param>
        public void Calculate(double def, PenetrationLength penetration, Strength strength, double psidc, int psires, double faxrkef)
        {
            // Ratio of the member 2 to member 1 penetration lengths; an lgh of zero makes it
            // infinite.
            double c = penetration.lgp / penetration.lgh;
            beta = strength.embedmentStrength.fhk2 / strength.embedmentStrength.fhk1;
            // The rope-effect contribution is capped at a quarter of the axial capacity.
            remax = faxrkef / 4;
            // Modes a and b are pure embedment in one member and never receive the rope-effect
            // term.
            a = strength.embedmentStrength.fhk1 * penetration.lgh * def;
            b = strength.embedmentStrength.fhk2 * penetration.lgp * def;
            jhc = (a / (1 + beta)) * (Math.Sqrt((beta + 2 * Math.Pow(beta, 2) * (1 + c + Math.Pow(c, 2)) + Math.Pow(beta, 3) * Math.Pow(c, 2))) - beta * (1 + c));
            jhd = 1.05 * (a / (2 + beta)) * (Math.Sqrt(2 * beta * (1 + beta) + 4 * beta * (2 + beta) * strength.yieldMoment.myk / (strength.embedmentStrength.fhk1 * Math.Pow(penetration.lgh, 2) * def)) - beta);
            jhe = 1.05 * (strength.embedmentStrength.fhk1 * penetration.lgp * def) / (1 + 2 * beta) * (Math.Sqrt(2 * Math.Pow(beta, 2) * (1 + beta) + 4 * beta * (1 + 2 * beta) * strength.yieldMoment.myk / (strength.embedmentStrength.fhk1 * Math.Pow(penetration.lgp, 2) * def)) - beta);
            jhf = 1.15 * (Math.Sqrt((2 * beta) / (1 + beta))) * (Math.Sqrt(2 * strength.yieldMoment.myk * strength.embedmentStrength.fhk1 * def));
            double[] modeCapacities = { a, b, jhc, jhd, jhe, jhf };
            jh = modeCapacities.Min();
            // psires is expected to be 0 or 1, so 0 removes the rope effect entirely. For example,
            // jh = 2000 and remax = 1500 give rea = 1500.
            rea = Math.Min(psires * jh, remax);

            // Only jhc to jhf get rea added, so fvrk can still come from a or b.
            for (int i = 2; i < modeCapacities.Length; i++) // Skipping two first elements 'a' and 'b'
                modeCapacities[i] += rea;
            
            fvrk = modeCapacities.Min();
            fvrd = fvrk * psidc;
        }
    }
}
