/*
 * Loads the advanced geometry row for an element from the Items_Advanced_Geom table of an Access
 * file. The row holds left and right x, y and z values for a joist and for a header, plus a
 * product code name. The constructor is the only loader: it opens a connection, copies the matched
 * row into the properties and closes the connection in a finally block.
 */
using System.Linq;
using System.Text;
using System.Data.OleDb;
using System.Data;

namespace GALDAVO.Data
{
   public class Items_Advanced_Geom
    {
       public int ID_code { get; set; }
       public int element_ID { get; set; }
       /// <summary>
       /// The twelve coordinate properties are read with GetDecimal and no DBNull check, so each
       /// column must hold a value.
       /// </summary>
       public decimal Joist_left_x { get; set; }
       public decimal Joist_left_y { get; set; }
       public decimal Joist_left_z { get; set; }
       public decimal Joist_right_x { get; set; }
       public decimal Joist_right_y { get; set; }
       public decimal Joist_right_z { get; set; }
       public decimal Header_left_x { get; set; }
       public decimal Header_left_y { get; set; }
       public decimal  Header_left_z { get; set; }
       public decimal  Header_right_x { get; set; }
       public decimal  Header_right_y { get; set; }
       public decimal  Header_right_z { get; set; }
       public string  product_code_name { get; set; }

       /// <summary>
       /// The Id argument is matched against element_ID, not ID_code; ID_code is taken from the row
       /// itself. With no match every property keeps its default of 0 or null, and with several
       /// matches the last row read wins.
       /// </summary>
       public Items_Advanced_Geom(int Id, string Filepath)
       {
           string sql = "select * from Items_Advanced_Geom where element_ID=" + Id;
           OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
           OleDbCommand cmd = new OleDbCommand(sql, conn);
           conn.Open();
           try
           {
               OleDbDataReader reader = cmd.ExecuteReader();
               while (reader.Read())
               {
                   {
                       ID_code = reader.GetInt32(reader.GetOrdinal("ID_code"));
                       element_ID = reader.GetInt32(reader.GetOrdinal("element_ID"));
                       Joist_left_x = reader.GetDecimal(reader.GetOrdinal("Joist_left_x"));
                       Joist_left_y = reader.GetDecimal(reader.GetOrdinal("Joist_left_y"));
                       Joist_left_z = reader.GetDecimal(reader.GetOrdinal("Joist_left_z"));
                       Joist_right_x = reader.GetDecimal(reader.GetOrdinal("Joist_right_x"));
                       Joist_right_y = reader.GetDecimal(reader.GetOrdinal("Joist_right_y"));
                       Joist_right_z = reader.GetDecimal(reader.GetOrdinal("Joist_right_z"));
                       Header_left_x = reader.GetDecimal(reader.GetOrdinal("Header_left_x"));
                       Header_left_y = reader.GetDecimal(reader.GetOrdinal("Header_left_y"));
                       Header_left_z = reader.GetDecimal(reader.GetOrdinal("Header_left_z"));
                       Header_right_x = reader.GetDecimal(reader.GetOrdinal("Header_right_x"));
                       Header_right_y = reader.GetDecimal(reader.GetOrdinal("Header_right_y"));
                       Header_right_z = reader.GetDecimal(reader.GetOrdinal("Header_right_z"));
                       product_code_name = reader.GetString(reader.GetOrdinal("product_code_name"));
                   }
               }
               reader.Close();
           }
           finally
           {
               conn.Close();
           }

       }
    }
}
