/*
 * Reads rows of the HelpItems table from a Jet OLE DB database file into a list, copying the ID,
 * wordID, NP and Screws columns by name and closing the connection in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;


namespace GALDAVO.Data
{
    public class HelpItems
    {
        public HelpItems() { }

        public int WordID { get; set; }

        public int ID { get; set; }
        public bool NP { get; set; }
        public bool Screws { get; set; }
        /// <summary>
        /// GetAll never assigns this, so items it returns carry a null Filepath.
        /// </summary>
        public string Filepath { get; set; }
        /// <param name="Filepath">Cesta k databazi</param>
        public static List<HelpItems> GetAll(string Filepath)
        {
            List<HelpItems> NewList = new List<HelpItems>();
            // No filter, so the list holds every row in reader order, or is empty for an empty
            // table.
            string Query = "select * from HelpItems";
            OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand myCommand = new OleDbCommand(Query, myConnection);
            myConnection.Open();
            try
            {
                OleDbDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    HelpItems newOne = new HelpItems();
                    newOne.ID = myReader.GetInt32(myReader.GetOrdinal("ID"));
                    newOne.WordID = myReader.GetInt32(myReader.GetOrdinal("wordID"));
                    // NP and Screws must be non-null yes/no columns, since GetBoolean throws on
                    // DBNull.
                    newOne.NP = myReader.GetBoolean(myReader.GetOrdinal("NP"));
                    newOne.Screws = myReader.GetBoolean(myReader.GetOrdinal("Screws"));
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
