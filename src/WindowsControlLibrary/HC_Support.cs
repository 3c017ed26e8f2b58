using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Watches the process's GDI and window handles: the limits above which the program warns,
	/// and a count of the open windows by type.
	/// </summary>
	public static class HC_Support
	{
		public const int StdGDIHandleCount = 8000;
		public const int StdWindowHandleCount = 8000;

		public static int GDIHandleCount = StdGDIHandleCount;
		public static int WindowHandleCount = StdWindowHandleCount;

		/// <summary>The number of windows of one type and their handles.</summary>
		public class THandleCollector
		{
			public int Fenster;
			public int Handles;
		}

		[DllImport("user32.dll")]
		private static extern int GetGuiResources(IntPtr hProcess, int uiFlags);

		private static int GuiResources(int flag)
		{
			try
			{
				return GetGuiResources(Process.GetCurrentProcess().Handle, flag);
			}
			catch
			{
				return -1;
			}
		}

		/// <summary>The process's GDI and user object counts as text.</summary>
		public static string GetUserHandleCounter()
		{
			return String.Format("GDI-Handles: {0}, User-Handles: {1}", GuiResources(0), GuiResources(1));
		}

		/// <summary>The windows below the form, counted by type, with their control handles.</summary>
		public static SortedDictionary<string, THandleCollector> GetUserHandleCounter(Form main)
		{
			SortedDictionary<string, THandleCollector> result = new SortedDictionary<string, THandleCollector>();
			if (main == null)
				return result;
			foreach (Form f in main.MdiChildren)
			{
				THandleCollector hc;
				if (!result.TryGetValue(f.GetType().Name, out hc))
					result[f.GetType().Name] = hc = new THandleCollector();
				hc.Fenster++;
				hc.Handles += CountHandles(f);
			}
			return result;
		}

		private static int CountHandles(Control c)
		{
			int n = c.IsHandleCreated ? 1 : 0;
			foreach (Control child in c.Controls)
				n += CountHandles(child);
			return n;
		}

		public static string Format(SortedDictionary<string, THandleCollector> counter)
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, THandleCollector> kv in counter)
				sb.AppendFormat("{0}: {1} Fenster, {2} Handles\r\n", kv.Key, kv.Value.Fenster, kv.Value.Handles);
			return sb.ToString();
		}

		/// <summary>Like Format, with the change since the earlier count.</summary>
		public static string Format2(SortedDictionary<string, THandleCollector> counter, SortedDictionary<string, THandleCollector> before)
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, THandleCollector> kv in counter)
			{
				THandleCollector old;
				int diff = before != null && before.TryGetValue(kv.Key, out old) ? kv.Value.Handles - old.Handles : kv.Value.Handles;
				sb.AppendFormat("{0}: {1} Fenster, {2} Handles ({3:+0;-0;0})\r\n", kv.Key, kv.Value.Fenster, kv.Value.Handles, diff);
			}
			return sb.ToString();
		}
	}
}
