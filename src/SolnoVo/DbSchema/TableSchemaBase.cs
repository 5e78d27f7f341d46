using System;
using System.Resources;
using System.ComponentModel;

namespace SolnoVo.DbSchema
{
	/// <summary>
	/// TableSchemaBase	
	/// </summary>
	[Serializable]
	public class TableSchemaBase : SchemaBase
	{
		/// <summary>
		/// Used to store whether the table is excluded in code generation.
		/// </summary>
		protected bool _IsExcluded;

		/// <summary>
		/// Used to store whether a "Select All" stored procedure must be generated for this table.
		/// </summary>
		protected bool _GenerateSelectAllSP;

		/// <summary>
		/// Initliazes an TableSchemaBase.
		/// </summary>
		/// <param name="name">The Schema name.</param>
		/// <param name="owner">The Schema owner.</param>
		public TableSchemaBase(string name, string owner) : base(name, owner)
		{
			// DefaultValue(true) does not set the field, so this assignment keeps the real
			// starting value in step with it.
			_GenerateSelectAllSP = true;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this table is excluded in code generations.
		/// </summary>
		[Category("Custom")]
		[Description("Gets or sets a value indicating whether this table is excluded in code generations.")]
		[DefaultValue(false)]
		public bool IsExcluded
		{
			// Starts false from the bool default, matching DefaultValue(false).
			get{ return _IsExcluded; }
			set{ _IsExcluded = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether SelectAll stored procedures will be generated for this table.
		/// </summary>
		[Category("Generation")]
		[Description("Gets or sets a value indicating whether SelectAll stored procedures will be generated for this table.")]
		[DefaultValue(true)]
		[ReadOnly(true)]
		public bool GenerateSelectAllSP
		{
			// ReadOnly(true) only locks the property in designers; code can still use the setter.
			get{ return _GenerateSelectAllSP; }
			set{ _GenerateSelectAllSP = value; }
		}
	}
}
