/*
 * Drives the main search window end to end. Each test builds a folder tree, runs a query against
 * it through the shared helpers, and then checks the tabs, labels, result rows and variant list
 * that the form leaves behind. Together the queries pin down the query language. Name patterns are
 * wildcards that ignore case and may match anywhere in a name. Quoted terms are matched against
 * file bodies. The operators |, & and ! apply strictly left to right unless brackets group them.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Searcher;
using Xunit;
using static LemurSearcher.Tests.Helpers;

// The searcher is shared by every main window, and the forms run on one display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LemurSearcher.Tests
{
	public class SearchTests
	{
		[Fact]
		public void NameSearchListsNameDirectoryAndSize()
		{
			// The "sub/" entry makes a folder, and four rows are expected (the folder itself plus
			// the file inside it), so the search also descends into subfolders.
			string root = MakeFolder("b.doc", "sub/", "sub/c.txt");
			File.WriteAllBytes(Path.Combine(root, "a.txt"), new byte[1500]);
			using (MainForm form = OpenMain())
			{
				Search(form, "*", root);
				// Index 1 is the Progress tab, and the form stays there after the search finishes.
				Assert.Equal(1, Field<TabControl>(form, "tabControl").SelectedIndex);
				Assert.Equal("Progress: 4/4 (found: 4)", Field<Label>(form, "labelProgress").Text);
				Assert.StartsWith("Found: 4 results.", Field<Label>(form, "labelResults").Text);
				var rows = Field<ListView>(form, "listViewResult").Items.Cast<ListViewItem>().ToDictionary(row => row.Text, row => row.SubItems[1].Text + "|" + row.SubItems[2].Text);
				// Sizes round up to whole Kb: 1500 bytes is about 1.46 Kb and shows as 2 Kb, while
				// an empty file shows 0 Kb and a folder shows - in the size column.
				Assert.Equal(root + "|2 Kb", rows["a.txt"]);
				Assert.Equal(root + "|0 Kb", rows["b.doc"]);
				Assert.Equal(root + "|-", rows["sub"]);
				Assert.Equal(Path.Combine(root, "sub") + "|0 Kb", rows["c.txt"]);
				Assert.True(Field<ToolBarButton>(form, "toolBarButtonStart").Visible);
			}
		}

		[Fact]
		public void BodySearchCombinesTerms()
		{
			string root = MakeFolder();
			File.WriteAllText(Path.Combine(root, "a.txt"), "a Lemur here");
			File.WriteAllText(Path.Combine(root, "b.pwi"), "small lemur");
			File.WriteAllText(Path.Combine(root, "c.txt"), "nothing");
			File.WriteAllText(Path.Combine(root, "d.doc"), "Lemur");
			using (MainForm form = OpenMain())
			{
				// Read left to right, this is (txt or pwi) and then "Lemur" in the body. The body
				// match ignores case, so b.pwi's "lemur" counts, while d.doc fails the type test
				// and c.txt fails the body test.
				Assert.Equal(new[] { "a.txt", "b.pwi" }, Found(form, "(*.txt) | (*.pwi) & (\"Lemur\")", root));
				Assert.Equal(new[] { "c.txt" }, Found(form, "*.txt & !(\"Lemur\")", root));
				// Empty quotes stand in every body.
				Assert.Equal(new[] { "a.txt", "b.pwi", "c.txt", "d.doc" }, Found(form, "\"\"", root));
			}
		}

		[Theory]
		[InlineData("\"Lemur")]
		[InlineData("(*.txt")]
		[InlineData("*.txt)")]
		public void InvalidQueryStartsNoSearch(string query)
		{
			string root = MakeFolder("a.txt");
			using (MainForm form = OpenMain())
			{
				// These queries have an unclosed quote or an unmatched bracket, so the form must
				// reject them before any progress is shown.
				Search(form, query, root);
				Assert.Equal(0, Field<TabControl>(form, "tabControl").SelectedIndex);
				Assert.Equal("Progress:", Field<Label>(form, "labelProgress").Text);
				Assert.Equal(MainForm.StateIdle, SharedSearcher().state);
			}
		}

		[Fact]
		public void MissingAreaIsReported()
		{
			using (MainForm form = OpenMain())
			{
				string message = null;
				// The handler is armed before Search because it has to close the modal message
				// box, which carries the program's title.
				WhenShown(shown => shown.Text == "Lemur Searcher", shown =>
				{
					message = Field<string>(shown, "msgbox_text");
					shown.Close();
				});
				Search(form, "*", "/no such folder");
				Assert.Equal("Search area doesn`t exist!", message);
				Assert.Equal(0, Field<TabControl>(form, "tabControl").SelectedIndex);
			}
		}

		[Fact]
		public void NothingFoundOffersShorterQueriesThatGoBackToInput()
		{
			string root = MakeFolder("a.txt");
			using (MainForm form = OpenMain())
			{
				ListBox variants = Field<ListBox>(form, "listBoxVariants");
				Assert.Empty(Found(form, "\"zz\"", root));
				// A failed search fills the variant list with upper-case, shorter forms of the
				// query.
				Assert.Equal(new[] { "\"Z\"" }, variants.Items.Cast<string>());
				Assert.Empty(Found(form, "q1 | q2 | q3 | q4 | q5 | q6", root));
				// Six alternatives yield only five variants, so the list is capped at five.
				Assert.Equal(new[] { "*Q1*", "*Q2*", "*Q3*", "*Q4*", "*Q5*" }, variants.Items.Cast<string>());
				Assert.Empty(Found(form, "zzzzz", root));
				Assert.StartsWith("Found nothing.", Field<Label>(form, "labelResults").Text);
				// Each variant drops one more trailing letter from "*ZZZZZ", stopping at "*ZZ".
				Assert.Equal(new[] { "*ZZZZZ", "*ZZZZ", "*ZZZ", "*ZZ" }, variants.Items.Cast<string>());
				// Picking a variant copies it into the query box and returns to the Input tab at
				// index 0.
				variants.SelectedIndex = 2;
				Assert.Equal("*ZZZ", Field<TextBox>(form, "textBoxSearchQuery").Text);
				Assert.Equal(0, Field<TabControl>(form, "tabControl").SelectedIndex);
			}
		}

		[Fact]
		public void WildcardsMatchAnyCaseAnywhereInTheName()
		{
			string root = MakeFolder("notes.txt", "abc", ".txt", "readme.doc");
			using (MainForm form = OpenMain())
			{
				Assert.Equal(new[] { "notes.txt" }, Found(form, "notes.txt", root));
				Assert.Equal(new[] { "abc" }, Found(form, "abc", root));
				// "*.txt" also matches the name ".txt", whose part before the dot is empty.
				Assert.Equal(new[] { ".txt", "notes.txt" }, Found(form, "*.txt", root));
				Assert.Equal(new[] { "notes.txt" }, Found(form, "NOTES", root));
				Assert.Equal(new[] { "notes.txt" }, Found(form, "n?tes*", root));
				Assert.Equal(new[] { "readme.doc" }, Found(form, "re*.d?c", root));
				Assert.Empty(Found(form, "notes.doc", root));
			}
		}

		[Fact]
		public void OperatorsApplyLeftToRightAndNotBindsTightest()
		{
			string root = MakeFolder("ab.txt", "b.doc", "c.doc", "c.txt");
			using (MainForm form = OpenMain())
			{
				// Left to right, this is (a or b) and *.doc: ab.txt and b.doc pass the first step,
				// and only b.doc ends in .doc.
				Assert.Equal(new[] { "b.doc" }, Found(form, "a | b & *.doc", root));
				Assert.Equal(new[] { "ab.txt", "b.doc" }, Found(form, "a | (b & *.doc)", root));
				Assert.Equal(new[] { "c.txt" }, Found(form, "!a & *.txt", root));
				// Two negations cancel, so this matches the same items as "a".
				Assert.Equal(new[] { "ab.txt" }, Found(form, "!!a", root));
				// An operator short of operands makes every item a non-match.
				Assert.Empty(Found(form, "a &", root));
			}
		}

		[Fact]
		public void PauseHoldsStartResumesAndStopEnds()
		{
			string root = MakeFolder(Enumerable.Range(0, 40).Select(index => "f" + index).ToArray());
			using (MainForm form = OpenMain())
			{
				FileSearcher searcher = SharedSearcher();
				int held = -1;
				// This is a Forms timer, so it ticks on the UI thread and can fire only while the
				// message loop keeps running during the search.
				Timer resume = new Timer();
				resume.Interval = 300;
				resume.Tick += delegate
				{
					resume.Stop();
					// The scanned count is read after 300 ms of pause; the later assert that it is
					// still 10 proves the pause held the scan.
					held = searcher.scanned;
					ClickToolBar(form, "toolBarButtonStart");
				};
				Field<Label>(form, "labelProgress").TextChanged += delegate
				{
					// The held < 0 check makes sure Pause is pressed only once, even though the
					// label can change again while the count is still 10.
					if (searcher.scanned == 10 && searcher.state == MainForm.StateRunning && held < 0)
					{
						ClickToolBar(form, "toolBarButtonPause");
						resume.Start();
					}
					if (searcher.scanned == 20)
					{
						ClickToolBar(form, "toolBarButtonStop");
					}
				};
				Search(form, "*", root);
				// Stopping at 20 of 40 leaves the form idle with 20 results, with Start shown
				// again and Stop hidden.
				Assert.Equal(10, held);
				Assert.Equal(20, searcher.scanned);
				Assert.Equal(MainForm.StateIdle, searcher.state);
				Assert.StartsWith("Found: 20 results.", Field<Label>(form, "labelResults").Text);
				Assert.True(Field<ToolBarButton>(form, "toolBarButtonStart").Visible);
				Assert.False(Field<ToolBarButton>(form, "toolBarButtonStop").Visible);
			}
		}
	}
}
