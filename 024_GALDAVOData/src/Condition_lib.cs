/*
 * Maps rows of the Condition_lib table in a Jet OLE DB database file to objects. The constructor
 * fills one instance by its ID, and getAll returns every row tied to a given cond_use_ID. Both
 * paths open their own connection from the file path, run one query, copy six columns by name with
 * typed getters and close the connection in a finally block. Condition_use calls getAll once per
 * Condition_use row to fill its conditions_lib list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using CommonData;
using Helper;

namespace GALDAVO.Data
{
    public class Condition_lib
    {
        public int ID { get; set; }
        public int cond_use_ID { get; set; }
        public string type { get; set; }
        public string select_table { get; set; }
        public int select_ID { get; set; }
        public Boolean select_all { get; set; }
        public Condition_lib()
        {

        }
        /// <summary>
        /// Fills this instance from the row whose id equals Id. With no matching row every property
        /// keeps its default (0, null, false), and if several rows matched, the last one read would
        /// be kept because each pass overwrites the same properties.
        /// </summary>
        public Condition_lib(int Id, string Filepath)
        {
            string Query = "select * from Condition_lib where id=" + Id.ToString();
            if (Query == null)
                Query = "";
            OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand myCommand = new OleDbCommand(Query, myConnection);
            // Open comes before the try, so the finally only runs once Open has succeeded.
            myConnection.Open();
            try
            {
                OleDbDataReader myReader = myCommand.ExecuteReader();

                while (myReader.Read())
                {
                    ID = myReader.GetInt32(myReader.GetOrdinal("ID"));
                    cond_use_ID = myReader.GetInt32(myReader.GetOrdinal("cond_use_ID"));
                    // GetString and GetBoolean do no conversion and throw on DBNull, so type and
                    // select_table must hold text and select_all a yes/no value.
                    type = myReader.GetString(myReader.GetOrdinal("type"));
                    select_table = myReader.GetString(myReader.GetOrdinal("select_table"));
                    select_ID = myReader.GetInt32(myReader.GetOrdinal("select_ID"));
                    select_all = myReader.GetBoolean(myReader.GetOrdinal("select_all"));
                }
                myReader.Close();
            }
            finally
            {
                myConnection.Close();
            }
        }
        /// <summary>
        /// Builds one new object per row whose cond_use_ID equals Id, in reader order; no match
        /// gives an empty list, not null.
        /// </summary>
        internal static List<Condition_lib> getAll(int Id, string Filepath)
        {
            List<Condition_lib> NewList = new List<Condition_lib>();
            string Query = "select * from Condition_lib where cond_use_ID=" + Id.ToString();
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
                    Condition_lib New = new Condition_lib();
                    New.ID = myReader.GetInt32(myReader.GetOrdinal("ID"));
                    New.cond_use_ID = myReader.GetInt32(myReader.GetOrdinal("cond_use_ID"));
                    New.type = myReader.GetString(myReader.GetOrdinal("type"));
                    New.select_table = myReader.GetString(myReader.GetOrdinal("select_table"));
                    New.select_ID = myReader.GetInt32(myReader.GetOrdinal("select_ID"));
                    New.select_all = myReader.GetBoolean(myReader.GetOrdinal("select_all"));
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
