// Copied by SolnoVo into the Data Access Layer: runs the stored procedures.
using System;
using System.Data;
using System.Data.SqlClient;

internal static class SqlHelper
{
	/// <summary>
	/// Turns null into DBNull.Value so the procedure receives SQL NULL instead of treating the
	/// parameter as unsupplied.
	/// </summary>
	public static SqlParameter Parameter(string name, object value)
	{
		return new SqlParameter(name, value ?? DBNull.Value);
	}

	/// <summary>
	/// Binds the parameters to a stored procedure on the given connection; the connection is not
	/// opened here.
	/// </summary>
	static SqlCommand Command(SqlConnection connection, string procedure, SqlParameter[] parameters)
	{
		SqlCommand command = new SqlCommand(procedure, connection);
		command.CommandType = CommandType.StoredProcedure;
		command.Parameters.AddRange(parameters);
		return command;
	}

	public static DataTable ExecuteDataTable(string connectionString, string procedure, params SqlParameter[] parameters)
	{
		// SqlDataAdapter.Fill opens a closed connection and closes it again, so no Open call is
		// needed.
		using (SqlConnection connection = new SqlConnection(connectionString))
		using (SqlDataAdapter adapter = new SqlDataAdapter(Command(connection, procedure, parameters)))
		{
			DataTable table = new DataTable();
			adapter.Fill(table);
			return table;
		}
	}

	public static object ExecuteScalar(string connectionString, string procedure, params SqlParameter[] parameters)
	{
		using (SqlConnection connection = new SqlConnection(connectionString))
		{
			// ExecuteScalar needs an open connection; the using block closes it once the result is
			// returned.
			connection.Open();
			// Returns the first column of the first row, null when there are no rows, or DBNull
			// for a NULL value.
			return Command(connection, procedure, parameters).ExecuteScalar();
		}
	}

	public static int ExecuteNonQuery(string connectionString, string procedure, params SqlParameter[] parameters)
	{
		using (SqlConnection connection = new SqlConnection(connectionString))
		{
			connection.Open();
			// Returns the count of rows affected as the server reports it.
			return Command(connection, procedure, parameters).ExecuteNonQuery();
		}
	}
}
