/*
 * Holds one database column's metadata and turns its SQL type name into text for code generation.
 * That text includes default-value literals for C# and VB.NET, a T-SQL type declaration, an
 * SqlDbType member name, and .NET, C# and VB type names. It also builds identifier forms from the
 * code name that the base constructor derives from the column name. All fields are protected and
 * set through plain setters without validation. Every type-based property except IsRowGUIDCol
 * switches on the raw _DataType with exact, case-sensitive matches, so a name such as "INT" lands
 * in each switch's default branch.
 */
using System;
using System.Resources;
using System.ComponentModel;

namespace SolnoVo.DbSchema
{
	/// <summary>
	/// ColumnSchemaBase	
	/// </summary>
	[Serializable]
	public class ColumnSchemaBase : SchemaBase
	{
		#region Member Fields

		/// <summary>
		/// Used to store the ordinal position.
		/// </summary>
		protected int _OrdinalPosition;
		/// <summary>
		/// Used to store the dataType.
		/// </summary>
		protected string _DataType;
		/// <summary>
		/// Used to store the length .
		/// </summary>
		protected int _Length;
		/// <summary>
		/// Used to store the numeric precision .
		/// </summary>
		protected int _NumericPrecision;
		/// <summary>
		/// Used to store the numeric scale .
		/// </summary>
		protected int _NumericScale;
		/// <summary>
		/// Used to store the description.
		/// </summary>
		protected string _Description;

		#endregion

		/// <summary>
		/// Initliazes an ColumnSchemaBase.
		/// </summary>
		/// <param name="name">The Schema name.</param>
		/// <param name="owner">The Schema owner.</param>
		public ColumnSchemaBase(string name, string owner) : base(name, owner)
		{
		}		

		/// <summary>
		/// Gets or sets the Ordinal Position of the column.
		/// </summary>
		[Category("Basic")]
		[Description("Gets or sets the Ordinal Position of the column.")]
		[ReadOnly(true)]
		public int OrdinalPosition
		{
			get
			{
				return _OrdinalPosition;
			}
			set
			{
				_OrdinalPosition = value;
			}
		}


		/// <summary>
		/// Gets or sets the DataType of the column.
		/// </summary>
		[Category("Basic")]
		[Description("Gets or sets the DataType of the column.")]
		[ReadOnly(true)]
		public string DataType
		{
			get
			{
				return _DataType;
			}
			set
			{
				_DataType = value;
			}
		}

		/// <summary>
		/// Gets or sets the Length of the column.
		/// </summary>
		[Category("Basic")]
		[Description("Gets or sets the Length of the column.")]
		[ReadOnly(true)]
		public int Length
		{
			get
			{
				return _Length;
			}
			set
			{
				_Length = value;
			}
		}

		/// <summary>
		/// Gets or sets the Numeric Precision of the column.
		/// </summary>
		[Category("Basic")]
		[Description("Gets or sets the Numeric Precision of the column.")]
		[ReadOnly(true)]
        public int NumericPrecision
		{
			get
			{
                // The cap applies only on read and the field keeps what was stored, so a stored 53
                // reads as 38 here.
                if (_NumericPrecision > 38)
                    return 38;
				return _NumericPrecision;
			}
			set
			{
				// Any value is accepted, including values above 38.
				_NumericPrecision = value;
			}
		}

		/// <summary>
		/// Gets or sets the Numeric Scale of the column.
		/// </summary>
		[Category("Basic")]
		[Description("Gets or sets the Numeric Scale of the column.")]
		[ReadOnly(true)]
		public int NumericScale
		{
			get
			{
				return _NumericScale;
			}
			set
			{
				_NumericScale = value;
			}
		}

		/// <summary>
		/// Gets or sets the Description of the column.
		/// </summary>
		[Category("Custom")]
		[Description("Gets or sets the Default Value of the column.")]
		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				_Description = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the DataType of the column is uniqueidentifier.
		/// </summary>
		[Category("Basic")]
		[Description("Gets a value indicating whether the DataType of the column is uniqueidentifier.")]
		[ReadOnly(true)]
		public bool IsRowGUIDCol
		{
			get
			{
				// ToLower makes this test case-insensitive, unlike the switches below, so
				// "UniqueIdentifier" also yields true; a null _DataType throws
				// NullReferenceException here.
				return _DataType.ToLower() == "uniqueidentifier";
			}
		}

