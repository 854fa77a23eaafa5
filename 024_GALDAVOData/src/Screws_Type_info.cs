/*
 * Loads the rows of the Screws_Type_info table of an Access file whose type_ID equals the given
 * Id, through the Jet OLE DB provider, each copied into a new object with its ID, type_ID,
 * language_ID and name. The list is empty when nothing matches, and the finally block closes the
 * connection even when the query or a read throws.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace GALDAVO.Data
{
    public class Screws_Type_info
    {

        //***********************************
        //
        // PROPERTIES
        //
        //*****************************************

        #region Properties

        public int ID { get; set; }
        public int type_ID { get; set; }
        public int language_ID { get; set; }
        public string name { get; set; }

        #endregion

        // The name of one Screws_Type, one row per language.
        public static List<Screws_Type_info> GetAll(int Id, String Filepath)
        {
            List<Screws_Type_info> list = new List<Screws_Type_info>();

            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand objCommand = new OleDbCommand("select * from Screws_Type_info where type_ID=@type_ID", conn);
            objCommand.Parameters.Add("@type_ID", OleDbType.Integer).Value = Id;
            conn.Open();
            try
            {
                OleDbDataReader objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
                    Screws_Type_info obj = new Screws_Type_info();
                    obj.ID = objReader.GetInt32(objReader.GetOrdinal("ID"));
                    obj.type_ID = objReader.GetInt32(objReader.GetOrdinal("type_ID"));
                    obj.language_ID = objReader.GetInt32(objReader.GetOrdinal("language_ID"));
                    // GetString throws on a DBNull name, so one matching row without a name makes
                    // the whole call fail.
                    obj.name = objReader.GetString(objReader.GetOrdinal("name"));
                    list.Add(obj);
                }
                objReader.Close();
            }
            finally
            {
                conn.Close();
            }

            return list;
        }

    }

}
