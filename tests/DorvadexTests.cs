/*
 * Saves a project for each of the three programs, filled by Project with inputs away from their
 * defaults, then opens it into a fresh BaseDORVADEX. It compares the saved and opened projects as
 * JSON with type names, so any input lost or retyped on the way shows up as a difference. A second
 * test checks that Load returns false and leaves the target unchanged for a file of another
 * program, and returns false for a file whose $type names a class outside the project classes.
 * Each file goes to a unique temporary path and is deleted in a finally block.
 */
using System;
using System.IO;
using DORVADEX.Project;
using Newtonsoft.Json;
using Xunit;

namespace Tests
{
    public class DorvadexTests
    {
        /// <summary>
        /// TypeNameHandling.Auto writes a $type wherever the runtime type differs from the declared
        /// one, so comparing two serialisations also compares the concrete program classes, such as
        /// ProjectAreaMRC against a base area.
        /// </summary>
        private static readonly JsonSerializerSettings Typed = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

        // Every input the window writes into the model, set away from its default.
        private static BaseDORVADEX Project(string prog)
        {
            // The constructor chooses the classes by prog; the casts in the switch need it to have
            // built that program's area, layout, members, loads and factors, or they throw
            // InvalidCastException.
            BaseDORVADEX data = new BaseDORVADEX(prog);
            data.projectNote = new ProjectNote { projectName = "Hall", referenceCode = "R-7", designOffice = "Office", designPersonInCharge = "Ann", constructionOffice = "Site", constructionPersonInCharge = "Bob", projectNoteText = "Note" };
            data.loads.serviceClass = 2;
            data.loads.loadsDuration = LoadsDuration.SHORT_TERM;
            data.safetyFactors.loadPartialSafetyFactors.gammaG = 1.4;
            data.safetyFactors.loadPartialSafetyFactors.gammaQ = 1.6;
            data.safetyFactors.materialPartialSafetyFactors.gammaM3 = 1.2;
            data.projectArea.predrill = true;
            data.projectArea.layout.nPar = 3;
            data.projectArea.layout.sPerp = 60;
            data.projectArea.member1.material = new Material { id = 4, group = "Timber", category = "Glulam", name = "GL24h", rho_k = 385, fvk = 3.5, fc_90k = 2.5 };
            // Any prog other than the three cases gets only the common inputs set above.
            switch (prog)
            {
                case "MRC":
                    ProjectAreaMRC mrc = (ProjectAreaMRC)data.projectArea;
                    mrc.connectionType = ConnectionType.DOUBLE;
                    mrc.applicationType = ApplicationTypeMRC.RELATIVE_ANGLE_180;
                    mrc.washer = false;
                    ((ConnectionLayoutMRC)mrc.layout).overlapLength = 420;
                    ((ConnectionLayoutMRC)mrc.layout).a3v = 80;
                    ((MemberMRC)mrc.member2).width = 300;
                    ((MemberMRC)mrc.member3).thickness = 90;
                    ((PermanentLoadsMRC)data.loads.permanent).mg = 12;
                    ((VariableLoadsMRC)data.loads.variable).vq = 7;
                    ((MaterialPartialSafetyFactorsMRC)data.safetyFactors.materialPartialSafetyFactors).gammaM2steel = 1.1;
                    break;
                case "RES":
                    ProjectAreaRES res = (ProjectAreaRES)data.projectArea;
                    res.applicationType = ApplicationTypeRES.REINFORCEMENT_AT_SUPPORT;
                    // Replaces member1 with a ReinforcementBeam that keeps the GL24h material set
                    // above.
                    res.member1 = new ReinforcementBeam(res.member1.material) { height = 640, _base = 160, overhangLength = 250, loadSpan = 180 };
                    res.support = new Support { type = SupportType.INTERMEDIATE_SUPPORT, height = 120, _base = 200, length = 240 };
                    res.predrillingDepth = 30;
                    ((PermanentLoadsRES_SLS)data.loads.permanent).fg = 40;
                    ((VariableLoadsRES_SLS)data.loads.variable).fq = 55;
                    ((MaterialPartialSafetyFactorsRES)data.safetyFactors.materialPartialSafetyFactors).gammaMi = 1.1;
                    break;
                case "SLS":
                    ProjectAreaSLS sls = (ProjectAreaSLS)data.projectArea;
                    sls.screwArrangement = ScrewArrangement.SINGLE_SLANTED_SCREW;
                    sls.ropeEffect = true;
                    sls.predrillingDepth = 40;
                    ((MemberSLS)sls.member2).height = 120;
                    ((MemberSLS)sls.member1)._base = 140;
                    ((PermanentLoadsRES_SLS)data.loads.permanent).fg = 20;
                    ((VariableLoadsRES_SLS)data.loads.variable).fq = 25;
                    ((MaterialPartialSafetyFactorsSLS)data.safetyFactors.materialPartialSafetyFactors).gammaM2 = 1.3;
                    break;
            }
            return data;
        }

        [Theory]
        [InlineData("MRC")]
        [InlineData("RES")]
        [InlineData("SLS")]
        public void SavedProjectOpensBackWithEveryInput(string prog)
        {
            // The extension is the program name in lower case, for example ".mrc"; the Guid name
            // keeps parallel runs apart.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + prog.ToLower());
            try
            {
                BaseDORVADEX saved = Project(prog);
                Assert.True(saved.Save(file));
                // The saved text must carry the assembly-qualified name of this program's area
                // class, which is what lets a load tell the programs apart.
                Assert.Contains("DORVADEX.Project.ProjectArea" + prog + ", DORVADEX.Project", File.ReadAllText(file));

                // A fresh project of the same program, so every value compared afterwards can only
                // have come from the file.
                BaseDORVADEX opened = new BaseDORVADEX(prog);
                Assert.True(opened.Load(file, prog));
                // Equal strings mean every field and every concrete type survived the round trip.
                Assert.Equal(JsonConvert.SerializeObject(saved, Typed), JsonConvert.SerializeObject(opened, Typed));
            }
            finally
            {
                // File.Delete does not throw when the file is absent, so cleanup still passes
                // after a failed Save.
                File.Delete(file);
            }
        }

        [Fact]
        public void FileOfAnotherProgramOrForeignTypeIsRefused()
        {
            // The file is saved as RES and then opened as MRC.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".res");
            try
            {
                Project("RES").Save(file);
                BaseDORVADEX mrc = new BaseDORVADEX("MRC");
                // Snapshot taken before Load, to show that a refused file changes nothing.
                string before = JsonConvert.SerializeObject(mrc, Typed);
                Assert.False(mrc.Load(file, "MRC"));
                Assert.Equal(before, JsonConvert.SerializeObject(mrc, Typed));

                // A $type outside the project classes is refused before anything is built from it.
                File.WriteAllText(file, File.ReadAllText(file).Replace("DORVADEX.Project.ReinforcementBeam, DORVADEX.Project", "System.IO.FileInfo, System.Runtime"));
                Assert.False(new BaseDORVADEX("RES").Load(file, "RES"));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
