using System.Diagnostics;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Focus moves between a mask's fields, and opening links.</summary>
	public static class Toolkit
	{
		/// <summary>Moves the focus to the field after the control.</summary>
		public static void Next(Control control)
		{
			Control parent = control.Parent;
			if (parent != null)
				parent.SelectNextControl(control, true, true, true, true);
		}

		/// <summary>Moves the focus to the field before the control.</summary>
		public static void Prev(Control control)
		{
			Control parent = control.Parent;
			if (parent != null)
				parent.SelectNextControl(control, false, true, true, true);
		}

		/// <summary>Opens a web address (http:// is added where no scheme is given) or file with the program the system has for it.</summary>
		public static void ExecuteLink(string link)
		{
			if (link.IndexOf("://") < 0 && link.StartsWith("www.", System.StringComparison.OrdinalIgnoreCase))
				link = "http://" + link;
			Process.Start(link);
		}

		private static int warten;

		/// <summary>Shows the wait cursor until the matching EndWait (calls nest).</summary>
		public static void BeginWait()
		{
			if (warten++ == 0)
				Cursor.Current = Cursors.WaitCursor;
		}

		/// <summary>Ends a BeginWait; the last one restores the normal cursor.</summary>
		public static void EndWait()
		{
			if (warten > 0 && --warten == 0)
				Cursor.Current = Cursors.Default;
		}
	}
}
