using System;
using System.Data;
using System.Windows.Forms;
using SolnoVo.DbSchema;
using System.ComponentModel;
using System.Resources;

namespace SolnoVo {
	/// <summary>
	/// A treeview control that automatically connects to a propertyGrid sibling
	/// control to delegate visual selection state of the treeview to the grid.
	/// </summary>
	public class Schema : TreeView {
		/// <summary>
		/// Owned by components, so it is released when components is disposed.
		/// </summary>
		private ImageList schemaIcons;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Shows the value of whichever node is selected; set once in the constructor.
		/// </summary>
		ViewProperties grid;

		/// <summary>
		/// Creates a new instance of this control, connected to the
		/// property grid that displays the selected item.
		/// </summary>
		public Schema(ViewProperties propertyGrid) {
			InitializeComponent();
			grid = propertyGrid;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
       
		/// <summary>
		/// Load a project by configuring this tree control to reflect
		/// the setting, database, and views in the referenced project.
		/// </summary>
		/// <param name="project">The project to display.</param>
		public void Load(Project project)	{
		// configure tree
		BeginUpdate();
		// Clearing first means a second Load replaces the previous project instead of appending to
		// it.
		Nodes.Clear();
		Database db = project.Database;
		ProjectSetting setting = project.Setting;

		// add top most node, this is our project & its settings
		Item settingItem = new Item(setting.Name, 0, 0, SchemaType.Setting, setting);
		Nodes.Add(settingItem);

		// add the database below the project setting
		Item databaseItem = new Item(db.Name, 1, 1, SchemaType.Database, db);
		settingItem.Nodes.Add(databaseItem);

		// add the folders for tables and views
		Item tablesItem = new Item(StringTable.Get("", 1499180940), 2, 2, SchemaType.Tables, db.Tables);
		databaseItem.Nodes.Add(tablesItem);
		Item viewsItem = new Item(StringTable.Get("", 1432214357), 3, 3, SchemaType.Views, db.Views);
		databaseItem.Nodes.Add(viewsItem);

		// walk the tables of the database, then walk the columns
		// in each table, creating leaves for each column.
		foreach(DbTable table in db.Tables)    {
			// add this table
			Item tableItem = new Item(table.Name, 4, 4, SchemaType.Table, table);
			tablesItem.Nodes.Add(tableItem);

			// add the columns of this table, primary keys get their own icon
			foreach(DbTableColumn column in table.Columns)   {
				// Only the icon number differs; both branches add a Column node that carries the
				// column.
				if (column.IsPrimaryKey) {
					Item columnItem = new Item(column.Name, 7, 7, SchemaType.Column, column);
					tableItem.Nodes.Add(columnItem);
				} else {
					Item columnItem = new Item(column.Name, 6, 6, SchemaType.Column, column);
					tableItem.Nodes.Add(columnItem);
				}	
			}
		}
			
		// do the same thing for any database views
		foreach(DbView view in db.Views) {
			// add this view
			Item viewItem = new Item(view.Name, 5, 5, SchemaType.View, view);	
			viewsItem.Nodes.Add(viewItem);

			// walk the columns that comprise the view & add them in
			foreach(DbViewColumn column in view.Columns) {
				// View columns reuse the non-key column icon number but carry the ViewColumn type.
				Item columnItem = new Item(column.Name, 6, 6, SchemaType.ViewColumn, column);
				viewItem.Nodes.Add(columnItem);
			}
		}
			
		// all of the data has been added at this point, expand the collection to finish & select the setting
		settingItem.Expand();
		databaseItem.Expand();
		// expand the table list
		tablesItem.Expand();
		// expand the view list
		viewsItem.Expand();
		// select our initial node, our project
		SelectedNode = settingItem;
		// Selecting the setting node just above raises AfterSelect, which puts the setting in the
		// grid. EndUpdate must pair with the BeginUpdate at the top, or painting stays suspended.
		EndUpdate();
		} // end load
		
		/// <summary>
		/// Fires this event when an item is selected in the treeview.
		/// </summary>
		protected override void OnAfterSelect(TreeViewEventArgs e) {
			// Base runs first so other AfterSelect subscribers see the event before the grid
			// changes. The cast below assumes every node is an Item, as Load adds them.
			base.OnAfterSelect(e);
			// reference the displayed node
			Item item = (Item)e.Node;
			// see if it corresponds to a database object or associated value
			switch (item.Type) {
				// Every node that stands for a single object shows that object in the grid.
				case SchemaType.Table:
					this.grid.SelectedObject = item.Value;
					return;
				case SchemaType.Column:
					this.grid.SelectedObject = item.Value;
					return;
				case SchemaType.View:
					this.grid.SelectedObject = item.Value;
					return;
				case SchemaType.ViewColumn:
					this.grid.SelectedObject = item.Value;
					return;
				case SchemaType.Setting:
					this.grid.SelectedObject = item.Value;
					return;
				case SchemaType.Database:
					this.grid.SelectedObject = item.Value;
					return;
				// Folder nodes clear the grid instead of showing their collection.
				case SchemaType.Tables:
				case SchemaType.Views:
					this.grid.SelectedObject = null;
					return;
				// Any other type leaves the grid's previous selection in place.
				default:
					return;
			}
		} // end event override

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent() {
			components = new System.ComponentModel.Container();
			schemaIcons = new ImageList(components);
			schemaIcons.ImageSize = new System.Drawing.Size(16, 16);
			schemaIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)(new System.Resources.ResourceManager(typeof(Schema)).GetObject(StringTable.Get("", 1411402049)));
			schemaIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ImageIndex = 0;
			this.ImageList = schemaIcons;
			this.SelectedImageIndex = 0;
		}
	}
}
