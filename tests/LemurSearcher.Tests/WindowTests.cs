/*
 * Checks the main window's fixed layout and the secondary windows it opens: the view menu, the
 * result context actions, full item info, hints, the folder picker and help. Native shell calls
 * are not made for real; NativeOutput captures the text each call would pass, so the tests compare
 * exact command lines. As with the search tests, modal windows are handled by arming WhenShown
 * before the action that opens them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Searcher;
using Xunit;
using static LemurSearcher.Tests.Helpers;

namespace LemurSearcher.Tests
{
	public class WindowTests
	{
		[Fact]
		public void MainWindowOpensWithTabsQueryAndAreas()
		{
			using (MainForm form = OpenMain())
			{
				Assert.Equal(new[] { "Input", "Progress", "Result", "About" }, Field<TabControl>(form, "tabControl").TabPages.Cast<TabPage>().Select(page => page.Text));
				Assert.Equal("*", Field<TextBox>(form, "textBoxSearchQuery").Text);
				ComboBox areas = Field<ComboBox>(form, "comboBoxSearchArea");
				Assert.Equal(new[] { "[Search all folders]", "[Search custom folder]" }, areas.Items.Cast<string>());
				Assert.Equal(0, areas.SelectedIndex);
				Assert.NotNull(Field<PictureBox>(form, "pictureBox").Image);
			}
		}

		[Fact]
		public void ViewButtonOnResultTabSwitchesListAndIcons()
		{
			using (MainForm form = OpenMain())
			{
				ToolBarButton view = Field<ToolBarButton>(form, "toolBarButtonView");
				ListView list = Field<ListView>(form, "listViewResult");
				Assert.False(view.Visible);
				// The View button is hidden on other tabs and shows only on the Result tab at
				// index 2.
				Field<TabControl>(form, "tabControl").SelectedIndex = 2;
				Assert.True(view.Visible);
				// Menu item 1 switches the list to large icons and item 0 switches it back to
				// details.
				view.DropDownMenu.MenuItems[1].PerformClick();
				Assert.Equal(View.LargeIcon, list.View);
				view.DropDownMenu.MenuItems[0].PerformClick();
				Assert.Equal(View.Details, list.View);
			}
		}

		[Fact]
		public void ResultMenuExecutesOpensFolderAndShowsFullInfo()
		{
			string root = MakeFolder("sub/");
			File.WriteAllBytes(Path.Combine(root, "a.txt"), new byte[2100]);
			using (MainForm form = OpenMain())
			{
				Search(form, "*", root);
				ListViewItem[] rows = Field<ListView>(form, "listViewResult").Items.Cast<ListViewItem>().ToArray();
				ListViewItem file = rows.Single(row => row.Text == "a.txt");
				ListViewItem folder = rows.Single(row => row.Text == "sub");
				file.Selected = true;
				// A selected file is opened directly, whereas a folder or the containing folder is
				// opened through fexplore with its path.
				Assert.Equal("ShellExecuteEx: " + Path.Combine(root, "a.txt") + "\n", NativeOutput(() => Call(form, "MenuItemShellExecuteObject_Click", null, EventArgs.Empty)));
				Assert.Equal("ShellExecuteEx: fexplore " + root + "\n", NativeOutput(() => Call(form, "MenuItemOpenObjectsFolder_Click", null, EventArgs.Empty)));
				string[] info = null;
				bool mainHidden = false;
				WhenShown(shown => shown is ItemInfoForm, shown =>
				{
					ItemInfoForm item = (ItemInfoForm)shown;
					info = new[] { item.textBoxName.Text, item.labelTypeOutput.Text, item.labelPathOutput.Text, item.labelSizeOutput.Text };
					// The main form is hidden while the info window is up and visible again once
					// it closes.
					mainHidden = !form.Visible;
					item.Close();
				});
				Call(form, "MenuItemFullObjectsInfo_Click", null, EventArgs.Empty);
				// 2100 bytes is about 2.05 Kb, which rounds up to 3 Kb, and the exact byte count
				// follows in brackets.
				Assert.Equal(new[] { "a.txt", "text file", root, "3 Kb (2100 b)" }, info);
				Assert.True(mainHidden);
				Assert.True(form.Visible);
				file.Selected = false;
				folder.Selected = true;
				Assert.Equal("ShellExecuteEx: fexplore " + Path.Combine(root, "sub") + "\n", NativeOutput(() => Call(form, "MenuItemShellExecuteObject_Click", null, EventArgs.Empty)));
			}
		}

		[Fact]
		public void HintButtonsShowRulesAndAreasUntilOk()
		{
			using (MainForm form = OpenMain())
			{
				List<string> hints = new List<string>();
				foreach (string button in new[] { "lemurButtonHintQuery", "lemurButtonHintArea" })
				{
					WhenShown(shown => shown is HintForm, shown =>
					{
						hints.Add(Field<Label>(shown, "labelHint").Text);
						// OK is pressed through the toolbar handler, which closes the modal hint
						// so that PerformClick can return.
						Call(shown, "toolBar_ButtonClick", null, new ToolBarButtonClickEventArgs(Field<ToolBarButton>(shown, "toolBarButtonOk")));
					});
					// PerformClick returns only once OK has closed the modal Hint window.
					Field<LemurButton>(form, button).PerformClick();
				}
				Assert.Equal(2, hints.Count);
				Assert.StartsWith("Search rules:", hints[0]);
				Assert.StartsWith("Search areas description:", hints[1]);
			}
		}

		[Fact]
		public void LocateGivesTheChosenPathAndCancelGivesNone()
		{
			using (MainForm form = OpenMain())
			using (LocateFolderForm dialog = new LocateFolderForm(form))
			{
				TreeView tree = Field<TreeView>(dialog, "treeView");
				TreeNode top = tree.Nodes.Add("[root]");
				// The path is built from the node texts below the top node, joined by "/" with a
				// leading slash; the "[root]" text itself is left out.
				tree.SelectedNode = top.Nodes.Add("Storage Card").Nodes.Add("docs");
				Call(dialog, "menuItemLocate_Click", null, EventArgs.Empty);
				Assert.Equal("/Storage Card/docs", dialog.result);
				// Choosing the top node alone gives "/".
				tree.SelectedNode = top;
				Call(dialog, "menuItemLocate_Click", null, EventArgs.Empty);
				Assert.Equal("/", dialog.result);
				// Cancel leaves an empty result.
				Call(dialog, "menuItemCancel_Click", null, EventArgs.Empty);
				Assert.Equal("", dialog.result);
			}
		}

		[Fact]
		public void HelpOpensThePageBesideTheProgram()
		{
			using (MainForm form = OpenMain())
			{
				string folder = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
				// The help page is looked up beside the program's own assembly, and the second
				// assert checks that the #top anchor really exists in it.
				Assert.Equal("CreateProcess: iexplore.exe " + folder + "\\LemurSearcherHelp.html#top\n", NativeOutput(() => ClickToolBar(form, "toolBarButtonHelp")));
				Assert.Contains("<a name=\"top\">", File.ReadAllText(Path.Combine(folder, "LemurSearcherHelp.html")));
			}
		}
	}
}
