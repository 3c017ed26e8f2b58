using System;
using System.Windows.Forms;

namespace WindowsControlLibrary.Interop
{
	/// <summary>
	/// Window functions the lists use (managed: the position is read from the control itself).
	/// </summary>
	public static class Win32
	{
		/// <summary>The scroll bars of a window.</summary>
		public enum SBOrientation
		{
			SB_HORZ = 0,
			SB_VERT = 1
		}

		/// <summary>The scroll position of a window: for a list's vertical bar the index of its top row.</summary>
		public static int GetScrollPos(IntPtr handle, int bar)
		{
			ListView list = Control.FromHandle(handle) as ListView;
			if (list == null || bar != (int)SBOrientation.SB_VERT || list.Items.Count == 0 || list.TopItem == null)
				return 0;
			return list.TopItem.Index;
		}
	}
}
