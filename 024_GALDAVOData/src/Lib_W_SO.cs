/*
 * Loads rows of the Lib_W_SO table from a Jet database file, either the row with one ID through
 * the two-argument constructor or all rows through getAll. Both paths open a new connection per
 * call, read rows forward-only, copy each column into the property spelled the same way and close
 * the connection in a finally block. The column list is written out twice, once per path, so both
 * copies have to change together.
 */
using System.Collections.Generic;
using System.Data.OleDb;

namespace GALDAVO.Data
{
    public class Lib_W_SO
    {
        public int ID { get; set; }
        public int UserID { get; set; }
        public string Mat_Group { get; set; }
        public string Category { get; set; }
        public string Standard { get; set; }
        public string Mat { get; set; }
        /// <summary>
        /// All doubles here are read with GetDouble without a null check, so a null cell or a
        /// column stored as another numeric type makes the read throw.
        /// </summary>
        public double E { get; set; }
        public double G { get; set; }
        public double gamma { get; set; }
        public double alfa { get; set; }
        public double gamma_M { get; set; }
        public double fm_k { get; set; }
        public double ft_0_k { get; set; }
        public double ft_90_k { get; set; }
        public double fc_0_k { get; set; }
        public double fc_90_k { get; set; }
        public double fv_k { get; set; }
        public double E0_mean { get; set; }
        public double E90_mean { get; set; }
        public double Gmean { get; set; }
        public double rho_k { get; set; }


        /// <summary>
        /// Gives getAll a blank object per row; all numbers start at 0 and all strings at null.
        /// </summary>
        public Lib_W_SO()
        {
        }

        /// <summary>
        /// Fills this object from the row whose ID equals Id; for example Id 4 runs select * from
        /// Lib_W_SO where ID=4. With no matching row the constructor returns quietly with every
        /// property at 0 or null, and with several matching rows the last one read overwrites the
        /// earlier ones.
        /// </summary>
        public Lib_W_SO(int Id, string Filepath)
        {
            string query = "select * from Lib_W_SO where ID=" + Id.ToString();

            OleDbConnection cn = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand cmd = new OleDbCommand(query, cn);

            // Open comes before the try, so if the file cannot be opened the exception leaves the
            // constructor with no connection to close.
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
                    this.fm_k = rder.GetDouble(rder.GetOrdinal("fm_k"));
                    this.ft_0_k = rder.GetDouble(rder.GetOrdinal("ft_0_k"));
                    this.ft_90_k = rder.GetDouble(rder.GetOrdinal("ft_90_k"));
                    this.fc_0_k = rder.GetDouble(rder.GetOrdinal("fc_0_k"));
                    this.fc_90_k = rder.GetDouble(rder.GetOrdinal("fc_90_k"));
                    this.fv_k = rder.GetDouble(rder.GetOrdinal("fv_k"));
                    this.E0_mean = rder.GetDouble(rder.GetOrdinal("E0_mean"));
                    this.E90_mean = rder.GetDouble(rder.GetOrdinal("E90_mean"));
                    this.Gmean = rder.GetDouble(rder.GetOrdinal("Gmean"));
                    this.rho_k = rder.GetDouble(rder.GetOrdinal("rho_k"));
                }
                // The reader is closed only when every row was read without error; the finally
                // block below closes the connection either way.
                rder.Close();
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Returns one object per row, in the order the provider yields since the query sets none,
        /// or an empty list for an empty table.
        /// </summary>
        public static List<Lib_W_SO> getAll(string Filepath)
        {
            List<Lib_W_SO> list = new List<Lib_W_SO>();

            string query = "select * from Lib_W_SO";

            OleDbConnection cn = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand cmd = new OleDbCommand(query, cn);

            cn.Open();
            try
            {
                OleDbDataReader rder = cmd.ExecuteReader();
                while (rder.Read())
                {
                    // A fresh object for each row means no value carries over from the row before,
                    // unlike the single-row constructor, which keeps writing into one object.
                    Lib_W_SO item = new Lib_W_SO();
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
                    item.fm_k = rder.GetDouble(rder.GetOrdinal("fm_k"));
                    item.ft_0_k = rder.GetDouble(rder.GetOrdinal("ft_0_k"));
                    item.ft_90_k = rder.GetDouble(rder.GetOrdinal("ft_90_k"));
                    item.fc_0_k = rder.GetDouble(rder.GetOrdinal("fc_0_k"));
                    item.fc_90_k = rder.GetDouble(rder.GetOrdinal("fc_90_k"));
                    item.fv_k = rder.GetDouble(rder.GetOrdinal("fv_k"));
                    item.E0_mean = rder.GetDouble(rder.GetOrdinal("E0_mean"));
                    item.E90_mean = rder.GetDouble(rder.GetOrdinal("E90_mean"));
                    item.Gmean = rder.GetDouble(rder.GetOrdinal("Gmean"));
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
