/*
 * Shows the given contracts in a details list that fills the dialog, one row each: the contract's
 * name and its next due date.
 */
using System.Windows.Forms;

namespace BelegeModul.Verträge
{
	/// <summary>Lists the contracts whose recurring documents are due.</summary>
	public class WiederkehrendeBelegeDlg : Form
	{
		public WiederkehrendeBelegeDlg(Vertrag[] verträge)
		{
			Text = Fenvito.Globalization.Sprachtools.Translate("Fällige wiederkehrende Belege");
			ListView lv = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
			lv.Columns.Add(Fenvito.Globalization.Sprachtools.Translate("Vertrag"), 250);
			lv.Columns.Add(Fenvito.Globalization.Sprachtools.Translate("Fällig am"), 100);
			// An empty array leaves only the column headers; dates take the current culture's
			// short format.
			foreach (Vertrag v in verträge)
				lv.Items.Add(new ListViewItem(new[] { v.Bezeichnung, v.NächsteAusführung.ToShortDateString() }));
			Controls.Add(lv);
		}
	}
}
