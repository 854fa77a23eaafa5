// Builds the data the suite ships: runs sql/*.sql into the three SQLite files (launcher_wcpdb.sqlite,
// galdavo_language.mdb, wcpdatafile.mdb), zips them with blank placeholder documents and pictures for the ids
// the rows name into wcpdatafile-<a>-<b>-<c>.zip, and writes updaterConfig.ini beside the zip.
// Usage: Datafile <destination folder> [<version a-b-c>] [<update server url>]
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Datafile
{
    /// <summary>
    /// Builds the zip in a temporary work folder and removes that folder afterwards, whether the
    /// build succeeds or fails.
    /// </summary>
    public static class Builder
    {
        /// <summary>
        /// Each name picks its script (the name without extension plus ".sql") and becomes its zip
        /// entry name. Later code opens wcpdatafile.mdb and launcher_wcpdb.sqlite by these exact
        /// names.
        /// </summary>
        public static readonly string[] databases = { "launcher_wcpdb.sqlite", "galdavo_language.mdb", "wcpdatafile.mdb" };

        // A blank 1x1 PNG for the pictures the rows name (files without extension, as the modules read them).
        private static readonly byte[] blankPng = Convert.FromHexString(
            "89504E470D0A1A0A0000000D49484452000000010000000108060000001F15C4890000000B4944415478DA63F80F040009FB03FD68FA1CCC0000000049454E44AE426082");

        /// <summary>
        /// Returns 1 when no destination is given and 0 after a build. An exception thrown by Build
        /// is not caught here.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: Datafile <destination folder> [<version a-b-c>] [<update server url>]");
                return 1;
            }
            // Without further arguments, the version is "1-1-0" and the server is a local address.
            // For example, "Datafile out" writes out/wcpdatafile-1-1-0.zip.
            string zip = Build(args[0], args.Length > 1 ? args[1] : "1-1-0", args.Length > 2 ? args[2] : "http://127.0.0.1:8080");
            Console.WriteLine("Datafile: " + zip);
            return 0;
        }

        /// <summary>
        /// Writes wcpdatafile-&lt;version&gt;.zip and updaterConfig.ini into destination and returns the zip's path.
        /// </summary>
        public static string Build(string destination, string version, string serverUrl)
        {
            string sqlDir = Path.Combine(AppContext.BaseDirectory, "sql");
            // A fresh GUID folder, 32 hex digits with no dashes, keeps separate runs from sharing
            // the temporary databases.
            string work = Path.Combine(Path.GetTempPath(), "wcpdatafile-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            Directory.CreateDirectory(destination);
            try
            {
                foreach (string database in databases)
                {
                    // For example, "wcpdatafile.mdb" runs sql/wcpdatafile.sql. The sql folder is
                    // looked up beside the executable, not in the current directory.
                    RunScript(Path.Combine(work, database), File.ReadAllText(Path.Combine(sqlDir, Path.GetFileNameWithoutExtension(database) + ".sql")));
                }

                string zip = Path.Combine(destination, "wcpdatafile-" + version + ".zip");
                // Removes a zip left by an earlier build of the same version, so the archive
                // starts empty. File.Delete does nothing when the file is absent.
                File.Delete(zip);
                using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                {
                    foreach (string database in databases)
                    {
                        archive.CreateEntryFromFile(Path.Combine(work, database), database);
                    }
                    string datafile = Path.Combine(work, "wcpdatafile.mdb");
                    // UNION merges duplicates across the nine columns. An id used as both
                    // datasheet and approval therefore gets a single entry, named by the bare id
                    // with no extension.
                    foreach (long id in ReadIds(datafile,
                        "SELECT datsheet_pdf_ID FROM Element_Dowel_Type UNION SELECT approval_pdf_ID FROM Element_Dowel_Type UNION SELECT dop_pdf_ID FROM Element_Dowel_Type " +
                        "UNION SELECT datsheet_pdf_ID FROM Dowel_type_info UNION SELECT approval_pdf_ID FROM Dowel_type_info UNION SELECT dop_pdf_ID FROM Dowel_type_info " +
                        "UNION SELECT datsheet_pdf_ID FROM Element_3D_Nailing_Plates UNION SELECT approval_pdf_ID FROM Element_3D_Nailing_Plates UNION SELECT dop_pdf_ID FROM Element_3D_Nailing_Plates"))
                    {
                        AddEntry(archive, id.ToString(), BlankPdf());
                    }
                    // The picture ids come from their own query. Each one gets the blank PNG under
                    // its bare id.
                    foreach (long id in ReadIds(datafile,
                        "SELECT technical_dwg_ID FROM Element_Dowel_Type UNION SELECT technical_dwg_ID FROM Dowel_type_info " +
                        "UNION SELECT image_ID FROM Element_Type UNION SELECT picture_ID FROM Screws_Type"))
                    {
                        AddEntry(archive, id.ToString(), blankPng);
                    }
                    // Help files: <language ID>-<word ID, 4 digits>.pdf for every language.
                    foreach (long language in ReadIds(Path.Combine(work, "launcher_wcpdb.sqlite"), "SELECT ID FROM Languages"))
                    {
                        // One file per language and help item pair. For example, language 2 and
                        // wordID 7 give "2-0007.pdf". D4 pads to at least four digits and never
                        // cuts longer ids.
                        foreach (long wordID in ReadIds(datafile, "SELECT wordID FROM HelpItems"))
                        {
                            AddEntry(archive, language + "-" + wordID.ToString("D4") + ".pdf", BlankPdf());
                        }
                    }
                    // The reports write their pictures into these folders.
                    archive.CreateEntry("pdfreport/");
                    // Names ending in "/" create empty folder entries.
                    archive.CreateEntry("pdfreport/img/");
                }

                // The ini is rewritten on every build. Only serverUrl depends on the arguments;
                // the other values are fixed.
                File.WriteAllText(Path.Combine(destination, "updaterConfig.ini"),
                    "[general]\r\nuserID=1\r\nretryMax=3\r\n\r\n" +
                    "[programs]\r\nbaseProgramVersion=1.0.0.0\r\ndlls=Screws.dll;NP.dll;DORVADEX.dll\r\n\r\n" +
                    "[datafiles]\r\nbaseDatafileVersion=1-0-0\r\ndatafiles=wcpdatafile\r\n\r\n" +
                    "[serverInfo]\r\nserverUrl=" + serverUrl + "\r\nrequireUpdate=/update\r\nrequireInstaller=/installer\r\n" +
                    "deleteInstaller=/discard\r\nrequireMD5=/md5?debug=\r\n");
                return zip;
            }
            finally
            {
                // Releases pooled SQLite connections that may still hold the database files open,
                // so the recursive delete can remove them.
                SQLiteConnection.ClearAllPools();
                Directory.Delete(work, true);
            }
        }

        private static void RunScript(string path, string sql)
        {
            // Opening without FailIfMissing creates the database file. The whole script runs as
            // one command in one transaction, so a failing statement leaves it uncommitted.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + path))
            {
                connection.Open();
                using (SQLiteTransaction transaction = connection.BeginTransaction())
                using (SQLiteCommand command = new SQLiteCommand(sql, connection, transaction))
                {
                    command.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
        }

        private static List<long> ReadIds(string path, string sql)
        {
            List<long> ids = new List<long>();
            // FailIfMissing makes a wrong path throw instead of silently creating an empty
            // database that returns no ids.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + path + ";FailIfMissing=True"))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // NULL ids are skipped, so rows without a document or picture add no
                        // entry.
                        if (!reader.IsDBNull(0)) ids.Add(reader.GetInt64(0));
                    }
                }
            }
            return ids;
        }

        private static void AddEntry(ZipArchive archive, string name, byte[] content)
        {
            // The stream is disposed before the next entry is created; an archive in Create mode
            // writes one entry at a time.
            using (Stream stream = archive.CreateEntry(name).Open())
            {
                stream.Write(content, 0, content.Length);
            }
        }

        // A one-page blank PDF with a correct cross-reference table.
        private static byte[] BlankPdf()
        {
            // Objects are numbered by position plus one. The Catalog (1) points to Pages (2),
            // whose only kid is the Page (3), 595 by 842 points.
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] >>"
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                // The offset is recorded before the object is appended. Because the text is ASCII,
                // the StringBuilder length equals the byte offset in the output.
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            // Entry 0 is the free head of the list with generation 65535. Each xref line is
            // exactly 20 bytes: 10 digits, space, 5 digits, space, a letter, space, newline.
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets) pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            // Size is 3 objects + 1 = 4, counting free entry 0. startxref gives the byte offset of
            // the "xref" keyword recorded above.
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }
}
