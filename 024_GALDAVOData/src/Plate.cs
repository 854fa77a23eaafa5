/*
 * Loads nailing-plate elements from the Element_3D_Nailing_Plates table of a Jet database file and
 * builds each one into an object graph with its related data. First the plate's own columns are
 * read. Then its element_type_ID, ID and adv_geom_excel_ID serve as keys to load the element type,
 * the simplified geometry rows, the advanced geometry, the conditions of use and the product
 * codes, each through its own class and the same file path. The constructor does this for one
 * plate by id, and GetAll does it for every plate in the table. In both, the plate row must be
 * read before the related loads run, because they depend on its keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using GALDAVO.Data;

namespace GALDAVO.Data
{
    public class Plate
    {

        //***********************************
        //
        // PROPERTIES
        //
        //*****************************************

        #region Properties

        public int ID { get; set; }
        public int datafile_ID { get; set; }
        public string element{ get; set; }
        public int element_type_ID { get; set; }
        public string name { get; set; }
        public string approval { get; set; }
        public int datasheet_pdf_ID { get; set; }
        public int approval_pdf_ID { get; set; }
        public int dop_pdf_ID { get; set; }
        public decimal reduction_density { get; set; }
        public decimal associated_density { get; set; }
        public decimal factor { get; set; }
        public bool simplified_geometry { get; set; }
        public bool advanced_geometry { get; set; }
        public string wood_class_name { get; set; }
        public int wood_class_ID { get; set; }
        public string include_geometry { get; set; }
        /// <summary>
        /// Left at 0 when the column is NULL. It is read but not used as a key here: the simplified
        /// geometry is fetched by ID instead.
        /// </summary>
        public int simpl_geom_excel_ID { get; set; }
        /// <summary>
        /// Also left at 0 when NULL, and that 0 is still passed to the Items_Advanced_Geom
        /// constructor.
        /// </summary>
        public int adv_geom_excel_ID { get; set; }
        public Element_Type Element_type;
        /// <summary>
        /// Filled by Items_Simplified_geom.getAll with this plate's ID, which that method compares
        /// with element_ID.
        /// </summary>
        public List<Items_Simplified_geom> simplified_geom;
        public Items_Advanced_Geom advancedGeom;
        /// <summary>
        /// Initialised to empty lists so they are never null on a Plate built with the
        /// parameterless constructor; the loading code replaces them with whatever the getAll calls
        /// return.
        /// </summary>
        public List<Condition_use> conditions_use = new List<Condition_use>();
        public List<Product_code> products_code = new List<Product_code>();

        #endregion

        //***********************************
        //
        // CONSTRUCTORS
        //
        //*****************************************

        #region Constructors


        public Plate()
        { 
        }


        /// <summary>
        /// Builds one fully loaded plate from the row whose id equals Id. If no row matches, ID and
        /// the other keys stay 0, and the related loads still run with those zeros.
        /// </summary>
        public Plate(int Id, String Filepath)
        {

            string commandText = "select * from Element_3D_Nailing_Plates where id=" + Id.ToString();
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand objCommand = new OleDbCommand(commandText, conn);
            conn.Open();
            try
            {
                OleDbDataReader objReader = objCommand.ExecuteReader();

                while (objReader.Read())
                {
                    this.ID = objReader.GetInt32(objReader.GetOrdinal("ID"));
                    this.datafile_ID = objReader.GetInt32(objReader.GetOrdinal("datafile_ID"));
                    this.element = objReader.GetString(objReader.GetOrdinal("element"));
                    this.element_type_ID = objReader.GetInt32(objReader.GetOrdinal("element_type_ID"));
                    this.name = objReader.GetString(objReader.GetOrdinal("name"));
                    // approval may be NULL and is then set to an empty string, so after a row has
                    // been read, approval is never null.
                    if (!objReader.IsDBNull(objReader.GetOrdinal("approval")))
                    {
                        this.approval = objReader.GetString(objReader.GetOrdinal("approval"));
                    }else{
                        this.approval = "";
                    }
                    // The property datasheet_pdf_ID is read from the column named datsheet_pdf_ID.
                    this.datasheet_pdf_ID = objReader.GetInt32(objReader.GetOrdinal("datsheet_pdf_ID"));
                    this.approval_pdf_ID = objReader.GetInt32(objReader.GetOrdinal("approval_pdf_ID"));
                    this.dop_pdf_ID = objReader.GetInt32(objReader.GetOrdinal("dop_pdf_ID"));
                    this.reduction_density = objReader.GetDecimal(objReader.GetOrdinal("reduction_density"));
                    this.associated_density = objReader.GetDecimal(objReader.GetOrdinal("associated_density"));
                    this.factor = objReader.GetDecimal(objReader.GetOrdinal("factor"));
                    this.simplified_geometry = objReader.GetBoolean(objReader.GetOrdinal("simplified_geometry"));
                    this.advanced_geometry = objReader.GetBoolean(objReader.GetOrdinal("advanced_geometry"));
                    this.wood_class_name = objReader.GetString(objReader.GetOrdinal("wood_class_name"));
                    this.wood_class_ID = objReader.GetInt32(objReader.GetOrdinal("wood_class_ID"));
                    this.include_geometry = objReader.GetString(objReader.GetOrdinal("include_geometry"));
                    // Only these two ID columns and approval are checked for NULL; every other
                    // typed read here throws if its column is NULL.
                    if (!objReader.IsDBNull(objReader.GetOrdinal("simpl_geom_excel_ID")))
                    {
                        this.simpl_geom_excel_ID = objReader.GetInt32(objReader.GetOrdinal("simpl_geom_excel_ID"));
                    }
                    if (!objReader.IsDBNull(objReader.GetOrdinal("adv_geom_excel_ID")))
                    {
                        this.adv_geom_excel_ID = objReader.GetInt32(objReader.GetOrdinal("adv_geom_excel_ID"));
                    }

                }
                // These loads run after the loop, so they use the keys of the last row read. They
                // sit inside the try while this connection is still open, and the getAll methods
                // of Items_Simplified_geom and Product_code open a separate connection of their
                // own.
                this.Element_type = new Element_Type(this.element_type_ID, Filepath);
                this.simplified_geom = Items_Simplified_geom.getAll(this.ID, Filepath);
                this.advancedGeom = new Items_Advanced_Geom(this.adv_geom_excel_ID, Filepath);
                this.conditions_use = Condition_use.getAll(this.ID, Filepath);
                this.products_code = Product_code.getAll(this.ID, Filepath);
                objReader.Close();
            }
            finally
            {
                conn.Close();
            }


        }



        /// <summary>
        /// Returns every plate in the table, each loaded with the same five related objects as in
        /// the constructor. Each row triggers five more loads, so a table of 20 plates leads to 20
        /// × 5 = 100 related calls on top of the one listing query.
        /// </summary>
        internal static List<Plate> GetAll(String Filepath)
        {
            List<Plate> list = new List<Plate>();

            string commandText = "select * from Element_3D_Nailing_Plates";
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand objCommand = new OleDbCommand(commandText, conn);
            conn.Open();
            try
            {
                OleDbDataReader objReader = objCommand.ExecuteReader();



                while (objReader.Read())
                {

                    // The mapping below repeats the constructor's, including the NULL handling for
                    // approval and the two excel IDs, so the two copies must be kept in step.
                    Plate plate = new Plate();
                    plate.ID = objReader.GetInt32(objReader.GetOrdinal("ID"));
                    plate.datafile_ID = objReader.GetInt32(objReader.GetOrdinal("datafile_ID"));
                    plate.element = objReader.GetString(objReader.GetOrdinal("element"));
                    plate.element_type_ID = objReader.GetInt32(objReader.GetOrdinal("element_type_ID"));
                    plate.name = objReader.GetString(objReader.GetOrdinal("name"));
                    if (!objReader.IsDBNull(objReader.GetOrdinal("approval")))
                    {
                        plate.approval = objReader.GetString(objReader.GetOrdinal("approval"));
                    }else{
                        plate.approval = "";
                    }
                    plate.datasheet_pdf_ID = objReader.GetInt32(objReader.GetOrdinal("datsheet_pdf_ID"));
                    plate.approval_pdf_ID = objReader.GetInt32(objReader.GetOrdinal("approval_pdf_ID"));
                    plate.dop_pdf_ID = objReader.GetInt32(objReader.GetOrdinal("dop_pdf_ID"));
                    plate.reduction_density = objReader.GetDecimal(objReader.GetOrdinal("reduction_density"));
                    plate.associated_density = objReader.GetDecimal(objReader.GetOrdinal("associated_density"));
                    plate.factor = objReader.GetDecimal(objReader.GetOrdinal("factor"));
                    plate.simplified_geometry = objReader.GetBoolean(objReader.GetOrdinal("simplified_geometry"));
                    plate.advanced_geometry = objReader.GetBoolean(objReader.GetOrdinal("advanced_geometry"));
                    plate.wood_class_name = objReader.GetString(objReader.GetOrdinal("wood_class_name"));
                    plate.wood_class_ID = objReader.GetInt32(objReader.GetOrdinal("wood_class_ID"));
                    plate.include_geometry = objReader.GetString(objReader.GetOrdinal("include_geometry"));
                    if (!objReader.IsDBNull(objReader.GetOrdinal("simpl_geom_excel_ID")))
                    {
                        plate.simpl_geom_excel_ID = objReader.GetInt32(objReader.GetOrdinal("simpl_geom_excel_ID"));
                    }
                    if (!objReader.IsDBNull(objReader.GetOrdinal("adv_geom_excel_ID")))
                    {
                        plate.adv_geom_excel_ID = objReader.GetInt32(objReader.GetOrdinal("adv_geom_excel_ID"));
                    }
                    // Here the related loads run inside the read loop, once per row, so the outer
                    // reader stays open while the nested lookups run.
                    plate.Element_type = new Element_Type(plate.element_type_ID, Filepath);
                    plate.simplified_geom = Items_Simplified_geom.getAll(plate.ID, Filepath);
                    plate.advancedGeom = new Items_Advanced_Geom(plate.adv_geom_excel_ID, Filepath);
                    plate.conditions_use = Condition_use.getAll(plate.ID, Filepath);
                    plate.products_code = Product_code.getAll(plate.ID, Filepath);
                    list.Add(plate);
                }
            }
            finally
            {
                // Closes the outer connection whether the listing or any nested load threw.
                conn.Close();
            }

            return list;

        }

        #endregion

    }



}
