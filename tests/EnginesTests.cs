using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalculatorHelper;
using DORVADEX.CalcClasses;
using DORVADEX.Project;
using GALDAVO.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using Material = DORVADEX.Project.Material;

namespace Tests
{
    // The engines keep static state (OutputManager, CalculateRES.FD, the MRC polar moment): one at a time.
    [CollectionDefinition("Engines", DisableParallelization = true)]
    public class EnginesCollection { }

    [Collection("Engines")]
    public class EnginesTests
    {
        // A 8 mm screw (d_eff 5.6, round head) as GALDAVO.Data reads it from the datafile.
        internal static ProductDORVADEX Screw(decimal l, decimal lg)
        {
            Dowel dowel = new Dowel { ID = 7, service_class = 2, type_head_ID = 1, name = "VGZ 8", approval = "ETA-11/0030" };
            dowel.dowel_type_infos.Add(new Dowel_type_info { language_ID = 1, name = "VGZ 8" });
            dowel.Screws_type_Head = new Screws_Type { type = "CYL" };
            dowel.Screws_type_Head.screws_Type_infos.Add(new Screws_Type_info { language_ID = 1, name = "Cylinder" });
            return new ProductDORVADEX
            {
                dowel = dowel,
                screw_diam = new Screw_diameter { d = 8, d1 = 5.4m, dh = 14.5m, d_eff = 5.6m, I_point = 10, p = 4, my_k = 20, fax_k = 11.5m, rho_a1 = 350, fhead_k = 13, rho_a2 = 380, ftens_k = 20, fy_k = 1000 },
                screw_length = new Screw_length { product_code = "VGZ8" + l, l = l, lg = lg }
            };
        }

        // GL24h as DORVADEX copies it from Lib_W_GL; group and category hold the words the window shows.
        static Material Timber() => new Material { group = Helper.Helper.getWords("931"), category = Helper.Helper.getWords("933"), name = "GL24h", rho_k = 385, fvk = 3.5, fc_90k = 2.5 };

        // The calculator of the definer, run in DoCalc's order up to StartCalc's result.
        internal static ResultData Run(CalcDefiner definer, BaseDORVADEX data, ProductDORVADEX product, out CalculatorHelper.Calculate calc)
        {
            OutputManager.OutputManager.Reset();
            calc = definer.GetCalculator();
            Assert.True(calc.HardInputPrechecks(data));
            calc.SoftInputPrechecks(data);
            calc.Evaluate(data);
            Assert.True(calc.HardEvaluationPrecheks(data));
            calc.SoftEvaluationPrechecks(data);
            ProductDependantData pdd = calc.EvaluateProductDependantData(data, product);
            Assert.Empty(calc.Validate(data, product, pdd).errorsList);
            ResultData result = calc.StartCalc(data, product, pdd);
            result.SetProductDependantData(pdd);
            return result;
        }

        // 3 x 3 screws at 60 mm, shear 1 kN permanent + 1 kN variable, short-term.
        static BaseDORVADEX Mrc(bool steelMember1)
        {
            BaseDORVADEX data = new BaseDORVADEX("MRC");
            ProjectAreaMRC area = (ProjectAreaMRC)data.projectArea;
            area.layout.nPar = 3; area.layout.nPerp = 3; area.layout.sPar = 60; area.layout.sPerp = 60;
            ((ConnectionLayoutMRC)area.layout).overlapLength = 300;
            area.member1 = new MemberMRC { material = Timber(), width = 300, thickness = 80 };
            area.member2 = new MemberMRC { material = Timber(), width = 300, thickness = 80 };
            if (steelMember1)
            {
                area.member1 = new MemberMRC { material = new Material { group = Helper.Helper.getWords("932"), name = "S235", rho_k = 0 }, width = 300, thickness = 10 };
                ((MemberMRC)area.member2).thickness = 150;
            }
            data.loads.permanent = new PermanentLoadsMRC { mg = 0, hg = 0, vg = 1 };
            data.loads.variable = new VariableLoadsMRC { mq = 0, hq = 0, vq = 1 };
            data.loads.loadsDuration = LoadsDuration.SHORT_TERM;
            return data;
        }

