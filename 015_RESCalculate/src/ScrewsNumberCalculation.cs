/*
 * Computes how many screws a notched or reinforced beam needs. Both calculation kinds share a
 * design action and a withdrawal resistance. The reinforcement kind also holds buckling and
 * compression resistance and its own equation. The notch kind's equation takes DesignAction.Ft_90d
 * and WithdrawalResistance.Fax_k_rd, so both must be calculated before it runs.
 */
using System;
using System.Linq;
using DORVADEX.CalcClasses;
using DORVADEX.Project;

namespace RES.Calculate
{
    public abstract class ScrewsNumberCalculation
    {
        public DesignAction designAction;
        public WithdrawalResistance withdrawalResistance;

        public double util;
        public double util_first;

        protected ScrewsNumberCalculation() { }
    }

    public class ReinforcementScrewsNumberCalculation : ScrewsNumberCalculation
    {
        public BucklingResistance bucklingResistance;
        public CompressionResistance compressionResistance;
        public ReinforcementDesignEquation designEquationR;

        public ReinforcementScrewsNumberCalculation() : base()
        {
            this.designAction = new DesignAction();
            this.withdrawalResistance = new WithdrawalResistance();
            this.bucklingResistance = new BucklingResistance();
            this.compressionResistance = new CompressionResistance();
            this.designEquationR = new ReinforcementDesignEquation();
        }
    }

    public class NotchScrewsNumberCalculation : ScrewsNumberCalculation
    {
        public NotchDesignEquation designEquationN;

        public NotchScrewsNumberCalculation() : base()
        {
            this.designAction = new DesignAction();
            this.withdrawalResistance = new WithdrawalResistance();
            this.designEquationN = new NotchDesignEquation();
        }
    }

    public class DesignAction
    {
        public double Ft_90d;
        public double Fd;

        public double alpha;
        public double hef;

        public void CalculateDesignAction(BaseDORVADEX data)
        {
            ProjectAreaRES projectArea = (ProjectAreaRES)data.projectArea;

            // Ft_90d, hef and alpha are set only for a notched beam. For other application types
            // they keep their earlier values, which are zero on a new object.
            this.Fd = CalculateRES.FD;

            if (projectArea.applicationType == ApplicationTypeRES.NOTCHED_BEAM)
            {
                NotchedBeam notchedBeam = (NotchedBeam)projectArea.member1;
                this.hef = notchedBeam.height - notchedBeam.notchedDepth;
                this.alpha = this.hef / notchedBeam.height;

                // For example, height 300 and notch depth 60 give hef 240 and alpha 0.8. The
                // bracket is then 3·0.04 − 2·0.008 = 0.104, so Ft_90d ≈ 0.135·Fd.
                this.Ft_90d = 1.3 * this.Fd * (3 * Math.Pow((1 - alpha), 2) - 2 * Math.Pow((1 - alpha), 3));
            }
        }
        
    }

    public class NotchDesignEquation
    {
        public double u;
        double doubleN;
        public int n;

        public void CalculateDesignEquation(double Ft_90d, double Fax_k_rd)
        {
            this.u = 1.0;
            // With u fixed at 1, a ratio 1.25·Ft_90d/Fax_k_rd of 2 gives 2^(1/0.9) ≈ 2.16, which
            // rounds up to n = 3. Any result up to 2 gives the minimum of 2.
            this.doubleN = Math.Pow(1.25 * Ft_90d / (u * Fax_k_rd), (1.0/0.9));

            if (doubleN > 2.0)
            {
                this.n = (int)Math.Ceiling(doubleN);
            }
            else if (doubleN <= 2)
            {
                this.n = 2;
            }
        }
    }

    public class ReinforcementDesignEquation
    {
        public double u;
        public double doubleN0;
        public double lef_2;
        public double fc_90_d;

        public int n0;

        public void CalculateDesignEquation(ProductDORVADEX product, Support support, Material mat, MaterialPartialSafetyFactorsRES materialSafetyFactors, Loads loads)
        {
            this.u = 1.0;
            this.fc_90_d = CalculateRES.CalculateKmod(loads) * mat.fc_90k / materialSafetyFactors.gammaM2;

            // lef_2 is 1.25·FD divided by the support base width times fc_90_d, that is, the
            // bearing length this stress would need.
            this.lef_2 = 1.25 * CalculateRES.FD / (support._base * this.fc_90_d) * (1 / this.u);

            double first = 7 * ((double)product.screw_diam.d);
            double second = Math.Min((double)product.screw_length.lg, 10 * (double)product.screw_diam.d);
            double third = (double)product.screw_length.lg;

            // Example with d 8 and lg 100: first is 56, second is 80 and third is 100. With lef_2
            // 500, an end support gives (500−180)/56 ≈ 5.71 and any other support gives
            // (500−200)/56 ≈ 5.36. Both round up to 6, and n0 is never below 2.
            if (support.type == SupportType.END_SUPPORT) { this.doubleN0 = (this.lef_2 - third - second) / first; }
            else this.doubleN0 = (this.lef_2 - 2 * third) / first;

            if (doubleN0 > 2.0)
            {
                this.n0 = (int)Math.Ceiling(this.doubleN0);
            }
            else if (doubleN0 <= 2)
            {
                this.n0 = 2;
            }
        }
    }
}
