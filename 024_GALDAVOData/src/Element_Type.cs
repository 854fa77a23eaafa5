/*
 * Loads one row of the Element_Type table, matched on its ID_element column, from an Access file
 * into the element, name, image and type fields, using the same Jet OLE DB pattern as the other
 * loaders.
 */
using System.Linq;
using System.Text;
using System.Data.OleDb;



namespace GALDAVO.Data
{
   public class Element_Type
    {
       public int ID_elemnt { get; set; }
       public string element { get; set; }
       public string name { get; set; }
       public int image_ID { get; set; }
       public int type_ID { get; set; }

       /// <summary>
       /// If no row matches, every field keeps its default; if several match, the last one read
       /// wins. The ID_element column is stored in the ID_elemnt property.
       /// </summary>
       public Element_Type(int Id, string Filepath)
       {
           string sql = "select * from Element_Type where ID_element=" + Id;
           OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
           OleDbCommand cmd = new OleDbCommand(sql, conn);
           conn.Open();
           try
           {
               OleDbDataReader reader = cmd.ExecuteReader();
               while (reader.Read())
               {
                   {
                       ID_elemnt = reader.GetInt32(reader.GetOrdinal("ID_element"));
                       element = reader.GetString(reader.GetOrdinal("element"));
                       name = reader.GetString(reader.GetOrdinal("name"));
                       image_ID = reader.GetInt32(reader.GetOrdinal("image_ID"));
                       type_ID = reader.GetInt32(reader.GetOrdinal("type_ID"));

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
