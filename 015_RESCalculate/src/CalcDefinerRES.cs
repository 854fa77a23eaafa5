/*
 * Plugs RES into the shared DORVADEX shell: each CalcDefiner factory override returns a new
 * object, CalculateRES as calculator, PrinterRES as printer, and a ResultDataViewDORVADEX built
 * per product from either a result or an error list.
 */
using System.Collections.Generic;
using CalculatorHelper;
using DORVADEX.CalcClasses;
using RES.Calculate;

namespace DORVADEX
{
    public class CalcDefinerRES : CalcDefiner
    {
        public override CalculatorHelper.Calculate GetCalculator()
        {
            return new CalculateRES();
        }

        public override Printer GetPrinter()
        {
            return new PrinterRES();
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
