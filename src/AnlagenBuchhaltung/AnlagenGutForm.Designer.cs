using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using AnlagenBuchhaltung.AnlagenGüter;
using AnlagenBuchhaltung.Abschreibungsplan;
using AnlagenBuchhaltung.AnlageTeile;
using AnlagenBuchhaltung.Berichte;
using Benutzerverwaltung;
using Fenvito.Globalization;
using GeschäftspartnerModul;
using LieferantenModul;
using PersonalModul;
using Unternehmensstruktur;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace AnlagenBuchhaltung
{
	/// <summary>
	/// The fixed-asset window: the asset search on the left, the asset's data on tabs (general,
	/// purchase and depreciation, components, cost changes, write-downs, plan, documents, notes).
	/// This part holds its constructors, controls and the loading of the mask.
	/// </summary>
	public partial class AnlagenGutForm
	{
		private System.ComponentModel.IContainer components = null;

		private Anlagengut aktAnlagengut;
		private bool inserting;
		private bool geladen;
		private bool bearbeiten;
		private bool supressNotifyWin;

		private AnlagenGutSuchPanel ucSuchPanel;
		private FenvitoTabControl tcFormular;
		private TabPage tabAllgemein;
		private TabPage tabFaktura;
		private TabPage tabBestandteile;
		private TabPage tabVeränderungen;
		private TabPage tabAbZuschreibung;
		private TabPage tabAbschreibung;
		private TabPage tabDokumente;
		private TabPage tabNotizen;

		private EditableComboBox cobKategorie;
		private FenvitoTextBox tbInventarNr;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoTextBox tbSeriennummer;
		private BereichePicker bereichePicker1;
		private ArbeitsplatzPicker ucArbeitsplatz;
		private FenvitoComboBox cobRaum;
		private FenvitoComboBox cobNutzer;
		private GeschäftspartnerPicker ucGeschäftspartner;
		private UserPicker ucBenutzer;
		private PersonalPicker ucPersonal;
		private LeiharbeiterPicker ucLeiharbeiter;
		private FenvitoTextBox tbBemerkung;
		private PictureHolder foto;

		private LieferantPicker ucLieferant;
		private FenvitoTextBox tbBelegNr;
		private FenvitoDatePicker DateKaufdatum;
		private Label laBegonnen;
		private FenvitoDatePicker dateBegonnen;
		private Label laFertiggestellt;
		private FenvitoDatePicker dateFertiggestellt;
		private FenvitoDatePicker dateAbschrDatum;
		private DecimalTextBox tbEinkaufspreis;
		private DecimalTextBox tbANK;
		private DecimalTextBox tbPreisnachlassBetrag;
		private DecimalTextBox tbAK;
		private FenvitoDatePicker DateVerkaufsdatum;
		private DecimalTextBox tbVerkaufspreis;
		private IntegerTextBox tbNutzungsd;
		private Panel paAbschreibungsmethode;
		private FenvitoRadioButton raLinear;
		private FenvitoRadioButton raDegressiv;
		private FenvitoRadioButton raLeistung;
		private FenvitoRadioButton raKeineAbschreibung;
		private FenvitoRadioButton raSofortabschreibungGWG;
		private FenvitoRadioButton raGWGseit2008;
		private Panel paAfaSätze;
		private DecimalTextBox tbAfaSatzLinear;
		private DecimalTextBox tbAfaSatzDegressiv;
		private IntegerTextBox tbWechselJahr;
		private Panel paLeistung;
		private DecimalTextBox tbGesamtleistung;
		private DecimalTextBox tbLeistungJahr;
		private FenvitoCheckBox cbRWRedBemessung;
		private DecimalTextBox tbErinnerungsRestwert;
		private BuchungModul.SachKontoPicker ucAnlagenkonto;
		private BuchungModul.SachKontoPicker ucAbschreibungskonto;
		private DecimalTextBox tbWBW;
		private DecimalTextBox tbSchrottwert;
		private IntegerTextBox tbNutzungsdauerKalkul;

		private EditableListView lvBestandteile;
		private ColumnHeader chBezeichnung2;
		private ColumnHeader chKaufdatum2;
		private ColumnHeader chVerkaufsdatum2;
		private ColumnHeader chEinkaufspreis2;
		private ColumnHeader chVerkaufspreis2;
		private ColumnHeader chHersteller2;

		private EditableListView lvAKVeränderungen;
		private ColumnHeader chDatum;
		private ColumnHeader chBezeichnNAK;
		private ColumnHeader chArtAkVeraenderung;
		private ColumnHeader chEinkaufspreisHK;
		private ColumnHeader chBelegNr;

		private EditableListView lvAbZuschreibung;
		private ColumnHeader chDatumAbZu;
		private ColumnHeader chArtAbZu;
		private ColumnHeader chBetragAbZu;
		private ColumnHeader chGrund;

		private RadioButton raTabellarisch;
		private RadioButton raGrafisch;
		private AbschreibungsplanControl ucAbschreibungsplan;
		private GrafikAbschreibung grafikAbschreibung;

		private DocControl docControl1;
		private FenvitoTextBox tbNotizen;

		private ToolBarButton buAnlagespiegel;
		private ToolBarButton buBerichte;
		private ContextMenu cmDrucken;
		private MenuItem miAnlagenkarte;
		private MenuItem miAnlagenliste;
		private MenuItem miAbschreibungsplanJ;
		private MenuItem miAbschreibungsplanM;
		private ContextMenu cmBerichte;
		private MenuItem miZugänge;
		private MenuItem miVerschrottungsliste;
		private MenuItem miVerschrottungsprotokoll;

		public AnlagenGutForm(User user) : this(user, false)
		{
		}

		/// <param name="suche">Opened as a selection dialog: OK hands back the chosen asset.</param>
		public AnlagenGutForm(User user, bool suche) : this(user, suche, "")
		{
		}

		/// <param name="nummer">The inventory number the search starts with (empty: all).</param>
		public AnlagenGutForm(User user, bool suche, string nummer)
			: base(user, CallaTia.LizenzTyp.RW_AlgBh, "4A")
		{
			InitializeComponent();
			if (!string.IsNullOrEmpty(nummer))
				ucSuchPanel.Suchbegriff = nummer;
			InitFenvitoBaseClass(ucSuchPanel, tcFormular, suche);
			buOK.Visible = suche;
			buAbbrechen.Visible = suche;
			foreach (TabPage tp in tcFormular.TabPages)
			{
				ChangedHandlerInstallieren(tp);
				SetEditable(tp, false);
			}
			ucSuchPanel.SucheBeginnen();
			UpdateButtons();
		}

		/// <summary>The asset the mask shows (in a selection dialog: the chosen one).</summary>
		public Anlagengut AktAnlagengut
		{
			get { return aktAnlagengut; }
		}

		/// <summary>Fills the mask from the current asset.</summary>
		protected override void MaskenLaden()
		{
			if (aktAnlagengut == null)
				return;
			isLoading = true;
			try
			{
				Anlagengut a = aktAnlagengut;
				cobKategorie.SetSelectedValueDBKey(a.Kategorie == null ? 0 : a.Kategorie.ID);
				tbInventarNr.Text = a.InventarNr;
				tbBezeichnung.Text = a.Bezeichnung;
				tbSeriennummer.Text = a.Seriennummer;
				bereichePicker1.BereichsID = a.StandortID;
				ucArbeitsplatz.DatensatzID = a.ArbeitsplatzID;
				cobRaum.Text = a.Raum;
				cobNutzer.SelectedItem = a.NutzerTyp;
				if (a.NutzerTyp == NutzerTyp.Geschäftspartner)
					ucGeschäftspartner.DatensatzID = a.NutzerID;
				else if (a.NutzerTyp == NutzerTyp.Benutzer)
					ucBenutzer.DatensatzID = a.NutzerID;
				else if (a.NutzerTyp == NutzerTyp.Personal)
					ucPersonal.PersID = a.NutzerID;
				else if (a.NutzerTyp == NutzerTyp.Fremdpersonal)
					ucLeiharbeiter.LeihArbID = a.NutzerID;
				tbBemerkung.Text = a.Bemerkung;
				foto.ImageData = a.ImageData;

				ucLieferant.Lieferant = a.Lieferant;
				tbBelegNr.Text = a.BelegNr;
				DateKaufdatum.FenvitoValue = a.DateKaufdatum;
				dateBegonnen.FenvitoValue = a.DateBaubeginn;
				dateFertiggestellt.FenvitoValue = a.DateBauende;
				dateAbschrDatum.FenvitoValue = a.IsNew && a.DateKaufdatum == null && a.DateBauende == null ? null : (FenvitoDate)a.BeginnAbschreibung;
				tbEinkaufspreis.Value = a.Einkaufspreis;
				tbANK.Value = a.Anschaffungsnebenkosten;
				tbPreisnachlassBetrag.Value = a.Preisnachlass;
				tbAK.Value = a.AnschaffungskostenBerechnen() + AHKÄnderungBerechnen();
				DateVerkaufsdatum.FenvitoValue = a.DateVerkaufsdatum;
				tbVerkaufspreis.Value = a.Verkaufspreis;
				tbNutzungsd.Value = a.Nutzungsdauer;
				raLinear.Checked = a.AbschreibungsMethode == AbschreibungsMethode.linear;
				raDegressiv.Checked = a.AbschreibungsMethode == AbschreibungsMethode.degressiv;
				raLeistung.Checked = a.AbschreibungsMethode == AbschreibungsMethode.nachLeistung;
				raKeineAbschreibung.Checked = a.AbschreibungsMethode == AbschreibungsMethode.keineAbschreibung;
				raSofortabschreibungGWG.Checked = a.AbschreibungsMethode == AbschreibungsMethode.SofortabschreibungGWG;
				raGWGseit2008.Checked = a.AbschreibungsMethode == AbschreibungsMethode.AbschreibungGWGseit2008;
				tbAfaSatzLinear.Value = a.Nutzungsdauer == 0 ? 0 : 100m / a.Nutzungsdauer;
				tbAfaSatzDegressiv.Value = a.AfaSatzDegressiv;
				tbWechselJahr.Value = a.WechseljahrDegNachLin;
				tbGesamtleistung.Value = a.Gesamtleistung;
				tbLeistungJahr.Value = a.LeistungImJahr;
				cbRWRedBemessung.Checked = a.Erinnerungswert;
				tbErinnerungsRestwert.Value = a.Restwert;
				if (a.Kategorie != null)
				{
					ucAnlagenkonto.DatensatzID = a.Kategorie.AnlagenkontoID;
					ucAbschreibungskonto.DatensatzID = a.Kategorie.AbschreibKontoID;
				}
				tbWBW.Value = a.Wiederbeschaffungswert;
				tbSchrottwert.Value = a.Schrottwert;
				tbNutzungsdauerKalkul.Value = a.NutzungsdauerKalkulatorisch;
				tbNotizen.Text = a.Notizen;

				if (!a.IsNew)
				{
					Update_lvAnlageTeile();
					Update_lvAKVeränderungen();
					Update_lvAbZuschreibungen();
					docControl1.Activate(a.ID, a.Bezeichnung);
				}
				else
				{
					lvBestandteile.Items.Clear();
					lvAKVeränderungen.Items.Clear();
					lvAbZuschreibung.Items.Clear();
				}
				if (tcFormular.SelectedTab == tabAbschreibung)
					TabAbschreibungLaden();
				geladen = true;
			}
			finally
			{
				isLoading = false;
			}
		}

		/// <summary>Shows the current asset's depreciation plan as table or chart.</summary>
		private void TabAbschreibungLaden()
		{
			ucAbschreibungsplan.Laden(aktAnlagengut);
			ShowNotifications();
			if (!raTabellarisch.Checked)
				AfAGrafikAktualisieren();
		}

		/// <summary>The sum of the cost changes and components (additions count, reductions and disposals subtract).</summary>
		private decimal AHKÄnderungBerechnen()
		{
			return aktAnlagengut == null ? 0 : aktAnlagengut.ZusatzkostenBerechnen();
		}

		/// <summary>Draws the book values of the yearly plan.</summary>
		private void AfAGrafikAktualisieren()
		{
			if (aktAnlagengut == null)
			{
				grafikAbschreibung.Init(null);
				return;
			}
			grafikAbschreibung.Init(new ArrayList(new AbschreibungsplanListe(aktAnlagengut, PeriodenTyp.Jährlich).AbschreibungsPerioden));
		}

		/// <summary>Shows the messages the last plan raised, once, and clears them.</summary>
		private void ShowNotifications()
		{
			ArrayList meldungen = AbschreibungsplanListe.Notifications();
			if (!supressNotifyWin && meldungen.Count > 0)
			{
				MessageBox.Show(this, string.Join("\n", (string[])meldungen.ToArray(typeof(string))),
					Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				supressNotifyWin = true;
			}
			meldungen.Clear();
		}

		/// <summary>A new asset: an empty list entry (tag 0) and an empty mask in edit mode.</summary>
		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			inserting = true;
			aktAnlagengut = new Anlagengut();
			ucSuchPanel.AnlageGutListView.InsertNewItem(0);
			inserting = false;
			LeereMaskeLaden(tcFormular);
			MaskenLaden();
			Editiermodus(true);
			bearbeiten = true;
			tcFormular.SelectedTab = tabAllgemein;
			tbInventarNr.Focus();
		}

		/// <summary>
		/// Edit mode for the current asset. QueryEditmode takes a record's lock where it keeps one (a
		/// lock held by another user throws) and answers true when it read the record anew, which
		/// reloads the mask, as in the first-commit windows; the asset keeps none and answers false.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (aktAnlagengut == null || editiermodus)
				return;
			if (!aktAnlagengut.IsNew && aktAnlagengut.QueryEditmode())
				MaskenLaden();
			base.Bearbeiten();
			bearbeiten = true;
		}

		/// <summary>A copy of the current asset with the next inventory number of its category.</summary>
		protected override void Kopieren()
		{
			if (aktAnlagengut == null || aktAnlagengut.IsNew || !Speicherabfrage())
				return;
			inserting = true;
			aktAnlagengut = new Anlagengut(aktAnlagengut);
			ucSuchPanel.AnlageGutListView.InsertNewItem(0);
			inserting = false;
			MaskenLaden();
			Editiermodus(true);
			bearbeiten = true;
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			editiermodus = an;
			foreach (TabPage tp in tcFormular.TabPages)
				SetEditable(tp, an);
			UpdateButtons();
		}

		private void miAnlagenkarte_Click(object sender, EventArgs e)
		{
			if (aktAnlagengut != null)
				new AnlageGutDruckDialog(aktAnlagengut).ShowDialog(this);
		}

		private void miAnlagenliste_Click(object sender, EventArgs e)
		{
			new AnlageGutDruckDialog(ucSuchPanel.Query).ShowDialog(this);
		}

		private void miAbschreibungsplanJ_Click(object sender, EventArgs e)
		{
			if (aktAnlagengut != null)
				AnlagespiegelDruck.Abschreibungsplan(aktAnlagengut, false);
		}

		private void miAbschreibungsplanM_Click(object sender, EventArgs e)
		{
			if (aktAnlagengut != null)
				AnlagespiegelDruck.Abschreibungsplan(aktAnlagengut, true);
		}

		private void miZugänge_Click(object sender, EventArgs e)
		{
			new ZugängeDruckDialog().ShowDialog(this);
		}

		private void miVerschrottungsliste_Click(object sender, EventArgs e)
		{
			new VerschrottungslisteDruckDialog().ShowDialog(this);
		}

		private void miVerschrottungsprotokoll_Click(object sender, EventArgs e)
		{
			new VerschrottungsprotokollDruckDialog().ShowDialog(this);
		}

		private void buOK_Click(object sender, EventArgs e)
		{
			if (aktAnlagengut == null || aktAnlagengut.IsNew)
				DialogResult = DialogResult.None;
		}

		#region Windows Form Designer generated code

		private static Label Beschriftung(Control parent, string text, int spalte, int zeile)
		{
			Label l = new Label();
			l.Text = Sprachtools.Translate(text);
			l.Location = new Point(8 + spalte * 300, 12 + zeile * 28);
			l.Size = new Size(130, 20);
			parent.Controls.Add(l);
			return l;
		}

		private static T Feld<T>(Control parent, T c, int spalte, int zeile) where T : Control
		{
			c.Location = new Point(140 + spalte * 300, 10 + zeile * 28);
			c.Size = new Size(150, 20);
			parent.Controls.Add(c);
			return c;
		}

		private static ColumnHeader Spalte(ListView lv, string text, int breite)
		{
			ColumnHeader ch = new ColumnHeader();
			ch.Text = Sprachtools.Translate(text);
			ch.Width = breite;
			lv.Columns.Add(ch);
			return ch;
		}

		private static TabPage Seite(TabControl tc, string text)
		{
			TabPage tp = new TabPage(Sprachtools.Translate(text));
			tc.TabPages.Add(tp);
			return tp;
		}

		private static EditableListView Liste(TabPage tp)
		{
			EditableListView lv = new EditableListView();
			lv.Dock = DockStyle.Fill;
			lv.FullRowSelect = true;
			lv.HideSelection = false;
			lv.MultiSelect = false;
			lv.View = View.Details;
			tp.Controls.Add(lv);
			return lv;
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			SuspendLayout();

			ucSuchPanel = new AnlagenGutSuchPanel();
			ucSuchPanel.Dock = DockStyle.Left;
			ucSuchPanel.Width = 380;
			ucSuchPanel.AnlageGutListView.SelectedIndexChanged += new EventHandler(AnlageGutListView_SelectedIndexChanged);
			ucSuchPanel.AnlageGutListView.ItemActivate += new EventHandler(AnlageGutListView_ItemActivate);

			tcFormular = new FenvitoTabControl();
			tcFormular.Dock = DockStyle.Fill;
			tcFormular.SelectedIndexChanged += new EventHandler(tcFormular_SelectedIndexChanged);
			tabAllgemein = Seite(tcFormular, "Allgemein");
			tabFaktura = Seite(tcFormular, "Anschaffung / Abschreibung");
			tabBestandteile = Seite(tcFormular, "Bestandteile");
			tabVeränderungen = Seite(tcFormular, "AK-Veränderungen");
			tabAbZuschreibung = Seite(tcFormular, "Ab- / Zuschreibungen");
			tabAbschreibung = Seite(tcFormular, "Abschreibungsplan");
			tabDokumente = Seite(tcFormular, "Dokumente");
			tabNotizen = Seite(tcFormular, "Notizen");

			// Allgemein
			Beschriftung(tabAllgemein, "Kategorie", 0, 0);
			cobKategorie = Feld(tabAllgemein, new EditableComboBox(), 0, 0);
			cobKategorie.DropDownStyle = ComboBoxStyle.DropDownList;
			cobKategorie.SetContent("Kategorie", dbConn, "AnlagenKategorien", "KategorieID", "aKategorieName");
			cobKategorie.SelectedIndexChanged += new EventHandler(cobKategorie_SelectedIndexChanged);
			Beschriftung(tabAllgemein, "Inventar-Nr.", 0, 1);
			tbInventarNr = Feld(tabAllgemein, new FenvitoTextBox(), 0, 1);
			Beschriftung(tabAllgemein, "Bezeichnung", 0, 2);
			tbBezeichnung = Feld(tabAllgemein, new FenvitoTextBox(), 0, 2);
			Beschriftung(tabAllgemein, "Seriennummer", 0, 3);
			tbSeriennummer = Feld(tabAllgemein, new FenvitoTextBox(), 0, 3);
			Beschriftung(tabAllgemein, "Standort", 0, 4);
			bereichePicker1 = Feld(tabAllgemein, new BereichePicker(), 0, 4);
			Beschriftung(tabAllgemein, "Arbeitsplatz", 0, 5);
			ucArbeitsplatz = Feld(tabAllgemein, new ArbeitsplatzPicker(), 0, 5);
			Beschriftung(tabAllgemein, "Raum", 0, 6);
			cobRaum = Feld(tabAllgemein, new FenvitoComboBox(), 0, 6);
			if (dbConn != null)
				foreach (string raum in dbConn.getSingleColumn("SELECT DISTINCT aRaum FROM anlagegut WHERE aRaum<>'' ORDER BY aRaum"))
					cobRaum.Items.Add(raum);
			Beschriftung(tabAllgemein, "Nutzertyp", 0, 7);
			cobNutzer = Feld(tabAllgemein, new FenvitoComboBox(), 0, 7);
			cobNutzer.DropDownStyle = ComboBoxStyle.DropDownList;
			cobNutzer.Items.AddRange(NutzerTyp.GetValues());
			cobNutzer.SelectedIndexChanged += new EventHandler(cobNutzer_SelectedIndexChanged);
			Beschriftung(tabAllgemein, "Nutzer", 0, 8);
			ucGeschäftspartner = Feld(tabAllgemein, new GeschäftspartnerPicker(), 0, 8);
			ucBenutzer = Feld(tabAllgemein, new UserPicker(), 0, 8);
			ucPersonal = Feld(tabAllgemein, new PersonalPicker(), 0, 8);
			ucLeiharbeiter = Feld(tabAllgemein, new LeiharbeiterPicker(), 0, 8);
			ucGeschäftspartner.Visible = ucBenutzer.Visible = ucPersonal.Visible = ucLeiharbeiter.Visible = false;
			Beschriftung(tabAllgemein, "Bemerkung", 0, 9);
			tbBemerkung = Feld(tabAllgemein, new FenvitoTextBox(), 0, 9);
			tbBemerkung.Multiline = true;
			tbBemerkung.Height = 60;
			foto = new PictureHolder();
			foto.Location = new Point(320, 10);
			foto.Size = new Size(200, 160);
			tabAllgemein.Controls.Add(foto);

			// Anschaffung / Abschreibung
			Beschriftung(tabFaktura, "Lieferant", 0, 0);
			ucLieferant = Feld(tabFaktura, new LieferantPicker(), 0, 0);
			Beschriftung(tabFaktura, "Beleg-Nr.", 0, 1);
			tbBelegNr = Feld(tabFaktura, new FenvitoTextBox(), 0, 1);
			Beschriftung(tabFaktura, "Kaufdatum", 0, 2);
			DateKaufdatum = Feld(tabFaktura, new FenvitoDatePicker(), 0, 2);
			DateKaufdatum.AllowEmpty = true;
			DateKaufdatum.Validated += new EventHandler(DateKaufdatum_Validated);
			laBegonnen = Beschriftung(tabFaktura, "Bau begonnen", 0, 3);
			dateBegonnen = Feld(tabFaktura, new FenvitoDatePicker(), 0, 3);
			dateBegonnen.AllowEmpty = true;
			laFertiggestellt = Beschriftung(tabFaktura, "Bau fertiggestellt", 0, 4);
			dateFertiggestellt = Feld(tabFaktura, new FenvitoDatePicker(), 0, 4);
			dateFertiggestellt.AllowEmpty = true;
			dateFertiggestellt.Validated += new EventHandler(dateFertiggestellt_Validated);
			Beschriftung(tabFaktura, "Beginn Abschreibung", 0, 5);
			dateAbschrDatum = Feld(tabFaktura, new FenvitoDatePicker(), 0, 5);
			dateAbschrDatum.AllowEmpty = true;
			dateAbschrDatum.Protected = true;
			Beschriftung(tabFaktura, "Einkaufspreis", 0, 6);
			tbEinkaufspreis = Feld(tabFaktura, new DecimalTextBox(), 0, 6);
			Beschriftung(tabFaktura, "Anschaffungsnebenkosten", 0, 7);
			tbANK = Feld(tabFaktura, new DecimalTextBox(), 0, 7);
			Beschriftung(tabFaktura, "Preisnachlass", 0, 8);
			tbPreisnachlassBetrag = Feld(tabFaktura, new DecimalTextBox(), 0, 8);
			Beschriftung(tabFaktura, "Anschaffungskosten", 0, 9);
			tbAK = Feld(tabFaktura, new DecimalTextBox(), 0, 9);
			tbAK.ReadOnly = true;
			Beschriftung(tabFaktura, "Verkaufsdatum", 0, 10);
			DateVerkaufsdatum = Feld(tabFaktura, new FenvitoDatePicker(), 0, 10);
			DateVerkaufsdatum.AllowEmpty = true;
			Beschriftung(tabFaktura, "Verkaufspreis", 0, 11);
			tbVerkaufspreis = Feld(tabFaktura, new DecimalTextBox(), 0, 11);
			Beschriftung(tabFaktura, "Anlagenkonto", 0, 12);
			ucAnlagenkonto = Feld(tabFaktura, new BuchungModul.SachKontoPicker(), 0, 12);
			Beschriftung(tabFaktura, "Abschreibungskonto", 0, 13);
			ucAbschreibungskonto = Feld(tabFaktura, new BuchungModul.SachKontoPicker(), 0, 13);

			Beschriftung(tabFaktura, "Nutzungsdauer (Jahre)", 1, 0);
			tbNutzungsd = Feld(tabFaktura, new IntegerTextBox(), 1, 0);
			tbNutzungsd.Validated += new EventHandler(tbNutzungsd_Validated);
			paAbschreibungsmethode = new Panel();
			paAbschreibungsmethode.Location = new Point(308, 38);
			paAbschreibungsmethode.Size = new Size(290, 100);
			tabFaktura.Controls.Add(paAbschreibungsmethode);
			raLinear = Methode("linear", 0, 0);
			raDegressiv = Methode("degressiv", 1, 0);
			raLeistung = Methode("nach Leistung", 0, 1);
			raKeineAbschreibung = Methode("keine Abschreibung", 1, 1);
			raSofortabschreibungGWG = Methode("Sofortabschreibung GWG", 0, 2);
			raGWGseit2008 = Methode("GWG-Pool", 1, 2);
			paAfaSätze = new Panel();
			paAfaSätze.Location = new Point(300, 140);
			paAfaSätze.Size = new Size(300, 90);
			tabFaktura.Controls.Add(paAfaSätze);
			Beschriftung(paAfaSätze, "AfA-Satz linear %", 0, 0);
			tbAfaSatzLinear = Feld(paAfaSätze, new DecimalTextBox(), 0, 0);
			tbAfaSatzLinear.Validated += new EventHandler(tbAfaSatz_Validated);
			Beschriftung(paAfaSätze, "AfA-Satz degressiv %", 0, 1);
			tbAfaSatzDegressiv = Feld(paAfaSätze, new DecimalTextBox(), 0, 1);
			Beschriftung(paAfaSätze, "Wechsel auf linear (Jahr)", 0, 2);
			tbWechselJahr = Feld(paAfaSätze, new IntegerTextBox(), 0, 2);
			paLeistung = new Panel();
			paLeistung.Location = new Point(300, 140);
			paLeistung.Size = new Size(300, 62);
			paLeistung.Visible = false;
			tabFaktura.Controls.Add(paLeistung);
			Beschriftung(paLeistung, "Gesamtleistung", 0, 0);
			tbGesamtleistung = Feld(paLeistung, new DecimalTextBox(), 0, 0);
			tbGesamtleistung.Validated += new EventHandler(tbGesamtleistung_Validated);
			Beschriftung(paLeistung, "Leistung im Jahr", 0, 1);
			tbLeistungJahr = Feld(paLeistung, new DecimalTextBox(), 0, 1);
			cbRWRedBemessung = new FenvitoCheckBox();
			cbRWRedBemessung.Text = Sprachtools.Translate("Erinnerungswert");
			cbRWRedBemessung.Location = new Point(308, 234);
			cbRWRedBemessung.Size = new Size(130, 20);
			tabFaktura.Controls.Add(cbRWRedBemessung);
			tbErinnerungsRestwert = Feld(tabFaktura, new DecimalTextBox(), 1, 8);
			Beschriftung(tabFaktura, "Wiederbeschaffungswert", 1, 9);
			tbWBW = Feld(tabFaktura, new DecimalTextBox(), 1, 9);
			Beschriftung(tabFaktura, "Schrottwert", 1, 10);
			tbSchrottwert = Feld(tabFaktura, new DecimalTextBox(), 1, 10);
			Beschriftung(tabFaktura, "Nutzungsdauer kalkulatorisch", 1, 11);
			tbNutzungsdauerKalkul = Feld(tabFaktura, new IntegerTextBox(), 1, 11);

			// Bestandteile
			lvBestandteile = Liste(tabBestandteile);
			chBezeichnung2 = Spalte(lvBestandteile, "Bezeichnung", 150);
			chKaufdatum2 = Spalte(lvBestandteile, "Kaufdatum", 80);
			chVerkaufsdatum2 = Spalte(lvBestandteile, "Verkaufsdatum", 80);
			chEinkaufspreis2 = Spalte(lvBestandteile, "Einkaufspreis", 80);
			chVerkaufspreis2 = Spalte(lvBestandteile, "Verkaufspreis", 80);
			chHersteller2 = Spalte(lvBestandteile, "Hersteller", 120);
			lvBestandteile.ItemHinzufügen += new ListViewEditEventHandler(lvBestandteile_ItemHinzufügen);
			lvBestandteile.ItemLöschen += new ListViewEditEventHandler(lvBestandteile_ItemLöschen);

			// AK-Veränderungen
			lvAKVeränderungen = Liste(tabVeränderungen);
			chDatum = Spalte(lvAKVeränderungen, "Datum", 80);
			chBezeichnNAK = Spalte(lvAKVeränderungen, "Bezeichnung", 150);
			chArtAkVeraenderung = Spalte(lvAKVeränderungen, "Art", 150);
			chEinkaufspreisHK = Spalte(lvAKVeränderungen, "Betrag", 80);
			chBelegNr = Spalte(lvAKVeränderungen, "Beleg-Nr.", 80);
			lvAKVeränderungen.ItemHinzufügen += new ListViewEditEventHandler(lvAKVeränderungen_ItemHinzufügen);
			lvAKVeränderungen.ItemBearbeiten += new ListViewEditEventHandler(lvAKVeränderungen_ItemBearbeiten);
			lvAKVeränderungen.ItemLöschen += new ListViewEditEventHandler(lvAKVeränderungen_ItemLöschen);

			// Ab- / Zuschreibungen
			lvAbZuschreibung = Liste(tabAbZuschreibung);
			chDatumAbZu = Spalte(lvAbZuschreibung, "Datum", 80);
			chArtAbZu = Spalte(lvAbZuschreibung, "Art", 150);
			chBetragAbZu = Spalte(lvAbZuschreibung, "Betrag", 80);
			chGrund = Spalte(lvAbZuschreibung, "Grund", 150);
			lvAbZuschreibung.ItemHinzufügen += new ListViewEditEventHandler(lvAbZuschreibung_ItemHinzufügen);
			lvAbZuschreibung.ItemBearbeiten += new ListViewEditEventHandler(lvAbZuschreibung_ItemBearbeiten);
			lvAbZuschreibung.ItemLöschen += new ListViewEditEventHandler(lvAbZuschreibung_ItemLöschen);

			// Abschreibungsplan
			Panel paAnsicht = new Panel();
			paAnsicht.Dock = DockStyle.Top;
			paAnsicht.Height = 28;
			raTabellarisch = new RadioButton();
			raTabellarisch.Text = Sprachtools.Translate("Tabelle");
			raTabellarisch.Location = new Point(8, 4);
			raTabellarisch.Checked = true;
			raTabellarisch.CheckedChanged += new EventHandler(raTabellarisch_CheckedChanged);
			raGrafisch = new RadioButton();
			raGrafisch.Text = Sprachtools.Translate("Grafik");
			raGrafisch.Location = new Point(120, 4);
			paAnsicht.Controls.Add(raTabellarisch);
			paAnsicht.Controls.Add(raGrafisch);
			ucAbschreibungsplan = new AbschreibungsplanControl();
			ucAbschreibungsplan.Dock = DockStyle.Fill;
			grafikAbschreibung = new GrafikAbschreibung();
			grafikAbschreibung.Dock = DockStyle.Fill;
			grafikAbschreibung.Visible = false;
			tabAbschreibung.Controls.Add(ucAbschreibungsplan);
			tabAbschreibung.Controls.Add(grafikAbschreibung);
			tabAbschreibung.Controls.Add(paAnsicht);

			// Dokumente, Notizen
			docControl1 = new DocControl();
			docControl1.Name = "anlagegutdokumente";
			docControl1.Dock = DockStyle.Fill;
			tabDokumente.Controls.Add(docControl1);
			tbNotizen = new FenvitoTextBox();
			tbNotizen.Multiline = true;
			tbNotizen.Dock = DockStyle.Fill;
			tabNotizen.Controls.Add(tbNotizen);

			// Toolbar and menus
			buKopieren.Visible = true;
			buAnlagespiegel = new ToolBarButton(Sprachtools.Translate("Anlagespiegel"));
			buBerichte = new ToolBarButton(Sprachtools.Translate("Berichte"));
			toolBar.Buttons.Add(buAnlagespiegel);
			toolBar.Buttons.Add(buBerichte);
			miAnlagenkarte = new MenuItem(Sprachtools.Translate("Anlagenkarte"), new EventHandler(miAnlagenkarte_Click));
			miAnlagenliste = new MenuItem(Sprachtools.Translate("Anlagenliste"), new EventHandler(miAnlagenliste_Click));
			miAbschreibungsplanJ = new MenuItem(Sprachtools.Translate("Abschreibungsplan jährlich"), new EventHandler(miAbschreibungsplanJ_Click));
			miAbschreibungsplanM = new MenuItem(Sprachtools.Translate("Abschreibungsplan monatlich"), new EventHandler(miAbschreibungsplanM_Click));
			cmDrucken = new ContextMenu(new MenuItem[] { miAnlagenkarte, miAnlagenliste, miAbschreibungsplanJ, miAbschreibungsplanM });
			miZugänge = new MenuItem(Sprachtools.Translate("Zugänge"), new EventHandler(miZugänge_Click));
			miVerschrottungsliste = new MenuItem(Sprachtools.Translate("Verschrottungsliste"), new EventHandler(miVerschrottungsliste_Click));
			miVerschrottungsprotokoll = new MenuItem(Sprachtools.Translate("Verschrottungsprotokoll"), new EventHandler(miVerschrottungsprotokoll_Click));
			cmBerichte = new ContextMenu(new MenuItem[] { miZugänge, miVerschrottungsliste, miVerschrottungsprotokoll });
			buOK.Click += new EventHandler(buOK_Click);

			Controls.Add(tcFormular);
			Controls.Add(ucSuchPanel);
			ClientSize = new Size(1100, 640);
			Name = "AnlagenGutForm";
			Text = Sprachtools.Translate("Anlagegüter");
			ResumeLayout(false);
		}

		private FenvitoRadioButton Methode(string text, int spalte, int zeile)
		{
			FenvitoRadioButton ra = new FenvitoRadioButton();
			ra.Text = Sprachtools.Translate(text);
			ra.Location = new Point(spalte * 145, zeile * 28);
			ra.Size = new Size(140, 24);
			ra.CheckedChanged += delegate { UpdateButtons(); };
			paAbschreibungsmethode.Controls.Add(ra);
			return ra;
		}

		#endregion
	}
}
