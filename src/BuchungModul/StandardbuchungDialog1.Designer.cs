using System;
using System.Drawing;
using System.Windows.Forms;
using FiBuModul;
using WindowsControlLibrary;

namespace BuchungModul
{
	// Designer part of the posting dialog, which the first commit lacks: its fields, controls,
	// constructors and the members its two code files call (StandardbuchungDialog1.cs,
	// StandardbuchungDialog1BW.cs). The postings themselves are Standardbuchung's.
	public partial class StandardbuchungDialog1 : WindowsControlLibrary.FenvitoBaseForm
	{
		/// <summary>The entry being edited in the open dialog (set in StandardbuchungDialog1.cs).</summary>
		private static Standardbuchung statBuchung;

		private System.ComponentModel.IContainer components;
		private Standardbuchung aktBuchung;
		private Sitzung aktSitzung;
		private OffenePosten aktOP;
		private OffenePosten tmpOP;
		private FiBuParameter fibuParameter;
		private Herkunft herkunftBuchung = Herkunft.StandardBuchung;
		private RestbetragDialogResult opBuchungDialogResult = RestbetragDialogResult.Keine;
		private bool inserting;
		private bool kSTBuchenDialogAufgerufen;
		private decimal opBetrag;
		private decimal skonto;
		private int originalHeight;
		private bool valuta;

		private ToolBarButton buOhneOP, buSkonto, buAufteilen, buValuta, buStBuchen, buOPBuchen, buSitzungEnde;
		/// <summary>The down payment against a pro-forma invoice (open-item tab).</summary>
		private ToolBarButton buAnzahlung;
		private Button buErweiternOP;
		private ErrorProvider errorProvider1;
		private FenvitoTabControl tcFormular;
		private TabPage tabStandard, tabOP;
		private GroupBox gbBuchung, gbKontoSoll, gbKontoHaben, gbEingabe, gbOPInfo, gbPersKonto, gbSachkonto;
		private BuchungSuchPanel1 ucSuchPanel;
		private OffenePostenSuchPanel opSuchPanel;
		private SitzungPicker ucSitzung1, ucSitzung2;
		private KontoPicker ucKontoSoll, ucKontoHaben, ucPersKonto, ucSachkonto;
		private SteuerschlüsselPicker ucStSchl1;
		private BelegeModul.BelegPicker ucProforma;
		private FenvitoCheckBox cbPeriodischbuchen;
		private FenvitoComboBox cobBuchText, cobBuText, cobZahlungsart;
		private EditableComboBox cobDatevSchlüssel, cobWährung, cobWährungOP;
		private FenvitoDatePicker tbBelegdatum, dateBeleg, dateFällig;
		private FenvitoLabel laWährung, laWährungOP, laWährungBez1, laWährungBez2;
		private DecimalTextBox tbBetrag, tbSteuer, tbKurs, tbKursOP, tbZahlungsbetrag, tbSkonto;
		private FenvitoTextBox tbBelegNr1, tbBelegNr2, tbBeleg1, tbBeleg2, tbBearbeiter, tbBearbeiterOP;
		private FenvitoTextBox tbAnzeigeKontoSoll, tbKontoSollBezeichnung, tbSoKontoArt;
		private FenvitoTextBox tbAnzeigeKontoHaben, tbKontoHabenBezeichnung, tbHaKontoArt;
		private FenvitoTextBox tbAnzeigePersKonto, tbPersKontoBezeichnung, tbPersKontoArt;
		private FenvitoTextBox tbAnzeigeSachKonto, tbSachKontoBezeichnung, tbSachKontoArt;
		private DecimalTextBox tbSoVorjHaben, tbSoVorjSoll, tbSoAktJHaben, tbSoAktJSoll;
		private DecimalTextBox tbHaVorjHaben, tbHaVorjSoll, tbHaAktJHaben, tbHaAktJSoll;
		private DecimalTextBox tbPSollVorj, tbPHabenVorj, tbPSoll, tbPHaben;
		private DecimalTextBox tbSSollVorj, tbSHabenVorj, tbSSoll, tbSHaben;
		private BetragAnzeigePicker tbSoVorjSald, tbSoVorjVortrag, tbSoAktJSaldo, tbSoAktJVortrag;
		private BetragAnzeigePicker tbHaVorjSaldo, tbHaVorjVortrag, tbHaAktJSaldo, tbHaAktJVortrag;
		private BetragAnzeigePicker tbPSaldoVorj, tbPVortragVorj, tbPSaldo, tbPVortrag;
		private BetragAnzeigePicker tbSSaldoVorj, tbSVortragVorj, tbSSaldo, tbSVortrag, tbRestbetrag;

		public StandardbuchungDialog1(Benutzerverwaltung.User user)
			: base(user, CallaTia.LizenzTyp.RW)
		{
			Einrichten();
		}

