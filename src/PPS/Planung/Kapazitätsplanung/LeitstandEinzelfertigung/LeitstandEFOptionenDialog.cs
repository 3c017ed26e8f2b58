/*
 * Builds the options dialog for the single-unit production control board and fills it with data as
 * soon as it is created. The constructor loads machines and workers into their list views, builds
 * the context menu of the time-model list, sets the time-model range to the current calendar year
 * and then fills the time models, schemas and storage lists. It then copies the global settings,
 * the current user's settings and the settings stored under ID 0 into the option controls. Column
 * sort types are registered in InitListViewSort right after InitializeComponent, before any row is
 * added. The isLoading flag stays raised through designer setup and list filling, and is cleared
 * only before the time-model and storage loaders run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using Benutzerverwaltung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	public partial class LeitstandEFOptionenDialog : WindowsControlLibrary.FenvitoDialog
	{
		private System.ComponentModel.IContainer components;
		private FenvitoTabControl tabControl;
		private TabPage tabMaschinen;
		private TabPage tabArbeitskräfte;
		private TabPage tabAllgemein;
		private TabPage tabAblagen;
		private TabPage tabFremdleister;
		private TabPage tabSpeditionen;
		private FenvitoListView lvMaschinen;
		private ColumnHeader chMaschNr;
		private ColumnHeader chMaschBez;
		private ColumnHeader chStatus;
		private ColumnHeader chSichtbarkeit;
		private GroupBox gbMasch;
		private GroupBox gnMaschSichtbarAdmin;
		private FenvitoRadioButton rbMaschAdno;
		private FenvitoRadioButton rbMaschAdyes;
		private FenvitoRadioButton rbMaschAdauto;
		private ColumnHeader chBeschreibung;
		private FenvitoTextBox tbMaschBeschreibung;
		private FenvitoTextBox tbMaschBez;
		private FenvitoTextBox tbMaschNr;
		private GroupBox groupBox2;
		private FenvitoRadioButton rbMaschROno;
		private FenvitoRadioButton rbMaschROyes;
		private FenvitoRadioButton rbMaschROauto;
		private FenvitoLabel lbBezeichnung;
		private FenvitoLabel lbKommentar;
		private FenvitoLabel lbNummer;
		/// <summary>
		/// Raised at the start of the constructor and cleared just before LadelvZeitmodelle runs.
		/// When User.Current is null the constructor returns early and the flag stays true.
		/// </summary>
		private bool isLoading;
		private GroupBox groupBox1;
		private FenvitoTextBox tbAKName;
		private FenvitoTextBox tbAKNummer;
		private FenvitoLabel fenvitoLabel1;
		private FenvitoLabel fenvitoLabel3;
		private GroupBox groupBox4;
		private FenvitoRadioButton rbAKno;
		private FenvitoRadioButton rbAKyes;
		private FenvitoRadioButton rbAKauto;
		private FenvitoListView lvArbeitskräfte;
		private ColumnHeader chAKNr;
		private ColumnHeader chAKName;
		private ColumnHeader chAKStatus;
		private ColumnHeader chAKSichtbar;
		/// <summary>
		/// Holds a machine object of the same type the machine list rows are built from. The
		/// constructor itself never assigns it.
		/// </summary>
		private LEFmaschine lefMaschine;
		private EditableListView lvZeitmodelle;
		private ColumnHeader chSchemaVon;
		private ColumnHeader chSchemaBis;
		private ColumnHeader chSchemaZeitmodell;
		private ColumnHeader chSchemaArt;
		private GroupBox gbZeitschema;
		private FenvitoDatePicker dtZeitschemaBis;
		private FenvitoDatePicker dtZeitschemaVon;
		private FenvitoLabel fenvitoLabel4;
		private FenvitoLabel fenvitoLabel2;
		private FenvitoComboBox cobZeitschemaAuswahl;
		protected FenvitoSuchButton buZeitschemaAuswahl;
		private FenvitoButton buZeitschemaLöschen;
		private GroupBox gbEinzeltag;
		private EditableListView lvEinzeltag;
		private ColumnHeader chEinzeltagVon;
		private ColumnHeader chEinzeltagBis;
		private ColumnHeader chEinzeltagAnzahl;
		private FenvitoButton buEinzeltagLöschen;
		private FenvitoButton buEinzeltagZeitraumLöschen;
		private GroupBox groupBox6;
		private FenvitoCheckBox cbSchichtmodelle;
		private FenvitoDatePicker dtEinzeltag;
		private LEFarbeitskraft lefArbeitskraft;
		private LEFzeitmodellGueltigkeit lefZeitmodellGueltigkeit;
		private FenvitoLabel fenvitoLabel6;
		private FenvitoDatePicker dtZeitmodellBis;
		/// <summary>
		/// Backing value of the time-model start date. The constructor sets it to the first day of
		/// the current year and then pushes it into the picker, so the two start out equal.
		/// </summary>
		private DateTime dtZeitmodellBisValue;
		private FenvitoLabel fenvitoLabel5;
		private FenvitoDatePicker dtZeitmodellVon;
		/// <summary>
		/// Backing value of the time-model end date. The constructor sets it to the last day of the
		/// current year, read from the database clock.
		/// </summary>
		private DateTime dtZeitmodellVonValue;
		private LEFzeitmodellTag lefZeitmodellTag;
		private MenuItem miZeitmodellZuordnen;
		private MenuItem miEinzeltagAnlegen;
		private MenuItem miZeitmodellKopieren;
		private MenuItem miZeitmodellLöschen;
		private GroupBox gbAblagen;
		private FenvitoTextBox tbAblageBez;
		private FenvitoTextBox tbAblageKommentar;
		private GroupBox groupBox5;
		private FenvitoRadioButton rbAblage4;
		private FenvitoRadioButton rbAblage3;
		private FenvitoLabel fenvitoLabel7;
		private FenvitoLabel fenvitoLabel8;
		private GroupBox groupBox7;
		private FenvitoRadioButton rbAblage2;
		private FenvitoRadioButton rbAblage1;
		private FenvitoListView lvAblagen;
		private ColumnHeader chAblageBez;
		private FenvitoButton buAblageNeu;
		private FenvitoButton buAblageLöschen;
		private ColumnHeader chAblageKommentar;
		private ColumnHeader chAblageSichtbarA;
		private ColumnHeader chAblageSichtbarR;
		/// <summary>
		/// This field, fremdleister and spedition share the LEFablage type, one for each of the
		/// storage, subcontractor and forwarder tabs.
		/// </summary>
		private LEFablage ablage;
		private LEFablage fremdleister;
		private GroupBox gbFl;
		private FenvitoButton buFlLöschen;
		private FenvitoButton buFlNeu;
		private FenvitoTextBox tbFlBez;
		private FenvitoTextBox tbFlKommentar;
		private GroupBox groupBox8;
		private FenvitoRadioButton rbFl4;
		private FenvitoRadioButton rbFl3;
		private FenvitoLabel fenvitoLabel9;
		private FenvitoLabel fenvitoLabel10;
		private GroupBox groupBox9;
		private FenvitoRadioButton rbFl2;
		private FenvitoRadioButton rbFl1;
		private FenvitoListView lvFl;
		private ColumnHeader chFlBez;
		private ColumnHeader chFlKommentar;
		private ColumnHeader chFlSichtbarA;
		private ColumnHeader chFlSichtbarR;
		private GroupBox gbSped;
		private FenvitoButton buSpedLöschen;
		private FenvitoButton buSpedNeu;
		private FenvitoTextBox tbSpedBez;
		private FenvitoTextBox tbSpedKommentar;
		private GroupBox groupBox11;
		private FenvitoRadioButton rbSped4;
		private FenvitoRadioButton rbSped3;
		private FenvitoLabel fenvitoLabel11;
		private FenvitoLabel fenvitoLabel12;
		private GroupBox groupBox12;
		private FenvitoRadioButton rbSped2;
		private FenvitoRadioButton rbSped1;
		private FenvitoListView lvSped;
		private ColumnHeader chSpedBez;
		private ColumnHeader chSpedKommentar;
		private ColumnHeader chSpedSichtbarA;
		private ColumnHeader chSpedSichtbarR;
		private EditableListView lvMaschMonate;
		private ColumnHeader chMSmonat;
		private ColumnHeader chMSkostenM;
		private ColumnHeader chMShsoll;
		private ColumnHeader chMSksoll;
		private FenvitoLabel fenvitoLabel14;
		private FenvitoLabel fenvitoLabel13;
		private DecimalTextBox tbSollKosten;
		private EinheitenControl ucSollStunden;
		private EinheitenControl ucIstStundenNetto;
		private FenvitoLabel fenvitoLabel25;
		private EinheitenControl ucIstStundenBrutto;
		private FenvitoLabel fenvitoLabel22;
		private EinheitenControl ucPlanStundenNetto;
		private FenvitoLabel fenvitoLabel19;
		private EinheitenControl ucPlanStundenBrutto;
		private FenvitoLabel fenvitoLabel16;
		private EinheitenControl ucOffeneStunden;
		private FenvitoLabel fenvitoLabel28;
		private FenvitoLabel fenvitoLabel31;
		private FenvitoLabel fenvitoLabel30;
		private FenvitoLabel fenvitoLabel23;
		private DecimalTextBox tbIstKostensatzBrutto;
		private FenvitoLabel fenvitoLabel26;
		private DecimalTextBox tbIstKostensatzNetto;
		private FenvitoLabel fenvitoLabel29;
		private DecimalTextBox tbPlanKostensatzNetto;
		private FenvitoLabel fenvitoLabel32;
		private DecimalTextBox tbPlanKostensatzBrutto;
		private FenvitoLabel fenvitoLabel33;
		private DecimalTextBox tbSollKostensatz;
		private FenvitoLabel fenvitoLabel17;
		private FenvitoTabControl tbMaschine;
		private TabPage tabMaschDaten;
		private TabPage tabMaschAuswertung;
		private FenvitoLabel fenvitoLabel34;
		private FenvitoTextBox tbMonat;
		private FenvitoButton buErweitern;
		private FenvitoLabel fenvitoLabel21;
		private FenvitoLabel fenvitoLabel20;
		private FenvitoLabel fenvitoLabel18;
		private FenvitoLabel fenvitoLabel15;
		private DecimalTextBox tbAuslastungIst;
		private DecimalTextBox tbAuslastungPlan;
		private FenvitoLabel fenvitoLabel24;
		private EinheitenControl ucPlanStundenBruttoAngebot;
		private FenvitoLabel fenvitoLabel27;
		private EinheitenControl ucPlanStundenNettoAngebot;
		private CheckBox cbAlleMaschinen;
		private FenvitoListView lvMAmaschine;
		private ColumnHeader chMAmaschine;
		private ColumnHeader chMAbezeichnung;
		private FenvitoListView lvMAmonat;
		private ColumnHeader chMAmonat;
		private LEFablage spedition;
		private GroupBox groupBox13;
		private GroupBox groupBox10;
		private FenvitoCheckBox cbMInfo;
		private FenvitoCheckBox cbMWarnung;
		private FenvitoCheckBox cbMKritisch;
		private GroupBox groupBox3;
		private GroupBox groupBox14;
		private FenvitoRadioButton rbAllFarbeAG2;
		private FenvitoRadioButton rbAllFarbeFA2;
		private FenvitoCheckBox cbAllKommentar2;
		private FenvitoCheckBox cbAllArtikel2;
		private FenvitoCheckBox cbAllBearbTyp2;
		private FenvitoCheckBox cbAllPosNum2;
		private GroupBox groupBox15;
		private FenvitoRadioButton rbAllFarbeAG1;
		private FenvitoRadioButton rbAllFarbeFA1;
		private FenvitoCheckBox cbAllKommentar1;
		private FenvitoCheckBox cbAllArtikel1;
		private FenvitoCheckBox cbAllBearbTyp1;
		private FenvitoCheckBox cbAllPosNum1;
		private GroupBox groupBox16;
		private FenvitoLabel fenvitoLabel40;
		private FenvitoLabel fenvitoLabel39;
		private FenvitoComboBox cobScrollSpeed;
		private FenvitoLabel fenvitoLabel41;
		private IntegerTextBox tbTimer;
		/// <summary>
		/// Settings loaded for User.Current.ID. They feed the scroll speed, the resource and
		/// collision check boxes and the first display column, whose controls end in 1.
		/// </summary>
		private LeitstandEFNutzereinstellungen userSettings;
		/// <summary>
		/// Settings loaded for ID 0 rather than for the current user. They feed the second display
		/// column, whose controls end in 2, and every message check box.
		/// </summary>
		private LeitstandEFNutzereinstellungen readonlySettings;
		private FenvitoCheckBox cbMTermineLieferdatum1;
		private FenvitoCheckBox cbAllAngebote;
		private FenvitoCheckBox cbKollisionAufträge;
		private FenvitoCheckBox cbKollisionAG;
		private GroupBox groupBox17;
		private FenvitoCheckBox cbMaschMonatZeiten;
		private FenvitoCheckBox cbMaschMonatKosten;
		private FenvitoCheckBox cbMTermineVerspätet1;
		private FenvitoTextBox tbPlanStundenBruttoAngebot;
		private FenvitoTextBox tbOffeneStunden;
		private FenvitoTextBox tbSollStunden;
		private FenvitoCheckBox cbInStunden;
		private FenvitoTextBox tbIstStundenNetto;
		private FenvitoTextBox tbIstStundenBrutto;
		private FenvitoTextBox tbPlanStundenNetto;
		private FenvitoTextBox tbPlanStundenBrutto;
		private FenvitoTextBox tbPlanStundenNettoAngebot;
		/// <summary>
		/// Machine collection loaded once in the constructor. Every row of lvMaschinen is built
		/// from one of its entries.
		/// </summary>
		private LEFmaschineCollection col;
		private FenvitoCheckBox cbAllPfeil2;
		private FenvitoCheckBox cbAllPfeil1;
		/// <summary>
		/// Both schema date values start at DateTime.MinValue instead of an actual date. The
		/// constructor does not change them.
		/// </summary>
		private DateTime dtZeitschemaVonValue = DateTime.MinValue;
		private DateTime dtZeitschemaBisValue = DateTime.MinValue;
		/// <summary>
		/// Starts as true. The constructor neither reads nor changes it.
		/// </summary>
		private bool reloadSummierteStunden = true;
		private string datumString = "";
		/// <summary>
		/// Gate named after the schema combo box's selection handler. It starts enabled.
		/// </summary>
		private bool cobZeitschemaAuswahl_SelectedIndexChanged_Enabled = true;

		public LeitstandEFOptionenDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			isLoading = true;
			// Must run before anything else touches a control, because every control field is null
			// until the designer code creates it.
			InitializeComponent();
			// Column types are registered before the lists get rows, so sorting works from the
			// first fill onward.
			InitListViewSort();

			buErweitern.Visible = false;

			// Without a logged-in user the dialog stays in its designer state: no currency labels,
			// empty lists, no menu entries, and both settings objects stay null.
			if (User.Current == null)
				return;

			// The tenant's currency code is reused as the unit caption on the six cost labels.
			String WKZ = User.Current.Mandant.Währung.WKZ;

			fenvitoLabel14.Text = WKZ;
			fenvitoLabel23.Text = WKZ;
			fenvitoLabel26.Text = WKZ;
			fenvitoLabel29.Text = WKZ;
			fenvitoLabel32.Text = WKZ;
			fenvitoLabel33.Text = WKZ;

			// All eight hour displays switch to the time unit category, so hours are shown as
			// durations and not as plain numbers.
			ucSollStunden.EinheitKategorie = WindowsControlLibrary.EinheitKategorie.Zeit;
			ucPlanStundenBrutto.EinheitKategorie = WindowsControlLibrary.EinheitKategorie.Zeit;
			ucPlanStundenBruttoAngebot.EinheitKategorie = WindowsControlLibrary.EinheitKategorie.Zeit;
			ucPlanStundenNetto.EinheitKategorie = WindowsControlLibrary.EinheitKategorie.Zeit;
			ucPlanStundenNettoAngebot.EinheitKategorie = WindowsControlLibrary.EinheitKategorie.Zeit;
			ucIstStundenBrutto.EinheitKategorie = WindowsControlLibrary.EinheitKategorie.Zeit;
			ucIstStundenNetto.EinheitKategorie = WindowsControlLibrary.EinheitKategorie.Zeit;
			ucOffeneStunden.EinheitKategorie = WindowsControlLibrary.EinheitKategorie.Zeit;

			col = new LEFmaschineCollection();
			// Loading fills the collection that the loop below walks. The rows appear in the order
			// the collection returns them.
			col.LadeEinträge();

			List<ListViewItem> TemporaryList = new List<ListViewItem>();
			ListViewItem tempLvi;
			foreach (LEFmaschine TemporaryLEFMaschine in col)
			{
				// The row gets one empty string for each column, so SetLEFmaschine2Lvi can write
				// each subitem by index without adding columns itself.
				tempLvi = new ListViewItem(new String[lvMaschinen.Columns.Count]);
				SetLEFmaschine2Lvi(TemporaryLEFMaschine, tempLvi);
				// Rows are collected with AddOptimiert and only shown by the
				// ShowAddedListViewItems call after the loop, so the list is not redrawn once per
				// row.
				lvMaschinen.Items.AddOptimiert(tempLvi);
			}
			lvMaschinen.Items.ShowAddedListViewItems();

			LEFarbeitskraftCollection lefAKCollection = new LEFarbeitskraftCollection();
			// The worker collection is loaded with the argument true. Its rows are built and shown
			// in the same two steps as the machines.
			lefAKCollection.LadeEinträge(true);
			TemporaryList = new List<ListViewItem>();
			foreach (LEFarbeitskraft TemporaryLEFarbeitskraft in lefAKCollection)
			{
				tempLvi = new ListViewItem(new String[lvArbeitskräfte.Columns.Count]);
				SetLEFarbeitskraft2Lvi(TemporaryLEFarbeitskraft, tempLvi);
				lvArbeitskräfte.Items.AddOptimiert(tempLvi);
			}
			lvArbeitskräfte.Items.ShowAddedListViewItems();

			// Both selection handlers are called directly with null sender and null event
			// arguments, so they must not dereference either parameter. This syncs the detail
			// panels with the still-empty selection.
			lvMaschinen_SelectedIndexChanged(null, null);
			lvArbeitskräfte_SelectedIndexChanged(null, null);

			// 
			// miZeitmodellZuordnen
			// 
			miZeitmodellZuordnen = new MenuItem(
			Sprachtools.Translate("Neu : Zeitmodell zuordnen"), new EventHandler(miZeitmodellZuordnen_Click));

			miEinzeltagAnlegen = new MenuItem(Sprachtools.Translate("Neu : Einzeltag anlegen"), new EventHandler(miEinzeltagAnlegen_Click));
			miZeitmodellKopieren = new MenuItem(Sprachtools.Translate("Einzeltag kopieren"), new EventHandler(miZeitmodellKopieren_Click));
			miZeitmodellLöschen = new MenuItem(Sprachtools.Translate("Löschen"), new EventHandler(miZeitmodellLöschen_Click));

			// Any items the context menu already has are cleared first, so the menu ends up with
			// exactly the four entries added below, in this order.
			lvZeitmodelle.ContextMenu.MenuItems.Clear();

			lvZeitmodelle.ContextMenu.MenuItems.Add(miZeitmodellZuordnen);

			lvZeitmodelle.ContextMenu.MenuItems.Add(miEinzeltagAnlegen);
			lvZeitmodelle.ContextMenu.MenuItems.Add(miZeitmodellKopieren);

			lvZeitmodelle.ContextMenu.MenuItems.Add(miZeitmodellLöschen);

			// Called after the menu is filled, so it runs against the final set of menu items.
			lvZeitmodelle_ChangeIndex();


			// Laden ...
			DateTime heute = User.Current.Datenbankverbindung.GetDate();
			// The range always covers the whole year of the database date, not the local clock. A
			// server date in year Y gives Y-01-01 to Y-12-31.
			dtZeitmodellVonValue = new DateTime(heute.Year, 1, 1);
			dtZeitmodellBisValue = new DateTime(heute.Year, 12, 31);
			// The pickers are set while isLoading is still true. The loaders below then read a
			// range that is already complete.
			dtZeitmodellVon.Value = dtZeitmodellVonValue;
			dtZeitmodellBis.Value = dtZeitmodellBisValue;
			// Cleared here, before the loaders run, and not at the end of the constructor.
			isLoading = false;
			// The time models are loaded first, then the schemas, then the storage lists.
			LadelvZeitmodelle();
			LadeZeitmodellSchemata();
			LadeAblagen();
			// The five speed entries are added in ascending order, so list index 0 is the slowest
			// and index 4 the fastest.
			cobScrollSpeed.Items.Add(Sprachtools.Translate("sehr langsam"));
			cobScrollSpeed.Items.Add(Sprachtools.Translate("langsam"));
			cobScrollSpeed.Items.Add(Sprachtools.Translate("mittel"));
			cobScrollSpeed.Items.Add(Sprachtools.Translate("schnell"));
			cobScrollSpeed.Items.Add(Sprachtools.Translate("sehr schnell"));
			// Schichtmodelle loading and the timer interval come from the global settings, not
			// from either user record.
			cbSchichtmodelle.Checked = LeitstandEFGlobaleEinstellungen.GetGlobaleEinstellungen().SchichtmodelleLaden;
			tbTimer.Value = LeitstandEFGlobaleEinstellungen.GetGlobaleEinstellungen().TimerInterval;
			userSettings = LeitstandEFNutzereinstellungen.GetNutzereinstellungen(User.Current.ID);
			readonlySettings = LeitstandEFNutzereinstellungen.GetNutzereinstellungen(0);
			// The stored speed is clamped to the valid index range 0 to 4. A stored 7 selects
			// index 4 and a stored -1 selects index 0, so SelectedIndex never gets an out-of-range
			// value.
			cobScrollSpeed.SelectedIndex = Math.Min(4, Math.Max(0, userSettings.ScrollSpeed));
			cbMaschMonatKosten.Checked = userSettings.KostenAusRessourcen;
			cbMaschMonatZeiten.Checked = userSettings.ZeitenAusRessourcen;
			cbKollisionAufträge.Checked = userSettings.KollisionInFertigungsauftrag;
			cbKollisionAG.Checked = userSettings.KollisionInArbeitsgang;
			cbAllPosNum1.Checked = userSettings.PositionAnzeigen;
			cbAllBearbTyp1.Checked = userSettings.BearbeitungstypAnzeigen;
			cbAllArtikel1.Checked = userSettings.ArtikelBezeichnungAnzeigen;
			cbAllKommentar1.Checked = userSettings.KommentarInRessourcenÜbersicht;
			cbAllPfeil1.Checked = userSettings.PfeileAnzeigen;
			// Exactly one of the two color radio buttons is checked. FarbeNachFA true colors by
			// production order (FA), otherwise by operation (AG).
			if ( userSettings.FarbeNachFA )
				rbAllFarbeFA1.Checked = true;
			else
				rbAllFarbeAG1.Checked = true;
			cbAllPosNum2.Checked = readonlySettings.PositionAnzeigen;
			cbAllBearbTyp2.Checked = readonlySettings.BearbeitungstypAnzeigen;
			cbAllArtikel2.Checked = readonlySettings.ArtikelBezeichnungAnzeigen;
			cbAllKommentar2.Checked = readonlySettings.KommentarInRessourcenÜbersicht;
			cbAllPfeil2.Checked = readonlySettings.PfeileAnzeigen;
			cbAllAngebote.Checked = readonlySettings.AngeboteAnzeigen;
			// The second color group follows the same rule, but reads the ID 0 settings.
			if ( readonlySettings.FarbeNachFA )
				rbAllFarbeFA2.Checked = true;
			else
				rbAllFarbeAG2.Checked = true;
			cbMTermineLieferdatum1.Checked = readonlySettings.MeldungTerminDeadline;
			cbMTermineVerspätet1.Checked = readonlySettings.MeldungTerminVerspätet;
			cbMInfo.Checked = readonlySettings.MeldungInformation;
			cbMWarnung.Checked = readonlySettings.MeldungWarnung;
			cbMKritisch.Checked = readonlySettings.MeldungKritisch;
			
			// The help type is only assigned when it differs from the current value.
			if ( HandBuchTyp != WindowsControlLibrary.HandBuchTyp.LeitstandEinzelfertigung )
				HandBuchTyp = WindowsControlLibrary.HandBuchTyp.LeitstandEinzelfertigung;
		}

		#region Maschinenspezifische Funktionen

		/// <summary>
		/// The getter returns the check box's current Visible state. The setter copies the given
		/// value onto it.
		/// </summary>
		bool cbAlleMaschinenVisible
		{
			get { return cbAlleMaschinen.Visible; }
			set
			{
				if ( value )
				{
					cbAlleMaschinen.Visible = true;
				}
				else
				{
					cbAlleMaschinen.Visible = false;
				}
			}
		}

		/// <summary>
		/// The evaluation tab counts as visible exactly when it is part of the machine tab
		/// control's page collection.
		/// </summary>
		public bool MaschinenauswertungSichtbar
		{
			get { return tbMaschine.TabPages.Contains(tabMaschAuswertung); }
			set
			{
				// Nothing happens when the state does not change. Without this check the page
				// could be inserted a second time, or removal could be tried on a page that is not
				// there.
				if ( value != MaschinenauswertungSichtbar )
				{
					// Inserting at index 1 puts the evaluation tab right after the first machine
					// tab page, no matter where it was before it was removed.
					if ( value )
						tbMaschine.TabPages.Insert(1, tabMaschAuswertung);
					else
						tbMaschine.TabPages.Remove(tabMaschAuswertung);
				}
			}
		}

		#endregion /* Maschinenspezifische Funktionen */

		/// <summary>
		/// Registers sort types for the four list views with editable or month-based columns. Each
		/// array is sized to its list's column count and indexed by the column header's Index, so
		/// the assignment stays right even if columns are reordered in the designer.
		/// </summary>
		private void InitListViewSort()
		{
			FenvitoColumnTypes[] columnTypes = new FenvitoColumnTypes[lvMaschMonate.Columns.Count];
			// The month column uses a custom type instead of a date type. Cost columns sort as
			// decimals and target hours sort as time spans.
			columnTypes[chMSmonat.Index] = FenvitoColumnTypes.Benutzerdefiniert;
			columnTypes[chMSkostenM.Index] = FenvitoColumnTypes.Dezimal;
			columnTypes[chMShsoll.Index] = FenvitoColumnTypes.Zeitspanne;
			columnTypes[chMSksoll.Index] = FenvitoColumnTypes.Dezimal;
			lvMaschMonate.SetColumnTypes(columnTypes);

			// Only the month column of this list gets an explicit type. Any other column keeps the
			// enum's default value.
			columnTypes = new FenvitoColumnTypes[lvMAmonat.Columns.Count];
			columnTypes[chMAmonat.Index] = FenvitoColumnTypes.Benutzerdefiniert;
			lvMAmonat.SetColumnTypes(columnTypes);

			columnTypes = new FenvitoColumnTypes[lvZeitmodelle.Columns.Count];
			// Both range columns of the time-model list sort as dates. Model name and kind sort as
			// text.
			columnTypes[chSchemaVon.Index] = FenvitoColumnTypes.Datum;
			columnTypes[chSchemaBis.Index] = FenvitoColumnTypes.Datum;
			columnTypes[chSchemaZeitmodell.Index] = FenvitoColumnTypes.Text;
			columnTypes[chSchemaArt.Index] = FenvitoColumnTypes.Text;
			lvZeitmodelle.SetColumnTypes(columnTypes);

			columnTypes = new FenvitoColumnTypes[lvEinzeltag.Columns.Count];
			// The Einzeltag range columns are custom-typed and the count column sorts as an
			// integer.
			columnTypes[chEinzeltagVon.Index] = FenvitoColumnTypes.Benutzerdefiniert;
			columnTypes[chEinzeltagBis.Index] = FenvitoColumnTypes.Benutzerdefiniert;
			columnTypes[chEinzeltagAnzahl.Index] = FenvitoColumnTypes.Integer;
			lvEinzeltag.SetColumnTypes(columnTypes);
		}

		/// <summary>
		/// Disposes the designer's component container before the base dialog releases its own
		/// resources. Components are released only on explicit disposal, never when called from the
		/// finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
