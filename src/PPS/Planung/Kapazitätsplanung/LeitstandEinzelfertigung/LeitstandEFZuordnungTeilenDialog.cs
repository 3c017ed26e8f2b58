/*
 * Asks where an assignment should be split and shows its start, split point and end as local
 * date-time rows. The split point starts halfway between start and end. The properties return the
 * pickers' local values, not UTC.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>Asks where an assignment is split: its start, the split time (the middle to begin with) and its end, local times.</summary>
	public class LeitstandEFZuordnungTeilenDialog : FenvitoDialog
	{
		private readonly DateTimePicker dtStart, dtTeilen, dtEnde;

		public LeitstandEFZuordnungTeilenDialog(LEFzuordnung lefz)
		{
			Text = Sprachtools.Translate("Zuordnung teilen");
			DateTime start = lefz.StartZeitUTC.ToLocalTime(), ende = lefz.EndeZeitUTC.ToLocalTime();
			int y = 12;
			dtStart = LeitstandEFDialogHilfe.Zeile(this, ref y, "Beginn", LeitstandEFDialogHilfe.Zeitfeld(start));
			// Halves the span in ticks. For a start of 8:00 and an end of 12:00, this gives 2
			// hours and a split at 10:00.
			dtTeilen = LeitstandEFDialogHilfe.Zeile(this, ref y, "Teilen bei", LeitstandEFDialogHilfe.Zeitfeld(start.AddTicks((ende - start).Ticks / 2)));
			dtEnde = LeitstandEFDialogHilfe.Zeile(this, ref y, "Ende", LeitstandEFDialogHilfe.Zeitfeld(ende));
			LeitstandEFDialogHilfe.Abschließen(this, y);
		}

		public DateTime Start { get { return dtStart.Value; } set { dtStart.Value = value; } }
		public DateTime TeilenBei { get { return dtTeilen.Value; } set { dtTeilen.Value = value; } }
		public DateTime Ende { get { return dtEnde.Value; } set { dtEnde.Value = value; } }
	}
}
