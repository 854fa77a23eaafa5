using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UglyToad.PdfPig;
using Xunit;

namespace Tests
{
    public class PdfEngineTests
    {
        [Fact]
        public void SlsReportJsonBecomesThePdfAtTheNamedPath()
        {
            string unpack = Path.Combine(Path.GetTempPath(), "unpack" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            string resourcesPath = unpack + "pdfreport\\SLS\\img\\";
            Directory.CreateDirectory(resourcesPath);
            try
            {
                // The shape SLS.Pdf.PdfSLS is serialised in (023 PdfSLS.cs, 027 PdfInfo.cs), trimmed.
                var pdf = new
                {
                    projectData = new
                    {
                        projectArea = new { screwArrangement = 0, notchedSection = false },
                        projectNote = new { projectName = "Hall roof", referenceCode = "R-12", designOffice = "Office", designPersonInCharge = "Ann" },
                        loads = new { serviceClass = 1, loadsDuration = 2, permanent = new { fg = 10.0 }, variable = new { fq = 15.0 } },
                        safetyFactors = new { gammaG = 1.35, gammaQ = 1.5 },
                        program = "SLS"
                    },
                    product = new { dowel = new { ID = 3, name = "VGZ 9", approval = "ETA-11/0030" }, screw_diam = new { d = 9.0 }, screw_length = new { product_code = "VGZ9360", l = 360.0 }, fu = 1000.0 },
                    designFactors = new { kmodc = 0.8, psid1 = 0.615 },
                    designLoads = new { fcaed = 31.5, fcved = 12.0, fced = 33.7 },
                    result = new { nftot = 12, utilizationFactors = new { ufc = 0.873, ufsv = 0.41 }, productDependantData = new { penetrationLength = new[] { 120.0, 240.0 } }, warning = (string)null, verdict = 1 },
                    verdict = 1,
                    pdfWords = new { projectName = "Project name", referenceCode = "Reference code", designOffice = "Design office", result = "Result" },
                    pdfInfo = new { programVersion = "1.0.0.0", datafileVersion = "1.0.0", debug = false, fileName = "20261218110000.pdf", reportPath = unpack + "pdfreport\\SLS\\", resourcesPath = resourcesPath, companyName = "SLS" }
                };
                File.WriteAllText(unpack + "\\newpdfoutput.json", JsonConvert.SerializeObject(pdf));

                // Started as DORVADEX starts it (MainWindow.cs StartProcess), from the Launcher's output folder.
                string testDir = AppContext.BaseDirectory;
                string engine = Path.GetFullPath(Path.Combine(testDir, "..", "..", "..", "..", "008_Launcher", "bin", new DirectoryInfo(testDir).Parent.Name, "net10.0-windows", "PdfEngine.dll"));
                ProcessStartInfo startInfo = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet",
                    "\"" + engine + "\" " + unpack + "\\newpdfoutput.json " + "SLS".ToLower());
                startInfo.RedirectStandardError = true;
                using (Process process = Process.Start(startInfo))
                {
                    string error = process.StandardError.ReadToEnd();
                    process.WaitForExit(30000);
                    Assert.True(process.ExitCode == 0, error);
                }

                using (PdfDocument document = PdfDocument.Open(resourcesPath + "20261218110000.pdf"))
                {
                    string text = string.Join(" ", document.GetPages().SelectMany(page => page.GetWords()).Select(word => word.Text));
                    Assert.Contains("Project name: Hall roof", text);
                    Assert.Contains("VGZ 9", text);
                    Assert.Contains("ufc: 0.873", text);
                }
            }
            finally
            {
                Directory.Delete(unpack, true);
            }
        }
    }
}
