using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Opens module windows as MDI children of the main window. A caller asks BeginAddChild first
	/// (false when a window of that type that may only be open once is already open: it is brought
	/// to the front instead), creates the window and hands it to EndAddChild (null when creating
	/// it failed).
	/// </summary>
	public static class MdiHelper
	{
		/// <summary>Raised with the new child as sender just before it is shown.</summary>
		public static event EventHandler MdiChildAdding;

		public static bool BeginAddChild(Type type)
		{
			return BeginAddChild(type, false);
		}

		public static bool BeginAddChild(Type type, bool single)
		{
			Form main = FenvitoBaseForm.MainWindow;
			if (single && main != null)
			{
				foreach (Form child in main.MdiChildren)
				{
					if (child.GetType() == type)
					{
						child.Activate();
						return false;
					}
				}
			}
			Cursor.Current = Cursors.WaitCursor;
			return true;
		}

		/// <summary>Like BeginAddChild; with single, a window of the type only counts when its title is the text.</summary>
		public static bool BeginAddChild(Type type, bool single, string text)
		{
			Form main = FenvitoBaseForm.MainWindow;
			if (single && main != null)
			{
				foreach (Form child in main.MdiChildren)
				{
					if (child.GetType() == type && child.Text == text)
					{
						child.Activate();
						return false;
					}
				}
			}
			Cursor.Current = Cursors.WaitCursor;
			return true;
		}

		public static void EndAddChild(Form child)
		{
			Cursor.Current = Cursors.Default;
			if (child != null)
				AddChild(child);
		}

		/// <summary>Shows the form as a child of the main window.</summary>
		public static void AddChild(Form child)
		{
			Form main = FenvitoBaseForm.MainWindow;
			if (main != null && main.IsMdiContainer)
				child.MdiParent = main;
			if (MdiChildAdding != null)
				MdiChildAdding(child, EventArgs.Empty);
			child.Show();
		}
	}
}
