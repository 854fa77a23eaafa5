using DORVADEX.Project;
using DORVADEX.CalcClasses;

namespace SLS.Calculate
{
    /// <summary>
    /// Second (last) step in chain of steps.
    /// </summary>
    public class StepTwo : Step
    {
        #region Public methods
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="resultData">Result data.</param>
        public StepTwo(ResultDataSLS resultData) : base(resultData)
        {
            SetNext(this);
        }

        /// <summary>
        /// Initiates the step.
        /// </summary>
        /// <returns>True.</returns>
        public override bool Init(BaseDORVADEX projectData, ProductDORVADEX product, ProductDependantDataSLS productData, DesignLoads designLoads)
        {
            resultData.nftot++;
            resultData.CalculateGeometry(projectData, product, productData);
            return true;
        }
        #endregion Public methods
    }
}
