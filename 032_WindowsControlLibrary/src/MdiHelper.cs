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
			child.Show();
		}
	}
}
