/*
 * Reads every row of the Lib_S_Coa table from a Jet database file into a list of Lib_S_Coa objects
 * through getAll, which opens and closes its own connection per call. Unlike the other columns, a
 * null fy or fu cell becomes zero instead of making the read throw.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;

namespace GALDAVO.Data
{
    public class Lib_S_Coa
    {
        public int ID { get; set; }
        public int UserID { get; set; }
        public string Mat_Group { get; set; }
        public string Category { get; set; }
        public string Standard { get; set; }
        public string Mat { get; set; }
        public double E { get; set; }
        public double G { get; set; }
        public double ny { get; set; }
        public double gamma { get; set; }
        public double alfa { get; set; }
        /// <summary>
        /// These two can hold a value the table never stored: 0 stands in for a null cell, so a
        /// stored 0 and an empty cell look the same to callers.
        /// </summary>
        public double fy { get; set; }
        public double fu { get; set; }

        public Lib_S_Coa()
        {
        }

        public static List<Lib_S_Coa> getAll(string Filepath)
        {
            List<Lib_S_Coa> list = new List<Lib_S_Coa>();

            string query = "select * from Lib_S_Coa";

            // Each call builds a new connection to the file at Filepath through the Jet 4.0
            // provider.
            OleDbConnection cn = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand cmd = new OleDbCommand(query, cn);

            cn.Open();
            try
            {
                OleDbDataReader rder = cmd.ExecuteReader();
                while (rder.Read())
                {
                    Lib_S_Coa item = new Lib_S_Coa();
                    item.ID = rder.GetInt32(rder.GetOrdinal("ID"));
                    item.UserID = rder.GetInt32(rder.GetOrdinal("userID"));
                    item.Mat_Group = rder.GetString(rder.GetOrdinal("Mat_Group"));
                    item.Category = rder.GetString(rder.GetOrdinal("Category"));
                    item.Standard = rder.GetString(rder.GetOrdinal("Standard"));
                    item.Mat = rder.GetString(rder.GetOrdinal("Mat"));
                    item.E = rder.GetDouble(rder.GetOrdinal("E"));
                    item.G = rder.GetDouble(rder.GetOrdinal("G"));
                    item.ny = rder.GetDouble(rder.GetOrdinal("ny"));
                    item.gamma = rder.GetDouble(rder.GetOrdinal("gamma"));
                    item.alfa = rder.GetDouble(rder.GetOrdinal("alfa"));
                    // IsDBNull is checked first because GetDouble throws on a null cell; for
                    // example a row whose fu cell is empty gives an object with fu equal to 0
                    // while fy keeps its stored value.
                    if (!rder.IsDBNull(rder.GetOrdinal("fy"))) { 
                        item.fy = rder.GetDouble(rder.GetOrdinal("fy"));
                    }
                    else { 
                        item.fy = 0;
                    }
                    if (!rder.IsDBNull(rder.GetOrdinal("fu"))) { 
                        item.fu = rder.GetDouble(rder.GetOrdinal("fu"));
                    }
                    else { 
                        item.fu = 0;
                    }
                    
                    
                    list.Add(item);
                }
                // Closing the reader here runs only when every row was read without an exception;
                // the finally block closes the connection in either case.
                rder.Close();

            }
            finally
            {
                cn.Close();
            }
            return list;
        }
    }
}
