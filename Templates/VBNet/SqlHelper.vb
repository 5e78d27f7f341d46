' Copied by SolnoVo into the Data Access Layer: runs the stored procedures.
Imports System.Data
Imports System.Data.SqlClient

Friend Module SqlHelper

	''' <summary>
	''' Nothing becomes DBNull.Value, so the stored procedure receives SQL NULL instead of an unset
	''' parameter.
	''' </summary>
	Public Function Parameter(name As String, value As Object) As SqlParameter
		Return New SqlParameter(name, If(value, DBNull.Value))
	End Function

	''' <summary>
	''' Builds a stored-procedure command on the caller's connection without opening it. The calling
	''' Execute method owns the connection and disposes it.
	''' </summary>
	Private Function Command(connection As SqlConnection, procedure As String, parameters As SqlParameter()) As SqlCommand
		Dim sqlCommand As New SqlCommand(procedure, connection)
		sqlCommand.CommandType = CommandType.StoredProcedure
		sqlCommand.Parameters.AddRange(parameters)
		Return sqlCommand
	End Function

	Public Function ExecuteDataTable(connectionString As String, procedure As String, ParamArray parameters As SqlParameter()) As DataTable
		Using connection As New SqlConnection(connectionString)
			' The connection is not opened here because Fill opens a closed connection and closes
			' it again afterwards. The filled DataTable is disconnected, so it stays usable after
			' the Using blocks dispose the connection.
			Using adapter As New SqlDataAdapter(Command(connection, procedure, parameters))
				Dim table As New DataTable()
				adapter.Fill(table)
				Return table
			End Using
		End Using
	End Function

	Public Function ExecuteScalar(connectionString As String, procedure As String, ParamArray parameters As SqlParameter()) As Object
		Using connection As New SqlConnection(connectionString)
			' ExecuteScalar needs an open connection and returns the first column of the first
			' row, or Nothing when no rows come back.
			connection.Open()
			Return Command(connection, procedure, parameters).ExecuteScalar()
		End Using
	End Function

	Public Function ExecuteNonQuery(connectionString As String, procedure As String, ParamArray parameters As SqlParameter()) As Integer
		Using connection As New SqlConnection(connectionString)
			connection.Open()
			' Returns the count of affected rows, which is -1 when the procedure runs SET NOCOUNT
			' ON.
			Return Command(connection, procedure, parameters).ExecuteNonQuery()
		End Using
	End Function

End Module
