/*
 * Runs the dialog that creates or edits one work-step position of a technology. One constructor
 * edits an existing position: it loads the position into the form, fills the material and assembly
 * lists, and enables the previous/next buttons by the position's place in the technology. Another
 * constructor starts a new position at a given number and leaves the quantity fields locked. Both
 * run Init, which fills the execution-mode combo box, resets the deletion tables, wires the tree
 * view's edit events and rebuilds the material context menu. The execution-mode handler keeps the
 * fixed and variable quantities mutually exclusive, and it saves the value it clears so that
 * switching back can restore it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using PPS.Planung.Arbeitsgänge;
using ArtikelModul;
using ArtikelModul.Rabatte;
using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;
using PersonalModul;
using Control = System.Windows.Forms.Control;


namespace PPS.Planung.Technologien
    {
	public partial class TechArbeitsgangAddDlg : FenvitoBaseDialog
	{
		private GroupBox gbAG;
		private FenvitoLabel label2;
		private Button buOK;
		private Button buAbbrechen;
		private IntegerTextBox tbPosition;
		private FenvitoLabel lbBetriebsmittel;
		private IContainer components;
		private FenvitoLabel lEinheit;
		private FenvitoTabControl tabControl1;
		private TabPage tabUebersicht;
		private TabPage tabBedingung;
		private FenvitoListView lvPosition;
		private ColumnHeader chPosNr;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chPosNrB;
		private ColumnHeader chBezeichnungB;
		private GroupBox gbDef;
		private FenvitoListView lvBedingungen;
		private GroupBox gbMoeglichkeiten;
		private DecimalTextBox tbProz;
		private FenvitoRadioButton rbProz;
		private FenvitoRadioButton rbGleich;
		private FenvitoButton buAdd;
		private FenvitoButton buRemove;
		private ColumnHeader chBedingungB;
		private FenvitoCheckBox cbKalkSperre;
		private FenvitoCheckBox cbFremd;
		private FenvitoCheckBox cbEigen;
		private FenvitoLabel lMengeFix;
		private FenvitoLabel lMengeVar;
		private TechnologiePositionPicker ucTechnologiePosition;
		private FenvitoLabel laÜbergabemenge;
		private FenvitoLabel laMaxTransport;
		private EinheitenControl ucÜbergabemenge;
		private EinheitenControl ucMaxTransport;
		private ColumnHeader chÜbergabemenge;
		private ColumnHeader chMaxTransport;
		private FenvitoRadioButton rbStandard;
		private FenvitoRadioButton rbOptional;
		private ImageList imageList1;
		private FenvitoLabel label4;
		private EinheitenControl ucBearbeitungsmenge;
		private DecimalTextBox tbMengeFix;
		private DecimalTextBox tbMengeVar;
		private EinheitenControl ucBenötigteMenge;
		private ImageList ilCheckbox;
		private TabPage tabFremdleistung;
		private TabPage tabEigenleistung;
		private Hashtable zuLöschendeTPMZ;
		private Hashtable zuLöschendeMatPositionen;
		private Hashtable zuLöschendeTechPositionen;
		private Hashtable gelöschteTechIDs;
		private bool isLoading;
		private bool closedByKey;
		private FenvitoEinrichtung aktPPSEinrichtung;
		private int aktPosNummer;
		private TechnologiePosition techPos;
		private Zeitobjekt zeitObjektKopie;
		private AusschussObjekt ausschussObjektKopie;
		private bool isPositionEdit;
		private bool zeitenLaden;
		private Technologie aktTechnologie;
		private GroupBox gbAGDaten;
		private PPS.Planung.Arbeitsgänge.ProduktionZeitEingabeControl ucDurchlaufZyklus;
		private GroupBox groupBox1;
		private PPS.Planung.Arbeitsgänge.AusschussControl ucAusschuss;
		private TabPage tabRessourcen;
		private TabPage tabMaterial;
		private FocusableGroupBox gbMaterial;
		private EditableListView lvMaterialZuordnung;
		private ColumnHeader chMatOptional;
		private ColumnHeader chMatNr;
		private ColumnHeader chMatBez;
		private ColumnHeader chMatMengeVar;
		private ColumnHeader chMatMengeFix;
		private TabPage tabBaugruppen;
		private FocusableGroupBox fgBaugruppen;
		private EditableTechnologieTreeView lvTechnologieZuordnung;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader5;
		private ColumnHeader columnHeader6;
		private ColumnHeader columnHeader7;
		private ColumnHeader columnHeader8;
		private ColumnHeader columnHeader9;
		private ColumnHeader columnHeader10;
		private ColumnHeader columnHeader11;
		private ColumnHeader columnHeader12;
		private FenvitoTabControl tabControl2;
		private GroupBox groupBox5;
		private PPS.Planung.Arbeitsgänge.RessourcenControl ucRessourcen;
		private GroupBox groupBox8;
		private FenvitoLabel label3;
		private DecimalTextBox tbFixeKosten;
		private FenvitoLabel label1;
		private GroupBox groupBox4;
		private FenvitoRichTextBox rtbBemerkung;
		private FenvitoLabel lBemerkung;
		private FenvitoButton buLangtext;
		private GroupBox groupBox6;
		private ArtikelModul.ArtikelPicker ucArtikel;
		private FenvitoLabel label6;
		private FenvitoLabel label7;
		private FenvitoTextBox tbArtikelBezeichnung;
		private FenvitoLabel label8;
		private FenvitoRichTextBox rtbArtikelBemerkung;
		private ArtikelModul.Rabatte.FremdleistungsArtikelStaffelpreiseControl ucFremdleistungArtikelAnbieterliste;
		private FenvitoButton buPreisanfrage;
		private PPS.Planung.Arbeitsgänge.Arbeitsgang letzterArbeitsgang;
		private bool modified;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label5;
		private ColumnHeader chMatBez2;
		private ErrorProvider errorProvider;
		private FenvitoTextBox tbArtikelBezeichnung2;
		private FenvitoLabel fenvitoLabel1;
		private FenvitoDatePicker dateDatum;
		private FenvitoTextBox tbVersion;
		private FenvitoTextBox tbZeichnungsnummer;
		private FenvitoLabel fenvitoLabel4;
		private FenvitoLabel fenvitoLabel3;
		private FenvitoLabel fenvitoLabel2;
		private Button buVor;
		private Button buZurück;
		private FenvitoTabControl tabFL;
		private TabPage tabPreise;
		private TabPage tabAnfragen;
		private FenvitoListView lvPreisanfragen;
		private ColumnHeader chBelegnummer;
		private ColumnHeader chLieferant;
		private ColumnHeader chMenge;
		private ColumnHeader chEinzelpreis;
		private ColumnHeader chRabatt;
		private ColumnHeader chGesamtpreis;
		private ColumnHeader chLiefertermin;
		private ColumnHeader chZahlungsbedingungen;
		private bool PreisanfragenGeladen;
		private ColumnHeader chBez;
		private FenvitoLabel fenvitoLabel5;
		private FenvitoComboBox cobDurchführungen;
		private GroupBox gbBeistellung;
		private FenvitoCheckBox cbBerücksichtigen;
		private FenvitoLabel laWert;
		private PPS.Planung.Arbeitsgänge.BeistellListView lvBeistellungen;
		private ColumnHeader chMatKBS;
		private MenuItem miStückliste;
		private bool readOnly;
		private bool textChanged;
		private BedingungPosition currentBedingungPos;

		/// <summary>
		/// True when this dialog has set its own flag or when the resources control reports its own
		/// change, so edits made only on the resources tab also count.
		/// </summary>
		public bool IsModified
			{
			get
				{
				return modified || ucRessourcen.isModified;
				}
			}
		/// <summary>
		/// Holds the value of each quantity field while the other execution mode zeroes it. Both
		/// start at 1, so the first switch into a mode puts 1 into a field that is 0.
		/// </summary>
		private decimal tbMengeFixValue = 1;
		private decimal tbMengeVarValue = 1;
		/// <summary>
		/// Builds a .NET standard numeric format string from the configured number of decimal
		/// places, for example 3 places gives "n3", which shows 1234.5 as "1,234.500" under an
		/// English culture.
		/// </summary>
		private string anzahlNachkomma
			{
			get
				{
				return "n" + PPSEinrichtung.MengenAngabenNKS_PPS;
				}
			}

		private string anzahlNachkommaWährung
			{
			get
				{
				return "n" + PPSEinrichtung.WährungsangabenNKS;
				}
			}

		private string anzahlNachkommaEinzelpreis
			{
			get
				{
				return "n" + PPSEinrichtung.EinzelpreiseNKS_PPS;
				}
			}

		string letzteArtikelnummer = "";

		TechArbeitsgangAddDlg.Aktion eAktion = TechArbeitsgangAddDlg.Aktion.None;
		/// <summary>
		/// Loads the settings on first access and keeps them in aktPPSEinrichtung. Init checks that
		/// field directly, so its block runs only while nothing has been loaded yet.
		/// </summary>
		FenvitoEinrichtung PPSEinrichtung
			{
			get
				{
				if (aktPPSEinrichtung != null)
					return aktPPSEinrichtung;
				return aktPPSEinrichtung = FenvitoEinrichtung.GetEinrichtung();
				}
			}

		public int AktPosNum
			{
			get
				{
				return aktPosNummer;
				}
			set
				{
				aktPosNummer = value;
				}
			}

		public TechnologiePosition TechPos
			{
			get
				{
				return techPos;
				}
			}
		public Hashtable ZuLöschendeTPMZ
			{
			get
				{
				return zuLöschendeTPMZ;
				}
			}
		public Hashtable GelöschteTechIDs
			{
			get
				{
				return gelöschteTechIDs;
				}
			}
		/// <summary>
		/// int.Parse throws a FormatException when the position text box is empty or not a whole
		/// number.
		/// </summary>
		public int PosNummer
			{
			get
				{
				return int.Parse(tbPosition.Text);
				}
			set
				{
				tbPosition.Text = value.ToString();
				}
			}
		#region ReadOnly Modus
		/// <summary>
		/// Locks every editable control and disables OK, Add and Remove. It also sets readOnly,
		/// which Init reads when it sets the edit mode of the lead-time control and which other
		/// members use to refuse changes.
		/// </summary>
		public void SetReadOnly()
			{
			ucTechnologiePosition.Enabled = false;
			tbMengeVar.Protected = true;
			tbMengeFix.Protected = true;
			ucBenötigteMenge.Protected = true;
			ucBearbeitungsmenge.Protected = true;
			ucBenötigteMenge.Protected = true;
			ucBearbeitungsmenge.Protected = true;
			cbEigen.Protected = true;
			cbFremd.Protected = true;
			cbKalkSperre.Protected = true;
			rbStandard.Protected = true;
			rbOptional.Protected = true;
			cobDurchführungen.Protected = true;
			tbFixeKosten.Protected = true;
			rtbBemerkung.Protected = true;
			ucDurchlaufZyklus.EditMode = false;
			ucAusschuss.Protected = true;

			ucRessourcen.SetReadOnly();
			lvMaterialZuordnung.Protected = true;
			lvTechnologieZuordnung.Protected = true;
			ucArtikel.Protected = true;
			tbArtikelBezeichnung.Protected = true;
			tbArtikelBezeichnung2.Protected = true;
			rtbArtikelBemerkung.Protected = true;
			buPreisanfrage.Enabled = false;
			cbBerücksichtigen.Protected = true;
			lvBeistellungen.Protected = true;
			ucFremdleistungArtikelAnbieterliste.Protected = true;
			lvPreisanfragen.Protected = true;

			rbGleich.Protected = true;
			rbProz.Protected = true;
			ucÜbergabemenge.Protected = true;
			ucMaxTransport.Protected = true;
			lvPosition.Protected = true;
			buAdd.Enabled = false;
			buRemove.Enabled = false;
			lvBedingungen.Protected = true;
			readOnly = true;
			buOK.Enabled = false;
			}


		#endregion

		public int SelectedMainTab
			{
			get
				{
				return tabControl1.SelectedIndex;
				}
			// Accepts only 0 to TabPages.Count - 1 and throws an ArgumentException otherwise. The
			// tab-change handler is called directly because assigning the page that is already
			// selected raises no SelectedIndexChanged event, and the setup that depends on the tab
			// would then be skipped.
			set
				{
				if (value < tabControl1.TabPages.Count && value > -1)
					{
					tabControl1.SelectedTab = tabControl1.TabPages[value];
					tabControl1_SelectedIndexChanged(null, EventArgs.Empty);
					return;
					}
				throw new ArgumentException(Sprachtools.Translate("Der Property TechArbeitsgangAddDlg.SelectedMainTab wurde ein ungültiger Index zugewiesen."));
				}
			}

		public int SelectedSubTab
			{
			get
				{
				return tabControl2.SelectedIndex;
				}
			// Uses the same range check as SelectedMainTab, but it does not call any handler
			// afterwards.
			set
				{
				if (value < tabControl2.TabPages.Count && value > -1)
					{
					tabControl2.SelectedTab = tabControl2.TabPages[value];
					return;
					}
				throw new ArgumentException(Sprachtools.Translate("Der Property TechArbeitsgangAddDlg.SelectedSubTab wurde ein ungültiger Index zugewiesen."));
				}
			}

		/// <summary>
		/// Keeps separate Zeitobjekt and AusschussObjekt instances, built from the position's
		/// Eigenleistung through their constructors. Both stay null when there is no position, no
		/// Arbeitsgang or no Eigenleistung. It must run after techPos is assigned, because it reads
		/// that field.
		/// </summary>
		private void KopiereZeitUndAusschuss()
			{
			if (techPos == null || techPos.Arbeitsgang == null || techPos.Arbeitsgang.Eigenleistung == null)
				{
				ausschussObjektKopie = null;
				zeitObjektKopie = null;
				return;
				}
			Eigenleistung eigenleistung = techPos.Arbeitsgang.Eigenleistung;
			zeitObjektKopie = eigenleistung.Zeitobjekt == null ? null : new Zeitobjekt(eigenleistung.Zeitobjekt);
			ausschussObjektKopie = eigenleistung.AusschussObjekt == null ? null : new AusschussObjekt(eigenleistung.AusschussObjekt);
			}

		public bool TechnologiePositionNurEinmalAuswählen
			{
			get
				{
				return ucTechnologiePosition.NurEinmalAuswählen;
				}
			set
				{
				ucTechnologiePosition.NurEinmalAuswählen = value;
				}
			}

		/// <summary>
		/// Builds only the designer controls and the empty deletion tables, without calling Init.
		/// techPos is still null here, so KopiereZeitUndAusschuss sets both copies to null.
		/// </summary>
		public TechArbeitsgangAddDlg()
			{
			InitializeComponent();
			KopiereZeitUndAusschuss();
			closedByKey = false;
			ucTechnologiePosition.NurEinmalAuswählen = false;
			zuLöschendeTPMZ = new Hashtable();
			zuLöschendeMatPositionen = new Hashtable();
			zuLöschendeTechPositionen = new Hashtable();
			gelöschteTechIDs = new Hashtable();
			Technologie.CacheDataFromDB_StammtechnologieID = true;
			}

		/// <summary>
		/// Edit path: customizing starts before the controls exist, techPos is assigned before the
		/// copies are taken, and Init must run before MaskenLaden so the combo box items and
		/// default values are present when the position's data is written over them.
		/// </summary>
		public TechArbeitsgangAddDlg(Technologie aktTechnologie, TechnologiePosition pos)
			{
			InitializeCustomizing(Fenvito.Dal.Schema.Tables.Techposition);
			closedByKey = false;
			this.techPos = pos;
			this.aktTechnologie = aktTechnologie;
			KopiereZeitUndAusschuss();
			InitializeComponent();
			Init();
			MaskenLaden(pos);
			ucFremdleistungArtikelAnbieterliste.TechnologiePositionsID = pos.PosID;
			ucTechnologiePosition.Protected = true;
			this.Text = Sprachtools.Translate("Technologieposition bearbeiten");
			buOK.Text = Sprachtools.Translate("OK");
			techPos.IsNew = false;
			Customizing.RecordChanged();
			// Turns on the article cache only while the two lists are filled, and the finally
			// block restores the earlier setting even if filling throws.
			var tempArtikelNurFUCache = ArtikelModul.Artikel.CacheDataFromDB;
			try
				{
				ArtikelModul.Artikel.CacheDataFromDB = true;
				FillMaterialListView();
				UpdateBaugruppenTreeView();
				}
			finally
				{
				ArtikelModul.Artikel.CacheDataFromDB = tempArtikelNurFUCache;
				}

			tbMengeVar.Focus();
			tbMengeVar.Select();
			ActivateMainControls(true);
			FenvitoDialogHelper.ChangedHandlerInstallieren(this, DatensatzWurdeVerändert);

			// Compares by ID with the first and last entries of the collection. With three
			// positions, editing the first disables the back button and editing the third disables
			// the forward button. With a single position, both buttons are disabled.
			if (aktTechnologie.Positioncollection.Count > 0)
				{
				if (aktTechnologie.Positioncollection[0].ID == pos.ID)
					buZurück.Enabled = false;
				if (aktTechnologie.Positioncollection[aktTechnologie.Positioncollection.Count - 1].ID == pos.ID)
					buVor.Enabled = false;
				}
			}

		/// <summary>
		/// New-position path: navigation is hidden and OK reads "Weiter".
		/// ActivateMainControls(false) protects the quantity, flag and cost fields, so the user
		/// begins with the position picker, which has the focus.
		/// </summary>
		public TechArbeitsgangAddDlg(TechnologiePosition techPos, Technologie aktTechnologie, int posnummer)
			{
			InitializeCustomizing(Fenvito.Dal.Schema.Tables.Techposition);
			closedByKey = false;
			this.techPos = techPos;
			this.aktTechnologie = aktTechnologie;
			KopiereZeitUndAusschuss();
			InitializeComponent();
			buVor.Visible = false;
			buZurück.Visible = false;
			Init();
			Customizing.RecordChanged();
			this.tbPosition.Text = posnummer.ToString();
			aktPosNummer = posnummer;
			isPositionEdit = false;
			buOK.Text = Sprachtools.Translate("Weiter");
			FillMaterialListView();
			UpdateBaugruppenTreeView();
			ucTechnologiePosition.Focus();
			ucTechnologiePosition.Select();
			ActivateMainControls(false);
			FenvitoDialogHelper.ChangedHandlerInstallieren(this, DatensatzWurdeVerändert);
			}

		/// <summary>
		/// Runs once in each of the two parameterised constructors, so the handlers added here are
		/// attached once per dialog.
		/// </summary>
		void Init()
			{
			Technologie.CacheDataFromDB_StammtechnologieID = true;

			// The leading empty string gives the combo box a blank choice. Selecting it changes
			// nothing in the handler, because a string does not cast to DurchführungenArt.
			cobDurchführungen.Items.Clear();
			cobDurchführungen.Items.Add("");
			cobDurchführungen.Items.AddRange(PPS.Planung.Arbeitsgänge.DurchführungenArt.GetValues());
			this.HandBuchTyp = HandBuchTyp.PlanungTechnologie;


			tabControl1_SelectedIndexChanged(null, EventArgs.Empty);
			ShowTabPages(false);

			lvMaterialZuordnung.SmallImageList = ilCheckbox;

			ucBenötigteMenge.ComboboxProtected = true;

			if (aktPPSEinrichtung == null)
				{
				ucÜbergabemenge.Einheit = WindowsControlLibrary.Einheiten.GetStandardEinheit(WindowsControlLibrary.EinheitKategorie.Menge);
				ucMaxTransport.Einheit = WindowsControlLibrary.Einheiten.GetStandardEinheit(WindowsControlLibrary.EinheitKategorie.Menge);
				ucMaxTransport.MaxNachkommaStellen = PPSEinrichtung.MengenAngabenNKS_PPS;
				ucÜbergabemenge.MaxNachkommaStellen = PPSEinrichtung.MengenAngabenNKS_PPS;
				// The decimal built here is zero with a scale of one, that is 0.0, and it becomes
				// the lowest value the field allows.
				tbFixeKosten.MinValue = new decimal(0, 0, 0, false, 1);
				tbFixeKosten.Format = "n" + PPSEinrichtung.EinzelpreiseNKS_PPS;
				}

			// Replaces any tables made earlier with empty ones, so the dialog starts with no
			// pending deletions of material assignments, material positions or technology
			// positions.
			zuLöschendeTPMZ = new Hashtable();
			zuLöschendeMatPositionen = new Hashtable();
			zuLöschendeTechPositionen = new Hashtable();
			gelöschteTechIDs = new Hashtable();
			ucTechnologiePosition.User = Benutzerverwaltung.User.Current;
			ucBearbeitungsmenge.User = Benutzerverwaltung.User.Current;
			ucBenötigteMenge.User = Benutzerverwaltung.User.Current;
			lvMaterialZuordnung.Empty();
			lvTechnologieZuordnung.Empty();
			lvTechnologieZuordnung.ItemHinzufügen += new ListViewEditEventHandler(lvTechnologieZuordnung_ItemHinzufügen);
			lvTechnologieZuordnung.ItemLöschen += new ListViewEditEventHandler(lvTechnologieZuordnung_ItemLöschen);
			lvTechnologieZuordnung.ItemBearbeiten += new ListViewEditEventHandler(lvTechnologieZuordnung_ItemBearbeiten);
			lvTechnologieZuordnung.ItemPosBearbeiten += new ListViewEditEventHandler(lvTechnologieZuordnung_ItemPosBearbeiten);

			ucTechnologiePosition.PositionsTyp = PositionsTyp.Arbeitsgang;
			ucDurchlaufZyklus.EditMode = !readOnly;
			ucAusschuss.EditMode = true;
			rbStandard.Checked = true;

			ucMaxTransport.WertEinheit = null;
			ucBearbeitungsmenge.WertEinheit = null;
			
			// New positions start with a fixed quantity of 0 and a variable quantity of 1.
			// MaskenLaden, which runs after Init in the edit constructor, can overwrite these.
			tbMengeFix.Value = 0;
			tbMengeVar.Value = 1;

			ucÜbergabemenge.WertEinheit = null;
			ucBenötigteMenge.WertEinheit = null;
			buAdd.Protected = true;
			buRemove.Protected = true;

			// The existing items are copied first because Clear empties the menu's own collection.
			// They are then added back in their old order, and the new "Stückliste" entry goes
			// directly after the item whose text matches MiNeu.
			List<MenuItem> tempItems = new List<MenuItem>();
			foreach(MenuItem mi in lvMaterialZuordnung.ContextMenu.MenuItems)
                {
                tempItems.Add(mi);
                }
			lvMaterialZuordnung.ContextMenu.MenuItems.Clear();
			miStückliste = new MenuItem(Sprachtools.Translate("Neu: Stückliste"), miStückliste_Click);
			foreach(MenuItem mi in tempItems)
				{
				lvMaterialZuordnung.ContextMenu.MenuItems.Add(mi);
				// The match is made by text, and MiNeu's text is changed once it is found. With
				// that new text, a later item with the old text no longer matches, so the entry is
				// added once.
				if (mi.Text == lvMaterialZuordnung.MiNeu.Text)
					{
					lvMaterialZuordnung.MiNeu.Text = Sprachtools.Translate("Neu: Artikel\tF7");
					lvMaterialZuordnung.ContextMenu.MenuItems.Add(miStückliste);
					}
				}
			lvMaterialZuordnung.ContextMenu.Popup += new EventHandler(lvMaterialZuordnung_Popup);
			}

		/// <summary>
		/// After every field is protected or unprotected, the execution-mode handler runs again so
		/// that only the quantity field for the chosen mode stays editable. When bActivate is
		/// false, ucBearbeitungsmenge is protected, and the handler then keeps both quantity fields
		/// protected as well.
		/// </summary>
		private void ActivateMainControls(bool bActivate)
			{
			tbMengeVar.Protected = !bActivate;
			tbMengeFix.Protected = !bActivate;
			ucBenötigteMenge.Protected = !bActivate;
			ucBearbeitungsmenge.Protected = !bActivate;
			cbEigen.Protected = !bActivate;
			cbFremd.Protected = !bActivate;
			cbKalkSperre.Protected = !bActivate;
			rbStandard.Protected = !bActivate;
			rbOptional.Protected = !bActivate;
			tbFixeKosten.Protected = !bActivate;
			buLangtext.Protected = !bActivate;
			rtbBemerkung.Protected = !bActivate;
			cobDurchführungen.Protected = !bActivate;
			cobDurchführungen_SelectedIndexChanged(null, null);
			}
		/// <summary>
		/// Forwards to the matching edit handler by the type of the item's Tag. Items whose Tag is
		/// neither a BaugruppenPosition nor a MaterialPosition are ignored.
		/// </summary>
		void lvTechnologieZuordnung_ItemPosBearbeiten(object sender, ListViewEditEventArgs e)
			{
			if (e.Item.Tag is BaugruppenPosition)
				{
				lvTechnologieZuordnung_ItemBearbeiten(sender, e);
				return;
				}
			if (e.Item.Tag is MaterialPosition)
				lvMaterialZuordnung_ItemBearbeiten(sender, e);
			}

		/// <summary>
		/// Returns early for no selection and for the blank first entry. Example: mode Variabel
		/// with variable quantity 5 and fixed quantity 0, then the user switches to Fix. The fixed
		/// quantity becomes the saved 1, 5 is saved and the variable quantity becomes 0. Switching
		/// back to Variabel restores 5, saves 1 and sets the fixed quantity to 0.
		/// </summary>
		public void cobDurchführungen_SelectedIndexChanged(object sender, EventArgs e)
			{
			if (cobDurchführungen.SelectedItem == null)
				return;
			PPS.Planung.Arbeitsgänge.DurchführungenArt dureinrichtung = cobDurchführungen.SelectedItem as PPS.Planung.Arbeitsgänge.DurchführungenArt;
			if (dureinrichtung == null)
				return;
			if (dureinrichtung == PPS.Planung.Arbeitsgänge.DurchführungenArt.Fix)
				{
				// Restores the fixed quantity saved when the user last switched to Variabel.
				// A saved 0 comes back as 1. This only happens when the field is currently 0.
				if (tbMengeFix.Value == 0)
					tbMengeFix.Value = tbMengeFixValue > 0 ? tbMengeFixValue : 1;
				// Saves the variable quantity before it is zeroed, so switching back to Variabel
				// can restore it.
				tbMengeVarValue = tbMengeVar.Value;
				tbMengeVar.Value = 0; 
				}
			else if (dureinrichtung == PPS.Planung.Arbeitsgänge.DurchführungenArt.Variabel)
				{
				// Mirrors the Fix branch: a variable quantity of 0 gets back its saved value, or 1
				// if the saved value is not positive. The fixed quantity is saved before it is
				// zeroed.
				if (tbMengeVar.Value == 0)
					tbMengeVar.Value = tbMengeVarValue > 0 ? tbMengeVarValue : 1;
				tbMengeFixValue = tbMengeFix.Value;
				tbMengeFix.Value = 0;
				}
			// A quantity field is protected when the other mode is selected, or when
			// ucBearbeitungsmenge is protected. That second condition keeps the lock set by
			// ActivateMainControls(false) or SetReadOnly from being lifted here.
			tbMengeVar.Protected = dureinrichtung == PPS.Planung.Arbeitsgänge.DurchführungenArt.Fix || ucBearbeitungsmenge.Protected;
			tbMengeFix.Protected = dureinrichtung == PPS.Planung.Arbeitsgänge.DurchführungenArt.Variabel || ucBearbeitungsmenge.Protected;
		
			}

		/// <summary>
		/// Looks for the entry with == against art. If that entry is already selected, the loop
		/// ends without calling the handler, so the saved quantities are not shuffled again. If no
		/// entry matches, nothing changes.
		/// </summary>
		public void cobDurchführungenSetzen(PPS.Planung.Arbeitsgänge.DurchführungenArt art)
			{
			for (int i = 0; i < cobDurchführungen.Items.Count; i++)
				{
				PPS.Planung.Arbeitsgänge.DurchführungenArt dureinrichtung = cobDurchführungen.Items[i] as PPS.Planung.Arbeitsgänge.DurchführungenArt;
				if (dureinrichtung == art)
					{
					if (cobDurchführungen.SelectedIndex == i)
						break;
					// The handler is called directly after the index is set, so the quantity
					// values and the protection follow the new mode before this method returns.
					cobDurchführungen.SelectedIndex = i;
					cobDurchführungen_SelectedIndexChanged(null, null);
					return;
					}
				}
			}

		}
	}
