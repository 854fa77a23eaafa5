/*
 * Empty base for the per-product entries DoCalc collects into resultDataViewList.
 */
namespace CalculatorHelper
{
    public abstract class ResultDataView
    {
    }
}