        static BaseDORVADEX Res(ApplicationTypeRES type, double fg, double fq)
        {
            BaseDORVADEX data = new BaseDORVADEX("RES");
            ProjectAreaRES area = (ProjectAreaRES)data.projectArea;
            area.applicationType = type;
            area.member1 = type == ApplicationTypeRES.NOTCHED_BEAM
                ? new NotchedBeam { material = Timber(), height = 400, _base = 160, overhangLength = 200, notchedDepth = 100 }
                : new ReinforcementBeam { material = Timber(), height = 400, _base = 160, overhangLength = 200, loadSpan = 3000 };
            area.support = new Support { type = SupportType.END_SUPPORT, _base = 160, length = 150, height = 100 };
            data.loads.permanent = new PermanentLoadsRES_SLS { fg = fg };
            data.loads.variable = new VariableLoadsRES_SLS { fq = fq };
            return data;
        }

        internal static BaseDORVADEX Sls(ScrewArrangement arrangement)
        {
            BaseDORVADEX data = new BaseDORVADEX("SLS");
            ProjectAreaSLS area = (ProjectAreaSLS)data.projectArea;
            area.screwArrangement = arrangement;
            area.member1 = new MemberSLS { material = Timber(), height = 280, _base = 160 };
            area.member2 = new MemberSLS { material = Timber(), height = 240, _base = 400 };
            data.loads.permanent = new PermanentLoadsRES_SLS { fg = 3 };
            data.loads.variable = new VariableLoadsRES_SLS { fq = 3 };
            return data;
        }

        // Characteristic values of the screw in GL24h by the formulas (d_eff 5.6 is embedded as a nail, not predrilled).
        static readonly double fhk = 0.082 * 385 * Math.Pow(5.6, -0.3);
        static readonly double myk = 20 * 1000;
        static readonly double faxh = 13 * 14.5 * 14.5 * Math.Pow(385 / 380.0, 0.8);    // head pull-through with rho_a2
        static double Faxw(double lp, double d, double kd) => Math.Min(0.52 * Math.Pow(d, -0.5) * Math.Pow(lp, -0.1) * Math.Pow(385, 0.8), 11.5) * d * lp * kd * Math.Pow(385 / 350.0, 0.8);

        [Fact]
        public void MrcTimberToTimberGivesTheCapacitiesUtilisationsAndVerdictOfTheFormulas()
        {
            BaseDORVADEX data = Mrc(false);
            MRC.Calculate.ResultDataMRC result = (MRC.Calculate.ResultDataMRC)Run(new DORVADEX.CalcDefinerMRC(), data, Screw(160, 100), out var calc);
            MRC.Calculate.CalculateMRC mrc = (MRC.Calculate.CalculateMRC)calc;

            double vd = (1.35 * 1 + 1.5 * 1) * 1000;
            Assert.Equal(vd, mrc.designActions.Vd, 6);
            // Every screw, the one at the centroid too, carries its share of the shear.
            Assert.All(mrc.layout.member1.forces, f => Assert.Equal(vd / 9, f.ftot, 6));

            // t2 = l - t1 = 80, so 20 mm of thread sit in member 1.
            double faxrk = Math.Pow(9, 0.9) / 9 * Math.Min(Faxw(20, 5.6, 0.7), Math.Min(faxh, 20000));
            Assert.Equal(faxh, result.axialLoadCarryingCapacity.headPullThroughCharacteristcResistance.Fax_h_rk, 6);
            Assert.Equal(faxrk, result.axialLoadCarryingCapacity.axialCharacteristicCapacity.Fax_rk, 6);

            // Johansen, timber-timber single shear, beta 1: mode (f) governs.
            double fvrk = 1.15 * Math.Sqrt(2 * myk * fhk * 5.6) + faxrk / 4;
            double[] lat = result.member1.lateralLoadCarryingCapacity[4].LATLCC;
            Assert.Equal(fvrk, lat[lat.Length - 1], 6);
            Assert.Equal(0.9, result.member1.designVerification.kmodc);
            Assert.Equal(vd / 9 / (fvrk * 0.9 / 1.3), result.member1.designVerification.singleFastenerCheck.ver_sf[4], 6);
            Assert.Equal(1, result.verdict);

            // Rejected: 30 kN variable shear.
            ((VariableLoadsMRC)data.loads.variable).vq = 30;
            Assert.Equal(0, Run(new DORVADEX.CalcDefinerMRC(), data, Screw(160, 100), out calc).verdict);

            // Stopped before the calculation: a single screw.
            data.projectArea.layout.nPar = 1; data.projectArea.layout.nPerp = 1;
            OutputManager.OutputManager.Reset();
            Assert.False(new DORVADEX.CalcDefinerMRC().GetCalculator().HardInputPrechecks(data));
            Assert.Contains("There should be at least 2 screw in a connection", OutputManager.OutputManager.GetAllOfLevel(OutputManager.Level.ERROR));
        }

