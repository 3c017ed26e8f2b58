/*
 * Shows one operation's time recordings on a machine and its planned assignments in a single list
 * view, and offers a button that ends the operation's running recordings. Recordings are listed
 * first, then planned assignments, and each row keeps its source object in Tag. Recorded rows show
 * local start, local end or a running marker, and a duration. Planned rows show their span with a
 * "planned" marker in the duration column.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Shows an operation's time recordings on a machine (from, to, seconds) and its planned
	/// assignments there; "Beenden" ends the running recordings of the operation.
	/// </summary>
	public class LeitstandEFZeiterfassungDialog : FenvitoDialog
	{
		/// <summary>
		/// Kept in a field because the Beenden click handler runs long after the constructor has
		/// returned.
		/// </summary>
		private readonly int agFapID;
		private readonly ListView lvErfassung = new ListView { View = View.Details, FullRowSelect = true };

		public LeitstandEFZeiterfassungDialog(string bezeichnung, string maschine, List<LEFmaschZeiterfassung> erfassungen, List<LEFnettoIstZeit> istZeiten,
			IList<LEFzuordnung> zuordnungen, int agFapID, int maschID, int lefMaschID, DateTime vonLokal, DateTime bisLokal)
		{
			this.agFapID = agFapID;
			Text = Sprachtools.Translate("Zeiterfassung") + " " + bezeichnung + " / " + maschine;
			lvErfassung.Columns.Add(Sprachtools.Translate("von"), 120);
			lvErfassung.Columns.Add(Sprachtools.Translate("bis"), 120);
			lvErfassung.Columns.Add(Sprachtools.Translate("Dauer"), 70);
			// Durations are measured once, against the current UTC time, when the dialog is built.
			// A running recording's duration therefore stays fixed while the dialog is open.
			foreach (LEFmaschZeiterfassung ze in erfassungen)
				lvErfassung.Items.Add(new ListViewItem(new[] { ze.StartZeitUTC.ToLocalTime().ToString("g"), ze.Läuft ? Sprachtools.Translate("läuft") : ze.EndeZeitUTC.ToLocalTime().ToString("g"),
					WertEinheit.Time2String(ze.SekundenVor(DateTime.UtcNow, true), 13) }) { Tag = ze });
			foreach (LEFzuordnung z in zuordnungen)
				lvErfassung.Items.Add(new ListViewItem(new[] { z.StartZeitUTC.ToLocalTime().ToString("g"), z.EndeZeitUTC.ToLocalTime().ToString("g"), Sprachtools.Translate("geplant") }) { Tag = z });
			lvErfassung.Location = new System.Drawing.Point(12, 12);
			lvErfassung.Size = new System.Drawing.Size(306, 160);
			Controls.Add(lvErfassung);
			Button buBeenden = new Button { Text = Sprachtools.Translate("Beenden"), Location = new System.Drawing.Point(12, 188), Size = new System.Drawing.Size(84, 27) };
			// Ends the recordings by operation ID alone, whatever row is selected, and then closes
			// the dialog with OK so the caller can reload.
			buBeenden.Click += delegate { LEFmaschZeiterfassung.Beenden(this.agFapID); DialogResult = DialogResult.OK; };
			Controls.Add(buBeenden);
			LeitstandEFDialogHilfe.Abschließen(this, 180);
		}
	}
}
