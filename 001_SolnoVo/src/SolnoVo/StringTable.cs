using System.Collections.Generic;

namespace SolnoVo
{
	/// <summary>
	/// The program's strings, looked up by id. Ids never repeat; the first argument is not used.
	/// </summary>
	public static class StringTable
	{
		static readonly Dictionary<int, string> strings = new Dictionary<int, string>
		{
			#region User interface
			{ 217683633, "\r\n" },
			{ 281144282, "&Reset" },
			{ 559023260, "&Help" },
			{ 1499180940, "Tables" },
			{ 1432214357, "Views" },
			{ 1411402049, "schemaIcons.ImageStream" },
			{ 1345004635, "Templates" },
			{ 962045634, "temp" },
			{ 2071973697, ".tpl" },
			{ 1888624401, "SolnoVo" },
			{ 1409806639, "imageList.ImageStream" },
			#endregion
		};

		/// <summary>
		/// Gets the string of the given id.
		/// </summary>
		public static string ॵ(string unused, int id)
		{
			return strings[id];
		}
	}

	/// <summary>
	/// The string table under the name the generator uses.
	/// </summary>
	public static class StringLookup
	{
		public static string Get(string unused, int id)
		{
			return StringTable.ॵ(unused, id);
		}
	}
}
