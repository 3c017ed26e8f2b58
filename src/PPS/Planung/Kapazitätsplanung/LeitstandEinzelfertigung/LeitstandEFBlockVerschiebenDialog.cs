using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Asks for the time window (local) to clear on a machine or area (or, with "all rows", on
	/// every row): on OK the assignments in it and after it are pushed behind its end
	/// (LEFzuordnung.BlockVerschieben) and kept in Zuordnungen for the caller to save.
	/// </summary>
	public class LeitstandEFBlockVerschiebenDialog : FenvitoDialog
	{
		private readonly IFertigungsauftragGetter getter;
		private readonly int ablageMaschID;
		private readonly bool maschNichtAblage;
		private readonly DateTimePicker dtVon, dtBis;
		private readonly CheckBox cbAlle, cbTrennen, cbKeineAngebote;

		public LeitstandEFBlockVerschiebenDialog(IFertigungsauftragGetter getter, int ablageMaschID, bool maschNichtAblage, DateTime zeitpunktLokal)
		{
			this.getter = getter;
			this.ablageMaschID = ablageMaschID;
			this.maschNichtAblage = maschNichtAblage;
			Text = Sprachtools.Translate("Block verschieben");
			int y = 12;
			dtVon = LeitstandEFDialogHilfe.Zeile(this, ref y, "von", LeitstandEFDialogHilfe.Zeitfeld(zeitpunktLokal));
			dtBis = LeitstandEFDialogHilfe.Zeile(this, ref y, "bis", LeitstandEFDialogHilfe.Zeitfeld(zeitpunktLokal.AddHours(1)));
			cbAlle = LeitstandEFDialogHilfe.Zeile(this, ref y, "alle Zeilen", new CheckBox());
			cbTrennen = LeitstandEFDialogHilfe.Zeile(this, ref y, "Zuordnungen trennen", new CheckBox());
			cbKeineAngebote = LeitstandEFDialogHilfe.Zeile(this, ref y, "ohne Angebote", new CheckBox());
			LeitstandEFDialogHilfe.Abschließen(this, y);
		}

		/// <summary>The shifted assignments (after OK).</summary>
		public SchnellspeicherListeLEFzuordnung Zuordnungen { get; private set; }

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				List<int> maschinen = new List<int>(), ablagen = new List<int>();
				if (!cbAlle.Checked)
					(maschNichtAblage ? maschinen : ablagen).Add(ablageMaschID);
				Zuordnungen = LEFzuordnung.BlockVerschieben(dtVon.Value, dtBis.Value, maschinen, ablagen, getter, cbTrennen.Checked, cbKeineAngebote.Checked);
			}
			base.OnClosing(e);
		}
	}
}
