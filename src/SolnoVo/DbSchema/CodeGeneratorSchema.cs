using System;
using System.Collections;
using System.ComponentModel;
using System.Text;

namespace SolnoVo.DbSchema
{
	/// <summary>
	/// Represents a table in a Database.
	/// </summary>
	/// <remarks>
	///   Table stores basic information about a table in the database 
	///   including its columns via the Columns member of the table. Table is
	///   used to display table information in an easy to read format to ease
	///   modification of the appropriate table properties.
	/// </remarks>
	[Serializable()]
	public class DbTable : TableSchemaBase
	{	
		/// <summary>
		/// Columns starts null and must be set before any list or count below is read. Each of them
		/// iterates it and would throw NullReferenceException.
		/// </summary>
		private DbTableColumns			_Columns;
		private bool					_GenerateSelectBySP;
		private bool					_GenerateDeleteSP;
		private bool					_GenerateInsertSP;
		private bool					_GenerateUpdateSP;

		/// <summary>
		///   Constructor. Constructs a new table with the given name.
		/// </summary>
		public DbTable(string name, string owner) : base(name, owner)
		{	
			// These match the DefaultValue(true) attributes below. The property grid shows a value
			// in bold when it differs from that attribute, so change both together.
			_GenerateSelectBySP			= true;
			_GenerateDeleteSP			= true;
			_GenerateInsertSP			= true;
			_GenerateUpdateSP			= true;
		}
		#region Category : Data

		/// <summary>
		/// Gets the list of columns contained within the table.
		/// </summary>
		[Browsable(false)]
		public DbTableColumns Columns
		{
			get { return _Columns; }
			set { _Columns = value; }
		}


		/// <summary>
		/// Gets the list of available columns contained within the table.
		/// </summary>
		[Browsable(false)]
		public DbTableColumns AvailableColumns
		{
			get
			{
				// Each of these lists is a new collection built on every read. Adding to it leaves
				// the table unchanged, while the columns in it are the table's own objects.
				DbTableColumns list = new DbTableColumns();
				foreach (DbTableColumn tableColumn in _Columns)
					if (!tableColumn.IsExcluded)
						list.Add(tableColumn);
				return list;
			}
		}
	
		/// <summary>
		/// Gets the list of writable columns contained within the table.
		/// </summary>
		[Browsable(false)]
		public DbTableColumns WritableColumns
		{
			get
			{
				DbTableColumns list = new DbTableColumns();
				foreach (DbTableColumn tableColumn in _Columns)
					if (!tableColumn.IsExcluded && !tableColumn.IsReadOnly)
						list.Add(tableColumn);
				return list;
			}
		}

		/// <summary>
		/// Gets the list of updatable columns contained within the table.
		/// </summary>
		[Browsable(false)]
		public DbTableColumns UpdatableColumns
		{
			get
			{
				DbTableColumns list = new DbTableColumns();
				// Primary key columns never appear here, even when writable.
				foreach (DbTableColumn tableColumn in _Columns)
					if (!tableColumn.IsPrimaryKey && !tableColumn.IsExcluded && !tableColumn.IsReadOnly)
						list.Add(tableColumn);
				return list;
			}
		}

		/// <summary>
		/// Gets the list of columns for the updated SP parameters.
		/// </summary>
		[Browsable(false)]
		public DbTableColumns UpdateParamColumns
		{
			get
			{
				DbTableColumns list = new DbTableColumns();
				// Identity columns are kept although read only, so they become parameters of the
				// update procedure. Timestamp and computed columns are left out unless they are
				// also identity.
				foreach (DbTableColumn tableColumn in _Columns)
					if (!tableColumn.IsExcluded && (tableColumn.IsIdentity || !tableColumn.IsReadOnly))
						list.Add(tableColumn);
				return list;
			}
		}


		/// <summary>
		///   Gets the number of columns contained within the table.
		/// </summary>
		[
		Category("Other"),
		Description("Gets the number of columns contained within the table.")
		]
		public int ColumnsCount
		{
			get { return _Columns.Count; }
		}

