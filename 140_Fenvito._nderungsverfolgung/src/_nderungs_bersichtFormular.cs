using System.Windows.Forms;
using Fenvito.Globalization;

namespace Fenvito.Änderungsverfolgung
{
	/// <summary>The overview of changes made to the records of a module.</summary>
	public class ÄnderungsübersichtFormular : Form
	{
		public ÄnderungsübersichtFormular(HistoryModul modul)
		{
			Text = Sprachtools.Translate("Änderungsübersicht") + " " + modul;
			ListView lv = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
			lv.Columns.Add(Sprachtools.Translate("Feld"), 150);
			lv.Columns.Add(Sprachtools.Translate("Alter Wert"), 200);
			lv.Columns.Add(Sprachtools.Translate("Neuer Wert"), 200);
			lv.Columns.Add(Sprachtools.Translate("Zeit"), 120);
			lv.Columns.Add(Sprachtools.Translate("Benutzer"), 100);
			foreach (History.Eintrag e in History.Übersicht(modul == HistoryModul.Projekt ? "Projekt" : "Aufgabe"))
				lv.Items.Add(new ListViewItem(new[] { e.Feld, e.AlterWert == null ? "" : e.AlterWert.ToString(), e.NeuerWert == null ? "" : e.NeuerWert.ToString(), e.Zeit.ToString("g"), e.Benutzer }));
			Controls.Add(lv);
		}
	}
}
