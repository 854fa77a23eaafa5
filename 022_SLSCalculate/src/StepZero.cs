using DORVADEX.Project;
using DORVADEX.CalcClasses;
using Helper;

namespace SLS.Calculate
{
    /// <summary>
    /// Zeroth step in chain of steps.
    /// </summary>
    public class StepZero : Step
    {
        #region Public methods
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="resultData">Result data.</param>
        public StepZero(ResultDataSLS resultData) : base(resultData)
        {
            SetNext(new StepOne(resultData));
        }

        /// <summary>
        /// Initiates the step.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        /// <param name="productData">Product dependant data.</param>
        /// <param name="designLoads">Design loads.</param>
        /// <returns>True if the step goes through, false if not and the step process shuts down.</returns>
        public override bool Init(BaseDORVADEX projectData, ProductDORVADEX product, ProductDependantDataSLS productData, DesignLoads designLoads)
        {
            resultData.nftot = 2;
            resultData.CalculateGeometry(projectData, product, productData);

            if (!resultData.GetGeometryFlag())
            {
                resultData.warning = Helper.Helper.getWords("924");
                resultData.verdict = -1;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the step flags wether the calculation should proceed into the next step or not.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        /// <param name="productData">Product dependant data.</param>
        /// <returns>True if there are more steps to process, false if not and the current step is the last to do.</returns>
        public override bool HasNext(BaseDORVADEX projectData, ProductDORVADEX product, ProductDependantDataSLS productData)
        {
            double ufc = resultData.utilizationFactors.ufc;
            double ufsv = resultData.utilizationFactors.ufsv;

            if (ufc <= 1 && ufsv <= 1) // OK, no need for another step
            {
                resultData.verdict = 1;

                if (!resultData.geometry.spchk2)
                    resultData.warning = Helper.Helper.getWords("924");

                return false;
            }
            else if (ufsv < 1) // More steps
            {
                return true;
            }

            // NOK
            resultData.verdict = 0;
            resultData.warning = Helper.Helper.getWords("926");
            return false;
        }
        #endregion Public methods
    }
}
