/*
 * Searches manufacturing orders and shows the hits either as a flat list (vlvSearchResults) or as
 * a structure tree (lvUnterauftraege), depending on the selected tab. The constructor runs
 * Initialisieren only when User.Current is set. Initialisieren fills the filter combos under the
 * isLoading guard. SuchStatiAuswählen then presets the status check boxes, either from
 * caller-given status IDs or from the current user's row in fertigungsauftragsucheinstellungen,
 * which ladeSuchEinstellungen reads and speichereSuchEinstellungen rewrites. On the first search,
 * setzeEventHandler attaches the filter-change handlers. SucheBeginnen then builds SQL through
 * SucheNach and hands it to the tab's loader.
 */
using System;
using System.Windows.Forms;
using System.Data;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using Benutzerverwaltung;
using ArtikelModul;
using Fenvito.Globalization;
using Fenvito.Data;
using WindowsControlLibrary.SpecialControls;
using PPS.Fertigungsaufträge.Enum;
using KundenModul;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Description of FertigungsauftragSuchPanel.
	/// </summary>
	public partial class FertigungsauftragSuchPanel : SuchPanel
	{
		private System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.FenvitoLabel laSuche;
		private WindowsControlLibrary.FenvitoTextBox tbSuche;
		private WindowsControlLibrary.FenvitoLabel laErgebnis;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Entries for cobSuchfelder. Index 0 is selected by default in Initialisieren, and
		/// VorauswahlSetzen selects "Auftrag Nr." by its text, so changing that string here breaks
		/// that lookup.
		/// </summary>
		protected string[] suchfelder = {"Alle", "Auftrag Nr.", "Techn. Nr.", "Zeichn. Nr.", "Bezeichnung", "WaWi Auftrags-Nr."};
		private System.Windows.Forms.ComboBox cobSuchfelder;
		private System.Windows.Forms.GroupBox gbErgebnisse;
		private WindowsControlLibrary.FenvitoButton buErweitern;
		private WindowsControlLibrary.FenvitoDatePicker ucFertig;
		private WindowsControlLibrary.FenvitoDatePicker ucEinzusteuern;
		private System.Windows.Forms.ComboBox cobArt;
		private ToolTipVirtualListView vlvSearchResults;
		private System.Windows.Forms.ColumnHeader chAuftragnummer;
		private System.Windows.Forms.ColumnHeader chTechnologienummer;
		private System.Windows.Forms.ColumnHeader chPositionen;
		private System.Windows.Forms.ColumnHeader chGutmenge;
		private System.Windows.Forms.ColumnHeader chSollmenge;
		private System.Windows.Forms.ColumnHeader chNacharbeit;
		private System.Windows.Forms.ColumnHeader chAusschuss;
		private System.Windows.Forms.ColumnHeader chFertigZum;
		private System.Windows.Forms.ColumnHeader chEingesteuertAm;
		private System.Windows.Forms.ColumnHeader chMaterialscheine;
		private System.Windows.Forms.ColumnHeader chLohnscheine;
		private System.Windows.Forms.ColumnHeader chKooperationaufträge;
		private System.Windows.Forms.ColumnHeader chProdDLSchein;
		private System.Windows.Forms.ColumnHeader chWunschstart;
		private System.Windows.Forms.ColumnHeader chWunschEnde;
		private WindowsControlLibrary.FenvitoCheckBox cbAbgeschlossen;
		private System.Windows.Forms.ColumnHeader chZusatzmenge;
		private FenvitoLabel FertiggestelltZuMin;
		private IntegerTextBox tbFertiggestelltZuMin;
		private FenvitoLabel laFertiggestelltZuProzentMin;
		private System.Windows.Forms.ColumnHeader chFertigZuProzent;
		private WindowsControlLibrary.FenvitoCheckBox cbArchiviert;
		private System.Windows.Forms.ColumnHeader chArchiv;
		private System.Windows.Forms.ColumnHeader chFertiggestelltAm;
		private FenvitoTabControl tabControl1;
		private System.Windows.Forms.TabPage tabAlleAufträge;
		private System.Windows.Forms.TabPage tabStruktur;
		private System.Windows.Forms.GroupBox gbAngeschlosseneAuftraege;
		private PPSComponentTreeView lvUnterauftraege;
		private System.Windows.Forms.ColumnHeader chUTechNr;
		private System.Windows.Forms.ColumnHeader chUSoll;
		private System.Windows.Forms.ColumnHeader chUZusatz;
		private System.Windows.Forms.ColumnHeader chUGut;
		private System.Windows.Forms.ColumnHeader chUNacharbeit;
		private System.Windows.Forms.ColumnHeader chUAuschuss;
		private System.Windows.Forms.ColumnHeader chUFertigZum;
		private System.Windows.Forms.ColumnHeader chUEingesteuertAm;
		private System.Windows.Forms.ColumnHeader chUFertigAm;
		private System.Windows.Forms.ColumnHeader chUMaterialliste;
		private System.Windows.Forms.ColumnHeader chULohnschein;
		private System.Windows.Forms.ColumnHeader chUKooperation;
		private System.Windows.Forms.ColumnHeader chUDurchlaufschein;
		private System.Windows.Forms.GroupBox gbAlleAufträge;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.TabPage tabAngebote;
		private System.Windows.Forms.GroupBox gbAngebote;
		/// <summary>
		/// Exposes the flat result list under its base type FenvitoListView, for derived and
		/// same-assembly code.
		/// </summary>
		protected internal FenvitoListView AufträgeListView
		{
			get { return vlvSearchResults; }
		}
		
		protected internal FenvitoListView UnteraufträgeListView
		{
			get { return lvUnterauftraege; }
		}
		private System.Windows.Forms.ImageList ilAusrufezeichen;
        private Benutzerverwaltung.UserPicker ucBearbeiter;
        /// <summary>
        /// Latched to true by setzeEventHandler. Both SucheBeginnen and SucheBeginnenBeimStart call
        /// that method, and this flag keeps the handlers from being attached twice.
        /// </summary>
        private bool eventHandlerGesetzt = false;
        private System.Windows.Forms.ColumnHeader chUAuftragsNr;
        private System.Windows.Forms.ColumnHeader chZeichnungsNummer;
        private ArtikelModul.ArtikelPicker ucMaterial;
        private FenvitoLabel label1;
        private FenvitoDatePicker ucLiefernBis;
        private FenvitoLabel label3;
        private System.Windows.Forms.ColumnHeader chStatus;
        private KundenModul.KundenPicker ucKunde;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ColumnHeader chLiefernBis;
        private System.Windows.Forms.MenuItem miFADrucken;
        private System.Windows.Forms.ColumnHeader chKunde;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chBezeichnung2;
        private System.Windows.Forms.ColumnHeader chUTechBezeichnung;
        private System.Windows.Forms.ColumnHeader chUStatus;
        /// <summary>
        /// Setter only. Assigning null clears user but leaves dbConn pointing at the previous
        /// user's connection.
        /// </summary>
        public override Benutzerverwaltung.User User
		{
			set
			{
				user = value;
				if (user != null)
					dbConn = user.Datenbankverbindung;
			}
		}
		
		/// <summary>
		/// Looks only at the flat result list. A selection in the structure tree does not count.
		/// </summary>
		public bool IstEintragAusgewaehlt
		{
			get
			{
				return (vlvSearchResults.SelectedItems.Count != 0);
			}
		}

        /// <summary>
        /// Returns the structure tree only while it is the panel's ActiveControl. In every other
        /// case, including focus in a filter control, it returns the flat list.
        /// </summary>
        public override FenvitoListView ActiveListView
        {
            get
            {
                if (this.lvUnterauftraege == this.ActiveControl)
                {
                    return this.lvUnterauftraege;
                }
                return this.vlvSearchResults;
            }
        }
        private FenvitoLabel laFertiggestelltZuProzentMax;
        private IntegerTextBox tbFertiggestelltZuMax;
        private FenvitoLabel FertiggestelltZuMax;
        private FenvitoCheckBox cbEingesteuert;
        private FenvitoCheckBox cbTerminiert;
        private FenvitoCheckBox cbErstellt;
        private FenvitoCheckBox cbAusgesteuert;
        private FenvitoCheckBox cbDisponiert;
        private System.Windows.Forms.ColumnHeader chAuftrag;
        private System.Windows.Forms.ColumnHeader chBaugruppe;
        private System.Windows.Forms.ColumnHeader chBearbeiter;
        private System.Windows.Forms.ColumnHeader chErstelltVon;
        private FenvitoCheckBox cbMaterial;
        private FenvitoCheckBox cbRekursiv;
        private FenvitoCheckBox cbBaugruppen;
        private FenvitoLabel laRessource;
        private FenvitoComboBox cobResTyp;
        private PPS.RessourcenPicker ucRessource;
        private PPS.PPSEinrichtung ppsEinrichtung;
        private System.Windows.Forms.ImageList imageList1;
        private Benutzerverwaltung.UserPicker ucErsteller;
        private FenvitoLabel fenvitoLabel3;
        private FenvitoLabel fenvitoLabel2;
        private FenvitoLabel label2;
        private FenvitoLabel laEinzusteuern;
        private FenvitoLabel laFertig;
        private FenvitoLabel laStatus;
        private System.Windows.Forms.ColumnHeader chKundenauftragsnummer;
        private bool ucBearbeiterFireOnValidated = false;
        private FenvitoCheckBox cbFremdleistungen;
        private System.Windows.Forms.Panel panelErgebnisse;
        private FenvitoSplitter fenvitoSplitter1;
        private FenvitoTabControl tcOptionen;
        private System.Windows.Forms.TabPage tabErweiterteOptionen;
        private System.Windows.Forms.TabPage tabLEF;
        private FenvitoRadioButton rbLEFnochNicht;
        private FenvitoRadioButton rbLEFnichtVollständig;
        private FenvitoRadioButton rbLEFalle;
        private System.Windows.Forms.Panel panelOptionen;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private bool ucErstellerFireOnValidated = false;
        private FenvitoRadioButton rbLEFschon;
        private System.Windows.Forms.Button buErwSuchEinst;
        private FenvitoCheckBox cbEinstellungenSpeichern;
        /// <summary>
        /// Cleared only when loading the stored settings throws. SuchfilterSpeichern then stays
        /// false for the rest of the panel's life, whatever the check box shows.
        /// </summary>
        private bool suchfilterSpeichern = true;

		
		public FertigungsauftragSuchPanel() : base()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
            // Without a current user the panel stops after InitializeComponent, because
            // Initialisieren and the settings reads below dereference User.Current. Option loading
            // and the handler hookup are skipped as well.
            if (Benutzerverwaltung.User.Current == null)
            {
                return;
            }
            
            Initialisieren();
            // Restores the four option check boxes from the current user's settings, each stored
            // under its own fixed key.
            this.cbRekursiv.Checked = User.Current.GetBoolValue(this.GetType(), "FASuchBGrek", true);
            this.cbMaterial.Checked = User.Current.GetBoolValue(this.GetType(), "FASuchMat", true);
            this.cbBaugruppen.Checked = User.Current.GetBoolValue(this.GetType(), "FASuchBG", true);
            this.cbFremdleistungen.Checked = User.Current.GetBoolValue(this.GetType(), "FASuchFL", true);
            
            // nachdem soeben die Checkbox mit den Suchoptionen ihren Wert aus den Benutzereinstellungen ausgelesen haben
            // darf der jeweilige Schalter, der diese Suchoptionen ein- bzw ausschaltet, wieder aktiviert werden.
            this.cbRekursiv.Enabled = this.cbBaugruppen.Checked;
            // These handlers are attached only after the stored values are assigned, so restoring
            // the check boxes does not fire them.
            this.cbRekursiv.CheckStateChanged += new EventHandler(cbRekursiv_CheckStateChanged);
            this.cbBaugruppen.CheckStateChanged += new EventHandler(cbBaugruppen_CheckStateChanged);
            this.cbMaterial.CheckStateChanged += new EventHandler(cbMaterial_CheckStateChanged);
            this.cbFremdleistungen.CheckStateChanged += new EventHandler(cbFremdleistungen_CheckStateChanged);

            // Runs last, after Initialisieren has set the list's columns and sorting.
            InitializeCustomColumns(this.vlvSearchResults, "f");
		}
		
		protected void Initialisieren()
		{
			// While this is true, SucheBeginnen returns at once. Index changes raised during setup
			// therefore cannot start a search before the controls are filled.
			this.isLoading = true;
			this.vlvSearchResults.SmallImageList = this.ilAusrufezeichen;
			user = Benutzerverwaltung.User.Current;
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			
			// vorhandene auswahlmöglichkeiten für suche nach..
			cobSuchfelder.DataSource = suchfelder;
			// .. alle ist das default
			cobSuchfelder.SelectedIndex = 0;
			
			// fertigungsauftragsart füllen 
            cobArt.Items.AddRange(Enum.FertigungsauftragArt.GetValues());
			// "Alle" is a string, not a FertigungsauftragArt. The type checks in
			// ladeSuchEinstellungen, speichereSuchEinstellungen and SucheBeginnen therefore map it
			// to art = -1, meaning no type filter.
			cobArt.Items.Insert(0, "Alle");
			cobArt.SelectedIndex = 0;

			this.cobResTyp.Items.AddRange(new object[] {
														   StrukturTyp.TypAbteilung, StrukturTyp.TypArbeitsgang, 
														   StrukturTyp.TypFremdleister, StrukturTyp.TypLieferant, 
														   StrukturTyp.TypWerkstaette, StrukturTyp.TypMaschine});
			this.cobResTyp.SelectedIndex = 0;
			// The resource picker must start on the same type as the combo, which is TypAbteilung
			// at index 0.
			this.ucRessource.Typ = (StrukturTyp) this.cobResTyp.SelectedItem;
			
			// The handler is attached before the tab is switched, so it reacts to this switch if
			// the tab actually changes. isLoading is still true at this point.
			this.tabControl1.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);
			this.tabControl1.SelectedTab = tabStruktur;

            this.ppsEinrichtung = PPS.PPSEinrichtung.GetEinrichtung();

            // Identity mapping for 31 columns, indices 0 to 30: list column i shows data column i.
            // A new column needs a new entry here.
            this.vlvSearchResults.ColumnAssignArray = new int[] {0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30};
            this.vlvSearchResults.SetSortingColumn(2, false);
			// From here on, SucheBeginnen is allowed to run.
			this.isLoading = false;
			
			// Anfängliche Auswahl setzen
            if (this.tabControl1.SelectedTab == this.tabAlleAufträge)
            {
                this.gbAlleAufträge.Controls.Add(this.vlvSearchResults);
            }

            miFADrucken = new System.Windows.Forms.MenuItem("FAs drucken");
            miFADrucken.Click += new EventHandler(miFADrucken_Click);

            // Relies on vlvSearchResults already having a ContextMenu. If it were null, this line
            // would throw during construction.
            this.vlvSearchResults.ContextMenu.MenuItems.Add(miFADrucken);

            ucBearbeiterFireOnValidated = false;
            ucErstellerFireOnValidated = false;

            // Called directly with null sender and args to lay out the structure tab once, so that
            // handler must not use its parameters.
            tabStruktur_Resize(null, null);

            ucKunde.TextBoxWidth = 87;
            ucBearbeiter.TextBoxWidth = 89;
            ucErsteller.TextBoxWidth = 89;
        }
		
		
		/// <summary>
		/// Bereinigt alle verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the designer components. The base class is disposed
			// in both cases.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose(disposing);
		}
		
        public override void Erweitern()
        {
            // Passes the expand button as the control that OnErweitern works with.
            this.OnErweitern(this.buErweitern);
        }


        /// <summary>
        /// Returns false when the current user has no row, and true after applying the first row
        /// read. Each column is applied only when it is not NULL, so a NULL column leaves the
        /// control's current value. Integer flags map 0 to unchecked and any other value to
        /// checked.
        /// </summary>
        private bool ladeSuchEinstellungen()
        {
            // Turns on exceptions for the connection so that a failing query surfaces as an
            // exception. SuchStatiAuswählen catches it and switches off saving.
            User.Current.Datenbankverbindung.EnableExceptions();
            using (WindowsControlLibrary.IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM fertigungsauftragsucheinstellungen WHERE UserID = " + User.Current.ID))
            {
                if (reader.Read() != true)
	            {
                    return false;
	            }
                
                if(!reader.IsDBNull("erstellt"))
                    this.cbErstellt.Checked = reader.GetInt32("erstellt") == 0 ? false : true;
                if(!reader.IsDBNull("eingesteuert"))
                    this.cbEingesteuert.Checked = reader.GetInt32("eingesteuert") == 0 ? false : true;
                if(!reader.IsDBNull("ausgesteuert"))
                    this.cbAusgesteuert.Checked = reader.GetInt32("ausgesteuert") == 0 ? false : true;
                if(!reader.IsDBNull("disponiert"))
                    this.cbDisponiert.Checked = reader.GetInt32("disponiert") == 0 ? false : true;
                if(!reader.IsDBNull("terminiert"))
                    this.cbTerminiert.Checked = reader.GetInt32("terminiert") == 0 ? false : true;
                if(!reader.IsDBNull("abgeschlossen"))
                    this.cbAbgeschlossen.Checked = reader.GetInt32("abgeschlossen") == 0 ? false : true;
                if(!reader.IsDBNull("archiviert"))
                    this.cbArchiviert.Checked = reader.GetInt32("archiviert") == 0 ? false : true;

                // Finds the combo entry whose ID equals the stored art. A stored -1 matches no
                // enum entry, because "Alle" is skipped by the type test, so the selection stays
                // as it was. Example: the entry with the stored ID sits at index 3, so
                // SelectedIndex becomes 3.
                if (!reader.IsDBNull("art"))
                {
                    for (int i = 0; i < this.cobArt.Items.Count; i++)
                    {
                        if ((this.cobArt.Items[i] is Enum.FertigungsauftragArt) && (reader.GetInt32("art") == ((Enum.FertigungsauftragArt)this.cobArt.Items[i]).ID))
                        {
                            cobArt.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // The bounds are stored as text and copied unchanged into the integer boxes.
                if(!reader.IsDBNull("aMax"))
                    this.tbFertiggestelltZuMax.Text = reader.GetString("aMax");
                if(!reader.IsDBNull("aMin"))
                    this.tbFertiggestelltZuMin.Text = reader.GetString("aMin");
                if (!reader.IsDBNull("dateEinsteuernbis"))
                {
                    // Dates up to the year 1900 are ignored and leave the picker untouched. For
                    // example, 1900-01-01 is skipped, while 1901-01-01 is applied. The same rule
                    // holds for the two dates below.
                    if (reader.GetDateTime("dateEinsteuernbis").Year > 1900)
                    {
                        this.ucEinzusteuern.Value = reader.GetDateTime("dateEinsteuernbis");
                    }
                }
                if (!reader.IsDBNull("dateFertigbis"))
                {
                    if (reader.GetDateTime("dateFertigbis").Year > 1900)
                    {
                        this.ucFertig.Value = reader.GetDateTime("dateFertigbis");
                    }
                }
                if (!reader.IsDBNull("dateLiefernbis"))
                {
                    if (reader.GetDateTime("dateLiefernbis").Year > 1900)
                    {
                        this.ucLiefernBis.Value = reader.GetDateTime("dateLiefernbis");
                    }
                }

                return true;
            }
        }


		/// <summary>
		/// Replaces the user's row by deleting it and then inserting the current filter state,
		/// inside one transaction. If the delete or the insert throws, the rollback keeps the
		/// previous row and the error is swallowed.
		/// </summary>
		private void speichereSuchEinstellungen()
        {
            // -1 stands for the "Alle" entry, which is not a FertigungsauftragArt.
            // ladeSuchEinstellungen matches no entry for it when reading back.
            int art = -1;
            if (this.cobArt.SelectedItem is Enum.FertigungsauftragArt)
            {
                art = ((Enum.FertigungsauftragArt)this.cobArt.SelectedItem).ID;
            }

            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();
                löscheSucheinstellungen();
                Parameter[] parameter = new Parameter[] {
                                                    new Parameter("UserID", User.Current.ID),
                                                    new Parameter("erstellt", cbErstellt.Checked ? 1 : 0),
                                                    new Parameter("terminiert", cbTerminiert.Checked ? 1 : 0),
                                                    new Parameter("disponiert",cbDisponiert.Checked ? 1 : 0),
                                                    new Parameter("eingesteuert", cbEingesteuert.Checked ? 1 : 0),
                                                    new Parameter("ausgesteuert", cbAusgesteuert.Checked ? 1 : 0),
                                                    new Parameter("abgeschlossen", cbAbgeschlossen.Checked ? 1 : 0),
                                                    new Parameter("archiviert", cbArchiviert.Checked ? 1 : 0),
                                                    new Parameter("art", art),
                                                    new Parameter("aMin", this.tbFertiggestelltZuMin.Text),
                                                    new Parameter("aMax", this.tbFertiggestelltZuMax.Text),
                                                    new Parameter("dateLiefernbis", this.ucLiefernBis.Value),
                                                    new Parameter("dateEinsteuernbis", this.ucEinzusteuern.Value),
                                                    new Parameter("dateFertigbis", this.ucFertig.Value)
                                                              };
                User.Current.Datenbankverbindung.InsertValues("fertigungsauftragsucheinstellungen", parameter);
                User.Current.Datenbankverbindung.Commit();
            }
            catch 
            {
                User.Current.Datenbankverbindung.Rollback();
            }
        }


        /// <summary>
        /// Deletes every row for the current user. When called from speichereSuchEinstellungen,
        /// this runs inside that method's transaction.
        /// </summary>
        private void löscheSucheinstellungen()
        {
            User.Current.Datenbankverbindung.nonquery("DELETE FROM fertigungsauftragsucheinstellungen WHERE UserID = "
                + User.Current.ID);
        }


        public override void SuchfeldFokussieren()
        {
            // Puts focus on the free-text search box.
            this.ActiveControl = this.tbSuche;
        }


        #region SucheStarten

        /// <summary>
        /// Zur Voreinstellung für die Suche, wenn von anderer Stelle aufgerufen.
        /// </summary>
        public void VorauswahlSetzen(bool suche, string nummer)
        {
            // The suche flag matters only when a number is given. With suche false, the search is
            // narrowed to the order-number field; with true, the field selection stays as it is.
            if (nummer != null)
            {
                this.tbSuche.Text = nummer;
                if (suche == false)
                {                    
                    // Selected by its display text, so this string must match the entry in
                    // suchfelder exactly.
                    this.cobSuchfelder.SelectedItem = "Auftrag Nr.";
                }
            }
            else
            {
                this.tbSuche.Text = Sprachtools.Translate("");
            }
        }


        public bool SuchfilterSpeichern
        {
            get 
            {
                // True only while saving is still possible (loading has not failed) and the user
                // has the save option checked.
                return suchfilterSpeichern && cbEinstellungenSpeichern.Checked;
            }
        }


		/// <summary>
		/// Setzt die Statusfilter der Suche; ohne Vorgabe werden die gespeicherten Sucheinstellungen geladen.
		/// </summary>
		public void SuchStatiAuswählen(int[] FertigungsauftragStatusIDs)
		{
            // Stays false when IDs are given, when no stored row exists, or when loading throws.
            // In each of these cases the status defaults below apply.
            bool einstSuchGeladen = false;
			// Null IDs mean "use stored settings". A found row checks the save option and an
			// absent row unchecks it. An exception disables saving and hides the option.
			if (FertigungsauftragStatusIDs == null)
			{
                try
                {
                    einstSuchGeladen = ladeSuchEinstellungen();
                    cbEinstellungenSpeichern.Checked = einstSuchGeladen;
                }
                catch 
                {
                    suchfilterSpeichern = false;
                    cbEinstellungenSpeichern.Visible = false;
                    cbEinstellungenSpeichern.Checked = false;
                }
			}

            // wenn keine Suchfilterstellungen geladen wurden oder gewünscht sind, werden die Statusabhängigen
            // Suchstellungen gesetzt.
            if(einstSuchGeladen == false)
            {
                // Closed and archived orders are off by default. The five active statuses start
                // checked only when no IDs were given, and unchecked otherwise, so that the loop
                // below can switch them on one by one.
                this.cbAbgeschlossen.Checked = false;
                this.cbArchiviert.Checked = false;                
                this.cbEingesteuert.Checked = FertigungsauftragStatusIDs == null;
                this.cbAusgesteuert.Checked = FertigungsauftragStatusIDs == null;
                this.cbDisponiert.Checked = FertigungsauftragStatusIDs == null;
                this.cbTerminiert.Checked = FertigungsauftragStatusIDs == null;
                this.cbErstellt.Checked = FertigungsauftragStatusIDs == null;

			    // Example: IDs {Erstellt.ID, Abgeschlossen.ID} leave only cbErstellt and
			    // cbAbgeschlossen checked. Duplicate IDs just set the same box again.
			    if (FertigungsauftragStatusIDs != null)
			    {
                    // Caller-given filters are not offered for saving, so SuchfilterSpeichern
                    // returns false for them.
                    cbEinstellungenSpeichern.Checked = false;
                    cbEinstellungenSpeichern.Visible = false;
				    for (int i = 0; i < FertigungsauftragStatusIDs.Length; i++)
				    {
					    if (FertigungsauftragStatusIDs[i] == Fertigungsaufträge.Enum.FertigungsauftragStatus.Abgeschlossen.ID)
					    {
						    this.cbAbgeschlossen.Checked = true;
					    }
					    if (FertigungsauftragStatusIDs[i] == Fertigungsaufträge.Enum.FertigungsauftragStatus.Eingesteuert.ID)
					    {
						    this.cbEingesteuert.Checked = true;
					    }
					    if (FertigungsauftragStatusIDs[i] == Fertigungsaufträge.Enum.FertigungsauftragStatus.Ausgesteuert.ID)
					    {
						    this.cbAusgesteuert.Checked = true;
					    }
					    if (FertigungsauftragStatusIDs[i] == Fertigungsaufträge.Enum.FertigungsauftragStatus.Disponiert.ID)
					    {
						    this.cbDisponiert.Checked = true;
					    }
					    if (FertigungsauftragStatusIDs[i] == Fertigungsaufträge.Enum.FertigungsauftragStatus.Terminiert.ID)
					    {
						    this.cbTerminiert.Checked = true;
					    }
					    if (FertigungsauftragStatusIDs[i] == Fertigungsaufträge.Enum.FertigungsauftragStatus.Erstellt.ID)
					    {
						    this.cbErstellt.Checked = true;
					    }
                        // An entry of 255 switches to the tabAngebote tab rather than checking a
                        // box. It can appear together with status IDs, which are still applied.
                        if (FertigungsauftragStatusIDs[i] == 255)
                        {
                            this.tabControl1.SelectedTab = tabAngebote;
                        }
				    }
			    }
            }            
		}

        
        /// <summary>
        /// Attaches the filter-change handlers at most once. Before the first search, changing a
        /// filter therefore triggers nothing.
        /// </summary>
        private void setzeEventHandler()
        {
            if (this.eventHandlerGesetzt == false)
            {
                this.eventHandlerGesetzt = true;
                this.cbArchiviert.CheckedChanged += new EventHandler(cbArchiviert_CheckedChanged);
                this.cbAbgeschlossen.CheckedChanged += new EventHandler(cbAbgeschlossen_CheckedChanged);
                this.cbAusgesteuert.CheckedChanged += new EventHandler(cbAusgesteuert_CheckedChanged);
                this.cbEingesteuert.CheckedChanged += new EventHandler(cbEingesteuert_CheckedChanged);
                this.cbDisponiert.CheckedChanged += new EventHandler(cbDisponiert_CheckedChanged);
                this.cbTerminiert.CheckedChanged += new EventHandler(cbTerminiert_CheckedChanged);
                this.cbErstellt.CheckedChanged += new EventHandler(cbErstellt_CheckedChanged);
                this.cbEinstellungenSpeichern.CheckedChanged += new EventHandler(cbEinstellungenSpeichern_CheckedChanged);

                this.tbSuche.TextChanged += new EventHandler(tbSuche_TextChanged);
                this.cobSuchfelder.SelectedIndexChanged += new EventHandler(cobSuchfelder_SelectedIndexChanged);
                this.cobArt.SelectedIndexChanged += new EventHandler(cobArt_SelectedIndexChanged);

                this.ucEinzusteuern.ContentChanged += new EventHandler(ucEinzusteuern_ContentChanged);
                this.ucLiefernBis.ContentChanged += new EventHandler(ucLiefernBis_ContentChanged);
                this.ucFertig.ContentChanged += new EventHandler(ucFertig_ContentChanged);
            }
        }


        public override void SucheBeginnenBeimStart()
        {
            // The handlers must be in place before the initial search runs in the base class.
            setzeEventHandler();
            base.SucheBeginnenBeimStart();
        }


        /// <summary>
		/// Methode zum Start der Suche nach Fertigungsauftragen.
		/// </summary>
		public override void SucheBeginnen()
		{
            // Ignores calls made while Initialisieren is still filling the controls.
            if (this.isLoading)
                return;

            setzeEventHandler();

            // Löschen Sie alle Items aus der Unterauftragansicht
            this.lvUnterauftraege.Items.Clear();

            // -1 again stands for "Alle", meaning no order-type filter.
            int art = -1;
            if (this.cobArt.SelectedItem is Enum.FertigungsauftragArt)
            {
                art = ((Enum.FertigungsauftragArt)this.cobArt.SelectedItem).ID;
            }
            // Passes the displayed field name, not its index, so SucheNach depends on the exact
            // strings in suchfelder.
            string resultSql = SucheNach(this.tbSuche.Text, this.cobSuchfelder.Text, art, false);

            // Wenn die allg Auftragsliste sichtbar ist, nehmen wir eine Listview, ansonsten treeview
            if (this.tabControl1.SelectedTab == this.tabAlleAufträge || this.tabControl1.SelectedTab == this.tabAngebote)
            {
                InitAlleAufträge(resultSql);
            }
            else
            {
			    InitVirtualListView(resultSql);
            }

            // Ergebnisfarbe und -text
            base.DisplayResultStatus(this.laErgebnis, vlvSearchResults.Items.Count);
		}
		
		#endregion
	}
}
