/*
 * Keeps one cash sheet and one of its receipts in the fields aktKassenblatt and aktKassenbeleg,
 * and the selected tab decides which of the two the toolbar acts on through Datensatz. Picking a
 * row in either list first asks to save pending changes, then loads the record, fills the mask and
 * leaves edit mode. Saving, discarding and deleting a receipt recompute the totals of the sheet
 * and the cash book, reload the sheet and refresh both lists. While MaskenLaden fills the fields,
 * isLoading is set so that the picker and amount handlers leave the shown tax values alone.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using FiBuModul;
using WindowsControlLibrary;

namespace BuchungModul
{
	/// <summary>
	/// The window of the cash sheets (Kassenblatt), opened from the main menu ("Kassenbuchung") and
	/// by the closing windows to close the open sheets before a month or year close. The search
	/// panel lists the sheets of a cash book and the receipts of the chosen sheet; the first tab
	/// shows the sheet, the second the receipt (Kassenbeleg). New sheets and receipts have their
	/// rows at once; discarding them removes the rows. Posting (Verbuchen) asks for the session in
	/// the sheet's period (KassenblattVerbuchenVerwaltung), posts the receipts into it and closes
	/// the sheet.
	/// </summary>
	public class KassenblattFormular : FenvitoBaseForm
	{
		private KassenblattSuchPanel ucSuchPanel;
		private FenvitoTabControl tcFormular;
		private TabPage tabKassenblatt;
		private TabPage tabKassenbeleg;
		private IntegerTextBox tbKassenblatt;
		private FenvitoTextBox tbKassenblattBez;
		private FenvitoTextBox tbKommentar;
		private FenvitoTextBox tbKonto;
		private FenvitoTextBox tbPeriode;
		private FenvitoTextBox tbStatus;
		private DecimalTextBox tbAnfangsbestand;
		private DecimalTextBox tbEinnahmen;
		private DecimalTextBox tbAusgaben;
		private DecimalTextBox tbEndbestand;
		private IntegerTextBox tbBelegNummer;
		private FenvitoDatePicker dateBeleg;
		private FenvitoTextBox tbBelegNr1;
		private FenvitoTextBox tbBelegNr2;
		private FenvitoComboBox cobEinnahmeAusgabe;
		private DecimalTextBox tbBetrag;
		private FiBuModul.KontoPicker ucGegenkonto;
		private SteuerschlüsselPicker ucStSchl;
		private DecimalTextBox tbSteuer;
		private KostenstellePicker ucKostenstelle;
		private KostenstellePicker ucKostenträger;
		private FenvitoTextBox tbBuchungstext;
		private DecimalTextBox tbBestand;
		private ToolBarButton buVerbuchen;
		private Kassenblatt aktKassenblatt;
		private Kassenbeleg aktKassenbeleg;

		public KassenblattFormular(User user) : this(user, false)
		{
		}

		public KassenblattFormular(User user, bool suche)
			: base(user, CallaTia.LizenzTyp.RW, "2A")
		{
			InitializeComponent();
			// Places the posting button directly after the delete button in the inherited toolbar.
			toolBar.Buttons.Insert(toolBar.Buttons.IndexOf(buLöschen) + 1, buVerbuchen);
			ucSuchPanel.ucKassenbuch.User = user;
			ucGegenkonto.user = user;
			ucGegenkonto.SetKontoArt();
			ucStSchl.User = user;
			ucStSchl.NullZulässig = true;
			ucKostenstelle.User = user;
			ucKostenstelle.Typ = KstKtrTyp.Kostenstelle;
			ucKostenträger.User = user;
			ucKostenträger.Typ = KstKtrTyp.Kostenträger;
			cobEinnahmeAusgabe.Items.AddRange(EinnahmeAusgabeTyp.GetValues());
			InitFenvitoBaseClass(ucSuchPanel, tcFormular, false);
			// Choosing another cash book restarts the search, so the sheet list always belongs to
			// the chosen book.
			ucSuchPanel.ucKassenbuch.AuswahlGeändert += delegate { ucSuchPanel.SucheBeginnen(); };
			ucSuchPanel.KassenblattListView.SelectedIndexChanged += new EventHandler(KassenblattListView_SelectedIndexChanged);
			ucSuchPanel.EintragListView.SelectedIndexChanged += new EventHandler(EintragListView_SelectedIndexChanged);
			// Activating a row goes through Bearbeiten, which checks buBearbeiten.Enabled, so
			// activation cannot edit a record that UpdateButtons has locked.
			ucSuchPanel.KassenblattListView.ItemActivate += delegate { Bearbeiten(); };
			ucSuchPanel.EintragListView.ItemActivate += delegate { Bearbeiten(); };
			ucGegenkonto.AuswahlGeändert += new EventHandler(ucGegenkonto_AuswahlGeändert);
			tbBetrag.Validated += delegate { SteuerAnzeigen(); };
			ucStSchl.AuswahlGeändert += delegate { SteuerAnzeigen(); };
			ChangedHandlerInstallieren(tabKassenblatt);
			ChangedHandlerInstallieren(tabKassenbeleg);
			// the cash book still open comes first; its sheets are listed
			ucSuchPanel.tbSuchText.Text = "*";
			ucSuchPanel.VorauswahlSetzen();
			Editiermodus(false);
		}

		/// <summary>The receipt on its tab, the sheet otherwise.</summary>
		protected override IDatensatz Datensatz
		{
			// The cast is needed because the conditional operator has no common type for
			// Kassenbeleg and Kassenblatt. With no receipt loaded, the receipt tab yields null.
			get { return tcFormular.SelectedTab == tabKassenbeleg ? (IDatensatz)aktKassenbeleg : aktKassenblatt; }
		}

		private void KassenblattListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.KassenblattListView;
			// Only a single selected row whose Tag holds an int id is loaded; deselection and
			// other rows are ignored.
			if (lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int))
				return;
			// Saving searches again, which empties the list: the row picked is taken first.
			int id = (int)lv.SelectedItems[0].Tag;
			// If the user cancels the save prompt, the current sheet stays loaded.
			if (!Speicherabfrage())
				return;
			aktKassenblatt = new Kassenblatt(user, id);
			// The previous receipt belonged to the old sheet, so it is dropped.
			aktKassenbeleg = null;
			ucSuchPanel.EinträgeFüllen(aktKassenblatt);
			tcFormular.SelectedTab = tabKassenblatt;
			Editiermodus(false);
			MaskenLaden();
		}

		private void EintragListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.EintragListView;
			// Because of short-circuiting, the save prompt only appears when a valid single row is
			// selected, not when the selection merely clears.
			if (lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int) || !Speicherabfrage())
				return;
			aktKassenbeleg = new Kassenbeleg(user, (int)lv.SelectedItems[0].Tag);
			tcFormular.SelectedTab = tabKassenbeleg;
			Editiermodus(false);
			MaskenLaden();
		}

		/// <summary>The counter account proposes its tax key.</summary>
		private void ucGegenkonto_AuswahlGeändert(object sender, EventArgs e)
		{
			// Only a user's change while a receipt is being edited proposes a key. During
			// MaskenLaden isLoading is set, so the stored key shown for the receipt is kept.
			if (isLoading || aktKassenbeleg == null || !editiermodus)
				return;
			try
			{
				ucStSchl.StSchlID = aktKassenbeleg.SteuerschlüsselPrüfen(ucGegenkonto.Konto);
			}
			catch (ApplicationException ex)
			{
				// On failure the message is shown and the tax key picker keeps its previous value.
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>The tax contained in the receipt's gross amount.</summary>
		private void SteuerAnzeigen()
		{
			// Runs after the amount is validated or the key changes. It only updates the displayed
			// tax; Speichern calculates again when storing.
			if (!isLoading && aktKassenbeleg != null && editiermodus)
				tbSteuer.Value = aktKassenbeleg.SteuerBerechnen(tbBetrag.Value, ucStSchl.Steuerschlüssel);
		}

		protected override void MaskenLaden()
		{
			isLoading = true;
			if (aktKassenblatt == null)
				LeereMaskeLaden(tabKassenblatt);
			else
			{
				tbKassenblatt.Value = aktKassenblatt.Nummer;
				tbKassenblattBez.Text = aktKassenblatt.Bezeichnung;
				tbKommentar.Text = aktKassenblatt.Kommentar;
				// An account is shown as number and name separated by a space; a missing account
				// gives an empty field.
				tbKonto.Text = aktKassenblatt.Sachkonto == null ? "" : aktKassenblatt.Sachkonto.KontoNr + " " + aktKassenblatt.Sachkonto.Bezeichnung;
				// The period is shown as month, a slash, then year, or empty without a period.
				tbPeriode.Text = aktKassenblatt.BuchPeriode == null ? "" : aktKassenblatt.BuchPeriode.Monat + " / " + aktKassenblatt.BuchPeriode.Jahr;
				tbStatus.Text = Fenvito.Globalization.Sprachtools.Translate(aktKassenblatt.Status);
				tbAnfangsbestand.Value = aktKassenblatt.Anfangsbestand;
				tbEinnahmen.Value = aktKassenblatt.EinnahmenBetrag;
				tbAusgaben.Value = aktKassenblatt.AusgabenBetrag;
				tbEndbestand.Value = aktKassenblatt.Endbestand;
			}
			if (aktKassenbeleg == null)
			{
				LeereMaskeLaden(tabKassenbeleg);
				// The pickers are reset here as well as the emptied tab.
				ucGegenkonto.Konto = null;
				ucStSchl.Steuerschlüssel = null;
				ucKostenstelle.Kostenstelle = null;
				ucKostenträger.Kostenstelle = null;
			}
			else
			{
				// One amount field serves both directions: it shows the income amount for an
				// income receipt and the expense amount otherwise.
				bool einnahme = aktKassenbeleg.EinnahmeAusgabeTyp == EinnahmeAusgabeTyp.Einnahme;
				tbBelegNummer.Value = aktKassenbeleg.Nummer;
				dateBeleg.FenvitoValue = aktKassenbeleg.DateBelegDatum;
				tbBelegNr1.Text = aktKassenbeleg.BelegNr1;
				tbBelegNr2.Text = aktKassenbeleg.BelegNr2;
				cobEinnahmeAusgabe.SelectedItem = aktKassenbeleg.EinnahmeAusgabeTyp;
				tbBetrag.Value = einnahme ? aktKassenbeleg.BetragEinnahme : aktKassenbeleg.BetragAusgabe;
				ucGegenkonto.Konto = aktKassenbeleg.Konto;
				ucStSchl.Steuerschlüssel = aktKassenbeleg.Steuerschlüssel;
				tbSteuer.Value = aktKassenbeleg.Steuer;
				ucKostenstelle.Kostenstelle = aktKassenbeleg.Kostenstelle;
				ucKostenträger.Kostenstelle = aktKassenbeleg.Kostenträger;
				tbBuchungstext.Text = aktKassenbeleg.BuchungsText;
				tbBestand.Value = aktKassenbeleg.Bestand;
			}
			isLoading = false;
		}

		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			IDatensatz ds = Datensatz;
			// A sheet is open until it is closed. Receipts can only be added, edited or deleted on
			// an open sheet.
			bool offen = aktKassenblatt != null && !aktKassenblatt.Abgeschlossen;
			bool beleg = tcFormular.SelectedTab == tabKassenbeleg;
			buNeu.Enabled = !editiermodus && (beleg ? offen : ucSuchPanel.Kassenbuch != null);
			// On the sheet tab, ds is not null only when aktKassenblatt is set, so reading
			// aktKassenblatt.Verbucht cannot meet a null there. On the receipt tab, ds is
			// aktKassenbeleg.
			buBearbeiten.Enabled = ds != null && !editiermodus && (beleg ? offen && !aktKassenbeleg.Verbucht : !aktKassenblatt.Verbucht);
			buSpeichern.Enabled = buVerwerfen.Enabled = editiermodus;
			buLöschen.Enabled = ds != null && !editiermodus && (beleg ? offen && !aktKassenbeleg.Verbucht : !aktKassenblatt.Verbucht);
			// a sheet closed at the till is posted, its receipts not yet: they can be posted still
			buVerbuchen.Enabled = aktKassenblatt != null && !editiermodus && (!aktKassenblatt.Verbucht || !aktKassenblatt.EinträgeVerbucht);
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			// Everything is made editable first, then the numbers and totals the code derives are
			// protected again. Swapping these two steps would leave the derived fields editable.
			SetEditable(tcFormular, an);
			foreach (IProtectableControl c in new IProtectableControl[] { tbKassenblatt, tbKonto, tbPeriode, tbStatus, tbAnfangsbestand, tbEinnahmen, tbAusgaben, tbEndbestand, tbBelegNummer, tbSteuer, tbBestand })
				c.Protected = true;
		}

		protected override void Neu()
		{
			// Pending changes are asked about first; cancelling aborts the new record.
			if (!Speicherabfrage())
				return;
			try
			{
				if (tcFormular.SelectedTab == tabKassenbeleg)
				{
					// A receipt needs a sheet to belong to.
					if (aktKassenblatt == null)
						return;
					aktKassenbeleg = new Kassenbeleg(user, aktKassenblatt);
				}
				else
				{
					if (ucSuchPanel.Kassenbuch == null)
						return;
					aktKassenblatt = new Kassenblatt(user, ucSuchPanel.Kassenbuch);
					aktKassenbeleg = null;
					// Empties the receipt list for the new sheet.
					ucSuchPanel.EinträgeFüllen(aktKassenblatt);
				}
				MaskenLaden();
				Editiermodus(true);
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		protected override void Bearbeiten()
		{
			// Repeats the button's rule for calls coming from list activation.
			if (Datensatz == null || !buBearbeiten.Enabled)
				return;
			try
			{
				// Only the sheet takes an edit mode on its row. Speichern, Verwerfen and Löschen
				// release it with LeaveEditmode.
				if (tcFormular.SelectedTab == tabKassenblatt)
					aktKassenblatt.QueryEditmode();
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
			// Only the fields of the tab being shown are validated.
			if (!ValidateAllControls(tcFormular.SelectedTab))
				return false;
			try
			{
				if (tcFormular.SelectedTab == tabKassenbeleg)
				{
					// Nothing to store counts as success, so the caller can go on.
					if (aktKassenbeleg == null)
						return true;
					bool einnahme = cobEinnahmeAusgabe.SelectedItem == EinnahmeAusgabeTyp.Einnahme;
					aktKassenbeleg.DateBelegDatum = dateBeleg.FenvitoValue;
					aktKassenbeleg.BelegNr1 = tbBelegNr1.Text;
					aktKassenbeleg.BelegNr2 = tbBelegNr2.Text;
					// Exactly one side carries the amount and the other is zero. For example, an
					// expense of 50 stores BetragEinnahme 0 and BetragAusgabe 50.
					aktKassenbeleg.BetragEinnahme = einnahme ? tbBetrag.Value : 0m;
					aktKassenbeleg.BetragAusgabe = einnahme ? 0m : tbBetrag.Value;
					aktKassenbeleg.Konto = ucGegenkonto.Konto;
					aktKassenbeleg.Steuerschlüssel = ucStSchl.Steuerschlüssel;
					aktKassenbeleg.SteuerBerechnen(tbBetrag.Value, ucStSchl.Steuerschlüssel);
					aktKassenbeleg.Kostenstelle = ucKostenstelle.Kostenstelle;
					aktKassenbeleg.Kostenträger = ucKostenträger.Kostenstelle;
					aktKassenbeleg.BuchungsText = tbBuchungstext.Text;
					// as the till books its receipts: stored, its balance worked out and stored,
					// then the sheet's and the cash book's totals
					aktKassenbeleg.Save();
					aktKassenbeleg.Bestandausrechnen();
					aktKassenbeleg.Save();
					BeständeAusrechnen();
				}
				else
				{
					if (aktKassenblatt == null)
						return true;
					aktKassenblatt.Bezeichnung = tbKassenblattBez.Text;
					aktKassenblatt.Kommentar = tbKommentar.Text;
					aktKassenblatt.Save();
					aktKassenblatt.LeaveEditmode();
					// Refreshes the sheet list so that it shows the changed name.
					ucSuchPanel.SucheBeginnen();
				}
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			// Reached only on success. After a failure the form stays in edit mode so the input
			// can be corrected.
			Editiermodus(false);
			MaskenLaden();
			return true;
		}

		/// <summary>The sheet's and the cash book's totals after a receipt changed, and the lists.</summary>
		private void BeständeAusrechnen()
		{
			// The sheet's totals are computed before the cash book's.
			aktKassenblatt.Ausrechnen_Kassenblatt();
			aktKassenblatt.Kassenbuch.Ausrechnen_Kassenbuch();
			// Rereads the sheet so that the mask shows the totals just stored, not those held in
			// memory.
			aktKassenblatt = new Kassenblatt(user, aktKassenblatt.ID);
			ucSuchPanel.EinträgeFüllen(aktKassenblatt);
			ucSuchPanel.SucheBeginnen();
		}

		protected override void Verwerfen()
		{
			try
			{
				if (tcFormular.SelectedTab == tabKassenbeleg)
				{
					if (aktKassenbeleg != null)
					{
						// Read before Reject, so the branch below uses the state before
						// discarding.
						bool neu = aktKassenbeleg.IsNew;
						aktKassenbeleg.Reject();
						// An existing receipt is reread to drop the unsaved field values.
						aktKassenbeleg = neu ? null : new Kassenbeleg(user, aktKassenbeleg.ID);
						// Only a discarded new receipt changes the list, because its row is gone.
						if (neu)
							ucSuchPanel.EinträgeFüllen(aktKassenblatt);
					}
				}
				else if (aktKassenblatt != null)
				{
					bool neu = aktKassenblatt.IsNew;
					aktKassenblatt.Reject();
					aktKassenblatt.LeaveEditmode();
					aktKassenblatt = neu ? null : new Kassenblatt(user, aktKassenblatt.ID);
					// With a null sheet, the receipt list is emptied.
					ucSuchPanel.EinträgeFüllen(aktKassenblatt);
				}
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Löschen()
		{
			try
			{
				if (tcFormular.SelectedTab == tabKassenbeleg)
				{
					if (aktKassenbeleg == null)
						return;
					aktKassenbeleg.Delete();
					aktKassenbeleg = null;
					// After a receipt is deleted, the sheet's balances are updated, then all
					// totals are recomputed and the lists are refreshed.
					aktKassenblatt.BeständeAktualisieren();
					BeständeAusrechnen();
				}
				else
				{
					if (aktKassenblatt == null)
						return;
					aktKassenblatt.Delete();
					// Releases the edit mode that the sheet's row may still hold.
					aktKassenblatt.LeaveEditmode();
					aktKassenblatt = null;
					aktKassenbeleg = null;
					ucSuchPanel.EinträgeFüllen(null);
					ucSuchPanel.SucheBeginnen();
				}
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		/// <summary>
		/// The sheet's receipts are posted into the session chosen for its period, and the sheet is
		/// closed and posted.
		/// </summary>
		private void Verbuchen()
		{
			if (aktKassenblatt == null)
				return;
			// The dialog starts from the session of the current period and the sheet, and its
			// Sitzung is the session the user chose.
			using (KassenblattVerbuchenVerwaltung dlg = new KassenblattVerbuchenVerwaltung(user, Sitzung.SitzungAktPeriode(), aktKassenblatt))
			{
				// Cancelling leaves everything unchanged and skips the reload below.
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				try
				{
					// A failed post is reported, but the sheet is still reloaded afterwards, so
					// the mask shows its stored state.
					aktKassenblatt.Verbuchen(dlg.Sitzung);
				}
				catch (ApplicationException ex)
				{
					FenvitoEvents.Notification(ex);
				}
			}
			// Rereads the sheet so that its new status and posted flags drive UpdateButtons.
			aktKassenblatt = new Kassenblatt(user, aktKassenblatt.ID);
			aktKassenbeleg = null;
			ucSuchPanel.EinträgeFüllen(aktKassenblatt);
			ucSuchPanel.SucheBeginnen();
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if (e.Button == buVerbuchen)
				Verbuchen();
			// The base handler still runs for every button, including the standard ones.
			base.OnToolbarButtonClick(e);
		}

		/// <summary>Adds a label and its field to the page, one row below the last.</summary>
		private static void Zeile(TabPage seite, string beschriftung, Control feld, int zeile)
		{
			FenvitoLabel label = new FenvitoLabel();
			label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftung);
			// Row n sits at y = 16 + n × 30. For example, row 3 is at 106. Labels are 110 wide at
			// x 8 and fields start at x 120.
			label.SetBounds(8, 16 + zeile * 30, 110, 21);
			// Pickers get 400 × 24, and all other fields get 250 × 21.
			feld.SetBounds(120, 16 + zeile * 30, feld is BasePicker ? 400 : 250, feld is BasePicker ? 24 : 21);
			seite.Controls.Add(label);
			seite.Controls.Add(feld);
		}

		/// <summary>
		/// Builds both tabs from label and control arrays that are paired by index: 10 rows for the
		/// sheet and 13 for the receipt. Their order must match. The search panel fills the left
		/// 432 pixels and the tabs fill the rest.
		/// </summary>
		private void InitializeComponent()
		{
			ucSuchPanel = new KassenblattSuchPanel();
			tcFormular = new FenvitoTabControl();
			tabKassenblatt = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Kassenblatt"));
			tabKassenbeleg = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Kassenbeleg"));
			tbKassenblatt = new IntegerTextBox();
			tbKassenblattBez = new FenvitoTextBox();
			tbKommentar = new FenvitoTextBox();
			tbKonto = new FenvitoTextBox();
			tbPeriode = new FenvitoTextBox();
			tbStatus = new FenvitoTextBox();
			tbAnfangsbestand = new DecimalTextBox();
			tbEinnahmen = new DecimalTextBox();
			tbAusgaben = new DecimalTextBox();
			tbEndbestand = new DecimalTextBox();
			tbBelegNummer = new IntegerTextBox();
			dateBeleg = new FenvitoDatePicker { AllowEmpty = false };
			tbBelegNr1 = new FenvitoTextBox();
			tbBelegNr2 = new FenvitoTextBox();
			cobEinnahmeAusgabe = new FenvitoComboBox();
			tbBetrag = new DecimalTextBox();
			ucGegenkonto = new FiBuModul.KontoPicker();
			ucStSchl = new SteuerschlüsselPicker();
			tbSteuer = new DecimalTextBox();
			ucKostenstelle = new KostenstellePicker();
			ucKostenträger = new KostenstellePicker();
			tbBuchungstext = new FenvitoTextBox();
			tbBestand = new DecimalTextBox();
			buVerbuchen = new ToolBarButton(Fenvito.Globalization.Sprachtools.Translate("Verbuchen"));
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 432, 568);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcFormular.SetBounds(432, 56, 560, 568);
			tcFormular.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcFormular.Controls.Add(tabKassenblatt);
			tcFormular.Controls.Add(tabKassenbeleg);
			tcFormular.SelectedIndexChanged += delegate { UpdateButtons(); };
			foreach (DecimalTextBox d in new[] { tbAnfangsbestand, tbEinnahmen, tbAusgaben, tbEndbestand, tbBetrag, tbSteuer, tbBestand })
			{
				d.Format = "n2";
				d.TextAlign = HorizontalAlignment.Right;
			}
			cobEinnahmeAusgabe.DropDownStyle = ComboBoxStyle.DropDownList;
			string[] blatt = { "Nummer", "Bezeichnung", "Kommentar", "Sachkonto", "Periode", "Status", "Anfangsbestand", "Einnahmen", "Ausgaben", "Endbestand" };
			Control[] blattFelder = { tbKassenblatt, tbKassenblattBez, tbKommentar, tbKonto, tbPeriode, tbStatus, tbAnfangsbestand, tbEinnahmen, tbAusgaben, tbEndbestand };
			for (int i = 0; i < blattFelder.Length; i++)
				Zeile(tabKassenblatt, blatt[i], blattFelder[i], i);
			string[] beleg = { "Nummer", "Belegdatum", "Beleg-Nr. 1", "Beleg-Nr. 2", "Einnahme/Ausgabe", "Betrag", "Gegenkonto", "Steuerschlüssel", "Steuer", "Kostenstelle", "Kostenträger", "Buchungstext", "Bestand" };
			Control[] belegFelder = { tbBelegNummer, dateBeleg, tbBelegNr1, tbBelegNr2, cobEinnahmeAusgabe, tbBetrag, ucGegenkonto, ucStSchl, tbSteuer, ucKostenstelle, ucKostenträger, tbBuchungstext, tbBestand };
			for (int i = 0; i < belegFelder.Length; i++)
				Zeile(tabKassenbeleg, beleg[i], belegFelder[i], i);
			ClientSize = new System.Drawing.Size(992, 628);
			Controls.Add(tcFormular);
			Controls.Add(ucSuchPanel);
			Name = "KassenblattFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("Kassenblätter");
			ResumeLayout(false);
		}
	}
}
