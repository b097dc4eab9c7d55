// Stand-in for System.Data.SqlClient.SqlParameterCollection: the parameters of a SqlCommand stand-in,
// in the order they were added.
namespace System.Data.SqlClient
{
    public class SqlParameterCollection
    {
        internal List<SqlParameter> Items { get; } = new List<SqlParameter>();

        public SqlParameter this[int index] => Items[index];

        public SqlParameter Add(SqlParameter value)
        {
            Items.Add(value);
            return value;
        }

        public SqlParameter AddWithValue(string parameterName, object value)
        {
            return Add(new SqlParameter(parameterName, value));
        }

        public void RemoveAt(int index)
        {
            Items.RemoveAt(index);
        }
    }
}
