/*
 * Combines permanent and variable loads with their partial factors into the design moment and
 * forces stored in Md, Hd and Vd.
 */
using System;
using DORVADEX.Project;

namespace MRC.Calculate
{
    public class DesignActions
    {
        public double Vd;
        public double Hd;
        public double Md;

        public DesignActions()
        {
            
        }

        public void StartDesignActionsEvaluation(LoadsPartialSafetyFactors loadsSafetyFactors, PermanentLoadsMRC permanent, 
             VariableLoadsMRC variable)
        {
            // Each value is gammaG * permanent + gammaQ * variable, with the moment scaled by 10^6
            // and both forces by 1000. For example, gammaG = 1.35, mg = 2, gammaQ = 1.5 and mq = 1
            // give Md = 4.2 * 10^6.
            Md = (loadsSafetyFactors.gammaG * permanent.mg + loadsSafetyFactors.gammaQ *
                    variable.mq) * Math.Pow(10, 6);
            Hd = (loadsSafetyFactors.gammaG * permanent.hg + loadsSafetyFactors.gammaQ *
                    variable.hq) * 1000;
            Vd =(loadsSafetyFactors.gammaG * permanent.vg + loadsSafetyFactors.gammaQ *
                    variable.vq) * 1000;
        }
    }
}
