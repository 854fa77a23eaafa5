/*
 * Writes the RES calculation's inputs, beam checks and design results as a text report through the
 * static OutputManager, by opening titled paragraphs, adding "label = value" lines and closing
 * them. The three public overrides are the entry points: project data, evaluation data and
 * calculation data. Each base-typed argument is hard-cast to its RES or DORVADEX subtype, so a
 * mismatched object throws InvalidCastException. Sections are chosen by application type, except
 * the beam checks, which branch on whether a reinforcement support pressure result exists.
 * Paragraph opens and closes must stay paired across methods, because two helpers close a
 * paragraph that the helper before them left open.
 */
using System;
using CalculatorHelper;
using DORVADEX.Project;
using DORVADEX.CalcClasses;
using Helper;
using GALDAVO.Data;
using OutputManager;


namespace RES.Calculate
{
    /// <summary>
    /// Implements the Printer callbacks for the RES calculation; it declares no fields, so each
    /// call depends only on its arguments and on the shared OutputManager paragraph state.
    /// </summary>
    public class PrinterRES : Printer
    {
        #region Public methods

        /// <summary>
        /// resultData must be a ResultDataRES, and projectData a BaseDORVADEX whose projectArea is
        /// a ProjectAreaRES. Otherwise a cast throws before anything is written. The area is passed
        /// on so the design procedure can pick the notched or reinforcement sections.
        /// </summary>
        public override void PrintCalculationData(ResultData resultData, Product product, Base projectData)
        {
            ResultDataRES result = (ResultDataRES)resultData;
            ProjectAreaRES area = (ProjectAreaRES)((BaseDORVADEX)projectData).projectArea;

            PrintDesignProcedure(result, area);
        }

