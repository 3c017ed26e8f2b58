/*
 * A search panel for logbook trips. It builds an SQL query from a search term, a search field and
 * a set of filter controls, runs it for the vehicle chosen in the picker, and fills a details list
 * view with one row per logbook entry. Nearly every filter control's change handler reruns the
 * search at once, and all of them end in SucheBeginnen(string, string, int). That method assembles
 * the WHERE clause piece by piece and clears and refills the list. Picking a vehicle loads the
 * driver list into cobFahrer and raises fzGewählt.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using Fenvito.Base;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.SpecialControls;
using Logistik.Tools;
using Logistik.Fuhrpark;
using Benutzerverwaltung;
using Fenvito.Dal.Schema;

namespace Logistik.Fahrtenbücher
{
	/// <summary>
	/// Dieser UserControl dient als Basis zur Suche von Einträgen im Fahrtenbuch. 
	/// </summary>
	public class FahrtenbuchSuchPanel : SuchPanel
	{
		/// <summary>
		/// Holds the row status icons: index 0 marks an entry that is not booked and index 1 a
		/// booked one.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// These schema objects supply the table and column names for the assembled SQL. The query
		/// uses the aliases fb for the logbook table, av for the start address and an for the
		/// destination address.
		/// </summary>
		private Fenvito.Dal.Schema.FahrtenbuchTable ftab=Tables.Fahrtenbuch;
		private Fenvito.Dal.Schema.FahrzeugTable fztab=Tables.Fahrzeug;
		private Fenvito.Dal.Schema.AnschriftTable atab=Tables.Anschrift;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private ColumnHeader chkmstand;
		private ColumnHeader chEntfernung;
		private ColumnHeader chVon;
		private ColumnHeader chRoute;
		private ColumnHeader chNach;
		private ColumnHeader chAbfahrt;
		private ColumnHeader chAnkunft;
		private ColumnHeader chFahrer;
		private ColumnHeader chNutzung;
		private WindowsControlLibrary.FenvitoTextBox tbSuchbegriff;
		private WindowsControlLibrary.FenvitoListView lvErgebniss;
		private WindowsControlLibrary.FenvitoComboBox cobSuchfilter;
		private WindowsControlLibrary.FenvitoButton fenvitoButton1;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel laAnzahl;
		/// <summary>
		/// SucheBeginnen compares cobSuchfilter.Text against these labels. Any text that matches
		/// none of the switch cases, alle included, falls through to the all-fields search.
		/// </summary>
		private const string alle="Alle Felder";
		private const string kmStand="Km Stand";
		private const string abfahrt="Abfahrt";
		private const string ankunft="Ankunft";
		private const string vonort="Abfahrtsort";
		private const string nachort="Ankunftsort";
		private const string route="Route";
		private const string fahrer="Fahrer";

		private Fahrzeugpicker pickFahrzeug;
		private WindowsControlLibrary.FenvitoLabel laFahrzeug;
		private System.Windows.Forms.CheckBox cbStorniert;
		private System.Windows.Forms.CheckBox cbVerbucht;
		private ColumnHeader chbild;
		private ColumnHeader chVonPLZ;
		private System.Windows.Forms.CheckBox cbFahrer;
		private System.Windows.Forms.ComboBox cobFahrer;
		private System.Windows.Forms.CheckBox cbNutzung;
		private WindowsControlLibrary.FenvitoDatePicker pickAbfahrt;
		private System.Windows.Forms.ComboBox cobAbfahrtBedingung;
		private System.Windows.Forms.CheckBox cbFahrtzeit;
		private System.Windows.Forms.ComboBox cobAnAb;
		private WindowsControlLibrary.SpecialControls.StrukturenPicker pickKategorie;
		private ColumnHeader chNachPLZ;
		private System.Windows.Forms.CheckBox cbWA;
		private System.Windows.Forms.CheckBox cbP;
		private System.Windows.Forms.CheckBox cbG;
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Both are derived from the panel font in the constructor. Cancelled rows get the
		/// strikeout font, and UpdateListView resets other rows to the regular one.
		/// </summary>
		private System.Drawing.Font durchgestrichen;
		private System.Drawing.Font normal;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null) 
					components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// The filter controls for driver, category and trip time start disabled until their
		/// checkbox is ticked. Storniert, Verbucht and the three usage checkboxes start ticked, so
		/// nothing is excluded at first.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FahrtenbuchSuchPanel));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvErgebniss = new WindowsControlLibrary.FenvitoListView();
			this.chbild = new System.Windows.Forms.ColumnHeader();
			this.chNutzung = new System.Windows.Forms.ColumnHeader();
			this.chAbfahrt = new System.Windows.Forms.ColumnHeader();
			this.chAnkunft = new System.Windows.Forms.ColumnHeader();
			this.chFahrer = new System.Windows.Forms.ColumnHeader();
			this.chVon = new System.Windows.Forms.ColumnHeader();
			this.chVonPLZ = new System.Windows.Forms.ColumnHeader();
			this.chNach = new System.Windows.Forms.ColumnHeader();
			this.chNachPLZ = new System.Windows.Forms.ColumnHeader();
			this.chRoute = new System.Windows.Forms.ColumnHeader();
			this.chEntfernung = new System.Windows.Forms.ColumnHeader();
			this.chkmstand = new System.Windows.Forms.ColumnHeader();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cobAnAb = new System.Windows.Forms.ComboBox();
			this.cobAbfahrtBedingung = new System.Windows.Forms.ComboBox();
			this.pickAbfahrt = new WindowsControlLibrary.FenvitoDatePicker();
			this.cbFahrtzeit = new System.Windows.Forms.CheckBox();
			this.laFahrzeug = new WindowsControlLibrary.FenvitoLabel();
			this.pickFahrzeug = new Logistik.Fahrzeugpicker();
			this.laAnzahl = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoButton1 = new WindowsControlLibrary.FenvitoButton();
			this.cobSuchfilter = new WindowsControlLibrary.FenvitoComboBox();
			this.tbSuchbegriff = new WindowsControlLibrary.FenvitoTextBox();
			this.cobFahrer = new System.Windows.Forms.ComboBox();
			this.cbNutzung = new System.Windows.Forms.CheckBox();
			this.pickKategorie = new WindowsControlLibrary.SpecialControls.StrukturenPicker();
			this.cbFahrer = new System.Windows.Forms.CheckBox();
			this.cbStorniert = new System.Windows.Forms.CheckBox();
			this.cbVerbucht = new System.Windows.Forms.CheckBox();
			this.cbWA = new System.Windows.Forms.CheckBox();
			this.cbP = new System.Windows.Forms.CheckBox();
			this.cbG = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupBox1.Controls.Add(this.lvErgebniss);
			this.groupBox1.Location = new System.Drawing.Point(0, 120);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(928, 312);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Fahrtenbucheinträge ";
			// 
			// lvErgebniss
			// 
			this.lvErgebniss.AllowColumnReorder = true;
			this.lvErgebniss.BackColor = System.Drawing.SystemColors.Window;
			this.lvErgebniss.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.chbild,
																					  this.chNutzung,
																					  this.chAbfahrt,
																					  this.chAnkunft,
																					  this.chFahrer,
																					  this.chVon,
																					  this.chVonPLZ,
																					  this.chNach,
																					  this.chNachPLZ,
																					  this.chRoute,
																					  this.chEntfernung,
																					  this.chkmstand});
			this.lvErgebniss.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvErgebniss.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.lvErgebniss.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvErgebniss.FullRowSelect = true;
			this.lvErgebniss.GridLines = true;
			this.lvErgebniss.HideSelection = false;
			this.lvErgebniss.Location = new System.Drawing.Point(3, 17);
			this.lvErgebniss.Name = "lvErgebniss";
			this.lvErgebniss.Protected = false;
			this.lvErgebniss.Size = new System.Drawing.Size(922, 292);
			this.lvErgebniss.SmallImageList = this.imageList1;
			this.lvErgebniss.TabIndex = 0;
			this.lvErgebniss.View = System.Windows.Forms.View.Details;
			// 
			// chbild
			// 
			this.chbild.Text = "Status";
			this.chbild.Width = 20;
			// 
			// chNutzung
			// 
			this.chNutzung.Text = "Nutzung";
			// 
			// chAbfahrt
			// 
			this.chAbfahrt.Text = "Abfahrt";
			// 
			// chAnkunft
			// 
			this.chAnkunft.Text = "Ankunft";
			// 
			// chFahrer
			// 
			this.chFahrer.Text = "Fahrer";
			// 
			// chVon
			// 
			this.chVon.Text = "Startort";
			this.chVon.Width = 105;
			// 
			// chVonPLZ
			// 
			this.chVonPLZ.Text = "Start PLZ";
			this.chVonPLZ.Width = 74;
			// 
			// chNach
			// 
			this.chNach.Text = "Zielort";
			// 
			// chNachPLZ
			// 
			this.chNachPLZ.Text = "Ziel PLZ";
			// 
			// chRoute
			// 
			this.chRoute.Text = "Route";
			this.chRoute.Width = 154;
			// 
			// chEntfernung
			// 
			this.chEntfernung.Text = "Entfernung";
			this.chEntfernung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chEntfernung.Width = 72;
			// 
			// chkmstand
			// 
			this.chkmstand.Text = "Km Stand";
			this.chkmstand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chkmstand.Width = 78;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cbG);
			this.groupBox2.Controls.Add(this.cbP);
			this.groupBox2.Controls.Add(this.cbWA);
			this.groupBox2.Controls.Add(this.cobAnAb);
			this.groupBox2.Controls.Add(this.cobAbfahrtBedingung);
			this.groupBox2.Controls.Add(this.pickAbfahrt);
			this.groupBox2.Controls.Add(this.cbFahrtzeit);
			this.groupBox2.Controls.Add(this.laFahrzeug);
			this.groupBox2.Controls.Add(this.pickFahrzeug);
			this.groupBox2.Controls.Add(this.laAnzahl);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.fenvitoButton1);
			this.groupBox2.Controls.Add(this.cobSuchfilter);
			this.groupBox2.Controls.Add(this.tbSuchbegriff);
			this.groupBox2.Controls.Add(this.cobFahrer);
			this.groupBox2.Controls.Add(this.cbNutzung);
			this.groupBox2.Controls.Add(this.pickKategorie);
			this.groupBox2.Controls.Add(this.cbFahrer);
			this.groupBox2.Controls.Add(this.cbStorniert);
			this.groupBox2.Controls.Add(this.cbVerbucht);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(928, 120);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " Suche ";
			// 
			// cobAnAb
			// 
			this.cobAnAb.Enabled = false;
			this.cobAnAb.Items.AddRange(new object[] {
														 "Abfahrt",
														 "Ankunft"});
			this.cobAnAb.Location = new System.Drawing.Point(672, 64);
			this.cobAnAb.Name = "cobAnAb";
			this.cobAnAb.Size = new System.Drawing.Size(88, 23);
			this.cobAnAb.TabIndex = 17;
			this.cobAnAb.Text = "Abfahrt";
			this.cobAnAb.SelectedIndexChanged += new System.EventHandler(this.cobAnAb_SelectedIndexChanged);
			// 
			// cobAbfahrtBedingung
			// 
			this.cobAbfahrtBedingung.Enabled = false;
			this.cobAbfahrtBedingung.Items.AddRange(new object[] {
																	 "<",
																	 ">",
																	 "="});
			this.cobAbfahrtBedingung.Location = new System.Drawing.Point(776, 64);
			this.cobAbfahrtBedingung.Name = "cobAbfahrtBedingung";
			this.cobAbfahrtBedingung.Size = new System.Drawing.Size(40, 23);
			this.cobAbfahrtBedingung.TabIndex = 16;
			this.cobAbfahrtBedingung.Text = "<";
			this.toolTip.SetToolTip(this.cobAbfahrtBedingung, "Nur Fahrten anzeigen die die Bedingung erfüllen");
			this.cobAbfahrtBedingung.SelectedIndexChanged += new System.EventHandler(this.cobAbfahrtBedingung_SelectedIndexChanged);
			// 
			// pickAbfahrt
			// 
			this.pickAbfahrt.Enabled = false;
			this.pickAbfahrt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.pickAbfahrt.Location = new System.Drawing.Point(832, 64);
			this.pickAbfahrt.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.pickAbfahrt.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.pickAbfahrt.Name = "pickAbfahrt";
			this.pickAbfahrt.Size = new System.Drawing.Size(88, 20);
			this.pickAbfahrt.TabIndex = 15;
			this.toolTip.SetToolTip(this.pickAbfahrt, "Nur Fahrten anzeigen die die Bedingung erfüllen");
			this.pickAbfahrt.ContentChanged += new System.EventHandler(this.pickAbfahrt_ContentChanged);
			// 
			// cbFahrtzeit
			// 
			this.cbFahrtzeit.Location = new System.Drawing.Point(592, 64);
			this.cbFahrtzeit.Name = "cbFahrtzeit";
			this.cbFahrtzeit.Size = new System.Drawing.Size(72, 24);
			this.cbFahrtzeit.TabIndex = 13;
			this.cbFahrtzeit.Text = "Fahrtzeit";
			this.toolTip.SetToolTip(this.cbFahrtzeit, "Nur Fahrten anzeigen die die Bedingung erfüllen");
			this.cbFahrtzeit.CheckedChanged += new System.EventHandler(this.cbFahrtzeit_CheckedChanged);
			// 
			// laFahrzeug
			// 
			this.laFahrzeug.Location = new System.Drawing.Point(8, 48);
			this.laFahrzeug.Name = "laFahrzeug";
			this.laFahrzeug.Size = new System.Drawing.Size(60, 23);
			this.laFahrzeug.TabIndex = 5;
			this.laFahrzeug.Text = "Fahrzeug";
			// 
			// pickFahrzeug
			// 
			this.pickFahrzeug.Fahrzeug = null;
			this.pickFahrzeug.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.pickFahrzeug.Location = new System.Drawing.Point(72, 48);
			this.pickFahrzeug.Name = "pickFahrzeug";
			this.pickFahrzeug.Nummer = "";
			this.pickFahrzeug.Protected = false;
			this.pickFahrzeug.Size = new System.Drawing.Size(216, 21);
			this.pickFahrzeug.TabIndex = 6;
			this.pickFahrzeug.AuswahlGeändert += new System.EventHandler(this.pickFahrzeug_AuswahlGeändert);
			// 
			// laAnzahl
			// 
			this.laAnzahl.Location = new System.Drawing.Point(8, 88);
			this.laAnzahl.Name = "laAnzahl";
			this.laAnzahl.Size = new System.Drawing.Size(272, 16);
			this.laAnzahl.TabIndex = 7;
			this.laAnzahl.Text = "label2";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Suchtext";
			// 
			// fenvitoButton1
			// 
			this.fenvitoButton1.Location = new System.Drawing.Point(352, 80);
			this.fenvitoButton1.Name = "fenvitoButton1";
			this.fenvitoButton1.Size = new System.Drawing.Size(72, 23);
			this.fenvitoButton1.TabIndex = 8;
			this.fenvitoButton1.Text = "fenvitoButton1";
			this.fenvitoButton1.Click += new System.EventHandler(this.fenvitoButton1_Click);
			// 
			// cobSuchfilter
			// 
			this.cobSuchfilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchfilter.Location = new System.Drawing.Point(288, 24);
			this.cobSuchfilter.Name = "cobSuchfilter";
			this.cobSuchfilter.Size = new System.Drawing.Size(136, 23);
			this.cobSuchfilter.TabIndex = 2;
			// 
			// tbSuchbegriff
			// 
			this.tbSuchbegriff.Location = new System.Drawing.Point(72, 24);
			this.tbSuchbegriff.Name = "tbSuchbegriff";
			this.tbSuchbegriff.Size = new System.Drawing.Size(216, 21);
			this.tbSuchbegriff.TabIndex = 1;
			this.tbSuchbegriff.Text = "";
			this.tbSuchbegriff.TextChanged += new System.EventHandler(this.tbSuchbegriff_TextChanged);
			// 
			// cobFahrer
			// 
			this.cobFahrer.Enabled = false;
			this.cobFahrer.Location = new System.Drawing.Point(672, 40);
			this.cobFahrer.Name = "cobFahrer";
			this.cobFahrer.Size = new System.Drawing.Size(248, 23);
			this.cobFahrer.TabIndex = 10;
			this.cobFahrer.Text = "Bitte Fahrer wählen";
			this.toolTip.SetToolTip(this.cobFahrer, "Nur Fahrten eines bestimmten Fahrers anzeigen");
			this.cobFahrer.SelectedIndexChanged += new System.EventHandler(this.cobFahrer_SelectedIndexChanged);
			// 
			// cbNutzung
			// 
			this.cbNutzung.Location = new System.Drawing.Point(592, 16);
			this.cbNutzung.Name = "cbNutzung";
			this.cbNutzung.Size = new System.Drawing.Size(80, 24);
			this.cbNutzung.TabIndex = 11;
			this.cbNutzung.Text = "Kategorie";
			this.toolTip.SetToolTip(this.cbNutzung, "Nur Fahrten mit ausgewählter Nutzung anzeigen");
			this.cbNutzung.CheckedChanged += new System.EventHandler(this.cbNutzung_CheckedChanged);
			// 
			// pickKategorie
			// 
			this.pickKategorie.Enabled = false;
			this.pickKategorie.Location = new System.Drawing.Point(672, 16);
			this.pickKategorie.Name = "pickKategorie";
			this.pickKategorie.Protected = false;
			this.pickKategorie.Size = new System.Drawing.Size(248, 20);
			this.pickKategorie.TabIndex = 12;
			this.toolTip.SetToolTip(this.pickKategorie, "Nur Fahrten mit ausgewählter Nutzung anzeigen");
			this.pickKategorie.AuswahlGeändert += new System.EventHandler(this.pickNutzung_AuswahlGeändert);
			// 
			// cbFahrer
			// 
			this.cbFahrer.Location = new System.Drawing.Point(592, 40);
			this.cbFahrer.Name = "cbFahrer";
			this.cbFahrer.Size = new System.Drawing.Size(64, 24);
			this.cbFahrer.TabIndex = 9;
			this.cbFahrer.Text = "Fahrer";
			this.toolTip.SetToolTip(this.cbFahrer, "Nur Fahrten eines bestimmten Fahrers anzeigen");
			this.cbFahrer.CheckedChanged += new System.EventHandler(this.cbFahrer_CheckedChanged);
			// 
			// cbStorniert
			// 
			this.cbStorniert.Checked = true;
			this.cbStorniert.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbStorniert.Location = new System.Drawing.Point(464, 88);
			this.cbStorniert.Name = "cbStorniert";
			this.cbStorniert.Size = new System.Drawing.Size(72, 24);
			this.cbStorniert.TabIndex = 3;
			this.cbStorniert.Text = "Storniert";
			this.toolTip.SetToolTip(this.cbStorniert, "Stornierte Einträge anzeigen");
			this.cbStorniert.CheckedChanged += new System.EventHandler(this.cbStorniert_CheckedChanged);
			// 
			// cbVerbucht
			// 
			this.cbVerbucht.Checked = true;
			this.cbVerbucht.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbVerbucht.Location = new System.Drawing.Point(592, 88);
			this.cbVerbucht.Name = "cbVerbucht";
			this.cbVerbucht.Size = new System.Drawing.Size(80, 24);
			this.cbVerbucht.TabIndex = 4;
			this.cbVerbucht.Text = "Verbucht";
			this.toolTip.SetToolTip(this.cbVerbucht, "Verbuchte Einträge anzeigen");
			this.cbVerbucht.CheckedChanged += new System.EventHandler(this.cbVerbucht_CheckedChanged);
			// 
			// cbWA
			// 
			this.cbWA.Checked = true;
			this.cbWA.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbWA.Location = new System.Drawing.Point(464, 64);
			this.cbWA.Name = "cbWA";
			this.cbWA.Size = new System.Drawing.Size(128, 24);
			this.cbWA.TabIndex = 18;
			this.cbWA.Text = "Wohnung<->Arbeit";
			this.toolTip.SetToolTip(this.cbWA, "Fahrten zwischen Wohnung und Arbeit anzeigen");
			this.cbWA.CheckedChanged += new System.EventHandler(this.cbWA_CheckedChanged);
			// 
			// cbP
			// 
			this.cbP.Checked = true;
			this.cbP.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbP.Location = new System.Drawing.Point(464, 40);
			this.cbP.Name = "cbP";
			this.cbP.Size = new System.Drawing.Size(96, 24);
			this.cbP.TabIndex = 19;
			this.cbP.Text = "Privat";
			this.toolTip.SetToolTip(this.cbP, "Private Fahrten anzeigen");
			this.cbP.CheckedChanged += new System.EventHandler(this.cbP_CheckedChanged);
			// 
			// cbG
			// 
			this.cbG.Checked = true;
			this.cbG.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbG.Location = new System.Drawing.Point(464, 16);
			this.cbG.Name = "cbG";
			this.cbG.Size = new System.Drawing.Size(96, 24);
			this.cbG.TabIndex = 20;
			this.cbG.Text = "Geschäft";
			this.toolTip.SetToolTip(this.cbG, "Geschäftliche Fahrten anzeigen");
			this.cbG.CheckedChanged += new System.EventHandler(this.cbG_CheckedChanged);
			// 
			// FahrtenbuchSuchPanel
			// 
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "FahrtenbuchSuchPanel";
			this.Size = new System.Drawing.Size(928, 432);
			this.Load += new System.EventHandler(this.FahrtenbuchSuchPanel_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Raised after every change of the vehicle picker, including when the selection is
		/// cleared.
		/// </summary>
		public delegate void ehFzgewählt();
		public event ehFzgewählt fzGewählt;
		
		public FahrtenbuchSuchPanel()
		{			
			InitializeComponent();
			
			// Without a current user, only the layout is built. Filter items, fonts, column types
			// and picker settings are then skipped.
			if(User.Current==null)
				return;
			cobSuchfilter.Items.AddRange(FahrtenbuchSuchfelder.GetValues());
			
			// Preselects the first search field, so GetValues must return at least one entry.
			cobSuchfilter.Text=cobSuchfilter.Items[0].ToString();
			durchgestrichen=new Font(this.Font,FontStyle.Strikeout);
			normal=new Font(this.Font,FontStyle.Regular);
			// One type per column, in the same order as the columns were added: Status, Nutzung,
			// Abfahrt, Ankunft, Fahrer, Startort, Start PLZ, Zielort, Ziel PLZ, Route, Entfernung,
			// Km Stand.
			lvErgebniss.SetColumnTypes(
			FenvitoColumnTypes.Decimal, 
			FenvitoColumnTypes.String,
			FenvitoColumnTypes.Date,
			FenvitoColumnTypes.Date,
			FenvitoColumnTypes.String,
			FenvitoColumnTypes.String,
			FenvitoColumnTypes.String,
			FenvitoColumnTypes.String,
			FenvitoColumnTypes.String,
			FenvitoColumnTypes.String,
			FenvitoColumnTypes.Decimal,FenvitoColumnTypes.Decimal);
			pickKategorie.StrukturTyp=StrukturTyp.Fahrtenbuch;
			pickKategorie.User=User.Current;
			pickAbfahrt.Value=DateTime.Now;
		}
		
		public Fahrzeug GewähltesFahrzeug
		{
			get{ return pickFahrzeug.Fahrzeug;}
		}


		/// <summary>
		/// Das Fahrzeugpicker-Objekt welches an die Instanz von FBSuchPanel gebunden ist
		/// </summary>
		public Fahrzeugpicker picker 
		{
			// The picker's DatensatzID is the vehicle ID that every search of this panel filters
			// on.
			get{return pickFahrzeug;}
			set{pickFahrzeug=value;}
		}

		/// <summary>
		/// Wenn in der ListView FBSuchPanels eine ListViewItem gewählt ist, gibt dieses Objekt zurück
		/// </summary>
		public ListViewItem GewählterEintrag
		{
			get
			{
				// Returns the first selected row, or null when nothing is selected. Its Tag holds
				// the logbook entry ID set while filling the list.
				if(lvErgebniss.SelectedItems.Count>0)
					return lvErgebniss.SelectedItems[0];
				else
					return null;
			}
		}

		/// <summary>
		/// Die ListView von FBSuchPanel
		/// </summary>
		public ListView SuchListView 
		{
			get{return lvErgebniss;}
		}
		public override void Erweitern()
		{
			OnErweitern(fenvitoButton1);
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchbegriff.Focus();
		}
		public override void SucheBeginnen()
		{
			// Reruns the search with the current text, search field and vehicle. The filter
			// handlers below rely on this overload.
			SucheBeginnen(tbSuchbegriff.Text,cobSuchfilter.Text,pickFahrzeug.DatensatzID);
		}
		public override FenvitoListView ActiveListView
		{
			get{return lvErgebniss;}}
		

		/// <summary>
		/// Refreshes one existing row from a loaded entry: icon, font, texts and the ID in Tag. The
		/// two PLZ columns are left as they are.
		/// </summary>
		public void UpdateListView(ListViewItem lvi,Fahrtenbuch fb)
		{
			// Bild
			if(!fb.Verbucht)
				lvi.ImageIndex=0;
			else
				lvi.ImageIndex=1;
			if(fb.Storniert)
				lvi.Font=durchgestrichen;
			else
				lvi.Font=normal;
			lvi.SubItems[chNutzung.Index].Text=NutzungsArt.GetByID(fb.Nutzungsid).Bezeichnung;
			lvi.SubItems[chAbfahrt.Index].Text=fb.Abfahrt.ToString();
			lvi.SubItems[chAnkunft.Index].Text=fb.Ankunft.ToString();
			lvi.SubItems[chFahrer.Index].Text=Sprachtools.Translate("{0}, {1}", fb.Fahrername, fb.Fahrervorname);
			lvi.SubItems[chVon.Index].Text=fb.VonOrt;
			lvi.SubItems[chNach.Index].Text=fb.NachOrt;
			lvi.SubItems[chRoute.Index].Text=fb.Route;
			lvi.SubItems[chEntfernung.Index].Text=fb.Entfernung.ToString();
			lvi.SubItems[chkmstand.Index].Text=fb.KmStandEnde.ToString();
			lvi.Tag=fb.ID;
		}
		/// <summary>
		/// Builds and runs the query, then replaces the list contents. It returns early without a
		/// current user, or when the time condition is invalid.
		/// </summary>
		public void SucheBeginnen(string search,string location,int Fahrzeugid)
		{
			if(User.Current==null)
				return;
			// Every condition appended below ends in " and ", because the search-term condition
			// added after the filters closes the WHERE clause. Example: vehicle 5 with Storniert
			// unticked gives "... where f.<id> = 5 and <bStorniert> = 0 and " followed by the
			// search condition.
			string sql=" from " + ftab.TableName 
				+ " fb " 
				+ " left join " + Tables.Fahrzeug.TableName 
				+ " f on fb."+ftab.FahrzeugID.ColumnName+" = f."+Tables.Fahrzeug.FahrzeugID.ColumnName
				+ "  left join " + atab.TableName + " av on av."+atab.AnschriftID.ColumnName+" = fb."+ftab.AnschriftVonID.ColumnName
				+ " left join " + atab.TableName + " an on an."+atab.AnschriftID.ColumnName+" = fb."+ftab.AnschriftNachID.ColumnName
				+ " where f."+ftab.FahrzeugID.ColumnName+" = "+Fahrzeugid.ToString() + " and ";
			// An unticked checkbox hides entries whose flag is set; a ticked one adds no
			// condition.
			if(!cbStorniert.Checked)
				sql+=ftab.bStorniert.ColumnName+" = 0 and ";
			if(!cbVerbucht.Checked)
				sql+=ftab.bVerbucht.ColumnName+" = 0 and ";
			// Applied only when the driver checkbox is ticked and a driver is selected.
			if(cbFahrer.Checked && cobFahrer.SelectedIndex!=-1)
			{
				// cobFahrer.Tag holds the Fahrerdaten list in the same order as the combo items.
				// IsPersonal decides whether the ID is matched against the staff column or the
				// leased-worker column.
				if(((Fahrerdaten)((ArrayList)cobFahrer.Tag)[cobFahrer.SelectedIndex]).IsPersonal)
					sql+= "fb."+ftab.PersID.ColumnName + " = " + ((Fahrerdaten)((ArrayList)cobFahrer.Tag)[cobFahrer.SelectedIndex]).ID + " and ";
				else
					sql+= "fb."+ftab.LeihArbID.ColumnName + " = " + ((Fahrerdaten)((ArrayList)cobFahrer.Tag)[cobFahrer.SelectedIndex]).ID + " and ";
			}
			// Each unticked usage checkbox excludes its usage type with "<>", so unticking all
			// three leaves only entries of other usage types.
			if(!cbG.Checked)
			{
				sql+="fb."+ftab.NutzungsID.ColumnName+" <> "+NutzungsArt.Geschäftlich.ID + " and ";
			}
			if(!cbP.Checked)
			{
				sql+="fb."+ftab.NutzungsID.ColumnName+" <> "+NutzungsArt.Privat.ID + " and ";
			}			
			if(!cbWA.Checked)
			{
				sql+="fb."+ftab.NutzungsID.ColumnName+" <> "+NutzungsArt.Wohnung.ID + " and ";
			}
			// A category ID of 0 means nothing is picked. The ID 12 also adds no category
			// condition.
			if(cbNutzung.Checked && pickKategorie.StrukturenID!=0)
			{
				if(pickKategorie.StrukturenID!=12)
					sql+="fb."+ftab.KategorieID.ColumnName+" = "+pickKategorie.StrukturenID + " and ";
			}
			// Both the condition and the date come from the enabled time controls. Index 0 of
			// cobAnAb compares the departure column, and any other index compares the arrival
			// column.
			if(cbFahrtzeit.Checked && cobAnAb.SelectedIndex!=-1)
			{
				// SelectedItem is null when the condition was typed rather than chosen. The cast
				// then gives null and the default branch runs.
				switch((string)cobAbfahrtBedingung.SelectedItem)
				{
					case ">":
						if (cobAnAb.SelectedIndex==0)
						{
							sql+="fb."+ftab.DatetimeAbfahrt.ColumnName+" > '" +Logistik.Tools.FBToolkit.MakeDBDateString(pickAbfahrt.Value)+"' and ";
						}
						else
						{
							sql+="fb."+ftab.DatetimeAnkunft.ColumnName+" > '" +Logistik.Tools.FBToolkit.MakeDBDateString(pickAbfahrt.Value)+"' and ";
						}
						break;
					case "<":
						if (cobAnAb.SelectedIndex==0)
						{
							sql+="fb."+ftab.DatetimeAbfahrt.ColumnName+" < '" +Logistik.Tools.FBToolkit.MakeDBDateString(pickAbfahrt.Value)+"' and ";
						}
						else
						{
							sql+="fb."+ftab.DatetimeAnkunft.ColumnName+" < '" +Logistik.Tools.FBToolkit.MakeDBDateString(pickAbfahrt.Value)+"' and ";
						}
						break;
					// "=" becomes a range check: strictly after the picked value and strictly
					// before the same value plus one day.
					case "=":
						if (cobAnAb.SelectedIndex==0)
						{
							sql+="fb."+ftab.DatetimeAbfahrt.ColumnName+" > '" +Logistik.Tools.FBToolkit.MakeDBDateString(pickAbfahrt.Value)+"' and fb."+ftab.DatetimeAbfahrt.ColumnName+" < '" +Logistik.Tools.FBToolkit.MakeDBDateString(pickAbfahrt.Value.AddDays(1))+"' and ";
						}
						else
						{
							sql+="fb."+ftab.DatetimeAnkunft.ColumnName+" > '" +Logistik.Tools.FBToolkit.MakeDBDateString(pickAbfahrt.Value)+"' and fb."+ftab.DatetimeAnkunft.ColumnName+" < '" +Logistik.Tools.FBToolkit.MakeDBDateString(pickAbfahrt.Value.AddDays(1))+"' and ";
						}
						break;
					// Shows a notice naming the allowed operators and returns before any query
					// runs, so the list keeps its old rows.
					default:
						FenvitoEvents.Notification(Sprachtools.Translate("Nur\n< (kleiner)\n> (größer)\nund\n= (gleich)\nSind als Bedingung zulässig."),Sprachtools.Translate("Fehler"));
						cobAbfahrtBedingung.Focus();
						return;
				}
			}			

			// Für jede Suchkombo müssen weiterhin die gleichen Felder abgefragt werden, damit die ListViews gleich sind.
			// Will man eine andere Felderkombo abfragen, so passiert dies am besten SÄMTLICHE Felder auszulisten und 
			// einfach die ListView entsprechend zu sortieren
			if(search == "")
				search = "*";
			// An empty search term has been turned into "*" before this switch. The chosen field
			// decides which columns the term is matched against and which column the list is
			// sorted by first.
			switch(location)
			{
				case kmStand:
					sql+=SucheToolkit.GetSuchString("fb."+ftab.fpKmStandEnde.ColumnName, "fb."+ftab.fpKmStandAnfang.ColumnName,search);
					lvErgebniss.SortBy(chkmstand,true);
					break;
				case abfahrt:
					sql+=SucheToolkit.GetSuchString("fb."+ftab.DatetimeAbfahrt.ColumnName,search);
					lvErgebniss.SortBy(chAbfahrt,true);
					break;
				case ankunft:
					sql+=SucheToolkit.GetSuchString("fb."+ftab.DatetimeAnkunft.ColumnName,search);
					lvErgebniss.SortBy(chAnkunft,true);
					break;
				case vonort:
					sql+=SucheToolkit.GetSuchString("fb."+ftab.aVonOrt.ColumnName,search);
					lvErgebniss.SortBy(chVon,true);
					break;
				case nachort:
					sql+=SucheToolkit.GetSuchString("fb."+ftab.aNachOrt.ColumnName,search);
					lvErgebniss.SortBy(chNach,true);
					break;
				case route:
					sql+=SucheToolkit.GetSuchString("fb."+ftab.aRoute.ColumnName,search);
					lvErgebniss.SortBy(chRoute,true);
					break;
				case fahrer:
					sql+=SucheToolkit.GetSuchString("fb."+ftab.aFahrerVorname.ColumnName,"fb."+ftab.aFahrerName.ColumnName,search);
					lvErgebniss.SortBy(chFahrer,true);
					break;
						
				// Matches the term against all shown columns, both PLZ columns of the joined
				// addresses included.
				default: // Alle_Felder
					sql+=SucheToolkit.GetSuchString("fb."+ftab.fpKmStandEnde.ColumnName, 
						"fb."+ftab.fpKmStandAnfang.ColumnName,
						"fb."+ftab.fpEntfernung.ColumnName,
						"fb."+ftab.DatetimeAbfahrt.ColumnName,
						"fb."+ftab.DatetimeAnkunft.ColumnName, 
						"fb."+ftab.aVonOrt.ColumnName,
						"fb."+ftab.aRoute.ColumnName,
						"fb."+ftab.aNachOrt.ColumnName,
						"fb."+ftab.aFahrerVorname.ColumnName,
						"fb."+ftab.aFahrerName.ColumnName,
						"av."+atab.aPLZ.ColumnName,
						"an."+atab.aPLZ.ColumnName ,
						search);
					lvErgebniss.SortBy(chAnkunft,true);
					break;
			}
			
			// The old rows are removed before the query runs, so a failed read leaves an empty
			// list.
			lvErgebniss.Items.Clear();
			dbConn = User.Current.Datenbankverbindung;
			int anzahl=0;
			// The column names selected here must match the names read below. The two PLZ columns
			// are aliased to VonPLZ and NachPLZ because both come from the same address column
			// name.
			using(IDataReaderEx isFB=dbConn.getResultReaderEx("Select fb." + ftab.fpKmStandEnde.ColumnName
				+ ", fb."+ftab.fpKmStandAnfang.ColumnName+", fb."
				+ ftab.fpEntfernung.ColumnName +", fb."
				+ ftab.DatetimeAbfahrt.ColumnName+", fb."
				+ ftab.DatetimeAnkunft.ColumnName+", fb."
				+ ftab.aVonOrt.ColumnName+", fb."
				+ ftab.aRoute.ColumnName+", fb."
				+ ftab.aNachOrt.ColumnName+", fb."
				+ ftab.aFahrerVorname.ColumnName+", fb."
				+ ftab.aFahrerName.ColumnName+", fb."
				+ ftab.aNutzung.ColumnName + ", fb."
				+ ftab.NutzungsID.ColumnName + ", fb."
				+ ftab.FahrtenbuchID.ColumnName+", "
				+ ftab.bStorniert.ColumnName+", "
				+ ftab.bVerbucht.ColumnName+", av."
				+atab.aPLZ.ColumnName +" as VonPLZ, an."
				+atab.aPLZ.ColumnName +" as NachPLZ, fb."
				+ ftab.KategorieID.ColumnName
				+ sql))
			{
				while (isFB.Read()==true)
				{
					// Passing one string per column creates all subitems up front, so SubItems can
					// be indexed by each column's Index.
					ListViewItem lvi=new ListViewItem(new string[lvErgebniss.Columns.Count]);
					// The flags are read as strings: "0" means not booked, and "1" means
					// cancelled. Rows that are not cancelled keep the list's default font here,
					// not the normal field.
					if(isFB.GetString(ftab.bVerbucht.ColumnName)=="0")
						lvi.ImageIndex=0;
					else
						lvi.ImageIndex=1;
					if(isFB.GetString(ftab.bStorniert.ColumnName)=="1")
						lvi.Font=durchgestrichen;
					lvi.SubItems[chNutzung.Index].Text=NutzungsArt.GetByID(isFB.GetInt32(ftab.NutzungsID.ColumnName)).Bezeichnung;
					lvi.SubItems[chAbfahrt.Index].Text=isFB.GetString(ftab.DatetimeAbfahrt.ColumnName);
					lvi.SubItems[chAnkunft.Index].Text=isFB.GetString(ftab.DatetimeAnkunft.ColumnName);
					lvi.SubItems[chFahrer.Index].Text=Sprachtools.Translate("{0}, {1}", 
						isFB.GetString(ftab.aFahrerName.ColumnName),
						isFB.GetString(ftab.aFahrerVorname.ColumnName));

					lvi.SubItems[chVon.Index].Text=isFB.GetString(ftab.aVonOrt.ColumnName);
					lvi.SubItems[chNach.Index].Text=isFB.GetString(ftab.aNachOrt.ColumnName);
					lvi.SubItems[chRoute.Index].Text=isFB.GetString(ftab.aRoute.ColumnName);
					lvi.SubItems[chEntfernung.Index].Text=isFB.GetString(ftab.fpEntfernung.ColumnName);
					lvi.SubItems[chkmstand.Index].Text=isFB.GetString(ftab.fpKmStandEnde.ColumnName);
					lvi.SubItems[chVonPLZ.Index].Text=isFB.GetString("VonPLZ");
					lvi.SubItems[chNachPLZ.Index].Text=isFB.GetString("NachPLZ");
					// The entry ID is kept in Tag so callers can find the entry through
					// GewählterEintrag.
					lvi.Tag=isFB.GetInt32(ftab.FahrtenbuchID.ColumnName);
					lvErgebniss.Items.Add(lvi);
					anzahl++;
				}
			}
			DisplayResultStatus(anzahl);
			// After filling, the list is sorted by arrival, whatever column the field switch
			// sorted by.
			lvErgebniss.SortBy(chAnkunft,true);
		}
		/// <summary>
		/// Writes either the no-result text or the row count into the status label.
		/// </summary>
		private void DisplayResultStatus(int count)
		{
			if(count==0)
				laAnzahl.Text=Sprachtools.Translate("Keine Fahrtenbucheinträge gefunden.");
			else
				laAnzahl.Text=Sprachtools.Translate("Fahrtenbucheinträge: {0}", count);
			
		}
		/// <summary>
		/// Reruns the query on every keystroke once a vehicle is chosen. Without a vehicle, each
		/// keystroke shows a notice instead.
		/// </summary>
		private void tbSuchbegriff_TextChanged(object sender, System.EventArgs e)
		{
			if(pickFahrzeug.DatensatzID!=0)
			{
				SucheBeginnen(tbSuchbegriff.Text,cobSuchfilter.Text,pickFahrzeug.DatensatzID);
			}
			else
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte erst ein Fahrzeug auswählen."));
		}

		private void fenvitoButton1_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}

		/// <summary>
		/// Choosing a vehicle reloads the driver choices and searches. Clearing the vehicle empties
		/// the list, the drivers and the status text without querying.
		/// </summary>
		private void pickFahrzeug_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if(pickFahrzeug.DatensatzID!=0)
			{
				ArrayList fahrer=FBToolkit.GetFahrernamen();
				cobFahrer.Items.Clear();
				foreach(Fahrerdaten fd in fahrer)
				{
					cobFahrer.Items.Add(fd.Name);
				}
				// Kept in Tag so that SucheBeginnen can map the selected combo index back to its
				// Fahrerdaten entry.
				cobFahrer.Tag=fahrer;
				SucheBeginnen(tbSuchbegriff.Text,cobSuchfilter.Text,pickFahrzeug.DatensatzID);
			}
			else
			{
				pickFahrzeug.BezeichnungFahrzeug=Sprachtools.Translate("");
				lvErgebniss.Items.Clear();
				cobFahrer.Items.Clear();
				laAnzahl.Text=Sprachtools.Translate("Keine Fahrtenbucheinträge gefunden.");
			}
			// Subscribers are notified in both branches, after the list has been updated or
			// cleared.
			if(fzGewählt!=null)
				fzGewählt();
		}

		/// <summary>
		/// Showing cancelled entries also ticks Verbucht. If that changes Verbucht, its own handler
		/// searches first, and this handler then searches again.
		/// </summary>
		private void cbStorniert_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbStorniert.Checked==true)
				cbVerbucht.Checked=true;
			if(pickFahrzeug.DatensatzID!=0)
			{
				SucheBeginnen(tbSuchbegriff.Text,cobSuchfilter.Text,pickFahrzeug.DatensatzID);
			}
		}

		private void cbVerbucht_CheckedChanged(object sender, System.EventArgs e)
		{
			if(pickFahrzeug.DatensatzID!=0)
			{
				SucheBeginnen(tbSuchbegriff.Text,cobSuchfilter.Text,pickFahrzeug.DatensatzID);
			}
		}

		private void FahrtenbuchSuchPanel_Load(object sender, System.EventArgs e)
		{
			if(User.Current==null)
				return;
			
		}
		
		#region Zusatzsuche
		/// <summary>
		/// These handlers enable the matching filter control and rerun the search through the
		/// parameterless overload. They do not check the vehicle ID, so with no vehicle chosen the
		/// query filters on ID 0.
		/// </summary>
		private void cbFahrer_CheckedChanged(object sender, System.EventArgs e)
		{
			cobFahrer.Enabled=cbFahrer.Checked;
			SucheBeginnen();
		}

		private void cobFahrer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cobFahrer.SelectedIndex!=-1)
				SucheBeginnen();
		}

		private void cbFahrtzeit_CheckedChanged(object sender, System.EventArgs e)
		{
			// The condition, the date and the departure/arrival choice are switched on and off
			// together with the trip-time checkbox.
			cobAbfahrtBedingung.Enabled=pickAbfahrt.Enabled=cobAnAb.Enabled=cbFahrtzeit.Checked;
			SucheBeginnen();
		}

		private void cbNutzung_CheckedChanged(object sender, System.EventArgs e)
		{
			pickKategorie.Enabled=cbNutzung.Checked;
			SucheBeginnen();
		}

		/// <summary>
		/// A category ID of 0 means the picker was cleared, and then no new search runs.
		/// </summary>
		private void pickNutzung_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if(pickKategorie.StrukturenID!=0)
			{
				SucheBeginnen();
			}
		}

		private void pickAbfahrt_ContentChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void cobAbfahrtBedingung_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cobAbfahrtBedingung.SelectedIndex!=-1)
				SucheBeginnen();
		}

		private void cobAnAb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cobAnAb.SelectedIndex!=-1)
				SucheBeginnen();
		}

		/// <summary>
		/// Each usage checkbox only reruns the search; SucheBeginnen reads all three when it builds
		/// the exclusions.
		/// </summary>
		private void cbP_CheckedChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void cbWA_CheckedChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void cbG_CheckedChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}
		#endregion
	}
}
