/*
 * Loads the rows of the Dowel_type_info table of an Access file whose element_ID equals the given
 * Id, through the Jet OLE DB provider. GetAll opens a new connection on each call, reads every
 * column by name into a new object per row and returns them in reader order, or an empty list when
 * nothing matches. The finally block closes the connection even when the query or a read throws;
 * the exception still reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace GALDAVO.Data
{
    public class Dowel_type_info
    {

        //***********************************
        //
        // PROPERTIES
        //
        //*****************************************

        #region Properties

        public int ID { get; set; }
        public int element_ID { get; set; }
        public int language_ID { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public int approval_pdf_ID { get; set; }
        public int datsheet_pdf_ID { get; set; }
        public int dop_pdf_ID { get; set; }
        public int technical_dwg_ID { get; set; }

        #endregion

        // The texts and documents of one dowel, one row per language.
        public static List<Dowel_type_info> GetAll(int Id, String Filepath)
        {
            List<Dowel_type_info> list = new List<Dowel_type_info>();

            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand objCommand = new OleDbCommand("select * from Dowel_type_info where element_ID=@element_ID", conn);
            // OLE DB binds parameters by position, so this one value fills the single placeholder
            // whatever its name.
            objCommand.Parameters.Add("@element_ID", OleDbType.Integer).Value = Id;
            conn.Open();
            try
            {
                OleDbDataReader objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
                    Dowel_type_info obj = new Dowel_type_info();
                    obj.ID = objReader.GetInt32(objReader.GetOrdinal("ID"));
                    obj.element_ID = objReader.GetInt32(objReader.GetOrdinal("element_ID"));
                    obj.language_ID = objReader.GetInt32(objReader.GetOrdinal("language_ID"));
                    obj.name = objReader.GetString(objReader.GetOrdinal("name"));
                    // GetString and GetInt32 throw on a DBNull column, so every column read here
                    // must hold a value in each matching row.
                    obj.description = objReader.GetString(objReader.GetOrdinal("description"));
                    obj.approval_pdf_ID = objReader.GetInt32(objReader.GetOrdinal("approval_pdf_ID"));
                    obj.datsheet_pdf_ID = objReader.GetInt32(objReader.GetOrdinal("datsheet_pdf_ID"));
                    obj.dop_pdf_ID = objReader.GetInt32(objReader.GetOrdinal("dop_pdf_ID"));
                    obj.technical_dwg_ID = objReader.GetInt32(objReader.GetOrdinal("technical_dwg_ID"));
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
