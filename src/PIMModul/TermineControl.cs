/*
 * Lists appointments in a three-column details view. Setting the project key, the participant kind
 * or the participant key clears the list and refills it, with a valid project key taking
 * precedence. Each row loads a full Termin by its ID and keeps that ID in its Tag.
 */
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Interface;

namespace PIMModul
{
	/// <summary>
	/// The appointments of a participant (its kind and key) or of a project, as the person and
	/// project masks show them on their appointment tab.
	/// </summary>
	public class TermineControl : FenvitoUserControl, ITermineControl, IProtectableControl
	{
		private readonly FenvitoListView lvTermine = new FenvitoListView();
		private TeilnehmerTyp teilnehmerTyp = TeilnehmerTyp.Kein;
		private int teilnehmerID;
		private int projektID;

		public TermineControl()
		{
			lvTermine.Dock = DockStyle.Fill;
			lvTermine.View = View.Details;
			lvTermine.FullRowSelect = true;
			lvTermine.Columns.Add(Sprachtools.Translate("Datum"), 90);
			lvTermine.Columns.Add(Sprachtools.Translate("Uhrzeit"), 110);
			lvTermine.Columns.Add(Sprachtools.Translate("Betreff"), 250);
			Controls.Add(lvTermine);
		}

		public TeilnehmerTyp TeilnehmerTyp
		{
			get { return teilnehmerTyp; }
			// A null kind is stored as Kein, which the loader treats as no participant.
			set { teilnehmerTyp = value ?? TeilnehmerTyp.Kein; Laden(); }
		}

		public int TeilnehmerID
		{
			get { return teilnehmerID; }
			set { teilnehmerID = value; Laden(); }
		}

		public int ProjektID
		{
			get { return projektID; }
			set { projektID = value; Laden(); }
		}

		public bool Protected
		{
			get { return lvTermine.Protected; }
			set { lvTermine.Protected = value; }
		}

		/// <summary>Lists the project's appointments, or else the participant's.</summary>
		private void Laden()
		{
			// Cleared first, so an early return leaves an empty list rather than the previous
			// entries.
			lvTermine.Items.Clear();
			if (User.Current == null)
				return;
			string sql;
			// With a valid project key, the participant values are ignored; deleted appointments
			// are left out in both queries.
			if (DatensatzToolkit.IsValidID(projektID))
				sql = "SELECT TerminID FROM termine WHERE bDeleted=0 AND ProjektID=" + projektID;
			else if (DatensatzToolkit.IsValidID(teilnehmerID) && teilnehmerTyp != TeilnehmerTyp.Kein)
				sql = "SELECT TerminID FROM termine WHERE bDeleted=0 AND eTeilnehmerTyp=" + teilnehmerTyp.ID + " AND TeilnehmerID=" + teilnehmerID;
			else
				return;
			// Sorted newest date first, then by time within a day; each ID then costs one Termin
			// load.
			foreach (object id in User.Current.Datenbankverbindung.getSingleColumn_Raw(sql + " ORDER BY dateDatum DESC, dateUhrzeit"))
			{
				Termin t = new Termin(User.Current, System.Convert.ToInt32(id));
				// Appointments without a time show the all-day text instead of a start and end
				// range such as 09:00 - 10:30.
				ListViewItem item = new ListViewItem(new[] { t.Datum.ToShortDateString(),
					t.OhneUhrzeit ? TerminEinstellung.OhneUhrzeitString : t.TerminBeginn.ToShortTimeString() + " - " + t.TerminEnde.ToShortTimeString(), t.Betreff });
				item.Tag = t.ID;
				lvTermine.Items.Add(item);
			}
		}
	}
}
