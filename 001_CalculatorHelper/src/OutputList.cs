/*
 * Collects error and warning messages from Validate; DoCalc checks only the error count to decide
 * whether a product is calculated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalculatorHelper
{
    public class OutputList
    {
        public List<string> errorsList;
        public List<string> warningList;

        public OutputList()
        {
            errorsList = new List<string>();
            warningList = new List<string>();
        }

        public int CountErrors() { return errorsList.Count(); }

        /// <summary>
        /// Duplicates are kept, so a repeated error is counted each time it is added.
        /// </summary>
        public void AddError(string error) { errorsList.Add(error); }
        public void AddWarning(string warning) { warningList.Add(warning); }
    }
}
