/*
 * Reads every row of the Lib_Smart_screw table from a Jet OLE DB database file into a list of
 * screw records. Null description, type and approval become empty strings, and a null
 * service_class becomes -1. ID, Category, name, diameter, length, Yeld_mom and Withd_load must
 * hold values. Like the anchor reader, it uses one connection per call, closed in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using Helper;

namespace GALDAVO.Data
{
    public class Lib_Smart_screw
    {
        public int ID { get; set; }
        public string Category { get; set; }
        public string name { get; set; }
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
        /// Length
        /// </summary>
        public double length { get; set; }
        /// <summary>
        /// Yeld Moment
        /// </summary>
        public double Yeld_mom { get; set; }
        /// <summary>
        /// Withd_load 
        /// </summary>
        public double Withd_load { get; set; }
        /// <summary>
        /// approval
        /// </summary>
        public string approval { get; set; }
        /// <summary>
        /// Service class
        /// </summary>
        public int service_class { get; set; }
        /// <summary>
        /// Returns all rows in reader order with no filter; an empty table yields an empty list.
        /// </summary>
        public static List<Lib_Smart_screw> getAll(string Filepath)
        {
            List<Lib_Smart_screw> NewList = new List<Lib_Smart_screw>();
            string Query = "select * from Lib_Smart_screw";
            OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand myCommand = new OleDbCommand(Query, myConnection);
            myConnection.Open();
            try
            {
                OleDbDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    Lib_Smart_screw newOne = new Lib_Smart_screw();
                    newOne.ID = myReader.GetInt32(myReader.GetOrdinal("ID"));
                    // Category and name get no null check, so a DBNull in either throws from
                    // GetString and ends the whole load.
                    newOne.Category = myReader.GetString(myReader.GetOrdinal("Category"));
                    newOne.name = myReader.GetString(myReader.GetOrdinal("name"));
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
                    newOne.diameter = myReader.GetDouble(myReader.GetOrdinal("diameter"));
                    // The length property is filled from the column named lenght; GetOrdinal
                    // throws if no column of that name exists.
                    newOne.length = myReader.GetDouble(myReader.GetOrdinal("lenght"));
                    newOne.Yeld_mom= myReader.GetDouble(myReader.GetOrdinal("Yeld_mom"));
                    newOne.Withd_load = myReader.GetDouble(myReader.GetOrdinal("Withd_load"));
                    if (!myReader.IsDBNull(myReader.GetOrdinal("approval")))
                    {
                        newOne.approval = myReader.GetString(myReader.GetOrdinal("approval"));
                    }
                    else
                    {
                        newOne.approval = "";
                    }
                    // service_class is an int and cannot hold null, so a DBNull is stored as -1;
                    // the only sign of a missing value is therefore -1.
                    if (!myReader.IsDBNull(myReader.GetOrdinal("service_class")))
                    {
                        newOne.service_class = myReader.GetInt32(myReader.GetOrdinal("service_class"));
                    }
                    else
                    {
                        newOne.service_class = -1;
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
