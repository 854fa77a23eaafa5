/*
 * Loads dowel type records from the Element_Dowel_Type table of an Access database file through
 * the Jet OLE DB provider. The constructor loads one row by ID and GetAll loads every row. Both
 * paths fill the scalar columns first. They then build five Screws_Type objects from the head,
 * thread, recess, tip and surface-treatment IDs, and load the Screw_diameter and Dowel_type_info
 * lists keyed by the dowel ID, each given the same file path. GetName and GetDescription pick text
 * from dowel_type_infos by the language in Helper.Helper.selectedLanguage. SetMaterial resolves a
 * category from a Material object using lib_table and lib_material_ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using System.Data;
using Helper;

namespace GALDAVO.Data
{
   public class Dowel
    {
       public int ID { get; set; }
       public int datafile_ID { get; set; }
       public string element { get; set; }
       public string name { get; set; }
       public string description { get; set; }
       public int type_head_ID { get; set; }
       public int type_thread_ID { get; set; }
       public int type_recess_ID { get; set; }
       public int type_tip_ID { get; set; }
       public int surface_treat_ID { get; set; }
       public int lib_material_ID { get; set; }
       public Boolean reamer_option { get; set; }
       public Boolean washer_option { get; set; }
       public Boolean predrill_option { get; set; }
       public int service_class { get; set; }
       public string approval { get; set; }
       public string Color { get; set; }
       
       public int datsheet_pdf_ID { get; set; }
       public int approval_pdf_ID { get; set; }
       public int dop_pdf_ID { get; set; }
       public string lib_table { get; set; }
       public int technical_dwg_ID { get; set; }
       public string material { get; set; }
       /// <summary>
       /// Empty by default, so an instance built with the parameterless constructor still has a
       /// usable list; both loading paths replace it with the rows whose element_ID equals this
       /// dowel's ID.
       /// </summary>
       public List<GALDAVO.Data.Screw_diameter> diameters = new List<GALDAVO.Data.Screw_diameter>();
       /// <summary>
       /// Replaced on load by Dowel_type_info.GetAll for this dowel's ID; GetName and
       /// GetDescription search it by language_ID.
       /// </summary>
       public List<GALDAVO.Data.Dowel_type_info> dowel_type_infos = new List<GALDAVO.Data.Dowel_type_info>();
       /// <summary>
       /// The five Screws_Type fields stay null until a loading path builds them, each from its
       /// matching ID column; Screws_type_Surface is built from surface_treat_ID.
       /// </summary>
       public Screws_Type Screws_type_Head;
       public Screws_Type Screws_type_Thread;
       public Screws_Type Screws_type_Recess;
       public Screws_Type Screws_type_Tip;
       public Screws_Type Screws_type_Surface;
       /// <summary>
       /// Leaves every field at its default; GetAll uses it and then fills each column itself.
       /// </summary>
       public Dowel()
       {

       }
       /// <summary>
       /// Reads the row whose ID equals Id. If several rows match, the last one read wins. If none
       /// match, every column keeps its default, so ID stays 0 and the related objects and lists
       /// are requested for ID 0.
       /// </summary>
       public Dowel(int Id, string Filepath)
       {
           string sql = "select * from Element_Dowel_Type where id=" + Id;
           // Filepath names the Access file; every loader builds this same string and opens its
           // own connection.
           OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
           OleDbCommand cmd = new OleDbCommand(sql, conn);
           // Opened before the try, so a failed Open propagates without reaching the finally
           // block.
           conn.Open();
           try
           {
               OleDbDataReader reader = cmd.ExecuteReader();
               while (reader.Read())
               { {
                    // These columns are read without a DBNull check, so each must hold a value;
                    // only lib_table is tested below.
                    ID = reader.GetInt32(reader.GetOrdinal("ID"));
                    datafile_ID = reader.GetInt32(reader.GetOrdinal("datafile_ID"));
                    element = reader.GetString(reader.GetOrdinal("element"));
                    name = reader.GetString(reader.GetOrdinal("name"));
                    description = reader.GetString(reader.GetOrdinal("description"));
                    type_head_ID = reader.GetInt32(reader.GetOrdinal("type_head_ID"));
                    type_thread_ID = reader.GetInt32(reader.GetOrdinal("type_thread_ID"));
                    type_recess_ID = reader.GetInt32(reader.GetOrdinal("type_recess_ID"));
                    type_tip_ID = reader.GetInt32(reader.GetOrdinal("type_tip_ID"));
                    surface_treat_ID = reader.GetInt32(reader.GetOrdinal("surface_treat_ID"));
                    lib_material_ID = reader.GetInt32(reader.GetOrdinal("lib_material_ID"));
                    reamer_option = reader.GetBoolean(reader.GetOrdinal("reamer_option"));
                    washer_option = reader.GetBoolean(reader.GetOrdinal("washer_option"));
                    predrill_option = reader.GetBoolean(reader.GetOrdinal("predrill_option"));
                    service_class = reader.GetInt32(reader.GetOrdinal("service_class"));
                    approval = reader.GetString(reader.GetOrdinal("approval"));
                    Color = reader.GetString(reader.GetOrdinal("Color"));
                    datsheet_pdf_ID = reader.GetInt32(reader.GetOrdinal("datsheet_pdf_ID"));
                    approval_pdf_ID = reader.GetInt32(reader.GetOrdinal("approval_pdf_ID"));
                    dop_pdf_ID = reader.GetInt32(reader.GetOrdinal("dop_pdf_ID"));

                   // lib_table falls back to an empty string so SetMaterial can call ToLower on
                   // it; an empty value then matches no case there.
                   if(!reader.IsDBNull(reader.GetOrdinal("lib_table")))
                   {
                    lib_table = reader.GetString(reader.GetOrdinal("lib_table"));
                   }
                   else
                   {
                       lib_table = "";
                   }
                    
                    technical_dwg_ID = reader.GetInt32(reader.GetOrdinal("technical_dwg_ID"));

                   }
               }
               // Built after the loop from the IDs just read, while this connection is still open;
               // each one is given the same file path.
               Screws_type_Head = new Screws_Type(type_head_ID,Filepath);
               Screws_type_Thread = new Screws_Type(type_thread_ID, Filepath);
               Screws_type_Recess = new Screws_Type(type_recess_ID, Filepath);
               Screws_type_Tip = new Screws_Type(type_tip_ID, Filepath);
               Screws_type_Surface = new Screws_Type(surface_treat_ID, Filepath);

               // Both lists are keyed by the ID read from the row rather than the Id argument; the
               // two agree whenever a row was found.
               diameters = Screw_diameter.GetAll(ID,Filepath);
               dowel_type_infos = Dowel_type_info.GetAll(ID,Filepath);

               reader.Close();
           }
           finally
           {
               // Closes the connection even if a nested load throws.
               conn.Close();
           }

       }
       /// <summary>
       /// Returns one fully loaded Dowel per row of Element_Dowel_Type, in the order the reader
       /// yields them; an empty table gives an empty list.
       /// </summary>
       internal static List<Dowel> GetAll(string Filepath)
       {
           List<Dowel> list = new List<Dowel>();
           string sql = "select * from Element_Dowel_Type";
          
           OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
           OleDbCommand cmd = new OleDbCommand(sql, conn);
           conn.Open();
           try
           {
               OleDbDataReader reader = cmd.ExecuteReader();
               while (reader.Read())
               {
                   Dowel entity = new Dowel();
                   // Every column here is tested for DBNull. A null leaves the default: 0 for the
                   // numbers, false for the options and null for text, except lib_table below.
                   if (!reader.IsDBNull(reader.GetOrdinal("ID")))
                   {
                       entity.ID = reader.GetInt32(reader.GetOrdinal("ID"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("datafile_ID")))
                   {
                       entity.datafile_ID = reader.GetInt32(reader.GetOrdinal("datafile_ID"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("element")))
                   {
                       entity.element = reader.GetString(reader.GetOrdinal("element"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("name")))
                   {
                       entity.name = reader.GetString(reader.GetOrdinal("name"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("description")))
                   {
                       entity.description = reader.GetString(reader.GetOrdinal("description"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("type_head_ID")))
                   {
                       entity.type_head_ID = reader.GetInt32(reader.GetOrdinal("type_head_ID"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("type_thread_ID")))
                   {
                       entity.type_thread_ID = reader.GetInt32(reader.GetOrdinal("type_thread_ID"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("type_recess_ID")))
                   {
                       entity.type_recess_ID = reader.GetInt32(reader.GetOrdinal("type_recess_ID"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("type_tip_ID")))
                   {
                       entity.type_tip_ID = reader.GetInt32(reader.GetOrdinal("type_tip_ID"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("surface_treat_ID")))
                   {
                       entity.surface_treat_ID = reader.GetInt32(reader.GetOrdinal("surface_treat_ID"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("lib_material_ID")))
                   {
                       entity.lib_material_ID = reader.GetInt32(reader.GetOrdinal("lib_material_ID"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("reamer_option")))
                   {
                       entity.reamer_option = reader.GetBoolean(reader.GetOrdinal("reamer_option"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("washer_option")))
                   {
                       entity.washer_option = reader.GetBoolean(reader.GetOrdinal("washer_option"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("predrill_option")))
                   {
                       entity.predrill_option = reader.GetBoolean(reader.GetOrdinal("predrill_option"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("service_class")))
                   {
                       entity.service_class = reader.GetInt32(reader.GetOrdinal("service_class"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("approval")))
                   {
                       entity.approval = reader.GetString(reader.GetOrdinal("approval"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("Color")))
                   {
                       entity.Color = reader.GetString(reader.GetOrdinal("Color"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("datsheet_pdf_ID")))
                   {
                       entity.datsheet_pdf_ID = reader.GetInt32(reader.GetOrdinal("datsheet_pdf_ID"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("approval_pdf_ID")))
                   {
                       entity.approval_pdf_ID = reader.GetInt32(reader.GetOrdinal("approval_pdf_ID"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("dop_pdf_ID")))
                   {
                       entity.dop_pdf_ID = reader.GetInt32(reader.GetOrdinal("dop_pdf_ID"));
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("lib_table")))
                   {
                       entity.lib_table = reader.GetString(reader.GetOrdinal("lib_table"));
                   }
                   else
                   {
                       // Same empty-string fallback as the constructor, so SetMaterial works on
                       // every dowel this method returns.
                       entity.lib_table = "";
                   }
                   if (!reader.IsDBNull(reader.GetOrdinal("technical_dwg_ID")))
                   {
                       entity.technical_dwg_ID = reader.GetInt32(reader.GetOrdinal("technical_dwg_ID"));
                   }
                   // Each row triggers five Screws_Type constructions and two list loads while
                   // this reader is still open, so a table of 10 rows means 70 further loads
                   // against the same file.
                   entity.Screws_type_Head = new Screws_Type(entity.type_head_ID, Filepath);
                   entity.Screws_type_Thread = new Screws_Type(entity.type_thread_ID, Filepath);
                   entity.Screws_type_Recess = new Screws_Type(entity.type_recess_ID, Filepath);
                   entity.Screws_type_Tip = new Screws_Type(entity.type_tip_ID, Filepath);
                   entity.Screws_type_Surface = new Screws_Type(entity.surface_treat_ID, Filepath);
                   entity.diameters = Screw_diameter.GetAll(entity.ID, Filepath);
                   entity.dowel_type_infos = Dowel_type_info.GetAll(entity.ID, Filepath);
                   list.Add(entity);
               }
           }
           finally
           {
               conn.Close();
           }
           return list;
       }
       /// <summary>
       /// Starts from the name of the entry with language_ID 1, so dowel_type_infos is expected to
       /// hold such an entry. That name is replaced by the selected language's entry when one
       /// exists and its name is not empty. Example: with selected language 3 whose entry has name
       /// "", the language 1 name is returned.
       /// </summary>
       public string GetName()
       {   string name = dowel_type_infos.Where(x => x.language_ID == 1).FirstOrDefault().name;
           int langID = Helper.Helper.selectedLanguage.ID;
           
           Dowel_type_info DowelTypeInfo = dowel_type_infos.Where(x => x.language_ID == langID).FirstOrDefault();
            if (DowelTypeInfo != null && DowelTypeInfo.name.Length != 0)
            {
                  name = DowelTypeInfo.name;
            }
           
           return name;
       }
       /// <summary>
       /// Same fallback as GetName, but string.IsNullOrEmpty treats both a null and an empty
       /// description for the selected language as missing, so either one returns the language 1
       /// description.
       /// </summary>
       public string GetDescription()
       {
           string Description = dowel_type_infos.Where(x => x.language_ID == 1).FirstOrDefault().description;
           int langID = Helper.Helper.selectedLanguage.ID;
           Dowel_type_info DowelTypeInfo = dowel_type_infos.Where(x => x.language_ID == langID).FirstOrDefault();
           if (DowelTypeInfo != null && !string.IsNullOrEmpty(DowelTypeInfo.description))
           {
               Description = DowelTypeInfo.description;
           }

           return Description;
       }
       /// <summary>
       /// Sets material to the Category of the entry whose ID equals lib_material_ID, taken from
       /// one of three steel library lists of the given Material. lib_table is lowered first, so
       /// "Lib_S_Car" and "LIB_S_CAR" both select Lib_S_Car. Any other value, including the empty
       /// string, matches no case and leaves material unchanged. The Material lists must already be
       /// loaded, which the Material constructor does.
       /// </summary>
       public void SetMaterial(GALDAVO.Data.Material material)
       {switch (lib_table.ToLower())
           {
               case "lib_s_coa" :
                    this.material = material.Lib_S_Coa.Find(x => x.ID == lib_material_ID).Category;
                   break;
                case "lib_s_car":
                    this.material = material.Lib_S_Car.Find(x => x.ID == lib_material_ID).Category;
                    break;
                case "lib_s_stai":
                    this.material = material.Lib_S_Stai.Find(x => x.ID == lib_material_ID).Category;
                    break;
            

           }
       }
    }
}
