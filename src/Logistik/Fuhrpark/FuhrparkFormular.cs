/*
 * Edits fleet vehicles in a form built on FenvitoFormular: a search panel on the left lists
 * vehicles, and a four-tab control on the right shows the selected Fahrzeug, which is reached
 * through the base class's Datensatz. Each constructor builds the controls and restates their
 * positions. Only when a user is logged in does it then hand the search panel and tab control to
 * the base class and run Init, which registers per-tab loaders and swaps two externally loaded
 * pickers into placeholder slots. DatensatzLaden, DatensatzErstellen, DatenÜbernehmen and Löschen
 * override the base class's record hooks, while the tab loaders copy the record into the controls.
 * Events and reminders are not held in the Fahrzeug object: they are read straight from the
 * database into two list views by vehicle ID and edited through dialogs that save each entry as
 * soon as the dialog is confirmed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using PersonalModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using Fenvito.Base;
using Fenvito.Globalization;

namespace Logistik.Fuhrpark
{
	/// <summary>
	/// Vehicle form whose controls are filled lazily per tab and whose record object is the base
	/// class's Datensatz, cast to Fahrzeug through the fz property.
	/// </summary>
	public class FuhrparkFormular : FenvitoFormular
	{
		/// <summary>
		/// Schema descriptors that supply the table and column names for the SQL built in
		/// ErinnerungenAuslesen, EreignisseAuslesen and Löschen.
		/// </summary>
		private Fenvito.Dal.Schema.FahrzeugTable fztab = Fenvito.Dal.Schema.Tables.Fahrzeug;
		private Fenvito.Dal.Schema.FahrzeugereignisseTable ergtab = Fenvito.Dal.Schema.Tables.Fahrzeugereignisse;
		private Fenvito.Dal.Schema.FahrtenbuchTable ftab = Fenvito.Dal.Schema.Tables.Fahrtenbuch;
		private Fenvito.Dal.Schema.FahrzeugerinnerungTable eritab = Fenvito.Dal.Schema.Tables.Fahrzeugerinnerung;
		private Fenvito.Dal.Schema.FahrzeugdokumenteTable doctab = Fenvito.Dal.Schema.Tables.Fahrzeugdokumente;
       
		/// <summary>
		/// Search list whose rows carry the vehicle ID in Tag; the constructor, DatensatzErstellen
		/// and AktionenBeiNeu cast that Tag to int.
		/// </summary>
		private FahrzeugSuchPanel fahrzeugSuchPanel1;
		private FenvitoTabControl tcfuhrpark;
		private TabPage tpallgemein;
		private TabPage tpdokumente;
		private GroupBox gbDokumente;
		private TabPage tpereignisse;
		private TabPage tpdaten;
		private GroupBox groupBox1;
		private EditableListView lvEreigniss;
		private ColumnHeader chergBez;
		private ColumnHeader chergBearbeiter;
		private ColumnHeader chergKosten;
		private ColumnHeader chergdatum;
		private FenvitoSplitter fenvitoSplitter1;
		private GroupBox gbErinnerung;
		private EditableListView lvErinnerung;
		private ColumnHeader cheribez;
		private ColumnHeader cheriDatum;
		private ColumnHeader cheriKmStand;
		private ColumnHeader cheriart;
		private GroupBox groupBox2;
		private TextBox tbKmStand;
		private DecimalTextBox tbanfkmstand;
		private PictureHolder picBild;
		private FenvitoLabel lbAktKmStd;
		private FenvitoLabel lbAnfangKm;
		private FenvitoTextBox tbKennzeichen;
		private FenvitoLabel lbKennzeichen;
		private FenvitoTextBox tbTyp;
		private FenvitoLabel lbTyp;
		private FenvitoTextBox tbMarke;
		private FenvitoLabel lbMarke;
		private FenvitoTextBox tbNr;
		private FenvitoLabel lbNr;
		private GroupBox gbStdFahrer;
		private RadioButton rbLeiharbeiter;
		private RadioButton rbPersonal;
		private LeiharbeiterPicker pickerFremd;
		private PersonalPicker pickerPersonal;
		private GroupBox groupBox3;
		private BasePicker ucLieferant;
		private BasePicker ucDummy;
		private FenvitoComboBox cobKraftstoff;
		private IntegerTextBox tbHubraum;
		private IntegerTextBox tbLeistung;
		private FenvitoLabel lbKraftstoff;
		private FenvitoLabel lbHubraum;
		private FenvitoLabel lbLeistung;
		private FenvitoTextBox tbReifen;
		private FenvitoLabel lbReifen;
		private FenvitoTextBox tbMotornr;
		private FenvitoLabel lbMotornr;
		private FenvitoTextBox tbFahrgestellnr;
		private FenvitoLabel lbFahrgestellnr;
		private FenvitoTextBox tbKfzBriefnr;
		private FenvitoLabel lbKfzBrief;
		private FenvitoTextBox tbVersicherungnehmer;
		private FenvitoLabel lbVersicherungsnehmer;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.ColumnHeader chBeleg;
		private System.Windows.Forms.ColumnHeader chUST;
		private System.Windows.Forms.GroupBox groupBox4;
		private AnschriftsFeld ucHalterAnschrift;
		private FenvitoTextBox tbHalter;
		private FenvitoLabel laHalter;
		private BasePicker ucAnlageDummy;
		private BasePicker ucanlage;
		private FenvitoLabel laAnlagegut;
		private FenvitoComboBox cobNutzung;
		private WindowsControlLibrary.SpecialControls.StrukturenPicker pickkategorie;
		private FenvitoLabel lanutzung;
		private FenvitoLabel lbKategorie;
		private GroupBox gbKosten;
		private FenvitoLabel laWährung1;
		private DecimalTextBox tbAnschaffungspreis;
		private FenvitoLabel lbAnschaffungspreis;
		private DecimalTextBox tbListenpreis;
		private FenvitoLabel lbListenpreis;
		private FenvitoLabel laWährung2;
		private FenvitoComboBox cobVorsteuerabzug;
		private FenvitoRadioButton rbKauf;
		private FenvitoRadioButton rbLeasing;
		private DecimalTextBox tbUST;
		private FenvitoLabel laProzent;
		private FenvitoNumericUpDown numBeginnafaMon;
		private FenvitoNumericUpDown numBeginnafaJahr;
		private FenvitoNumericUpDown numDauerafa;
		private FenvitoLabel lbVorsteuer;
		private FenvitoLabel lbLieferant;
		private FenvitoLabel lbUST;
		private FenvitoLabel lbDauer;
		private FenvitoLabel lbBeginnAfA;
		private FenvitoLabel lbSlash;
		private FenvitoTextBox tbDokumente;
		/// <summary>
		/// Document list for the vehicle, set up in Init with the "fahrzeugdokumente" name and
		/// pointed at a vehicle ID by Activate in TabDokumenteLaden and Löschen.
		/// </summary>
		private DocControl docControl1;

		/// <summary>
		/// Null while no record is loaded, which is why each tab loader returns early when fz is
		/// null.
		/// </summary>
		private Fahrzeug fz { get { return (Fahrzeug)Datensatz; } }

		/// <summary>
		/// Gives callers outside the form the vehicle that is currently loaded, or null if there is
		/// none.
		/// </summary>
		public Fahrzeug GewähltesFahrzeug { get { return fz; } }

		/// <summary>
		/// Allgemeiner Kostructor
		/// </summary>
		public FuhrparkFormular()
			: base(CallaTia.LizenzTyp.WaWi_Logistik, "A1")
		{
			//
			// Erforderlich für die Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
			MicrosoftDesignerBugFix();

			// Without a current user the form keeps only its built controls: no base-class setup,
			// tab loaders, event hooks or picker loading take place.
			if (Benutzerverwaltung.User.Current == null)
				return;

			// The third argument tells the base class whether the form runs in search mode; this
			// constructor always passes false.
			InitFenvitoBaseClass(fahrzeugSuchPanel1, tcfuhrpark, false);
			// Init must come after InitFenvitoBaseClass because it registers with TabLoader and
			// hooks the search panel's active list view.
			Init();
		}

		/// <summary>
		/// Same sequence as the parameterless constructor, except that the caller decides whether
		/// the base class starts in search mode.
		/// </summary>
		public FuhrparkFormular(bool suche)
			: base(CallaTia.LizenzTyp.WaWi_Logistik, "A1")
		{
			//
			// Erforderlich für die Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
			MicrosoftDesignerBugFix();

			if (Benutzerverwaltung.User.Current == null)
				return;

			InitFenvitoBaseClass(fahrzeugSuchPanel1, tcfuhrpark, suche);
			Init();
		}

		/// <summary>
		/// Konstruktor mit Parametern
		/// Parameter: ID des Fahrzeugs das aufgerufen wird. Das Eregnisreiter ist der offene Reiter
		/// </summary>
		/// <param name="FahrzeugID"></param>
		public FuhrparkFormular(int FahrzeugID)
			: base(CallaTia.LizenzTyp.WaWi_Logistik, "A1")
		{
			//
			// Erforderlich für die Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
			// Called before the user check, so positions are corrected even when the form is left
			// uninitialised.
			MicrosoftDesignerBugFix();

			if (Benutzerverwaltung.User.Current == null)
				return;

			InitFenvitoBaseClass(fahrzeugSuchPanel1, tcfuhrpark, false);
			Init();

			// An ID of 0 means no vehicle is preselected; the form then only opens on the
			// Ereignisse tab.
			if (FahrzeugID != 0)
			{
				// Runs the search first so that the list holds rows whose Tags can be compared
				// with the requested ID.
				fahrzeugSuchPanel1.SucheBeginnen();

				// The loop does not stop at the first match, so every row whose Tag equals the ID
				// ends up selected.
				for (int i = 0; i < fahrzeugSuchPanel1.ActiveListView.Items.Count; i++)
				{
					if ((int)fahrzeugSuchPanel1.ActiveListView.Items[i].Tag == FahrzeugID)
					{
						fahrzeugSuchPanel1.ActiveListView.Items[i].Selected = true;
					}
				}

				// Asks the loaded vehicle for edit mode and then switches the form into editing,
				// before the Ereignisse tab is opened with focus on the reminder list.
				fz.QueryEditmode();
				this.Editiermodus(true);
				tcfuhrpark.SelectedTab = tpereignisse;
				lvErinnerung.Focus();
			}
			else
				tcfuhrpark.SelectedTab = tpereignisse;
		}

		/// <summary>
		/// Releases the component container when disposing and then lets the base class clean up
		/// its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls, sets their initial values and wires the handlers: the tab change,
		/// both driver radio buttons, both Kauf/Leasing radio buttons, the edit events of both list
		/// views, the plate KeyPress and ucDummy's ContentChanged. Defaults set here include
		/// rbPersonal and rbKauf checked, a depreciation period of 72 months with 72 as the
		/// maximum, month limits 1 to 12 and year limits 1900 to 2050, which later assignments to
		/// those spinners must respect.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FuhrparkFormular));
			this.tcfuhrpark = new WindowsControlLibrary.FenvitoTabControl();
			this.tpallgemein = new System.Windows.Forms.TabPage();
			this.gbStdFahrer = new System.Windows.Forms.GroupBox();
			this.lanutzung = new WindowsControlLibrary.FenvitoLabel();
			this.cobNutzung = new WindowsControlLibrary.FenvitoComboBox();
			this.lbKategorie = new WindowsControlLibrary.FenvitoLabel();
			this.rbLeiharbeiter = new System.Windows.Forms.RadioButton();
			this.rbPersonal = new System.Windows.Forms.RadioButton();
			this.pickerFremd = new PersonalModul.LeiharbeiterPicker();
			this.pickerPersonal = new PersonalModul.PersonalPicker();
			this.pickkategorie = new WindowsControlLibrary.SpecialControls.StrukturenPicker();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tbHalter = new WindowsControlLibrary.FenvitoTextBox();
			this.laHalter = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.ucHalterAnschrift = new WindowsControlLibrary.AnschriftsFeld();
			this.tbKmStand = new System.Windows.Forms.TextBox();
			this.tbanfkmstand = new WindowsControlLibrary.DecimalTextBox();
			this.picBild = new WindowsControlLibrary.PictureHolder();
			this.lbAktKmStd = new WindowsControlLibrary.FenvitoLabel();
			this.lbAnfangKm = new WindowsControlLibrary.FenvitoLabel();
			this.tbKennzeichen = new WindowsControlLibrary.FenvitoTextBox();
			this.lbKennzeichen = new WindowsControlLibrary.FenvitoLabel();
			this.tbTyp = new WindowsControlLibrary.FenvitoTextBox();
			this.lbTyp = new WindowsControlLibrary.FenvitoLabel();
			this.tbMarke = new WindowsControlLibrary.FenvitoTextBox();
			this.lbMarke = new WindowsControlLibrary.FenvitoLabel();
			this.tbNr = new WindowsControlLibrary.FenvitoTextBox();
			this.lbNr = new WindowsControlLibrary.FenvitoLabel();
			this.tpdaten = new System.Windows.Forms.TabPage();
			this.gbKosten = new System.Windows.Forms.GroupBox();
			this.lbUST = new WindowsControlLibrary.FenvitoLabel();
			this.lbVorsteuer = new WindowsControlLibrary.FenvitoLabel();
			this.numDauerafa = new WindowsControlLibrary.FenvitoNumericUpDown();
			this.lbDauer = new WindowsControlLibrary.FenvitoLabel();
			this.lbSlash = new WindowsControlLibrary.FenvitoLabel();
			this.numBeginnafaJahr = new WindowsControlLibrary.FenvitoNumericUpDown();
			this.lbBeginnAfA = new WindowsControlLibrary.FenvitoLabel();
			this.numBeginnafaMon = new WindowsControlLibrary.FenvitoNumericUpDown();
			this.laProzent = new WindowsControlLibrary.FenvitoLabel();
			this.tbUST = new WindowsControlLibrary.DecimalTextBox();
			this.rbLeasing = new WindowsControlLibrary.FenvitoRadioButton();
			this.rbKauf = new WindowsControlLibrary.FenvitoRadioButton();
			this.cobVorsteuerabzug = new WindowsControlLibrary.FenvitoComboBox();
			this.laWährung1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbAnschaffungspreis = new WindowsControlLibrary.DecimalTextBox();
			this.lbAnschaffungspreis = new WindowsControlLibrary.FenvitoLabel();
			this.tbListenpreis = new WindowsControlLibrary.DecimalTextBox();
			this.lbListenpreis = new WindowsControlLibrary.FenvitoLabel();
			this.laWährung2 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.laAnlagegut = new WindowsControlLibrary.FenvitoLabel();
			this.ucAnlageDummy = new WindowsControlLibrary.BasePicker();
			this.lbLieferant = new WindowsControlLibrary.FenvitoLabel();
			this.ucLieferant = new WindowsControlLibrary.BasePicker();
			this.ucDummy = new WindowsControlLibrary.BasePicker();
			this.cobKraftstoff = new WindowsControlLibrary.FenvitoComboBox();
			this.tbHubraum = new WindowsControlLibrary.IntegerTextBox();
			this.lbKraftstoff = new WindowsControlLibrary.FenvitoLabel();
			this.lbHubraum = new WindowsControlLibrary.FenvitoLabel();
			this.tbReifen = new WindowsControlLibrary.FenvitoTextBox();
			this.lbReifen = new WindowsControlLibrary.FenvitoLabel();
			this.tbMotornr = new WindowsControlLibrary.FenvitoTextBox();
			this.lbMotornr = new WindowsControlLibrary.FenvitoLabel();
			this.tbFahrgestellnr = new WindowsControlLibrary.FenvitoTextBox();
			this.lbFahrgestellnr = new WindowsControlLibrary.FenvitoLabel();
			this.tbKfzBriefnr = new WindowsControlLibrary.FenvitoTextBox();
			this.lbKfzBrief = new WindowsControlLibrary.FenvitoLabel();
			this.tbVersicherungnehmer = new WindowsControlLibrary.FenvitoTextBox();
			this.lbVersicherungsnehmer = new WindowsControlLibrary.FenvitoLabel();
			this.tbLeistung = new WindowsControlLibrary.IntegerTextBox();
			this.lbLeistung = new WindowsControlLibrary.FenvitoLabel();
			this.ucanlage = new WindowsControlLibrary.BasePicker();
			this.tpereignisse = new System.Windows.Forms.TabPage();
			this.gbErinnerung = new System.Windows.Forms.GroupBox();
			this.lvErinnerung = new WindowsControlLibrary.EditableListView();
			this.cheribez = new System.Windows.Forms.ColumnHeader();
			this.cheriDatum = new System.Windows.Forms.ColumnHeader();
			this.cheriKmStand = new System.Windows.Forms.ColumnHeader();
			this.cheriart = new System.Windows.Forms.ColumnHeader();
			this.fenvitoSplitter1 = new WindowsControlLibrary.FenvitoSplitter();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvEreigniss = new WindowsControlLibrary.EditableListView();
			this.chergBez = new System.Windows.Forms.ColumnHeader();
			this.chergBearbeiter = new System.Windows.Forms.ColumnHeader();
			this.chergdatum = new System.Windows.Forms.ColumnHeader();
			this.chergKosten = new System.Windows.Forms.ColumnHeader();
			this.chBeleg = new System.Windows.Forms.ColumnHeader();
			this.chUST = new System.Windows.Forms.ColumnHeader();
			this.tpdokumente = new System.Windows.Forms.TabPage();
			this.gbDokumente = new System.Windows.Forms.GroupBox();
			this.docControl1 = new WindowsControlLibrary.SpecialControls.DocControl();
			this.tbDokumente = new WindowsControlLibrary.FenvitoTextBox();
			this.fahrzeugSuchPanel1 = new FahrzeugSuchPanel();
			this.tcfuhrpark.SuspendLayout();
			this.tpallgemein.SuspendLayout();
			this.gbStdFahrer.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tpdaten.SuspendLayout();
			this.gbKosten.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDauerafa)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numBeginnafaJahr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numBeginnafaMon)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.tpereignisse.SuspendLayout();
			this.gbErinnerung.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tpdokumente.SuspendLayout();
			this.gbDokumente.SuspendLayout();
			this.SuspendLayout();
			//imageList
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "");
			this.imageList.Images.SetKeyName(19, "");
			this.imageList.Images.SetKeyName(20, "");
			//toolBar
			this.toolBar.Size = new System.Drawing.Size(892, 42);
			this.toolBar.TabIndex = 0;
			//buAbbrechen
			this.buAbbrechen.Location = new System.Drawing.Point(320, 544);
			this.buAbbrechen.TabIndex = 3;
			//buOK
			this.buOK.Location = new System.Drawing.Point(240, 544);
			this.buOK.TabIndex = 2;
			//buErweitern
			this.buErweitern.Location = new System.Drawing.Point(400, 544);
			this.buErweitern.TabIndex = 4;
			//tcfuhrpark
			this.tcfuhrpark.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tcfuhrpark.ControlGuid = new System.Guid("c99017a2-6067-40e3-9797-1c6813ff1ba0");
			this.tcfuhrpark.Controls.Add(this.tpallgemein);
			this.tcfuhrpark.Controls.Add(this.tpdaten);
			this.tcfuhrpark.Controls.Add(this.tpereignisse);
			this.tcfuhrpark.Controls.Add(this.tpdokumente);
			this.tcfuhrpark.Location = new System.Drawing.Point(440, 48);
			this.tcfuhrpark.Name = "tcfuhrpark";
			this.tcfuhrpark.SelectedIndex = 0;
			this.tcfuhrpark.Size = new System.Drawing.Size(448, 520);
			this.tcfuhrpark.TabIndex = 1;
			this.tcfuhrpark.SelectedIndexChanged += new System.EventHandler(this.tcfuhrpark_SelectedIndexChanged);
			//tpallgemein
			this.tpallgemein.Controls.Add(this.gbStdFahrer);
			this.tpallgemein.Controls.Add(this.groupBox2);
			this.tpallgemein.Location = new System.Drawing.Point(4, 24);
			this.tpallgemein.Name = "tpallgemein";
			this.tpallgemein.Size = new System.Drawing.Size(440, 492);
			this.tpallgemein.TabIndex = 1;
			this.tpallgemein.Text = "Fahrzeug";
			//gbStdFahrer
			this.gbStdFahrer.Controls.Add(this.lanutzung);
			this.gbStdFahrer.Controls.Add(this.cobNutzung);
			this.gbStdFahrer.Controls.Add(this.lbKategorie);
			this.gbStdFahrer.Controls.Add(this.rbLeiharbeiter);
			this.gbStdFahrer.Controls.Add(this.rbPersonal);
			this.gbStdFahrer.Controls.Add(this.pickerFremd);
			this.gbStdFahrer.Controls.Add(this.pickerPersonal);
			this.gbStdFahrer.Controls.Add(this.pickkategorie);
			this.gbStdFahrer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbStdFahrer.Location = new System.Drawing.Point(0, 360);
			this.gbStdFahrer.Name = "gbStdFahrer";
			this.gbStdFahrer.Size = new System.Drawing.Size(440, 132);
			this.gbStdFahrer.TabIndex = 234;
			this.gbStdFahrer.TabStop = false;
			this.toolTip.SetToolTip(this.gbStdFahrer, "Hier kann ein Fahrer gewählt werden der bei einer neuen Fahrt vorgeschlagen wird.");
			//lanutzung
			this.lanutzung.Location = new System.Drawing.Point(8, 48);
			this.lanutzung.Name = "lanutzung";
			this.lanutzung.Size = new System.Drawing.Size(120, 24);
			this.lanutzung.TabIndex = 214;
			this.lanutzung.Text = "Standard Nutzung";
			this.lanutzung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//cobNutzung
			this.cobNutzung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobNutzung.Location = new System.Drawing.Point(136, 48);
			this.cobNutzung.Name = "cobNutzung";
			this.cobNutzung.Size = new System.Drawing.Size(296, 23);
			this.cobNutzung.TabIndex = 213;
			//lbKategorie
			this.lbKategorie.Location = new System.Drawing.Point(8, 16);
			this.lbKategorie.Name = "lbKategorie";
			this.lbKategorie.Size = new System.Drawing.Size(120, 24);
			this.lbKategorie.TabIndex = 212;
			this.lbKategorie.Text = "Standard Kategorie";
			this.lbKategorie.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//rbLeiharbeiter
			this.rbLeiharbeiter.Location = new System.Drawing.Point(8, 104);
			this.rbLeiharbeiter.Name = "rbLeiharbeiter";
			this.rbLeiharbeiter.Size = new System.Drawing.Size(168, 24);
			this.rbLeiharbeiter.TabIndex = 38;
			this.rbLeiharbeiter.Text = "Fahrer ist Fremdpersonal";
			this.rbLeiharbeiter.CheckedChanged += new System.EventHandler(this.rbLeiharbeiter_CheckedChanged);
			//rbPersonal
			this.rbPersonal.Checked = true;
			this.rbPersonal.Location = new System.Drawing.Point(8, 72);
			this.rbPersonal.Name = "rbPersonal";
			this.rbPersonal.Size = new System.Drawing.Size(136, 24);
			this.rbPersonal.TabIndex = 37;
			this.rbPersonal.TabStop = true;
			this.rbPersonal.Text = "Fahrer ist Personal";
			this.rbPersonal.CheckedChanged += new System.EventHandler(this.rbPersonal_CheckedChanged);
			//pickerFremd
			this.pickerFremd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pickerFremd.Leiharbeiter = null;
			this.pickerFremd.Location = new System.Drawing.Point(184, 90);
			this.pickerFremd.Name = "pickerFremd";
			this.pickerFremd.Size = new System.Drawing.Size(248, 21);
			this.pickerFremd.TabIndex = 39;
			this.pickerFremd.Visible = false;
			//pickerPersonal
			this.pickerPersonal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pickerPersonal.Location = new System.Drawing.Point(184, 90);
			this.pickerPersonal.Mitarbeiter = null;
			this.pickerPersonal.Name = "pickerPersonal";
			this.pickerPersonal.Size = new System.Drawing.Size(248, 21);
			this.pickerPersonal.TabIndex = 2;
			//pickkategorie
			this.pickkategorie.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pickkategorie.Location = new System.Drawing.Point(136, 18);
			this.pickkategorie.Name = "pickkategorie";
			this.pickkategorie.Protected = false;
			this.pickkategorie.Size = new System.Drawing.Size(296, 24);
			this.pickkategorie.TabIndex = 207;
			//groupBox2
			this.groupBox2.Controls.Add(this.tbHalter);
			this.groupBox2.Controls.Add(this.laHalter);
			this.groupBox2.Controls.Add(this.groupBox4);
			this.groupBox2.Controls.Add(this.tbKmStand);
			this.groupBox2.Controls.Add(this.tbanfkmstand);
			this.groupBox2.Controls.Add(this.picBild);
			this.groupBox2.Controls.Add(this.lbAktKmStd);
			this.groupBox2.Controls.Add(this.lbAnfangKm);
			this.groupBox2.Controls.Add(this.tbKennzeichen);
			this.groupBox2.Controls.Add(this.lbKennzeichen);
			this.groupBox2.Controls.Add(this.tbTyp);
			this.groupBox2.Controls.Add(this.lbTyp);
			this.groupBox2.Controls.Add(this.tbMarke);
			this.groupBox2.Controls.Add(this.lbMarke);
			this.groupBox2.Controls.Add(this.tbNr);
			this.groupBox2.Controls.Add(this.lbNr);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(440, 360);
			this.groupBox2.TabIndex = 207;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Allgemein";
			//tbHalter
			this.tbHalter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbHalter.BackColor = System.Drawing.Color.Beige;
			this.tbHalter.Location = new System.Drawing.Point(136, 216);
			this.tbHalter.Name = "tbHalter";
			this.tbHalter.Size = new System.Drawing.Size(144, 21);
			this.tbHalter.TabIndex = 224;
			//laHalter
			this.laHalter.Location = new System.Drawing.Point(8, 216);
			this.laHalter.Name = "laHalter";
			this.laHalter.Size = new System.Drawing.Size(96, 24);
			this.laHalter.TabIndex = 223;
			this.laHalter.Text = "Halter Name";
			this.laHalter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//groupBox4
			this.groupBox4.Controls.Add(this.ucHalterAnschrift);
			this.groupBox4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox4.Location = new System.Drawing.Point(3, 245);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(434, 112);
			this.groupBox4.TabIndex = 222;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Halter";
			//ucHalterAnschrift
			this.ucHalterAnschrift.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucHalterAnschrift.Location = new System.Drawing.Point(3, 17);
			this.ucHalterAnschrift.Name = "ucHalterAnschrift";
			this.ucHalterAnschrift.Size = new System.Drawing.Size(428, 92);
			this.ucHalterAnschrift.TabIndex = 0;
			//tbKmStand
			this.tbKmStand.BackColor = System.Drawing.Color.Beige;
			this.tbKmStand.Location = new System.Drawing.Point(136, 184);
			this.tbKmStand.Name = "tbKmStand";
			this.tbKmStand.ReadOnly = true;
			this.tbKmStand.Size = new System.Drawing.Size(104, 21);
			this.tbKmStand.TabIndex = 221;
			//tbanfkmstand
			this.tbanfkmstand.Location = new System.Drawing.Point(136, 152);
			this.tbanfkmstand.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
			this.tbanfkmstand.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.tbanfkmstand.Name = "tbanfkmstand";
			this.tbanfkmstand.Size = new System.Drawing.Size(104, 21);
			this.tbanfkmstand.TabIndex = 218;
			this.tbanfkmstand.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.tbanfkmstand.Value = new decimal(new int[] { 0, 0, 0, 131072 });
			//picBild
			this.picBild.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.picBild.BackColor = System.Drawing.SystemColors.Window;
			this.picBild.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picBild.ForeColor = System.Drawing.SystemColors.ControlText;
			this.picBild.ImageData = null;
			this.picBild.Location = new System.Drawing.Point(296, 29);
			this.picBild.Name = "picBild";
			this.picBild.Protected = false;
			this.picBild.Size = new System.Drawing.Size(136, 160);
			this.picBild.TabIndex = 220;
			this.picBild.Title = "Bild";
			//lbAktKmStd
			this.lbAktKmStd.Location = new System.Drawing.Point(8, 184);
			this.lbAktKmStd.Name = "lbAktKmStd";
			this.lbAktKmStd.Size = new System.Drawing.Size(64, 24);
			this.lbAktKmStd.TabIndex = 219;
			this.lbAktKmStd.Text = "Km Stand";
			this.lbAktKmStd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//lbAnfangKm
			this.lbAnfangKm.Location = new System.Drawing.Point(8, 152);
			this.lbAnfangKm.Name = "lbAnfangKm";
			this.lbAnfangKm.Size = new System.Drawing.Size(112, 24);
			this.lbAnfangKm.TabIndex = 217;
			this.lbAnfangKm.Text = "Anfangs Km Stand";
			this.lbAnfangKm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//tbKennzeichen
			this.tbKennzeichen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbKennzeichen.BackColor = System.Drawing.Color.Beige;
			this.tbKennzeichen.Location = new System.Drawing.Point(136, 125);
			this.tbKennzeichen.Name = "tbKennzeichen";
			this.tbKennzeichen.Size = new System.Drawing.Size(144, 21);
			this.tbKennzeichen.TabIndex = 214;
			this.tbKennzeichen.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbKennzeichen_KeyPress);
			//lbKennzeichen
			this.lbKennzeichen.Location = new System.Drawing.Point(8, 120);
			this.lbKennzeichen.Name = "lbKennzeichen";
			this.lbKennzeichen.Size = new System.Drawing.Size(96, 24);
			this.lbKennzeichen.TabIndex = 213;
			this.lbKennzeichen.Text = "Kennzeichen";
			this.lbKennzeichen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//tbTyp
			this.tbTyp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbTyp.BackColor = System.Drawing.Color.Beige;
			this.tbTyp.Location = new System.Drawing.Point(136, 93);
			this.tbTyp.Name = "tbTyp";
			this.tbTyp.Size = new System.Drawing.Size(144, 21);
			this.tbTyp.TabIndex = 212;
			//lbTyp
			this.lbTyp.Location = new System.Drawing.Point(8, 88);
			this.lbTyp.Name = "lbTyp";
			this.lbTyp.Size = new System.Drawing.Size(96, 24);
			this.lbTyp.TabIndex = 211;
			this.lbTyp.Text = "Typ";
			this.lbTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//tbMarke
			this.tbMarke.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbMarke.BackColor = System.Drawing.Color.Beige;
			this.tbMarke.Location = new System.Drawing.Point(136, 61);
			this.tbMarke.Name = "tbMarke";
			this.tbMarke.Size = new System.Drawing.Size(144, 21);
			this.tbMarke.TabIndex = 210;
			//lbMarke
			this.lbMarke.Location = new System.Drawing.Point(8, 56);
			this.lbMarke.Name = "lbMarke";
			this.lbMarke.Size = new System.Drawing.Size(96, 24);
			this.lbMarke.TabIndex = 209;
			this.lbMarke.Text = "Marke";
			this.lbMarke.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//tbNr
			this.tbNr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbNr.BackColor = System.Drawing.Color.Beige;
			this.tbNr.Location = new System.Drawing.Point(136, 29);
			this.tbNr.Name = "tbNr";
			this.tbNr.Size = new System.Drawing.Size(96, 21);
			this.tbNr.TabIndex = 208;
			//lbNr
			this.lbNr.Location = new System.Drawing.Point(8, 24);
			this.lbNr.Name = "lbNr";
			this.lbNr.Size = new System.Drawing.Size(96, 24);
			this.lbNr.TabIndex = 207;
			this.lbNr.Text = "Nummer";
			this.lbNr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//tpdaten
			this.tpdaten.Controls.Add(this.gbKosten);
			this.tpdaten.Controls.Add(this.groupBox3);
			this.tpdaten.Location = new System.Drawing.Point(4, 24);
			this.tpdaten.Name = "tpdaten";
			this.tpdaten.Size = new System.Drawing.Size(440, 492);
			this.tpdaten.TabIndex = 5;
			this.tpdaten.Text = "Daten";
			//gbKosten
			this.gbKosten.Controls.Add(this.lbUST);
			this.gbKosten.Controls.Add(this.lbVorsteuer);
			this.gbKosten.Controls.Add(this.numDauerafa);
			this.gbKosten.Controls.Add(this.lbDauer);
			this.gbKosten.Controls.Add(this.lbSlash);
			this.gbKosten.Controls.Add(this.numBeginnafaJahr);
			this.gbKosten.Controls.Add(this.lbBeginnAfA);
			this.gbKosten.Controls.Add(this.numBeginnafaMon);
			this.gbKosten.Controls.Add(this.laProzent);
			this.gbKosten.Controls.Add(this.tbUST);
			this.gbKosten.Controls.Add(this.rbLeasing);
			this.gbKosten.Controls.Add(this.rbKauf);
			this.gbKosten.Controls.Add(this.cobVorsteuerabzug);
			this.gbKosten.Controls.Add(this.laWährung1);
			this.gbKosten.Controls.Add(this.tbAnschaffungspreis);
			this.gbKosten.Controls.Add(this.lbAnschaffungspreis);
			this.gbKosten.Controls.Add(this.tbListenpreis);
			this.gbKosten.Controls.Add(this.lbListenpreis);
			this.gbKosten.Controls.Add(this.laWährung2);
			this.gbKosten.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbKosten.Location = new System.Drawing.Point(0, 240);
			this.gbKosten.Name = "gbKosten";
			this.gbKosten.Size = new System.Drawing.Size(440, 216);
			this.gbKosten.TabIndex = 234;
			this.gbKosten.TabStop = false;
			this.gbKosten.Text = "Kosten";
			//lbUST
			this.lbUST.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lbUST.Location = new System.Drawing.Point(160, 121);
			this.lbUST.Name = "lbUST";
			this.lbUST.Size = new System.Drawing.Size(50, 21);
			this.lbUST.TabIndex = 271;
			this.lbUST.Text = "...% UST";
			this.lbUST.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//lbVorsteuer
			this.lbVorsteuer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lbVorsteuer.Location = new System.Drawing.Point(160, 33);
			this.lbVorsteuer.Name = "lbVorsteuer";
			this.lbVorsteuer.Size = new System.Drawing.Size(85, 21);
			this.lbVorsteuer.TabIndex = 270;
			this.lbVorsteuer.Text = "Vorsteuerabzug";
			this.lbVorsteuer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//numDauerafa
			this.numDauerafa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.numDauerafa.Location = new System.Drawing.Point(160, 184);
			this.numDauerafa.Maximum = new decimal(new int[] { 72, 0, 0, 0 });
			this.numDauerafa.Name = "numDauerafa";
			this.numDauerafa.Size = new System.Drawing.Size(48, 21);
			this.numDauerafa.TabIndex = 269;
			this.numDauerafa.Value = new decimal(new int[] { 72, 0, 0, 0 });
			//lbDauer
			this.lbDauer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lbDauer.Location = new System.Drawing.Point(160, 177);
			this.lbDauer.Name = "lbDauer";
			this.lbDauer.Size = new System.Drawing.Size(84, 21);
			this.lbDauer.TabIndex = 268;
			this.lbDauer.Text = "Dauer (Monate)";
			this.lbDauer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//lbSlash
			this.lbSlash.Location = new System.Drawing.Point(56, 184);
			this.lbSlash.Name = "lbSlash";
			this.lbSlash.Size = new System.Drawing.Size(8, 21);
			this.lbSlash.TabIndex = 267;
			this.lbSlash.Text = "/";
			this.lbSlash.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//numBeginnafaJahr
			this.numBeginnafaJahr.Location = new System.Drawing.Point(72, 184);
			this.numBeginnafaJahr.Maximum = new decimal(new int[] { 2050, 0, 0, 0 });
			this.numBeginnafaJahr.Minimum = new decimal(new int[] { 1900, 0, 0, 0 });
			this.numBeginnafaJahr.Name = "numBeginnafaJahr";
			this.numBeginnafaJahr.Size = new System.Drawing.Size(64, 21);
			this.numBeginnafaJahr.TabIndex = 266;
			this.numBeginnafaJahr.Value = new decimal(new int[] { 1900, 0, 0, 0 });
			//lbBeginnAfA
			this.lbBeginnAfA.Location = new System.Drawing.Point(8, 160);
			this.lbBeginnAfA.Name = "lbBeginnAfA";
			this.lbBeginnAfA.Size = new System.Drawing.Size(135, 21);
			this.lbBeginnAfA.TabIndex = 265;
			this.lbBeginnAfA.Text = "Beginn AfA (Monat / Jahr)";
			this.lbBeginnAfA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//numBeginnafaMon
			this.numBeginnafaMon.Location = new System.Drawing.Point(8, 184);
			this.numBeginnafaMon.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
			this.numBeginnafaMon.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numBeginnafaMon.Name = "numBeginnafaMon";
			this.numBeginnafaMon.Size = new System.Drawing.Size(48, 21);
			this.numBeginnafaMon.TabIndex = 264;
			this.numBeginnafaMon.Value = new decimal(new int[] { 1, 0, 0, 0 });
			//laProzent
			this.laProzent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.laProzent.Location = new System.Drawing.Point(208, 149);
			this.laProzent.Name = "laProzent";
			this.laProzent.Size = new System.Drawing.Size(15, 21);
			this.laProzent.TabIndex = 263;
			this.laProzent.Text = "%";
			this.laProzent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//tbUST
			this.tbUST.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbUST.Format = "n1";
			this.tbUST.Location = new System.Drawing.Point(160, 145);
			this.tbUST.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
			this.tbUST.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
			this.tbUST.Name = "tbUST";
			this.tbUST.Size = new System.Drawing.Size(48, 21);
			this.tbUST.TabIndex = 262;
			this.tbUST.Value = new decimal(new int[] { 0, 0, 0, 65536 });
			//rbLeasing
			this.rbLeasing.Location = new System.Drawing.Point(96, 72);
			this.rbLeasing.Name = "rbLeasing";
			this.rbLeasing.Size = new System.Drawing.Size(63, 21);
			this.rbLeasing.TabIndex = 261;
			this.rbLeasing.Text = "Leasing";
			this.rbLeasing.CheckedChanged += new System.EventHandler(this.LeasingKauf_CheckedChanged);
			//rbKauf
			this.rbKauf.Checked = true;
			this.rbKauf.Location = new System.Drawing.Point(8, 72);
			this.rbKauf.Name = "rbKauf";
			this.rbKauf.Size = new System.Drawing.Size(46, 21);
			this.rbKauf.TabIndex = 260;
			this.rbKauf.TabStop = true;
			this.rbKauf.Text = "Kauf";
			this.rbKauf.CheckedChanged += new System.EventHandler(this.LeasingKauf_CheckedChanged);
			//cobVorsteuerabzug
			this.cobVorsteuerabzug.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cobVorsteuerabzug.Location = new System.Drawing.Point(160, 57);
			this.cobVorsteuerabzug.Name = "cobVorsteuerabzug";
			this.cobVorsteuerabzug.Size = new System.Drawing.Size(121, 23);
			this.cobVorsteuerabzug.TabIndex = 259;
			this.cobVorsteuerabzug.Text = "Kein Abzug";
			//laWährung1
			this.laWährung1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.laWährung1.Location = new System.Drawing.Point(120, 145);
			this.laWährung1.Name = "laWährung1";
			this.laWährung1.Size = new System.Drawing.Size(32, 23);
			this.laWährung1.TabIndex = 256;
			this.laWährung1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//tbAnschaffungspreis
			this.tbAnschaffungspreis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbAnschaffungspreis.BackColor = System.Drawing.Color.Beige;
			this.tbAnschaffungspreis.Location = new System.Drawing.Point(8, 145);
			this.tbAnschaffungspreis.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
			this.tbAnschaffungspreis.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
			this.tbAnschaffungspreis.Name = "tbAnschaffungspreis";
			this.tbAnschaffungspreis.Size = new System.Drawing.Size(112, 21);
			this.tbAnschaffungspreis.TabIndex = 257;
			this.tbAnschaffungspreis.Value = new decimal(new int[] { 0, 0, 0, 131072 });
			//lbAnschaffungspreis
			this.lbAnschaffungspreis.Location = new System.Drawing.Point(8, 104);
			this.lbAnschaffungspreis.Name = "lbAnschaffungspreis";
			this.lbAnschaffungspreis.Size = new System.Drawing.Size(122, 21);
			this.lbAnschaffungspreis.TabIndex = 255;
			this.lbAnschaffungspreis.Text = "Anschaffungspreis inkl.";
			this.lbAnschaffungspreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//tbListenpreis
			this.tbListenpreis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbListenpreis.BackColor = System.Drawing.Color.Beige;
			this.tbListenpreis.Location = new System.Drawing.Point(8, 57);
			this.tbListenpreis.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
			this.tbListenpreis.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
			this.tbListenpreis.Name = "tbListenpreis";
			this.tbListenpreis.Size = new System.Drawing.Size(112, 21);
			this.tbListenpreis.TabIndex = 258;
			this.tbListenpreis.Value = new decimal(new int[] { 0, 0, 0, 131072 });
			//lbListenpreis
			this.lbListenpreis.Location = new System.Drawing.Point(8, 16);
			this.lbListenpreis.Name = "lbListenpreis";
			this.lbListenpreis.Size = new System.Drawing.Size(101, 21);
			this.lbListenpreis.TabIndex = 254;
			this.lbListenpreis.Text = "Listenpreis (Brutto)";
			this.lbListenpreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//laWährung2
			this.laWährung2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.laWährung2.Location = new System.Drawing.Point(120, 60);
			this.laWährung2.Name = "laWährung2";
			this.laWährung2.Size = new System.Drawing.Size(32, 23);
			this.laWährung2.TabIndex = 253;
			this.laWährung2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//groupBox3
			this.groupBox3.Controls.Add(this.laAnlagegut);
			this.groupBox3.Controls.Add(this.ucAnlageDummy);
			this.groupBox3.Controls.Add(this.lbLieferant);
			this.groupBox3.Controls.Add(this.ucLieferant);
			this.groupBox3.Controls.Add(this.ucDummy);
			this.groupBox3.Controls.Add(this.cobKraftstoff);
			this.groupBox3.Controls.Add(this.tbHubraum);
			this.groupBox3.Controls.Add(this.lbKraftstoff);
			this.groupBox3.Controls.Add(this.lbHubraum);
			this.groupBox3.Controls.Add(this.tbReifen);
			this.groupBox3.Controls.Add(this.lbReifen);
			this.groupBox3.Controls.Add(this.tbMotornr);
			this.groupBox3.Controls.Add(this.lbMotornr);
			this.groupBox3.Controls.Add(this.tbFahrgestellnr);
			this.groupBox3.Controls.Add(this.lbFahrgestellnr);
			this.groupBox3.Controls.Add(this.tbKfzBriefnr);
			this.groupBox3.Controls.Add(this.lbKfzBrief);
			this.groupBox3.Controls.Add(this.tbVersicherungnehmer);
			this.groupBox3.Controls.Add(this.lbVersicherungsnehmer);
			this.groupBox3.Controls.Add(this.tbLeistung);
			this.groupBox3.Controls.Add(this.lbLeistung);
			this.groupBox3.Controls.Add(this.ucanlage);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox3.Location = new System.Drawing.Point(0, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(440, 240);
			this.groupBox3.TabIndex = 233;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Zusätzliche Daten";
			//laAnlagegut
			this.laAnlagegut.Location = new System.Drawing.Point(8, 208);
			this.laAnlagegut.Name = "laAnlagegut";
			this.laAnlagegut.Size = new System.Drawing.Size(128, 24);
			this.laAnlagegut.TabIndex = 257;
			this.laAnlagegut.Text = "Anlagegut";
			this.laAnlagegut.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//ucAnlageDummy
			this.ucAnlageDummy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucAnlageDummy.Location = new System.Drawing.Point(144, 217);
			this.ucAnlageDummy.Name = "ucAnlageDummy";
			this.ucAnlageDummy.Size = new System.Drawing.Size(288, 21);
			this.ucAnlageDummy.TabIndex = 235;
			//lbLieferant
			this.lbLieferant.Location = new System.Drawing.Point(8, 176);
			this.lbLieferant.Name = "lbLieferant";
			this.lbLieferant.Size = new System.Drawing.Size(128, 24);
			this.lbLieferant.TabIndex = 256;
			this.lbLieferant.Text = "Lieferant / Service";
			this.lbLieferant.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//ucLieferant
			this.ucLieferant.Enabled = false;
			this.ucLieferant.Location = new System.Drawing.Point(144, 176);
			this.ucLieferant.Name = "ucLieferant";
			this.ucLieferant.Size = new System.Drawing.Size(80, 21);
			this.ucLieferant.TabIndex = 255;
			this.ucLieferant.Visible = false;
			//ucDummy
			this.ucDummy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucDummy.Location = new System.Drawing.Point(144, 193);
			this.ucDummy.Name = "ucDummy";
			this.ucDummy.Size = new System.Drawing.Size(288, 21);
			this.ucDummy.TabIndex = 254;
			this.ucDummy.ContentChanged += new System.EventHandler(this.ucDummy_ContentChanged);
			//cobKraftstoff
			this.cobKraftstoff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cobKraftstoff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobKraftstoff.Location = new System.Drawing.Point(320, 129);
			this.cobKraftstoff.Name = "cobKraftstoff";
			this.cobKraftstoff.Size = new System.Drawing.Size(112, 23);
			this.cobKraftstoff.TabIndex = 253;
			//tbHubraum
			this.tbHubraum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbHubraum.BackColor = System.Drawing.Color.Beige;
			this.tbHubraum.Location = new System.Drawing.Point(336, 144);
			this.tbHubraum.MaxLength = 11;
			this.tbHubraum.Name = "tbHubraum";
			this.tbHubraum.Size = new System.Drawing.Size(96, 21);
			this.tbHubraum.TabIndex = 248;
			//lbKraftstoff
			this.lbKraftstoff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lbKraftstoff.Location = new System.Drawing.Point(252, 129);
			this.lbKraftstoff.Name = "lbKraftstoff";
			this.lbKraftstoff.Size = new System.Drawing.Size(72, 24);
			this.lbKraftstoff.TabIndex = 247;
			this.lbKraftstoff.Text = "Kraftstoff";
			this.lbKraftstoff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//lbHubraum
			this.lbHubraum.Location = new System.Drawing.Point(240, 144);
			this.lbHubraum.Name = "lbHubraum";
			this.lbHubraum.Size = new System.Drawing.Size(104, 24);
			this.lbHubraum.TabIndex = 244;
			this.lbHubraum.Text = "Hubraum in cm³";
			this.lbHubraum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//tbReifen
			this.tbReifen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbReifen.BackColor = System.Drawing.Color.Beige;
			this.tbReifen.Location = new System.Drawing.Point(144, 129);
			this.tbReifen.Name = "tbReifen";
			this.tbReifen.Size = new System.Drawing.Size(104, 21);
			this.tbReifen.TabIndex = 242;
			//lbReifen
			this.lbReifen.Location = new System.Drawing.Point(8, 112);
			this.lbReifen.Name = "lbReifen";
			this.lbReifen.Size = new System.Drawing.Size(128, 24);
			this.lbReifen.TabIndex = 240;
			this.lbReifen.Text = "Bereifung";
			this.lbReifen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//tbMotornr
			this.tbMotornr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbMotornr.BackColor = System.Drawing.Color.Beige;
			this.tbMotornr.Location = new System.Drawing.Point(344, 65);
			this.tbMotornr.Name = "tbMotornr";
			this.tbMotornr.Size = new System.Drawing.Size(88, 21);
			this.tbMotornr.TabIndex = 239;
			//lbMotornr
			this.lbMotornr.Location = new System.Drawing.Point(256, 48);
			this.lbMotornr.Name = "lbMotornr";
			this.lbMotornr.Size = new System.Drawing.Size(76, 21);
			this.lbMotornr.TabIndex = 238;
			this.lbMotornr.Text = "Motornummer";
			this.lbMotornr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//tbFahrgestellnr
			this.tbFahrgestellnr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbFahrgestellnr.BackColor = System.Drawing.Color.Beige;
			this.tbFahrgestellnr.Location = new System.Drawing.Point(144, 97);
			this.tbFahrgestellnr.Name = "tbFahrgestellnr";
			this.tbFahrgestellnr.Size = new System.Drawing.Size(208, 21);
			this.tbFahrgestellnr.TabIndex = 241;
			//lbFahrgestellnr
			this.lbFahrgestellnr.Location = new System.Drawing.Point(8, 80);
			this.lbFahrgestellnr.Name = "lbFahrgestellnr";
			this.lbFahrgestellnr.Size = new System.Drawing.Size(128, 24);
			this.lbFahrgestellnr.TabIndex = 237;
			this.lbFahrgestellnr.Text = "Fahrgestellnummer";
			this.lbFahrgestellnr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//tbKfzBriefnr
			this.tbKfzBriefnr.BackColor = System.Drawing.Color.Beige;
			this.tbKfzBriefnr.Location = new System.Drawing.Point(144, 48);
			this.tbKfzBriefnr.MaxLength = 14;
			this.tbKfzBriefnr.Name = "tbKfzBriefnr";
			this.tbKfzBriefnr.Size = new System.Drawing.Size(96, 21);
			this.tbKfzBriefnr.TabIndex = 236;
			//lbKfzBrief
			this.lbKfzBrief.Location = new System.Drawing.Point(8, 48);
			this.lbKfzBrief.Name = "lbKfzBrief";
			this.lbKfzBrief.Size = new System.Drawing.Size(128, 24);
			this.lbKfzBrief.TabIndex = 235;
			this.lbKfzBrief.Text = "KFZ Briefnummer";
			this.lbKfzBrief.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//tbVersicherungnehmer
			this.tbVersicherungnehmer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbVersicherungnehmer.BackColor = System.Drawing.Color.Beige;
			this.tbVersicherungnehmer.Location = new System.Drawing.Point(144, 33);
			this.tbVersicherungnehmer.MaxLength = 100;
			this.tbVersicherungnehmer.Name = "tbVersicherungnehmer";
			this.tbVersicherungnehmer.Size = new System.Drawing.Size(288, 21);
			this.tbVersicherungnehmer.TabIndex = 233;
			//lbVersicherungsnehmer
			this.lbVersicherungsnehmer.Location = new System.Drawing.Point(8, 16);
			this.lbVersicherungsnehmer.Name = "lbVersicherungsnehmer";
			this.lbVersicherungsnehmer.Size = new System.Drawing.Size(128, 24);
			this.lbVersicherungsnehmer.TabIndex = 234;
			this.lbVersicherungsnehmer.Text = "Versicherungsnehmer";
			this.lbVersicherungsnehmer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//tbLeistung
			this.tbLeistung.BackColor = System.Drawing.Color.Beige;
			this.tbLeistung.Location = new System.Drawing.Point(144, 144);
			this.tbLeistung.MaxLength = 11;
			this.tbLeistung.Name = "tbLeistung";
			this.tbLeistung.Size = new System.Drawing.Size(96, 21);
			this.tbLeistung.TabIndex = 250;
			//lbLeistung
			this.lbLeistung.Location = new System.Drawing.Point(8, 144);
			this.lbLeistung.Name = "lbLeistung";
			this.lbLeistung.Size = new System.Drawing.Size(88, 24);
			this.lbLeistung.TabIndex = 243;
			this.lbLeistung.Text = "Leistung in PS";
			this.lbLeistung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//ucanlage
			this.ucanlage.Location = new System.Drawing.Point(184, 216);
			this.ucanlage.Name = "ucanlage";
			this.ucanlage.Size = new System.Drawing.Size(232, 21);
			this.ucanlage.TabIndex = 236;
			this.ucanlage.Visible = false;
			//tpereignisse
			this.tpereignisse.Controls.Add(this.gbErinnerung);
			this.tpereignisse.Controls.Add(this.fenvitoSplitter1);
			this.tpereignisse.Controls.Add(this.groupBox1);
			this.tpereignisse.Location = new System.Drawing.Point(4, 24);
			this.tpereignisse.Name = "tpereignisse";
			this.tpereignisse.Size = new System.Drawing.Size(440, 492);
			this.tpereignisse.TabIndex = 4;
			this.tpereignisse.Text = "Ereignisse";
			//gbErinnerung
			this.gbErinnerung.Controls.Add(this.lvErinnerung);
			this.gbErinnerung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbErinnerung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.gbErinnerung.Location = new System.Drawing.Point(0, 252);
			this.gbErinnerung.Name = "gbErinnerung";
			this.gbErinnerung.Size = new System.Drawing.Size(440, 240);
			this.gbErinnerung.TabIndex = 6;
			this.gbErinnerung.TabStop = false;
			this.gbErinnerung.Text = " Erinnerungen ";
			//lvErinnerung
			this.lvErinnerung.AllowColumnReorder = true;
			this.lvErinnerung.BackColor = System.Drawing.SystemColors.Window;
			this.lvErinnerung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.cheribez,
				this.cheriDatum,
				this.cheriKmStand,
				this.cheriart});
			this.lvErinnerung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvErinnerung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lvErinnerung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvErinnerung.FullRowSelect = true;
			this.lvErinnerung.GridLines = true;
			this.lvErinnerung.HideSelection = false;
			this.lvErinnerung.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.BearbeiteListViewItem;
			this.lvErinnerung.Location = new System.Drawing.Point(3, 17);
			this.lvErinnerung.Name = "lvErinnerung";
			this.lvErinnerung.Protected = false;
			this.lvErinnerung.Size = new System.Drawing.Size(434, 220);
			this.lvErinnerung.TabIndex = 0;
			this.lvErinnerung.UseCompatibleStateImageBehavior = false;
			this.lvErinnerung.View = System.Windows.Forms.View.Details;
			this.lvErinnerung.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvErinnerung_ItemHinzufügen);
			this.lvErinnerung.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvErinnerung_ItemLöschen);
			this.lvErinnerung.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvErinnerung_ItemBearbeiten);
			//cheribez
			this.cheribez.Text = "Bezeichnung";
			this.cheribez.Width = 170;
			//cheriDatum
			this.cheriDatum.Text = "Datum";
			this.cheriDatum.Width = 109;
			//cheriKmStand
			this.cheriKmStand.Text = "Km Stand";
			this.cheriKmStand.Width = 66;
			//cheriart
			this.cheriart.Text = "Erinnerungsart";
			this.cheriart.Width = 84;
			//fenvitoSplitter1
			this.fenvitoSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.fenvitoSplitter1.Location = new System.Drawing.Point(0, 232);
			this.fenvitoSplitter1.MinExtra = 50;
			this.fenvitoSplitter1.MinSize = 50;
			this.fenvitoSplitter1.Name = "fenvitoSplitter1";
			this.fenvitoSplitter1.Size = new System.Drawing.Size(440, 20);
			this.fenvitoSplitter1.TabIndex = 5;
			this.fenvitoSplitter1.TabStop = false;
			//groupBox1
			this.groupBox1.Controls.Add(this.lvEreigniss);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(440, 232);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Ereignisse";
			//lvEreigniss
			this.lvEreigniss.AllowColumnReorder = true;
			this.lvEreigniss.BackColor = System.Drawing.SystemColors.Window;
			this.lvEreigniss.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.chergBez,
				this.chergBearbeiter,
				this.chergdatum,
				this.chergKosten,
				this.chBeleg,
				this.chUST});
			this.lvEreigniss.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvEreigniss.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvEreigniss.FullRowSelect = true;
			this.lvEreigniss.GridLines = true;
			this.lvEreigniss.HideSelection = false;
			this.lvEreigniss.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.BearbeiteListViewItem;
			this.lvEreigniss.Location = new System.Drawing.Point(3, 17);
			this.lvEreigniss.Name = "lvEreigniss";
			this.lvEreigniss.Protected = false;
			this.lvEreigniss.Size = new System.Drawing.Size(434, 212);
			this.lvEreigniss.TabIndex = 0;
			this.lvEreigniss.UseCompatibleStateImageBehavior = false;
			this.lvEreigniss.View = System.Windows.Forms.View.Details;
			this.lvEreigniss.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvEreigniss_ItemHinzufügen);
			this.lvEreigniss.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvEreigniss_ItemLöschen);
			this.lvEreigniss.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvEreigniss_ItemBearbeiten);
			//chergBez
			this.chergBez.Text = "Bezeichnung";
			this.chergBez.Width = 113;
			//chergBearbeiter
			this.chergBearbeiter.Text = "Bearbeiter";
			this.chergBearbeiter.Width = 86;
			//chergdatum
			this.chergdatum.Text = "Datum";
			//chergKosten
			this.chergKosten.Text = "Kosten";
			this.chergKosten.Width = 77;
			//chBeleg
			this.chBeleg.Text = "Belegnr.";
			//chUST
			this.chUST.Text = "UST";
			//tpdokumente
			this.tpdokumente.Controls.Add(this.gbDokumente);
			this.tpdokumente.Location = new System.Drawing.Point(4, 24);
			this.tpdokumente.Name = "tpdokumente";
			this.tpdokumente.Size = new System.Drawing.Size(440, 492);
			this.tpdokumente.TabIndex = 3;
			this.tpdokumente.Text = "Dokumente";
			this.tpdokumente.Visible = false;
			//gbDokumente
			this.gbDokumente.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbDokumente.Controls.Add(this.docControl1);
			this.gbDokumente.Controls.Add(this.tbDokumente);
			this.gbDokumente.Location = new System.Drawing.Point(0, 0);
			this.gbDokumente.Name = "gbDokumente";
			this.gbDokumente.Size = new System.Drawing.Size(440, 478);
			this.gbDokumente.TabIndex = 0;
			this.gbDokumente.TabStop = false;
			this.gbDokumente.Text = " Dokumente ";
			//docControl1
			this.docControl1.DocDataTable = null;
			this.docControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.docControl1.HalfProtected = false;
			this.docControl1.Location = new System.Drawing.Point(3, 200);
			this.docControl1.Name = "docControl1";
			this.docControl1.Protected = false;
			this.docControl1.Size = new System.Drawing.Size(434, 275);
			this.docControl1.TabIndex = 3;
			//tbDokumente
			this.tbDokumente.AcceptsReturn = true;
			this.tbDokumente.AcceptsTab = true;
			this.tbDokumente.Dock = System.Windows.Forms.DockStyle.Top;
			this.tbDokumente.Location = new System.Drawing.Point(3, 17);
			this.tbDokumente.MaxLength = 65000;
			this.tbDokumente.Multiline = true;
			this.tbDokumente.Name = "tbDokumente";
			this.tbDokumente.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbDokumente.Size = new System.Drawing.Size(434, 183);
			this.tbDokumente.TabForwardHandling = false;
			this.tbDokumente.TabIndex = 2;
			//fahrzeugSuchPanel1
			this.fahrzeugSuchPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)));
			this.fahrzeugSuchPanel1.AutomatischeSuche = true;
			this.fahrzeugSuchPanel1.DisplayMax = 5000;
			this.fahrzeugSuchPanel1.Location = new System.Drawing.Point(0, 48);
			this.fahrzeugSuchPanel1.Name = "fahrzeugSuchPanel1";
			this.fahrzeugSuchPanel1.ProtectedSperre = true;
			this.fahrzeugSuchPanel1.Size = new System.Drawing.Size(432, 488);
			this.fahrzeugSuchPanel1.SucheBeimStart = true;
			this.fahrzeugSuchPanel1.TabIndex = 0;
			//FuhrparkFormular
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(892, 573);
			this.Controls.Add(this.tcfuhrpark);
			this.Controls.Add(this.fahrzeugSuchPanel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FuhrparkFormular";
			this.Text = "Fuhrpark";
			this.Controls.SetChildIndex(this.fahrzeugSuchPanel1, 0);
			this.Controls.SetChildIndex(this.tcfuhrpark, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcfuhrpark.ResumeLayout(false);
			this.tpallgemein.ResumeLayout(false);
			this.gbStdFahrer.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.tpdaten.ResumeLayout(false);
			this.gbKosten.ResumeLayout(false);
			this.gbKosten.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDauerafa)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numBeginnafaJahr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numBeginnafaMon)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.tpereignisse.ResumeLayout(false);
			this.gbErinnerung.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tpdokumente.ResumeLayout(false);
			this.gbDokumente.ResumeLayout(false);
			this.gbDokumente.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Initialisiert die Reiter und Auswahllisten und lädt den Lieferanten- und den Anlagegut-Picker dynamisch.
		/// </summary>
		private void Init()
		{
			// Each tab is tied to the method that fills it; TabEreignisseLaden has an empty body
			// because the two lists are filled when a record is loaded or created.
			TabLoader.Add(tpallgemein, new MethodInvoker(TabAllgemeinLaden));
			TabLoader.Add(tpdokumente, new MethodInvoker(TabDokumenteLaden));
			TabLoader.Add(tpdaten, new MethodInvoker(TabDatenLaden));
			TabLoader.Add(tpereignisse, new MethodInvoker(TabEreignisseLaden));

			// Selection changes and activation (double-click or Enter) on the search results are
			// handled by this form; activation opens the record for editing.
			fahrzeugSuchPanel1.ActiveListView.SelectedIndexChanged += new EventHandler(ActiveListView_SelectedIndexChanged);
			fahrzeugSuchPanel1.ActiveListView.ItemActivate += new EventHandler(ActiveListView_ItemActivate);

			// Restricts the category picker to fleet category structures and gives it the current
			// user for its lookups.
			pickkategorie.StrukturTyp = WindowsControlLibrary.SpecialControls.StrukturTyp.FuhrparkKategorie;
			pickkategorie.User = this.user;
			// DatenÜbernehmen stores cobNutzung's SelectedIndex directly as StdNutzung, so the
			// order of these items is the stored value.
			cobKraftstoff.Items.AddRange(Logistik.Tools.KraftstoffArt.GetValues());
			cobNutzung.Items.AddRange(Logistik.Tools.NutzungsArt.GetValues());
			// The document control is given the general document path of the current user.
			DocPfad DocPfad = new DocPfad(this.user);
			docControl1.Initialize("fahrzeugdokumente", 1, DocPfad.Allgemein);

			// Selecting the first search result makes the initial load have a selected row, which
			// the event and reminder readers depend on.
			if (fahrzeugSuchPanel1.ActiveListView.Items.Count > 0)
			{
				fahrzeugSuchPanel1.ActiveListView.SelectNextItem();
			}

			//Lieferantenpicker im Reiter Daten
			this.ucLieferant = (WindowsControlLibrary.BasePicker)
				WindowsControlLibrary.Interface.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interface.Dlls.WaWi, "LieferantenModul.LieferantenPicker");
			// The supplier picker is loaded by type name from another module. If that module is
			// missing, opening the form fails with an exception. On success, SwapControls puts it
			// in place of the placeholder ucDummy, which is why it takes over that control's
			// layout slot.
			if (this.ucLieferant == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Der LieferantenPicker konnte nicht geladen werden."));
			}
			else
			{
				WindowsControlLibrary.Interface.ObjectSupport.SwapControls(ucDummy, ucLieferant);
				ucLieferant.Protected = true;
			}

			//Anlagegutpicker im Reiter Daten
			this.ucanlage = (BasePicker)
				WindowsControlLibrary.Interface.ObjectSupport.
				ObjectLoader(WindowsControlLibrary.Interface.Dlls.AnlagenBuchhaltung, "AnlagenBuchhaltung.AnlagenGüter.AnlagengutPicker");
		
			// The fixed-asset picker is loaded in the same way and swapped in for ucAnlageDummy.
			// Failing to load it also aborts form construction.
			if (this.ucanlage == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Der AnlagegutPicker konnte nicht geladen werden."));
			}
			else
			{
				WindowsControlLibrary.Interface.ObjectSupport.SwapControls(ucAnlageDummy, ucanlage);
				ucanlage.Protected = true;
			}

			// DatenÜbernehmen converts the selected entry's ID into the decimal USTVorabzug, and
			// TabDatenLaden maps it back through GetByID.
			this.cobVorsteuerabzug.Items.AddRange(Logistik.Tools.VorsteuerabzugsArt.GetValues());
			// The address field gets the user for its own lookups; AktionenBeiNeu fills it with
			// the client's address for new vehicles.
			this.ucHalterAnschrift.User = this.user;
		}

		

		/// <summary>
		/// Initialisierung der Positionen der Controls im ControlCollection,
		/// da das MicoBugFix löscht diese.
		/// </summary>
		private void MicrosoftDesignerBugFix()
		{
			//Controls von Allemein
			lbKategorie.Location = new Point(8,16);
			// These positions restate the layout after InitializeComponent and must be called
			// right after it. Some Y values differ from the designer values, and these are the
			// ones that take effect.
			rbLeiharbeiter.Location = new Point(8,104);
			rbPersonal.Location = new Point(8,72);
			// Both driver pickers sit at the same point; the driver radio-button handlers keep
			// exactly one of them visible.
			pickerFremd.Location = new Point(184,88);
			pickkategorie.Location = new Point(136,16);
			pickerPersonal.Location = new Point(184,88);
			tbKmStand.Location = new Point(136,184);
			tbanfkmstand.Location = new Point(136,152);
			picBild.Location = new Point(296,24);
			lbAktKmStd.Location = new Point(8,184);
			lbAnfangKm.Location = new Point(8,152);
			tbKennzeichen.Location = new Point(136,120);
			lbKennzeichen.Location = new Point(8,120);
			tbTyp.Location = new Point(136,88);
			lbTyp.Location = new Point(8,88);
			tbMarke.Location = new Point(136,56);
			lbMarke.Location = new Point(8,56);
			tbNr.Location = new Point(136,24);
			lbNr.Location = new Point(8,24);
			//Halter
			laHalter.Location = new Point(8,216);
			tbHalter.Location = new Point(136,216);
			cobNutzung.Location = new Point(136,48);
			lanutzung.Location = new Point(8,48);
			//weitere Daten
			lbUST.Location = new Point(160,104);
			// The labels and fields of the Kosten group are moved up against their designer values
			// so that they line up with the other Y values used here.
			lbVorsteuer.Location = new Point(160,16);
			numDauerafa.Location = new Point(160,184);
			lbDauer.Location = new Point(160,160);
			lbSlash.Location = new Point(56,184);
			numBeginnafaJahr.Location = new Point(72,184);
			lbBeginnAfA.Location = new Point(8,160);
			numBeginnafaMon.Location = new Point(8,184);
			laProzent.Location = new Point(208,132);
			tbUST.Location = new Point(160,128);
			rbLeasing.Location = new Point(96,72);
			rbKauf.Location = new Point(8,72);
			cobVorsteuerabzug.Location = new Point(160,40);
			laWährung1.Location = new Point(120,128);
			tbAnschaffungspreis.Location = new Point(8,128);
			// This label's text is swapped between purchase price and down payment by
			// LeasingKauf_CheckedChanged.
			lbAnschaffungspreis.Location = new Point(8,104);
			tbListenpreis.Location = new Point(8,40);
			lbListenpreis.Location = new Point(8,16);
			laWährung2.Location = new Point(120,43);
			lbLieferant.Location = new Point(8,176);
			// ucLieferant and ucDummy share a slot because the loaded picker replaces the
			// placeholder there.
			ucLieferant.Location = new Point(144,176);
			ucDummy.Location = new Point(144,176);
			cobKraftstoff.Location = new Point(320,112);
			tbHubraum.Location = new Point(336,144);
			lbKraftstoff.Location = new Point(252,112);
			lbHubraum.Location = new Point(240,144);
			tbReifen.Location = new Point(144,112);
			lbReifen.Location = new Point(8,112);
			tbMotornr.Location = new Point(344,48);
			lbMotornr.Location = new Point(256,48);
			tbFahrgestellnr.Location = new Point(144,80);
			lbFahrgestellnr.Location = new Point(8,80);
			tbKfzBriefnr.Location = new Point(144,48);
			lbKfzBrief.Location = new Point(8,48);
			tbVersicherungnehmer.Location = new Point(144,16);
			lbVersicherungsnehmer.Location = new Point(8,16);
			tbLeistung.Location = new Point(144,144);
			lbLeistung.Location = new Point(8,144);
			// The fixed-asset picker loaded in Init is swapped into this placeholder's slot, so it
			// takes this position.
			ucAnlageDummy.Location = new Point(144,208);
			laAnlagegut.Location = new Point(8,208);
		}

		
		/// <summary>
		/// Activating a search result opens that record in edit mode through the base class.
		/// </summary>
		private void ActiveListView_ItemActivate(object sender, EventArgs e)
		{
			Bearbeiten();
		}

		/// <summary>
		/// Copies the general fields of the loaded vehicle into the Fahrzeug tab; nothing happens
		/// when no record is loaded.
		/// </summary>
		private void TabAllgemeinLaden()
		{			
			if (fz == null)
				return;

			tbNr.Text = fz.Fahrzeugnr;
			// Mileage values are written as plain text; DatenÜbernehmen converts only the starting
			// mileage back, while the current mileage field is read-only.
			tbanfkmstand.Text = fz.AnfangsKm.ToString();
			tbKmStand.Text = fz.KmStandAkt.ToString();
			tbMarke.Text = fz.Marke;
			tbTyp.Text = fz.Typ;
			tbKennzeichen.Text = fz.Kennzeichen;
			tbHalter.Text = fz.HalterName;
			ucHalterAnschrift.Anschrift = fz.AnschriftHalter;
			// The currency labels on the Daten tab are filled here and not in TabDatenLaden.
			laWährung1.Text = fz.Währung;
			laWährung2.Text = fz.Währung;
			picBild.ImageData = fz.Image.ImageData;
			pickkategorie.StrukturenID = fz.KategorieID;
			// StdNutzung is used directly as the combo index, matching how DatenÜbernehmen stores
			// it.
			cobNutzung.SelectedIndex = fz.StdNutzung;

			
			// -1 marks an unassigned driver. If both IDs are set, the external-staff branch runs
			// last and wins.
			if(fz.Personalid != -1)
			{
				pickerPersonal.PersID = fz.Personalid;
				// Checking the button raises rbPersonal_CheckedChanged, which shows the staff
				// picker and clears the external-staff picker; if the button was already checked,
				// no event fires and the visibility stays as it was.
				rbPersonal.Checked = true;
			}
			if(fz.Fremdid !=-1)
			{
				pickerFremd.DatensatzID = fz.Fremdid;
				// Checking this button raises rbLeiharbeiter_CheckedChanged, which sets
				// pickerPersonal.DatensatzID to 0, so when both IDs are stored the staff ID loaded
				// just above is cleared from the picker.
				rbLeiharbeiter.Checked = true;
			}
		}

		/// <summary>
		/// Copies the technical and cost fields of the loaded vehicle into the Daten tab; nothing
		/// happens when no record is loaded.
		/// </summary>
		private void TabDatenLaden()
		{
			if (fz == null)
				return;

			tbKfzBriefnr.Text = fz.KfzBriefnummer;
			tbFahrgestellnr.Text = fz.Fahrgestellnummer;
			tbMotornr.Text = fz.Motornummer;
			tbReifen.Text = fz.Reifengrösse;
			tbHubraum.Text = fz.HubraumCcm.ToString();
			tbLeistung.Text = fz.LeistungPs.ToString();
			tbVersicherungnehmer.Text = fz.Versicherungsnehmer;
			tbListenpreis.Text = fz.Listenpreis.ToString();
			tbAnschaffungspreis.Text = fz.Anschaffungspreis.ToString();
			// The stored fuel ID is turned back into its list entry so that the combo can select
			// the matching item.
			cobKraftstoff.SelectedItem = Logistik.Tools.KraftstoffArt.GetByID(fz.Kraftstoff);
			// This throws if GetByID finds no entry for the stored fuel type, because SelectedItem
			// would then be null.
			cobKraftstoff.Text = cobKraftstoff.SelectedItem.ToString();
			tbUST.Value = fz.UST;
			// The stored deduction value is a decimal and is narrowed to Int16 for the lookup;
			// DatenÜbernehmen writes the ID back as a decimal.
			cobVorsteuerabzug.SelectedItem = Logistik.Tools.VorsteuerabzugsArt.GetByID(Convert.ToInt16(fz.USTVorabzug));
			cobVorsteuerabzug.Text = cobVorsteuerabzug.SelectedItem.ToString();
			// If BeginnAfA is missing, the fields fall back to the current month and year.
			numBeginnafaMon.Value = fz.BeginnAfA != null ? fz.BeginnAfA.Date.Month : System.DateTime.Now.Month;
			numBeginnafaJahr.Value = fz.BeginnAfA != null ? fz.BeginnAfA.Date.Year : System.DateTime.Now.Year;
			// Setting the leasing state raises LeasingKauf_CheckedChanged, so the price and start
			// labels are relabelled as part of loading.
			rbLeasing.Checked = fz.IsLeasing;
			// Kauf and Leasing are exclusive, so Kauf is simply the negation of Leasing.
			rbKauf.Checked = !rbLeasing.Checked;
			// The stored period must lie between the spinner's limits, which run up to 72.
			numDauerafa.Value = fz.DauerAfA;
			// ucanlage is the picker swapped in during Init, so it holds the asset ID for this
			// vehicle.
			ucanlage.DatensatzID = fz.Anlagegutid;
			((ILieferantenPicker)ucLieferant).LieferantID = fz.Lieferantenid;
		}

		/// <summary>
		/// Has no body; the Ereignisse tab lists are filled by DatensatzLaden, DatensatzErstellen
		/// and AktionenBeiNeu.
		/// </summary>
		private void TabEreignisseLaden()
		{
        }

		private void UpdateItemer(System.Windows.Forms.ListViewItem lvi, Erinnerung er)
		{
			// This fills the row's cells through the column indexes. The row must therefore have
			// as many sub-items as the list has columns, which CreateItemErinnerung guarantees.
			lvi.SubItems[cheriart.Index].Text = Logistik.Tools.ErinnerungsArt.GetByID(er.art).Bezeichnung;
			// Rows refreshed here show the date through its ToString, while rows read by
			// ErinnerungenAuslesen show the column's string, so the two forms of a date can look
			// different.
			lvi.SubItems[cheribez.Index].Text = er.erinnerung;
			if (er.datum != null)
			{
				lvi.SubItems[cheriDatum.Index].Text = er.datum.ToString();
			}
			else
			{
				lvi.SubItems[cheriDatum.Index].Text = Sprachtools.Translate("");
			}

			// A mileage of 0 or less means no mileage trigger, and the cell is left blank.
			if (er.kmStand > 0)
			{
				lvi.SubItems[cheriKmStand.Index].Text = er.kmStand.ToString();
			}
			else
			{
				lvi.SubItems[cheriKmStand.Index].Text = Sprachtools.Translate("");
			}
		}

		/// <summary>
		/// Builds a reminder row with one empty cell per column, tags it with the reminder ID and
		/// fills it through UpdateItemer.
		/// </summary>
		private void CreateItemErinnerung(Erinnerung er)
		{
			// The empty string array gives the row as many sub-items as the list has columns, so
			// every column index used in UpdateItemer exists.
			System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[lvErinnerung.Columns.Count]);				
			lvi.Tag = er.ID;
			this.UpdateItemer(lvi, er);
			lvErinnerung.Items.Add(lvi);
		}

		private void UpdateItemerg(System.Windows.Forms.ListViewItem lvi, Ereigniss erg)
		{
			// The list shows "Name, Vorname" only when both parts are present. Otherwise the
			// non-empty part is shown on its own.
			if (erg.BearbeiterName != "" && erg.BearbeiterVorname != "")
			{
				lvi.SubItems[chergBearbeiter.Index].Text = Sprachtools.Translate("{0}, {1}", erg.BearbeiterName, erg.BearbeiterVorname);
			}
			else
			{
				lvi.SubItems[chergBearbeiter.Index].Text = erg.BearbeiterName + erg.BearbeiterVorname;
			}
			lvi.SubItems[chergBez.Index].Text = erg.Bezeichnung;
			lvi.SubItems[chBeleg.Index].Text = erg.BelegNr;
			// The VAT rate is shown with its default ToString, while EreignisseAuslesen formats it
			// with one decimal place.
			lvi.SubItems[chUST.Index].Text = Sprachtools.Translate("{0}%", erg.UST.ToString());
			
			if (erg.Datum != null)
			{
				lvi.SubItems[chergdatum.Index].Text = erg.Datum.Date.ToString();
			}
			else
			{
				lvi.SubItems[chergdatum.Index].Text = Sprachtools.Translate("");
			}

			// Costs of 0 or less are shown as an empty cell.
			if (erg.Kosten > 0)
			{
				// Only here are costs of 0 or less blanked; EreignisseAuslesen always shows the
				// stored cost followed by the currency text.
				lvi.SubItems[chergKosten.Index].Text = erg.Kosten.ToString() + Logistik.Tools.FBToolkit.GetWährung();
			}
			else
			{
				lvi.SubItems[chergKosten.Index].Text = Sprachtools.Translate("");
			}
		}

		/// <summary>
		/// Builds an event row with one empty cell per column, tags it with the event ID and fills
		/// it through UpdateItemerg.
		/// </summary>
		private void CreateItemEreigniss(Ereigniss erg)
		{
			ListViewItem lvi = new ListViewItem(new string[lvEreigniss.Columns.Count]);
			lvi.Tag = erg.ID;
			this.UpdateItemerg(lvi, erg);
			lvEreigniss.Items.Add(lvi);
		}

		private void lvErinnerung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			// The row Tag holds the reminder ID, set in CreateItemErinnerung and ErinnerungenAuslesen. The
			// record is reloaded from it, so the dialog edits stored data rather than what the
			// list displays.
			Erinnerung er = (Erinnerung)ErinnerungLaden(fz, (int)e.Item.Tag);
			// The second argument is false for editing an existing reminder and true when a new
			// one is created.
			ErinnerungsDlg dialog = new ErinnerungsDlg(er,false);
			if(dialog.ShowDialog() == DialogResult.OK)
			{
				// Saving happens only after OK, and the row is refreshed from the saved object.
				// Cancel leaves both the database and the list unchanged.
				er.Save();
				UpdateItemer(e.Item, er);
			}
		}

		private void lvErinnerung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			// The new reminder is created for the loaded vehicle through the protected factory
			// method, which a derived form can replace.
			Erinnerung er = (Erinnerung)ErinnerungErstellen(fz);
			// The reminder is linked to the currently loaded vehicle before the dialog opens.
			er.fahrzeugID = fz.ID;
			ErinnerungsDlg dialog = new ErinnerungsDlg(er, true);
			if(dialog.ShowDialog() == DialogResult.OK)
			{
				er.Save();
				// The row is created after Save, so its Tag takes the reminder ID as it stands
				// once the record has been saved.
				CreateItemErinnerung(er);
			}
		}

		private void lvErinnerung_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			// The reminder is loaded before the confirmation, so Delete works on the stored record
			// whose ID is in the row Tag.
			Erinnerung er = (Erinnerung)ErinnerungLaden(fz, (int)e.Item.Tag);
			string msg = Sprachtools.Translate("Sind Sie sicher dass Sie diese Erinnerung wirklich löschen wollen?");
			string title = Sprachtools.Translate("Löschen");
			if(MessageBox.Show(msg,	title,MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				// The row is removed only after the delete succeeds. On an ApplicationException
				// the user is notified and the row stays.
				try
				{
					er.Delete();
					e.Item.Remove();
				}
				catch(ApplicationException ex)
				{
					FenvitoEvents.Notification(ex);
				}
			}
		}

		/// <summary>
		/// Adds an event for the loaded vehicle; the row appears only after the dialog is confirmed
		/// and the event has been saved.
		/// </summary>
		private void lvEreigniss_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			Ereigniss erj = (Ereigniss)EreignissErstellen(fz);
			// Links the new event to the loaded vehicle before the dialog opens.
			erj.Fahrzeugid = fz.ID;		
			// New events start with the default VAT rate.
			erj.UST = Logistik.Tools.FBToolkit.StdUST;
			EreignissDlg dialog = new EreignissDlg(erj, true);
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				erj.Save();
				// The row is built from the saved object, so its Tag takes the event ID as it
				// stands after Save.
				CreateItemEreigniss(erj);
			}
		}

		

		/// <summary>
		/// Reloads the event by the ID in the row Tag, edits it in the dialog and saves it and
		/// refreshes the row only on OK.
		/// </summary>
		private void lvEreigniss_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			Ereigniss erj = (Ereigniss)EreignissLaden(fz, (int)e.Item.Tag);
			EreignissDlg dialog = new EreignissDlg(erj, false);
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				erj.Save();
				UpdateItemerg(e.Item, erj);
			}
		}

		/// <summary>
		/// Same confirm-then-delete sequence as for reminders: the row is removed only after Delete
		/// returns, and an ApplicationException is reported while the row stays.
		/// </summary>
		private void lvEreigniss_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			Ereigniss erj = (Ereigniss)EreignissLaden(fz, (int)e.Item.Tag);
			string msg = Sprachtools.Translate("Sind Sie sicher dass Sie dieses Ereigniss wirklich löschen wollen?");
			string title = Sprachtools.Translate("Löschen");
			if(MessageBox.Show(msg,	title,MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				try
				{
					erj.Delete();
					e.Item.Remove();
				}
				catch(ApplicationException ex)
				{
					FenvitoEvents.Notification(ex);
				}
			}
		}


		/// <summary>
		/// Switching tabs lets the base class recompute which toolbar buttons apply.
		/// </summary>
		private void tcfuhrpark_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UpdateButtons();
		}

		/// <summary>
		/// lädt die Erinnerung mit der gegebenen ID
		/// </summary>
		/// <param name="fz">Fahrzeug Object</param>
		/// <param name="id">ID</param>
		/// <returns>gibt die Erinnerung mit der gesuchten ID zurück.</returns>
		protected FenvitoDatenklasse ErinnerungLaden(Fahrzeug fz, int id)
		{
			// Loads the reminder with this ID for the given vehicle; it is returned as the base
			// type, so the handlers cast it back to Erinnerung.
			return new Erinnerung(fz, id);
		}

		/// <summary>
		/// erstellt eine neue Erinnerung
		/// </summary>
		/// <param name="fz">Fahrzeugobjekt, zu dem die Erinnerung gehört.</param>
		/// <returns>gibt die neue Erinnerung zurück.</returns>
		protected FenvitoDatenklasse ErinnerungErstellen(Fahrzeug fz)
		{
			// Creates an unsaved reminder for the given vehicle; it gets its ID only when the
			// handler saves it.
			return new Erinnerung(fz);
		}

		/// <summary>
		/// lädt das Ereigniss mit der gegebenen ID
		/// </summary>
		/// <param name="fz">Fahrzeug Object</param>
		/// <param name="id">ID</param>
		/// <returns>gibt das Ereigniss mit der gesuchten ID zurück.</returns>
		protected FenvitoDatenklasse EreignissLaden(Fahrzeug fz, int id)
		{
			// Loads the event with this ID for the given vehicle; the handlers cast the result
			// back to Ereigniss.
			return new Ereigniss(fz, id);
		}

		/// <summary>
		/// erstellt ein neues Ereigniss
		/// </summary>
		/// <param name="fz">Fahrzeugobjekt, zu dem das Ereigniss gehört.</param>
		/// <returns>gibt das neue Ereigniss zurück.</returns>
		protected FenvitoDatenklasse EreignissErstellen(Fahrzeug fz)
		{
			// Creates an unsaved event for the given vehicle.
			return new Ereigniss(fz);
		}
		
		/// <summary>
		/// Lädt den gewuenschten Datensatz
		/// </summary>
		/// <param name="id">ID des zu ladenden Datensatzes</param>
		/// <returns>Der geladene Datensatz</returns>
		protected override FenvitoLockableDatenklasse DatensatzLaden(int id)
		{
			// Events and reminders are filled in before the vehicle object is built, for the
			// vehicle of the id parameter.
			this.EreignisseAuslesen(id);
			this.ErinnerungenAuslesen(id);
			// The vehicle is built for the current user and the requested ID after both lists have
			// been refilled.
			return new Fahrzeug(user, id);
		}

		/// <summary>
		/// Erstellt einen neuen Datensatz.
		/// </summary>
		/// <returns>Den neuen Datensatz</returns>
		protected override FenvitoLockableDatenklasse DatensatzErstellen()
		{
			// The lists are read for the selected row's vehicle, so only when a row is selected.
			// Otherwise SelectedItems[0] would throw on an empty selection.
			if (fahrzeugSuchPanel1.ActiveListView.SelectedItems.Count > 0)
			{
				this.ErinnerungenAuslesen((int)fahrzeugSuchPanel1.ActiveListView.SelectedItems[0].Tag);
				this.EreignisseAuslesen((int)fahrzeugSuchPanel1.ActiveListView.SelectedItems[0].Tag);
			}
			// Builds an empty vehicle for the user; it has no stored ID yet.
			return new Fahrzeug(user);
		}

		/// <summary>
		/// Aktualisiert ein ListViewItem
		/// </summary>
		/// <param name="item">Das zu aktualisierende ListViewItem</param>
		protected override void UpdateListViewItem(ListViewItem item)
		{
			// The search panel writes the loaded vehicle's values into its row, so the list
			// reflects changes to the record.
			fahrzeugSuchPanel1.UpdateListView(item, fz);
		}

		/// <summary>
		/// Aktionen die nach dem Aktivieren des Bearbeiten-Modus auszführen sind
		/// </summary>
		protected override void AktionenBeiBearbeiten()
		{
			if (tcfuhrpark.SelectedTab == tpallgemein)
			{
				// Focus goes to the vehicle number only when the Fahrzeug tab is open; on other
				// tabs focus stays where it is.
				tbNr.Focus();
				tbNr.SelectAll();
			}

			//Ab dem ersten Eintrag ins Fahrtenbuch darf der Anfangskilometerstand netmehr bearbeitet werden
			if (Logistik.Tools.FBToolkit.AnzahlDerFahrten(fz.ID) > 0)
			{
				// Once any trip exists for this vehicle, the starting mileage field becomes
				// read-only; this method itself never sets it back.
				tbanfkmstand.Protected = true;
			}
		}

		/// <summary>
		/// Aktionen die nach dem Aktivieren des Neu-Modus auzführen sind
		/// </summary>
		protected override void AktionenBeiNeu()
		{
			tcfuhrpark.SelectedTab = tpallgemein;
			tbNr.Focus();
			// New vehicles take the client's company name and address as holder and policyholder
			// by default. 72 months is also the spinner's maximum.
			tbHalter.Text = user.Mandant.Firma1;
			tbVersicherungnehmer.Text = user.Mandant.Firma1;
			ucHalterAnschrift.Anschrift = user.Mandant.Anschrift;
			// This uses the KraftstoffArt ID as the combo index. That only matches if the items
			// are in ID order.
			cobKraftstoff.SelectedIndex = Logistik.Tools.KraftstoffArt.Andere.ID;
			// When a new vehicle is being created, the lists still show the previous selection's
			// entries; they are read only while a row is selected, as in DatensatzErstellen.
			// Protecting both lists right afterwards blocks adding events or reminders before the
			// new vehicle has an ID.
			if (fahrzeugSuchPanel1.ActiveListView.SelectedItems.Count > 0)
			{
				this.ErinnerungenAuslesen((int)fahrzeugSuchPanel1.ActiveListView.SelectedItems[0].Tag);
				this.EreignisseAuslesen((int)fahrzeugSuchPanel1.ActiveListView.SelectedItems[0].Tag);
			}
			lvErinnerung.Protected = true;
			lvEreigniss.Protected = true;
			// An ID of 0 clears both driver pickers.
			pickerPersonal.DatensatzID = 0;
			pickerFremd.DatensatzID = 0;
			// The current year must lie within the year spinner's limits of 1900 to 2050.
			numBeginnafaMon.Value = System.DateTime.Now.Month;
			numBeginnafaJahr.Value = System.DateTime.Now.Year;
			numDauerafa.Value = 72;
			// The default VAT rate is written as text; DatenÜbernehmen later reads the field's
			// Value.
			tbUST.Text = Logistik.Tools.FBToolkit.StdUST.ToString();
		}

		/// <summary>
		/// Arbeiten die für das Speichern des Datensatzes zu erledigen sind.
		/// </summary>
		/// <returns>Gibt true zurück, wenn alle Arbeiten erfolgreich verlaufen sind, sonst false</returns>
		protected override bool Speichern()
		{
			// Adds no steps of its own; the result is whatever the base class returns.
			return base.Speichern();
		}

		/// <summary>
		/// Arbeiten die für das Löschen des Datensatzes zu erledigen sind.
		/// </summary>
		protected override void Löschen()
		{
            string count;
            // Documents are counted by DokumentenID, which holds the vehicle ID. A result of "0"
            // skips confirmation and deletes the vehicle directly. Answering No or Cancel to
            // either prompt aborts the whole delete, so the vehicle is kept.
            if ((count = dbConn.gettext("select count(*) from " + doctab.TableName + " where " + doctab.DokumentenID.ColumnName + " = " + fz.ID, new Parameter[0])) != "0")
            {
                // The count is read again as a number to pick the message wording; for example a
                // count of 3 gives the plural message with 3, and a count of 1 gives the singular
                // one.
                int anzahl = Convert.ToInt32(dbConn.gettext("select count(*) from " + doctab.TableName + " where " + doctab.DokumentenID.ColumnName + " = " + fz.ID, new Parameter[0]));
                // The only difference between the two branches is the singular or plural wording
                // of the message. Both then delete the documents the same way.
                if (anzahl > 1)
                {
                    if (MessageBox.Show(Sprachtools.Translate("Es sind noch {0} Dokumente vorhanden diese werden gelöscht.\nMöchten Sie fortfahren?", anzahl), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                    {
                        // The document control must first be pointed at this vehicle's ID before
                        // KillColumn removes that vehicle's documents.
                        this.docControl1.Activate(fz.ID, string.Empty);
                        this.docControl1.KillColumn(fz.ID);
                    }
                    else
                        return;
                }
                else
                {
                    if (MessageBox.Show(Sprachtools.Translate("Es ist noch 1 Dokument vorhanden dieses wird gelöscht.\nMöchten Sie fortfahren?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                    {
                        this.docControl1.Activate(fz.ID, string.Empty);
                        this.docControl1.KillColumn(fz.ID);
                    }
                    else
                        return;
                }
            }
            // Reached after the documents have been removed or when there were none; the vehicle
            // record itself is deleted by the base class.
            base.Löschen();
		}

		/// <summary>
		/// überträgt alle Daten von den Controls nach <see cref="Datensatz"/>
		/// </summary>
		protected override void DatenÜbernehmen()
		{
			// Copies every control value back into the loaded vehicle, covering the Fahrzeug,
			// Daten and Dokumente tabs in one pass.
			fz.Fahrzeugnr = tbNr.Text;
			fz.Marke = tbMarke.Text;
			fz.Typ = tbTyp.Text;
			fz.Kennzeichen = tbKennzeichen.Text;
			// Convert.ToDecimal uses the current culture, so the text has to match its number
			// format. Empty text would throw here.
			fz.AnfangsKm = Convert.ToDecimal(tbanfkmstand.Text);
			// The combo index is stored as is; -1 would be stored when nothing is selected.
			fz.StdNutzung = cobNutzung.SelectedIndex;
			fz.KategorieID = pickkategorie.StrukturenID;
			fz.Image.ImageData = picBild.ImageData;
			// Both picker IDs are stored; the radio-button handlers set the hidden picker to 0, so
			// after a switch only the visible picker carries a driver.
			fz.Personalid = pickerPersonal.DatensatzID;
			fz.Fremdid = pickerFremd.DatensatzID;
			fz.HalterName = tbHalter.Text;
			// The displayed address is copied into the vehicle's existing address object through
			// Übernehmen rather than replacing that object.
			fz.AnschriftHalter.Übernehmen(ucHalterAnschrift.Anschrift);
			fz.KfzBriefnummer = tbKfzBriefnr.Text;
			fz.Fahrgestellnummer = tbFahrgestellnr.Text;
			fz.Motornummer = tbMotornr.Text;
			fz.Reifengrösse = tbReifen.Text;
			// Empty integer fields are written back as "0" before conversion, because
			// Convert.ToInt32 throws on an empty string.
			if (this.tbHubraum.Text == "")
				this.tbHubraum.Text = Sprachtools.Translate("0");
			fz.HubraumCcm = Convert.ToInt32(this.tbHubraum.Text);
			if (this.tbLeistung.Text == "")
				this.tbLeistung.Text = Sprachtools.Translate("0");
			fz.LeistungPs = Convert.ToInt32(this.tbLeistung.Text);
			// Both prices are parsed from their text with the current culture, in the same way as
			// the starting mileage.
			fz.Listenpreis = Convert.ToDecimal(this.tbListenpreis.Text);
			fz.Anschaffungspreis = Convert.ToDecimal(this.tbAnschaffungspreis.Text);
			// This throws if no fuel type is selected. AktionenBeiNeu and TabDatenLaden always set
			// one.
			fz.Kraftstoff = ((Logistik.Tools.KraftstoffArt)cobKraftstoff.SelectedItem).ID;
			fz.Versicherungsnehmer = tbVersicherungnehmer.Text;
			// The loaded supplier picker is read through the ILieferantenPicker interface, because
			// the field is typed only as BasePicker.
			fz.Lieferantenid = ((ILieferantenPicker)ucLieferant).LieferantID;
			fz.Anlagegutid = ucanlage.DatensatzID;
			fz.UST = tbUST.Value;
			// The selected deduction entry's ID is stored as a decimal, the reverse of the Int16
			// conversion in TabDatenLaden.
			fz.USTVorabzug = Convert.ToDecimal(((Logistik.Tools.VorsteuerabzugsArt)cobVorsteuerabzug.SelectedItem).ID);
			// Depreciation always starts on the first day of the chosen month. For example, month
			// 3 and year 2024 give 1 March 2024. The month range 1 to 12 keeps the DateTime
			// constructor from throwing.
			fz.BeginnAfA = new FenvitoDate(new System.DateTime((int)numBeginnafaJahr.Value, (int)numBeginnafaMon.Value, 1));
			fz.IsLeasing = rbLeasing.Checked;
			fz.DauerAfA = (int)numDauerafa.Value;
			// The free text of the Dokumente tab is saved with the vehicle, not through the
			// document control.
			fz.Doctext = tbDokumente.Text;
		}



		private void rbLeiharbeiter_CheckedChanged(object sender, System.EventArgs e)
		{
			// The two driver options exclude each other. Switching clears the hidden picker, so
			// that only one driver ID is ever saved.
			if (rbLeiharbeiter.Checked == true)
			{
				pickerPersonal.Visible = false;
				pickerPersonal.DatensatzID = 0;
				pickerFremd.Visible = true;
			}
		}

		/// <summary>
		/// Mirror of rbLeiharbeiter_CheckedChanged: the event also fires when the button is
		/// unchecked, and that call does nothing because of the Checked test.
		/// </summary>
		private void rbPersonal_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbPersonal.Checked == true)
			{
				pickerFremd.Visible = false;
				pickerFremd.DatensatzID = 0;
				pickerPersonal.Visible = true;
			}
		}

		private void LeasingKauf_CheckedChanged(object sender, System.EventArgs e)
		{
			// For leasing, the same fields are relabelled as the down payment and the leasing
			// start date. No separate fields exist.
			if (this.rbKauf.Checked == true)
			{
				this.lbAnschaffungspreis.Text = Sprachtools.Translate("Anschaffungspreis inkl.");
                this.lbBeginnAfA.Text = Sprachtools.Translate("Beginn AfA (Monat / Jahr)");
			}
			else
			{
				// Both radio buttons raise this handler, and each call takes the branch of
				// whichever button is checked at that moment, so the labels end up the same
				// whichever call runs.
				if (this.rbLeasing.Checked == true)
				{
                    this.lbAnschaffungspreis.Text = Sprachtools.Translate("Sonderzahlung inkl.");
                    this.lbBeginnAfA.Text = Sprachtools.Translate("Beginn Leasing (Monat / Jahr)");
				}
			}

		}

		/// <summary>
		/// Points the document control at the loaded vehicle and shows its document text; nothing
		/// happens when no record is loaded.
		/// </summary>
		private void TabDokumenteLaden()
		{
			if (fz == null)
				return;

			DocPfad DocPfad = new DocPfad(Benutzerverwaltung.User.Current);
			// The vehicle ID is passed both as a number and as text, the same ID that Löschen uses
			// to find and remove the documents.
			docControl1.Activate(fz.ID, fz.ID.ToString());
			tbDokumente.Text = fz.Doctext;
		}

        /// <summary>
        /// Refills the reminder list for one vehicle; it is public, and the form calls it from
        /// DatensatzLaden, DatensatzErstellen and AktionenBeiNeu.
        /// </summary>
        public void ErinnerungenAuslesen(int fahrzeugID)
        {
            if (Benutzerverwaltung.User.Current == null)
                return;

            // The reminders of the vehicle with the given ID.
            string tablenchema = " FROM " + eritab.TableName
                + " fe "
                + " join " + fztab.TableName
                + " f on f." + fztab.FahrzeugID.ColumnName + " = fe." + eritab.FahrzeugID.ColumnName
                + " where f." + fztab.FahrzeugID.ColumnName + " = " + fahrzeugID;
            // The list is cleared before reading, so it only ever shows the reminders of the
            // vehicle just queried, and it is left empty when there are none.
            lvErinnerung.Items.Clear();
            // The shared dbConn field is replaced with the current user's connection, which
            // Löschen later uses for its counts.
            dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            // The using block disposes the reader even if building a row fails partway.
            using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT fe.* " + tablenchema, new Parameter[0]))
            {
                while (dr.Read())
                {
                    ListViewItem Erinnerungen = new ListViewItem(new string[this.lvErinnerung.Columns.Count]);
                    Erinnerungen.SubItems[this.cheribez.Index].Text = dr.GetString(eritab.aErinnerung.ColumnName);
                    // A null date (a reminder by mileage) is shown as blank. A reminder
                    // mileage of "0" is blanked as well.
                    FenvitoDate datum = dr.GetFenvitoDate(eritab.dateErinnerungsdatum.ColumnName);
                    if (datum == null)
                    {
                        Erinnerungen.SubItems[this.cheriDatum.Index].Text = Sprachtools.Translate("");
                    }
                    else
                    {
                        Erinnerungen.SubItems[this.cheriDatum.Index].Text = dr.GetString(eritab.dateErinnerungsdatum.ColumnName).ToString();
                    }
                    // The mileage is taken as the column's string, and only the exact text "0" is
                    // blanked.
                    Erinnerungen.SubItems[this.cheriKmStand.Index].Text = (dr.GetString(eritab.fpKmStand.ColumnName));
                    if (Erinnerungen.SubItems[this.cheriKmStand.Index].Text == "0")
                    {
                        Erinnerungen.SubItems[this.cheriKmStand.Index].Text = Sprachtools.Translate("");
                    }
                    // The reminder type is read as a 16-bit value and shown by its description.
                    Erinnerungen.SubItems[this.cheriart.Index].Text = Logistik.Tools.ErinnerungsArt.GetByID(dr.GetInt16(eritab.eArt.ColumnName)).Bezeichnung;
                    // The Tag holds the reminder ID, which the edit and delete handlers use to
                    // reload the record.
                    Erinnerungen.Tag = dr.GetInt32(eritab.FahrzeugErinnerungID.ColumnName);
                    lvErinnerung.Items.Add(Erinnerungen);
                }
            }
        }

        /// <summary>
        /// Refills the event list for one vehicle in the same way as ErinnerungenAuslesen, clearing
        /// it first and resetting dbConn.
        /// </summary>
        public void EreignisseAuslesen(int fahrzeugID)
        {

            if (Benutzerverwaltung.User.Current == null)
                return;

            // Like ErinnerungenAuslesen, the events of the vehicle with the given ID.
            string tablenchema = " FROM " + ergtab.TableName
                  + " fe "
                  + " join " + fztab.TableName
                  + " f on f." + fztab.FahrzeugID.ColumnName + " = fe." + ergtab.FahrzeugID.ColumnName
                  + " where f." + fztab.FahrzeugID.ColumnName + " = " + fahrzeugID;
            lvEreigniss.Items.Clear();
            dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT fe.* " + tablenchema, new Parameter[0]))
            {
                while (dr.Read())
                {
                    ListViewItem Ereigniss = new ListViewItem(new string[this.lvEreigniss.Columns.Count]);
                    Ereigniss.SubItems[this.chergBez.Index].Text = dr.GetString(ergtab.aBezeichnung.ColumnName);
                    FenvitoDate datum = dr.GetFenvitoDate(ergtab.DatetimeDatum.ColumnName);
                    // A null date is shown as blank. Otherwise the raw column text is displayed.
                    if (datum == null)
                    {
                        Ereigniss.SubItems[this.chergdatum.Index].Text = Sprachtools.Translate("");
                    }
                    else
                    {
                        Ereigniss.SubItems[this.chergdatum.Index].Text = dr.GetString(ergtab.DatetimeDatum.ColumnName);
                    }

                    string name;
                    string vorname;
                    name = dr.GetString(ergtab.aBearbeiterName.ColumnName);
                    vorname = dr.GetString(ergtab.aBearbeiterVorname.ColumnName);
                    // Same name rule as in UpdateItemerg: "Name, Vorname" only when both parts are
                    // present, otherwise the two parts joined directly.
                    if (name != "" && vorname != "")
                    {
                        Ereigniss.SubItems[this.chergBearbeiter.Index].Text = Sprachtools.Translate("{0}, {1}", name, vorname);
                    }
                    else
                    {
                        Ereigniss.SubItems[this.chergBearbeiter.Index].Text = name + vorname;
                    }
                    // The stored cost is always shown with the currency text appended, including a
                    // cost of 0.
                    Ereigniss.SubItems[this.chergKosten.Index].Text = dr.GetString(ergtab.fpKosten.ColumnName) + Logistik.Tools.FBToolkit.GetWährung();
                    Ereigniss.SubItems[this.chBeleg.Index].Text = dr.GetString(ergtab.aBelegNr.ColumnName);
                    // VAT is shown with one decimal place, for example 19 becomes "19.0%" in an
                    // invariant-style format.
                    Ereigniss.SubItems[this.chUST.Index].Text = Sprachtools.Translate("{0}%", dr.GetDecimal(ergtab.fpUST.ColumnName).ToString("n1"));
                    // The Tag holds the event ID, which the edit and delete handlers use to reload
                    // the record.
                    Ereigniss.Tag = dr.GetInt32(ergtab.FahrzeugEreignisseID.ColumnName);
                    lvEreigniss.Items.Add(Ereigniss);
                }
            }
        }

        /// <summary>
        /// Turns lowercase ASCII letters (codes 97 to 122, 'a' to 'z') into uppercase as they are
        /// typed, so a licence plate is always entered in capitals. Other characters, including
        /// umlauts and digits, pass through unchanged. Setting SelectedText replaces the current
        /// selection, and Handled stops the original lowercase key from being inserted as well.
        /// </summary>
        private void tbKennzeichen_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar > 96 && e.KeyChar < 123)
            {
                tbKennzeichen.SelectedText = e.KeyChar.ToString().ToUpper();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Wired to ContentChanged of the placeholder that Init replaces with the supplier picker;
        /// the handler has an empty body.
        /// </summary>
        private void ucDummy_ContentChanged(object sender, System.EventArgs e)
        {

        }

	}
}
