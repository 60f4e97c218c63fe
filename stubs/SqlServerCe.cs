// Stand-in for SQL Server Compact's ADO.NET provider (System.Data.SqlServerCe), whose engine runs on
// Windows only. It holds just the members that src/ calls and hands every statement on to SQLite
// through Mono.Data.Sqlite, so the queries run for real on a database file.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A connection to a database file, given as "Data Source=&lt;file&gt;".
    /// </summary>
    public class SqlCeConnection
    {
        internal readonly SqliteConnection Connection;

        public SqlCeConnection(string connectionString)
        {
            Connection = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            Connection.Open();
        }
    }

    /// <summary>
    /// The parameters of a <see cref="SqlCeCommand"/>.
    /// </summary>
    public class SqlCeParameterCollection
    {
        private readonly SqliteCommand command;

        internal SqlCeParameterCollection(SqliteCommand command)
        {
            this.command = command;
        }

        public void AddWithValue(string parameterName, object value)
        {
            command.Parameters.AddWithValue(parameterName, value);
        }
    }

    /// <summary>
    /// An SQL statement run on a <see cref="SqlCeConnection"/>.
    /// </summary>
    public class SqlCeCommand : IDisposable
    {
        private readonly SqliteCommand command;
        private readonly SqlCeParameterCollection parameters;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            command = new SqliteCommand(commandText, connection.Connection);
            parameters = new SqlCeParameterCollection(command);
        }

        public SqlCeParameterCollection Parameters
        {
            get { return parameters; }
        }

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(command.ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }

        public void Dispose()
        {
            command.Dispose();
        }
    }

    /// <summary>
    /// Reads the rows of a query. SQLite holds every integer as 64 bits; like SQL Server Compact's
    /// int columns and COUNT results, such a value is given as an <see cref="int"/>. As on SQL Server
    /// Compact, reading a value where there is no current row throws.
    /// </summary>
    public class SqlCeDataReader : IDataReader
    {
        private readonly IDataReader reader;
        private bool onRow;

        internal SqlCeDataReader(IDataReader reader)
        {
            this.reader = reader;
        }

        public bool Read()
        {
            onRow = reader.Read();
            return onRow;
        }

        public bool IsDBNull(int i)
        {
            if (!onRow)
                throw new InvalidOperationException("No data exists for the row/column.");
            return reader.IsDBNull(i);
        }

        public object GetValue(int i)
        {
            object value = IsDBNull(i) ? DBNull.Value : reader.GetValue(i);
            return value is long ? Convert.ToInt32(value) : value;
        }

        public int GetInt32(int i) { return Convert.ToInt32(GetValue(i)); }
        public void Dispose() { reader.Dispose(); }
        public int GetOrdinal(string name) { return reader.GetOrdinal(name); }
        public string GetString(int i) { return (string)GetValue(i); }
        public double GetDouble(int i) { return Convert.ToDouble(GetValue(i)); }
        public object this[int i] { get { return GetValue(i); } }
        public object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public int FieldCount { get { return reader.FieldCount; } }
        public string GetName(int i) { return reader.GetName(i); }
        public int Depth { get { return reader.Depth; } }
        public bool IsClosed { get { return reader.IsClosed; } }
        public int RecordsAffected { get { return reader.RecordsAffected; } }
        public void Close() { reader.Close(); }
        public bool NextResult() { return reader.NextResult(); }
        public DataTable GetSchemaTable() { return reader.GetSchemaTable(); }
        public bool GetBoolean(int i) { return reader.GetBoolean(i); }
        public byte GetByte(int i) { return reader.GetByte(i); }
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferOffset, int length) { return reader.GetBytes(i, fieldOffset, buffer, bufferOffset, length); }
        public char GetChar(int i) { return reader.GetChar(i); }
        public long GetChars(int i, long fieldOffset, char[] buffer, int bufferOffset, int length) { return reader.GetChars(i, fieldOffset, buffer, bufferOffset, length); }
        public IDataReader GetData(int i) { return reader.GetData(i); }
        public string GetDataTypeName(int i) { return reader.GetDataTypeName(i); }
        public DateTime GetDateTime(int i) { return reader.GetDateTime(i); }
        public decimal GetDecimal(int i) { return reader.GetDecimal(i); }
        public Type GetFieldType(int i) { return reader.GetFieldType(i); }
        public float GetFloat(int i) { return reader.GetFloat(i); }
        public Guid GetGuid(int i) { return reader.GetGuid(i); }
        public short GetInt16(int i) { return reader.GetInt16(i); }
        public long GetInt64(int i) { return reader.GetInt64(i); }
        public int GetValues(object[] values) { return reader.GetValues(values); }
    }
}
