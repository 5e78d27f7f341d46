using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace SolnoVo {

	/// <summary>
	/// Wrapper class of the standard property grid for controlling
	/// grid content.
	/// </summary>
	public class ViewProperties : PropertyGrid	{
		// a popup menu that appears when the user right clicks the grid.
		ContextMenu popupMenu;
		// menu item that resets selected property values.
		MenuItem menuReset;
		/// <summary>
		/// A menu item for showing or hiding the help window.
		/// </summary>
		MenuItem menuHelp;

		/// <summary>
		/// Creates a new instance of this class of property grid, 
		/// initializes the grid to have a default menu.
		/// </summary>
		public ViewProperties() {
			// fill the client region
			this.Dock = DockStyle.Fill;
            
			// configure the popup menu
			this.popupMenu = new ContextMenu();
           
			// add the reset menu option
			this.menuReset = new MenuItem();
			// Index gives the item's place in popupMenu: reset first, help second.
			this.menuReset.Index = 0;
			this.menuReset.Text = StringTable.Get("", 281144282);
			// Reset is only enabled when the grid says the selected property can be reset;
			// popupMenu_Requested sets that each time the menu opens.
			this.menuReset.Click += new System.EventHandler(this.menuReset_Click);
            
			// add help menu option
			this.menuHelp = new MenuItem();
			this.menuHelp.Index = 1;
			this.menuHelp.Text = StringTable.Get("", 559023260);
			this.menuHelp.Click += new System.EventHandler(this.menuHelp_Click);
            
			// connect menu to grid
			this.ContextMenu = popupMenu;
            
			// add the item to the menu
			this.popupMenu.MenuItems.AddRange(new MenuItem[] {
                this.menuReset,
                this.menuHelp});

			// register to be notified when the menu is about to become visible
			popupMenu.Popup += new EventHandler(popupMenu_Requested);

		} 
		/// <summary>
		/// Fires when the user clicks the reset value menu item, invoked
		/// by the context menu.
		/// </summary>
		void menuReset_Click(object sender, EventArgs e) {
			// retrieve the selected item from the grid
			GridItem selected = this.SelectedGridItem;
            
			// attempt to reset the value
			selected.PropertyDescriptor.ResetValue(this.SelectedObject);
			
			// refresh the display
			this.Refresh();
		}

		/// <summary>
		/// Fires when the user clicks the help menu item, invoked
		/// by the context menu.
		/// </summary>
		void menuHelp_Click(object sender, EventArgs e) {
			// show/hide the help window
			this.HelpVisible = !this.HelpVisible;
			// Keeps the check mark in step with the help pane right after the toggle, without
			// waiting for the next popup.
			this.menuHelp.Checked = this.HelpVisible;
		}

		/// <summary>
		/// Fires when the context menu is about to be displayed to the user
		/// for this control.
		/// </summary>
		void popupMenu_Requested(object sender, EventArgs e) {
			// get the selected item from the grid
			GridItem selected = this.SelectedGridItem;

			// if we can reset the item, show it, otherwise disable option.
            this.menuReset.Enabled = selected != null && selected.PropertyDescriptor != null
				&& selected.PropertyDescriptor.CanResetValue(this.SelectedObject);
			
			// check if we should show the help window
			this.menuHelp.Checked = this.HelpVisible;	
		}

		/// <summary>
		/// Fires when the value of a property is modified and refreshes
		/// the grid display.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e) {
			// The base call raises PropertyValueChanged to listeners before the grid repaints.
			base.OnPropertyValueChanged(e);
			// Refresh repaints every row, so other properties whose values depend on the changed
			// one show up to date.
			this.Refresh();
		} // end of event override


	}
}
