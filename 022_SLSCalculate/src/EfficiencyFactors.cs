using System;

namespace SLS.Calculate
{
    /// <summary>
    /// Efficiency factors used to calculate the axial capacity of the fasteners.
    /// </summary>
    public class EfficiencyFactors
    {
        #region Members
        public double psiefa1;
        public double psiefa2;
        #endregion Members

        /// <summary>
        /// Main calculate method.
        /// </summary>
        /// <param name="nftot">Number of fasteners in row 2.</param>
        public void Calculate(int nftot)
        {
            psiefa1 = Math.Pow(nftot, 0.9) / nftot;
            psiefa2 = psiefa1;
        }
    }
}
