using System;
using System.Resources;
using System.Text;
using System.ComponentModel;

namespace SolnoVo.DbSchema
{
	/// <summary>
	/// SchemaBase.	
	/// </summary>
	[Serializable]
	public class SchemaBase
	{
        /// <summary>
        /// Used to store the schema name.
        /// </summary>
        protected string _Name;

		/// <summary>
		/// Used to store the schema owner name.
		/// </summary>
		protected string _Owner;

		/// <summary>
		/// Used to store the schema code name.
		/// </summary>
		protected string _CodeName;

		/// <summary>
		/// Initializes an SchemaBase.
		/// </summary>
		/// <param name="name">The Schema name.</param>
		/// <param name="owner">The Schema owner.</param>
		public SchemaBase(string name,string owner)
		{
			_Name = name;
			_Owner = owner;
			// The code name is derived once here. Name has no setter, and CodeName can later be
			// set apart from it.
			_CodeName = GetCodeName(name);
		}

		/// <summary>
		/// Gets or sets the Schema name.
		/// </summary>
		[Category("Basic")]
		[Description("Gets or sets the Schema name.")]
		public string Name
		{
			get
			{
				return _Name;
			}
		}

		/// <summary>
		/// Gets or sets the Schema owner.
		/// </summary>
		[Category("Basic")]
		[Description("Gets or sets the Schema owner.")]
		public string Owner
		{
			get
			{
				return _Owner;
			}
		}

		/// <summary>
		/// Gets the Schema full name.
		/// </summary>
		[Category("Basic")]
		[Description("Gets the Schema full name.")]
		public string FullName
		{
			get
			{
				// An owner of "dbo" and a name of "Orders" give "[dbo].[Orders]".
				return "[" + _Owner + "].[" + _Name + "]";
			}
		}

		/// <summary>
		/// Gets or sets the Schema code name.
		/// </summary>
		[Category("Custom")]
		[Description("Gets or sets the Schema code name.")]
		public string CodeName
		{
			get
			{
				return _CodeName;
			}
			set
			{
				// Values are normalised, so setting "order_id" reads back as "OrderId".
				_CodeName = GetCodeName(value);
			}
		}

		/// <summary>
		/// Gets returns the schema code name from a raw name.
		/// </summary>
		/// <param name="name">The raw name.</param>
		public static string GetCodeName(string name)
		{
			StringBuilder codeName = new StringBuilder();
			bool characterHasBeenTranscribed = false;

			// Trimming first keeps a leading space from becoming the first character. A null name
			// throws NullReferenceException, and an all-blank name returns an empty string.
			name = name.Trim();
			if( name.Length > 0 )
				codeName.Append( name.Substring(0,1).ToUpper() );
			
			// Only spaces and underscores are dropped, and the character after a run of them is
			// uppercased: "order__line id" gives "OrderLineId". A leading underscore stays, since
			// ToUpper leaves it as is: "_id" gives "_id".
			for(int i = 1; i < name.Length; i++)
			{
				char character = name[i];
				if( ( character == ' ' ) || ( character == '_' ) )
				{
					characterHasBeenTranscribed = true;
				}
				else
				{
					if( characterHasBeenTranscribed )
					{
						codeName.Append( character.ToString().ToUpper() );
					}
					else
					{
						codeName.Append( character );
					}
					// Resetting the flag here means only the first character after a run of
					// separators is uppercased.
					characterHasBeenTranscribed = false;
				}
			}
			return codeName.ToString();
		}
	}
}
