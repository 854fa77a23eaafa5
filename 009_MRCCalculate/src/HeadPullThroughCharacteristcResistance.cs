/*
 * Computes the characteristic head pull-through resistance from the strength, the head diameter dh
 * and a density ratio.
 */
using System;

namespace MRC.Calculate
{
    public class HeadPullThroughCharacteristcResistance
    {
        public double Fax_h_rk;

        public HeadPullThroughCharacteristcResistance()
        {
            
        }

        public void Calculate(HeadPullThroughStrength hpts, DORVADEX.CalcClasses.ProductDORVADEX product, double rho_k)
        {
            // dh is squared and rho_k / rho_a2 is raised to 0.8. When rho_k equals rho_a2 the
            // ratio term is 1, leaving fhead_k * dh^2.
            Fax_h_rk = hpts.fhead_k * (double)(product.screw_diam.dh * product.screw_diam.dh) *
                       Math.Pow(rho_k/(double) product.screw_diam.rho_a2, 0.8);
        }
    }
}
