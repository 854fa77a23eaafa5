using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using Helper;

namespace GALDAVO.Data
{
    /// <summary>
    /// Lib data for material beton and timber
    /// </summary>
    public class Lib_C_C
    {
        public int ID { get; set; }

        public int userID { get; set; }
        public string Mat_Group { get; set; }
        public string Category { get; set; }
        public string Standard { get; set; }
        public string Mat { get; set; }
        /// <summary>
        /// young modulus [MPa]
        /// </summary>
        public double E { get; set; }
        /// <summary>
        /// Modulus of rigidity [MPa]
        /// </summary>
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
        /// fck  (20,-) Char value of cylinder pressure strenght of concrete [MPa]
        /// </summary>
        public double fck { get; set; }
        /// <summary>
        /// fck (20,-) cube Char value of cylinder pressure strenght of concrete [MPa]
        /// </summary>
        public double fcu_k { get; set; }
        /// <summary>
        /// fcm (22,-) Average value of cylinder pressure strenght of concrete [MPa]
        /// </summary>
        public double fcm { get; set; }
        /// <summary>
        /// fctm (23,-) concrete [MPa]
        /// </summary>
        public double fctm { get; set; }
        /// <summary>
        /// fctk 0,05 (24,-) concrete [MPa]
        /// </summary>
        public double fctk_005 { get; set; }
        /// <summary>
        /// fctk 0,95 (25,-) concrete [MPa]
        /// </summary>
        public double fctk_095 { get; set; }
        /// <summary>
        /// (26, -) concrete [MPa]
        /// </summary>
        public double Ecm { get; set; }
        public Lib_C_C()
        {

        }
        public Lib_C_C(int Id, string filepath)
        {
        }

        public static List<Lib_C_C> getAll(string Filepath)
        {
            List<Lib_C_C> NewList = new List<Lib_C_C>();
            string Query = "select * from Lib_C_C";
            OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand myCommand = new OleDbCommand(Query, myConnection);
            myConnection.Open();
            try
            {
                OleDbDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    Lib_C_C newOne = new Lib_C_C();
                    newOne.ID = myReader.GetInt32(myReader.GetOrdinal("ID"));
                    newOne.userID = myReader.GetInt32(myReader.GetOrdinal("userID"));
                    newOne.Mat_Group = myReader.GetString(myReader.GetOrdinal("Mat_Group"));
                    newOne.Category = myReader.GetString(myReader.GetOrdinal("Category"));
                    newOne.Standard = myReader.GetString(myReader.GetOrdinal("Standard"));
                    newOne.Mat = myReader.GetString(myReader.GetOrdinal("Mat"));
                    newOne.E = myReader.GetDouble(myReader.GetOrdinal("E"));
                    newOne.G = myReader.GetDouble(myReader.GetOrdinal("G"));
                    newOne.ny = myReader.GetDouble(myReader.GetOrdinal("ny"));
                    newOne.gamma = myReader.GetDouble(myReader.GetOrdinal("gamma"));
                    newOne.alfa = myReader.GetDouble(myReader.GetOrdinal("alfa"));
                    newOne.fck = myReader.GetDouble(myReader.GetOrdinal("fck"));
                    newOne.fcu_k = myReader.GetDouble(myReader.GetOrdinal("fcu_k"));
                    newOne.fcm = myReader.GetDouble(myReader.GetOrdinal("fcm"));
                    newOne.fctm = myReader.GetDouble(myReader.GetOrdinal("fctm"));
                    newOne.fctk_005 = myReader.GetDouble(myReader.GetOrdinal("fctk_0#05"));
                    newOne.fctk_095 = myReader.GetDouble(myReader.GetOrdinal("fctk_0#95"));
                    newOne.Ecm = myReader.GetDouble(myReader.GetOrdinal("Ecm"));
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
