// Stand-in for the Oracle client (Oracle.ManagedDataAccess.Client): no Oracle server can run
// here, so these types derive from Microsoft.Data.Sqlite and run their SQL on SQLite. Only the
// members that GARRAVEX.DataHelper, its tests and its example call are here.
using System.Collections;
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace Oracle.ManagedDataAccess.Client
{
    /// <summary>
    /// The Oracle types that callers name; SQLite takes its type from the value.
    /// </summary>
    public enum OracleDbType
    {
        Int32,
        Varchar2,
        RefCursor
    }

    /// <summary>
    /// A SQLite connection under the Oracle name.
    /// </summary>
    public class OracleConnection : SqliteConnection
    {
        public OracleConnection(string connectionString) : base(connectionString)
        {
        }
    }

    /// <summary>
    /// A SQLite command whose reader comes as an OracleDataReader.
    /// </summary>
    public class OracleCommand : SqliteCommand
    {
        public new OracleDataReader ExecuteReader(CommandBehavior behavior = CommandBehavior.Default)
        {
            return new OracleDataReader(base.ExecuteReader(behavior));
        }
    }

    /// <summary>
    /// A SQLite parameter with an Oracle type; its Direction keeps Output, which SQLite refuses.
    /// </summary>
    public class OracleParameter : SqliteParameter
    {
        private ParameterDirection direction = ParameterDirection.Input;

        public OracleDbType OracleDbType
        {
            get;
            set;
        }

        public override ParameterDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }
    }

    /// <summary>
    /// Passes each call on to the SQLite reader it wraps.
    /// </summary>
    public class OracleDataReader : DbDataReader
    {
        private readonly SqliteDataReader reader;

        public OracleDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public override object this[int ordinal] => reader[ordinal];
        public override object this[string name] => reader[name];
        public override int Depth => reader.Depth;
        public override int FieldCount => reader.FieldCount;
        public override bool HasRows => reader.HasRows;
        public override bool IsClosed => reader.IsClosed;
        public override int RecordsAffected => reader.RecordsAffected;
        public override void Close() => reader.Close();
        public override bool GetBoolean(int ordinal) => reader.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => reader.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => reader.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => reader.GetDataTypeName(ordinal);
        public override System.DateTime GetDateTime(int ordinal) => reader.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => reader.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => reader.GetDouble(ordinal);
        public override IEnumerator GetEnumerator() => reader.GetEnumerator();
        public override System.Type GetFieldType(int ordinal) => reader.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => reader.GetFloat(ordinal);
        public override System.Guid GetGuid(int ordinal) => reader.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => reader.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => reader.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => reader.GetInt64(ordinal);
        public override string GetName(int ordinal) => reader.GetName(ordinal);
        public override int GetOrdinal(string name) => reader.GetOrdinal(name);
        public override DataTable GetSchemaTable() => reader.GetSchemaTable();
        public override string GetString(int ordinal) => reader.GetString(ordinal);
        public override object GetValue(int ordinal) => reader.GetValue(ordinal);
        public override int GetValues(object[] values) => reader.GetValues(values);
        public override bool IsDBNull(int ordinal) => reader.IsDBNull(ordinal);
        public override bool NextResult() => reader.NextResult();
        public override bool Read() => reader.Read();
    }
}
