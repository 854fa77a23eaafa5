/*
 * Entry point for the beam calculation. Evaluate computes the shared design load and runs the beam
 * verifications. StartCalc then sizes and lays out the screws for one product and sets a verdict,
 * and Validate rejects products that do not fit. Evaluate must run before StartCalc, because it
 * sets the static FD used across the design classes and creates the beamCalculation that the
 * reinforcement path reads. CalculateKmod is shared by every resistance class.
 */
using CalculatorHelper;
using Helper;
using System;
using System.Linq;
using DORVADEX.CalcClasses;
using DORVADEX.Project;
using static DORVADEX.Project.LoadsDuration;

namespace RES.Calculate
{
    public class CalculateRES : CalculatorHelper.Calculate
    {
        /// <summary>
        /// Factored design load set by CalculateFd and read by the verification and design classes.
        /// Because it is static, it holds the value from the last Evaluate.
        /// </summary>
        public static double FD;

        public BeamCalculation beamCalculation;
        public ResultDataRES result;

        public override void Evaluate(CalculatorHelper.Base inputData)
        {
            BaseDORVADEX data = (BaseDORVADEX)inputData;
            ProjectAreaRES area = (ProjectAreaRES)data.projectArea;
            CalculateFd(data.loads, data.safetyFactors.loadPartialSafetyFactors);
            beamCalculation = new BeamCalculation(area.applicationType);
            beamCalculation.Calculate(data, area.applicationType);
        }

        /// <summary>
        /// Combines permanent and variable loads with their partial factors and scales the sum by
        /// 1000. For example, gammaG 1.35, fg 10, gammaQ 1.5 and fq 5 give (13.5 + 7.5) · 1000 =
        /// 21000.
        /// </summary>
        private static void CalculateFd(Loads loads, LoadsPartialSafetyFactors safetyFactors)
        {
            PermanentLoadsRES_SLS permanentLoads = (PermanentLoadsRES_SLS)loads.permanent;
            VariableLoadsRES_SLS variableLoads = (VariableLoadsRES_SLS)loads.variable;
            FD = (safetyFactors.gammaG * permanentLoads.fg + safetyFactors.gammaQ * variableLoads.fq) * 1000;
        }

        public override ResultData StartCalc(CalculatorHelper.Base abstractProjectData, Product abstractProduct, ProductDependantData abstractProductDependantData)
        {
            result = new ResultDataRES();
            BaseDORVADEX data = (BaseDORVADEX)abstractProjectData;
            ProjectAreaRES area = (ProjectAreaRES)data.projectArea;
            ProductDORVADEX product = (ProductDORVADEX)abstractProduct;

            if (area.applicationType == ApplicationTypeRES.NOTCHED_BEAM)
            {
                result.designProcedure.StartDesignProcedure(data, product);
            }
            else
            {
                // The reinforcement design needs the support pressure resistance computed during
                // Evaluate, so beamCalculation must already exist.
                result.designProcedure.StartDesignProcedure(data, product, beamCalculation.reinforcementSupportPressureVerification.designResistance);
            }
            CheckResults(area, result);
            return result;
        }

        /// <summary>
        /// Sets verdict 0 with a message on the first failing rule, or verdict 1 when the layout
        /// passes. The message texts come from Helper.getWords keys.
        /// </summary>
        private void CheckResults(ProjectAreaRES area, ResultDataRES result)
        {
            if (area.applicationType == ApplicationTypeRES.NOTCHED_BEAM)
            {
                NotchConnectionLayout layout = (NotchConnectionLayout)result.designProcedure.layout;
                // A notched layout needs at least two screws across the width and at least one
                // row.
                if (layout.n2 < 2 || layout.n1 < 1)
                {
                    result.verdict = VerificationsVerdict.NOT_VALIDATED;
                    result.warning = Helper.Helper.getWords("901");
                }
                else if (Math.Abs(layout.screwsCoordinates[0].Y) > layout.l2 / 2)
                {
                    // The first screw sits at the most negative Y offset of a symmetric row. If it
                    // lies beyond half of l2, the whole row is wider than the usable width.
                    result.verdict = VerificationsVerdict.NOT_VALIDATED;
                    result.warning = "The evaluated screw coordinate exceeds the beam's dimension";
                }
                else
                {
                    NotchDesignEquation designEquationN = ((NotchScrewsNumberCalculation)result.designProcedure.screwsNumber).designEquationN;
                    // Compares the screws actually placed with the number the design equation
                    // requires.
                    if (layout._n < designEquationN.n)
                    {
                        result.verdict = VerificationsVerdict.NOT_VALIDATED;
                        result.warning = Helper.Helper.getWords("903");
                        return;
                    }
                    // Finds the screw with the largest X. Starting at the origin is enough because
                    // notched coordinates start at a1CG and grow with each row.
                    Point maxLayoutPoint = new Point(0, 0);
                    foreach (Point p in result.designProcedure.layout.screwsCoordinates)
                    {
                        if (p.X > maxLayoutPoint.X)
                        {
                            maxLayoutPoint = p;
                        }
                    }
                    // Screws beyond l1 still pass, but they get a warning instead of an empty
                    // message.
                    if (maxLayoutPoint.X <= layout.l1)
                    {
                        result.verdict = VerificationsVerdict.VALIDATED;
                        result.warning = "";
                    }
                    else
                    {
                        result.verdict = VerificationsVerdict.VALIDATED;
                        result.warning = Helper.Helper.getWords("904");
                    }
                }
            }
            else
            {
                ReinforcementScrewsNumberCalculation numberCalculation = (ReinforcementScrewsNumberCalculation)result.designProcedure.screwsNumber;
                // The screw grid must fit the usable area, with (n0 - 1) spacings of a1 within l1
                // and (n90 - 1) spacings of a2 within l2. For example, n0 4 and a1 56 need 168.
                if ((numberCalculation.designEquationR.n0 - 1) * result.designProcedure.layout.a1 > result.designProcedure.layout.l1)
                {
                    result.verdict = VerificationsVerdict.NOT_VALIDATED;
                    result.warning = Helper.Helper.getWords("905");
                    return;
                }
                if ((numberCalculation.compressionResistance.n90 - 1) * result.designProcedure.layout.a2 > result.designProcedure.layout.l2)
                {
                    result.verdict = VerificationsVerdict.NOT_VALIDATED;
                    result.warning = Helper.Helper.getWords("905");
                    return;
                }
                result.verdict = VerificationsVerdict.VALIDATED;
            }
        }

