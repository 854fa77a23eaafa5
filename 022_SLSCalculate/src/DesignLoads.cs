/*
 * Combines permanent and variable loads with their partial safety factors; Evaluate overwrites all
 * three fields.
 */
using DORVADEX.Project;
using System;

namespace SLS.Calculate
{
    public class DesignLoads
    {
       
        public double fcaed;
        public double fcved;
        public double fced;
        public void Evaluate(PermanentLoadsRES_SLS permLoads, VariableLoadsRES_SLS varLoads, LoadsPartialSafetyFactors safetyFactors)
        {
            //EQ (2.1a), EQ (2.1b)
            fced = permLoads.fg * safetyFactors.gammaG + varLoads.fq * safetyFactors.gammaQ;
            //EQ (2.5)

            fcaed = fced/(1 / Math.Sqrt(2));

            // For fg = 10, γG = 1.35, fq = 5 and γQ = 1.5, fced = 21, fcaed = 21·√2 ≈ 29.70 and
            // fcved = 21.
            fcved = fced;

        }
    }
}