		/// <summary>
		///   Gets the number of Primary Key columns contained within the table.
		/// </summary>
		[
		Category("Other"),
		Description("Gets the number of Primary Key columns contained within the table."), 
		ReadOnly(true)
		]
		public int PrimaryKeysCount
		{
			get 
			{ 
				int Count = 0;
				foreach (DbTableColumn tableColumn in _Columns)
					if (tableColumn.IsPrimaryKey)
						Count++;

				return Count;
			}
		}

		/// <summary>
		/// Gets the list of Primary Keys column within the table.
		/// </summary>
		[Browsable(false)]
		public DbTableColumns PrimaryKeyColumns
		{
			get 
			{ 
				DbTableColumns list = new DbTableColumns();
				foreach (DbTableColumn tableColumn in _Columns)
					if (tableColumn.IsPrimaryKey)
						list.Add(tableColumn);

				return list;
			}
		}

		/// <summary>
		///   Gets the number of Unique Constraint columns contained within the table.
		/// </summary>
		[
		Category("Other"),
		Description("Gets the number of Unique Constraint columns contained within the table.")
		]
		public int UniquesCount
		{
			get 
			{ 
				int Count = 0;
				// A column that is both unique and primary key counts only among the primary keys.
				foreach (DbTableColumn tableColumn in _Columns)
					if (tableColumn.IsUnique && !tableColumn.IsPrimaryKey)
						Count++;

				return Count;
			}
		}

		/// <summary>
		/// Gets the list of Unique columns within the table.
		/// </summary>
		[Browsable(false)]
		public DbTableColumns UniqueColumns
		{
			get 
			{ 
				DbTableColumns list = new DbTableColumns();
				foreach (DbTableColumn tableColumn in _Columns)
					if (tableColumn.IsUnique && !tableColumn.IsPrimaryKey)
						list.Add(tableColumn);

				return list;
			}
		}

		/// <summary>
		///   Gets the number of Foreign Key columns contained within the table.
		/// </summary>
		[
		Category("Other"),
		Description("Gets the number of Foreign Key columns contained within the table.")
		]
		public int ForeignKeysCount
		{
			get 
			{ 
				int Count = 0;
				// As with unique columns, a foreign key that is also a primary key is left out
				// here and in ForeignKeys.
				foreach (DbTableColumn tableColumn in _Columns)
					if (tableColumn.IsForeignKey && !tableColumn.IsPrimaryKey)
						Count++;

				return Count;
			}
		}

		/// <summary>
		/// Gets the list of Foreigns key columns within the table.
		/// </summary>
		[Browsable(false)]
		public DbTableColumns ForeignKeys
		{
			get 
			{ 
				DbTableColumns list = new DbTableColumns();
				foreach (DbTableColumn tableColumn in _Columns)
					if (tableColumn.IsForeignKey && !tableColumn.IsPrimaryKey)
						list.Add(tableColumn);

				return list;
			}
		}

		/// <summary>
		/// Determines wether there is an Identity Column.
		/// </summary>
		[Category("Other")]
		public bool HasIdentityColumn
		{
			get 
			{ 
				foreach (DbTableColumn tableColumn in _Columns)
					if (tableColumn.IsIdentity)
						return true;
					
				return false; 
			}
		}

		/// <summary>
		/// Gets the identity column of a Table.
		/// </summary>
		[Browsable(false)]
		public DbTableColumn IdentityColumn
		{
			get 
			{ 
				// Null when no column is identity. With more than one, the first in column order.
				// HasIdentityColumn is true exactly when this is not null.
				DbTableColumn currentColumn = null;

				foreach (DbTableColumn tableColumn in _Columns)
				{
					if (tableColumn.IsIdentity)
					{
						currentColumn = tableColumn;
						break;
					}
				}

				return currentColumn; 
			}
		}
		#endregion

		#region Category : Generation