        /// <summary>
        /// Checks the product against the project before calculating. A service class below the
        /// project's ends the check at once, and all other failures are collected together.
        /// </summary>
        public override OutputList Validate(CalculatorHelper.Base abstractProjectData, Product abstractProduct, ProductDependantData productDependantData)
        {
            OutputList outputList = new OutputList();
            NotchedBeam notchedBeam = null;
            BaseDORVADEX data = (BaseDORVADEX)abstractProjectData;
            ProjectAreaRES area = (ProjectAreaRES)data.projectArea;
            var areaMember = (MemberRES)area.member1;
            if (area.applicationType == ApplicationTypeRES.NOTCHED_BEAM)
            {
                notchedBeam = (NotchedBeam)area.member1;
            }
            else
            {
                ReinforcementBeam reinforcementBeam = (ReinforcementBeam)area.member1;
            }
            ProductDORVADEX product = (ProductDORVADEX)abstractProduct;

            if (product.dowel.service_class < data.loads.serviceClass)
            {
                outputList.AddError(Helper.Helper.getWords("898"));
                return outputList;
            }

            // A screw longer than the member height cannot fit.
            if ((double)product.screw_length.l > areaMember.height)
            {
                outputList.AddError(Helper.Helper.getWords("906"));
            }

            // For notched beams the screw must reach past the notch depth by min(0.75 · overhang
            // length, notch depth). For example, depth 100 and overhang 120 give 100 + 90 = 190 as
            // the shortest allowed length.
            if (area.applicationType == ApplicationTypeRES.NOTCHED_BEAM && (double)product.screw_length.l < notchedBeam.notchedDepth + Math.Min(1.5 * notchedBeam.overhangLength / 2, notchedBeam.notchedDepth))
            {
                outputList.AddError(Helper.Helper.getWords("907"));
            }

            // The length l may exceed lg by at most 5.
            if (product.screw_length.l - product.screw_length.lg > 5)
            {
                outputList.AddError(Helper.Helper.getWords("908"));
            }

            // d must lie from 6 to 12 inclusive, and the ratio d1 / d from 0.6 to 0.75.
            if (product.screw_diam.d < 6 || product.screw_diam.d > 12)
            {
                outputList.AddError(Helper.Helper.getWords("909"));
            }

            if ((double)(product.screw_diam.d1 / product.screw_diam.d) < 0.6 || (double)(product.screw_diam.d1 / product.screw_diam.d) > 0.75)
            {
                outputList.AddError(Helper.Helper.getWords("910"));
            }
            return outputList;
        }

        /// <summary>
        /// Maps load duration and service class to kmod. Service classes 1 and 2 share the higher
        /// value, and every other class gets the lower one; for example, MEDIUMTERM in class 3
        /// gives 0.65. A duration not listed returns 0.
        /// </summary>
        public static double CalculateKmod(Loads loads)
        {
            double kmod = 0;
            switch (loads.loadsDuration)
            {
                case LoadsDuration.INSTANTANEOUS:
                    if (loads.serviceClass == 1 || loads.serviceClass == 2)
                    {
                        kmod = 1.1;
                    }
                    else
                    {
                        kmod = 0.9;
                    }
                    break;
                case LoadsDuration.LONG_TERM:
                    if (loads.serviceClass == 1 || loads.serviceClass == 2)
                    {
                        kmod = 0.7;
                    }
                    else
                    {
                        kmod = 0.55;
                    }
                    break;
                case LoadsDuration.MEDIUM_TERM:
                    if (loads.serviceClass == 1 || loads.serviceClass == 2)
                    {
                        kmod = 0.8;
                    }
                    else
                    {
                        kmod = 0.65;
                    }
                    break;
                case LoadsDuration.PERMANENT:
                    if (loads.serviceClass == 1 || loads.serviceClass == 2)
                    {
                        kmod = 0.6;
                    }
                    else
                    {
                        kmod = 0.5;
                    }
                    break;
                case LoadsDuration.SHORT_TERM:
                    if (loads.serviceClass == 1 || loads.serviceClass == 2)
                    {
                        kmod = 0.9;
                    }
                    else
                    {
                        kmod = 0.7;
                    }
                    break;
            }
            return kmod;
        }

    }


}
