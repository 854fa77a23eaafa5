using CalculatorHelper;
using DORVADEX.Project;
using DORVADEX.CalcClasses;

namespace SLS.Calculate
{
    /// <summary>
    /// Container for a step chain.
    /// </summary>
    public class StepContainer
    {
        #region Members
        private ISteppable step;
        #endregion Members

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="resultData">Result data.</param>
        public StepContainer(ResultDataSLS resultData)
        {
            this.step = new StepZero(resultData);
        }

        /// <summary>
        /// Cycles through chain of steps.
        /// </summary>
        /// <param name="abstractProjectData">Abstract project data.</param>
        /// <param name="abstractProduct">Abstract product data.</param>
        /// <param name="abstractProductDependantData">Abstract product dependant data.</param>
        /// <param name="designFactors">Design factors.</param>
        /// <param name="designLoads">Design loads.</param>
        public void Calculate(Base abstractProjectData, Product abstractProduct, ProductDependantData abstractProductDependantData, DesignFactors designFactors, DesignLoads designLoads)
        {
            BaseDORVADEX projectData = (BaseDORVADEX)abstractProjectData;
            ProductDORVADEX product = (ProductDORVADEX)abstractProduct;
            ProductDependantDataSLS productDependantData = (ProductDependantDataSLS)abstractProductDependantData;

            while (this.step.Init(projectData, product, productDependantData, designLoads))
            {
                this.step.Calculate(projectData, product, productDependantData, designFactors, designLoads);

                if (!this.step.HasNext(projectData, product, productDependantData))
                    break;

                this.step = this.step.GetNext();
            }
        }
    }
}
