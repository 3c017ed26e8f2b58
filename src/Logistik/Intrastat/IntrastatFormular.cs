/*
 * Keeps one report in meldung and moves it through load, new, edit, save, discard and delete by
 * way of the base-form overrides. MaskenLaden copies the report into the controls and Speichern
 * copies the controls back before saving. Selecting a search row loads that report read-only once
 * Speicherabfrage agrees, and activating the row starts editing. PositionenLaden rebuilds the
 * positions list from whatever list it is given, tagging each item with its position for the
 * correction dialog.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Logistik.Intrastat
{
	/// <summary>
	/// Mask of the Intrastat reports: the search panel lists them, the tab shows the selected one
	/// (remarks, period, closed) with its positions. A new report takes the positions of the
	/// previous month from the accounting; "Aktualisieren" adds those booked since; a position is
	/// corrected in its dialog. Saving a closed report flags its source documents as reported.
	/// </summary>
	public class IntrastatFormular : FenvitoBaseForm
	{
		private IntrastatMeldungenSuchPanel ucSuchPanel;
		private FenvitoTabControl tcMeldung;
		private TabPage tabMeldung;
		private FenvitoTextBox tbBemerkungen;
		private FenvitoDatePicker pickVon;
		private FenvitoDatePicker pickBis;
		private FenvitoCheckBox chAbgeschlossen;
		private FenvitoButton buAktualisieren;
		private FenvitoListView lvPositionen;
		/// <summary>
		/// Null while no report is loaded; each handler checks for this first.
		/// </summary>
		private Intrastat meldung;

		public IntrastatFormular(User user)
			: base(user, CallaTia.LizenzTyp.WaWi_Intrastat, "00")
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcMeldung, false);
			ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
			ucSuchPanel.ActiveListView.ItemActivate += delegate { Bearbeiten(); };
			lvPositionen.ItemActivate += new EventHandler(lvPositionen_ItemActivate);
			buAktualisieren.Click += delegate
			{
				if (meldung == null)
					return;
				meldung.Aktualisieren();
				PositionenLaden(meldung.MeldungPositionsListe);
			};
			SetEditable(tcMeldung, false);
		}

		protected override IDatensatz Datensatz { get { return meldung; } }

		private void ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.ActiveListView;
			// Multiple selections and rows without an int ID are ignored.
			if (lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int))
				return;
			// Saving searches again, which empties the list: the row picked is taken first.
			int id = (int)lv.SelectedItems[0].Tag;
			if (!Speicherabfrage())
				return;
			meldung = new Intrastat(id);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			tbBemerkungen.Text = meldung == null ? "" : meldung.Bemerkungen;
			// A null date leaves the picker showing its previous value.
			if (meldung != null && meldung.Von != null)
				pickVon.FenvitoValue = meldung.Von;
			if (meldung != null && meldung.Bis != null)
				pickBis.FenvitoValue = meldung.Bis;
			chAbgeschlossen.Checked = meldung != null && meldung.Abgeschlossen;
			// With no report, passing null just empties the positions list.
			PositionenLaden(meldung == null ? null : meldung.GetSavedPositions());
		}

		private void PositionenLaden(System.Collections.IList positionen)
		{
			lvPositionen.Items.Clear();
			if (positionen == null)
				return;
			foreach (IntraMeldPos pos in positionen)
			{
				ListViewItem item = new ListViewItem(new string[] { pos.WarenNummer, pos.WarenBezeichnung, pos.VersendungsBestimmungsLand,
					pos.Menge.ToString("n2"), pos.RechnungsBetrag.ToString("n2") });
				item.Tag = pos;
				if (pos.AktualisiertePos)
					item.Font = new System.Drawing.Font(lvPositionen.Font, System.Drawing.FontStyle.Bold);
				lvPositionen.Items.Add(item);
			}
		}

		private void lvPositionen_ItemActivate(object sender, EventArgs e)
		{
			// Positions can only be corrected while the form is in edit mode.
			if (lvPositionen.SelectedItems.Count != 1 || !editiermodus)
				return;
			IntraMeldPos pos = (IntraMeldPos)lvPositionen.SelectedItems[0].Tag;
			// The second argument is 0 for purchase-invoice positions and 1 for every other
			// document type.
			IntrastatDialog dialog = new IntrastatDialog(pos, pos.BelegTyp == (int)BuchhaltungBelegTyp.EINKAUF_RECHNUNG ? 0 : 1);
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				// The cached list is cleared and the list is rebuilt from GetSavedPositions, so
				// the dialog's changes appear.
				meldung.MeldungPositionsListe = null;
				PositionenLaden(meldung.GetSavedPositions());
			}
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			// On day 17 of a month, 1 - 17 = -16 days back gives day 1; von is one month before
			// that, bis the day before it, the last day of the previous month.
			DateTime ersterDesMonats = DateTime.Today.AddDays(1 - DateTime.Today.Day);
			FenvitoDate von = new FenvitoDate(ersterDesMonats.AddMonths(-1));
			FenvitoDate bis = new FenvitoDate(ersterDesMonats.AddDays(-1));
			meldung = new Intrastat("", von, bis);
			MaskenLaden();
			// A new report shows the positions found for its period, not saved ones.
			PositionenLaden(meldung.GetMeldungsPositionen(von, bis));
			Editiermodus(true);
			tbBemerkungen.Focus();
		}

		protected override void Bearbeiten()
		{
			// A closed report cannot be edited again.
			if (meldung == null || meldung.Abgeschlossen)
				return;
			if (meldung.QueryEditmode())
				MaskenLaden();
			meldung.SetModified();
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			if (meldung == null)
				return true;
			meldung.Bemerkungen = tbBemerkungen.Text;
			meldung.Von = pickVon.FenvitoValue;
			meldung.Bis = pickBis.FenvitoValue;
			meldung.Abgeschlossen = chAbgeschlossen.Checked;
			try
			{
				// Only ApplicationException is caught; on it the form stays in edit mode and
				// returns false.
				meldung.Save();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			meldung.LeaveEditmode();
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (meldung != null)
			{
				// IsNew is read before Reject, which may change it.
				bool neu = meldung.IsNew;
				meldung.Reject();
				if (!neu)
					meldung.LeaveEditmode();
				// A new report is dropped; a stored one is read again by ID so the mask shows its
				// saved state.
				meldung = neu ? null : new Intrastat(meldung.ID);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Löschen()
		{
			if (meldung == null)
				return;
			try
			{
				// If Delete fails, meldung and the mask stay as they were; edit mode is switched
				// off either way.
				meldung.Delete();
				meldung = null;
				MaskenLaden();
				ucSuchPanel.SucheBeginnen();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			Editiermodus(false);
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			SetEditable(tcMeldung, an);
			buAktualisieren.Enabled = an;
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new IntrastatMeldungenSuchPanel();
			tcMeldung = new FenvitoTabControl();
			tabMeldung = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Meldung"));
			tbBemerkungen = new FenvitoTextBox();
			pickVon = new FenvitoDatePicker { AllowEmpty = false };
			pickBis = new FenvitoDatePicker { AllowEmpty = false };
			chAbgeschlossen = new FenvitoCheckBox();
			buAktualisieren = new FenvitoButton();
			lvPositionen = new FenvitoListView();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 400, 460);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcMeldung.SetBounds(400, 56, 492, 460);
			tcMeldung.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcMeldung.Controls.Add(tabMeldung);
			string[] beschriftungen = { "Bemerkungen", "Von", "Bis", "Abgeschlossen" };
			Control[] felder = { tbBemerkungen, pickVon, pickBis, chAbgeschlossen };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 30, 110, 21);
				felder[i].SetBounds(120, 16 + i * 30, 250, 21);
				tabMeldung.Controls.Add(label);
				tabMeldung.Controls.Add(felder[i]);
			}
			buAktualisieren.Text = Fenvito.Globalization.Sprachtools.Translate("Aktualisieren");
			buAktualisieren.SetBounds(380, 16, 96, 25);
			tabMeldung.Controls.Add(buAktualisieren);
			lvPositionen.View = View.Details;
			lvPositionen.FullRowSelect = true;
			foreach (string spalte in new string[] { "Warennummer", "Bezeichnung", "Land", "Menge", "Betrag" })
				lvPositionen.Columns.Add(Fenvito.Globalization.Sprachtools.Translate(spalte), 90);
			lvPositionen.SetBounds(8, 140, 468, 280);
			lvPositionen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tabMeldung.Controls.Add(lvPositionen);
			ClientSize = new System.Drawing.Size(892, 520);
			Controls.Add(tcMeldung);
			Controls.Add(ucSuchPanel);
			Name = "IntrastatFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("Intrastat-Meldungen");
			ResumeLayout(false);
		}
	}
}
