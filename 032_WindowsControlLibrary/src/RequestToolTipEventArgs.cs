using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	public delegate void RequestToolTipEventHandler(object sender, RequestToolTipEventArgs e);

	/// <summary>A list asks for the tooltip of the item under the mouse; the handler sets it.</summary>
	public class RequestToolTipEventArgs : EventArgs
	{
		public readonly ListViewItem Item;
		private string toolTip;

		public RequestToolTipEventArgs(ListViewItem item)
		{
			Item = item;
		}

		public string ToolTip
		{
			get { return toolTip; }
		}

		public void SetToolTip(string text)
		{
			toolTip = text;
		}
	}
}
