using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Searcher;

namespace LemurSearcher.Tests
{
	/// <summary>
	/// Drives the main window through its own handlers, as a user's clicks would.
	/// </summary>
	static class Helpers
	{
		public static T Field<T>(object owner, string name)
		{
			Type type = owner as Type ?? owner.GetType();
			return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner is Type ? null : owner);
		}

		public static void Call(object owner, string method, params object[] args)
		{
			owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
		}

		/// <summary>The main window, shown so that its area list is filled.</summary>
		public static MainForm OpenMain()
		{
			MainForm form = new MainForm();
			form.Show();
			return form;
		}

		public static FileSearcher SharedSearcher()
		{
			return Field<FileSearcher>(typeof(MainForm), "searcher");
		}

		public static void ClickToolBar(MainForm form, string button)
		{
			Call(form, "ToolBar_ButtonClick", Field<ToolBar>(form, "toolBar"), new ToolBarButtonClickEventArgs(Field<ToolBarButton>(form, button)));
		}

		/// <summary>Types the query, picks the area and clicks Start.</summary>
		public static void Search(MainForm form, string query, string area)
		{
			Field<TextBox>(form, "textBoxSearchQuery").Text = query;
			ComboBox areas = Field<ComboBox>(form, "comboBoxSearchArea");
			areas.SelectedIndex = areas.Items.Add(area);
			ClickToolBar(form, "toolBarButtonStart");
		}

		/// <summary>The sorted names that a search of area for query finds.</summary>
		public static string[] Found(MainForm form, string query, string area)
		{
			Search(form, query, area);
			return SharedSearcher().arrayListFound.Cast<FileSystemInfo>().Select(item => item.Name).OrderBy(name => name, StringComparer.Ordinal).ToArray();
		}

		/// <summary>A new folder holding the given files (a name ending in / is a folder).</summary>
		public static string MakeFolder(params string[] items)
		{
			string root = new DirectoryInfo(Path.Combine(Path.GetTempPath(), "searcher-" + Guid.NewGuid().ToString("N"))).FullName;
			Directory.CreateDirectory(root);
			foreach (string item in items)
			{
				string path = Path.Combine(root, item);
				if (item.EndsWith("/"))
				{
					Directory.CreateDirectory(path);
				}
				else
				{
					File.WriteAllText(path, "");
				}
			}
			return root;
		}

		/// <summary>Runs act on the first open form that fits, once a modal loop is running.</summary>
		public static void WhenShown(Func<Form, bool> fits, Action<Form> act)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (fits(form))
					{
						timer.Stop();
						act(form);
						return;
					}
				}
			};
			timer.Start();
		}

		[DllImport("libc")]
		static extern int dup(int fd);
		[DllImport("libc")]
		static extern int dup2(int fd, int fd2);
		[DllImport("libc")]
		static extern int open(string path, int flags);
		[DllImport("libc")]
		static extern int close(int fd);

		/// <summary>What the coredll stand-in prints on standard output while act runs.</summary>
		public static string NativeOutput(Action act)
		{
			string file = Path.GetTempFileName();
			int fd = open(file, 1);
			int saved = dup(1);
			dup2(fd, 1);
			try
			{
				act();
			}
			finally
			{
				dup2(saved, 1);
				close(saved);
				close(fd);
			}
			string output = File.ReadAllText(file);
			File.Delete(file);
			return output;
		}
	}
}
