namespace SolnoVo.DbSchema
{
	/// <summary>
	/// Enumerator of the .NET languages for the output source code.
	/// </summary>
	public enum eDotNetLanguage
	{
		/// <summary>
		/// C#
		/// </summary>
		CSharp = 0,
		/// <summary>
		/// Visual Basic .NET
		/// </summary>
		VisualBasic = 1
	}
}
