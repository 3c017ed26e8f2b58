/*
 * Enters and shows carry-forward bookings: the search panel lists the chosen session's bookings,
 * and the tab shows the one in aktBuchung, the state every handler reads or replaces. Picking a
 * row loads it read-only through MaskenLaden, and Neu opens an empty mask in edit mode. Speichern
 * pairs the account with the carry-forward account that Gegenkonto finds for its kind, and it
 * posts only a new booking; a stored one can only be deleted.
 */
using System;
using System.Windows.Forms;
using CallaTia;
using FiBuModul;
using WindowsControlLibrary;

namespace BuchungModul
{
	/// <summary>
	/// The opening-balance postings (Vortragsbuchung): an account's balance carried forward on the
	/// side entered, against the ledger's carry-forward account for its kind (general ledger,
	/// customers, suppliers), posted in the chosen session through
	/// Standardbuchung.SaldenvortragsBuchung; a customer's or supplier's carries its open item. The
	/// search panel lists the session's bookings and the lines of the chosen one; a booking of an
	/// open session can be deleted.
	/// </summary>
	public class VortragsbuchungFormular : FenvitoBaseForm
	{
		private BuchungSuchPanel1 ucSuchPanel;
		private FenvitoTabControl tcFormular;
		private TabPage tabVortrag;
		private SitzungPicker ucSitzung;
		private FenvitoDatePicker dateBeleg;
		private FenvitoTextBox tbBelegNr1;
		private FiBuModul.KontoPicker ucKonto;
		private FenvitoComboBox cobSeite;
		private FenvitoTextBox tbGegenkonto;
		private DecimalTextBox tbBetrag;
		private FenvitoTextBox tbBuchungstext;
		private Standardbuchung aktBuchung;

		public VortragsbuchungFormular() : base(LizenzTyp.RW, "")
		{
			InitializeComponent();
			ucSitzung.User = user;
			ucKonto.user = user;
			ucKonto.SetKontoArt();
			cobSeite.Items.AddRange(new object[] { KontoSeite.Soll, KontoSeite.Haben });
			InitFenvitoBaseClass(ucSuchPanel, tcFormular, false);
			ucSitzung.AuswahlGeändert += new EventHandler(ucSitzung_AuswahlGeändert);
			// The counter-account field follows the account picked: it is empty when no account is
			// picked or no carry-forward account is set for its kind.
			ucKonto.AuswahlGeändert += delegate { tbGegenkonto.Text = Gegenkonto(ucKonto.Konto) == null ? "" : Gegenkonto(ucKonto.Konto).KontoNr.ToString(); };
			ucSuchPanel.BuchungListView.SelectedIndexChanged += new EventHandler(BuchungListView_SelectedIndexChanged);
			Editiermodus(false);
		}

		/// <summary>Puts the focus on the first field.</summary>
		public void FocusSetzen()
		{
			SelectNextControl(this, true, true, true, true);
		}

		protected override IDatensatz Datensatz { get { return aktBuchung; } }

		/// <summary>The ledger's carry-forward account for the kind of the account (none: null).</summary>
		private IKontoInterface Gegenkonto(IKontoInterface konto)
		{
			// The parameters are read on every call, and any kind other than customer or supplier
			// gets the general-ledger account.
			FiBuParameter parameter = FiBuParameter.GetFibuParameter(user);
			if (konto == null)
				return null;
			if (konto.KontoArt == KontoArt.Kunde)
				return parameter.SaldenvortragKukonto;
			if (konto.KontoArt == KontoArt.Lieferant)
				return parameter.SaldenvortragLikonto;
			return parameter.SaldenvortragSKkonto;
		}

		private void ucSitzung_AuswahlGeändert(object sender, EventArgs e)
		{
			ucSuchPanel.SitzungID = ucSitzung.SitzungID;
			ucSuchPanel.SucheBeginnen();
			// the search empties the lines: those of the stored booking shown are read again
			if (aktBuchung != null && !aktBuchung.IsNew)
				ucSuchPanel.BuchungsnachweisFüllen(aktBuchung.ID);
		}

