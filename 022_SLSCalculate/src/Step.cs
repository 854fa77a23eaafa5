using DORVADEX.Project;
using DORVADEX.CalcClasses;
using Helper;

namespace SLS.Calculate
{
    /// <summary>
    /// Abstract step class.
    /// </summary>
    public abstract class Step : ISteppable
    {
        #region Members
        private ISteppable next;
        protected ResultDataSLS resultData;
        #endregion Members

        #region Public methods
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="resultData">Result data.</param>
        public Step(ResultDataSLS resultData)
        {
            this.resultData = resultData;
        }

        /// <summary>
        /// Initiates the step.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        /// <param name="productData">Product dependant data.</param>
        /// <param name="designLoads">Design loads.</param>
        /// <returns>True if the step goes through, false if not and thus the step process shuts down.</returns>
        public abstract bool Init(BaseDORVADEX projectData, ProductDORVADEX product, ProductDependantDataSLS productData, DesignLoads designLoads);

        /// <summary>
        /// Calculates the step.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        /// <param name="productData">Product dependant data.</param>
        /// <param name="designFactors">Design factors.</param>
        /// <param name="designLoads">Design loads.</param>
        public void Calculate(BaseDORVADEX projectData, ProductDORVADEX product, ProductDependantDataSLS productData, DesignFactors designFactors, DesignLoads designLoads)
        {
            resultData.CalculateEfficiencyFactors();
            resultData.CalculateAxialCapacityFastener(projectData, product, designFactors, productData.penetrationLength);
            resultData.CalculateLoadBearingCapacityFastener(projectData, productData, product, designFactors);
            resultData.CalculateConnectionCapacity(projectData);
            resultData.CalculateShearResistance(projectData.projectArea.member2.material.fvk, designFactors);
            resultData.CalculateUtilizationFactors(projectData, productData, designLoads);
        }

        /// <summary>
        /// Checks the step flags wether the calculation should proceed into the next step or not.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        /// <param name="productData">Product dependant data.</param>
        /// <returns>True if there are more steps to process, false if not and the current step is the last to do.</returns>
        public virtual bool HasNext(BaseDORVADEX projectData, ProductDORVADEX product, ProductDependantDataSLS productData)
        {
            double ufc = resultData.utilizationFactors.ufc;
            bool geomFlag = resultData.geometry.spchk;

            if (ufc <= 1 && geomFlag) // OK, no need for another step
            {
                resultData.verdict = 1;

                if (!resultData.geometry.spchk2)
                    resultData.warning = Helper.Helper.getWords("924");

                return false;
            }
            else if (ufc > 1 && geomFlag) // More steps needed
            {
                return true;
            }
            else if (ufc > 1 && !geomFlag) // NOK
            {
                resultData.verdict = 0;
                resultData.warning = Helper.Helper.getWords("925");
                return false;
            }

            resultData.verdict = 0;
            resultData.warning = Helper.Helper.getWords("924");
            return false;
        }

        /// <summary>
        /// Gets next step.
        /// </summary>
        /// <returns>Next step.</returns>
        public ISteppable GetNext()
        {
            return this.next;
        }

        /// <summary>
        /// Sets next step.
        /// </summary>
        /// <param name="next">Next step.</param>
        public void SetNext(ISteppable next)
        {
            this.next = next;
        }
        #endregion Public methods
    }
}
