/*
 * Plugs SLS into the shared DORVADEX shell: each CalcDefiner factory override returns a new
 * object, CalculateSLS as calculator, PrinterSLS as printer, and a ResultDataViewDORVADEX built
 * per product from either a result or an error list.
 */
using System.Collections.Generic;
using CalculatorHelper;
using DORVADEX.CalcClasses;
using SLS.Calculate;

namespace DORVADEX
{
    public class CalcDefinerSLS : CalcDefiner
    {
        public override CalculatorHelper.Calculate GetCalculator()
        {
            return new CalculateSLS();
        }

        public override Printer GetPrinter()
        {
            return new PrinterSLS();
        }

        public override ResultDataView NewResultDataViewItem(Product product, ResultData resultData)
        {
            return new ResultDataViewDORVADEX(product, resultData);
        }

        public override ResultDataView NewResultDataViewItem(Product product, List<string> errorsList)
        {
            return new ResultDataViewDORVADEX(product, errorsList);
        }
    }
}
