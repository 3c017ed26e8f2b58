/*
 * Holds the fields and constructors of a Windows Forms window that derives from FenvitoBaseForm
 * and implements IFertigungsauftragGetter. Construction runs in a fixed order: the base
 * constructor receives the current user, a license-type mask combined with bitwise OR and a code
 * string, and only afterwards does InitAlles run with a terminal flag. Besides the designer
 * controls, the fields carry shared state that other members of the class read and change, such as
 * jahr, monat, voreinstVon and voreinstBis, the active aktAuftrag and aktBeleg, drag-and-drop
 * tracking, message lists and evaluation results. Each field keeps its initializer value, or the
 * language default, until something assigns it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Zusammenfassung für LeitstandEinzelfertigungFormular.
	/// </summary>
	public partial class LeitstandEinzelfertigungFormular : WindowsControlLibrary.FenvitoBaseForm, 
		IFertigungsauftragGetter
	{
		private System.Windows.Forms.Panel panelFooter;

		private WindowsControlLibrary.FenvitoDatePicker dtZeitVon;

		/// <summary>
		/// Starts false; a bool field would default to false anyway, so the initializer only makes
		/// the starting state explicit.
		/// </summary>
		private bool geladen = false;
		/// <summary>
		/// Starts at 0, the same value an int field gets by default; any code that uses it as an
		/// index must keep it within the bounds of the collection it selects from, or indexing
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		private int zeitskalenAuflösungIndex = 0;
		/// <summary>
		/// Has no initializer, so it stays null until assigned; any member call on it before then
		/// throws a NullReferenceException.
		/// </summary>
		private LeitstandEF LeitstandGlobal;
		/// <summary>
		/// Starts as an empty string rather than null, so string methods such as Length or Trim can
		/// be called on it before anything else is assigned.
		/// </summary>
		private string tbFaText = "";
		/// <summary>
		/// Holds the active Fertigungsauftrag and has no initializer, so it is null until assigned;
		/// readers must check for null before using its members.
		/// </summary>
		private PPS.Fertigungsaufträge.Fertigungsauftrag aktAuftrag;
		/// <summary>
		/// Typed as the IBeleg interface, so an instance of any class implementing it can be stored
		/// here; it starts null, like aktAuftrag.
		/// </summary>
		private BelegeModul.IBeleg aktBeleg = null;
		/// <summary>
		/// Explicitly null at start, so code that iterates it or reads its count must handle null
		/// until a collection is assigned.
		/// </summary>
		private PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFarbeitskraftCollection lefac = null;
		private WindowsControlLibrary.FenvitoButton buLetzterToolTip;
		/// <summary>
		/// Null until assigned, so settings cannot be read from it before then.
		/// </summary>
		private LeitstandEFNutzereinstellungen userSettings;
		private System.Windows.Forms.Panel panelVonBis;

		#region Controls

		private WindowsControlLibrary.FenvitoComboBox cobMonat;
		private WindowsControlLibrary.FenvitoLabel lbBis;
		private WindowsControlLibrary.FenvitoDatePicker dtZeitBis;
		private ZeichenPanel panelZeichenbereich;
		private System.Windows.Forms.ToolBarButton buLaden;
		private System.Windows.Forms.ToolBarButton buGrößerZeit;
		private System.Windows.Forms.ToolBarButton buKleinerZeit;
		private System.Windows.Forms.ToolBarButton buGrößerRes;
		private System.Windows.Forms.ToolBarButton buKleinerRes;
		private System.Windows.Forms.ToolBarButton buAuftragEinplanen;
		private System.Windows.Forms.ToolBarButton buAngebotEinplanen;
		private System.Windows.Forms.ToolBarButton buEinstellungen;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.RadioButton rbVonBis;
		private WindowsControlLibrary.FenvitoLabel lbJahr;
		private WindowsControlLibrary.IntegerTextBox tbJahr;
		private System.Windows.Forms.RadioButton rbMonat;
		private System.Windows.Forms.GroupBox gbTop;
		private WindowsControlLibrary.FenvitoDateTimePicker dtGoto;
		private WindowsControlLibrary.FenvitoButton buAnfang;
		private WindowsControlLibrary.FenvitoButton buZurück;
		private WindowsControlLibrary.FenvitoButton buEnde;
		private WindowsControlLibrary.FenvitoButton buVor;
		private WindowsControlLibrary.FenvitoListView lvMeldungen;
		/// <summary>
		/// Null until a value is assigned; readers must check for null first.
		/// </summary>
		private PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung.LEFzuordnung aktuelleZuordnung;
		/// <summary>
		/// Defaults to false because it has no initializer.
		/// </summary>
		private bool sucheAktualisieren;
		/// <summary>
		/// jahr and monat default to 0, and 0 is neither a valid year nor a valid month for
		/// DateTime, so building a date from them before they are set, for example new
		/// DateTime(jahr, monat, 1), throws ArgumentOutOfRangeException.
		/// </summary>
		private int jahr;
		private int monat;
		/// <summary>
		/// voreinstVon and voreinstBis default to DateTime.MinValue, midnight on January 1 of year
		/// 1, until assigned; nothing in their declarations keeps voreinstVon at or before
		/// voreinstBis.
		/// </summary>
		private System.DateTime voreinstVon;
		private System.DateTime voreinstBis;
		/// <summary>
		/// Internal rather than private, so other types in the same assembly can read and replace
		/// it directly; it is null until assigned.
		/// </summary>
		internal PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEFdragDropItem LEFdragDropItem;
		/// <summary>
		/// Internal and explicitly false at start, so other types in the same assembly can switch
		/// it without going through a method of this class.
		/// </summary>
		internal bool DragDropMode = false;
		/// <summary>
		/// dragCount starts at 0 and dragStartPoint starts at the origin (0, 0); Point is a struct,
		/// so assigning a new start point copies both X and Y into the field at once and later
		/// changes to the source value do not reach it.
		/// </summary>
		private int dragCount = 0;
		private System.Drawing.Point dragStartPoint = new System.Drawing.Point(0, 0);
		private System.Windows.Forms.Panel panelMain;
		private WindowsControlLibrary.FenvitoSplitter splitterBottom;
		private System.Windows.Forms.Button buGoto;
		private WindowsControlLibrary.FenvitoPanel panelAll;
		private WindowsControlLibrary.FenvitoSplitter splitterTop;
		private WindowsControlLibrary.FenvitoTabControl tabControl;
		private System.Windows.Forms.TabPage tabZuordnungen;
		private PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEFdragDropListView lvZuordnungen;
		private System.Windows.Forms.TabPage tabAuswertung;
		private System.Windows.Forms.ColumnHeader chZRPos;
		private System.Windows.Forms.ColumnHeader chZRAGNr;
		private System.Windows.Forms.ColumnHeader chZRAGBez;
		private System.Windows.Forms.ColumnHeader chZRRüst;
		private System.Windows.Forms.ColumnHeader chZRArtNr;
		private System.Windows.Forms.ColumnHeader chZRFA;
		private System.Windows.Forms.ColumnHeader chZRArtBez;
		private System.Windows.Forms.ColumnHeader chZRAuftrag;
		private System.Windows.Forms.ColumnHeader chZRKommentar;
		private System.Windows.Forms.ColumnHeader chZRZeitBrutto;
		private System.Windows.Forms.ColumnHeader chZRZeitNetto;
		private System.Windows.Forms.TabPage tabFilter;
		private System.Windows.Forms.ColumnHeader chZRKunden;
		private System.Windows.Forms.ColumnHeader chFSymbol;
		private System.Windows.Forms.ColumnHeader chFText;
		private System.Windows.Forms.ColumnHeader chFArt;
		private System.Windows.Forms.ColumnHeader chFBetroffen;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.GroupBox gbMeldungen;
		private System.Windows.Forms.Panel panel2;
		private WindowsControlLibrary.FenvitoLabel lbMPlanung;
		private System.Windows.Forms.Panel panelMeldungenScroll;
		private WindowsControlLibrary.FenvitoLabel lbMTermineLieferdatum;
		private WindowsControlLibrary.FenvitoLabel lbMTermineVerspätet;
		private WindowsControlLibrary.FenvitoLabel lbMTermine;
		private WindowsControlLibrary.FenvitoLabel lbMPlanungReihenfolge;
		private WindowsControlLibrary.FenvitoLabel lbMPlanungELFL;
		private WindowsControlLibrary.FenvitoLabel lbMPlanungMasch;
		private WindowsControlLibrary.FenvitoLabel lbMPlanungAK;
		private WindowsControlLibrary.FenvitoLabel lbMKostenAuslastung;
		private WindowsControlLibrary.FenvitoLabel lbMKostenAuftrag;
		private WindowsControlLibrary.FenvitoLabel lbMKosten;
		private System.Windows.Forms.CheckBox cbMPlanungAK1;
		private System.Windows.Forms.CheckBox cbMKostenAuslastung1;
		private System.Windows.Forms.CheckBox cbMKostenAuftrag1;
		private System.Windows.Forms.CheckBox cbMTermineLieferdatum2;
		private System.Windows.Forms.CheckBox cbMTermineLieferdatum1;
		private System.Windows.Forms.CheckBox cbMTermineVerspätet2;
		private System.Windows.Forms.CheckBox cbMTermineVerspätet1;
		private System.Windows.Forms.CheckBox cbMPlanungReihenfolge2;
		private System.Windows.Forms.CheckBox cbMPlanungReihenfolge1;
		private System.Windows.Forms.CheckBox cbMPlanungELFL2;
		private System.Windows.Forms.CheckBox cbMPlanungELFL1;
		private System.Windows.Forms.CheckBox cbMPlanungMasch2;
		private System.Windows.Forms.CheckBox cbMPlanungMasch1;
		private System.Windows.Forms.CheckBox cbMPlanungAK2;
		private System.Windows.Forms.Panel panelMKritisch;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel2;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel4;
		private System.Windows.Forms.CheckBox cbMInfo;
		private System.Windows.Forms.Panel panelMInfo;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel3;
		private System.Windows.Forms.CheckBox cbMWarnung;
		private System.Windows.Forms.Panel panelMWarnung;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
		private System.Windows.Forms.CheckBox cbMKritisch;
		private WindowsControlLibrary.FenvitoListView lvLefZuordnungen;
		private System.Windows.Forms.ColumnHeader chLEFpos;
		private System.Windows.Forms.ColumnHeader chLEFarbeitsgang;
		private System.Windows.Forms.ColumnHeader chLEFagTyp;
		private System.Windows.Forms.ColumnHeader chLEFzuordnung;
		private System.Windows.Forms.ColumnHeader chLEFstart;
		private System.Windows.Forms.ColumnHeader chLEFende;
		private System.Windows.Forms.ColumnHeader chLEFbrutto;
		private System.Windows.Forms.ColumnHeader chLEFnetto;
		private System.Windows.Forms.ColumnHeader chLEFak;
		private System.Windows.Forms.ColumnHeader chLEFbezeichnung;
		private WindowsControlLibrary.FenvitoButton buAuswahlFinden;
		private System.Windows.Forms.Panel panel1;
		private WindowsControlLibrary.FenvitoRadioButton rbFaEingabe;
		private WindowsControlLibrary.FenvitoRadioButton rbAuftragEingabe;
		private WindowsControlLibrary.FenvitoSuchButton buFaEingabe;
		private WindowsControlLibrary.FenvitoTextBox tbFaEingabe;
		private System.Windows.Forms.TabPage tabSuche;
		private WindowsControlLibrary.FenvitoLabel labelAuswahl;
		private WindowsControlLibrary.FenvitoTextBox tbLetzterToolTip;
		private WindowsControlLibrary.FenvitoRadioButton rbAngebotEingabe;
		private BelegeModul.BelegPicker ucAufträge;
		private BelegeModul.BelegPicker ucAngebote;
		private WindowsControlLibrary.FenvitoCheckBox cbFilterFA;
		private WindowsControlLibrary.FenvitoCheckBox cbFilterAN;
		private System.Windows.Forms.CheckBox cbTimer;
		private WindowsControlLibrary.FenvitoButton buAuftragJetzt;
		private WindowsControlLibrary.FenvitoButton fenvitoButton2;
		private WindowsControlLibrary.FenvitoCheckBox cbFilterNichtAbg;
		private WindowsControlLibrary.FenvitoCheckBox cbFilterAbg;
		private System.Windows.Forms.CheckBox cbKollisionAG;
		private System.Windows.Forms.CheckBox cbKollisionAufträge;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel6;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel7;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel5;
		/// <summary>
		/// ucArbeitsgang, ucKunde and ucTechnologie are separate fields from uc_Arbeitsgang,
		/// uc_Kunde and uc_Technologie further down, even though each pair shares a type; edits
		/// must target the correct field of each pair.
		/// </summary>
		private PPS.Planung.Arbeitsgänge.ArbeitsgangPicker ucArbeitsgang;
		private KundenModul.KundenPicker ucKunde;
		private System.Windows.Forms.Timer timerAutoLoad;
		private System.Windows.Forms.MenuItem miMeldungAusblenden;
		private PPS.Planung.Technologien.TechnologiePicker ucTechnologie;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel10;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel9;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel8;
		private System.Windows.Forms.GroupBox gbAuswertung;
		private PPS.Fertigungsaufträge.FertigungsauftragPicker uc_FA;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel16;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel15;
		private WindowsControlLibrary.FenvitoLabel label38;
		private PPS.RessourcenPicker uc_Maschine;
		private PPS.Planung.Arbeitsgänge.ArbeitsgangPicker uc_Arbeitsgang;
		private KundenModul.KundenPicker uc_Kunde;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel12;
		private PPS.Planung.Technologien.TechnologiePicker uc_Technologie;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel13;
		private BelegeModul.BelegPicker uc_Auftrag;
		private WindowsControlLibrary.FenvitoLabel label34;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel17;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel14;
		private WindowsControlLibrary.FenvitoDatePicker dt_Bis;
		private WindowsControlLibrary.FenvitoDatePicker dt_Von;
		private System.Windows.Forms.Button buAuswerten;
		private WindowsControlLibrary.FenvitoListView lvFA;
		private System.Windows.Forms.ColumnHeader chFA;
		private System.Windows.Forms.ColumnHeader chFAkostenPlan;
		private System.Windows.Forms.ColumnHeader chFAkostenIst;
		private System.Windows.Forms.ColumnHeader chFAkostenPlanAnt;
		private System.Windows.Forms.ColumnHeader chFAkostenIstAnt;
		private System.Windows.Forms.ColumnHeader chFAkhSoll;
		private System.Windows.Forms.ColumnHeader chFAkhIst;
		private System.Windows.Forms.ColumnHeader chFAzeitPlan;
		private System.Windows.Forms.ColumnHeader chFAzeitIst;
		private System.Windows.Forms.ColumnHeader chFAkostenRate;
		private System.Windows.Forms.ColumnHeader chFAzeitRate;
		private System.Windows.Forms.ColumnHeader chFAbeginn;
		private System.Windows.Forms.ColumnHeader chFAende;
		private System.Windows.Forms.ColumnHeader chFAbeginnIst;
		private System.Windows.Forms.ColumnHeader chFAendeIst;
		private System.Windows.Forms.ColumnHeader chFAzeLäuft;
		private System.Windows.Forms.ColumnHeader chFAzn;
		private WindowsControlLibrary.FenvitoListView lvAG;
		private System.Windows.Forms.ColumnHeader chAGpos;
		private System.Windows.Forms.ColumnHeader chAGkostenPlan;
		private System.Windows.Forms.ColumnHeader chAGkostenIst;
		private System.Windows.Forms.ColumnHeader chAGkostenPlanAnt;
		private System.Windows.Forms.ColumnHeader chAGkostenIstAnt;
		private System.Windows.Forms.ColumnHeader chAGkhSoll;
		private System.Windows.Forms.ColumnHeader chAGkhIst;
		private System.Windows.Forms.ColumnHeader chAGzeitSoll;
		private System.Windows.Forms.ColumnHeader chAGzeitIst;
		private System.Windows.Forms.ColumnHeader chAGkostenRate;
		private System.Windows.Forms.ColumnHeader chAGzeitRate;
		private System.Windows.Forms.ColumnHeader chAGbeginn;
		private System.Windows.Forms.ColumnHeader chAGende;
		private System.Windows.Forms.ColumnHeader chAGbeginnIst;
		private System.Windows.Forms.ColumnHeader chAGendeIst;
		private System.Windows.Forms.ColumnHeader chAGabgeschlossen;
		private System.Windows.Forms.ColumnHeader chAGzeLäuft;
		private System.Windows.Forms.ColumnHeader chAGbearbTyp;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel11;
		private System.Windows.Forms.ColumnHeader chAG;
		private System.Windows.Forms.ColumnHeader chAGzuordnung;
		private WindowsControlLibrary.FenvitoListView lvMO;
		private System.Windows.Forms.ColumnHeader chMO;
		private System.Windows.Forms.ColumnHeader chMOkostenPlan;
		private System.Windows.Forms.ColumnHeader chMOkostenIst;
		private System.Windows.Forms.ColumnHeader chMOkhSoll;
		private System.Windows.Forms.ColumnHeader chMOkhIst;
		private System.Windows.Forms.ColumnHeader chMOzeitSoll;
		private System.Windows.Forms.ColumnHeader chMOzeitIst;
		private System.Windows.Forms.ColumnHeader chMOkostenRate;
		private System.Windows.Forms.ColumnHeader chMOzeitRate;
		private System.Windows.Forms.ColumnHeader chMObeginn;
		private System.Windows.Forms.ColumnHeader chMOende;
		private System.Windows.Forms.ColumnHeader chMObeginnIst;
		private System.Windows.Forms.ColumnHeader chMOendeIst;
		private System.Windows.Forms.ColumnHeader chFAwert;
		private System.Windows.Forms.ColumnHeader chFAwertIst;

		#endregion

		private WindowsControlLibrary.FenvitoListView lvBelege;
		private System.Windows.Forms.ColumnHeader chFAartikel;
		private System.Windows.Forms.ColumnHeader cbBelege;
		private System.Windows.Forms.MenuItem miMeldungEinblenden;

		/// <summary>
		/// Created at declaration, so it is never null after construction; SortedList keeps its
		/// entries ordered ascending by the int key, so entries added with keys 7, 3 and 5 are
		/// enumerated as 3, 5, 7. Add with a key that already exists throws ArgumentException,
		/// while assignment through the indexer replaces the existing value for that key.
		/// </summary>
		private System.Collections.Generic.SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFfehlerArbeitsgang> meldungenListe 
			= new System.Collections.Generic.SortedList<int,PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFfehlerArbeitsgang>();

		/// <summary>
		/// Declares seven column headers in one statement; each of them stays null until assigned.
		/// </summary>
		private System.Windows.Forms.ColumnHeader chBelegePos, chBelegeKndNr, chBelegeKunde, chBelegeMenge, chBelegeEP, chBelegeGP, chBelegeLiefer;

		private System.Windows.Forms.MenuItem miBearbeiten;
		private System.Windows.Forms.MenuItem miLöschen;
		private System.Windows.Forms.MenuItem miAuftragLöschen;

		/// <summary>
		/// Standard numeric format "n2": a number with group separators and two decimal places, so
		/// 1234.567 formats as "1,234.57" under an English culture and as "1.234,57" under a German
		/// culture, because the separators follow the current culture.
		/// </summary>
		private string NKSpreis = "n2";
		/// <summary>
		/// Uses the same two-decimal format for quantities, so 12.5 is shown as 12.50; it is a
		/// separate field from NKSpreis, so changing one does not change the other.
		/// </summary>
		private string NKSmenge = "n2";

		/// <summary>
		/// Each of these flags starts true. They are independent bool fields, one per handler name,
		/// so setting one to false leaves all the others unchanged, and every flag that is cleared
		/// must be set back to true separately.
		/// </summary>
		private bool cbMPlanungAK1_CheckedChanged_Enabled = true;
		private bool cbMPlanungAK2_CheckedChanged_Enabled = true;
		private bool cbMPlanungMasch1_CheckedChanged_Enabled = true;
		private bool cbMPlanungMasch2_CheckedChanged_Enabled = true;
		private bool cbMPlanungELFL1_CheckedChanged_Enabled = true;
		private bool cbMPlanungELFL2_CheckedChanged_Enabled = true;
		private bool cbMPlanungReihenfolge1_CheckedChanged_Enabled = true;
		private bool cbMPlanungReihenfolge2_CheckedChanged_Enabled = true;
		private bool cbMTermineVerspätet1_CheckedChanged_Enabled = true;
		private bool cbMTermineVerspätet2_CheckedChanged_Enabled = true;
		private bool cbMTermineLieferdatum1_CheckedChanged_Enabled = true;
		private bool cbMTermineLieferdatum2_CheckedChanged_Enabled = true;
		private bool cbMKostenAuftrag1_CheckedChanged_Enabled = true;
		private bool cbMKostenAuslastung1_CheckedChanged_Enabled = true;
		private bool uc_Technologie_AuswahlGeändert_Enabled = true;
		private bool lvMaschinen_SelectedIndexChanged_Enabled = true;

		/// <summary>
		/// Starts false; a single flag whose name covers both the evaluation tab and the status
		/// tab, rather than one flag per tab.
		/// </summary>
		private bool tabAuswertungOderStatusAktivBool = false;
		/// <summary>
		/// Declared without an access modifier, which makes it private inside a class; it starts at
		/// 0, like panelFooterHeight further down.
		/// </summary>
		int gbTopHeight = 0;
		private System.Windows.Forms.Panel pnAuswertung;
		private System.Windows.Forms.Panel panelAG;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel22;
		private System.Windows.Forms.Panel panelBeleg;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel21;
		private WindowsControlLibrary.FenvitoSplitter spAusw1;
		private System.Windows.Forms.Panel panelFA;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel23;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel8;
		private WindowsControlLibrary.FenvitoSplitter spAusw2;
		private System.Windows.Forms.Panel panelMO;
		private WindowsControlLibrary.FenvitoSplitter spAusw3;
		private System.Windows.Forms.RadioButton rbSollIstDifferenz;
		private System.Windows.Forms.RadioButton rbSollIstVerhältnis;
		private System.Windows.Forms.Panel panel3;
		private WindowsControlLibrary.FenvitoCheckBox cbNurZeitraum;
		private WindowsControlLibrary.FenvitoCheckBox cbNurFilter;

		/// <summary>
		/// Starts at 0 until a height is stored in it.
		/// </summary>
		private int panelFooterHeight = 0;

		/// <summary>
		/// Has no initializer, so unlike meldungenListe it is null until a list is assigned; once
		/// assigned, its entries are ordered ascending by the int key and a duplicate key passed to
		/// Add throws ArgumentException.
		/// </summary>
		private System.Collections.Generic.SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung.AuswertungFA> auswertungen;
		/// <summary>
		/// Font implements IDisposable and holds a native font handle; this field and boldFont are
		/// both null until assigned.
		/// </summary>
		private System.Drawing.Font regularFont;
		private System.Windows.Forms.TabPage tabStatus;
		private System.Windows.Forms.GroupBox gbStatus;
		private WindowsControlLibrary.FenvitoButton buMonatZurück;
		private WindowsControlLibrary.FenvitoButton buMonatVor;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel18;
		private WindowsControlLibrary.FenvitoComboBox cobMonat2;
		private WindowsControlLibrary.IntegerTextBox tbJahr2;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel29;
		private WindowsControlLibrary.DecimalTextBox dbIststunden;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel31;
		private WindowsControlLibrary.DecimalTextBox dbPlanstunden;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel33;
		private WindowsControlLibrary.DecimalTextBox dbSollstunden;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel26;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel27;
		private WindowsControlLibrary.DecimalTextBox dbGewinn;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel24;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel25;
		private WindowsControlLibrary.DecimalTextBox dbAuftragswert;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel20;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel19;
		private WindowsControlLibrary.DecimalTextBox dbSollkosten;
		private WindowsControlLibrary.FenvitoListView lvMaschinen;
		private System.Windows.Forms.ColumnHeader chSTmaschNr;
		private System.Windows.Forms.ColumnHeader chSTmaschBez;
		private System.Windows.Forms.ColumnHeader chSTsollh;
		private System.Windows.Forms.ColumnHeader chSTplanh;
		private System.Windows.Forms.ColumnHeader chSTplanhbis;
		private System.Windows.Forms.ColumnHeader chSTplanaus;
		private System.Windows.Forms.ColumnHeader chSTisth;
		private System.Windows.Forms.ColumnHeader chSTistaus;
		private System.Windows.Forms.ColumnHeader chSTplanrest;
		private System.Windows.Forms.ColumnHeader chSTprognoseh;
		private System.Windows.Forms.ColumnHeader chSTsollk;
		private System.Windows.Forms.ColumnHeader chSTsollks;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel28;
		private WindowsControlLibrary.DecimalTextBox dbPrognose;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel30;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel32;
		private WindowsControlLibrary.DecimalTextBox dbKostenFL;
		private System.Windows.Forms.ColumnHeader chSTplanks;
		private System.Windows.Forms.ColumnHeader chSTprogks;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel37;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel36;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel35;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel34;
		private WindowsControlLibrary.EinheitenControl ucPlanStundenNettoAngebot;
		private WindowsControlLibrary.DecimalTextBox tbSollKosten;
		private WindowsControlLibrary.EinheitenControl ucPlanStundenNetto;
		private WindowsControlLibrary.EinheitenControl ucIstStundenNetto;
		private System.Windows.Forms.GroupBox gbMaschinen;
		private System.Windows.Forms.GroupBox gbFA;
		private WindowsControlLibrary.SpecialControls.PPSComponentTreeView tlvFA;
		private System.Windows.Forms.ColumnHeader chTnummer;
		private System.Windows.Forms.ColumnHeader chTbezeichnung;
		private System.Windows.Forms.ColumnHeader chTmenge;
		private System.Windows.Forms.ColumnHeader chTwert;
		private System.Windows.Forms.ColumnHeader chTwertant;
		private System.Windows.Forms.ColumnHeader chTplank;
		private System.Windows.Forms.ColumnHeader chTistk;
		private System.Windows.Forms.ColumnHeader chTprognk;
		private System.Windows.Forms.ColumnHeader chTplanz;
		private System.Windows.Forms.ColumnHeader chTistz;
		private System.Windows.Forms.ColumnHeader chTprognz;
		private System.Windows.Forms.ColumnHeader chTbeginnp;
		private System.Windows.Forms.ColumnHeader chTendep;
		private System.Windows.Forms.ColumnHeader chTbeginni;
		private System.Windows.Forms.ColumnHeader chTendei;
		private System.Windows.Forms.ColumnHeader chThinweis;
		private System.Windows.Forms.ColumnHeader chTzn;
		private WindowsControlLibrary.EinheitenControl ucSollStunden;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel38;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel41;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel42;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel40;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel39;
		private WindowsControlLibrary.FenvitoTextBox tbPrognose;
		private WindowsControlLibrary.FenvitoTextBox tbIststunden;
		private WindowsControlLibrary.FenvitoTextBox tbPlanstunden;
		private WindowsControlLibrary.FenvitoTextBox tbSollstunden;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel43;
		private System.Drawing.Font boldFont;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Passes the current user, the mask of Terminal, PPS and Professional combined with
		/// bitwise OR, and the code "53" to the base form. The only difference from the
		/// parameterless constructor is that it adds the Terminal flag and forwards the caller's
		/// nurTerminal value to InitAlles.
		/// </summary>
		public LeitstandEinzelfertigungFormular(bool nurTerminal)
			: base(Benutzerverwaltung.User.Current, CallaTia.LizenzTyp.Terminal | CallaTia.LizenzTyp.PPS | CallaTia.LizenzTyp.Professional, "53")
		{
			// Runs only after the base constructor has returned, so InitAlles sees whatever the
			// base form set up from the user and the license mask.
			InitAlles(nurTerminal);
		}

		/// <summary>
		/// Reads Benutzerverwaltung.User.Current at construction time and passes a mask of only PPS
		/// and Professional, with no Terminal flag.
		/// </summary>
		public LeitstandEinzelfertigungFormular()
			: base(Benutzerverwaltung.User.Current, CallaTia.LizenzTyp.PPS | CallaTia.LizenzTyp.Professional, "53")
		{
			// Passes false, so this path matches the other constructor called with false, except
			// that the Terminal flag is left out of the license mask given to the base form.
			InitAlles(false);
		}

	}
}
