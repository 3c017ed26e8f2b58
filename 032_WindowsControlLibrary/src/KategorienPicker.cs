using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Picks a category of one category tree; KategorienID 1 is the root.</summary>
	public class KategorienPicker : FenvitoUserControl
	{
		private readonly ComboBox cb = new ComboBox();

		public KategorienPicker()
		{
			cb.Dock = DockStyle.Fill;
			Controls.Add(cb);
		}

		public KategorienTyp KategorienTyp { get; set; }

		/// <summary>The chosen category's name, null when none is chosen.</summary>
		public string Kategorie { get; set; }

		public int KategorienID { get; set; } = 1;
	}
}
