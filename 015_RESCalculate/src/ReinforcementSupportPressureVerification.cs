/*
 * Checks support pressure perpendicular to the grain for a reinforced beam. The design action
 * comes from CalculateRES.FD. The design resistance comes from the support geometry, the member's
 * characteristic strength, kmod and gammaM2. util is the ratio of action to resistance.
 * CalculateReinforcementSupportPressureVerification must run before util or any nested result
 * field is read, because every value is filled in there.
 */
using System;
using System.Linq;
using DORVADEX.CalcClasses;
using CalculatorHelper;
using DORVADEX.Project;
using Helper;

namespace RES.Calculate
{
    public class ReinforcementSupportPressureVerification
    {
        public DesignAction designAction;
        public DesignResistance designResistance;

        public double util;

        public ReinforcementSupportPressureVerification()
        {
            designAction = new DesignAction();
            designResistance = new DesignResistance();
        }

        /// <summary>
        /// Casts data.projectArea to ProjectAreaRES and member1 to ReinforcementBeam, so any other
        /// runtime type throws InvalidCastException. The action and the resistance are computed
        /// independently of each other, and only their ratio combines them.
        /// </summary>
        public void CalculateReinforcementSupportPressureVerification(BaseDORVADEX data)
        {
            this.designAction.CalculateDesignAction(data.loads, data.safetyFactors.loadPartialSafetyFactors);

            ProjectAreaRES projectArea = (ProjectAreaRES)data.projectArea;
            this.designResistance.CalculateDesignResistance(projectArea.support, (MaterialPartialSafetyFactorsRES)data.safetyFactors.materialPartialSafetyFactors, (ReinforcementBeam)projectArea.member1, data.loads);

            // A util above 1 means the action exceeds the resistance. Because these are doubles, a
            // zero Fc_90rd gives infinity rather than an exception.
            this.util = this.designAction.Fd / this.designResistance.Fc_90rd;
        }

        public class DesignAction
        {
            public double Fd;

            /// <summary>
            /// Fd is taken from the shared CalculateRES.FD value, so it reflects whatever was
            /// stored there before this call.
            /// </summary>
            public void CalculateDesignAction(Loads loads, LoadsPartialSafetyFactors safetyFactors)
            {
                this.Fd = CalculateRES.FD;
            }
        }

        public class DesignResistance
        {
            public double Fc_90rd;

            public double kc_90;
            public double fc_90d;
            public double kmod;
            public double fc_90k;
            public double lef1;

            public void CalculateDesignResistance(Support support, MaterialPartialSafetyFactorsRES materialPartialSafetyFactors, ReinforcementBeam member, Loads loads)
            {
                // The spread added to the support length is the smallest of 30, the support length
                // and half the load span. It is added once at an end support and on both sides
                // otherwise. For example, length 100 and span 400 give 130 at an end and 160
                // elsewhere.
                if (support.type == SupportType.END_SUPPORT)
                {
                    this.lef1 = support.length + Math.Min(30, Math.Min(support.length, member.loadSpan / 2));
                }
                else
                {
                    this.lef1 = support.length + 2 * Math.Min(30, Math.Min(support.length, member.loadSpan / 2));
                }

                this.fc_90k = member.material.fc_90k;
                this.kmod = CalculateRES.CalculateKmod(loads);

                this.fc_90d = this.kmod * this.fc_90k / materialPartialSafetyFactors.gammaM2;

                // kc_90 rises above 1 only when the load span is at least twice the member height
                // and the category equals one of the two looked-up words. Every other case keeps
                // 1.
                if (member.loadSpan >= 2 * member.height)
                {
                    if (member.material.category.Equals(Helper.Helper.getWords("934")))
                    {
                        this.kc_90 = 1.50;
                    }
                    else if (member.material.category.Equals(Helper.Helper.getWords("933")))
                    {
                        this.kc_90 = 1.75;
                    }
                    else
                    {
                        this.kc_90 = 1;
                    }
                }
                else
                {
                    this.kc_90 = 1;
                }

                // Resistance is kc_90 times fc_90d times the effective length times the support
                // base width.
                this.Fc_90rd = this.kc_90 * this.fc_90d * this.lef1 * support._base;
            }


        }
    }
}
