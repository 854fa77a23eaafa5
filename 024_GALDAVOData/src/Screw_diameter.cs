/*
 * Loads diameter rows for an element from the Screw_diameter table of an Access file. Each row
 * holds diameters, characteristic values and related IDs, together with its list of Screw_length
 * entries. GetAll, which Dowel calls, returns one object per row whose element_ID matches. The
 * constructor fills a single object from the same query. Both paths round d to one decimal place,
 * copy every other column unchanged, and then call Screw_length.GetAll with the row's own ID while
 * the outer reader is still open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;

namespace GALDAVO.Data
{
   public  class Screw_diameter
    {
       public int ID { get; set; }
       /// <summary>
       /// Links the row to its owning element; Dowel passes its own ID as the filter.
       /// </summary>
       public int element_ID { get; set; }
       /// <summary>
       /// Both loaders store this value rounded to one decimal place.
       /// </summary>
       public decimal d { get; set; }
       public decimal d1 { get; set; }
       public decimal dh { get; set; }
       public decimal d_outer { get; set; }
       public decimal dt { get; set; }
       public decimal d_shank { get; set; }
       public decimal I_point { get; set; }
       public decimal p { get; set; }
       public decimal i_head { get; set; }
       public decimal d_eff { get; set; }
       public decimal my_k { get; set; }
       public decimal fax_k { get; set; }
       public decimal rho_a1 { get; set; }
       public decimal fhead_k { get; set; }
       public decimal rho_a2 { get; set; }
       public decimal ftens_k { get; set; }
       public decimal ftor_k { get; set; }
       public decimal rtor_k { get; set; }
       public decimal rho_a3 { get; set; }
       public decimal fhead_w_k { get; set; }
       public decimal kser { get; set; }
       public decimal fy_k { get; set; }
       public decimal f_r_tor_k { get; set; }
       public decimal s1_s2_s3 { get; set; }
       public int corrosion_prot { get; set; }
       public int length_excel_ID { get; set; }

       /// <summary>
       /// Empty for a default-constructed object; each loader replaces it with the lengths for this
       /// row's ID.
       /// </summary>
       public System.Collections.Generic.List<Screw_length> lengths = new System.Collections.Generic.List<Screw_length>();

       public Screw_diameter() { }
       /// <summary>
       /// Despite the parameter name, Id is matched against element_ID, so all diameters of that
       /// element are read and the object keeps the last one, reloading its lengths for every row.
       /// With no match every property stays 0 and lengths stays empty.
       /// </summary>
       public Screw_diameter(int Id, string Filepath)
       {
           string sql = "select * from Screw_diameter where element_ID = " + Id;
           OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
           OleDbCommand cmd = new OleDbCommand(sql, conn);
           conn.Open();
           try
           {
               OleDbDataReader reader = cmd.ExecuteReader();
               while (reader.Read())
               {
                   {
                       ID = reader.GetInt32(reader.GetOrdinal("ID"));
                       element_ID = reader.GetInt32(reader.GetOrdinal("element_ID"));
                       // Decimal.Round with one digit rounds midpoints to even: 8.25 becomes 8.2,
                       // 8.35 becomes 8.4, and 8.26 becomes 8.3.
                       d = Decimal.Round(reader.GetDecimal(reader.GetOrdinal("d")), 1);
                       // The remaining columns are read without a DBNull check, so each must hold
                       // a value.
                       d1 = reader.GetDecimal(reader.GetOrdinal("d1"));
                       dh = reader.GetDecimal(reader.GetOrdinal("dh"));
                       d_outer = reader.GetDecimal(reader.GetOrdinal("d_outer"));
                       dt = reader.GetDecimal(reader.GetOrdinal("dt"));
                       d_shank = reader.GetDecimal(reader.GetOrdinal("d_shank"));
                       I_point = reader.GetDecimal(reader.GetOrdinal("I_point"));
                       p = reader.GetDecimal(reader.GetOrdinal("p"));
                       i_head = reader.GetDecimal(reader.GetOrdinal("i_head"));
                       d_eff = reader.GetDecimal(reader.GetOrdinal("d_eff"));
                       my_k = reader.GetDecimal(reader.GetOrdinal("my_k"));
                       fax_k = reader.GetDecimal(reader.GetOrdinal("fax_k"));
                       rho_a1 = reader.GetDecimal(reader.GetOrdinal("rho_a1"));
                       fhead_k = reader.GetDecimal(reader.GetOrdinal("fhead_k"));
                       rho_a2 = reader.GetDecimal(reader.GetOrdinal("rho_a2"));
                       ftens_k = reader.GetDecimal(reader.GetOrdinal("ftens_k"));
                       ftor_k = reader.GetDecimal(reader.GetOrdinal("ftor_k"));
                       rtor_k = reader.GetDecimal(reader.GetOrdinal("rtor_k"));
                       rho_a3 = reader.GetDecimal(reader.GetOrdinal("rho_a3"));
                       fhead_w_k = reader.GetDecimal(reader.GetOrdinal("fhead_w_k"));
                       kser = reader.GetDecimal(reader.GetOrdinal("kser"));
                       fy_k = reader.GetDecimal(reader.GetOrdinal("fy_k"));
                       f_r_tor_k = reader.GetDecimal(reader.GetOrdinal("f_r_tor_k"));
                       s1_s2_s3 = reader.GetDecimal(reader.GetOrdinal("s1_s2_s3"));
                       corrosion_prot = reader.GetInt32(reader.GetOrdinal("corrosion_prot"));
                       length_excel_ID = reader.GetInt32(reader.GetOrdinal("length_excel_ID"));
                       // Keyed by this row's ID, not by element_ID, so each diameter gets only its
                       // own lengths.
                       lengths = Screw_length.GetAll(ID,Filepath);

                   }
               }
           }
           finally
           {
               // Closes the connection even if a length load throws.
               conn.Close();
           }

       }
       /// <summary>
       /// Returns the diameters of one element in reader order; an element with no rows gives an
       /// empty list. Each row makes one further Screw_length.GetAll call, so an element with 4
       /// diameters makes 4 such calls.
       /// </summary>
       internal static System.Collections.Generic.List<Screw_diameter> GetAll(int DowelID, string Filepath)
       {
           System.Collections.Generic.List<Screw_diameter> list = new System.Collections.Generic.List<Screw_diameter>();
           string sql = "select * from Screw_diameter WHERE element_ID = " + DowelID;
           OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
           OleDbCommand cmd = new OleDbCommand(sql, conn);
           conn.Open();
           try
           {
               OleDbDataReader reader = cmd.ExecuteReader();
               while (reader.Read())
               {
                   {
                       // A new object for each row, so no two entries share a lengths list.
                       Screw_diameter entity = new Screw_diameter();
                       entity.ID = reader.GetInt32(reader.GetOrdinal("ID"));
                       entity.element_ID = reader.GetInt32(reader.GetOrdinal("element_ID"));
                       entity.d = Decimal.Round(reader.GetDecimal(reader.GetOrdinal("d")), 1);
                       entity.d1 = reader.GetDecimal(reader.GetOrdinal("d1"));
                       entity.dh = reader.GetDecimal(reader.GetOrdinal("dh"));
                       entity.d_outer = reader.GetDecimal(reader.GetOrdinal("d_outer"));
                       entity.dt = reader.GetDecimal(reader.GetOrdinal("dt"));
                       entity.d_shank = reader.GetDecimal(reader.GetOrdinal("d_shank"));
                       entity.I_point = reader.GetDecimal(reader.GetOrdinal("I_point"));
                       entity.p = reader.GetDecimal(reader.GetOrdinal("p"));
                       entity.i_head = reader.GetDecimal(reader.GetOrdinal("i_head"));
                       entity.d_eff = reader.GetDecimal(reader.GetOrdinal("d_eff"));
                       entity.my_k = reader.GetDecimal(reader.GetOrdinal("my_k"));
                       entity.fax_k = reader.GetDecimal(reader.GetOrdinal("fax_k"));
                       entity.rho_a1 = reader.GetDecimal(reader.GetOrdinal("rho_a1"));
                       entity.fhead_k = reader.GetDecimal(reader.GetOrdinal("fhead_k"));
                       entity.rho_a2 = reader.GetDecimal(reader.GetOrdinal("rho_a2"));
                       entity.ftens_k = reader.GetDecimal(reader.GetOrdinal("ftens_k"));
                       entity.ftor_k = reader.GetDecimal(reader.GetOrdinal("ftor_k"));
                       entity.rtor_k = reader.GetDecimal(reader.GetOrdinal("rtor_k"));
                       entity.rho_a3 = reader.GetDecimal(reader.GetOrdinal("rho_a3"));
                       entity.fhead_w_k = reader.GetDecimal(reader.GetOrdinal("fhead_w_k"));
                       entity.kser = reader.GetDecimal(reader.GetOrdinal("kser"));
                       entity.fy_k = reader.GetDecimal(reader.GetOrdinal("fy_k"));
                       entity.f_r_tor_k = reader.GetDecimal(reader.GetOrdinal("f_r_tor_k"));
                       entity.s1_s2_s3 = reader.GetDecimal(reader.GetOrdinal("s1_s2_s3"));
                       entity.corrosion_prot = reader.GetInt32(reader.GetOrdinal("corrosion_prot"));
                       entity.length_excel_ID = reader.GetInt32(reader.GetOrdinal("length_excel_ID"));
                       // Loaded while the outer reader is still open, using the same file path.
                       entity.lengths = Screw_length.GetAll(entity.ID, Filepath);
                       list.Add(entity);
                   }
               }
           }
           finally
           {
               conn.Close();
           }
           return list;
       }
        
        
    }
}
