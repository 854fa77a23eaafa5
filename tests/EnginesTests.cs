/*
 * Runs the three calculation engines on small projects built from the shipped datafile and checks
 * their results against the same formulas, worked by hand with the values of the listed rows. Run
 * drives a calculator through its prechecks, evaluation, product data, validation and calculation
 * in that order, and fails the test at any hard precheck or validation error. The Mrc, Res and Sls
 * builders produce projects that pass, and each test then changes one input to reach a rejection
 * or an early stop. The later tests serialise the report objects and run DoCalc, with words loaded
 * into Helper and restored in finally.
 */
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
    // The engines keep static state (OutputManager, CalculateRES.FD, the MRC polar moment) and read Helper's words:
    // one at a time, after the parallel collections (so "Helper state" tests never change the words mid-run).
    [CollectionDefinition("Engines", DisableParallelization = true)]
    public class EnginesCollection { }

    /// <summary>
    /// Runs in the non-parallel collection defined above, because every engine run shares the
    /// static outputs.
    /// </summary>
    [Collection("Engines")]
    public class EnginesTests
    {
        // The shipped datafile (030_Datafile), built and unpacked as the Launcher does it, and the products
        // DORVADEX makes of it: one per screw, diameter and length with f_u of its steel (GenerateProductList, GetFu).
        private static readonly Lazy<GALDAVO.Data.Datafile> shipped = ShippedDatafile.Loaded;

        /// <summary>
        /// Built on first use: one product per dowel, diameter and length, with fu taken from the
        /// steel library named by lib_table (fu for Lib_S_Coa, fu_16 for Lib_S_Car, Rm_le8 for
        /// Lib_S_Stai, and 0 for any other table).
        /// </summary>
        private static readonly Lazy<List<ProductDORVADEX>> products = new Lazy<List<ProductDORVADEX>>(() =>
        {
            GALDAVO.Data.Material m = shipped.Value.materials;
            return shipped.Value.dowels.SelectMany(d => d.diameters.SelectMany(sd => sd.lengths.Select(sl => new ProductDORVADEX
            {
                dowel = d, screw_diam = sd, screw_length = sl,
                fu = d.lib_table.ToLower() switch { "lib_s_coa" => m.Lib_S_Coa.Find(x => x.ID == d.lib_material_ID).fu,
                    "lib_s_car" => m.Lib_S_Car.Find(x => x.ID == d.lib_material_ID).fu_16, "lib_s_stai" => m.Lib_S_Stai.Find(x => x.ID == d.lib_material_ID).Rm_le8, _ => 0 }
            }))).ToList();
        });

        /// <summary>
        /// Single fails the test when no product has the code, or when more than one does.
        /// </summary>
        internal static ProductDORVADEX Screw(string productCode) => products.Value.Single(p => p.screw_length.product_code == productCode);

        // GL24h as cmbMaterial_SelectionChanged copies its Lib_W_GL row; group and category hold the words of the window's combos.
        static Material Timber()
        {
            // Fails when GL24h is absent from Lib_W_GL or appears twice.
            Lib_W_GL gl = shipped.Value.materials.Lib_W_GL.Single(x => x.Mat == "GL24h");
            // fc_90_k and fv_k of the row land in fc_90k and fvk; the category word matters too,
            // since the RES bearing test changes it to reach another k_c,90.
            return new Material { group = Helper.Helper.getWords("931"), category = Helper.Helper.getWords("933"), id = gl.ID, name = gl.Mat, fc_90k = gl.fc_90_k, fvk = gl.fv_k, rho_k = gl.rho_k };
        }

        // The calculator of the definer, run in DoCalc's order up to StartCalc's result.
        internal static ResultData Run(CalcDefiner definer, BaseDORVADEX data, ProductDORVADEX product, out CalculatorHelper.Calculate calc)
        {
            // The output manager is static and shared by every run, so it is reset before each
            // calculation.
            OutputManager.OutputManager.Reset();
            calc = definer.GetCalculator();
            // A false hard precheck fails the test; the soft prechecks only report, and their
            // return values are not checked.
            Assert.True(calc.HardInputPrechecks(data));
            calc.SoftInputPrechecks(data);
            calc.Evaluate(data);
            Assert.True(calc.HardEvaluationPrecheks(data));
            calc.SoftEvaluationPrechecks(data);
            // The same product-dependent data object goes into Validate, into StartCalc and onto
            // the result.
            ProductDependantData pdd = calc.EvaluateProductDependantData(data, product);
            Assert.Empty(calc.Validate(data, product, pdd).errorsList);
            ResultData result = calc.StartCalc(data, product, pdd);
            result.SetProductDependantData(pdd);
            return result;
        }

        // 3 x 3 screws at 60 mm, shear 1 kN permanent + 1 kN variable, short-term.
        static BaseDORVADEX Mrc(bool steelMember1)
        {
            // Both members are GL24h, 300 by 80 mm, overlapping by 300 mm; with steelMember1,
            // member 1 becomes a 10 mm S235 plate with rho_k 0 and member 2 is thickened to 150
            // mm.
            BaseDORVADEX data = new BaseDORVADEX("MRC");
            ProjectAreaMRC area = (ProjectAreaMRC)data.projectArea;
            area.layout.nPar = 3; area.layout.nPerp = 3; area.layout.sPar = 60; area.layout.sPerp = 60;
            ((ConnectionLayoutMRC)area.layout).overlapLength = 300;
            area.member1 = new MemberMRC { material = Timber(), width = 300, thickness = 80 };
            area.member2 = new MemberMRC { material = Timber(), width = 300, thickness = 80 };
            if (steelMember1)
            {
                Lib_S_Car s235 = shipped.Value.materials.Lib_S_Car.Single(x => x.Mat == "S235");
                // The group takes word 932 where Timber uses 931; together with rho_k 0 this is
                // the steel member of the steel-to-timber test.
                area.member1 = new MemberMRC { material = new Material { group = Helper.Helper.getWords("932"), id = s235.ID, name = s235.Mat, rho_k = 0d }, width = 300, thickness = 10 };
                ((MemberMRC)area.member2).thickness = 150;
            }
            // Only vg and vq are non-zero, 1 each; the tests scale the combination by 1000, giving
            // 2850 N.
            data.loads.permanent = new PermanentLoadsMRC { mg = 0, hg = 0, vg = 1 };
            data.loads.variable = new VariableLoadsMRC { mq = 0, hq = 0, vq = 1 };
            data.loads.loadsDuration = LoadsDuration.SHORT_TERM;
            return data;
        }

        /// <summary>
        /// The GL24h beam is 400 mm high and 160 mm wide; the notched case cuts 100 mm, and the
        /// other spans 3000 mm, above 2h = 800, which the bearing test relies on.
        /// </summary>
        static BaseDORVADEX Res(ApplicationTypeRES type, double fg, double fq)
        {
            BaseDORVADEX data = new BaseDORVADEX("RES");
            ProjectAreaRES area = (ProjectAreaRES)data.projectArea;
            area.applicationType = type;
            area.member1 = type == ApplicationTypeRES.NOTCHED_BEAM
                ? new NotchedBeam { material = Timber(), height = 400, _base = 160, overhangLength = 200, notchedDepth = 100 }
                : new ReinforcementBeam { material = Timber(), height = 400, _base = 160, overhangLength = 200, loadSpan = 3000 };
            // End support 150 mm long, which gives the bearing length lef1 = 150 + 30 in the
            // support test.
            area.support = new Support { type = SupportType.END_SUPPORT, _base = 160, length = 150, height = 100 };
            data.loads.permanent = new PermanentLoadsRES_SLS { fg = fg };
            data.loads.variable = new VariableLoadsRES_SLS { fq = fq };
            return data;
        }

        /// <summary>
        /// Member 1, 160 by 280, sits on member 2, which is 400 wide and 240 high; the 400 mm base
        /// sets the spacing iz in the SLS test, and the loads are 3 permanent plus 3 variable.
        /// </summary>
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

        // By hand from the shipped rows (030_Datafile/sql/wcpdatafile.sql) in GL24h (rho_k 385, fc_90k 2.5):
        // TSHX08160 hexagonal head, d 8, d_eff 5.9, dh 13, i_head 5.5, l 160, lg 100, my_k 18, fax_k 10.5, rho_a1 350,
        //   fhead_k 11, rho_a2 380, ftens_k 18, steel 1.4401 (f_u 530);
        // TSRH08300 round head, d 8, d_eff 5.8, l 300, lg 295, my_k 22, fax_k 12, rho_a1 350, steel S280GD (f_u 360).
        // d_eff <= 6 is embedded as a nail, not predrilled; M_y,k = min(1000 my_k, 0.45 f_u d_eff^2.6).
        static double Fhk(double d) => 0.082 * 385 * Math.Pow(d, -0.3);
        /// <summary>
        /// The smaller of 1000 my_k and 0.45 f_u d^2.6: for TSHX08160, 0.45 * 530 * 5.9^2.6 ≈
        /// 24080, so 18000 governs; for TSRH08300, 0.45 * 360 * 5.8^2.6 ≈ 15650, below 22000, so
        /// the steel value governs.
        /// </summary>
        static double Myk(double myk, double fu, double d) => Math.Min(1000 * myk, 0.45 * fu * Math.Pow(d, 2.6));
        /// <summary>
        /// 11 * 13 * 13 = 1859, scaled by (385/380)^0.8 to about 1879.
        /// </summary>
        static readonly double faxh = 11 * 13 * 13 * Math.Pow(385 / 380.0, 0.8);    // head pull-through with rho_a2
        /// <summary>
        /// The per-length value is the formula capped at the row's fax_k, then multiplied by d, lp,
        /// kd and (385/350)^0.8; kd is 5.9/8 for the hexagonal screw and 1 for the 8 mm round-head
        /// screw.
        /// </summary>
        static double Faxw(double lp, double d, double faxk, double kd) => Math.Min(0.52 * Math.Pow(d, -0.5) * Math.Pow(lp, -0.1) * Math.Pow(385, 0.8), faxk) * d * lp * kd * Math.Pow(385 / 350.0, 0.8);

        [Fact]
        public void MrcTimberToTimberGivesTheCapacitiesUtilisationsAndVerdictOfTheFormulas()
        {
            BaseDORVADEX data = Mrc(false);
            MRC.Calculate.ResultDataMRC result = (MRC.Calculate.ResultDataMRC)Run(new DORVADEX.CalcDefinerMRC(), data, Screw("TSHX08160"), out var calc);
            MRC.Calculate.CalculateMRC mrc = (MRC.Calculate.CalculateMRC)calc;

            // (1.35 * 1 + 1.5 * 1) * 1000 = 2850 N.
            double vd = (1.35 * 1 + 1.5 * 1) * 1000;
            Assert.Equal(vd, mrc.designActions.Vd, 6);
            // Every screw, the one at the centroid too, carries its share of the shear.
            Assert.All(mrc.layout.member1.forces, f => Assert.Equal(vd / 9, f.ftot, 6));

            // t2 = l - i_head - t1 = 74.5, so 25.5 mm of thread sit in member 1.
            double fhk = Fhk(5.9), myk = Myk(18, 530, 5.9);
            // 9^0.9 / 9 ≈ 0.803 is the group factor for 9 screws; 18000 is ftens_k 18 times 1000,
            // so the smallest of withdrawal, pull-through and tension governs.
            double faxrk = Math.Pow(9, 0.9) / 9 * Math.Min(Faxw(25.5, 5.9, 10.5, 5.9 / 8), Math.Min(faxh, 18000));
            Assert.Equal(faxh, result.axialLoadCarryingCapacity.headPullThroughCharacteristcResistance.Fax_h_rk, 6);
            Assert.Equal(faxrk, result.axialLoadCarryingCapacity.axialCharacteristicCapacity.Fax_rk, 6);

            // Johansen, timber-timber single shear, beta 1: mode (f) governs.
            double fvrk = 1.15 * Math.Sqrt(2 * myk * fhk * 5.9) + faxrk / 4;
            double[] lat = result.member1.lateralLoadCarryingCapacity[4].LATLCC;
            Assert.Equal(fvrk, lat[lat.Length - 1], 6);
            Assert.Equal(0.9, result.member1.designVerification.kmodc);
            // kmodc 0.9 and the divisor 1.3 turn the characteristic value into the design value;
            // each screw's share, 2850 / 9 ≈ 316.7 N, is divided by it.
            Assert.Equal(vd / 9 / (fvrk * 0.9 / 1.3), result.member1.designVerification.singleFastenerCheck.ver_sf[4], 6);
            Assert.Equal(1, result.verdict);

            // One row of 3: the spacing across the grain is not checked, and the row carries the whole shear.
            data.projectArea.layout.nPar = 1;
            result = (MRC.Calculate.ResultDataMRC)Run(new DORVADEX.CalcDefinerMRC(), data, Screw("TSHX08160"), out calc);
            var shear = result.member1.designVerification.perpendicularShearCheck;
            Assert.Single(shear.f90);
            // With a single row, the one entry of f90 equals the design shear fd.
            Assert.Equal(Math.Abs(shear.f90[0]), shear.fd, 6);
            Assert.True(shear.fd > 0);
            Assert.Equal(1, result.verdict);
            // The same data object goes into the following runs, so every changed input is put
            // back after its case.
            data.projectArea.layout.nPar = 3;

            // A 6 mm screw, not predrilled, in timber above 500 kg/m3 keeps the minimum distances of 420 to 500 kg/m3.
            data.projectArea.member1.material.rho_k = 510;
            result = (MRC.Calculate.ResultDataMRC)Run(new DORVADEX.CalcDefinerMRC(), data, Screw("TSCS06120"), out calc);
            // 7 d = 42 mm for the 6 mm screw.
            Assert.Equal(7 * 6, result.member1.spacingAndEdgesDistaces.minimumEdges.a2EC5, 6);
            data.projectArea.member1.material.rho_k = 385;

            // Rejected: 30 kN variable shear.
            ((VariableLoadsMRC)data.loads.variable).vq = 30;
            // Vd becomes (1.35 * 1 + 1.5 * 30) * 1000 = 46350 N; Run still passes its prechecks
            // and validation, but the verdict is 0.
            Assert.Equal(0, Run(new DORVADEX.CalcDefinerMRC(), data, Screw("TSHX08160"), out calc).verdict);

            // Stopped before the calculation: a single screw.
            data.projectArea.layout.nPar = 1; data.projectArea.layout.nPerp = 1;
            OutputManager.OutputManager.Reset();
            // Called directly, because Run would fail the test on the false result.
            Assert.False(new DORVADEX.CalcDefinerMRC().GetCalculator().HardInputPrechecks(data));
            Assert.Contains("There should be at least 2 screw in a connection", OutputManager.OutputManager.GetAllOfLevel(OutputManager.Level.ERROR));
        }

        [Fact]
        public void MrcSteelToTimberSingleShearEmbedsTheScrewInTheTimber()
        {
            MRC.Calculate.ResultDataMRC result = (MRC.Calculate.ResultDataMRC)Run(new DORVADEX.CalcDefinerMRC(), Mrc(true), Screw("TSHX08160"), out _);

            // Plate 10 mm thicker than d: thick plate, t2 = 160 - 5.5 - 10 = 144.5 mm in the timber; withdrawal there only.
            double fhk = Fhk(5.9), myk = Myk(18, 530, 5.9);
            // Same group factor and caps as in the timber case; only lp changes, to 144.5.
            double faxrk = Math.Pow(9, 0.9) / 9 * Math.Min(Faxw(144.5, 5.9, 10.5, 5.9 / 8), Math.Min(faxh, 18000));
            double c = fhk * 144.5 * 5.9;
            double d = c * (Math.Sqrt(2 + 4 * myk / (fhk * 5.9 * 144.5 * 144.5)) - 1) + faxrk / 4;
            double e = 2.3 * Math.Sqrt(myk * fhk * 5.9) + faxrk / 4;
            double[] lat = result.member2.lateralLoadCarryingCapacity[0].LATLCC;
            // Here LATLCC holds three values and their minimum, compared within 1e-6 by
            // ToleranceComparer.
            Assert.Equal(new[] { c, d, e, Math.Min(c, Math.Min(d, e)) }, lat, new ToleranceComparer());
            // The minimum, lat[3], is the capacity checked against each screw's 2850 / 9 N.
            Assert.Equal(2850.0 / 9 / (lat[3] * 0.9 / 1.3), result.member2.designVerification.singleFastenerCheck.ver_sf[0], 6);
            Assert.Equal(1, result.verdict);
        }

        [Fact]
        public void ResNotchedBeamEndIsReinforcedByTheScrewsTheFormulasAskFor()
        {
            RES.Calculate.ResultDataRES result = (RES.Calculate.ResultDataRES)Run(new DORVADEX.CalcDefinerRES(), Res(ApplicationTypeRES.NOTCHED_BEAM, 10, 10), Screw("TSRH08300"), out _);
            var screws = (RES.Calculate.NotchScrewsNumberCalculation)result.designProcedure.screwsNumber;

            // 28500 N from 10 permanent plus 10 variable.
            double fd = (1.35 * 10 + 1.5 * 10) * 1000;
            // The remaining height 400 - 100 = 300 over the full height of 400.
            double alpha = 300.0 / 400;
            // 1.3 * 28500 * (3 * 0.25^2 - 2 * 0.25^3) = 37050 * 0.15625 ≈ 5789 N.
            double ft90d = 1.3 * fd * (3 * Math.Pow(1 - alpha, 2) - 2 * Math.Pow(1 - alpha, 3));
            // Thread below the notch 100 - (300 - 295) = 95 mm, above it 295 - 95 - 10; kmod 0.8 (medium term, class 1).
            double faxkrd = 0.8 * Math.Min(Faxw(95, 8, 12, 1), Faxw(190, 8, 12, 1)) / 1.25;
            // At least two screws; otherwise the smallest n with n^0.9 * faxkrd ≥ 1.25 ft90d.
            int n = Math.Max(2, (int)Math.Ceiling(Math.Pow(1.25 * ft90d / faxkrd, 1 / 0.9)));
            Assert.Equal(ft90d, screws.designAction.Ft_90d, 6);
            Assert.Equal(faxkrd, screws.withdrawalResistance.Fax_k_rd, 6);
            Assert.Equal(n, screws.designEquationN.n);
            // The utilisation uses the same n^0.9 group effect as the screw count.
            Assert.Equal(ft90d / (Math.Pow(n, 0.9) * faxkrd), screws.util, 6);
            // One coordinate per screw.
            Assert.Equal(n, result.designProcedure.layout.screwsCoordinates.Count);
            Assert.Equal(1, result.verdict);

            // Rejected: the two screws across a 100 mm beam lie outside its 36 mm usable width.
            BaseDORVADEX narrow = Res(ApplicationTypeRES.NOTCHED_BEAM, 10, 10);
            ((MemberRES)narrow.projectArea.member1)._base = 100;
            // Run passes for the narrow beam, yet the verdict is 0 and the warning names the
            // coordinate.
            ResultData rejected = Run(new DORVADEX.CalcDefinerRES(), narrow, Screw("TSRH08300"), out _);
            Assert.Equal(0, rejected.verdict);
            Assert.Equal("The evaluated screw coordinate exceeds the beam's dimension", rejected.warning);
        }

        [Fact]
        public void ResSupportReinforcementRaisesTheBearingResistanceAsTheFormulasGive()
        {
            RES.Calculate.ResultDataRES result = (RES.Calculate.ResultDataRES)Run(new DORVADEX.CalcDefinerRES(), Res(ApplicationTypeRES.REINFORCEMENT_AT_SUPPORT, 10, 10), Screw("TSRH08300"), out var calc);
            var screws = (RES.Calculate.ReinforcementScrewsNumberCalculation)result.designProcedure.screwsNumber;

            // 0.8 * 2.5 / 1.25 = 1.6.
            double fc90d = 0.8 * 2.5 / 1.25;
            double lef1 = 150 + 30;
            // 1.75 * 1.6 * 180 * 160 = 80640.
            double fc90rdBeam = 1.75 * fc90d * lef1 * 160;                 // glulam, span >= 2h
            Assert.Equal(fc90rdBeam, ((RES.Calculate.CalculateRES)calc).beamCalculation.reinforcementSupportPressureVerification.designResistance.Fc_90rd, 6);
            double faxkrd = 0.8 * Faxw(295, 8, 12, 1) / 1.25;              // pushed in over the whole thread
            Assert.Equal(faxkrd, screws.withdrawalResistance.Fax_k_rd, 6);
            // Two screws along the grain and floor(160 / 40 - 1) = 3 across the 160 mm base, 6
            // screws in all.
            int n0 = 2, n90 = (int)Math.Floor(160 / 40.0 - 1);
            // 295 + 1 * 56 + min(295, 80) = 431.
            double lef2 = 295 + (n0 - 1) * 56 + Math.Min(295, 80);
            // Beam bearing plus 6 screws, each at the lesser of withdrawal and buckling, capped at
            // 160 * 431 * 1.6 = 110336.
            double fc90rd = Math.Min(fc90rdBeam + n0 * n90 * Math.Min(faxkrd, screws.bucklingResistance.Fki_rd), 160 * lef2 * fc90d);
            Assert.Equal(fc90rd, screws.compressionResistance.Fc_90_rd, 6);
            // 28500 N over that resistance.
            Assert.Equal(28500 / fc90rd, screws.util, 6);
            Assert.Equal(n0 * n90, result.designProcedure.layout.screwsCoordinates.Count);
            Assert.Equal(1, result.verdict);

            // A category with no raised k_c,90 bears with k_c,90 = 1.
            BaseDORVADEX other = Res(ApplicationTypeRES.REINFORCEMENT_AT_SUPPORT, 10, 10);
            ((MemberRES)other.projectArea.member1).material.category = "LVL";
            Run(new DORVADEX.CalcDefinerRES(), other, Screw("TSRH08300"), out calc);
            // Without the 1.75 factor the resistance is 1.6 * 180 * 160 = 46080.
            Assert.Equal(fc90d * lef1 * 160, ((RES.Calculate.CalculateRES)calc).beamCalculation.reinforcementSupportPressureVerification.designResistance.Fc_90rd, 6);
        }

        [Fact]
        public void SlsCrossedAndSingleScrewsGiveTheNumberAndUtilisationsOfTheFormulas()
        {
            // Both arrangements run the same checks; only sp differs between them.
            foreach (ScrewArrangement arrangement in new[] { ScrewArrangement.CROSSED_SCREW_PAIR, ScrewArrangement.SINGLE_SLANTED_SCREW })
            {
                SLS.Calculate.ResultDataSLS result = (SLS.Calculate.ResultDataSLS)Run(new DORVADEX.CalcDefinerSLS(), Sls(arrangement), Screw("TSRH08300"), out var calc);
                SLS.Calculate.CalculateSLS sls = (SLS.Calculate.CalculateSLS)calc;
                // A crossed pair counts as 2 screws in the lateral term, a single slanted screw as
                // 1.
                int sp = arrangement == ScrewArrangement.CROSSED_SCREW_PAIR ? 2 : 1;

                // 1.35 * 3 + 1.5 * 3 = 8.55, and times sqrt 2 about 12.09.
                double fced = 1.35 * 3 + 1.5 * 3;
                Assert.Equal(fced * Math.Sqrt(2), sls.designLoads.fcaed, 6);
                // Lateral: Johansen mode (f) without rope effect, times kmod / gammaM3.
                double fvrd = 1.15 * Math.Sqrt(2 * Myk(22, 360, 5.8) * Fhk(5.8) * 5.8) * 0.8 / 1.3;
                Assert.Equal(fvrd, result.lateralLoadBearingCapacityFasteners.fvrd, 6);

                // n is read from the result and then checked against the estimate.
                int n = result.nftot;
                // Two screws do not do: the number is estimated from the capacities at two screws
                // (efficiency n^0.9 / n), the load in N, and the estimate holds.
                double faxrdef2 = result.axialCapacityFastener.faxrdef * Math.Pow(2, -0.1) / Math.Pow(n, -0.1);
                // faxrdef2 takes the group efficiency back from n screws to 2; the load enters as
                // 8550 N.
                Assert.Equal((int)Math.Ceiling(fced * 1000 * Math.Sqrt(2 / Math.Pow(faxrdef2, 2) + Math.Pow(1 / fvrd, 2))), n);
                // The factor 0.001 turns the per-screw capacities from N into kN, the unit of
                // fced.
                double ufc = Math.Pow(fced * Math.Sqrt(2) / (result.axialCapacityFastener.faxrdef * n * 0.001), 2) + Math.Pow(fced / (fvrd * sp * n * 0.001), 2);
                Assert.Equal(ufc, result.utilizationFactors.ufc, 6);
                Assert.True(ufc <= 1);
                // The screws spread over member 2's 400 mm base less 4.5 d = 36 mm at each edge,
                // which gives 328 / (n - 1).
                Assert.Equal((400 - 2 * 4.5 * 8) / (n - 1), result.geometry.iz, 6);
                Assert.Equal(1, result.verdict);
            }

            // Stopped before the calculation: service class 3.
            BaseDORVADEX data = Sls(ScrewArrangement.CROSSED_SCREW_PAIR);
            // Service class 3 stops the SLS calculator at the hard input precheck, with word 911
            // as the only warning.
            data.loads.serviceClass = 3;
            OutputManager.OutputManager.Reset();
            Assert.False(new DORVADEX.CalcDefinerSLS().GetCalculator().HardInputPrechecks(data));
            Assert.Equal(new List<string> { Helper.Helper.getWords("911") }, OutputManager.OutputManager.GetAllOfLevel(OutputManager.Level.WARNING));
        }

        // The texts DORVADEX's GetLanguages loads for the program, in language 1.
        private static void LoadWords(string module)
        {
            // Language 1 with the module's texts from ShippedDatafile.Texts.
            Helper.Helper.UpdateLangSetting(new CommonData.Language { ID = 1 }, ShippedDatafile.Texts(module), false);
        }

        // No word of the report is left as its bare key (a number, or "error").
        private static void AssertNoBareKeys(JObject json)
        {
            // A null value is matched as "", so it never counts as a bare key.
            Assert.DoesNotContain(((JObject)json["pdfWords"]).Properties(),
                x => (string)x.Value == "error" || System.Text.RegularExpressions.Regex.IsMatch((string)x.Value ?? "", @"^\d+$"));
        }

        [Fact]
        public void ReportJsonCarriesTheResultsAndWordsOfEachEngine()
        {
            try
            {
                // Each engine's report is built after its own module's words are loaded: mod3 for
                // MRC, mod4 for RES and mod5 for SLS.
                LoadWords("mod3");
                BaseDORVADEX mrcData = Mrc(false);
                ResultData mrcResult = Run(new DORVADEX.CalcDefinerMRC(), mrcData, Screw("TSHX08160"), out var mrc);
                // The report object gets the project, the product, the result and pieces of the
                // calculator; it is serialised with default settings and parsed back to look up
                // fields by name.
                JObject json = JObject.Parse(JsonConvert.SerializeObject(new MRC.Pdf.PdfMRC(mrcData, Screw("TSHX08160"), mrcResult,
                    ((MRC.Calculate.CalculateMRC)mrc).layout, ((MRC.Calculate.CalculateMRC)mrc).designActions, false)));
                Assert.Equal(1, (int)json["verdict"]);
                // 2850 N, the same Vd as in the MRC timber test.
                Assert.Equal(2850.0, (double)json["designActions"]["Vd"]);
                Assert.Equal(9, json["layout"]["member1"]["forces"].Count());
                Assert.Equal(mrcResult.verdict, (int)json["result"]["verdict"]);
                Assert.Equal(Helper.Helper.getWords("929"), (string)json["pdfWords"]["connection"]);
                // The resources path is built with '\' separators.
                Assert.EndsWith("pdfreport\\MRC\\img\\", (string)json["pdfInfo"]["resourcesPath"]);
                AssertNoBareKeys(json);

                LoadWords("mod4");

                BaseDORVADEX resData = Res(ApplicationTypeRES.NOTCHED_BEAM, 10, 10);
                ResultData resResult = Run(new DORVADEX.CalcDefinerRES(), resData, Screw("TSRH08300"), out var res);
                json = JObject.Parse(JsonConvert.SerializeObject(new RES.Pdf.PdfRES(resData, Screw("TSRH08300"), resResult, ((RES.Calculate.CalculateRES)res).beamCalculation, false)));
                Assert.Equal(1, (int)json["verdict"]);
                // Two screws, the count the notched test computes for the same inputs.
                Assert.Equal(2, json["result"]["designProcedure"]["layout"]["screwsCoordinates"].Count());
                // 28500 N from 10 + 10.
                Assert.Equal(28500.0, (double)json["beamCalculation"]["notchShearVerification"]["designAction"]["Fd"]);
                Assert.Equal(Helper.Helper.getWords("0866"), (string)json["pdfWords"]["notchDepthOrLoadSpan"]);
                AssertNoBareKeys(json);

                LoadWords("mod5");

                BaseDORVADEX slsData = Sls(ScrewArrangement.CROSSED_SCREW_PAIR);
                ResultData slsResult = Run(new DORVADEX.CalcDefinerSLS(), slsData, Screw("TSRH08300"), out var sls);
                json = JObject.Parse(JsonConvert.SerializeObject(new SLS.Pdf.PdfSLS(slsData, Screw("TSRH08300"), slsResult,
                    ((SLS.Calculate.CalculateSLS)sls).designFactors, ((SLS.Calculate.CalculateSLS)sls).designLoads, false)));
                Assert.Equal(((SLS.Calculate.ResultDataSLS)slsResult).nftot, (int)json["result"]["nftot"]);
                // kmodc1 is 0.8, the factor used in the SLS test.
                Assert.Equal(0.8, (double)json["designFactors"]["kmodc1"]);
                Assert.Equal(Helper.Helper.getWords("865"), (string)json["pdfWords"]["arrangement"]);
                Assert.Equal(Helper.Helper.getWords("0074"), (string)json["pdfWords"]["permanent"]);
                AssertNoBareKeys(json);
            }
            finally
            {
                // Default language and empty words for the tests that follow.
                Helper.Helper.UpdateLangSetting(new CommonData.Language(), new List<CommonData.LanguageText>(), false);
            }
        }

        // DoCalc as DORVADEX runs it; only the grid rows (WPF images) are left out.
        class NoRowsDefinerSLS : DORVADEX.CalcDefinerSLS
        {
            /// <summary>
            /// Gives DoCalc no grid row object for any product.
            /// </summary>
            public override ResultDataView NewResultDataViewItem(Product product, ResultData resultData) { return null; }
        }

        [Fact]
        public void DoCalcWritesTheTextReportOfTheCalculation()
        {
            // The file that DoCalc writes on the desktop when txtDebug is set.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\" + "SLS_CalculationOutput.txt";
            try
            {
                OutputManager.OutputManager.Reset();
                // txtDebug is static; the finally block sets it back to false so no other run
                // writes the file.
                DoCalc.txtDebug = true;
                Assert.True(DoCalc.DoCalculation(Sls(ScrewArrangement.CROSSED_SCREW_PAIR), new List<Product> { Screw("TSRH08300") }, new NoRowsDefinerSLS()));

                string report = File.ReadAllText(path);
                Assert.Contains("EVALUATION DATA: {", report);
                Assert.Contains("\tDesign Loads: {", report);
                Assert.Contains("CALCULATION DATA: {", report);
                // The report must hold the nftot of the calculator that DoCalc left in its static
                // calculate field.
                Assert.Contains("nftot: " + ((SLS.Calculate.CalculateSLS)DoCalc.calculate).resultData.nftot, report);
            }
            finally
            {
                DoCalc.txtDebug = false;
                File.Delete(path);
            }
        }

        /// <summary>
        /// Lets Assert.Equal compare sequences of doubles within 1e-6.
        /// </summary>
        class ToleranceComparer : IEqualityComparer<double>
        {
            public bool Equals(double x, double y) { return Math.Abs(x - y) < 1e-6; }
            /// <summary>
            /// A constant hash sends every pair to Equals, so values within the tolerance are never
            /// told apart by their hash.
            /// </summary>
            public int GetHashCode(double obj) { return 0; }
        }
    }
}
