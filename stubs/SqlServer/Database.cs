// The SQL Server stand-in's engine: T-SQL forms the ERP code sends are rewritten for SQLite, run on
// one shared in-memory database, and the results typed as SQL Server would type them.
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public enum ColumnKind { Int, BigInt, Float, DateTime, Bit, NVarChar }

    public sealed class ResultSet
    {
        public List<string> Names = new List<string>();
        public List<ColumnKind> Kinds = new List<ColumnKind>();
        public List<object[]> Rows = new List<object[]>();
    }

    public sealed class Outcome
    {
        public List<ResultSet> ResultSets = new List<ResultSet>();
        public int RecordsAffected = -1;
    }

    public sealed class Database
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly SqliteConnection _connection;
        private readonly object _lock = new object();

        public Database(IEnumerable<string> scripts)
        {
            _connection = new SqliteConnection("Data Source=:memory:");
            _connection.Open();
            foreach (string script in scripts)
            {
                using var command = _connection.CreateCommand();
                command.CommandText = File.ReadAllText(script);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// All sessions share this one connection behind one lock, so statements run one at a time
        /// and a temporary table or setting made by one client is seen by every client, unlike SQL
        /// Server, where each login has its own session.
        /// </summary>
        public Outcome Execute(string sql, IList<KeyValuePair<string, object>> parameters)
        {
            lock (_lock)
            {
                using var command = _connection.CreateCommand();
                command.CommandText = Rewrite(sql);
                foreach (var p in parameters)
                    command.Parameters.AddWithValue(p.Key.StartsWith("@") ? p.Key : "@" + p.Key, ToSqlite(p.Value));

                var outcome = new Outcome();
                using (var reader = command.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount > 0)
                            outcome.ResultSets.Add(Read(reader));
                    } while (reader.NextResult());
                    outcome.RecordsAffected = reader.RecordsAffected;
                }
                return outcome;
            }
        }

        private static ResultSet Read(SqliteDataReader reader)
        {
            var set = new ResultSet();
            var declared = new string[reader.FieldCount];
            for (int i = 0; i < reader.FieldCount; i++)
            {
                set.Names.Add(reader.GetName(i));
                declared[i] = DeclaredType(reader, i);
            }

            var raw = new List<object[]>();
            while (reader.Read())
            {
                var values = new object[reader.FieldCount];
                reader.GetValues(values);
                raw.Add(values);
            }

            for (int i = 0; i < reader.FieldCount; i++)
                set.Kinds.Add(KindOf(declared[i], raw.Select(r => r[i]).Where(v => v != DBNull.Value)));

            foreach (var values in raw)
                set.Rows.Add(values.Select((v, i) => Convert(v, set.Kinds[i])).ToArray());
            return set;
        }

        /// <summary>
        /// The declared type of a table column the result reads straight from, or null for an
        /// expression.
        /// </summary>
        private static string DeclaredType(SqliteDataReader reader, int ordinal)
        {
            var schema = reader.GetColumnSchema()[ordinal];
            return schema.BaseColumnName != null ? schema.DataTypeName : null;
        }

        private static ColumnKind KindOf(string declared, IEnumerable<object> values)
        {
            string d = declared?.ToUpperInvariant() ?? string.Empty;
            if (d.Contains("DATE") || d.Contains("TIME")) return ColumnKind.DateTime;
            if (d.Contains("BIT") || d.Contains("BOOL")) return ColumnKind.Bit;
            // A column declared INT is sent as int or bigint by the values this result holds,
            // where SQL Server keeps the declared type.
            if (d.Contains("INT"))
                return values.All(v => !(v is long l) || (l >= int.MinValue && l <= int.MaxValue)) ? ColumnKind.Int : ColumnKind.BigInt;
            // DECIMAL, NUMERIC and MONEY columns come back as float here, where SQL Server sends
            // decimal or money values.
            if (d.Contains("REAL") || d.Contains("FLOA") || d.Contains("DOUB") || d.Contains("DEC") || d.Contains("NUM") || d.Contains("MONEY"))
                return ColumnKind.Float;
            if (d.Length > 0) return ColumnKind.NVarChar;

            var list = values.ToList();
            if (list.Count == 0 || list.Any(v => v is string || v is byte[])) return ColumnKind.NVarChar;
            if (list.Any(v => v is double)) return ColumnKind.Float;
            return list.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? ColumnKind.Int : ColumnKind.BigInt;
        }

        private static object Convert(object value, ColumnKind kind)
        {
            if (value == null || value == DBNull.Value) return null;
            switch (kind)
            {
                case ColumnKind.Int:
                case ColumnKind.BigInt:
                case ColumnKind.Bit:
                    if (value is long) return value;
                    if (value is double dd) return (long)dd;
                    return long.TryParse(value.ToString(), NumberStyles.Integer, Inv, out long l) ? l : null;
                case ColumnKind.Float:
                    if (value is double) return value;
                    if (value is long ll) return (double)ll;
                    return double.TryParse(value.ToString(), NumberStyles.Float, Inv, out double d) ? d : null;
                case ColumnKind.DateTime:
                    return DateTime.TryParse(value.ToString(), Inv, DateTimeStyles.None, out DateTime t) ? t : null;
                default:
                    return value is double f ? f.ToString("R", Inv) : System.Convert.ToString(value, Inv);
            }
        }

        private static object ToSqlite(object value)
        {
            switch (value)
            {
                case null: return DBNull.Value;
                case DateTime t: return t.ToString("yyyy-MM-dd HH:mm:ss", Inv);
                case decimal m: return (double)m;
                case bool b: return b ? 1L : 0L;
                case Guid g: return g.ToString();
                default: return value;
            }
        }

        private static readonly string[] Dmy103 =
        {
            "d.M.yyyy", "d/M/yyyy", "d.M.yyyy H:mm:ss", "d/M/yyyy H:mm:ss", "d.M.yyyy H:mm", "d/M/yyyy H:mm"
        };

        /// <summary>
        /// Rewrites the T-SQL forms the ERP code sends into SQLite's. Dates are stored as
        /// 'yyyy-MM-dd HH:mm:ss' text, so they compare in order.
        /// </summary>
        public static string Rewrite(string sql)
        {
            sql = Regex.Replace(sql, @"^\s*;\s*WITH\b", "WITH", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bNETSIS\s*\.\.\s*", string.Empty, RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bWITH\s*\(\s*NOLOCK\s*\)", string.Empty, RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bCONVERT\s*\(\s*datetime\s*,\s*'([^']*)'\s*,\s*103\s*\)", m =>
                DateTime.TryParseExact(m.Groups[1].Value.Trim(), Dmy103, Inv, DateTimeStyles.None, out DateTime t)
                    ? "'" + t.ToString("yyyy-MM-dd HH:mm:ss", Inv) + "'"
                    : m.Value, RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bCONVERT\s*\(\s*DATE\s*,\s*GETDATE\s*\(\s*\)\s*\)", "datetime(date('now','localtime'))", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);

            // Only a TOP right after the statement's opening SELECT becomes LIMIT; a TOP in a
            // subquery or after DISTINCT passes through unchanged and fails in SQLite, where SQL
            // Server accepts both.
            var top = Regex.Match(sql, @"^(\s*SELECT\s+)TOP\s*\(?\s*(\d+)\s*\)?\s+", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = top.Groups[1].Value + sql.Substring(top.Length).TrimEnd().TrimEnd(';') + " LIMIT " + top.Groups[2].Value;
            return sql;
        }
    }
}
