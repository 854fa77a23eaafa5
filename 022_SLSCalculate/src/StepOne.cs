using DORVADEX.Project;
using DORVADEX.CalcClasses;

namespace SLS.Calculate
{
    /// <summary>
    /// First step in chain of steps.
    /// </summary>
    public class StepOne : Step
    {
        #region Public methods
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="resultData">Result data.</param>
        public StepOne(ResultDataSLS resultData) : base(resultData) 
        {
            SetNext(new StepTwo(resultData));
        }

        /// <summary>
        /// Initiates the step.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        /// <param name="productData">Product dependant data.</param>
        /// <param name="designLoads">Design loads.</param>
        /// <returns>True.</returns>
        public override bool Init(BaseDORVADEX projectData, ProductDORVADEX product, ProductDependantDataSLS productData, DesignLoads designLoads)
        {
            resultData.UpdateNftot(designLoads.fced);
            resultData.CalculateGeometry(projectData, product, productData);
            return true;
        }
        #endregion Public methods
    }
}
