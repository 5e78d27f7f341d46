{{~ comment = "'" ~}}
{{ include 'Header.tpl' }}
Imports System

Namespace {{ Setting.RootNamespace }}.{{ Setting.BLLNamespace }}

	''' <summary>
	''' The base of the business logic classes.
	''' </summary>
	Public MustInherit Class BusinessBase

		''' <summary>
		''' Refuses a missing entity before it reaches the data access layer.
		''' </summary>
		Protected Shared Sub CheckEntity(entity As Object)
			If entity Is Nothing Then
				Throw New ArgumentNullException("entity")
			End If
		End Sub

	End Class

End Namespace