		private void BuchungListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.BuchungListView;
			// Only a single selected row whose Tag is a valid booking ID loads; anything else is
			// ignored.
			if (lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int) || !DatensatzToolkit.IsValidID((int)lv.SelectedItems[0].Tag))
				return;
			// Saving searches again, which empties the list: the row picked is taken first.
			int id = (int)lv.SelectedItems[0].Tag;
			// When Speicherabfrage returns false, the current booking stays and the row is not
			// loaded.
			if (!Speicherabfrage())
				return;
			aktBuchung = new Standardbuchung(user, id);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			isLoading = true;
			if (aktBuchung == null || aktBuchung.IsNew)
			{
				LeereMaskeLaden(tabVortrag);
				ucKonto.Konto = null;
				tbBuchungstext.Text = "Vortragsbuchung";
				cobSeite.SelectedItem = KontoSeite.Soll;
				// A new booking defaults to Soll, the text Vortragsbuchung and the database's
				// date, and the session already picked is kept.
				dateBeleg.Value = dbConn.GetDate();
			}
			else
			{
				// The side is read from the Soll account: with Soll 1200 against Haben 9000, the
				// carry-forward account, the mask shows account 1200, side Soll and
				// counter-account 9000.
				bool soll = !aktBuchung.KontoSoll.Saldenvortragkonto;
				ucSitzung.SitzungID = aktBuchung.SitzungID;
				ucKonto.Konto = soll ? aktBuchung.KontoSoll : aktBuchung.KontoHaben;
				cobSeite.SelectedItem = soll ? KontoSeite.Soll : KontoSeite.Haben;
				tbGegenkonto.Text = (soll ? aktBuchung.KontoHaben : aktBuchung.KontoSoll).KontoNr.ToString();
				tbBetrag.Value = aktBuchung.Betrag;
				dateBeleg.Value = aktBuchung.Belegdatum;
				tbBelegNr1.Text = aktBuchung.Belegnummer1;
				tbBuchungstext.Text = aktBuchung.BuchungText;
			}
			isLoading = false;
		}

		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			buNeu.Enabled = !editiermodus;
			// Speichern leaves stored bookings unchanged, so Bearbeiten is never offered.
			buBearbeiten.Enabled = false;
			buSpeichern.Enabled = buVerwerfen.Enabled = editiermodus;
			// Deleting needs a stored booking, read-only mode and no batch marker.
			buLöschen.Enabled = aktBuchung != null && !aktBuchung.IsNew && !editiermodus && aktBuchung.StapelKennzeichen == StapelKennzeichenTyp.KeinStapelkennzeichen;
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			SetEditable(tcFormular, an);
			// This is set after SetEditable so the derived counter-account stays read-only in edit
			// mode too.
			tbGegenkonto.Protected = true;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			aktBuchung = new Standardbuchung(user);
			ucSuchPanel.Buchungnachweis.Items.Clear();
			MaskenLaden();
			Editiermodus(true);
			ucSitzung.setFocus();
		}

		/// <summary>The new carry-forward is posted; a posted one is not changed.</summary>
		protected override bool Speichern()
		{
			// A stored booking is never changed, so nothing is posted and saving counts as done.
			if (aktBuchung == null || !aktBuchung.IsNew)
				return true;
			if (!ValidateAllControls(tabVortrag))
				return false;
			if (ucSitzung.Sitzung == null || ucKonto.Konto == null)
			{
				FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Es sind nicht alle benötigten Felder richtig ausgefüllt!"));
				return false;
			}
			// Any selection but Haben, including none, puts the account on the debit side.
			bool soll = !KontoSeite.Haben.Equals(cobSeite.SelectedItem);
			aktBuchung.AktPeriode = ucSitzung.Sitzung.AktPeriode;
			aktBuchung.SitzungID = ucSitzung.Sitzung.ID;
			aktBuchung.KontoSoll = soll ? ucKonto.Konto : Gegenkonto(ucKonto.Konto);
			aktBuchung.KontoHaben = soll ? Gegenkonto(ucKonto.Konto) : ucKonto.Konto;
			aktBuchung.AktStSchl = new Steuerschlüssel(user, 0);
			aktBuchung.Betrag = tbBetrag.Value;
			aktBuchung.Belegdatum = dateBeleg.Value;
			// The posting time comes from the database connection, while the voucher date is the
			// one entered.
			aktBuchung.BuchungDatum = dbConn.GetDateTime();
			aktBuchung.Belegnummer1 = tbBelegNr1.Text;
			aktBuchung.BuchungText = tbBuchungstext.Text;
			aktBuchung.Herkunft = Herkunft.SaldenvortragBestandKons;
			aktBuchung.VortragBuchung = true;
			try
			{
				// If posting throws an ApplicationException, the form stays in edit mode with its
				// fields filled, so the entry can be corrected and saved again.
				aktBuchung.SaldenvortragsBuchung();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
			MaskenLaden();
			return true;
		}

		protected override void Verwerfen()
		{
			aktBuchung = null;
			MaskenLaden();
			Editiermodus(false);
		}

		/// <summary>A booking of an open session is reversed and deleted.</summary>
		protected override void Löschen()
		{
			if (aktBuchung == null || aktBuchung.IsNew)
				return;
			try
			{
				// If Delete throws an ApplicationException, the booking stays current; either way
				// the mask is reloaded read-only.
				aktBuchung.Delete();
				aktBuchung = null;
				ucSuchPanel.Buchungnachweis.Items.Clear();
				ucSuchPanel.SucheBeginnen();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		/// <summary>
		/// Each caption and its field share a row 32 pixels below the last one, starting at 16, so
		/// Konto, the fourth, sits at 16 + 3 * 32 = 112. Pickers get 420 by 24 and other fields 250
		/// by 21.
		/// </summary>
		private void InitializeComponent()
		{
			ucSuchPanel = new BuchungSuchPanel1();
			tcFormular = new FenvitoTabControl();
			tabVortrag = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Vortragsbuchung"));
			ucSitzung = new SitzungPicker();
			dateBeleg = new FenvitoDatePicker();
			tbBelegNr1 = new FenvitoTextBox();
			ucKonto = new FiBuModul.KontoPicker();
			cobSeite = new FenvitoComboBox();
			tbGegenkonto = new FenvitoTextBox();
			tbBetrag = new DecimalTextBox();
			tbBuchungstext = new FenvitoTextBox();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 432, 520);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcFormular.SetBounds(432, 56, 560, 520);
			tcFormular.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcFormular.Controls.Add(tabVortrag);
			cobSeite.DropDownStyle = ComboBoxStyle.DropDownList;
			tbBetrag.Format = "n2";
			tbBetrag.TextAlign = HorizontalAlignment.Right;
			string[] beschriftungen = { "Sitzung", "Belegdatum", "Beleg-Nr.", "Konto", "Seite", "Gegenkonto", "Betrag", "Buchungstext" };
			Control[] felder = { ucSitzung, dateBeleg, tbBelegNr1, ucKonto, cobSeite, tbGegenkonto, tbBetrag, tbBuchungstext };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 110, 21);
				felder[i].SetBounds(120, 16 + i * 32, felder[i] is BasePicker ? 420 : 250, felder[i] is BasePicker ? 24 : 21);
				tabVortrag.Controls.Add(label);
				tabVortrag.Controls.Add(felder[i]);
			}
			ClientSize = new System.Drawing.Size(992, 580);
			Controls.Add(tcFormular);
			Controls.Add(ucSuchPanel);
			Name = "VortragsbuchungFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("Vortragsbuchung");
			ResumeLayout(false);
		}
	}
}