        [Fact]
        public void MrcSteelToTimberSingleShearEmbedsTheScrewInTheTimber()
        {
            MRC.Calculate.ResultDataMRC result = (MRC.Calculate.ResultDataMRC)Run(new DORVADEX.CalcDefinerMRC(), Mrc(true), Screw(160, 100), out _);

            // Plate 10 mm thicker than d: thick plate, 150 mm of timber; withdrawal in the timber only.
            double faxrk = Math.Pow(9, 0.9) / 9 * Math.Min(Faxw(150, 5.6, 0.7), Math.Min(faxh, 20000));
            double c = fhk * 150 * 5.6;
            double d = c * (Math.Sqrt(2 + 4 * myk / (fhk * 5.6 * 150 * 150)) - 1) + faxrk / 4;
            double e = 2.3 * Math.Sqrt(myk * fhk * 5.6) + faxrk / 4;
            double[] lat = result.member2.lateralLoadCarryingCapacity[0].LATLCC;
            Assert.Equal(new[] { c, d, e, Math.Min(c, Math.Min(d, e)) }, lat, new ToleranceComparer());
            Assert.Equal(2850.0 / 9 / (lat[3] * 0.9 / 1.3), result.member2.designVerification.singleFastenerCheck.ver_sf[0], 6);
            Assert.Equal(1, result.verdict);
        }

        [Fact]
        public void ResNotchedBeamEndIsReinforcedByTheScrewsTheFormulasAskFor()
        {
            RES.Calculate.ResultDataRES result = (RES.Calculate.ResultDataRES)Run(new DORVADEX.CalcDefinerRES(), Res(ApplicationTypeRES.NOTCHED_BEAM, 10, 10), Screw(280, 280), out _);
            var screws = (RES.Calculate.NotchScrewsNumberCalculation)result.designProcedure.screwsNumber;

            double fd = (1.35 * 10 + 1.5 * 10) * 1000;
            double alpha = 300.0 / 400;
            double ft90d = 1.3 * fd * (3 * Math.Pow(1 - alpha, 2) - 2 * Math.Pow(1 - alpha, 3));
            // Thread below the notch 100 mm, above it 280 - 100 - 10; kmod 0.8 (medium term, class 1).
            double faxkrd = 0.8 * Math.Min(Faxw(100, 8, 1), Faxw(170, 8, 1)) / 1.25;
            int n = Math.Max(2, (int)Math.Ceiling(Math.Pow(1.25 * ft90d / faxkrd, 1 / 0.9)));
            Assert.Equal(ft90d, screws.designAction.Ft_90d, 6);
            Assert.Equal(faxkrd, screws.withdrawalResistance.Fax_k_rd, 6);
            Assert.Equal(n, screws.designEquationN.n);
            Assert.Equal(ft90d / (Math.Pow(n, 0.9) * faxkrd), screws.util, 6);
            Assert.Equal(n, result.designProcedure.layout.screwsCoordinates.Count);
            Assert.Equal(1, result.verdict);

            // Rejected: the two screws across a 100 mm beam lie outside its 36 mm usable width.
            BaseDORVADEX narrow = Res(ApplicationTypeRES.NOTCHED_BEAM, 10, 10);
            ((MemberRES)narrow.projectArea.member1)._base = 100;
            ResultData rejected = Run(new DORVADEX.CalcDefinerRES(), narrow, Screw(280, 280), out _);
            Assert.Equal(0, rejected.verdict);
            Assert.Equal("The evaluated screw coordinate exceeds the beam's dimension", rejected.warning);
        }

