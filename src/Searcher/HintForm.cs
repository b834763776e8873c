/*
 * Shows a small help window whose label text is one of two fixed hint texts, chosen by the number
 * passed to the constructor. The OK button on the bottom toolbar closes the window, and every
 * close path shows the main form again through the stored reference. On resize, the label is
 * stretched to the form's size.
 */
using System;
using System.Windows.Forms;

namespace Searcher
{
	/// <summary>
	/// Summary description for HintForm.
	/// </summary>
	public class HintForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ToolBarButton toolBarButtonOk;
		private System.Windows.Forms.Label labelHint;

		/// <summary>
		/// Kept only so that closing this window can show the main form again.
		/// </summary>
		LemurSearcher.MainForm mainForm;

		public HintForm(LemurSearcher.MainForm Parent, int message)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			mainForm = Parent;

			// The value 0 gives the query syntax help and 1 gives the search area help. Any other
			// value adds nothing, so the label keeps the empty text that InitializeComponent
			// leaves it with. Each "+=" appends to the text built so far.
			if (message == 0)
			{
				labelHint.Text += "Search rules:\r\n";

				labelHint.Text += "<word> := any set of characters\r\n";
				labelHint.Text += "<word>\t search in file names\r\n";
				labelHint.Text += "\"<word>\"\t search in file bodies\r\n";
				labelHint.Text += "* \t\t \"any set of chars\"\r\n";
				labelHint.Text += "? \t\t \"some one char\"\r\n";
				labelHint.Text += "&& \t\t \"logical AND\"\r\n";
				labelHint.Text += "| \t\t \"logical OR\"\r\n";
				labelHint.Text += "! \t\t \"logical NOT\"\r\n";
				labelHint.Text += "Also you can use ( and ) in queries\r\n";
				labelHint.Text += "E.g.: (*.txt) | (*.pwi) && (\"Lemur\")\r\n";
				labelHint.Text += "Result: Lemur Searcher will find all .txt and .pwi files containing \"Lemur\" string inside.";
			}

			if (message == 1)
			{
				labelHint.Text += "Search areas description:\r\n";
				labelHint.Text += "[Search all folders] means \"search all ";
				labelHint.Text += "local folders and storage devices\"\r\n\r\n";
				labelHint.Text += "[Search custom folder] opens dialog ";
				labelHint.Text += "where you can choose one custom folder ";
				labelHint.Text += "as a search area\r\n\r\n";
				labelHint.Text += "Sounds simple, doesn't it?";
			}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HintForm));
			this.labelHint = new System.Windows.Forms.Label();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.toolBarButtonOk = new System.Windows.Forms.ToolBarButton();
			this.imageList = new System.Windows.Forms.ImageList();
			// 
			// labelHint
			// 
			this.labelHint.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.labelHint.Location = new System.Drawing.Point(0, 0);
			this.labelHint.Size = new System.Drawing.Size(240, 268);
			//
			// toolBar
			// 
			this.toolBar.Buttons.Add(this.toolBarButtonOk);
			this.toolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolBar.ImageList = this.imageList;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// toolBarButtonOk
			// 
			this.toolBarButtonOk.ImageIndex = 0;
			// 
			// imageList
			// 
			this.imageList.Images.Clear();
			this.imageList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
			// 
			// HintForm
			//
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.labelHint);
			this.MinimizeBox = false;
			this.Text = "Hint";
			this.Resize += new System.EventHandler(this.HintForm_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.HintForm_Closing);
		}
		#endregion

		private void HintForm_Resize(object sender, System.EventArgs e)
		{
			// Uses the form's outer Width and Height, not ClientSize.
			this.labelHint.Width = this.Width;
			this.labelHint.Height = this.Height;
		}
	
		/// <summary>
		/// Runs for the OK button and for any other way of closing, so the main form reappears
		/// however the hint is dismissed.
		/// </summary>
		private void HintForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			mainForm.Show();
		}

		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Only the OK button closes the form, so any other toolbar button does nothing here.
			if (e.Button == this.toolBarButtonOk)
			{
				this.Close();
			}
		}
	}
}
