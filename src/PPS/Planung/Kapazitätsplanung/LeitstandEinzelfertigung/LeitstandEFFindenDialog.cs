using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Finds the assignments of the current assignment's order (or offer line) from a chosen
	/// time on (local): on OK List holds those ending after it, ZeitLokal the time.
	/// </summary>
	public class LeitstandEFFindenDialog : FenvitoDialog
	{
		private readonly LeitstandEinzelfertigungFormular form;
		private readonly LEFzuordnung aktuelleZuordnung;
		private readonly DateTimePicker dtZeit;

		public LeitstandEFFindenDialog(LeitstandEinzelfertigungFormular form, LEFzuordnung aktuelleZuordnung)
		{
			this.form = form;
			this.aktuelleZuordnung = aktuelleZuordnung;
			Text = Sprachtools.Translate("Finden");
			int y = 12;
			dtZeit = LeitstandEFDialogHilfe.Zeile(this, ref y, "ab", LeitstandEFDialogHilfe.Zeitfeld(DateTime.Now));
			LeitstandEFDialogHilfe.Abschließen(this, y);
		}

		/// <summary>The time searched from (local).</summary>
		public DateTime ZeitLokal { get { return dtZeit.Value; } set { dtZeit.Value = value; } }

		/// <summary>The assignments found (after OK; null without a current assignment).</summary>
		public IList<LEFzuordnung> List { get; private set; }

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK && aktuelleZuordnung != null)
			{
				IList<LEFzuordnung> alle = aktuelleZuordnung.FertigungsauftragID > 0
					? LEFzuordnung.LadeEinträgeFA(aktuelleZuordnung.FertigungsauftragID, null, form, form.NutzerEinstellungen, true)
					: LEFzuordnung.LadeEinträgeBelegPosition(aktuelleZuordnung.WaWiAngebotPositionID, null, form, form.NutzerEinstellungen, true);
				DateTime abUTC = dtZeit.Value.ToUniversalTime();
				List<LEFzuordnung> gefunden = new List<LEFzuordnung>();
				foreach (LEFzuordnung z in alle)
					if (z.EndeZeitUTC >= abUTC)
						gefunden.Add(z);
				List = gefunden;
			}
			base.OnClosing(e);
		}
	}
}