        [Fact]
        public void ResSupportReinforcementRaisesTheBearingResistanceAsTheFormulasGive()
        {
            RES.Calculate.ResultDataRES result = (RES.Calculate.ResultDataRES)Run(new DORVADEX.CalcDefinerRES(), Res(ApplicationTypeRES.REINFORCEMENT_AT_SUPPORT, 10, 10), Screw(280, 280), out var calc);
            var screws = (RES.Calculate.ReinforcementScrewsNumberCalculation)result.designProcedure.screwsNumber;

            double fc90d = 0.8 * 2.5 / 1.25;
            double lef1 = 150 + 30;
            double fc90rdBeam = 1.75 * fc90d * lef1 * 160;                 // glulam, span >= 2h
            Assert.Equal(fc90rdBeam, ((RES.Calculate.CalculateRES)calc).beamCalculation.reinforcementSupportPressureVerification.designResistance.Fc_90rd, 6);
            double faxkrd = 0.8 * Faxw(280, 8, 1) / 1.25;                  // pushed in over the whole thread
            Assert.Equal(faxkrd, screws.withdrawalResistance.Fax_k_rd, 6);
            int n0 = 2, n90 = (int)Math.Floor(160 / 40.0 - 1);
            double lef2 = 280 + (n0 - 1) * 56 + Math.Min(280, 80);
            double fc90rd = Math.Min(fc90rdBeam + n0 * n90 * Math.Min(faxkrd, screws.bucklingResistance.Fki_rd), 160 * lef2 * fc90d);
            Assert.Equal(fc90rd, screws.compressionResistance.Fc_90_rd, 6);
            Assert.Equal(28500 / fc90rd, screws.util, 6);
            Assert.Equal(n0 * n90, result.designProcedure.layout.screwsCoordinates.Count);
            Assert.Equal(1, result.verdict);
        }

        [Fact]
        public void SlsCrossedAndSingleScrewsGiveTheNumberAndUtilisationsOfTheFormulas()
        {
            foreach (ScrewArrangement arrangement in new[] { ScrewArrangement.CROSSED_SCREW_PAIR, ScrewArrangement.SINGLE_SLANTED_SCREW })
            {
                SLS.Calculate.ResultDataSLS result = (SLS.Calculate.ResultDataSLS)Run(new DORVADEX.CalcDefinerSLS(), Sls(arrangement), Screw(280, 275), out var calc);
                SLS.Calculate.CalculateSLS sls = (SLS.Calculate.CalculateSLS)calc;
                int sp = arrangement == ScrewArrangement.CROSSED_SCREW_PAIR ? 2 : 1;

                double fced = 1.35 * 3 + 1.5 * 3;
                Assert.Equal(fced * Math.Sqrt(2), sls.designLoads.fcaed, 6);
                // Lateral: Johansen mode (f) without rope effect, times kmod / gammaM3.
                double fvrd = 1.15 * Math.Sqrt(2 * myk * fhk * 5.6) * 0.8 / 1.3;
                Assert.Equal(fvrd, result.lateralLoadBearingCapacityFasteners.fvrd, 6);

                int n = result.nftot;
                // Two screws do not do: the number is estimated from the capacities at two screws
                // (efficiency n^0.9 / n), the load in N, and the estimate holds.
                double faxrdef2 = result.axialCapacityFastener.faxrdef * Math.Pow(2, -0.1) / Math.Pow(n, -0.1);
                Assert.Equal((int)Math.Ceiling(fced * 1000 * Math.Sqrt(2 / Math.Pow(faxrdef2, 2) + Math.Pow(1 / fvrd, 2))), n);
                double ufc = Math.Pow(fced * Math.Sqrt(2) / (result.axialCapacityFastener.faxrdef * n * 0.001), 2) + Math.Pow(fced / (fvrd * sp * n * 0.001), 2);
                Assert.Equal(ufc, result.utilizationFactors.ufc, 6);
                Assert.True(ufc <= 1);
                Assert.Equal((400 - 2 * 4.5 * 8) / (n - 1), result.geometry.iz, 6);
                Assert.Equal(1, result.verdict);
            }

            // Stopped before the calculation: service class 3.
            BaseDORVADEX data = Sls(ScrewArrangement.CROSSED_SCREW_PAIR);
            data.loads.serviceClass = 3;
            OutputManager.OutputManager.Reset();
            Assert.False(new DORVADEX.CalcDefinerSLS().GetCalculator().HardInputPrechecks(data));
            Assert.Equal(new List<string> { Helper.Helper.getWords("911") }, OutputManager.OutputManager.GetAllOfLevel(OutputManager.Level.WARNING));
        }

