// Stand-in for System.Data.SqlClient.SqlParameter: a name and a value, bound on SQLite by the
// SqlCommand stand-in. SQLite types each value by itself, so the declared type and size are not kept.
// A value left null is not supplied, and the command fails, as with SqlClient.

namespace System.Data.SqlClient
{
    public class SqlParameter
    {
        public SqlParameter(string parameterName, SqlDbType dbType)
        {
            ParameterName = parameterName;
        }

        public SqlParameter(string parameterName, SqlDbType dbType, int size)
            : this(parameterName, dbType)
        {
        }

        internal SqlParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public string ParameterName { get; }

        public object Value { get; set; }
    }
}
