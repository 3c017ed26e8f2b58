using System;

namespace WindowsControlLibrary
{
	/// <summary>The user typed a text that is no entry of the combo box yet.</summary>
	public class NeuerEintragEventArgs : EventArgs
	{
		public readonly string Name;

		public NeuerEintragEventArgs(string name)
		{
			Name = name;
		}
	}
}
