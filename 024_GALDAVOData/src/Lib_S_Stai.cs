/*
 * Reads every row of the Lib_S_Stai table from a Jet database file into a list of Lib_S_Stai
 * objects through getAll, which opens a connection, makes one forward pass over the rows and
 * closes the connection in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;

namespace GALDAVO.Data
{
    public class Lib_S_Stai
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
        /// These properties drop the '#' that appears in their column names, so getAll maps them by
        /// the exact column names Rp0#2_le8, Rp1#0_le8 and Rm_le8.
        /// </summary>
        public double Rp02_le8 { get; set; }
        public double Rp10_le8 { get; set; }
        public double Rm_le8 { get; set; }

        public Lib_S_Stai()
        {
        }

        public static List<Lib_S_Stai> getAll(string Filepath)
        {
            List<Lib_S_Stai> list = new List<Lib_S_Stai>();

            string query = "select * from Lib_S_Stai";

            // A new connection is created on every call; nothing in this class is kept between
            // calls.
            OleDbConnection cn = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand cmd = new OleDbCommand(query, cn);

            cn.Open();
            try
            {
                OleDbDataReader rder = cmd.ExecuteReader();
                while (rder.Read())
                {
                    Lib_S_Stai item = new Lib_S_Stai();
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
                    // Renaming either column in the database makes GetOrdinal throw, and since
                    // every column is read with GetDouble or GetString without a null check, a
                    // single null cell anywhere makes the whole call fail.
                    item.Rp02_le8 = rder.GetDouble(rder.GetOrdinal("Rp0#2_le8"));
                    item.Rp10_le8 = rder.GetDouble(rder.GetOrdinal("Rp1#0_le8"));
                    item.Rm_le8 = rder.GetDouble(rder.GetOrdinal("Rm_le8"));
                    list.Add(item);
                }
                rder.Close();

            }
            finally
            {
                cn.Close();
            }
            // An empty table gives an empty list, never null.
            return list;
        }

    }

}