		/// <summary>The dialog's set-up after the licence check: its controls, pickers, lists and tool bar, the empty mask.</summary>
		private void Einrichten()
		{
			InitializeComponent();
			foreach (BasePicker picker in new BasePicker[] { ucSitzung1, ucSitzung2, ucKontoSoll, ucKontoHaben, ucPersKonto, ucSachkonto, ucStSchl1, ucProforma })
				picker.User = user;
			// the account pickers offer the account kinds, which the number typed is read as
			foreach (KontoPicker picker in new KontoPicker[] { ucKontoSoll, ucKontoHaben, ucPersKonto, ucSachkonto })
				picker.SetKontoArt();
			fibuParameter = FiBuParameter.GetFibuParameter(user);
			cobWährung.SetContent("Währung", dbConn, "waehrung", "WaehrungID", "aWKZ");
			cobWährungOP.SetContent("Währung", dbConn, "waehrung", "WaehrungID", "aWKZ");
			cobDatevSchlüssel.SetContent("Datev-Schlüssel", dbConn, "steuerschluessel", "Datev", "aBezeichnung", "WHERE Datev IS NOT NULL");
			cobZahlungsart.Items.AddRange(new object[] { "Zahlung", "Gutschrift" });
			opSuchPanel.DataBase = dbConn;
			InitFenvitoBaseClass(ucSuchPanel, tcFormular, false);
			ChangedHandlerInstallieren(tcFormular);
			LoadDefaultButtons();
			toolBar.Buttons.Insert(toolBar.Buttons.IndexOf(buValuta) + 1, buAnzahlung);
			toolBar.ButtonClick += delegate(object sender, ToolBarButtonClickEventArgs e) { if (e.Button == buAnzahlung) AnzahlungBuchen(); };
			MaskenLaden();
			UpdateButtons();
		}

		/// <summary>The dialog for a posting of the origin (the main menu's open-item posting opens it on the open-item tab); the entry is optional.</summary>
		public StandardbuchungDialog1(Benutzerverwaltung.User user, WindowsControlLibrary.Herkunft herkunft, Standardbuchung buchung)
			: this(user)
		{
			herkunftBuchung = herkunft;
			if (herkunft == Herkunft.Manuell)
				tcFormular.SelectedTab = tabOP;
			if (buchung != null)
			{
				aktBuchung = buchung;
				statBuchung = buchung;
				MaskenLaden();
				UpdateButtons();
			}
		}

		protected override IDatensatz Datensatz
		{
			get { return aktBuchung; }
		}

		/// <summary>
		/// Marks (true) the empty account fields in the control, or clears their marks (false); only
		/// they are marked (Mono's error provider takes no mark on a tab page).
		/// </summary>
		private void FelderMarkieren(Control control, bool markieren)
		{
			string pflicht = Fenvito.Globalization.Sprachtools.Translate("Bitte geben Sie einen Wert ein.");
			foreach (KontoPicker picker in new[] { ucKontoSoll, ucKontoHaben, ucPersKonto, ucSachkonto })
				if (control.Contains(picker))
					errorProvider1.SetError(picker, markieren && picker.Konto == null ? pflicht : "");
		}

		/// <summary>No open item is chosen: the item fields and amounts are emptied.</summary>
		private void KeinOPAusgewählt()
		{
			aktOP = null;
			opBetrag = 0;
			skonto = 0;
			LeereMaskeLaden(gbOPInfo);
			tbSkonto.Value = 0;
			if (aktBuchung != null)
				aktBuchung.OPs.Clear();
			RestbetragAusrechnen();
		}

		/// <summary>What stays open of the chosen items after the payment and the discount.</summary>
		private void RestbetragAusrechnen()
		{
			tbRestbetrag.Betrag = Math.Abs(opBetrag) - Math.Abs(tbSkonto.Value) - Math.Abs(tbZahlungsbetrag.Value);
		}

		/// <summary>A session was chosen in one of the two session fields (null: the open-item tab's): the entry and the list follow it.</summary>
		private void SitzungAusgewählt2(object sender, EventArgs e)
		{
			SitzungPicker picker = sender as SitzungPicker ?? ucSitzung2;
			aktSitzung = picker.Sitzung;
			if (aktSitzung == null)
				return;
			if (aktBuchung != null)
				aktBuchung.SitzungID = aktSitzung.ID;
			ucSuchPanel.SitzungID = aktSitzung.ID;
			ucSuchPanel.SucheBeginnen();
			// the search empties the lines: those of the stored entry shown are read again
			if (aktBuchung != null && !aktBuchung.IsNew)
				ucSuchPanel.BuchungsnachweisFüllen(aktBuchung.ID);
		}

