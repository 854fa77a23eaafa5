/*
 * Reads rows of the Items_capacity table from a Jet database file. The constructor fills one
 * object from the row with a given id, and getAll returns every row that belongs to a cond_use_ID
 * value. Each call opens and closes its own connection. Rows map to properties column by column
 * with no NULL handling, so a NULL in any column that is read makes the typed Get call throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;

namespace GALDAVO.Data
{
    public class Items_capacity
    {

        //***********************************
        //
        // PROPERTIES
        //
        //*****************************************

        #region Properties

        public int ID { get; set; }
        public int code_ID { get; set; }
        /// <summary>
        /// Grouping key for getAll: capacities are fetched per cond_use_ID value, not per element
        /// or product.
        /// </summary>
        public int cond_use_ID { get; set; }
        public decimal capacity_header { get; set; }
        public decimal capacity_joist { get; set; }
        public decimal capacity_fi { get; set; }
        public decimal distance_ei { get; set; }
        public string product_code { get; set; }
        #endregion

        //***********************************
        //
        // CONSTRUCTORS
        //
        //*****************************************

        #region Constructors

       
        public Items_capacity()
        { 
        }

        /// <summary>
        /// Keeps the last matching row if the id occurs more than once. If no row matches, all
        /// properties stay at 0 or null and no exception is raised.
        /// </summary>
        public Items_capacity(int Id, String Filepath)
        {
            // Id is appended as a numeric literal, so Id 5 gives "...where id=5".
            String commandText = "select * from Items_capacity where id=" + Id.ToString();

            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand objCommand = new OleDbCommand(commandText, conn);
            conn.Open();
            try
            {
                OleDbDataReader objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
                    this.ID = objReader.GetInt32(objReader.GetOrdinal("ID"));
                    this.code_ID = objReader.GetInt32(objReader.GetOrdinal("code_ID"));
                    this.cond_use_ID = objReader.GetInt32(objReader.GetOrdinal("cond_use_ID"));
                    this.capacity_header = objReader.GetDecimal(objReader.GetOrdinal("capacity_header"));
                    this.capacity_joist = objReader.GetDecimal(objReader.GetOrdinal("capacity_joist"));
                    this.capacity_header = objReader.GetDecimal(objReader.GetOrdinal("capacity_header"));
                    this.capacity_fi = objReader.GetDecimal(objReader.GetOrdinal("capacity_fi"));
                    this.distance_ei = objReader.GetDecimal(objReader.GetOrdinal("distance_ei"));
                    this.product_code = objReader.GetString(objReader.GetOrdinal("product_code"));

                }
                objReader.Close();
            }
            finally
            {
                conn.Close();
            }



        }

        /// <summary>
        /// Internal, so only code in this assembly can list capacities. The parameter named Id is
        /// compared with cond_use_ID, not with the row ID. An empty list comes back when no row has
        /// that value.
        /// </summary>
        internal static List<Items_capacity> getAll(int Id, String Filepath)
        {
            List<Items_capacity> list = new List<Items_capacity>();

            String commandText = "select * from Items_capacity where cond_use_ID=" + Id.ToString();

            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand objCommand = new OleDbCommand(commandText, conn);
            conn.Open();
            try
            {
                OleDbDataReader objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
                    // Each row gets its own object, mapped the same way as in the constructor.
                    Items_capacity obj= new Items_capacity();
                    obj.ID = objReader.GetInt32(objReader.GetOrdinal("ID"));
                    obj.code_ID = objReader.GetInt32(objReader.GetOrdinal("code_ID"));
                    obj.cond_use_ID = objReader.GetInt32(objReader.GetOrdinal("cond_use_ID"));
                    obj.capacity_header = objReader.GetDecimal(objReader.GetOrdinal("capacity_header"));
                    obj.capacity_joist = objReader.GetDecimal(objReader.GetOrdinal("capacity_joist"));
                    obj.capacity_header = objReader.GetDecimal(objReader.GetOrdinal("capacity_header"));
                    obj.capacity_fi = objReader.GetDecimal(objReader.GetOrdinal("capacity_fi"));
                    obj.distance_ei = objReader.GetDecimal(objReader.GetOrdinal("distance_ei"));
                    obj.product_code = objReader.GetString(objReader.GetOrdinal("product_code"));

                    list.Add(obj);
                }
                objReader.Close();
            }
            finally
            {
                // Closes the connection even when a read throws; because Open sits before the try,
                // a failed open propagates with nothing to release.
                conn.Close();
            }

            return list;

        }


        #endregion

    }



}
