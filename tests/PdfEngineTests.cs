/*
 * Runs the external PDF engine on a report JSON built from a real SLS result, then reads the
 * produced PDF's text back. The engine is the launcher's build of PdfEngine.dll, started through
 * the dotnet host with the JSON path and a lower-case name. It writes the file under
 * unpackDirectory's pdfreport/SLS/img folder, named by pdfInfo.fileName. The fact depends on the
 * static Helper.unpackDirectory and resets it when done.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UglyToad.PdfPig;
using Xunit;

namespace Tests
{
    [Collection("Engines")]
    public class PdfEngineTests
    {
        [Fact]
        public void SlsReportJsonBecomesThePdfAtTheNamedPath()
        {
            // A unique folder with a trailing separator, so that the file names below join by
            // concatenation.
            string unpack = Path.Combine(Path.GetTempPath(), "unpack" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            // The engine writes the PDF here, and the fact opens it from this same path.
            string resourcesPath = unpack + "pdfreport\\SLS\\img\\";
            Directory.CreateDirectory(resourcesPath);
            try
            {
                // The report of a real SLS result, built as DORVADEX builds it (MainWindow.cs BuildPdf).
                Helper.Helper.unpackDirectory = unpack;
                DORVADEX.Project.BaseDORVADEX data = EnginesTests.Sls(DORVADEX.Project.ScrewArrangement.CROSSED_SCREW_PAIR);
                data.projectNote.projectName = "Hall roof";
                DORVADEX.CalcClasses.ProductDORVADEX product = EnginesTests.Screw("TSRH08300");
                SLS.Calculate.ResultDataSLS result = (SLS.Calculate.ResultDataSLS)EnginesTests.Run(new DORVADEX.CalcDefinerSLS(), data, product, out var calc);
                SLS.Pdf.PdfSLS pdf = new SLS.Pdf.PdfSLS(data, product, result, ((SLS.Calculate.CalculateSLS)calc).designFactors, ((SLS.Calculate.CalculateSLS)calc).designLoads, false);
                // Fixing the file name lets the fact open the PDF at a known path.
                pdf.pdfInfo.fileName = "20261218110000.pdf";
                pdf.pdfInfo.companyName = "SLS";
                File.WriteAllText(unpack + "\\newpdfoutput.json", JsonConvert.SerializeObject(pdf));

                // Started as DORVADEX starts it (MainWindow.cs StartProcess), from the Launcher's output folder.
                string testDir = AppContext.BaseDirectory;
                // Climbs from the test's bin/<configuration>/<framework> folder to the launcher's
                // output for the same configuration. Parent.Name is that configuration folder's
                // name.
                string engine = Path.GetFullPath(Path.Combine(testDir, "..", "..", "..", "..", "008_Launcher", "bin", new DirectoryInfo(testDir).Parent.Name, "net10.0-windows", "PdfEngine.dll"));
                // DOTNET_HOST_PATH is set when the run is started by the dotnet CLI. Otherwise
                // "dotnet" is looked up on PATH.
                ProcessStartInfo startInfo = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet",
                    "\"" + engine + "\" " + unpack + "\\newpdfoutput.json " + "SLS".ToLower());
                startInfo.RedirectStandardError = true;
                using (Process process = Process.Start(startInfo))
                {
                    // Standard error is read to the end before waiting, so a full pipe cannot
                    // block the engine. Its text becomes the failure message.
                    string error = process.StandardError.ReadToEnd();
                    process.WaitForExit(30000);
                    Assert.True(process.ExitCode == 0, error);
                }

                using (PdfDocument document = PdfDocument.Open(resourcesPath + "20261218110000.pdf"))
                {
                    string text = string.Join(" ", document.GetPages().SelectMany(page => page.GetWords()).Select(word => word.Text));
                    Assert.Contains("Hall roof", text);
                    Assert.Contains("Timber screw RH", text);
                    // The expected text uses nftot's default ToString, so it must match how the
                    // engine prints the value.
                    Assert.Contains("nftot: " + result.nftot, text);
                }
            }
            finally
            {
                // Resetting the static keeps later tests from using a folder that is deleted on
                // the next line.
                Helper.Helper.unpackDirectory = "";
                Directory.Delete(unpack, true);
            }
        }
    }
}
