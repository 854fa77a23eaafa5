/*
 * Loads Condition_use rows for one element_ID from a Jet OLE DB database file and attaches to each
 * the rows of two child tables keyed by its own ID. The constructor fills a single instance and
 * getAll builds a list. Both run one query on their own connection, copy the columns by name and
 * turn a null ref_stat_conf into an empty string. They then call Condition_lib.getAll and
 * Items_capacity.getAll with the row's ID and the same file path. Those child calls run while this
 * connection is still open.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using CommonData;
using Helper;

namespace GALDAVO.Data
{
    public class Condition_use
    {
        public int ID { get; set; }
        public int element_ID { get; set; }
        public string type_connection { get; set; }
        public string type_load { get; set; }
        public int product_material_ID { get; set; }
        public string nail_pattern { get; set; }
        public string ref_stat_conf { get; set; }
        public decimal eccentricity_ratio { get; set; }
        public int cond_use_excel_ID { get; set; }
        //podtøídy
        public List<Condition_lib> conditions_lib = new List<Condition_lib>();
        public List<Items_capacity> items_capacity = new List<Items_capacity>();

        public Condition_use()
        {

        }
        /// <summary>
        /// Id is matched against element_ID, not ID, so several rows can match; each pass
        /// overwrites the same properties and the last row read is kept. The child lists are loaded
        /// once after the loop for that final ID, and with no row at all ID stays 0 and the child
        /// queries run for 0.
        /// </summary>
        public Condition_use(int Id, string Filepath)
        {
            string Query = "select * from Condition_use where element_ID=" + Id.ToString();
            OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand myCommand = new OleDbCommand(Query, myConnection);
            myConnection.Open();
            try
            {
                OleDbDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    ID = myReader.GetInt32(myReader.GetOrdinal("ID"));
                    element_ID = myReader.GetInt32(myReader.GetOrdinal("element_ID"));
                    type_connection = myReader.GetString(myReader.GetOrdinal("type_connection"));
                    type_load = myReader.GetString(myReader.GetOrdinal("type_load"));
                    product_material_ID = myReader.GetInt32(myReader.GetOrdinal("product_material_ID"));
                    nail_pattern = myReader.GetString(myReader.GetOrdinal("nail_pattern"));
                    // ref_stat_conf is the only column here checked for DBNull; the other text,
                    // integer and decimal columns must hold values or their typed getter throws.
                    if (!myReader.IsDBNull(myReader.GetOrdinal("ref_stat_conf")))
                    {
                        ref_stat_conf = myReader.GetString(myReader.GetOrdinal("ref_stat_conf"));
                    }
                    else 
                    {
                        ref_stat_conf = "";
                    }
                    eccentricity_ratio = myReader.GetDecimal(myReader.GetOrdinal("eccentricity_ratio"));
                    cond_use_excel_ID = myReader.GetInt32(myReader.GetOrdinal("cond_use_excel_ID"));

                }
                // These run before myReader.Close, so the child queries execute while this reader
                // and connection are still open.
                conditions_lib = Condition_lib.getAll(ID, Filepath);
                items_capacity = GALDAVO.Data.Items_capacity.getAll(ID, Filepath);
                myReader.Close();
            }
            finally
            {
                myConnection.Close();
            }
        }
        /// <summary>
        /// Unlike the constructor, this loads the child lists inside the loop, once per row. For
        /// example, 3 matching rows give this query plus 3 Condition_lib queries and 3
        /// Items_capacity calls; no match returns an empty list.
        /// </summary>
        internal static List<Condition_use> getAll(int Plate_ID, string Filepath)
        {
            List<Condition_use> NewList = new List<Condition_use>();
            string Query = "select * from Condition_use where element_ID="+Plate_ID.ToString();
            if (Query == null)
                Query = "";
            OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand myCommand = new OleDbCommand(Query, myConnection);
            myConnection.Open();
            try
            {
                OleDbDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    Condition_use New = new Condition_use();
                    New.ID = myReader.GetInt32(myReader.GetOrdinal("ID"));
                    New.element_ID = myReader.GetInt32(myReader.GetOrdinal("element_ID"));
                    New.type_connection = myReader.GetString(myReader.GetOrdinal("type_connection"));
                    New.type_load = myReader.GetString(myReader.GetOrdinal("type_load"));
                    New.product_material_ID = myReader.GetInt32(myReader.GetOrdinal("product_material_ID"));                    
                    New.nail_pattern = myReader.GetString(myReader.GetOrdinal("nail_pattern"));
                    if (!myReader.IsDBNull(myReader.GetOrdinal("ref_stat_conf")))
                    {
                        New.ref_stat_conf = myReader.GetString(myReader.GetOrdinal("ref_stat_conf"));
                    }
                    else
                    {
                        New.ref_stat_conf = "";
                    }
                    New.eccentricity_ratio = myReader.GetDecimal(myReader.GetOrdinal("eccentricity_ratio"));
                    New.cond_use_excel_ID = myReader.GetInt32(myReader.GetOrdinal("cond_use_excel_ID"));
                    New.conditions_lib = Condition_lib.getAll(New.ID, Filepath);
                    New.items_capacity = GALDAVO.Data.Items_capacity.getAll(New.ID, Filepath);
                    NewList.Add(New);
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
