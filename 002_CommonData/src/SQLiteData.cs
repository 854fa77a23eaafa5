/*
 * Gathers launcher branding and module settings from one SQLite database into a single object
 * through LoadData. LoadData reads the Company table, then one Program_Settings query for each of
 * five program IDs into that module's name and image fields. It then assigns fixed library file
 * names, reads the enable flags from Abilitation and counts the enabled modules into modCont. All
 * queries run one after another on the same manager, which is closed at the end.
 */
using System;
using SQLiteManager;

namespace CommonData
{
    public class SQLiteData
    {
        public int ID { get; set; }
        public String Name { get; set; }
        public String Password { get; set; }
        public String Filepath { get; set; }
        public String launcherName { get; set; }
        public int modCont { get; set; }
        public Byte[] CompanyLogo { get; set; }
        public Byte[] printLogo { get; set; }
        public Byte[] SplashImage { get; set; }
        public Byte[] LauncherIcon { get; set; }

        public Byte[] SCREWSicon { get; set; }
        public String SCREWS_name { get; set; }
        public Byte[] Screws_button { get; set; }
        public Byte[] Screws_splash { get; set; }
        public Byte[] SCREWSintroLogo { get; set; }
        public Byte[] SCREWSlogo { get; set; }

        public Byte[] NP_button { get; set; }
        public String NP_name { get; set; }
        public Byte[] NP_splash { get; set; }
        public Byte[] NPicon { get; set; }
        public Byte[] NPintroLogo { get; set; }
        public Byte[] NPlogo { get; set; }

        public Byte[] MRC_button { get; set; }
        public String MRC_name { get; set; }
        public Byte[] MRC_splash { get; set; }
        public Byte[] MRCicon { get; set; }
        public Byte[] MRCintroLogo { get; set; }
        public Byte[] MRClogo { get; set; }

        public Byte[] RES_button { get; set; }
        public String RES_name { get; set; }
        public Byte[] RES_splash { get; set; }
        public Byte[] RESicon { get; set; }
        public Byte[] RESintroLogo { get; set; }
        public Byte[] RESlogo { get; set; }

        public Byte[] SLS_button { get; set; }
        public String SLS_name { get; set; }
        public Byte[] SLS_splash { get; set; }
        public Byte[] SLSicon { get; set; }
        public Byte[] SLSintroLogo { get; set; }
        public Byte[] SLSlogo { get; set; }

        public bool abilitationScrews { get; set; }
        public bool abilitationNP { get; set; }
        public bool abilitationMRC { get; set; }
        public bool abilitationRES { get; set; }
        public bool abilitationSLS { get; set; }
        // Dlls
        public string dllScrews { get; set; }
        public string dllNP { get; set; }
        public string dllMRC { get; set; }
        public string dllRES { get; set; }
        public string dllSLS { get; set; }
        
        /// <summary>
        /// Unlike the static name on Language, this one has no leading separator, so the unpack
        /// directory passed to LoadData must end with its own separator.
        /// </summary>
        public String dbName = "launcher_wcpdb.sqlite";
        public String sqliteVersion = "3"; 

