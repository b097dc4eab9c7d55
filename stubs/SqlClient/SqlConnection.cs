// Stand-in for System.Data.SqlClient.SqlConnection: SQL Server can't run here, so the connection
// hands the work on to SQLite (Microsoft.Data.Sqlite). The connection string is a SQLite one, e.g.
// "Data Source=/tmp/zeus.db"; a database file that does not exist yet is created from
// database/schema.sql beside the program.
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlConnection : IDisposable
    {
        private static readonly object CreateLock = new object();
        private readonly string connectionString;

        public SqlConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// The folder that holds schema.sql and procedures/, copied beside the program.
        /// </summary>
        internal static string DatabaseFolder => Path.Combine(AppContext.BaseDirectory, "database");

        internal SqliteConnection SqliteConnection { get; private set; }

        public ConnectionState State => SqliteConnection?.State ?? ConnectionState.Closed;

        public void Open()
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new InvalidOperationException("The ConnectionString property has not been initialized.");
            }

            SqliteConnection ??= new SqliteConnection(connectionString);
            lock (CreateLock)
            {
                var isNewDatabase = !File.Exists(new SqliteConnectionStringBuilder(connectionString).DataSource);
                SqliteConnection.Open();
                if (isNewDatabase)
                {
                    using var command = SqliteConnection.CreateCommand();
                    command.CommandText = File.ReadAllText(Path.Combine(DatabaseFolder, "schema.sql"));
                    command.ExecuteNonQuery();
                }
            }
        }

        public SqlCommand CreateCommand()
        {
            return new SqlCommand(null, this);
        }

        public void Close()
        {
            SqliteConnection?.Close();
        }

        public void Dispose()
        {
            SqliteConnection?.Dispose();
            SqliteConnection = null;
        }
    }
}
