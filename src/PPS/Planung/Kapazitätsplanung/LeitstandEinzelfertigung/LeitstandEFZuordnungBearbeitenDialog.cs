/*
 * Edits one assignment in place. The constructor lays out four labelled rows through the shared
 * helper, which moves y down after each row. OnClosing writes the values back only when the result
 * is OK. The start is turned from local time into UTC and the end is recomputed from it. When
 * speichern is false, the caller gets the changed object back unsaved.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Edits an assignment: its start (local), net minutes, workers and comment; OK sets them
	/// (the end follows from start and net minutes) and, if speichern, saves it.
	/// </summary>
	public class LeitstandEFZuordnungBearbeitenDialog : FenvitoDialog
	{
		private readonly LEFzuordnung lefz;
		private readonly bool speichern;
		private readonly DateTimePicker dtStart;
		private readonly NumericUpDown nudNetto, nudMitarbeiter;
		private readonly TextBox tbKommentar;

		public LeitstandEFZuordnungBearbeitenDialog(LEFzuordnung lefz, bool speichern)
		{
			this.lefz = lefz;
			this.speichern = speichern;
			Text = Sprachtools.Translate("Zuordnung bearbeiten") + " " + lefz.Bezeichnung;
			int y = 12;
			dtStart = LeitstandEFDialogHilfe.Zeile(this, ref y, "Beginn", LeitstandEFDialogHilfe.Zeitfeld(lefz.StartZeitUTC.ToLocalTime()));
			// Math.Max keeps Value within Minimum, which the control would otherwise reject. A
			// stored NettoMinuten of 0 shows as 1 and is written back as 1 on OK.
			nudNetto = LeitstandEFDialogHilfe.Zeile(this, ref y, "Nettominuten", new NumericUpDown { Minimum = 1, Maximum = int.MaxValue, Value = Math.Max(1, lefz.NettoMinuten) });
			nudMitarbeiter = LeitstandEFDialogHilfe.Zeile(this, ref y, "Mitarbeiter", new NumericUpDown { Minimum = 0, Maximum = 1000, Value = Math.Max(0, lefz.AnzahlMitarbeiter) });
			tbKommentar = LeitstandEFDialogHilfe.Zeile(this, ref y, "Kommentar", new TextBox { Text = lefz.Kommentar ?? "" });
			LeitstandEFDialogHilfe.Abschließen(this, y);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				lefz.NettoMinuten = (int)nudNetto.Value;
				lefz.AnzahlMitarbeiter = (int)nudMitarbeiter.Value;
				lefz.Kommentar = tbKommentar.Text;
				// Net minutes are set before the start, so the end recomputed here uses the edited
				// value rather than the old one.
				lefz.SetStartZeitUTC(dtStart.Value.ToUniversalTime(), LEFzeitberechnung.ÄNDERE_ENDEZEIT);
				if (speichern)
					lefz.Save();
			}
			base.OnClosing(e);
		}
	}
}
