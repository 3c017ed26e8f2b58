using System;

namespace WindowsControlLibrary
{
	/// <summary>A search window was closed; the ID says which request it answered.</summary>
	public class CloseNotificationEventArgs : EventArgs
	{
	}
}
