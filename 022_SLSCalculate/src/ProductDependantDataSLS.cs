/*
 * Holds one product's penetration lengths: the constructor creates an empty instance, and
 * PenetrationLength fills it after casting the product to ProductDORVADEX.
 */
using CalculatorHelper;
using DORVADEX.CalcClasses;

namespace SLS.Calculate
{
    public class ProductDependantDataSLS:ProductDependantData
    {
        public PenetrationLength penetrationLength;
        public ProductDependantDataSLS()
        {
            penetrationLength = new PenetrationLength();
        }

        public void PenetrationLength(Product product)
        {
            penetrationLength.Evaluate((ProductDORVADEX) product);
        }

    }
}
