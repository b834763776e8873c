/*
 * Lets the user pick one folder from a tree of the whole file system, built under a "[root]" node.
 * The chosen path is returned in the public result field. Load builds the full tree recursively
 * before the form is used. Locate turns the selected node's FullPath into a path, and Cancel sets
 * result to an empty string. Every close path shows the main form again.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

#endregion
namespace Searcher
{
	/// <summary>
	/// Summary description for LocateFolderForm.
	/// </summary>
	public class LocateFolderForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TreeView treeView;
		private System.Windows.Forms.ImageList imageList;
		
		LemurSearcher.MainForm  mainForm;
		/// <summary>
		/// Holds a path after Locate and "" after Cancel. It stays unassigned if the form closes
		/// any other way.
		/// </summary>
		public string result;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItemLocate;
		private System.Windows.Forms.MenuItem menuItemCancel;

		public LocateFolderForm(LemurSearcher.MainForm Parent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			mainForm = Parent;
			// FullPath joins node names with this separator, so menuItemLocate_Click gets
			// "/"-separated paths.
			treeView.PathSeparator = "/";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocateFolderForm));
			this.imageList = new System.Windows.Forms.ImageList();
			this.treeView = new System.Windows.Forms.TreeView();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItemLocate = new System.Windows.Forms.MenuItem();
			this.menuItemCancel = new System.Windows.Forms.MenuItem();
			// 
			// imageList
			//
			this.imageList.Images.Clear();
			this.imageList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
			// 
			// treeView
			//
			this.treeView.ImageIndex = 0; 
			this.treeView.ImageList = this.imageList;
			this.treeView.Location = new System.Drawing.Point(0, 0);
			this.treeView.SelectedImageIndex = 0;
			this.treeView.Size = new System.Drawing.Size(240, 268);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.menuItemLocate);
			this.mainMenu.MenuItems.Add(this.menuItemCancel);
			// 
			// menuItemLocate
			// 
			this.menuItemLocate.Text = "Locate";
			this.menuItemLocate.Click += new System.EventHandler(this.menuItemLocate_Click);
			// 
			// menuItemCancel
			// 
			this.menuItemCancel.Text = "Cancel";
			this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
			// 
			// LocateFolderForm
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.treeView);
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Text = "Locate folder";
			this.Resize += new System.EventHandler(this.FolderLocatorForm_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FolderLocatorForm_Closing);
			this.Load += new System.EventHandler(this.FolderLocatorForm_Load);
		}

		#endregion
		/// <summary>
		/// Walks every subfolder depth-first and adds one node per folder. If a folder cannot be
		/// listed, any exception is swallowed and that folder stays a leaf.
		/// </summary>
		void AddNodes(DirectoryInfo root, TreeNode node)
		{
			int i;

			DirectoryInfo[]	dirs	= null;
			
			try
			{
				dirs = root.GetDirectories();
			}
			catch
			{
				return;
			}

			if (dirs != null)
			{
				for (i = 0; i < dirs.Length; i++)
				{
					TreeNode currentNode = new TreeNode(dirs[i].Name);
					currentNode.ImageIndex = 0;
					node.Nodes.Add(currentNode);
					AddNodes(dirs[i], currentNode);
				}
			}
		}

		private void FolderLocatorForm_Load(object sender, System.EventArgs e)
		{		
			this.treeView.Nodes.Clear();
			this.treeView.Nodes.Add("[root]");

			// The whole tree is built at once, so load time grows with the number of folders on
			// the device.
			this.AddNodes(new DirectoryInfo(@"/"), treeView.Nodes[0]);
			this.treeView.Nodes[0].Expand();
		}

		private void FolderLocatorForm_Resize(object sender, System.EventArgs e)
		{
			this.treeView.Width = this.Width;
			this.treeView.Height = this.Height;
		}

		private void FolderLocatorForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			mainForm.Show();
		}

		private void menuItemLocate_Click(object sender, System.EventArgs e)
		{
			// With no selection, Locate does nothing and the form stays open.
			if (this.treeView.SelectedNode == null)
			{
				return;
			}
			result = treeView.SelectedNode.FullPath;
			// Removes the 6 characters of "[root]". Selecting "Temp" under the root gives
			// "[root]/Temp", which becomes "/Temp". Selecting the root itself gives "", which
			// becomes "/".
			result = result.Remove(0, 6);
			if (result.Length == 0)
			{
				result = "/";
			}
			this.Close();
		}

		private void menuItemCancel_Click(object sender, System.EventArgs e)
		{
			result = "";
			this.Close();
		}
	}
}