        [Fact]
        public void ReportJsonCarriesTheResultsAndWordsOfEachEngine()
        {
            BaseDORVADEX mrcData = Mrc(false);
            ResultData mrcResult = Run(new DORVADEX.CalcDefinerMRC(), mrcData, Screw(160, 100), out var mrc);
            JObject json = JObject.Parse(JsonConvert.SerializeObject(new MRC.Pdf.PdfMRC(mrcData, Screw(160, 100), mrcResult,
                ((MRC.Calculate.CalculateMRC)mrc).layout, ((MRC.Calculate.CalculateMRC)mrc).designActions, false)));
            Assert.Equal(1, (int)json["verdict"]);
            Assert.Equal(2850.0, (double)json["designActions"]["Vd"]);
            Assert.Equal(9, json["layout"]["member1"]["forces"].Count());
            Assert.Equal(mrcResult.verdict, (int)json["result"]["verdict"]);
            Assert.Equal(Helper.Helper.getWords("929"), (string)json["pdfWords"]["connection"]);
            Assert.EndsWith("pdfreport\\MRC\\img\\", (string)json["pdfInfo"]["resourcesPath"]);

            BaseDORVADEX resData = Res(ApplicationTypeRES.NOTCHED_BEAM, 10, 10);
            ResultData resResult = Run(new DORVADEX.CalcDefinerRES(), resData, Screw(280, 280), out var res);
            json = JObject.Parse(JsonConvert.SerializeObject(new RES.Pdf.PdfRES(resData, Screw(280, 280), resResult, ((RES.Calculate.CalculateRES)res).beamCalculation, false)));
            Assert.Equal(1, (int)json["verdict"]);
            Assert.Equal(2, json["result"]["designProcedure"]["layout"]["screwsCoordinates"].Count());
            Assert.Equal(28500.0, (double)json["beamCalculation"]["notchShearVerification"]["designAction"]["Fd"]);
            Assert.Equal(Helper.Helper.getWords("0866"), (string)json["pdfWords"]["notchDepthOrLoadSpan"]);

            BaseDORVADEX slsData = Sls(ScrewArrangement.CROSSED_SCREW_PAIR);
            ResultData slsResult = Run(new DORVADEX.CalcDefinerSLS(), slsData, Screw(280, 275), out var sls);
            json = JObject.Parse(JsonConvert.SerializeObject(new SLS.Pdf.PdfSLS(slsData, Screw(280, 275), slsResult,
                ((SLS.Calculate.CalculateSLS)sls).designFactors, ((SLS.Calculate.CalculateSLS)sls).designLoads, false)));
            Assert.Equal(((SLS.Calculate.ResultDataSLS)slsResult).nftot, (int)json["result"]["nftot"]);
            Assert.Equal(0.8, (double)json["designFactors"]["kmodc1"]);
            Assert.Equal(Helper.Helper.getWords("865"), (string)json["pdfWords"]["arrangement"]);
            Assert.Equal(Helper.Helper.getWords("0074"), (string)json["pdfWords"]["permanent"]);
        }

        // DoCalc as DORVADEX runs it; only the grid rows (WPF images) are left out.
        class NoRowsDefinerSLS : DORVADEX.CalcDefinerSLS
        {
            public override ResultDataView NewResultDataViewItem(Product product, ResultData resultData) { return null; }
        }

        [Fact]
        public void DoCalcWritesTheTextReportOfTheCalculation()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\" + "SLS_CalculationOutput.txt";
            try
            {
                OutputManager.OutputManager.Reset();
                DoCalc.txtDebug = true;
                Assert.True(DoCalc.DoCalculation(Sls(ScrewArrangement.CROSSED_SCREW_PAIR), new List<Product> { Screw(280, 275) }, new NoRowsDefinerSLS()));

                string report = File.ReadAllText(path);
                Assert.Contains("EVALUATION DATA: {", report);
                Assert.Contains("\tDesign Loads: {", report);
                Assert.Contains("CALCULATION DATA: {", report);
                Assert.Contains("nftot: " + ((SLS.Calculate.CalculateSLS)DoCalc.calculate).resultData.nftot, report);
            }
            finally
            {
                DoCalc.txtDebug = false;
                File.Delete(path);
            }
        }

        class ToleranceComparer : IEqualityComparer<double>
        {
            public bool Equals(double x, double y) { return Math.Abs(x - y) < 1e-6; }
            public int GetHashCode(double obj) { return 0; }
        }
    }
}