		/// <summary>The choice in the open-item list changed: the single item (or the several items) fill the payment fields.</summary>
		private void OPListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading || aktBuchung == null)
				return;
			if (opSuchPanel.OPListView.SelectedItems.Count == 0)
				KeinOPAusgewählt();
			else
			{
				aktOP = new OffenePosten(user, (int)opSuchPanel.OPListView.SelectedItems[0].Tag);
				MaskenLaden(aktOP);
				tbSkonto.Protected = opSuchPanel.OPListView.SelectedItems.Count != 1;
			}
			UpdateButtons();
		}

		private void BuchungListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (inserting || ucSuchPanel.BuchungListView.SelectedItems.Count != 1)
				return;
			int id = Convert.ToInt32(ucSuchPanel.BuchungListView.SelectedItems[0].Tag);
			if (!DatensatzToolkit.IsValidID(id) || !Speicherabfrage())
				return;
			// as NeuBuchung: the entry shown leaves its edit lock before it is replaced
			if (aktBuchung != null)
				aktBuchung.LeaveEditmode();
			aktBuchung = new Standardbuchung(user, id);
			statBuchung = aktBuchung;
			tcFormular.SelectedTab = tabStandard;
			MaskenLaden();
			Editiermodus(false);
		}

		private void tbBetrag_Validated(object sender, EventArgs e)
		{
			// as dateBeleg_Validated: a stored entry keeps its posting, so the locked field left changes nothing
			if (aktBuchung == null || !aktBuchung.IsNew || isLoading)
				return;
			aktBuchung.AktStSchl = ucStSchl1.Steuerschlüssel ?? new Steuerschlüssel(user, 0);
			tbSteuer.Value = aktBuchung.SteuernErmitteln(tbBetrag.Value);
			buStBuchen.Enabled = tbBetrag.Value != 0;
			// a new entry is booked (Buchen-F2) once it has an amount, as UpdateButtons expects of this check
			buSpeichern.Enabled = buStBuchen.Enabled;
			buAufteilen.Enabled = tbBetrag.Value != 0;
			buValuta.Enabled = tbBetrag.Value != 0;
		}

		private void tbZahlungsbetrag_Validated(object sender, EventArgs e)
		{
			if (aktBuchung == null || !aktBuchung.IsNew || isLoading)
				return;
			if (aktOP != null)
				MaskenLaden(aktOP);
			else
				RestbetragAusrechnen();
			UpdateButtons();
		}

		private void KontoPicker_AuswahlGeändert(object sender, EventArgs e)
		{
			if (aktBuchung == null || isLoading)
				return;
			if (sender == ucKontoSoll || sender == ucKontoHaben)
			{
				aktBuchung.KontoSoll = ucKontoSoll.Konto;
				aktBuchung.KontoHaben = ucKontoHaben.Konto;
				MaskeLadenKontoSoll();
				MaskeLadenKontoHaben();
			}
			else if (sender == ucPersKonto)
			{
				MaskeLadenPersKonto();
				opSuchPanel.Konto = ucPersKonto.Konto;
				opSuchPanel.SucheBeginnen();
				KeinOPAusgewählt();
			}
			else
				MaskeLadenSachKonto();
		}

		/// <summary>Shows the open-item list over the whole tab, or back at its own height.</summary>
		private void buErweiternOP_Click(object sender, EventArgs e)
		{
			bool erweitern = buErweiternOP.ImageIndex != 1;
			gbEingabe.Visible = !erweitern;
			opSuchPanel.Height = erweitern ? tabOP.ClientSize.Height - gbPersKonto.Height : originalHeight;
			buErweiternOP.ImageIndex = erweitern ? 1 : 0;
			buErweiternOP.Text = erweitern ? "▼" : "▲";
		}

		/// <summary>The entry of the shown tab, taken from the mask and posted (standard tab: the two accounts; open-item tab: the payment against the chosen items).</summary>
		private bool Verbuchen()
		{
			if (!SitzungÜbernehmen())
				return false;
			if (tcFormular.SelectedTab == tabStandard)
				return StandardMaskeÜbernehmen() && aktBuchung.StandardBuchungVerbuchen();

			// A payment of a customer, or a credit note to a supplier, goes from the person account
			// to the ledger account; the other way round it goes to the person account.
			bool zumSachkonto = (ucPersKonto.Konto.KontoArt == KontoArt.Kunde) == (cobZahlungsart.SelectedIndex == 0);
			aktBuchung.KontoSoll = zumSachkonto ? ucSachkonto.Konto : ucPersKonto.Konto;
			aktBuchung.KontoHaben = zumSachkonto ? ucPersKonto.Konto : ucSachkonto.Konto;
			aktBuchung.AktStSchl = new Steuerschlüssel(user, 0);
			aktBuchung.Herkunft = Herkunft.StandardBuchung;
			aktBuchung.Betrag = aktBuchung.WertEingeben(Math.Abs(tbZahlungsbetrag.Value));
			aktBuchung.SkontoEin = tbSkonto.Value != 0;
			aktBuchung.SkontoBetrag = aktBuchung.WertEingeben(Math.Abs(tbSkonto.Value));
			aktBuchung.Belegdatum = dateBeleg.Value;
			aktBuchung.Belegnummer1 = tbBeleg1.Text;
			aktBuchung.Belegnummer2 = tbBeleg2.Text;
			aktBuchung.BuchungText = cobBuText.Text;
			if (opBuchungDialogResult == RestbetragDialogResult.Keine)
				opBuchungDialogResult = tbRestbetrag.Betrag == 0 ? RestbetragDialogResult.OKStandard : RestbetragDialogResult.UnbezahltNetto;
			// As the offsetting dialog does: a payment is a direct debit, a credit note a transfer;
			// the rest keeps the sign of the items (negative for a customer's).
			ZahlungsArt zahlungsart = tbZahlungsbetrag.Value == 0 ? ZahlungsArt.Kein : cobZahlungsart.SelectedIndex == 1 ? ZahlungsArt.Überweisung : ZahlungsArt.Lastschrift;
			decimal rest = aktBuchung.WertEingeben(opBetrag < 0 ? -tbRestbetrag.Betrag : tbRestbetrag.Betrag);
			return aktBuchung.OPBuchung(opBuchungDialogResult, zahlungsart, rest, tbRestbetrag.Betrag == 0);
		}

		/// <summary>The entry goes into the chosen session and its period (none chosen: false).</summary>
		private bool SitzungÜbernehmen()
		{
			if (aktSitzung == null)
			{
				FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Es muss zuerst eine neue Sitzung generiert werden!"));
				return false;
			}
			aktBuchung.AktPeriode = aktSitzung.AktPeriode;
			aktBuchung.SitzungID = aktSitzung.ID;
			aktBuchung.BuchungDatum = valuta ? tbBelegdatum.Value : dbConn.GetDateTime();
			return true;
		}

		/// <summary>
		/// The standard tab's entry taken into the booking; a periodic one asks for its repetitions
		/// and terms (PeriodischVBDialog; cancelled: false).
		/// </summary>
		private bool StandardMaskeÜbernehmen()
		{
			aktBuchung.KontoSoll = ucKontoSoll.Konto;
			aktBuchung.KontoHaben = ucKontoHaben.Konto;
			aktBuchung.AktStSchl = ucStSchl1.Steuerschlüssel ?? new Steuerschlüssel(user, 0);
			aktBuchung.Betrag = aktBuchung.WertEingeben(tbBetrag.Value);
			aktBuchung.Belegdatum = tbBelegdatum.Value;
			aktBuchung.Belegnummer1 = tbBelegNr1.Text;
			aktBuchung.Belegnummer2 = tbBelegNr2.Text;
			aktBuchung.BuchungText = cobBuchText.Text;
			aktBuchung.DatevSchl = cobDatevSchlüssel.GetSelectedValueDBKey();
			aktBuchung.PeriodischVerbuchen = cbPeriodischbuchen.Checked;
			if (!aktBuchung.PeriodischVerbuchen || aktBuchung.KontoSoll == null || aktBuchung.KontoHaben == null)
				return true;
			using (PeriodischVBDialog dlg = new PeriodischVBDialog(user, aktBuchung))
			{
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return false;
				aktBuchung.AnzWiederholungen = dlg.AnzRaten;
				aktBuchung.DatumletzteBuchung = dlg.DatumEnde;
				aktBuchung.OhneEndZeitpunkt = dlg.Wiederholung;
				aktBuchung.WiederkehrendeZBEDID = dlg.Zahlungsbedingung == null ? -1 : dlg.Zahlungsbedingung.ID;
				aktBuchung.ZahlungsArt = dlg.Zahlungsart;
			}
			return true;
		}

		/// <summary>A new entry is posted (F2); a stored one keeps its date, text and document numbers.</summary>
		protected override bool Speichern()
		{
			if (!editiermodus || aktBuchung == null)
				return true;
			try
			{
				if (aktBuchung.IsNew)
				{
					if (!ValidateAllControls(tcFormular.SelectedTab) || !Verbuchen())
						return false;
					// the posted entry read again, as AnzahlungBuchen does: only a loaded one can be edited or deleted
					aktBuchung = statBuchung = new Standardbuchung(user, aktBuchung.ID);
					UpdateListViewNeu();
				}
				else
				{
					aktBuchung.Belegdatum = tbBelegdatum.Value;
					aktBuchung.BuchungText = cobBuchText.Text;
					aktBuchung.Belegnummer1 = tbBelegNr1.Text;
					aktBuchung.Belegnummer2 = tbBelegNr2.Text;
					aktBuchung.Save();
					UpdateListView();
				}
				opBuchungDialogResult = RestbetragDialogResult.Keine;
				BearbeitenVerlassen(true);
				MaskenLaden();
				return true;
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
		}

		protected override void Verwerfen()
		{
			if (aktBuchung == null)
				return;
			bool neu = aktBuchung.IsNew;
			aktBuchung.Reject();
			aktBuchung.LeaveEditmode();
			if (neu)
			{
				ListViewItem item = ucSuchPanel.BuchungListView.FindByTag(0);
				if (item != null)
					item.Remove();
				aktBuchung = null;
				statBuchung = null;
			}
			else
				aktBuchung = statBuchung = new Standardbuchung(user, aktBuchung.ID);
			opBuchungDialogResult = RestbetragDialogResult.Keine;
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void Bearbeiten()
		{
			if (!buBearbeiten.Enabled || aktBuchung == null || !aktBuchung.QueryEditmode())
				return;
			Editiermodus(true);
			// a posted entry keeps its posting: only the fields that Speichern stores of it are opened
			SetEditable(tcFormular, false);
			foreach (Control feld in new Control[] { tbBelegdatum, tbBelegNr1, tbBelegNr2, cobBuchText })
				SetEditable(feld, true);
		}

		protected override void Löschen()
		{
			if (aktBuchung == null || aktBuchung.IsNew)
				return;
			try
			{
				aktBuchung.Delete();
				ListViewItem item = ucSuchPanel.BuchungListView.FindByTag(aktBuchung.ID);
				if (item != null)
					item.Remove();
				ucSuchPanel.Buchungnachweis.Items.Clear();
				aktBuchung = null;
				statBuchung = null;
				MaskenLaden();
				UpdateButtons();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>F8: a new entry the ledger set-up lets split (AufteilenBuchen) is posted with the lines entered in the split window (AufteilenDialog).</summary>
		private void Aufteilen()
		{
			if (aktBuchung == null || !aktBuchung.IsNew || ucKontoSoll.Konto == null || ucKontoHaben.Konto == null)
				return;
			AufteilenBuchen aufteilen = new AufteilenBuchen(aktBuchung, ucKontoSoll.Konto, ucKontoHaben.Konto);
			if (!aufteilen.AufteilenPrüfen(fibuParameter))
			{
				FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Diese Buchung kann nicht aufgeteilt werden!"));
				return;
			}
			if (!ValidateAllControls(tabStandard) || !SitzungÜbernehmen() || !StandardMaskeÜbernehmen())
				return;
			using (AufteilenDialog dlg = new AufteilenDialog(user, aufteilen))
			{
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
			}
			aktBuchung = statBuchung = new Standardbuchung(user, aktBuchung.ID);
			UpdateListViewNeu();
			Editiermodus(false);
			MaskenLaden();
		}

		/// <summary>
		/// The down payment against a pro-forma invoice of the open-item tab's person account
		/// (ProformaAnzahlungDialog picks the document and its tax key), from or to the tab's ledger
		/// account: the header, the person account's open item, then the lines of
		/// Standardbuchung.VerstAnzahlungBuchen, in one transaction.
		/// </summary>
		private void AnzahlungBuchen()
		{
			if (aktBuchung == null || !aktBuchung.IsNew || tcFormular.SelectedTab != tabOP || ucPersKonto.Konto == null || ucSachkonto.Konto == null)
				return;
			using (ProformaAnzahlungDialog dlg = new ProformaAnzahlungDialog(user, ucPersKonto.Konto))
			{
				if (dlg.ShowDialog(this) != DialogResult.OK || dlg.Beleg == null || !SitzungÜbernehmen())
					return;
				bool lieferant = ucPersKonto.Konto.KontoArt == KontoArt.Lieferant;
				aktBuchung.KontoSoll = lieferant ? ucPersKonto.Konto : ucSachkonto.Konto;
				aktBuchung.KontoHaben = lieferant ? ucSachkonto.Konto : ucPersKonto.Konto;
				aktBuchung.AktStSchl = dlg.Steuerschlüssel ?? new Steuerschlüssel(user, 0);
				aktBuchung.Betrag = dlg.Beleg.ProformarechnungBetrag;
				aktBuchung.UrBelegID = dlg.Beleg.ID;
				aktBuchung.Belegdatum = dateBeleg.Value;
				aktBuchung.Belegnummer1 = dlg.Beleg.BelegNummer.ToString();
				aktBuchung.BuchungText = cobBuText.Text;
			}
			try
			{
				dbConn.BeginTransaction();
				aktBuchung.BuchungVerbuchen();
				aktBuchung.OPVerbuchen();
				aktBuchung.VerstAnzahlungBuchen();
				dbConn.Commit();
			}
			catch (ApplicationException ex)
			{
				dbConn.Rollback();
				FenvitoEvents.Notification(ex);
				return;
			}
			aktBuchung = new Standardbuchung(user, aktBuchung.ID);
			statBuchung = aktBuchung;
			UpdateListViewNeu();
			Editiermodus(false);
			MaskenLaden();
		}

		/// <summary>F5: the entry is posted with its document date as the posting date (value date).</summary>
		private void ValutaBuchen()
		{
			if (aktBuchung == null || !aktBuchung.IsNew || tbBelegdatum.FenvitoValue == null)
				return;
			valuta = true;
			try
			{
				Speichern();
			}
			finally
			{
				valuta = false;
			}
		}

		/// <summary>F9: the payment is posted without chosen open items: it makes its own open item, paid at once.</summary>
		private void ZahlungOhneOP()
		{
			if (aktBuchung == null || !aktBuchung.IsNew || tcFormular.SelectedTab != tabOP)
				return;
			opSuchPanel.OPListView.SelectedItems.Clear();
			KeinOPAusgewählt();
			opBuchungDialogResult = RestbetragDialogResult.UnbezahltBrutto;
			if (!Speichern())
				opBuchungDialogResult = RestbetragDialogResult.Keine;
		}

		/// <summary>F12: the discount of the chosen item is taken off or put back.</summary>
		private void SkontoEinAus()
		{
			if (aktOP == null)
				return;
			tbSkonto.Value = tbSkonto.Value != 0 ? 0 : skonto;
			RestbetragAusrechnen();
		}

		private static T Feld<T>(Control parent, int x, int y, int breite) where T : Control, new()
		{
			T c = new T();
			c.Location = new Point(x, y);
			// one line high: a picker (a user control) would keep its default height of 150, over the fields below
			c.Size = new Size(breite, 23);
			parent.Controls.Add(c);
			return c;
		}

		private static void Beschriftung(Control parent, string text, int x, int y)
		{
			parent.Controls.Add(new FenvitoLabel { Text = text, Location = new Point(x, y + 3), AutoSize = true });
		}

		private static GroupBox Gruppe(Control parent, string text, int x, int y, int breite, int höhe)
		{
			GroupBox gb = new GroupBox { Text = text, Location = new Point(x, y), Size = new Size(breite, höhe) };
			parent.Controls.Add(gb);
			return gb;
		}

		/// <summary>A field that only shows what the program puts there: locked, and left so by the edit mode.</summary>
		private static void Anzeige(FenvitoTextBox feld)
		{
			feld.Protected = true;
			feld.ProtectedSperre = true;
		}

		/// <summary>The account group: picker, number, name, kind, and the year's and last year's figures.</summary>
		private KontoPicker KontoGruppe(GroupBox gb, out FenvitoTextBox nummer, out FenvitoTextBox bezeichnung, out FenvitoTextBox art,
			out DecimalTextBox sollVj, out DecimalTextBox habenVj, out BetragAnzeigePicker saldoVj, out BetragAnzeigePicker vortragVj,
			out DecimalTextBox soll, out DecimalTextBox haben, out BetragAnzeigePicker saldo, out BetragAnzeigePicker vortrag)
		{
			KontoPicker picker = Feld<KontoPicker>(gb, 8, 18, 300);
			picker.AuswahlGeändert += KontoPicker_AuswahlGeändert;
			nummer = Feld<FenvitoTextBox>(gb, 8, 46, 70);
			bezeichnung = Feld<FenvitoTextBox>(gb, 82, 46, 180);
			art = Feld<FenvitoTextBox>(gb, 266, 46, 80);
			Beschriftung(gb, "Vorjahr", 8, 74);
			sollVj = Feld<DecimalTextBox>(gb, 70, 74, 70);
			habenVj = Feld<DecimalTextBox>(gb, 144, 74, 70);
			saldoVj = Feld<BetragAnzeigePicker>(gb, 218, 74, 70);
			vortragVj = Feld<BetragAnzeigePicker>(gb, 292, 74, 70);
			Beschriftung(gb, "Jahr", 8, 100);
			soll = Feld<DecimalTextBox>(gb, 70, 100, 70);
			haben = Feld<DecimalTextBox>(gb, 144, 100, 70);
			saldo = Feld<BetragAnzeigePicker>(gb, 218, 100, 70);
			vortrag = Feld<BetragAnzeigePicker>(gb, 292, 100, 70);
			foreach (FenvitoTextBox c in new FenvitoTextBox[] { nummer, bezeichnung, art, sollVj, habenVj, soll, haben })
				Anzeige(c);
			return picker;
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			errorProvider1 = new ErrorProvider(components);
			SuspendLayout();

			buOhneOP = new ToolBarButton("Ohne OP") { ToolTipText = "Zahlung ohne Offenen Posten buchen - F9" };
			buSkonto = new ToolBarButton("Skonto") { ToolTipText = "Skonto ein-/ausblenden - F12" };
			buAufteilen = new ToolBarButton("Aufteilen") { ToolTipText = "Buchung aufteilen - F8" };
			buValuta = new ToolBarButton("Valuta") { ToolTipText = "Valuta buchen - F5" };
			buAnzahlung = new ToolBarButton("Anzahlung") { ToolTipText = "Anzahlung zur Proformarechnung buchen" };
			buStBuchen = new ToolBarButton("Buchen");
			buOPBuchen = new ToolBarButton("OP buchen");
			buSitzungEnde = new ToolBarButton("Sitzungsende");

			ucSuchPanel = new BuchungSuchPanel1 { Dock = DockStyle.Left, Width = 380 };
			ucSuchPanel.BuchungListView.SelectedIndexChanged += BuchungListView_SelectedIndexChanged;
			tcFormular = new FenvitoTabControl { Dock = DockStyle.Fill };
			tabStandard = new TabPage("Standardbuchung");
			tabOP = new TabPage("OP-Buchung");
			tcFormular.TabPages.AddRange(new[] { tabStandard, tabOP });

			// Standard tab: entry fields, then the Soll and Haben accounts.
			gbBuchung = Gruppe(tabStandard, "Buchung", 4, 4, 760, 140);
			Beschriftung(gbBuchung, "Sitzung", 8, 18);
			ucSitzung1 = Feld<SitzungPicker>(gbBuchung, 90, 18, 220);
			ucSitzung1.AuswahlGeändert += SitzungAusgewählt2;
			Beschriftung(gbBuchung, "Belegdatum", 320, 18);
			tbBelegdatum = Feld<FenvitoDatePicker>(gbBuchung, 400, 18, 110);
			Beschriftung(gbBuchung, "Beleg-Nr.", 8, 46);
			tbBelegNr1 = Feld<FenvitoTextBox>(gbBuchung, 90, 46, 100);
			tbBelegNr2 = Feld<FenvitoTextBox>(gbBuchung, 194, 46, 100);
			Beschriftung(gbBuchung, "Betrag", 320, 46);
			tbBetrag = Feld<DecimalTextBox>(gbBuchung, 400, 46, 110);
			tbBetrag.Validated += tbBetrag_Validated;
			Beschriftung(gbBuchung, "St.-Schl.", 520, 46);
			ucStSchl1 = Feld<SteuerschlüsselPicker>(gbBuchung, 580, 46, 170);
			// a posting without tax holds the null key (MaskenLaden shows it)
			ucStSchl1.NullZulässig = true;
			Beschriftung(gbBuchung, "Steuer", 520, 74);
			tbSteuer = Feld<DecimalTextBox>(gbBuchung, 580, 74, 110);
			Anzeige(tbSteuer);
			Beschriftung(gbBuchung, "Text", 8, 74);
			cobBuchText = Feld<FenvitoComboBox>(gbBuchung, 90, 74, 420);
			Beschriftung(gbBuchung, "Datev", 8, 102);
			cobDatevSchlüssel = Feld<EditableComboBox>(gbBuchung, 90, 102, 140);
			cobDatevSchlüssel.SelectedIndexChanged += cobDatevSchlüssel_SelectedIndexChanged;
			cbPeriodischbuchen = Feld<FenvitoCheckBox>(gbBuchung, 240, 102, 130);
			cbPeriodischbuchen.Text = "periodisch buchen";
			laWährung = Feld<FenvitoLabel>(gbBuchung, 380, 105, 50);
			laWährung.Text = "Währung";
			cobWährung = Feld<EditableComboBox>(gbBuchung, 432, 102, 70);
			tbKurs = Feld<DecimalTextBox>(gbBuchung, 506, 102, 70);
			laWährungBez1 = Feld<FenvitoLabel>(gbBuchung, 580, 105, 40);
			tbBearbeiter = Feld<FenvitoTextBox>(gbBuchung, 624, 102, 126);
			Anzeige(tbBearbeiter);
			gbKontoSoll = Gruppe(tabStandard, "Soll", 4, 148, 378, 130);
			ucKontoSoll = KontoGruppe(gbKontoSoll, out tbAnzeigeKontoSoll, out tbKontoSollBezeichnung, out tbSoKontoArt,
				out tbSoVorjSoll, out tbSoVorjHaben, out tbSoVorjSald, out tbSoVorjVortrag,
				out tbSoAktJSoll, out tbSoAktJHaben, out tbSoAktJSaldo, out tbSoAktJVortrag);
			gbKontoHaben = Gruppe(tabStandard, "Haben", 386, 148, 378, 130);
			ucKontoHaben = KontoGruppe(gbKontoHaben, out tbAnzeigeKontoHaben, out tbKontoHabenBezeichnung, out tbHaKontoArt,
				out tbHaVorjSoll, out tbHaVorjHaben, out tbHaVorjSaldo, out tbHaVorjVortrag,
				out tbHaAktJSoll, out tbHaAktJHaben, out tbHaAktJSaldo, out tbHaAktJVortrag);

			// Open-item tab: payment fields, the chosen item, the two accounts and the item list.
			gbEingabe = Gruppe(tabOP, "Zahlung", 4, 4, 760, 112);
			Beschriftung(gbEingabe, "Sitzung", 8, 18);
			ucSitzung2 = Feld<SitzungPicker>(gbEingabe, 90, 18, 220);
			ucSitzung2.AuswahlGeändert += SitzungAusgewählt2;
			Beschriftung(gbEingabe, "Belegdatum", 320, 18);
			dateBeleg = Feld<FenvitoDatePicker>(gbEingabe, 400, 18, 110);
			dateBeleg.Validated += dateBeleg_Validated;
			cobZahlungsart = Feld<FenvitoComboBox>(gbEingabe, 520, 18, 110);
			cobZahlungsart.DropDownStyle = ComboBoxStyle.DropDownList;
			Beschriftung(gbEingabe, "Zahlbetrag", 8, 46);
			tbZahlungsbetrag = Feld<DecimalTextBox>(gbEingabe, 90, 46, 110);
			tbZahlungsbetrag.Validated += tbZahlungsbetrag_Validated;
			Beschriftung(gbEingabe, "Skonto", 210, 46);
			tbSkonto = Feld<DecimalTextBox>(gbEingabe, 260, 46, 90);
			tbSkonto.Validated += (s, e) => { if (aktBuchung != null && aktBuchung.IsNew) RestbetragAusrechnen(); };
			Beschriftung(gbEingabe, "Rest", 360, 46);
			tbRestbetrag = Feld<BetragAnzeigePicker>(gbEingabe, 400, 46, 110);
			laWährungOP = Feld<FenvitoLabel>(gbEingabe, 520, 49, 50);
			laWährungOP.Text = "Währung";
			cobWährungOP = Feld<EditableComboBox>(gbEingabe, 572, 46, 70);
			tbKursOP = Feld<DecimalTextBox>(gbEingabe, 646, 46, 60);
			tbKursOP.Validated += tbKursOP_Validated;
			laWährungBez2 = Feld<FenvitoLabel>(gbEingabe, 710, 49, 40);
			Beschriftung(gbEingabe, "Text", 8, 74);
			cobBuText = Feld<FenvitoComboBox>(gbEingabe, 90, 74, 420);
			tbBearbeiterOP = Feld<FenvitoTextBox>(gbEingabe, 520, 74, 230);
			Anzeige(tbBearbeiterOP);
			gbOPInfo = Gruppe(tabOP, "Offener Posten", 4, 120, 760, 50);
			tbBeleg1 = Feld<FenvitoTextBox>(gbOPInfo, 8, 18, 100);
			tbBeleg2 = Feld<FenvitoTextBox>(gbOPInfo, 112, 18, 100);
			Beschriftung(gbOPInfo, "fällig", 220, 18);
			dateFällig = Feld<FenvitoDatePicker>(gbOPInfo, 260, 18, 110);
			Beschriftung(gbOPInfo, "Proforma", 380, 18);
			ucProforma = Feld<BelegeModul.BelegPicker>(gbOPInfo, 440, 18, 200);
			gbPersKonto = Gruppe(tabOP, "Personenkonto", 4, 174, 378, 130);
			ucPersKonto = KontoGruppe(gbPersKonto, out tbAnzeigePersKonto, out tbPersKontoBezeichnung, out tbPersKontoArt,
				out tbPSollVorj, out tbPHabenVorj, out tbPSaldoVorj, out tbPVortragVorj,
				out tbPSoll, out tbPHaben, out tbPSaldo, out tbPVortrag);
			ucPersKonto.NurPersonKonto = true;
			gbSachkonto = Gruppe(tabOP, "Sachkonto", 386, 174, 378, 130);
			ucSachkonto = KontoGruppe(gbSachkonto, out tbAnzeigeSachKonto, out tbSachKontoBezeichnung, out tbSachKontoArt,
				out tbSSollVorj, out tbSHabenVorj, out tbSSaldoVorj, out tbSVortragVorj,
				out tbSSoll, out tbSHaben, out tbSSaldo, out tbSVortrag);
			buErweiternOP = Feld<Button>(tabOP, 740, 308, 24);
			buErweiternOP.Text = "▲";
			// The code reads the state from the image index (1 = list expanded), which needs a list.
			buErweiternOP.ImageList = new ImageList(components);
			buErweiternOP.ImageList.Images.AddRange(new Image[] { new Bitmap(1, 1), new Bitmap(1, 1) });
			buErweiternOP.ImageIndex = 0;
			buErweiternOP.Click += buErweiternOP_Click;
			// The list lies at the page's bottom (anchors would be taken from the page's first size),
			// expanded over the fields above it, beneath the expand button.
			opSuchPanel = new OffenePostenSuchPanel { Height = 220, Dock = DockStyle.Bottom };
			opSuchPanel.OPListView.SelectedIndexChanged += OPListView_SelectedIndexChanged;
			tabOP.Padding = new Padding(4);
			tabOP.Controls.Add(opSuchPanel);
			opSuchPanel.BringToFront();
			buErweiternOP.BringToFront();

			ClientSize = new Size(1160, 620);
			Controls.Add(tcFormular);
			Controls.Add(ucSuchPanel);
			Name = "StandardbuchungDialog1";
			Text = "Buchen";
			Load += StandardbuchungDialog1_Load;
			ResumeLayout(false);
		}
	}
}
