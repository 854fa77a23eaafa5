/*
 * Debug text output hooks that DoCalc calls only when txtDebug is set; each default prints
 * nothing.
 */
namespace CalculatorHelper
{
    public abstract class Printer
    {
        public virtual void PrintProjectData(Base projectData) { }
        public virtual void PrintEvaluationData(Calculate calculate) { }
        public virtual void PrintCalculationData(ResultData resultData, Product product, Base projectData) { }
    }
}
