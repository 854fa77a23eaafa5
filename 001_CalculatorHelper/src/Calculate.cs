/*
 * Abstract calculation steps that DoCalc calls in a fixed order: input prechecks, Evaluate and
 * evaluation prechecks once, then EvaluateProductDependantData, Validate and StartCalc for each
 * product.
 */
namespace CalculatorHelper
{
    public abstract class Calculate
    {
        public abstract ResultData StartCalc(Base projectData, Product product, ProductDependantData productDependantData);
        /// <summary>
        /// The defaults accept everything; a false from either hard precheck makes DoCalc return
        /// false before any product runs.
        /// </summary>
        public virtual bool HardInputPrechecks(Base projectData) { return true; }
        public virtual void SoftInputPrechecks(Base projectData) { }
        public virtual void Evaluate(Base projectData) { }
        public virtual bool HardEvaluationPrecheks(Base projectData) { return true; }
        public virtual void SoftEvaluationPrechecks(Base projectData) { }
        public virtual OutputList Validate(Base projectData, Product product, ProductDependantData productDependantData) { return new OutputList(); }
        public virtual ProductDependantData EvaluateProductDependantData(Base projectData, Product product) { return null; }
    }
}