        #region Output DefaultValues
		/// <summary>
		/// Gets returns the default value string for C#.
		/// </summary>
		[Category("Others")]
		public string DefaultCSharpValue
		{
			get
			{
				// The result is source text to paste into generated C#, not a runtime value; a
				// null _DataType matches no case and returns "null" from the default branch.
				switch ( _DataType )
				{
					case "int":
                    case "smallint":
                    case "tinyint":
                    case "bigint":
                    case "decimal":
                    case "numeric":
                    case "float":
                    case "real":
                    case "money":
                    case "smallmoney":
						// Integer, decimal, floating and money types all share the literal 0,
						// which the generated code converts to the declared numeric type.
						return "0";
					case "bit":
						return "false";
                    case "binary":
                    case "varbinary":
                    case "timestamp":
                    case "image":
						// Binary types map to byte arrays, a reference type, so their default is
						// the null literal.
						return "null";
                    case "varchar":
                    case "char":
                    case "nvarchar":
                    case "nchar":
                    case "text":
                    case "ntext":
                    case "sql_variant":
                    case "sysname":
						// Returns two quote characters, which is the empty string literal in
						// generated source.
						return "\"\"";					
					case "datetime":
                    case "smalldatetime":
						// This is an expression, so the date is taken when the generated code
						// runs, not when this property is read.
						return "DateTime.Now";
					case "uniqueidentifier":
						return "Guid.NewGuid()";					
					// Types with no case here, such as user-defined ones, get the null literal.
					default:
						return "null";
				}
			}
		}

		/// <summary>
		/// Gets returns the default value string for VB.NET.
		/// </summary>
		[Category("Others")]
		public string DefaultVBNetValue
		{
			get
			{
				// Same grouping as DefaultCSharpValue, with the VB spellings False and Nothing in
				// place of false and null.
				switch ( _DataType )
				{
					case "int":
                    case "smallint":
                    case "tinyint":
                    case "bigint":
                    case "decimal":
                    case "numeric":
                    case "float":
                    case "real":
                    case "money":
                    case "smallmoney":
						return "0";
					case "bit":
						return "False";
                    case "binary":
                    case "varbinary":
                    case "timestamp":
                    case "image":
						return "Nothing";
                    case "varchar":
                    case "char":
                    case "nvarchar":
                    case "nchar":
                    case "text":
                    case "ntext":
                    case "sql_variant":
                    case "sysname":
						return "\"\"";
					case "datetime":
                    case "smalldatetime":
						return "DateTime.Now";
					case "uniqueidentifier":
						return "Guid.NewGuid()";					
					default:
						// Unlisted types get Nothing, matching the null default of the C# variant.
						return "Nothing";
				}
			}
		}
		#endregion

        #region Output Databases Types

        /// <summary>
        /// Gets the type of the field as a T-SQL type, like varchar(50).
        /// </summary>
        [Category("Output Types")]
        [Description("Gets the type of the field as a T-SQL type, like varchar(50).")]
        public string SqlTypeNameWithLength
        {
            get
            {
                // Fixed-size types return their name unchanged, while sized types append stored
                // values in parentheses; for example, varchar with _Length 50 gives "varchar(50)".
                switch (_DataType)
                {
                    case "bigint":
                        return "bigint";
                    case "bit":
                        return "bit";
                    case "datetime":
                        return "datetime";
					case "image":
						return "image";
					case "int":
						return "int";
					case "money":
						return "money";
					case "ntext":
						return "ntext";
					case "real":
						return "real";
					case "smalldatetime":
						return "smalldatetime";
					case "smallint":
						return "smallint";
					case "smallmoney":
						return "smallmoney";					
					case "sql_variant":
						return "sql_variant";
					case "sysname":
						return "sysname";
					case "text":
						return "text";
					case "timestamp":
						return "timestamp";
					case "tinyint":
						return "tinyint";
					case "uniqueidentifier":
						return "uniqueidentifier";
                    // _Length is inserted exactly as stored, with no check of its range.
                    case "binary":
                        return "binary(" + _Length + ")";
                    case "char":
                        return "char(" + _Length + ")";
                    case "nchar":                        
                        return "nchar(" + _Length + ")";
					case "nvarchar":					
						return "nvarchar(" + _Length + ")";
                    case "varbinary":
                        return "varbinary(" + _Length + ")";
					case "varchar":					
						return "varchar(" + _Length + ")";
                    case "decimal":
                        // Uses the raw _NumericPrecision field rather than the capped
                        // NumericPrecision property, so precision 18 and scale 2 give "decimal(18,
                        // 2)" and a stored 53 appears as 53.
                        return "decimal(" + _NumericPrecision + ", " + _NumericScale + ")";
					case "numeric":				
						return "numeric(" + _NumericPrecision + ", " + _NumericScale + ")";
                    case "float":
                        // Float takes only a precision, so _NumericScale is left out.
                        return "float(" + _NumericPrecision + ")";					
					default:
						// Unknown types produce this placeholder word rather than a usable T-SQL
						// type.
						return "userdefined_type";
				}
			}
		}

