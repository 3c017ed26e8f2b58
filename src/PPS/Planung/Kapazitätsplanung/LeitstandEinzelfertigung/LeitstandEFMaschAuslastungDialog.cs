/*
 * Loads one machine's month, or, with no machine, the summed month of the given machine IDs. It
 * computes the month if needed and shows three rows of net or target hours, each with its cost per
 * hour. Each row is a label built by the private Zeile helper.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Shows a machine's month (or the sum of the given machines' months): target, planned and
	/// actual net hours and their cost rates.
	/// </summary>
	public class LeitstandEFMaschAuslastungDialog : FenvitoDialog
	{
		public LeitstandEFMaschAuslastungDialog(DateTime monat, LEFmaschine maschine, int[] lefMaschinenIDs)
		{
			// A null ID array is passed on as an empty array.
			Monat = maschine != null ? LEFmaschinenMonat.GetBelegung(monat, maschine.ID, false) : LEFmaschinenMonat.GetSummierterEintrag(monat, lefMaschinenIDs ?? new int[0]);
			Monat.BerechneFallsNotwendig();
			Text = Sprachtools.Translate("Maschinenauslastung") + " " + monat.ToString("MM/yyyy") + (maschine == null ? "" : " " + maschine.MaschBez);
			int y = 12;
			Zeile(ref y, "Sollstunden", Monat.SollZeit, Monat.SollKostenProStunde);
			Zeile(ref y, "Planstunden netto", Monat.PlanZeitNetto, Monat.PlanKostenNettoProStunde);
			Zeile(ref y, "Iststunden netto", Monat.IstZeitNetto, Monat.IstKostenNettoProStunde);
			LeitstandEFDialogHilfe.Abschließen(this, y);
		}

		/// <summary>The month shown.</summary>
		public LEFmaschinenMonat Monat { get; private set; }

		private void Zeile(ref int y, string text, WertEinheit zeit, decimal kostenProStunde)
		{
			// The label joins the time text from WertEinheit.Time2String with the rate in "n2"
			// format. For example, a rate of 1234.5 shows as "1,234.50 / h" in an English culture.
			LeitstandEFDialogHilfe.Zeile(this, ref y, text, new Label { Text = WertEinheit.Time2String(zeit, false, 12) + " h   " + kostenProStunde.ToString("n2") + " / h", AutoSize = true });
		}
	}
}
