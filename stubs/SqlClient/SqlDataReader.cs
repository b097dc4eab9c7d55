// Stand-in for System.Data.SqlClient.SqlDataReader: reads the rows of a SQLite command. A value of a
// column declared BIT, INT or DATETIME comes back as bool, int or DateTime, as SqlClient gives it.
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    /// <summary>
    /// Unlike SqlClient's reader, this class is not a DbDataReader and not IDisposable, so it can't
    /// go in a using statement. Close, which also disposes the SQLite command, is its only release.
    /// </summary>
    public class SqlDataReader
    {
        private readonly SqliteCommand command;
        private readonly SqliteDataReader reader;

        internal SqlDataReader(SqliteCommand command, SqliteDataReader reader)
        {
            this.command = command;
            this.reader = reader;
        }

        public object this[string name] => GetValue(reader.GetOrdinal(name));

        public bool Read() => reader.Read();

        public bool IsDBNull(int i) => reader.IsDBNull(i);

        public bool GetBoolean(int i) => reader.GetBoolean(i);

        public int GetInt32(int i) => reader.GetInt32(i);

        public long GetInt64(int i) => reader.GetInt64(i);

        public double GetDouble(int i) => reader.GetDouble(i);

        public decimal GetDecimal(int i) => reader.GetDecimal(i);

        public string GetString(int i) => reader.GetString(i);

        public DateTime GetDateTime(int i) => reader.GetDateTime(i);

        public object GetValue(int i)
        {
            if (reader.IsDBNull(i))
            {
                return DBNull.Value;
            }

            switch (reader.GetDataTypeName(i).ToUpperInvariant())
            {
                case "BIT":
                    return reader.GetBoolean(i);
                case "INT":
                    return reader.GetInt32(i);
                case "DATETIME":
                    return reader.GetDateTime(i);
                default:
                    return reader.GetValue(i);
            }
        }

        public void Close()
        {
            reader.Dispose();
            command.Dispose();
        }
    }
}
