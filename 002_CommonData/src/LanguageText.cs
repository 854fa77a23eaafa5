/*
 * Represents one localized text entry and moves such entries between objects and a Jet OLE DB
 * database file at Filepath. Writing takes three calls in order: Open connects and prepares a
 * parameterised INSERT kept in conn and cmd, Insert runs that command with the current property
 * values and can be repeated, and Close closes the shared connection. Load refreshes one instance
 * by ID over its own short-lived connection. The static GetAll returns every entry whose flag
 * column, named by the caller, is true.
 */
using System;
using System.Data.OleDb;

using System.Collections.Generic;

namespace CommonData
{
    public class LanguageText
    {
        public int ID { get; set; }
        public int LanguageId { get; set; }

        public string WordKey { get; set; }
        public string Word { get; set; }
        public string Text { get; set; }
        public bool screws { get; set; }
        public bool nailingPlates { get; set; }
        public string Filepath { get; set; }
        /// <summary>
        /// Set by Open and read by Close and Insert; both stay null until Open has run.
        /// </summary>
        public OleDbConnection conn { get; set; }
        public OleDbCommand cmd { get; set; }


        public void Open()
        {
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False";
            OleDbConnection conn = new OleDbConnection(connectionString);
            conn.Open();
            this.conn = conn;

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText =
              "INSERT INTO LanguageText (ID,LanguageId,WordKey,LanguageText,screws,nailingPlates) " +
              "VALUES(@ID,@LanguageId,@WordKey,@LanguageText,@screws,@nailingPlates)";

            // OLE DB binds parameters by position, not by name, so these Add calls must follow the
            // placeholder order in the VALUES list; Insert also depends on this order, since it
            // fills Parameters 0 to 5 by index.
            cmd.Parameters.Add("@ID", OleDbType.Integer, 32);
            cmd.Parameters.Add("@LanguageId", OleDbType.Integer, 32);
            // Both text parameters are declared as LongVarChar with a size of 3000.
            cmd.Parameters.Add("@WordKey", OleDbType.LongVarChar, 3000);
            cmd.Parameters.Add("@LanguageText", OleDbType.LongVarChar, 3000);
            cmd.Parameters.Add("@screws", OleDbType.Boolean);
            cmd.Parameters.Add("@nailingPlates", OleDbType.Boolean);
            cmd.Prepare();
            this.cmd = cmd;
        }

        public void Close()
        {
            OleDbConnection conn = this.conn;
            conn.Close();
        }

        /// <summary>
        /// Needs a prior Open because it reuses the prepared command; each call inserts one row.
        /// Text goes into the LanguageText column and Word is not written.
        /// </summary>
        public void Insert()
        {
            OleDbCommand cmd = this.cmd;
            cmd.Parameters[0].Value = this.ID;
            cmd.Parameters[1].Value = this.LanguageId;
            cmd.Parameters[2].Value = this.WordKey;
            cmd.Parameters[3].Value = this.Text;
            cmd.Parameters[4].Value = this.screws;
            cmd.Parameters[5].Value = this.nailingPlates;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Selects the row whose ID equals the current ID and overwrites all six read fields from
        /// it; if no row matches, the instance keeps its values.
        /// </summary>
        public void Load()
        {
            // Connection String
            string connstring = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False";
            //Create the connection object.
            OleDbConnection con = new OleDbConnection(connstring);
            //Open the connection.
            con.Open();
            // The finally block closes the connection even if the query or a read throws.
            try
            {
            //Create the command object.
            string selectSQLModel = "select * from LanguageText where ID = @ID";

            OleDbCommand command = new OleDbCommand(selectSQLModel, con);
            command.Parameters.Add("@ID", OleDbType.Integer, 32).Value = ID;

            OleDbDataReader reader;

            reader = command.ExecuteReader();

            while (reader.Read())
            {
                ID = reader.GetInt32(reader.GetOrdinal("id"));
                LanguageId = reader.GetInt32(reader.GetOrdinal("LanguageId"));
                WordKey = reader.GetString(reader.GetOrdinal("WordKey"));
                Text = reader.GetString(reader.GetOrdinal("LanguageText"));
                screws = reader.GetBoolean(reader.GetOrdinal("screws"));
                nailingPlates = reader.GetBoolean(reader.GetOrdinal("nailingPlates"));
            }
            reader.Close();
            command.Dispose();
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Returns one new LanguageText per matching row; screws and nailingPlates are not read, so
        /// they stay false.
        /// </summary>
        public static List<LanguageText> GetAll(String Filepath, string Prog)
        {
            List<LanguageText> LangOptions = new List<LanguageText>();

            // Prog is a column name, so it cannot be sent as a query parameter and is placed in
            // square brackets. Each ] is doubled, so a]b becomes [a]]b] and stays a single
            // identifier. A null Prog becomes an empty name.
            string cmdText =
                "select * " +
                "from LanguageText " +
                "where LanguageText.[" + (Prog ?? string.Empty).Replace("]", "]]") + "] = true";


            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False";
            OleDbConnection conn = new OleDbConnection(connectionString);
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            OleDbDataReader dr;
            conn.Open();
            try
            {
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    LanguageText languageText = new LanguageText();
                    languageText.ID = dr.GetInt32(dr.GetOrdinal("Id"));
                    // A null LanguageId falls back to 1.
                    if (!dr.IsDBNull(dr.GetOrdinal("LanguageId")))
                    {
                        languageText.LanguageId = dr.GetInt32(dr.GetOrdinal("LanguageId"));
                    }
                    else
                    {
                        languageText.LanguageId = 1;
                    }
                    languageText.WordKey = dr.GetString(dr.GetOrdinal("WordKey"));
                    languageText.Word = dr.GetString(dr.GetOrdinal("Word"));
                    // A null Text becomes an empty string, so callers get no null in Text.
                    if (!dr.IsDBNull(dr.GetOrdinal("Text")))
                    {
                        languageText.Text = dr.GetString(dr.GetOrdinal("Text"));
                    }
                    else
                    {
                        languageText.Text = "";
                    }

                    LangOptions.Add(languageText);
                }
                dr.Close();
            }
            finally
            {
                conn.Close();
            }

            return LangOptions;
        }
    }

}
