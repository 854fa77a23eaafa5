/*
 * Abstract factory that DoCalc uses to get the calculator and printer and to build one view item
 * per product, either from results or from errors.
 */
using System.Collections.Generic;

namespace CalculatorHelper
{
    public abstract class CalcDefiner
    {
        public abstract Calculate GetCalculator();
        public abstract Printer GetPrinter();

        public abstract ResultDataView NewResultDataViewItem(Product product, ResultData resultData);
        public abstract ResultDataView NewResultDataViewItem(Product product, List<string> errorsList);
    }
}
