/*
 * Reads product codes from the Product_code table of a Jet database file, keyed by the element
 * they belong to. getAll returns every code of one element, and Plate uses it for its
 * products_code list; the constructor fills a single object from the same query. Each call opens
 * and closes its own connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;

namespace GALDAVO.Data 
{
    public class Product_code
    {

        //***********************************
        //
        // PROPERTIES
        //
        //*****************************************

        #region Properties

        public int ID { get; set; }
        /// <summary>
        /// The element this code belongs to; both the constructor and getAll select rows by this
        /// column.
        /// </summary>
        public int element_ID { get; set; }
        public string name { get; set; }

        #endregion

        //***********************************
        //
        // CONSTRUCTORS
        //
        //*****************************************

        #region Constructors

       
        public Product_code()
        { 
        }


        /// <summary>
        /// Id is compared with element_ID, not ID. For an element with several codes, this object
        /// ends up holding the last row the reader returned; for an element with none, all fields
        /// stay at 0 or null.
        /// </summary>
        public Product_code(int Id, String Filepath)
        {
            String commandText = "select * from Product_code where element_ID=" + Id.ToString();

            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand objCommand = new OleDbCommand(commandText, conn);
            conn.Open();
            try
            {
                OleDbDataReader objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
                    this.ID = objReader.GetInt32(objReader.GetOrdinal("ID"));
                    this.element_ID = objReader.GetInt32(objReader.GetOrdinal("element_ID"));
                    this.name = objReader.GetString(objReader.GetOrdinal("name"));

                }
                objReader.Close();
            }
            finally
            {
                conn.Close();
            }



        }

        /// <summary>
        /// Internal. Returns one entry per code of element Id, in reader order, or an empty list
        /// when the element has none.
        /// </summary>
        internal static List<Product_code> getAll(int Id, String Filepath)
        {
            List<Product_code> list = new List<Product_code>();

            String commandText = "select * from Product_code where element_ID=" + Id.ToString();

            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand objCommand = new OleDbCommand(commandText, conn);
            conn.Open();
            try
            {
                OleDbDataReader objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
                    Product_code obj =new Product_code();
                    obj.ID = objReader.GetInt32(objReader.GetOrdinal("ID"));
                    obj.element_ID = objReader.GetInt32(objReader.GetOrdinal("element_ID"));
                    // name is read without a NULL check, so a NULL name makes GetString throw and
                    // stops the whole list.
                    obj.name = objReader.GetString(objReader.GetOrdinal("name"));
                    list.Add(obj);

                }
                objReader.Close();
            }
            finally
            {
                // Releases the connection on both the normal path and the exception path.
                conn.Close();
            }

            return list;



        }

        #endregion

    }

}
