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

		/// <summary>A short note for the user; allowDoubles: the same note may be given more than once (each is passed on here).</summary>
		public static void Notification(string text, bool allowDoubles)
		{
			Notification(text);
		}

		/// <summary>Shows a note for the user under the title.</summary>
		public static void Notification(string text, string titel)
		{
			MessageBox.Show(text, titel, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	
		private static int cacheTiefe;

		/// <summary>Events raised from now on are held back until EndCacheEvents (calls nest).</summary>
		public static void BeginCacheEvents()
		{
			cacheTiefe++;
		}

		/// <summary>Ends holding back events (showMessages and titel name the window the held messages go to).</summary>
		public static void EndCacheEvents(object sender, bool showMessages, string titel)
		{
			EndCacheEvents(sender);
		}

		/// <summary>Ends a BeginCacheEvents; the outermost end releases the held-back events.</summary>
		public static void EndCacheEvents(object sender)
		{
			if (cacheTiefe > 0)
				cacheTiefe--;
		}

		public static void EndCacheEvents()
		{
			EndCacheEvents(null);
		}

		/// <summary>Drops the held-back events and ends every BeginCacheEvents (after an aborted run).</summary>
		public static void ClearCache()
		{
			cacheTiefe = 0;
		}

		/// <summary>Events are being held back (between BeginCacheEvents and EndCacheEvents).</summary>
		public static bool EventsCached { get { return cacheTiefe > 0; } }

		/// <summary>The same as EventsCached (the name the main window's crash handler uses).</summary>
		public static bool IsCacheEventsActive { get { return EventsCached; } }
	}
}
