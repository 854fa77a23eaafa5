/*
 * Groups the five strength results for one screw and fills them in with a single call. The
 * constructor creates every part, so the fields are not null afterwards. Each part reads only
 * product and project data, not another part's results, so their order here does not matter. The
 * axial and lateral capacity calculations read these fields directly.
 */
using DORVADEX.Project;
using DORVADEX.CalcClasses;

namespace SLS.Calculate
{
    /// <summary>
    /// Strengths.
    /// </summary>
    public class Strength
    {
        #region Members
        public YieldMoment yieldMoment;
        public EmbedmentStrength embedmentStrength;
        public WithdrawalStrength withdrawalStrength;
        public HeadPullThroughStrength headPullThroughStrength;
        public TensileCapacity tensileCapacity;
        #endregion Members

        /// <summary>
        /// Constructor. Instantiates all sub-classes.
        /// </summary>
        public Strength()
        {
            yieldMoment = new YieldMoment();
            embedmentStrength = new EmbedmentStrength();
            withdrawalStrength = new WithdrawalStrength();
            headPullThroughStrength = new HeadPullThroughStrength();
            tensileCapacity = new TensileCapacity();
        }

        /// <summary>
        /// Main calculate method.
        /// </summary>
        /// <param name="projectData">Project data.</param>
        /// <param name="product">Product data.</param>
        /// <param name="penetrationLength">Penetration lengths (Ld).</param>
        public void Calculate(BaseDORVADEX projectData, ProductDORVADEX product, PenetrationLength penetrationLength)
        {
            yieldMoment.Calculate(product);
            embedmentStrength.Calculate(projectData, product);
            // Only the withdrawal strength depends on the penetration lengths.
            withdrawalStrength.Calculate(projectData, product, penetrationLength);
            headPullThroughStrength.Calculate(projectData, product);
            tensileCapacity.Calculate(product);
        }
    }
}
