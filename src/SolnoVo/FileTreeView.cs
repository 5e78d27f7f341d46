/*
 * Shows a directory and its contents as a tree. SetRootPath clears the view, adds one root node
 * whose Tag holds the path, and PopulateNode walks the file system recursively. It adds a node for
 * each subdirectory and for each matching file, and sets each node's Tag to its full path. Images
 * come from an image list loaded from resources: index 0 for a collapsed folder, 1 for an expanded
 * one and 2 for a file. The expand and collapse overrides swap between images 0 and 1.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace SolnoVo
{
    public class FileTreeView : TreeView
    {
        private ImageList imageList;
        // specify the container that holds our imagelist
        private IContainer components;
        public FileTreeView()
        {
            InitializeComponent();
        }
        // resets the treeview to display the given root directory
        public void SetRootPath(String rootPath)
        {
            // BeginUpdate and EndUpdate stop redrawing while the whole tree is built at once,
            // rather than level by level as nodes are expanded.
            base.BeginUpdate();
            base.Nodes.Clear();
            TreeNode rootNode = new TreeNode(StringTable.Get("\u0000", 1345004635), 0, 0);
            // The Tag must be set before PopulateNode runs, because PopulateNode casts it to
            // String to get the path.
            rootNode.Tag = rootPath;
            base.Nodes.Add(rootNode);
            this.PopulateNode(rootNode);
            rootNode.Expand();
            base.EndUpdate();
        }
        // populates the subtree below the given node - assumes its tag contains the path
		// should only be called after the node has been set up
        private void PopulateNode(TreeNode parentNode)
        {
            String path = (String)parentNode.Tag;
            try
            {
                // find subdirectories and walk them
                DirectoryInfo directory = new DirectoryInfo(path);
				foreach (DirectoryInfo subDirectory in directory.GetDirectories())
				{
					// A subdirectory whose lowercased name equals this StringTable entry is
					// skipped, along with everything below it.
					if (subDirectory.Name.ToLower() != StringTable.Get("\u0000", 962045634))
					{
						TreeNode directoryNode = new TreeNode(subDirectory.Name, 0, 0);
						directoryNode.Tag = subDirectory.FullName;
						parentNode.Nodes.Add(directoryNode);
						// DoEvents handles pending window messages during a long recursive walk,
						// so the UI keeps responding while the tree is only partly built.
						Application.DoEvents();
						PopulateNode(directoryNode);
					}
				}
                // add files in this directory
                foreach (FileInfo file in directory.GetFiles())
                {
                    // Only files whose lowercased extension equals this StringTable entry get a
                    // node. FileInfo.Extension includes the leading dot.
                    if (file.Extension.ToLower() == StringTable.Get("\u0000", 2071973697))
                    {
                        TreeNode fileNode = new TreeNode(file.Name, 2, 2);
                        fileNode.Tag = file.FullName;
                        parentNode.Nodes.Add(fileNode);
                        Application.DoEvents();
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure, such as a directory that can't be read, a warning is shown and
                // this node's children are removed, including those already added. The caller's
                // loop then carries on with the sibling directories.
                MessageBox.Show(ex.Message, StringTable.Get("\u0000", 1888624401), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                parentNode.Nodes.Clear();
            }
        }
        // when the node is collapsed, set the image to match
        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            TreeNode node = e.Node;
            node.ImageIndex = 0;
            node.SelectedImageIndex = 0;
        }
        // when the node is expanded, set the image to match
        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            TreeNode node = e.Node;
            node.ImageIndex = 1;
            node.SelectedImageIndex = 1;
        }
        // clean up our own resources
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the image list and the docking. The image indices used by the nodes and by the
        /// expand and collapse overrides all refer to this list.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FileTreeView));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(StringTable.Get("\u0000", 1409806639))));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ImageIndex = 0;
            this.ImageList = this.imageList;
            this.SelectedImageIndex = 0;
        }
    }
}
