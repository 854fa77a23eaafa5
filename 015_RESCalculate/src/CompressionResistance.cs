/*
 * Computes the design compression resistance at a reinforced support. It adds the screws' capacity
 * to the unreinforced resistance and limits the sum by the timber pressure over the effective
 * length lef_2. It also fixes n90, the number of screws across the width, which the layout and the
 * result checks reuse.
 */
using System;
using System.Linq;
using DORVADEX.CalcClasses;
using DORVADEX.Project;
using static DORVADEX.Project.LoadsDuration;

namespace RES.Calculate
{
    public class CompressionResistance
    {
        public double Fc_90_rd;
        public double lef_1;
        public double lef_2;
        public double fc_90_d;
        public double a1;
        public double a3_c;
        public double lad;
        public double d;
        public int N;
        public int n90;

        public void CalculateCompressionResistance(ProductDORVADEX product, Support support, Loads loads, MaterialPartialSafetyFactorsRES materialSafetyFactors, MemberRES member, int n0, double Fax_k_rd, double Fki_rd, double compressionResistanceWithoutReinf)
        {
            lad = (double)product.screw_length.lg;
            d = (double)product.screw_diam.d;
            a3_c = 10 * d;
            a1 = 7 * d;
            // Spread beyond the support, taken as the smallest of 30, the support length and half
            // the load span. It is doubled at an intermediate support.
            double biggestReinforcementDist = Enumerable.Min(new double[] { 30, support.length, ((ReinforcementBeam)member).loadSpan / 2 });

            if (support.type == SupportType.END_SUPPORT)
            {
                lef_2 = lad + (n0 - 1) * a1 + Math.Min(lad, a3_c);
            }
            else
            {
                lef_2 = 2 * lad + (n0 - 1) * a1;
                biggestReinforcementDist *= 2;
            }

            lef_1 = support.length + biggestReinforcementDist;

            fc_90_d = CalculateRES.CalculateKmod(loads) * member.material.fc_90k / materialSafetyFactors.gammaM2;

            // Screws across the width are base / 5d minus one, rounded down, so base 120 and d 8
            // give 2.
            n90 = (int)Math.Floor(member._base / (5 * d) - 1);
            N = n0 * n90;

            double FaxRkAndFkiRk = Math.Min(Fax_k_rd, Fki_rd);

            // Each screw counts with the smaller of its withdrawal and buckling resistance.
            Fc_90_rd = Math.Min(compressionResistanceWithoutReinf + N * FaxRkAndFkiRk, support._base * lef_2 * fc_90_d);
        }

    }
}
