/*
 * Derives the modification and design factors from the load duration and the material partial
 * safety factors; Evaluate overwrites every field. Each duration case sets kmodc1 and kmodc2 to
 * the same value, so kmodc, their geometric mean, equals it too.
 */
using System;
using DORVADEX.Project;

namespace SLS.Calculate
{
    public class DesignFactors
    {
        
        public double kmodc;
        public double kmodc1;
        public double kmodc2;
        public double psid1;
        public double psid2;
        public double psidw2;
        public double psidc;

        public void Evaluate(MaterialPartialSafetyFactorsSLS gammaFactors, LoadsDuration duration)
        {
            // A duration matching no case keeps the earlier kmodc values, which are 0 on a new
            // instance, making every derived factor 0.
            switch (duration)
            {
                case LoadsDuration.PERMANENT:
                    kmodc1 = kmodc2 = 0.6;
                    break;
                case LoadsDuration.LONG_TERM:
                    kmodc1 = kmodc2 = 0.7;
                    break;
                case LoadsDuration.MEDIUM_TERM:
                    kmodc1 = kmodc2 = 0.8;
                    break;
                case LoadsDuration.SHORT_TERM:
                    kmodc1 = kmodc2 = 0.9;
                    break;
                case LoadsDuration.INSTANTANEOUS:
                    kmodc1 = kmodc2 = 1.1;
                    break;
            }

            // For example, MEDIUM_TERM with gammaM3 = 1.25 gives psid1 = psid2 = psidc = 0.64,
            // while psidw2 divides by gammaM2.
            psid1 = kmodc1/gammaFactors.gammaM3;

            psid2 = kmodc2 / gammaFactors.gammaM3;

            kmodc = Math.Sqrt(kmodc1*kmodc2);

            psidc = kmodc/gammaFactors.gammaM3;

            psidw2 = kmodc2/gammaFactors.gammaM2;

        }
    }
}