        public void LoadData(string unpackDirectory)
        {
            // Changes dbName in place: after this line it already holds the directory, and a later
            // call on the same instance would prepend the directory again.
            dbName = unpackDirectory + dbName;
            SQLiteManager.SQLiteManager sqm = new SQLiteManager.SQLiteManager(dbName, sqliteVersion);

            // With several Company rows the last one wins, and with none the fields keep their
            // earlier values; each Program_Settings query below follows the same rule.
            sqm.SqReaderInit("SELECT * FROM Company");
            while (sqm.ReadNextLine())
            {
                ID = sqm.ReadInt("ID");
                Name = sqm.ReadString("name");
                Password = sqm.ReadString("password");
                printLogo = sqm.ReadByte("printLogo");
                CompanyLogo = sqm.ReadByte("logo");
                SplashImage = sqm.ReadByte("splash");
                LauncherIcon = sqm.ReadByte("launcherIcon");
                launcherName = sqm.ReadString("launcherName");
            }

            // program_ID values 1 to 5 feed the Screws, NP, MRC, RES and SLS field groups in that
            // order. For each, the intro, programName, icon, logo, buttonLogo and splash columns
            // fill the same six fields.
            sqm.SqReaderInit("SELECT * FROM Program_Settings WHERE program_ID = 1");
            while (sqm.ReadNextLine())
            {
                SCREWSintroLogo = sqm.ReadByte("intro");

                SCREWS_name = sqm.ReadString("programName");
                SCREWSicon = sqm.ReadByte("icon");
                SCREWSlogo = sqm.ReadByte("logo");

                Screws_button = sqm.ReadByte("buttonLogo");
                Screws_splash = sqm.ReadByte("splash");
            }

            sqm.SqReaderInit("SELECT * FROM Program_Settings WHERE program_ID = 2");
            while (sqm.ReadNextLine())
            {
                NPintroLogo = sqm.ReadByte("intro");
                NP_name = sqm.ReadString("programName");
                NPicon = sqm.ReadByte("icon");
                NPlogo = sqm.ReadByte("logo");
                NP_button = sqm.ReadByte("buttonLogo");
                NP_splash = sqm.ReadByte("splash");
            }

            sqm.SqReaderInit("SELECT * FROM Program_Settings WHERE program_ID = 3");
            while (sqm.ReadNextLine())
            {
                MRCintroLogo = sqm.ReadByte("intro");
                MRC_name = sqm.ReadString("programName");
                MRCicon = sqm.ReadByte("icon");
                MRClogo = sqm.ReadByte("logo");
                MRC_button = sqm.ReadByte("buttonLogo");
                MRC_splash = sqm.ReadByte("splash");
            }

            sqm.SqReaderInit("SELECT * FROM Program_Settings WHERE program_ID = 4");
            while (sqm.ReadNextLine())
            {
                RESintroLogo = sqm.ReadByte("intro");
                RES_name = sqm.ReadString("programName");
                RESicon = sqm.ReadByte("icon");
                RESlogo = sqm.ReadByte("logo");
                RES_button = sqm.ReadByte("buttonLogo");
                RES_splash = sqm.ReadByte("splash");
            }

            sqm.SqReaderInit("SELECT * FROM Program_Settings WHERE program_ID = 5");
            while (sqm.ReadNextLine())
            {
                SLSintroLogo = sqm.ReadByte("intro");
                SLS_name = sqm.ReadString("programName");
                SLSicon = sqm.ReadByte("icon");
                SLSlogo = sqm.ReadByte("logo");
                SLS_button = sqm.ReadByte("buttonLogo");
                SLS_splash = sqm.ReadByte("splash");
            }

            // These library names are fixed in code, not read from the database; MRC, RES and SLS
            // share one file name.
            dllScrews = "Screws.dll";
            dllNP = "NP.dll";
            dllMRC = "DORVADEX.dll";
            dllRES = "DORVADEX.dll";
            dllSLS = "DORVADEX.dll";

            // Only the first Abilitation row is used, and the result of ReadNextLine is not
            // checked.
            sqm.SqReaderInit("SELECT * FROM Abilitation");
            sqm.ReadNextLine();
            // Any exception from these reads is swallowed. The flag that failed and every flag
            // after it keep their earlier values, which on a new instance is false.
            try
            {
                abilitationScrews = sqm.ReadBoolean("Screws");
                abilitationNP = sqm.ReadBoolean("NailingPlates");
                abilitationMRC = sqm.ReadBoolean("MRC");
                abilitationRES = sqm.ReadBoolean("RES");
                abilitationSLS = sqm.ReadBoolean("SLS");

            }
            catch (Exception) { }


            // Counts the enabled modules. With Screws and SLS true and the other three false,
            // modCont ends at 2.
            modCont = 0;
            if (abilitationScrews)
                modCont++;
            if (abilitationNP)
                modCont++;
            if (abilitationMRC)
                modCont++;
            if (abilitationRES)
                modCont++;
            if (abilitationSLS)
                modCont++;

            // The close comes after every query because all of them share this one manager.
            sqm.Close();
        }
    }
}
