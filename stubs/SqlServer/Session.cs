// Stands in for Microsoft SQL Server: one client session, which runs T-SQL on SQLite, one SQLite
// file per database in the data folder. Only the T-SQL that this project sends and SQLite does not
// speak is translated: top(n), getdate(), LIKE with SQL Server's patterns, use, backup, restore,
// alter database ... set offline/online and sys.databases; the text columns that create table
// declares compare without regard to case, as in SQL Server's default collation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    enum ColumnType { Int, BigInt, Float, DateTime, NVarChar }

    /// <summary>What one statement gave: a result set, a row count, or neither.</summary>
    class StatementResult
    {
        public string[] Names;
        public ColumnType[] Types;
        public List<object[]> Rows;
        public byte Command;       // SQL Server's token for the statement kind, as DONE reports it
        public long? RowCount;
    }

    class Session
    {
        const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant;
        const string DbName = @"(?:\[((?:[^\]]|\]\])+)\]|([\w$#@]+))";
        static readonly Regex UseDb = new Regex(@"^use\s+" + DbName + "$", Options);
        static readonly Regex BackupDb = new Regex(@"^backup\s+database\s+" + DbName + @"\s+to\s+disk\s*=\s*'((?:[^']|'')*)'(\s+with\s+init)?$", Options);
        static readonly Regex RestoreDb = new Regex(@"^restore\s+database\s+" + DbName + @"\s+from\s+disk\s*=\s*'((?:[^']|'')*)'(\s+with\s+replace)?$", Options);
        static readonly Regex AlterDbState = new Regex(@"^alter\s+database\s+" + DbName + @"\s+set\s+(offline|online)(\s+with\s+rollback\s+immediate)?$", Options);
        static readonly Regex SysDatabases = new Regex(@"^select\s+name\s+from\s+(master\.)?sys\.databases$", Options);
        static readonly Regex SelectTop = new Regex(@"^(select\s+(?:distinct\s+)?)top\s*(?:\(\s*(\d+)\s*\)|(\d+))", Options);
        static readonly Regex GetDate = new Regex(@"\bgetdate\s*\(\s*\)", Options);
        // The text type of each column that a create table declares.
        static readonly Regex TextColumn = new Regex(@"(?<=^create\s+table\b.*[(,]\s*(?:\[[^\]]*\]|[\w$#@]+)\s+)n?(?:var)?(?:char|text)\b(?:\s*\([^)]*\))?", Options);
        static readonly Dictionary<string, Regex> LikePatterns = new Dictionary<string, Regex>();

        readonly string dataFolder;
        readonly string loginDatabase;
        SqliteConnection connection;

        public string Database { get; private set; }

        public Session(string dataFolder, string database)
        {
            this.dataFolder = dataFolder;
            loginDatabase = string.IsNullOrEmpty(database) ? "master" : database;
            Use(loginDatabase);
        }

        /// <summary>A pooled connection that is reused goes back to the login's database.</summary>
        public void Reset()
        {
            if (!string.Equals(Database, loginDatabase, StringComparison.OrdinalIgnoreCase))
                Use(loginDatabase);
        }

        public void Close()
        {
            if (connection != null)
                connection.Dispose();
        }

        public static string FileOf(string dataFolder, string database)
        {
            string file = Directory.GetFiles(dataFolder, "*.db")
                .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), database, StringComparison.OrdinalIgnoreCase));
            return file ?? Path.Combine(dataFolder, database + ".db");
        }

        static SqliteConnection Open(string file)
        {
            SqliteConnection c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
            c.Open();
            c.CreateFunction("like", (object pattern, object value) => Like(pattern, value));
            // The comparison is ordinal after case folding, so text sorts by character code rather
            // than in SQL Server's linguistic collation order.
            c.CreateCollation("NOCASE", (x, y) => string.Compare(x, y, StringComparison.OrdinalIgnoreCase));
            return c;
        }

        void Use(string database)
        {
            // master is made on its first use; any other database must exist.
            string file = string.Equals(database, "master", StringComparison.OrdinalIgnoreCase) ? FileOf(dataFolder, database) : ExistingFile(database);
            Close();
            connection = Open(file);
            Database = Path.GetFileNameWithoutExtension(file);
        }

        /// <summary>
        /// Runs a batch; statements are separated by ';'. Each result is handed on as it comes; the
        /// first statement that fails throws, and the rest are not run.
        /// </summary>
        public void Execute(string batch, IDictionary<string, object> parameters, Action<StatementResult> onResult)
        {
            foreach (string statement in Split(batch))
                onResult(ExecuteStatement(statement, parameters));
        }

        StatementResult ExecuteStatement(string statement, IDictionary<string, object> parameters)
        {
            Match m;
            if ((m = UseDb.Match(statement)).Success)
            {
                Use(NameOf(m));
                return new StatementResult();
            }
            if ((m = BackupDb.Match(statement)).Success)
            {
                // The target is deleted and rewritten every time, whether or not with init is
                // given, while SQL Server without init appends another backup set to an existing
                // file.
                string target = PathOf(m.Groups[3].Value);
                if (File.Exists(target))
                    File.Delete(target);
                Copy(ExistingFile(NameOf(m)), target);
                return new StatementResult();
            }
            if ((m = RestoreDb.Match(statement)).Success)
            {
                string source = PathOf(m.Groups[3].Value);
                if (!File.Exists(source))
                    throw new SqlServerError(3201, "Cannot open backup device '" + source + "'. Operating system error 2(The system cannot find the file specified.).");
                Copy(source, FileOf(dataFolder, NameOf(m)));
                return new StatementResult();
            }
            if ((m = AlterDbState.Match(statement)).Success)
            {
                // Only the database's existence is checked; unlike SQL Server, set offline and set
                // online change nothing, and the database stays usable.
                ExistingFile(NameOf(m));
                return new StatementResult();
            }
            if (SysDatabases.IsMatch(statement))
            {
                List<object[]> rows = Directory.GetFiles(dataFolder, "*.db").Select(f => new object[] { Path.GetFileNameWithoutExtension(f) })
                    .OrderBy(r => (string)r[0], StringComparer.OrdinalIgnoreCase).ToList();
                // The names come only from the .db files in the data folder, so tempdb, model and
                // msdb never appear, and master appears only once it has been used.
                return new StatementResult { Names = new[] { "name" }, Types = new[] { ColumnType.NVarChar }, Rows = rows, Command = 0xC1, RowCount = rows.Count };
            }
            return Run(Translate(statement), parameters, StatementCommand(statement));
        }

        static string NameOf(Match m)
        {
            return m.Groups[1].Success ? m.Groups[1].Value.Replace("]]", "]") : m.Groups[2].Value;
        }

        string ExistingFile(string database)
        {
            string file = FileOf(dataFolder, database);
            if (!File.Exists(file))
                throw new SqlServerError(911, "Database '" + database + "' does not exist. Make sure that the name is entered correctly.");
            return file;
        }

        string PathOf(string literal)
        {
            // A relative path is taken from the data folder, where SQL Server would take it from
            // its default backup folder.
            return Path.GetFullPath(literal.Replace("''", "'"), dataFolder);
        }

        /// <summary>The whole content of one database file copied into another, through SQLite's backup.</summary>
        static void Copy(string sourceFile, string targetFile)
        {
            using (SqliteConnection source = Open(sourceFile))
            using (SqliteConnection target = Open(targetFile))
                source.BackupDatabase(target);
        }

        static string Translate(string statement)
        {
            // SQLite's datetime gives local time as text to the whole second, while SQL Server's
            // getdate returns a datetime with fractions of a second.
            statement = GetDate.Replace(statement, "datetime('now','localtime')");
            // SQL Server's default collation compares text without regard to case.
            statement = TextColumn.Replace(statement, "$0 collate nocase");
            Match top = SelectTop.Match(statement);
            if (top.Success)
                statement = top.Groups[1].Value + statement.Substring(top.Length) + " limit " + (top.Groups[2].Success ? top.Groups[2].Value : top.Groups[3].Value);
            return statement;
        }

        static byte StatementCommand(string statement)
        {
            switch (statement.TrimStart().Split(new[] { ' ', '\t', '\r', '\n', '(' }, 2)[0].ToLowerInvariant())
            {
                case "select": return 0xC1;
                case "insert": return 0xC3;
                case "delete": return 0xC4;
                case "update": return 0xC5;
                default: return 0;
            }
        }

        StatementResult Run(string sql, IDictionary<string, object> parameters, byte command)
        {
            using (SqliteCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText = sql;
                if (parameters != null)
                    foreach (KeyValuePair<string, object> p in parameters)
                        cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.FieldCount == 0)
                        return new StatementResult { Command = command, RowCount = command > 0xC1 ? reader.RecordsAffected : (long?)null };
                    StatementResult result = new StatementResult { Command = 0xC1, Rows = new List<object[]>() };
                    result.Names = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
                    string[] declared = new string[reader.FieldCount];
                    bool first = true;
                    while (reader.Read())
                    {
                        if (first)
                            for (int i = 0; i < declared.Length; i++)
                                declared[i] = DeclaredType(reader, i);
                        first = false;
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        result.Rows.Add(row.Select(v => v is DBNull ? null : v).ToArray());
                    }
                    if (first)
                        for (int i = 0; i < declared.Length; i++)
                            declared[i] = DeclaredType(reader, i);
                    result.Types = Enumerable.Range(0, declared.Length).Select(i => TypeOf(declared[i], result.Rows.Select(r => r[i]))).ToArray();
                    result.RowCount = result.Rows.Count;
                    return result;
                }
            }
        }

        /// <summary>
        /// The column's declared type, or null for a computed column: SQLite then names only the
        /// storage class of the value, in capitals.
        /// </summary>
        static string DeclaredType(SqliteDataReader reader, int i)
        {
            try
            {
                string name = reader.GetDataTypeName(i);
                return name == "INTEGER" || name == "REAL" || name == "TEXT" || name == "BLOB" ? null : name.ToLowerInvariant();
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        static ColumnType TypeOf(string declared, IEnumerable<object> values)
        {
            switch (declared)
            {
                case "bigint": return ColumnType.BigInt;
                case "int": case "smallint": case "tinyint": case "integer": return ColumnType.Int;
                case "char": case "varchar": case "nchar": case "nvarchar": case "text": case "ntext": return ColumnType.NVarChar;
                // Decimal and money columns go out as float, so a client reads a double where SQL
                // Server would give it a decimal.
                case "float": case "real": case "decimal": case "numeric": case "money": case "smallmoney": return ColumnType.Float;
                case "datetime": case "smalldatetime": case "date": return ColumnType.DateTime;
            }
            List<object> present = values.Where(v => v != null).ToList();
            if (present.Count == 0 || present.Any(v => !(v is long) && !(v is double)))
                return ColumnType.NVarChar;
            if (present.Any(v => v is double))
                return ColumnType.Float;
            return present.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? ColumnType.Int : ColumnType.BigInt;
        }

        /// <summary>SQL Server's LIKE: % and _ wildcards, [...] and [^...] sets, and case does not matter.</summary>
        static object Like(object pattern, object value)
        {
            if (pattern == null || pattern is DBNull || value == null || value is DBNull)
                return null;
            string p = Convert.ToString(pattern, CultureInfo.InvariantCulture);
            Regex regex;
            lock (LikePatterns)
            {
                if (!LikePatterns.TryGetValue(p, out regex))
                    LikePatterns[p] = regex = new Regex(LikeToRegex(p), Options);
            }
            return regex.IsMatch(Convert.ToString(value, CultureInfo.InvariantCulture)) ? 1L : 0L;
        }

        static string LikeToRegex(string pattern)
        {
            StringBuilder sb = new StringBuilder("^");
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                int close = c == '[' ? pattern.IndexOf(']', i + 2) : -1;
                if (c == '%')
                    sb.Append(".*");
                else if (c == '_')
                    sb.Append('.');
                else if (close > 0)
                {
                    string set = pattern.Substring(i + 1, close - i - 1);
                    bool negate = set.StartsWith("^") && set.Length > 1;
                    if (negate)
                        set = set.Substring(1);
                    sb.Append(negate ? "[^" : "[").Append(Regex.Replace(set, @"[\\\[\]\^]", @"\$0")).Append(']');
                    i = close;
                }
                else
                    sb.Append(Regex.Escape(c.ToString()));
            }
            return sb.Append('$').ToString();
        }

        /// <summary>Splits a batch at the semicolons that stand outside quotes, brackets and comments.</summary>
        static IEnumerable<string> Split(string batch)
        {
            StringBuilder current = new StringBuilder();
            for (int i = 0; i < batch.Length; i++)
            {
                char c = batch[i];
                if (c == '-' && i + 1 < batch.Length && batch[i + 1] == '-')
                {
                    while (i < batch.Length && batch[i] != '\n')
                        i++;
                    current.Append('\n');
                    continue;
                }
                if (c == ';')
                {
                    if (current.ToString().Trim() != "")
                        yield return current.ToString().Trim();
                    current.Clear();
                    continue;
                }
                char end = c == '\'' ? '\'' : c == '"' ? '"' : c == '[' ? ']' : '\0';
                current.Append(c);
                if (end != '\0')
                {
                    while (++i < batch.Length)
                    {
                        current.Append(batch[i]);
                        if (batch[i] == end)
                            break;
                    }
                }
            }
            if (current.ToString().Trim() != "")
                yield return current.ToString().Trim();
        }
    }

    /// <summary>An error as SQL Server reports it: its number, message and class (severity).</summary>
    class SqlServerError : Exception
    {
        public int Number { get; private set; }
        public byte Class { get; private set; }

        public SqlServerError(int number, string message, byte errorClass = 16) : base(message)
        {
            Number = number;
            Class = errorClass;
        }
    }
}
