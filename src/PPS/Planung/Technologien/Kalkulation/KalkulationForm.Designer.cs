using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;

using Microsoft.VisualBasic;
using PPS.Data;
using PPS.Planung.Technologien.Kalkulation2.Controls;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Zusammenfassung für KalkulationForm.
	/// </summary>
	public partial class KalkulationForm : WindowsControlLibrary.FenvitoBaseForm
	{

        private FenvitoLabel fenvitoLabel4;
        #region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Designer-maintained. Layout stays suspended until all properties are set. The
		/// SetChildIndex calls at the end set the z-order, with the toolbar set to index 0 last.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KalkulationForm));
			System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer2 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer3 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
			this.tabGrundl = new System.Windows.Forms.TabPage();
			this.ucKalkStaffelErgebnis = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationStaffelErgebnisControl();
			this.focusableGroupBox2 = new WindowsControlLibrary.FocusableGroupBox();
			this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
			this.cobTechStatus = new WindowsControlLibrary.FenvitoComboBox();
			this.rtbKommentar = new WindowsControlLibrary.FenvitoRichTextBox();
			this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBeschreibung = new WindowsControlLibrary.FenvitoTextBox();
			this.lAusschussBezug = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.tbZuschlagMaterial = new WindowsControlLibrary.DecimalTextBox();
			this.tbZuschlagFL = new WindowsControlLibrary.DecimalTextBox();
			this.tbZuschlagLohn = new WindowsControlLibrary.DecimalTextBox();
			this.tbZuschlagMaschine = new WindowsControlLibrary.DecimalTextBox();
			this.label13 = new WindowsControlLibrary.FenvitoLabel();
			this.label14 = new WindowsControlLibrary.FenvitoLabel();
			this.label15 = new WindowsControlLibrary.FenvitoLabel();
			this.label16 = new WindowsControlLibrary.FenvitoLabel();
			this.label12 = new WindowsControlLibrary.FenvitoLabel();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.gbSeparator = new System.Windows.Forms.GroupBox();
			this.cbMaterialkosten = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbFremdleistungkosten = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbLohnkosten = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbMaschinenkosten = new WindowsControlLibrary.FenvitoCheckBox();
			this.lStrategie = new WindowsControlLibrary.FenvitoLabel();
			this.zLabel = new WindowsControlLibrary.FenvitoLabel();
			this.ucDateLetzteWaWiÜbernahme = new WindowsControlLibrary.FenvitoDatePicker();
			this.label11 = new WindowsControlLibrary.FenvitoLabel();
			this.label27 = new WindowsControlLibrary.FenvitoLabel();
			this.label26 = new WindowsControlLibrary.FenvitoLabel();
			this.ucBearbKalk = new Benutzerverwaltung.UserPicker();
			this.ucDateKalkAm = new WindowsControlLibrary.FenvitoDatePicker();
			this.cbAktuell = new WindowsControlLibrary.FenvitoCheckBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoSplitter1 = new WindowsControlLibrary.FenvitoSplitter();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.ucKalkulationErgebnis = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationErgebnisControl();
			this.tabKalkPrintOptions = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.ucKalkPrintOptions = new PPS.Planung.Technologien.Druckoptionen.KalkPrintCheckBoxes();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabZuschlag = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tabControl2 = new WindowsControlLibrary.FenvitoTabControl();
			this.tpKostenbereiche = new System.Windows.Forms.TabPage();
			this.lvKalkulation = new PPS.Planung.Technologien.Kalkulation.KalkulationsTreeView();
			this.tpArbeitsgänge = new System.Windows.Forms.TabPage();
			this.lvArbeitsgänge = new PPS.Planung.Technologien.Kalkulation.KalkulationsTreeView();
			this.tpMaterialRessourcen = new System.Windows.Forms.TabPage();
			this.lvMaterialienRessourcen = new PPS.Planung.Technologien.Kalkulation.KalkulationsTreeView();
			this.tpKostenUndSätze = new WindowsControlLibrary.FenvitoTabControl();
			this.tpGesamtkosten = new System.Windows.Forms.TabPage();
			this.lvMengStaffel = new WindowsControlLibrary.EditableListView();
			this.chMengeAb = new System.Windows.Forms.ColumnHeader();
			this.chMaterial = new System.Windows.Forms.ColumnHeader();
			this.chFertigung = new System.Windows.Forms.ColumnHeader();
			this.chHerstellkosten = new System.Windows.Forms.ColumnHeader();
			this.chVerwaltung = new System.Windows.Forms.ColumnHeader();
			this.chVertrieb = new System.Windows.Forms.ColumnHeader();
			this.chSelbstkosten = new System.Windows.Forms.ColumnHeader();
			this.tpStückkosten = new System.Windows.Forms.TabPage();
			this.lvMengStaffelProStück = new WindowsControlLibrary.EditableListView();
			this.chMengeAbStk = new System.Windows.Forms.ColumnHeader();
			this.chMaterialStk = new System.Windows.Forms.ColumnHeader();
			this.chFertigungStk = new System.Windows.Forms.ColumnHeader();
			this.chHerstellkostenStk = new System.Windows.Forms.ColumnHeader();
			this.chVerwaltungStk = new System.Windows.Forms.ColumnHeader();
			this.chVertriebStk = new System.Windows.Forms.ColumnHeader();
			this.chSelbstkostenStk = new System.Windows.Forms.ColumnHeader();
			this.tpZuschlagssätze = new System.Windows.Forms.TabPage();
			this.lvZuschlagssätze = new WindowsControlLibrary.EditableListView();
			this.chKostenbereich = new System.Windows.Forms.ColumnHeader();
			this.chZuschlagssatz = new System.Windows.Forms.ColumnHeader();
			this.tpSondereinzelkosten = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.dtbFertigungsSEK = new WindowsControlLibrary.DecimalTextBox();
			this.dtbVertriebsSEK = new WindowsControlLibrary.DecimalTextBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.laKalkBasis = new WindowsControlLibrary.FenvitoLabel();
			this.cobKalkBasis = new WindowsControlLibrary.FenvitoComboBox();
			this.cobKalkVerfahren = new WindowsControlLibrary.FenvitoComboBox();
			this.laFertigung = new WindowsControlLibrary.FenvitoLabel();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.kalkulationSuchPanel1 = new PPS.Planung.Technologien.Kalkulation.KalkulationSuchPanel();
			this.tabControl1.SuspendLayout();
			this.tabGrundl.SuspendLayout();
			this.focusableGroupBox2.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.gbSeparator.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tabKalkPrintOptions.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tabZuschlag.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tpKostenbereiche.SuspendLayout();
			this.tpArbeitsgänge.SuspendLayout();
			this.tpMaterialRessourcen.SuspendLayout();
			this.tpKostenUndSätze.SuspendLayout();
			this.tpGesamtkosten.SuspendLayout();
			this.tpStückkosten.SuspendLayout();
			this.tpZuschlagssätze.SuspendLayout();
			this.tpSondereinzelkosten.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox7.SuspendLayout();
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
			this.imageList.Images.SetKeyName(15, "f");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "");
			this.imageList.Images.SetKeyName(19, "");
			this.imageList.Images.SetKeyName(20, "");
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(1000, 42);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(184, 576);
			this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(88, 576);
			this.buOK.Size = new System.Drawing.Size(86, 25);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(280, 576);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tabControl1.ControlGuid = new System.Guid("3e3079c0-e893-4718-94ec-043dcafa670e");
			this.tabControl1.Controls.Add(this.tabGrundl);
			this.tabControl1.Controls.Add(this.tabKalkPrintOptions);
			this.tabControl1.Location = new System.Drawing.Point(328, 56);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(672, 549);
			this.tabControl1.TabIndex = 46;
			// 
			// tabGrundl
			// 
			this.tabGrundl.Controls.Add(this.ucKalkStaffelErgebnis);
			this.tabGrundl.Controls.Add(this.focusableGroupBox2);
			this.tabGrundl.Controls.Add(this.fenvitoSplitter1);
			this.tabGrundl.Controls.Add(this.groupBox5);
			this.tabGrundl.Location = new System.Drawing.Point(4, 24);
			this.tabGrundl.Name = "tabGrundl";
			this.tabGrundl.Size = new System.Drawing.Size(664, 521);
			this.tabGrundl.TabIndex = 5;
			this.tabGrundl.Text = "Summenkalkulation";
			this.tabGrundl.UseVisualStyleBackColor = true;
			// 
			// ucKalkStaffelErgebnis
			// 
			this.ucKalkStaffelErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKalkStaffelErgebnis.Location = new System.Drawing.Point(0, 255);
			this.ucKalkStaffelErgebnis.Name = "ucKalkStaffelErgebnis";
			this.ucKalkStaffelErgebnis.Size = new System.Drawing.Size(664, 113);
			this.ucKalkStaffelErgebnis.TabIndex = 104;
			// 
			// focusableGroupBox2
			// 
			this.focusableGroupBox2.BackColor = System.Drawing.SystemColors.Control;
			this.focusableGroupBox2.Controls.Add(this.ucTechnologie);
			this.focusableGroupBox2.Controls.Add(this.cobTechStatus);
			this.focusableGroupBox2.Controls.Add(this.rtbKommentar);
			this.focusableGroupBox2.Controls.Add(this.fenvitoLabel3);
			this.focusableGroupBox2.Controls.Add(this.fenvitoLabel2);
			this.focusableGroupBox2.Controls.Add(this.tbBeschreibung);
			this.focusableGroupBox2.Controls.Add(this.lAusschussBezug);
			this.focusableGroupBox2.Controls.Add(this.fenvitoLabel1);
			this.focusableGroupBox2.Controls.Add(this.groupBox4);
			this.focusableGroupBox2.Controls.Add(this.gbSeparator);
			this.focusableGroupBox2.Controls.Add(this.lStrategie);
			this.focusableGroupBox2.Controls.Add(this.zLabel);
			this.focusableGroupBox2.Controls.Add(this.ucDateLetzteWaWiÜbernahme);
			this.focusableGroupBox2.Controls.Add(this.label11);
			this.focusableGroupBox2.Controls.Add(this.label27);
			this.focusableGroupBox2.Controls.Add(this.label26);
			this.focusableGroupBox2.Controls.Add(this.ucBearbKalk);
			this.focusableGroupBox2.Controls.Add(this.ucDateKalkAm);
			this.focusableGroupBox2.Controls.Add(this.cbAktuell);
			this.focusableGroupBox2.Controls.Add(this.label1);
			this.focusableGroupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.focusableGroupBox2.Location = new System.Drawing.Point(0, 0);
			this.focusableGroupBox2.Name = "focusableGroupBox2";
			this.focusableGroupBox2.Size = new System.Drawing.Size(664, 255);
			this.focusableGroupBox2.TabIndex = 88;
			this.focusableGroupBox2.TabStop = false;
			this.focusableGroupBox2.Text = "Kalkulation";
			// 
			// ucTechnologie
			// 
			this.ucTechnologie.Location = new System.Drawing.Point(90, 19);
			this.ucTechnologie.Name = "ucTechnologie";
			this.ucTechnologie.Protected = true;
			this.ucTechnologie.Size = new System.Drawing.Size(366, 23);
			this.ucTechnologie.TabIndex = 89;
			this.ucTechnologie.TabStop = false;
			// 
			// cobTechStatus
			// 
			this.cobTechStatus.BackColor = System.Drawing.SystemColors.Window;
			this.cobTechStatus.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobTechStatus.FormattingEnabled = true;
			this.cobTechStatus.Location = new System.Drawing.Point(456, 19);
			this.cobTechStatus.Name = "cobTechStatus";
			this.cobTechStatus.Size = new System.Drawing.Size(118, 23);
			this.cobTechStatus.TabIndex = 109;
			// 
			// rtbKommentar
			// 
			this.rtbKommentar.AcceptsTab = true;
			this.rtbKommentar.BackColor = System.Drawing.Color.Beige;
			this.rtbKommentar.HideSelection = false;
			this.rtbKommentar.Location = new System.Drawing.Point(90, 66);
			this.rtbKommentar.Name = "rtbKommentar";
			this.rtbKommentar.Protected = true;
			this.rtbKommentar.ReadOnly = true;
			this.rtbKommentar.Size = new System.Drawing.Size(566, 42);
			this.rtbKommentar.TabIndex = 108;
			this.rtbKommentar.TabStop = false;
			this.rtbKommentar.Text = "";
			// 
			// fenvitoLabel3
			// 
			this.fenvitoLabel3.AutoSize = true;
			this.fenvitoLabel3.Location = new System.Drawing.Point(6, 70);
			this.fenvitoLabel3.Name = "fenvitoLabel3";
			this.fenvitoLabel3.Size = new System.Drawing.Size(72, 15);
			this.fenvitoLabel3.TabIndex = 107;
			this.fenvitoLabel3.Text = "Kommentar";
			this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel2
			// 
			this.fenvitoLabel2.AutoSize = true;
			this.fenvitoLabel2.Location = new System.Drawing.Point(6, 46);
			this.fenvitoLabel2.Name = "fenvitoLabel2";
			this.fenvitoLabel2.Size = new System.Drawing.Size(78, 15);
			this.fenvitoLabel2.TabIndex = 105;
			this.fenvitoLabel2.Text = "Bezeichnung";
			this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBeschreibung
			// 
			this.tbBeschreibung.BackColor = System.Drawing.Color.Beige;
			this.tbBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBeschreibung.Location = new System.Drawing.Point(90, 43);
			this.tbBeschreibung.Name = "tbBeschreibung";
			this.tbBeschreibung.Protected = true;
			this.tbBeschreibung.ReadOnly = true;
			this.tbBeschreibung.Size = new System.Drawing.Size(566, 21);
			this.tbBeschreibung.TabIndex = 91;
			this.tbBeschreibung.TabStop = false;
			// 
			// lAusschussBezug
			// 
			this.lAusschussBezug.Location = new System.Drawing.Point(570, 137);
			this.lAusschussBezug.Name = "lAusschussBezug";
			this.lAusschussBezug.Size = new System.Drawing.Size(80, 15);
			this.lAusschussBezug.TabIndex = 103;
			this.lAusschussBezug.Text = "unbekannt";
			this.lAusschussBezug.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel1
			// 
			this.fenvitoLabel1.AutoSize = true;
			this.fenvitoLabel1.Location = new System.Drawing.Point(463, 138);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(72, 15);
			this.fenvitoLabel1.TabIndex = 102;
			this.fenvitoLabel1.Text = "Ausschuss:";
			this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.label5);
			this.groupBox4.Controls.Add(this.tbZuschlagMaterial);
			this.groupBox4.Controls.Add(this.tbZuschlagFL);
			this.groupBox4.Controls.Add(this.tbZuschlagLohn);
			this.groupBox4.Controls.Add(this.tbZuschlagMaschine);
			this.groupBox4.Controls.Add(this.label13);
			this.groupBox4.Controls.Add(this.label14);
			this.groupBox4.Controls.Add(this.label15);
			this.groupBox4.Controls.Add(this.label16);
			this.groupBox4.Controls.Add(this.label12);
			this.groupBox4.Controls.Add(this.label8);
			this.groupBox4.Controls.Add(this.label9);
			this.groupBox4.Location = new System.Drawing.Point(6, 161);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(651, 45);
			this.groupBox4.TabIndex = 101;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Zuschlagsfaktoren auf";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(458, 19);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(18, 15);
			this.label5.TabIndex = 85;
			this.label5.Text = "%";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbZuschlagMaterial
			// 
			this.tbZuschlagMaterial.BackColor = System.Drawing.Color.Beige;
			this.tbZuschlagMaterial.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZuschlagMaterial.Location = new System.Drawing.Point(541, 16);
			this.tbZuschlagMaterial.MaxValue = new decimal(new int[] {
                                                                1316134902,
                                                                2328,
                                                                0,
                                                                65536});
			this.tbZuschlagMaterial.MinValue = new decimal(new int[] {
                                                                1316134902,
                                                                2328,
                                                                0,
                                                                -2147418112});
			this.tbZuschlagMaterial.Name = "tbZuschlagMaterial";
			this.tbZuschlagMaterial.Protected = true;
			this.tbZuschlagMaterial.ReadOnly = true;
			this.tbZuschlagMaterial.Size = new System.Drawing.Size(58, 21);
			this.tbZuschlagMaterial.TabIndex = 99;
			this.tbZuschlagMaterial.TabStop = false;
			this.tbZuschlagMaterial.Value = new decimal(new int[] {
                                                              0,
                                                              0,
                                                              0,
                                                              131072});
			// 
			// tbZuschlagFL
			// 
			this.tbZuschlagFL.BackColor = System.Drawing.Color.Beige;
			this.tbZuschlagFL.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZuschlagFL.Location = new System.Drawing.Point(398, 16);
			this.tbZuschlagFL.MaxValue = new decimal(new int[] {
                                                            1316134902,
                                                            2328,
                                                            0,
                                                            65536});
			this.tbZuschlagFL.MinValue = new decimal(new int[] {
                                                            1316134902,
                                                            2328,
                                                            0,
                                                            -2147418112});
			this.tbZuschlagFL.Name = "tbZuschlagFL";
			this.tbZuschlagFL.Protected = true;
			this.tbZuschlagFL.ReadOnly = true;
			this.tbZuschlagFL.Size = new System.Drawing.Size(58, 21);
			this.tbZuschlagFL.TabIndex = 98;
			this.tbZuschlagFL.TabStop = false;
			this.tbZuschlagFL.Value = new decimal(new int[] {
                                                          0,
                                                          0,
                                                          0,
                                                          131072});
			// 
			// tbZuschlagLohn
			// 
			this.tbZuschlagLohn.BackColor = System.Drawing.Color.Beige;
			this.tbZuschlagLohn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZuschlagLohn.Location = new System.Drawing.Point(218, 16);
			this.tbZuschlagLohn.MaxValue = new decimal(new int[] {
                                                              1316134902,
                                                              2328,
                                                              0,
                                                              65536});
			this.tbZuschlagLohn.MinValue = new decimal(new int[] {
                                                              1316134902,
                                                              2328,
                                                              0,
                                                              -2147418112});
			this.tbZuschlagLohn.Name = "tbZuschlagLohn";
			this.tbZuschlagLohn.Protected = true;
			this.tbZuschlagLohn.ReadOnly = true;
			this.tbZuschlagLohn.Size = new System.Drawing.Size(58, 21);
			this.tbZuschlagLohn.TabIndex = 97;
			this.tbZuschlagLohn.TabStop = false;
			this.tbZuschlagLohn.Value = new decimal(new int[] {
                                                            0,
                                                            0,
                                                            0,
                                                            131072});
			// 
			// tbZuschlagMaschine
			// 
			this.tbZuschlagMaschine.BackColor = System.Drawing.Color.Beige;
			this.tbZuschlagMaschine.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZuschlagMaschine.Location = new System.Drawing.Point(83, 16);
			this.tbZuschlagMaschine.MaxValue = new decimal(new int[] {
                                                               1316134902,
                                                               2328,
                                                               0,
                                                               65536});
			this.tbZuschlagMaschine.MinValue = new decimal(new int[] {
                                                               1316134902,
                                                               2328,
                                                               0,
                                                               -2147418112});
			this.tbZuschlagMaschine.Name = "tbZuschlagMaschine";
			this.tbZuschlagMaschine.Protected = true;
			this.tbZuschlagMaschine.ReadOnly = true;
			this.tbZuschlagMaschine.Size = new System.Drawing.Size(58, 21);
			this.tbZuschlagMaschine.TabIndex = 96;
			this.tbZuschlagMaschine.TabStop = false;
			this.tbZuschlagMaschine.Value = new decimal(new int[] {
                                                                0,
                                                                0,
                                                                0,
                                                                131072});
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(480, 19);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(50, 15);
			this.label13.TabIndex = 80;
			this.label13.Text = "Material";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(300, 19);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(87, 15);
			this.label14.TabIndex = 79;
			this.label14.Text = "Fremdleistung";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(173, 19);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(35, 15);
			this.label15.TabIndex = 78;
			this.label15.Text = "Lohn";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(4, 19);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(67, 15);
			this.label16.TabIndex = 77;
			this.label16.Text = "Maschinen";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(601, 19);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(18, 15);
			this.label12.TabIndex = 76;
			this.label12.Text = "%";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label8.Location = new System.Drawing.Point(143, 19);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(18, 15);
			this.label8.TabIndex = 74;
			this.label8.Text = "%";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(278, 19);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(18, 15);
			this.label9.TabIndex = 75;
			this.label9.Text = "%";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbSeparator
			// 
			this.gbSeparator.Controls.Add(this.cbMaterialkosten);
			this.gbSeparator.Controls.Add(this.cbFremdleistungkosten);
			this.gbSeparator.Controls.Add(this.cbLohnkosten);
			this.gbSeparator.Controls.Add(this.cbMaschinenkosten);
			this.gbSeparator.Location = new System.Drawing.Point(6, 209);
			this.gbSeparator.Name = "gbSeparator";
			this.gbSeparator.Size = new System.Drawing.Size(651, 40);
			this.gbSeparator.TabIndex = 100;
			this.gbSeparator.TabStop = false;
			this.gbSeparator.Text = "Kalkulation der";
			// 
			// cbMaterialkosten
			// 
			this.cbMaterialkosten.AutoSize = true;
			this.cbMaterialkosten.Location = new System.Drawing.Point(460, 16);
			this.cbMaterialkosten.Name = "cbMaterialkosten";
			this.cbMaterialkosten.Protected = true;
			this.cbMaterialkosten.Size = new System.Drawing.Size(106, 19);
			this.cbMaterialkosten.TabIndex = 103;
			this.cbMaterialkosten.TabStop = false;
			this.cbMaterialkosten.Text = "Materialkosten";
			// 
			// cbFremdleistungkosten
			// 
			this.cbFremdleistungkosten.AutoSize = true;
			this.cbFremdleistungkosten.Location = new System.Drawing.Point(286, 16);
			this.cbFremdleistungkosten.Name = "cbFremdleistungkosten";
			this.cbFremdleistungkosten.Protected = true;
			this.cbFremdleistungkosten.Size = new System.Drawing.Size(150, 19);
			this.cbFremdleistungkosten.TabIndex = 102;
			this.cbFremdleistungkosten.TabStop = false;
			this.cbFremdleistungkosten.Text = "Fremdleistungskosten";
			// 
			// cbLohnkosten
			// 
			this.cbLohnkosten.AutoSize = true;
			this.cbLohnkosten.Location = new System.Drawing.Point(170, 16);
			this.cbLohnkosten.Name = "cbLohnkosten";
			this.cbLohnkosten.Protected = true;
			this.cbLohnkosten.Size = new System.Drawing.Size(91, 19);
			this.cbLohnkosten.TabIndex = 101;
			this.cbLohnkosten.TabStop = false;
			this.cbLohnkosten.Text = "Lohnkosten";
			// 
			// cbMaschinenkosten
			// 
			this.cbMaschinenkosten.AutoSize = true;
			this.cbMaschinenkosten.Location = new System.Drawing.Point(24, 16);
			this.cbMaschinenkosten.Name = "cbMaschinenkosten";
			this.cbMaschinenkosten.Protected = true;
			this.cbMaschinenkosten.Size = new System.Drawing.Size(123, 19);
			this.cbMaschinenkosten.TabIndex = 100;
			this.cbMaschinenkosten.TabStop = false;
			this.cbMaschinenkosten.Text = "Maschinenkosten";
			// 
			// lStrategie
			// 
			this.lStrategie.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lStrategie.Location = new System.Drawing.Point(89, 137);
			this.lStrategie.Name = "lStrategie";
			this.lStrategie.Size = new System.Drawing.Size(330, 15);
			this.lStrategie.TabIndex = 99;
			this.lStrategie.Text = "unbekannt";
			this.lStrategie.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zLabel
			// 
			this.zLabel.AutoSize = true;
			this.zLabel.Location = new System.Drawing.Point(6, 138);
			this.zLabel.Name = "zLabel";
			this.zLabel.Size = new System.Drawing.Size(59, 15);
			this.zLabel.TabIndex = 98;
			this.zLabel.Text = "Strategie:";
			this.zLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucDateLetzteWaWiÜbernahme
			// 
			this.ucDateLetzteWaWiÜbernahme.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucDateLetzteWaWiÜbernahme.Location = new System.Drawing.Point(570, 112);
			this.ucDateLetzteWaWiÜbernahme.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucDateLetzteWaWiÜbernahme.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucDateLetzteWaWiÜbernahme.Name = "ucDateLetzteWaWiÜbernahme";
			this.ucDateLetzteWaWiÜbernahme.Protected = true;
			this.ucDateLetzteWaWiÜbernahme.Size = new System.Drawing.Size(86, 26);
			this.ucDateLetzteWaWiÜbernahme.TabIndex = 95;
			this.ucDateLetzteWaWiÜbernahme.TabStop = false;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(182, 110);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(40, 24);
			this.label11.TabIndex = 96;
			this.label11.Text = "durch";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(463, 110);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(104, 24);
			this.label27.TabIndex = 95;
			this.label27.Text = "übernommen am";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(6, 110);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(80, 24);
			this.label26.TabIndex = 94;
			this.label26.Text = "kalkuliert am";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucBearbKalk
			// 
			this.ucBearbKalk.Location = new System.Drawing.Point(225, 112);
			this.ucBearbKalk.Name = "ucBearbKalk";
			this.ucBearbKalk.Protected = true;
			this.ucBearbKalk.Size = new System.Drawing.Size(232, 24);
			this.ucBearbKalk.TabIndex = 94;
			this.ucBearbKalk.TabStop = false;
			// 
			// ucDateKalkAm
			// 
			this.ucDateKalkAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucDateKalkAm.Location = new System.Drawing.Point(90, 112);
			this.ucDateKalkAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucDateKalkAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucDateKalkAm.Name = "ucDateKalkAm";
			this.ucDateKalkAm.Protected = true;
			this.ucDateKalkAm.Size = new System.Drawing.Size(86, 24);
			this.ucDateKalkAm.TabIndex = 93;
			this.ucDateKalkAm.TabStop = false;
			// 
			// cbAktuell
			// 
			this.cbAktuell.Location = new System.Drawing.Point(582, 20);
			this.cbAktuell.Name = "cbAktuell";
			this.cbAktuell.Size = new System.Drawing.Size(75, 21);
			this.cbAktuell.TabIndex = 90;
			this.cbAktuell.Text = "aktuell .";
			this.cbAktuell.CheckedChanged += new System.EventHandler(this.cbAktuell_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(78, 24);
			this.label1.TabIndex = 90;
			this.label1.Text = "Technologie";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoSplitter1
			// 
			this.fenvitoSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fenvitoSplitter1.Location = new System.Drawing.Point(0, 368);
			this.fenvitoSplitter1.MinExtra = 50;
			this.fenvitoSplitter1.MinSize = 50;
			this.fenvitoSplitter1.Name = "fenvitoSplitter1";
			this.fenvitoSplitter1.Size = new System.Drawing.Size(664, 10);
			this.fenvitoSplitter1.TabIndex = 107;
			this.fenvitoSplitter1.TabStop = false;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.ucKalkulationErgebnis);
			this.groupBox5.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox5.Location = new System.Drawing.Point(0, 378);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(664, 143);
			this.groupBox5.TabIndex = 105;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Kalkulation";
			// 
			// ucKalkulationErgebnis
			// 
			this.ucKalkulationErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKalkulationErgebnis.Location = new System.Drawing.Point(3, 17);
			this.ucKalkulationErgebnis.Name = "ucKalkulationErgebnis";
			this.ucKalkulationErgebnis.Size = new System.Drawing.Size(658, 123);
			this.ucKalkulationErgebnis.TabIndex = 105;
			// 
			// tabKalkPrintOptions
			// 
			this.tabKalkPrintOptions.Controls.Add(this.groupBox3);
			this.tabKalkPrintOptions.Location = new System.Drawing.Point(4, 24);
			this.tabKalkPrintOptions.Name = "tabKalkPrintOptions";
			this.tabKalkPrintOptions.Size = new System.Drawing.Size(664, 521);
			this.tabKalkPrintOptions.TabIndex = 4;
			this.tabKalkPrintOptions.Text = "Druckoptionen";
			this.tabKalkPrintOptions.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.ucKalkPrintOptions);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(0, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(664, 521);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Druckparameter";
			// 
			// ucKalkPrintOptions
			// 
			this.ucKalkPrintOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKalkPrintOptions.Location = new System.Drawing.Point(3, 17);
			this.ucKalkPrintOptions.Name = "ucKalkPrintOptions";
			this.ucKalkPrintOptions.Protected = false;
			this.ucKalkPrintOptions.Size = new System.Drawing.Size(658, 501);
			this.ucKalkPrintOptions.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.ImageIndex = 0;
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(559, 78);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Neu";
			this.tabPage1.Visible = false;
			// 
			// tabZuschlag
			// 
			this.tabZuschlag.Controls.Add(this.panel1);
			this.tabZuschlag.Controls.Add(this.groupBox7);
			this.tabZuschlag.Location = new System.Drawing.Point(4, 24);
			this.tabZuschlag.Name = "tabZuschlag";
			this.tabZuschlag.Size = new System.Drawing.Size(664, 524);
			this.tabZuschlag.TabIndex = 3;
			this.tabZuschlag.Text = "Zuschlagskalkulation";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.tabControl2);
			this.panel1.Controls.Add(this.tpKostenUndSätze);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 48);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(664, 476);
			this.panel1.TabIndex = 24;
			// 
			// tabControl2
			// 
			this.tabControl2.ControlGuid = new System.Guid("778cef49-12fe-4e30-9576-cb24af0b5bf6");
			this.tabControl2.Controls.Add(this.tpKostenbereiche);
			this.tabControl2.Controls.Add(this.tpArbeitsgänge);
			this.tabControl2.Controls.Add(this.tpMaterialRessourcen);
			this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl2.Location = new System.Drawing.Point(0, 184);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(664, 292);
			this.tabControl2.TabIndex = 28;
			// 
			// tpKostenbereiche
			// 
			this.tpKostenbereiche.Controls.Add(this.lvKalkulation);
			this.tpKostenbereiche.Location = new System.Drawing.Point(4, 22);
			this.tpKostenbereiche.Name = "tpKostenbereiche";
			this.tpKostenbereiche.Size = new System.Drawing.Size(656, 266);
			this.tpKostenbereiche.TabIndex = 0;
			this.tpKostenbereiche.Text = "Kostenbereiche";
			// 
			// lvKalkulation
			// 
			this.lvKalkulation.AllowColumnReorder = true;
			this.lvKalkulation.BackColor = System.Drawing.SystemColors.Window;
			this.lvKalkulation.CollapseOnDblClick = true;
			treeListViewItemCollectionComparer1.Column = 0;
			treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			this.lvKalkulation.Comparer = treeListViewItemCollectionComparer1;
			this.lvKalkulation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvKalkulation.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lvKalkulation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKalkulation.GridLines = true;
			this.lvKalkulation.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvKalkulation.HideSelection = false;
			this.lvKalkulation.IsSortable = false;
			this.lvKalkulation.Location = new System.Drawing.Point(0, 0);
			this.lvKalkulation.MultiSelect = true;
			this.lvKalkulation.Name = "lvKalkulation";
			this.lvKalkulation.Protected = false;
			this.lvKalkulation.Size = new System.Drawing.Size(656, 266);
			this.lvKalkulation.SucheErmöglichen = false;
			this.lvKalkulation.TabIndex = 27;
			this.lvKalkulation.UseCompatibleStateImageBehavior = false;
			this.lvKalkulation.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvKalkulation_MouseUp);
			// 
			// tpArbeitsgänge
			// 
			this.tpArbeitsgänge.Controls.Add(this.lvArbeitsgänge);
			this.tpArbeitsgänge.Location = new System.Drawing.Point(4, 22);
			this.tpArbeitsgänge.Name = "tpArbeitsgänge";
			this.tpArbeitsgänge.Size = new System.Drawing.Size(656, 266);
			this.tpArbeitsgänge.TabIndex = 1;
			this.tpArbeitsgänge.Text = "Arbeitsgänge";
			// 
			// lvArbeitsgänge
			// 
			this.lvArbeitsgänge.AllowColumnReorder = true;
			this.lvArbeitsgänge.BackColor = System.Drawing.SystemColors.Window;
			this.lvArbeitsgänge.CollapseOnDblClick = true;
			treeListViewItemCollectionComparer2.Column = 0;
			treeListViewItemCollectionComparer2.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			this.lvArbeitsgänge.Comparer = treeListViewItemCollectionComparer2;
			this.lvArbeitsgänge.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvArbeitsgänge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lvArbeitsgänge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvArbeitsgänge.GridLines = true;
			this.lvArbeitsgänge.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvArbeitsgänge.HideSelection = false;
			this.lvArbeitsgänge.IsSortable = false;
			this.lvArbeitsgänge.Location = new System.Drawing.Point(0, 0);
			this.lvArbeitsgänge.MultiSelect = true;
			this.lvArbeitsgänge.Name = "lvArbeitsgänge";
			this.lvArbeitsgänge.Protected = false;
			this.lvArbeitsgänge.Size = new System.Drawing.Size(656, 266);
			this.lvArbeitsgänge.SucheErmöglichen = false;
			this.lvArbeitsgänge.TabIndex = 28;
			this.lvArbeitsgänge.UseCompatibleStateImageBehavior = false;
			// 
			// tpMaterialRessourcen
			// 
			this.tpMaterialRessourcen.Controls.Add(this.lvMaterialienRessourcen);
			this.tpMaterialRessourcen.Location = new System.Drawing.Point(4, 22);
			this.tpMaterialRessourcen.Name = "tpMaterialRessourcen";
			this.tpMaterialRessourcen.Size = new System.Drawing.Size(656, 266);
			this.tpMaterialRessourcen.TabIndex = 2;
			this.tpMaterialRessourcen.Text = "Material / Ressourcen";
			// 
			// lvMaterialienRessourcen
			// 
			this.lvMaterialienRessourcen.AllowColumnReorder = true;
			this.lvMaterialienRessourcen.BackColor = System.Drawing.SystemColors.Window;
			this.lvMaterialienRessourcen.CollapseOnDblClick = true;
			treeListViewItemCollectionComparer3.Column = 0;
			treeListViewItemCollectionComparer3.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			this.lvMaterialienRessourcen.Comparer = treeListViewItemCollectionComparer3;
			this.lvMaterialienRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMaterialienRessourcen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lvMaterialienRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvMaterialienRessourcen.GridLines = true;
			this.lvMaterialienRessourcen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvMaterialienRessourcen.HideSelection = false;
			this.lvMaterialienRessourcen.IsSortable = false;
			this.lvMaterialienRessourcen.Location = new System.Drawing.Point(0, 0);
			this.lvMaterialienRessourcen.MultiSelect = true;
			this.lvMaterialienRessourcen.Name = "lvMaterialienRessourcen";
			this.lvMaterialienRessourcen.Protected = false;
			this.lvMaterialienRessourcen.Size = new System.Drawing.Size(656, 266);
			this.lvMaterialienRessourcen.SucheErmöglichen = false;
			this.lvMaterialienRessourcen.TabIndex = 28;
			this.lvMaterialienRessourcen.UseCompatibleStateImageBehavior = false;
			// 
			// tpKostenUndSätze
			// 
			this.tpKostenUndSätze.ControlGuid = new System.Guid("f7408522-38ac-4ac1-8c28-c2582fce2210");
			this.tpKostenUndSätze.Controls.Add(this.tpGesamtkosten);
			this.tpKostenUndSätze.Controls.Add(this.tpStückkosten);
			this.tpKostenUndSätze.Controls.Add(this.tpZuschlagssätze);
			this.tpKostenUndSätze.Controls.Add(this.tpSondereinzelkosten);
			this.tpKostenUndSätze.Dock = System.Windows.Forms.DockStyle.Top;
			this.tpKostenUndSätze.Location = new System.Drawing.Point(0, 0);
			this.tpKostenUndSätze.Name = "tpKostenUndSätze";
			this.tpKostenUndSätze.SelectedIndex = 0;
			this.tpKostenUndSätze.Size = new System.Drawing.Size(664, 184);
			this.tpKostenUndSätze.TabIndex = 25;
			// 
			// tpGesamtkosten
			// 
			this.tpGesamtkosten.Controls.Add(this.lvMengStaffel);
			this.tpGesamtkosten.Location = new System.Drawing.Point(4, 22);
			this.tpGesamtkosten.Name = "tpGesamtkosten";
			this.tpGesamtkosten.Size = new System.Drawing.Size(656, 158);
			this.tpGesamtkosten.TabIndex = 0;
			this.tpGesamtkosten.Text = "Gesamtkosten";
			// 
			// lvMengStaffel
			// 
			this.lvMengStaffel.AllowColumnReorder = true;
			this.lvMengStaffel.BackColor = System.Drawing.SystemColors.Window;
			this.lvMengStaffel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.chMengeAb,
																							 this.chMaterial,
																							 this.chFertigung,
																							 this.chHerstellkosten,
																							 this.chVerwaltung,
																							 this.chVertrieb,
																							 this.chSelbstkosten});
			this.lvMengStaffel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMengStaffel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvMengStaffel.FullRowSelect = true;
			this.lvMengStaffel.GridLines = true;
			this.lvMengStaffel.HideSelection = false;
			this.lvMengStaffel.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.BearbeiteListViewItem;
			this.lvMengStaffel.Location = new System.Drawing.Point(0, 0);
			this.lvMengStaffel.Name = "lvMengStaffel";
			this.lvMengStaffel.Protected = false;
			this.lvMengStaffel.Size = new System.Drawing.Size(656, 158);
			this.lvMengStaffel.TabIndex = 17;
			this.lvMengStaffel.UseCompatibleStateImageBehavior = false;
			this.lvMengStaffel.View = System.Windows.Forms.View.Details;
			this.lvMengStaffel.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvMengStaffel_ZuKalk_ItemHinzufügen);
			this.lvMengStaffel.SelectedIndexChanged += new System.EventHandler(this.lvMengStaffel_SelectedIndexChanged);
			this.lvMengStaffel.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvMengStaffel_ZuKalk_ItemLöschen);
			this.lvMengStaffel.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvMengStaffel_ZuKalk_ItemBearbeiten);
			// 
			// chMengeAb
			// 
			this.chMengeAb.Text = "Menge";
			this.chMengeAb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMengeAb.Width = 91;
			// 
			// chMaterial
			// 
			this.chMaterial.Text = "Material";
			this.chMaterial.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMaterial.Width = 91;
			// 
			// chFertigung
			// 
			this.chFertigung.Text = "Fertigung";
			this.chFertigung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chFertigung.Width = 91;
			// 
			// chHerstellkosten
			// 
			this.chHerstellkosten.Text = "Herstellkosten";
			this.chHerstellkosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chHerstellkosten.Width = 98;
			// 
			// chVerwaltung
			// 
			this.chVerwaltung.Text = "Verwaltung";
			this.chVerwaltung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chVerwaltung.Width = 91;
			// 
			// chVertrieb
			// 
			this.chVertrieb.Text = "Vertrieb";
			this.chVertrieb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chVertrieb.Width = 91;
			// 
			// chSelbstkosten
			// 
			this.chSelbstkosten.Text = "Selbstkosten";
			this.chSelbstkosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSelbstkosten.Width = 98;
			// 
			// tpStückkosten
			// 
			this.tpStückkosten.Controls.Add(this.lvMengStaffelProStück);
			this.tpStückkosten.Location = new System.Drawing.Point(4, 22);
			this.tpStückkosten.Name = "tpStückkosten";
			this.tpStückkosten.Size = new System.Drawing.Size(656, 158);
			this.tpStückkosten.TabIndex = 1;
			this.tpStückkosten.Text = "Stückkosten";
			// 
			// lvMengStaffelProStück
			// 
			this.lvMengStaffelProStück.AllowColumnReorder = true;
			this.lvMengStaffelProStück.BackColor = System.Drawing.SystemColors.Window;
			this.lvMengStaffelProStück.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									 this.chMengeAbStk,
																									 this.chMaterialStk,
																									 this.chFertigungStk,
																									 this.chHerstellkostenStk,
																									 this.chVerwaltungStk,
																									 this.chVertriebStk,
																									 this.chSelbstkostenStk});
			this.lvMengStaffelProStück.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMengStaffelProStück.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvMengStaffelProStück.FullRowSelect = true;
			this.lvMengStaffelProStück.GridLines = true;
			this.lvMengStaffelProStück.HideSelection = false;
			this.lvMengStaffelProStück.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.BearbeiteListViewItem;
			this.lvMengStaffelProStück.Location = new System.Drawing.Point(0, 0);
			this.lvMengStaffelProStück.Name = "lvMengStaffelProStück";
			this.lvMengStaffelProStück.Protected = false;
			this.lvMengStaffelProStück.Size = new System.Drawing.Size(656, 158);
			this.lvMengStaffelProStück.TabIndex = 0;
			this.lvMengStaffelProStück.UseCompatibleStateImageBehavior = false;
			this.lvMengStaffelProStück.View = System.Windows.Forms.View.Details;
			this.lvMengStaffelProStück.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvMengStaffel_ZuKalk_ItemHinzufügen);
			this.lvMengStaffelProStück.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvMengStaffel_ZuKalk_ItemLöschen);
			this.lvMengStaffelProStück.SelectedIndexChanged += new System.EventHandler(this.lvMengStaffelProStück_SelectedIndexChanged);
			this.lvMengStaffelProStück.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvMengStaffel_ZuKalk_ItemBearbeiten);
			// 
			// chMengeAbStk
			// 
			this.chMengeAbStk.Text = "Menge";
			this.chMengeAbStk.Width = 91;
			// 
			// chMaterialStk
			// 
			this.chMaterialStk.Text = "Material";
			this.chMaterialStk.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMaterialStk.Width = 91;
			// 
			// chFertigungStk
			// 
			this.chFertigungStk.Text = "Fertigung";
			this.chFertigungStk.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chFertigungStk.Width = 91;
			// 
			// chHerstellkostenStk
			// 
			this.chHerstellkostenStk.Text = "Herstellkosten";
			this.chHerstellkostenStk.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chHerstellkostenStk.Width = 98;
			// 
			// chVerwaltungStk
			// 
			this.chVerwaltungStk.Text = "Verwaltung";
			this.chVerwaltungStk.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chVerwaltungStk.Width = 91;
			// 
			// chVertriebStk
			// 
			this.chVertriebStk.Text = "Vertrieb";
			this.chVertriebStk.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chVertriebStk.Width = 91;
			// 
			// chSelbstkostenStk
			// 
			this.chSelbstkostenStk.Text = "Selbstkosten";
			this.chSelbstkostenStk.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSelbstkostenStk.Width = 98;
			// 
			// tpZuschlagssätze
			// 
			this.tpZuschlagssätze.Controls.Add(this.lvZuschlagssätze);
			this.tpZuschlagssätze.Location = new System.Drawing.Point(4, 22);
			this.tpZuschlagssätze.Name = "tpZuschlagssätze";
			this.tpZuschlagssätze.Size = new System.Drawing.Size(656, 158);
			this.tpZuschlagssätze.TabIndex = 2;
			this.tpZuschlagssätze.Text = "Zuschlagssätze";
			// 
			// lvZuschlagssätze
			// 
			this.lvZuschlagssätze.AllowColumnReorder = true;
			this.lvZuschlagssätze.BackColor = System.Drawing.SystemColors.Window;
			this.lvZuschlagssätze.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.chKostenbereich,
																							   this.chZuschlagssatz});
			this.lvZuschlagssätze.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvZuschlagssätze.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvZuschlagssätze.FullRowSelect = true;
			this.lvZuschlagssätze.GridLines = true;
			this.lvZuschlagssätze.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvZuschlagssätze.HideSelection = false;
			this.lvZuschlagssätze.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.BearbeiteListViewItem;
			this.lvZuschlagssätze.Location = new System.Drawing.Point(0, 0);
			this.lvZuschlagssätze.Name = "lvZuschlagssätze";
			this.lvZuschlagssätze.Protected = false;
			this.lvZuschlagssätze.Size = new System.Drawing.Size(656, 158);
			this.lvZuschlagssätze.TabIndex = 0;
			this.lvZuschlagssätze.UseCompatibleStateImageBehavior = false;
			this.lvZuschlagssätze.View = System.Windows.Forms.View.Details;
			this.lvZuschlagssätze.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvZuschlagssatz_ItemBearbeiten);
			// 
			// chKostenbereich
			// 
			this.chKostenbereich.Text = "Kostenbereich";
			this.chKostenbereich.Width = 100;
			// 
			// chZuschlagssatz
			// 
			this.chZuschlagssatz.Text = "Zuschlagssatz";
			this.chZuschlagssatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chZuschlagssatz.Width = 100;
			// 
			// tpSondereinzelkosten
			// 
			this.tpSondereinzelkosten.Controls.Add(this.groupBox2);
			this.tpSondereinzelkosten.Location = new System.Drawing.Point(4, 22);
			this.tpSondereinzelkosten.Name = "tpSondereinzelkosten";
			this.tpSondereinzelkosten.Size = new System.Drawing.Size(656, 158);
			this.tpSondereinzelkosten.TabIndex = 3;
			this.tpSondereinzelkosten.Text = "Sondereinzelkosten";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.dtbFertigungsSEK);
			this.groupBox2.Controls.Add(this.dtbVertriebsSEK);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Location = new System.Drawing.Point(16, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(288, 104);
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			// 
			// dtbFertigungsSEK
			// 
			this.dtbFertigungsSEK.BackColor = System.Drawing.SystemColors.Window;
			this.dtbFertigungsSEK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbFertigungsSEK.Location = new System.Drawing.Point(200, 32);
			this.dtbFertigungsSEK.MaxValue = new decimal(new int[] {
                                                              1316134902,
                                                              2328,
                                                              0,
                                                              65536});
			this.dtbFertigungsSEK.MinValue = new decimal(new int[] {
                                                              1316134902,
                                                              2328,
                                                              0,
                                                              -2147418112});
			this.dtbFertigungsSEK.Name = "dtbFertigungsSEK";
			this.dtbFertigungsSEK.Size = new System.Drawing.Size(67, 20);
			this.dtbFertigungsSEK.TabIndex = 5;
			this.dtbFertigungsSEK.Value = new decimal(new int[] {
                                                            0,
                                                            0,
                                                            0,
                                                            131072});
			this.dtbFertigungsSEK.Validating += new System.ComponentModel.CancelEventHandler(this.dtbVertriebsSEK_Validating);
			// 
			// dtbVertriebsSEK
			// 
			this.dtbVertriebsSEK.BackColor = System.Drawing.SystemColors.Window;
			this.dtbVertriebsSEK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbVertriebsSEK.Location = new System.Drawing.Point(200, 64);
			this.dtbVertriebsSEK.MaxValue = new decimal(new int[] {
                                                             1316134902,
                                                             2328,
                                                             0,
                                                             65536});
			this.dtbVertriebsSEK.MinValue = new decimal(new int[] {
                                                             1316134902,
                                                             2328,
                                                             0,
                                                             -2147418112});
			this.dtbVertriebsSEK.Name = "dtbVertriebsSEK";
			this.dtbVertriebsSEK.Size = new System.Drawing.Size(67, 20);
			this.dtbVertriebsSEK.TabIndex = 6;
			this.dtbVertriebsSEK.Value = new decimal(new int[] {
                                                           0,
                                                           0,
                                                           0,
                                                           131072});
			this.dtbVertriebsSEK.Validating += new System.ComponentModel.CancelEventHandler(this.dtbVertriebsSEK_Validating);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(157, 21);
			this.label2.TabIndex = 2;
			this.label2.Text = "Fertigungssondereinzelkosten";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(148, 21);
			this.label3.TabIndex = 3;
			this.label3.Text = "Vertriebssondereinzelkosten";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.laKalkBasis);
			this.groupBox7.Controls.Add(this.cobKalkBasis);
			this.groupBox7.Controls.Add(this.cobKalkVerfahren);
			this.groupBox7.Controls.Add(this.laFertigung);
			this.groupBox7.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox7.Location = new System.Drawing.Point(0, 0);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(664, 48);
			this.groupBox7.TabIndex = 19;
			this.groupBox7.TabStop = false;
			// 
			// laKalkBasis
			// 
			this.laKalkBasis.Location = new System.Drawing.Point(372, 16);
			this.laKalkBasis.Name = "laKalkBasis";
			this.laKalkBasis.Size = new System.Drawing.Size(93, 21);
			this.laKalkBasis.TabIndex = 11;
			this.laKalkBasis.Text = "Kalkulationsbasis";
			this.laKalkBasis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobKalkBasis
			// 
			this.cobKalkBasis.Location = new System.Drawing.Point(480, 16);
			this.cobKalkBasis.Name = "cobKalkBasis";
			this.cobKalkBasis.Size = new System.Drawing.Size(176, 21);
			this.cobKalkBasis.TabIndex = 12;
			this.cobKalkBasis.Text = "fenvitoComboBox1";
			this.cobKalkBasis.SelectedIndexChanged += new System.EventHandler(this.cob_nochUnvollständig);
			// 
			// cobKalkVerfahren
			// 
			this.cobKalkVerfahren.Location = new System.Drawing.Point(136, 16);
			this.cobKalkVerfahren.Name = "cobKalkVerfahren";
			this.cobKalkVerfahren.Size = new System.Drawing.Size(218, 21);
			this.cobKalkVerfahren.TabIndex = 12;
			this.cobKalkVerfahren.Text = "fenvitoComboBox2";
			this.cobKalkVerfahren.SelectedIndexChanged += new System.EventHandler(this.cob_nochUnvollständig);
			// 
			// laFertigung
			// 
			this.laFertigung.Location = new System.Drawing.Point(8, 16);
			this.laFertigung.Name = "laFertigung";
			this.laFertigung.Size = new System.Drawing.Size(114, 21);
			this.laFertigung.TabIndex = 1;
			this.laFertigung.Text = "Kalkulationsverfahren";
			this.laFertigung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "a");
			this.imageList1.Images.SetKeyName(1, "b");
			this.imageList1.Images.SetKeyName(2, "icon-adobe-acrobat.gif");
			this.imageList1.Images.SetKeyName(3, "zoom.gif");
			// 
			// kalkulationSuchPanel1
			// 
			this.kalkulationSuchPanel1.AktTechnologie = null;
			this.kalkulationSuchPanel1.AutomatischeSuche = true;
			this.kalkulationSuchPanel1.Location = new System.Drawing.Point(0, 48);
			this.kalkulationSuchPanel1.Name = "kalkulationSuchPanel1";
			this.kalkulationSuchPanel1.ProtectedSperre = true;
			this.kalkulationSuchPanel1.Size = new System.Drawing.Size(320, 520);
			this.kalkulationSuchPanel1.SucheBeimStart = true;
			this.kalkulationSuchPanel1.TabIndex = 47;
			// 
			// KalkulationForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1000, 605);
			this.Controls.Add(this.kalkulationSuchPanel1);
			this.Controls.Add(this.tabControl1);
			this.Name = "KalkulationForm";
			this.Text = "Kalkulation";
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.Controls.SetChildIndex(this.kalkulationSuchPanel1, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tabControl1.ResumeLayout(false);
			this.tabGrundl.ResumeLayout(false);
			this.focusableGroupBox2.ResumeLayout(false);
			this.focusableGroupBox2.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.gbSeparator.ResumeLayout(false);
			this.gbSeparator.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.tabKalkPrintOptions.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.tabZuschlag.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.tabControl2.ResumeLayout(false);
			this.tpKostenbereiche.ResumeLayout(false);
			this.tpArbeitsgänge.ResumeLayout(false);
			this.tpMaterialRessourcen.ResumeLayout(false);
			this.tpKostenUndSätze.ResumeLayout(false);
			this.tpGesamtkosten.ResumeLayout(false);
			this.tpStückkosten.ResumeLayout(false);
			this.tpZuschlagssätze.ResumeLayout(false);
			this.tpSondereinzelkosten.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox7.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
