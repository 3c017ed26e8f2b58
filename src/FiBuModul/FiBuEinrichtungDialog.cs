/*
 * Edits the single FiBuParameter set-up and the credit limits of the two default partners on four
 * tabs, or on the dunning tab alone when nurMahnwesen is set. The constructor builds the controls,
 * fetches the cached set-up and both ratings, and MaskenLaden copies them into the controls. The
 * overrides Neu, Bearbeiten, Speichern, Verwerfen and Löschen then work on that one set-up object.
 * Bearbeiten takes the row lock and reloads before editing. Speichern copies the controls back,
 * stores the set-up, the dunning levels and the ratings, and releases the lock. Verwerfen releases
 * the lock without storing anything.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using BuchungModul;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// The ledger set-up (FiBuParameter), also opened to set the dunning parameters.
	/// </summary>
	/// <remarks>
	/// Tabs: the general settings with the fiscal year and the chart of accounts (saving another
	/// chart switches to it), the default accounts, the dunning parameters with the levels 0 to 3
	/// and the dunning settings, and the credit limits (the ratings of the default customer and
	/// supplier, which a new partner's rating starts from). Without a set-up New makes the first
	/// one; Delete resets the ledger.
	/// </remarks>
	public class FiBuEinrichtungDialog : FenvitoBaseForm
	{
		/// <summary>
		/// Set once in the constructor. When true, Speichern copies only the dunning fields into
		/// the set-up.
		/// </summary>
		private readonly bool nurMahnwesen;
		/// <summary>
		/// Stays null while no set-up row exists, because the constructor's load threw. Otherwise
		/// it is the process-wide instance returned by FiBuParameter.GetFibuParameter, so any
		/// change made here is seen by every other holder of that instance.
		/// </summary>
		private FiBuParameter parameter;
		/// <summary>
		/// Holds the rating of partner 1 or 2, or null when that partner has none. A null rating
		/// hides its limit row and is skipped on save.
		/// </summary>
		private Bonitaet bonitätKunden;
		private Bonitaet bonitätLieferanten;

		private FenvitoTabControl tcEinrichtung;
		private TabPage tabAllgemein, tabKonten, tabMahnwesen, tabBonität;
		private FenvitoComboBox cobSKR, cobUStVA, cobDatev, cobAufteilung;
		private FenvitoDatePicker dpBeginn, dpEnde, dpStartFibu;
		private FenvitoCheckBox chRumpfjahr, chSollbesteuerung, chBelegeEinzeln, chNullbelege, chKST, chKTR, chAutomatischArchivieren;
		private IntegerTextBox tbNachkomma, tbMaxMahnStufe, tbZinsenMahnStufe, tbMahnRhythmus, tbZahlungsfrist, tbArchivierenAb, tbKreditlimitJahre;
		private DecimalTextBox tbMinBetrag, tbLimitKunden, tbLimitLieferanten;
		private SteuerschlüsselPicker pickerStSchlEinkauf, pickerStSchlVerkauf;
		private SachKontoPicker[] pickerKonten;
		private FenvitoTextBox[] tbStufeBezeichnung;
		private IntegerTextBox[] tbStufeKulanztage;
		private DecimalTextBox[] tbStufeGebühr, tbStufeZinssatz;

		/// <summary>
		/// These sixteen labels fix the index of each account picker. MaskenLaden fills
		/// pickerKonten in this order and Speichern reads it back in this order, so moving an entry
		/// here means moving it in both lists.
		/// </summary>
		private static readonly string[] kontenBeschriftungen = { "Erlöse", "Kosten", "Forderungen", "Verbindlichkeiten", "Umsatzsteuer", "Vorsteuer",
			"Kasse", "Hauptkasse", "Skonti Kunden", "Skonti Lieferanten", "Posten", "Saldenvortrag Kunden", "Saldenvortrag Lieferanten",
			"Saldenvortrag Sachkonten", "Aufwendungen Kursdifferenzen", "Erträge Kursdifferenzen" };

		/// <summary>The whole settings dialog (not only the dunning part).</summary>
		public FiBuEinrichtungDialog(User user) : this(user, false)
		{
		}

		public FiBuEinrichtungDialog(User user, bool nurMahnwesen)
			: base(user, CallaTia.LizenzTyp.RW)
		{
			this.nurMahnwesen = nurMahnwesen;
			InitializeComponent();
			InitFenvitoBaseClass(null, tcEinrichtung, false);
			foreach (ToolBarButton b in new ToolBarButton[] { buKopieren, buDrucken, buSchnelldrucken, buÄnderungen })
				toolBar.Buttons.Remove(b);
			// Löschen resets the whole ledger rather than deleting one record.
			buLöschen.Text = Sprachtools.Translate("Zurücksetzen");
			if (nurMahnwesen)
			{
				foreach (TabPage tab in new TabPage[] { tabAllgemein, tabKonten, tabBonität })
					tcEinrichtung.TabPages.Remove(tab);
				toolBar.Buttons.Remove(buNeu);
				toolBar.Buttons.Remove(buLöschen);
			}
			try
			{
				// Load throws ApplicationException when FiBuParameter has no row. In that case the
				// cached instance is never created, so Neu can still build the first set-up.
				parameter = FiBuParameter.GetFibuParameter(user);
			}
			catch (ApplicationException)
			{
				// not set up yet: New makes the first set-up
				buNeu.Text = Sprachtools.Translate("Erste Einrichtung");
			}
			// IDs 1 and 2 are the same default customer and supplier that FiBuParameter names in
			// its constants.
			bonitätKunden = StandardBonität(1);
			bonitätLieferanten = StandardBonität(2);
			MaskenLaden();
			Editiermodus(false);
		}

		protected override IDatensatz Datensatz { get { return parameter; } }

		/// <summary>The rating of the default partner (kunden 1 customer, 2 supplier), or null.</summary>
		private Bonitaet StandardBonität(int kundenID)
		{
			int id = DB_Connection.DBToInt(dbConn.gettext("SELECT BoniID FROM kunden WHERE KundenID=@KundenID", new Parameter("KundenID", kundenID)));
			// Any ID that IsValidID rejects gives null, and the matching limit row is then hidden.
			return DatensatzToolkit.IsValidID(id) ? new Bonitaet(id) : null;
		}

		private MahnStufe[] MahnStufen()
		{
			// The getters build each level once and cache it in the set-up. MaskenLaden and
			// Speichern therefore work on the same four objects, and index i matches row i of the
			// level grid.
			return new MahnStufe[] { parameter.MahnStufe0, parameter.MahnStufe1, parameter.MahnStufe2, parameter.MahnStufe3 };
		}

		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			// New stays usable only while no set-up exists.
			buNeu.Enabled = parameter == null;
		}

		protected override void MaskenLaden()
		{
			isLoading = true;
			// a limit shows (with its label) where its default partner has a rating
			foreach (Control c in tabBonität.Controls)
				if (c.Top == tbLimitKunden.Top || c.Top == tbLimitLieferanten.Top)
					c.Visible = (c.Top == tbLimitKunden.Top ? bonitätKunden : bonitätLieferanten) != null;
			if (parameter == null)
				LeereMaskeLaden(tcEinrichtung);
			else
			{
				cobSKR.SelectedItem = parameter.SKR;
				dpBeginn.Value = parameter.DateBeginnJahr;
				dpEnde.Value = parameter.DateEndeJahr;
				chRumpfjahr.Checked = parameter.RumpfJahr;
				dpStartFibu.FenvitoValue = parameter.StartFibu;
				chSollbesteuerung.Checked = parameter.SollBesteuerung;
				chBelegeEinzeln.Checked = parameter.BelegeEinzelnVerbuchen;
				chNullbelege.Checked = parameter.NullBelegeVerbuchen;
				chKST.Checked = parameter.KSTRechnung;
				chKTR.Checked = parameter.KTRRechnung;
				tbNachkomma.Value = parameter.NachkommaStelle;
				cobUStVA.SelectedItem = parameter.UStVoranmeldung;
				cobDatev.SelectedItem = parameter.DatevSchnittstelle;
				cobAufteilung.SelectedItem = parameter.AufteilungBuchung;
				pickerStSchlEinkauf.Steuerschlüssel = parameter.SteuerschlüsselEinkauf;
				pickerStSchlVerkauf.Steuerschlüssel = parameter.SteuerschlüsselVerkauf;

				IKontoInterface[] konten = { parameter.Erlöskonto, parameter.Kostenkonto, parameter.Forderungenkonto, parameter.Verbindlichkeitenkonto,
					parameter.MwStkonto, parameter.Vorsteuerkonto, parameter.Kassekonto, parameter.Hauptkassekonto, parameter.KuSkontikonto,
					parameter.LiSkontikonto, parameter.Postenkonto, parameter.SaldenvortragKukonto, parameter.SaldenvortragLikonto,
					parameter.SaldenvortragSKkonto, parameter.AufwendungenKurskonto, parameter.ErträgeKurskonto };
				for (int i = 0; i < konten.Length; i++)
					pickerKonten[i].Konto = konten[i];

				tbMinBetrag.Value = parameter.MinBetrag;
				tbMaxMahnStufe.Value = parameter.MaxMahnStufe;
				tbZinsenMahnStufe.Value = parameter.ZinsenMahnStufe;
				tbMahnRhythmus.Value = parameter.MahnRhythmus;
				tbZahlungsfrist.Value = parameter.Zahlungsfrist;
				// The archive settings belong to the separate MahnwesenEinrichtung object, which
				// parameter.Save stores as well.
				tbArchivierenAb.Value = parameter.Mahnwesen.ArchivierenAb;
				chAutomatischArchivieren.Checked = parameter.Mahnwesen.AutomatischArchivieren;
				MahnStufe[] stufen = MahnStufen();
				for (int i = 0; i < stufen.Length; i++)
				{
					tbStufeBezeichnung[i].Text = stufen[i].Bezeichnung;
					tbStufeKulanztage[i].Value = stufen[i].Kulanztage;
					tbStufeGebühr[i].Value = stufen[i].Gebühr;
					tbStufeZinssatz[i].Value = stufen[i].Zinssatz;
				}

				tbKreditlimitJahre.Value = parameter.KreditlimitJahre;
				// Only a limit whose rating exists is loaded. The field of a missing rating stays
				// unfilled and hidden.
				if (bonitätKunden != null)
					tbLimitKunden.Value = bonitätKunden.Kreditlimit;
				if (bonitätLieferanten != null)
					tbLimitLieferanten.Value = bonitätLieferanten.Kreditlimit;
			}
			isLoading = false;
		}

		/// <summary>The first set-up (SKR03, a fiscal year from 1 January of this year).</summary>
		protected override void Neu()
		{
			// An existing set-up is never rebuilt here, and the New button is disabled in that
			// case anyway.
			if (parameter != null)
				return;
			try
			{
				// Because parameter is null, the cached instance was never created, so the flag
				// true reaches the constructor. The constructor deletes the bookings and writes a
				// fresh set-up before this call returns.
				parameter = FiBuParameter.GetFibuParameter(user, true);
			}
			catch (Exception ex)
			{
				// On any failure parameter stays null and the message is shown.
				FenvitoEvents.Notification(ex);
				return;
			}
			buNeu.Text = Sprachtools.Translate("Neu");
			MaskenLaden();
			Editiermodus(true);
		}

		protected override void Bearbeiten()
		{
			// Nothing can be edited before the first set-up exists.
			if (parameter == null)
				return;
			try
			{
				// takes the lock and reads the stored set-up again
				parameter.QueryEditmode();
			}
			catch (ApplicationException ex)
			{
				// This happens when another user holds the lock. The message names that user, and
				// the form stays read-only.
				FenvitoEvents.Notification(ex);
				return;
			}
			// This must follow the reload so the mask shows the stored values rather than those
			// from when the form opened.
			MaskenLaden();
			parameter.SetModified();
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			if (parameter == null)
				return true;
			// Invalid input returns false with nothing written and the lock still held.
			if (!ValidateAllControls(tcEinrichtung))
				return false;
			try
			{
				if (!nurMahnwesen)
				{
					// a moved start rebuilds the periods (only while nothing is booked)
					parameter.DateBeginnJahrGeändert = dpBeginn.Value.Date != parameter.DateBeginnJahr.Date;
					parameter.DateBeginnJahr = dpBeginn.Value.Date;
					parameter.DateEndeJahr = dpEnde.Value.Date;
					parameter.RumpfJahr = chRumpfjahr.Checked;
					parameter.StartFibu = dpStartFibu.FenvitoValue;
					parameter.SollBesteuerung = chSollbesteuerung.Checked;
					parameter.BelegeEinzelnVerbuchen = chBelegeEinzeln.Checked;
					parameter.NullBelegeVerbuchen = chNullbelege.Checked;
					parameter.KSTRechnung = chKST.Checked;
					parameter.KTRRechnung = chKTR.Checked;
					parameter.NachkommaStelle = tbNachkomma.Value;
					parameter.UStVoranmeldung = (UStVoranmeldungArt)cobUStVA.SelectedItem;
					parameter.DatevSchnittstelle = (DatevSchnittstelle)cobDatev.SelectedItem;
					parameter.AufteilungBuchung = (AufteilungsTyp)cobAufteilung.SelectedItem;
					parameter.SteuerschlüsselEinkauf = pickerStSchlEinkauf.Steuerschlüssel;
					parameter.SteuerschlüsselVerkauf = pickerStSchlVerkauf.Steuerschlüssel;

					parameter.Erlöskonto = pickerKonten[0].Konto;
					parameter.Kostenkonto = pickerKonten[1].Konto;
					parameter.Forderungenkonto = pickerKonten[2].Konto;
					parameter.Verbindlichkeitenkonto = pickerKonten[3].Konto;
					parameter.MwStkonto = pickerKonten[4].Konto;
					parameter.Vorsteuerkonto = pickerKonten[5].Konto;
					parameter.Kassekonto = pickerKonten[6].Konto;
					parameter.Hauptkassekonto = pickerKonten[7].Konto;
					parameter.KuSkontikonto = pickerKonten[8].Konto;
					parameter.LiSkontikonto = pickerKonten[9].Konto;
					parameter.Postenkonto = pickerKonten[10].Konto;
					parameter.SaldenvortragKukonto = pickerKonten[11].Konto;
					parameter.SaldenvortragLikonto = pickerKonten[12].Konto;
					parameter.SaldenvortragSKkonto = pickerKonten[13].Konto;
					parameter.AufwendungenKurskonto = pickerKonten[14].Konto;
					parameter.ErträgeKurskonto = pickerKonten[15].Konto;

					parameter.KreditlimitJahre = tbKreditlimitJahre.Value;
				}
				// The dunning fields are copied in both modes.
				parameter.MinBetrag = tbMinBetrag.Value;
				parameter.MaxMahnStufe = tbMaxMahnStufe.Value;
				parameter.ZinsenMahnStufe = tbZinsenMahnStufe.Value;
				parameter.MahnRhythmus = tbMahnRhythmus.Value;
				parameter.Zahlungsfrist = tbZahlungsfrist.Value;
				parameter.Mahnwesen.ArchivierenAb = tbArchivierenAb.Value;
				parameter.Mahnwesen.AutomatischArchivieren = chAutomatischArchivieren.Checked;
				MahnStufe[] stufen = MahnStufen();
				for (int i = 0; i < stufen.Length; i++)
				{
					stufen[i].Bezeichnung = tbStufeBezeichnung[i].Text;
					stufen[i].Kulanztage = tbStufeKulanztage[i].Value;
					stufen[i].Gebühr = tbStufeGebühr[i].Value;
					stufen[i].Zinssatz = tbStufeZinssatz[i].Value;
					// Each level is stored on its own before the set-up is saved. parameter.Save
					// then copies the fee of level 3 to every level numbered above 3.
					stufen[i].Save();
				}

				SachKontoRahmen skr = (SachKontoRahmen)cobSKR.SelectedItem;
				// another chart: the switch stores the set-up and takes that chart's default accounts
				if (!nurMahnwesen && skr != parameter.SKR)
					parameter.UmstellungSKR(skr, false);
				else
					parameter.Save();

				// The ratings are written after the set-up has been stored, so a failure here
				// leaves the set-up already saved.
				if (!nurMahnwesen && bonitätKunden != null)
				{
					bonitätKunden.Kreditlimit = tbLimitKunden.Value;
					bonitätKunden.Save();
				}
				if (!nurMahnwesen && bonitätLieferanten != null)
				{
					bonitätLieferanten.Kreditlimit = tbLimitLieferanten.Value;
					bonitätLieferanten.Save();
				}
			}
			catch (ApplicationException ex)
			{
				// Any ApplicationException from these saves ends up here, including the refusal to
				// rebuild the periods once bookings exist. The message is shown, and the form
				// stays in edit mode with the lock still held.
				FenvitoEvents.Notification(ex);
				return false;
			}
			// Only a complete save releases the lock and refreshes the mask.
			parameter.LeaveEditmode();
			MaskenLaden();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (parameter != null)
			{
				// the set-up takes the mask's values only when saved
				parameter.Modified = false;
				parameter.LeaveEditmode();
			}
			MaskenLaden();
			Editiermodus(false);
		}

		/// <summary>Resets the ledger: its bookings go, the set-up starts anew.</summary>
		protected override void Löschen()
		{
			// Nothing happens without a set-up, or unless the user answers Yes.
			if (parameter == null || MessageBox.Show(Sprachtools.Translate("Wollen Sie die Finanzbuchhaltung wirklich zurücksetzen? Alle Buchungen werden gelöscht."),
				Sprachtools.Translate("Zurücksetzen"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
				return;
			try
			{
				parameter.FiBuRücksetzen();
			}
			catch (Exception ex)
			{
				// A failed reset shows a generic message. The mask is reloaded either way.
				FenvitoEvents.Notification(ex);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			// Every control on the remaining tabs follows the edit mode.
			SetEditable(tcEinrichtung, an);
		}

		/// <summary>Puts the fields one under the other, each with its label.</summary>
		private static void Zeilen(TabPage tab, string[] beschriftungen, Control[] felder)
		{
			// Row i sits at y = 12 + i*28, so the sixteenth account row (i = 15) lands at 432,
			// inside the 500-high tab control. Labels span x 8 to 208 and fields start at 210.
			// Fields are 21 wide for check boxes, 320 for pickers and 150 otherwise.
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 12 + i * 28, 200, 21);
				felder[i].SetBounds(210, 12 + i * 28, felder[i] is FenvitoCheckBox ? 21 : felder[i] is BasePicker ? 320 : 150, 21);
				tab.Controls.Add(label);
				tab.Controls.Add(felder[i]);
			}
		}

		/// <summary>
		/// Creates every control before the constructor's first MaskenLaden, and hands the user to
		/// every picker. The dunning grid's header at y 220 sits below the seven Zeilen rows of
		/// that tab, the last of which is at 12 + 6*28 = 180.
		/// </summary>
		private void InitializeComponent()
		{
			tcEinrichtung = new FenvitoTabControl();
			tabAllgemein = new TabPage(Sprachtools.Translate("Allgemein"));
			tabKonten = new TabPage(Sprachtools.Translate("Konten"));
			tabMahnwesen = new TabPage(Sprachtools.Translate("Mahnwesen"));
			tabBonität = new TabPage(Sprachtools.Translate("Bonität"));
			cobSKR = new FenvitoComboBox();
			cobUStVA = new FenvitoComboBox();
			cobDatev = new FenvitoComboBox();
			cobAufteilung = new FenvitoComboBox();
			cobSKR.Items.AddRange(SachKontoRahmen.GetValues());
			cobUStVA.Items.AddRange(UStVoranmeldungArt.GetValues());
			cobDatev.Items.AddRange(DatevSchnittstelle.GetValues());
			cobAufteilung.Items.AddRange(AufteilungsTyp.GetValues());
			foreach (ComboBox box in new ComboBox[] { cobSKR, cobUStVA, cobDatev, cobAufteilung })
				box.DropDownStyle = ComboBoxStyle.DropDownList;
			dpBeginn = new FenvitoDatePicker();
			dpEnde = new FenvitoDatePicker();
			dpStartFibu = new FenvitoDatePicker();
			dpStartFibu.AllowEmpty = true;
			chRumpfjahr = new FenvitoCheckBox();
			chSollbesteuerung = new FenvitoCheckBox();
			chBelegeEinzeln = new FenvitoCheckBox();
			chNullbelege = new FenvitoCheckBox();
			chKST = new FenvitoCheckBox();
			chKTR = new FenvitoCheckBox();
			chAutomatischArchivieren = new FenvitoCheckBox();
			tbNachkomma = new IntegerTextBox();
			tbMaxMahnStufe = new IntegerTextBox();
			tbZinsenMahnStufe = new IntegerTextBox();
			tbMahnRhythmus = new IntegerTextBox();
			tbZahlungsfrist = new IntegerTextBox();
			tbArchivierenAb = new IntegerTextBox();
			tbKreditlimitJahre = new IntegerTextBox();
			tbMinBetrag = new DecimalTextBox();
			tbLimitKunden = new DecimalTextBox();
			tbLimitLieferanten = new DecimalTextBox();
			tbMinBetrag.Format = tbLimitKunden.Format = tbLimitLieferanten.Format = "n2";
			pickerStSchlEinkauf = new SteuerschlüsselPicker();
			pickerStSchlVerkauf = new SteuerschlüsselPicker();
			pickerStSchlEinkauf.Schlüsselart = SchlüsselArt.Vorsteuer;
			pickerStSchlVerkauf.Schlüsselart = SchlüsselArt.Mehrwertsteuer;
			// a set-up without its default keys shows the null key
			pickerStSchlEinkauf.NullZulässig = true;
			pickerStSchlVerkauf.NullZulässig = true;
			pickerKonten = new SachKontoPicker[kontenBeschriftungen.Length];
			for (int i = 0; i < pickerKonten.Length; i++)
			{
				pickerKonten[i] = new SachKontoPicker();
				// the set-up names accounts (collective ones too), it books nothing on them
				pickerKonten[i].Funktion = KontoFunktion.Sammelkonto;
			}
			foreach (BasePicker picker in new BasePicker[] { pickerStSchlEinkauf, pickerStSchlVerkauf })
				picker.User = user;
			foreach (BasePicker picker in pickerKonten)
				picker.User = user;
			SuspendLayout();
			tcEinrichtung.SetBounds(0, 56, 560, 500);
			tcEinrichtung.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcEinrichtung.Controls.AddRange(new Control[] { tabAllgemein, tabKonten, tabMahnwesen, tabBonität });

			Zeilen(tabAllgemein, new string[] { "Kontenrahmen", "Beginn des Geschäftsjahres", "Ende des Geschäftsjahres", "Rumpfjahr",
				"Beginn der Finanzbuchhaltung", "Sollbesteuerung", "Belege einzeln verbuchen", "Nullbelege verbuchen", "Kostenstellenrechnung",
				"Kostenträgerrechnung", "Nachkommastellen", "Umsatzsteuervoranmeldung", "DATEV-Schnittstelle", "Aufteilung",
				"Steuerschlüssel Einkauf", "Steuerschlüssel Verkauf" },
				new Control[] { cobSKR, dpBeginn, dpEnde, chRumpfjahr, dpStartFibu, chSollbesteuerung, chBelegeEinzeln, chNullbelege, chKST, chKTR,
					tbNachkomma, cobUStVA, cobDatev, cobAufteilung, pickerStSchlEinkauf, pickerStSchlVerkauf });
			cobAufteilung.Width = 320;
			Zeilen(tabKonten, kontenBeschriftungen, pickerKonten);
			Zeilen(tabMahnwesen, new string[] { "Mindestbetrag", "Höchste Mahnstufe", "Zinsen ab Mahnstufe", "Mahnrhythmus (Tage)",
				"Zahlungsfrist (Tage)", "Archivieren ab", "Automatisch archivieren" },
				new Control[] { tbMinBetrag, tbMaxMahnStufe, tbZinsenMahnStufe, tbMahnRhythmus, tbZahlungsfrist, tbArchivierenAb, chAutomatischArchivieren });
			// the levels 0 (reminder) to 3, one row each
			tbStufeBezeichnung = new FenvitoTextBox[4];
			tbStufeKulanztage = new IntegerTextBox[4];
			tbStufeGebühr = new DecimalTextBox[4];
			tbStufeZinssatz = new DecimalTextBox[4];
			string[] spalten = { "Stufe", "Bezeichnung", "Kulanztage", "Gebühr", "Zinssatz" };
			int[] x = { 8, 60, 260, 350, 440 };
			for (int s = 0; s < spalten.Length; s++)
			{
				FenvitoLabel kopf = new FenvitoLabel();
				kopf.Text = Sprachtools.Translate(spalten[s]);
				kopf.SetBounds(x[s], 220, 90, 21);
				tabMahnwesen.Controls.Add(kopf);
			}
			for (int i = 0; i < 4; i++)
			{
				FenvitoLabel stufe = new FenvitoLabel();
				stufe.Text = i.ToString();
				tbStufeBezeichnung[i] = new FenvitoTextBox();
				tbStufeKulanztage[i] = new IntegerTextBox();
				tbStufeGebühr[i] = new DecimalTextBox();
				tbStufeZinssatz[i] = new DecimalTextBox();
				tbStufeGebühr[i].Format = tbStufeZinssatz[i].Format = "n2";
				Control[] zeile = { stufe, tbStufeBezeichnung[i], tbStufeKulanztage[i], tbStufeGebühr[i], tbStufeZinssatz[i] };
				for (int s = 0; s < zeile.Length; s++)
				{
					zeile[s].SetBounds(x[s], 248 + i * 28, s == 1 ? 190 : s == 0 ? 40 : 80, 21);
					tabMahnwesen.Controls.Add(zeile[s]);
				}
			}
			Zeilen(tabBonität, new string[] { "Kreditlimit-Jahre", "Kreditlimit neuer Kunden", "Kreditlimit neuer Lieferanten" },
				new Control[] { tbKreditlimitJahre, tbLimitKunden, tbLimitLieferanten });

			ClientSize = new System.Drawing.Size(560, 560);
			Controls.Add(tcEinrichtung);
			Name = "FiBuEinrichtungDialog";
			Text = Sprachtools.Translate(nurMahnwesen ? "Mahnwesen-Einrichtung" : "FiBu-Einrichtung");
			ResumeLayout(false);
		}
	}
}
