/*
 * Writes the SLS inputs, evaluation data and results to OutputManager as paragraphs of "name:
 * value" lines, by overriding the print hooks of PrinterDORVADEX. Each abstract argument is cast
 * to its SLS subtype. PrintEvaluationData reads the design loads and factors that
 * CalculateSLS.Evaluate sets, and PrintCalculationData reads the ResultDataSLS that StartCalc
 * returns. Most methods pair each StartParagraph with an EndParagraph, so sections nest in the
 * order the calls run. Numbers are joined to their labels by string concatenation, so they appear
 * unrounded in the current culture's default format.
 */
using System;
using CalculatorHelper;
using DORVADEX.CalcClasses;
using DORVADEX.Project;

namespace SLS.Calculate
{
    public class PrinterSLS : PrinterDORVADEX
    {
        /// <summary>
        /// The cast throws InvalidCastException for any other load type; fg is the only permanent
        /// value printed.
        /// </summary>
        protected override void PrintLoadsValuePer(LoadsValue loadsValue)
        {
            PermanentLoadsRES_SLS permanentLoadsRES = ((PermanentLoadsRES_SLS) loadsValue);
            OutputManager.OutputManager.StartParagraph("Permanent:");

            OutputManager.OutputManager.AddTxtMessage("fg: " + permanentLoadsRES.fg);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Mirrors the permanent printer for the variable loads; fq is the only value printed, the
        /// same single variable term DesignLoads uses.
        /// </summary>
        protected override void PrintLoadsValueVar(LoadsValue loadsValue)
        {
            VariableLoadsRES_SLS variableLoadsRES = ((VariableLoadsRES_SLS) loadsValue);
            OutputManager.OutputManager.StartParagraph("Variable:");
            OutputManager.OutputManager.AddTxtMessage("fq: " + variableLoadsRES.fq);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Prints the two material factors that DesignFactors divides by: gammaM3 for psid1, psid2
        /// and psidc, and gammaM2 for psidw2.
        /// </summary>
        protected override void PrintMaterialPartialSafetyFactors(MaterialPartialSafetyFactors materialPartialSafetyFactors)
        {
            MaterialPartialSafetyFactorsSLS mat = (MaterialPartialSafetyFactorsSLS) materialPartialSafetyFactors;

            OutputManager.OutputManager.StartParagraph("Material partial safety factors:");
            OutputManager.OutputManager.AddTxtMessage("GammaM2: " + mat.gammaM2);
            OutputManager.OutputManager.AddTxtMessage("GammaM3: " + mat.gammaM3);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Opens no paragraph of its own, so its lines land in whatever paragraph is open when it
        /// is called. The predrilling depth appears only when predrill is set. Each member is then
        /// handed to PrintMember with its label.
        /// </summary>
        protected override void PrintProjectAreaProgram(ProjectArea inputArea)
        {
            ProjectAreaSLS projectArea = (ProjectAreaSLS) inputArea;

            if (projectArea.predrill)
            {
                OutputManager.OutputManager.AddTxtMessage("Predrilling depth: " + projectArea.predrillingDepth);
            }
            OutputManager.OutputManager.AddTxtMessage("Screw arrangement: " + projectArea.screwArrangement);
            PrintMember(projectArea.member1, "Member1");
            PrintMember(projectArea.member2, "Member2");
        }

        /// <summary>
        /// Prints _base and height, the member dimensions that Validate and HardInputPrechecks
        /// compare against.
        /// </summary>
        protected override void PrintMemberData(Member abstractMember)
        {
            MemberSLS member = (MemberSLS) abstractMember;

            OutputManager.OutputManager.AddTxtMessage("Base: " + member._base);
            OutputManager.OutputManager.AddTxtMessage("Height: " + member.height);
        }

        /// <summary>
        /// Needs the CalculateSLS instance on which Evaluate ran. Before that, designLoads and
        /// designFactors are null and the nested printers throw NullReferenceException on their
        /// first field access.
        /// </summary>
        public override void PrintEvaluationData(CalculatorHelper.Calculate calculate)
        {
            CalculateSLS calculatorWoodToWood = (CalculateSLS) calculate;

            OutputManager.OutputManager.StartParagraph("EVALUATION DATA:");

            PrintDesignLoads(calculatorWoodToWood.designLoads);

            PrintDesignFactors(calculatorWoodToWood.designFactors);

            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.AddTxtMessage(" ");//space

        }

        /// <summary>
        /// fced comes first; fcaed is fced·√2 and fcved equals fced.
        /// </summary>
        private void PrintDesignLoads(DesignLoads designLoads)
        {
            OutputManager.OutputManager.StartParagraph("Design Loads:");
            OutputManager.OutputManager.AddTxtMessage("fced: " + designLoads.fced);

            OutputManager.OutputManager.AddTxtMessage("fcaed: " + designLoads.fcaed);
            OutputManager.OutputManager.AddTxtMessage("fcved: " + designLoads.fcved);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// kmodc1, kmodc2 and kmodc print the same number, because every duration case sets the
        /// first two equal.
        /// </summary>
        private void PrintDesignFactors(DesignFactors designFactors)
        {
            OutputManager.OutputManager.StartParagraph("Design Factors:");
            OutputManager.OutputManager.AddTxtMessage("kmodc: " + designFactors.kmodc);
            OutputManager.OutputManager.AddTxtMessage("kmodc1: " + designFactors.kmodc1);
            OutputManager.OutputManager.AddTxtMessage("kmodc2: " + designFactors.kmodc2);
            OutputManager.OutputManager.AddTxtMessage("psid1: " + designFactors.psid1);
            OutputManager.OutputManager.AddTxtMessage("psid2: " + designFactors.psid2);
            OutputManager.OutputManager.AddTxtMessage("psidc: " + designFactors.psidc);
            OutputManager.OutputManager.AddTxtMessage("psidw2: " + designFactors.psidw2);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Product, penetration, strength and geometric data are always printed. The fastener
        /// capacities and utilization factors follow only when geometry.spchk is true, and the
        /// outer paragraph is closed in both cases.
        /// </summary>
        public override void PrintCalculationData(ResultData abstractResultData, Product product, Base projectData)
        {
            ResultDataSLS result = (ResultDataSLS) abstractResultData;
            // True only for the CROSSED_SCREW_PAIR arrangement; it decides whether the axial
            // printer adds its extra values.
            bool isDouble =
                ((ProjectAreaSLS) ((BaseDORVADEX) projectData).projectArea).screwArrangement.Equals(
                    ScrewArrangement.CROSSED_SCREW_PAIR);
            OutputManager.OutputManager.StartParagraph("CALCULATION DATA:");
            PrintProductData(product);

            // The penetration lengths are taken from the object stored on the result, not from a
            // separate argument.
            PrintProductDependantData(result.productDependantData);

            PrintStrength(result.strength);

            PrintGeometricCalcData(result.geometry);

            // With spchk false, none of these sections appears at all, so the output ends after
            // the geometric data.
            if (result.geometry.spchk)
            {

                OutputManager.OutputManager.AddTxtMessage("nftot: " + result.nftot);
                PrintEfficiencyFactors(result.efficiencyFactors);

                PrintAxialCapacityFastener(result.axialCapacityFastener, isDouble);

                PrintLateralLoadBearingCapacityFastener(result.lateralLoadBearingCapacityFasteners);

                PrintConnectionCapacity(result.connectionCapacity);

                PrintShearResistance(result.shearResistance);

                PrintUtilizationFactors(result.utilizationFactors);
            }
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Takes the base type and casts it, so another ProductDependantData subtype throws. id is
        /// printed first, although it is computed last from th.
        /// </summary>
        private void PrintProductDependantData(ProductDependantData productDependantData)
        {
            var pdd = ((ProductDependantDataSLS)productDependantData).penetrationLength;
            OutputManager.OutputManager.StartParagraph("Penetration Length:");
            OutputManager.OutputManager.AddTxtMessage("id: " + pdd.id);
            OutputManager.OutputManager.AddTxtMessage("lgh: " + pdd.lgh);
            OutputManager.OutputManager.AddTxtMessage("lgp: " + pdd.lgp);
            OutputManager.OutputManager.AddTxtMessage("th: " + pdd.th);
            OutputManager.OutputManager.AddTxtMessage("tp: " + pdd.tp);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Five sub-paragraphs nest inside one Strength paragraph; the sixth EndParagraph at the
        /// end closes that outer one.
        /// </summary>
        private void PrintStrength(Strength strength)
        {
            OutputManager.OutputManager.StartParagraph("Strength:");

            OutputManager.OutputManager.StartParagraph("Yield Moment:");
            OutputManager.OutputManager.AddTxtMessage("myk: "+ strength.yieldMoment.myk);
            OutputManager.OutputManager.EndParagraph();

            OutputManager.OutputManager.StartParagraph("Embedment strength:");
            OutputManager.OutputManager.AddTxtMessage("k901: " + strength.embedmentStrength.k901);
            OutputManager.OutputManager.AddTxtMessage("k902: " + strength.embedmentStrength.k902);
            OutputManager.OutputManager.AddTxtMessage("fhk1: " + strength.embedmentStrength.fhk1);
            OutputManager.OutputManager.AddTxtMessage("fhk2: " + strength.embedmentStrength.fhk2);
            OutputManager.OutputManager.EndParagraph();

            OutputManager.OutputManager.StartParagraph("Withdrawal strength:");
            OutputManager.OutputManager.AddTxtMessage("fax90k1: " + strength.withdrawalStrength.fax90k1);
            OutputManager.OutputManager.AddTxtMessage("fax90k2: " + strength.withdrawalStrength.fax90k2);
            OutputManager.OutputManager.EndParagraph();

            OutputManager.OutputManager.StartParagraph("Head pull-through strength:");
            OutputManager.OutputManager.AddTxtMessage("fheadk1: " + strength.headPullThroughStrength.fheadk1);
            OutputManager.OutputManager.AddTxtMessage("fheadk2: " + strength.headPullThroughStrength.fheadk2);
            OutputManager.OutputManager.EndParagraph();

            OutputManager.OutputManager.StartParagraph("Tensile capacity:");
            OutputManager.OutputManager.AddTxtMessage("ftensk: " + strength.tensileCapacity.ftensk);
            OutputManager.OutputManager.EndParagraph();
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Opens the geometric paragraph and then a nested one for spchk and its six parts.
        /// EndParagraph(2) at the end is the only closing call, with a count of 2 for the two
        /// paragraphs opened here.
        /// </summary>
        private void PrintGeometricCalcData(GeometricCalcData geometricCalcData)
        {
            OutputManager.OutputManager.StartParagraph("Geometric data:");

            OutputManager.OutputManager.AddTxtMessage("a2cg: " + geometricCalcData.a2cg);
            OutputManager.OutputManager.AddTxtMessage("iz: " + geometricCalcData.iz);
            OutputManager.OutputManager.AddTxtMessage("mhcgx: " + geometricCalcData.mhcgx);
            OutputManager.OutputManager.AddTxtMessage("mhcgy: " + geometricCalcData.mhcgy);
            OutputManager.OutputManager.AddTxtMessage("mpcgx: " + geometricCalcData.mpcgx);
            OutputManager.OutputManager.AddTxtMessage("mpcgy: " + geometricCalcData.mpcgy);
        
            OutputManager.OutputManager.StartParagraph("Spchk variables:");
            OutputManager.OutputManager.AddTxtMessage("spchk: " + geometricCalcData.spchk);
            OutputManager.OutputManager.AddTxtMessage("spchk1: " + geometricCalcData.spchk1);
            OutputManager.OutputManager.AddTxtMessage("spchk2: " + geometricCalcData.spchk2);
            OutputManager.OutputManager.AddTxtMessage("spchk3: " + geometricCalcData.spchk3);
            OutputManager.OutputManager.AddTxtMessage("spchk4: " + geometricCalcData.spchk4);
            OutputManager.OutputManager.AddTxtMessage("spchk5: " + geometricCalcData.spchk5);
            OutputManager.OutputManager.AddTxtMessage("spchk6: " + geometricCalcData.spchk6);
            OutputManager.OutputManager.EndParagraph(2);
        }

        /// <summary>
        /// Reached only when spchk is true, like every section printed after nftot.
        /// </summary>
        private void PrintEfficiencyFactors(EfficiencyFactors efficiencyFactors)
        {
            OutputManager.OutputManager.StartParagraph("Efficiency factors");
            OutputManager.OutputManager.AddTxtMessage("psiefa1: " + efficiencyFactors.psiefa1);
            OutputManager.OutputManager.AddTxtMessage("psiefa2: " + efficiencyFactors.psiefa2);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// The first six values are printed for every arrangement. The eight after them appear only
        /// when isDouble is true, so for other arrangements they are left out even if they hold
        /// values.
        /// </summary>
        private void PrintAxialCapacityFastener(AxialCapacityFastener axialCapacityFastener, bool isDouble)
        {
            OutputManager.OutputManager.StartParagraph("Axial capacity of the fasteners");
            OutputManager.OutputManager.AddTxtMessage("faxrdef: " + axialCapacityFastener.faxrdef);
            OutputManager.OutputManager.AddTxtMessage("faxrkef: " + axialCapacityFastener.faxrkef);
            OutputManager.OutputManager.AddTxtMessage("faxrkef1: " + axialCapacityFastener.faxrkef1);
            OutputManager.OutputManager.AddTxtMessage("faxrkef2: " + axialCapacityFastener.faxrkef2);
            OutputManager.OutputManager.AddTxtMessage("fheadrkef: " + axialCapacityFastener.fheadrkef);
            OutputManager.OutputManager.AddTxtMessage("ftrkef: " + axialCapacityFastener.ftrkef);
            if (isDouble)
            {
                OutputManager.OutputManager.AddTxtMessage("faxbrkef: " + axialCapacityFastener.faxbrkef);
                OutputManager.OutputManager.AddTxtMessage("kc: " + axialCapacityFastener.kc);
                OutputManager.OutputManager.AddTxtMessage("nplk: " + axialCapacityFastener.nplk);
                OutputManager.OutputManager.AddTxtMessage("k: " + axialCapacityFastener.k);
                OutputManager.OutputManager.AddTxtMessage("lambdak: " + axialCapacityFastener.lambdak);
                OutputManager.OutputManager.AddTxtMessage("nkik: " + axialCapacityFastener.nkik);
                OutputManager.OutputManager.AddTxtMessage("ch: " + axialCapacityFastener.ch);
                OutputManager.OutputManager.AddTxtMessage("ls: " + axialCapacityFastener.ls);
            }
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Prints twelve values in a single paragraph, ending with fvrk and fvrd.
        /// </summary>
        private void PrintLateralLoadBearingCapacityFastener(LateralLoadBearingCapacityFasteners lateralLoadBearingCapacityFasteners)
        {
            OutputManager.OutputManager.StartParagraph("Lateral load bearing capacity of the fasteners");
            OutputManager.OutputManager.AddTxtMessage("beta: " + lateralLoadBearingCapacityFasteners.beta);
            OutputManager.OutputManager.AddTxtMessage("remax: " + lateralLoadBearingCapacityFasteners.remax);
            OutputManager.OutputManager.AddTxtMessage("jh: " + lateralLoadBearingCapacityFasteners.jh);
            OutputManager.OutputManager.AddTxtMessage("a: " + lateralLoadBearingCapacityFasteners.a);
            OutputManager.OutputManager.AddTxtMessage("b: " + lateralLoadBearingCapacityFasteners.b);
            OutputManager.OutputManager.AddTxtMessage("jhc: " + lateralLoadBearingCapacityFasteners.jhc);
            OutputManager.OutputManager.AddTxtMessage("jhd: " + lateralLoadBearingCapacityFasteners.jhd);
            OutputManager.OutputManager.AddTxtMessage("jhe: " + lateralLoadBearingCapacityFasteners.jhe);
            OutputManager.OutputManager.AddTxtMessage("jhf: " + lateralLoadBearingCapacityFasteners.jhf);
            OutputManager.OutputManager.AddTxtMessage("rea: " + lateralLoadBearingCapacityFasteners.rea);
            OutputManager.OutputManager.AddTxtMessage("fvrk: " + lateralLoadBearingCapacityFasteners.fvrk);
            OutputManager.OutputManager.AddTxtMessage("fvrd: " + lateralLoadBearingCapacityFasteners.fvrd);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Prints fcard and fcvrd just before the shear resistance and utilization sections.
        /// </summary>
        private void PrintConnectionCapacity(ConnectionCapacity connectionCapacity)
        {
            OutputManager.OutputManager.StartParagraph("Connection capacity:");
            OutputManager.OutputManager.AddTxtMessage("fcard: " + connectionCapacity.fcard);
            OutputManager.OutputManager.AddTxtMessage("fcvrd: " + connectionCapacity.fcvrd);
            OutputManager.OutputManager.EndParagraph();
        }

        private void PrintShearResistance(ShearResistance shearResistance)
        {
            OutputManager.OutputManager.StartParagraph("Shear resistance");
            OutputManager.OutputManager.AddTxtMessage("fvd: " + shearResistance.fvd);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// The blank line separates ufc, ufca and ufcv from the remaining values, all of which stay
        /// in the same paragraph.
        /// </summary>
        private void PrintUtilizationFactors(UtilizationFactors utilizationFactors)
        {
            OutputManager.OutputManager.StartParagraph("Utilization factors");
            OutputManager.OutputManager.AddTxtMessage("ufc: " + utilizationFactors.ufc);
            OutputManager.OutputManager.AddTxtMessage("ufca: " + utilizationFactors.ufca);
            OutputManager.OutputManager.AddTxtMessage("ufcv: " + utilizationFactors.ufcv);
            OutputManager.OutputManager.AddTxtMessage(" "); //space
            OutputManager.OutputManager.AddTxtMessage("ufsv: " + utilizationFactors.ufsv);
            OutputManager.OutputManager.AddTxtMessage("ufsn: " + utilizationFactors.ufsn);
            OutputManager.OutputManager.AddTxtMessage("ufsh: " + utilizationFactors.ufsh);
            OutputManager.OutputManager.AddTxtMessage("alpha: " + utilizationFactors.alpha);
            OutputManager.OutputManager.AddTxtMessage("bef: " + utilizationFactors.bef);
            OutputManager.OutputManager.AddTxtMessage("hef: " + utilizationFactors.hef);
            OutputManager.OutputManager.AddTxtMessage("kn: " + utilizationFactors.kn);
            OutputManager.OutputManager.AddTxtMessage("kv: " + utilizationFactors.kv);
            OutputManager.OutputManager.AddTxtMessage("kva: " + utilizationFactors.kva);
            OutputManager.OutputManager.AddTxtMessage("kvb: " + utilizationFactors.kvb);
            OutputManager.OutputManager.AddTxtMessage("tau_def: " + utilizationFactors.tau_def);
            OutputManager.OutputManager.AddTxtMessage("x: " + utilizationFactors.x);
            OutputManager.OutputManager.EndParagraph();
        }
    }
}
