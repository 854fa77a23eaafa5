/*
 * Runs one calculation pass over a project and its products, leaving one view item per product in
 * the static resultDataViewList. Project-wide checks and evaluation run once, then each product is
 * evaluated, validated, and either recorded with its errors or calculated. The list and calculator
 * are replaced on each call, so only the latest run stays readable.
 */
using System.Collections.Generic;

namespace CalculatorHelper
{
    public static class DoCalc
    {
        public static List<ResultDataView> resultDataViewList;
        public static Calculate calculate;
        // As in the SCREWS and GARVEDOR DoCalc: the text report goes to the desktop only when set.
        public static bool txtDebug = false;

        /// <summary>
        /// Returns false only when a hard precheck fails, and the fresh list is then empty;
        /// products with validation errors still get an item and do not cause a false return.
        /// </summary>
        public static bool DoCalculation(Base projectData, List<Product> products, CalcDefiner calcDefiner)
        {
            resultDataViewList = new List<ResultDataView>();
            calculate = calcDefiner.GetCalculator();
            if(!calculate.HardInputPrechecks(projectData)) { return false; }
            calculate.SoftInputPrechecks(projectData);
            calculate.Evaluate(projectData);
            if (!calculate.HardEvaluationPrecheks(projectData)) { return false; }
            calculate.SoftEvaluationPrechecks(projectData);
            Printer printer = calcDefiner.GetPrinter();
            if (txtDebug)
            {
                printer.PrintProjectData(projectData);
                printer.PrintEvaluationData(calculate);
                OutputManager.OutputManager.PrintDebugTxt(projectData.program);
            }

            foreach (Product product in products)
            {

                // evaluate product data
                ProductDependantData pdd = calculate.EvaluateProductDependantData(projectData, product);
    
                // validate product data
                OutputList outputList = calculate.Validate(projectData, product, pdd);

                // A product with any error skips StartCalc and the debug print, and the continue
                // also skips the OutputManager reset at the end of the loop.
                if (outputList.CountErrors() > 0) { resultDataViewList.Add(calcDefiner.NewResultDataViewItem(product, outputList.errorsList)); continue; }


                // start calculations
                ResultData resultData = calculate.StartCalc(projectData, product, pdd);
                resultData.SetProductDependantData(pdd);

                // store calculation results in a data view list
                resultDataViewList.Add(calcDefiner.NewResultDataViewItem(product, resultData));
                if (txtDebug)
                {
                    printer.PrintCalculationData(resultData, product, projectData);
                    OutputManager.OutputManager.PrintDebugTxt(projectData.program, true);
                }


                // reset output
                OutputManager.OutputManager.Reset();
            }
            return true;
        }
    }
}
