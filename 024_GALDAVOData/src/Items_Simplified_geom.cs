/*
 * Loads rows of the Items_Simplified_geom table from a Jet OLE DB database file into plain
 * property objects, one object per row, with properties matching the columns. The constructor
 * fills the current object from the row whose ID_code matches. getAll builds a list of every row
 * whose element_ID matches, and Plate calls it to attach its simplified geometry. Each method
 * opens its own connection on the given file path, reads with a forward-only reader and closes the
 * connection in a finally block, so no connection is shared or kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;

namespace GALDAVO.Data
{
    /// <summary>
    /// Holds one table row: two int keys, two text columns and decimal values for all the rest. Any
    /// property that is not read keeps its default of 0 or null.
    /// </summary>
    public class Items_Simplified_geom
    {

        //***********************************
        //
        // PROPERTIES
        //
        //*****************************************

        #region Properties

        public int ID_code { get; set; }
        /// <summary>
        /// Grouping key: getAll selects every row whose element_ID equals the plate ID passed in,
        /// so all the rows of one plate share this value.
        /// </summary>
        public int element_ID { get; set; }
        public String product_code_name { get; set; }
        public decimal height { get; set; }
        public decimal el_base { get; set; }
        public decimal side_lenght { get; set; }
        public decimal thickness { get; set; }
        public decimal wing_depth_joist { get; set; }
        public decimal wing_depth_header { get; set; }
        public String Color { get; set; }
        public decimal hcj_min { get; set; }
        public decimal hch_min { get; set; }
        public decimal hcj_max { get; set; }
        public decimal hch_max { get; set; }
        /// <summary>
        /// The short-named values from a through hcv_max are copied unchanged from the columns of
        /// the same name; nothing in this class relates them to each other or checks their ranges.
        /// </summary>
        public decimal a { get; set; }
        public decimal b { get; set; }
        public decimal a_min { get; set; }
        public decimal b_min { get; set; }
        public decimal c { get; set; }
        public decimal t { get; set; }
        public decimal d { get; set; }
        public decimal a1 { get; set; }
        public decimal b1 { get; set; }
        public decimal t1 { get; set; }
        public decimal a2 { get; set; }
        public decimal b2 { get; set; }
        public decimal t2 { get; set; }
        public decimal lenght1 { get; set; }
        public decimal lenght2 { get; set; }
        public decimal hcv_max { get; set; }

        #endregion

        //***********************************
        //
        // CONSTRUCTORS
        //
        //*****************************************

        #region Constructors


        public Items_Simplified_geom()
        { 
        }



        /// <summary>
        /// Fills this object from the row whose ID_code equals Id in the database at Filepath. The
        /// loop runs over every returned row, so if several rows match, each one overwrites the
        /// previous and the last row read remains. If none match, every property keeps its default
        /// (0 or null) and no error is raised.
        /// </summary>
        public Items_Simplified_geom(int Id, String Filepath)
        {
            // The Id is turned into text and appended, so the query compares ID_code with a
            // numeric literal: Id 42 gives "...where ID_code=42".
            String commandText = "select * from Items_Simplified_geom where ID_code=" + Id.ToString();

            // The Jet 4.0 provider opens the database file named by Filepath; the path is placed
            // into the connection string as given.
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand objCommand = new OleDbCommand(commandText, conn);
            // Open comes before the try, so if it throws there is nothing to close and the
            // exception goes straight to the caller.
            conn.Open();
            try
            {
                OleDbDataReader objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
                    // GetInt32, GetString and GetDecimal throw if the column holds NULL or a value
                    // of an incompatible type. No IsDBNull check is made in this class, so every
                    // column read here must hold a value.
                    this.ID_code = objReader.GetInt32(objReader.GetOrdinal("ID_code"));
                    this.element_ID = objReader.GetInt32(objReader.GetOrdinal("element_ID"));
                    this.product_code_name = objReader.GetString(objReader.GetOrdinal("product_code_name"));
                    this.height = objReader.GetDecimal(objReader.GetOrdinal("height"));
                    this.el_base = objReader.GetDecimal(objReader.GetOrdinal("el_base"));
                    // The property side_lenght is filled from the column spelled side_leght;
                    // GetOrdinal throws if no column of that name exists in the result.
                    this.side_lenght = objReader.GetDecimal(objReader.GetOrdinal("side_leght"));
                    this.thickness = objReader.GetDecimal(objReader.GetOrdinal("thickness"));
                    this.wing_depth_joist = objReader.GetDecimal(objReader.GetOrdinal("wing_depth_joist"));
                    this.wing_depth_header = objReader.GetDecimal(objReader.GetOrdinal("wing_depth_header"));
                    this.Color = objReader.GetString(objReader.GetOrdinal("Color"));
                    this.hcj_min = objReader.GetDecimal(objReader.GetOrdinal("hcj_min"));
                    this.hch_min = objReader.GetDecimal(objReader.GetOrdinal("hch_min"));
                    this.hcj_max = objReader.GetDecimal(objReader.GetOrdinal("hcj_max"));
                    this.hch_max = objReader.GetDecimal(objReader.GetOrdinal("hch_max"));
                    this.a = objReader.GetDecimal(objReader.GetOrdinal("a"));
                    this.b = objReader.GetDecimal(objReader.GetOrdinal("b"));
                    this.a_min = objReader.GetDecimal(objReader.GetOrdinal("a_min"));
                    this.b_min = objReader.GetDecimal(objReader.GetOrdinal("b_min"));
                    this.c = objReader.GetDecimal(objReader.GetOrdinal("c"));
                    this.t = objReader.GetDecimal(objReader.GetOrdinal("t"));
                    this.d = objReader.GetDecimal(objReader.GetOrdinal("d"));
                    this.a1 = objReader.GetDecimal(objReader.GetOrdinal("a1"));
                    this.b1 = objReader.GetDecimal(objReader.GetOrdinal("b1"));
                    this.t1 = objReader.GetDecimal(objReader.GetOrdinal("t1"));
                    this.a2 = objReader.GetDecimal(objReader.GetOrdinal("a2"));
                    this.b2 = objReader.GetDecimal(objReader.GetOrdinal("b2"));
                    this.t2 = objReader.GetDecimal(objReader.GetOrdinal("t2"));
                    this.lenght1 = objReader.GetDecimal(objReader.GetOrdinal("lenght1"));
                    this.lenght2 = objReader.GetDecimal(objReader.GetOrdinal("lenght2"));
                    this.hcv_max = objReader.GetDecimal(objReader.GetOrdinal("hcv_max"));

                }
                objReader.Close();
            }
            finally
            {
                // Runs whether or not reading threw, so the connection is released on every path
                // once Open has succeeded.
                conn.Close();
            }



        }

        /// <summary>
        /// Returns one object per row whose element_ID equals plateID, in the order the reader
        /// yields them. When no row matches, the result is an empty list, not null. Plate passes
        /// its own ID here.
        /// </summary>
        public static List<Items_Simplified_geom> getAll(int plateID, String Filepath)
        {
            List<Items_Simplified_geom> list = new List<Items_Simplified_geom>();

            String commandText = "select * from Items_Simplified_geom where element_ID=" + plateID.ToString();

            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand objCommand = new OleDbCommand(commandText, conn);
            conn.Open();
            try
            {
                OleDbDataReader objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
                    // A fresh object per row, filled with the same column-to-property mapping as
                    // the constructor, so a change to one mapping needs the same change in the
                    // other.
                    Items_Simplified_geom obj = new Items_Simplified_geom();

                    obj.ID_code = objReader.GetInt32(objReader.GetOrdinal("ID_code"));
                    obj.element_ID = objReader.GetInt32(objReader.GetOrdinal("element_ID"));
                    obj.product_code_name = objReader.GetString(objReader.GetOrdinal("product_code_name"));
                    obj.height = objReader.GetDecimal(objReader.GetOrdinal("height"));
                    obj.el_base = objReader.GetDecimal(objReader.GetOrdinal("el_base"));
                    obj.side_lenght = objReader.GetDecimal(objReader.GetOrdinal("side_leght"));
                    obj.thickness = objReader.GetDecimal(objReader.GetOrdinal("thickness"));
                    obj.wing_depth_joist = objReader.GetDecimal(objReader.GetOrdinal("wing_depth_joist"));
                    obj.wing_depth_header = objReader.GetDecimal(objReader.GetOrdinal("wing_depth_header"));
                    obj.Color = objReader.GetString(objReader.GetOrdinal("Color"));
                    obj.hcj_min = objReader.GetDecimal(objReader.GetOrdinal("hcj_min"));
                    obj.hch_min = objReader.GetDecimal(objReader.GetOrdinal("hch_min"));
                    obj.hcj_max = objReader.GetDecimal(objReader.GetOrdinal("hcj_max"));
                    obj.hch_max = objReader.GetDecimal(objReader.GetOrdinal("hch_max"));
                    obj.a = objReader.GetDecimal(objReader.GetOrdinal("a"));
                    obj.b = objReader.GetDecimal(objReader.GetOrdinal("b"));
                    obj.a_min = objReader.GetDecimal(objReader.GetOrdinal("a_min"));
                    obj.b_min = objReader.GetDecimal(objReader.GetOrdinal("b_min"));
                    obj.c = objReader.GetDecimal(objReader.GetOrdinal("c"));
                    obj.t = objReader.GetDecimal(objReader.GetOrdinal("t"));
                    obj.d = objReader.GetDecimal(objReader.GetOrdinal("d"));
                    obj.a1 = objReader.GetDecimal(objReader.GetOrdinal("a1"));
                    obj.b1 = objReader.GetDecimal(objReader.GetOrdinal("b1"));
                    obj.t1 = objReader.GetDecimal(objReader.GetOrdinal("t1"));
                    obj.a2 = objReader.GetDecimal(objReader.GetOrdinal("a2"));
                    obj.b2 = objReader.GetDecimal(objReader.GetOrdinal("b2"));
                    obj.t2 = objReader.GetDecimal(objReader.GetOrdinal("t2"));
                    obj.lenght1 = objReader.GetDecimal(objReader.GetOrdinal("lenght1"));
                    obj.lenght2 = objReader.GetDecimal(objReader.GetOrdinal("lenght2"));
                    obj.hcv_max = objReader.GetDecimal(objReader.GetOrdinal("hcv_max"));


                    list.Add(obj);
                }
                objReader.Close();
            }
            finally
            {
                // Closes the connection even if a read or a conversion throws partway through the
                // list.
                conn.Close();
            }

            return list;

        }


        #endregion

    }



}