		/// <summary>
		/// Gets the type of the field as an SqlDbType type, like 'Decimal'.
		/// </summary>
		[Category("Output Types")]
		[Description("Gets the type of the field as an SqlDbType type, like 'Decimal'.")]
		public string SqlDbTypeName
		{
			get
			{
				// Returns the name of an SqlDbType enum member as a string, for writing into
				// generated code.
				switch ( _DataType )
				{
					case "bigint":
						return "BigInt";
                    case "binary":
                        return "Binary";
                    case "bit":
                        return "Bit";
                    case "char":
                        return "Char";
					case "datetime":
						return "DateTime";
                    case "decimal":
                        return "Decimal";
                    case "float":
                        return "Float";
					case "image":
						return "Image";
					case "int":
						return "Int";
					case "money":
						return "Money";
					case "nchar":
						return "NChar";
					case "ntext":
						return "NText";
					case "nvarchar":
						return "NVarChar";
					case "numeric":
						// Numeric has no SqlDbType member of its own and shares Decimal.
						return "Decimal";					
					case "real":
						return "Real";																
					case "smallint":
						return "SmallInt";					
					case "smallmoney":
						return "SmallMoney";					
					case "sql_variant":
						return "Variant";
					case "sysname":
						// Sysname is reported as NVarChar.
						return "NVarChar";
					case "text":
						return "Text";
					case "timestamp":
						return "Timestamp";
					case "tinyint":
						return "TinyInt";
					case "varbinary":
						return "VarBinary";
					case "varchar":
						return "VarChar";
					case "smalldatetime":
						return "SmallDateTime";
					case "uniqueidentifier":
						return "UniqueIdentifier";
					default:
						// Unknown types fall back to Variant, the same result as sql_variant.
						return "Variant";
				}
			}
		}

		/// <summary>
		/// Gets the type of the field as a .NET cast type, like 'Int32'.
		/// </summary>
		[Category("Output Types")]
		[Description("Gets the type of the field as a .NET cast type, like 'Int32'.")]
		public string DotNetTypeName
		{
			get
			{
				// Returns System type names without the namespace, so callers must prefix them or
				// import System.
				switch ( _DataType )
				{
					case "bit":
						return "Boolean";					
					case "tinyint":
						return "Byte";
					case "bigint":
						return "Int64";
					case "int":					
						return "Int32";					
					case "smallint":						
						return "Int16";					
					case "decimal":
					case "money":					
					case "smallmoney":					
					case "numeric":						
						// All four exact-numeric and money types map to Decimal.
						return "Decimal";					
					case "float":
						// SQL float maps to Double and SQL real to Single.
						return "Double";					
					case "real":
						return "Single";					
					case "sysname":			
					case "char":					
					case "varchar":					
					case "text":					
					case "nchar":					
					case "nvarchar":					
					case "ntext":						
						return "String";							
					case "binary":					
					case "image":						
					case "timestamp":
					case "varbinary":
						return "Byte[]";					
					case "smalldatetime":						
					case "datetime":
						return "DateTime";					
					case "uniqueidentifier":
						return "Guid";					
					// sql_variant has no case body and falls through to default, so it shares
					// Object with unknown types.
					case "sql_variant":	
					default:						
                        return "Object";					
				}
			}
		}

