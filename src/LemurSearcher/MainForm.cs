/*
 * Main window of a device file searcher: it lays out input, progress, result and about tabs above
 * a bottom toolbar, and drives one shared static FileSearcher. Start passes the query text and
 * chosen area to ParseQuery, then calls RunSearch on the UI thread and restores the idle toolbar
 * when it returns. Pause and Stop act only by writing the searcher's state field with the State
 * constants. Rows of listViewResult are read by index alongside searcher.arrayListFound, so both
 * must stay in the same order. Context menu actions either launch items through ShellExecuteEx,
 * with strings copied into LocalAlloc buffers, or fill a modal ItemInfoForm.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Searcher;
namespace LemurSearcher
{
	public class MainForm : Form
	{
		private TabControl tabControl;
		private TabPage tabPageInput;
		private TabPage tabPageProgress;
		private TabPage tabPageResult;
		private TabPage tabPageAbout;
		private PictureBox pictureBox;
		private Label labelSearchQuery;
		private TextBox textBoxSearchQuery;
		private ComboBox comboBoxSearchArea;
		private Label labelSearchArea;
		private LemurButton lemurButtonHintQuery;
		private LemurButton lemurButtonHintArea;
		private ImageList imageListForToolBar;
		private ImageList imageListForResult;
		private ContextMenu contextMenuForToolBar;
		private ContextMenu contextMenuForResult;
		private ProgressBar progressBar;
		private Label labelProgress;
		private PictureBox pictureBoxAboutIcon;
		private Label labelTitle;
		private Label labelCopyright;
		private Label labelDevelopers;
		private Label labelTeam;
		private ToolBarButton toolBarButtonView;
		private ToolBarButton toolBarButtonHelp;
		private ToolBarButton toolBarButtonExit;
		private ToolBarButton toolBarButtonStop;
		/// <summary>
		/// Rows line up by index with searcher.arrayListFound; column 1 holds the folder text used
		/// by Open containing folder and Full info, and column 2 holds the formatted size.
		/// </summary>
		private ListView listViewResult;
		private ColumnHeader columnHeaderName;
		private ColumnHeader columnHeaderDirectory;
		private ColumnHeader columnHeaderSize;
		private ToolBar toolBar;
		private MenuItem menuItemList;
		private MenuItem menuItemIcons;
		private MenuItem menuItemShellExecuteObject;
		private MenuItem menuItemOpenObjectsFolder;
		private MenuItem menuItemFullObjectsInfo;
		private Label labelDescription;
		/// <summary>
		/// Hidden again whenever a new search starts, so variants from an earlier search never show
		/// during the next one.
		/// </summary>
		private ListBox listBoxVariants;
		private Label labelResults;
		private ToolBarButton toolBarButtonPause;
		private ToolBarButton toolBarButtonStart;
		private Label labelVisit;
		private Label labelSite;
		/// <summary>
		/// Values kept in searcher.state: Idle lets Start begin a new search, Running makes Start
		/// do nothing, and Paused makes Start resume. Stopped is set by Stop and replaced by Idle
		/// once RunSearch returns.
		/// </summary>
		public const Int32 StateRunning = 0, StatePaused = 1, StateStopped = 2, StateIdle = 3;
		/// <summary>
		/// Used only by the Help button to start the browser; CharSet.Unicode marshals both strings
		/// as UTF-16, and procInfo comes back with process and thread handles the caller must
		/// close.
		/// </summary>
		[DllImport("coredll.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern Int32 CreateProcess(string ImageName, string CmdLine, IntPtr Process, IntPtr Thread, Boolean InheritHandles, UInt32 Create, IntPtr Environment, char[] CurDir, IntPtr StartInfo, ref PROCESS_INFORMATION procInfo);
		/// <summary>
		/// Declared as a class, so passing it to ShellExecuteEx hands the native side a pointer to
		/// these fields in this sequential order; the string members are raw pointers to buffers
		/// the handlers fill themselves.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private class ShellExecuteInfo {
			public UInt32 cbSize;
			public UInt32 fMask;
			public IntPtr hwnd;
			public IntPtr lpVerb;
			public IntPtr lpFile;
			public IntPtr lpParameters;
			public IntPtr lpDirectory;
			public Int32 nShow;
			public IntPtr hInstApp;
			public IntPtr lpIDList;
			public IntPtr lpClass;
			public IntPtr hkeyClass;
			public UInt32 dwHotKey;
			public IntPtr hIcon;
			public IntPtr hProcess;
		}
		[DllImport("coredll.dll")]
		private static extern Int32 ShellExecuteEx(ShellExecuteInfo ex);

		/// <summary>
		/// Each buffer taken here is released with LocalFree in the same loop pass, after
		/// ShellExecuteEx returns.
		/// </summary>
		[DllImport("coredll.dll")]
		private static extern IntPtr LocalAlloc(Int32 flags, Int32 size);
		[DllImport("coredll.dll")]
		private static extern void LocalFree(IntPtr ptr);
		[DllImport("coredll.dll")]
		private static extern Int32 CloseHandle(IntPtr handle);
		/// <summary>
		/// Public because the public CreateProcess signature takes it by ref; it receives the
		/// handles and ids of the started process.
		/// </summary>
		public struct PROCESS_INFORMATION
		{
			public IntPtr hProcess;
			public IntPtr hThread;
			public UInt32 dwProcessId;
			public UInt32 dwThreadId;
		}
		/// <summary>
		/// InitializeComponent must run first, since the assignments below hand the searcher the
		/// control objects it creates.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
			// The searcher is static and shared, so these assignments give it the controls of the
			// latest form it reports progress into.
			searcher.toolBar = toolBar;
			searcher.labelProgress = labelProgress;
			searcher.progressBar = progressBar;
			searcher.labelResults = labelResults;
			searcher.listBoxVariants = listBoxVariants;
			searcher.listViewResult = listViewResult;
		}
		/// <summary>
		/// Static initializer, so the single searcher exists before the first MainForm is built and
		/// outlives any one form.
		/// </summary>
		private static FileSearcher searcher = new FileSearcher();
		/// <summary>
		/// Only forwards to the base class; no extra resources are released here.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds every control, wires the event handlers and loads images from the form's
		/// resources. The order of tabControl.Controls.Add fixes the tab indexes Input 0, Progress
		/// 1, Result 2 and About 3, which the handlers compare against. Toolbar ImageIndex values 0
		/// to 5 pick the six toolbar icons in the order they are added, and Pause, Stop and View
		/// start hidden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageInput = new System.Windows.Forms.TabPage();
			this.textBoxSearchQuery = new System.Windows.Forms.TextBox();
			this.comboBoxSearchArea = new System.Windows.Forms.ComboBox();
			this.labelSearchArea = new System.Windows.Forms.Label();
			this.labelSearchQuery = new System.Windows.Forms.Label();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.tabPageProgress = new System.Windows.Forms.TabPage();
			this.listBoxVariants = new System.Windows.Forms.ListBox();
			this.labelResults = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.labelProgress = new System.Windows.Forms.Label();
			this.tabPageResult = new System.Windows.Forms.TabPage();
			this.listViewResult = new System.Windows.Forms.ListView();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDirectory = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderSize = new System.Windows.Forms.ColumnHeader();
			this.contextMenuForResult = new System.Windows.Forms.ContextMenu();
			this.menuItemShellExecuteObject = new System.Windows.Forms.MenuItem();
			this.menuItemOpenObjectsFolder = new System.Windows.Forms.MenuItem();
			this.menuItemFullObjectsInfo = new System.Windows.Forms.MenuItem();
			this.imageListForResult = new System.Windows.Forms.ImageList();
			this.tabPageAbout = new System.Windows.Forms.TabPage();
			this.labelSite = new System.Windows.Forms.Label();
			this.labelVisit = new System.Windows.Forms.Label();
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelDevelopers = new System.Windows.Forms.Label();
			this.labelTeam = new System.Windows.Forms.Label();
			this.labelCopyright = new System.Windows.Forms.Label();
			this.labelTitle = new System.Windows.Forms.Label();
			this.pictureBoxAboutIcon = new System.Windows.Forms.PictureBox();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.toolBarButtonStart = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonPause = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonStop = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonView = new System.Windows.Forms.ToolBarButton();
			this.contextMenuForToolBar = new System.Windows.Forms.ContextMenu();
			this.menuItemList = new System.Windows.Forms.MenuItem();
			this.menuItemIcons = new System.Windows.Forms.MenuItem();
			this.toolBarButtonHelp = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonExit = new System.Windows.Forms.ToolBarButton();
			this.imageListForToolBar = new System.Windows.Forms.ImageList();
			this.lemurButtonHintArea = new LemurSearcher.LemurButton();
			this.lemurButtonHintQuery = new LemurSearcher.LemurButton();
			this.tabControl.Controls.Add(this.tabPageInput);
			this.tabControl.Controls.Add(this.tabPageProgress);
			this.tabControl.Controls.Add(this.tabPageResult);
			this.tabControl.Controls.Add(this.tabPageAbout);
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(240, 268);
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChanged);
			this.tabPageInput.Controls.Add(this.lemurButtonHintArea);
			this.tabPageInput.Controls.Add(this.lemurButtonHintQuery);
			this.tabPageInput.Controls.Add(this.textBoxSearchQuery);
			this.tabPageInput.Controls.Add(this.comboBoxSearchArea);
			this.tabPageInput.Controls.Add(this.labelSearchArea);
			this.tabPageInput.Controls.Add(this.labelSearchQuery);
			this.tabPageInput.Controls.Add(this.pictureBox);
			this.tabPageInput.Location = new System.Drawing.Point(0, 0);
			this.tabPageInput.Size = new System.Drawing.Size(240, 245);
			this.tabPageInput.Text = "Input";
			this.textBoxSearchQuery.Location = new System.Drawing.Point(7, 68);
			this.textBoxSearchQuery.Size = new System.Drawing.Size(199, 21);
			this.textBoxSearchQuery.Text = "*";
			this.comboBoxSearchArea.Location = new System.Drawing.Point(7, 109);
			this.comboBoxSearchArea.Size = new System.Drawing.Size(199, 22);
			this.comboBoxSearchArea.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSearchArea_SelectedIndexChanged);
			this.labelSearchArea.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.labelSearchArea.Location = new System.Drawing.Point(7, 92);
			this.labelSearchArea.Size = new System.Drawing.Size(100, 14);
			this.labelSearchArea.Text = "Search area:";
			this.labelSearchQuery.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.labelSearchQuery.Location = new System.Drawing.Point(7, 51);
			this.labelSearchQuery.Size = new System.Drawing.Size(100, 14);
			this.labelSearchQuery.Text = "Search query:";
			this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
			this.pictureBox.Location = new System.Drawing.Point(7, 3);
			this.pictureBox.Size = new System.Drawing.Size(226, 47);
			this.pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
			this.tabPageProgress.Controls.Add(this.listBoxVariants);
			this.tabPageProgress.Controls.Add(this.labelResults);
			this.tabPageProgress.Controls.Add(this.progressBar);
			this.tabPageProgress.Controls.Add(this.labelProgress);
			this.tabPageProgress.Location = new System.Drawing.Point(0, 0);
			this.tabPageProgress.Size = new System.Drawing.Size(232, 242);
			this.tabPageProgress.Text = "Progress";
			this.listBoxVariants.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
			this.listBoxVariants.ForeColor = System.Drawing.Color.MediumBlue;
			this.listBoxVariants.Location = new System.Drawing.Point(7, 87);
			this.listBoxVariants.Size = new System.Drawing.Size(226, 156);
			this.listBoxVariants.Visible = false;
			this.listBoxVariants.SelectedIndexChanged += new System.EventHandler(this.ListBoxVariants_SelectedIndexChanged);
			this.labelResults.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.labelResults.Location = new System.Drawing.Point(7, 34);
			this.labelResults.Size = new System.Drawing.Size(226, 50);
			this.progressBar.Location = new System.Drawing.Point(7, 21);
			this.progressBar.Size = new System.Drawing.Size(226, 10);
			this.labelProgress.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.labelProgress.Location = new System.Drawing.Point(7, 4);
			this.labelProgress.Size = new System.Drawing.Size(226, 14);
			this.labelProgress.Text = "Progress:";
			this.tabPageResult.Controls.Add(this.listViewResult);
			this.tabPageResult.Location = new System.Drawing.Point(0, 0);
			this.tabPageResult.Size = new System.Drawing.Size(232, 242);
			this.tabPageResult.Text = "Result";
			this.listViewResult.Columns.Add(this.columnHeaderName);
			this.listViewResult.Columns.Add(this.columnHeaderDirectory);
			this.listViewResult.Columns.Add(this.columnHeaderSize);
			this.listViewResult.ContextMenu = this.contextMenuForResult;
			this.listViewResult.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listViewResult.LargeImageList = this.imageListForResult;
			this.listViewResult.Location = new System.Drawing.Point(0, 0);
			this.listViewResult.Size = new System.Drawing.Size(240, 245);
			this.listViewResult.SmallImageList = this.imageListForResult;
			this.listViewResult.View = System.Windows.Forms.View.Details;
			this.columnHeaderName.Text = "Name";
			this.columnHeaderName.Width = 91;
			this.columnHeaderDirectory.Text = "Directory";
			this.columnHeaderDirectory.Width = 146;
			this.columnHeaderSize.Text = "Size";
			this.columnHeaderSize.Width = 60;
			this.contextMenuForResult.MenuItems.Add(this.menuItemShellExecuteObject);
			this.contextMenuForResult.MenuItems.Add(this.menuItemOpenObjectsFolder);
			this.contextMenuForResult.MenuItems.Add(this.menuItemFullObjectsInfo);
			this.menuItemShellExecuteObject.Text = "Execute";
			this.menuItemShellExecuteObject.Click += new System.EventHandler(this.MenuItemShellExecuteObject_Click);
			this.menuItemOpenObjectsFolder.Text = "Open containing folder";
			this.menuItemOpenObjectsFolder.Click += new System.EventHandler(this.MenuItemOpenObjectsFolder_Click);
			this.menuItemFullObjectsInfo.Text = "Full info";
			this.menuItemFullObjectsInfo.Click += new System.EventHandler(this.MenuItemFullObjectsInfo_Click);
			this.imageListForResult.Images.Clear();
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource1"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource2"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource3"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource4"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource5"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource6"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource7"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource8"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource9"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource10"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource11"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource12"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource13"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource14"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource15"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource16"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource17"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource18"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource19"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource20"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource21"))));
			this.imageListForResult.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource22"))));
			this.tabPageAbout.Controls.Add(this.labelSite);
			this.tabPageAbout.Controls.Add(this.labelVisit);
			this.tabPageAbout.Controls.Add(this.labelDescription);
			this.tabPageAbout.Controls.Add(this.labelDevelopers);
			this.tabPageAbout.Controls.Add(this.labelTeam);
			this.tabPageAbout.Controls.Add(this.labelCopyright);
			this.tabPageAbout.Controls.Add(this.labelTitle);
			this.tabPageAbout.Controls.Add(this.pictureBoxAboutIcon);
			this.tabPageAbout.Location = new System.Drawing.Point(0, 0);
			this.tabPageAbout.Size = new System.Drawing.Size(240, 245);
			this.tabPageAbout.Text = "About";
			this.labelSite.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Underline);
			this.labelSite.ForeColor = System.Drawing.SystemColors.Highlight;
			this.labelSite.Location = new System.Drawing.Point(7, 146);
			this.labelSite.Size = new System.Drawing.Size(224, 14);
			this.labelSite.Text = "http://searcher.example";
			this.labelVisit.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.labelVisit.Location = new System.Drawing.Point(7, 132);
			this.labelVisit.Size = new System.Drawing.Size(109, 14);
			this.labelVisit.Text = "Visit our site:";
			this.labelDescription.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelDescription.Location = new System.Drawing.Point(61, 25);
			this.labelDescription.Size = new System.Drawing.Size(170, 15);
			this.labelDescription.Text = "Finds files with the speed of light!";
			this.labelDevelopers.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelDevelopers.Location = new System.Drawing.Point(7, 72);
			this.labelDevelopers.Size = new System.Drawing.Size(230, 60);
			this.labelDevelopers.Text = "   John \"Falcon\" Smith\r\n   Jane \"Raven\" Doe\r\n   Mark \"Owl\" Brown\r\n   Anna \"Hawk\" White";
			this.labelTeam.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.labelTeam.Location = new System.Drawing.Point(7, 58);
			this.labelTeam.Size = new System.Drawing.Size(109, 14);
			this.labelTeam.Text = "Developers team:";
			this.labelCopyright.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelCopyright.Location = new System.Drawing.Point(61, 40);
			this.labelCopyright.Size = new System.Drawing.Size(176, 15);
			this.labelCopyright.Text = "(c) Nimbus Labs 2008";
			this.labelTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.labelTitle.Location = new System.Drawing.Point(61, 7);
			this.labelTitle.Size = new System.Drawing.Size(176, 20);
			this.labelTitle.Text = "Lemur Searcher 1.10";
			this.pictureBoxAboutIcon.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxAboutIcon.Image")));
			this.pictureBoxAboutIcon.Location = new System.Drawing.Point(7, 7);
			this.pictureBoxAboutIcon.Size = new System.Drawing.Size(48, 48);
			this.toolBar.Buttons.Add(this.toolBarButtonStart);
			this.toolBar.Buttons.Add(this.toolBarButtonPause);
			this.toolBar.Buttons.Add(this.toolBarButtonStop);
			this.toolBar.Buttons.Add(this.toolBarButtonView);
			this.toolBar.Buttons.Add(this.toolBarButtonHelp);
			this.toolBar.Buttons.Add(this.toolBarButtonExit);
			this.toolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolBar.ImageList = this.imageListForToolBar;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar_ButtonClick);
			this.toolBarButtonStart.ImageIndex = 0;
			this.toolBarButtonPause.ImageIndex = 1;
			this.toolBarButtonPause.Visible = false;
			this.toolBarButtonStop.ImageIndex = 2;
			this.toolBarButtonStop.Visible = false;
			this.toolBarButtonView.DropDownMenu = this.contextMenuForToolBar;
			this.toolBarButtonView.ImageIndex = 3;
			this.toolBarButtonView.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.toolBarButtonView.Visible = false;
			this.contextMenuForToolBar.MenuItems.Add(this.menuItemList);
			this.contextMenuForToolBar.MenuItems.Add(this.menuItemIcons);
			this.menuItemList.Checked = true;
			this.menuItemList.Text = "List";
			this.menuItemList.Click += new System.EventHandler(this.MenuItemList_Click);
			this.menuItemIcons.Text = "Icons";
			this.menuItemIcons.Click += new System.EventHandler(this.MenuItemIcons_Click);
			this.toolBarButtonHelp.ImageIndex = 4;
			this.toolBarButtonExit.ImageIndex = 5;
			this.imageListForToolBar.Images.Clear();
			this.imageListForToolBar.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource23"))));
			this.imageListForToolBar.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource24"))));
			this.imageListForToolBar.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource25"))));
			this.imageListForToolBar.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource26"))));
			this.imageListForToolBar.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource27"))));
			this.imageListForToolBar.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource28"))));
			this.lemurButtonHintArea.Image = ((System.Drawing.Image)(resources.GetObject("lemurButtonHintArea.Image")));
			this.lemurButtonHintArea.Location = new System.Drawing.Point(212, 109);
			this.lemurButtonHintArea.Size = new System.Drawing.Size(21, 21);
			this.lemurButtonHintArea.Click += new System.EventHandler(this.LemurButtonHintArea_Click);
			this.lemurButtonHintQuery.Image = ((System.Drawing.Image)(resources.GetObject("lemurButtonHintQuery.Image")));
			this.lemurButtonHintQuery.Location = new System.Drawing.Point(212, 68);
			this.lemurButtonHintQuery.Size = new System.Drawing.Size(21, 21);
			this.lemurButtonHintQuery.Click += new System.EventHandler(this.LemurButtonHintQuery_Click);
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.tabControl);
			this.Text = "Searcher 1.10";
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.Load += new System.EventHandler(this.MainForm_Load);
		}
		/// <summary>
		/// Entry point: runs the message loop until the form closes or the Exit button calls
		/// Application.Exit.
		/// </summary>
		private static void Main()
		{
			Application.Run(new MainForm());
		}
		/// <summary>
		/// Runs once at load; the area list is filled here rather than in InitializeComponent, and
		/// ToolBar_ButtonClick later relies on an item being selected.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			comboBoxSearchArea.Items.Add("[Search all folders]");
			comboBoxSearchArea.Items.Add("[Search custom folder]");
			// Each well-known folder is offered only when it exists on this device; the two
			// bracketed entries always hold indexes 0 and 1.
			if (new DirectoryInfo("/My Documents").Exists) {comboBoxSearchArea.Items.Add("/My Documents");}
			if (new DirectoryInfo("/Windows").Exists) {comboBoxSearchArea.Items.Add("/Windows");}
			if (new DirectoryInfo("/Program Files").Exists) {comboBoxSearchArea.Items.Add("/Program Files");}
			if (new DirectoryInfo("/Storage").Exists) {comboBoxSearchArea.Items.Add("/Storage");}
			if (new DirectoryInfo("/Storage Card").Exists) {comboBoxSearchArea.Items.Add("/Storage Card");}
			if (new DirectoryInfo("/Memory Card").Exists) {comboBoxSearchArea.Items.Add("/Memory Card");}
			// Selecting index 0 fires the handler below, which does nothing for that index.
			comboBoxSearchArea.SelectedIndex = 0;
		}
		/// <summary>
		/// Layout keeps a 7-pixel margin on each side, hence the 14 subtracted. At the design width
		/// of 240 this gives 226 for the picture, 199 for the query and area fields and 212 for the
		/// hint buttons' left edge, matching the sizes set in InitializeComponent.
		/// </summary>
		private void MainForm_Resize(object sender, EventArgs e)
		{
			tabControl.Width = Width;
			tabControl.Height = Height;
			pictureBox.Width = Width - 14;
			textBoxSearchQuery.Width = Width - 41;
			comboBoxSearchArea.Width = Width - 41;
			// The hint buttons sit 28 pixels from the right edge, next to the input fields, which
			// leave 41 pixels for them.
			lemurButtonHintQuery.Left = Width - 28;
			lemurButtonHintArea.Left = Width - 28;
			progressBar.Width = Width - 14;
			labelResults.Width = Width - 14;
			listBoxVariants.Width = Width - 14;
			// The list starts 84 pixels below the top of the progress page, so it takes the rest
			// of the page height.
			listBoxVariants.Height = tabPageProgress.Height - 84;
			listViewResult.Width = Width;
			listViewResult.Height = tabPageResult.Height;
		}
		/// <summary>
		/// Help and Exit are made visible on every tab change, and View is cleared first so it
		/// never stays shown after leaving the result tab.
		/// </summary>
		private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			toolBarButtonView.Visible = false;
			toolBarButtonHelp.Visible = true;
			toolBarButtonExit.Visible = true;
			// The view button is shown only on the result tab, where it switches between list and
			// icon view.
			if (tabControl.SelectedIndex == 2) //result tab
			{
				toolBarButtonView.Visible = true;
			}
		}
		/// <summary>
		/// Toolbar state machine: Start moves Idle to Running or Paused to Running, Pause moves
		/// Running to Paused, and Stop sets Stopped from any state. Each branch shows only the
		/// buttons valid for the new state.
		/// </summary>
		private void ToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			if (e.Button == toolBarButtonStart)
			{
				// comboBoxSearchArea.SelectedItem is assumed non-null here; MainForm_Load selects
				// index 0 and the area handler always leaves a selection.
				if (searcher.state == StateIdle) //start search needed
				{
					// If ParseQuery rejects the query or area, nothing changes and the search does not
					// start.
					if (!searcher.ParseQuery(textBoxSearchQuery.Text, comboBoxSearchArea.SelectedItem.ToString())) {return;}
					labelProgress.Text = "Progress:";
					progressBar.Value = 0;
					labelResults.Text = "Initialization...";
					listBoxVariants.Visible = false;
					// Switching to the progress tab also runs TabControl_SelectedIndexChanged,
					// which hides the View button.
					tabControl.SelectedIndex = 1;
					searcher.state = StateRunning; //run state
					toolBarButtonStart.Visible = false;
					toolBarButtonPause.Visible = true;
					toolBarButtonStop.Visible = true;
					// Refresh repaints the progress tab and toolbar before RunSearch runs, because the
					// search runs on this thread and the form would otherwise show the old state.
					Refresh();
					// RunSearch returns only when the search ends, so the lines after it restore the
					// idle state and the Start button.
					searcher.RunSearch(); //call main procedure
					// Reached whether the search finished on its own or was ended by Stop, so the
					// toolbar always returns to showing only Start of the three search buttons.
					searcher.state = StateIdle; //no operation state
					toolBarButtonStart.Visible = true;
					toolBarButtonPause.Visible = false;
					toolBarButtonStop.Visible = false;
				}
				else if (searcher.state == StateRunning) {return;} //operation still in progress
				else if (searcher.state == StatePaused) //pause state
				{
					// Resuming only changes the shared state; the running search is expected to
					// notice it and continue.
					searcher.state = StateRunning; //resume work
					toolBarButtonStart.Visible = false;
					toolBarButtonPause.Visible = true;
					toolBarButtonStop.Visible = true;
				}
			}
			else if (e.Button == toolBarButtonPause)
			{
				if (searcher.state == StateRunning) //in progress
				{
					// Stop stays visible so a paused search can still be cancelled, and Start is
					// shown to act as resume.
					searcher.state = StatePaused; //pause
					toolBarButtonStart.Visible = true;
					toolBarButtonPause.Visible = false;
					toolBarButtonStop.Visible = true;
				}
			}
			else if (e.Button == toolBarButtonStop)
			{
				// Stop only sets the state; the running search is expected to check it and end,
				// after which the idle state is restored once RunSearch returns.
				searcher.state = StateStopped; //stop
				toolBarButtonStart.Visible = true;
				toolBarButtonPause.Visible = false;
				toolBarButtonStop.Visible = false;
			}
			else if (e.Button == toolBarButtonHelp)
			{
				// The help page path is built from the folder of the running module, adding a
				// backslash only when that folder does not already end in one, so the result never
				// holds a doubled separator.
				StringBuilder cmdLineBuilder = new StringBuilder(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName));
				if (!cmdLineBuilder.ToString().EndsWith("\\")) {cmdLineBuilder.Append("\\");}
				cmdLineBuilder.Append("LemurSearcherHelp.html#top");
				PROCESS_INFORMATION prcInfo = new PROCESS_INFORMATION();
				// The page is handed to iexplore.exe as its command line; the return value is not
				// used, and the process and thread handles in prcInfo are closed at once.
				CreateProcess("iexplore.exe", cmdLineBuilder.ToString(), IntPtr.Zero, IntPtr.Zero, false, 0, IntPtr.Zero, null, IntPtr.Zero, ref prcInfo);
				CloseHandle(prcInfo.hProcess);
				CloseHandle(prcInfo.hThread);
			}
			else if (e.Button == toolBarButtonExit)
			{
				// Ends the message loop started in Main, closing all open forms.
				Application.Exit();
			}
		}
		/// <summary>
		/// Copies the clicked menu item's text into the query box; the sender must be a MenuItem or
		/// the cast throws.
		/// </summary>
		private void MenuItemHintQuery_Click(object sender, EventArgs e)
		{
			textBoxSearchQuery.Text = ((MenuItem)sender).Text;
		}
		/// <summary>
		/// The query button passes 0 and the area button below passes 1 to HintForm. A form shown
		/// with ShowDialog is not disposed on close, so Dispose follows it.
		/// </summary>
		private void LemurButtonHintQuery_Click(object sender, EventArgs e)
		{
			HintForm formHint = new HintForm(this, 0);
			formHint.ShowDialog();
			formHint.Dispose();
		}
		/// <summary>
		/// Same dialog sequence as the query hint, with 1 as the second argument.
		/// </summary>
		private void LemurButtonHintArea_Click(object sender, EventArgs e)
		{
			HintForm formHint = new HintForm(this, 1);
			formHint.ShowDialog();
			formHint.Dispose();
		}
		/// <summary>
		/// List and Icons keep their check marks mutually exclusive, and the wait cursor is shown
		/// only while the view switch runs.
		/// </summary>
		private void MenuItemList_Click(object sender, EventArgs e)
		{
			menuItemList.Checked = true;
			menuItemIcons.Checked = false;
			Cursor.Current = Cursors.WaitCursor;
			listViewResult.View = View.Details;
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Mirror of MenuItemList_Click, switching to large icons drawn from imageListForResult.
		/// </summary>
		private void MenuItemIcons_Click(object sender, EventArgs e)
		{
			menuItemList.Checked = false;
			menuItemIcons.Checked = true;
			Cursor.Current = Cursors.WaitCursor;
			listViewResult.View = View.LargeIcon;
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Launches every selected result in turn, each through its own ShellExecuteEx call with
		/// freshly allocated buffers.
		/// </summary>
		private void MenuItemShellExecuteObject_Click(object sender, EventArgs e)
		{
			foreach (Int32 index in listViewResult.SelectedIndices)
			{
				// Both strings start empty, so an entry that is neither a file nor a directory
				// yields pLength 2 and a zero-byte copy, and ShellExecuteEx gets an empty file
				// name.
				string p, q;
				p = "";
				q = "";
				// A file is opened by its own path with no parameters; a directory is instead
				// opened by running fexplore with the directory path as its parameter. Indexes
				// into arrayListFound assume its order matches the rows of listViewResult.
				if (searcher.arrayListFound[index] is FileInfo)
				{
					p = ((FileInfo)searcher.arrayListFound[index]).FullName;
				}
				if (searcher.arrayListFound[index] is DirectoryInfo)
				{
					p = "fexplore";
					q = ((DirectoryInfo)searcher.arrayListFound[index]).FullName;
				}
				Int32 pLength, qLength;
				// Each string needs two bytes per UTF-16 character plus a two-byte terminator,
				// e.g. "fexplore" takes 8 * 2 + 2 = 18 bytes.
				pLength = p.Length * 2 + 2;
				qLength = q.Length * 2 + 2;
				// Flag 0x0040 asks for zero-filled memory, so the last two bytes, which the copy
				// below leaves untouched, form the null terminator.
				IntPtr pPtr = LocalAlloc(0x0040, pLength);
				IntPtr qPtr = LocalAlloc(0x0040, qLength);
				// Only pLength - 2 bytes are copied, exactly the encoded string, leaving the
				// zeroed terminator in place.
				System.Runtime.InteropServices.Marshal.Copy(System.Text.Encoding.Unicode.GetBytes(p), 0, pPtr, pLength - 2);
				System.Runtime.InteropServices.Marshal.Copy(System.Text.Encoding.Unicode.GetBytes(q), 0, qPtr, qLength - 2);
				// A new structure is built per item; each field is set explicitly, with zero
				// meaning not used for every pointer except the file and parameters.
				ShellExecuteInfo sh = new ShellExecuteInfo();
				// The size is written as the fixed value 60, which matches fifteen four-byte
				// fields on a 32-bit device; adding or removing a field in ShellExecuteInfo
				// requires changing this value too.
				sh.cbSize = 60;
				sh.dwHotKey = 0;
				sh.fMask = 0;
				sh.hIcon = IntPtr.Zero;
				sh.hInstApp = IntPtr.Zero;
				sh.hProcess = IntPtr.Zero;
				sh.lpClass = IntPtr.Zero;
				sh.lpDirectory = IntPtr.Zero;
				sh.lpIDList = IntPtr.Zero;
				sh.lpParameters = qPtr;
				sh.lpVerb = IntPtr.Zero;
				sh.nShow = 1; //SW_SHOWNORMAL
				sh.lpFile = pPtr;
				// The result of ShellExecuteEx is ignored, and both buffers are released right
				// after the call returns.
				ShellExecuteEx(sh);
				LocalFree(pPtr);
				LocalFree(qPtr);
			}
		}
		/// <summary>
		/// Same launch sequence as Execute, but it always runs fexplore on the row's directory
		/// text, so it needs no lookup in arrayListFound and treats files and folders alike.
		/// </summary>
		private void MenuItemOpenObjectsFolder_Click(object sender, EventArgs e)
		{
			foreach (Int32 index in listViewResult.SelectedIndices)
			{
				string p, q;
				p = "fexplore";
				// The folder is taken from the second column of the row, so this relies on that
				// column holding the containing directory.
				q = listViewResult.Items[index].SubItems[1].Text;
				Int32 pLength, qLength;
				pLength = p.Length * 2 + 2;
				qLength = q.Length * 2 + 2;
				IntPtr pPtr = LocalAlloc(0x0040, pLength);
				IntPtr qPtr = LocalAlloc(0x0040, qLength);
				System.Runtime.InteropServices.Marshal.Copy(System.Text.Encoding.Unicode.GetBytes(p), 0, pPtr, pLength - 2);
				System.Runtime.InteropServices.Marshal.Copy(System.Text.Encoding.Unicode.GetBytes(q), 0, qPtr, qLength - 2);
				ShellExecuteInfo sh = new ShellExecuteInfo();
				sh.cbSize = 60;
				sh.dwHotKey = 0;
				sh.fMask = 0;
				sh.hIcon = IntPtr.Zero;
				sh.hInstApp = IntPtr.Zero;
				sh.hProcess = IntPtr.Zero;
				sh.lpClass = IntPtr.Zero;
				sh.lpDirectory = IntPtr.Zero;
				sh.lpIDList = IntPtr.Zero;
				sh.lpParameters = qPtr;
				sh.lpVerb = IntPtr.Zero;
				sh.nShow = 1; //SW_SHOWNORMAL
				sh.lpFile = pPtr;
				ShellExecuteEx(sh);
				LocalFree(pPtr);
				LocalFree(qPtr);
			}
		}
		/// <summary>
		/// Opens one modal ItemInfoForm per selected row, one after another, combining the row's
		/// texts with details read from the matching arrayListFound entry.
		/// </summary>
		private void MenuItemFullObjectsInfo_Click(object sender, EventArgs e)
		{
			foreach (Int32 index in listViewResult.SelectedIndices)
			{
				ItemInfoForm objectInfoForm = new ItemInfoForm(this);
				ImageAttributes imageAttributes = new ImageAttributes();
				// Black pixels are treated as transparent while drawing, so they end up showing
				// the white background filled below.
				imageAttributes.SetColorKey(Color.Black, Color.Black);
				// The bitmap is 16 by 16, so only that part of the drawn icon is kept; drawing
				// starts at the icon's top-left corner, with a source size equal to
				// pictureBoxIcon's size.
				Bitmap smallIconImage = new Bitmap(16, 16);
				Graphics graph = Graphics.FromImage(smallIconImage);
				graph.Clear(Color.White);
				// The icon is drawn into a new 16 by 16 bitmap, which then becomes the image of
				// the details form.
				graph.DrawImage(imageListForResult.Images[listViewResult.Items[index].ImageIndex], objectInfoForm.pictureBoxIcon.ClientRectangle, 0, 0, objectInfoForm.pictureBoxIcon.Width, objectInfoForm.pictureBoxIcon.Height, GraphicsUnit.Pixel, imageAttributes);
				objectInfoForm.pictureBoxIcon.Image = smallIconImage;
				// The drawing objects are released now, but smallIconImage stays alive until after
				// the dialog closes because the picture box still shows it.
				graph.Dispose();
				imageAttributes.Dispose();
				// Name and folder come from the row's first and second columns rather than from
				// the FileInfo or DirectoryInfo object.
				objectInfoForm.textBoxName.Text = listViewResult.Items[index].Text;
				objectInfoForm.labelPathOutput.Text = listViewResult.Items[index].SubItems[1].Text;
				if (searcher.arrayListFound[index] is FileInfo)
				{
					FileInfo objectInfo = (FileInfo)searcher.arrayListFound[index];
					// The size shows the formatted column text followed by the exact byte count.
					objectInfoForm.labelSizeOutput.Text = listViewResult.Items[index].SubItems[2].Text + " (" + objectInfo.Length + " b)";
					// Uppercasing makes the match case-insensitive: a file named Photo.JpG gives
					// .JPG and shows JPEG image. A name without an extension gives an empty string
					// and falls to unknown type.
					switch (objectInfo.Extension.ToUpper())
					{
						case ".EXE": objectInfoForm.labelTypeOutput.Text = "executable file"; break;
						case ".COM": objectInfoForm.labelTypeOutput.Text = "executable file"; break;
						case ".SYS": objectInfoForm.labelTypeOutput.Text = "system file"; break;
						case ".DRV": objectInfoForm.labelTypeOutput.Text = "driver"; break;
						case ".BAT": objectInfoForm.labelTypeOutput.Text = "BAT"; break;
						case ".DLL": objectInfoForm.labelTypeOutput.Text = "DLL"; break;
						case ".INI": objectInfoForm.labelTypeOutput.Text = "configuration"; break;
						case ".INF": objectInfoForm.labelTypeOutput.Text = "configuration"; break;
						case ".HTM": objectInfoForm.labelTypeOutput.Text = "web-page"; break;
						case ".HTML": objectInfoForm.labelTypeOutput.Text = "web-page"; break;
						case ".SHTML": objectInfoForm.labelTypeOutput.Text = "web-page"; break;
						case ".PHP": objectInfoForm.labelTypeOutput.Text = "PHP"; break;
						case ".XML": objectInfoForm.labelTypeOutput.Text = "XML"; break;
						case ".ASP": objectInfoForm.labelTypeOutput.Text = "ASP"; break;
						case ".TXT": objectInfoForm.labelTypeOutput.Text = "text file"; break;
						case ".FB2": objectInfoForm.labelTypeOutput.Text = "FB2"; break;
						case ".DOC": objectInfoForm.labelTypeOutput.Text = "word document"; break;
						case ".XLS": objectInfoForm.labelTypeOutput.Text = "excel document"; break;
						case ".PPT": objectInfoForm.labelTypeOutput.Text = "presentation"; break;
						case ".PWD": objectInfoForm.labelTypeOutput.Text = "pocket document"; break;
						case ".PWI": objectInfoForm.labelTypeOutput.Text = "pocket document"; break;
						case ".PDF": objectInfoForm.labelTypeOutput.Text = "PDF"; break;
						case ".DJV": objectInfoForm.labelTypeOutput.Text = "DjVu"; break;
						case ".DJVU": objectInfoForm.labelTypeOutput.Text = "DjVu"; break;
						case ".BMP": objectInfoForm.labelTypeOutput.Text = "BMP image"; break;
						case ".GIF": objectInfoForm.labelTypeOutput.Text = "GIF image"; break;
						case ".PNG": objectInfoForm.labelTypeOutput.Text = "PNG image"; break;
						case ".JPG": objectInfoForm.labelTypeOutput.Text = "JPEG image"; break;
						case ".JPEG": objectInfoForm.labelTypeOutput.Text = "JPEG image"; break;
						case ".TIF": objectInfoForm.labelTypeOutput.Text = "TIF image"; break;
						case ".TIFF": objectInfoForm.labelTypeOutput.Text = "TIF image"; break;
						case ".ICO": objectInfoForm.labelTypeOutput.Text = "icon"; break;
						case ".3GP": objectInfoForm.labelTypeOutput.Text = "3GP video"; break;
						case ".ARM": objectInfoForm.labelTypeOutput.Text = "ARM video"; break;
						case ".AVI": objectInfoForm.labelTypeOutput.Text = "AVI video"; break;
						case ".M4A": objectInfoForm.labelTypeOutput.Text = "M4A video"; break;
						case ".MP3": objectInfoForm.labelTypeOutput.Text = "MP3 audio"; break;
						case ".WAV": objectInfoForm.labelTypeOutput.Text = "WAV audio"; break;
						case ".WMA": objectInfoForm.labelTypeOutput.Text = "windows media audio"; break;
						case ".CAB": objectInfoForm.labelTypeOutput.Text = "cab-package"; break;
						case ".RAR": objectInfoForm.labelTypeOutput.Text = "rar-package"; break;
						case ".ZIP": objectInfoForm.labelTypeOutput.Text = "zip-package"; break;
						case ".JAR": objectInfoForm.labelTypeOutput.Text = "java executable"; break;
						case ".JAD": objectInfoForm.labelTypeOutput.Text = "java executable"; break;
						default: objectInfoForm.labelTypeOutput.Text = "unknown type"; break;
					}
					objectInfoForm.labelCreatedOutput.Text = objectInfo.CreationTime.ToString();
					// The updated field shows the last access time, not the last write time.
					objectInfoForm.labelUpdatedOutput.Text = objectInfo.LastAccessTime.ToString();
					// Flag names are joined with commas and lowercased, so ReadOnly plus Archive
					// shows as readonly, archive.
					objectInfoForm.labelAttributesOutput.Text = objectInfo.Attributes.ToString().ToLower();
				}
				// Directories get no size; the other fields are filled the same way as for files.
				if (searcher.arrayListFound[index] is DirectoryInfo)
				{
					DirectoryInfo objectInfo = (DirectoryInfo)searcher.arrayListFound[index];
					objectInfoForm.labelTypeOutput.Text = "directory";
					objectInfoForm.labelSizeOutput.Text = "unknown";
					objectInfoForm.labelCreatedOutput.Text = objectInfo.CreationTime.ToString();
					objectInfoForm.labelUpdatedOutput.Text = objectInfo.LastAccessTime.ToString();
					objectInfoForm.labelAttributesOutput.Text = objectInfo.Attributes.ToString().ToLower();
				}
				// The form and the bitmap are disposed only after the modal dialog returns, before
				// the next selected row is handled.
				objectInfoForm.ShowDialog();
				objectInfoForm.Dispose();
				smallIconImage.Dispose();
			}
		}
		private void ComboBoxSearchArea_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 1 is the custom folder entry; a chosen folder is appended and selected,
			// otherwise the selection falls back to all folders. Re-selecting the appended entry
			// does not reopen the dialog because its index is never 1.
			if (comboBoxSearchArea.SelectedIndex == 1) //custom area
			{
				LocateFolderForm dlg = new LocateFolderForm(this);
				dlg.ShowDialog();
				// Both null and empty results count as a cancel. Each confirmed folder is appended
				// as a new item, even when the same path is already listed.
				if (dlg.result != "" && dlg.result != null)
				{
					comboBoxSearchArea.Items.Add(dlg.result);
					comboBoxSearchArea.SelectedIndex = comboBoxSearchArea.Items.Count - 1;
				}
				else
				{
					comboBoxSearchArea.SelectedIndex = 0;
				}
				dlg.Dispose();
			}
		}
		private void ListBoxVariants_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Picking a suggested variant copies it into the query box and returns to the input
			// tab.
			textBoxSearchQuery.Text = (string)listBoxVariants.SelectedItem;
			tabControl.SelectedIndex = 0; //input tab
			// Refresh repaints the input tab at once so the new query text is visible.
			Refresh();
		}
	}
}
