/*
 * Reads screw length rows from the Screw_length table of a Jet database file for a given element.
 * The three length columns l, lg and lg2 may be NULL and are then turned into 0, so callers see a
 * stored 0 and a missing value the same way. The constructor keeps one row and GetAll returns them
 * all, each opening and closing its own connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;

namespace GALDAVO.Data
{
    public class Screw_length
    {

        //***********************************
        //
        // PROPERTIES
        //
        //*****************************************

        #region Properties

        public int ID { get; set; }
        public int element_ID { get; set; }
        public String product_code { get; set; }
        /// <summary>
        /// These three lengths fall back to 0 when their column is NULL.
        /// </summary>
        public decimal l { get; set; }
        public decimal lg { get; set; }
        public decimal lg2 { get; set; }

        #endregion

        //***********************************
        //
        // CONSTRUCTORS
        //
        //*****************************************

        #region Constructors


        public Screw_length()
        { 
        }



        /// <summary>
        /// Compares Id with element_ID. With several rows for the element, the last one read
        /// remains; with none, the properties keep their defaults.
        /// </summary>
        public Screw_length(int Id, String Filepath)
        {
            // Id is joined through string concatenation, which calls its ToString, so Id 7 gives
            // "...where element_ID = 7".
            String commandText = "select * from Screw_length where element_ID = " + Id;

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
                    this.product_code = objReader.GetString(objReader.GetOrdinal("product_code"));
                    // The ternary checks IsDBNull before calling GetDecimal, because GetDecimal
                    // throws on NULL. product_code has no such check, so it must hold a value.
                    this.l = objReader.IsDBNull(objReader.GetOrdinal("l")) ? 0 : objReader.GetDecimal(objReader.GetOrdinal("l"));
                    this.lg = objReader.IsDBNull(objReader.GetOrdinal("lg")) ? 0 : objReader.GetDecimal(objReader.GetOrdinal("lg"));
                    this.lg2 = objReader.IsDBNull(objReader.GetOrdinal("lg2")) ? 0 : objReader.GetDecimal(objReader.GetOrdinal("lg2"));

                }
            }
            finally
            {
                conn.Close();
            }



        }


        /// <summary>
        /// Internal. Returns every row of element Id with NULL lengths turned into 0, or an empty
        /// list if there are none. It uses the same mapping as the constructor, written as if/else
        /// blocks.
        /// </summary>
        internal static List<Screw_length> GetAll(int Id, String Filepath)
        {
            List<Screw_length> list = new List<Screw_length>();

            String commandText = "select * from Screw_length where element_ID = " + Id;

            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand objCommand = new OleDbCommand(commandText, conn);
            conn.Open();
            try
            {
                OleDbDataReader objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
                    // A new object per row, so entries in the list never share state.
                    Screw_length sl = new Screw_length();
                    sl.ID = objReader.GetInt32(objReader.GetOrdinal("ID"));
                    sl.element_ID = objReader.GetInt32(objReader.GetOrdinal("element_ID"));
                    sl.product_code = objReader.GetString(objReader.GetOrdinal("product_code"));
                    if (!objReader.IsDBNull(objReader.GetOrdinal("l")))
                    {
                        sl.l = objReader.GetDecimal(objReader.GetOrdinal("l"));
                    }else{
                        sl.l = 0;
                    }
                    if (!objReader.IsDBNull(objReader.GetOrdinal("lg")))
                    {
                        sl.lg = objReader.GetDecimal(objReader.GetOrdinal("lg"));
                    }else{
                        sl.lg = 0;
                    }
                    if (!objReader.IsDBNull(objReader.GetOrdinal("lg2")))
                    {
                        sl.lg2 = objReader.GetDecimal(objReader.GetOrdinal("lg2"));
                    }else{
                        sl.lg2 = 0;
                    }

                    list.Add(sl);

                }
            }
            finally
            {
                // Closes the connection whether or not reading threw.
                conn.Close();
            }

            return list;



        }

        #endregion

    }



}