		/// <summary>
		/// Gets returns the type of the field as a C# cast type, like 'int'.
		/// </summary>
		[Category("Output Types")]
		[Description("Gets returns the type of the field as a C# cast type, like 'int'.")]
		public string CSharpTypeName
		{
			get
			{
				// Returns C# keyword aliases where one exists, and type names (DateTime, Guid)
				// otherwise.
				switch ( _DataType )
				{
					case "bit":
						return "bool";					
					case "tinyint":
						return "byte";
					case "bigint":
						return "long";
					case "int":					
						return "int";					
					case "smallint":						
						return "short";					
					case "decimal":
					case "money":					
					case "smallmoney":
					case "numeric":						
						return "decimal";
					case "float":
						return "double";					
					case "real":
						// SQL real becomes C# float, while SQL float becomes double, as in
						// DotNetTypeName.
						return "float";					
					case "sysname":			
					case "char":					
					case "varchar":					
					case "text":					
					case "nchar":					
					case "nvarchar":					
					case "ntext":						
						return "string";							
					case "binary":					
					case "image":						
					case "timestamp":
					case "varbinary":
						return "byte[]";					
					case "smalldatetime":						
					case "datetime":
						return "DateTime";					
					case "uniqueidentifier":
						return "Guid";
					case "sql_variant":	
					default:						
						// sql_variant and unknown types become object.
						return "object";
				}
			}
		}

		/// <summary>
		/// Gets the type of the field as a VB cast type, like 'Decimal'.
		/// </summary>
		[Category("Output Types")]
		[Description("Gets the type of the field as a VB cast type, like 'Decimal'.")]
		public string VBNetTypeName
		{
			get
			{
				// Follows the same grouping as DotNetTypeName, but uses VB keywords such as
				// Integer, Long and Short.
				switch ( _DataType )
				{
					case "bit":
						return "Boolean";					
					case "tinyint":
						return "Byte";
					case "bigint":
						return "Long";
					case "int":					
						return "Integer";					
					case "smallint":						
						return "Short";					
					case "decimal":
					case "money":					
					case "smallmoney":
					case "numeric":						
						return "Decimal";					
					case "float":
						return "Double";					
					case "real":
						return "Single";					
					case "sysname":			
					case "char":					
					case "varchar":					
					case "text":					
					case "nchar":					
					case "nvarchar":					
					case "ntext":						
						return "String";							
					case "binary":					
					case "image":						
					case "timestamp":
					case "varbinary":
						// VB writes array types with parentheses, so binary types give "Byte()".
						return "Byte()";					
					case "smalldatetime":						
					case "datetime":
						// Date is the VB keyword for DateTime.
						return "Date";					
					case "uniqueidentifier":
						return "Guid";
					case "sql_variant":						
					default:						
						return "Object";					
				}
			}
		}

        #endregion

        #region Output Names

		/// <summary>
		/// Gets Sql paramater name, like "@OrderID".
		/// </summary>
		[Category("Output Names")]
        public string SqlParamName
		{
			get
			{
				// _CodeName comes from SchemaBase.GetCodeName, so a column named "order_id" has
				// code name "OrderId" and gives "@OrderId".
				return "@" + _CodeName;
			}
		}
 
		/// <summary>
		/// Gets Method paramater name, like "orderID".
		/// </summary>
		[Category("Output Names")]
		public string MethodParamName
		{
			get
			{
				// Lowercases only the first character and keeps the rest, so "OrderId" gives
				// "orderId"; an empty _CodeName makes Substring(0, 1) throw
				// ArgumentOutOfRangeException, and a one-character name gives an empty tail.
				return _CodeName.Substring(0, 1).ToLower() + _CodeName.Substring(1, _CodeName.Length - 1 );
			}
		}

		/// <summary>
		/// Gets Field name, like "_orderID".
		/// </summary>
		[Category("Output Names")]
		public string FieldName
		{
			get
			{
				// Builds on MethodParamName, so "OrderId" gives "_orderId" and an empty code name
				// throws in the same way.
				return "_" + MethodParamName;
			}
		}

		/// <summary>
		/// Gets Property name, like "OrderID".
		/// </summary>
		[Category("Output Names")]
		public string PropertyName
		{
			get
			{
				// Returns the same value as the inherited CodeName property.
				return _CodeName;
			}
		}

		#endregion
	}
}
