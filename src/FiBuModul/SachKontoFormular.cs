/*
 * Shows and maintains ledger accounts in a list-and-detail window built on the base form. The
 * search panel on the left lists ledger or person accounts. Picking a row loads it into sachKonto
 * or personKonto, and MaskenLaden fills the tab from whichever is set. Neu, Bearbeiten, Speichern
 * and Löschen change only the ledger account, and each ends in Editiermodus, which locks or
 * unlocks the tab but keeps the balances read-only. Speichern writes the account, then keeps the
 * account's row in ustvakontozuordnung in step with the chosen advance-return line, which
 * MaskenLaden read into ustvaZeileID.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// The general-ledger account window (licence RW): the account search panel lists the ledger
	/// accounts, or the customers' or suppliers' person accounts; the tab shows the selected
	/// account with its lines of the VAT returns, P&amp;L, BWA and balance sheet, its carry-forward
	/// flag and its balances. Ledger accounts are created, edited and deleted here (a booked
	/// account is not deleted); person accounts are only shown. In search mode it lists the ledger
	/// accounts and returns the chosen one.
	/// </summary>
	public class SachKontoFormular : FenvitoBaseForm
	{
		private KontoSuchPanel ucSuchPanel;
		private FenvitoComboBox cobKontoArt;
		private FenvitoTabControl tcKonto;
		private TabPage tabKonto;
		private IntegerTextBox tbNummer;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoComboBox cobFunktion;
		private SteuerschlüsselPicker ucSteuerschlüssel;
		private FenvitoCheckBox cbSperre;
		private FenvitoCheckBox cbOPKonto;
		private FenvitoCheckBox cbKassekonto;
		private FenvitoCheckBox cbKST;
		private FenvitoCheckBox cbUStVA;
		private UStPositionPicker ucUStVAZeile;
		private UStPositionPicker ucUStEZeile;
		private GuVPicker ucGuV;
		private BWAPicker ucBWA;
		private BilanzPicker ucAktiva;
		private BilanzPicker ucPassiva;
		private FenvitoCheckBox cbSaldoübernahme;
		/// <summary>
		/// The advance-return line the account was assigned to when the mask was last loaded or
		/// saved, 0 for none; Speichern compares the picker's line with it to decide whether the
		/// assignment row must change.
		/// </summary>
		private int ustvaZeileID;
		private GroupBox gbSalden;
		private BetragAnzeigePicker ucVortrag;
		private BetragAnzeigePicker ucSaldoAktPeriode;
		private BetragAnzeigePicker ucSaldoAktuell;
		private BetragAnzeigePicker ucSaldoVorJahr;
		private BetragAnzeigePicker ucOffenePosten;
		/// <summary>
		/// At most one of sachKonto and personKonto is set, because each selection handler and Neu
		/// clears the other; MaskenLaden takes sachKonto first.
		/// </summary>
		private SachKonto sachKonto;
		private PersonKonto personKonto;

		/// <summary>The window opened from the menu, not as a search.</summary>
		public SachKontoFormular(User user) : this(user, false, "")
		{
		}

		/// <summary>
		/// With suche set, the kind list is hidden and activating a ledger row closes the window
		/// with OK, and the caller reads the shown account from AusgewähltesSachKonto; nummer is
		/// handed to the search panel.
		/// </summary>
		public SachKontoFormular(User user, bool suche, string nummer)
			: base(user, CallaTia.LizenzTyp.RW)
		{
			InitializeComponent(suche, nummer);
			InitFenvitoBaseClass(ucSuchPanel, tcKonto, false);
			ucSuchPanel.SachKontoListView.SelectedIndexChanged += new EventHandler(SachKontoListView_SelectedIndexChanged);
			ucSuchPanel.KundenKontoListView.SelectedIndexChanged += new EventHandler(PersonKontoListView_SelectedIndexChanged);
			ucSuchPanel.SachKontoListView.ItemActivate += delegate
			{
				if (suche)
					DialogResult = DialogResult.OK;
				else
					Bearbeiten();
			};
			// The kind is set before the handler is attached, so this does not start a search; the
			// call to KontoArtWählen at the end runs the first one, after the buttons and edit
			// mode are set up.
			cobKontoArt.SelectedItem = KontoArt.Sachkonto;
			cobKontoArt.SelectedIndexChanged += delegate { KontoArtWählen(); };
			cobKontoArt.Visible = !suche;
			PrepareButtons(suche);
			UpdateButtonLocation();
			Editiermodus(false);
			KontoArtWählen();
		}

		/// <summary>The chosen ledger account (the one shown).</summary>
		public SachKonto AusgewähltesSachKonto
		{
			get { return sachKonto; }
		}

		protected override IDatensatz Datensatz { get { return sachKonto; } }

		/// <summary>Lists the ledger accounts or the person accounts of the chosen kind.</summary>
		private void KontoArtWählen()
		{
			KontoArt art = (KontoArt)cobKontoArt.SelectedItem;
			// The panel's kind is only set for customers or suppliers; for ledger accounts only
			// the two list views swap visibility.
			if (art != KontoArt.Sachkonto)
				ucSuchPanel.KontoArt = art;
			ucSuchPanel.SachKontoListView.Visible = art == KontoArt.Sachkonto;
			ucSuchPanel.KundenKontoListView.Visible = art != KontoArt.Sachkonto;
			ucSuchPanel.SucheBeginnen();
		}

		private void SachKontoListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.SachKontoListView;
			if (lv.SelectedItems.Count != 1)
				return;
			// Saving searches again, which empties the list: the row picked is taken first.
			int nummer = (int)lv.SelectedItems[0].Tag;
			if (!Speicherabfrage())
				return;
			sachKonto = SachKonto.SachKontoLaden(user, nummer);
			personKonto = null;
			Editiermodus(false);
			MaskenLaden();
		}

		private void PersonKontoListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.KundenKontoListView;
			if (lv.SelectedItems.Count != 1)
				return;
			// Saving searches again, which empties the list: the row picked is taken first.
			int nummer = (int)lv.SelectedItems[0].Tag;
			if (!Speicherabfrage())
				return;
			// The kind comes from the panel, which KontoArtWählen set from the combo box.
			personKonto = PersonKonto.PersonKontoLaden(user, nummer, ucSuchPanel.KontoArt);
			sachKonto = null;
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			// A person account fills only number, name, function and balances; the ledger-only
			// fields fall back to empty, unchecked or 0.
			IKontoInterface k = sachKonto != null ? (IKontoInterface)sachKonto : personKonto;
			tbNummer.Text = k == null ? "" : k.KontoNr.ToString();
			tbBezeichnung.Text = k == null ? "" : k.Bezeichnung;
			cobFunktion.SelectedItem = k == null ? null : k.Funktion;
			ucSteuerschlüssel.Steuerschlüssel = sachKonto == null ? null : sachKonto.Steuerschlüssel;
			cbSperre.Checked = sachKonto != null && sachKonto.Sperre;
			cbOPKonto.Checked = sachKonto != null && sachKonto.OPKonto;
			cbKassekonto.Checked = sachKonto != null && sachKonto.Kassekonto;
			cbKST.Checked = sachKonto != null && sachKonto.KSTRechnung;
			cbUStVA.Checked = sachKonto != null && sachKonto.UStVA;
			// the advance return reads an account's lines from ustvakontozuordnung (a deleted line leaves its row there)
			ustvaZeileID = sachKonto == null ? 0 : int.Parse(user.Datenbankverbindung.gettext("SELECT IFNULL(MAX(z.UStID),0) FROM ustvakontozuordnung z"
				+ " JOIN ustpositionen p ON p.UStID=z.UStID WHERE z.SkID=@SkID", new Parameter("SkID", sachKonto.ID)));
			ucUStVAZeile.Position = DatensatzToolkit.IsValidID(ustvaZeileID) ? new UStPosition(user, ustvaZeileID) : null;
			ucUStEZeile.Position = sachKonto == null ? null : sachKonto.UStEPosition;
			ucGuV.GuVPositionID = sachKonto == null ? 0 : sachKonto.GuV;
			ucBWA.PositionID = sachKonto == null ? 0 : sachKonto.BWA;
			ucAktiva.BilanzPositionID = sachKonto == null ? 0 : sachKonto.Bilanz1;
			ucPassiva.BilanzPositionID = sachKonto == null ? 0 : sachKonto.Bilanz2;
			cbSaldoübernahme.Checked = sachKonto != null && sachKonto.Saldoübernahme;
			ucVortrag.Betrag = k == null ? 0 : k.Vortrag;
			ucSaldoAktPeriode.Betrag = k == null ? 0 : k.SaldoAktPeriode;
			ucSaldoAktuell.Betrag = k == null ? 0 : k.SaldoAktuell;
			ucSaldoVorJahr.Betrag = k == null ? 0 : k.SaldoVorJahr;
			// Open items are shown only for person accounts.
			ucOffenePosten.Betrag = personKonto == null ? 0 : personKonto.OffenePosten;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			// If another kind was shown, switching back fires the kind list's handler, which lists
			// the ledger accounts again.
			cobKontoArt.SelectedItem = KontoArt.Sachkonto;
			sachKonto = new SachKonto(user);
			sachKonto.Funktion = KontoFunktion.Normal;
			personKonto = null;
			MaskenLaden();
			Editiermodus(true);
			tbNummer.Focus();
		}

		protected override void Bearbeiten()
		{
			// Person accounts are never edited here: with no ledger account nothing happens.
			if (sachKonto == null)
				return;
			try
			{
				// A refusal comes as ApplicationException; its message is shown and the mask stays
				// read-only.
				sachKonto.QueryEditmode();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			sachKonto.SetModified();
			MaskenLaden();
			Editiermodus(true);
		}

		/// <summary>Takes the mask's values into the account and saves it; a number in use is refused.</summary>
		protected override bool Speichern()
		{
			// With no ledger account, for example while a person account is shown, there is
			// nothing to save, and true lets the caller go on.
			if (sachKonto == null)
				return true;
			if (!ValidateAllControls(tcKonto))
				return false;
			sachKonto.KontoNr = tbNummer.Value;
			sachKonto.Bezeichnung = tbBezeichnung.Text;
			sachKonto.Funktion = cobFunktion.SelectedItem as KontoFunktion;
			sachKonto.Steuerschlüssel = ucSteuerschlüssel.Steuerschlüssel;
			sachKonto.Sperre = cbSperre.Checked;
			sachKonto.OPKonto = cbOPKonto.Checked;
			sachKonto.Kassekonto = cbKassekonto.Checked;
			sachKonto.KSTRechnung = cbKST.Checked;
			sachKonto.UStVA = cbUStVA.Checked;
			// With no line chosen, line and column are stored as 0.
			sachKonto.UStZeile = ucUStVAZeile.Position == null ? 0 : ucUStVAZeile.Position.Zeile;
			sachKonto.UStSpalte = ucUStVAZeile.Position == null ? 0 : ucUStVAZeile.Position.Spalte;
			sachKonto.UStEPosition = ucUStEZeile.Position;
			sachKonto.GuV = ucGuV.GuVPositionID;
			sachKonto.BWA = ucBWA.PositionID;
			sachKonto.Bilanz1 = ucAktiva.BilanzPositionID;
			sachKonto.Bilanz2 = ucPassiva.BilanzPositionID;
			sachKonto.Saldoübernahme = cbSaldoübernahme.Checked;
			try
			{
				sachKonto.Save_and_LeaveEditmode();
				// Runs after the save, so sachKonto.ID is that of the stored row. For example,
				// with ustvaZeileID 12 and an empty picker, the row (account, 12) is deleted, none
				// is inserted and ustvaZeileID becomes 0; when both are equal nothing is written.
				int neueZeileID = ucUStVAZeile.Position == null ? 0 : ucUStVAZeile.Position.ID;
				if (neueZeileID != ustvaZeileID)
				{
					user.Datenbankverbindung.nonquery("DELETE FROM ustvakontozuordnung WHERE SkID=@SkID AND UStID=@UStID",
						new Parameter("SkID", sachKonto.ID), new Parameter("UStID", ustvaZeileID));
					if (DatensatzToolkit.IsValidID(neueZeileID))
						user.Datenbankverbindung.InsertValues("ustvakontozuordnung", new Parameter("UStID", neueZeileID), new Parameter("SkID", sachKonto.ID));
					ustvaZeileID = neueZeileID;
				}
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			// The list is searched again so that it shows the saved values.
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (sachKonto != null)
			{
				// IsNew is read before Reject, since the choice below depends on it.
				bool neu = sachKonto.IsNew;
				sachKonto.Reject();
				sachKonto.LeaveEditmode();
				// An existing account is loaded again by its ID, so the mask shows the stored
				// values rather than the discarded ones; a new one is dropped.
				sachKonto = neu ? null : new SachKonto(user, sachKonto.ID);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		/// <summary>Deletes the account; one with bookings stays, with its message.</summary>
		protected override void Löschen()
		{
			if (sachKonto == null)
				return;
			try
			{
				sachKonto.Delete();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			// Edit mode is left whether or not the row went; Deleted false means the account is
			// booked, and it stays shown.
			sachKonto.LeaveEditmode();
			if (!sachKonto.Deleted)
			{
				FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Das Konto kann nicht gelöscht werden, da es bereits bebucht ist."));
				return;
			}
			sachKonto = null;
			MaskenLaden();
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			SetEditable(tcKonto, an);
			// Must follow the tab's call: the balances group lies inside the tab and would
			// otherwise become editable too.
			SetEditable(gbSalden, false);
		}

		/// <summary>
		/// The labels and fields arrays are paired by index, each pair a row 28 pixels below the
		/// last, so the 16 rows end where the balances group starts, at y = 16 + 16*28 = 464.
		/// </summary>
		private void InitializeComponent(bool suche, string nummer)
		{
			ucSuchPanel = new KontoSuchPanel(KontoArt.Sachkonto, nummer, false, suche);
			cobKontoArt = new FenvitoComboBox();
			tcKonto = new FenvitoTabControl();
			tabKonto = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Konto"));
			tbNummer = new IntegerTextBox();
			tbBezeichnung = new FenvitoTextBox();
			cobFunktion = new FenvitoComboBox();
			ucSteuerschlüssel = new SteuerschlüsselPicker();
			cbSperre = new FenvitoCheckBox();
			cbOPKonto = new FenvitoCheckBox();
			cbKassekonto = new FenvitoCheckBox();
			cbKST = new FenvitoCheckBox();
			cbUStVA = new FenvitoCheckBox();
			ucUStVAZeile = new UStPositionPicker(UStPosition.PositionsTyp.Voranmeldung);
			ucUStEZeile = new UStPositionPicker(UStPosition.PositionsTyp.Erklärung);
			ucGuV = new GuVPicker();
			ucBWA = new BWAPicker();
			ucAktiva = new BilanzPicker();
			ucPassiva = new BilanzPicker();
			cbSaldoübernahme = new FenvitoCheckBox();
			gbSalden = new GroupBox();
			ucVortrag = new BetragAnzeigePicker();
			ucSaldoAktPeriode = new BetragAnzeigePicker();
			ucSaldoAktuell = new BetragAnzeigePicker();
			ucSaldoVorJahr = new BetragAnzeigePicker();
			ucOffenePosten = new BetragAnzeigePicker();
			SuspendLayout();
			cobKontoArt.DropDownStyle = ComboBoxStyle.DropDownList;
			cobKontoArt.Items.AddRange(new object[] { KontoArt.Sachkonto, KontoArt.Kunde, KontoArt.Lieferant });
			cobKontoArt.SetBounds(0, 56, 400, 21);
			ucSuchPanel.OPListView.Visible = false;
			ucSuchPanel.SetBounds(0, 80, 400, 636);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			cobFunktion.DropDownStyle = ComboBoxStyle.DropDownList;
			cobFunktion.Items.AddRange(KontoFunktion.GetValues());
			ucSteuerschlüssel.NullZulässig = true;
			ucAktiva.Seite = BilanzSeite.Aktiva;
			ucPassiva.Seite = BilanzSeite.Passiva;
			tcKonto.SetBounds(400, 56, 392, 660);
			tcKonto.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcKonto.Controls.Add(tabKonto);
			string[] beschriftungen = { "Nummer", "Bezeichnung", "Funktion", "Steuerschlüssel", "Gesperrt", "OP-Konto",
				"Kassenkonto", "Kostenrechnung", "UStVA", "UStVA-Zeile", "USt-Erklärung", "GuV", "BWA", "Bilanz Aktiva", "Bilanz Passiva",
				"Saldenübernahme" };
			Control[] felder = { tbNummer, tbBezeichnung, cobFunktion, ucSteuerschlüssel, cbSperre, cbOPKonto,
				cbKassekonto, cbKST, cbUStVA, ucUStVAZeile, ucUStEZeile, ucGuV, ucBWA, ucAktiva, ucPassiva, cbSaldoübernahme };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 28, 110, 21);
				felder[i].SetBounds(120, 16 + i * 28, 250, 21);
				tabKonto.Controls.Add(label);
				tabKonto.Controls.Add(felder[i]);
			}
			gbSalden.Text = Fenvito.Globalization.Sprachtools.Translate("Salden");
			gbSalden.SetBounds(8, 16 + felder.Length * 28, 362, 160);
			string[] salden = { "Vortrag", "Aktuelle Periode", "Aktuelles Jahr", "Vorjahr", "Offene Posten" };
			Control[] beträge = { ucVortrag, ucSaldoAktPeriode, ucSaldoAktuell, ucSaldoVorJahr, ucOffenePosten };
			for (int i = 0; i < beträge.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(salden[i]);
				label.SetBounds(8, 20 + i * 27, 130, 21);
				beträge[i].SetBounds(150, 20 + i * 27, 150, 21);
				gbSalden.Controls.Add(label);
				gbSalden.Controls.Add(beträge[i]);
			}
			tabKonto.Controls.Add(gbSalden);
			ClientSize = new System.Drawing.Size(792, 756);
			Controls.Add(tcKonto);
			Controls.Add(ucSuchPanel);
			Controls.Add(cobKontoArt);
			Name = "SachKontoFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("Sachkonten");
			ResumeLayout(false);
		}
	}
}
