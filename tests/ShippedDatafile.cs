using System;
using System.Collections.Generic;
using System.IO;

namespace Tests
{
    // The shipped datafile (030_Datafile), built and unpacked into a temporary folder as the Launcher does it
    // (Helper.unzipAll), and loaded once for the tests that only read its products, materials and texts.
    internal static class ShippedDatafile
    {
        private static readonly Dictionary<string, List<CommonData.LanguageText>> texts = new Dictionary<string, List<CommonData.LanguageText>>();

        // The texts of one module's flag column, as the module's window loads them (LanguageText.GetAll).
        internal static List<CommonData.LanguageText> Texts(string module) => Loaded.Value != null ? texts[module] : null;

        internal static readonly Lazy<GALDAVO.Data.Datafile> Loaded = new Lazy<GALDAVO.Data.Datafile>(() =>
        {
            string unpack = Path.Combine(Path.GetTempPath(), "shipped" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Helper.Helper.unzipAll(global::Datafile.Builder.Build(unpack, "1-1-0", "http://127.0.0.1:8080"), unpack);
            GALDAVO.Data.Datafile datafile = new GALDAVO.Data.Datafile();
            datafile.LoadData(unpack + "wcpdatafile.mdb");
            foreach (string module in new[] { "mod3", "mod4", "mod5" })
                texts[module] = CommonData.LanguageText.GetAll(unpack + "galdavo_language.mdb", module);
            Directory.Delete(unpack, true);
            return datafile;
        });
    }
}
