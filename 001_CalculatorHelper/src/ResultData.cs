/*
 * Base for one product's calculation result; DoCalc attaches the product-dependent data to it
 * after StartCalc returns.
 */
namespace CalculatorHelper
{
    public abstract class ResultData
    {
        public ProductDependantData productDependantData;

        public string warning;
        public int verdict;

        public ResultData() {}

        public void SetProductDependantData(ProductDependantData productDependantData)
        {
            this.productDependantData = productDependantData;
        }
    }
}
