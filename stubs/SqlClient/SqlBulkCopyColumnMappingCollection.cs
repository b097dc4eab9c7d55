// Stand-in for System.Data.SqlClient.SqlBulkCopyColumnMappingCollection: the source and destination
// column names that the SqlBulkCopy stand-in copies, in order.
namespace System.Data.SqlClient
{
    public class SqlBulkCopyColumnMappingCollection
    {
        internal List<(string SourceColumn, string DestinationColumn)> Items { get; } = new List<(string SourceColumn, string DestinationColumn)>();

        public void Add(string sourceColumn, string destinationColumn)
        {
            Items.Add((sourceColumn, destinationColumn));
        }
    }
}
