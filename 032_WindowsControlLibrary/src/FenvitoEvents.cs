using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Reports events of the program to the user.
	/// </summary>
	public static class FenvitoEvents
	{
		private static bool cacheEvents;

		/// <summary>Events are being collected instead of shown.</summary>
		public static bool IsCacheEventsActive { get { return cacheEvents; } }

		/// <summary>Stops collecting events.</summary>
		public static void EndCacheEvents(object sender)
		{
			cacheEvents = false;
		}

		/// <summary>Shows an error that was caught instead of thrown.</summary>
		public static void Notification(Exception ex)
		{
			MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>Shows an error that was caught instead of thrown, under a title.</summary>
		public static void Notification(Exception ex, string titel)
		{
			MessageBox.Show(ex.Message, titel, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>Passes a short note for the user on to the trace listeners.</summary>
		public static void Notification(string text)
		{
			Trace.WriteLine(text, "Notification");
		}

		/// <summary>Shows a note for the user under the title.</summary>
		public static void Notification(string text, string titel)
		{
			MessageBox.Show(text, titel, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
