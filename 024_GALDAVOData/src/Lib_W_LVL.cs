/*
 * Loads rows of the Lib_W_LVL table from a Jet database file into Lib_W_LVL objects, either the
 * row with a given ID through the two-argument constructor or all rows through getAll. Each path
 * builds its own connection, runs one select, walks the rows with a forward-only reader and copies
 * every column into the property of the same name, closing the connection in a finally block. The
 * constructor and getAll list the same column reads separately, so the two must be kept in step
 * when a column is added or renamed.
 */
using System.Collections.Generic;
using System.Data.OleDb;

namespace GALDAVO.Data
{
    public class Lib_W_LVL
    {
        public int ID { get; set; }
        public int UserID { get; set; }
        public string Mat_Group { get; set; }
        public string Category { get; set; }
        public string Standard { get; set; }
        public string Mat { get; set; }
        /// <summary>
        /// Every double property is read with GetDouble and no IsDBNull check, so each of these
        /// twenty columns needs a non-null double in every row that is read.
        /// </summary>
        public double E { get; set; }
        public double G { get; set; }
        public double gamma { get; set; }
        public double alfa { get; set; }
        public double gamma_M { get; set; }
        public double rho_k { get; set; }
        public double fR_k { get; set; }
        public double fm_0_edge { get; set; }
        public double fm_0_flat { get; set; }
        public double ft_0 { get; set; }
        public double ft_90_edge { get; set; }
        public double fc_0 { get; set; }
        public double fc_90_edge { get; set; }
        public double fc_90_flat { get; set; }
        public double fv_0_edge { get; set; }
        public double fv_0_flat { get; set; }
        public double E0_mean { get; set; }
        public double E0_05 { get; set; }
        public double Gmean_edge { get; set; }
        public double Gmean_flat { get; set; }

        /// <summary>
        /// Leaves every number at 0 and every string at null; getAll relies on it to start each row
        /// from a blank object.
        /// </summary>
        public Lib_W_LVL()
        {
        }

        /// <summary>
        /// Reads the row whose ID equals Id into this object. The loop does not stop after the
        /// first row, so with duplicate IDs the last row read supplies every value; with no match
        /// nothing is assigned and ID stays 0, which is how a miss shows.
        /// </summary>
        public Lib_W_LVL(int Id, string Filepath)
        {
            // Id is turned into text and appended, so for example Id 12 gives select * from
            // Lib_W_LVL where ID=12.
            string query = "select * from Lib_W_LVL where ID=" + Id.ToString();

            OleDbConnection cn = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand cmd = new OleDbCommand(query, cn);

            // Open happens before the try, so a missing or unreadable file throws out of the
            // constructor with no connection left open.
            cn.Open();
            try
            {
                OleDbDataReader rder = cmd.ExecuteReader();
                while (rder.Read())
                {

                    this.ID = rder.GetInt32(rder.GetOrdinal("ID"));
                    // UserID is looked up by this exact spelling first; GetOrdinal then tries a
                    // case-insensitive match, so a column named userID is also found.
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
                    this.fR_k = rder.GetDouble(rder.GetOrdinal("fR_k"));
                    this.fm_0_edge = rder.GetDouble(rder.GetOrdinal("fm_0_edge"));
                    this.fm_0_flat = rder.GetDouble(rder.GetOrdinal("fm_0_flat"));
                    this.ft_0 = rder.GetDouble(rder.GetOrdinal("ft_0"));
                    this.ft_90_edge = rder.GetDouble(rder.GetOrdinal("ft_90_edge"));
                    this.fc_0 = rder.GetDouble(rder.GetOrdinal("fc_0"));
                    this.fc_90_edge = rder.GetDouble(rder.GetOrdinal("fc_90_edge"));
                    this.fc_90_flat = rder.GetDouble(rder.GetOrdinal("fc_90_flat"));
                    this.fv_0_edge = rder.GetDouble(rder.GetOrdinal("fv_0_edge"));
                    this.fv_0_flat = rder.GetDouble(rder.GetOrdinal("fv_0_flat"));
                    this.E0_mean = rder.GetDouble(rder.GetOrdinal("E0_mean"));
                    this.E0_05 = rder.GetDouble(rder.GetOrdinal("E0_05"));
                    this.Gmean_edge = rder.GetDouble(rder.GetOrdinal("Gmean_edge"));
                    this.Gmean_flat = rder.GetDouble(rder.GetOrdinal("Gmean_flat"));

                }
                // Reached only if every read succeeded; on an exception the reader is left to the
                // connection close in the finally block.
                rder.Close();
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Returns all rows as new objects in the order the provider gives them, since the query
        /// sets no order; an empty table yields an empty list rather than null.
        /// </summary>
        public static List<Lib_W_LVL> getAll(string Filepath)
        {
            List<Lib_W_LVL> list = new List<Lib_W_LVL>();

            string query = "select * from Lib_W_LVL";

            OleDbConnection cn = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand cmd = new OleDbCommand(query, cn);

            cn.Open();
            try
            {
                OleDbDataReader rder = cmd.ExecuteReader();
                while (rder.Read())
                {
                    // A new object per row keeps values from one row out of the next; the list
                    // holds these objects directly, and nothing in this class writes changes back
                    // to the database.
                    Lib_W_LVL item = new Lib_W_LVL();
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
                    item.fR_k = rder.GetDouble(rder.GetOrdinal("fR_k"));
                    item.fm_0_edge = rder.GetDouble(rder.GetOrdinal("fm_0_edge"));
                    item.fm_0_flat = rder.GetDouble(rder.GetOrdinal("fm_0_flat"));
                    item.ft_0 = rder.GetDouble(rder.GetOrdinal("ft_0"));
                    item.ft_90_edge = rder.GetDouble(rder.GetOrdinal("ft_90_edge"));
                    item.fc_0 = rder.GetDouble(rder.GetOrdinal("fc_0"));
                    item.fc_90_edge = rder.GetDouble(rder.GetOrdinal("fc_90_edge"));
                    item.fc_90_flat = rder.GetDouble(rder.GetOrdinal("fc_90_flat"));
                    item.fv_0_edge = rder.GetDouble(rder.GetOrdinal("fv_0_edge"));
                    item.fv_0_flat = rder.GetDouble(rder.GetOrdinal("fv_0_flat"));
                    item.E0_mean = rder.GetDouble(rder.GetOrdinal("E0_mean"));
                    item.E0_05 = rder.GetDouble(rder.GetOrdinal("E0_05"));
                    item.Gmean_edge = rder.GetDouble(rder.GetOrdinal("Gmean_edge"));
                    item.Gmean_flat = rder.GetDouble(rder.GetOrdinal("Gmean_flat"));
                    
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
