/*
 * Empty base for per-product data evaluated before validation and stored with the results.
 */
namespace CalculatorHelper
{
    public abstract class ProductDependantData
    {
    }
}
