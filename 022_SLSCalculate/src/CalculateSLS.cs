/*
 * Runs the SLS calculation for project data with two members and a fastener product, through the
 * CalculatorHelper.Calculate overrides. HardInputPrechecks screens the project data, and Evaluate
 * fills the designLoads and designFactors fields. EvaluateProductDependantData computes
 * penetration lengths for one product, Validate checks that product against geometry and material
 * rules, and StartCalc computes the results. Only Evaluate assigns the design fields, and
 * StartCalc hands them to the step container, so Evaluate must run on the same instance first.
 * Each argument typed as a base class is cast to its DORVADEX or SLS subtype, which throws
 * InvalidCastException for any other type.
 */
using System;
using CalculatorHelper;
using Helper;
using OutputManager;
using DORVADEX.CalcClasses;
using DORVADEX.Project;

namespace SLS.Calculate
{
    public class CalculateSLS : CalculatorHelper.Calculate
    {
        /// <summary>
        /// designLoads and designFactors are null until Evaluate runs. After that, StartCalc and
        /// PrinterSLS.PrintEvaluationData read them.
        /// </summary>
        public DesignLoads designLoads;
        public DesignFactors designFactors;
        /// <summary>
        /// Replaced by a new instance on every StartCalc call; the same object is also returned
        /// from it.
        /// </summary>
        public ResultDataSLS resultData;
        StepContainer stepContainer;
        

        /// <summary>
        /// Warnings go into OutputManager instead of being returned. The result is true only when
        /// OutputManager holds no WARNING message at all, so a warning added by any earlier code
        /// also makes this return false.
        /// </summary>
        public override bool HardInputPrechecks(Base projectData)
        {
            BaseDORVADEX baseDORVADEX = (BaseDORVADEX) projectData;

            MemberSLS member1 = (MemberSLS) baseDORVADEX.projectArea.member1;
            MemberSLS member2 = (MemberSLS) baseDORVADEX.projectArea.member2;

            ProjectAreaSLS projectAreaSLS = (ProjectAreaSLS) baseDORVADEX.projectArea;


            // Service class 3 is not rejected directly; it only changes the result through the
            // warning count below.
            if (baseDORVADEX.loads.serviceClass == 3)
            {
                OutputManager.OutputManager.AddMessage(Level.WARNING, Helper.Helper.getWords("911"));
            }

            // Strictly greater: equal member heights pass without a warning.
            if (member2.height > member1.height)
            {
                OutputManager.OutputManager.AddMessage(Level.WARNING, Helper.Helper.getWords("912"));
            }

            return OutputManager.OutputManager.GetAllOfLevel(Level.WARNING).Count == 0;
        }

        public override void Evaluate(Base projectData)
        {
            BaseDORVADEX baseDORVADEX = (BaseDORVADEX) projectData;

            // Each call replaces its field with a fresh object, so evaluating again after input
            // changes discards the previous values.
            EvaluateDesignLoads(baseDORVADEX.loads, baseDORVADEX.safetyFactors.loadPartialSafetyFactors);
            EvaluateDesignFactors((MaterialPartialSafetyFactorsSLS) baseDORVADEX.safetyFactors.materialPartialSafetyFactors, baseDORVADEX.loads.loadsDuration);

        }

        /// <summary>
        /// Both load values must be the SLS result types, or the casts throw before DesignLoads is
        /// built.
        /// </summary>
        private void EvaluateDesignLoads(Loads loads, LoadsPartialSafetyFactors safetyFactors)
        {
            PermanentLoadsRES_SLS permLoads = (PermanentLoadsRES_SLS) loads.permanent;
            VariableLoadsRES_SLS varLoads = (VariableLoadsRES_SLS) loads.variable;

            designLoads = new DesignLoads();

            designLoads.Evaluate(permLoads, varLoads, safetyFactors);

        }

        private void EvaluateDesignFactors(MaterialPartialSafetyFactorsSLS gammaFactors, LoadsDuration duration)
        {
            designFactors = new DesignFactors();

            designFactors.Evaluate(gammaFactors, duration);
        }

        /// <summary>
        /// Nothing from projectData is used, so the penetration lengths depend on the product
        /// alone.
        /// </summary>
        public override ProductDependantData EvaluateProductDependantData(Base projectData, Product product)
        {
            ProductDependantDataSLS pdd = new ProductDependantDataSLS();

            pdd.PenetrationLength(product);

            return pdd;
        }

