/*
 * Lets a type supply its own CalcDefiner and product list, the inputs DoCalculation needs.
 */
using System.Collections.Generic;

namespace CalculatorHelper
{
    public interface ICalculable
    {
        CalcDefiner GetCalcDefiner();
        List<Product> GenerateProductList();
    }
}
