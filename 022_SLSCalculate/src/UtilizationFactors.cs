/*
 * Computes the connection utilization ufc and the shear utilization ufsv of member 2.
 * ConnectionCapacity and the shear design strength fvd must be calculated first. The step chain
 * reads ufc and ufsv to decide whether more fasteners are needed.
 */
using System;
using System.Linq;
using DORVADEX.Project;
using Helper;

namespace SLS.Calculate
{
    /// <summary>
    /// Utilization factors.
    /// </summary>
    public class UtilizationFactors
    {
        #region Members
        public double ufc;
        public double ufsv;
        public double ufca;
        public double ufcv;
        public double ufsh;
        public double ufsn;
        public double tau_def; // Shear stress at layer 2


        public double kv; // Height factor
        public double bef;
        public double hef;
        public double kva;
        public double kn;
        public double kvb;
        public double x;
        public double alpha;
        #endregion Members

        /// <summary>
        /// Main calculate method.
        /// </summary>
        /// <param name="projectArea">Project area.</param>
        /// <param name="penetrationLength">Penetration lengths (Ld).</param>
        /// <param name="designLoads">Design loads.</param>
        /// <param name="connectionCapacity">Connection capacity.</param>
        /// <param name="fvd">Shear capacity.</param>
        public void Calculate(ProjectAreaSLS projectArea, PenetrationLength penetrationLength, DesignLoads designLoads, ConnectionCapacity connectionCapacity, double fvd)
        {
            MemberSLS member2 = (MemberSLS)projectArea.member2;

            // UFs
            ufca = designLoads.fcaed / connectionCapacity.fcard;
            // A zero connection capacity gives an infinite ratio, which fails the ufc ≤ 1 check.
            ufcv = designLoads.fcved / connectionCapacity.fcvrd;
            // The sum of squares is compared with 1 by the steps; for example, 0.6 and 0.7 give
            // 0.36 + 0.49 = 0.85.
            ufc = Math.Pow(ufca, 2) + Math.Pow(ufcv, 2);
            bef = 0.67 * member2._base;
            hef = (penetrationLength.tp + penetrationLength.th)/Math.Sqrt(2);
            // kn is 6.5 only when the member category equals the localized word for key 933;
            // otherwise it is 5.
            kn = member2.material.category.Equals(Helper.Helper.getWords("933")) ? 6.5 : 5;
            kva = kn*(1 + 1.1/Math.Sqrt(member2.height));
            alpha = hef/member2.height;
            x = penetrationLength.tp/2;
            kvb = Math.Sqrt(member2.height) * (Math.Sqrt(alpha * (1 - alpha)) + 0.8*x/member2.height*Math.Sqrt(1/alpha - Math.Pow(alpha, 2)));
            // kv is capped at 1, so with a positive fvd, ufsn is never below ufsh.
            kv = Math.Min(kva/kvb, 1);
            // The shear force is scaled by 1000 and by 1.5, then divided by the effective width
            // times the effective height.
            tau_def = (designLoads.fcved * 1000 * 1.5)/(bef * hef);
            
            ufsh = tau_def / fvd;
            ufsn = tau_def / (kv * fvd);
            ufsv = Math.Max(ufsh, ufsn);
        }
    }
}
