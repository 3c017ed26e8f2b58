/*
 * Windows Forms editor for tasks (Aufgabe). A search panel lists tasks, and a three-tab control
 * shows the current task's general data, its hours and its attachments. The class overrides the
 * base form's hooks to create, load and copy back a task, and it registers one loader per tab so
 * each tab is filled from the current Aufgabe. Data flows from the task into the controls in the
 * tab loaders, and back into the task in DatenÜbernehmen. The unteraufgabenflag field, set by the
 * Neu drop-down menu, decides in DatensatzErstellen whether a new task gets the open task as its
 * parent. The inherited isLoading flag stops the status and progress handlers from reacting to
 * programmatic changes and reverts.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using WindowsControlLibrary;
using CallaTia;
using Fenvito.Änderungsverfolgung;
using Fenvito.Globalization;
using WindowsControlLibrary.BaseControls.ListViewControl;
using ProjektModul.Ressourcen;
using PersonalModul;

namespace ProjektModul.Aufgaben
{
    /// <summary>
    /// Zusammenfassung für AufgabenFormular.
    /// </summary>
    public class AufgabenFormular : WindowsControlLibrary.Base.FenvitoFormular
    {
        #region interne Felder und Eigenschaften

        /// <summary>
        /// Set by the two Neu menu items and read once by DatensatzErstellen, which clears it
        /// again. True means the next created task becomes a subtask of the task that is currently
        /// open.
        /// </summary>
        private bool unteraufgabenflag;
        private System.Windows.Forms.TabPage tabPageRessourcen;

        /// <summary>
        /// Typed view of the base class's current record. It is null when no record is open, which
        /// several handlers test before use, and the cast throws if Datensatz holds another type.
        /// </summary>
        public Aufgabe Aufgabe
        {
            get { return (Aufgabe) Datensatz; }
        }

        private WindowsControlLibrary.FenvitoTabControl tcAufgaben;
        private ProjektModul.Aufgaben.AufgabenSuchPanel ucAufgabenSuchPanel;
        private System.Windows.Forms.ContextMenu NeuMenu;
        private System.Windows.Forms.MenuItem miNeueHauptaufgabe;
        private System.Windows.Forms.MenuItem miNeueUnteraufgabe;
        private System.Windows.Forms.GroupBox gbAllgemein;
        private WindowsControlLibrary.FenvitoLabel label13;
        private WindowsControlLibrary.FenvitoLabel label12;
        private WindowsControlLibrary.FenvitoDateTimePicker fenvitoDateTimePicker2;
        private WindowsControlLibrary.FenvitoDateTimePicker fenvitoDateTimePicker1;
        private ProjektModul.Aufgaben.AufgabenPicker ucHauptaufgabe;
        private WindowsControlLibrary.FenvitoLabel laBearbeiter;
        private WindowsControlLibrary.FenvitoTextBox tbBezeichnung;
        private WindowsControlLibrary.FenvitoLabel laBezeichnung;
        private WindowsControlLibrary.FenvitoLabel laAufgabennummer;
        private WindowsControlLibrary.IntegerTextBox tbAufgabennummer;
        private WindowsControlLibrary.FenvitoLabel laHauptaufgabennummer;
        private WindowsControlLibrary.FenvitoLabel label10;
        private ProjektePicker ucProjekt;
        private System.Windows.Forms.GroupBox groupBox3;
        private WindowsControlLibrary.FenvitoLabel LaProzent;
        private WindowsControlLibrary.FenvitoLabel LaFortschritt;
        private WindowsControlLibrary.FenvitoNumericUpDown tbFortschritt;
        private WindowsControlLibrary.FenvitoLabel laStatus;
        private WindowsControlLibrary.FenvitoLabel laPriorität;
        private WindowsControlLibrary.FenvitoComboBox cobStatus;
        private WindowsControlLibrary.FenvitoComboBox cobPriorität;
        private System.Windows.Forms.GroupBox gbPlanung;
        private WindowsControlLibrary.FenvitoLabel laStudenIst;
        private WindowsControlLibrary.DecimalTextBox tbStundenIst;
        private WindowsControlLibrary.DecimalTextBox tbStundenSoll;
        private WindowsControlLibrary.FenvitoLabel laStundenSoll;
        private WindowsControlLibrary.DecimalTextBox dtbPersonalkosten;
        private WindowsControlLibrary.FenvitoLabel laPersonalkosten;
        private ProjektModul.Ressourcen.RessourcenListView ucRessourcen;
        private System.Windows.Forms.GroupBox groupBox2;
        private WindowsControlLibrary.FenvitoDateTimePicker dateStartSpätester;
        private WindowsControlLibrary.FenvitoLabel label6;
        private WindowsControlLibrary.FenvitoLabel label7;
        private WindowsControlLibrary.FenvitoDateTimePicker dateAbschlussSpätester;
        private WindowsControlLibrary.FenvitoDateTimePicker dateStartFrühester;
        private WindowsControlLibrary.FenvitoLabel label3;
        private WindowsControlLibrary.FenvitoLabel label5;
        private WindowsControlLibrary.FenvitoDateTimePicker dateAbschlussFrühester;
        private WindowsControlLibrary.FenvitoDateTimePicker dateStartGewünschter;
        private WindowsControlLibrary.FenvitoLabel label2;
        private WindowsControlLibrary.FenvitoLabel laWunschstart;
        private WindowsControlLibrary.FenvitoDateTimePicker dateAbschlussGewünschter;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoDateTimePicker dateAbschluss;
        private WindowsControlLibrary.FenvitoLabel label4;
        private WindowsControlLibrary.FenvitoLabel laIstStart;
        private WindowsControlLibrary.FenvitoDateTimePicker dateStart;
        private Benutzerverwaltung.UserPicker ucAuftraggeber;
        private WindowsControlLibrary.FenvitoLabel label8;
        private WindowsControlLibrary.FenvitoTextBox tbBeschreibung;
        private WindowsControlLibrary.KategorienPicker ucKategorie;
        private WindowsControlLibrary.FenvitoLabel label9;
        private WindowsControlLibrary.FenvitoDateTimePicker dateBestätigt;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
        private System.Windows.Forms.TabPage tabPageAufgaben;
        private System.Windows.Forms.TabPage tabPageAnhänge;
        private WindowsControlLibrary.EditableListView lvAnhänge;
        private System.Windows.Forms.ColumnHeader chAnhang;
        private System.Windows.Forms.ColumnHeader chBemerkungen;
        private System.Windows.Forms.ColumnHeader chStatus;
        private WindowsControlLibrary.FocusableGroupBox anhangGroupBox;
        private PersonalModul.PersonalPicker ucBearbeiter;

        private System.ComponentModel.Container components;
        #endregion

        #region Konstruktoren

        /// <summary>
        /// Opens the form in edit mode rather than search mode.
        /// </summary>
        public AufgabenFormular()
            : this(false)
        {
        }

        /// <summary>
        /// Opens the form in edit mode and tries to preselect the task with the given ID in the
        /// search panel's tree list.
        /// </summary>
        public AufgabenFormular(int id)
            : this(false)
        {
            // Finds the tree item tagged with the ID. If the search results do not contain that
            // task, the result is null and nothing gets selected.
            TreeListViewItem tlviItem=ucAufgabenSuchPanel.tlvAufgaben.FindByTag(id);

            Stopwatch w = new Stopwatch();
            w.Start();
            while (w.IsRunning)
            {
                if (w.ElapsedMilliseconds > 350)
                {
                    w.Stop();
                }
            }

            if (tlviItem != null)
            {
                tlviItem.Focused = true;
                tlviItem.Selected = true;
            }
        }

        /// <summary>
        /// Erstellt das AufgabenFormular
        /// </summary>
        /// <param name="suchen">
        /// Wenn dieser Parameter den Wert 'true' erhält arbeitet das Formular im Suchmodus, d.h. die Eingabe
        /// in Controls wird als Suche interpretiert und der Button "Übernehmen" wird nicht angezeigt.
        /// </param>
        public AufgabenFormular(bool suchen)
            : base(LizenzTyp.Professional, "61")
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
            // Hands the search panel, the tab control and the mode flag to the base class. This
            // call must come after InitializeComponent, because both controls have to exist by
            // then.
            InitFenvitoBaseClass(ucAufgabenSuchPanel, tcAufgaben, suchen);
            // The combo boxes hold the priority and status values themselves, so DatenÜbernehmen
            // can cast SelectedItem straight back to those types.
            cobPriorität.Items.AddRange(AufgabenPriorität.GetValues());
            cobStatus.Items.AddRange(AufgabenStatus.GetValues());
            // The category box lists the task categories; a new task shows their root.
            ucKategorie.User = user;
            ucKategorie.KategorienTyp = KategorienTyp.AufgabenKategorien;

            // Each tab page gets its own loader, so a tab's fields are filled from the current
            // Aufgabe by that tab's method.
            TabLoader.Add(tabPageAufgaben, this.TabAllgemeinLaden);
            TabLoader.Add(tabPageRessourcen, this.TabRessourcenLaden);
            TabLoader.Add(tabPageAnhänge, this.TabAnhängeLaden);

            // Hooks the search list so that the form reacts when the selection changes and when an
            // item is activated.
            ucAufgabenSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(this.ActiveListView_SelectedIndexChanged);
            // Activating an item in the list switches the form to edit mode through
            // ActiveListView_ItemActivate.
            ucAufgabenSuchPanel.ActiveListView.ItemActivate += new EventHandler(ActiveListView_ItemActivate);
        }

        /// <summary>
        /// Fills the general tab from the current task. For example, task 42 with HauptaufgabenID
        /// 42 shows an empty parent picker, while a HauptaufgabenID of 17 shows task 17 as the
        /// parent.
        /// </summary>
        private void TabAllgemeinLaden()
        {
            // A task whose HauptaufgabenID equals its own ID is a top-level task. The picker shows
            // 0 (no parent) for it, and DatenÜbernehmen maps 0 back to the task's own ID.
            if (Aufgabe.HauptaufgabenID != Aufgabe.ID)
                ucHauptaufgabe.AufgabenID = Aufgabe.HauptaufgabenID;
            else
                ucHauptaufgabe.AufgabenID = 0;
            // The number box is read-only in the designer, so DatenÜbernehmen writes back the same
            // value that is loaded here.
            tbAufgabennummer.Value = Aufgabe.Nummer;
            tbBezeichnung.Text = Aufgabe.Bezeichnung;
            ucAuftraggeber.Mitarbeiter = Aufgabe.Auftraggeber;
            if (!Aufgabe.AufgabeNeuErstellt)
            {
                // An assignee with ID 1 is shown as an empty picker. For a newly created task the
                // assignee is not loaded at all, so the picker keeps whatever value it already
                // has.
                ucBearbeiter.Mitarbeiter = Aufgabe.Bearbeiter.ID != 1 ? Aufgabe.Bearbeiter : null;
            }
            ucProjekt.Projekt = Aufgabe.Projekt;
            cobPriorität.SelectedItem = Aufgabe.Aufgabenpriorität;
            cobStatus.SelectedItem = Aufgabe.Aufgabenstatus;
            tbFortschritt.Value = Aufgabe.Fortschritt;
            tbBeschreibung.Text = Aufgabe.Beschreibung;
            dateStart.FenvitoValue = Aufgabe.Start;
            dateAbschluss.FenvitoValue = Aufgabe.Abschluss;
            dateStartGewünschter.FenvitoValue = Aufgabe.StartGewünscht;
            dateAbschlussGewünschter.FenvitoValue = Aufgabe.AbschlussGewünscht;
            dateStartFrühester.FenvitoValue = Aufgabe.StartFrühester;
            dateAbschlussFrühester.FenvitoValue = Aufgabe.AbschlussFrühester;
            dateStartSpätester.FenvitoValue = Aufgabe.StartSpätester;
            dateAbschlussSpätester.FenvitoValue = Aufgabe.AbschlussSpätester;
            // Only the category ID goes to the picker. DatenÜbernehmen later reads the whole
            // category object back from it.
            ucKategorie.KategorienID = Aufgabe.Kategorie.ID;
            dateBestätigt.FenvitoValue = Aufgabe.Bestätigt;
        }

        /// <summary>
        /// Runs a search for the text and makes sure a list entry is selected. The edit mode is
        /// entered only if that leaves a current task.
        /// </summary>
        public void VorauswahlSetzen(string suche)
        {
            this.ucAufgabenSuchPanel.SucheBeginnen(suche);
            this.ucAufgabenSuchPanel.ActiveListView.EnsureSelected();

            if (Aufgabe != null)
            {
                Bearbeiten();
            }
        }

        /// <summary>
        /// Fills the hours tab. The target hours come from the task, the resource list gets the
        /// task's resources and booked hours, and the actual-hours total is computed last.
        /// </summary>
        private void TabRessourcenLaden()
        {
            tbStundenSoll.Value = Aufgabe.StundenSoll;
            // The task's own Ressourcen and Stunden collections are passed in.
            // ucRessourcen_Änderung later sums that same Stunden collection.
            this.ucRessourcen.Laden(0, Aufgabe.ID, Aufgabe.Ressourcen, Aufgabe.Stunden);
            // The handler is called directly so the actual-hours box is filled when the tab loads,
            // not only after a change.
            this.ucRessourcen_Änderung(this, EventArgs.Empty);
        }

        private void TabAnhängeLaden()
        {
            this.AnhangslisteLaden();
        }
        #endregion

        #region Windows Form-Designer generierter Code

        /// <summary>
        /// Bereinigung der verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on a disposing call. base.Dispose runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds, saves and returns a new task as the current record. The task is flagged as newly
        /// created, which makes TabAllgemeinLaden leave the assignee picker untouched.
        /// </summary>
        protected override Fenvito.Base.FenvitoLockableDatenklasse DatensatzErstellen()
        {
            Aufgabe aufgNeu = new Aufgabe();
            // A new task becomes a subtask only if "Neue Teilaufgabe" set the flag and a task is
            // currently open. That task becomes the parent.
            if (this.unteraufgabenflag && this.Aufgabe != null)
            {
                // Example: with task 42 open and the flag set, the new task gets HauptaufgabenID
                // 42.
                aufgNeu.HauptaufgabenID = this.Aufgabe.ID;
            }
            // The record is saved right away, so the new task has an ID before the form edits it.
            // Subtasks and attachments rely on that ID.
            aufgNeu.Save();
            // Set after the save. TabAllgemeinLaden reads it to decide whether to load the
            // assignee.
            aufgNeu.AufgabeNeuErstellt = true;
            // The flag is cleared after use, so the next Neu() creates a top-level task unless the
            // menu sets the flag again.
            unteraufgabenflag = false;
            // Marks the record as changed even though it was just saved.
            aufgNeu.SetModified();
            return aufgNeu;
        }

        /// <summary>
        /// Each call builds a fresh Aufgabe instance for the given ID.
        /// </summary>
        protected override Fenvito.Base.FenvitoLockableDatenklasse DatensatzLaden(int id)
        {
            return new Aufgabe(id);
        }

        /// <summary>
        /// Edit mode starts with focus on the status box. A new task starts with focus on its name
        /// box.
        /// </summary>
        protected override void AktionenBeiBearbeiten()
        {
            cobStatus.Focus();
        }

        protected override void AktionenBeiNeu()
        {
            tbBezeichnung.Focus();
        }

        protected override void DatenÜbernehmen()
        {
            // This reverses the mapping in TabAllgemeinLaden. An empty parent picker (0) stores
            // the task's own ID, so a top-level task always points to itself, never to 0.
            if (ucHauptaufgabe.AufgabenID == 0)
                this.Aufgabe.HauptaufgabenID = this.Aufgabe.ID;
            else
                this.Aufgabe.HauptaufgabenID = ucHauptaufgabe.AufgabenID;
            this.Aufgabe.Nummer = tbAufgabennummer.Value;
            this.Aufgabe.Bezeichnung = tbBezeichnung.Text;
            this.Aufgabe.Auftraggeber = ucAuftraggeber.Mitarbeiter;
            this.Aufgabe.Bearbeiter = ucBearbeiter.Mitarbeiter;
            this.Aufgabe.Projekt = ucProjekt.Projekt;
            this.Aufgabe.Aufgabenpriorität = (AufgabenPriorität)cobPriorität.SelectedItem;
            this.Aufgabe.Aufgabenstatus = (AufgabenStatus)cobStatus.SelectedItem;
            // The up-down control holds a decimal, and the cast drops any fraction, so 37.5 would
            // be stored as 37.
            this.Aufgabe.Fortschritt = (int)tbFortschritt.Value;
            this.Aufgabe.Beschreibung = tbBeschreibung.Text;
            this.Aufgabe.StartGewünscht = dateStartGewünschter.FenvitoValue;
            this.Aufgabe.AbschlussGewünscht = dateAbschlussGewünschter.FenvitoValue;
            this.Aufgabe.StartFrühester = dateStartFrühester.FenvitoValue;
            this.Aufgabe.AbschlussFrühester = dateAbschlussFrühester.FenvitoValue;
            this.Aufgabe.StartSpätester = dateStartSpätester.FenvitoValue;
            this.Aufgabe.AbschlussSpätester = dateAbschlussSpätester.FenvitoValue;
            this.Aufgabe.Start = dateStart.FenvitoValue;
            this.Aufgabe.Abschluss = dateAbschluss.FenvitoValue;
            // Only the target hours are written back. The actual hours are derived from the
            // bookings and are not copied from the read-only box.
            this.Aufgabe.StundenSoll = tbStundenSoll.Value;
            this.Aufgabe.Kategorie = ucKategorie.Kategorie;
            this.Aufgabe.Bestätigt = dateBestätigt.FenvitoValue;
            // This runs after all fields have been copied, so it works with the final assignee and
            // dates.
            this.Aufgabe.TerminZuweisungAnBearbeiter();
        }

        /// <summary>
        /// Refreshes the given search-list row from the current task through the search panel.
        /// </summary>
        protected override void UpdateListViewItem(ListViewItem lvi)
        {
            this.ucAufgabenSuchPanel.UpdateListView(lvi, this.Aufgabe);
        }

        /// <summary>
        /// Designer-generated layout. It builds the three tabs and attaches NeuMenu to the
        /// toolbar's Neu button as a drop-down. It also wires the status, progress, project,
        /// resource, attachment and menu events that are handled further down.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AufgabenFormular));
            this.tcAufgaben = new WindowsControlLibrary.FenvitoTabControl();
            this.tabPageAufgaben = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbBeschreibung = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dateStartSpätester = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.dateAbschlussSpätester = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.dateStartFrühester = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.dateAbschlussFrühester = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.dateStartGewünschter = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.laWunschstart = new WindowsControlLibrary.FenvitoLabel();
            this.dateAbschlussGewünschter = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.fenvitoDateTimePicker1 = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.label13 = new WindowsControlLibrary.FenvitoLabel();
            this.label12 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoDateTimePicker2 = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.LaProzent = new WindowsControlLibrary.FenvitoLabel();
            this.LaFortschritt = new WindowsControlLibrary.FenvitoLabel();
            this.tbFortschritt = new WindowsControlLibrary.FenvitoNumericUpDown();
            this.laStatus = new WindowsControlLibrary.FenvitoLabel();
            this.laPriorität = new WindowsControlLibrary.FenvitoLabel();
            this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
            this.cobPriorität = new WindowsControlLibrary.FenvitoComboBox();
            this.gbAllgemein = new System.Windows.Forms.GroupBox();
            this.ucKategorie = new WindowsControlLibrary.KategorienPicker();
            this.ucAuftraggeber = new Benutzerverwaltung.UserPicker();
            this.ucHauptaufgabe = new ProjektModul.Aufgaben.AufgabenPicker();
            this.laBearbeiter = new WindowsControlLibrary.FenvitoLabel();
            this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
            this.laBezeichnung = new WindowsControlLibrary.FenvitoLabel();
            this.laAufgabennummer = new WindowsControlLibrary.FenvitoLabel();
            this.tbAufgabennummer = new WindowsControlLibrary.IntegerTextBox();
            this.laHauptaufgabennummer = new WindowsControlLibrary.FenvitoLabel();
            this.label10 = new WindowsControlLibrary.FenvitoLabel();
            this.ucProjekt = new ProjektModul.ProjektePicker();
            this.dateAbschluss = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.dateStart = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.laIstStart = new WindowsControlLibrary.FenvitoLabel();
            this.label8 = new WindowsControlLibrary.FenvitoLabel();
            this.label9 = new WindowsControlLibrary.FenvitoLabel();
            this.dateBestätigt = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.tabPageRessourcen = new System.Windows.Forms.TabPage();
            this.ucRessourcen = new ProjektModul.Ressourcen.RessourcenListView();
            this.gbPlanung = new System.Windows.Forms.GroupBox();
            this.laStudenIst = new WindowsControlLibrary.FenvitoLabel();
            this.tbStundenIst = new WindowsControlLibrary.DecimalTextBox();
            this.tbStundenSoll = new WindowsControlLibrary.DecimalTextBox();
            this.laStundenSoll = new WindowsControlLibrary.FenvitoLabel();
            this.dtbPersonalkosten = new WindowsControlLibrary.DecimalTextBox();
            this.laPersonalkosten = new WindowsControlLibrary.FenvitoLabel();
            this.tabPageAnhänge = new System.Windows.Forms.TabPage();
            this.anhangGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.lvAnhänge = new WindowsControlLibrary.EditableListView();
            this.chAnhang = new System.Windows.Forms.ColumnHeader();
            this.chBemerkungen = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.NeuMenu = new System.Windows.Forms.ContextMenu();
            this.miNeueHauptaufgabe = new System.Windows.Forms.MenuItem();
            this.miNeueUnteraufgabe = new System.Windows.Forms.MenuItem();
            this.ucAufgabenSuchPanel = new ProjektModul.Aufgaben.AufgabenSuchPanel();
            this.ucBearbeiter = new PersonalModul.PersonalPicker();
            this.tcAufgaben.SuspendLayout();
            this.tabPageAufgaben.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbFortschritt)).BeginInit();
            this.gbAllgemein.SuspendLayout();
            this.tabPageRessourcen.SuspendLayout();
            this.gbPlanung.SuspendLayout();
            this.tabPageAnhänge.SuspendLayout();
            this.anhangGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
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
            // 
            // buNeu
            // 
            this.buNeu.DropDownMenu = this.NeuMenu;
            this.buNeu.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(992, 42);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(288, 544);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(208, 544);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(368, 544);
            // 
            // buÄnderungen
            // 
            this.buÄnderungen.Visible = true;
            // 
            // tcAufgaben
            // 
            this.tcAufgaben.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right);
            this.tcAufgaben.ControlGuid = new System.Guid("755d73d0-bcf2-4c8b-a5cb-bdc30e29c1fa");
            this.tcAufgaben.Controls.Add(this.tabPageAufgaben);
            this.tcAufgaben.Controls.Add(this.tabPageRessourcen);
            this.tcAufgaben.Controls.Add(this.tabPageAnhänge);
            this.tcAufgaben.Location = new System.Drawing.Point(408, 48);
            this.tcAufgaben.Name = "tcAufgaben";
            this.tcAufgaben.SelectedIndex = 0;
            this.tcAufgaben.Size = new System.Drawing.Size(584, 520);
            this.tcAufgaben.TabIndex = 0;
            // 
            // tabPageAufgaben
            // 
            this.tabPageAufgaben.Controls.Add(this.groupBox1);
            this.tabPageAufgaben.Controls.Add(this.groupBox2);
            this.tabPageAufgaben.Controls.Add(this.groupBox3);
            this.tabPageAufgaben.Controls.Add(this.gbAllgemein);
            this.tabPageAufgaben.Location = new System.Drawing.Point(4, 24);
            this.tabPageAufgaben.Name = "tabPageAufgaben";
            this.tabPageAufgaben.Size = new System.Drawing.Size(576, 492);
            this.tabPageAufgaben.TabIndex = 0;
            this.tabPageAufgaben.Text = "Aufgabe";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbBeschreibung);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 389);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(576, 103);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // tbBeschreibung
            // 
            this.tbBeschreibung.AcceptsReturn = true;
            this.tbBeschreibung.AcceptsTab = true;
            this.tbBeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right));
            this.tbBeschreibung.Location = new System.Drawing.Point(96, 16);
            this.tbBeschreibung.MaxLength = 65000;
            this.tbBeschreibung.Multiline = true;
            this.tbBeschreibung.Name = "tbBeschreibung";
            this.tbBeschreibung.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbBeschreibung.Size = new System.Drawing.Size(472, 79);
            this.tbBeschreibung.TabForwardHandling = false;
            this.tbBeschreibung.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "Beschreibung";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(192)));
            this.groupBox2.Controls.Add(this.dateStartSpätester);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.dateAbschlussSpätester);
            this.groupBox2.Controls.Add(this.dateStartFrühester);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.dateAbschlussFrühester);
            this.groupBox2.Controls.Add(this.dateStartGewünschter);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.laWunschstart);
            this.groupBox2.Controls.Add(this.dateAbschlussGewünschter);
            this.groupBox2.Controls.Add(this.fenvitoDateTimePicker1);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.fenvitoDateTimePicker2);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 263);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(576, 126);
            this.groupBox2.TabIndex = 52;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Geplant";
            this.groupBox2.Visible = false;
            // 
            // dateStartSpätester
            // 
            this.dateStartSpätester.Algorithmus = default(WindowsControlLibrary.Algorithmen);
            this.dateStartSpätester.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateStartSpätester.LeftAllign = false;
            this.dateStartSpätester.Location = new System.Drawing.Point(128, 70);
            this.dateStartSpätester.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateStartSpätester.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateStartSpätester.Name = "dateStartSpätester";
            this.dateStartSpätester.Protected = false;
            this.dateStartSpätester.Size = new System.Drawing.Size(136, 21);
            this.dateStartSpätester.TabIndex = 19;
            this.dateStartSpätester.TopAllign = false;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(280, 70);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(126, 21);
            this.label6.TabIndex = 18;
            this.label6.Text = "Spätester Abschluss";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 70);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 21);
            this.label7.TabIndex = 17;
            this.label7.Text = "Spätester Start";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateAbschlussSpätester
            // 
            this.dateAbschlussSpätester.Algorithmus = default(WindowsControlLibrary.Algorithmen);
            this.dateAbschlussSpätester.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateAbschlussSpätester.LeftAllign = false;
            this.dateAbschlussSpätester.Location = new System.Drawing.Point(432, 70);
            this.dateAbschlussSpätester.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAbschlussSpätester.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateAbschlussSpätester.Name = "dateAbschlussSpätester";
            this.dateAbschlussSpätester.Protected = false;
            this.dateAbschlussSpätester.Size = new System.Drawing.Size(136, 21);
            this.dateAbschlussSpätester.TabIndex = 20;
            this.dateAbschlussSpätester.TopAllign = false;
            // 
            // dateStartFrühester
            // 
            this.dateStartFrühester.Algorithmus = default(WindowsControlLibrary.Algorithmen);
            this.dateStartFrühester.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateStartFrühester.LeftAllign = false;
            this.dateStartFrühester.Location = new System.Drawing.Point(128, 43);
            this.dateStartFrühester.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateStartFrühester.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateStartFrühester.Name = "dateStartFrühester";
            this.dateStartFrühester.Protected = false;
            this.dateStartFrühester.Size = new System.Drawing.Size(136, 21);
            this.dateStartFrühester.TabIndex = 15;
            this.dateStartFrühester.TopAllign = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(280, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(126, 21);
            this.label3.TabIndex = 14;
            this.label3.Text = "Frühester Abschluss";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 43);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 21);
            this.label5.TabIndex = 13;
            this.label5.Text = "Frühester Start";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateAbschlussFrühester
            // 
            this.dateAbschlussFrühester.Algorithmus = default(WindowsControlLibrary.Algorithmen);
            this.dateAbschlussFrühester.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateAbschlussFrühester.LeftAllign = false;
            this.dateAbschlussFrühester.Location = new System.Drawing.Point(432, 43);
            this.dateAbschlussFrühester.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAbschlussFrühester.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateAbschlussFrühester.Name = "dateAbschlussFrühester";
            this.dateAbschlussFrühester.Protected = false;
            this.dateAbschlussFrühester.Size = new System.Drawing.Size(136, 21);
            this.dateAbschlussFrühester.TabIndex = 16;
            this.dateAbschlussFrühester.TopAllign = false;
            // 
            // dateStartGewünschter
            // 
            this.dateStartGewünschter.Algorithmus = default(WindowsControlLibrary.Algorithmen);
            this.dateStartGewünschter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateStartGewünschter.LeftAllign = false;
            this.dateStartGewünschter.Location = new System.Drawing.Point(128, 16);
            this.dateStartGewünschter.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateStartGewünschter.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateStartGewünschter.Name = "dateStartGewünschter";
            this.dateStartGewünschter.Protected = false;
            this.dateStartGewünschter.Size = new System.Drawing.Size(136, 21);
            this.dateStartGewünschter.TabIndex = 6;
            this.dateStartGewünschter.TopAllign = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(280, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(146, 21);
            this.label2.TabIndex = 1;
            this.label2.Text = "Gewünschter Abschluss";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laWunschstart
            // 
            this.laWunschstart.Location = new System.Drawing.Point(8, 16);
            this.laWunschstart.Name = "laWunschstart";
            this.laWunschstart.Size = new System.Drawing.Size(114, 21);
            this.laWunschstart.TabIndex = 0;
            this.laWunschstart.Text = "Gewünschter Start";
            this.laWunschstart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateAbschlussGewünschter
            // 
            this.dateAbschlussGewünschter.Algorithmus = default(WindowsControlLibrary.Algorithmen);
            this.dateAbschlussGewünschter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateAbschlussGewünschter.LeftAllign = false;
            this.dateAbschlussGewünschter.Location = new System.Drawing.Point(432, 16);
            this.dateAbschlussGewünschter.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAbschlussGewünschter.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateAbschlussGewünschter.Name = "dateAbschlussGewünschter";
            this.dateAbschlussGewünschter.Protected = false;
            this.dateAbschlussGewünschter.Size = new System.Drawing.Size(136, 21);
            this.dateAbschlussGewünschter.TabIndex = 7;
            this.dateAbschlussGewünschter.TopAllign = false;
            // 
            // fenvitoDateTimePicker1
            // 
            this.fenvitoDateTimePicker1.Algorithmus = default(WindowsControlLibrary.Algorithmen);
            this.fenvitoDateTimePicker1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.fenvitoDateTimePicker1.LeftAllign = false;
            this.fenvitoDateTimePicker1.Location = new System.Drawing.Point(432, 97);
            this.fenvitoDateTimePicker1.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.fenvitoDateTimePicker1.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.fenvitoDateTimePicker1.Name = "fenvitoDateTimePicker1";
            this.fenvitoDateTimePicker1.Protected = false;
            this.fenvitoDateTimePicker1.Size = new System.Drawing.Size(136, 21);
            this.fenvitoDateTimePicker1.TabIndex = 27;
            this.fenvitoDateTimePicker1.TopAllign = false;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(280, 97);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(74, 21);
            this.label13.TabIndex = 30;
            this.label13.Text = "Erteilt am";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 97);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(80, 21);
            this.label12.TabIndex = 29;
            this.label12.Text = "Erhalten am";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoDateTimePicker2
            // 
            this.fenvitoDateTimePicker2.Algorithmus = default(WindowsControlLibrary.Algorithmen);
            this.fenvitoDateTimePicker2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.fenvitoDateTimePicker2.LeftAllign = false;
            this.fenvitoDateTimePicker2.Location = new System.Drawing.Point(128, 97);
            this.fenvitoDateTimePicker2.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.fenvitoDateTimePicker2.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.fenvitoDateTimePicker2.Name = "fenvitoDateTimePicker2";
            this.fenvitoDateTimePicker2.Protected = false;
            this.fenvitoDateTimePicker2.Size = new System.Drawing.Size(136, 21);
            this.fenvitoDateTimePicker2.TabIndex = 28;
            this.fenvitoDateTimePicker2.TopAllign = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.LaProzent);
            this.groupBox3.Controls.Add(this.LaFortschritt);
            this.groupBox3.Controls.Add(this.tbFortschritt);
            this.groupBox3.Controls.Add(this.laStatus);
            this.groupBox3.Controls.Add(this.laPriorität);
            this.groupBox3.Controls.Add(this.cobStatus);
            this.groupBox3.Controls.Add(this.cobPriorität);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(0, 215);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(576, 48);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            // 
            // LaProzent
            // 
            this.LaProzent.Location = new System.Drawing.Point(552, 16);
            this.LaProzent.Name = "LaProzent";
            this.LaProzent.Size = new System.Drawing.Size(16, 21);
            this.LaProzent.TabIndex = 6;
            this.LaProzent.Text = "%";
            this.LaProzent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaFortschritt
            // 
            this.LaFortschritt.Location = new System.Drawing.Point(408, 16);
            this.LaFortschritt.Name = "LaFortschritt";
            this.LaFortschritt.Size = new System.Drawing.Size(66, 21);
            this.LaFortschritt.TabIndex = 4;
            this.LaFortschritt.Text = "Fortschritt";
            this.LaFortschritt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFortschritt
            // 
            this.tbFortschritt.ImeMode = System.Windows.Forms.ImeMode.On;
            this.tbFortschritt.Increment = new Decimal(new int[] {
                                                                     5,
                                                                     0,
                                                                     0,
                                                                     0});
            this.tbFortschritt.Location = new System.Drawing.Point(474, 17);
            this.tbFortschritt.Name = "tbFortschritt";
            this.tbFortschritt.Size = new System.Drawing.Size(72, 21);
            this.tbFortschritt.TabIndex = 5;
            this.tbFortschritt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbFortschritt.ValueChanged += new System.EventHandler(this.tbFortschritt_ValueChanged);
            // 
            // laStatus
            // 
            this.laStatus.Location = new System.Drawing.Point(208, 16);
            this.laStatus.Name = "laStatus";
            this.laStatus.Size = new System.Drawing.Size(50, 21);
            this.laStatus.TabIndex = 2;
            this.laStatus.Text = "Status";
            this.laStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laPriorität
            // 
            this.laPriorität.Location = new System.Drawing.Point(8, 16);
            this.laPriorität.Name = "laPriorität";
            this.laPriorität.Size = new System.Drawing.Size(58, 21);
            this.laPriorität.TabIndex = 0;
            this.laPriorität.Text = "Priorität";
            this.laPriorität.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobStatus
            // 
            this.cobStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobStatus.Location = new System.Drawing.Point(264, 16);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.Size = new System.Drawing.Size(128, 23);
            this.cobStatus.TabIndex = 3;
            this.cobStatus.SelectedIndexChanged += new System.EventHandler(this.cobStatus_SelectedIndexChanged);
            // 
            // cobPriorität
            // 
            this.cobPriorität.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobPriorität.Location = new System.Drawing.Point(96, 16);
            this.cobPriorität.Name = "cobPriorität";
            this.cobPriorität.Size = new System.Drawing.Size(96, 23);
            this.cobPriorität.TabIndex = 1;
            // 
            // gbAllgemein
            // 
            this.gbAllgemein.Controls.Add(this.ucBearbeiter);
            this.gbAllgemein.Controls.Add(this.ucKategorie);
            this.gbAllgemein.Controls.Add(this.ucAuftraggeber);
            this.gbAllgemein.Controls.Add(this.ucHauptaufgabe);
            this.gbAllgemein.Controls.Add(this.laBearbeiter);
            this.gbAllgemein.Controls.Add(this.tbBezeichnung);
            this.gbAllgemein.Controls.Add(this.laBezeichnung);
            this.gbAllgemein.Controls.Add(this.laAufgabennummer);
            this.gbAllgemein.Controls.Add(this.tbAufgabennummer);
            this.gbAllgemein.Controls.Add(this.laHauptaufgabennummer);
            this.gbAllgemein.Controls.Add(this.label10);
            this.gbAllgemein.Controls.Add(this.ucProjekt);
            this.gbAllgemein.Controls.Add(this.dateAbschluss);
            this.gbAllgemein.Controls.Add(this.label4);
            this.gbAllgemein.Controls.Add(this.dateStart);
            this.gbAllgemein.Controls.Add(this.laIstStart);
            this.gbAllgemein.Controls.Add(this.label8);
            this.gbAllgemein.Controls.Add(this.label9);
            this.gbAllgemein.Controls.Add(this.dateBestätigt);
            this.gbAllgemein.Controls.Add(this.fenvitoLabel1);
            this.gbAllgemein.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbAllgemein.Location = new System.Drawing.Point(0, 0);
            this.gbAllgemein.Name = "gbAllgemein";
            this.gbAllgemein.Size = new System.Drawing.Size(576, 215);
            this.gbAllgemein.TabIndex = 0;
            this.gbAllgemein.TabStop = false;
            // 
            // ucKategorie
            // 
            this.ucKategorie.Location = new System.Drawing.Point(96, 78);
            this.ucKategorie.Name = "ucKategorie";
            this.ucKategorie.Size = new System.Drawing.Size(472, 21);
            this.ucKategorie.TabIndex = 7;
            // 
            // ucAuftraggeber
            // 
            this.ucAuftraggeber.AllowEmpty = false;
            this.ucAuftraggeber.Location = new System.Drawing.Point(96, 159);
            this.ucAuftraggeber.Name = "ucAuftraggeber";
            this.ucAuftraggeber.Size = new System.Drawing.Size(280, 21);
            this.ucAuftraggeber.TabIndex = 15;
            // 
            // ucHauptaufgabe
            // 
            this.ucHauptaufgabe.Location = new System.Drawing.Point(304, 24);
            this.ucHauptaufgabe.Name = "ucHauptaufgabe";
            this.ucHauptaufgabe.Size = new System.Drawing.Size(264, 21);
            this.ucHauptaufgabe.TabIndex = 3;
            // 
            // laBearbeiter
            // 
            this.laBearbeiter.Location = new System.Drawing.Point(8, 186);
            this.laBearbeiter.Name = "laBearbeiter";
            this.laBearbeiter.Size = new System.Drawing.Size(77, 21);
            this.laBearbeiter.TabIndex = 16;
            this.laBearbeiter.Text = "Bearbeiter";
            this.laBearbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Location = new System.Drawing.Point(96, 51);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(472, 21);
            this.tbBezeichnung.TabIndex = 5;
            // 
            // laBezeichnung
            // 
            this.laBezeichnung.Location = new System.Drawing.Point(8, 51);
            this.laBezeichnung.Name = "laBezeichnung";
            this.laBezeichnung.Size = new System.Drawing.Size(82, 21);
            this.laBezeichnung.TabIndex = 4;
            this.laBezeichnung.Text = "Bezeichnung";
            this.laBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laAufgabennummer
            // 
            this.laAufgabennummer.Location = new System.Drawing.Point(8, 24);
            this.laAufgabennummer.Name = "laAufgabennummer";
            this.laAufgabennummer.Size = new System.Drawing.Size(58, 21);
            this.laAufgabennummer.TabIndex = 0;
            this.laAufgabennummer.Text = "Nummer";
            this.laAufgabennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAufgabennummer
            // 
            this.tbAufgabennummer.BackColor = System.Drawing.Color.Beige;
            this.tbAufgabennummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAufgabennummer.Location = new System.Drawing.Point(96, 24);
            this.tbAufgabennummer.MaxLength = 11;
            this.tbAufgabennummer.Name = "tbAufgabennummer";
            this.tbAufgabennummer.Protected = true;
            this.tbAufgabennummer.ProtectedSperre = true;
            this.tbAufgabennummer.ReadOnly = true;
            this.tbAufgabennummer.Size = new System.Drawing.Size(120, 21);
            this.tbAufgabennummer.TabIndex = 1;
            this.tbAufgabennummer.TabStop = false;
            // 
            // laHauptaufgabennummer
            // 
            this.laHauptaufgabennummer.Location = new System.Drawing.Point(237, 24);
            this.laHauptaufgabennummer.Name = "laHauptaufgabennummer";
            this.laHauptaufgabennummer.Size = new System.Drawing.Size(61, 21);
            this.laHauptaufgabennummer.TabIndex = 2;
            this.laHauptaufgabennummer.Text = "Gehört zu";
            this.laHauptaufgabennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 105);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(58, 21);
            this.label10.TabIndex = 8;
            this.label10.Text = "Projekt";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucProjekt
            // 
            this.ucProjekt.Location = new System.Drawing.Point(96, 105);
            this.ucProjekt.Name = "ucProjekt";
            this.ucProjekt.Size = new System.Drawing.Size(472, 21);
            this.ucProjekt.TabIndex = 9;
            this.ucProjekt.AuswahlGeändert += new System.EventHandler(this.ucProjekt_AuswahlGeändert);
            // 
            // dateAbschluss
            // 
            this.dateAbschluss.Algorithmus = default(WindowsControlLibrary.Algorithmen);
            this.dateAbschluss.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateAbschluss.LeftAllign = false;
            this.dateAbschluss.Location = new System.Drawing.Point(304, 132);
            this.dateAbschluss.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAbschluss.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateAbschluss.Name = "dateAbschluss";
            this.dateAbschluss.Protected = false;
            this.dateAbschluss.Size = new System.Drawing.Size(120, 21);
            this.dateAbschluss.TabIndex = 13;
            this.dateAbschluss.TopAllign = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(224, 132);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 21);
            this.label4.TabIndex = 12;
            this.label4.Text = "Abschluss";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateStart
            // 
            this.dateStart.Algorithmus = default(WindowsControlLibrary.Algorithmen);
            this.dateStart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateStart.LeftAllign = false;
            this.dateStart.Location = new System.Drawing.Point(96, 132);
            this.dateStart.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateStart.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateStart.Name = "dateStart";
            this.dateStart.Protected = false;
            this.dateStart.Size = new System.Drawing.Size(120, 21);
            this.dateStart.TabIndex = 11;
            this.dateStart.TopAllign = false;
            // 
            // laIstStart
            // 
            this.laIstStart.Location = new System.Drawing.Point(8, 132);
            this.laIstStart.Name = "laIstStart";
            this.laIstStart.Size = new System.Drawing.Size(44, 21);
            this.laIstStart.TabIndex = 10;
            this.laIstStart.Text = "Start";
            this.laIstStart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 159);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(88, 21);
            this.label8.TabIndex = 14;
            this.label8.Text = "Auftraggeber";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 77);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(68, 21);
            this.label9.TabIndex = 6;
            this.label9.Text = "Kategorie";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateBestätigt
            // 
            this.dateBestätigt.Algorithmus = default(WindowsControlLibrary.Algorithmen);
            this.dateBestätigt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateBestätigt.LeftAllign = false;
            this.dateBestätigt.Location = new System.Drawing.Point(448, 186);
            this.dateBestätigt.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBestätigt.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBestätigt.Name = "dateBestätigt";
            this.dateBestätigt.Protected = false;
            this.dateBestätigt.Size = new System.Drawing.Size(120, 21);
            this.dateBestätigt.TabIndex = 19;
            this.dateBestätigt.TopAllign = false;
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.Location = new System.Drawing.Point(384, 186);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(59, 21);
            this.fenvitoLabel1.TabIndex = 18;
            this.fenvitoLabel1.Text = "Bestätigt";
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageRessourcen
            // 
            this.tabPageRessourcen.Controls.Add(this.ucRessourcen);
            this.tabPageRessourcen.Controls.Add(this.gbPlanung);
            this.tabPageRessourcen.Location = new System.Drawing.Point(4, 24);
            this.tabPageRessourcen.Name = "tabPageRessourcen";
            this.tabPageRessourcen.Size = new System.Drawing.Size(576, 492);
            this.tabPageRessourcen.TabIndex = 2;
            this.tabPageRessourcen.Text = "Zeitkonto";
            this.tabPageRessourcen.Visible = false;
            // 
            // ucRessourcen
            // 
            this.ucRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucRessourcen.Location = new System.Drawing.Point(0, 56);
            this.ucRessourcen.Name = "ucRessourcen";
            this.ucRessourcen.Size = new System.Drawing.Size(576, 436);
            this.ucRessourcen.TabIndex = 6;
            this.ucRessourcen.Änderung += new System.EventHandler(this.ucRessourcen_Änderung);
            // 
            // gbPlanung
            // 
            this.gbPlanung.Controls.Add(this.laStudenIst);
            this.gbPlanung.Controls.Add(this.tbStundenIst);
            this.gbPlanung.Controls.Add(this.tbStundenSoll);
            this.gbPlanung.Controls.Add(this.laStundenSoll);
            this.gbPlanung.Controls.Add(this.dtbPersonalkosten);
            this.gbPlanung.Controls.Add(this.laPersonalkosten);
            this.gbPlanung.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbPlanung.Location = new System.Drawing.Point(0, 0);
            this.gbPlanung.Name = "gbPlanung";
            this.gbPlanung.Size = new System.Drawing.Size(576, 56);
            this.gbPlanung.TabIndex = 5;
            this.gbPlanung.TabStop = false;
            this.gbPlanung.Text = "Planung";
            // 
            // laStudenIst
            // 
            this.laStudenIst.Location = new System.Drawing.Point(208, 24);
            this.laStudenIst.Name = "laStudenIst";
            this.laStudenIst.Size = new System.Drawing.Size(74, 21);
            this.laStudenIst.TabIndex = 24;
            this.laStudenIst.Text = "Iststunden";
            this.laStudenIst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbStundenIst
            // 
            this.tbStundenIst.BackColor = System.Drawing.Color.Beige;
            this.tbStundenIst.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbStundenIst.Location = new System.Drawing.Point(288, 24);
            this.tbStundenIst.MaxValue = new decimal(new int[] {
                                                                   1316134902,
                                                                   2328,
                                                                   0,
                                                                   65536});
            this.tbStundenIst.MinValue = new decimal(new int[] {
                                                                   1316134902,
                                                                   2328,
                                                                   0,
                                                                   -2147418112});
            this.tbStundenIst.Name = "tbStundenIst";
            this.tbStundenIst.Protected = true;
            this.tbStundenIst.ProtectedSperre = true;
            this.tbStundenIst.ReadOnly = true;
            this.tbStundenIst.Size = new System.Drawing.Size(96, 21);
            this.tbStundenIst.TabIndex = 26;
            this.tbStundenIst.TabStop = false;
            this.tbStundenIst.Value = new decimal(new int[] {
                                                                0,
                                                                0,
                                                                0,
                                                                131072});
            // 
            // tbStundenSoll
            // 
            this.tbStundenSoll.Location = new System.Drawing.Point(96, 24);
            this.tbStundenSoll.MaxValue = new decimal(new int[] {
                                                                    1316134902,
                                                                    2328,
                                                                    0,
                                                                    65536});
            this.tbStundenSoll.MinValue = new decimal(new int[] {
                                                                    1316134902,
                                                                    2328,
                                                                    0,
                                                                    -2147418112});
            this.tbStundenSoll.Name = "tbStundenSoll";
            this.tbStundenSoll.Size = new System.Drawing.Size(96, 21);
            this.tbStundenSoll.TabIndex = 25;
            this.tbStundenSoll.Value = new decimal(new int[] {
                                                                 0,
                                                                 0,
                                                                 0,
                                                                 131072});
            // 
            // laStundenSoll
            // 
            this.laStundenSoll.Location = new System.Drawing.Point(8, 24);
            this.laStundenSoll.Name = "laStundenSoll";
            this.laStundenSoll.Size = new System.Drawing.Size(82, 21);
            this.laStundenSoll.TabIndex = 23;
            this.laStundenSoll.Text = "Sollstunden";
            this.laStundenSoll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbPersonalkosten
            // 
            this.dtbPersonalkosten.BackColor = System.Drawing.Color.Beige;
            this.dtbPersonalkosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbPersonalkosten.Location = new System.Drawing.Point(450, 24);
            this.dtbPersonalkosten.MaxValue = new decimal(new int[] {
                                                                        1316134902,
                                                                        2328,
                                                                        0,
                                                                        65536});
            this.dtbPersonalkosten.MinValue = new decimal(new int[] {
                                                                        1316134902,
                                                                        2328,
                                                                        0,
                                                                        -2147418112});
            this.dtbPersonalkosten.Name = "dtbPersonalkosten";
            this.dtbPersonalkosten.Protected = true;
            this.dtbPersonalkosten.ProtectedSperre = true;
            this.dtbPersonalkosten.ReadOnly = true;
            this.dtbPersonalkosten.Size = new System.Drawing.Size(120, 21);
            this.dtbPersonalkosten.TabIndex = 3;
            this.dtbPersonalkosten.TabStop = false;
            this.dtbPersonalkosten.Value = new decimal(new int[] {
                                                                     0,
                                                                     0,
                                                                     0,
                                                                     131072});
            this.dtbPersonalkosten.Visible = false;
            // 
            // laPersonalkosten
            // 
            this.laPersonalkosten.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.laPersonalkosten.Location = new System.Drawing.Point(408, 24);
            this.laPersonalkosten.Name = "laPersonalkosten";
            this.laPersonalkosten.Size = new System.Drawing.Size(94, 21);
            this.laPersonalkosten.TabIndex = 1;
            this.laPersonalkosten.Text = "Personalkosten";
            this.laPersonalkosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.laPersonalkosten.Visible = false;
            // 
            // tabPageAnhänge
            // 
            this.tabPageAnhänge.Controls.Add(this.anhangGroupBox);
            this.tabPageAnhänge.Location = new System.Drawing.Point(4, 24);
            this.tabPageAnhänge.Name = "tabPageAnhänge";
            this.tabPageAnhänge.Size = new System.Drawing.Size(576, 492);
            this.tabPageAnhänge.TabIndex = 3;
            this.tabPageAnhänge.Text = "Anhänge";
            // 
            // anhangGroupBox
            // 
            this.anhangGroupBox.Controls.Add(this.lvAnhänge);
            this.anhangGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.anhangGroupBox.Location = new System.Drawing.Point(0, 0);
            this.anhangGroupBox.Name = "anhangGroupBox";
            this.anhangGroupBox.Size = new System.Drawing.Size(576, 492);
            this.anhangGroupBox.TabIndex = 0;
            this.anhangGroupBox.TabStop = false;
            // 
            // lvAnhänge
            // 
            this.lvAnhänge.AllowColumnReorder = true;
            this.lvAnhänge.BackColor = System.Drawing.SystemColors.Window;
            this.lvAnhänge.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                        this.chAnhang,
                                                                                        this.chBemerkungen,
                                                                                        this.chStatus});
            this.lvAnhänge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAnhänge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAnhänge.FullRowSelect = true;
            this.lvAnhänge.GridLines = true;
            this.lvAnhänge.HideSelection = false;
            this.lvAnhänge.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeitungsform;
            this.lvAnhänge.Location = new System.Drawing.Point(3, 17);
            this.lvAnhänge.Name = "lvAnhänge";
            this.lvAnhänge.Protected = false;
            this.lvAnhänge.Size = new System.Drawing.Size(570, 472);
            this.lvAnhänge.TabIndex = 0;
            this.lvAnhänge.UseCompatibleStateImageBehavior = false;
            this.lvAnhänge.View = System.Windows.Forms.View.Details;
            this.lvAnhänge.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvAnhänge_ItemHinzufügen);
            this.lvAnhänge.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvAnhänge_ItemLöschen);
            this.lvAnhänge.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvAnhänge_ItemBearbeiten);
            // 
            // chAnhang
            // 
            this.chAnhang.Text = "Anhang";
            this.chAnhang.Width = 136;
            // 
            // chBemerkungen
            // 
            this.chBemerkungen.Text = "Bemerkungen";
            this.chBemerkungen.Width = 300;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 128;
            // 
            // NeuMenu
            // 
            this.NeuMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                    this.miNeueHauptaufgabe,
                                                                                    this.miNeueUnteraufgabe});
            // 
            // miNeueHauptaufgabe
            // 
            this.miNeueHauptaufgabe.Index = 0;
            this.miNeueHauptaufgabe.Text = "Neue Aufgabe";
            this.miNeueHauptaufgabe.Click += new System.EventHandler(this.miNeueHauptaufgabe_Click);
            // 
            // miNeueUnteraufgabe
            // 
            this.miNeueUnteraufgabe.Index = 1;
            this.miNeueUnteraufgabe.Text = "Neue Teilaufgabe";
            this.miNeueUnteraufgabe.Click += new System.EventHandler(this.miNeueUnteraufgabe_Click);
            // 
            // ucAufgabenSuchPanel
            // 
            this.ucAufgabenSuchPanel.AutomatischeSuche = true;
            this.ucAufgabenSuchPanel.Location = new System.Drawing.Point(0, 48);
            this.ucAufgabenSuchPanel.Name = "ucAufgabenSuchPanel";
            this.ucAufgabenSuchPanel.ProtectedSperre = true;
            this.ucAufgabenSuchPanel.Size = new System.Drawing.Size(400, 488);
            this.ucAufgabenSuchPanel.SucheBeimStart = true;
            this.ucAufgabenSuchPanel.TabIndex = 47;
            // 
            // ucBearbeiter
            // 
            this.ucBearbeiter.AllowEmpty = false;
            this.ucBearbeiter.Location = new System.Drawing.Point(96, 188);
            this.ucBearbeiter.Mitarbeiter = null;
            this.ucBearbeiter.Name = "ucBearbeiter";
            this.ucBearbeiter.Size = new System.Drawing.Size(280, 21);
            this.ucBearbeiter.TabIndex = 16;
            // 
            // AufgabenFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(992, 573);
            this.Controls.Add(this.ucAufgabenSuchPanel);
            this.Controls.Add(this.tcAufgaben);
            this.Name = "AufgabenFormular";
            this.Text = "Aufgaben";
            this.Controls.SetChildIndex(this.tcAufgaben, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.ucAufgabenSuchPanel, 0);
            this.tcAufgaben.ResumeLayout(false);
            this.tabPageAufgaben.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbFortschritt)).EndInit();
            this.gbAllgemein.ResumeLayout(false);
            this.gbAllgemein.PerformLayout();
            this.tabPageRessourcen.ResumeLayout(false);
            this.gbPlanung.ResumeLayout(false);
            this.gbPlanung.PerformLayout();
            this.tabPageAnhänge.ResumeLayout(false);
            this.anhangGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        /// <summary>
        /// Activating a list item opens the selected task for editing.
        /// </summary>
        private void ActiveListView_ItemActivate(object sender, EventArgs e)
        {
            this.Bearbeiten();
        }

        /// <summary>
        /// The form values are copied into the task first, so validation sees what is currently on
        /// screen.
        /// </summary>
        private void dateValidate(object sender, EventArgs e)
        {
            if (Aufgabe != null)
            {
                this.DatenÜbernehmen();
                // Validation runs without saving the task.
                this.Aufgabe.CallValidateBeforeSave();
            }
        }

        /// <summary>
        /// Clears the flag before Neu, so a value left over from an earlier choice cannot turn the
        /// new task into a subtask.
        /// </summary>
        private void miNeueHauptaufgabe_Click(object sender, EventArgs e)
        {
            unteraufgabenflag = false;
            Neu();
        }

        /// <summary>
        /// Sets the flag before calling Neu, so the created task gets the open task as its parent.
        /// </summary>
        private void miNeueUnteraufgabe_Click(object sender, EventArgs e)
        {
            unteraufgabenflag = true;
            this.Neu();
        }

        #endregion

        /// <summary>
        /// Actual hours are the sum of Aufgabe.Stunden, not of the rows shown in the list. For
        /// example, entries of 2.5 and 4 give 6.5. With no entries the total is 0.
        /// </summary>
        private void ucRessourcen_Änderung(object sender, EventArgs e)
        {
            decimal sum = new decimal(0);
            foreach (Projektstunde loi in this.Aufgabe.Stunden)
            {
                 sum += loi.Stunden;
            }
            // Only the read-only box is updated. The task itself is not changed here.
            this.tbStundenIst.Value = sum;
        }

        protected override void UpdateButtons()
        {
            base.UpdateButtons();
            // A subtask needs a parent, so the menu item is enabled only while a task is open.
            this.miNeueUnteraufgabe.Enabled = (this.Aufgabe != null);
        }

        /// <summary>
        /// Shows the change history of the open task in a modal dialog owned by this form.
        /// </summary>
        protected override void ÄnderungsHistorie()
        {
            if (this.Aufgabe != null)
            {
                // The dialog is disposed when it closes. Nothing is shown when no task is open.
                using (HistoryAnzeigeDialog TkDialog = new HistoryAnzeigeDialog(this.Aufgabe.History))
                {
                    TkDialog.ShowDialog(this);
                }
            }
        }
        /// <summary>
        /// Opens the modal change overview for the task module. This works whether or not a task is
        /// open.
        /// </summary>
        protected override void ÄnderungsÜbersicht()
        {
            using (ÄnderungsübersichtFormular TkÜbersicht = new ÄnderungsübersichtFormular(HistoryModul.Aufgaben))
            {
                TkÜbersicht.ShowDialog(this);
            }
        }

        /// <summary>
        /// Closing a task, either as Abgebrochen or Abgeschlossen, is refused while any attachment
        /// or subtask is still open. In that case the combo box is put back to InBearbeitung.
        /// </summary>
        private void cobStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Programmatic status changes made while loading, or made by the reverts below, must
            // not run these checks again.
            if (isLoading)
                return;
            // Abgeschlossen forces progress to 100. Because the value is 100,
            // tbFortschritt_ValueChanged leaves the status alone.
            if (cobStatus.SelectedItem == AufgabenStatus.Abgeschlossen)
                tbFortschritt.Value = 100;
            // Example: the status is set to Abgeschlossen, and the first attachment is closed
            // while the second is still open. The first passes, the second reverts the status to
            // InBearbeitung and shows the notice.
            foreach (AufgabenAnhang aa in this.Aufgabe.Anhänge)
            {
                // After the first open attachment triggers a revert, the status is InBearbeitung.
                // The check then fails for the remaining attachments, so the notice appears at
                // most once per change.
                if (cobStatus.SelectedItem == AufgabenStatus.Abgebrochen || cobStatus.SelectedItem == AufgabenStatus.Abgeschlossen)
                {
                    if ((aa.Status != AufgabenAnhangStatus.Abgebrochen) && (aa.Status != AufgabenAnhangStatus.Abgeschlossen))
                    {
                        // isLoading wraps the revert so that setting SelectedItem does not
                        // re-enter this handler.
                        this.isLoading = true;
                        // The progress already set to 100 above stays at 100 after this revert,
                        // because isLoading keeps tbFortschritt_ValueChanged from running.
                        cobStatus.SelectedItem = AufgabenStatus.InBearbeitung;
                        this.isLoading = false;
                        // The notice comes after the revert, so the combo box already shows
                        // InBearbeitung when the message appears.
                        FenvitoEvents.Notification(Sprachtools.Translate("Aufgabe kann nicht abgeschlossen werden da noch nicht alle Anhänge abgeschlossen sind."));
                    }
                }
            }
            // This runs even after an attachment revert. In that case the status is already
            // InBearbeitung and the subtask check is skipped.
            if ((cobStatus.SelectedItem == AufgabenStatus.Abgebrochen || cobStatus.SelectedItem == AufgabenStatus.Abgeschlossen)
                && Aufgabe.NichtAbgeschlosseneUnteraufgabenExistieren(this.Aufgabe.ID))
            {
                // The same isLoading guard is used as in the attachment revert, so this assignment
                // does not start the handler again.
                this.isLoading = true;
                cobStatus.SelectedItem = AufgabenStatus.InBearbeitung;
                this.isLoading = false;
                FenvitoEvents.Notification(Sprachtools.Translate("Aufgabe kann nicht abgeschlossen werden da noch nicht alle Teilaufgaben abgeschlossen sind."));
            }
        }

        /// <summary>
        /// Any progress other than 100 moves a task that is Neu or Freigegeben to InBearbeitung.
        /// Other statuses are kept.
        /// </summary>
        private void tbFortschritt_ValueChanged(object sender, EventArgs e)
        {
            // Progress set while a task loads never changes its status.
            if (isLoading)
                return;
            // Example: a task in state Neu that is moved to 40 becomes InBearbeitung. At 100, or
            // in any other status, nothing changes. The status change here runs
            // cobStatus_SelectedIndexChanged, which acts only on Abgebrochen and Abgeschlossen.
            if (tbFortschritt.Value != 100)
            {
                if (cobStatus.SelectedItem == AufgabenStatus.Freigegeben || cobStatus.SelectedItem == AufgabenStatus.Neu)
                    cobStatus.SelectedItem = AufgabenStatus.InBearbeitung;
            }
        }

        /// <summary>
        /// Edits the first selected attachment in a modal dialog. With nothing selected, the call
        /// does nothing.
        /// </summary>
        private void lvAnhänge_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (this.lvAnhänge.SelectedItems.Count != 0)
            {
                // The row's Tag holds the attachment object that the dialog edits in place.
                AufgabenAnhang ta = this.lvAnhänge.SelectedItems[0].Tag as AufgabenAnhang;
                using (AufgabenAnhangDialog d = new AufgabenAnhangDialog(ta))
                {
                    // Edits are saved only on OK. The list is rebuilt afterwards so the remark
                    // preview and status show the new values.
                    if (d.ShowDialog() == DialogResult.OK)
                    {
                        ta.Save();
                        this.AnhangslisteLaden();
                    }
                }
            }
        }

        /// <summary>
        /// Creates an attachment bound to the current task. It is kept only if the dialog ends with
        /// OK; after a cancel the new object is dropped without being saved.
        /// </summary>
        private void lvAnhänge_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            AufgabenAnhang ta = new AufgabenAnhang(this.Aufgabe);
            using (AufgabenAnhangDialog d = new AufgabenAnhangDialog(ta))
            {
                if (d.ShowDialog() == DialogResult.OK)
                {
                    // The attachment is saved before it is added to the task's collection, and the
                    // list is rebuilt from that collection.
                    ta.Save();
                    this.Aufgabe.Anhänge.Add(ta);
                    this.AnhangslisteLaden();
                }
            }
        }

        /// <summary>
        /// Deletes the first selected attachment after a Yes/No question whose default button is
        /// Yes.
        /// </summary>
        private void lvAnhänge_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (this.lvAnhänge.SelectedItems.Count != 0)
            {
                DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Wollen Sie diesen Anhang wirklich löschen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    AufgabenAnhang ta = this.lvAnhänge.SelectedItems[0].Tag as AufgabenAnhang;
                    // The attachment is deleted from storage first, then removed from the
                    // collection and from the list, so the three stay in step.
                    ta.Delete();
                    this.Aufgabe.Anhänge.Remove(ta);
                    this.lvAnhänge.DeleteItem(ta);
                }
            }
        }

        /// <summary>
        /// Choosing a project replaces the assignee with the project's BearbeiterID. This happens
        /// only when a project is selected (ID not 0) and the picker is not protected.
        /// </summary>
        private void ucProjekt_AuswahlGeändert(object sender, EventArgs e)
        {
            if (this.ucProjekt.ProjektID != 0 && !this.ucProjekt.Protected)
            {
                // The query reads the project's BearbeiterID column, and only the first row is
                // used.
                using (IDataReaderEx reader = this.dbConn.getResultReaderEx("select BearbeiterID from projekte where ProjektID=" + this.ucProjekt.ProjektID))
                {
                    // A project ID with no matching row aborts with FenvitoRecordNotFoundException
                    // instead of leaving the assignee unchanged.
                    if (!reader.Read())
                    {
                        throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Projekt nicht gefunden."));
                    }
                    // Replaces whatever assignee was picked before. For example, a project whose
                    // row holds BearbeiterID 7 sets the picker to person 7.
                    this.ucBearbeiter.PersID = reader.GetInt32(0);
                }
            }
        }

        /// <summary>
        /// The list is rebuilt completely from Aufgabe.Anhänge. Remarks are shown only as a preview
        /// text.
        /// </summary>
        private void AnhangslisteLaden()
        {
            // The list is emptied before it is refilled, so repeated calls never duplicate rows.
            this.lvAnhänge.Empty();
            ListViewItem lvi;
            foreach (AufgabenAnhang ta in this.Aufgabe.Anhänge)
            {
                lvi = this.lvAnhänge.CreateNewItem(ta);
                // Cells are reached through each column header's Index. That index stays tied to
                // its column even when the user drags columns to another position, which
                // AllowColumnReorder permits.
                lvi.SubItems[this.chAnhang.Index].Text = ta.ObjektTyp.Bezeichnung;
                lvi.SubItems[this.chBemerkungen.Index].Text = WindowsControlLibrary.Converter.VorschauText(ta.Bemerkungen);
                lvi.SubItems[this.chStatus.Index].Text = ta.Status.ToString();
                // When a loaded task is closed but still has an open attachment, the status combo
                // is set to InBearbeitung. If isLoading is false at that point,
                // cobStatus_SelectedIndexChanged runs as well.
                if (this.Aufgabe.Aufgabenstatus == AufgabenStatus.Abgebrochen || this.Aufgabe.Aufgabenstatus == AufgabenStatus.Abgeschlossen)
                {
                    // Several open attachments set the same InBearbeitung status once each. Only
                    // the first actually changes the selection.
                    if((ta.Status != AufgabenAnhangStatus.Abgebrochen) && (ta.Status != AufgabenAnhangStatus.Abgeschlossen))
                    {
                        this.cobStatus.SelectedItem = AufgabenStatus.InBearbeitung;
                    }
                }
            }
        }
    }
}
