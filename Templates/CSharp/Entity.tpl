{{~ comment = "//" ~}}
{{ include 'Header.tpl' }}
{{~ include 'Include/Macros.tpl' ~}}
using System;

namespace {{ Setting.RootNamespace }}.{{ Setting.BELNamespace }}
{
	/// <summary>
	/// A row of {{ Table.FullName | html.escape }}.
	/// </summary>
	[Serializable]
	public class {{ Table.CodeName }}{{ Setting.BELClassNameSuffix }}
	{
		{{~ for c in Table.AvailableColumns ~}}
		private {{ cs_type c }} {{ c.FieldName }};
		{{~ end ~}}
		{{~ for c in Table.AvailableColumns ~}}

		/// <summary>
		/// {{ if c.Description != "" }}{{ c.Description | html.escape }}{{ else }}The {{ c.Name | html.escape }} column ({{ c.SqlTypeNameWithLength }}).{{ end }}
		/// </summary>
		public {{ cs_type c }} {{ c.PropertyName }}
		{
			get { return {{ c.FieldName }}; }
			set { {{ c.FieldName }} = value; }
		}
		{{~ end ~}}
	}
}
