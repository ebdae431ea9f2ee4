// Stand-in for the OLE DB providers behind System.Data.OleDb (Jet for an Access file, sqloledb for
// SQL Server), which Mono leaves unimplemented. Compiled into the program on builds that aren't on
// Windows, these classes take the place of System.Data's own (CS0436) and hand the queries to SQLite
// through Mono.Data.Sqlite. Jet's "Data Source" or SQL Server's "database" names the SQLite file,
// which must exist; server, user, password and Integrated Security are accepted and not checked.
using System.Collections;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal readonly SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder teile = new DbConnectionStringBuilder();
            teile.ConnectionString = connectionString;
            object datei;
            if (!teile.TryGetValue("Data Source", out datei))
            {
                teile.TryGetValue("database", out datei);
            }
            Sqlite = new SqliteConnection(string.Format("Data Source={0};FailIfMissing=True", datei));
        }

        public ConnectionState State
        {
            get { return Sqlite.State; }
        }

        public void Open()
        {
            Sqlite.Open();
        }

        public void Close()
        {
            Sqlite.Close();
        }
    }

    public class OleDbCommand : IDisposable
    {
        private readonly SqliteCommand befehl;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            befehl = new SqliteCommand(NachSqlite(cmdText), connection.Sqlite);
        }

        /// <summary>
        /// What Jet and SQL Server take and SQLite lacks: the date literals #yyyy/MM/dd# and
        /// 'dd/MM/yyyy' become 'yyyy-MM-dd' as Datum holds it, + outside quotes joins strings, and
        /// left() and right() become substr().
        /// </summary>
        internal static string NachSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"#(\d{4})/(\d{2})/(\d{2})#", "'$1-$2-$3'");
            sql = Regex.Replace(sql, @"'(\d{2})/(\d{2})/(\d{4})'", "'$3-$2-$1'");
            sql = Regex.Replace(sql, @"'[^']*'|\+", m => m.Value == "+" ? "||" : m.Value);
            sql = Regex.Replace(sql, @"\bright\(([^,()]*),(\d+)\)", "substr($1,-$2)", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\bleft\(([^,()]*),(\d+)\)", "substr($1,1,$2)", RegexOptions.IgnoreCase);
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(befehl.ExecuteReader());
        }

        public void Dispose()
        {
            befehl.Dispose();
        }
    }

    /// <summary>
    /// Passes every member on to SQLite's reader, so that DataTable.Load reads it.
    /// </summary>
    public class OleDbDataReader : DbDataReader
    {
        private readonly DbDataReader r;

        internal OleDbDataReader(DbDataReader reader)
        {
            r = reader;
        }

        public override int Depth { get { return r.Depth; } }
        public override int FieldCount { get { return r.FieldCount; } }
        public override bool HasRows { get { return r.HasRows; } }
        public override bool IsClosed { get { return r.IsClosed; } }
        public override int RecordsAffected { get { return r.RecordsAffected; } }
        public override object this[int i] { get { return r[i]; } }
        public override object this[string name] { get { return r[name]; } }
        public override void Close() { r.Close(); }
        public override DataTable GetSchemaTable() { return r.GetSchemaTable(); }
        public override bool NextResult() { return r.NextResult(); }
        public override bool Read() { return r.Read(); }
        public override IEnumerator GetEnumerator() { return r.GetEnumerator(); }
        public override string GetName(int i) { return r.GetName(i); }
        public override int GetOrdinal(string name) { return r.GetOrdinal(name); }
        public override string GetDataTypeName(int i) { return r.GetDataTypeName(i); }
        public override Type GetFieldType(int i) { return r.GetFieldType(i); }
        public override object GetValue(int i) { return r.GetValue(i); }
        public override int GetValues(object[] values) { return r.GetValues(values); }
        public override bool IsDBNull(int i) { return r.IsDBNull(i); }
        public override bool GetBoolean(int i) { return r.GetBoolean(i); }
        public override byte GetByte(int i) { return r.GetByte(i); }
        public override long GetBytes(int i, long o, byte[] b, int bo, int n) { return r.GetBytes(i, o, b, bo, n); }
        public override char GetChar(int i) { return r.GetChar(i); }
        public override long GetChars(int i, long o, char[] b, int bo, int n) { return r.GetChars(i, o, b, bo, n); }
        public override DateTime GetDateTime(int i) { return r.GetDateTime(i); }
        public override decimal GetDecimal(int i) { return r.GetDecimal(i); }
        public override double GetDouble(int i) { return r.GetDouble(i); }
        public override float GetFloat(int i) { return r.GetFloat(i); }
        public override Guid GetGuid(int i) { return r.GetGuid(i); }
        public override short GetInt16(int i) { return r.GetInt16(i); }
        public override int GetInt32(int i) { return r.GetInt32(i); }
        public override long GetInt64(int i) { return r.GetInt64(i); }
        public override string GetString(int i) { return r.GetString(i); }
    }
}
