using System;
using System.IO;

namespace Tests
{
    // The shipped datafile (030_Datafile), built and unpacked into a temporary folder as the Launcher does it
    // (Helper.unzipAll), and loaded once for the tests that only read its products and materials.
    internal static class ShippedDatafile
    {
        internal static readonly Lazy<GALDAVO.Data.Datafile> Loaded = new Lazy<GALDAVO.Data.Datafile>(() =>
        {
            string unpack = Path.Combine(Path.GetTempPath(), "shipped" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Helper.Helper.unzipAll(global::Datafile.Builder.Build(unpack, "1-1-0", "http://127.0.0.1:8080"), unpack);
            GALDAVO.Data.Datafile datafile = new GALDAVO.Data.Datafile();
            datafile.LoadData(unpack + "wcpdatafile.mdb");
            Directory.Delete(unpack, true);
            return datafile;
        });
    }
}
