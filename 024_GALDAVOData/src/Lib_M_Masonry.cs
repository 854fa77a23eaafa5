/*
 * Reads masonry material rows from the Lib_M_Masonry table of a Jet OLE DB database file. The
 * constructor reads one row by ID and getAll reads the whole table. Both copy the same 29 columns
 * by name, the text ones with GetString and the numbers with GetDouble, with no null handling, and
 * close the connection in a finally block. The two copy blocks are separate, so a column added to
 * the class must be read in both.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using Helper;

namespace GALDAVO.Data
{
    public class Lib_M_Masonry
    {
        public int UserID { get; set; }
        public int ID { get; set; }
        public string Mat_Group { get; set; }
        public string Category { get; set; }
        public string Standard { get; set; }
        public string Mat { get; set; }
        public double E { get; set; }
        public double G { get; set; }
        /// <summary>
        /// poisson constatnt  
        /// </summary>
        public double ny { get; set; }
        /// <summary>
        /// specifik volume weigth [kg/m3] 
        /// </summary>
        public double gamma { get; set; }
        /// <summary>
        /// Coefficient of temperature strain [1/’C]
        /// </summary>
        public double alfa { get; set; }
        /// <summary>
        /// gammaM and the class and joint strings after it come from columns of the same names; the
        /// text ones must be non-null or GetString throws.
        /// </summary>
        public double gammaM { get; set; }
        public string Masonry_Type { get; set; }
        public string Brickwork_Class { get; set; }
        public string Mortar_Class { get; set; }
        public string Rigidity_Class { get; set; }
        public string Bed_Joint { get; set; }
        public string Mortar_Joint { get; set; }
        /// <summary>
        /// GetDouble does no conversion, so each of these columns must be a non-null double field,
        /// not an integer or decimal one.
        /// </summary>
        public double g_t_ratio { get; set; }
        public double pd { get; set; }
        public double fm { get; set; }
        public double fb { get; set; }
        public double K { get; set; }
        public double fk { get; set; }
        public double fvko { get; set; }
        public double fvk { get; set; }
        public double fxk1 { get; set; }
        public double fxk2 { get; set; }
        public double phi { get; set; }
        /// <summary>
        /// Leaves numbers at 0 and strings at null; getAll starts from this before copying a row
        /// in, and the ID constructor keeps it when no row matches.
        /// </summary>
        public Lib_M_Masonry()
        {

        }
        /// <summary>
        /// Fills this instance from the row whose ID equals Id. If no row matches, every property
        /// keeps its default; a second matching row would overwrite the first.
        /// </summary>
        public Lib_M_Masonry(int Id, string Filepath)
        {
            string Query = "select * from Lib_M_Masonry where ID=" + Id.ToString();
            if (Query == null)
                Query = "";
            OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand myCommand = new OleDbCommand(Query, myConnection);
            // Open comes before the try, so a failed Open throws straight to the caller with
            // nothing to close.
            myConnection.Open();
            try
            {
                OleDbDataReader myReader = myCommand.ExecuteReader();

                while (myReader.Read())
                {
                    // Each column is looked up by name on every read. GetOrdinal throws if the
                    // table has no such column, so renaming a column in the database breaks both
                    // readers here.
                    ID = myReader.GetInt32(myReader.GetOrdinal("ID"));
                    UserID = myReader.GetInt32(myReader.GetOrdinal("UserID"));
                    Mat_Group = myReader.GetString(myReader.GetOrdinal("Mat_Group"));
                    Category = myReader.GetString(myReader.GetOrdinal("Category"));
                    Standard = myReader.GetString(myReader.GetOrdinal("Standard"));
                    Mat = myReader.GetString(myReader.GetOrdinal("Mat"));
                    E = myReader.GetDouble(myReader.GetOrdinal("E"));
                    G = myReader.GetDouble(myReader.GetOrdinal("G"));
                    ny = myReader.GetDouble(myReader.GetOrdinal("ny"));
                    gamma = myReader.GetDouble(myReader.GetOrdinal("gamma"));
                    alfa = myReader.GetDouble(myReader.GetOrdinal("alfa"));
                    gammaM = myReader.GetDouble(myReader.GetOrdinal("gammaM"));
                    Masonry_Type = myReader.GetString(myReader.GetOrdinal("Masonry_Type"));
                    Brickwork_Class = myReader.GetString(myReader.GetOrdinal("Brickwork_Class"));
                    Mortar_Class = myReader.GetString(myReader.GetOrdinal("Mortar_Class"));
                    Rigidity_Class = myReader.GetString(myReader.GetOrdinal("Rigidity_Class"));
                    Bed_Joint = myReader.GetString(myReader.GetOrdinal("Bed_Joint"));
                    Mortar_Joint = myReader.GetString(myReader.GetOrdinal("Mortar_Joint"));
                    g_t_ratio = myReader.GetDouble(myReader.GetOrdinal("g_t_ratio"));
                    pd = myReader.GetDouble(myReader.GetOrdinal("pd"));
                    fm = myReader.GetDouble(myReader.GetOrdinal("fm"));
                    fb = myReader.GetDouble(myReader.GetOrdinal("fb"));
                    K = myReader.GetDouble(myReader.GetOrdinal("K"));
                    fk = myReader.GetDouble(myReader.GetOrdinal("fk"));
                    fvko = myReader.GetDouble(myReader.GetOrdinal("fvko"));
                    fvk = myReader.GetDouble(myReader.GetOrdinal("fvk"));
                    fxk1 = myReader.GetDouble(myReader.GetOrdinal("fxk1"));
                    fxk2 = myReader.GetDouble(myReader.GetOrdinal("fxk2"));
                    phi = myReader.GetDouble(myReader.GetOrdinal("phi"));
                }
                myReader.Close();
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Returns every row as a new object in reader order; an empty table gives an empty list
        /// rather than null, and a null in any column stops the whole load with an exception.
        /// </summary>
        public static List<Lib_M_Masonry> getAll(string Filepath)
        {
            List<Lib_M_Masonry> NewList = new List<Lib_M_Masonry>();
            string Query = "select * from Lib_M_Masonry";
            OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand myCommand = new OleDbCommand(Query, myConnection);
            myConnection.Open();
            try
            {
                OleDbDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    Lib_M_Masonry newOne = new Lib_M_Masonry();
                    newOne.ID = myReader.GetInt32(myReader.GetOrdinal("ID"));
                    newOne.UserID = myReader.GetInt32(myReader.GetOrdinal("UserID"));
                    newOne.Mat_Group = myReader.GetString(myReader.GetOrdinal("Mat_Group"));
                    newOne.Category = myReader.GetString(myReader.GetOrdinal("Category"));
                    newOne.Standard = myReader.GetString(myReader.GetOrdinal("Standard"));
                    newOne.Mat = myReader.GetString(myReader.GetOrdinal("Mat"));
                    newOne.E = myReader.GetDouble(myReader.GetOrdinal("E"));
                    newOne.G = myReader.GetDouble(myReader.GetOrdinal("G"));
                    newOne.ny = myReader.GetDouble(myReader.GetOrdinal("ny"));
                    newOne.gamma = myReader.GetDouble(myReader.GetOrdinal("gamma"));
                    newOne.alfa = myReader.GetDouble(myReader.GetOrdinal("alfa"));
                    newOne.gammaM = myReader.GetDouble(myReader.GetOrdinal("gammaM"));
                    newOne.Masonry_Type = myReader.GetString(myReader.GetOrdinal("Masonry_Type"));
                    newOne.Brickwork_Class = myReader.GetString(myReader.GetOrdinal("Brickwork_Class"));
                    newOne.Mortar_Class = myReader.GetString(myReader.GetOrdinal("Mortar_Class"));
                    newOne.Rigidity_Class = myReader.GetString(myReader.GetOrdinal("Rigidity_Class"));
                    newOne.Bed_Joint = myReader.GetString(myReader.GetOrdinal("Bed_Joint"));
                    newOne.Mortar_Joint = myReader.GetString(myReader.GetOrdinal("Mortar_Joint"));
                    newOne.g_t_ratio = myReader.GetDouble(myReader.GetOrdinal("g_t_ratio"));
                    newOne.pd = myReader.GetDouble(myReader.GetOrdinal("pd"));
                    newOne.fm = myReader.GetDouble(myReader.GetOrdinal("fm"));
                    newOne.fb = myReader.GetDouble(myReader.GetOrdinal("fb"));
                    newOne.K = myReader.GetDouble(myReader.GetOrdinal("K"));
                    newOne.fk = myReader.GetDouble(myReader.GetOrdinal("fk"));
                    newOne.fvko = myReader.GetDouble(myReader.GetOrdinal("fvko"));
                    newOne.fvk = myReader.GetDouble(myReader.GetOrdinal("fvk"));
                    newOne.fxk1 = myReader.GetDouble(myReader.GetOrdinal("fxk1"));
                    newOne.fxk2 = myReader.GetDouble(myReader.GetOrdinal("fxk2"));
                    newOne.phi = myReader.GetDouble(myReader.GetOrdinal("phi"));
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
