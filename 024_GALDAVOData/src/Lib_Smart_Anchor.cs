/*
 * Reads every row of the Lib_Smart_Anchor table from a Jet OLE DB database file into a list of
 * anchor records. The nullable text columns description, type and approval become empty strings.
 * ID, Category, name and the four double columns must hold values. The class has only the implicit
 * default constructor, and the connection is closed in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using Helper;

namespace GALDAVO.Data
{
    public class Lib_Smart_Anchor
    {
        public int ID { get; set; }

        public string Category { get; set; }
        public string name { get; set; }
        /// <summary>
        /// After getAll, description, type and approval are never null, because a DBNull is stored
        /// as an empty string.
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// O/F
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// Diameter 
        /// </summary>
        public double diameter { get; set; }
        /// <summary>
        /// Embedment depth
        /// </summary>
        public double embed_depth { get; set; }
        /// <summary>
        /// shear resistance
        /// </summary>
        public double shear_res { get; set; }
        /// <summary>
        /// pull out resistance
        /// </summary>
        public double pullout_res { get; set; }
        /// <summary>
        /// approval
        /// </summary>
        public string approval { get; set; }

        /// <summary>
        /// No filter and no ordering clause, so the list holds all rows in whatever order the
        /// reader returns; an empty table yields an empty list.
        /// </summary>
        public static List<Lib_Smart_Anchor> getAll(string Filepath)
        {
            List<Lib_Smart_Anchor> NewList = new List<Lib_Smart_Anchor>();
            string Query = "select * from Lib_Smart_Anchor";
            OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand myCommand = new OleDbCommand(Query, myConnection);
            myConnection.Open();
            try
            {
                OleDbDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    Lib_Smart_Anchor newOne = new Lib_Smart_Anchor();
                    newOne.ID = myReader.GetInt32(myReader.GetOrdinal("ID"));
                    newOne.Category = myReader.GetString(myReader.GetOrdinal("Category"));
                    newOne.name = myReader.GetString(myReader.GetOrdinal("name"));
                    // Each nullable column is checked with IsDBNull before GetString, because
                    // GetString throws on DBNull. An empty string therefore stands for both a null
                    // and a stored empty value.
                    if (!myReader.IsDBNull(myReader.GetOrdinal("description")))
                    {
                        newOne.description = myReader.GetString(myReader.GetOrdinal("description"));
                    }
                    else 
                    {
                        newOne.description = "";
                    }
                    if (!myReader.IsDBNull(myReader.GetOrdinal("type")))
                    {
                        newOne.type = myReader.GetString(myReader.GetOrdinal("type"));
                    }
                    else
                    {
                        newOne.type = "";
                    }
                    // These four are read with GetDouble without a null check, so each column must
                    // be a non-null double.
                    newOne.diameter = myReader.GetDouble(myReader.GetOrdinal("diameter"));
                    newOne.embed_depth = myReader.GetDouble(myReader.GetOrdinal("embed_depth"));
                    newOne.shear_res = myReader.GetDouble(myReader.GetOrdinal("shear_res"));
                    newOne.pullout_res = myReader.GetDouble(myReader.GetOrdinal("pullout_res"));
                    if (!myReader.IsDBNull(myReader.GetOrdinal("approval")))
                    {
                        newOne.approval = myReader.GetString(myReader.GetOrdinal("approval"));
                    }
                    else 
                    {
                        newOne.approval = "";
                    }

                    NewList.Add(newOne);
                }
                myReader.Close();
            }
            finally
            {
                myConnection.Close();
            }
            return NewList;
        }
    }
}
