/*
 * Supplies the MRC calculator and printer through the CalcDefiner overrides, and wraps each
 * product's outcome in a DORVADEX result view built from either its result data or its list of
 * errors.
 */
using System.Collections.Generic;
using CalculatorHelper;
using DORVADEX.CalcClasses;
using MRC.Calculate;

namespace DORVADEX
{
    public class CalcDefinerMRC : CalcDefiner
    {
        public override CalculatorHelper.Calculate GetCalculator()
        {
            // Each call builds a new calculator; none is cached or shared between callers.
            return new CalculateMRC();
        }

        public override Printer GetPrinter()
        {
            return new PrinterMRC();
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
