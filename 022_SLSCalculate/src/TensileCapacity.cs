namespace SLS.Calculate
{
    /// <summary>
    /// Tensile capacity.
    /// </summary>
    public class TensileCapacity
    {
        #region Members
        public double ftensk;
        #endregion Members

        /// <summary>
        /// Main calculate method.
        /// </summary>
        /// <param name="product">Product data.</param>
        public void Calculate(DORVADEX.CalcClasses.ProductDORVADEX product)
        {
            ftensk = 1000 * (double)product.screw_diam.ftens_k;
        }
    }
}
