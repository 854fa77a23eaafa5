/*
 * Checks the bearing pressure at the support of a notched beam. The shared load FD spread over the
 * support contact area gives the design stress, and kmod · fc_90k / gammaM2 gives the resistance.
 * util is their ratio.
 */
using DORVADEX.Project;

namespace RES.Calculate
{
    public class NotchSupportPressureVerification
    {
        public DesignAction designAction;
        public DesignResistance designResistance;

        public double util;

        public NotchSupportPressureVerification()
        {
            designAction = new DesignAction();
            designResistance = new DesignResistance();
        }

        public void CalculateNotchSupportPressureVerification(BaseDORVADEX data)
        {
            ProjectAreaRES area = (ProjectAreaRES)data.projectArea;

            designAction.CalculateDesignAction(data.loads, data.safetyFactors.loadPartialSafetyFactors, area.support);
            designResistance.CalculateDesignResistance((MemberRES)data.projectArea.member1, data.loads, (MaterialPartialSafetyFactorsRES)data.safetyFactors.materialPartialSafetyFactors);
            // A util above 1 means the stress exceeds the resistance.
            util = designAction.sigc_90d / designResistance.sigc_90rd;
        }

        public class DesignAction
        {
            public double sigc_90d;
            public double Fd;
            public double Aef;

            public void CalculateDesignAction(Loads loads, LoadsPartialSafetyFactors safetyFactors, Support support)
            {
                // The contact area is the support base times its length. For example, 100 by 150
                // gives 15000, so FD 21000 gives a stress of 1.4.
                Aef = support._base * support.length;
                Fd = CalculateRES.FD;
                sigc_90d = Fd / Aef;
            }
        }

        public class DesignResistance
        {
            public double sigc_90rd;
            public double fc_90d;
            public double kmod;
            public double fc_90k;
            public double gammaM2;

            public void CalculateDesignResistance(MemberRES member, Loads loads, MaterialPartialSafetyFactorsRES materialSafetyFactors)
            {
                gammaM2 = materialSafetyFactors.gammaM2;
                fc_90k = member.material.fc_90k;

                kmod = CalculateRES.CalculateKmod(loads);
                fc_90d = kmod * fc_90k / gammaM2;
                // The factor 1 leaves the design strength unchanged.
                sigc_90rd = 1 * fc_90d;
            }

        }
    }
}
