/*
 * Derives penetration lengths from a product's screw dimensions; every field except it stays 0
 * until Evaluate runs.
 */
using System;
using DORVADEX.CalcClasses;

namespace SLS.Calculate
{
    public class PenetrationLength
    {
        public double lgh;
        public double lgp;
        public double id;
        public double th;
        public double tp;
        public double it = 10.0;

        public PenetrationLength()
        {

        }
        public void Evaluate(ProductDORVADEX product)
        {
            // With it = 10, lg = 100 and I_point = 10 give lgh = lgp = 40. Then i_head = 5 and dh
            // = 8 give th = 54, tp = 55 and id ≈ 38.18.
            lgh = ((double)product.screw_length.lg - (double)product.screw_diam.I_point - it) / 2;
            lgp = lgh;
            th = lgh +(double)product.screw_diam.i_head + ((double)product.screw_diam.dh / 2) + it / 2;
            tp = lgp + (double) product.screw_diam.I_point + it / 2;
            id = th*(1/Math.Sqrt(2));
        }
    }
}
