// Stand-in for System.Data.OleDb with the Microsoft Jet 4.0 provider, which exists on 32-bit Windows only.
// The Access databases the program ships are SQLite files: the connection opens the connection string's
// "Data Source" through System.Data.SQLite and hands the SQL on. Only the members the suite calls are here.
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;

namespace System.Data.OleDb
{
    public enum OleDbType { Integer, LongVarChar, Boolean }

    public class OleDbConnection
    {
        internal readonly SQLiteConnection connection;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder jet = new DbConnectionStringBuilder { ConnectionString = connectionString };
            connection = new SQLiteConnection("Data Source=" + jet["Data Source"] + ";FailIfMissing=True");
        }

        public void Open() { connection.Open(); }
        public void Close() { connection.Close(); }
    }

    public class OleDbParameter
    {
        public string ParameterName;
        public object Value;
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter Add(string name, OleDbType type, int size = 0)
        {
            OleDbParameter parameter = new OleDbParameter { ParameterName = name };
            Add(parameter);
            return parameter;
        }
    }

    public class OleDbCommand : IDisposable
    {
        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public OleDbCommand() { }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        private SQLiteCommand Build()
        {
            SQLiteCommand command = new SQLiteCommand(CommandText, Connection.connection);
            foreach (OleDbParameter parameter in Parameters)
                command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value);
            return command;
        }

        public void Prepare() { }
        public OleDbDataReader ExecuteReader() { return new OleDbDataReader(Build().ExecuteReader()); }
        public int ExecuteNonQuery() { return Build().ExecuteNonQuery(); }
        public void Dispose() { }
    }

    // Jet's typed getters read Number, Currency and Yes/No columns; SQLite keeps such values as INTEGER or REAL.
    public class OleDbDataReader
    {
        private readonly SQLiteDataReader reader;

        internal OleDbDataReader(SQLiteDataReader reader) { this.reader = reader; }

        public bool Read() { return reader.Read(); }
        public void Close() { reader.Close(); }
        public int GetOrdinal(string name) { return reader.GetOrdinal(name); }
        public bool IsDBNull(int i) { return reader.IsDBNull(i); }
        public string GetString(int i) { return Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture); }
        public int GetInt32(int i) { return Convert.ToInt32(reader.GetValue(i), CultureInfo.InvariantCulture); }
        public double GetDouble(int i) { return Convert.ToDouble(reader.GetValue(i), CultureInfo.InvariantCulture); }
        public decimal GetDecimal(int i) { return Convert.ToDecimal(reader.GetValue(i), CultureInfo.InvariantCulture); }
        public bool GetBoolean(int i) { return Convert.ToBoolean(reader.GetValue(i), CultureInfo.InvariantCulture); }
    }
}
