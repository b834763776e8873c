/*
 * Shows the details of one item: its icon, name, type, path, size, dates and attributes. The
 * controls that hold these values are public, and nothing in this class fills them. The layout is
 * built by hand in MyInitializeComponent. Opening the form hides the parent form and closing it
 * shows the parent again. Resizing widens the value controls, and painting draws a rule under the
 * icon and name row.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Searcher
{
	public class ItemInfoForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;

		public System.Windows.Forms.PictureBox pictureBoxIcon;
		public System.Windows.Forms.Label labelTypeOutput;
		public System.Windows.Forms.Label labelPathOutput;
		public System.Windows.Forms.Label labelSizeOutput;
		public System.Windows.Forms.Label labelCreatedOutput;
		public System.Windows.Forms.Label labelUpdatedOutput;
		public System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.Label labelPath;
		private System.Windows.Forms.Label labelSize;
		private System.Windows.Forms.Label labelCreated;
		private System.Windows.Forms.Label labelUpdated;

		private System.Windows.Forms.Label labelAttributes;
		public System.Windows.Forms.Label labelAttributesOutput;

		LemurSearcher.MainForm	formParent;

		public ItemInfoForm(LemurSearcher.MainForm FormParent)
		{
			MyInitializeComponent();
			// Load is only wired here and fires once the form is shown, so formParent is already
			// set when ItemInfoForm_Load uses it.
			formParent = FormParent;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void MyInitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();

			this.labelUpdatedOutput = new System.Windows.Forms.Label();
			this.labelCreatedOutput = new System.Windows.Forms.Label();
			this.labelSizeOutput = new System.Windows.Forms.Label();
			this.labelPathOutput = new System.Windows.Forms.Label();
			this.labelTypeOutput = new System.Windows.Forms.Label();
			this.textBoxName= new System.Windows.Forms.TextBox();
			this.labelUpdated = new System.Windows.Forms.Label();
			this.labelCreated = new System.Windows.Forms.Label();
			this.labelSize = new System.Windows.Forms.Label();
			this.labelPath = new System.Windows.Forms.Label();
			this.labelType = new System.Windows.Forms.Label();
			this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
			
			this.labelAttributes = new System.Windows.Forms.Label();
			this.labelAttributesOutput = new System.Windows.Forms.Label();
			
			//DISPLAY PROPERTIES
			this.labelUpdatedOutput.Location = new Point(85, 128);
			this.labelUpdatedOutput.Size = new Size(152, 16);

			this.labelCreatedOutput.Location = new Point(85, 108);
			this.labelCreatedOutput.Size = new Size(152, 16);

			this.labelSizeOutput.Location = new Point(85, 88);
			this.labelSizeOutput.Size = new Size(152, 16);

			this.labelPathOutput.Location = new Point(85, 68);
			this.labelPathOutput.Size = new Size(152, 16);

			this.labelTypeOutput.Location = new Point(85, 48);
			this.labelTypeOutput.Size = new Size(152, 16);

			this.textBoxName.Location = new Point(41, 9);
			this.textBoxName.Size = new Size(196, 21);
			this.textBoxName.GotFocus += new System.EventHandler(this.textBoxName_GotFocus);

			this.labelUpdated.Font = new Font("Tahoma", 9, FontStyle.Bold);
			this.labelUpdated.Location = new Point(3, 128);
			this.labelUpdated.Size = new Size(76, 20);
			this.labelUpdated.Text = "Updated:";	

			this.labelCreated.Font = new Font("Tahoma", 9, FontStyle.Bold);
			this.labelCreated.Location = new Point(3, 108);
			this.labelCreated.Size = new Size(76, 20);
			this.labelCreated.Text = "Created:";	

			this.labelSize.Font = new Font("Tahoma", 9, FontStyle.Bold);
			this.labelSize.Location = new Point(3, 88);
			this.labelSize.Size = new Size(76, 20);
			this.labelSize.Text = "Size:";

			this.labelPath.Font = new Font("Tahoma", 9, FontStyle.Bold);
			this.labelPath.Location = new Point(3, 68);
			this.labelPath.Size = new Size(76, 20);
			this.labelPath.Text = "Path:";	

			this.labelType.Font = new Font("Tahoma", 9, FontStyle.Bold);
			this.labelType.Location = new Point(3, 48);
			this.labelType.Size = new Size(76, 20);
			this.labelType.Text = "Type:";

			this.pictureBoxIcon.Location = new Point(3, 3);
			this.pictureBoxIcon.Size = new Size(32, 32);
			this.pictureBoxIcon.SizeMode = PictureBoxSizeMode.CenterImage;

			this.labelAttributes.Font = new Font("Tahoma", 9, FontStyle.Bold);
			this.labelAttributes.Location = new Point(3, 148);
			this.labelAttributes.Size = new Size(76, 20);
			this.labelAttributes.Text = "Attributes:";

			this.labelAttributesOutput.Location = new Point(85, 148);
			this.labelAttributesOutput.Size = new Size(152, 32);

			//FORM PROPERTIES
			this.BackColor = Color.White;
			this.ClientSize = new System.Drawing.Size(240, 268);

			this.Controls.Add(this.labelAttributesOutput);
			this.Controls.Add(this.labelAttributes);

			this.Controls.Add(this.labelUpdatedOutput);
			this.Controls.Add(this.labelCreatedOutput);
			this.Controls.Add(this.labelSizeOutput);
			this.Controls.Add(this.labelPathOutput);
			this.Controls.Add(this.labelTypeOutput);
			this.Controls.Add(this.textBoxName);

			this.Controls.Add(this.labelUpdated);
			this.Controls.Add(this.labelCreated);
			this.Controls.Add(this.labelSize);
			this.Controls.Add(this.labelPath);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.pictureBoxIcon);
			this.Menu = this.mainMenu;
			this.Text = "Item info";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ItemInfoForm_Paint);
			this.Closed += new System.EventHandler(this.ItemInfoForm_Closed);
			this.Resize += new System.EventHandler(this.ItemInfoForm_Resize);
			this.Load += new System.EventHandler(this.ItemInfoForm_Load);
		}

		private void ItemInfoForm_Load(object sender, System.EventArgs e)
		{
			formParent.Hide();
		}

		private void ItemInfoForm_Closed(object sender, System.EventArgs e)
		{
			formParent.Show();
		}

		private void ItemInfoForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			using (Pen pen = new Pen(Color.Black))
			{
				// At y = 42 the rule falls between the icon and name row, which ends by y = 35,
				// and the first detail row at y = 48.
				e.Graphics.DrawLine(pen, 3, 42, Width-3, 42);
			}
		}

		private void ItemInfoForm_Resize(object sender, System.EventArgs e)
		{
			// Keeps a 3-pixel right margin. The name box starts at x = 41, so its width is Width -
			// 44. The value labels start at x = 85, so their width is Width - 88. For Width 240
			// this gives 196 and 152, the sizes set at start-up.
			this.textBoxName.Width = this.Width-44;

			this.labelTypeOutput.Width = this.Width-88;
			this.labelPathOutput.Width = this.Width-88;
			this.labelSizeOutput.Width = this.Width-88;
			this.labelCreatedOutput.Width = this.Width-88;
			this.labelUpdatedOutput.Width = this.Width-88;
			
			this.labelAttributesOutput.Width = this.Width-88;
		}

		private void textBoxName_GotFocus(object sender, System.EventArgs e)
		{
			// Moves focus back to the form whenever the name box gets it, so the name box cannot
			// keep input focus.
			this.Focus();
		}
	}
}
