{{~ comment = "'" ~}}
{{ include 'Header.tpl' }}
{{~ include 'Include/Macros.tpl' ~}}
Imports System

Namespace {{ Setting.RootNamespace }}.{{ Setting.BELNamespace }}

	''' <summary>
	''' A row of {{ Table.FullName | html.escape }}.
	''' </summary>
	<Serializable()>
	Public Class {{ Table.CodeName }}{{ Setting.BELClassNameSuffix }}
		{{~ for c in Table.AvailableColumns ~}}
		Private {{ c.FieldName }} As {{ vb_type c }}
		{{~ end ~}}
		{{~ for c in Table.AvailableColumns ~}}

		''' <summary>
		''' {{ if c.Description != "" }}{{ c.Description | html.escape }}{{ else }}The {{ c.Name | html.escape }} column ({{ c.SqlTypeNameWithLength }}).{{ end }}
		''' </summary>
		Public Property {{ c.PropertyName }} As {{ vb_type c }}
			Get
				Return {{ c.FieldName }}
			End Get
			Set(value As {{ vb_type c }})
				{{ c.FieldName }} = value
			End Set
		End Property
		{{~ end ~}}

	End Class

End Namespace
