/*
 * Edits one report settings record per user. The constructor builds the controls, trims the
 * toolbar, adds the combo items and then loads the record through MaskenLaden, which copies each
 * field into a combo or checkbox. Speichern validates and copies the controls back in the same
 * field pairs, then calls Save. Bearbeiten may reload from the database before switching on edit
 * mode, and Verwerfen rejects pending changes before leaving it. UpdateButtons derives the toolbar
 * state from the record's Modified and Editiermodus flags.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace AuswertungModul
{
	/// <summary>
	/// Formular zur Einrichtung der Auswertung.
	/// </summary>
	public class AuswertungEinrichtungFormular : FenvitoBaseForm
	{
		/// <summary>
		/// Set by every MaskenLaden call. Every override here dereferences it, so it must not be
		/// used before the constructor's load has run.
		/// </summary>
		private AuswertungEinrichtung einrichtung;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The steps keep a fixed order: controls, base setup, toolbar trim, change handlers, combo
		/// items, then the load. MaskenLaden sets SelectedItem, so the items must already be
		/// present.
		/// </summary>
		public AuswertungEinrichtungFormular(Benutzerverwaltung.User user) : base(user, CallaTia.LizenzTyp.RW, "26")
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// This call must follow InitializeComponent, because tcFormular is created there.
			InitFenvitoBaseClass(null,tcFormular,false);

			// New, delete, copy and print are taken off the toolbar. Their overrides below are
			// intentionally empty, since there is one settings record per user.
			toolBar.Buttons.Remove( buNeu );
			toolBar.Buttons.Remove( buLöschen );
			toolBar.Buttons.Remove( buKopieren );
			toolBar.Buttons.Remove( buDrucken );

			// The change handlers are installed before MaskenLaden runs, so filling the controls
			// happens with the handlers already attached. That is why the loading flag brackets
			// the fill.
			this.ChangedHandlerInstallieren(this);

			// *** Anpassung der ComboBoxen ***
			// Adden der Werte für die Auswertungsart

			cobAuswertungsart.Items.AddRange(AuswertungsArt.GetValues());
			// The item order set here must match what GetByID expects, because Speichern maps the
			// SelectedIndex straight back to a value.
			cobAuswertungsbereich.Items.AddRange(AuswertungsBereich.GetValues());

			// Runs last so that the combo items and the change handlers already exist.
			MaskenLaden();
		}

		/// <summary>
		/// This returns whatever object MaskenLaden loaded last.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get 
			{
				return this.einrichtung;
			}
		}

		/// <summary>
		/// Füllt die Masken mit den Daten aus der DB
		/// </summary>
		protected override void MaskenLaden()
		{
			// This replaces the object each time. Datensatz and every later save or discard then
			// act on the newly loaded instance, not on an earlier one.
			einrichtung=AuswertungEinrichtung.GetEinrichtung(this.user);
			// Edit mode is switched off on every load, including the reload in Bearbeiten, which
			// switches it back on right afterwards.
			Editiermodus(false);

			// The flag stays set until the last control is filled and is cleared only at the end
			// of the method.
			this.isLoading=true;
			// Selection works by matching the objects GetValues supplied, so the record must hold
			// values equal to those items.
			cobAuswertungsart.SelectedItem = this.einrichtung.AuswertungsArt;
			cobAuswertungsbereich.SelectedItem = this.einrichtung.AuswertungsBereich;

			// Each checkbox maps to one record field; Speichern copies the same pairs back, so a
			// new field needs a line in both methods.
			cbDruckdatum.Checked=einrichtung.Druckdatum;
			cbDruckzeit.Checked=einrichtung.Druckzeit;
			cbFortlaufend.Checked=einrichtung.FortlaufendeNummern;
			cbNullwerte.Checked=einrichtung.NullUnterdrücken;
			cbJournal.Checked=einrichtung.Buchungsjournal;
			cbSummenSalden.Checked=einrichtung.SummenSaldenListe;
			cbOPListe.Checked=einrichtung.OPListe;
			cbBWA.Checked=einrichtung.BWA;
			cbUStVA.Checked=einrichtung.UStVA;

			cbDeckblatt.Checked=einrichtung.Deckblatt;
			cbSchluss.Checked=einrichtung.Schlussbemerkung;
			cbPersonenkonten.Checked=einrichtung.Personenkonten;
			cbKontennachweis.Checked=einrichtung.Kontennachweis;
			cbBilanz.Checked=einrichtung.Bilanz;
			cbGuV.Checked=einrichtung.GuV;
			cbKST.Checked=einrichtung.KstKtr;
			cbKumuliert.Checked=einrichtung.Kumuliert;
			cbNullKonten.Checked=einrichtung.NullKonten;
			cbSeiteK.Checked=einrichtung.SeiteJeKonto;
			cbBelegdatumK.Checked=einrichtung.SortiertBelegdatumK;
			cbKontennummerK.Checked=einrichtung.SortiertKontenNrK;
			cbBezeichnungK.Checked=einrichtung.SortiertKontenBezK;
			cbSeiteOP.Checked=einrichtung.SeiteJeFirma;
			cbBelegdatumOP.Checked=einrichtung.SortiertBelegdatumOP;
			cbKontennummerOP.Checked=einrichtung.SortiertKontenNrOP;
			cbBezeichnungOP.Checked=einrichtung.SortiertKontenBezOP;

			//Als geladen markieren
			this.isLoading=false;
		}

		/// <summary>
		/// Übernimmt die Werte aus den Masken und speichert die Einrichtung
		/// </summary>
		protected override bool Speichern()
		{
			// If validation fails, the method returns before any control value is copied, so the
			// settings object is left untouched.
			if(! ValidateAllControls(this.tcFormular)   )
				return false;

			// Only ApplicationException is caught, so any other exception from the copies or from
			// Save reaches the caller.
			try
			{
				// The combo index is used as the ID. This holds only while the items are added in
				// the order GetValues returns them. If nothing is selected, SelectedIndex is -1
				// and that value is passed on.
				einrichtung.AuswertungsArt = AuswertungsArt.GetByID(cobAuswertungsart.SelectedIndex);
				// The same index-as-ID rule applies here as for the report type combo.
				einrichtung.AuswertungsBereich = AuswertungsBereich.GetByID(cobAuswertungsbereich.SelectedIndex);

				// Same field order as in MaskenLaden, which makes a missing pair easy to spot.
				einrichtung.Druckdatum=cbDruckdatum.Checked;
				einrichtung.Druckzeit=cbDruckzeit.Checked;
				einrichtung.FortlaufendeNummern=cbFortlaufend.Checked;
				einrichtung.NullUnterdrücken=cbNullwerte.Checked;
				einrichtung.Buchungsjournal=cbJournal.Checked;
				einrichtung.SummenSaldenListe=cbSummenSalden.Checked;
				einrichtung.OPListe=cbOPListe.Checked;
				einrichtung.BWA=cbBWA.Checked;
				einrichtung.UStVA=cbUStVA.Checked;

				einrichtung.Deckblatt=cbDeckblatt.Checked;
				einrichtung.Schlussbemerkung=cbSchluss.Checked;
				einrichtung.Personenkonten=cbPersonenkonten.Checked;
				einrichtung.Kontennachweis=cbKontennachweis.Checked;
				einrichtung.Bilanz=cbBilanz.Checked;
				einrichtung.GuV=cbGuV.Checked;
				einrichtung.KstKtr=cbKST.Checked;
				einrichtung.Kumuliert=cbKumuliert.Checked;
				einrichtung.NullKonten=cbNullKonten.Checked;
				einrichtung.SeiteJeKonto=cbSeiteK.Checked;
				einrichtung.SortiertBelegdatumK=cbBelegdatumK.Checked;
				einrichtung.SortiertKontenNrK=cbKontennummerK.Checked;
				einrichtung.SortiertKontenBezK=cbBezeichnungK.Checked;
				einrichtung.SeiteJeFirma=cbSeiteOP.Checked;
				einrichtung.SortiertBelegdatumOP=cbBelegdatumOP.Checked;
				einrichtung.SortiertKontenNrOP=cbKontennummerOP.Checked;
				einrichtung.SortiertKontenBezOP=cbBezeichnungOP.Checked;

				// All fields are copied before Save. If Save throws, the object keeps the new
				// values but the method returns false and the buttons are not updated.
				einrichtung.Save ();
				// The buttons are refreshed only after a successful save.
				UpdateButtons();
				return true;
			}
			catch(ApplicationException ex)
			{
				// The error is shown to the user and the failed save is reported through the false
				// result.
				FenvitoEvents.Notification(ex);
				return false;
			}
		}

		protected override void Bearbeiten()
		{
			// The method does nothing when the settings are already being edited, so unsaved input
			// is never overwritten by a reload.
			if (einrichtung.Editiermodus)
			{
				return;
			}
			try
			{
				// If QueryEditmode reports true, the controls are refilled from the database
				// before editing starts.
				if (einrichtung.QueryEditmode())
				{
					MaskenLaden();
				}
				// If QueryEditmode or the reload throws, this line is skipped and the form stays
				// out of edit mode.
				Editiermodus(true);
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		protected override void Löschen()
		{
		}

		protected override void Neu()
		{
		}

		protected override void Kopieren()
		{
		}

		protected override void Verwerfen()
		{
			// The pending changes are rejected on the data object before edit mode is left, so the
			// reload shows the stored values.
			einrichtung.Reject();
			BearbeitenVerlassen(true);
		}

		protected override void UpdateButtons()
		{
			// Save and discard are enabled only while there are unsaved changes. Edit is enabled
			// only while not editing.
			buSpeichern.Enabled = this.einrichtung.Modified;
			buVerwerfen.Enabled = this.einrichtung.Modified;
			buBearbeiten.Enabled = !this.einrichtung.Editiermodus;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// The tab control is passed to InitFenvitoBaseClass and ValidateAllControls, so validation
        /// covers the controls on both tab pages.
        /// </summary>
        private WindowsControlLibrary.FenvitoTabControl tcFormular;
        private System.Windows.Forms.TabPage tabAllgemein;
        private WindowsControlLibrary.FenvitoComboBox cobAuswertungsbereich;
        private WindowsControlLibrary.FenvitoComboBox cobAuswertungsart;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoLabel label2;
        private WindowsControlLibrary.FocusableGroupBox gbAuswertungparameter;
        private WindowsControlLibrary.FocusableGroupBox gbBilanz;
        private WindowsControlLibrary.FenvitoCheckBox cbKontennachweis;
        private WindowsControlLibrary.FenvitoCheckBox cbPersonenkonten;
        private WindowsControlLibrary.FenvitoCheckBox cbSchluss;
        private WindowsControlLibrary.FenvitoCheckBox cbDeckblatt;
        private WindowsControlLibrary.FocusableGroupBox gbDruckAllgemein;
        private WindowsControlLibrary.FenvitoCheckBox cbFortlaufend;
        private WindowsControlLibrary.FenvitoCheckBox cbNullwerte;
        private WindowsControlLibrary.FenvitoCheckBox cbDruckzeit;
        private WindowsControlLibrary.FenvitoCheckBox cbDruckdatum;
        private WindowsControlLibrary.FenvitoCheckBox cbKumuliert;
        private WindowsControlLibrary.FenvitoCheckBox cbBilanz;
        private WindowsControlLibrary.FenvitoCheckBox cbGuV;
        private WindowsControlLibrary.FenvitoCheckBox cbKST;
        private WindowsControlLibrary.FocusableGroupBox gbKontenblätter;
        private WindowsControlLibrary.FenvitoCheckBox cbBezeichnungK;
        private WindowsControlLibrary.FenvitoCheckBox cbKontennummerK;
        private WindowsControlLibrary.FenvitoCheckBox cbBelegdatumK;
        private WindowsControlLibrary.FenvitoCheckBox cbSeiteK;
        private WindowsControlLibrary.FenvitoCheckBox cbNullKonten;
        /// <summary>
        /// An untitled group box 8 pixels high, placed inside the balance group box; it draws a
        /// horizontal divider between the upper options and the bottom row.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.FocusableGroupBox gbOPListe;
        private WindowsControlLibrary.FenvitoCheckBox cbBezeichnungOP;
        private WindowsControlLibrary.FenvitoCheckBox cbKontennummerOP;
        private WindowsControlLibrary.FenvitoCheckBox cbBelegdatumOP;
        private WindowsControlLibrary.FenvitoCheckBox cbSeiteOP;
        private WindowsControlLibrary.FocusableGroupBox gbSammel;
        private WindowsControlLibrary.FenvitoCheckBox cbBWA;
        private WindowsControlLibrary.FenvitoCheckBox cbOPListe;
        private WindowsControlLibrary.FenvitoCheckBox cbJournal;
        private WindowsControlLibrary.FenvitoCheckBox cbUStVA;
        private WindowsControlLibrary.FenvitoCheckBox cbSummenSalden;
        private System.Windows.Forms.TabPage tabPageDruck;

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AuswertungEinrichtungFormular));
			this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
			this.tabAllgemein = new System.Windows.Forms.TabPage();
			this.gbSammel = new WindowsControlLibrary.FocusableGroupBox();
			this.cbUStVA = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbBWA = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbOPListe = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbSummenSalden = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbJournal = new WindowsControlLibrary.FenvitoCheckBox();
			this.gbDruckAllgemein = new WindowsControlLibrary.FocusableGroupBox();
			this.cbFortlaufend = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbNullwerte = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbDruckzeit = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbDruckdatum = new WindowsControlLibrary.FenvitoCheckBox();
			this.gbAuswertungparameter = new WindowsControlLibrary.FocusableGroupBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cobAuswertungsart = new WindowsControlLibrary.FenvitoComboBox();
			this.cobAuswertungsbereich = new WindowsControlLibrary.FenvitoComboBox();
			this.tabPageDruck = new System.Windows.Forms.TabPage();
			this.gbOPListe = new WindowsControlLibrary.FocusableGroupBox();
			this.cbBezeichnungOP = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbKontennummerOP = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbBelegdatumOP = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbSeiteOP = new WindowsControlLibrary.FenvitoCheckBox();
			this.gbKontenblätter = new WindowsControlLibrary.FocusableGroupBox();
			this.cbBezeichnungK = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbKontennummerK = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbBelegdatumK = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbSeiteK = new WindowsControlLibrary.FenvitoCheckBox();
			this.gbBilanz = new WindowsControlLibrary.FocusableGroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbNullKonten = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbKST = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbGuV = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbBilanz = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbKumuliert = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbKontennachweis = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbPersonenkonten = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbSchluss = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbDeckblatt = new WindowsControlLibrary.FenvitoCheckBox();
			this.tcFormular.SuspendLayout();
			this.tabAllgemein.SuspendLayout();
			this.gbSammel.SuspendLayout();
			this.gbDruckAllgemein.SuspendLayout();
			this.gbAuswertungparameter.SuspendLayout();
			this.tabPageDruck.SuspendLayout();
			this.gbOPListe.SuspendLayout();
			this.gbKontenblätter.SuspendLayout();
			this.gbBilanz.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(568, 44);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(211, 379);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(106, 379);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(96, 25);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(317, 379);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			// 
			// tcFormular
			// 
			this.tcFormular.Controls.Add(this.tabAllgemein);
			this.tcFormular.Controls.Add(this.tabPageDruck);
			this.tcFormular.Location = new System.Drawing.Point(8, 56);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(552, 472);
			this.tcFormular.TabIndex = 0;
			// 
			// tabAllgemein
			// 
			this.tabAllgemein.Controls.Add(this.gbSammel);
			this.tabAllgemein.Controls.Add(this.gbDruckAllgemein);
			this.tabAllgemein.Controls.Add(this.gbAuswertungparameter);
			this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
			this.tabAllgemein.Name = "tabAllgemein";
			this.tabAllgemein.Size = new System.Drawing.Size(544, 444);
			this.tabAllgemein.TabIndex = 0;
			this.tabAllgemein.Text = "Allgemein";
			// 
			// gbSammel
			// 
			this.gbSammel.Controls.Add(this.cbUStVA);
			this.gbSammel.Controls.Add(this.cbBWA);
			this.gbSammel.Controls.Add(this.cbOPListe);
			this.gbSammel.Controls.Add(this.cbSummenSalden);
			this.gbSammel.Controls.Add(this.cbJournal);
			this.gbSammel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.gbSammel.ForeColor = System.Drawing.Color.Black;
			this.gbSammel.Location = new System.Drawing.Point(0, 256);
			this.gbSammel.Name = "gbSammel";
			this.gbSammel.Size = new System.Drawing.Size(544, 184);
			this.gbSammel.TabIndex = 3;
			this.gbSammel.TabStop = false;
			this.gbSammel.Text = "Sammelbericht";
			// 
			// cbUStVA
			// 
			this.cbUStVA.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cbUStVA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbUStVA.Location = new System.Drawing.Point(16, 152);
			this.cbUStVA.Name = "cbUStVA";
			this.cbUStVA.Size = new System.Drawing.Size(304, 24);
			this.cbUStVA.TabIndex = 4;
			this.cbUStVA.Text = "Umsatzsteuervoranmeldung";
			// 
			// cbBWA
			// 
			this.cbBWA.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cbBWA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbBWA.Location = new System.Drawing.Point(16, 120);
			this.cbBWA.Name = "cbBWA";
			this.cbBWA.Size = new System.Drawing.Size(304, 24);
			this.cbBWA.TabIndex = 3;
			this.cbBWA.Text = "Betriebswirtschaftliche Auswertung";
			// 
			// cbOPListe
			// 
			this.cbOPListe.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cbOPListe.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbOPListe.Location = new System.Drawing.Point(16, 88);
			this.cbOPListe.Name = "cbOPListe";
			this.cbOPListe.Size = new System.Drawing.Size(304, 24);
			this.cbOPListe.TabIndex = 2;
			this.cbOPListe.Text = "Offene Postenliste";
			// 
			// cbSummenSalden
			// 
			this.cbSummenSalden.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cbSummenSalden.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbSummenSalden.Location = new System.Drawing.Point(16, 56);
			this.cbSummenSalden.Name = "cbSummenSalden";
			this.cbSummenSalden.Size = new System.Drawing.Size(304, 24);
			this.cbSummenSalden.TabIndex = 1;
			this.cbSummenSalden.Text = "Summen - und Saldenlisten";
			// 
			// cbJournal
			// 
			this.cbJournal.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cbJournal.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbJournal.Location = new System.Drawing.Point(16, 24);
			this.cbJournal.Name = "cbJournal";
			this.cbJournal.Size = new System.Drawing.Size(304, 24);
			this.cbJournal.TabIndex = 0;
			this.cbJournal.Text = "Buchungsjournal";
			// 
			// gbDruckAllgemein
			// 
			this.gbDruckAllgemein.Controls.Add(this.cbFortlaufend);
			this.gbDruckAllgemein.Controls.Add(this.cbNullwerte);
			this.gbDruckAllgemein.Controls.Add(this.cbDruckzeit);
			this.gbDruckAllgemein.Controls.Add(this.cbDruckdatum);
			this.gbDruckAllgemein.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.gbDruckAllgemein.ForeColor = System.Drawing.Color.Black;
			this.gbDruckAllgemein.Location = new System.Drawing.Point(0, 104);
			this.gbDruckAllgemein.Name = "gbDruckAllgemein";
			this.gbDruckAllgemein.Size = new System.Drawing.Size(544, 152);
			this.gbDruckAllgemein.TabIndex = 2;
			this.gbDruckAllgemein.TabStop = false;
			this.gbDruckAllgemein.Text = "Druckparameter";
			// 
			// cbFortlaufend
			// 
			this.cbFortlaufend.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cbFortlaufend.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbFortlaufend.Location = new System.Drawing.Point(16, 120);
			this.cbFortlaufend.Name = "cbFortlaufend";
			this.cbFortlaufend.Size = new System.Drawing.Size(304, 24);
			this.cbFortlaufend.TabIndex = 3;
			this.cbFortlaufend.Text = "Fortlaufende Nummern für Auswertungspunkte";
			// 
			// cbNullwerte
			// 
			this.cbNullwerte.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cbNullwerte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbNullwerte.Location = new System.Drawing.Point(16, 88);
			this.cbNullwerte.Name = "cbNullwerte";
			this.cbNullwerte.Size = new System.Drawing.Size(304, 24);
			this.cbNullwerte.TabIndex = 2;
			this.cbNullwerte.Text = "Auswertungspunkte mit 0 -Werten unterdrücken";
			// 
			// cbDruckzeit
			// 
			this.cbDruckzeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cbDruckzeit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbDruckzeit.Location = new System.Drawing.Point(16, 56);
			this.cbDruckzeit.Name = "cbDruckzeit";
			this.cbDruckzeit.Size = new System.Drawing.Size(304, 24);
			this.cbDruckzeit.TabIndex = 1;
			this.cbDruckzeit.Text = "Druckzeit";
			// 
			// cbDruckdatum
			// 
			this.cbDruckdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cbDruckdatum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbDruckdatum.Location = new System.Drawing.Point(16, 24);
			this.cbDruckdatum.Name = "cbDruckdatum";
			this.cbDruckdatum.Size = new System.Drawing.Size(304, 24);
			this.cbDruckdatum.TabIndex = 0;
			this.cbDruckdatum.Text = "Druckdatum";
			// 
			// gbAuswertungparameter
			// 
			this.gbAuswertungparameter.Controls.Add(this.label2);
			this.gbAuswertungparameter.Controls.Add(this.label1);
			this.gbAuswertungparameter.Controls.Add(this.cobAuswertungsart);
			this.gbAuswertungparameter.Controls.Add(this.cobAuswertungsbereich);
			this.gbAuswertungparameter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.gbAuswertungparameter.ForeColor = System.Drawing.Color.Black;
			this.gbAuswertungparameter.Location = new System.Drawing.Point(0, 0);
			this.gbAuswertungparameter.Name = "gbAuswertungparameter";
			this.gbAuswertungparameter.Size = new System.Drawing.Size(544, 104);
			this.gbAuswertungparameter.TabIndex = 0;
			this.gbAuswertungparameter.TabStop = false;
			this.gbAuswertungparameter.Text = "Auswertung";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(160, 24);
			this.label2.TabIndex = 3;
			this.label2.Text = "Auswertungsart";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 24);
			this.label1.TabIndex = 2;
			this.label1.Text = "Auswertungsbereich";
			// 
			// cobAuswertungsart
			// 
			this.cobAuswertungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAuswertungsart.Location = new System.Drawing.Point(184, 64);
			this.cobAuswertungsart.Name = "cobAuswertungsart";
			this.cobAuswertungsart.Size = new System.Drawing.Size(176, 23);
			this.cobAuswertungsart.TabIndex = 1;
			// 
			// cobAuswertungsbereich
			// 
			this.cobAuswertungsbereich.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAuswertungsbereich.Location = new System.Drawing.Point(184, 24);
			this.cobAuswertungsbereich.Name = "cobAuswertungsbereich";
			this.cobAuswertungsbereich.Size = new System.Drawing.Size(176, 23);
			this.cobAuswertungsbereich.TabIndex = 0;
			// 
			// tabPageDruck
			// 
			this.tabPageDruck.Controls.Add(this.gbOPListe);
			this.tabPageDruck.Controls.Add(this.gbKontenblätter);
			this.tabPageDruck.Controls.Add(this.gbBilanz);
			this.tabPageDruck.Location = new System.Drawing.Point(4, 24);
			this.tabPageDruck.Name = "tabPageDruck";
			this.tabPageDruck.Size = new System.Drawing.Size(544, 444);
			this.tabPageDruck.TabIndex = 1;
			this.tabPageDruck.Text = "Druckparameter";
			// 
			// gbOPListe
			// 
			this.gbOPListe.Controls.Add(this.cbBezeichnungOP);
			this.gbOPListe.Controls.Add(this.cbKontennummerOP);
			this.gbOPListe.Controls.Add(this.cbBelegdatumOP);
			this.gbOPListe.Controls.Add(this.cbSeiteOP);
			this.gbOPListe.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbOPListe.ForeColor = System.Drawing.Color.Black;
			this.gbOPListe.Location = new System.Drawing.Point(0, 280);
			this.gbOPListe.Name = "gbOPListe";
			this.gbOPListe.Size = new System.Drawing.Size(544, 88);
			this.gbOPListe.TabIndex = 4;
			this.gbOPListe.TabStop = false;
			this.gbOPListe.Text = "Offene Posten Liste";
			// 
			// cbBezeichnungOP
			// 
			this.cbBezeichnungOP.Location = new System.Drawing.Point(272, 56);
			this.cbBezeichnungOP.Name = "cbBezeichnungOP";
			this.cbBezeichnungOP.Size = new System.Drawing.Size(264, 24);
			this.cbBezeichnungOP.TabIndex = 6;
			this.cbBezeichnungOP.Text = "Sortiert nach Geschäftspartnerbezeichnung";
			// 
			// cbKontennummerOP
			// 
			this.cbKontennummerOP.Location = new System.Drawing.Point(272, 24);
			this.cbKontennummerOP.Name = "cbKontennummerOP";
			this.cbKontennummerOP.Size = new System.Drawing.Size(264, 24);
			this.cbKontennummerOP.TabIndex = 5;
			this.cbKontennummerOP.Text = "Sortiert nach Kontennummer";
			// 
			// cbBelegdatumOP
			// 
			this.cbBelegdatumOP.Location = new System.Drawing.Point(16, 56);
			this.cbBelegdatumOP.Name = "cbBelegdatumOP";
			this.cbBelegdatumOP.Size = new System.Drawing.Size(304, 24);
			this.cbBelegdatumOP.TabIndex = 1;
			this.cbBelegdatumOP.Text = "Sortiert nach Belegdatum";
			// 
			// cbSeiteOP
			// 
			this.cbSeiteOP.Location = new System.Drawing.Point(16, 24);
			this.cbSeiteOP.Name = "cbSeiteOP";
			this.cbSeiteOP.Size = new System.Drawing.Size(304, 24);
			this.cbSeiteOP.TabIndex = 0;
			this.cbSeiteOP.Text = "Seite je Geschäftspartner";
			// 
			// gbKontenblätter
			// 
			this.gbKontenblätter.Controls.Add(this.cbBezeichnungK);
			this.gbKontenblätter.Controls.Add(this.cbKontennummerK);
			this.gbKontenblätter.Controls.Add(this.cbBelegdatumK);
			this.gbKontenblätter.Controls.Add(this.cbSeiteK);
			this.gbKontenblätter.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbKontenblätter.ForeColor = System.Drawing.Color.Black;
			this.gbKontenblätter.Location = new System.Drawing.Point(0, 192);
			this.gbKontenblätter.Name = "gbKontenblätter";
			this.gbKontenblätter.Size = new System.Drawing.Size(544, 88);
			this.gbKontenblätter.TabIndex = 3;
			this.gbKontenblätter.TabStop = false;
			this.gbKontenblätter.Text = "Kontenblätter";
			// 
			// cbBezeichnungK
			// 
			this.cbBezeichnungK.Location = new System.Drawing.Point(272, 56);
			this.cbBezeichnungK.Name = "cbBezeichnungK";
			this.cbBezeichnungK.Size = new System.Drawing.Size(256, 24);
			this.cbBezeichnungK.TabIndex = 6;
			this.cbBezeichnungK.Text = "Sortiert nach Kontenbezeichnung";
			// 
			// cbKontennummerK
			// 
			this.cbKontennummerK.Location = new System.Drawing.Point(272, 24);
			this.cbKontennummerK.Name = "cbKontennummerK";
			this.cbKontennummerK.Size = new System.Drawing.Size(256, 24);
			this.cbKontennummerK.TabIndex = 5;
			this.cbKontennummerK.Text = "Sortiert nach Kontennummer";
			// 
			// cbBelegdatumK
			// 
			this.cbBelegdatumK.Location = new System.Drawing.Point(16, 56);
			this.cbBelegdatumK.Name = "cbBelegdatumK";
			this.cbBelegdatumK.Size = new System.Drawing.Size(304, 24);
			this.cbBelegdatumK.TabIndex = 1;
			this.cbBelegdatumK.Text = "Sortiert nach Belegdatum";
			// 
			// cbSeiteK
			// 
			this.cbSeiteK.Location = new System.Drawing.Point(16, 24);
			this.cbSeiteK.Name = "cbSeiteK";
			this.cbSeiteK.Size = new System.Drawing.Size(304, 24);
			this.cbSeiteK.TabIndex = 0;
			this.cbSeiteK.Text = "Seite je Konto";
			// 
			// gbBilanz
			// 
			this.gbBilanz.Controls.Add(this.groupBox1);
			this.gbBilanz.Controls.Add(this.cbNullKonten);
			this.gbBilanz.Controls.Add(this.cbKST);
			this.gbBilanz.Controls.Add(this.cbGuV);
			this.gbBilanz.Controls.Add(this.cbBilanz);
			this.gbBilanz.Controls.Add(this.cbKumuliert);
			this.gbBilanz.Controls.Add(this.cbKontennachweis);
			this.gbBilanz.Controls.Add(this.cbPersonenkonten);
			this.gbBilanz.Controls.Add(this.cbSchluss);
			this.gbBilanz.Controls.Add(this.cbDeckblatt);
			this.gbBilanz.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbBilanz.ForeColor = System.Drawing.Color.Black;
			this.gbBilanz.Location = new System.Drawing.Point(0, 0);
			this.gbBilanz.Name = "gbBilanz";
			this.gbBilanz.Size = new System.Drawing.Size(544, 192);
			this.gbBilanz.TabIndex = 2;
			this.gbBilanz.TabStop = false;
			this.gbBilanz.Text = "Bilanz";
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(16, 144);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(520, 8);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			// 
			// cbNullKonten
			// 
			this.cbNullKonten.Location = new System.Drawing.Point(272, 160);
			this.cbNullKonten.Name = "cbNullKonten";
			this.cbNullKonten.Size = new System.Drawing.Size(256, 24);
			this.cbNullKonten.TabIndex = 8;
			this.cbNullKonten.Text = "Konten mit 0 - Salden unterdrücken";
			// 
			// cbKST
			// 
			this.cbKST.Location = new System.Drawing.Point(272, 88);
			this.cbKST.Name = "cbKST";
			this.cbKST.Size = new System.Drawing.Size(256, 24);
			this.cbKST.TabIndex = 7;
			this.cbKST.Text = "Kostenstellen / Kostenträger";
			// 
			// cbGuV
			// 
			this.cbGuV.Location = new System.Drawing.Point(272, 56);
			this.cbGuV.Name = "cbGuV";
			this.cbGuV.Size = new System.Drawing.Size(256, 24);
			this.cbGuV.TabIndex = 6;
			this.cbGuV.Text = "Gewinn- und Verlustrechnung";
			// 
			// cbBilanz
			// 
			this.cbBilanz.Location = new System.Drawing.Point(272, 24);
			this.cbBilanz.Name = "cbBilanz";
			this.cbBilanz.Size = new System.Drawing.Size(256, 24);
			this.cbBilanz.TabIndex = 5;
			this.cbBilanz.Text = "Bilanz";
			// 
			// cbKumuliert
			// 
			this.cbKumuliert.Location = new System.Drawing.Point(16, 160);
			this.cbKumuliert.Name = "cbKumuliert";
			this.cbKumuliert.Size = new System.Drawing.Size(304, 24);
			this.cbKumuliert.TabIndex = 4;
			this.cbKumuliert.Text = "Kumulierte Werte";
			// 
			// cbKontennachweis
			// 
			this.cbKontennachweis.Location = new System.Drawing.Point(16, 120);
			this.cbKontennachweis.Name = "cbKontennachweis";
			this.cbKontennachweis.Size = new System.Drawing.Size(248, 24);
			this.cbKontennachweis.TabIndex = 3;
			this.cbKontennachweis.Text = "Kontennachweis";
			// 
			// cbPersonenkonten
			// 
			this.cbPersonenkonten.Location = new System.Drawing.Point(16, 88);
			this.cbPersonenkonten.Name = "cbPersonenkonten";
			this.cbPersonenkonten.Size = new System.Drawing.Size(304, 24);
			this.cbPersonenkonten.TabIndex = 2;
			this.cbPersonenkonten.Text = "Personenkontenaufstellung";
			// 
			// cbSchluss
			// 
			this.cbSchluss.Location = new System.Drawing.Point(16, 56);
			this.cbSchluss.Name = "cbSchluss";
			this.cbSchluss.Size = new System.Drawing.Size(304, 24);
			this.cbSchluss.TabIndex = 1;
			this.cbSchluss.Text = "Schlussbemerkung";
			// 
			// cbDeckblatt
			// 
			this.cbDeckblatt.Location = new System.Drawing.Point(16, 24);
			this.cbDeckblatt.Name = "cbDeckblatt";
			this.cbDeckblatt.Size = new System.Drawing.Size(304, 24);
			this.cbDeckblatt.TabIndex = 0;
			this.cbDeckblatt.Text = "Deckblatt";
			// 
			// AuswertungEinrichtungFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(568, 549);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "AuswertungEinrichtungFormular";
			this.Text = "Einrichtung: Auswertung";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabAllgemein.ResumeLayout(false);
			this.gbSammel.ResumeLayout(false);
			this.gbDruckAllgemein.ResumeLayout(false);
			this.gbAuswertungparameter.ResumeLayout(false);
			this.tabPageDruck.ResumeLayout(false);
			this.gbOPListe.ResumeLayout(false);
			this.gbKontenblätter.ResumeLayout(false);
			this.gbBilanz.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
