{{~ comment = "//" ~}}
{{ include 'Header.tpl' }}
using System.Configuration;

namespace {{ Setting.RootNamespace }}.{{ Setting.DALNamespace }}
{
	/// <summary>
	/// The base of the data access classes: the connection string they use.
	/// </summary>
	public abstract class DataAccessBase
	{
		private static string connectionString;

		/// <summary>
		/// Gets or sets the connection string; by default the "{{ Setting.Name | html.escape }}" one of the configuration file.
		/// </summary>
		public static string ConnectionString
		{
			get { return connectionString ?? ConfigurationManager.ConnectionStrings["{{ Setting.Name }}"].ConnectionString; }
			set { connectionString = value; }
		}
	}
}
