// Stands in for PdfEngine.exe, the outside report renderer: it reads the report JSON a module wrote
// (newpdfoutput.json) and writes the PDF at pdfInfo.resourcesPath + pdfInfo.fileName, holding the
// report's values as plain text under the translated labels of pdfWords.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace PdfEngine
{
    public static class Program
    {
        private const int LineLength = 95;

        // PdfEngine <json path> <program>: np, screws, mrc, res or sls. DORVADEX passes the path unquoted,
        // so a path with spaces arrives in pieces: everything before the program is the path.
        public static int Main(string[] args)
        {
            string program = args[args.Length - 1];
            string jsonPath = string.Join(" ", args, 0, args.Length - 1).Trim();

            JObject report = JObject.Parse(File.ReadAllText(jsonPath));
            JObject pdfInfo = (JObject)report["pdfInfo"];
            JObject words = report["pdfWords"] as JObject;

            List<string> lines = new List<string>();
            lines.Add(program.ToUpper() + " - " + pdfInfo["companyName"]);
            lines.Add("programVersion: " + pdfInfo["programVersion"] + "   datafileVersion: " + pdfInfo["datafileVersion"]);
            lines.Add("");
            foreach (JProperty section in report.Properties())
            {
                if (section.Name == "pdfInfo" || section.Name == "pdfWords") continue;
                AddLines(section.Name, section.Value, words, "", lines);
                lines.Add("");
            }

            File.WriteAllBytes((string)pdfInfo["resourcesPath"] + (string)pdfInfo["fileName"], BuildPdf(lines));
            return 0;
        }

        private static void AddLines(string name, JToken token, JObject words, string indent, List<string> lines)
        {
            string label = words != null && words[name] is JValue word && word.Type == JTokenType.String && (string)word != ""
                ? (string)word : name;

            if (token is JObject obj)
            {
                lines.Add(indent + label);
                foreach (JProperty child in obj.Properties())
                    AddLines(child.Name, child.Value, words, indent + "  ", lines);
            }
            else if (token is JArray array)
            {
                lines.Add(indent + label);
                for (int i = 0; i < array.Count; i++)
                    AddLines(name + "[" + i + "]", array[i], words, indent + "  ", lines);
            }
            else
            {
                string value = ((JValue)token).ToString(null, CultureInfo.InvariantCulture);
                foreach (string part in (indent + label + ": " + value).Replace("\r", "").Split('\n'))
                    for (int start = 0; start == 0 || start < part.Length; start += LineLength)
                        lines.Add(part.Substring(start, Math.Min(LineLength, part.Length - start)));
            }
        }

        private static byte[] BuildPdf(List<string> lines)
        {
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Courier);
            PdfPageBuilder page = null;
            double y = 0;
            foreach (string line in lines)
            {
                if (page == null || y < 40)
                {
                    page = builder.AddPage(PageSize.A4);
                    y = 800;
                }
                page.AddText(Ascii(line), 9, new PdfPoint(40, y), font);
                y -= 12;
            }
            return builder.Build();
        }

        // The standard 14 fonts are written with the standard encoding: accents are dropped, and what is left
        // outside ASCII becomes '?'.
        private static string Ascii(string text)
        {
            StringBuilder ascii = new StringBuilder();
            foreach (char c in text.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark) continue;
                ascii.Append(c == '\t' ? ' ' : c < ' ' || c > '~' ? '?' : c);
            }
            return ascii.ToString();
        }
    }
}
