namespace SLS.Calculate
{
    /// <summary>
    /// Connection capacity.
    /// </summary>
    public class ConnectionCapacity
    {
        #region Members
        public double fcard;
        public double fcvrd;
        #endregion Members

        /// <summary>
        /// Main calculate method.
        /// </summary>
        /// <param name="sp">Screw arrangement - 1 for single 'turbospar', 2 for multi.</param>
        /// <param name="faxrdef">Axial capacity of fastener.</param>
        /// <param name="fvrd">Lateral load bearing capacity of fastener.</param>
        /// <param name="nftot">Number of fasteners in row 2.</param>
        public void Calculate(int sp, double faxrdef, double fvrd, int nftot)
        {
            fcard = faxrdef * nftot * 0.001;
            fcvrd = fvrd * sp * nftot * 0.001;
        }
    }
}
