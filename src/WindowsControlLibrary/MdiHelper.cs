using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Opens module windows as children of the main window: BeginAddChild before a window is
	/// created, EndAddChild with the new window (or null when creating it failed).
	/// </summary>
	public static class MdiHelper
	{
		/// <summary>
		/// False when the main window already shows a window of this type: that one is brought to
		/// the front and no new one is wanted.
		/// </summary>
		/// <summary>Raised with the new child as sender just before it is shown.</summary>
		public static event EventHandler MdiChildAdding;

		/// <summary>Like BeginAddChild(type); the single flag is kept for the callers (a window of the type is always brought to the front).</summary>
		public static bool BeginAddChild(Type type, bool single)
		{
			return BeginAddChild(type);
		}

		/// <summary>Like BeginAddChild; a window of the type only counts when its title is the text.</summary>
		public static bool BeginAddChild(Type type, bool single, string text)
		{
			Form main = FenvitoBaseForm.MainWindow;
			if (main != null)
			{
				foreach (Form child in main.MdiChildren)
				{
					if (child.GetType() == type && (text == null || child.Text == text))
					{
						child.Activate();
						return false;
					}
				}
			}
			return true;
		}

		public static bool BeginAddChild(Type type)
		{
			Form main = FenvitoBaseForm.MainWindow;
			if (main != null)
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
			return true;
		}

		/// <summary>Shows a window (a report preview, …) inside the main window.</summary>
		public static void AddChild(Form child)
		{
			EndAddChild(child);
		}

		/// <summary>Shows a window inside the main window; the owner is not used.</summary>
		public static void AddChild(Form child, Form owner)
		{
			EndAddChild(child);
		}

		/// <summary>Shows a report preview's window inside the main window.</summary>
		public static void AddChild(FormularModul.INativeForm child)
		{
			EndAddChild(child == null ? null : child.NativeForm);
		}

		/// <summary>Shows a report preview's window inside the main window; the owner is not used.</summary>
		public static void AddChild(FormularModul.INativeForm child, Form owner)
		{
			AddChild(child);
		}

		/// <summary>Shows the new window inside the main window; null ends a failed add.</summary>
		public static void EndAddChild(Form child)
		{
			if (child == null)
				return;
			Form main = FenvitoBaseForm.MainWindow;
			if (main != null && main.IsMdiContainer)
				child.MdiParent = main;
			if (MdiChildAdding != null)
				MdiChildAdding(child, EventArgs.Empty);
			child.Show();
		}
	}
}
