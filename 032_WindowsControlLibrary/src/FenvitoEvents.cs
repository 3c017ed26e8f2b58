using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Messages for the user from code without a window of its own; the main window shows what
	/// it receives through Notified.
	/// </summary>
	public static class FenvitoEvents
	{
		public static event Action<Exception, string> Notified;

		public static void Notification(string text)
		{
			Notification(null, text);
		}

		public static void Notification(Exception e, string text)
		{
			Action<Exception, string> h = Notified;
			if (h != null)
				h(e, text);
		}
	}
}
