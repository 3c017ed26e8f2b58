using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Messages to the user that need no answer.</summary>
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

		public static void Notification(Exception ex)
		{
			Notification(ex.Message);
		}

		public static void Notification(string text)
		{
			MessageBox.Show(text, "FENVITO", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
