/*
 * Loads rows of the Lib_W_PLY table from a Jet database file, either one row by ID into a new
 * object through the two-argument constructor or every row into a list through getAll. Both read
 * the same twelve columns by name, each on a connection they open themselves and close in a
 * finally block.
 */
using System.Collections.Generic;
using System.Data.OleDb;

namespace GALDAVO.Data
{
    public class Lib_W_PLY
    {
        /// <summary>
        /// Both integers are read with GetInt32, so the ID and UserID columns must be 32-bit
        /// integer columns with no null cells.
        /// </summary>
        public int ID { get; set; }
        public int UserID { get; set; }
        public string Mat_Group { get; set; }
        public string Category { get; set; }
        public string Standard { get; set; }
        public string Mat { get; set; }
        public double E { get; set; }
        public double G { get; set; }
        public double gamma { get; set; }
        public double alfa { get; set; }
        public double gamma_M { get; set; }
        public double rho_k { get; set; }

        public Lib_W_PLY()
        {
        }

        /// <summary>
        /// Fills this object from the row whose ID equals Id, so for example Id 3 runs select *
        /// from Lib_W_PLY where ID=3. No matching row leaves all properties at 0 or null without an
        /// error, and if more than one row matches, the last one read wins because each pass
        /// overwrites the same properties.
        /// </summary>
        public Lib_W_PLY(int Id, string Filepath)
        {
            string query = "select * from Lib_W_PLY where ID=" + Id.ToString();

            OleDbConnection cn = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand cmd = new OleDbCommand(query, cn);

            // Opened outside the try, so a failure to open reaches the caller directly.
            cn.Open();
            try
            {
                OleDbDataReader rder = cmd.ExecuteReader();
                while (rder.Read())
                {

                    this.ID = rder.GetInt32(rder.GetOrdinal("ID"));
                    this.UserID = rder.GetInt32(rder.GetOrdinal("UserID"));
                    this.Mat_Group = rder.GetString(rder.GetOrdinal("Mat_Group"));
                    this.Category = rder.GetString(rder.GetOrdinal("Category"));
                    this.Standard = rder.GetString(rder.GetOrdinal("Standard"));
                    this.Mat = rder.GetString(rder.GetOrdinal("Mat"));
                    this.E = rder.GetDouble(rder.GetOrdinal("E"));
                    this.G = rder.GetDouble(rder.GetOrdinal("G"));
                    this.gamma = rder.GetDouble(rder.GetOrdinal("gamma"));
                    this.alfa = rder.GetDouble(rder.GetOrdinal("alfa"));
                    this.gamma_M = rder.GetDouble(rder.GetOrdinal("gamma_M"));
                    this.rho_k = rder.GetDouble(rder.GetOrdinal("rho_k"));                   
                }
                // Only closed when the loop finishes normally; after an exception the finally
                // block still closes the connection.
                rder.Close();
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Returns one new object per row in provider order, as the query has no ORDER BY, and an
        /// empty list, not null, for an empty table.
        /// </summary>
        public static List<Lib_W_PLY> getAll(string Filepath)
        {
            List<Lib_W_PLY> list = new List<Lib_W_PLY>();

            string query = "select * from Lib_W_PLY";

            OleDbConnection cn = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand cmd = new OleDbCommand(query, cn);

            cn.Open();
            try
            {
                OleDbDataReader rder = cmd.ExecuteReader();
                while (rder.Read())
                {
                    Lib_W_PLY item = new Lib_W_PLY();
                    item.ID = rder.GetInt32(rder.GetOrdinal("ID"));
                    item.UserID = rder.GetInt32(rder.GetOrdinal("UserID"));
                    item.Mat_Group = rder.GetString(rder.GetOrdinal("Mat_Group"));
                    item.Category = rder.GetString(rder.GetOrdinal("Category"));
                    item.Standard = rder.GetString(rder.GetOrdinal("Standard"));
                    item.Mat = rder.GetString(rder.GetOrdinal("Mat"));
                    item.E = rder.GetDouble(rder.GetOrdinal("E"));
                    item.G = rder.GetDouble(rder.GetOrdinal("G"));
                    item.gamma = rder.GetDouble(rder.GetOrdinal("gamma"));
                    item.alfa = rder.GetDouble(rder.GetOrdinal("alfa"));
                    item.gamma_M = rder.GetDouble(rder.GetOrdinal("gamma_M"));
                    item.rho_k = rder.GetDouble(rder.GetOrdinal("rho_k"));
                    list.Add(item);
                }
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
