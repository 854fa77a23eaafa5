/*
 * Plain holder of settable properties for one library category row; it has no database access of
 * its own.
 */
using System.Data.OleDb;
using CommonData;
using GALDAVO.Data;
using Helper;

namespace GALDAVO.Data
{
    public class Lib_Category
    {
        public int ID { get; set; }

        public int UserID { get; set; }
        public string Group_name { get; set; }
        public string Lib_category { get; set; }

        public string Lib_Table { get; set; }
        public string Note { get; set; }
        public string Reference { get; set; }
        public Lib_Category()
        {

        }
    }
}
