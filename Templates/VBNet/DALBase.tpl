{{~ comment = "'" ~}}
{{ include 'Header.tpl' }}
Imports System.Configuration

Namespace {{ Setting.RootNamespace }}.{{ Setting.DALNamespace }}

	''' <summary>
	''' The base of the data access classes: the connection string they use.
	''' </summary>
	Public MustInherit Class DataAccessBase

		Private Shared _connectionString As String

		''' <summary>
		''' Gets or sets the connection string; by default the "{{ Setting.Name | html.escape }}" one of the configuration file.
		''' </summary>
		Public Shared Property ConnectionString As String
			Get
				Return If(_connectionString, ConfigurationManager.ConnectionStrings("{{ Setting.Name }}").ConnectionString)
			End Get
			Set(value As String)
				_connectionString = value
			End Set
		End Property

	End Class

End Namespace
