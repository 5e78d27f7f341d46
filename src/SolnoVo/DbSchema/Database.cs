using System;
using System.Resources;
using System.ComponentModel;

namespace SolnoVo.DbSchema
{
	/// <summary>
	/// Database	
	/// </summary>
	[Serializable]
	public class Database : SchemaBase
	{
		/// <summary>
		/// Used to store the table's collection.
		/// </summary>
		private DbTables _Tables;

		/// <summary>
		/// Used to store the views' collection.
		/// </summary>
		private DbViews _Views;

		/// <summary>
		/// Initliazes an Database.
		/// </summary>
		/// <param name="name">The Schema name.</param>
		/// <param name="owner">The Schema owner.</param>
		public Database(string name, string owner) : base(name, owner)
		{
		}
		
		/// <summary>
		/// Gets or sets the table's collection.
		/// </summary>
		[Browsable(false)]
		public DbTables Tables
		{
			get
			{
				return _Tables;
			}
			set
			{
				_Tables = value;
			}
		}

		/// <summary>
		/// Gets the available table's collection.
		/// </summary>
		[Browsable(false)]
		public DbTables AvailableTables
		{
			get
			{								
				// Builds a new collection on each call, so changing the result leaves Tables
				// unchanged. Order is kept, and the result is empty when every table is excluded.
				DbTables availableTables = new DbTables();				
				// Tables must be set first, since the constructor leaves it null.
				foreach( DbTable table in _Tables )			
				{
					if (!table.IsExcluded)
						availableTables.Add(table);
				}
				return availableTables;				
			}
		}

		/// <summary>
		/// Gets or sets the views' collection.
		/// </summary>
		[Browsable(false)]
		public DbViews Views
		{
			get
			{
				return _Views;
			}
			set
			{
				_Views = value;
			}
		}

		/// <summary>
		/// Gets the available views' collection.
		/// </summary>
		[Browsable(false)]
		public DbViews AvailableViews
		{
			get
			{								
				// Filters Views the same way, and Views must likewise be set before this is read.
				DbViews availableViews = new DbViews();				
				foreach( DbView view in _Views )			
				{
					if (!view.IsExcluded)
						availableViews.Add(view);
				}
				return availableViews;				
			}
		}

		/// <summary>
		/// Gets the number of tables contained within the database.
		/// </summary>
		[Category("Basic")]
		[Description("Gets the number of tables contained within the database.")]
		public int TablesCount
		{
			get
			{
				// Counts excluded tables too, so this can exceed AvailableTables.Count.
				return _Tables.Count;
			}
		}

		/// <summary>
		/// Gets the number of views contained within the database.
		/// </summary>
		[Category("Basic")]
		[Description("Gets the number of views contained within the database.")]
		public int ViewsCount
		{
			get
			{
				return _Views.Count;
			}
		}
	}
}
