using DORVADEX.Project;
using DORVADEX.CalcClasses;

namespace SLS.Calculate
{
    /// <summary>
    /// Interface for steps.
    /// </summary>
    public interface ISteppable
    {
        /// <summary>
        /// Initiates the step.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        /// <param name="productData">Product dependant data.</param>
        /// <param name="designLoads">Design loads.</param>
        /// <returns>True if the step goes through, false if not and the step process shuts down.</returns>
        bool Init(BaseDORVADEX projectData, ProductDORVADEX product, ProductDependantDataSLS productData, DesignLoads designLoads);

        /// <summary>
        /// Calculates the step.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        /// <param name="productData">Product dependant data.</param>
        /// <param name="designFactors">Design factors.</param>
        /// <param name="designLoads">Design loads.</param>
        void Calculate(BaseDORVADEX projectData, ProductDORVADEX product, ProductDependantDataSLS productData, DesignFactors designFactors, DesignLoads designLoads);

        /// <summary>
        /// Checks the step flags wether the calculation should proceed into the next step or not.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        /// <param name="productData">Product dependant data.</param>
        /// <returns>True if there are more steps to process, false if not and the current step is the last to do.</returns>
        bool HasNext(BaseDORVADEX projectData, ProductDORVADEX product, ProductDependantDataSLS productData);

        /// <summary>
        /// Gets next step.
        /// </summary>
        /// <returns>Next step.</returns>
        ISteppable GetNext();

        /// <summary>
        /// Sets next step.
        /// </summary>
        /// <param name="next">Next step.</param>
        void SetNext(ISteppable next);
    }
}