        /// <summary>
        /// Collects problems for one product into a new OutputList. Every check after the first
        /// only adds an error or warning and continues, so one call can report several. id and lgp
        /// come from the ProductDependantDataSLS built by EvaluateProductDependantData for the same
        /// product.
        /// </summary>
        public override OutputList Validate(Base abstractProjectData, Product abstractProduct,ProductDependantData abstractProductDependantData)
        {
            ProductDORVADEX product = (ProductDORVADEX) abstractProduct;

            BaseDORVADEX projectData = (BaseDORVADEX) abstractProjectData;

            ProductDependantDataSLS pdd = (ProductDependantDataSLS) abstractProductDependantData;

            MemberSLS member1 = (MemberSLS) projectData.projectArea.member1;

            MemberSLS member2 = (MemberSLS) projectData.projectArea.member2;

            OutputList ret = new OutputList();

            //Product Service Class
            if (product.dowel.service_class < projectData.loads.serviceClass)
            {
                // The product's service class is below the project's. This is the only check that
                // returns early, so no other message accompanies it.
                ret.AddError(Helper.Helper.getWords("898"));
                return ret;
            }
            //3 Product data
            if (product.dowel.type_head_ID != 1 && product.dowel.type_head_ID != 3)
            {
                // Only head type IDs 1 and 3 pass.
                ret.AddError(Helper.Helper.getWords("913"));
            }

            // Allowed excess is 5 for lengths under 300, otherwise 3·p. For example, l = 400 and p
            // = 2 give 6, so l − i_head − lg must not exceed 6.
            decimal tmpIzp = product.screw_length.l < 300 ? 5m : 3m*product.screw_diam.p;

            if ((product.screw_length.l - product.screw_diam.i_head - product.screw_length.lg) > tmpIzp)
            {
                ret.AddError(Helper.Helper.getWords("914"));
            }

            //EQ 3.3
            if ((double) product.screw_length.l > (member2.height - 5)/(1/Math.Sqrt(2)))
            {
                // Dividing by 1/√2 multiplies by √2. A member2 height of 200 gives (200 − 5)·1.414
                // ≈ 275.8, so a length of 300 fails and 270 passes.
                ret.AddError(Helper.Helper.getWords("915"));
            }

            if (product.screw_diam.d > 12)
            {
                ret.AddError(Helper.Helper.getWords("910"));
            }

            //3.4
            if (member1._base < pdd.penetrationLength.id + 10)
            {
                // member1._base must reach id + 10; with id ≈ 38.18, a base below about 48.18
                // fails.
                ret.AddError(Helper.Helper.getWords("916"));
            }

            //3.5
            if (product.screw_diam.d < 5m)
            {
                ret.AddError(Helper.Helper.getWords("917"));
            }

            //3.6
            if (member1.height < (12*(double) product.screw_diam.d))
            {
                // Each member height needs at least 12·d; d = 8 requires 96 or more.
                ret.AddError(Helper.Helper.getWords("918"));
            }

            if (member2.height < (12 * (double)product.screw_diam.d))
            {
                ret.AddError(Helper.Helper.getWords("919"));
            }

            //EQ 3.7
            if (pdd.penetrationLength.lgp < (8 * (double) product.screw_diam.d))
            {
                // lgp must be at least 8·d, so at least 64 for d = 8.
                ret.AddError(Helper.Helper.getWords("920"));
            }

            //EQ 3.8

            if (pdd.penetrationLength.id <= (10*(double) product.screw_diam.d))
            {
                // Unlike the other minimums, equality fails here: id must strictly exceed 10·d.
                ret.AddError(Helper.Helper.getWords("921"));
            }

            //3.18 PART 1
            if (projectData.projectArea.predrill && product.screw_diam.d <= 6 && member1.material.rho_k <= 500 && member2.material.rho_k <= 500)
            {
                // A warning, not an error: predrilling with d ≤ 6 when both densities are at most
                // 500.
                ret.AddWarning(Helper.Helper.getWords("922"));
            }

            //3.18 PART2

            if (!projectData.projectArea.predrill)
            {
                // && binds tighter than ||, so this warns for any d above 6, or for d ≤ 6 when
                // both rho_k exceed 500. Mixed densities with d ≤ 6 produce no warning.
                if (product.screw_diam.d <= 6 && member1.material.rho_k > 500 && member2.material.rho_k > 500 || product.screw_diam.d > 6)
                {
                    ret.AddWarning(Helper.Helper.getWords("923"));
                }
            }

            return ret;
        }

        public override ResultData StartCalc(Base abstractProjectData, Product abstractProduct, ProductDependantData abstractProductDependantData)
        {
            // Strength is computed into the new result first. The step container is then built
            // around that same object and run with the design fields.
            resultData = new ResultDataSLS();

            BaseDORVADEX projectData = (BaseDORVADEX)abstractProjectData;
            ProductDORVADEX product = ((ProductDORVADEX)abstractProduct);
            ProductDependantDataSLS pdd = (ProductDependantDataSLS)abstractProductDependantData;

            resultData.CalculateStrength(projectData, product, pdd);

            stepContainer = new StepContainer(resultData);
            // designFactors and designLoads are passed as they stand, which is null unless
            // Evaluate ran on this instance.
            stepContainer.Calculate(abstractProjectData, abstractProduct, abstractProductDependantData,
                designFactors, designLoads);

            return resultData;
        }
    }
}