		/// <summary>
		/// Gets or sets a value indicating whether SelectBy stored procedures will be generated for this table.
		/// </summary>
		[
		Category("Generation"), 
		DefaultValue(true),
		Description("Gets or sets a value indicating whether SelectBy stored procedures will be generated for this table.")
		]
		public bool GenerateSelectBySP
		{
			get { return _GenerateSelectBySP; }
			set { _GenerateSelectBySP = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether Delete stored procedures will be generated for this table.
		/// </summary>
		[
		Category("Generation"), 
		DefaultValue(true),
		Description("Gets or sets a value indicating whether Delete stored procedures will be generated for this table.")
		]
		public bool GenerateDeleteSP
		{
			get { return _GenerateDeleteSP; }
			set { _GenerateDeleteSP = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether Insert stored procedures will be generated for this table.
		/// </summary>
		[
		Category("Generation"), 
		DefaultValue(true),
		Description("Gets or sets a value indicating whether Insert stored procedures will be generated for this table.")
		]
		public bool GenerateInsertSP
		{
			get { return _GenerateInsertSP; }
			set { _GenerateInsertSP = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether Update stored procedures will be generated for this table.
		/// </summary>
		[
		Category("Generation"), 
		DefaultValue(true),
		Description("Gets or sets a value indicating whether Update stored procedures will be generated for this table.")
		]
		public bool GenerateUpdateSP
		{
			get { return _GenerateUpdateSP; }
			set { _GenerateUpdateSP = value; }
		}

		#endregion
	}

	/// <summary>
	///   Represents a column of a table.
	/// </summary>
	/// <remarks>
	///   TableColumn contains schema information about a table's column.
	///   TableColumn is used to display the information about a table's column.
	/// </remarks>
	[Serializable()]
	public class DbTableColumn : ColumnSchemaBase
	{	
		private string			_DefaultValue;
		private bool			_IsComputed;
		private bool			_IsPrimaryKey;
		private bool			_IsForeignKey;
		private bool			_IsUnique;
		private bool			_IsIdentity;
		private bool			_IsNullable;
		private bool			_IsCheck;
		private string			_CheckClause;
		private bool			_IsExcluded;

		/// <summary>
		/// Gets a string that represents a default value for this column.
		/// </summary>
		/// <remarks>Null will be the default, if none is available.</remarks>
		[Category("Others")]
		public string DefaultSPValue
		{
			get
			{
				// A default read from the database wins, and only a null or empty DefaultValue
				// falls back to the type. The results are SQL expression text, so "''" is an empty
				// string literal. For example, decimal gives "0", datetime gives "GETDATE()", and
				// an unlisted type such as xml gives "NULL".
				if (!string.IsNullOrEmpty(_DefaultValue))
					return _DefaultValue;

				// The switch is case-sensitive, so _DataType must hold lowercase names such as
				// "int", not "INT". Any other spelling takes the default.
				switch(_DataType)
				{
					case "int":
					case "smallint":
					case "tinyint":
					case "bigint":
					case "bit":
					case "binary":
					case "decimal":
					case "image":
					case "numeric":
					case "timestamp":
					case "varbinary":
						return "0";
					case "varchar":
					case "char":
					case "nvarchar":
					case "nchar":
					case "text":
					case "ntext":
					case "sql_variant":
					case "sysname":
						return "''";
					case "datetime":
					case "smalldatetime":
						return "GETDATE()";
					case "float":
					case "real":
					case "money":
					case "smallmoney":
						return "0.0";
					case "uniqueidentifier":
						return "NEWID()";
					default:
						return "NULL";
				}
			}
		}


		/// <summary>
		/// Determines wether we have to check for NULL variables in code generation methods.
		/// </summary>
		[Browsable(false)]
		public bool IsNullCheckNeeded
		{
			get 
			{ 
				// True only for nullable image, text and ntext. Every other type, listed below or
				// not, gives false.
				if (!_IsNullable)
					return false;

				switch (_DataType)
				{
					case "image":
					case "text":
					case "ntext":
						return true;
					case "int":
					case "smallint":
					case "tinyint":
					case "bigint":
					case "bit":
					case "binary":
					case "decimal":
					case "sql_variant":
					case "sysname":
					case "datetime":
					case "smalldatetime":
					case "timestamp":
					case "float":
					case "real":
					case "money":
					case "smallmoney":
					case "uniqueidentifier":
					case "numeric":
					case "varchar":
					case "char":
					case "nvarchar":
					case "nchar":
					case "varbinary":
						return false;
				}

				return false;
			}
		}

		/// <summary>
		///   Constructs a new table column, with the given name and table owner.
		/// </summary>
		public DbTableColumn(string name, string owner) : base(name, owner)
		{

		}
		#region Category : Data


		/// <summary>
		///   Gets or sets the Default Value of the column.
		/// </summary>
		[
		Category("Basic"), ReadOnly(true),
		Description("Gets or sets the Default Value of the column.")
		]
		public string DefaultValue
		{
			get { return _DefaultValue; }
			set { _DefaultValue = value; }
		}


		/// <summary>
		/// Gets or sets a value indicating whether this column is excluded in code generations.
		/// </summary>
		[
		Category("Custom"),
		DefaultValue(false),
		Description("Gets or sets a value indicating whether this column is excluded in code generations.")
		]
		public bool IsExcluded
		{
			get { return _IsExcluded; }

			// On a primary key column every assignment, true or false, is ignored, so IsPrimaryKey
			// must be set before IsExcluded for the guard to apply.
			set 
			{ 
				// Primary Key columns cannot be excluded.
				if (!IsPrimaryKey)
					_IsExcluded = value; 
			}
		}


		/// <summary>
		///   Gets or sets a value indicating whether the column references a computed column.
		/// </summary>
		[
		Category("Basic"), 
		ReadOnly(true),
		Description("Gets or sets a value indicating whether the column references a computed column.")
		]
		public bool IsComputed
		{
			get { return _IsComputed; }
			set { _IsComputed = value; }
		}


		/// <summary>
		///   Gets or sets a value indicating whether the column has a Identity property.
		/// </summary>
		[
		Category("Basic"), 
		ReadOnly(true),
		Description("Gets or sets a value indicating whether the column has a Identity property.")
		]
		public bool IsIdentity
		{
			get { return _IsIdentity; }
			set { _IsIdentity = value; }
		}


		/// <summary>
		///   Gets or sets a value indicating whether the column has a Foreign Key constraint.
		/// </summary>
		[
		Category("Constraints"), 
		ReadOnly(true),
		Description("Gets or sets a value indicating whether the column has a Foreign Key constraint.")
		]
		public bool IsForeignKey
		{
			get { return _IsForeignKey; }
			set { _IsForeignKey = value; }
		}

		/// <summary>
		///   Gets or sets a value indicating whether the column has a Primary Key constraint.
		/// </summary>
		[
		Category("Constraints"), 
		ReadOnly(true),
		Description("Gets or sets a value indicating whether the column has a Primary Key constraint.")
		]
		public bool IsPrimaryKey
		{
			get { return _IsPrimaryKey; }
			set { _IsPrimaryKey = value; }
		}


		/// <summary>
		///   Gets or sets a value indicating whether the column is nullable.
		/// </summary>
		[
		Category("Basic"), 
		ReadOnly(true),
		Description("Gets or sets a value indicating whether the column is nullable.")
		]
		public bool IsNullable
		{
			get { return _IsNullable; }
			set { _IsNullable = value; }
		}


		/// <summary>
		///   Gets or sets a value indicating whether the column has a Unique constraint.
		/// </summary>
		[
		Category("Constraints"), 
		ReadOnly(true),
		Description("Gets or sets a value indicating whether the column has a Unique constraint.")
		]
		public bool IsUnique
		{
			get { return _IsUnique; }
			set { _IsUnique = value; }
		}


		/// <summary>
		///   Gets or sets a value indicating whether the column has a Check constraint.
		/// </summary>
		[
		Category("Constraints"), 
		ReadOnly(true),
		Description("Gets or sets a value indicating whether the column has a Check constraint.")
		]
		public bool IsCheck
		{
			get { return _IsCheck; }
			set { _IsCheck = value; }
		}


		/// <summary>
		///   Gets or sets the Check Clause of the column.
		/// </summary>
		[
		Category("Constraints"), 
		ReadOnly(true),
		Description("Gets or sets the Check Clause of the column.")
		]
		public string CheckClause
		{
			get { return _CheckClause; }
			set { _CheckClause = value; }
		}

		#endregion

		#region Category : Others

		/// <summary>
		/// Gets a value indicating whether the column is read only.
		/// </summary>
		[
		Category("Basic"),
		ReadOnly(true),
		Description("Gets a value indicating whether the column is read only.")
		]
		public bool IsReadOnly
		{
			get 
			{ 
				// Timestamp, identity and computed columns are read only, which drops them from
				// WritableColumns and UpdatableColumns.
				switch (_DataType)
				{
					case "timestamp":
						return true;
				}

				if (_IsIdentity || _IsComputed)
					return true;

				return false;
			}
		}

		#endregion
	}

	/// <summary>
	///   Contains DbTableColumn objects.
	/// </summary>
	[Serializable()]
	public class DbTableColumns : CollectionBase
	{
		/// <summary>
		/// There is no duplicate check. Adding a column twice lists it twice, and the name indexer
		/// then returns the first.
		/// </summary>
		public DbTableColumn Add(DbTableColumn column)
		{
			InnerList.Add(column);
			return column;
		}

		public DbTableColumn this[int index]
		{
			get { return (DbTableColumn) InnerList[index]; }
		}

		/// <summary>
		/// A linear search with case-sensitive ordinal comparison. It gives the first match, or
		/// null when no name matches. The other collections below look up by name the same way.
		/// </summary>
		public DbTableColumn this[string columnName]
		{
			get 
			{ 
				foreach (object obj in InnerList)
				{
					DbTableColumn currentColumn = (DbTableColumn) obj;
					
					if (currentColumn.Name == columnName)
						return currentColumn;
				}

				return null; 
			}
		}


		public void Remove(DbTableColumn column)
		{
			InnerList.Remove(column);
		}

		public void Remove(int index)
		{
			// An index outside the list throws ArgumentOutOfRangeException here.
			object item = InnerList[index];
			if (item != null)
				InnerList.Remove(item);
		}
	}

	/// <summary>
	///   Represents a collection of tables in a database.
	/// </summary>
	[Serializable()]
	public class DbTables : CollectionBase
	{
		public DbTable Add(DbTable table)
		{
			InnerList.Add(table);
			return table;
		}

		public DbTable this[int index]
		{
			get { return (DbTable) InnerList[index]; }
		}

		public DbTable this[string tableName]
		{
			get 
			{ 
				foreach (object obj in InnerList)
				{
					DbTable currentTable = (DbTable) obj;
					
					if (currentTable.Name == tableName)
						return currentTable;
				}

				return null; 
			}
		}


		public void Remove(DbTable table)
		{
			InnerList.Remove(table);
		}

		public void Remove(int index)
		{
			object item = InnerList[index];
			if (item != null)
				InnerList.Remove(item);
		}
	}

	[Serializable()]
	public class DbView : TableSchemaBase
	{
		/// <summary>
		/// As in DbTable, Columns starts null and must be set before AvailableColumns is read.
		/// </summary>
		private DbViewColumns					_Columns;

		public DbView(string name, string owner) : base(name, owner)
		{	
		}

		#region Category : Columns

		/// <summary>
		///   Gets the list of columns contained within the table.
		/// </summary>
		[Browsable(false)]
		public DbViewColumns Columns
		{
			get { return _Columns; }
			set { _Columns = value; }
		}

		/// <summary>
		/// Gets the list of available columns contained within the table.
		/// </summary>
		[Browsable(false)]
		public DbViewColumns AvailableColumns
		{
			get
			{
				DbViewColumns list = new DbViewColumns();
				foreach (DbViewColumn viewColumn in _Columns)
					if (!viewColumn.IsExcluded)
						list.Add(viewColumn);
				return list;
			}
		}
		#endregion
	}

	[Serializable()]
	public class DbViewColumn : ColumnSchemaBase
	{
		#region Static helper methods

		public static string GetMethodParameterName(string parameterName)
		{
			// Prefixes "p" and upper-cases the first letter, so "orderId" gives "pOrderId" and "x"
			// gives "pX". An empty name throws ArgumentOutOfRangeException.
			return "p" + parameterName.Substring(0, 1).ToUpper() + parameterName.Substring(1, parameterName.Length - 1);
		}

		#endregion

		private bool				_IsExcluded;

		public DbViewColumn(string name, string owner) : base(name, owner)
		{
		}


		[Browsable(false)]
		public string CSSelectInputParam
		{
			get
			{
				StringBuilder sb = new StringBuilder();

				// The text follows the ten-argument SqlParameter constructor: name, type, size,
				// direction, nullability, precision, scale, source column, row version, value. The
				// arguments must stay in that order, and the value is the generated method
				// parameter.
				sb.Append("new SqlParameter(\"")
					.Append(SqlParamName)
					.Append("\", SqlDbType.")
					.Append(SqlDbTypeName)
					.Append(", ")
					.Append(Length)
					.Append(", ParameterDirection.Input, false, ")
					.Append(NumericPrecision)
					.Append(", ")
					.Append(NumericScale)
					.Append(", \"\", DataRowVersion.Proposed, ")
					.Append(MethodParamName)
					.Append(")");

				return sb.ToString();
			}
		}

		[Browsable(false)]
		public string VBSelectInputParam
		{
			get
			{
				StringBuilder sb = new StringBuilder();

				// Only the New keyword differs from the C# form, since false and the rest read
				// alike in VB.
				sb.Append("New SqlParameter(\"")
					.Append(SqlParamName)
					.Append("\", SqlDbType.")
					.Append(SqlDbTypeName)
					.Append(", ")
					.Append(Length)
					.Append(", ParameterDirection.Input, false, ")
					.Append(NumericPrecision)
					.Append(", ")
					.Append(NumericScale)
					.Append(", \"\", DataRowVersion.Proposed, ")
					.Append(MethodParamName)
					.Append(")");

				return sb.ToString();
			}
		}
		#region Category : Custom

		/// <summary>
		/// Gets or sets a value indicating whether this column is excluded in code generations.
		/// </summary>
		[
		Category("Custom"),
		DefaultValue(false)
		]
		public bool IsExcluded
		{
			get { return _IsExcluded; }
			// Unlike table columns, any view column can be excluded, with no primary key guard.
			set { _IsExcluded = value; } 
		}
		#endregion
	}


	/// <summary>
	///   Contains DbViewColumn objects.
	/// </summary>
	[Serializable()]
	public class DbViewColumns : CollectionBase
	{
		public DbViewColumn Add(DbViewColumn column)
		{
			InnerList.Add(column);
			return column;
		}

		public DbViewColumn this[int index]
		{
			get { return (DbViewColumn) InnerList[index]; }
		}

		public DbViewColumn this[string columnName]
		{
			get 
			{ 
				foreach (object obj in InnerList)
				{
					DbViewColumn currentColumn = (DbViewColumn) obj;
					
					if (currentColumn.Name == columnName)
						return currentColumn;
				}

				return null; 
			}
		}


		public void Remove(DbViewColumn column)
		{
			InnerList.Remove(column);
		}

		public void Remove(int index)
		{
			object item = InnerList[index];
			if (item != null)
				InnerList.Remove(item);
		}
	}

	[Serializable()]
	public class DbViews : CollectionBase
	{
		public DbView Add(DbView view)
		{
			InnerList.Add(view);
			return view;
		}
		public DbView this[int index]
		{
			get { return (DbView) InnerList[index]; }
		}

		public DbView this[string viewName]
		{
			get 
			{ 
				foreach (object obj in InnerList)
				{
					DbView currentView = (DbView) obj;
					
					if (currentView.Name == viewName)
						return currentView;
				}

				return null; 
			}
		}

		public void Remove(DbView view)
		{
			InnerList.Remove(view);
		}

		public void Remove(int index)
		{
			object item = InnerList[index];
			if (item != null)
				InnerList.Remove(item);
		}
	}

	[Serializable()]
	public class Project
	{
		private ProjectSetting		_Setting;
		private Database			_Database;

		public ProjectSetting Setting
		{
			get { return _Setting; }
			set { _Setting = value; }
		}

		public Database Database
		{
			get { return _Database; }
			set { _Database = value; }
		}

	}
}
