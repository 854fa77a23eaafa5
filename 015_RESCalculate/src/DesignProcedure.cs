/*
 * Sizes the screw group for one product and builds its layout. For a notched beam, the design
 * action and withdrawal resistance give a required screw count, which the notched layout rounds up
 * to a full grid. For a reinforced support, the withdrawal, buckling and design equation results
 * feed the compression resistance and its n90, and a centred grid is laid out. The screwsNumber
 * and layout fields keep the chosen subclasses, which CalculateRES casts back when checking.
 */
using RES.Calculate;
using System;
using DORVADEX.CalcClasses;
using DORVADEX.Project;

namespace RES.Calculate
{
    public class DesignProcedure
    {

        public ConnectionLayout layout;
        public ScrewsNumberCalculation screwsNumber;
        
        /// <summary>
        /// designResistance is read only on the reinforcement path, which needs its Fc_90rd.
        /// </summary>
        public void StartDesignProcedure(BaseDORVADEX data, ProductDORVADEX product, ReinforcementSupportPressureVerification.DesignResistance designResistance=null)
        {
            ProjectAreaRES projAreaRES = (ProjectAreaRES)data.projectArea;

            if (projAreaRES.applicationType == ApplicationTypeRES.NOTCHED_BEAM)
            {
                screwsNumber = new NotchScrewsNumberCalculation();
                NotchScrewsNumberCalculation notchScrews = (NotchScrewsNumberCalculation)screwsNumber;
                notchScrews.designAction.CalculateDesignAction(data);
                notchScrews.withdrawalResistance.CalculateWithdrawalResistance(product, data.loads, (NotchedBeam)data.projectArea.member1, (MaterialPartialSafetyFactorsRES)data.safetyFactors.materialPartialSafetyFactors, data.projectArea.member1.material);
                notchScrews.designEquationN.CalculateDesignEquation(notchScrews.designAction.Ft_90d, notchScrews.withdrawalResistance.Fax_k_rd);


                // Utilization with the required count n, where the group counts as n to the power
                // 0.9. For example, n 9 counts as about 7.2 screws.
                notchScrews.util = notchScrews.designAction.Ft_90d / (Math.Pow(notchScrews.designEquationN.n, 0.9) * notchScrews.withdrawalResistance.Fax_k_rd);

                NotchConnectionLayout notchConnectionLayout = new NotchConnectionLayout();
                notchConnectionLayout.StartCalcConnectionLayout((MemberRES)projAreaRES.member1, product, notchScrews.designEquationN.n);
                layout = notchConnectionLayout;

                // The same ratio, using _n, the number of screws the layout actually places.
                notchScrews.util_first = notchScrews.designAction.Ft_90d / (Math.Pow(notchConnectionLayout._n, 0.9) * notchScrews.withdrawalResistance.Fax_k_rd);

            }
            else
            {
                screwsNumber = new ReinforcementScrewsNumberCalculation();
                ReinforcementScrewsNumberCalculation reinforcementScrews = (ReinforcementScrewsNumberCalculation)screwsNumber;
                reinforcementScrews.designAction.CalculateDesignAction(data);
                reinforcementScrews.withdrawalResistance.CalculateWithdrawalPushingInResistance(product, data.loads, (MaterialPartialSafetyFactorsRES)data.safetyFactors.materialPartialSafetyFactors, data.projectArea.member1.material);
                reinforcementScrews.bucklingResistance.CalculateBucklingResistance(product, data.loads, (MaterialPartialSafetyFactorsRES)data.safetyFactors.materialPartialSafetyFactors, data.projectArea.member1.material);
                // The design equation yields n0, which both the compression resistance and the
                // layout use.
                reinforcementScrews.designEquationR.CalculateDesignEquation(product, projAreaRES.support, projAreaRES.member1.material, (MaterialPartialSafetyFactorsRES)data.safetyFactors.materialPartialSafetyFactors, data.loads);
                reinforcementScrews.compressionResistance.CalculateCompressionResistance(product, projAreaRES.support, data.loads, (MaterialPartialSafetyFactorsRES)data.safetyFactors.materialPartialSafetyFactors, (MemberRES)projAreaRES.member1, reinforcementScrews.designEquationR.n0, reinforcementScrews.withdrawalResistance.Fax_k_rd, reinforcementScrews.bucklingResistance.Fki_rd, designResistance.Fc_90rd);
                // Utilization is the shared factored load FD divided by the reinforced resistance.
                reinforcementScrews.util = CalculateRES.FD / reinforcementScrews.compressionResistance.Fc_90_rd;

                ConnectionLayout cl = new ConnectionLayout();
                // n90 comes from the compression resistance, so that resistance must be computed
                // before the layout.
                cl.StartCalcConnectionLayout((MemberRES)projAreaRES.member1, product, projAreaRES.support, reinforcementScrews.designEquationR.n0, reinforcementScrews.compressionResistance.n90);
                layout = cl;
            }
        }
    }
}
