/*
 * Searches a directory tree for files and folders that match a query, which can combine name
 * wildcards and quoted text phrases with &, |, ! and parentheses. ParseQuery must succeed before
 * RunSearch is called. It checks the search area, splits the query into tokens, turns them into a
 * postfix list in poliz, and moves each operand into the patterns and type arrays. RunSearch first
 * counts every entry under the root to get a progress total, then walks the tree. For each entry
 * it fills result with one bool per pattern and evaluates the postfix list, and it reports each
 * match to the list view and to arrayListFound. The UI can pause or stop the search through the
 * public state field, which is checked between items while Application.DoEvents pumps messages.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;

namespace Searcher
{
	public class FileSearcher 
	{
		/// <summary>
		/// Native high-resolution timer functions that RunSearch uses to time the whole search.
		/// </summary>
		[DllImport("coredll.dll")]
		static extern bool QueryPerformanceFrequency(ref long p_PerformanceFrequency);
		[DllImport("coredll.dll")]
		static extern bool QueryPerformanceCounter(ref long p_PerformanceCount);
		/// <summary>
		/// Public controls that this class writes progress and results into; RunSearch and FindLoop
		/// use them directly, so they must be set first.
		/// </summary>
		public ToolBar toolBar;
		public Label labelProgress;
		public ProgressBar progressBar;
		public ListView listViewResult;
		public Label labelResults;
		public ListBox listBoxVariants;
		/// <summary>
		/// Holds the FileInfo or DirectoryInfo of each match, in the same order as the rows added
		/// to listViewResult.
		/// </summary>
		public ArrayList arrayListFound = new ArrayList();
		public int found;
		public int scanned;
		/// <summary>
		/// Total number of files plus folders counted by FoldersCalcLoop; it is the divisor for the
		/// progress bar percentage.
		/// </summary>
		public int all;
		/// <summary>
		/// Compared with the MainForm state constants; FindLoop rereads it before each item so a
		/// change made during DoEvents takes effect mid-search.
		/// </summary>
		public int state = LemurSearcher.MainForm.StateIdle;
		private double elapsedTime;
		/// <summary>
		/// One uppercase pattern per operand; type[i] is true for a quoted text pattern that is
		/// searched in file contents and false for a name wildcard.
		/// </summary>
		private string[] patterns;
		private bool[] type;
		/// <summary>
		/// Postfix form of the query: after ParseQuery it holds ints, which index patterns and
		/// result, and operator strings.
		/// </summary>
		private ArrayList poliz = new ArrayList();
		/// <summary>
		/// Shared by ParseQuery, which stacks operator strings, and Calculate, which stacks bools;
		/// each clears it before use.
		/// </summary>
		private Stack stack = new Stack();
		/// <summary>
		/// Evaluates poliz over the result array. For the query a &amp; !b, poliz is [0, 1, "!",
		/// "&amp;"]; with result {true, false} the stack goes true, false, then ! gives true and
		/// &amp; gives true. Returns false if an operator lacks operands or if more than one value
		/// is left.
		/// </summary>
		private bool Calculate()
		{
			while (this.stack.Count > 0)
			{
				this.stack.Pop();
			}
			for (int index = 0; index < this.poliz.Count; ++index)
			{
				if (this.poliz[index] is int)
				{
					this.stack.Push(this.result[(int)this.poliz[index]]);
				}
				else
				{
					string s = (string)this.poliz[index];
					// ! takes one operand; & and | each take two.
					if (this.stack.Count < (s.Equals("!") ? 1 : 2))
					{
						return false;
					}
					if (s.Equals("!"))
					{
						this.stack.Push(!(bool)this.stack.Pop());
					}
					else if (s.Equals("&"))
					{
						bool b1 = (bool)this.stack.Pop();
						bool b2 = (bool)this.stack.Pop();
						this.stack.Push(b1 & b2);
					}
					else if (s.Equals("|"))
					{
						bool b1 = (bool)this.stack.Pop();
						bool b2 = (bool)this.stack.Pop();
						this.stack.Push(b1 | b2);
					}
				}
			}
			if (this.stack.Count == 1)
			{
				return (bool)this.stack.Pop();
			}

			return false;
		}
		private string rootDir;
		private bool[] result;
		private string fileBody;
		private bool bodyAnalize;
		/// <summary>
		/// Brute-force search that returns the first start position where pattern matches, with ?
		/// matching any character; IndexOf("XABCY", "A?C") returns 1.
		/// </summary>
		private int IndexOf(string str, string pattern)
		{
			if (str.Length < pattern.Length)
			{
				return -1;
			}
			// The upper bound keeps index1 + index2 inside str for every pattern character.
			for (int index1 = 0; index1 <= str.Length - pattern.Length; ++index1)
			{
				int index2 = 0;
				while (index2 < pattern.Length)
				{
					if ((str[index1 + index2] != pattern[index2]) && (pattern[index2] != '?'))
					{
						// -1 marks a mismatch so the check below can tell it apart from a full
						// run, where index2 ends equal to pattern.Length.
						index2 = -1;
						break;
					}
					++index2;
				}
				if (index2 != -1)
				{
					return index1;
				}
			}

			return -1;
		}
		/// <summary>
		/// Same matching as IndexOf, but it tries start positions from the end backwards and
		/// returns the last position that matches.
		/// </summary>
		private int LastIndexOf(string str, string pattern)
		{
			if (str.Length < pattern.Length)
			{
				return -1;
			}
			for (int index1 = str.Length - this.patterns.Length; index1 > -1; --index1)
			{
				int index2 = 0;
				while (index2 < pattern.Length)
				{
					if ((str[index1 + index2] != pattern[index2]) && (pattern[index2] != '?'))
					{
						index2 = -1;
						break;
					}
					++index2;
				}
				if (index2 != -1)
				{
					return index1;
				}
			}

			return -1;
		}
		/// <summary>
		/// Case-insensitive wildcard match. * matches any run of characters and ? matches one
		/// character. Literal text before the first * and after the last * must match the ends of
		/// str exactly. For example, *ABC* against XABCY finds ABC at index 1, removes it and the
		/// text before it to leave Y, and the remaining * then matches.
		/// </summary>
		private bool Like(string str, string pattern)
		{
			// Upper-casing both sides makes the match case-insensitive; file names arrive in their
			// own case.
			str = str.ToUpper();
			pattern = pattern.ToUpper();
			while ((str.Length > 0) && (pattern.Length > 0))
			{
				// A lone * matches whatever is left of str.
				if ((pattern[0] == '*') && (pattern.Length == 1))
				{
					return true;
				}
				// Collapses a leading ** to a single *.
				if ((pattern[0] == '*') && (pattern[1] == '*') && (pattern.Length > 1))
				{
					pattern = pattern.Remove(0, 1);
				}
				else if ((pattern.Length > 1) && (pattern[pattern.Length - 2] == '*') && (pattern[pattern.Length - 1] == '*'))
				{
					pattern = pattern.Remove(pattern.Length - 1, 1);
				}
				else if (pattern[0] != '*')
				{
					// Literal prefix: it consumes characters from the front of both strings until
					// the pattern reaches a *, and any mismatch fails.
					while ((str.Length > 0) && (pattern.Length > 0))
					{
						if (pattern[0] == '*')
						{
							break;
						}
						if ((str[0] == pattern[0]) || (pattern[0] == '?'))
						{
							str = str.Remove(0, 1);
							pattern = pattern.Remove(0, 1);
						}
						else
						{
							return false;
						}
					}
				}
				else if (pattern[pattern.Length - 1] != '*')
				{
					// Reached when the pattern starts with * but ends in a literal: it consumes
					// the literal suffix from the back of both strings.
					while ((str.Length > 0) && (pattern.Length > 0))
					{
						if (pattern[pattern.Length - 1] == '*')
						{
							break;
						}
						if ((str[str.Length - 1] == pattern[pattern.Length - 1]) || (pattern[pattern.Length - 1] == '?'))
						{
							str = str.Remove(str.Length - 1, 1);
							pattern = pattern.Remove(pattern.Length - 1, 1);
						}
						else
						{
							return false;
						}
					}
				}
				else if (pattern[0] == '*')
				{
					pattern = pattern.Remove(0, 1);
					if (pattern.Length == 0)
					{
						str = "";
						break;
					}
					int index1;
					for (index1 = 0; index1 < pattern.Length; ++index1)
					{
						if (pattern[index1] == '*')
						{
							break;
						}
					}
					// For a leading *, the first occurrence of the next literal segment is taken
					// and removed from str with all that comes before it, and matching then
					// continues on what remains.
					if (index1 != 0)
					{
						if (index1 > pattern.Length)
						{
							index1 = pattern.Length;
						}
						string segment = pattern.Substring(0, index1);
						pattern = pattern.Remove(0, index1);
						index1 = this.IndexOf(str, segment);
						if (index1 == -1)
						{
							return false;
						}
						str = str.Remove(0, index1 + segment.Length);
					}
				}
				else if (pattern[pattern.Length - 1] == '*')
				{
					pattern = pattern.Remove(pattern.Length - 1, 1);
					if (pattern.Length == 0)
					{
						str = "";
						break;
					}
					int index1;
					for (index1 = pattern.Length - 1; index1 >= 0; --index1)
					{
						if (pattern[index1] == '*')
						{
							break;
						}
					}
					if (index1 != (pattern.Length - 1))
					{
						if (index1 < 0)
						{
							index1 = 0;
						}
						string segment = pattern.Substring(index1, pattern.Length - index1 + 1);
						pattern = pattern.Remove(index1, pattern.Length - index1 + 1);
						index1 = this.LastIndexOf(str, segment);
						if (index1 == -1)
						{
							return false;
						}
						str = str.Remove(index1, segment.Length);
					}
				}
			}
			// A * left over at the end matches the empty rest of str.
			if ((str.Length == 0) && (pattern.Trim('*').Length == 0))
			{
				return true;
			}

			return false;
		}
		/// <summary>
		/// Plain substring search, without ? wildcards, of an uppercase pattern in fileBody, which
		/// FileCompare has already upper-cased, so content matching ignores case.
		/// </summary>
		private bool BodyCompare(FileInfo file, int index)
		{
			int pos = this.fileBody.IndexOf(this.patterns[index]);
			if (pos != -1)
			{
				return true;
			}

			return false;
		}
		/// <summary>
		/// Adds a result row with the name, folder and size rounded up to whole Kb. 1500 bytes
		/// gives 1500 / 1024 = 1.46, which rounds up to 2 Kb, and an empty file shows 0 Kb.
		/// </summary>
		private void DataView(FileInfo file)
		{
			ListViewItem listViewItem = new ListViewItem(file.Name);
			int i;
			// The extension is upper-cased so .Jpg and .JPG get the same icon; extensions not
			// listed get icon 0.
			switch (file.Extension.ToUpper()) {
				case ".EXE": listViewItem.ImageIndex = 1; break;
				case ".COM": listViewItem.ImageIndex = 1; break;
				case ".SYS": listViewItem.ImageIndex = 1; break;
				case ".DRV": listViewItem.ImageIndex = 1; break;
				case ".BAT": listViewItem.ImageIndex = 1; break;
				case ".DLL": listViewItem.ImageIndex = 1; break;
				case ".INI": listViewItem.ImageIndex = 2; break;
				case ".INF": listViewItem.ImageIndex = 2; break;
				case ".HTM": listViewItem.ImageIndex = 3; break;
				case ".HTML": listViewItem.ImageIndex = 3; break;
				case ".SHTML": listViewItem.ImageIndex = 3; break;
				case ".PHP": listViewItem.ImageIndex = 3; break;
				case ".XML": listViewItem.ImageIndex = 3; break;
				case ".ASP": listViewItem.ImageIndex = 3; break;
				case ".TXT": listViewItem.ImageIndex = 4; break;
				case ".FB2": listViewItem.ImageIndex = 4; break;
				case ".DOC": listViewItem.ImageIndex = 5; break;
				case ".XLS": listViewItem.ImageIndex = 6; break;
				case ".PPT": listViewItem.ImageIndex = 7; break;
				case ".PWD": listViewItem.ImageIndex = 8; break;
				case ".PWI": listViewItem.ImageIndex = 9; break;
				case ".PDF": listViewItem.ImageIndex = 10; break;
				case ".DJV": listViewItem.ImageIndex = 11; break;
				case ".DJVU": listViewItem.ImageIndex = 11; break;
				case ".BMP": listViewItem.ImageIndex = 12; break;
				case ".GIF": listViewItem.ImageIndex = 12; break;
				case ".PNG": listViewItem.ImageIndex = 12; break;
				case ".JPG": listViewItem.ImageIndex = 12; break;
				case ".JPEG": listViewItem.ImageIndex = 12; break;
				case ".TIF": listViewItem.ImageIndex = 12; break;
				case ".TIFF": listViewItem.ImageIndex = 12; break;
				case ".ICO": listViewItem.ImageIndex = 12; break;
				case ".3GP": listViewItem.ImageIndex = 13; break;
				case ".ARM": listViewItem.ImageIndex = 14; break;
				case ".M4A": listViewItem.ImageIndex = 14; break;
				case ".AVI": listViewItem.ImageIndex = 15; break;
				case ".MP3": listViewItem.ImageIndex = 16; break;
				case ".WAV": listViewItem.ImageIndex = 16; break;
				case ".WMA": listViewItem.ImageIndex = 17; break;
				case ".CAB": listViewItem.ImageIndex = 18; break;
				case ".RAR": listViewItem.ImageIndex = 19; break;
				case ".ZIP": listViewItem.ImageIndex = 20; break;
				case ".JAR": listViewItem.ImageIndex = 21; break;
				case ".JAD": listViewItem.ImageIndex = 21; break;
				default: listViewItem.ImageIndex = 0; break;
			};

			listViewItem.SubItems.Add(file.DirectoryName);
			i = (int)Math.Ceiling((double)file.Length / 1024);
			listViewItem.SubItems.Add(i.ToString() + " Kb");
			listViewResult.Items.Add(listViewItem);
		}
		/// <summary>
		/// Folder rows use icon 22, show the parent's full path, and show "-" in the size column.
		/// </summary>
		private void DataView(DirectoryInfo dir)
		{
			ListViewItem listViewItem = new ListViewItem(dir.Name);
			listViewItem.ImageIndex = 22;
			listViewItem.SubItems.Add(dir.Parent.FullName);
			listViewItem.SubItems.Add("-");
			listViewResult.Items.Add(listViewItem);
		}
		/// <summary>
		/// Reads the whole file as text only when the query has a content pattern, then fills
		/// result for each pattern and evaluates the expression.
		/// </summary>
		private bool FileCompare(FileInfo file)
		{
			if (this.bodyAnalize)
			{
				FileStream fs = null;
				try
				{
					fs = file.OpenRead();
					StreamReader reader = new StreamReader(fs);
					this.fileBody = reader.ReadToEnd().ToUpper();
					reader.Close();
					fs.Close();
				}
				catch
				{
					// A file that cannot be opened or read is treated as having no text.
					this.fileBody = "";
					if (fs != null)
					{
						fs.Close();
					}
				}
			}
			for (int index = 0; index < this.patterns.Length; ++index)
			{
				if (!this.type[index])
				{
					this.result[index] = this.Like(file.Name, this.patterns[index]);
				}
				else
				{
					this.result[index] = this.BodyCompare(file, index);
				}
			}

			return this.Calculate();
		}
		/// <summary>
		/// Folders are matched by name only. Content patterns count as false, so "text" alone never
		/// matches a folder, but !"text" always does.
		/// </summary>
		private bool DirectoryCompare(DirectoryInfo dir)
		{
			for (int index = 0; index < this.patterns.Length; ++index)
			{
				if (!this.type[index])
				{
					this.result[index] = this.Like(dir.Name, this.patterns[index]);
				}
				else
				{
					this.result[index] = false;
				}
			}

			return this.Calculate();
		}
		/// <summary>
		/// Counts all files and subfolders below root into all, so FindLoop can show progress. It
		/// honors a stop but not a pause.
		/// </summary>
		private void FoldersCalcLoop(DirectoryInfo root)
		{
			if (this.state == LemurSearcher.MainForm.StateStopped)
			{
				return;
			}
			Application.DoEvents();
			FileInfo[] files = null;
			DirectoryInfo[] dirs = null;
			try
			{
				// A folder that cannot be listed is counted as empty.
				files = root.GetFiles();
			}
			catch
			{
			}
			if (files != null)
			{
				all += files.Length;
			}
			try
			{
				dirs = root.GetDirectories();
			}
			catch
			{
			}
			if (dirs != null)
			{
				all += dirs.Length;
				for (int index = 0; index < dirs.Length; ++index)
				{
					this.FoldersCalcLoop(dirs[index]);
				}
			}
		}
		/// <summary>
		/// Depth-first walk over the tree. A paused state makes it wait, pumping messages every 100
		/// ms, and a stopped state ends it. These are checked before every item so the UI can change
		/// state between items.
		/// </summary>
		private void FindLoop(DirectoryInfo root)
		{
			while (this.state == LemurSearcher.MainForm.StatePaused)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(100);
			}
			if (this.state == LemurSearcher.MainForm.StateStopped)
			{
				return;
			}
			Application.DoEvents();
			FileInfo[] files = null;
			DirectoryInfo[] dirs = null;
			try
			{
				files = root.GetFiles();
			}
			catch
			{
			}
			if (files != null)
			{
				for (int index = 0; index < files.Length; ++index)
				{
					while (this.state == LemurSearcher.MainForm.StatePaused)
					{
						Application.DoEvents();
						System.Threading.Thread.Sleep(100);
					}
					if (this.state == LemurSearcher.MainForm.StateStopped)
					{
						return;
					}
					Application.DoEvents();
					// Files and folders both add to scanned, which matches the way all was
					// counted.
					++this.scanned;
					if (this.FileCompare(files[index]))
					{
						++this.found;
						this.DataView(files[index]);
						this.arrayListFound.Add(files[index]);
					}
					labelProgress.Text = "Progress: " + scanned.ToString() + "/" + all.ToString() + " (found: " + found.ToString() + ")";
					// Integer percentage: with scanned 50 and all 200 it is 100 * 50 / 200 = 25.
					this.progressBar.Value = 100 * this.scanned / this.all;
					this.labelResults.Text = files[index].FullName;
				}
			}
			try
			{
				dirs = root.GetDirectories();
			}
			catch
			{
			}
			if (dirs != null)
			{
				for (int index = 0; index < dirs.Length; ++index)
				{
					while (this.state == LemurSearcher.MainForm.StatePaused)
					{
						Application.DoEvents();
						System.Threading.Thread.Sleep(100);
					}
					if (this.state == LemurSearcher.MainForm.StateStopped)
					{
						return;
					}
					Application.DoEvents();
					++this.scanned;
					if (this.DirectoryCompare(dirs[index]))
					{
						++this.found;
						this.DataView(dirs[index]);
						this.arrayListFound.Add(dirs[index]);
					}
					labelProgress.Text = "Progress: " + scanned.ToString() + "/" + all.ToString() + " (found: " + found.ToString() + ")";
					this.progressBar.Value = 100 * this.scanned / this.all;
					this.labelResults.Text = dirs[index].FullName;
					// Recursion comes after the folder's own row, so a matching folder is listed
					// before anything inside it.
					this.FindLoop(dirs[index]);
				}
			}
		}
		/// <summary>
		/// Character classes for the tokenizer: 0 is a space, 1 is a quote, 2 is an operator or
		/// parenthesis, and 3 is anything else.
		/// </summary>
		private byte GetLexemType(char chr)
		{
			if (chr == ' ')
			{
				return 0;
			}
			if (chr == '"')
			{
				return 1;
			}
			if ("&|!()".IndexOf(chr) > -1)
			{
				return 2;
			}

			return 3;
		}
		/// <summary>
		/// Token kinds: 0 is a single operator or parenthesis, 1 is a quoted phrase, 2 is a bare
		/// word, and -1 is empty or quoted at only one end. For example "\"abc" gives -1, and a
		/// lone quote also gives -1.
		/// </summary>
		private int GetWordType(string str)
		{
			if (str.Length == 0)
			{
				return -1;
			}
			if ((str.Length == 1) && ("&|!()".IndexOf(str[0]) > -1))
			{
				return 0;
			}
			if ((str[0] == '"') && (str[str.Length - 1] == '"') && (str.Length > 1))
			{
				return 1;
			}
			if ((str[0] != '"') && (str[str.Length - 1] != '"'))
			{
				return 2;
			}

			return -1;
		}
		/// <summary>
		/// Priorities for the shunting-yard step: ( is 0, ) is 1, &amp; and | are 2, ! is 3, a bare
		/// word is 4, and a quoted phrase is -1.
		/// </summary>
		private int GetPriority(string str)
		{
			if (str.Equals("("))
			{
				return 0;
			}
			if (str.Equals(")"))
			{
				return 1;
			}
			if (str.Equals("&") || str.Equals("|"))
			{
				return 2;
			}
			if (str.Equals("!"))
			{
				return 3;
			}
			if (this.GetWordType(str) > 1)
			{
				return 4;
			}

			return -1;
		}
		/// <summary>
		/// Returns false after showing a message if the area does not exist, or silently if the
		/// query is malformed. An empty query becomes *, which matches every name.
		/// </summary>
		public bool ParseQuery(string query, string area)
		{
			this.rootDir = area;
			if (area == "[Search all folders]")
			{
				this.rootDir = "/";
			}
			if (!new DirectoryInfo(this.rootDir).Exists)
			{
				MessageBox.Show("Search area doesn`t exist!", "Lemur Searcher", MessageBoxButtons.OK, MessageBoxIcon.Error);

				return false;
			}

			if (query.Length == 0)
			{
				query = "*";
			}
			ArrayList lexems = new ArrayList();
			int index;
			int quoteCount;
			int patternCount = 0;
			// Tokenizer: spaces between tokens are dropped, and each operator character becomes
			// its own token.
			while (query.Length > 0)
			{
				if (this.GetLexemType(query[0]) == 0)
				{
					query = query.Remove(0, 1);
				}
				else if (this.GetLexemType(query[0]) == 1)
				{
					// quoteCount starts at 1 for the opening quote. An operator only ends the token
					// while the quote count is even, so "a&b" stays one text pattern instead of
					// being split at the &.
					index = 1;
					quoteCount = 1;
					while (index < query.Length)
					{
						if (this.GetLexemType(query[index]) == 1)
						{
							++quoteCount;
						}
						if ((this.GetLexemType(query[index]) == 2) && (quoteCount % 2 == 0))
						{
							break;
						}
						++index;
					}
					lexems.Add(query.Substring(0, index).Trim());
					query = query.Remove(0, index);
					++patternCount;
				}
				else if (this.GetLexemType(query[0]) == 2)
				{
					lexems.Add(query[0].ToString());
					query = query.Remove(0, 1);
				}
				else if (this.GetLexemType(query[0]) == 3)
				{
					// A bare word runs until an operator outside quotes, so inner spaces stay: my
					// file&x gives "my file", "&" and "x".
					index = 1;
					quoteCount = 0;
					while (index < query.Length)
					{
						if (this.GetLexemType(query[index]) == 1)
						{
							++quoteCount;
						}
						if ((this.GetLexemType(query[index]) == 2) && (quoteCount % 2 == 0))
						{
							break;
						}
						++index;
					}
					lexems.Add(query.Substring(0, index).Trim());
					query = query.Remove(0, index);
					// patternCount counts operand tokens so the pattern arrays can be sized after
					// conversion.
					++patternCount;
				}
			}
	
			this.poliz.Clear();
			this.stack.Clear();
			for (int index2 = 0; index2 < lexems.Count; ++index2)
			{
				string lexem = (string)lexems[index2];
				// One invalid token rejects the whole query.
				if (this.GetWordType(lexem) == -1)
				{
					return false;
				}
				if (lexem.Equals("("))
				{
					this.stack.Push(lexem);
				}
				else if (lexem.Equals(")"))
				{
					// Moves operators to the output until the matching ( is reached; a ) with no (
					// fails.
					while (true)
					{
						if (this.stack.Count == 0)
						{
							return false;
						}
						if (this.stack.Peek().Equals("("))
						{
							this.stack.Pop();
							break;
						}
						this.poliz.Add(this.stack.Pop());
					}
				}
				else if (this.GetWordType(lexem) > 0)
				{
					// Operands go straight to the output.
					this.poliz.Add(lexem);
				}
				else if (this.GetWordType(lexem) == 0)
				{
					// Shunting-yard step. ( has the lowest priority, so no operator ever pops it.
					// & and | share one priority and apply left to right. ! binds tighter than
					// both, and pops nothing, since its operand is still to come.
					if (this.stack.Count > 0)
					{
						if ((this.GetPriority(lexem) > this.GetPriority((string)this.stack.Peek())) || lexem.Equals("!"))
						{
							this.stack.Push(lexem);
						}
						else
						{
							while ((this.stack.Count > 0) && (this.GetPriority((string)this.stack.Peek()) >= this.GetPriority(lexem)))
							{
								this.poliz.Add(this.stack.Pop());
							}
							this.stack.Push(lexem);
						}
					}
					else
					{
						this.stack.Push(lexem);
					}
				}
				else
				{
					return false;
				}
			}
			// Moves the remaining operators to the output; an unmatched ( left on the stack fails
			// the parse.
			while (this.stack.Count > 0)
			{
				string lexem = (string)this.stack.Pop();
				if (lexem.Equals("("))
				{
					return false;
				}
				this.poliz.Add(lexem);
			}
			this.patterns = new string[patternCount];
			this.type = new bool[patternCount];
			patternCount = 0;
			// Replaces each operand in poliz with its index. Quoted operands lose their quotes and
			// are marked as content patterns. Postfix keeps operands in query order, so indexes
			// follow the order in which the operands appear in the query.
			for (int index2 = 0; index2 < this.poliz.Count; ++index2)
			{
				switch (this.GetWordType((string)this.poliz[index2]))
				{
					case 0:
						{
							break;
						}
					case 1:
						{
							this.patterns[patternCount] = (string)this.poliz[index2];
							this.patterns[patternCount] = this.patterns[patternCount].Substring(1, this.patterns[patternCount].Length - 2);
							this.type[patternCount] = true;
							this.poliz[index2] = patternCount;
							++patternCount;
							break;
						}
					case 2:
						{
							this.patterns[patternCount] = (string)this.poliz[index2];
							this.type[patternCount] = false;
							this.poliz[index2] = patternCount;
							++patternCount;
							break;
						}
				}
			}
			// Name patterns are wrapped in *, so a bare word matches anywhere in a name: doc
			// becomes *DOC*.
			for (int index2 = 0; index2 < this.patterns.Length; ++index2)
			{
				this.patterns[index2] = this.patterns[index2].ToUpper();
				if (!this.type[index2] && (this.patterns[index2][0] != '*'))
				{
					this.patterns[index2] = "*" + this.patterns[index2];
				}
				if (!this.type[index2] && (this.patterns[index2][this.patterns[index2].Length - 1] != '*'))
				{
					this.patterns[index2] = this.patterns[index2] + "*";
				}
			}
			this.result = new bool[this.patterns.Length];
			// Files are opened only if at least one content pattern exists.
			this.bodyAnalize = false;
			for (int index2 = 0; index2 < this.patterns.Length; ++index2)
			{
				if (this.type[index2])
				{
					this.bodyAnalize = true;
				}
			}

			return true;
		}
		/// <summary>
		/// Resets the counters and results, counts entries, then searches. It times both passes
		/// with the performance counter, or with DateTime when the reported frequency is 0.
		/// </summary>
		public void RunSearch()
		{
			this.found = 0;
			this.scanned = 0;
			this.all = 0;
			this.arrayListFound.Clear();
			this.listViewResult.Items.Clear();

			// Get Performance Frequency
			long PFrequency = 0;
			QueryPerformanceFrequency(ref PFrequency);
			if (PFrequency == 0)
			{
				DateTime dt1 = DateTime.Now;
				this.FoldersCalcLoop(new DirectoryInfo(this.rootDir));
				this.FindLoop(new DirectoryInfo(this.rootDir));
				DateTime dt2 = DateTime.Now;
				this.elapsedTime = dt2.Subtract(dt1).TotalSeconds;
			}
			else
			{
				long StartTime = 0, EndTime = 0;

				// Получить счетчик высокого разрешения QueryPerformanceCounter
				QueryPerformanceCounter(ref StartTime);
				this.FoldersCalcLoop(new DirectoryInfo(this.rootDir));
				this.FindLoop(new DirectoryInfo(this.rootDir));

				QueryPerformanceCounter(ref EndTime);
				// Ticks divided by ticks per second gives seconds: 3,000,000 ticks at 1,000,000
				// per second is 3 s.
				this.elapsedTime = ((double)(EndTime - StartTime) / PFrequency);
			}
			this.listBoxVariants.Items.Clear();
			if (this.found == 0)
			{
				this.labelResults.Text = "Found nothing. (" + this.elapsedTime.ToString("F") + " sec)";
				this.labelResults.Text += "\n\rTry one of the next queries:";
				// For one pattern, it suggests up to four shorter forms made by dropping one to
				// four characters from the end. *REPORT* gives *REPORT, *REPOR, *REPO and *REP,
				// and quoted forms are wrapped in quotes again.
				if (this.patterns.Length == 1)
				{
					if (this.type[0])
					{
						for (int index = 1; index < this.patterns[0].Length; ++index)
						{
							if (index > 4)
							{
								break;
							}
							this.listBoxVariants.Items.Add("\"" + this.patterns[0].Substring(0, this.patterns[0].Length - index) + "\"");
						}
					}
					else
					{
						for (int index = 1; index < this.patterns[0].Length; ++index)
						{
							if (index > 4)
							{
								break;
							}
							this.listBoxVariants.Items.Add(this.patterns[0].Substring(0, this.patterns[0].Length - index));
						}
					}
				}
				else
				{
					// With several patterns, it lists up to the first five of them separately as
					// suggestions.
					for (int index = 0; index < this.patterns.Length; ++index)
					{
						if (index > 4)
						{
							break;
						}
						this.listBoxVariants.Items.Add(this.patterns[index]);
					}
				}
				this.listBoxVariants.Visible = true;
			}
			else
			{
				this.labelResults.Text = "Found: " + found.ToString() + " results. (" + this.elapsedTime.ToString("F") + " sec)";
				this.labelResults.Text += "\n\rOpen \"Result\" tab to see results:";
				this.listBoxVariants.Visible = false;
			}
		}
	}
}
