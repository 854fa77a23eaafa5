/*
 * Checks shear at a notched beam end. DesignAction turns the shared load FD into a design shear
 * stress over the reduced section, and DesignResistance reduces the design shear strength by kv.
 * util is the ratio of stress to resistance and exceeds 1 when the stress is larger. The action
 * must run first because the resistance reuses its hef.
 */
using System;
using System.Linq;
using DORVADEX.Project;

namespace RES.Calculate
{
    public class NotchShearVerification
    {
        public DesignAction designAction;
        public DesignResistance designResistance;

        public double util;

        public NotchShearVerification()
        {
            designAction = new DesignAction();
            designResistance = new DesignResistance();
        }

        public void CalculateNotchShearVerification(BaseDORVADEX data)
        {
            MemberRES member = (MemberRES)data.projectArea.member1;

            designAction.CalculateDesignAction(data.loads, data.safetyFactors.loadPartialSafetyFactors, (NotchedBeam)member);
            designResistance.CalculateDesignResistance((MemberRES)data.projectArea.member1, data.loads, (MaterialPartialSafetyFactorsRES)data.safetyFactors.materialPartialSafetyFactors, designAction.hef);
            util = designAction.tau_d / designResistance.tau_rd;
        }

        

        public class DesignAction
        {
            public double tau_d;
            public double Fd;
            public double bef;
            public double hef;

            public void CalculateDesignAction(Loads loads, LoadsPartialSafetyFactors safetyFactors, NotchedBeam member)
            {
                Fd = CalculateRES.FD;
                // The effective width is 0.67 of the base and hef is the height minus the notch
                // depth. tau_d is 1.5 times the mean stress on that area.
                bef = member._base * 0.67;
                hef = member.height - member.notchedDepth;
                tau_d = 1.5 * Fd / (bef * hef);

            }
        }

        public class DesignResistance
        {
            public double tau_rd;
            public double kv;
            public double kn;
            public double alpha;
            public double x;
            public double fvd;
            public double kmod;
            public double fvk;
            public double gammam2;
            public double inclination;

            public void CalculateDesignResistance(MemberRES member, Loads loads, MaterialPartialSafetyFactorsRES materialSafetyFactors, double hef)
            {
                gammam2 = materialSafetyFactors.gammaM2;
                fvk = member.material.fvk;

                kmod = CalculateRES.CalculateKmod(loads);
                fvd = kmod * fvk / gammam2;

                x = 0.5 * member.overhangLength;
                alpha = hef / member.height;

                // kn depends on the material category, matched against the texts of message keys
                // 934 and 933.
                if (member.material.category.Equals(Helper.Helper.getWords("934")))
                {
                    kn = 5;
                }
                else if (member.material.category.Equals(Helper.Helper.getWords("933")))
                {
                    kn = 6.5;
                }

                // With inclination fixed at 0, the numerator reduces to kn alone.
                inclination = 0;
                // alpha is hef over the full height, so a deeper notch gives a smaller alpha. kv
                // is capped at 1, so tau_rd never exceeds fvd.
                kv = Math.Min(1, kn * (1+1.1 * Math.Pow(inclination,1.5)/Math.Sqrt(member.height)) / (Math.Sqrt(member.height) * (Math.Sqrt(alpha * (1 - alpha)) + 0.8 * x / member.height * Math.Sqrt(1 / alpha - alpha * alpha))));
                tau_rd = kv * fvd;
            }

        }
    }
}
