namespace SolnoVo {

	/// <summary>
	/// The kinds of schema items shown in the tree.
	/// </summary>
	public enum SchemaType {
		/// <summary>
		/// Schema.OnAfterSelect switches on these; Tables and Views are folder nodes.
		/// </summary>
		Setting,
		Database,
		Tables,
		Views,
		Table,
		Column,
		View,
		ViewColumn
	}
}
