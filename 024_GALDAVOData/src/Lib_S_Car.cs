/*
 * Reads every row of the Lib_S_Car table from a Jet database file and returns them as Lib_S_Car
 * objects, one per row, with each property copied from the column of the same name. getAll opens
 * its own connection on each call and closes it before returning, so calls share no state and need
 * no setup; the empty constructor only gives getAll an object to fill.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;

namespace GALDAVO.Data
{
    public class Lib_S_Car
    {
        public int ID { get; set; }
        public int UserID { get; set; }
        /// <summary>
        /// Text columns are read with GetString and the numeric ones below with GetDouble or
        /// GetInt32, none of which converts a value, so a null cell or a differently typed column
        /// makes getAll throw and no list is returned.
        /// </summary>
        public string Mat_Group {get; set; }
        public string Category { get; set; }
        public string Standard { get; set; }
        public string Mat { get; set; }
        public double E { get; set; }
        public double G { get; set; }
        public double ny { get; set; }
        public double gamma { get; set; }
        public double alfa { get; set; }
        public double beta_w { get; set; }
        public double fy_16 { get; set; }
        public double fu_16 { get; set; }
        public double fy_16_40 { get; set; }
        public double fu_16_40 { get; set; }
        public double eps_y_16_40 { get; set; }
        public double eps_u_16_40 { get; set; }
        public double fy_40_100 { get; set; }
        public double fu_40_100 { get; set; }

        public Lib_S_Car()
        {
        }

        public static List<Lib_S_Car> getAll(string Filepath)
        {
            List<Lib_S_Car> list = new List<Lib_S_Car>();

            string query = "select * from Lib_S_Car";

            OleDbConnection cn = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand cmd = new OleDbCommand(query, cn);

            // Open sits before the try, so a path that cannot be opened throws straight to the
            // caller with nothing to close.
            cn.Open();
            try
            {
                OleDbDataReader rder = cmd.ExecuteReader();
                while (rder.Read())
                {
                    Lib_S_Car item = new Lib_S_Car();
                    // Columns are found by name, so their order in the table does not matter;
                    // GetOrdinal falls back to a case-insensitive match, so the lookup for userID
                    // does not depend on how the column's name is cased.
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
                    item.beta_w = rder.GetDouble(rder.GetOrdinal("beta_w"));
                    item.fy_16 = rder.GetDouble(rder.GetOrdinal("fy_16"));
                    item.fu_16 = rder.GetDouble(rder.GetOrdinal("fu_16"));
                    item.fy_16_40 = rder.GetDouble(rder.GetOrdinal("fy_16_40"));
                    item.fu_16_40 = rder.GetDouble(rder.GetOrdinal("fu_16_40"));
                    item.eps_y_16_40 = rder.GetDouble(rder.GetOrdinal("eps_y_16_40"));
                    item.eps_u_16_40 = rder.GetDouble(rder.GetOrdinal("eps_u_16_40"));
                    item.fy_40_100 = rder.GetDouble(rder.GetOrdinal("fy_40_100"));
                    item.fu_40_100 = rder.GetDouble(rder.GetOrdinal("fu_40_100"));
                    list.Add(item);
                }
                rder.Close();

            }
            finally
            {
                cn.Close();
            }
            // Rows come back in whatever order the provider yields, as the query has no ORDER BY;
            // an empty table gives an empty list, never null.
            return list;
        }

    }
}
