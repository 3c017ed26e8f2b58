/*
 * Lists contact rows in a four-column details view. Setting the project key, the participant kind
 * or the participant key clears the list and refills it through Kontakt.Laden. A valid project key
 * takes precedence over the participant pair. Protected is passed straight to the list view.
 */
using System.Windows.Forms;
using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Interface;

namespace MarketingModul
{
	/// <summary>
	/// The contacts (table kontakte) of a participant (its kind and key) or of a project, as the
	/// person and project masks show them on their contact tab.
	/// </summary>
	public class ucKontaktControl : FenvitoUserControl, IKontaktControl, IProtectableControl
	{
		private readonly FenvitoListView lvKontakte = new FenvitoListView();
		/// <summary>
		/// Starts at Kein, so no participant query runs until a real kind is set; a null assignment
		/// also falls back to Kein.
		/// </summary>
		private TeilnehmerTyp teilnehmerTyp = TeilnehmerTyp.Kein;
		private int teilnehmerID;
		private int projektID;

		public ucKontaktControl()
		{
			lvKontakte.Dock = DockStyle.Fill;
			lvKontakte.View = View.Details;
			lvKontakte.FullRowSelect = true;
			lvKontakte.Columns.Add(Sprachtools.Translate("Datum"), 90);
			lvKontakte.Columns.Add(Sprachtools.Translate("Uhrzeit"), 60);
			lvKontakte.Columns.Add(Sprachtools.Translate("Kontaktart"), 120);
			lvKontakte.Columns.Add(Sprachtools.Translate("Betreff"), 250);
			Controls.Add(lvKontakte);
		}

		public TeilnehmerTyp TeilnehmerTyp
		{
			get { return teilnehmerTyp; }
			// Every setter reloads at once, so setting kind, key and project one after another
			// runs up to three queries, and the last values set decide the list.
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
			get { return lvKontakte.Protected; }
			set { lvKontakte.Protected = value; }
		}

		/// <summary>Lists the project's contacts, or else the participant's.</summary>
		private void Laden()
		{
			// Cleared first, so an early return leaves an empty list rather than the previous
			// entries.
			lvKontakte.Items.Clear();
			if (User.Current == null)
				return;
			IKontakt[] kontakte;
			// A valid project key wins: with ProjektID 7 and TeilnehmerID 3, only project 7's
			// contacts are listed.
			if (DatensatzToolkit.IsValidID(projektID))
				kontakte = Kontakt.Laden("ProjektID=@projekt", new Parameter("projekt", projektID));
			else if (DatensatzToolkit.IsValidID(teilnehmerID) && teilnehmerTyp != TeilnehmerTyp.Kein)
				kontakte = Kontakt.Laden("eTeilnehmerTyp=@typ AND TeilnehmerID=@id", new Parameter("typ", teilnehmerTyp.ID), new Parameter("id", teilnehmerID));
			else
				return;
			// A contact without a date gets an empty date cell; no Tag is set on the rows.
			foreach (IKontakt k in kontakte)
				lvKontakte.Items.Add(new ListViewItem(new[] { k.Date == null ? "" : k.Date.Date.ToShortDateString(), k.Uhrzeit, k.Kontaktart, k.Betreff }));
		}
	}
}
