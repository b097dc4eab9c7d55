// Stand-in for System.Data.SqlClient.SqlCommand: runs the command text on SQLite. Of the T-SQL that
// the code sends, it maps what SQLite lacks (SCOPE_IDENTITY(), ISNULL(, GETUTCDATE(), SELECT TOP n, convert(varchar,
// x, 108|103), DATEPART(hour|minute|day, x), DATEADD(DAY, n, x), and the nested form of inner joins);
// [bracketed] names SQLite takes as they are. A CommandType.StoredProcedure command runs
// database/procedures/<name>.sql with the command's parameters.
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlCommand : IDisposable
    {
        private static readonly Regex TopClause = new Regex(@"^\s*SELECT\s+TOP\s+(\d+)\s", RegexOptions.IgnoreCase);
        private static readonly Regex DateAdd = new Regex(@"\bDATEADD\(\s*DAY\s*,\s*(-?\d+)\s*,\s*([^()]+?)\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex DatePart = new Regex(@"\bDATEPART\(\s*(hour|minute|day)\s*,\s*([^()]+?)\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex ConvertStyle = new Regex(@"\bconvert\(\s*varchar\s*,\s*((?:[^(),]|\([^()]*\))+?)\s*,\s*(108|103)\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex InnerJoins = new Regex(@"(?:(?:\s+INNER\s+JOIN\s+[\w\[\].]+)+(?:\s+ON\s+[\w\[\].]+\s*=\s*[\w\[\].]+)+)+", RegexOptions.IgnoreCase);
        private static readonly Regex JoinCondition = new Regex(@"\s+ON\s+([\w\[\].]+\s*=\s*[\w\[\].]+)", RegexOptions.IgnoreCase);
        private static readonly Dictionary<string, string> Formats = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["108"] = "%H:%M:%S", ["103"] = "%d/%m/%Y", ["hour"] = "%H", ["minute"] = "%M", ["day"] = "%d"
        };

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; } = CommandType.Text;

        public SqlConnection Connection { get; set; }

        public SqlParameterCollection Parameters { get; } = new SqlParameterCollection();

        public int ExecuteNonQuery()
        {
            using var command = CreateSqliteCommand();
            return command.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            var reader = ExecuteReader();
            try
            {
                return reader.Read() ? reader.GetValue(0) : null;
            }
            finally
            {
                reader.Close();
            }
        }

        public SqlDataReader ExecuteReader()
        {
            var command = CreateSqliteCommand();
            try
            {
                return new SqlDataReader(command, command.ExecuteReader());
            }
            catch
            {
                command.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Each execution runs on a SQLite command of its own, which the reader (if any) closes, so a
        /// reader stays open after this command is disposed, as with SqlClient.
        /// </summary>
        public void Dispose()
        {
        }

        private SqliteCommand CreateSqliteCommand()
        {
            var text = CommandType == CommandType.StoredProcedure
                ? File.ReadAllText(Path.Combine(SqlConnection.DatabaseFolder, "procedures", CommandText + ".sql"))
                : MapTransactSql(CommandText);

            var command = Connection.SqliteConnection.CreateCommand();
            command.CommandText = text;
            foreach (var parameter in Parameters.Items)
            {
                // SQL Server matches parameter names without regard to case; SQLite needs the spelling
                // of the text.
                var name = Regex.Match(text, Regex.Escape(parameter.ParameterName) + @"\b", RegexOptions.IgnoreCase);
                command.Parameters.AddWithValue(name.Success ? name.Value : parameter.ParameterName, parameter.Value);
            }

            return command;
        }

        private static string MapTransactSql(string text)
        {
            text = Regex.Replace(text, @"\bSCOPE_IDENTITY\(\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\bGETUTCDATE\(\)", "strftime('%Y-%m-%d %H:%M:%f', 'now')", RegexOptions.IgnoreCase);
            text = DateAdd.Replace(text, m => $"datetime({m.Groups[2].Value}, '{m.Groups[1].Value} days')");
            text = DatePart.Replace(text, m => $"CAST(strftime('{Formats[m.Groups[1].Value]}', {m.Groups[2].Value}) AS INT)");
            text = ConvertStyle.Replace(text, m => $"strftime('{Formats[m.Groups[2].Value]}', {m.Groups[1].Value})");
            // A chain of inner joins gives the same rows wherever its conditions stand, so all of them go
            // on its last join: SQLite lacks SQL Server's nested form (A INNER JOIN B INNER JOIN C ON c1 ON c2).
            text = InnerJoins.Replace(text, m => JoinCondition.Replace(m.Value, "") + " ON " + string.Join(" AND ", JoinCondition.Matches(m.Value).Select(c => c.Groups[1].Value)));

            var top = TopClause.Match(text);
            if (top.Success)
            {
                text = "SELECT " + text.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            }

            return text;
        }
    }
}
