/*
 * Loads a screw type row from the Screws_Type table of a Jet database file, together with its
 * Screws_Type_info entries, and picks a display name from those entries. GetName reads only the
 * info list that the loading constructor fills, so that constructor must run first with a valid
 * id. GetName prefers the entry for the currently selected language and falls back to the entry
 * with language_ID 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;

namespace GALDAVO.Data
{
    public class Screws_Type
    {

        //***********************************
        //
        // PROPERTIES
        //
        //*****************************************

        #region Properties


        public int ID { get; set; }
        public string type { get; set; }
        public string name { get; set; }
        public int picture_ID { get; set; }
        public bool custom { get; set; }
        /// <summary>
        /// Starts as an empty list, so GetName never meets a null list, even on an object whose row
        /// was not found.
        /// </summary>
        public List<Screws_Type_info> screws_Type_infos = new List<Screws_Type_info>();


        #endregion



        public Screws_Type()
        { 
        }


        public Screws_Type(int Id, String Filepath)
        {
            #region Load Screws_Type

            {
                String sScrews_Type = String.Empty;

                sScrews_Type = "select * from Screws_Type where Screws_Type.ID=" + Id.ToString();


                OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
                OleDbCommand objCommand = new OleDbCommand(sScrews_Type, conn);
                conn.Open();
                try
                {
                    OleDbDataReader objReader = objCommand.ExecuteReader();
                    while (objReader.Read())
                    {
                        this.ID = objReader.GetInt32(objReader.GetOrdinal("ID"));
                        this.type = objReader.GetString(objReader.GetOrdinal("type"));
                        this.name = objReader.GetString(objReader.GetOrdinal("name"));
                        // A NULL picture_ID is stored as -1 instead of being left at 0.
                        if (!objReader.IsDBNull(objReader.GetOrdinal("picture_ID")))
                        {
                            this.picture_ID = objReader.GetInt32(objReader.GetOrdinal("picture_ID"));
                        }else{
                            this.picture_ID = -1 ;
                        }
                        this.custom = objReader.GetBoolean(objReader.GetOrdinal("custom"));

                        // Loaded with the Id argument, which equals this.ID once the row has been
                        // found, and reloaded for each matching row.
                        this.screws_Type_infos = Screws_Type_info.GetAll(Id, Filepath);


                    }

                    objReader.Close();
                }
                finally
                {
                    conn.Close();
                }
            }

            #endregion

        }

        /// <summary>
        /// Starts from the name with language_ID 1, then replaces it with the name for the selected
        /// language's ID if such an entry exists. With entries for languages 1 and 3, selected
        /// language 3 gives the language-3 name, while selected language 2 gives the language-1
        /// name. It returns null when neither entry exists.
        /// </summary>
        public string GetName()
        {
            string name = this.screws_Type_infos.Where(x => x.language_ID == 1).Select(x => x.name).FirstOrDefault();
            var id= Helper.Helper.selectedLanguage.ID;
            var tmp = this.screws_Type_infos.FirstOrDefault(x => x.language_ID == id);

            if(tmp!=null)
                name= tmp.name;


                return name;
        }

    }



}
