/*
 * Plain holder for one library group row, with no database access of its own.
 */
using System.Data.OleDb;
using CommonData;
using GALDAVO.Data;
using Helper;


namespace GALDAVO.Data
{
     public class Lib_Group
     {
        public int ID { get; set; }
        public int UserID { get; set; }
        public string Lib_group { get; set; }
        public string Note { get; set; }

        public Lib_Group()
        {

        }
     }
}
