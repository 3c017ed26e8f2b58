using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Shows the user an error the program expects (an ApplicationException).
	/// </summary>
	public static class FenvitoEvents
	{
		public static void Notification(Exception ex)
		{
			Notification(ex, Fenvito.Globalization.Sprachtools.Translate("Achtung"));
		}

		public static void Notification(Exception ex, string titel)
		{
			MessageBox.Show(ex.Message, titel, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}
