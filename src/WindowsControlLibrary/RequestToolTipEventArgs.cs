using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	public delegate void RequestToolTipEventHandler(object sender, RequestToolTipEventArgs e);

	/// <summary>
	/// A list item's tool tip asked for: the item, the text shown last, and the new text (null: none).
	/// </summary>
	public class RequestToolTipEventArgs : EventArgs
	{
		public readonly ListViewItem Item;
		public string Oldtext = "";
		private string text;

		public RequestToolTipEventArgs(ListViewItem item)
		{
			Item = item;
		}

		/// <summary>Sets the tool tip of the item (null removes it).</summary>
		public void SetToolTip(string text)
		{
			this.text = text;
			if (Item != null)
				Item.ToolTipText = text ?? "";
		}

		public string Text { get { return text; } }

		/// <summary>How long the tool tip stays, in milliseconds.</summary>
		public int AutoPopDelay { get; set; }
	}
}
