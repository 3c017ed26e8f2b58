/*
 * Declares the state and controls of the personal form's class: one employee record, the bool
 * fields inserting and suche, six bool fields named after the six tab pages, and the controls
 * placed on those tabs. The read-only methods in PersonalFormular.Schreibschutz.cs use many of
 * these controls and set their Protected property when the current role lacks change rights for
 * aktRolle. Some controls are held only as FenvitoUserControl or object, beside the
 * interface-typed fields termine and kontakte, so code that needs their specific members has to
 * cast. The protected fields are the part of this class that derived forms can reach directly.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using WindowsControlLibrary;
using WindowsControlLibrary.Interface;
using Unternehmensstruktur;
using FiBuModul;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using BankenModul;


namespace PersonalModul
{
    public partial class PersonalFormular : FenvitoBaseForm
    {
        /// <summary>
        /// The class is partial, so other parts of it can use these fields even where this file
        /// shows no use of them.
        /// </summary>
        private ToolBarButton buVerschieben;
        private MenuItem miVerschieben;
    

        #region --- Controls ---  
        /// <summary>
        /// This is the standard Windows Forms designer container for components that are disposed
        /// with the form. Designer code refers to it by this exact name.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion --- Controls --- 
        
        /// <summary>
        /// This is a single field, so the form holds at most one employee record at a time.
        /// </summary>
        private Personal mitarbeiter;
        /// <summary>
        /// Both flags start as false, the default for bool, until some code sets them.
        /// </summary>
        private bool inserting;
        private bool suche;
        /// <summary>
        /// Because these two fields are typed by interface, they expose ITermineControl and
        /// IKontaktControl members directly, with no cast, unlike ucTermine and objKontakte.
        /// </summary>
        private ITermineControl termine;
        private IKontaktControl kontakte;
        /// <summary>
        /// There is one flag for each of the six tab pages declared below, and each starts false;
        /// the explicit initializer only repeats the bool default.
        /// </summary>
        private bool tabDokumenteLoaded = false;
        private bool tabFakturadatenLoaded = false;
        private bool tabKontakteLoaded = false;
        private bool tabPersonalLoaded = false;
        private bool tabVertraulichesLoaded = false;
        private bool tabZeiterfassungLoaded = false;
        /// <summary>
        /// This field is a plain object, so tabPageKontakteSchreibgeschützt reaches Protected only
        /// by casting it to IProtectableControl. When that method runs, the instance here must
        /// implement that interface and be non-null, or the cast or the property set throws.
        /// </summary>
        private object objKontakte;
        /// <summary>
        /// Its type differs from cobHandyVorw and cobPagerVorw, yet tabPagePersonalSchreibgeschützt
        /// sets Protected on it in the same way, so InputHelperCombo has a settable Protected
        /// property as well.
        /// </summary>
        private InputHelperCombo cobFaxVorw;
        /// <summary>
        /// The tab control is protected, so derived forms can reach it. Renaming it or narrowing
        /// its access breaks those subclasses.
        /// </summary>
        protected FenvitoTabControl tcFormular;
        /// <summary>
        /// tabPagePersonalSchreibgeschützt locks this combo together with tbTel when the role is
        /// read-only.
        /// </summary>
        private InputHelperCombo cobVorw;
        /// <summary>
        /// This tab page is protected like the tab control, so derived forms depend on its name and
        /// access.
        /// </summary>
        protected TabPage tabPagePersonal;
        private FenvitoLabel label2;
        private FenvitoLabel label3;
        private FenvitoLabel label4;
        private FenvitoLabel label12;
        private FenvitoLabel label21;
        private FenvitoLabel label22;
        private FenvitoLabel label27;
        private FenvitoLabel label28;
        private FenvitoLabel label30;
        private FenvitoLabel label31;
        private FenvitoLabel label32;
        private FenvitoLabel label33;
        /// <summary>
        /// tabPagePersonalSchreibgeschützt protects both name boxes for roles without change
        /// rights.
        /// </summary>
        private FenvitoTextBox tbVorname;
        private FenvitoTextBox tbNachname;
        private FenvitoLabel label47;
        private GroupBox groupBox8;
        private FenvitoLabel label53;
        private FenvitoLabel label52;
        private FenvitoLabel label17;
        /// <summary>
        /// No locking method in PersonalFormular.Schreibschutz.cs sets Protected on this box, so
        /// its edit state depends only on the control itself and whatever code sets it elsewhere.
        /// </summary>
        private FenvitoTextBox tbRentenversicherungsnummer;      
        private FenvitoLabel label57;
        private EditableComboBox cobAnrede;
        private EditableComboBox cobTitel;
        private EditableComboBox cobFunktion;
        private FenvitoTextBox tbHandy;
        private FenvitoTextBox tbFax;
        private FenvitoTextBox tbTel;        
        private EditableComboBox cobPersonenGruppe;
        private FenvitoLabel label18;
        private FenvitoLabel label49;
        private FenvitoLabel label19;
        private EditableComboBox cobHandyVorw;
        /// <summary>
        /// tabPagePersonalSchreibgeschützt locks the picture holder together with the text fields
        /// of the personal tab.
        /// </summary>
        private PictureHolder passbild;
        private FenvitoTextBox tbPager;
        /// <summary>
        /// None of the wage and cost inputs from here to cobKrankenkasse appear in the four locking
        /// methods, which cover only the documents, contacts, time recording and personal tabs.
        /// </summary>
        private DecimalTextBox tbVerrechnung;
        private DecimalTextBox tbLohnkosten_min;
        private DecimalTextBox tbStundenlohn;
        private DecimalTextBox tbFaktorVKKalk;
        private DecimalTextBox tbVWL_Monat;
        private EditableComboBox cobGehaltsgruppe;
        private EditableComboBox cobLohngruppe;
        private EditableComboBox cobKrankenkasse;
        private FenvitoTextBox tbSozialversicherungsnummer;
        private System.Windows.Forms.GroupBox grpFinanzbuchhaltung;
        private System.Windows.Forms.GroupBox grpLohndaten;
        private System.Windows.Forms.GroupBox GroupBox;
        private BankverbindungPicker ucBankverbindungen;
        private FocusableGroupBox AngehörigeGroupBox;
        private GroupBox GroupBox4;
        private AnschriftsFeld ucAnschrift;
        /// <summary>
        /// The private contact fields from here to tbPrivTel are not in
        /// tabPagePersonalSchreibgeschützt's list, so that method leaves them editable even for
        /// read-only roles.
        /// </summary>
        private FenvitoTextBox tbPrivPager;
        private FenvitoLabel label1;
        private InputHelperCombo cobPrivFaxVorw;
        private EditableComboBox cobPrivHandyVorw;
        private InputHelperCombo cobPrivVorw;
        private FenvitoLabel label51;
        private FenvitoTextBox tbPrivFax;
        private FenvitoTextBox tbPrivHandy;
        private FenvitoTextBox tbPrivTel;
        private FenvitoLabel label11;
        private FenvitoLabel label9;
        private FenvitoTextBox textBox9;
        private FenvitoTextBox textBox10;
        private FenvitoLabel label55;
        private FenvitoComboBox comboBox5;
        private FenvitoLabel label56;
        private FenvitoTextBox tbMatchcode;
        private FenvitoLabel label34;
        private GroupBox grpSchicht;
        private FenvitoLabel label43;
        private FenvitoLabel laKeinAufbau;
        /// <summary>
        /// tabPageZeiterfassungSchreibgeschützt locks this combo along with the qualification and
        /// shift model lists.
        /// </summary>
        private FenvitoComboBox cobSchichtArt;
        private FenvitoLabel label37;
        #region --- UserControl ---      
        /// <summary>
        /// The shift model picker has its type written out with the Betriebskalender namespace,
        /// because that namespace has no using directive here. tabPageZeiterfassungSchreibgeschützt
        /// protects it.
        /// </summary>
        private Betriebskalender.SchichtModellPicker ucSM;
        /// <summary>
        /// The search panel is protected, so derived forms depend on its name and access.
        /// </summary>
        protected PersonalSuchPanel ucSuchPanel;
        #endregion --- UserControl --- 
        /// <summary>
        /// These tab pages are protected for derived forms too. Their names and access must stay
        /// stable for subclasses.
        /// </summary>
        protected TabPage tabPageFakturadaten;
        protected TabPage tabPageZeiterfassung;
        protected TabPage tabPageVertrauliches;
        protected TabPage tabPageDokumente;
        /// <summary>
        /// This is an IntegerTextBox, so the personnel number is held apart from the plain text
        /// boxes. tabPagePersonalSchreibgeschützt still locks it.
        /// </summary>
        private IntegerTextBox tbPersonalNummer;
        private GroupBox grpKLRechnung;
        private FenvitoLabel label35;
        private FenvitoLabel label36;
        private GroupBox PersönlichesGroupBox;
        private EditableComboBox cobFamilienstand;
        private FenvitoDatePicker dateAustritt;
        private FenvitoDatePicker dateEintritt;
        private FenvitoDatePicker dateGeburtstag;
        private FenvitoLabel label16;
        private FenvitoLabel label13;
        private FenvitoLabel label14;
        private FenvitoLabel label15;
        private EditableComboBox cobAustrittsGrund;
        private FenvitoLabel label59;
        private FocusableGroupBox grpKategorien;
        /// <summary>
        /// The category list is the first control that tabPagePersonalSchreibgeschützt protects.
        /// </summary>
        private KategorienListenAnzeige ucKategorienListe;        
        #region Splitter
        private FenvitoSplitter splTextUndDokumente;        
        private FenvitoSplitter splPersonalPlanungQualif;        
        private FenvitoSplitter splPersonalTermineKontakte;
        #endregion
        private FocusableGroupBox AusleiheGroupBox;
        #region --- checkbox ---		
		/// <summary>
		/// Of the two check boxes, only cbPPS is locked by tabPagePersonalSchreibgeschützt;
		/// cbKinderVorhanden is not in any of the locking methods.
		/// </summary>
		private FenvitoCheckBox cbPPS;        
        private FenvitoCheckBox cbKinderVorhanden;        
        #endregion --- checkbox ---		
		/// <summary>
		/// tabPagePersonalSchreibgeschützt locks cobPagerVorw but not cobPrivPagerVorw on the next
		/// line.
		/// </summary>
		private EditableComboBox cobPagerVorw;
        private EditableComboBox cobPrivPagerVorw;
        private FenvitoComboBox cobLohnGehalt;
        private EditableComboBox cobSteuerklasse;
        private FenvitoLabel label26;
        private FocusableGroupBox AlternativeLohnGroupBox;
        /// <summary>
        /// Several EditableListView fields are declared in this file, but only lvSchichtModell and
        /// lvQualifikation are locked by a Schreibschutz method; this one and lvAusleihe and
        /// lvAngehörige are not.
        /// </summary>
        private EditableListView lvAlternativeLohn;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chArt;
        private System.Windows.Forms.ColumnHeader chKostensatz;
        private System.Windows.Forms.ColumnHeader chFaktor;
        private System.Windows.Forms.ColumnHeader chVerrechnung;
        private System.Windows.Forms.ColumnHeader chALBemerkung;
        private EditableListView lvAusleihe;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chAusleihdatum;
        private System.Windows.Forms.ColumnHeader chRückgabefrist;
        private System.Windows.Forms.ColumnHeader chGesamtmenge;
        private System.Windows.Forms.ColumnHeader chAusgebucht;
        private System.Windows.Forms.ColumnHeader chRestmenge;
        private System.Windows.Forms.ColumnHeader chBemerkungen;
        private System.Windows.Forms.ColumnHeader chRückgabedatum;
        private EditableListView lvAngehörige;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chNachname;        
        private System.Windows.Forms.ColumnHeader chVorname;
        private System.Windows.Forms.ColumnHeader chStraße;
        private System.Windows.Forms.ColumnHeader chPostfach;
        private System.Windows.Forms.ColumnHeader chPLZ;
        private System.Windows.Forms.ColumnHeader chOrt;
        private System.Windows.Forms.ColumnHeader chLand;
        private System.Windows.Forms.ColumnHeader chBundesland;
        private System.Windows.Forms.ColumnHeader chTelefon;
        private System.Windows.Forms.ColumnHeader chEmail;
        private System.Windows.Forms.ColumnHeader chGeburtstag;
        private System.Windows.Forms.ColumnHeader chAnmerkungen;
        private FenvitoLabel label6;        
        /// <summary>
        /// tabPageZeiterfassungSchreibgeschützt protects the overtime value together with the shift
        /// controls.
        /// </summary>
        private DecimalTextBox tbÜberstunden;        
        /// <summary>
        /// Of the three link controls, only linkEmail is locked on the personal tab; linkEmailPriv
        /// and linkWeb are in no locking list.
        /// </summary>
        private FenvitoLinkControl linkEmail;
        private FenvitoLinkControl linkEmailPriv;
        private FenvitoLinkControl linkWeb;
        private FenvitoTextBox tbEmail;
        private FenvitoTextBox tbPrivEmail;
        private FenvitoTextBox tbWeb;
        private FenvitoTextBox tbGefahrtarifstelle;
        private FenvitoLabel label7;
        private FenvitoLabel laBereich;
        /// <summary>
        /// tabPagePersonalSchreibgeschützt locks the area picker together with the personal data
        /// fields.
        /// </summary>
        private BereichePicker ucBereich;
        private FiBuModul.KostenstellePicker ucKstPicker;
        private FiBuModul.KostenstellePicker ucKtrPicker;
        /// <summary>
        /// tabPageDokumenteSchreibgeschützt locks this text box together with docControl1.
        /// </summary>
        private FenvitoTextBox tbText;
        private GroupBox grpText;
        private FocusableGroupBox fgbdocControl;
        /// <summary>
        /// Its type is written out with its full namespace because
        /// WindowsControlLibrary.SpecialControls has no using directive.
        /// tabPageDokumenteSchreibgeschützt sets Protected on it directly, with no cast.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.DocControl docControl1;
        private DecimalTextBox tbVWL_Monat2;     
        private FenvitoLabel label8;
        private DecimalTextBox tbKinderfreibetrag;       
        private FenvitoLabel label10;
        private FenvitoLabel label20;
        /// <summary>
        /// This tab page is protected like the others, so a derived form may refer to it by name.
        /// </summary>
        protected TabPage tabPageKontakte;
        private FocusableGroupBox fgbKontakte;
        /// <summary>
        /// This field has the base type FenvitoUserControl, so code that needs contact-specific
        /// members must cast it or go through another field.
        /// </summary>
        private FenvitoUserControl ucKontakte;        
        private FocusableGroupBox fgbTermine;
        /// <summary>
        /// This field also has the base type only, so appointment-specific members need a cast or
        /// another reference.
        /// </summary>
        private FenvitoUserControl ucTermine;
        private FocusableGroupBox PlanungGroupBox;
        /// <summary>
        /// tabPageZeiterfassungSchreibgeschützt locks this list and lvQualifikation when the role
        /// lacks change rights.
        /// </summary>
        private EditableListView lvSchichtModell;
        private System.Windows.Forms.ColumnHeader chPos;
        private System.Windows.Forms.ColumnHeader chSchichtmodellNr;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chDVon;
        private System.Windows.Forms.ColumnHeader chDBis;
        private System.Windows.Forms.ColumnHeader chAnfangsschicht;
        private FocusableGroupBox QualiGroupBox;
        private EditableListView lvQualifikation;
        private System.Windows.Forms.ColumnHeader chQualifikationsart;
        private System.Windows.Forms.ColumnHeader chQualifikationstyp;
        private System.Windows.Forms.ColumnHeader chBez;
        private System.Windows.Forms.ColumnHeader chAbschluss;
        private System.Windows.Forms.ColumnHeader chVon;
        private System.Windows.Forms.ColumnHeader chBis;
        private System.Windows.Forms.ColumnHeader chDauer;
        private System.Windows.Forms.ColumnHeader chBewertung;
        private System.Windows.Forms.ColumnHeader chBemerkung;
        private FenvitoUserControl ucTermineDummy;
        private FenvitoUserControl ucKontakteDummy;        
        private FenvitoLabel laNummer;
        private GroupBox gbZeitkonto;        
        private System.Windows.Forms.ImageList imageList1;        
		private System.Windows.Forms.ColumnHeader chArbeitsplatz;
        private GroupBox groupBox1;
        private FenvitoTextBox tbGeburtsort;
        private FenvitoLabel label5;
        /// <summary>
        /// These flags start false, like the tab flags above, and nothing in this file changes
        /// them.
        /// </summary>
        private bool shichtWurdeGewaehlt = false;
        private bool bewerberFormular = false;
    }
}
