/*
 * Holds the settings of one code-generation project and derives names for the generated code from
 * them. The properties are meant for a Windows Forms PropertyGrid. There, the Category,
 * Description, ReadOnly, Browsable and DefaultValue attributes control grouping, help text,
 * editing and visibility, and OutputPathEditor supplies a folder picker for OutputPath. The
 * constructor assigns fresh GUIDs and the naming defaults. The Get...Name methods then join a
 * table's or column's CodeName with the current prefix and suffix values, so each result reflects
 * whatever the settings hold at the time of the call.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Drawing.Design;
using System.Windows.Forms;

namespace SolnoVo.DbSchema
{
	/// <summary>
	/// Project Setting.
	/// </summary>
	[Serializable()]
	public class ProjectSetting
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public ProjectSetting()
		{
			//
			// Init the GUID
			//
			_DALGuid = System.Guid.NewGuid().ToString("B").ToUpper();
			// Format "B" gives 32 hex digits with hyphens inside braces, and ToUpper turns the
			// letters into capitals. Each constructed instance gets its own five values, one per
			// generated layer.
			_BELGuid = System.Guid.NewGuid().ToString("B").ToUpper();
			_BLLGuid = System.Guid.NewGuid().ToString("B").ToUpper();
			_WinUIGuid = System.Guid.NewGuid().ToString("B").ToUpper();
			_WebUIGuid = System.Guid.NewGuid().ToString("B").ToUpper();
			//
			// Init the default values.
			//
			_DALNamespace = "DAL";
			// These assignments must be kept in step with the DefaultValue attributes below. The
			// attribute only tells the PropertyGrid which value counts as the default, shown in
			// normal rather than bold text and restored by Reset. It never assigns the field
			// itself.
			_BELNamespace = "Model";
			_BLLNamespace = "BLL";
			_WinUINamespace = "WinUI";
			_WebUINamespace = "WebUI";
			// Suffixes are appended to a table's CodeName with no separator. A table whose
			// CodeName is "Customer" yields the classes "CustomerDao", "CustomerData" and
			// "CustomerBiz" with these defaults.
			_DALClassNameSuffix = "Dao";
			_BELClassNameSuffix = "Data";
			_BLLClassNameSuffix = "Biz";
			_DALVariableName = "dao";
			_BELVariableName = "data";
			_BLLVariableName = "biz";
			_DALFieldName = "_dao";
			_BELFieldName = "_data";
			_BLLFieldName = "_biz";
			// The stored procedure names combine as prefix + CodeName + "_" + operation name. With
			// these defaults a "Customer" table gets "usp_Customer_Insert", "usp_Customer_Update"
			// and so on.
			_SPPrefix = "usp_";
			_SelectAllSPName = "SelectAll";
			_SelectByPKsSPName = "SelectByPKs";
			_SelectBySPName = "SelectBy";
			_InsertSPName = "Insert";
			_DeleteSPName = "Delete";
			_UpdateSPName = "Update";
			//
			// Generate Options
			//
			_GenWinUI = true;
			// GenWebUI is also hidden from the grid by Browsable(false), so Web Forms generation
			// stays off unless code sets it.
			_GenWebUI = false;
		}

		/// <summary>
		/// ReadOnly(true) only stops editing in the PropertyGrid; the public setter still lets code
		/// assign the name.
		/// </summary>
		private string _Name;
		[Category("Basic")]
		[ReadOnly(true)]
		[Description("Gets the Project name.")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		/// <summary>
		/// Browsable(false) keeps this value out of the grid entirely, so only code can read or
		/// change it.
		/// </summary>
		private string _Guid;
		[Browsable(false)]
		public string Guid
		{
			get { return _Guid; }
			set { _Guid = value; }
		}

		private string _FilePath;
		[Category("Basic")]
		[ReadOnly(true)]
		[Description("Gets or sets the full path of Project file.")]
		public string FilePath
		{
			get { return _FilePath; }
			set { _FilePath = value; }
		}

		/// <summary>
		/// The constructor does not assign this field, so it starts at the enum's zero value,
		/// CSharp, which matches its DefaultValue attribute.
		/// </summary>
		private eDotNetLanguage _DotNetLanguage;
		[Category("Basic")]
		[DefaultValue(eDotNetLanguage.CSharp)]
		[Description("Gets or sets the .NET Language for the output source code.")]
		public eDotNetLanguage DotNetLanguage
		{
			get { return _DotNetLanguage; }
			set { _DotNetLanguage = value; }
		}

		private string _ConnectionString;
		[Category("Database")]
		[Description("Gets or sets the connection string for the data source.")]
		public string ConnectionString
		{
			get { return _ConnectionString; }
			set { _ConnectionString = value; }
		}

		/// <summary>
		/// The layer GUID properties have getters only, so after construction nothing outside the
		/// class can change them. With [Serializable], formatters that copy fields carry these
		/// values through a save and load.
		/// </summary>
		private string _DALGuid;
		[Browsable(false)]
		public string DALGuid
		{
			get { return _DALGuid; }
		}

		private string _BELGuid;
		[Browsable(false)]
		public string BELGuid
		{
			get { return _BELGuid; }
		}

		private string _BLLGuid;
		[Browsable(false)]
		public string BLLGuid
		{
			get { return _BLLGuid; }
		}

		private string _WinUIGuid;
		[Browsable(false)]
		public string WinUIGuid
		{
			get { return _WinUIGuid; }
		}

		private string _WebUIGuid;
		[Browsable(false)]
		public string WebUIGuid
		{
			get { return _WebUIGuid; }
		}

		private string _RootNamespace;
		[Category("Namespace")]
		[DefaultValue("")]
		[Description("Gets or sets the root namespace for the output .NET Projedts.")]
		public string RootNamespace
		{
			get { return _RootNamespace; }
			set { _RootNamespace = value; }
		}

		private string _DALNamespace;
		[Category("Namespace")]
		[DefaultValue("DAL")]
		[Description("Gets or sets the Data Access Layer namespace for the output .NET source code.")]
		public string DALNamespace
		{
			get { return _DALNamespace; }
			set { _DALNamespace = value; }
		}

		private string _BELNamespace;
		[Category("Namespace")]
		[DefaultValue("Model")]
		[Description("Gets or sets the Business Entity Layer namespace for the output .NET source code.")]
		public string BELNamespace
		{
			get { return _BELNamespace; }
			set { _BELNamespace = value; }
		}

		private string _BLLNamespace;
		[Category("Namespace")]
		[DefaultValue("BLL")]
		[Description("Gets or sets the Business Logic Layer namespace for the output .NET source code.")]
		public string BLLNamespace
		{
			get { return _BLLNamespace; }
			set { _BLLNamespace = value; }
		}

		private string _WinUINamespace;
		[Category("Namespace")]
		[DefaultValue("WinUI")]
		[Description("Gets or sets the Windows Forms Presentation Layer namespace for the output .NET source code.")]
		public string WinUINamespace
		{
			get { return _WinUINamespace; }
			set { _WinUINamespace = value; }
		}

		/// <summary>
		/// Like GenWebUI, this property is hidden from the grid, so its "WebUI" default is used
		/// unless code changes it.
		/// </summary>
		private string _WebUINamespace;
		[Category("Namespace")]
		[Browsable(false)]
		[DefaultValue("WebUI")]
		[Description("Gets or sets the Web Forms Presentation Layer namespace for the output .NET source code.")]
		public string WebUINamespace
		{
			get { return _WebUINamespace; }
			set { _WebUINamespace = value; }
		}

		private string _DALClassNameSuffix;
		[Category("Class Name Suffix")]
		[DefaultValue("Dao")]
		[Description("Gets or sets the Data Access Oject class name suffix.")]
		public string DALClassNameSuffix
		{
			get { return _DALClassNameSuffix; }
			set { _DALClassNameSuffix = value; }
		}

		private string _BELClassNameSuffix;
		[Category("Class Name Suffix")]
		[DefaultValue("Data")]
		[Description("Gets or sets the Business Entity Oject class name suffix.")]
		public string BELClassNameSuffix
		{
			get { return _BELClassNameSuffix; }
			set { _BELClassNameSuffix = value; }
		}

		private string _BLLClassNameSuffix;
		[Category("Class Name Suffix")]
		[DefaultValue("Biz")]
		[Description("Gets or sets the Business Logic Oject class name suffix.")]
		public string BLLClassNameSuffix
		{
			get { return _BLLClassNameSuffix; }
			set { _BLLClassNameSuffix = value; }
		}

		private string _DALVariableName;
		[Category("Variable Name")]
		[DefaultValue("dao")]
		[Description("Gets or sets the variable name of the Data Access Oject class.")]
		public string DALVariableName
		{
			get { return _DALVariableName; }
			set { _DALVariableName = value; }
		}

		private string _BELVariableName;
		[Category("Variable Name")]
		[DefaultValue("data")]
		[Description("Gets or sets the variable name of Business Entity Oject class.")]
		public string BELVariableName
		{
			get { return _BELVariableName; }
			set { _BELVariableName = value; }
		}

		private string _BLLVariableName;
		[Category("Variable Name")]
		[DefaultValue("biz")]
		[Description("Gets or sets the variable name of Business Logic Oject class.")]
		public string BLLVariableName
		{
			get { return _BLLVariableName; }
			set { _BLLVariableName = value; }
		}

		private string _DALFieldName;
		[Category("Field Name")]
		[DefaultValue("_dao")]
		[Description("Gets or sets the field name Data Access Oject class.")]
		public string DALFieldName
		{
			get { return _DALFieldName; }
			set { _DALFieldName = value; }
		}

		private string _BELFieldName;
		[Category("Field Name")]
		[DefaultValue("_data")]
		[Description("Gets or sets the field name Business Entity Oject class.")]
		public string BELFieldName
		{
			get { return _BELFieldName; }
			set { _BELFieldName = value; }
		}

		private string _BLLFieldName;
		[Category("Field Name")]
		[DefaultValue("_biz")]
		[Description("Gets or sets the field name Business Logic Oject class.")]
		public string BLLFieldName
		{
			get { return _BLLFieldName; }
			set { _BLLFieldName = value; }
		}

		/// <summary>
		/// The prefix is placed in front of every stored procedure name built by the Get...SPName
		/// methods. Setting it to an empty string drops the prefix, giving "Customer_Insert".
		/// </summary>
		private string _SPPrefix;
		[Category("Stored Procedure Names")]
		[DefaultValue("usp_")]
		[Description("Gets or sets the prefix of the stored procedure name.")]
		public string SPPrefix
		{
			get { return _SPPrefix; }
			set { _SPPrefix = value; }
		}

		private string _SelectAllSPName;
		[Category("Stored Procedure Names")]
		[DefaultValue("SelectAll")]
		[Description("Gets or sets the basic Select All stored procedure name.")]
		public string SelectAllSPName
		{
			get { return _SelectAllSPName; }
			set { _SelectAllSPName = value; }
		}

		private string _SelectByPKsSPName;
		[Category("Stored Procedure Names")]
		[DefaultValue("SelectByPKs")]
		[Description("Gets or sets the basic Select By Primary Keys stored procedure name.")]
		public string SelectByPKsSPName
		{
			get { return _SelectByPKsSPName; }
			set { _SelectByPKsSPName = value; }
		}

		/// <summary>
		/// Unlike the other operation names, this one is followed directly by a column's CodeName
		/// when the full name is built.
		/// </summary>
		private string _SelectBySPName;
		[Category("Stored Procedure Names")]
		[DefaultValue("SelectBy")]
		[Description("Gets or sets the basic Select By stored procedure name.")]
		public string SelectBySPName
		{
			get { return _SelectBySPName; }
			set { _SelectBySPName = value; }
		}

		private string _InsertSPName;
		[Category("Stored Procedure Names")]
		[DefaultValue("Insert")]
		[Description("Gets or sets the basic Insert stored procedure name.")]
		public string InsertSPName
		{
			get { return _InsertSPName; }
			set { _InsertSPName = value; }
		}

		private string _DeleteSPName;
		[Category("Stored Procedure Names")]
		[DefaultValue("Delete")]
		[Description("Gets or sets the basic Delete stored procedure name.")]
		public string DeleteSPName
		{
			get { return _DeleteSPName; }
			set { _DeleteSPName = value; }
		}

		private string _UpdateSPName;
		[Category("Stored Procedure Names")]
		[DefaultValue("Update")]
		[Description("Gets or sets the basic Update stored procedure name.")]
		public string UpdateSPName
		{
			get { return _UpdateSPName; }
			set { _UpdateSPName = value; }
		}

		/// <summary>
		/// The Editor attribute makes the grid use OutputPathEditor for this property instead of a
		/// plain text box.
		/// </summary>
		private string _OutputPath;
		[Category("Output Path")]
		[Editor(typeof(OutputPathEditor), typeof(UITypeEditor))]
		[Description("Gets or sets the output path for the output solution.")]
		public string OutputPath
		{
			get { return _OutputPath; }
			set { _OutputPath = value; }
		}

		private bool _GenWinUI;
		[Category("Generate")]
		[DefaultValue(true)]
		[Description("Gets or sets a value indicating whether the Windows Forms Presentation Layer will be generated.")]
		public bool GenWinUI
		{
			get { return _GenWinUI; }
			set { _GenWinUI = value; }
		}

		private bool _GenWebUI;
		[Category("Generate")]
		[Browsable(false)]
		[DefaultValue(false)]
		[Description("Gets or sets a value indicating whether the Web Forms Presentation Layer will be generated.")]
		public bool GenWebUI
		{
			get { return _GenWebUI; }
			set { _GenWebUI = value; }
		}

		/// <summary>
		/// Get the name of data Access class from table.
		/// </summary>
		/// <param name="table">The TableSchema instance.</param>
		/// <returns>The name of the Access class.</returns>
		public string GetDALClassName(
			TableSchemaBase table)
		{
			// The result is table.CodeName followed by the DAL suffix, for example "Customer" +
			// "Dao" = "CustomerDao". A null table throws NullReferenceException when CodeName is
			// read.
			return table.CodeName + this._DALClassNameSuffix;
		}

		/// <summary>
		/// Get the name of Business Entity class from table.
		/// </summary>
		/// <param name="table">The TableSchema instance.</param>
		/// <returns>The name of the Business Entity class.</returns>
		public string GetBELClassName(
			TableSchemaBase table)
		{
			// The same pattern as the DAL name, using the entity suffix: "Customer" + "Data" =
			// "CustomerData".
			return table.CodeName + this._BELClassNameSuffix;
		}

		/// <summary>
		/// Get the name of Business Logic class from table.
		/// </summary>
		/// <param name="table">The TableSchema instance.</param>
		/// <returns>The name of the Business Logic class.</returns>
		public string GetBLLClassName(
			TableSchemaBase table)
		{
			// The same pattern again with the logic suffix, giving "CustomerBiz" under the
			// defaults.
			return table.CodeName + this._BLLClassNameSuffix;
		}

		/// <summary>
		/// Get the name of Select All stored procedure from table.
		/// </summary>
		/// <param name="table">The TableSchemaBase instance.</param>
		/// <returns>The name of the Select All Stored Procedure.</returns>
		public string GetSelectAllSPName(
			TableSchemaBase table)
		{
			// With the defaults and CodeName "Customer" this returns "usp_Customer_SelectAll". A
			// null setting string concatenates as empty, so a null prefix gives
			// "Customer_SelectAll".
			return this._SPPrefix + table.CodeName + "_" + this._SelectAllSPName;
		}

		/// <summary>
		///  Get the name of Select By Primary Keys stored procedure from table.
		/// </summary>
		/// <param name="table">The TableSchemaBase instance.</param>
		/// <returns>The name of the Select By Primary Keys Stored Procedure.</returns>
		public string GetSelectByPKsSPName(
			TableSchemaBase table)
		{
			// For example "usp_Customer_SelectByPKs" under the defaults. The result depends only
			// on the table, not on which columns form the key.
			return this._SPPrefix + table.CodeName + "_" + this._SelectByPKsSPName;
		}

		/// <summary>
		///  Get the name of Select By stored procedure from table.
		/// </summary>
		/// <param name="table">The TableSchemaBase instance.</param>
		/// <param name="column">The ColumnSchemaBase instance.</param>
		/// <returns>The name of the Select By Stored Procedure.</returns>
		public string GetSelectBySPName(
			TableSchemaBase table,
			ColumnSchemaBase column)
		{
			// No separator is inserted before the column name. Table "Customer" and column "City"
			// give "usp_Customer_SelectByCity", so each column yields a distinct name within the
			// table.
			return this._SPPrefix + table.CodeName + "_" + this._SelectBySPName + column.CodeName;
		}

		/// <summary>
		/// Get the name of Insert stored procedure from table.
		/// </summary>
		/// <param name="table">The TableSchemaBase instance.</param>
		/// <returns>The name of the Insert Stored Procedure.</returns>
		public string GetInsertSPName(
			TableSchemaBase table)
		{
			// Built the same way as the other table-level names, for example
			// "usp_Customer_Insert".
			return this._SPPrefix + table.CodeName + "_" + this._InsertSPName;
		}

		/// <summary>
		/// Get the name of Delete stored procedure from table.
		/// </summary>
		/// <param name="table">The TableSchemaBase instance.</param>
		/// <returns>The name of the Delete Stored Procedure.</returns>
		public string GetDeleteSPName(
			TableSchemaBase table)
		{
			// For example "usp_Customer_Delete" under the defaults.
			return this._SPPrefix + table.CodeName + "_" + this._DeleteSPName;
		}

		/// <summary>
		/// Get the name of Update stored procedure from table.
		/// </summary>
		/// <param name="table">The TableSchemaBase instance.</param>
		/// <returns>The name of the Update Stored Procedure.</returns>
		public string GetUpdateSPName(
			TableSchemaBase table)
		{
			// For example "usp_Customer_Update" under the defaults.
			return this._SPPrefix + table.CodeName + "_" + this._UpdateSPName;
		}

	}

	#region OutPathEditor

	/// <summary>
	/// The PropertyGrid uses this editor for OutputPath to let the user pick a folder instead of
	/// typing a path.
	/// </summary>
	internal class OutputPathEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal makes the grid show an ellipsis button on the property; clicking it calls
			// EditValue.
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// The dialog is created on each edit and released before the method returns.
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.Description = "Select a folder for output files";
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// Only an OK result replaces the value. On Cancel the incoming value is returned
				// unchanged, so the property keeps its previous path.
				value = dialog.SelectedPath;
			} 
			// Dispose frees the dialog's window resources once the selected path has been read
			// from it.
			dialog.Dispose();
			return value;
		}
	}
	#endregion
}
