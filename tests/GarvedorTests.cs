/*
 * Runs the plate-connection calculation end to end against the shipped datafile and compares its
 * validation reasons, capacities, utilisation factors and verdicts with values worked by hand. The
 * Shipped fixture builds, unpacks and loads the datafile once, and every fact in the class shares
 * it. Calculate drives DoCalc's private static steps through reflection, in the order
 * DoCalc.DoCalculation uses. Those steps write static state: Validate.DB_Assertion,
 * DoCalc.calculate and DoCalc's projectData. A later read of DoCalc.calculate therefore sees the
 * most recent Calculate call. Other facts serialise the report object to JSON and round-trip a
 * saved project file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GALDAVO.Data;
using GARVEDOR;
using GARVEDOR.Calculate;
using GARVEDOR.Project;
using Newtonsoft.Json.Linq;
using Xunit;
using Material = GARVEDOR.Project.Material;

namespace Tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one after another, so the statics written here and
    /// in Helper are not shared with a parallel run.
    /// </summary>
    [Collection("Helper state")]
    public class GarvedorTests : IClassFixture<GarvedorTests.Shipped>
    {
        // The shipped datafile, unpacked as the Launcher does it and read as GARVEDOR's LoadData reads it.
        public class Shipped : IDisposable
        {
            /// <summary>
            /// A fresh GUID per fixture gives each run its own folder, and Dispose deletes that
            /// folder as a whole.
            /// </summary>
            public readonly string root = Path.Combine(Path.GetTempPath(), "garvedortests-" + Guid.NewGuid().ToString("N"));
            public readonly string unpackDirectory;
            /// <summary>
            /// The facts look products up in plates, which the constructor fills from GetAllPlates
            /// after LoadData.
            /// </summary>
            public readonly GALDAVO.Data.Datafile datafile = new GALDAVO.Data.Datafile();

            public Shipped()
            {
                // Builds the datafile package under root and unzips everything it returns into
                // root/GALDAVO.
                Helper.Helper.unzipAll(global::Datafile.Builder.Build(root, "1-1-0", "http://127.0.0.1:8080"), Path.Combine(root, "GALDAVO"));
                // The trailing separator lets the file names below be joined by plain
                // concatenation.
                unpackDirectory = Path.Combine(root, "GALDAVO") + "/";
                // GetLanguages puts a Windows separator before the file name; on Linux '\' is a file-name character.
                File.Copy(unpackDirectory + "galdavo_language.mdb", unpackDirectory + "\\galdavo_language.mdb");
                // The facts read the loaded material tables from here, for example through Timber.
                datafile.LoadData(unpackDirectory + "wcpdatafile.mdb");
                datafile.plates = datafile.GetAllPlates();
            }

            public void Dispose()
            {
                // The recursive delete removes the unpacked datafile and the backslash-named
                // language copy with it.
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// xUnit creates the fixture once for the class and passes the same instance to each
        /// test-class instance it builds.
        /// </summary>
        private readonly Shipped data;

        public GarvedorTests(Shipped data)
        {
            this.data = data;
        }

        /// <summary>
        /// Single throws when no row, or more than one row, has the given name, so a renamed grade
        /// fails the fact at once. rho_k comes from the row, and "Lib_W_SO" records the table it
        /// was read from.
        /// </summary>
        private Material Timber(string name)
        {
            Lib_W_SO row = data.datafile.materials.Lib_W_SO.Single(x => x.Mat == name);
            return new Material(row.ID, row.Mat, row.rho_k, "Lib_W_SO");
        }

        /// <summary>
        /// Calls a private static DoCalc method by name. A wrong name makes GetMethod return null
        /// and the call throw. An exception inside the step arrives wrapped in
        /// TargetInvocationException.
        /// </summary>
        private static void Step(string name, params object[] args)
        {
            typeof(DoCalc).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        // DoCalc.DoCalculation's steps for one product and nail pattern, through its own Populate methods,
        // less its progress bar and result rows (WPF): the reasons of an unsuitable product, else the result.
        private List<string> Calculate(Base project, string productName, out ResultData result, string nailPattern = "maximum")
        {
            // Both statics are rebuilt for the project's connection and plate types on every call.
            // A second call in one fact therefore replaces the objects the first call used.
            Validate.DB_Assertion = new DB_Assertion(project.connectionType);
            DoCalc.calculate = new GARVEDOR.Calculate.Calculate(project.connectionType, project.platesType, project.splittingCheck);
            // The Populate steps read the project from this private static field, not from an
            // argument, so it must be set before them.
            typeof(DoCalc).GetField("projectData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, project);
            Step("PopulateCalcProjectData");
            Step("PopulateStaticPlateData");
            // Evaluation runs after the project and static plate data are populated and before any
            // product is chosen.
            Evaluation.Evaluate(DoCalc.calculate, project);
            // These projects must pass the pre-checks before a product is chosen. Otherwise the
            // product assertions that follow would test the wrong thing.
            Assert.Empty(PreCheck.StartPreChecks(project));

            // The plate is the only one whose products include the name. Single throws if the name
            // is in no plate or in several.
            Plate plate = data.datafile.plates.Single(x => x.products_code.Exists(y => y.name == productName));
            Product_code product = plate.products_code.Single(x => x.name == productName);
            Step("PopulatePlateData", plate);
            Step("PopulateProductData", plate, product);
            // Only the rows of the requested pattern are kept. When a product has no row for that
            // pattern, the list is empty and validation gives the reason.
            List<Condition_use> conditionUse = plate.conditions_use.FindAll(x => x.nail_pattern == nailPattern);
            Step("PopulateNailPatternData", conditionUse, product, DoCalc.calculate.loads);
            List<string> reasons = Validate.StartValidation(project, DoCalc.calculate.loads, conditionUse, plate, plate.simplified_geom.Find(x => x.ID_code == product.ID), data.datafile.materials);
            // StartCalc runs only when validation returns no reasons. Otherwise result is null,
            // which is why rejected products are called with out _.
            result = reasons.Count == 0 ? DoCalc.calculate.StartCalc() : null;
            return reasons;
        }

        // C24 header 100 x 300, C24 joist 60 x 200, Vup 1 + 1 kN, splitting checked.
        private Base JoistHangerProject()
        {
            // The loads are 1 kN permanent and 1 kN variable upward shear. Tests that need other
            // loads or members build their own Base.
            Base project = new Base { platesType = PlatesType.JOIST_HANGER, connectionType = ConnectionType.WOOD_TO_WOOD, splittingCheck = true };
            project.mainMember = new Member { width = 100, height = 300, material = Timber("C24") };
            project.secondMember = new Member { width = 60, height = 200, material = Timber("C24") };
            project.loads.permanentLoads.joistHangerLoads.Vup = 1;
            project.loads.variableLoads.joistHangerLoads.Vup = 1;
            return project;
        }

        [Fact]
        public void JoistHangerCapacitySplittingAndVerdict()
        {
            // The larger hanger is rejected with exactly one reason, the text getWords gives for
            // that code. The smaller one passes and yields a result.
            Assert.Equal(new[] { Helper.Helper.getWords("0110") }, Calculate(JoistHangerProject(), "JH80120", out _));
            Assert.Empty(Calculate(JoistHangerProject(), "JH60100", out ResultData result));

            // Vd = 1.35 + 1.5 = 2.85; psid = 0.8 / 1.3; kdens = (350 / 350)^rdf = 1; upward shear: header 6.1, joist 5.4 kN
            JH_LoadBearingCapacity capacity = (JH_LoadBearingCapacity)result.loadBearingCapacity;
            // 6.1 * 0.8 / 1.3 = 3.753846 for the header and 5.4 * 0.8 / 1.3 = 3.323077 for the
            // joist.
            Assert.Equal(3.753846, capacity.fvrd1j, 6);
            Assert.Equal(3.323077, capacity.fvrdj, 6);
            // fvrk90c1 = 14 * 100 * sqrt(170 / (1 - 170 / 300)) (a1 - a2 + hch_min = 300 - 200 + 70),
            // fvrk90c2 = 14 * 60 * sqrt(60 / (1 - 60 / 200)) (hcj_min 60); fvrd90c = min(both * psid) / 1000
            Assert.Equal(27729.46, result.splittingCapacity.fvrk90c1, 2);
            // 14 * 60 * sqrt(85.714) = 7776.89, the smaller side, so 7776.89 * 0.8 / 1.3 / 1000 =
            // 4.785778.
            Assert.Equal(7776.89, result.splittingCapacity.fvrk90c2, 2);
            Assert.Equal(4.785778, result.splittingCapacity.fvrd90c, 6);
            // juf = 2.85 / 3.323077 using the weaker joist shear, and suf = 2.85 / 4.785778. Both
            // are below 1, so the verdict is 1.
            Assert.Equal(0.857639, result.verification.juf, 6);
            Assert.Equal(0.595514, result.verification.suf, 6);
            Assert.Equal(1, result.verdict);
        }

        [Fact]
        public void AngleBracketOverloadedIsRejectedAndTooLongIsUnsuitable()
        {
            Base project = new Base { platesType = PlatesType.ANGLE_BRACKETS, connectionType = ConnectionType.WOOD_TO_WOOD };
            project.mainMember = new Member { width = 120, height = 200, material = Timber("C24") };
            project.secondMember = new Member { width = 100, height = 200, material = Timber("C24") };
            project.loads.permanentLoads.angleBracketsLoads.F1 = 3;
            project.loads.variableLoads.angleBracketsLoads.F1 = 2;

            // lenght1 105 > 120 - 20
            Assert.Equal(new[] { Helper.Helper.getWords("0104") }, Calculate(project, "AB105105", out _));
            Assert.Empty(Calculate(project, "AB9090", out ResultData result));

            // F1d = 3 * 1.35 + 2 * 1.5 = 7.05; frdj(F1) = 6.8 * 0.8 / 1.3; one load: juf = F1d / frdj
            Assert.Equal(4.184615, ((AB_PB_LoadBearingCapacity)result.loadBearingCapacity).frdj[0], 6);
            Assert.Equal(1.684743, result.verification.juf, 6);
            // alphac is 1 here with a single load. The post-base fact, with two loads, gets 2.
            Assert.Equal(1, result.verification.alphac);
            Assert.Equal(0, result.verdict);
            // A pattern with no F1 row does not cover the F1 load
            Plate plate = data.datafile.plates.Single(x => x.products_code.Exists(y => y.name == "AB9090"));
            // Keeps every maximum-pattern row except the F1 one, then validates against it
            // directly.
            List<Condition_use> withoutF1 = plate.conditions_use.FindAll(x => x.nail_pattern == "maximum" && x.type_load != "F1");
            // Reuses DoCalc.calculate.loads left by the AB9090 call above, so this check must
            // follow that Calculate.
            Assert.Contains(Helper.Helper.getWords("0103"), Validate.StartValidation(project, DoCalc.calculate.loads, withoutF1, plate,
                plate.simplified_geom.Find(x => x.ID_code == plate.products_code.Single(y => y.name == "AB9090").ID), data.datafile.materials));

            // On concrete: the wood-to-wood pattern does not apply; the concrete one takes its own F1 capacity,
            // frdj(F1) = min(5.9 * 1 / 1.3, 5.9 * 0.8 / 1.3)
            Lib_C_C concrete = data.datafile.materials.Lib_C_C.Single(x => x.Mat == "C25/30");
            // Only the connection type and the main member change. The next Calculate rebuilds the
            // static assertion and calculation objects for concrete.
            project.connectionType = ConnectionType.WOOD_TO_CONCRETE;
            project.mainMember = new Member { width = 120, height = 200, material = new Material(concrete.ID, concrete.Mat, "Lib_C_C") };
            Assert.Contains(Helper.Helper.getWords("0100"), Calculate(project, "AB9090", out _));
            // The minimum pattern passes on concrete: 5.9 / 1.3 = 4.538 against 5.9 * 0.8 / 1.3 =
            // 3.630769 gives frdj 3.630769, and 7.05 / 3.630769 = 1.941737.
            Assert.Empty(Calculate(project, "AB9090", out result, "minimum"));
            Assert.Equal(3.630769, ((AB_PB_LoadBearingCapacity)result.loadBearingCapacity).frdj[0], 6);
            Assert.Equal(1.941737, result.verification.juf, 6);
        }

        [Fact]
        public void PostBaseOnConcreteCapacitiesAndVerdict()
        {
            Base project = new Base { platesType = PlatesType.POST_BASE, connectionType = ConnectionType.WOOD_TO_CONCRETE };
            Lib_C_C concrete = data.datafile.materials.Lib_C_C.Single(x => x.Mat == "C25/30");
            project.mainMember = new Member { width = 500, height = 100, material = new Material(concrete.ID, concrete.Mat, "Lib_C_C") };
            project.secondMember = new Member { width = 100, height = 500, material = Timber("C24") };
            // 2.1 is the concrete-side divisor in the capacities checked below, giving 40.5 / 2.1
            // = 19.285714.
            project.loads.gammaFactors.GammaMc1 = 2.1;
            project.loads.permanentLoads.postBaseLoads.F1 = 5;
            project.loads.variableLoads.postBaseLoads.F1 = 3;
            project.loads.permanentLoads.postBaseLoads.H1 = 0.4;
            project.loads.variableLoads.postBaseLoads.H1 = 0.4;

            // b_min 120 differs from the post's width 100
            Assert.Equal(new[] { Helper.Helper.getWords("0104") }, Calculate(project, "PB120", out _));
            Assert.Empty(Calculate(project, "PB100", out ResultData result));

            // F1d = 11.25, H1d = 1.14; concrete side kmod 1, psid 1 / 2.1; post side psid 0.8 / 1.3
            // frdj(F1) = min(40.5 / 2.1, 40.5 * 0.8 / 1.3), frdj(H1) = min(4.8 / 2.1, ...); two loads: squares summed
            List<double> frdj = ((AB_PB_LoadBearingCapacity)result.loadBearingCapacity).frdj;
            // F1d = 5 * 1.35 + 3 * 1.5 = 11.25. The concrete side governs, because 40.5 / 2.1 is
            // below 40.5 * 0.8 / 1.3 = 24.92.
            Assert.Equal(19.285714, frdj[0], 6);
            // In this list, H1 sits at index 2: 4.8 / 2.1 = 2.285714.
            Assert.Equal(2.285714, frdj[2], 6);
            // (11.25 / 19.285714)^2 + (1.14 / 2.285714)^2 = 0.340278 + 0.248752 = 0.589029, a sum
            // of squares with no root taken.
            Assert.Equal(0.589029, result.verification.juf, 6);
            Assert.Equal(2, result.verification.alphac);
            Assert.Equal(1, result.verdict);
        }

        [Fact]
        public void LongReportJsonFromAJoistHangerResult()
        {
            Base project = JoistHangerProject();
            project.projectNote.projectName = "Barn";
            Assert.Empty(Calculate(project, "JH60100", out ResultData result));
            // Single requires exactly one joist hanger plate in the datafile.
            Plate plate = data.datafile.plates.Single(x => x.element == "Joist Hanger");

            // As OutputGrid.BuildPdf builds it, in the language GetLanguages loads.
            Helper.Helper.unpackDirectory = data.unpackDirectory;
            // Reads the language table from the backslash-named copy the fixture makes, so
            // getWords and the translations return its texts.
            Helper.Helper.UpdateLangSetting(new CommonData.Language { ID = 1 }, CommonData.LanguageText.GetAll(data.unpackDirectory + "\\galdavo_language.mdb", "np"), false);
            GARVEDOR.Pdf.Pdf pdf = new GARVEDOR.Pdf.Pdf(project, DoCalc.calculate, result, plate, plate.simplified_geom.Find(x => x.ID_code == 1), "JH60100", false);
            pdf.SetTranslationsInPdf();
            // Serialising and parsing back checks the field names and values as a JSON reader of
            // the report sees them.
            JObject json = JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(pdf));

            Assert.Equal(data.unpackDirectory + "pdfreport\\", (string)json["pdfInfo"]["resourcesPath"]);
            Assert.Equal("Project name", (string)json["pdfWords"]["projectName"]);
            Assert.Equal("Barn", (string)json["projectInfo"]["projectName"]);
            Assert.Equal("JOIST_HANGER", (string)json["structure"]["plateType"]);
            Assert.Equal("WOOD_TO_WOOD", (string)json["structure"]["connectionType"]);
            // The project never sets a duration, so this is the default the report carries.
            Assert.Equal("MEDIUM_TERM", (string)json["loads"]["loadDuration"]);
            Assert.Equal(1.0, (double)json["loads"]["JH_VariableLoads"]["Vup"]);
            Assert.Equal(60.0, (double)json["plate"]["joistHangerData"]["el_base"]);
            // These are the same capacities and factors as in
            // JoistHangerCapacitySplittingAndVerdict, read back from the report.
            Assert.Equal(3.323077, (double)json["resistance"]["JH_Capacity"]["fvrdj"], 6);
            Assert.Equal(4.785778, (double)json["resistance"]["splittingCapacity"]["fvrd90c"], 6);
            Assert.Equal(0.857639, (double)json["factors"]["juf"], 6);
        }

        [Fact]
        public void WnpProjectSavedOpensBack()
        {
            // Every field set here differs from a new Base's, so each equality below shows that
            // the value came from the file.
            Base project = new Base { platesType = PlatesType.POST_BASE, connectionType = ConnectionType.WOOD_TO_GROUND, splittingCheck = true, circular = true };
            project.loads.duration = LoadDuration.SHORT_TERM;
            project.loads.serviceClass = 3;
            project.loads.gammaFactors.GammaMc1 = 2.5;
            project.loads.partialSafetyFactors.yq = 1.6;
            project.loads.permanentLoads.postBaseLoads.F1 = 12;
            project.loads.variableLoads.postBaseLoads.H2 = 4.5;
            project.projectNote.projectName = "Barn";
            project.secondMember = new Member { width = 140, height = 160, material = new Material(4, "GL24h", 385, "Lib_W_GL") };

            // The .wnp extension is appended to a fresh temporary name, and the finally block
            // deletes that path.
            string file = Path.GetTempFileName() + ".wnp";
            try
            {
                // Save and Load report success as a bool, so both are asserted before any field is
                // compared.
                Assert.True(project.Save(file));
                Base opened = new Base();
                Assert.True(opened.Load(file));

                Assert.Equal(PlatesType.POST_BASE, opened.platesType);
                Assert.Equal(ConnectionType.WOOD_TO_GROUND, opened.connectionType);
                Assert.True(opened.splittingCheck && opened.circular);
                Assert.Equal(LoadDuration.SHORT_TERM, opened.loads.duration);
                Assert.Equal(3, opened.loads.serviceClass);
                Assert.Equal(2.5, opened.loads.gammaFactors.GammaMc1);
                Assert.Equal(1.6, opened.loads.partialSafetyFactors.yq);
                Assert.Equal(12, opened.loads.permanentLoads.postBaseLoads.F1);
                Assert.Equal(4.5, opened.loads.variableLoads.postBaseLoads.H2);
                Assert.Equal("Barn", opened.projectNote.projectName);
                Assert.Equal(140, opened.secondMember.width);
                // One tuple comparison covers the material's ID, name, density and library.
                Assert.Equal((4, "GL24h", 385.0, "Lib_W_GL"), (opened.secondMember.material.ID, opened.secondMember.material.name, opened.secondMember.material.rhok, opened.secondMember.material.library));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
