/*
 * Empty base for the items DoCalc processes one by one.
 */
namespace CalculatorHelper
{
    public abstract class Product
    {
    }
}
