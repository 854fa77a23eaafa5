/*
 * Checks the screw calculation against EN 1995-1-1 formulas recomputed by hand, and also
 * round-trips a saved project and inspects the report JSON. Project builds a two-member C24
 * project with rope effect and a countersunk screw. Run then performs DoCalc.DoCalculation's steps
 * in order, asserting that each validation and hard pre-check returns nothing. The order is: dowel
 * validation, copying geometry and settings, evaluation, hard pre-check, diameter data, soft
 * pre-check, diameter evaluation, diameter validation, length validation, then StartCalc.
 * AssertEc5 recomputes penetration, strengths, axial and lateral capacities, splitting and
 * utilisation from the same screw data and compares them with resultData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALDAVO.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SCREWS;
using SCREWS.Calculate;
using SCREWS.Project;
using Xunit;

namespace Tests
{
    public class ScrewsTests
    {
        // The shipped datafile (030_Datafile)
        private static readonly Lazy<GALDAVO.Data.Datafile> shipped = ShippedDatafile.Loaded;

        // Its countersunk screw, d = 8 (d_ef = 5.9 <= 6: no k90), and its steel's f_u
        private static Dowel Screw(out Screw_diameter diameter, out double fu)
        {
            // Single requires exactly one dowel with head type ID 1, and exactly one of its
            // diameters with d = 8.
            Dowel dowel = shipped.Value.dowels.Single(x => x.type_head_ID == 1);
            diameter = dowel.diameters.Single(x => x.d == 8);
            fu = shipped.Value.materials.Lib_S_Car.Find(x => x.ID == dowel.lib_material_ID).fu_16;
            return dowel;
        }

        /// <summary>
        /// t1 and t2 become the member heights that AssertEc5 treats as thicknesses. fg and fq are
        /// the permanent and variable loads in kN.
        /// </summary>
        private static Base Project(ConnectionType type, double t1, double t2, double fg, double fq)
        {
            Base project = new Base();
            project.connectionType = type;
            project.ropeEffect = true;
            project.fastener.type_id = 1;
            project.fastener.headType = TypeHead.COUNTERSUNK;
            project.projectArea.mainMember.height = t1;
            project.projectArea.secondMember.height = t2;
            // as the window lists the solid timber library
            Lib_W_SO c24 = shipped.Value.materials.Lib_W_SO.Single(x => x.Mat == "C24");
            project.projectArea.mainMember.material = new SCREWS.Project.Material { ID = c24.ID, category = MaterialCategory.SOLID, name = c24.Mat, rho_k = c24.rho_k };
            project.projectArea.secondMember.material = new SCREWS.Project.Material(project.projectArea.mainMember.material);
            project.loads.permanentLoad = fg;
            project.loads.variableLoad = fq;
            return project;
        }

        // The steps DoCalc.DoCalculation takes for one product (its ProgressBar, dispatcher and result rows need WPF)
        private static SCREWS.Calculate.Calculate Run(Base project, Dowel dowel, Screw_diameter diameter, Screw_length length, double fu)
        {
            SCREWS.Calculate.Calculate calculate = new SCREWS.Calculate.Calculate();
            // The dowel must pass validation before any calculation data is filled in.
            Assert.Empty(Validate.StartDowelValidation(project, dowel, calculate));

            calculate.geometryData = new CalcGeometryData();
            CalcGeometryData g = calculate.geometryData;
            g.npar = project.projectArea.npar; g.nper = project.projectArea.nper; g.spar = project.projectArea.spar; g.sper = project.projectArea.sper;
            // Applies the same field copies to both members: member1 from the main member and
            // member2 from the second.
            foreach (var (member, wood) in new[] { (g.member1, project.projectArea.mainMember), (g.member2, project.projectArea.secondMember) })
            {
                member.width = wood.width; member.height = wood.height; member.alpha = wood.loadAngle; member.material = wood.material.category; member.density = wood.material.rho_k;
            }
            calculate.predrilling = project.fastener.predrill;
            calculate.washer = project.fastener.washer;
            // Only ConnectionType.DOUBLE counts as a double connection. AssertEc5 then doubles the
            // capacity for two shear planes.
            calculate.doubleConnection = project.connectionType == ConnectionType.DOUBLE;
            calculate.ropeEffect = project.ropeEffect;
            calculate.loadDuration = project.loads.duration;
            calculate.serviceClass = project.loads.serviceClass;
            calculate.screwData.headType = project.fastener.headType;
            calculate.screwData.gammamc = project.loads.gammaFactors.GammaMc1;
            calculate.screwData.rhok1 = project.projectArea.mainMember.material.rho_k;
            calculate.screwData.rhok2 = project.projectArea.secondMember.material.rho_k;
            calculate.screwData.fu = fu;

            // Evaluation needs the copied geometry and settings, and the hard pre-check runs on
            // its outcome.
            Evaluation.Evaluate(calculate, project);
            Assert.Empty(Precheck.DoHardPrecheck(calculate, project));

            CalcScrewData s = calculate.screwData;
            // The datafile's decimal screw values are cast to double for the calculation.
            s.def = (double)diameter.d_eff; s.d1 = (double)diameter.d1; s.Myk = (double)diameter.my_k; s.faxk = (double)diameter.fax_k;
            s.rhok1a = (double)diameter.rho_a1; s.rhok2a = (double)diameter.rho_a2; s.fheadk = (double)diameter.fhead_k; s.ftensk = (double)diameter.ftens_k;
            s.lhead = (double)diameter.i_head; s.dhead = (double)diameter.dh; s.d = (double)diameter.d;
            Precheck.DoSoftPrecheck(calculate);
            // These evaluations take s.d, so they follow the diameter data above.
            Evaluation.EvaluateDiameter(calculate, project, s.d);
            Evaluation.EvaluateEffectiveNumberOfFastenersFactors(calculate, project, s.d);
            Assert.Empty(Validate.StartDiameterValidation(calculate));

            // The length comes last. StartCalc then fills calculate.resultData, which AssertEc5
            // reads.
            s.length = (double)length.l; s.lg = (double)length.lg;
            Assert.Empty(Validate.StartLengthValidation(calculate, project, length, diameter));
            calculate.StartCalc();
            return calculate;
        }

        // EN 1995-1-1 by hand for both members at 0° to the grain, 2 x 2 screws at 75 mm in members 200 mm wide, rho_k 350
        private static void AssertEc5(SCREWS.Calculate.Calculate c, Screw_diameter screw, Screw_length length, double fu, bool doubleShear, double t1, double t2, double fd)
        {
            ResultData r = c.resultData;
            // rho 350 is C24's rho_k, taken both as rho_k and as the product's rho_a.
            double d = (double)screw.d, def = (double)screw.d_eff, lhead = (double)screw.i_head, dh = (double)screw.dh, l = (double)length.l, lg = (double)length.lg, rho = 350;
            double faxk = (double)screw.fax_k, fheadk = (double)screw.fhead_k, ftens = (double)screw.ftens_k * 1000, myk = Math.Min(1000 * (double)screw.my_k, 0.3 * fu * Math.Pow(def, 2.6));
            // Four screws: 2 x 2 in the arrangement the heading comment gives.
            double n = 4;

            // penetration and effective thread lengths
            double p1 = doubleShear ? Math.Min(t1, l - t1 - t2 - lhead) : t1;
            double p2 = doubleShear ? t2 : l - lhead - t1;
            // In single shear, the thread lg counts from the tip: member2 takes up to p2 of it,
            // and member1 only the rest, or zero.
            double lef1 = doubleShear ? Math.Min(lg, p1) : Math.Max(lg - p2, 0);
            double lef2 = doubleShear ? (lg > p1 ? Math.Min(lg - p1, t2) : 0) : Math.Min(lg, p2);
            Assert.Equal(lef1, r.resultMember1.lef, 9);
            Assert.Equal(lef2, r.resultMember2.lef, 9);

            // withdrawal (8.7.2), the product's f_ax,k (rho_a = rho_k = 350) as the upper bound
            double fax1 = Math.Min(0.52 * Math.Pow(d, -0.5) * Math.Pow(lef1, -0.1) * Math.Pow(rho, 0.8), faxk);
            double fax2 = Math.Min(0.52 * Math.Pow(d, -0.5) * Math.Pow(lef2, -0.1) * Math.Pow(rho, 0.8), faxk);
            Assert.Equal(fax1, r.resultMember1.strength.withdrowallStrength.faxk, 9);
            Assert.Equal(fax2, r.resultMember2.strength.withdrowallStrength.faxk, 9);

            // embedment (8.16), no predrilling, d_ef <= 6
            double fh = 0.082 * rho * Math.Pow(def, -0.3);
            Assert.Equal(fh, r.resultMember1.strength.embedmentStrength.fh0k, 9);
            Assert.Equal(fh, r.resultMember2.strength.embedmentStrength.fha2k, 9);

            // axial capacity (8.40a): n_ef = n^0.9, k_d = min(d/8, 1), head pull-through and tension
            double nef = Math.Pow(n, 0.9) / n;
            // The weaker member governs. On member1 the larger of thread withdrawal and head
            // pull-through counts, and the screw's tension caps the total.
            double faxRk = Math.Min(ftens * nef, Math.Min(Math.Max(fax1 * d * lef1 * nef, fheadk * dh * dh * nef), fax2 * d * lef2 * nef));
            Assert.Equal(faxRk, r.characteristicAxialCapacity.faxrkef, 6);

            // Johansen (8.6 / 8.7) on the penetration depths, beta = 1, M_y,Rk = min(1000 M_y,k, 0.3 f_u d_ef^2.6), rope effect limited to F_ax,Rk/4
            double[] modes = doubleShear
                ? new[] { fh * p1 * def, 0.5 * fh * p2 * def,
                          1.05 * fh * p1 * def / 3 * (Math.Sqrt(4 + 12 * myk / (fh * def * p1 * p1)) - 1),
                          1.15 * Math.Sqrt(2 * myk * fh * def) }
                : new[] { fh * p1 * def, fh * p2 * def,
                          fh * p1 * def / 2 * (Math.Sqrt(1 + 2 * (1 + p2 / p1 + p2 * p2 / p1 / p1) + p2 * p2 / p1 / p1) - (1 + p2 / p1)),
                          1.05 * fh * p1 * def / 3 * (Math.Sqrt(4 + 12 * myk / (fh * def * p1 * p1)) - 1),
                          1.05 * fh * p2 * def / 3 * (Math.Sqrt(4 + 12 * myk / (fh * def * p2 * p2)) - 1),
                          1.15 * Math.Sqrt(2 * myk * fh * def) };
            // The rope-effect share is at most a quarter of F_ax,Rk and never above the smallest
            // mode.
            double rope = Math.Min(modes.Min(), faxRk / 4);
            // The first two modes, pure embedment, take no rope share. Every later mode adds it
            // before the minimum is taken.
            double fvRk = modes.Select((v, i) => i < 2 ? v : v + rope).Min();
            Assert.Equal(fvRk, r.characteristicLateralLoadBearingCapacity.fvrk, 6);
            Assert.Equal(fvRk, r.resultMember1.characteristicLateralLoadBearingCapacity.fvrk, 6);

            // k_mod (table 3.1: service class 1, medium term) and psi_d = k_mod / gamma_M
            Assert.Equal(0.8, r.resultMember2.lateralLoadBearingDesignFactors.kmodc);
            // 0.8 / 1.3 = 0.615385.
            double psid = 0.8 / 1.3;

            // splitting (8.4): b = member thickness, h = member width 200, h_e = 100 + 37.5
            double f90 = 14 * Math.Min(t1, t2) * Math.Sqrt(137.5 / (1 - 137.5 / 200)) * psid;
            Assert.Equal(f90, r.fvrd90c, 6);

            // effective number along the grain (8.34): n_ef = min(n, n^0.9 (a1 / 13d)^0.25) for a row of 2
            double psiefl = Math.Min(2, Math.Pow(2, 0.9) * Math.Pow(75 / (13 * d), 0.25)) / 2;
            double fvRd = fvRk * (doubleShear ? 2 : 1) * n * psiefl * psid;
            Assert.Equal(fvRd, r.fvrdefc, 6);
            // fd is in kN and the capacities in N, hence the factor 1000.
            Assert.Equal(fd * 1000 / fvRd, r.uf, 9);
        }

        [Fact]
        public void SingleShearGivesTheEc5CapacitiesAndIsApproved_DoubleShearOverloadedIsRejected()
        {
            Dowel dowel = Screw(out Screw_diameter diameter, out double fu);

            // fd = 1.35 * 1 + 1.5 * 2 = 4.35 kN on 60 and 100 mm members with a 160 mm screw. The
            // verdict is 1.
            Base single = Project(ConnectionType.SINGLE, 60, 100, 1, 2);
            Screw_length length = diameter.lengths.Single(x => x.l == 160);
            SCREWS.Calculate.Calculate c = Run(single, dowel, diameter, length, fu);
            AssertEc5(c, diameter, length, fu, false, 60, 100, 1.35 * 1 + 1.5 * 2);
            Assert.Equal(1, c.resultData.verdict);

            // A force against the grain (180°) counts the screws in a row as one along it does.
            double psiefl = c.geometryData.member1.numberOfFastener.laterallyLoadedFasteners.psiefl;
            // psiefl below 1 shows the row reduction applies, so the 180° run below tests
            // something.
            Assert.True(psiefl < 1);
            single.projectArea.mainMember.loadAngle = 180;
            Assert.Equal(psiefl, Run(single, dowel, diameter, length, fu).geometryData.member1.numberOfFastener.laterallyLoadedFasteners.psiefl, 9);

            // fd = 1.35 * 20 + 1.5 * 20 = 57 kN in double shear with a 200 mm screw. The verdict
            // is 0.
            Base twoShear = Project(ConnectionType.DOUBLE, 60, 80, 20, 20);
            length = diameter.lengths.Single(x => x.l == 200);
            c = Run(twoShear, dowel, diameter, length, fu);
            AssertEc5(c, diameter, length, fu, true, 60, 80, 1.35 * 20 + 1.5 * 20);
            Assert.Equal(0, c.resultData.verdict);
        }

        [Fact]
        public void SavedProjectOpensWithEveryField()
        {
            Base project = Project(ConnectionType.DOUBLE, 45, 90, 1.5, 2.5);
            project.standard = "EN 1995-1-1";
            project.loads.partialSafetyFactors.yg = 1.2;
            project.loads.gammaFactors.GammaMc1 = 1.25;
            project.loads.gammaFactors.userChanged = true;
            project.loads.serviceClass = 2;
            project.loads.duration = LoadDuration.SHORT_TERM;
            project.projectArea.npar = 3;
            project.projectArea.spar = 90;
            project.projectArea.secondMember.loadAngle = 30;
            project.fastener = new Fastener { ID = 7, type_id = 2, headType = TypeHead.HEXAGONAL, diameter = new Diameter(5, 8), length = new Length(2, 120, 60, 0), washer = true, predrill = true, description = "x" };
            project.projectNote.projectName = "Hall";
            project.projectNote.projectNoteText = "note";
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".screws");
            try
            {
                Assert.True(project.Save(file));
                Base opened = new Base();
                Assert.True(opened.Load(file));
                Assert.Equal(7, opened.fastener.ID);
                // Comparing whole serialisations requires every serialised field to survive. The
                // ID assertion above gives a narrower message if that one fails.
                Assert.Equal(JsonConvert.SerializeObject(project), JsonConvert.SerializeObject(opened));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void LongReportJsonCarriesTheResult()
        {
            Dowel dowel = Screw(out Screw_diameter diameter, out double fu);
            Base project = Project(ConnectionType.SINGLE, 60, 100, 1, 2);
            Screw_length length = diameter.lengths.Single(x => x.l == 160);
            SCREWS.Calculate.Calculate c = Run(project, dowel, diameter, length, fu);

            // Builds the report from the same result and geometry that Run produced for the
            // single-shear project.
            SCREWS.Pdf.Pdf pdf = new SCREWS.Pdf.Pdf(project, c.resultData, c.geometryData, dowel, diameter, length, false);
            pdf.SetTranslationsInPdf(project, dowel);
            JObject json = JObject.Parse(JsonConvert.SerializeObject(pdf));

            // Each value read from the JSON must equal the calculation's own number, not a
            // recomputed one.
            Assert.Equal(c.resultData.uf, (double)json["capacities"]["designValues"]["UF"]);
            Assert.Equal(c.resultData.resultMember1.strength.withdrowallStrength.faxk, (double)json["capacities"]["axialCapacity"]["member1"]["fh0k"]);
            Assert.Equal(c.resultData.fvrd90c, (double)json["capacities"]["splittingCapacity"]);
            Assert.True((double)json["capacities"]["splittingCapacityMember1"]["fvrk90c"] > 0);
            Assert.True((bool)json["edges"]["edge4verificationMember2"]["loadedEdgeVerified"]);
            // The second member's spacing check carries four differences.
            Assert.Equal(4, ((JArray)json["edges"]["spacingVerificationMember2"]["diff_x"]).Count);
            Assert.NotNull(json["capacities"]["lateralCapacityParallel"]["member1"]["singleConnectionMember"]["jhf1"]);
            // A two-member project serialises member3 as null.
            Assert.Equal(JTokenType.Null, json["structure"]["member3"].Type);
            Assert.Equal("MEDIUM_TERM", (string)json["loads"]["loadDuration"]);
            Assert.Equal(dowel.GetName(), (string)json["screw"]["screwType"]);
            Assert.Equal(Helper.Helper.getWords("0044"), (string)json["pdfWords"]["connectionTypeValue"]);
            Assert.Equal(1, (int)json["verdict"]);
        }
    }
}
