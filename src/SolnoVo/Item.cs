using System;
using System.Windows.Forms;
using SolnoVo.DbSchema;

namespace SolnoVo {

	/// <summary>
	/// Wrapper class for treeview nodes that associate
	/// stored objects with the node.
	/// </summary>
	public class Item : TreeNode {

		#region Class Members

		// a reference to the object this item corresponds to in treeview
		object value;

		// the type of this schema item
		SchemaType type;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new item that associates a treenode
		/// with the referenced object.
		/// </summary>
		/// <param name="text">The displayed text</param>
		/// <param name="imageIndex">The unselected image index.</param>
		/// <param name="selectedImageIndex">The selected image index.</param>
		/// <param name="dbSchemaType">The type of the schema.</param>
		/// <param name="referencedObject">The referenced schema object.</param>
		public Item(string text, int imageIndex, int selectedImageIndex, 
			SchemaType dbSchemaType, object referencedObject) : base(text, imageIndex, selectedImageIndex) {
			Type = dbSchemaType;
			Value = referencedObject;
		}
		#endregion

		#region Accessors

		/// <summary>
		/// Gets or sets the type of this schema item
		/// </summary>
		public SchemaType Type {
			get { return type; }
			set { type = value; }
		}

		/// <summary>
		/// Gets or sets the object referenced by this treeview item.
		/// </summary>
		public object Value {
			get { return value; }
			set { this.value = value; }
		}
		#endregion
	}
}
