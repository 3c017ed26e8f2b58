using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A list view in the program's style.</summary>
	public class FenvitoListView : ListView
	{
		/// <summary>Write-protected: the user cannot change the value.</summary>
		public bool Protected { get { return !Enabled; } set { Enabled = !value; } }
		/// <summary>Clicking a column header sorts by it.</summary>
		public bool AllowSorting { get; set; }
		/// <summary>The list is scrolled to the selected item when it changes.</summary>
		public bool Scrolled { get; set; }
	}
}
