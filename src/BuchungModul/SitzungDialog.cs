/*
 * A form for browsing and maintaining posting sessions. Picking a row in the panel's session list
 * asks whether to save pending edits and then loads that session into the mask. Picking a row in
 * the panel's booking list passes its ID to the lines panel. In edit mode the description is
 * unprotected; saving or closing a session runs the panel's search again. The current session is
 * held in aktSitzung, which the base class also reads through Datensatz.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BuchungModul
{
	/// <summary>
	/// The posting sessions: the search panel lists them and the bookings of the chosen one, the
	/// mask shows the session (its description can be edited) and the lines of the booking chosen
	/// in the panel. A new session has its row at once (Sitzung); discarding it removes the row.
	/// Closing a session posts its bookings (Sitzung.SitzungBeenden); deleting an open one deletes
	/// its bookings (Sitzung.Delete). Opened as a search (suche), OK hands the chosen session to the
	/// caller (GewählteSitzung).
	/// </summary>
	public class SitzungDialog : FenvitoBaseForm
	{
		private SitzungSuchPanel ucSuchPanel;
		private FenvitoTabControl tcSitzung;
		private TabPage tabSitzung;
		private FenvitoTextBox tbNummer;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoTextBox tbPeriode;
		private FenvitoTextBox tbStatus;
		private FenvitoTextBox tbGeöffnet;
		private FenvitoTextBox tbBeendet;
		private BuchungsnachweisPanel ucBuchungsnachweis;
		private ToolBarButton buSitzungBeenden;
		private Sitzung aktSitzung;

		/// <summary>The window opened from the menu, not as a search.</summary>
		public SitzungDialog(User user) : this(user, false)
		{
		}

		public SitzungDialog(User user, bool suche)
			: base(user, CallaTia.LizenzTyp.RW)
		{
			InitializeComponent();
			// The extra close button sits right after delete; OnToolbarButtonClick routes its
			// clicks.
			toolBar.Buttons.Insert(toolBar.Buttons.IndexOf(buLöschen) + 1, buSitzungBeenden);
			// the month and year close open it to close the open sessions: they are listed first
			ucSuchPanel.tbSuchText.Text = "*";
			ucSuchPanel.raOffenSitzungen.Checked = true;
			InitFenvitoBaseClass(ucSuchPanel, tcSitzung, suche);
			PrepareButtons(suche);
			UpdateButtonLocation();
			ucBuchungsnachweis.DataBase = dbConn;
			ucSuchPanel.SitzungListView.SelectedIndexChanged += new EventHandler(SitzungListView_SelectedIndexChanged);
			ucSuchPanel.SitzungListView.ItemActivate += delegate
			{
				// Activating a row in search mode with a session loaded ends the dialog with OK;
				// in any other case it starts editing the current session.
				if (SuchDialogModus && aktSitzung != null)
					DialogResult = DialogResult.OK;
				else
					Bearbeiten();
			};
			ucSuchPanel.BuchungListView.SelectedIndexChanged += new EventHandler(BuchungListView_SelectedIndexChanged);
			ChangedHandlerInstallieren(tabSitzung);
			// The handlers are installed before this search, so the list it fills is already
			// wired; the mask itself starts read-only.
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
		}

		/// <summary>The session picked, or null.</summary>
		public Sitzung GewählteSitzung
		{
			get { return aktSitzung; }
		}

		protected override IDatensatz Datensatz { get { return aktSitzung; } }

		private void SitzungListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.SitzungListView;
			// An empty or multiple selection, or a row whose Tag is not an int, changes nothing.
			if (lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int))
				return;
			// Saving searches again, which empties the list: the row picked is taken first.
			int id = (int)lv.SelectedItems[0].Tag;
			// If the save prompt returns false, the current session stays loaded.
			if (Speicherabfrage())
				SitzungLaden(id);
		}

		private void BuchungListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.BuchungListView;
			if (lv.SelectedItems.Count == 1 && lv.SelectedItems[0].Tag is int)
				ucBuchungsnachweis.BuchungID = (int)lv.SelectedItems[0].Tag;
		}

		/// <summary>Shows the session and lists its bookings (none: 0).</summary>
		private void SitzungLaden(int id)
		{
			// An id of 0 leaves no session, so MaskenLaden clears the mask and the booking list is
			// filled for 0.
			aktSitzung = id == 0 ? null : new Sitzung(user, id);
			ucSuchPanel.SitzungBuchungFüllen(id);
			// The booking list was just refilled, so the lines of an earlier booking are cleared.
			ucBuchungsnachweis.BuchungID = 0;
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			isLoading = true;
			if (aktSitzung == null)
				LeereMaskeLaden(tabSitzung);
			else
			{
				tbNummer.Text = aktSitzung.Nummer.Nummer;
				tbBezeichnung.Text = aktSitzung.Bezeichnung;
				// The period field stays empty when the session has no period.
				tbPeriode.Text = aktSitzung.AktPeriode == null ? "" : aktSitzung.AktPeriode.Monat + " / " + aktSitzung.AktPeriode.Jahr;
				tbStatus.Text = Fenvito.Globalization.Sprachtools.Translate(aktSitzung.Aktiv ? "Aktiv" : "Beendet");
				tbGeöffnet.Text = aktSitzung.SitzungsDatumAnfang.ToShortDateString() + "  " + (aktSitzung.AnfangUser == null ? "" : aktSitzung.AnfangUser.VollName);
				// An active session shows no end date or user.
				tbBeendet.Text = aktSitzung.Aktiv ? "" : aktSitzung.SitzungsDatumEnde.ToShortDateString() + "  " + (aktSitzung.EndeUser == null ? "" : aktSitzung.EndeUser.VollName);
			}
			isLoading = false;
		}

		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			buNeu.Enabled = !editiermodus;
			buSpeichern.Enabled = buVerwerfen.Enabled = editiermodus;
			// Delete and close are enabled only for an active session outside edit mode, matching
			// the Aktiv check in SitzungBeenden.
			buLöschen.Enabled = buSitzungBeenden.Enabled = aktSitzung != null && aktSitzung.Aktiv && !editiermodus;
			buOK.Enabled = aktSitzung != null && !editiermodus;
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			// Every field on the tab is locked first; the description is then opened or protected
			// according to the mode.
			SetEditable(tcSitzung, false);
			tbBezeichnung.Protected = !an;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			try
			{
				aktSitzung = new Sitzung(user);
				// The new session takes the edit lock at once, so discarding it goes through
				// Verwerfen.
				aktSitzung.QueryEditmode();
				ucSuchPanel.SitzungBuchungFüllen(aktSitzung.ID);
				ucBuchungsnachweis.BuchungID = 0;
				MaskenLaden();
				Editiermodus(true);
				tbBezeichnung.Focus();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		protected override void Bearbeiten()
		{
			if (aktSitzung == null)
				return;
			try
			{
				aktSitzung.QueryEditmode();
				MaskenLaden();
				Editiermodus(true);
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		protected override bool Speichern()
		{
			if (aktSitzung == null)
				return true;
			// If Save throws, the session keeps its edit lock and edit mode stays on, so the user
			// can retry.
			aktSitzung.Bezeichnung = tbBezeichnung.Text;
			try
			{
				aktSitzung.Save();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			aktSitzung.LeaveEditmode();
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (aktSitzung != null)
			{
				try
				{
					// IsNew is read before Reject. A discarded existing session is read again from
					// its ID; a discarded new one becomes null and its booking list is emptied.
					bool neu = aktSitzung.IsNew;
					aktSitzung.Reject();
					aktSitzung.LeaveEditmode();
					aktSitzung = neu ? null : new Sitzung(user, aktSitzung.ID);
				}
				catch (ApplicationException ex)
				{
					FenvitoEvents.Notification(ex);
				}
			}
			if (aktSitzung == null)
				ucSuchPanel.SitzungBuchungFüllen(0);
			MaskenLaden();
			Editiermodus(false);
		}

		/// <summary>An open session is deleted with its bookings (their turnover is reversed).</summary>
		protected override void Löschen()
		{
			if (aktSitzung == null)
				return;
			try
			{
				aktSitzung.Delete();
				aktSitzung.LeaveEditmode();
				SitzungLaden(0);
				ucSuchPanel.SucheBeginnen();
			}
			catch (ApplicationException ex)
			{
				// The edit lock is released on failure as well as on success.
				aktSitzung.LeaveEditmode();
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>The open session is closed: its bookings are posted and can no longer be deleted.</summary>
		private void SitzungBeenden()
		{
			if (aktSitzung == null || !aktSitzung.Aktiv)
				return;
			try
			{
				Sitzung.SitzungBeenden(user, aktSitzung);
				// The session is reloaded so that its status and end date show it as closed.
				SitzungLaden(aktSitzung.ID);
				ucSuchPanel.SucheBeginnen();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if (e.Button == buSitzungBeenden)
				SitzungBeenden();
			// The base class still receives every click, including those for its own buttons.
			base.OnToolbarButtonClick(e);
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new SitzungSuchPanel();
			tcSitzung = new FenvitoTabControl();
			tabSitzung = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Sitzung"));
			tbNummer = new FenvitoTextBox();
			tbBezeichnung = new FenvitoTextBox();
			tbPeriode = new FenvitoTextBox();
			tbStatus = new FenvitoTextBox();
			tbGeöffnet = new FenvitoTextBox();
			tbBeendet = new FenvitoTextBox();
			ucBuchungsnachweis = new BuchungsnachweisPanel();
			buSitzungBeenden = new ToolBarButton(Fenvito.Globalization.Sprachtools.Translate("Sitzung beenden"));
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 432, 520);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcSitzung.SetBounds(432, 56, 560, 480);
			tcSitzung.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcSitzung.Controls.Add(tabSitzung);
			string[] beschriftungen = { "Nummer", "Bezeichnung", "Buch.Periode", "Status", "Geöffnet am", "Beendet am" };
			Control[] felder = { tbNummer, tbBezeichnung, tbPeriode, tbStatus, tbGeöffnet, tbBeendet };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 110, 21);
				felder[i].SetBounds(120, 16 + i * 32, 300, 21);
				tabSitzung.Controls.Add(label);
				tabSitzung.Controls.Add(felder[i]);
			}
			ucBuchungsnachweis.SetBounds(8, 16 + felder.Length * 32, 536, 220);
			ucBuchungsnachweis.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tabSitzung.Controls.Add(ucBuchungsnachweis);
			ClientSize = new System.Drawing.Size(992, 580);
			Controls.Add(tcSitzung);
			Controls.Add(ucSuchPanel);
			Name = "SitzungDialog";
			Text = Fenvito.Globalization.Sprachtools.Translate("Sitzungen");
			ResumeLayout(false);
		}
	}
}
