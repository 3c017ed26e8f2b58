/*
 * Builds a dialog that fills one three-column details list with a History's entries, one row for
 * each entry.
 */
using System.Windows.Forms;
using Fenvito.Globalization;

namespace Fenvito.Änderungsverfolgung
{
	/// <summary>Shows the changes a record's history holds: field, old and new value.</summary>
	public class HistoryAnzeigeDialog : Form
	{
		public HistoryAnzeigeDialog(History history)
		{
			Text = Sprachtools.Translate("Änderungen am Datensatz");
			ListView lv = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
			lv.Columns.Add(Sprachtools.Translate("Feld"), 150);
			lv.Columns.Add(Sprachtools.Translate("Alter Wert"), 200);
			lv.Columns.Add(Sprachtools.Translate("Neuer Wert"), 200);
			// Einträge queries the saved entries on every read and appends the unsaved ones, so
			// the rows reflect the state at construction. A null old or new value shows as empty
			// text.
			foreach (History.Eintrag e in history.Einträge)
				lv.Items.Add(new ListViewItem(new[] { e.Feld, e.AlterWert == null ? "" : e.AlterWert.ToString(), e.NeuerWert == null ? "" : e.NeuerWert.ToString() }));
			Controls.Add(lv);
		}
	}
}
