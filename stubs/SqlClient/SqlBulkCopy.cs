// Stand-in for System.Data.SqlClient.SqlBulkCopy: writes the rows of a DataTable into the
// destination table on SQLite, column by column as mapped, in one transaction.

namespace System.Data.SqlClient
{
    public class SqlBulkCopy : IDisposable
    {
        private readonly string connectionString;

        public SqlBulkCopy(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public string DestinationTableName { get; set; }

        public SqlBulkCopyColumnMappingCollection ColumnMappings { get; } = new SqlBulkCopyColumnMappingCollection();

        /// <summary>
        /// With no column mappings, SqlClient's SqlBulkCopy copies the columns by position. This
        /// stub then names no columns at all in its INSERT.
        /// </summary>
        public void WriteToServer(DataTable table)
        {
            var mappings = ColumnMappings.Items;
            using var connection = new SqlConnection(connectionString);
            connection.Open();
            using var transaction = connection.SqliteConnection.BeginTransaction();
            using var command = connection.SqliteConnection.CreateCommand();
            command.Transaction = transaction;
            command.CommandText = "INSERT INTO " + DestinationTableName
                + " (" + string.Join(",", mappings.Select(mapping => "[" + mapping.DestinationColumn + "]")) + ")"
                + " VALUES (" + string.Join(",", mappings.Select((mapping, index) => "@p" + index)) + ")";

            foreach (DataRow row in table.Rows)
            {
                command.Parameters.Clear();
                for (var index = 0; index < mappings.Count; index++)
                {
                    command.Parameters.AddWithValue("@p" + index, row[mappings[index].SourceColumn]);
                }

                command.ExecuteNonQuery();
            }

            transaction.Commit();
        }

        public void Dispose()
        {
        }
    }
}