        /// <summary>
        /// calculate must be a CalculateRES. The cast runs after the EVALUATION DATA heading has
        /// been started, so a wrong type throws with that paragraph already opened.
        /// </summary>
        public override void PrintEvaluationData(CalculatorHelper.Calculate calculate)
        {
            OutputManager.OutputManager.StartParagraph("EVALUATION DATA:");
            CalculateRES calculation = (CalculateRES)calculate;

            // Only the beam calculation part of the RES calculation is reported here; the design
            // results are printed separately by PrintCalculationData.
            this.PrintBeamsCalculation(calculation.beamCalculation);

            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Prints in a fixed order: application settings, then member and support data, then loads
        /// and safety factors. projectArea must be a ProjectAreaRES or the cast throws before any
        /// output.
        /// </summary>
        public override void PrintProjectData(Base projectData)
        {
            BaseDORVADEX project = (BaseDORVADEX)projectData;

            ProjectAreaRES projectArea = (ProjectAreaRES)project.projectArea;

            OutputManager.OutputManager.StartParagraph("Application data");
            // Values are joined through string concatenation, so enums and numbers appear as their
            // ToString text, and a null reference leaves nothing after the label.
            OutputManager.OutputManager.AddTxtMessage("Application type = " + projectArea.applicationType);
            OutputManager.OutputManager.AddTxtMessage("Calculation Type = " + projectArea.calculationType);
            OutputManager.OutputManager.AddTxtMessage("Predrill = " + projectArea.predrill);
            OutputManager.OutputManager.AddTxtMessage("Predrilling depth = " + projectArea.predrillingDepth);
            OutputManager.OutputManager.EndParagraph();
            // An empty message is used throughout as a blank separator line after a closed
            // paragraph.
            OutputManager.OutputManager.AddTxtMessage("");

            this.PrintMembersData(projectArea);
            this.PrintLoadsData(project);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Writes three sibling paragraphs: loads, load partial factors and material partial
        /// factors. permanent must be a PermanentLoadsRES_SLS and variable a VariableLoadsRES_SLS,
        /// or the casts throw before the Loads paragraph opens.
        /// </summary>
        private void PrintLoadsData(BaseDORVADEX data)
        {
            PermanentLoadsRES_SLS permanentLoads = (PermanentLoadsRES_SLS)data.loads.permanent;
            VariableLoadsRES_SLS variableLoads = (VariableLoadsRES_SLS)data.loads.variable;

            OutputManager.OutputManager.StartParagraph("Loads");
            // Service class and load duration come from the shared loads object; only fg and fq
            // need the SLS subtypes read above.
            OutputManager.OutputManager.AddTxtMessage("Service class = " + data.loads.serviceClass);
            OutputManager.OutputManager.AddTxtMessage("Loads duration = " + data.loads.loadsDuration);
            OutputManager.OutputManager.AddTxtMessage("Fg = " + permanentLoads.fg);
            OutputManager.OutputManager.AddTxtMessage("Fq = " + variableLoads.fq);
            OutputManager.OutputManager.EndParagraph();

            OutputManager.OutputManager.StartParagraph("Loads partial safety factors");
            OutputManager.OutputManager.AddTxtMessage("gammaG = " + data.safetyFactors.loadPartialSafetyFactors.gammaG);
            OutputManager.OutputManager.AddTxtMessage("gammaQ = " + data.safetyFactors.loadPartialSafetyFactors.gammaQ);
            OutputManager.OutputManager.EndParagraph();

            OutputManager.OutputManager.StartParagraph("Material partial safety factors");
            // This cast runs after the material factors paragraph has been opened, so a factor
            // object that is not MaterialPartialSafetyFactorsRES throws with that paragraph
            // started.
            MaterialPartialSafetyFactorsRES materialFactors = (MaterialPartialSafetyFactorsRES)data.safetyFactors.materialPartialSafetyFactors;
            OutputManager.OutputManager.AddTxtMessage("gammaM2 = " + materialFactors.gammaM2);
            OutputManager.OutputManager.AddTxtMessage("gammaM3 = " + materialFactors.gammaM3);
            OutputManager.OutputManager.AddTxtMessage("gammaMi = " + materialFactors.gammaMi);
            OutputManager.OutputManager.EndParagraph();
            
        }

        /// <summary>
        /// Prints the first member's section and one type-specific dimension, its material as a
        /// nested paragraph, then the support as a separate paragraph. member1 must be a MemberRES.
        /// </summary>
        private void PrintMembersData(ProjectAreaRES area)
        {
            MemberRES member1 = (MemberRES)area.member1;
            OutputManager.OutputManager.StartParagraph("Member data");
            OutputManager.OutputManager.AddTxtMessage("Base = " + member1._base);
            OutputManager.OutputManager.AddTxtMessage("Height = " + member1.height);
            OutputManager.OutputManager.AddTxtMessage("Overhang length = " + member1.overhangLength);
            // Only NOTCHED_BEAM takes the notch branch; every other application type is treated as
            // a reinforcement beam, so member1 must then be a ReinforcementBeam or the cast
            // throws.
            if (area.applicationType == ApplicationTypeRES.NOTCHED_BEAM)
            {
                NotchedBeam notch = (NotchedBeam)member1;
                OutputManager.OutputManager.AddTxtMessage("Notched depth = " + notch.notchedDepth);
            }
            else
            {
                ReinforcementBeam reinf = (ReinforcementBeam)member1;
                OutputManager.OutputManager.AddTxtMessage("Load span = " + reinf.loadSpan);
            }

            // Material is opened while Member data is still open, so it is nested inside it. The
            // two EndParagraph calls below close Material first and then Member data.
            OutputManager.OutputManager.StartParagraph("Material");
            OutputManager.OutputManager.AddTxtMessage("Category = " + member1.material.category);
            OutputManager.OutputManager.AddTxtMessage("Name = " + member1.material.name);
            OutputManager.OutputManager.EndParagraph();

            OutputManager.OutputManager.EndParagraph();

            OutputManager.OutputManager.StartParagraph("Support data");
            OutputManager.OutputManager.AddTxtMessage("Type = " + area.support.type);
            OutputManager.OutputManager.AddTxtMessage("Base = " + area.support._base);
            OutputManager.OutputManager.AddTxtMessage("Height = " + area.support.height);
            OutputManager.OutputManager.AddTxtMessage("Length = " + area.support.length);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");
        }

        /// <summary>
        /// Wraps the verdict, the screw-number section for the application type and the connection
        /// layout in one DESIGN PROCEDURE paragraph. The layout is printed for both application
        /// types.
        /// </summary>
        private void PrintDesignProcedure(ResultDataRES result, ProjectAreaRES area)
        {
            OutputManager.OutputManager.StartParagraph("DESIGN PROCEDURE");
            // A verdict other than NOT_VALIDATED or VALIDATED prints no verdict line, but the
            // sections below are still written.
            if(result.verdict == VerificationsVerdict.NOT_VALIDATED)
            {
                OutputManager.OutputManager.AddTxtMessage("NOT VALIDATED");
            }
            else if(result.verdict == VerificationsVerdict.VALIDATED)
            {
                OutputManager.OutputManager.AddTxtMessage("VALIDATED");
            }
            
            // This uses the same NOTCHED_BEAM test as PrintMembersData. Each branch casts
            // designProcedure.screwsNumber to a different calculation class, so the test and the
            // stored calculation type must agree.
            if(area.applicationType == ApplicationTypeRES.NOTCHED_BEAM)
            {
                this.PrintNotchRequiredNumberOfScrews(result, area);
            }
            else
            {
                this.PrintReinfNumberOfScrews(result);
            }

            // Called for every application type. The notch-only screw-count block inside it is
            // guarded by its own application type test.
            this.PrintNotchConnectionLayout(result, area);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");
        }

        /// <summary>
        /// Edge distances, the reinforcement area and screw coordinates are read from the base
        /// layout type, so they work for both beam kinds. Only the screw-count block needs
        /// NotchConnectionLayout.
        /// </summary>
        private void PrintNotchConnectionLayout(ResultDataRES result, ProjectAreaRES area)
        {
            OutputManager.OutputManager.StartParagraph("CONNECTION LAYOUT");
            OutputManager.OutputManager.StartParagraph("Edges");
            OutputManager.OutputManager.AddTxtMessage("a1 = " + result.designProcedure.layout.a1);
            OutputManager.OutputManager.AddTxtMessage("a2 = " +result.designProcedure.layout.a2);
            OutputManager.OutputManager.AddTxtMessage("a1CG = " + result.designProcedure.layout.a1CG);
            OutputManager.OutputManager.AddTxtMessage("a2cg = " +result.designProcedure.layout.a2CG);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");

            OutputManager.OutputManager.StartParagraph("Reinforcement area");
            OutputManager.OutputManager.AddTxtMessage("l1 = " + result.designProcedure.layout.l1);
            OutputManager.OutputManager.AddTxtMessage("l2 = " + result.designProcedure.layout.l2);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");

            // For a notched beam the layout must be a NotchConnectionLayout. Other application
            // types skip this block and never attempt the cast.
            if (area.applicationType == ApplicationTypeRES.NOTCHED_BEAM)
            {
                NotchConnectionLayout layout = (NotchConnectionLayout)result.designProcedure.layout;

                OutputManager.OutputManager.StartParagraph("Number of reinforcement screws");
                // Labels are fixed strings and do not always match field names: lagrange_2 reads
                // lagrange_n2, and n' reads _n.
                OutputManager.OutputManager.AddTxtMessage("lagrange_2 = " + layout.lagrange_n2);
                OutputManager.OutputManager.AddTxtMessage("max_n2 = " + layout.max_n2);
                OutputManager.OutputManager.AddTxtMessage("n2 = " + layout.n2);
                OutputManager.OutputManager.AddTxtMessage("n1 = " + layout.n1);
                OutputManager.OutputManager.AddTxtMessage("n' = " + layout._n);
                OutputManager.OutputManager.EndParagraph();
                OutputManager.OutputManager.AddTxtMessage("");
            }
            
            OutputManager.OutputManager.StartParagraph("Coordinates");
            // Screws are numbered from 1 in enumeration order, and each one adds three lines. For
            // example, two points give Screw 1, X, Y, Screw 2, X, Y. An empty collection leaves an
            // empty Coordinates paragraph.
            int i = 1;
            foreach(Point point in result.designProcedure.layout.screwsCoordinates)
            {
                OutputManager.OutputManager.AddTxtMessage("Screw " + i);
                OutputManager.OutputManager.AddTxtMessage("X = " + point.X);
                OutputManager.OutputManager.AddTxtMessage("Y = " + point.Y);

                i++;
            }
            // The first EndParagraph closes Coordinates; the second closes the CONNECTION LAYOUT
            // paragraph opened at the top of this method.
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");
        }

        /// <summary>
        /// Reinforcement path: designProcedure.screwsNumber must be a
        /// ReinforcementScrewsNumberCalculation. It prints six sub-paragraphs inside one outer
        /// paragraph: design action, withdrawal, buckling, compression, design equation and
        /// utilization. All values are read from the calculation, not computed here.
        /// </summary>
        private void PrintReinfNumberOfScrews(ResultDataRES result)
        {
            OutputManager.OutputManager.StartParagraph("Required number of reinforcement screws");
            ReinforcementScrewsNumberCalculation calculate = (ReinforcementScrewsNumberCalculation)result.designProcedure.screwsNumber;

            OutputManager.OutputManager.StartParagraph("Design action");
            OutputManager.OutputManager.AddTxtMessage("Fd = " + calculate.designAction.Fd);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");

            // Unlike the notch path, this withdrawal section has a single lp1 and fax1 set, with
            // no second-part terms.
            OutputManager.OutputManager.StartParagraph("Withdrawal (pushing-in) resistance");
            OutputManager.OutputManager.AddTxtMessage("kmod = " + calculate.withdrawalResistance.kmod);
            OutputManager.OutputManager.AddTxtMessage("kd = " + calculate.withdrawalResistance.kd);
            OutputManager.OutputManager.AddTxtMessage("d = " + calculate.withdrawalResistance.d);
            OutputManager.OutputManager.AddTxtMessage("lg = " + calculate.withdrawalResistance.lg);
            OutputManager.OutputManager.AddTxtMessage("lp1 = " + calculate.withdrawalResistance.lp1);
            OutputManager.OutputManager.AddTxtMessage("pa1 = " + calculate.withdrawalResistance.pa1);
            OutputManager.OutputManager.AddTxtMessage("pk = " + calculate.withdrawalResistance.pk);
            OutputManager.OutputManager.AddTxtMessage("fax,k = " + calculate.withdrawalResistance.fax_k);
            OutputManager.OutputManager.AddTxtMessage("fax1,k = " + calculate.withdrawalResistance.fax1_k);
            OutputManager.OutputManager.AddTxtMessage("Fax1,k,rk = " + calculate.withdrawalResistance.Fax1_k_rk);
            OutputManager.OutputManager.AddTxtMessage("Fax,k,rd = " + calculate.withdrawalResistance.Fax_k_rd);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");

            // Buckling and compression sections appear only on the reinforcement path; the notch
            // path goes straight from withdrawal to the design equation.
            OutputManager.OutputManager.StartParagraph("Buckling resistance");
            OutputManager.OutputManager.AddTxtMessage("gammaMi = " + calculate.bucklingResistance.gammaMi);
            OutputManager.OutputManager.AddTxtMessage("kmod = " + calculate.bucklingResistance.kmod);
            OutputManager.OutputManager.AddTxtMessage("pk = " + calculate.bucklingResistance.pk);
            OutputManager.OutputManager.AddTxtMessage("Ls = " + calculate.bucklingResistance.Is);
            OutputManager.OutputManager.AddTxtMessage("Es = " + calculate.bucklingResistance.es);
            OutputManager.OutputManager.AddTxtMessage("ch = " + calculate.bucklingResistance.ch);
            OutputManager.OutputManager.AddTxtMessage("Nki,k = " + calculate.bucklingResistance.Nki_k);
            OutputManager.OutputManager.AddTxtMessage("lambdaK = " + calculate.bucklingResistance.lambdaK);
            OutputManager.OutputManager.AddTxtMessage("k = " + calculate.bucklingResistance.k);
            OutputManager.OutputManager.AddTxtMessage("kc = " + calculate.bucklingResistance.kc);
            OutputManager.OutputManager.AddTxtMessage("d1 = " + calculate.bucklingResistance.d1);
            OutputManager.OutputManager.AddTxtMessage("fy,k = " + calculate.bucklingResistance.fy_k);
            OutputManager.OutputManager.AddTxtMessage("Npl,k = " + calculate.bucklingResistance.Npl_k);
            OutputManager.OutputManager.AddTxtMessage("Fki,rk = " + calculate.bucklingResistance.Fki_rk);
            OutputManager.OutputManager.AddTxtMessage("Fki,rd = " + calculate.bucklingResistance.Fki_rd);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");

            OutputManager.OutputManager.StartParagraph("Compression resistance");
            OutputManager.OutputManager.AddTxtMessage("lad = " + calculate.compressionResistance.lad);
            OutputManager.OutputManager.AddTxtMessage("a3,c = " + calculate.compressionResistance.a3_c);
            OutputManager.OutputManager.AddTxtMessage("a1 = " + calculate.compressionResistance.a1);
            OutputManager.OutputManager.AddTxtMessage("lef,2 = " + calculate.compressionResistance.lef_2);
            OutputManager.OutputManager.AddTxtMessage("fc,90d = " + calculate.compressionResistance.fc_90_d);
            OutputManager.OutputManager.AddTxtMessage("n90 = " + calculate.compressionResistance.n90);
            OutputManager.OutputManager.AddTxtMessage("N = " + calculate.compressionResistance.N);
            OutputManager.OutputManager.AddTxtMessage("Fc,90rd = " + calculate.compressionResistance.Fc_90_rd);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");

            OutputManager.OutputManager.StartParagraph("Design equation");
            // The value labelled M is read from designEquationR.u. The notch path uses
            // designEquationN instead.
            OutputManager.OutputManager.AddTxtMessage("M = " + calculate.designEquationR.u);
            OutputManager.OutputManager.AddTxtMessage("n0 = " + calculate.designEquationR.n0);
            OutputManager.OutputManager.AddTxtMessage("lef2 = " + calculate.designEquationR.lef_2);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");

            OutputManager.OutputManager.StartParagraph("Utilization factor");
            // The utilization is printed as a bare number, with no SATISFIED line, unlike the
            // support pressure checks.
            OutputManager.OutputManager.AddTxtMessage("UF_Reinforcement = " + calculate.util);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");

            // Closes the outer Required number of reinforcement screws paragraph opened at the
            // top; every inner paragraph above is already closed.
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");
        }

        /// <summary>
        /// Notched-beam path: screwsNumber must be a NotchScrewsNumberCalculation, and area.member1
        /// must be a NotchedBeam for the hn line. It prints design action, withdrawal, design
        /// equation and utilization inside one outer paragraph.
        /// </summary>
        private void PrintNotchRequiredNumberOfScrews(ResultDataRES result, ProjectAreaRES area)
        {
            OutputManager.OutputManager.StartParagraph("Required number of reinforcement screws");
            NotchScrewsNumberCalculation calculate = (NotchScrewsNumberCalculation)result.designProcedure.screwsNumber;

            OutputManager.OutputManager.StartParagraph("Design action");
            OutputManager.OutputManager.AddTxtMessage("hef = " + calculate.designAction.hef);
            OutputManager.OutputManager.AddTxtMessage("alpha = " + calculate.designAction.alpha);
            OutputManager.OutputManager.AddTxtMessage("Fd = " + calculate.designAction.Fd);
            OutputManager.OutputManager.AddTxtMessage("Ft90d = " + calculate.designAction.Ft_90d);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");

            OutputManager.OutputManager.StartParagraph("Withdrawal resistance");
            OutputManager.OutputManager.AddTxtMessage("kmod = " + calculate.withdrawalResistance.kmod);
            OutputManager.OutputManager.AddTxtMessage("kd = " + calculate.withdrawalResistance.kd);
            OutputManager.OutputManager.AddTxtMessage("d = " + calculate.withdrawalResistance.d);
            OutputManager.OutputManager.AddTxtMessage("lg = " + calculate.withdrawalResistance.lg);
            OutputManager.OutputManager.AddTxtMessage("l = " + calculate.withdrawalResistance.l);
            // hn comes from the member geometry rather than from the calculation object. The
            // caller's NOTCHED_BEAM test is what makes this cast hold.
            NotchedBeam member = (NotchedBeam)area.member1;
            OutputManager.OutputManager.AddTxtMessage("hn = " + member.notchedDepth);
            OutputManager.OutputManager.AddTxtMessage("lp1 = " + calculate.withdrawalResistance.lp1);
            OutputManager.OutputManager.AddTxtMessage("lp2 = " + calculate.withdrawalResistance.lp2);
            OutputManager.OutputManager.AddTxtMessage("pa1 = " + calculate.withdrawalResistance.pa1);
            OutputManager.OutputManager.AddTxtMessage("pk = " + calculate.withdrawalResistance.pk);
            OutputManager.OutputManager.AddTxtMessage("fax,k = " + calculate.withdrawalResistance.fax_k);
            OutputManager.OutputManager.AddTxtMessage("fax1,k = " + calculate.withdrawalResistance.fax1_k);
            // Here withdrawal has two parts, with fax1/fax2 and Fax1/Fax2 characteristic values,
            // before the single design value Fax,k,rd.
            OutputManager.OutputManager.AddTxtMessage("fax2,k = " + calculate.withdrawalResistance.fax2_k);
            OutputManager.OutputManager.AddTxtMessage("Fax1,k,rk = " + calculate.withdrawalResistance.Fax1_k_rk);
            OutputManager.OutputManager.AddTxtMessage("Fax2,k,rk = " + calculate.withdrawalResistance.Fax2_k_rk);
            OutputManager.OutputManager.AddTxtMessage("Fax,k,rd = " + calculate.withdrawalResistance.Fax_k_rd);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");

            OutputManager.OutputManager.StartParagraph("Design equation");
            // The value labelled M is read from designEquationN.u, and n is the screw count from
            // the same equation.
            OutputManager.OutputManager.AddTxtMessage("M = " + calculate.designEquationN.u);
            OutputManager.OutputManager.AddTxtMessage("n = " + calculate.designEquationN.n);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");

            OutputManager.OutputManager.StartParagraph("Utilization factor");
            OutputManager.OutputManager.AddTxtMessage("UF_Reinforcement = " + calculate.util);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");

            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");
        }

        /// <summary>
        /// The branch depends on whether reinforcementSupportPressureVerification is null, not on
        /// the application type. Null selects the notch path, which then reads
        /// notchShearVerification and notchSupportPressureVerification and needs both set.
        /// </summary>
        private void PrintBeamsCalculation(BeamCalculation beamCalculation)
        {
            OutputManager.OutputManager.StartParagraph("BEAMS CALCULATION");

            if(beamCalculation.reinforcementSupportPressureVerification == null)
            {
                // The order matters. Shear verification closes its own paragraphs. The support
                // pressure verification leaves its outer paragraph open for the utilization factor
                // method to close.
                this.PrintShearVerificationNotch(beamCalculation);
                this.PrintNotchSupportPressureVerification(beamCalculation);
                this.PrintNotchSupportPressureUtilizationFactor(beamCalculation);
            }
            else
            {
                // The same pairing as the notch branch applies: the verification opens Support
                // pressure verification and the utilization factor call closes it, so these two
                // calls must stay adjacent and in this order.
                this.PrintReinforcementSupportPressureVerification(beamCalculation);
                this.PrintReinforcementSupportPressureUtilizationFactor(beamCalculation);
            }

            // Closes BEAMS CALCULATION; this is correct only if the helpers above left their
            // paragraphs balanced as a pair.
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");
        }

        /// <summary>
        /// Closes its own Utilization factor paragraph, then the Support pressure verification
        /// paragraph left open by PrintReinforcementSupportPressureVerification. It must therefore
        /// run immediately after that method.
        /// </summary>
        private void PrintReinforcementSupportPressureUtilizationFactor(BeamCalculation result)
        {
            OutputManager.OutputManager.StartParagraph("Utilization factor");
            OutputManager.OutputManager.AddTxtMessage("UF_Compr_6.3 = " + result.reinforcementSupportPressureVerification.util);
            // Only a value strictly above 1.0 fails. For example, util 1.0 prints SATISFIED and
            // util 1.02 prints NOT SATISFIED.
            if(result.reinforcementSupportPressureVerification.util > 1.0)
            {
                OutputManager.OutputManager.AddTxtMessage("NOT SATISFIED");
            }
            else
            {
                OutputManager.OutputManager.AddTxtMessage("SATISFIED");
            }
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");
        }

        /// <summary>
        /// Opens Support pressure verification and does not close it. Its two sub-paragraphs are
        /// balanced, and the outer one is closed by
        /// PrintReinforcementSupportPressureUtilizationFactor.
        /// </summary>
        private void PrintReinforcementSupportPressureVerification(BeamCalculation result)
        {
            OutputManager.OutputManager.StartParagraph("Support pressure verification");

            OutputManager.OutputManager.StartParagraph("Design action");
            OutputManager.OutputManager.AddTxtMessage("Fd = " + result.reinforcementSupportPressureVerification.designAction.Fd);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");

            OutputManager.OutputManager.StartParagraph("Design resistance");
            // In this branch kc,90 is read from the resistance object, while the notch branch
            // prints a fixed value.
            OutputManager.OutputManager.AddTxtMessage("kc,90 = " + result.reinforcementSupportPressureVerification.designResistance.kc_90);
            OutputManager.OutputManager.AddTxtMessage("kmod = " + result.reinforcementSupportPressureVerification.designResistance.kmod);
            OutputManager.OutputManager.AddTxtMessage("fc,90k = " + result.reinforcementSupportPressureVerification.designResistance.fc_90k);
            OutputManager.OutputManager.AddTxtMessage("fc,90d = " + result.reinforcementSupportPressureVerification.designResistance.fc_90d);
            OutputManager.OutputManager.AddTxtMessage("lef1 = " + result.reinforcementSupportPressureVerification.designResistance.lef1);
            OutputManager.OutputManager.AddTxtMessage("Fc,90rd = " + result.reinforcementSupportPressureVerification.designResistance.Fc_90rd);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");
        }

        /// <summary>
        /// Closes its own paragraph and then the Support pressure verification paragraph opened by
        /// PrintNotchSupportPressureVerification, so it must follow that method directly.
        /// </summary>
        private void PrintNotchSupportPressureUtilizationFactor(BeamCalculation result)
        {
            OutputManager.OutputManager.StartParagraph("Utilization factor");
            OutputManager.OutputManager.AddTxtMessage("UF_Compr_6.3 = " + result.notchSupportPressureVerification.util);
            // The same threshold as the reinforcement check: 0.95 or exactly 1.0 prints SATISFIED,
            // and 1.02 prints NOT SATISFIED.
            if(result.notchSupportPressureVerification.util > 1.0)
            {
                OutputManager.OutputManager.AddTxtMessage("NOT SATISFIED");
            }
            else
            {
                OutputManager.OutputManager.AddTxtMessage("SATISFIED");
            }
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");
        }

        /// <summary>
        /// Opens Support pressure verification without closing it. notchSupportPressureVerification
        /// must be set, and PrintNotchSupportPressureUtilizationFactor closes the outer paragraph.
        /// </summary>
        private void PrintNotchSupportPressureVerification(BeamCalculation result)
        {
            OutputManager.OutputManager.StartParagraph("Support pressure verification");

            OutputManager.OutputManager.StartParagraph("Design action");
            OutputManager.OutputManager.AddTxtMessage("Aef = " + result.notchSupportPressureVerification.designAction.Aef);
            OutputManager.OutputManager.AddTxtMessage("Fd = " + result.notchSupportPressureVerification.designAction.Fd);
            OutputManager.OutputManager.AddTxtMessage("sigc,90d = " + result.notchSupportPressureVerification.designAction.sigc_90d);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");

            OutputManager.OutputManager.StartParagraph("Design resistance");
            // kc,90 is written as fixed text here rather than read from the result, so changing
            // that factor in the calculation does not change this line.
            OutputManager.OutputManager.AddTxtMessage("kc,90 = 1.0");
            OutputManager.OutputManager.AddTxtMessage("kmod = " + result.notchSupportPressureVerification.designResistance.kmod);
            OutputManager.OutputManager.AddTxtMessage("gammaM2 = " + result.notchSupportPressureVerification.designResistance.gammaM2);
            OutputManager.OutputManager.AddTxtMessage("fc,90k = " + result.notchSupportPressureVerification.designResistance.fc_90k);
            OutputManager.OutputManager.AddTxtMessage("fc,90d = " + result.notchSupportPressureVerification.designResistance.fc_90d);
            OutputManager.OutputManager.AddTxtMessage("sigc,90rd = " + result.notchSupportPressureVerification.designResistance.sigc_90rd);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");
        }

        /// <summary>
        /// Self-contained: it opens and closes both the shear paragraph and its two sub-paragraphs.
        /// notchShearVerification must be non-null, which the caller assumes whenever the
        /// reinforcement result is null.
        /// </summary>
        private void PrintShearVerificationNotch(BeamCalculation result)
        {
            OutputManager.OutputManager.StartParagraph("Shear verification for beam with a notch at the support");
            OutputManager.OutputManager.StartParagraph("Design action");
            OutputManager.OutputManager.AddTxtMessage("hef = " + result.notchShearVerification.designAction.hef);
            OutputManager.OutputManager.AddTxtMessage("bef = " + result.notchShearVerification.designAction.bef);
            OutputManager.OutputManager.AddTxtMessage("Fd = " + result.notchShearVerification.designAction.Fd);
            OutputManager.OutputManager.AddTxtMessage("tau,d = " + result.notchShearVerification.designAction.tau_d);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");

            OutputManager.OutputManager.StartParagraph("Design resistance");
            OutputManager.OutputManager.AddTxtMessage("kv = " + result.notchShearVerification.designResistance.kv);
            OutputManager.OutputManager.AddTxtMessage("kn = " + result.notchShearVerification.designResistance.kn);
            OutputManager.OutputManager.AddTxtMessage("alpha = " + result.notchShearVerification.designResistance.alpha);
            OutputManager.OutputManager.AddTxtMessage("x = " + result.notchShearVerification.designResistance.x);
            OutputManager.OutputManager.AddTxtMessage("kmod = " + result.notchShearVerification.designResistance.kmod);
            OutputManager.OutputManager.AddTxtMessage("gammaM2 = " + result.notchShearVerification.designResistance.gammam2);
            OutputManager.OutputManager.AddTxtMessage("fvk = " + result.notchShearVerification.designResistance.fvk);
            OutputManager.OutputManager.AddTxtMessage("fvd = " + result.notchShearVerification.designResistance.fvd);
            OutputManager.OutputManager.AddTxtMessage("tau,rd = " + result.notchShearVerification.designResistance.tau_rd);
            OutputManager.OutputManager.EndParagraph();
            // The first EndParagraph closes Design resistance and the second closes the shear
            // verification paragraph, leaving BEAMS CALCULATION open for the support pressure pair
            // that follows.
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage("");
        }
        #endregion
    }
}
