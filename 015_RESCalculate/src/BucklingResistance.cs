/*
 * Works out the design buckling resistance of one self-tapping screw from d1, its yield strength,
 * the timber density and kmod. The results stay in public fields, and Fki_rd is the value the
 * reinforcement compression check reads.
 */
using System;
using DORVADEX.CalcClasses;
using DORVADEX.Project;
using static DORVADEX.Project.LoadsDuration;

namespace RES.Calculate
{
    public class BucklingResistance
    {

        public double gammaMi;
        public double kmod;
        public double pk;
        public double Is;
        public double es;
        public double ch;
        public double d1;
        public double fy_k;
        public double Nki_k;
        public double lambdaK;
        public double k;
        public double kc;
        public double Npl_k;
        public double Fki_rk;
        public double Fki_rd;

        public void CalculateBucklingResistance(ProductDORVADEX product, Loads loads, MaterialPartialSafetyFactorsRES materialSafetyFactors, Material mat)
        {
            gammaMi = materialSafetyFactors.gammaMi;
            
            kmod = CalculateRES.CalculateKmod(loads);
            

            pk = mat.rho_k;
            d1 = (double)product.screw_diam.d1;
            fy_k = (double)product.screw_diam.fy_k;

            // Second moment of area of a circle of diameter d1, which is pi times d1 to the fourth
            // power over 64.
            Is = Math.PI * Math.Pow(d1, 4) / 64;

            es = 210000;
            // ch grows with the nominal diameter d and scales linearly with the characteristic
            // density.
            ch = (0.19 + 0.012 * (double)product.screw_diam.d) * pk;


            Nki_k = Math.Sqrt(ch * es * Is);

            Npl_k = fy_k * Math.PI * Math.Pow((double)product.screw_diam.d1, 2) / 4;

            lambdaK = Math.Sqrt(Npl_k / Nki_k);
            k = 0.5 * (1 + 0.49 * (lambdaK - 0.2) + Math.Pow(lambdaK, 2));

            // Below a relative slenderness of 0.2 no reduction applies, and above it kc drops
            // below 1.
            if (lambdaK < 0.2)
            {
                kc = 1;
            }
            else
            {
                kc = 1 / (k + Math.Sqrt(Math.Pow(k, 2) - Math.Pow(lambdaK, 2)));
            }

            Fki_rk = kc * Npl_k;

            // The design value is the characteristic resistance times kmod divided by gammaMi.
            Fki_rd = kmod * Fki_rk / gammaMi;
        }
    }
}
