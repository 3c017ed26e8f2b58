using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Betriebskalender;
using FiBuModul;
using Unternehmensstruktur;

namespace PersonalModul
{
    public partial class LeiharbeiterFormular : FenvitoBaseForm
    {
		#region Vom Windows Form Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LeiharbeiterFormular));
			this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
			this.tabPagePersonal = new System.Windows.Forms.TabPage();
			this.grpKategorien = new WindowsControlLibrary.FocusableGroupBox();
			this.ucKategorienListe = new WindowsControlLibrary.KategorienListenAnzeige();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.tbEmail = new WindowsControlLibrary.FenvitoTextBox();
			this.cobPagerVorw = new WindowsControlLibrary.EditableComboBox();
			this.cobFaxVorw = new WindowsControlLibrary.InputHelperCombo();
			this.cobHandyVorw = new WindowsControlLibrary.EditableComboBox();
			this.cobVorw = new WindowsControlLibrary.InputHelperCombo();
			this.tbPager = new WindowsControlLibrary.FenvitoTextBox();
			this.label49 = new WindowsControlLibrary.FenvitoLabel();
			this.tbHandy = new WindowsControlLibrary.FenvitoTextBox();
			this.label52 = new WindowsControlLibrary.FenvitoLabel();
			this.tbFax = new WindowsControlLibrary.FenvitoTextBox();
			this.tbTel = new WindowsControlLibrary.FenvitoTextBox();
			this.label12 = new WindowsControlLibrary.FenvitoLabel();
			this.label53 = new WindowsControlLibrary.FenvitoLabel();
			this.label98 = new WindowsControlLibrary.FenvitoLabel();
			this.label99 = new WindowsControlLibrary.FenvitoLabel();
			this.linkEmail = new WindowsControlLibrary.FenvitoLinkControl();
			this.GroupBox = new System.Windows.Forms.GroupBox();
			this.ucBereich = new Unternehmensstruktur.BereichePicker();
			this.laBereich = new WindowsControlLibrary.FenvitoLabel();
			this.LieferantenPickerDummy = new WindowsControlLibrary.BasePicker();
			this.tbLieferantPersNr = new WindowsControlLibrary.IntegerTextBox();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.cbPPS = new WindowsControlLibrary.FenvitoCheckBox();
			this.tbLeiharbeiterNummer = new WindowsControlLibrary.IntegerTextBox();
			this.tbMatchcode = new WindowsControlLibrary.FenvitoTextBox();
			this.passbild = new WindowsControlLibrary.PictureHolder();
			this.cobPersonenGruppe = new WindowsControlLibrary.EditableComboBox();
			this.label18 = new WindowsControlLibrary.FenvitoLabel();
			this.cobFunktion = new WindowsControlLibrary.EditableComboBox();
			this.cobTitel = new WindowsControlLibrary.EditableComboBox();
			this.cobAnrede = new WindowsControlLibrary.EditableComboBox();
			this.tbVorname = new WindowsControlLibrary.FenvitoTextBox();
			this.tbNachname = new WindowsControlLibrary.FenvitoTextBox();
			this.label21 = new WindowsControlLibrary.FenvitoLabel();
			this.label47 = new WindowsControlLibrary.FenvitoLabel();
			this.label34 = new WindowsControlLibrary.FenvitoLabel();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.tabPageZeiterfassung = new System.Windows.Forms.TabPage();
			this.QualiGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.lvQualifikation = new WindowsControlLibrary.EditableListView();
			this.chQualifikationsart = new System.Windows.Forms.ColumnHeader();
			this.chQualifikationstyp = new System.Windows.Forms.ColumnHeader();
			this.chBez = new System.Windows.Forms.ColumnHeader();
			this.chAbschluss = new System.Windows.Forms.ColumnHeader();
			this.chVon = new System.Windows.Forms.ColumnHeader();
			this.chBis = new System.Windows.Forms.ColumnHeader();
			this.chDauer = new System.Windows.Forms.ColumnHeader();
			this.chBewertung = new System.Windows.Forms.ColumnHeader();
			this.chBemerkung = new System.Windows.Forms.ColumnHeader();
			this.splPersonalQualifTermine = new WindowsControlLibrary.FenvitoSplitter();
			this.PlanungGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.lvSchichtModell = new WindowsControlLibrary.EditableListView();
			this.chPos = new System.Windows.Forms.ColumnHeader();
			this.chSchichtmodellNr = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chDVon = new System.Windows.Forms.ColumnHeader();
			this.chDBis = new System.Windows.Forms.ColumnHeader();
			this.chAnfangsschicht = new System.Windows.Forms.ColumnHeader();
			this.chArbeitsplatz = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbÜberstunden = new WindowsControlLibrary.DecimalTextBox();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.grpSchicht = new System.Windows.Forms.GroupBox();
			this.laKeinAufbau = new WindowsControlLibrary.FenvitoLabel();
			this.cobSchichtArt = new WindowsControlLibrary.FenvitoComboBox();
			this.label37 = new WindowsControlLibrary.FenvitoLabel();
			this.ucSM = new Betriebskalender.SchichtModellPicker();
			this.label43 = new WindowsControlLibrary.FenvitoLabel();
			this.tabPageFakturadaten = new System.Windows.Forms.TabPage();
			this.AusleiheGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.lvAusleihe = new WindowsControlLibrary.EditableListView();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chAusleihdatum = new System.Windows.Forms.ColumnHeader();
			this.chRückgabefrist = new System.Windows.Forms.ColumnHeader();
			this.chGesamtmenge = new System.Windows.Forms.ColumnHeader();
			this.chAusgebucht = new System.Windows.Forms.ColumnHeader();
			this.chRestmenge = new System.Windows.Forms.ColumnHeader();
			this.chBemerkungen = new System.Windows.Forms.ColumnHeader();
			this.chRückgabedatum = new System.Windows.Forms.ColumnHeader();
			this.grpKLRechnung = new System.Windows.Forms.GroupBox();
			this.ucKtrPicker = new FiBuModul.KostenstellePicker();
			this.ucKstPicker = new FiBuModul.KostenstellePicker();
			this.label36 = new WindowsControlLibrary.FenvitoLabel();
			this.label35 = new WindowsControlLibrary.FenvitoLabel();
			this.grpLohndaten = new System.Windows.Forms.GroupBox();
			this.tbKostensatz = new WindowsControlLibrary.DecimalTextBox();
			this.cobKostenPro = new WindowsControlLibrary.FenvitoComboBox();
			this.label16 = new WindowsControlLibrary.FenvitoLabel();
			this.label13 = new WindowsControlLibrary.FenvitoLabel();
			this.label10 = new WindowsControlLibrary.FenvitoLabel();
			this.label57 = new WindowsControlLibrary.FenvitoLabel();
			this.tbSozialversicherungsnummer = new WindowsControlLibrary.FenvitoTextBox();
			this.tabPageKontakte = new System.Windows.Forms.TabPage();
			this.fgbKontakte = new WindowsControlLibrary.FocusableGroupBox();
			this.ucKontakteDummy = new WindowsControlLibrary.FenvitoUserControl();
			this.ucKontakte = new WindowsControlLibrary.FenvitoUserControl();
			this.splPersonalTermineKontakte = new WindowsControlLibrary.FenvitoSplitter();
			this.fgbTermine = new WindowsControlLibrary.FocusableGroupBox();
			this.ucTermineDummy = new WindowsControlLibrary.FenvitoUserControl();
			this.ucTermine = new WindowsControlLibrary.FenvitoUserControl();
			this.tabPageVertrauliches = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tbPrivPager = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cobPrivFaxVorw = new WindowsControlLibrary.InputHelperCombo();
			this.cobPrivHandyVorw = new WindowsControlLibrary.EditableComboBox();
			this.cobPrivVorw = new WindowsControlLibrary.InputHelperCombo();
			this.label51 = new WindowsControlLibrary.FenvitoLabel();
			this.tbPrivFax = new WindowsControlLibrary.FenvitoTextBox();
			this.tbPrivHandy = new WindowsControlLibrary.FenvitoTextBox();
			this.tbPrivTel = new WindowsControlLibrary.FenvitoTextBox();
			this.label11 = new WindowsControlLibrary.FenvitoLabel();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.linkWeb = new WindowsControlLibrary.FenvitoLinkControl();
			this.tbWeb = new WindowsControlLibrary.FenvitoTextBox();
			this.tbPrivEmail = new WindowsControlLibrary.FenvitoTextBox();
			this.cobPrivPagerVorw = new WindowsControlLibrary.EditableComboBox();
			this.linkEmailPriv = new WindowsControlLibrary.FenvitoLinkControl();
			this.GroupBox4 = new System.Windows.Forms.GroupBox();
			this.ucAnschrift = new WindowsControlLibrary.AnschriftsFeld();
			this.PersönlichesGroupBox = new System.Windows.Forms.GroupBox();
			this.dateAustritt = new WindowsControlLibrary.FenvitoDatePicker();
			this.dateEintritt = new WindowsControlLibrary.FenvitoDatePicker();
			this.label14 = new WindowsControlLibrary.FenvitoLabel();
			this.label15 = new WindowsControlLibrary.FenvitoLabel();
			this.cobAustrittsGrund = new WindowsControlLibrary.EditableComboBox();
			this.label59 = new WindowsControlLibrary.FenvitoLabel();
			this.tabPageDokumente = new System.Windows.Forms.TabPage();
			this.fgbdocControl = new WindowsControlLibrary.FocusableGroupBox();
			this.docControl1 = new WindowsControlLibrary.SpecialControls.DocControl();
			this.splTextUndDokumente = new WindowsControlLibrary.FenvitoSplitter();
			this.grpText = new System.Windows.Forms.GroupBox();
			this.tbText = new WindowsControlLibrary.FenvitoTextBox();
			this.ucSuchPanel = new LeiharbeiterSuchPanel();
			this.tbLohnkosten_min = new WindowsControlLibrary.DecimalTextBox();
			this.tcFormular.SuspendLayout();
			this.tabPagePersonal.SuspendLayout();
			this.grpKategorien.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.GroupBox.SuspendLayout();
			this.tabPageZeiterfassung.SuspendLayout();
			this.QualiGroupBox.SuspendLayout();
			this.PlanungGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.grpSchicht.SuspendLayout();
			this.tabPageFakturadaten.SuspendLayout();
			this.AusleiheGroupBox.SuspendLayout();
			this.grpKLRechnung.SuspendLayout();
			this.grpLohndaten.SuspendLayout();
			this.tabPageKontakte.SuspendLayout();
			this.fgbKontakte.SuspendLayout();
			this.fgbTermine.SuspendLayout();
			this.tabPageVertrauliches.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.GroupBox4.SuspendLayout();
			this.PersönlichesGroupBox.SuspendLayout();
			this.tabPageDokumente.SuspendLayout();
			this.fgbdocControl.SuspendLayout();
			this.grpText.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(1008, 44);
			this.toolBar.TabIndex = 0;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(264, 656);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(80, 25);
			this.buAbbrechen.TabIndex = 4;
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(176, 656);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(80, 25);
			this.buOK.TabIndex = 3;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(352, 656);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(32, 25);
			this.buErweitern.TabIndex = 5;
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.tcFormular.Controls.Add(this.tabPagePersonal);
			this.tcFormular.Controls.Add(this.tabPageZeiterfassung);
			this.tcFormular.Controls.Add(this.tabPageFakturadaten);
			this.tcFormular.Controls.Add(this.tabPageKontakte);
			this.tcFormular.Controls.Add(this.tabPageVertrauliches);
			this.tcFormular.Controls.Add(this.tabPageDokumente);
			this.tcFormular.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.tcFormular.Location = new System.Drawing.Point(392, 56);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(612, 624);
			this.tcFormular.TabIndex = 2;
			this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
			// 
			// tabPagePersonal
			// 
			this.tabPagePersonal.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.grpKategorien,
            this.label5,
            this.label3,
            this.label2,
            this.groupBox8,
            this.GroupBox});
			this.tabPagePersonal.Location = new System.Drawing.Point(4, 24);
			this.tabPagePersonal.Name = "tabPagePersonal";
			this.tabPagePersonal.Size = new System.Drawing.Size(604, 596);
			this.tabPagePersonal.TabIndex = 0;
			this.tabPagePersonal.Text = "Fremdpersonal";
			// 
			// grpKategorien
			// 
			this.grpKategorien.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.grpKategorien.Controls.Add(this.ucKategorienListe);
			this.grpKategorien.ForeColor = System.Drawing.Color.Black;
			this.grpKategorien.Location = new System.Drawing.Point(0, 424);
			this.grpKategorien.Name = "grpKategorien";
			this.grpKategorien.Size = new System.Drawing.Size(604, 168);
			this.grpKategorien.TabIndex = 6;
			this.grpKategorien.TabStop = false;
			this.grpKategorien.Text = "Kategorien";
			// 
			// ucKategorienListe
			// 
			this.ucKategorienListe.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKategorienListe.KategorienListe = null;
			this.ucKategorienListe.Location = new System.Drawing.Point(3, 17);
			this.ucKategorienListe.Name = "ucKategorienListe";
			this.ucKategorienListe.Protected = false;
			this.ucKategorienListe.Size = new System.Drawing.Size(598, 148);
			this.ucKategorienListe.TabIndex = 1;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 24);
			this.label5.TabIndex = 5;
			this.label5.Text = "Nummer";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(67, 24);
			this.label3.TabIndex = 3;
			this.label3.Text = "Vorname";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 88);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 17);
			this.label2.TabIndex = 2;
			this.label2.Text = "Name";
			// 
			// groupBox8
			// 
			this.groupBox8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.groupBox8.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tbEmail,
            this.cobPagerVorw,
            this.cobFaxVorw,
            this.cobHandyVorw,
            this.cobVorw,
            this.tbPager,
            this.label49,
            this.tbHandy,
            this.label52,
            this.tbFax,
            this.tbTel,
            this.label12,
            this.label53,
            this.linkEmail});
			this.groupBox8.Location = new System.Drawing.Point(0, 304);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(604, 120);
			this.groupBox8.TabIndex = 1;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "Firma";
			// 
			// tbEmail
			// 
			this.tbEmail.BackColor = System.Drawing.SystemColors.Window;
			this.tbEmail.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEmail.Location = new System.Drawing.Point(408, 24);
			this.tbEmail.Name = "tbEmail";
			this.tbEmail.Size = new System.Drawing.Size(184, 21);
			this.tbEmail.TabIndex = 7;
			this.tbEmail.Text = "";
			// 
			// cobPagerVorw
			// 
			this.cobPagerVorw.AllowEmpty = true;
			this.cobPagerVorw.FragenObHinzufügen = true;
			this.cobPagerVorw.HinzufügenOhneFrage = false;
			this.cobPagerVorw.Location = new System.Drawing.Point(408, 56);
			this.cobPagerVorw.Name = "cobPagerVorw";
			this.cobPagerVorw.Size = new System.Drawing.Size(88, 23);
			this.cobPagerVorw.Sorted = true;
			this.cobPagerVorw.SortInteger = false;
			this.cobPagerVorw.TabIndex = 8;
			// 
			// cobFaxVorw
			// 
			this.cobFaxVorw.BackColor = System.Drawing.SystemColors.Window;
			this.cobFaxVorw.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobFaxVorw.Location = new System.Drawing.Point(96, 56);
			this.cobFaxVorw.Name = "cobFaxVorw";
			this.cobFaxVorw.Size = new System.Drawing.Size(86, 21);
			this.cobFaxVorw.TabIndex = 3;
			this.cobFaxVorw.Text = "";
			// 
			// cobHandyVorw
			// 
			this.cobHandyVorw.AllowEmpty = true;
			this.cobHandyVorw.BackColor = System.Drawing.SystemColors.Window;
			this.cobHandyVorw.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobHandyVorw.FragenObHinzufügen = true;
			this.cobHandyVorw.HinzufügenOhneFrage = false;
			this.cobHandyVorw.Location = new System.Drawing.Point(96, 88);
			this.cobHandyVorw.Name = "cobHandyVorw";
			this.cobHandyVorw.Size = new System.Drawing.Size(86, 23);
			this.cobHandyVorw.Sorted = true;
			this.cobHandyVorw.SortInteger = false;
			this.cobHandyVorw.TabIndex = 5;
			// 
			// cobVorw
			// 
			this.cobVorw.BackColor = System.Drawing.SystemColors.Window;
			this.cobVorw.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobVorw.Location = new System.Drawing.Point(96, 24);
			this.cobVorw.Name = "cobVorw";
			this.cobVorw.Size = new System.Drawing.Size(86, 21);
			this.cobVorw.TabIndex = 1;
			this.cobVorw.Text = "";
			// 
			// tbPager
			// 
			this.tbPager.BackColor = System.Drawing.SystemColors.Window;
			this.tbPager.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPager.Location = new System.Drawing.Point(496, 56);
			this.tbPager.Name = "tbPager";
			this.tbPager.Size = new System.Drawing.Size(96, 21);
			this.tbPager.TabIndex = 9;
			this.tbPager.Text = "123456789";
			// 
			// label49
			// 
			this.label49.Location = new System.Drawing.Point(344, 56);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(56, 16);
			this.label49.TabIndex = 0;
			this.label49.Text = "Pager";
			this.label49.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbHandy
			// 
			this.tbHandy.BackColor = System.Drawing.SystemColors.Window;
			this.tbHandy.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbHandy.Location = new System.Drawing.Point(184, 88);
			this.tbHandy.Name = "tbHandy";
			this.tbHandy.Size = new System.Drawing.Size(144, 21);
			this.tbHandy.TabIndex = 6;
			this.tbHandy.Text = "";
			// 
			// label52
			// 
			this.label52.Location = new System.Drawing.Point(10, 88);
			this.label52.Name = "label52";
			this.label52.Size = new System.Drawing.Size(62, 16);
			this.label52.TabIndex = 12;
			this.label52.Text = "Mobil";
			this.label52.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbFax
			// 
			this.tbFax.BackColor = System.Drawing.SystemColors.Window;
			this.tbFax.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFax.Location = new System.Drawing.Point(184, 56);
			this.tbFax.Name = "tbFax";
			this.tbFax.Size = new System.Drawing.Size(144, 21);
			this.tbFax.TabIndex = 4;
			this.tbFax.Text = "";
			// 
			// tbTel
			// 
			this.tbTel.BackColor = System.Drawing.SystemColors.Window;
			this.tbTel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTel.Location = new System.Drawing.Point(184, 24);
			this.tbTel.Name = "tbTel";
			this.tbTel.Size = new System.Drawing.Size(144, 21);
			this.tbTel.TabIndex = 2;
			this.tbTel.Text = "";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(10, 56);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(54, 16);
			this.label12.TabIndex = 9;
			this.label12.Text = "Fax";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label53
			// 
			this.label53.Location = new System.Drawing.Point(8, 24);
			this.label53.Name = "label53";
			this.label53.Size = new System.Drawing.Size(57, 16);
			this.label53.TabIndex = 11;
			this.label53.Text = "Telefon";
			this.label53.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// linkEmail
			// 
			this.linkEmail.LabelText = "E-Mail";
			this.linkEmail.Location = new System.Drawing.Point(344, 24);
			this.linkEmail.Name = "linkEmail";
			this.linkEmail.Protected = false;
			this.linkEmail.Size = new System.Drawing.Size(40, 16);
			this.linkEmail.TabIndex = 10;
			this.linkEmail.TextBox = null;
			// 
			// GroupBox
			// 
			this.GroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.GroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.ucBereich,
            this.laBereich,
            this.LieferantenPickerDummy,
            this.tbLieferantPersNr,
            this.label8,
            this.label6,
            this.cbPPS,
            this.tbLeiharbeiterNummer,
            this.tbMatchcode,
            this.passbild,
            this.cobPersonenGruppe,
            this.label18,
            this.cobFunktion,
            this.cobTitel,
            this.cobAnrede,
            this.tbVorname,
            this.tbNachname,
            this.label21,
            this.label47,
            this.label34,
            this.label4});
			this.GroupBox.ForeColor = System.Drawing.Color.Black;
			this.GroupBox.Location = new System.Drawing.Point(0, 0);
			this.GroupBox.Name = "GroupBox";
			this.GroupBox.Size = new System.Drawing.Size(604, 304);
			this.GroupBox.TabIndex = 0;
			this.GroupBox.TabStop = false;
			// 
			// ucBereich
			// 
			this.ucBereich.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucBereich.Location = new System.Drawing.Point(96, 152);
			this.ucBereich.Name = "ucBereich";
			this.ucBereich.Nummer = "";
			this.ucBereich.Protected = false;
			this.ucBereich.Size = new System.Drawing.Size(312, 21);
			this.ucBereich.TabIndex = 7;
			// 
			// laBereich
			// 
			this.laBereich.Location = new System.Drawing.Point(8, 152);
			this.laBereich.Name = "laBereich";
			this.laBereich.Size = new System.Drawing.Size(88, 32);
			this.laBereich.TabIndex = 14;
			this.laBereich.Text = "Bereich";
			// 
			// LieferantenPickerDummy
			// 
			this.LieferantenPickerDummy.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.LieferantenPickerDummy.Location = new System.Drawing.Point(96, 248);
			this.LieferantenPickerDummy.Name = "LieferantenPickerDummy";
			this.LieferantenPickerDummy.Nummer = "";
			this.LieferantenPickerDummy.Protected = false;
			this.LieferantenPickerDummy.Size = new System.Drawing.Size(316, 24);
			this.LieferantenPickerDummy.TabIndex = 12;
			this.LieferantenPickerDummy.TabStop = false;
			// 
			// tbLieferantPersNr
			// 
			this.tbLieferantPersNr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbLieferantPersNr.BackColor = System.Drawing.SystemColors.Window;
			this.tbLieferantPersNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLieferantPersNr.Location = new System.Drawing.Point(540, 248);
			this.tbLieferantPersNr.MaxLength = 11;
			this.tbLieferantPersNr.Name = "tbLieferantPersNr";
			this.tbLieferantPersNr.Size = new System.Drawing.Size(48, 21);
			this.tbLieferantPersNr.TabIndex = 11;
			// 
			// label8
			// 
			this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label8.Location = new System.Drawing.Point(428, 242);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(104, 32);
			this.label8.TabIndex = 13;
			this.label8.Text = "Personal-Nr. des Arbeitgebers";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 248);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 24);
			this.label6.TabIndex = 11;
			this.label6.Text = "Arbeitgeber";
			// 
			// cbPPS
			// 
			this.cbPPS.Location = new System.Drawing.Point(96, 272);
			this.cbPPS.Name = "cbPPS";
			this.cbPPS.Size = new System.Drawing.Size(416, 24);
			this.cbPPS.TabIndex = 13;
			this.cbPPS.Text = "Diese(n) Fremdleiharbeiter(in) auch als Arbeitskraft in der PPS anlegen";
			this.cbPPS.CheckedChanged += new System.EventHandler(this.cbPPS_CheckedChanged);
			// 
			// tbLeiharbeiterNummer
			// 
			this.tbLeiharbeiterNummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbLeiharbeiterNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLeiharbeiterNummer.Location = new System.Drawing.Point(96, 24);
			this.tbLeiharbeiterNummer.MaxLength = 11;
			this.tbLeiharbeiterNummer.Name = "tbLeiharbeiterNummer";
			this.tbLeiharbeiterNummer.Size = new System.Drawing.Size(112, 21);
			this.tbLeiharbeiterNummer.TabIndex = 1;
			// 
			// tbMatchcode
			// 
			this.tbMatchcode.BackColor = System.Drawing.SystemColors.Window;
			this.tbMatchcode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMatchcode.Location = new System.Drawing.Point(288, 24);
			this.tbMatchcode.Name = "tbMatchcode";
			this.tbMatchcode.Size = new System.Drawing.Size(124, 21);
			this.tbMatchcode.TabIndex = 2;
			this.tbMatchcode.Text = "";
			// 
			// passbild
			// 
			this.passbild.BackColor = System.Drawing.SystemColors.Window;
			this.passbild.Cursor = System.Windows.Forms.Cursors.Hand;
			this.passbild.ForeColor = System.Drawing.SystemColors.ControlText;
			this.passbild.ImageData = null;
			this.passbild.Location = new System.Drawing.Point(432, 29);
			this.passbild.Name = "passbild";
			this.passbild.Protected = false;
			this.passbild.Size = new System.Drawing.Size(160, 200);
			this.passbild.TabIndex = 0;
			this.passbild.TabStop = false;
			this.passbild.Title = "Bild";
			// 
			// cobPersonenGruppe
			// 
			this.cobPersonenGruppe.AllowEmpty = true;
			this.cobPersonenGruppe.BackColor = System.Drawing.SystemColors.Window;
			this.cobPersonenGruppe.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobPersonenGruppe.FragenObHinzufügen = true;
			this.cobPersonenGruppe.HinzufügenOhneFrage = false;
			this.cobPersonenGruppe.Location = new System.Drawing.Point(96, 216);
			this.cobPersonenGruppe.Name = "cobPersonenGruppe";
			this.cobPersonenGruppe.Size = new System.Drawing.Size(316, 23);
			this.cobPersonenGruppe.Sorted = true;
			this.cobPersonenGruppe.SortInteger = false;
			this.cobPersonenGruppe.TabIndex = 10;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 216);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(57, 24);
			this.label18.TabIndex = 0;
			this.label18.Text = "Gruppe";
			// 
			// cobFunktion
			// 
			this.cobFunktion.AllowEmpty = true;
			this.cobFunktion.BackColor = System.Drawing.SystemColors.Window;
			this.cobFunktion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobFunktion.FragenObHinzufügen = true;
			this.cobFunktion.HinzufügenOhneFrage = false;
			this.cobFunktion.Location = new System.Drawing.Point(96, 184);
			this.cobFunktion.Name = "cobFunktion";
			this.cobFunktion.Size = new System.Drawing.Size(316, 23);
			this.cobFunktion.Sorted = true;
			this.cobFunktion.SortInteger = false;
			this.cobFunktion.TabIndex = 9;
			// 
			// cobTitel
			// 
			this.cobTitel.AllowEmpty = true;
			this.cobTitel.BackColor = System.Drawing.SystemColors.Window;
			this.cobTitel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobTitel.FragenObHinzufügen = true;
			this.cobTitel.HinzufügenOhneFrage = false;
			this.cobTitel.Location = new System.Drawing.Point(288, 56);
			this.cobTitel.Name = "cobTitel";
			this.cobTitel.Size = new System.Drawing.Size(124, 23);
			this.cobTitel.Sorted = true;
			this.cobTitel.SortInteger = false;
			this.cobTitel.TabIndex = 4;
			// 
			// cobAnrede
			// 
			this.cobAnrede.AllowEmpty = true;
			this.cobAnrede.BackColor = System.Drawing.SystemColors.Window;
			this.cobAnrede.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobAnrede.FragenObHinzufügen = true;
			this.cobAnrede.HinzufügenOhneFrage = false;
			this.cobAnrede.Location = new System.Drawing.Point(96, 56);
			this.cobAnrede.Name = "cobAnrede";
			this.cobAnrede.Size = new System.Drawing.Size(112, 23);
			this.cobAnrede.Sorted = true;
			this.cobAnrede.SortInteger = false;
			this.cobAnrede.TabIndex = 3;
			// 
			// tbVorname
			// 
			this.tbVorname.BackColor = System.Drawing.SystemColors.Window;
			this.tbVorname.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVorname.Location = new System.Drawing.Point(96, 120);
			this.tbVorname.Name = "tbVorname";
			this.tbVorname.Size = new System.Drawing.Size(316, 21);
			this.tbVorname.TabIndex = 6;
			this.tbVorname.Text = "";
			// 
			// tbNachname
			// 
			this.tbNachname.BackColor = System.Drawing.SystemColors.Window;
			this.tbNachname.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNachname.Location = new System.Drawing.Point(96, 88);
			this.tbNachname.Name = "tbNachname";
			this.tbNachname.Size = new System.Drawing.Size(316, 21);
			this.tbNachname.TabIndex = 5;
			this.tbNachname.Text = "";
			// 
			// label21
			// 
			this.label21.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label21.Location = new System.Drawing.Point(8, 56);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(46, 24);
			this.label21.TabIndex = 0;
			this.label21.Text = "Anrede";
			// 
			// label47
			// 
			this.label47.Location = new System.Drawing.Point(216, 56);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(48, 24);
			this.label47.TabIndex = 7;
			this.label47.Text = "Titel";
			// 
			// label34
			// 
			this.label34.BackColor = System.Drawing.SystemColors.Control;
			this.label34.Location = new System.Drawing.Point(216, 24);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(72, 18);
			this.label34.TabIndex = 5;
			this.label34.Text = "Matchcode";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 184);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(58, 24);
			this.label4.TabIndex = 4;
			this.label4.Text = "Funktion";
			// 
			// tabPageZeiterfassung
			// 
			this.tabPageZeiterfassung.BackColor = System.Drawing.SystemColors.Control;
			this.tabPageZeiterfassung.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.QualiGroupBox,
            this.splPersonalQualifTermine,
            this.PlanungGroupBox,
            this.groupBox1,
            this.grpSchicht});
			this.tabPageZeiterfassung.Location = new System.Drawing.Point(4, 24);
			this.tabPageZeiterfassung.Name = "tabPageZeiterfassung";
			this.tabPageZeiterfassung.Size = new System.Drawing.Size(604, 596);
			this.tabPageZeiterfassung.TabIndex = 3;
			this.tabPageZeiterfassung.Text = "Planung";
			// 
			// QualiGroupBox
			// 
			this.QualiGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lvQualifikation});
			this.QualiGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.QualiGroupBox.ForeColor = System.Drawing.Color.Black;
			this.QualiGroupBox.Location = new System.Drawing.Point(0, 296);
			this.QualiGroupBox.Name = "QualiGroupBox";
			this.QualiGroupBox.Size = new System.Drawing.Size(604, 300);
			this.QualiGroupBox.TabIndex = 15;
			this.QualiGroupBox.TabStop = false;
			this.QualiGroupBox.Text = " Qualifikationen";
			// 
			// lvQualifikation
			// 
			this.lvQualifikation.AllowColumnReorder = true;
			this.lvQualifikation.BackColor = System.Drawing.SystemColors.Window;
			this.lvQualifikation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chQualifikationsart,
            this.chQualifikationstyp,
            this.chBez,
            this.chAbschluss,
            this.chVon,
            this.chBis,
            this.chDauer,
            this.chBewertung,
            this.chBemerkung});
			this.lvQualifikation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvQualifikation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvQualifikation.FullRowSelect = true;
			this.lvQualifikation.GridLines = true;
			this.lvQualifikation.HideSelection = false;
			this.lvQualifikation.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeiten;
			this.lvQualifikation.Location = new System.Drawing.Point(3, 17);
			this.lvQualifikation.MultiSelect = true;
			this.lvQualifikation.Name = "lvQualifikation";
			this.lvQualifikation.Protected = false;
			this.lvQualifikation.Size = new System.Drawing.Size(598, 280);
			this.lvQualifikation.TabIndex = 0;
			this.lvQualifikation.View = System.Windows.Forms.View.Details;
			this.lvQualifikation.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvQualifikation_ItemLöschen);
			this.lvQualifikation.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvQualifikation_ItemBearbeiten);
			this.lvQualifikation.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvQualifikation_ItemHinzufügen);
			// 
			// chQualifikationsart
			// 
			this.chQualifikationsart.Text = "Qualifikationsart";
			this.chQualifikationsart.Width = 105;
			// 
			// chQualifikationstyp
			// 
			this.chQualifikationstyp.Text = "Qualifikationstyp";
			this.chQualifikationstyp.Width = 105;
			// 
			// chBez
			// 
			this.chBez.Text = "Bezeichnung";
			this.chBez.Width = 100;
			// 
			// chAbschluss
			// 
			this.chAbschluss.Text = "Abschluss";
			this.chAbschluss.Width = 100;
			// 
			// chVon
			// 
			this.chVon.Text = "Von";
			this.chVon.Width = 85;
			// 
			// chBis
			// 
			this.chBis.Text = "Bis";
			this.chBis.Width = 85;
			// 
			// chDauer
			// 
			this.chDauer.Text = "Dauer";
			this.chDauer.Width = 100;
			// 
			// chBewertung
			// 
			this.chBewertung.Text = "Bewertung";
			this.chBewertung.Width = 100;
			// 
			// chBemerkung
			// 
			this.chBemerkung.Text = "Bemerkung";
			this.chBemerkung.Width = 100;
			// 
			// splPersonalQualifTermine
			// 
			this.splPersonalQualifTermine.Dock = System.Windows.Forms.DockStyle.Top;
			this.splPersonalQualifTermine.Location = new System.Drawing.Point(0, 280);
			this.splPersonalQualifTermine.MinExtra = 50;
			this.splPersonalQualifTermine.MinSize = 50;
			this.splPersonalQualifTermine.Name = "splPersonalQualifTermine";
			this.splPersonalQualifTermine.Size = new System.Drawing.Size(604, 16);
			this.splPersonalQualifTermine.TabIndex = 14;
			this.splPersonalQualifTermine.TabStop = false;
			// 
			// PlanungGroupBox
			// 
			this.PlanungGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lvSchichtModell});
			this.PlanungGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.PlanungGroupBox.ForeColor = System.Drawing.Color.Black;
			this.PlanungGroupBox.Location = new System.Drawing.Point(0, 56);
			this.PlanungGroupBox.Name = "PlanungGroupBox";
			this.PlanungGroupBox.Size = new System.Drawing.Size(604, 224);
			this.PlanungGroupBox.TabIndex = 2;
			this.PlanungGroupBox.TabStop = false;
			this.PlanungGroupBox.Text = "Detaillierte Zeitplanung";
			// 
			// lvSchichtModell
			// 
			this.lvSchichtModell.AllowColumnReorder = true;
			this.lvSchichtModell.BackColor = System.Drawing.SystemColors.Window;
			this.lvSchichtModell.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPos,
            this.chSchichtmodellNr,
            this.chName,
            this.chDVon,
            this.chDBis,
            this.chAnfangsschicht,
            this.chArbeitsplatz});
			this.lvSchichtModell.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvSchichtModell.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvSchichtModell.FullRowSelect = true;
			this.lvSchichtModell.GridLines = true;
			this.lvSchichtModell.HideSelection = false;
			this.lvSchichtModell.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeiten;
			this.lvSchichtModell.Location = new System.Drawing.Point(3, 17);
			this.lvSchichtModell.MultiSelect = true;
			this.lvSchichtModell.Name = "lvSchichtModell";
			this.lvSchichtModell.Protected = false;
			this.lvSchichtModell.Size = new System.Drawing.Size(598, 204);
			this.lvSchichtModell.TabIndex = 1;
			this.lvSchichtModell.View = System.Windows.Forms.View.Details;
			this.lvSchichtModell.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvSchichtModell_ItemLöschen);
			this.lvSchichtModell.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvSchichtModell_ItemBearbeiten);
			this.lvSchichtModell.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvSchichtModell_ItemHinzufügen);
			this.lvSchichtModell.SelectedIndexChanged += new System.EventHandler(this.lvSchichtModell_SelectedIndexChanged);
			// 
			// chPos
			// 
			this.chPos.Text = "Pos.";
			this.chPos.Width = 43;
			// 
			// chSchichtmodellNr
			// 
			this.chSchichtmodellNr.Text = "Nr.";
			this.chSchichtmodellNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chSchichtmodellNr.Width = 47;
			// 
			// chName
			// 
			this.chName.Text = "Schichtmodell";
			this.chName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chName.Width = 150;
			// 
			// chDVon
			// 
			this.chDVon.Text = "ab Datum";
			this.chDVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chDVon.Width = 104;
			// 
			// chDBis
			// 
			this.chDBis.Text = "bis Datum";
			this.chDBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chDBis.Width = 100;
			// 
			// chAnfangsschicht
			// 
			this.chAnfangsschicht.Text = "Anfangsschicht";
			this.chAnfangsschicht.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chAnfangsschicht.Width = 120;
			// 
			// chArbeitsplatz
			// 
			this.chArbeitsplatz.Text = "Arbeitsplatz";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tbÜberstunden,
            this.label7});
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(604, 56);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Zeitkonto";
			// 
			// tbÜberstunden
			// 
			this.tbÜberstunden.BackColor = System.Drawing.SystemColors.Window;
			this.tbÜberstunden.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbÜberstunden.Location = new System.Drawing.Point(152, 24);
			this.tbÜberstunden.MaxValue = new System.Decimal(new int[] {
			1316134902,
			2328,
			0,
			65536});
			this.tbÜberstunden.MinValue = new System.Decimal(new int[] {
			1316134902,
			2328,
			0,
			-2147418112});
			this.tbÜberstunden.Name = "tbÜberstunden";
			this.tbÜberstunden.Size = new System.Drawing.Size(56, 21);
			this.tbÜberstunden.TabIndex = 1;
			this.tbÜberstunden.Value = new System.Decimal(new int[] {
			0,
			0,
			0,
			0});
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(144, 24);
			this.label7.TabIndex = 0;
			this.label7.Text = "Maximale Überstunden";
			// 
			// grpSchicht
			// 
			this.grpSchicht.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpSchicht.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.laKeinAufbau,
            this.cobSchichtArt,
            this.label37,
            this.ucSM,
            this.label43});
			this.grpSchicht.Location = new System.Drawing.Point(0, -56);
			this.grpSchicht.Name = "grpSchicht";
			this.grpSchicht.Size = new System.Drawing.Size(604, 104);
			this.grpSchicht.TabIndex = 0;
			this.grpSchicht.TabStop = false;
			this.grpSchicht.Text = "Schicht";
			this.grpSchicht.Visible = false;
			// 
			// laKeinAufbau
			// 
			this.laKeinAufbau.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.laKeinAufbau.BackColor = System.Drawing.SystemColors.Info;
			this.laKeinAufbau.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laKeinAufbau.ForeColor = System.Drawing.Color.Red;
			this.laKeinAufbau.Location = new System.Drawing.Point(204, 38);
			this.laKeinAufbau.Name = "laKeinAufbau";
			this.laKeinAufbau.Size = new System.Drawing.Size(304, 16);
			this.laKeinAufbau.TabIndex = 70;
			this.laKeinAufbau.Text = "Für dieses Schichtmodell existieren keine Datensätze!";
			this.laKeinAufbau.Visible = false;
			// 
			// cobSchichtArt
			// 
			this.cobSchichtArt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cobSchichtArt.ItemHeight = 15;
			this.cobSchichtArt.Location = new System.Drawing.Point(96, 24);
			this.cobSchichtArt.Name = "cobSchichtArt";
			this.cobSchichtArt.Size = new System.Drawing.Size(96, 23);
			this.cobSchichtArt.TabIndex = 2;
			// 
			// label37
			// 
			this.label37.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label37.Location = new System.Drawing.Point(8, 48);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(72, 32);
			this.label37.TabIndex = 68;
			this.label37.Text = "Mit welcher Schicht";
			// 
			// ucSM
			// 
			this.ucSM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.ucSM.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucSM.Location = new System.Drawing.Point(96, 71);
			this.ucSM.Name = "ucSM";
			this.ucSM.Nummer = "";
			this.ucSM.Protected = false;
			this.ucSM.Size = new System.Drawing.Size(492, 22);
			this.ucSM.TabIndex = 1;
			this.ucSM.ContentChanged += new System.EventHandler(this.ucSM_ContentChanged);
			// 
			// label43
			// 
			this.label43.Location = new System.Drawing.Point(8, 24);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(88, 23);
			this.label43.TabIndex = 65;
			this.label43.Text = "Schichtmodell";
			// 
			// tabPageFakturadaten
			// 
			this.tabPageFakturadaten.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.AusleiheGroupBox,
            this.grpKLRechnung,
            this.grpLohndaten});
			this.tabPageFakturadaten.Location = new System.Drawing.Point(4, 24);
			this.tabPageFakturadaten.Name = "tabPageFakturadaten";
			this.tabPageFakturadaten.Size = new System.Drawing.Size(604, 596);
			this.tabPageFakturadaten.TabIndex = 4;
			this.tabPageFakturadaten.Text = "Faktura";
			// 
			// AusleiheGroupBox
			// 
			this.AusleiheGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.AusleiheGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lvAusleihe});
			this.AusleiheGroupBox.ForeColor = System.Drawing.Color.Black;
			this.AusleiheGroupBox.Location = new System.Drawing.Point(0, 220);
			this.AusleiheGroupBox.Name = "AusleiheGroupBox";
			this.AusleiheGroupBox.Size = new System.Drawing.Size(604, 408);
			this.AusleiheGroupBox.TabIndex = 8;
			this.AusleiheGroupBox.TabStop = false;
			this.AusleiheGroupBox.Text = "Ausleihe";
			// 
			// lvAusleihe
			// 
			this.lvAusleihe.AllowColumnReorder = true;
			this.lvAusleihe.BackColor = System.Drawing.SystemColors.Window;
			this.lvAusleihe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBezeichnung,
            this.chAusleihdatum,
            this.chRückgabefrist,
            this.chGesamtmenge,
            this.chAusgebucht,
            this.chRestmenge,
            this.chBemerkungen,
            this.chRückgabedatum});
			this.lvAusleihe.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvAusleihe.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvAusleihe.FullRowSelect = true;
			this.lvAusleihe.GridLines = true;
			this.lvAusleihe.HideSelection = false;
			this.lvAusleihe.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeiten;
			this.lvAusleihe.Location = new System.Drawing.Point(3, 17);
			this.lvAusleihe.MultiSelect = true;
			this.lvAusleihe.Name = "lvAusleihe";
			this.lvAusleihe.Protected = false;
			this.lvAusleihe.Size = new System.Drawing.Size(598, 388);
			this.lvAusleihe.TabIndex = 0;
			this.lvAusleihe.View = System.Windows.Forms.View.Details;
			this.lvAusleihe.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvAusleihe_ItemBearbeiten);
			this.lvAusleihe.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvAusleihe_ItemHinzufügen);
			this.lvAusleihe.SelectedIndexChanged += new System.EventHandler(this.AusleiheListView_SelectedIndexChanged);
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 85;
			// 
			// chAusleihdatum
			// 
			this.chAusleihdatum.Text = "Ausleihdatum";
			this.chAusleihdatum.Width = 90;
			// 
			// chRückgabefrist
			// 
			this.chRückgabefrist.Text = "Rückgabetermin";
			this.chRückgabefrist.Width = 90;
			// 
			// chGesamtmenge
			// 
			this.chGesamtmenge.Text = "Gesamtmenge";
			this.chGesamtmenge.Width = 80;
			// 
			// chAusgebucht
			// 
			this.chAusgebucht.Text = "Ausgebucht";
			this.chAusgebucht.Width = 80;
			// 
			// chRestmenge
			// 
			this.chRestmenge.Text = "Restmenge";
			this.chRestmenge.Width = 80;
			// 
			// chBemerkungen
			// 
			this.chBemerkungen.Text = "Bemerkungen";
			this.chBemerkungen.Width = 100;
			// 
			// chRückgabedatum
			// 
			this.chRückgabedatum.Text = "Rückgabedatum";
			this.chRückgabedatum.Width = 85;
			// 
			// grpKLRechnung
			// 
			this.grpKLRechnung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.grpKLRechnung.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.ucKtrPicker,
            this.ucKstPicker,
            this.label36,
            this.label35});
			this.grpKLRechnung.Location = new System.Drawing.Point(0, 0);
			this.grpKLRechnung.Name = "grpKLRechnung";
			this.grpKLRechnung.Size = new System.Drawing.Size(604, 88);
			this.grpKLRechnung.TabIndex = 3;
			this.grpKLRechnung.TabStop = false;
			this.grpKLRechnung.Text = "Kosten-Leistungsrechnung";
			// 
			// ucKtrPicker
			// 
			this.ucKtrPicker.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucKtrPicker.KSTNummer = "";
			this.ucKtrPicker.KSTValidieren = true;
			this.ucKtrPicker.Location = new System.Drawing.Point(120, 56);
			this.ucKtrPicker.Name = "ucKtrPicker";
			this.ucKtrPicker.Nummer = "";
			this.ucKtrPicker.Protected = false;
			this.ucKtrPicker.Size = new System.Drawing.Size(288, 24);
			this.ucKtrPicker.TabIndex = 2;
			this.ucKtrPicker.TextBoxVisible = false;
			this.ucKtrPicker.Typ = null;
			this.ucKtrPicker.user = null;
			// 
			// ucKstPicker
			// 
			this.ucKstPicker.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucKstPicker.KSTNummer = "";
			this.ucKstPicker.KSTValidieren = true;
			this.ucKstPicker.Location = new System.Drawing.Point(120, 24);
			this.ucKstPicker.Name = "ucKstPicker";
			this.ucKstPicker.Nummer = "";
			this.ucKstPicker.Protected = false;
			this.ucKstPicker.Size = new System.Drawing.Size(288, 24);
			this.ucKstPicker.TabIndex = 1;
			this.ucKstPicker.TextBoxVisible = false;
			this.ucKstPicker.Typ = null;
			this.ucKstPicker.user = null;
			// 
			// label36
			// 
			this.label36.Location = new System.Drawing.Point(16, 56);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(80, 16);
			this.label36.TabIndex = 2;
			this.label36.Text = "Kostenträger";
			// 
			// label35
			// 
			this.label35.Location = new System.Drawing.Point(16, 24);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(72, 16);
			this.label35.TabIndex = 1;
			this.label35.Text = "Kostenstelle";
			// 
			// grpLohndaten
			// 
			this.grpLohndaten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.grpLohndaten.BackColor = System.Drawing.SystemColors.ControlLight;
			this.grpLohndaten.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tbKostensatz,
            this.tbLohnkosten_min,
            this.cobKostenPro,
            this.label16,
            this.label13,
            this.label10,
            this.label57,
            this.label98,
            this.label99,
            this.tbSozialversicherungsnummer});
			this.grpLohndaten.Location = new System.Drawing.Point(0, 88);
			this.grpLohndaten.Name = "grpLohndaten";
			this.grpLohndaten.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.grpLohndaten.Size = new System.Drawing.Size(604, 132);
			this.grpLohndaten.TabIndex = 1;
			this.grpLohndaten.TabStop = false;
			this.grpLohndaten.Text = "Lohndaten";
			// 
			// tbKostensatz
			// 
			this.tbKostensatz.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostensatz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostensatz.Location = new System.Drawing.Point(120, 56);
			this.tbKostensatz.MaxValue = new System.Decimal(new int[] {
			1316134902,
			2328,
			0,
			65536});
			this.tbKostensatz.MinValue = new System.Decimal(new int[] {
			1316134902,
			2328,
			0,
			-2147418112});
			this.tbKostensatz.Name = "tbKostensatz";
			this.tbKostensatz.Size = new System.Drawing.Size(96, 21);
			this.tbKostensatz.TabIndex = 2;
			this.tbKostensatz.Value = new System.Decimal(new int[] {
			0,
			0,
			0,
			0});
			this.tbKostensatz.Validated += new System.EventHandler(this.tbKostensatz_Validated);
			// 
			// tbLohnkosten_min
			// 
			this.tbLohnkosten_min.BackColor = System.Drawing.SystemColors.Window;
			this.tbLohnkosten_min.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLohnkosten_min.Location = new System.Drawing.Point(120, 92);
			this.tbLohnkosten_min.MaxValue = new System.Decimal(new int[] {
			1316134902,
			2328,
			0,
			65536});
			this.tbLohnkosten_min.MinValue = new System.Decimal(new int[] {
			1316134902,
			2328,
			0,
			-2147418112});
			this.tbLohnkosten_min.Name = "tbLohnkosten_min";
			this.tbLohnkosten_min.Size = new System.Drawing.Size(96, 21);
			this.tbLohnkosten_min.TabIndex = 3;
			this.tbLohnkosten_min.Value = new System.Decimal(new int[] {
			0,
			0,
			0,
			0});
			this.tbLohnkosten_min.Validated += new System.EventHandler(this.tbLohnkosten_min_Validated);
			// 
			// cobKostenPro
			// 
			this.cobKostenPro.Location = new System.Drawing.Point(312, 56);
			this.cobKostenPro.Name = "cobKostenPro";
			this.cobKostenPro.Size = new System.Drawing.Size(96, 23);
			this.cobKostenPro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobKostenPro.TabIndex = 4;
			this.cobKostenPro.Visible = false;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(280, 56);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(24, 16);
			this.label16.TabIndex = 14;
			this.label16.Text = "";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(216, 56);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(16, 24);
			this.label13.TabIndex = 13;
			this.label13.Text = "€";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label98
			// 
			this.label98.Location = new System.Drawing.Point(216, 56);
			this.label98.Name = "label98";
			this.label98.Size = new System.Drawing.Size(16, 92);
			this.label98.TabIndex = 29;
			this.label98.Text = "€";
			this.label98.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(16, 56);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(72, 16);
			this.label10.TabIndex = 12;
			this.label10.Text = "Kostensatz / Std";
			// 
			// label99
			// 
			this.label99.Location = new System.Drawing.Point(16, 92);
			this.label99.Name = "label99";
			this.label99.Size = new System.Drawing.Size(72, 16);
			this.label99.TabIndex = 30;
			this.label99.Text = "Kostensatz / min";
			// 
			// label57
			// 
			this.label57.Location = new System.Drawing.Point(16, 24);
			this.label57.Name = "label57";
			this.label57.Size = new System.Drawing.Size(88, 18);
			this.label57.TabIndex = 3;
			this.label57.Text = "Sozialvers. Nr.";
			// 
			// tbSozialversicherungsnummer
			// 
			this.tbSozialversicherungsnummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbSozialversicherungsnummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSozialversicherungsnummer.Location = new System.Drawing.Point(120, 24);
			this.tbSozialversicherungsnummer.Name = "tbSozialversicherungsnummer";
			this.tbSozialversicherungsnummer.Size = new System.Drawing.Size(288, 21);
			this.tbSozialversicherungsnummer.TabIndex = 1;
			this.tbSozialversicherungsnummer.Text = "";
			// 
			// tabPageKontakte
			// 
			this.tabPageKontakte.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.fgbKontakte,
            this.splPersonalTermineKontakte,
            this.fgbTermine});
			this.tabPageKontakte.Location = new System.Drawing.Point(4, 24);
			this.tabPageKontakte.Name = "tabPageKontakte";
			this.tabPageKontakte.Size = new System.Drawing.Size(604, 596);
			this.tabPageKontakte.TabIndex = 5;
			this.tabPageKontakte.Text = "Kontakte";
			// 
			// fgbKontakte
			// 
			this.fgbKontakte.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.ucKontakteDummy,
            this.ucKontakte});
			this.fgbKontakte.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgbKontakte.ForeColor = System.Drawing.Color.Black;
			this.fgbKontakte.Location = new System.Drawing.Point(0, 196);
			this.fgbKontakte.Name = "fgbKontakte";
			this.fgbKontakte.Size = new System.Drawing.Size(604, 400);
			this.fgbKontakte.TabIndex = 16;
			this.fgbKontakte.TabStop = false;
			this.fgbKontakte.Text = "Kontakte";
			// 
			// ucKontakteDummy
			// 
			this.ucKontakteDummy.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKontakteDummy.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucKontakteDummy.ForeColor = System.Drawing.Color.Black;
			this.ucKontakteDummy.Location = new System.Drawing.Point(3, 17);
			this.ucKontakteDummy.Name = "ucKontakteDummy";
			this.ucKontakteDummy.Size = new System.Drawing.Size(598, 380);
			this.ucKontakteDummy.TabIndex = 2;
			// 
			// ucKontakte
			// 
			this.ucKontakte.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKontakte.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucKontakte.ForeColor = System.Drawing.Color.Black;
			this.ucKontakte.Location = new System.Drawing.Point(3, 17);
			this.ucKontakte.Name = "ucKontakte";
			this.ucKontakte.Size = new System.Drawing.Size(598, 380);
			this.ucKontakte.TabIndex = 1;
			// 
			// splPersonalTermineKontakte
			// 
			this.splPersonalTermineKontakte.Dock = System.Windows.Forms.DockStyle.Top;
			this.splPersonalTermineKontakte.Location = new System.Drawing.Point(0, 184);
			this.splPersonalTermineKontakte.MinExtra = 50;
			this.splPersonalTermineKontakte.MinSize = 50;
			this.splPersonalTermineKontakte.Name = "splPersonalTermineKontakte";
			this.splPersonalTermineKontakte.Size = new System.Drawing.Size(604, 12);
			this.splPersonalTermineKontakte.TabIndex = 15;
			this.splPersonalTermineKontakte.TabStop = false;
			// 
			// fgbTermine
			// 
			this.fgbTermine.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.ucTermineDummy,
            this.ucTermine});
			this.fgbTermine.Dock = System.Windows.Forms.DockStyle.Top;
			this.fgbTermine.ForeColor = System.Drawing.Color.Black;
			this.fgbTermine.Location = new System.Drawing.Point(0, 0);
			this.fgbTermine.Name = "fgbTermine";
			this.fgbTermine.Size = new System.Drawing.Size(604, 184);
			this.fgbTermine.TabIndex = 13;
			this.fgbTermine.TabStop = false;
			this.fgbTermine.Text = "Termine";
			// 
			// ucTermineDummy
			// 
			this.ucTermineDummy.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucTermineDummy.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucTermineDummy.Location = new System.Drawing.Point(3, 17);
			this.ucTermineDummy.Name = "ucTermineDummy";
			this.ucTermineDummy.Size = new System.Drawing.Size(598, 164);
			this.ucTermineDummy.TabIndex = 3;
			// 
			// ucTermine
			// 
			this.ucTermine.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucTermine.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucTermine.Location = new System.Drawing.Point(3, 17);
			this.ucTermine.Name = "ucTermine";
			this.ucTermine.Size = new System.Drawing.Size(598, 164);
			this.ucTermine.TabIndex = 2;
			// 
			// tabPageVertrauliches
			// 
			this.tabPageVertrauliches.BackColor = System.Drawing.SystemColors.Control;
			this.tabPageVertrauliches.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.groupBox2,
            this.GroupBox4,
            this.PersönlichesGroupBox});
			this.tabPageVertrauliches.Location = new System.Drawing.Point(4, 24);
			this.tabPageVertrauliches.Name = "tabPageVertrauliches";
			this.tabPageVertrauliches.Size = new System.Drawing.Size(604, 596);
			this.tabPageVertrauliches.TabIndex = 7;
			this.tabPageVertrauliches.Text = "Vertrauliches";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tbPrivPager,
            this.label1,
            this.cobPrivFaxVorw,
            this.cobPrivHandyVorw,
            this.cobPrivVorw,
            this.label51,
            this.tbPrivFax,
            this.tbPrivHandy,
            this.tbPrivTel,
            this.label11,
            this.label9,
            this.linkWeb,
            this.tbWeb,
            this.tbPrivEmail,
            this.cobPrivPagerVorw,
            this.linkEmailPriv});
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 224);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(604, 372);
			this.groupBox2.TabIndex = 64;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Kontaktdaten";
			// 
			// tbPrivPager
			// 
			this.tbPrivPager.BackColor = System.Drawing.SystemColors.Window;
			this.tbPrivPager.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPrivPager.Location = new System.Drawing.Point(472, 88);
			this.tbPrivPager.Name = "tbPrivPager";
			this.tbPrivPager.Size = new System.Drawing.Size(112, 21);
			this.tbPrivPager.TabIndex = 10;
			this.tbPrivPager.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(336, 88);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(52, 17);
			this.label1.TabIndex = 30;
			this.label1.Text = "Pager";
			// 
			// cobPrivFaxVorw
			// 
			this.cobPrivFaxVorw.BackColor = System.Drawing.SystemColors.Window;
			this.cobPrivFaxVorw.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobPrivFaxVorw.Location = new System.Drawing.Point(96, 88);
			this.cobPrivFaxVorw.Name = "cobPrivFaxVorw";
			this.cobPrivFaxVorw.Size = new System.Drawing.Size(80, 21);
			this.cobPrivFaxVorw.TabIndex = 5;
			this.cobPrivFaxVorw.Text = "";
			// 
			// cobPrivHandyVorw
			// 
			this.cobPrivHandyVorw.AllowEmpty = true;
			this.cobPrivHandyVorw.BackColor = System.Drawing.SystemColors.Window;
			this.cobPrivHandyVorw.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobPrivHandyVorw.FragenObHinzufügen = true;
			this.cobPrivHandyVorw.HinzufügenOhneFrage = false;
			this.cobPrivHandyVorw.Location = new System.Drawing.Point(96, 56);
			this.cobPrivHandyVorw.Name = "cobPrivHandyVorw";
			this.cobPrivHandyVorw.Size = new System.Drawing.Size(80, 23);
			this.cobPrivHandyVorw.Sorted = true;
			this.cobPrivHandyVorw.SortInteger = false;
			this.cobPrivHandyVorw.TabIndex = 3;
			// 
			// cobPrivVorw
			// 
			this.cobPrivVorw.BackColor = System.Drawing.SystemColors.Window;
			this.cobPrivVorw.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobPrivVorw.Location = new System.Drawing.Point(96, 24);
			this.cobPrivVorw.Name = "cobPrivVorw";
			this.cobPrivVorw.Size = new System.Drawing.Size(80, 21);
			this.cobPrivVorw.TabIndex = 1;
			this.cobPrivVorw.Text = "";
			// 
			// label51
			// 
			this.label51.Location = new System.Drawing.Point(8, 88);
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size(70, 16);
			this.label51.TabIndex = 20;
			this.label51.Text = "Fax";
			// 
			// tbPrivFax
			// 
			this.tbPrivFax.BackColor = System.Drawing.SystemColors.Window;
			this.tbPrivFax.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPrivFax.Location = new System.Drawing.Point(176, 88);
			this.tbPrivFax.Name = "tbPrivFax";
			this.tbPrivFax.Size = new System.Drawing.Size(144, 21);
			this.tbPrivFax.TabIndex = 6;
			this.tbPrivFax.Text = "";
			// 
			// tbPrivHandy
			// 
			this.tbPrivHandy.BackColor = System.Drawing.SystemColors.Window;
			this.tbPrivHandy.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPrivHandy.Location = new System.Drawing.Point(176, 56);
			this.tbPrivHandy.Name = "tbPrivHandy";
			this.tbPrivHandy.Size = new System.Drawing.Size(144, 21);
			this.tbPrivHandy.TabIndex = 4;
			this.tbPrivHandy.Text = "";
			// 
			// tbPrivTel
			// 
			this.tbPrivTel.BackColor = System.Drawing.SystemColors.Window;
			this.tbPrivTel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPrivTel.Location = new System.Drawing.Point(176, 24);
			this.tbPrivTel.Name = "tbPrivTel";
			this.tbPrivTel.Size = new System.Drawing.Size(144, 21);
			this.tbPrivTel.TabIndex = 2;
			this.tbPrivTel.Text = "";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 56);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(62, 16);
			this.label11.TabIndex = 17;
			this.label11.Text = "Mobil";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 24);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(70, 16);
			this.label9.TabIndex = 16;
			this.label9.Text = "Telefon";
			// 
			// linkWeb
			// 
			this.linkWeb.LabelText = "Web";
			this.linkWeb.Location = new System.Drawing.Point(336, 56);
			this.linkWeb.Name = "linkWeb";
			this.linkWeb.Protected = false;
			this.linkWeb.Size = new System.Drawing.Size(56, 21);
			this.linkWeb.TabIndex = 14;
			this.linkWeb.TextBox = null;
			// 
			// tbWeb
			// 
			this.tbWeb.BackColor = System.Drawing.SystemColors.Window;
			this.tbWeb.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbWeb.Location = new System.Drawing.Point(392, 56);
			this.tbWeb.MaxLength = 100;
			this.tbWeb.Name = "tbWeb";
			this.tbWeb.Size = new System.Drawing.Size(192, 21);
			this.tbWeb.TabIndex = 8;
			this.tbWeb.Text = "";
			// 
			// tbPrivEmail
			// 
			this.tbPrivEmail.BackColor = System.Drawing.SystemColors.Window;
			this.tbPrivEmail.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPrivEmail.Location = new System.Drawing.Point(392, 24);
			this.tbPrivEmail.Name = "tbPrivEmail";
			this.tbPrivEmail.Size = new System.Drawing.Size(192, 21);
			this.tbPrivEmail.TabIndex = 7;
			this.tbPrivEmail.Text = "";
			// 
			// cobPrivPagerVorw
			// 
			this.cobPrivPagerVorw.AllowEmpty = true;
			this.cobPrivPagerVorw.FragenObHinzufügen = true;
			this.cobPrivPagerVorw.HinzufügenOhneFrage = false;
			this.cobPrivPagerVorw.Location = new System.Drawing.Point(392, 88);
			this.cobPrivPagerVorw.Name = "cobPrivPagerVorw";
			this.cobPrivPagerVorw.Size = new System.Drawing.Size(80, 23);
			this.cobPrivPagerVorw.Sorted = true;
			this.cobPrivPagerVorw.SortInteger = false;
			this.cobPrivPagerVorw.TabIndex = 9;
			// 
			// linkEmailPriv
			// 
			this.linkEmailPriv.LabelText = "E-Mail";
			this.linkEmailPriv.Location = new System.Drawing.Point(336, 24);
			this.linkEmailPriv.Name = "linkEmailPriv";
			this.linkEmailPriv.Protected = false;
			this.linkEmailPriv.Size = new System.Drawing.Size(40, 22);
			this.linkEmailPriv.TabIndex = 11;
			this.linkEmailPriv.TextBox = null;
			// 
			// GroupBox4
			// 
			this.GroupBox4.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.ucAnschrift});
			this.GroupBox4.Dock = System.Windows.Forms.DockStyle.Top;
			this.GroupBox4.Location = new System.Drawing.Point(0, 96);
			this.GroupBox4.Name = "GroupBox4";
			this.GroupBox4.Size = new System.Drawing.Size(604, 128);
			this.GroupBox4.TabIndex = 62;
			this.GroupBox4.TabStop = false;
			this.GroupBox4.Text = "Anschrift";
			// 
			// ucAnschrift
			// 
			this.ucAnschrift.Anschrift = null;
			this.ucAnschrift.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucAnschrift.Location = new System.Drawing.Point(8, 24);
			this.ucAnschrift.Name = "ucAnschrift";
			this.ucAnschrift.Protected = false;
			this.ucAnschrift.Size = new System.Drawing.Size(576, 95);
			this.ucAnschrift.TabIndex = 0;
			this.ucAnschrift.User = null;
			this.ucAnschrift.PopUp.Vorwahl.ModifiedChanged += new System.EventHandler(this.PopUp_ModifiedChanged);
			// 
			// PersönlichesGroupBox
			// 
			this.PersönlichesGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.dateAustritt,
            this.dateEintritt,
            this.label14,
            this.label15,
            this.cobAustrittsGrund,
            this.label59});
			this.PersönlichesGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.PersönlichesGroupBox.Location = new System.Drawing.Point(0, 0);
			this.PersönlichesGroupBox.Name = "PersönlichesGroupBox";
			this.PersönlichesGroupBox.Size = new System.Drawing.Size(604, 96);
			this.PersönlichesGroupBox.TabIndex = 63;
			this.PersönlichesGroupBox.TabStop = false;
			this.PersönlichesGroupBox.Text = "Persönliches";
			// 
			// dateAustritt
			// 
			this.dateAustritt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateAustritt.Location = new System.Drawing.Point(96, 56);
			this.dateAustritt.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAustritt.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateAustritt.Name = "dateAustritt";
			this.dateAustritt.Size = new System.Drawing.Size(91, 24);
			this.dateAustritt.TabIndex = 2;
			this.dateAustritt.Validating += new System.ComponentModel.CancelEventHandler(this.dateAustritt_Validating);
			// 
			// dateEintritt
			// 
			this.dateEintritt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateEintritt.Location = new System.Drawing.Point(96, 24);
			this.dateEintritt.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateEintritt.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateEintritt.Name = "dateEintritt";
			this.dateEintritt.Size = new System.Drawing.Size(86, 25);
			this.dateEintritt.TabIndex = 1;
			this.dateEintritt.Validating += new System.ComponentModel.CancelEventHandler(this.dateEintritt_Validating);
			this.dateEintritt.ContentChanged += new System.EventHandler(this.dateEintritt_ContentChanged);
			// 
			// label14
			// 
			this.label14.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label14.Location = new System.Drawing.Point(8, 24);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(48, 16);
			this.label14.TabIndex = 64;
			this.label14.Text = "Eintritt";
			// 
			// label15
			// 
			this.label15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label15.Location = new System.Drawing.Point(8, 56);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(48, 16);
			this.label15.TabIndex = 65;
			this.label15.Text = "Austritt";
			// 
			// cobAustrittsGrund
			// 
			this.cobAustrittsGrund.AllowEmpty = true;
			this.cobAustrittsGrund.BackColor = System.Drawing.SystemColors.Window;
			this.cobAustrittsGrund.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cobAustrittsGrund.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobAustrittsGrund.FragenObHinzufügen = true;
			this.cobAustrittsGrund.HinzufügenOhneFrage = false;
			this.cobAustrittsGrund.ItemHeight = 15;
			this.cobAustrittsGrund.Location = new System.Drawing.Point(288, 56);
			this.cobAustrittsGrund.Name = "cobAustrittsGrund";
			this.cobAustrittsGrund.Size = new System.Drawing.Size(172, 23);
			this.cobAustrittsGrund.Sorted = true;
			this.cobAustrittsGrund.SortInteger = false;
			this.cobAustrittsGrund.TabIndex = 3;
			// 
			// label59
			// 
			this.label59.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label59.Location = new System.Drawing.Point(192, 56);
			this.label59.Name = "label59";
			this.label59.Size = new System.Drawing.Size(93, 24);
			this.label59.TabIndex = 66;
			this.label59.Text = "Austrittsgrund";
			// 
			// tabPageDokumente
			// 
			this.tabPageDokumente.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.fgbdocControl,
            this.splTextUndDokumente,
            this.grpText});
			this.tabPageDokumente.Location = new System.Drawing.Point(4, 24);
			this.tabPageDokumente.Name = "tabPageDokumente";
			this.tabPageDokumente.Size = new System.Drawing.Size(604, 596);
			this.tabPageDokumente.TabIndex = 8;
			this.tabPageDokumente.Text = "Dokumente";
			// 
			// fgbdocControl
			// 
			this.fgbdocControl.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.docControl1});
			this.fgbdocControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgbdocControl.ForeColor = System.Drawing.Color.Black;
			this.fgbdocControl.Location = new System.Drawing.Point(0, 248);
			this.fgbdocControl.Name = "fgbdocControl";
			this.fgbdocControl.Size = new System.Drawing.Size(604, 348);
			this.fgbdocControl.TabIndex = 2;
			this.fgbdocControl.TabStop = false;
			this.fgbdocControl.Text = "Dokumente";
			// 
			// docControl1
			// 
			this.docControl1.DocDataTable = null;
			this.docControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.docControl1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.docControl1.HalfProtected = false;
			this.docControl1.Location = new System.Drawing.Point(3, 17);
			this.docControl1.Name = "docControl1";
			this.docControl1.Protected = false;
			this.docControl1.Size = new System.Drawing.Size(598, 328);
			this.docControl1.TabIndex = 1;
			// 
			// splTextUndDokumente
			// 
			this.splTextUndDokumente.Dock = System.Windows.Forms.DockStyle.Top;
			this.splTextUndDokumente.Location = new System.Drawing.Point(0, 232);
			this.splTextUndDokumente.MinExtra = 50;
			this.splTextUndDokumente.MinSize = 50;
			this.splTextUndDokumente.Name = "splTextUndDokumente";
			this.splTextUndDokumente.Size = new System.Drawing.Size(604, 16);
			this.splTextUndDokumente.TabIndex = 1;
			this.splTextUndDokumente.TabStop = false;
			// 
			// grpText
			// 
			this.grpText.BackColor = System.Drawing.SystemColors.Control;
			this.grpText.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tbText});
			this.grpText.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpText.Location = new System.Drawing.Point(0, 0);
			this.grpText.Name = "grpText";
			this.grpText.Size = new System.Drawing.Size(604, 232);
			this.grpText.TabIndex = 0;
			this.grpText.TabStop = false;
			this.grpText.Text = "Text";
			// 
			// tbText
			// 
            this.tbText.AcceptsReturn = true;
			this.tbText.AcceptsTab = true;
			this.tbText.BackColor = System.Drawing.SystemColors.Window;
			this.tbText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbText.Location = new System.Drawing.Point(3, 17);
			this.tbText.MaxLength = 65000;
			this.tbText.Multiline = true;
			this.tbText.Name = "tbText";
			this.tbText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbText.Size = new System.Drawing.Size(598, 212);
			this.tbText.TabForwardHandling = false;
			this.tbText.TabIndex = 0;
			this.tbText.Text = "";
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.DisplayMax = 5000;
			this.ucSuchPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 56);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(384, 592);
			this.ucSuchPanel.TabIndex = 1;
			// 
			// LeiharbeiterFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1008, 688);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "LeiharbeiterFormular";
			this.Text = "Fremdpersonal";
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabPagePersonal.ResumeLayout(false);
			this.grpKategorien.ResumeLayout(false);
			this.groupBox8.ResumeLayout(false);
			this.GroupBox.ResumeLayout(false);
			this.tabPageZeiterfassung.ResumeLayout(false);
			this.QualiGroupBox.ResumeLayout(false);
			this.PlanungGroupBox.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.grpSchicht.ResumeLayout(false);
			this.tabPageFakturadaten.ResumeLayout(false);
			this.AusleiheGroupBox.ResumeLayout(false);
			this.grpKLRechnung.ResumeLayout(false);
			this.grpLohndaten.ResumeLayout(false);
			this.tabPageKontakte.ResumeLayout(false);
			this.fgbKontakte.ResumeLayout(false);
			this.fgbTermine.ResumeLayout(false);
			this.tabPageVertrauliches.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.GroupBox4.ResumeLayout(false);
			this.PersönlichesGroupBox.ResumeLayout(false);
			this.tabPageDokumente.ResumeLayout(false);
			this.fgbdocControl.ResumeLayout(false);
			this.grpText.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
