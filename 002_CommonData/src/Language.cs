/*
 * Describes a language entry and reads languages from two stores. Load fills ID and Name on an
 * existing instance from the Language table of the Jet OLE DB file at Filepath, so Filepath must
 * be set first. The static GetAll builds a new Language for every row of the Languages table in
 * the SQLite database under an unpack directory, and it never sets Filepath or Error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SQLiteManager;
using System.Data.OleDb;

namespace CommonData
{
    public class Language
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public byte[] Flag { get; set; }
        public int Screws_abilitation { get; set; }
        public int NailingPlates_abilitation { get; set; }
        public string Code { get; set; }
        public string Filepath { get; set; }
        public Exception Error { get; set; }

        /// <summary>
        /// Each row read overwrites ID and Name, so with several rows the instance keeps the last
        /// row's values, and with no rows both keep their earlier values. Only the id and
        /// LanguageName columns are read; the other properties stay untouched.
        /// </summary>
        public void Load()
        {
            // Connection String
            string connstring = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False";
            //Create the connection object.
            OleDbConnection con = new OleDbConnection(connstring);
            //Open the connection.
            con.Open();
            //Create the command object.
            string selectSQLModel = "select * from Language";
            
            OleDbCommand command = new OleDbCommand(selectSQLModel, con);
            
            OleDbDataReader reader;

            reader = command.ExecuteReader();

            while (reader.Read())
            {
                ID = reader.GetInt32(reader.GetOrdinal("id"));
                Name = reader.GetString(reader.GetOrdinal("LanguageName"));
            }
            reader.Close();
            command.Dispose();
            con.Close();
        }

        /// <summary>
        /// The leading backslash lets an unpack directory given without a trailing separator, such
        /// as data, become data\launcher_wcpdb.sqlite when GetAll joins the strings.
        /// </summary>
        static public String dbName = "\\launcher_wcpdb.sqlite";
        static public String sqliteVersion = "3";

        /// <summary>
        /// Returns one Language per row, in the order the reader yields them; an empty table gives
        /// an empty list. The NP_abilitation column fills NailingPlates_abilitation.
        /// </summary>
        public static List<Language> GetAll(string unpackDirectory)
        {
            var SelectSQLcommand = "SELECT * FROM Languages";         
            List<Language> allLanguages = new List<Language> { }; 
            
                SQLiteManager.SQLiteManager sqm = new SQLiteManager.SQLiteManager(unpackDirectory + dbName, sqliteVersion);
                // The finally block closes the manager even when a read throws, and the exception
                // still reaches the caller.
                try
                {
                    sqm.SqReaderInit(SelectSQLcommand);

                    while (sqm.ReadNextLine())
                    {
                        Language scrwsLanguage = new Language();
                        scrwsLanguage.ID = sqm.ReadInt("ID");
                        scrwsLanguage.Name = sqm.ReadString("Name");
                        scrwsLanguage.Flag = sqm.ReadByte("Flag");
                        scrwsLanguage.Screws_abilitation = sqm.ReadInt("Screws_abilitation");
                        scrwsLanguage.NailingPlates_abilitation = sqm.ReadInt("NP_abilitation");
                        scrwsLanguage.Code = sqm.ReadString("Code");

                        allLanguages.Add(scrwsLanguage);
                    }
                }
                finally
                {
                    // Always call Close when done reading.
                    sqm.Close();
                }

            
            return allLanguages;
        }
    }
}
