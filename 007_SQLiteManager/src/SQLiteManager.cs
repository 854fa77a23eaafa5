#region

using System;
using System.Data;
using System.Data.SQLite;

#endregion

namespace SQLiteManager
{
    /// <summary>
    /// Class used for  communicating with a SQLite database 
    /// </summary>
    public class SQLiteManager
    {
        //The string containg the cpnnectionstring
        private readonly string connectionString;
        //The connection
        private SQLiteConnection myconnection;
        //The command
        private SQLiteCommand command;
        //The datareader
        private SQLiteDataReader sqReader;

        //Creates a manager for a database with the specified name and version
        public SQLiteManager(string dbName, string version)
        {
            //Sets the connection string
            connectionString = "Data Source=" + dbName + ";Version=" + version + ";";            
        }

        //Creates a sql command and initiates a datareader from the sql
        public void SqReaderInit(string sql)
        {
            try
            {
                if (sqReader != null)
                    sqReader.Close();
                if (myconnection != null)
                    myconnection.Close();
                myconnection = new SQLiteConnection(connectionString);
                myconnection.Open();
                command = new SQLiteCommand(sql, myconnection);
                sqReader = command.ExecuteReader();
            }
            catch (Exception ex)
            {
                if (myconnection != null)
                    myconnection.Close();
                throw ex;
            }
        }


        //Creates a sql command and prepares it for inserting values
        public void SqInsertInit(string sql)
        {
            try
            {
                myconnection = new SQLiteConnection(connectionString);
                myconnection.Open();
                command = new SQLiteCommand(sql, myconnection);
                command.Prepare();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Inserts a string value to the specified parameter
        public void sqInsertString(String param, string value)
        {
            command.Parameters.AddWithValue("@" + param, value);
        }

        //Inserts a int value to the specified parameter
        public void sqInsertInt(String param, int value)
        {
            command.Parameters.AddWithValue("@" + param, value);
        }

        //Inserts an image as byte[] to the specified parameter 
        public void sqInsertImage(string param, byte[] value)
        {
            if (value == null)
            {
                value = new byte[1];
            }
            command.Parameters.Add("@" + param, DbType.Binary, value.Length);
            command.Parameters["@" + param].Value = value;
        }

        //Reads the next line of the database
        public bool ReadNextLine()
        {
            return sqReader.Read();
        }

        //Executes the insert command
        public void sqInsertExecute()
        {
            try
            {                
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }        

        //Returns the int value from the field in the current line,
        public int ReadInt(string field)
        {
            return sqReader.GetInt32(sqReader.GetOrdinal(field));
        }

        //Returns the string value from the field in the current line,
        public string ReadString(string field)
        {
            if (!sqReader.IsDBNull(sqReader.GetOrdinal(field)))
                return sqReader.GetString(sqReader.GetOrdinal(field));
            return "";
        }

        //Returns the image as a byte[] from the field in the current line,
        public byte[] ReadByte(string field)
        {
            return (byte[]) sqReader[field];

        }     

        //Returns the bool value from the field in the current line,
        public bool ReadBoolean(string field)
        {
            return sqReader.GetBoolean(sqReader.GetOrdinal(field));
        }           

        //Closes all the connections
        public void Close()
        {
            if(sqReader != null)
                sqReader.Close();
            command.Dispose();
            myconnection.Close();  
        }
    }
}
