/*
 * Runs a command of any type on a connection the caller supplies and fills a new DataSet from it.
 * SqlDataAdapter opens and closes a closed connection itself. The overload without parameters
 * passes null.
 */
using System.Data;
using System.Data.SqlClient;

namespace SolnoVo
{
    /// <summary>
    /// Runs a command on a connection and returns what it read.
    /// </summary>
    public static class QueryExecutor
    {
        public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText)
        {
            return ExecuteDataset(connection, commandType, commandText, null);
        }

        public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] parameters)
        {
            using (SqlCommand command = new SqlCommand(commandText, connection))
            {
                command.CommandType = commandType;
                // A null array means the command takes no parameters.
                if (parameters != null)
                    command.Parameters.AddRange(parameters);
                DataSet data = new DataSet();
                // Each result set the command returns becomes its own table in the DataSet.
                new SqlDataAdapter(command).Fill(data);
                return data;
            }
        }
    }
}
