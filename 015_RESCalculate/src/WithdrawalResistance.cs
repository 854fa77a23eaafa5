/*
 * Computes a screw's design withdrawal resistance for the notched-beam case and the push-in case.
 * Both public calculations call CommonDataEvaluation first. It fills kmod, kd, the densities,
 * fax_k and an initial fax1_k over the full threaded length, which the later steps read. All
 * intermediate values stay in public fields.
 */
using System;
using System.Linq;
using DORVADEX.CalcClasses;
using CalculatorHelper;
using DORVADEX.Project;

namespace RES.Calculate
{
    public class WithdrawalResistance
    {
        public double Fax_k_rd;

        public double Fax1_k_rk;
        public double Fax2_k_rk;

        public double fax1_k;
        public double fax2_k;
        public double fax_k;

        public double pk;
        public double pa1;
        public double lp1;
        public double lp2;
        public double d;
        public double l;
        public double lg;
        public double kd;
        public double kmod;

        public void CalculateWithdrawalResistance(ProductDORVADEX product, Loads loads, NotchedBeam member, MaterialPartialSafetyFactorsRES materialSafetyFactors, Material mat)
        {
            this.CommonDataEvaluation(product, loads, mat);

            // The thread is split at the notch. lp1 is the notch depth less the unthreaded length
            // l − lg, and lp2 is the rest of lg less 10. For example, depth 60, l 200 and lg 180
            // give lp1 40 and lp2 130.
            this.lp1 = member.notchedDepth - (double)(product.screw_length.l - product.screw_length.lg);
            this.lp2 = (double)product.screw_length.lg - this.lp1 - 10;

            // Each side's strength is capped at the product's fax_k.
            this.fax1_k = Math.Min(0.52 * Math.Pow((double)product.screw_diam.d, -0.5) * Math.Pow(this.lp1, -0.1) * Math.Pow(this.pk, 0.8), this.fax_k);
            this.fax2_k = Math.Min(0.52 * Math.Pow((double)product.screw_diam.d, -0.5) * Math.Pow(this.lp2, -0.1) * Math.Pow(this.pk, 0.8), this.fax_k);

            double coef1 = this.fax1_k * (double)product.screw_diam.d * lp1 * this.kd;
            double coef2 = this.fax2_k * (double)product.screw_diam.d * lp2 * this.kd;

            // At an angle of π/2 the cosine term is about zero, so this divisor is about 1.
            double coef3 = 1.2 * Math.Pow(Math.Cos(0.5 * Math.PI), 2) + Math.Pow(Math.Sin(0.5 * Math.PI), 2);

            double coef4 = Math.Pow(this.pk/ this.pa1, 0.8);

            this.Fax1_k_rk = coef1 / coef3 * coef4;            
            this.Fax2_k_rk = coef2 / coef3 * coef4;
            // The weaker of the two thread parts governs the design value.
            this.Fax_k_rd = this.kmod * Math.Min(this.Fax1_k_rk, this.Fax2_k_rk) / materialSafetyFactors.gammaM2;
        }

        public void CalculateWithdrawalPushingInResistance(ProductDORVADEX product, Loads loads, MaterialPartialSafetyFactorsRES materialSafetyFactors, Material mat)
        {
            this.CommonDataEvaluation(product, loads, mat);

            this.lp1 = (double)product.screw_length.lg;

            // Uses fax1_k as CommonDataEvaluation left it, based on the full threaded length lg.
            double coef1 = this.fax1_k * (double)product.screw_diam.d * lp1 * this.kd;

            double coef2 = 1.2 * Math.Pow(Math.Cos(0.5 * Math.PI), 2) + Math.Pow(Math.Sin(0.5 * Math.PI), 2);

            double coef3 = Math.Pow(this.pk / this.pa1, 0.8);

            this.Fax1_k_rk = coef1 / coef2 * coef3;
            this.Fax_k_rd = this.kmod * this.Fax1_k_rk / materialSafetyFactors.gammaM2;
        }

        public void CommonDataEvaluation(ProductDORVADEX product, Loads loads, Material mat)
        {
            this.kmod = CalculateRES.CalculateKmod(loads);
            // kd scales small diameters down and is capped at 1. For example, d 6 gives 0.75 and d
            // 10 gives 1.
            this.kd = Math.Min(1.0, (double)product.screw_diam.d / 8.0);
            this.lp1 = (double)product.screw_length.lg;
            this.pa1 = (double)product.screw_diam.rho_a1;
            this.pk = mat.rho_k;
            this.fax_k = (double)product.screw_diam.fax_k;
            this.fax1_k = Math.Min(0.52 * Math.Pow((double)product.screw_diam.d, -0.5) * Math.Pow(this.lp1, -0.1) * Math.Pow(this.pk, 0.8), this.fax_k);

            this.d = (double)product.screw_diam.d;
            this.lg = (double)product.screw_length.lg;
            this.l = (double)product.screw_length.l;
        }
    }
}
