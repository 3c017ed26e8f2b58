using System.Diagnostics;

namespace WindowsControlLibrary
{
	/// <summary>Program-wide notes for the user.</summary>
	public static class FenvitoEvents
	{
		/// <summary>Passes a short note for the user on to the trace listeners.</summary>
		public static void Notification(string text)
		{
			Trace.WriteLine(text, "Notification");
		}
	}
}
