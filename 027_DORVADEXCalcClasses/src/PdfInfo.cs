/*
 * Collects the settings shared by every PDF report: program and datafile versions, debug flag,
 * file and company names, and the report and image folders built from the project's program name.
 */
using GALDAVO.Data;
using DORVADEX.Project;
using OutputManager;

using DORVADEX.CalcClasses.Properties;


namespace DORVADEX.CalcClasses
{
    //everything that is shared by all pdfs for the class
    public class PdfInfo
    {
        public string programVersion;
        public string datafileVersion;
        public bool debug;
        public string fileName;
        public string reportPath;
        public string resourcesPath;
        public string companyName;

        public PdfInfo(CalculatorHelper.Base projectData, bool isDebug)
        {
            programVersion= "";
            datafileVersion = "";
            fileName = "";
            companyName = "";
            debug = isDebug;

            // Both folders sit under unpackDirectory; for program "abc" they end in pdfreport\abc\
            // and pdfreport\abc\img\.
            this.reportPath = Helper.Helper.unpackDirectory + "pdfreport\\" + projectData.program + "\\";
            this.resourcesPath = Helper.Helper.unpackDirectory + "pdfreport\\" + projectData.program + "\\img\\";
        }
    }

}
