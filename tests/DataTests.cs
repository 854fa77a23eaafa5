/*
 * Builds the datafile zip into a fresh temporary folder once for the whole class, unpacks it, and
 * checks what the readers give back. The checks cover the screws and material libraries of
 * wcpdatafile.mdb, the plate families, the launcher rows and languages, the module texts with
 * their language fallback, and the documents and pictures the rows name. Every test reads from the
 * shared Unpacked fixture, which xUnit creates before the first test and disposes after the last,
 * so the build runs once per class. Tests that switch the language put back a default Language
 * with an empty word list in a finally block, because that setting lives in statics that later
 * tests read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonData;
using GALDAVO.Data;
using Xunit;

namespace Tests
{
    // Helper keeps the language and the words in statics: tests that set them run one after the other.
    [CollectionDefinition("Helper state")]
    public class HelperStateCollection { }

    /// <summary>
    /// Joins the collection defined above, so xUnit never runs these tests at the same time as
    /// other tests in it.
    /// </summary>
    [Collection("Helper state")]
    public class DataTests : IClassFixture<DataTests.Unpacked>
    {
        // The datafile as the build makes it, unpacked as the Launcher does it (Helper.unzipAll).
        public class Unpacked : IDisposable
        {
            /// <summary>
            /// Unique temporary folder for this fixture; everything the build writes stays below
            /// it, so Dispose can remove it all at once.
            /// </summary>
            public readonly string root;
            /// <summary>
            /// Folder of the unpacked files, ending in '/', so tests append file names to it
            /// directly without Path.Combine.
            /// </summary>
            public readonly string unpackDirectory;

            public Unpacked()
            {
                // The Guid in "N" format (32 hex digits, no dashes) keeps the folders of repeated
                // or parallel runs apart.
                root = Path.Combine(Path.GetTempPath(), "datatests-" + Guid.NewGuid().ToString("N"));
                // Build returns the path of the zip it writes; the updater configuration read by
                // the last test is expected directly in root, beside the unpacked folder.
                string zip = global::Datafile.Builder.Build(root, "1-1-0", "http://127.0.0.1:8080");
                // Unpacks into root/GALDAVO, the folder that unpackDirectory points at.
                Helper.Helper.unzipAll(zip, Path.Combine(root, "GALDAVO"));
                unpackDirectory = Path.Combine(root, "GALDAVO") + "/";
                // Language.dbName and the LanguageText callers put a Windows separator before the file name;
                // on Linux '\' is a file-name character, so those names are arranged here.
                File.Copy(unpackDirectory + "launcher_wcpdb.sqlite", unpackDirectory + "\\launcher_wcpdb.sqlite");
                // Copies rather than renames, so both the plain name and the '\'-prefixed name
                // exist for readers that use either one.
                File.Copy(unpackDirectory + "galdavo_language.mdb", unpackDirectory + "\\galdavo_language.mdb");
            }

            public void Dispose()
            {
                // Recursive delete of root; xUnit runs it once, after every test of the class has
                // finished.
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// The one fixture instance shared by every test of the class; the tests only read from it.
        /// </summary>
        private readonly Unpacked data;

        public DataTests(Unpacked data)
        {
            this.data = data;
        }

        /// <summary>
        /// Creates a new Datafile on each call, so the lists loaded in one test never carry over
        /// into another; LoadData receives the full path of wcpdatafile.mdb.
        /// </summary>
        private GALDAVO.Data.Datafile LoadDatafile()
        {
            GALDAVO.Data.Datafile datafile = new GALDAVO.Data.Datafile();
            datafile.LoadData(data.unpackDirectory + "wcpdatafile.mdb");
            return datafile;
        }

        [Fact]
        public void DatafileGivesTheScrewsWithTypesSizesMaterialAndTheMaterialLibraries()
        {
            GALDAVO.Data.Datafile datafile = LoadDatafile();

            Assert.True(datafile.dowels.Count >= 2);
            // Single fails the test if ID 1 is absent or appears twice.
            Dowel screw = datafile.dowels.Single(x => x.ID == 1);
            Assert.Equal("Countersunk head", screw.Screws_type_Head.name);
            Assert.Equal("Torx", screw.Screws_type_Recess.name);
            Assert.Equal("Carbon Steel", screw.material);
            Assert.Equal("Stainless", datafile.dowels.Single(x => x.ID == 2).material);
            // Sizes are cast to double so they compare with double arrays; diameters and lengths
            // are expected in their stored order.
            Assert.Equal(new[] { 6.0, 8.0 }, screw.diameters.Select(x => (double)x.d));
            Assert.Equal(5.9, (double)screw.diameters[1].d_eff);
            Assert.Equal(new[] { 80.0, 100.0, 120.0 }, screw.diameters[0].lengths.Select(x => (double)x.l));
            Assert.Equal("TSCS08160", screw.diameters[1].lengths[1].product_code);
            // Every dowel must carry an info row in language 1, the language that names fall back
            // to.
            Assert.All(datafile.dowels, x => Assert.Contains(x.dowel_type_infos, info => info.language_ID == 1));

            Assert.Equal(350, datafile.materials.Lib_W_SO.Single(x => x.Mat == "C24").rho_k);
            Assert.Equal(425, datafile.materials.Lib_W_GL.Single(x => x.Mat == "GL28h").rho_k);
            Assert.NotEmpty(datafile.materials.Lib_W_LVL);
            Assert.NotEmpty(datafile.materials.Lib_W_PLY);
            // Each library reads its unit weight.
            Assert.Equal(4.2, datafile.materials.Lib_W_SO.Single(x => x.Mat == "C24").gamma);
            Assert.Equal(4.6, datafile.materials.Lib_W_GL.Single(x => x.Mat == "GL28h").gamma);
            Assert.All(datafile.materials.Lib_W_LVL, x => Assert.Equal(5.1, x.gamma));
            Assert.All(datafile.materials.Lib_W_PLY, x => Assert.True(x.gamma > 0));
            Assert.All(datafile.materials.Lib_M_Masonry, x => Assert.True(x.gamma > 0));
            Assert.Equal(490, datafile.materials.Lib_S_Car.Single(x => x.Mat == "S355").fu_16);
            Assert.Equal(540, datafile.materials.Lib_S_Stai.Single(x => x.Mat == "1.4301").Rm_le8);
            Assert.Equal(330, datafile.materials.Lib_S_Coa.Single(x => x.Mat == "S250GD").fu);
            Assert.Equal(2.0, datafile.materials.Lib_C_C.Single(x => x.Mat == "C30/37").fctk_005);
            Assert.NotEmpty(datafile.materials.Lib_M_Masonry);
            Assert.Contains(datafile.helpItems, x => x.WordID == 1100 && x.NP && x.Screws);

            // Product names come in the selected language, else in language 1.
            try
            {
                // Language 2 with an empty text list is enough here, because only GetName is
                // checked and not getWords.
                Helper.Helper.UpdateLangSetting(new Language { ID = 2 }, new List<LanguageText>(), false);
                Assert.Equal("Vite per legno TS", screw.GetName());
                // Expected in English although language 2 is set: this is the fallback case.
                Assert.Equal("Timber screw HEX", datafile.dowels.Single(x => x.ID == 2).GetName());
                Assert.Equal("Testa svasata", screw.Screws_type_Head.GetName());
            }
            finally
            {
                // A default Language and empty texts restore the statics for the later tests in
                // the collection.
                Helper.Helper.UpdateLangSetting(new Language(), new List<LanguageText>(), false);
            }
        }

        [Fact]
        public void PlatesOfEachFamilyComeWithGeometryConditionsAndCapacities()
        {
            List<Plate> plates = LoadDatafile().GetAllPlates();

            // Fixes the family order, which the indices 0, 1 and 2 below rely on.
            Assert.Equal(new[] { "Joist Hanger", "Angle Brackets", "Post base" }, plates.Select(x => x.element));
            Plate hanger = plates[0];
            Assert.Equal("Joist hanger with outer flanges", hanger.Element_type.name);
            Assert.Equal(new[] { "JH60100", "JH80120" }, hanger.products_code.Select(x => x.name));
            // Geometry and capacity rows belong to a product through its ID (ID_code here, code_ID
            // for capacities), not through their position in the list.
            Items_Simplified_geom geometry = hanger.simplified_geom.Find(x => x.ID_code == hanger.products_code[0].ID);
            Assert.Equal(60.0, (double)geometry.el_base);
            Assert.Equal(100.0, (double)geometry.height);
            // Exactly one downward-shear row with the maximum nail pattern is expected; Single
            // fails on none or on several.
            Condition_use down = hanger.conditions_use.Single(x => x.type_load == "downward shear" && x.nail_pattern == "maximum");
            Assert.Equal("wood to wood", down.type_connection);
            // A condition names a library table and either selects all of its rows or selects one
            // row by select_ID.
            Assert.Contains(down.conditions_lib, x => x.type == "material joist" && x.select_table == "Lib_W_SO" && x.select_all);
            Assert.Contains(down.conditions_lib, x => x.type == "fastener joist" && x.select_table == "Lib_Smart_screw" && x.select_ID == 1);
            Items_capacity capacity = down.items_capacity.Single(x => x.code_ID == hanger.products_code[0].ID);
            Assert.Equal(14.2, (double)capacity.capacity_header);
            Assert.Equal(12.8, (double)capacity.capacity_joist);

            Plate bracket = plates[1];
            // Five load cases are expected, in stored order, for the maximum pattern with a
            // wood-to-wood connection.
            Assert.Equal(new[] { "F1", "F2", "F3", "F4", "F5" },
                bracket.conditions_use.Where(x => x.nail_pattern == "maximum" && x.type_connection == "wood to wood").Select(x => x.type_load));
            Assert.Equal(90.0, (double)bracket.simplified_geom[0].lenght1);
            Assert.Equal(6.8, (double)bracket.conditions_use[0].items_capacity.Single(x => x.code_ID == bracket.products_code[0].ID).capacity_fi);

            Plate postBase = plates[2];
            Assert.Equal(1, postBase.Element_type.type_ID);
            Assert.Contains(postBase.conditions_use, x => x.type_load == "H1" && x.type_connection == "wood to concrete");
            Assert.Equal(100.0, (double)postBase.simplified_geom[0].b_min);
        }

        [Fact]
        public void LauncherDataGivesNamesProgramRowsLanguagesAndNoLicence()
        {
            // This LoadData takes the folder, not a file path, unlike Datafile.LoadData.
            SQLiteData launcher = new SQLiteData();
            launcher.LoadData(data.unpackDirectory);

            Assert.Equal("Demo Company", launcher.Name);
            Assert.Equal("GALDAVO Suite", launcher.launcherName);
            Assert.Equal(new[] { "SCREWS", "Nailing Plates", "MRC", "RES", "SLS" },
                new[] { launcher.SCREWS_name, launcher.NP_name, launcher.MRC_name, launcher.RES_name, launcher.SLS_name });
            Assert.All(new[] { launcher.CompanyLogo, launcher.SplashImage, launcher.LauncherIcon, launcher.Screws_button, launcher.NP_button, launcher.SLSicon },
                x => Assert.NotEmpty(x));
            // The built data enables no module: every abilitation flag is false and modCont is 0.
            Assert.False(launcher.abilitationScrews || launcher.abilitationNP || launcher.abilitationMRC || launcher.abilitationRES || launcher.abilitationSLS);
            Assert.Equal(0, launcher.modCont);

            // GetAll also takes the folder; language 1 must be English, and another language with
            // code IT must have nailing plates enabled.
            List<Language> languages = Language.GetAll(data.unpackDirectory);
            Assert.Equal("English", languages.Single(x => x.ID == 1).Name);
            Assert.Contains(languages, x => x.ID != 1 && x.Code == "IT" && x.NailingPlates_abilitation == 1);
        }

        [Fact]
        public void ModuleTextsComeInTheSelectedLanguageAndFallBack()
        {
            // Reads through the '\'-prefixed copy that the fixture made.
            List<LanguageText> np = LanguageText.GetAll(data.unpackDirectory + "\\galdavo_language.mdb", "np");
            Assert.Contains(np, x => x.WordKey == "0019");
            Assert.DoesNotContain(np, x => x.WordKey == "0084");
            Assert.Contains(np, x => x.WordKey == "0996");

            Language italian = Language.GetAll(data.unpackDirectory).Single(x => x.Code == "IT");
            try
            {
                // Italian with the mod3 texts; getWords then looks keys up among these texts.
                Helper.Helper.UpdateLangSetting(italian, LanguageText.GetAll(data.unpackDirectory + "\\galdavo_language.mdb", "mod3"), false);
                Assert.Equal("Legno", Helper.Helper.getWords("931"));
                // A key gives the same word with or without a leading zero.
                Assert.Equal("Legno", Helper.Helper.getWords("0931"));
                // A key that has no Italian text comes back in English.
                Assert.Equal("The screw is not approved for the service class", Helper.Helper.getWords("898"));
                // An unknown key comes back unchanged as the key itself.
                Assert.Equal("9999", Helper.Helper.getWords("9999"));
            }
            finally
            {
                Helper.Helper.UpdateLangSetting(new Language(), new List<LanguageText>(), false);
            }
        }

        [Fact]
        public void TheZipHoldsTheDocumentsAndPicturesTheRowsNameBesideTheUpdaterConfig()
        {
            GALDAVO.Data.Datafile datafile = LoadDatafile();
            foreach (Dowel_type_info info in datafile.dowels.SelectMany(x => x.dowel_type_infos))
            {
                foreach (int pdf in new[] { info.approval_pdf_ID, info.datsheet_pdf_ID, info.dop_pdf_ID })
                    Assert.StartsWith("%PDF", File.ReadAllText(data.unpackDirectory + pdf));
                Assert.True(File.Exists(data.unpackDirectory + info.technical_dwg_ID));
            }
            foreach (Plate plate in datafile.GetAllPlates())
            {
                Assert.True(File.Exists(data.unpackDirectory + plate.approval_pdf_ID));
                Assert.True(File.Exists(data.unpackDirectory + plate.Element_type.image_ID));
            }
            Assert.True(File.Exists(data.unpackDirectory + "2-1100.pdf"));
            Assert.True(Directory.Exists(data.unpackDirectory + "pdfreport/img"));

            // Read from root, not from the unpacked folder.
            string ini = File.ReadAllText(Path.Combine(data.root, "updaterConfig.ini"));
            Assert.Contains("userID=1", ini);
            Assert.Contains("serverUrl=http://127.0.0.1:8080", ini);
            Assert.Contains("baseDatafileVersion=1-0-0", ini);
        }
    }
}
