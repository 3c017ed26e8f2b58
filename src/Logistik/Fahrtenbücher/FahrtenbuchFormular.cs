/*
 * Windows Forms editor for a vehicle logbook: a search panel on the left lists the entries of the
 * chosen vehicle, and a tab on the right edits one trip at a time through the current record,
 * reached via fb. When a list entry or a new record opens, the tab is filled from the record, and
 * DatenÜbernehmen writes the controls back before the base class saves. Odometer and distance are
 * kept consistent with the previous entry, a return trip and a route suggestion can be saved along
 * with a trip, and booked entries are cancelled rather than deleted or changed in place. A whole
 * journey can be entered as several entries in one save, and the last chosen vehicle is stored per
 * user when the form closes and restored when it loads.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.Base;
using Fenvito.Globalization;
using CallaTia;
using System.ComponentModel;
using System.Collections.Generic;
using Fenvito.Dal.Schema;
using System.Linq;
using WindowsControlLibrary.SpecialControls;

namespace Logistik.Fahrtenbücher
{
	/// <summary>
	/// Formular zum Fahrtenbuchschreiben
	/// </summary>
	public class FahrtenbuchFormular : FenvitoFormular
	{
		#region Member

		private FenvitoTabControl tabControlFahrtenbuch;
		private TabPage tpFahrt;
		private FahrtenbuchSuchPanel ucsuchPanel;
		private GroupBox groupBox4;
		private PersonalModul.LeiharbeiterPicker pickerFremd;
		private PersonalModul.PersonalPicker pickerPersonal;
		private FenvitoDatePicker pickDateAbfahrt;
		private DecimalTextBox tbEntfernung;
		private DecimalTextBox tbKmStand;
		private FenvitoDatePicker pickDateAnkunft;
		private FenvitoTextBox tbBemerkungen;
		private ToolBarButton buBuchen;
		private Panel panelDauer;
		private FenvitoCheckBox cbRückfahrt;
		private FenvitoNumericUpDown numDauerStd;
		private FenvitoNumericUpDown numDauerMin;
		private AnschriftsFeld ucAnschVon;
		private AnschriftsFeld ucAnschNach;
		private FenvitoComboBox cobRoute;
		private GroupBox gbRoute;
		private FenvitoTimePicker pickZeitAbfahrt;
		private FenvitoTimePicker pickZeitAnkunft;
		private ToolBarButton buErinnerung;
		private ImageList imageListReise;
		/// <summary>
		/// Entry whose end odometer a new or edited entry starts from; filled through the ref
		/// parameters of LetztenEintragSetzen, which most handlers call again before they read it.
		/// </summary>
		private Fahrtenbuch letzterEintrag;
		/// <summary>
		/// Second entry filled by LetztenEintragSetzen; the odometer Leave handlers use its
		/// KmStandEnde as the reference reading when it and letzterEintrag are both set.
		/// </summary>
		private Fahrtenbuch voraktuell;
		/// <summary>
		/// ID of a booked entry that AktionenBeiBearbeiten cancelled so that it could be replaced;
		/// Verwerfen undoes that cancellation while this is non-zero, and Speichern sets it back to
		/// 0.
		/// </summary>
		private int idBuffer;
		/// <summary>
		/// True between a confirmed ReiseEintragen and the following Speichern or Verwerfen, so
		/// that those two handle the journey rows in lvreise instead of the single trip.
		/// </summary>
		private bool isReise;
		/// <summary>
		/// Journey picked in ReiseEintragen; Speichern reads each trip from it by the ID in the row
		/// Tag and stamps its ID on the new entries.
		/// </summary>
		private Logistik.Reisen.Reise rei;
		private ImageList imageListToolbar;
		/// <summary>
		/// Rows returned by the journey dialog; only even-indexed rows are read, each giving one
		/// trip with departure in sub-item 2 and arrival in sub-item 4.
		/// </summary>
		private ListView lvreise;
		private ToolBarButton buEreignis;
		private GroupBox gbAbfahrt;
		private GroupBox gbAnkunft;
		private FenvitoLabel laAufenthalt;
		private FenvitoLabel laMin;
		private FenvitoLabel laStd;
		private FenvitoLabel laInfo;
		private FenvitoLabel laABDatum;
		private FenvitoLabel laABZeit;
		private FenvitoLabel laEntfernung;
		private FenvitoLabel laANDatum;
		private FenvitoLabel laANZeit;
		private FenvitoLabel laKMStand;
		private ToolBarButton buPrint;
		private FenvitoLabel laFahrer;
		private FenvitoComboBox cobNutzung;
		private StrukturenPicker pickKategorie;
		private FenvitoLabel laKategorie;
		private FenvitoLabel laNutzung;
		private FenvitoCheckBox chFremdpersonal;
		/// <summary>
		/// Container for components that need disposal, created in InitializeComponent and released
		/// in Dispose.
		/// </summary>
		private IContainer components;

		// Tabellenvariablen
		private FahrtenbuchTable ftab;
		private FahrzeugrouteTable rtab;
		private FahrzeugerinnerungTable eritab;
		private FahrtenbuchreiseTable reitab;
		private FahrtenbuchreisezuordnungTable reizutab;

		#endregion

		#region Standard
		/// <summary>
		/// Bereinigt alle verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FahrtenbuchFormular));
			this.tabControlFahrtenbuch = new WindowsControlLibrary.FenvitoTabControl();
			this.tpFahrt = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.laNutzung = new WindowsControlLibrary.FenvitoLabel();
			this.laFahrer = new WindowsControlLibrary.FenvitoLabel();
			this.cobNutzung = new WindowsControlLibrary.FenvitoComboBox();
			this.cbRückfahrt = new WindowsControlLibrary.FenvitoCheckBox();
			this.panelDauer = new System.Windows.Forms.Panel();
			this.numDauerMin = new WindowsControlLibrary.FenvitoNumericUpDown();
			this.numDauerStd = new WindowsControlLibrary.FenvitoNumericUpDown();
			this.laAufenthalt = new WindowsControlLibrary.FenvitoLabel();
			this.laMin = new WindowsControlLibrary.FenvitoLabel();
			this.laStd = new WindowsControlLibrary.FenvitoLabel();
			this.tbBemerkungen = new WindowsControlLibrary.FenvitoTextBox();
			this.pickerFremd = new PersonalModul.LeiharbeiterPicker();
			this.pickerPersonal = new PersonalModul.PersonalPicker();
			this.laInfo = new WindowsControlLibrary.FenvitoLabel();
			this.laKategorie = new WindowsControlLibrary.FenvitoLabel();
			this.pickKategorie = new WindowsControlLibrary.SpecialControls.StrukturenPicker();
			this.gbAbfahrt = new System.Windows.Forms.GroupBox();
			this.pickZeitAbfahrt = new WindowsControlLibrary.FenvitoTimePicker();
			this.laABDatum = new WindowsControlLibrary.FenvitoLabel();
			this.laABZeit = new WindowsControlLibrary.FenvitoLabel();
			this.pickDateAbfahrt = new WindowsControlLibrary.FenvitoDatePicker();
			this.ucAnschVon = new WindowsControlLibrary.AnschriftsFeld();
			this.gbAnkunft = new System.Windows.Forms.GroupBox();
			this.tbEntfernung = new WindowsControlLibrary.DecimalTextBox();
			this.laEntfernung = new WindowsControlLibrary.FenvitoLabel();
			this.tbKmStand = new WindowsControlLibrary.DecimalTextBox();
			this.laANDatum = new WindowsControlLibrary.FenvitoLabel();
			this.laANZeit = new WindowsControlLibrary.FenvitoLabel();
			this.pickDateAnkunft = new WindowsControlLibrary.FenvitoDatePicker();
			this.laKMStand = new WindowsControlLibrary.FenvitoLabel();
			this.pickZeitAnkunft = new WindowsControlLibrary.FenvitoTimePicker();
			this.ucAnschNach = new WindowsControlLibrary.AnschriftsFeld();
			this.gbRoute = new System.Windows.Forms.GroupBox();
			this.cobRoute = new WindowsControlLibrary.FenvitoComboBox();
			this.imageListReise = new System.Windows.Forms.ImageList(this.components);
			this.buBuchen = new System.Windows.Forms.ToolBarButton();
			this.buErinnerung = new System.Windows.Forms.ToolBarButton();
			this.buEreignis = new System.Windows.Forms.ToolBarButton();
			this.imageListToolbar = new System.Windows.Forms.ImageList(this.components);
			this.buPrint = new System.Windows.Forms.ToolBarButton();
			this.chFremdpersonal = new WindowsControlLibrary.FenvitoCheckBox();
			this.ucsuchPanel = new Logistik.Fahrtenbücher.FahrtenbuchSuchPanel();
			this.tabControlFahrtenbuch.SuspendLayout();
			this.tpFahrt.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.panelDauer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDauerMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDauerStd)).BeginInit();
			this.gbAbfahrt.SuspendLayout();
			this.gbAnkunft.SuspendLayout();
			this.gbRoute.SuspendLayout();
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
			this.buNeu.DropDownMenu = this.itemMenu;
			this.buNeu.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			// 
			// buBearbeiten
			// 
			this.buBearbeiten.ImageIndex = 1;
			// 
			// buSpeichern
			// 
			this.buSpeichern.ImageIndex = 2;
			// 
			// buVerwerfen
			// 
			this.buVerwerfen.ImageIndex = 3;
			// 
			// buLöschen
			// 
			this.buLöschen.ImageIndex = 4;
			// 
			// buBeenden
			// 
			this.buBeenden.ImageIndex = 6;
			// 
			// buHilfe
			// 
			this.buHilfe.ImageIndex = 5;
			// 
			// toolBar
			// 
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.buBuchen,
            this.buErinnerung,
            this.buEreignis,
            this.buPrint});
			this.toolBar.ImageList = this.imageListToolbar;
			this.toolBar.Size = new System.Drawing.Size(931, 42);
			this.toolBar.TabIndex = 0;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(320, 592);
			this.buAbbrechen.TabIndex = 2;
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(240, 592);
			this.buOK.TabIndex = 1;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(400, 592);
			this.buErweitern.TabIndex = 3;
			// 
			// tabControlFahrtenbuch
			// 
			this.tabControlFahrtenbuch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControlFahrtenbuch.ControlGuid = new System.Guid("c5ef2d3f-2477-4420-9e64-3ff120a44a57");
			this.tabControlFahrtenbuch.Controls.Add(this.tpFahrt);
			this.tabControlFahrtenbuch.Location = new System.Drawing.Point(440, 48);
			this.tabControlFahrtenbuch.Name = "tabControlFahrtenbuch";
			this.tabControlFahrtenbuch.SelectedIndex = 0;
			this.tabControlFahrtenbuch.Size = new System.Drawing.Size(495, 637);
			this.tabControlFahrtenbuch.TabIndex = 4;
			// 
			// tpFahrt
			// 
			this.tpFahrt.Controls.Add(this.groupBox4);
			this.tpFahrt.Controls.Add(this.gbAbfahrt);
			this.tpFahrt.Controls.Add(this.gbAnkunft);
			this.tpFahrt.Location = new System.Drawing.Point(4, 24);
			this.tpFahrt.Name = "tpFahrt";
			this.tpFahrt.Size = new System.Drawing.Size(487, 609);
			this.tpFahrt.TabIndex = 0;
			this.tpFahrt.Text = "Fahrt";
			// 
			// groupBox4
			// 
			this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox4.Controls.Add(this.chFremdpersonal);
			this.groupBox4.Controls.Add(this.laNutzung);
			this.groupBox4.Controls.Add(this.laFahrer);
			this.groupBox4.Controls.Add(this.pickerPersonal);
			this.groupBox4.Controls.Add(this.pickerFremd);
			this.groupBox4.Controls.Add(this.cobNutzung);
			this.groupBox4.Controls.Add(this.cbRückfahrt);
			this.groupBox4.Controls.Add(this.panelDauer);
			this.groupBox4.Controls.Add(this.tbBemerkungen);
			this.groupBox4.Controls.Add(this.laInfo);
			this.groupBox4.Controls.Add(this.laKategorie);
			this.groupBox4.Controls.Add(this.pickKategorie);
			this.groupBox4.Location = new System.Drawing.Point(0, 360);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(487, 167);
			this.groupBox4.TabIndex = 29;
			this.groupBox4.TabStop = false;
			// 
			// laNutzung
			// 
			this.laNutzung.Location = new System.Drawing.Point(8, 72);
			this.laNutzung.Name = "laNutzung";
			this.laNutzung.Size = new System.Drawing.Size(64, 23);
			this.laNutzung.TabIndex = 56;
			this.laNutzung.Text = "Nutzung";
			this.laNutzung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laFahrer
			// 
			this.laFahrer.Location = new System.Drawing.Point(8, 12);
			this.laFahrer.Name = "laFahrer";
			this.laFahrer.Size = new System.Drawing.Size(48, 23);
			this.laFahrer.TabIndex = 54;
			this.laFahrer.Text = "Fahrer";
			this.laFahrer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobNutzung
			// 
			this.cobNutzung.Location = new System.Drawing.Point(96, 72);
			this.cobNutzung.Name = "cobNutzung";
			this.cobNutzung.Size = new System.Drawing.Size(240, 23);
			this.cobNutzung.TabIndex = 53;
			// 
			// cbRückfahrt
			// 
			this.cbRückfahrt.Location = new System.Drawing.Point(8, 45);
			this.cbRückfahrt.Name = "cbRückfahrt";
			this.cbRückfahrt.Size = new System.Drawing.Size(80, 16);
			this.cbRückfahrt.TabIndex = 32;
			this.cbRückfahrt.Text = "Rückfahrt";
			this.toolTip.SetToolTip(this.cbRückfahrt, "Trägt zur aktuellen Fahrt die Rückfahrt mit ein");
			this.cbRückfahrt.CheckedChanged += new System.EventHandler(this.cbRückfahrt_CheckedChanged);
			// 
			// panelDauer
			// 
			this.panelDauer.Controls.Add(this.numDauerMin);
			this.panelDauer.Controls.Add(this.numDauerStd);
			this.panelDauer.Controls.Add(this.laAufenthalt);
			this.panelDauer.Controls.Add(this.laMin);
			this.panelDauer.Controls.Add(this.laStd);
			this.panelDauer.Location = new System.Drawing.Point(96, 36);
			this.panelDauer.Name = "panelDauer";
			this.panelDauer.Size = new System.Drawing.Size(375, 32);
			this.panelDauer.TabIndex = 52;
			this.panelDauer.Visible = false;
			// 
			// numDauerMin
			// 
			this.numDauerMin.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numDauerMin.Location = new System.Drawing.Point(193, 6);
			this.numDauerMin.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.numDauerMin.Name = "numDauerMin";
			this.numDauerMin.Size = new System.Drawing.Size(56, 21);
			this.numDauerMin.TabIndex = 36;
			// 
			// numDauerStd
			// 
			this.numDauerStd.Location = new System.Drawing.Point(80, 6);
			this.numDauerStd.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.numDauerStd.Name = "numDauerStd";
			this.numDauerStd.Size = new System.Drawing.Size(56, 21);
			this.numDauerStd.TabIndex = 34;
			// 
			// laAufenthalt
			// 
			this.laAufenthalt.Location = new System.Drawing.Point(3, 7);
			this.laAufenthalt.Name = "laAufenthalt";
			this.laAufenthalt.Size = new System.Drawing.Size(64, 16);
			this.laAufenthalt.TabIndex = 53;
			this.laAufenthalt.Text = "Aufenthalt:";
			this.laAufenthalt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laMin
			// 
			this.laMin.Location = new System.Drawing.Point(255, 6);
			this.laMin.Name = "laMin";
			this.laMin.Size = new System.Drawing.Size(32, 23);
			this.laMin.TabIndex = 50;
			this.laMin.Text = "Min.";
			this.laMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laStd
			// 
			this.laStd.Location = new System.Drawing.Point(142, 9);
			this.laStd.Name = "laStd";
			this.laStd.Size = new System.Drawing.Size(32, 16);
			this.laStd.TabIndex = 51;
			this.laStd.Text = "Std.";
			this.laStd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBemerkungen
			// 
			this.tbBemerkungen.AcceptsReturn = true;
			this.tbBemerkungen.AcceptsTab = true;
			this.tbBemerkungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbBemerkungen.Location = new System.Drawing.Point(96, 136);
			this.tbBemerkungen.MaxLength = 100;
			this.tbBemerkungen.Multiline = true;
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbBemerkungen.Size = new System.Drawing.Size(380, 14);
			this.tbBemerkungen.TabForwardHandling = false;
			this.tbBemerkungen.TabIndex = 40;
			// 
			// pickerFremd
			// 
			this.pickerFremd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pickerFremd.Leiharbeiter = null;
			this.pickerFremd.Location = new System.Drawing.Point(204, 12);
			this.pickerFremd.Name = "pickerFremd";
			this.pickerFremd.Size = new System.Drawing.Size(268, 21);
			this.pickerFremd.TabIndex = 47;
			this.pickerFremd.Visible = false;
			// 
			// pickerPersonal
			// 
			this.pickerPersonal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pickerPersonal.Location = new System.Drawing.Point(204, 12);
			this.pickerPersonal.Mitarbeiter = null;
			this.pickerPersonal.Name = "pickerPersonal";
			this.pickerPersonal.Size = new System.Drawing.Size(268, 21);
			this.pickerPersonal.TabIndex = 44;
			// 
			// laInfo
			// 
			this.laInfo.Location = new System.Drawing.Point(8, 136);
			this.laInfo.Name = "laInfo";
			this.laInfo.Size = new System.Drawing.Size(56, 32);
			this.laInfo.TabIndex = 33;
			this.laInfo.Text = "Zweck/ Info";
			this.laInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKategorie
			// 
			this.laKategorie.Location = new System.Drawing.Point(8, 104);
			this.laKategorie.Name = "laKategorie";
			this.laKategorie.Size = new System.Drawing.Size(64, 23);
			this.laKategorie.TabIndex = 29;
			this.laKategorie.Text = "Kategorie";
			this.laKategorie.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pickKategorie
			// 
			this.pickKategorie.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pickKategorie.Location = new System.Drawing.Point(96, 106);
			this.pickKategorie.Name = "pickKategorie";
			this.pickKategorie.Protected = false;
			this.pickKategorie.Size = new System.Drawing.Size(380, 24);
			this.pickKategorie.TabIndex = 38;
			// 
			// gbAbfahrt
			// 
			this.gbAbfahrt.Controls.Add(this.pickZeitAbfahrt);
			this.gbAbfahrt.Controls.Add(this.laABDatum);
			this.gbAbfahrt.Controls.Add(this.laABZeit);
			this.gbAbfahrt.Controls.Add(this.pickDateAbfahrt);
			this.gbAbfahrt.Controls.Add(this.ucAnschVon);
			this.gbAbfahrt.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbAbfahrt.Location = new System.Drawing.Point(0, 0);
			this.gbAbfahrt.Name = "gbAbfahrt";
			this.gbAbfahrt.Size = new System.Drawing.Size(487, 144);
			this.gbAbfahrt.TabIndex = 22;
			this.gbAbfahrt.TabStop = false;
			this.gbAbfahrt.Text = "Abfahrt";
			// 
			// pickZeitAbfahrt
			// 
			this.pickZeitAbfahrt.Location = new System.Drawing.Point(262, 21);
			this.pickZeitAbfahrt.MinuteStepping = 5;
			this.pickZeitAbfahrt.Name = "pickZeitAbfahrt";
			this.pickZeitAbfahrt.Size = new System.Drawing.Size(56, 21);
			this.pickZeitAbfahrt.TabIndex = 12;
			// 
			// laABDatum
			// 
			this.laABDatum.Location = new System.Drawing.Point(8, 21);
			this.laABDatum.Name = "laABDatum";
			this.laABDatum.Size = new System.Drawing.Size(48, 16);
			this.laABDatum.TabIndex = 22;
			this.laABDatum.Text = "Datum";
			this.laABDatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laABZeit
			// 
			this.laABZeit.Location = new System.Drawing.Point(224, 21);
			this.laABZeit.Name = "laABZeit";
			this.laABZeit.Size = new System.Drawing.Size(32, 16);
			this.laABZeit.TabIndex = 12;
			this.laABZeit.Text = "Zeit";
			this.laABZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pickDateAbfahrt
			// 
			this.pickDateAbfahrt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.pickDateAbfahrt.Location = new System.Drawing.Point(96, 20);
			this.pickDateAbfahrt.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.pickDateAbfahrt.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.pickDateAbfahrt.Name = "pickDateAbfahrt";
			this.pickDateAbfahrt.Size = new System.Drawing.Size(86, 24);
			this.pickDateAbfahrt.TabIndex = 10;
			this.pickDateAbfahrt.ContentChanged += new System.EventHandler(this.pickDateAbfahrt_ContentChanged);
			// 
			// ucAnschVon
			// 
			this.ucAnschVon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ucAnschVon.Location = new System.Drawing.Point(11, 50);
			this.ucAnschVon.Name = "ucAnschVon";
			this.ucAnschVon.Size = new System.Drawing.Size(467, 88);
			this.ucAnschVon.TabIndex = 14;
			// 
			// gbAnkunft
			// 
			this.gbAnkunft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbAnkunft.Controls.Add(this.tbEntfernung);
			this.gbAnkunft.Controls.Add(this.laEntfernung);
			this.gbAnkunft.Controls.Add(this.tbKmStand);
			this.gbAnkunft.Controls.Add(this.laANDatum);
			this.gbAnkunft.Controls.Add(this.laANZeit);
			this.gbAnkunft.Controls.Add(this.pickDateAnkunft);
			this.gbAnkunft.Controls.Add(this.laKMStand);
			this.gbAnkunft.Controls.Add(this.pickZeitAnkunft);
			this.gbAnkunft.Controls.Add(this.ucAnschNach);
			this.gbAnkunft.Location = new System.Drawing.Point(0, 165);
			this.gbAnkunft.Name = "gbAnkunft";
			this.gbAnkunft.Size = new System.Drawing.Size(487, 176);
			this.gbAnkunft.TabIndex = 23;
			this.gbAnkunft.TabStop = false;
			this.gbAnkunft.Text = "Ankunft";
			// 
			// tbEntfernung
			// 
			this.tbEntfernung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.tbEntfernung.Format = "n1";
			this.tbEntfernung.Location = new System.Drawing.Point(367, 144);
			this.tbEntfernung.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbEntfernung.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbEntfernung.Name = "tbEntfernung";
			this.tbEntfernung.Size = new System.Drawing.Size(108, 21);
			this.tbEntfernung.TabIndex = 26;
			this.tbEntfernung.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
			this.tbEntfernung.Leave += new System.EventHandler(this.tbEntfernung_Leave);
			// 
			// laEntfernung
			// 
			this.laEntfernung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.laEntfernung.Location = new System.Drawing.Point(263, 144);
			this.laEntfernung.Name = "laEntfernung";
			this.laEntfernung.Size = new System.Drawing.Size(108, 23);
			this.laEntfernung.TabIndex = 31;
			this.laEntfernung.Text = "Entfernung in Km";
			this.laEntfernung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKmStand
			// 
			this.tbKmStand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbKmStand.Format = "n1";
			this.tbKmStand.Location = new System.Drawing.Point(96, 146);
			this.tbKmStand.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbKmStand.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbKmStand.Name = "tbKmStand";
			this.tbKmStand.Size = new System.Drawing.Size(147, 21);
			this.tbKmStand.TabIndex = 24;
			this.toolTip.SetToolTip(this.tbKmStand, "Km Stand am Ende der Fahrt (bei Eingabe mit Rückfahrt wird Wert automatisch auf d" +
                    "ie Beiden Fahrten aufgeteilt)");
			this.tbKmStand.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
			this.tbKmStand.Leave += new System.EventHandler(this.tbKmStand_Leave);
			// 
			// laANDatum
			// 
			this.laANDatum.Location = new System.Drawing.Point(8, 24);
			this.laANDatum.Name = "laANDatum";
			this.laANDatum.Size = new System.Drawing.Size(48, 16);
			this.laANDatum.TabIndex = 29;
			this.laANDatum.Text = "Datum";
			this.laANDatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laANZeit
			// 
			this.laANZeit.Location = new System.Drawing.Point(224, 24);
			this.laANZeit.Name = "laANZeit";
			this.laANZeit.Size = new System.Drawing.Size(32, 16);
			this.laANZeit.TabIndex = 24;
			this.laANZeit.Text = "Zeit";
			this.laANZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pickDateAnkunft
			// 
			this.pickDateAnkunft.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.pickDateAnkunft.Location = new System.Drawing.Point(96, 20);
			this.pickDateAnkunft.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.pickDateAnkunft.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.pickDateAnkunft.Name = "pickDateAnkunft";
			this.pickDateAnkunft.Size = new System.Drawing.Size(86, 24);
			this.pickDateAnkunft.TabIndex = 18;
			// 
			// laKMStand
			// 
			this.laKMStand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.laKMStand.Location = new System.Drawing.Point(8, 144);
			this.laKMStand.Name = "laKMStand";
			this.laKMStand.Size = new System.Drawing.Size(107, 23);
			this.laKMStand.TabIndex = 24;
			this.laKMStand.Text = "Km Stand";
			this.laKMStand.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pickZeitAnkunft
			// 
			this.pickZeitAnkunft.Location = new System.Drawing.Point(262, 20);
			this.pickZeitAnkunft.MinuteStepping = 5;
			this.pickZeitAnkunft.Name = "pickZeitAnkunft";
			this.pickZeitAnkunft.Size = new System.Drawing.Size(56, 24);
			this.pickZeitAnkunft.TabIndex = 20;
			// 
			// ucAnschNach
			// 
			this.ucAnschNach.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ucAnschNach.Location = new System.Drawing.Point(8, 50);
			this.ucAnschNach.Name = "ucAnschNach";
			this.ucAnschNach.Size = new System.Drawing.Size(467, 87);
			this.ucAnschNach.TabIndex = 22;
			// 
			// gbRoute
			// 
			this.gbRoute.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbRoute.Controls.Add(this.cobRoute);
			this.gbRoute.Location = new System.Drawing.Point(0, 144);
			this.gbRoute.Name = "gbRoute";
			this.gbRoute.Size = new System.Drawing.Size(483, 48);
			this.gbRoute.TabIndex = 28;
			this.gbRoute.TabStop = false;
			this.gbRoute.Text = "Route";
			// 
			// cobRoute
			// 
			this.cobRoute.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cobRoute.Location = new System.Drawing.Point(96, 32);
			this.cobRoute.Name = "cobRoute";
			this.cobRoute.Size = new System.Drawing.Size(375, 21);
			this.cobRoute.TabIndex = 16;
			this.toolTip.SetToolTip(this.cobRoute, "Die einzelnen Abschnitte bitte mit -(Bindestrich) trennen");
			this.cobRoute.SelectedIndexChanged += new System.EventHandler(this.cobRoute_SelectedIndexChanged);
			// 
			// imageListReise
			// 
			this.imageListReise.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListReise.ImageStream")));
			this.imageListReise.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListReise.Images.SetKeyName(0, "");
			this.imageListReise.Images.SetKeyName(1, "");
			this.imageListReise.Images.SetKeyName(2, "");
			// 
			// buBuchen
			// 
			this.buBuchen.ImageIndex = 8;
			this.buBuchen.Name = "buBuchen";
			this.buBuchen.Text = "Buchen";
			// 
			// buErinnerung
			// 
			this.buErinnerung.ImageIndex = 13;
			this.buErinnerung.Name = "buErinnerung";
			this.buErinnerung.Text = "Erinnerung";
			this.buErinnerung.ToolTipText = "Erinnerungen zum Fahrzeug eintragen";
			// 
			// buEreignis
			// 
			this.buEreignis.ImageIndex = 11;
			this.buEreignis.Name = "buEreignis";
			this.buEreignis.Text = "Ereignis";
			this.buEreignis.ToolTipText = "Ereignisse zu aktueller Fahrt eintragen";
			// 
			// imageListToolbar
			// 
			this.imageListToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolbar.ImageStream")));
			this.imageListToolbar.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListToolbar.Images.SetKeyName(0, "");
			this.imageListToolbar.Images.SetKeyName(1, "");
			this.imageListToolbar.Images.SetKeyName(2, "");
			this.imageListToolbar.Images.SetKeyName(3, "");
			this.imageListToolbar.Images.SetKeyName(4, "");
			this.imageListToolbar.Images.SetKeyName(5, "");
			this.imageListToolbar.Images.SetKeyName(6, "");
			this.imageListToolbar.Images.SetKeyName(7, "");
			this.imageListToolbar.Images.SetKeyName(8, "");
			this.imageListToolbar.Images.SetKeyName(9, "");
			this.imageListToolbar.Images.SetKeyName(10, "");
			this.imageListToolbar.Images.SetKeyName(11, "");
			this.imageListToolbar.Images.SetKeyName(12, "");
			this.imageListToolbar.Images.SetKeyName(13, "");
			this.imageListToolbar.Images.SetKeyName(14, "");
			// 
			// buPrint
			// 
			this.buPrint.ImageIndex = 14;
			this.buPrint.Name = "buPrint";
			this.buPrint.Text = "Drucken";
			// 
			// chFremdpersonal
			// 
			this.chFremdpersonal.AutoSize = true;
			this.chFremdpersonal.Location = new System.Drawing.Point(96, 20);
			this.chFremdpersonal.Name = "chFremdpersonal";
			this.chFremdpersonal.Size = new System.Drawing.Size(111, 19);
			this.chFremdpersonal.TabIndex = 48;
			this.chFremdpersonal.Text = "Fremdpersonal";
			this.chFremdpersonal.UseVisualStyleBackColor = true;
			this.chFremdpersonal.CheckedChanged += new System.EventHandler(this.chFremdpersonal_CheckedChanged);
			// 
			// ucsuchPanel
			// 
			this.ucsuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
			this.ucsuchPanel.AutomatischeSuche = true;
			this.ucsuchPanel.Location = new System.Drawing.Point(0, 48);
			this.ucsuchPanel.Name = "ucsuchPanel";
			this.ucsuchPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 57);
			this.ucsuchPanel.ProtectedSperre = true;
			this.ucsuchPanel.Size = new System.Drawing.Size(432, 533);
			this.ucsuchPanel.SucheBeimStart = true;
			this.ucsuchPanel.TabIndex = 0;
			// 
			// FahrtenbuchFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(931, 626);
			this.Controls.Add(this.tabControlFahrtenbuch);
			this.Controls.Add(this.ucsuchPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(935, 648);
			this.Name = "FahrtenbuchFormular";
			this.Text = "Fahrtenbuch";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FahrtenbuchFormular_FormClosing);
			this.Load += new System.EventHandler(this.FahrtenbuchFormular_Load);
			this.Controls.SetChildIndex(this.ucsuchPanel, 0);
			this.Controls.SetChildIndex(this.tabControlFahrtenbuch, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.tabControlFahrtenbuch.ResumeLayout(false);
			this.tpFahrt.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.panelDauer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numDauerMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDauerStd)).EndInit();
			this.gbAbfahrt.ResumeLayout(false);
			this.gbAnkunft.ResumeLayout(false);
			this.gbAnkunft.PerformLayout();
			this.gbRoute.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion Vom Windows Form-Designer generierter Code
		#endregion Standard

		#region Code

		/// <summary>
		/// Generiert von aussen eine instanz falls keine Lizenz vorhanden ist für die Designer
		/// </summary>
		public FahrtenbuchFormular()
			: base(LizenzTyp.WaWi_Logistik_Fahrtenbuch, "A0")
		{
			// Tabellen nachladen
			ftab = Tables.Fahrtenbuch;
			// Tables are assigned before InitializeComponent, so they are set even when the early
			// return below skips the rest of the setup.
			rtab = Tables.Fahrzeugroute;
			eritab = Tables.Fahrzeugerinnerung;
			reitab = Tables.Fahrtenbuchreise;
			reizutab = Tables.Fahrtenbuchreisezuordnung;

			// Notwendig für den Designer
			InitializeComponent();
			// Must run after InitializeComponent, because it overwrites positions and one size set
			// there; some values differ, such as tbEntfernung at x 363 instead of 367 and
			// pickerFremd at (208, 1) instead of (204, 12).
			MicrosoftDesignerBugFix();

			//only if Logged in
			if (Benutzerverwaltung.User.Current == null) { return; }

			// Binds the search panel and tab control to the base form's record handling; every
			// handler below relies on ucsuchPanel.ActiveListView existing after this call.
			this.InitFenvitoBaseClass(ucsuchPanel, tabControlFahrtenbuch, false);
			ucsuchPanel.ActiveListView.SelectedIndexChanged += ActiveListView_SelectedIndexChanged;
			ucsuchPanel.ActiveListView.SelectedIndexChanged += fahrtenbuchsuchpanel_ListView_SelectedIndexChanged;
			ucsuchPanel.ActiveListView.ItemActivate += ActiveListView_ItemActivate;

			// Tablaod-Methoden in tabLoadManager registrieren.
			TabLoader.Add(tpFahrt, TabFahrtLaden);

			//Deactivate buttons first
			buNeu.Enabled = false;
			// Booking and new entries stay disabled until ucsuchPanel_fzgewählt sees a selected
			// vehicle.
			buBuchen.Enabled = false;

			// Each added button is removed and reinserted at a fixed index, counted among the
			// buttons the base form already puts on the toolbar.
			toolBar.Buttons.Remove(buBuchen);
			toolBar.Buttons.Insert(6, buBuchen);

			toolBar.Buttons.Remove(buErinnerung);
			toolBar.Buttons.Insert(8, buErinnerung);

			toolBar.Buttons.Remove(buEreignis);
			toolBar.Buttons.Insert(9, buEreignis);

			toolBar.Buttons.Remove(buPrint);
			toolBar.Buttons.Insert(10, buPrint);
			// The window's own Drucken (its reports) takes the place of the base's.
			toolBar.Buttons.Remove(buDrucken);

			// Printing becomes available when a vehicle is chosen or a list entry is selected.
			buPrint.Enabled = false;

			toolBar.ButtonClick += new ToolBarButtonClickEventHandler(toolBar_ButtonClick);
			ucsuchPanel.fzGewählt += new FahrtenbuchSuchPanel.ehFzgewählt(ucsuchPanel_fzgewählt);
			// Both place and postcode of both addresses rebuild the route suggestions, so typing
			// in any of the four boxes refreshes cobRoute.
			ucAnschVon.tbOrt.TextChanged += new EventHandler(tbOrt_TextChanged);
			ucAnschNach.tbOrt.TextChanged += new EventHandler(tbOrt_TextChanged);
			ucAnschVon.tbPLZ.TextChanged += new EventHandler(tbOrt_TextChanged);
			ucAnschNach.tbPLZ.TextChanged += new EventHandler(tbOrt_TextChanged);

			// The usage list is filled in the order of NutzungsArt.GetValues, and the code uses an
			// entry's Nutzungsid directly as the index into this list.
			cobNutzung.Items.AddRange(Logistik.Tools.NutzungsArt.GetValues());

			pickKategorie.StrukturTyp = StrukturTyp.FuhrparkKategorie;
			pickKategorie.User = user;

			numDauerMin.Value = 0;
			numDauerStd.Value = 0;

			ucAnschVon.User = Benutzerverwaltung.User.Current;
			ucAnschNach.User = Benutzerverwaltung.User.Current;

			// Right-clicking the route group opens the route list editor.
			gbRoute.ContextMenu = new ContextMenu(new MenuItem[] {
				new MenuItem(Sprachtools.Translate("Routenliste Bearbeiten"), RoutenBearbeiten)
			});

			// The New button's drop-down offers entering a whole journey instead of a single trip.
			buNeu.DropDownMenu = new ContextMenu(new MenuItem[] {
				new MenuItem(Sprachtools.Translate("Reise eintragen"), ReiseEintragen)
			});
		}

		/// <summary>
		/// Platziert alle Elemente nach Borders
		/// </summary>
		void MicrosoftDesignerBugFix()
		{
			// Hard-coded positions and one size for the trip tab's controls; a control added to
			// the tab needs its position here too, or it keeps the one set during initialization.
			pickZeitAbfahrt.Location = new Point(262, 21);
			laABDatum.Location = new Point(8, 21);
			laABZeit.Location = new Point(224, 21);
			pickDateAbfahrt.Location = new Point(96, 20);
			ucAnschVon.Location = new Point(11, 50);
			cobRoute.Location = new Point(96, 32);
			tbEntfernung.Location = new Point(363, 144);
			laEntfernung.Location = new Point(259, 144);
			tbKmStand.Location = new Point(96, 144);
			laANDatum.Location = new Point(8, 21);
			laANZeit.Location = new Point(224, 21);
			pickDateAnkunft.Location = new Point(96, 20);
			laKMStand.Location = new Point(8, 144);
			pickZeitAnkunft.Location = new Point(262, 20);
			ucAnschNach.Location = new Point(8, 50);
			cbRückfahrt.Location = new Point(11, 45);
			panelDauer.Location = new Point(96, 36);
			numDauerMin.Location = new Point(193, 6);
			numDauerStd.Location = new Point(80, 6);
			laAufenthalt.Location = new Point(3, 7);
			laMin.Location = new Point(255, 6);
			laStd.Location = new Point(142, 9);
			tbBemerkungen.Location = new Point(96, 136);
			tbBemerkungen.Size = new Size(376, 23);
			pickerFremd.Location = new Point(208, 1);
			pickerPersonal.Location = new Point(208, 18);
			laInfo.Location = new Point(8, 136);
			laKategorie.Location = new Point(8, 104);
			pickKategorie.Location = new Point(96, 106);
			laFahrer.Location = new Point(8, 16);
			cobNutzung.Location = new Point(96, 72);
			laNutzung.Location = new Point(8, 72);
		}

		#region von gui überschreibungen

		/// <summary>
		/// Casts the base form's current record to a logbook entry; the methods below read and
		/// write the edited entry only through this property.
		/// </summary>
		Fahrtenbuch fb
		{
			get { return (Fahrtenbuch)Datensatz; }
		}

		/// <summary>
		/// Mit den Dateneingaben erweitert 
		/// um den Rückfahrteintrag
		/// </summary>
		private void RückfahrtEintragen()
		{
			// Runs after the outbound trip is saved, and only when the return-trip box is checked.
			if (cbRückfahrt.Checked)
			{
				// This local shadows the property: the local is the return trip and this.fb is the
				// outbound trip just saved.
				Fahrtenbuch fb = new Fahrtenbuch(user);
				// Departure of the return trip is the outbound arrival plus the stay; for example,
				// an outbound trip from 08:00 to 09:30 with a stay of 2 h 15 min gives a return
				// from 11:45 to 13:15, because the next line reuses the outbound duration.
				fb.Abfahrt = this.fb.Ankunft + new TimeSpan(0, Convert.ToInt32(numDauerStd.Value), Convert.ToInt32(numDauerMin.Value), 0, 0);
				fb.Ankunft = fb.Abfahrt + (this.fb.Ankunft - this.fb.Abfahrt);
				fb.Entfernung = this.fb.Entfernung;
				fb.Fahrzeugid = ucsuchPanel.GewähltesFahrzeug.ID;
				fb.Bemerkungen = this.fb.Bemerkungen;
				fb.Fahrername = this.fb.Fahrername;
				fb.Fahrervorname = this.fb.Fahrervorname;
				fb.Fremdid = this.fb.Fremdid;
				// The odometer continues from the outbound trip; with an outbound end of 10 120 km
				// and 45 km, the return runs from 10 120 to 10 165 km.
				fb.KmStandAnfang = this.fb.KmStandEnde;
				fb.KmStandEnde = fb.KmStandAnfang + fb.Entfernung;
				// Places, route and addresses are swapped, so the return trip goes from the
				// outbound destination back to the outbound start.
				fb.NachOrt = this.fb.VonOrt;
				fb.Nutzung = this.fb.Nutzung;
				fb.Nutzungsid = this.fb.Nutzungsid;
				fb.KategorieID = this.fb.KategorieID;
				fb.Personalid = this.fb.Personalid;
				fb.Route = Logistik.Tools.FBToolkit.RouteUmdrehen(this.fb.Route);
				fb.VonOrt = this.fb.NachOrt;

				fb.AnschriftVon.Übernehmen(this.fb.AnschriftNach);
				fb.AnschriftNach.Übernehmen(this.fb.AnschriftVon);
				fb.ReiseID = -1;
				// Edit mode is requested before Save and left after the route is stored, the same
				// pairing Löschen uses around its save.
				fb.QueryEditmode();
				fb.Save();

				// The reversed route is also stored as a route suggestion, with the same distance
				// as the outbound trip.
				Logistik.Tools.Route r = new Logistik.Tools.Route(user);
				r.aRoute = fb.Route;
				r.VonOrt = fb.VonOrt;
				r.VonPLZ = fb.AnschriftVon.Plz;
				r.NachOrt = fb.NachOrt;
				r.NachPLZ = fb.AnschriftNach.Plz;
				r.Entfernung = fb.Entfernung;
				r.Save();

				fb.LeaveEditmode();

				// The row is built by hand instead of through UpdateListViewItem, so the list
				// needs at least 12 columns; sub-item 0 stays empty, image 0 marks an unbooked
				// entry and image 1 a booked one.
				ListViewItem item = new ListViewItem(new string[ActiveListView.Columns.Count]);
				if (!fb.Verbucht)
					item.ImageIndex = 0;
				else
					item.ImageIndex = 1;
				if (fb.Storniert)
					item.Font = new Font(item.Font, FontStyle.Strikeout);

				item.SubItems[1].Text = Logistik.Tools.NutzungsArt.GetByID(fb.Nutzungsid).Bezeichnung;
				item.SubItems[2].Text = fb.Abfahrt.ToString();
				item.SubItems[3].Text = fb.Ankunft.ToString();
				item.SubItems[4].Text = Sprachtools.Translate("{0}, {1}", fb.Fahrername, fb.Fahrervorname);

				item.SubItems[5].Text = fb.VonOrt;
				item.SubItems[6].Text = fb.AnschriftVon.Plz;
				item.SubItems[7].Text = fb.NachOrt;
				item.SubItems[8].Text = fb.AnschriftNach.Plz;
				item.SubItems[9].Text = fb.Route;
				item.SubItems[10].Text = fb.Entfernung.ToString();
				item.SubItems[11].Text = fb.KmStandEnde.ToString();

				// The Tag carries the entry ID, like the other rows of the list.
				item.Tag = fb.ID;

				ActiveListView.Items.Add(item);
			}
		}

		/// <summary>
		/// ladet die benötigten daten in die gui elemente
		/// </summary>
		void TabFahrtLaden()
		{
			// Registered with TabLoader for tpFahrt in the constructor, so it fills the trip tab
			// from fb whenever that tab is loaded.
			ucAnschVon.Anschrift = fb.AnschriftVon;
			ucAnschNach.Anschrift = fb.AnschriftNach;
			tbBemerkungen.Text = fb.Bemerkungen;
			tbEntfernung.Value = fb.Entfernung;
			tbKmStand.Value = fb.KmStandEnde;
			pickDateAbfahrt.Value = fb.Abfahrt.Date;
			pickDateAnkunft.Value = fb.Ankunft.Date;
			pickZeitAbfahrt.TimeSpan = fb.Abfahrt.TimeOfDay;
			pickZeitAnkunft.TimeSpan = fb.Ankunft.TimeOfDay;
			pickKategorie.StrukturenID = fb.KategorieID;
			// The usage ID doubles as the list index, so an ID outside the list range fails here.
			cobNutzung.SelectedIndex = fb.Nutzungsid;
			cobNutzung.Text = cobNutzung.SelectedItem.ToString();
			cobRoute.Text = fb.Route;
			// Only valid IDs are pushed into the pickers; -1 leaves the picker as it is.
			chFremdpersonal.Checked = fb.Fremdid > 0;
			if (fb.Fremdid != -1)
				pickerFremd.LeihArbID = fb.Fremdid;
			if (fb.Personalid != -1)
				this.pickerPersonal.PersID = fb.Personalid;
		}

		/// <summary>
		/// übernimmt die Daten aus der GUi in dan aktuellen Datensatz
		/// </summary>
		protected override void DatenÜbernehmen()
		{
			// Moving focus away from the odometer or distance box raises its Leave handler, so the
			// automatic km calculation finishes before the values are read below.
			if (tbKmStand.Focused || tbEntfernung.Focused)
				tbBemerkungen.Focus();

			fb.ReiseID = -1;
			fb.Fahrzeugid = ucsuchPanel.GewähltesFahrzeug.ID;
			fb.KategorieID = pickKategorie.StrukturenID;
			fb.Nutzungsid = cobNutzung.SelectedIndex;
			fb.KmStandEnde = tbKmStand.Value;
			// The start reading is never typed: it comes from the previous entry's end reading or,
			// for a vehicle's first entry, from its initial odometer.
			if (letzterEintrag != null)
				fb.KmStandAnfang = letzterEintrag.KmStandEnde;
			else
				fb.KmStandAnfang = ucsuchPanel.GewähltesFahrzeug.AnfangsKm;
			fb.Entfernung = tbEntfernung.Value;
			// Date pickers give the day, and the time pickers' TimeSpan is added on; for example,
			// 12 March plus 14:35 gives 12 March 14:35.
			fb.Abfahrt = pickDateAbfahrt.Value;
			fb.Ankunft = pickDateAnkunft.Value;
			fb.Abfahrt += pickZeitAbfahrt.TimeSpan;
			fb.Ankunft += pickZeitAnkunft.TimeSpan;
			fb.VonOrt = ucAnschVon.tbOrt.Text;
			fb.NachOrt = ucAnschNach.tbOrt.Text;
			// With a return trip the typed end reading covers both trips, so one distance is
			// subtracted; with 10 165 km and 45 km the outbound trip ends at 10 120, and
			// RückfahrtEintragen adds the 45 back for the return.
			if (cbRückfahrt.Checked)
			{
				fb.Entfernung = fb.Entfernung;
				fb.KmStandEnde -= fb.Entfernung;
				TimeSpan ts = new TimeSpan((fb.Ankunft - fb.Abfahrt).Ticks);
				fb.Ankunft = fb.Abfahrt + ts;
			}

			Anschrift abAnschrift = null;
			Anschrift[] abAnschriftList = null;
			//von
			abAnschrift = ucAnschVon.Anschrift;
			// Looks for stored addresses with the same post box, street, postcode, place and
			// state; the last match becomes the entry's address, otherwise the typed address is
			// copied into the entry's own address object.
			abAnschriftList = Anschrift.GetAnschriftenFromDB(abAnschrift.Postfach, abAnschrift.Straße, abAnschrift.Plz, abAnschrift.Ort, abAnschrift.Bundesland);

			if (abAnschriftList.Length > 0)
				fb.AnschriftVon = abAnschriftList[abAnschriftList.Length - 1];
			else
				fb.AnschriftVon.Übernehmen(ucAnschVon.Anschrift);
			abAnschrift = null;
			abAnschriftList = null;

			// The destination address is resolved the same way as the departure address.
			abAnschrift = ucAnschNach.Anschrift;
			abAnschriftList = Anschrift.GetAnschriftenFromDB(abAnschrift.Postfach, abAnschrift.Straße, abAnschrift.Plz, abAnschrift.Ort, abAnschrift.Bundesland);

			if (abAnschriftList.Length > 0)
				fb.AnschriftNach = abAnschriftList[abAnschriftList.Length - 1];
			else
				fb.AnschriftNach.Übernehmen(ucAnschNach.Anschrift);
			//route
			if (cobRoute.Text != "")
				if (cobRoute.Text.IndexOf("-->", 0, cobRoute.Text.Length) != -1)
					fb.Route = cobRoute.Text.Remove(cobRoute.Text.IndexOf("-->", 0, cobRoute.Text.Length), cobRoute.Text.Length - cobRoute.Text.IndexOf("-->", 0, cobRoute.Text.Length)).Trim();
				else
					fb.Route = cobRoute.Text;

			// By here the route comes from cobRoute: everything from "-->" on is cut off and
			// trimmed, so an item such as "A-B  --> Köln = 30 km" is saved as "A-B"; typed text
			// without an arrow is kept whole, and an empty box leaves fb.Route unchanged.
			fb.Bemerkungen = tbBemerkungen.Text;
			// The usage text is taken from the category picker's path, while Nutzungsid above
			// comes from the usage list.
			fb.Nutzung = pickKategorie.tbPath.Text;

			//Personalid
			if (!chFremdpersonal.Checked)
			{
				// Driver name comes from whichever picker matches the checkbox, but both IDs are
				// always written, so the entry keeps the other picker's ID as well.
				fb.Fahrername = pickerPersonal.Nachname;
				fb.Fahrervorname = pickerPersonal.Vorname;
				fb.Personalid = pickerPersonal.PersID;
				fb.Fremdid = pickerFremd.LeihArbID;
			}
			else if (chFremdpersonal.Checked)
			{
				fb.Fahrername = pickerFremd.Nachname;
				fb.Fahrervorname = pickerFremd.Vorname;
				fb.Fremdid = pickerFremd.LeihArbID;
				fb.Personalid = pickerPersonal.PersID;
			}
		}

		/// <summary>
		/// aktuallisiert den aktuellen Datensatz
		/// </summary>
		/// <param name="item"></param>
		protected override void UpdateListViewItem(ListViewItem item)
		{
			// The search panel formats the row, so list columns are laid out in one place.
			ucsuchPanel.UpdateListView(item, fb);
		}

		/// <summary>
		/// Läd den Fahrtenbuch Datensatz
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		protected override Fenvito.Base.FenvitoLockableDatenklasse DatensatzLaden(int id)
		{
			return new Fahrtenbuch(user, id);
		}

		/// <summary>
		/// Erstellt einen neuen Fahrtenbuch Datensatz
		/// </summary>
		/// <returns></returns>
		protected override Fenvito.Base.FenvitoLockableDatenklasse DatensatzErstellen()
		{
			return new Fahrtenbuch(user);
		}

		/// <summary>
		/// aktionen beim bearbeiten modus
		/// </summary>
		protected override void AktionenBeiBearbeiten()
		{
			// While a record is edited, the vehicle picker and printing are blocked; selecting a
			// list entry enables them again.
			ucsuchPanel.picker.Enabled = buPrint.Enabled = false;

			//get last and current object
			Logistik.Tools.GUITools.LetztenEintragSetzen(ucsuchPanel.GewähltesFahrzeug, ucsuchPanel.GewählterEintrag, ref letzterEintrag, ref voraktuell);

			// Booked entries that are already saved are never changed in place: a cancelled one
			// becomes read-only, and any other one can only be replaced.
			if (fb.Verbucht && !fb.IsNew)
			{
				if (fb.Storniert)
				{
					fb.LeaveEditmode();
					SetEditable(this, false);
					FenvitoEvents.Notification(Sprachtools.Translate("Stornierte Einträge können nicht bearbeitet werden."));
				}
				else
				{
					if (MessageBox.Show(Sprachtools.Translate("Wollen Sie den verbuchten Eintrag bearbeiten?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// Replacement: the fields are copied to a buffer, the original is saved as
						// cancelled and its ID is kept in idBuffer, then Neu creates a fresh
						// record that gets the copied fields back.
						Fahrtenbuch fb_buffer = new Fahrtenbuch(user);

						Logistik.Tools.FBToolkit.CopyFields(this.fb, fb_buffer);

						fb.Storniert = true;
						fb.editstorno = true;
						idBuffer = fb.ID;
						fb.Save();
						UpdateListViewItem(ucsuchPanel.GewählterEintrag);

						Neu();
						// Set again on the new record after Neu, so Speichern and Verwerfen
						// recognize it as a replacement.
						fb.editstorno = true;

						Logistik.Tools.FBToolkit.CopyFields(fb_buffer, this.fb);
						TabFahrtLaden();
						// In the replacement the odometer and distance are locked, while a return
						// trip can still be added.
						cbRückfahrt.Protected = false;
						tbKmStand.Protected = true;
						tbEntfernung.Protected = true;
					}
					else
					{
						// Answering No or Cancel leaves the booked entry read-only.
						fb.LeaveEditmode();
						SetEditable(this, false);
					}
				}
			}
		}

		/// <summary>
		/// Eine Neue Fahrt wird erstellt
		/// </summary>
		protected override void AktionenBeiNeu()
		{
			//disable picker
			ucsuchPanel.picker.Enabled = buPrint.Enabled = false;

			//wechsle zu Fahrtenbucheingabe
			tabControlFahrtenbuch.SelectedTab = tpFahrt;

			// Date and time come from the database connection instead of the local clock; the date
			// pickers get only the date part.
			ucAnschVon.tbStraße.Focus();
			DateTime dt = dbConn.GetDateTime();
			pickDateAbfahrt.Value = dt.Date;
			pickDateAnkunft.Value = dt.Date;
			pickZeitAbfahrt.DateTime = dt;
			pickZeitAnkunft.DateTime = dt;


			//2 Strukturen ID aus Fahrzeug holen
			pickKategorie.StrukturenID = ucsuchPanel.GewähltesFahrzeug.KategorieID;
			// The vehicle's stored default usage preselects the usage list; a vehicle without one
			// ("Keine Vorgabe") preselects business use.
			cobNutzung.SelectedIndex = ucsuchPanel.GewähltesFahrzeug.StdNutzung != Logistik.Tools.NutzungsArt.Keiner.ID
				? ucsuchPanel.GewähltesFahrzeug.StdNutzung : Logistik.Tools.NutzungsArt.Geschäftlich.ID;
			// Shows the preselected usage as text, which fails if the index is outside the list.
			cobNutzung.Text = cobNutzung.SelectedItem.ToString();

			cbRückfahrt.Checked = false;

			// A new trip starts where the last one ended: the odometer is preset to its end
			// reading and the departure address to its destination address.
			if (letzterEintrag != null)
			{
				tbKmStand.Value = letzterEintrag.KmStandEnde;
				ucAnschVon.Anschrift = letzterEintrag.AnschriftNach;
			}
			else
				this.tbKmStand.Value = ucsuchPanel.GewähltesFahrzeug.AnfangsKm;

			// The vehicle's default driver is preselected; setting the Fremdpersonal checkbox
			// raises its handler, which swaps the visible picker.
			if (ucsuchPanel.GewähltesFahrzeug.Personalid != -1)
				this.pickerPersonal.PersID = ucsuchPanel.GewähltesFahrzeug.Personalid;
			chFremdpersonal.Checked = ucsuchPanel.GewähltesFahrzeug.Fremdid != -1;
			if (ucsuchPanel.GewähltesFahrzeug.Fremdid != -1)
				this.pickerFremd.LeihArbID = ucsuchPanel.GewähltesFahrzeug.Fremdid;
		}

		/// <summary>
		/// Eintrag löschen. Wenn Eintrag bereits verbucht wird dieser storniert
		/// </summary>
		protected override void Löschen()
		{
			// Booked entries are cancelled after confirmation rather than deleted; an entry that
			// is already cancelled can be neither deleted nor cancelled again.
			if (fb.Verbucht)
			{
				if (!fb.Storniert)
				{
					if (MessageBox.Show(Sprachtools.Translate("Wollen Sie den Eintrag Stornieren?"), Sprachtools.Translate("Stornieren"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// Edit mode and editable controls are switched on only around the save,
						// then the entry returns to read-only.
						fb.QueryEditmode();
						SetEditable(this, true);
						fb.Storniert = true;
						fb.editstorno = true;
						fb.Save();
						fb.LeaveEditmode();
						SetEditable(this, false);
						UpdateListViewItem(ucsuchPanel.GewählterEintrag);
						// After a change, every entry of the vehicle is passed to UpdateAllEntries
						// and all list rows are refreshed.
						Logistik.Tools.FBToolkit.UpdateAllEntries(fb.Fahrzeugid);
						Logistik.Tools.GUITools.UpdateAllLVIs(ucsuchPanel.ActiveListView);
					}
				}
				else
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Stornierte Einträge können nicht gelöscht werden."));
				}
			}
			else
			{
				// Unbooked entries are really deleted; the previous entry is refreshed because the
				// next new trip starts from its reading.
				base.Löschen();
				Logistik.Tools.GUITools.LetztenEintragSetzen(ucsuchPanel.GewähltesFahrzeug, ucsuchPanel.GewählterEintrag, ref letzterEintrag, ref voraktuell);
				// fb is checked because the record may no longer be set after the base deletion.
				if (fb != null)
					Logistik.Tools.FBToolkit.UpdateAllEntries(fb.Fahrzeugid);
				Logistik.Tools.GUITools.UpdateAllLVIs(ucsuchPanel.ActiveListView);
			}
		}

		/// <summary>
		/// Speichert den aktuellen Fahrtenbucheintrag. Verbuchte Einträge werden ersetzt.
		/// </summary>
		/// <returns></returns>
		protected override bool Speichern()
		{
			// Booked records are saved through the base form; for a replacement (editstorno)
			// clearing idBuffer stops Verwerfen from undoing the cancellation of the original.
			if (fb.Verbucht)
			{
				if (base.Speichern())
				{
					Logistik.Tools.GUITools.LetztenEintragSetzen(ucsuchPanel.GewähltesFahrzeug, ucsuchPanel.GewählterEintrag, ref letzterEintrag, ref voraktuell);
					if (fb.editstorno)
					{
						idBuffer = 0;
					}
					else
					{
						Logistik.Tools.FBToolkit.UpdateAllEntries(fb.Fahrzeugid);
						Logistik.Tools.GUITools.UpdateAllLVIs(ucsuchPanel.ActiveListView);
					}
					return true;
				}
			}
			else
			{
				// Single trip: after the base save, the return trip and a route suggestion are
				// written, then every entry and list row of the vehicle is refreshed.
				if (!isReise)
				{
					//normal speichern
					if (base.Speichern())
					{
						// Uses the values just saved in fb, so it must follow base.Speichern.
						RückfahrtEintragen();

						//Routeneintrag
						Logistik.Tools.Route r = new Logistik.Tools.Route(user);
						r.aRoute = fb.Route;
						r.VonOrt = ucAnschVon.tbOrt.Text;
						r.VonPLZ = ucAnschVon.tbPLZ.Text;
						r.NachOrt = ucAnschNach.tbOrt.Text;
						r.NachPLZ = ucAnschNach.tbPLZ.Text;
						r.Entfernung = fb.Entfernung;
						r.Save();

						Logistik.Tools.GUITools.LetztenEintragSetzen(ucsuchPanel.GewähltesFahrzeug, ucsuchPanel.GewählterEintrag, ref letzterEintrag, ref voraktuell);
						Logistik.Tools.FBToolkit.UpdateAllEntries(fb.Fahrzeugid);
						Logistik.Tools.GUITools.UpdateAllLVIs(ucsuchPanel.ActiveListView);

						return true;
					}
					return false;
				}
				else
				{
					//Reise Eintrag
					decimal kmsta = letzterEintrag != null ? letzterEintrag.KmStandEnde : ucsuchPanel.GewähltesFahrzeug.KmStandAkt;

					// Journey: the start reading is the previous entry's end or, without one, the
					// vehicle's current reading; with six rows there are three entries and the
					// progress bar counts 0, 1, 2.
					WaitForm form = new WaitForm("Reise eintragen", lvreise.Items.Count / 2, this);
					try
					{
						form.Show();
						for (int i = 0; i < lvreise.Items.Count; i++)
						{
							if (i % 2 == 0)
							{
								// Lets the progress window repaint between the database saves.
								System.Windows.Forms.Application.DoEvents();
								form.fortschritt(i / 2);

								Fahrtenbuch fb = new Fahrtenbuch(user);

								// The trip is looked up in the chosen journey by the ID stored in
								// the row Tag.
								Logistik.Reisen.ReiseFahrt fahrt = new Logistik.Reisen.ReiseFahrt(rei, (int)lvreise.Items[i].Tag);

								fb.Fahrzeugid = ucsuchPanel.GewähltesFahrzeug.ID;
								// Times are parsed from the row text, so they depend on the format
								// the journey dialog writes.
								fb.Abfahrt = Convert.ToDateTime(lvreise.Items[i].SubItems[2].Text);
								fb.Ankunft = Convert.ToDateTime(lvreise.Items[i].SubItems[4].Text);
								fb.Entfernung = fahrt.Entfernung;
								fb.Bemerkungen = fahrt.Bemerkungen;
								
								if (!chFremdpersonal.Checked)
								{
									fb.Fahrername= pickerPersonal.Nachname;
									fb.Fahrervorname= pickerPersonal.Vorname;
									fb.Personalid = pickerPersonal.PersID;
                                    fb.Fremdid = pickerFremd.LeihArbID;
								}
								else if (chFremdpersonal.Checked)
								{
                                    fb.Fahrername = pickerFremd.Nachname;
                                    fb.Fahrervorname = pickerFremd.Vorname;
									fb.Fremdid = pickerFremd.LeihArbID;
									fb.Personalid = pickerPersonal.PersID;
								}
								
								// Readings are chained: starting at 50 000 km with trips of 20 and
								// 35 km gives 50 000 to 50 020 and 50 020 to 50 055.
								fb.KmStandAnfang = kmsta;
								fb.KmStandEnde = fb.KmStandAnfang + fb.Entfernung;
								kmsta = fb.KmStandEnde;

                                fb.AnschriftVon.Übernehmen(fahrt.AnschriftVon);
                                fb.AnschriftNach.Übernehmen(fahrt.AnschriftNach);
								fb.NachOrt = fahrt.AnschriftNach.Ort;
								fb.VonOrt = fahrt.AnschriftVon.Ort;
								fb.Nutzungsid = fahrt.Nutzungsid;
								fb.Nutzung = pickKategorie.tbPath.Text;
								fb.KategorieID = pickKategorie.StrukturenID;
								fb.Route = fahrt.Route;
								fb.ReiseID = rei.ID;
								fb.Storniert = false;
								// Every journey entry is saved as neither booked nor cancelled and
								// carries the journey ID.
								fb.Verbucht = false;
								fb.Save();
								fb.LeaveEditmode();
							}
						}
						// After the loop, the vehicle's entries are passed to UpdateAllEntries,
						// journey mode is left, the single-trip fields come back and the search
						// runs again.
						Logistik.Tools.FBToolkit.UpdateAllEntries(ucsuchPanel.GewähltesFahrzeug.ID);
						form.Close();
						lvreise = null;
						isReise = false;
						EinzelfahrtFelderZeigen(true);
						ucsuchPanel.SucheBeginnen();
						return true;
					}
					catch (Exception ex)
					{
						// On an error the progress window closes and the message is shown; entries
						// saved before the error stay saved, and false is returned.
						form.Close();
						System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					}
				}
			}
			return false;
		}

		/// <summary>Shows or hides the single-trip fields, which journey mode hides.</summary>
		private void EinzelfahrtFelderZeigen(bool sichtbar)
		{
			// Driver pickers, the Fremdpersonal checkbox and the category stay visible, because
			// journey saving takes driver and category from them for every trip.
			gbAbfahrt.Visible = sichtbar;
			gbRoute.Visible = sichtbar;
			gbAnkunft.Visible = sichtbar;
			cbRückfahrt.Visible = sichtbar;
			tbBemerkungen.Visible = sichtbar;
			cobNutzung.Visible = sichtbar;
			laNutzung.Visible = sichtbar;
			laInfo.Visible = sichtbar;
		}

		/// <summary>
		/// Datensatz wird verworfen
		/// </summary>
		protected override void Verwerfen()
		{
			// Discarding a replacement first undoes the cancellation of the original booked entry
			// stored in idBuffer.
			if (!isReise)
			{
				if (fb.editstorno && idBuffer != 0)
				{
					Logistik.Tools.FBToolkit.StornoRückgängig(idBuffer);
					Logistik.Tools.GUITools.UpdateAllLVIs(ucsuchPanel.ActiveListView);
					idBuffer = 0;
				}
				base.Verwerfen();
			}
			else
			{
				// Discarding a journey clears the journey state and shows the single-trip fields
				// again.
				base.Verwerfen();
				isReise = false;
				EinzelfahrtFelderZeigen(true);
				lvreise = null;
				rei = null;
			}
		}

		/// <summary>
		/// Methode die ausgeführt wird wenn für einen Fahrtenbucheintrag eine Reise eingetragen wird.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void ReiseEintragen(object sender, EventArgs e)
		{
			try
			{
				// A new record is opened first; if a dialog is cancelled later, that new record
				// stays open for a single trip.
				Neu();

				Logistik.Reisen.ReiseFormular dlg = new Logistik.Reisen.ReiseFormular(true);
				//Wartet auf Bestätigung der auswahl
                if (dlg.ShowDialog() != DialogResult.OK) return;
                // Missing choices are raised as ArgumentException and shown by the catch below.
                if (dlg.Reise == null)
					throw new ArgumentException(Sprachtools.Translate("Sie haben keine Reise ausgewählt."));
				if (dlg.FahrtCount == 0)
					throw new ArgumentException(Sprachtools.Translate("Die Reise hat keine Fahrten."));

				rei = dlg.Reise;

				// The second dialog returns the rows for the chosen journey in LVReise.
				ReiseEintragenDlg dlg2 = new ReiseEintragenDlg(rei.ID);
				if (dlg2.ShowDialog() != DialogResult.OK)
				{
					rei = null;
					return;
				}

				lvreise = dlg2.LVReise;

				// Overlap warnings are collected while events are cached; a row pair with index 4
				// is reported as the 3rd trip.
				Logistik.Tools.FahrtenbuchEvents.BeginCacheEvents();
				for (int i = 0; i < lvreise.Items.Count; i++)
				{
					if (i % 2 == 0)
					{
						if (Logistik.Tools.FBToolkit.CheckFahrtzeit(ucsuchPanel.GewähltesFahrzeug.ID, Convert.ToDateTime(lvreise.Items[i].SubItems[2].Text), Convert.ToDateTime(lvreise.Items[i].SubItems[4].Text)))
						{
							Logistik.Tools.FahrtenbuchEvents.Notification("Die " + ((i / 2) + 1).ToString() + "te Fahrt überschneidet sich mit einer anderen.");
						}
					}
				}
				// If EndCacheEvents returns true, the state is cleared and the method starts over
				// with a new record and new dialogs; otherwise journey mode starts.
				if (Logistik.Tools.FahrtenbuchEvents.EndCacheEvents(this))
				{
					lvreise = null;
					rei = null;
					this.isReise = false;
					this.ReiseEintragen(this, new EventArgs());
				}
				else
				{
					this.isReise = true;

					//Deaktiviere Fahrt eintragen
					EinzelfahrtFelderZeigen(false);
				}
			}
			catch (ArgumentException aex)
			{
				MessageBox.Show(aex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		#endregion

		#region Reisen

		/// <summary>
		/// Methode um die Routen änder, löschen oder ergänzen zu können
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void RoutenBearbeiten(object sender, EventArgs e)
		{
			// The route editor runs modally; the route list is rebuilt the next time a place or
			// postcode changes.
			RoutenBearbeitenDlg dlg = new RoutenBearbeitenDlg();
			dlg.ShowDialog();
		}

		#endregion

		#region Koppelung mit gui

		/// <summary>
		/// Wenn eine Route ausgewählt wird die Daten übernehmen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cobRoute_SelectedIndexChanged(object sender, EventArgs e)
		{
			// cobRoute.Tag holds the Route array in the same order as the items, as built by
			// tbOrt_TextChanged.
			if (cobRoute.SelectedIndex == -1)
				return;

			// The chosen route fills only fields that are still empty or zero, so values the user
			// typed are kept.
			if (tbEntfernung.Value <= 0)
				tbEntfernung.Value = ((Logistik.Tools.Route[])cobRoute.Tag)[cobRoute.SelectedIndex].Entfernung;
			if (ucAnschNach.tbOrt.Text == "")
				ucAnschNach.tbOrt.Text = ((Logistik.Tools.Route[])cobRoute.Tag)[cobRoute.SelectedIndex].NachOrt;
			if (ucAnschNach.tbPLZ.Text == "")
				ucAnschNach.tbPLZ.Text = ((Logistik.Tools.Route[])cobRoute.Tag)[cobRoute.SelectedIndex].NachPLZ;
		}

		/// <summary>
		/// Wenn auf einen Eintrag geklickt wird, die Bearbeitung des Eintrages abwar
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ActiveListView_ItemActivate(object sender, EventArgs e)
		{
			// Double-click or Enter on a list entry opens it for editing.
			Bearbeiten();
		}

		/// <summary>
		/// Behandlung wenn ein anderer Eintrag ausgewählt wird
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void fahrtenbuchsuchpanel_ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			//aktiviere Print
			ucsuchPanel.picker.Enabled = buPrint.Enabled = true;
			// The previous entry is refreshed whenever the selection changes.
			Logistik.Tools.GUITools.LetztenEintragSetzen(ucsuchPanel.GewähltesFahrzeug, ucsuchPanel.GewählterEintrag, ref letzterEintrag, ref voraktuell);
		}

		/// <summary>
		/// Wenn ein Fahrzeug gewählt ist die buttons freischalten.
		/// </summary>
		void ucsuchPanel_fzgewählt()
		{
			// All three buttons follow whether a vehicle is chosen; without a vehicle the method
			// ends after refreshing the previous entry.
			buNeu.Enabled = buBuchen.Enabled = buPrint.Enabled = ucsuchPanel.GewähltesFahrzeug != null;

			//hole last and vor whatever
			Logistik.Tools.GUITools.LetztenEintragSetzen(ucsuchPanel.GewähltesFahrzeug, ucsuchPanel.GewählterEintrag, ref letzterEintrag, ref voraktuell);

			if (ucsuchPanel.GewähltesFahrzeug == null)
				return;

			//check for new erinnerungen
			Logistik.Tools.GUITools.CheckandShowErinnerung(ucsuchPanel.GewähltesFahrzeug.ID);
		}

		/// <summary>
		/// Methode für die automatische Eintragung der Eingabe der Kmstandes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tbKmStand_Leave(object sender, EventArgs e)
		{
			// With a changed end reading the distance is recomputed from the reference reading;
			// for example, a reference of 10 000 km and a typed 10 045 km give 45 km. The
			// reference is voraktuell when it and letzterEintrag are both set, otherwise the
			// vehicle's initial reading, and nothing happens outside edit mode.
			Logistik.Tools.GUITools.LetztenEintragSetzen(ucsuchPanel.GewähltesFahrzeug, ucsuchPanel.GewählterEintrag, ref letzterEintrag, ref voraktuell);

			if (fb.Editiermodus)
				if (letzterEintrag != null)
				{
					if (voraktuell != null)
					{
						if (tbKmStand.Value - tbEntfernung.Value != voraktuell.KmStandEnde)
							tbEntfernung.Value = (tbKmStand.Value - voraktuell.KmStandEnde);
					}
					else
					{
						if (tbKmStand.Value - tbEntfernung.Value != ucsuchPanel.GewähltesFahrzeug.AnfangsKm)
							tbEntfernung.Value = (tbKmStand.Value - ucsuchPanel.GewähltesFahrzeug.AnfangsKm);
					}
				}
				else
				{
					if (tbKmStand.Value - tbEntfernung.Value != ucsuchPanel.GewähltesFahrzeug.AnfangsKm)
						tbEntfernung.Value = (tbKmStand.Value - ucsuchPanel.GewähltesFahrzeug.AnfangsKm);
				}
		}

		/// <summary>
		/// Methode für automatische Kalkulation des Kmstandes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tbEntfernung_Leave(object sender, EventArgs e)
		{
			// Reverse of tbKmStand_Leave: a changed distance sets the end reading to the reference
			// plus the distance, for example 10 000 + 45 = 10 045 km.
			Logistik.Tools.GUITools.LetztenEintragSetzen(ucsuchPanel.GewähltesFahrzeug, ucsuchPanel.GewählterEintrag, ref letzterEintrag, ref voraktuell);

			if (fb.Editiermodus)
				if (letzterEintrag != null)
				{
					if (voraktuell != null)
					{
						if (tbKmStand.Value - tbEntfernung.Value != voraktuell.KmStandEnde)
							tbKmStand.Value = (voraktuell.KmStandEnde + tbEntfernung.Value);
					}
					else
					{
						if (tbKmStand.Value - tbEntfernung.Value != ucsuchPanel.GewähltesFahrzeug.AnfangsKm)
							tbKmStand.Value = ucsuchPanel.GewähltesFahrzeug.AnfangsKm + tbEntfernung.Value;
					}
				}
				else
				{
					if (tbKmStand.Value - tbEntfernung.Value != ucsuchPanel.GewähltesFahrzeug.AnfangsKm)
						tbKmStand.Value = ucsuchPanel.GewähltesFahrzeug.AnfangsKm + tbEntfernung.Value;
				}
		}

		/// <summary>
		/// Toolbar
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			//Buchen
			if (e.Button == buBuchen)
			{
				//überprüfe ob alle eintragungen verbucht sind
				if (editiermodus)
				{
					// Booking is refused while a record is in edit mode.
					FenvitoEvents.Notification(Sprachtools.Translate("Zum Buchen darf kein Datensatz im Bearbeitungsmodus sein."));
					return;
				}

				// An ID of 0 means there is no unbooked trip left for the vehicle.
				int id = Logistik.Tools.FBToolkit.GetNextBuchungsID(ucsuchPanel.GewähltesFahrzeug.ID);
				if (id == 0)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Für dieses Fahrzeug sind alle Fahrten bereits verbucht."));
					return;
				}

				// The prompt shows the month and year of that trip's arrival, and this date is
				// passed to FBToolkit.Buchen.
				DateTime date = Logistik.Tools.FBToolkit.GetAnkunftszeit(id);

				if (MessageBox.Show(Sprachtools.Translate("Wollen Sie wirklich alle Fahrten verbuchen die {0}/{1} beendet wurden?\nAchtung neue Fahrten können nur nach der letzten verbuchten Fahrt eingetragen werden.", date.Month.ToString(), date.Year.ToString()), Sprachtools.Translate("Buchung"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					// Ensures an entry is selected before booking.
					if (ucsuchPanel.GewählterEintrag == null)
						ucsuchPanel.ActiveListView.SelectPrevItem();

					Logistik.Tools.FBToolkit.Buchen(ucsuchPanel.GewähltesFahrzeug.ID, date);
					Logistik.Tools.GUITools.UpdateAllLVIs(ucsuchPanel.ActiveListView);

					this.Neuladen();
				}
			}
			//Erinnerung
			else if (e.Button == buErinnerung || e.Button == buEreignis)
			{
				try
				{
					// Reminders and events open the same fleet form, for the chosen vehicle or
					// with 0; BeginAddChild and EndAddChild are paired, and the catch calls
					// EndAddChild(null) to close the pair.
					if (WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(Logistik.Fuhrpark.FuhrparkFormular)))
					{
						Logistik.Fuhrpark.FuhrparkFormular form = ucsuchPanel.GewähltesFahrzeug != null ?
							new Logistik.Fuhrpark.FuhrparkFormular(ucsuchPanel.GewähltesFahrzeug.ID) :
							new Logistik.Fuhrpark.FuhrparkFormular(0);
						MdiHelper.EndAddChild(form);
					}
				}
				catch (Exception ex)
				{
					MdiHelper.EndAddChild(null);
					// Licence errors end silently; any other error is rethrown.
					if (ex is CallaTia.LicenseException) return;
					throw;
				}
			}
			//Drucken
			else if (e.Button == buPrint)
			{
				// The report type chosen in the first dialog goes to the print dialog, which is
				// shown only while its flag is false.
				AuswertungDlg ad = new AuswertungDlg();
				if (ad.ShowDialog() == DialogResult.OK)
				{
					DruckenDlg dl = new DruckenDlg(ucsuchPanel.GewähltesFahrzeug.ID, ad.GewählterTyp);
					ad.Close();
					if (!dl.flag)
						dl.ShowDialog();
				}
			}
		}

		private void cbRückfahrt_CheckedChanged(object sender, EventArgs e)
		{
			// Showing the stay panel resets hours and minutes to their minimum.
			panelDauer.Visible = cbRückfahrt.Checked;
			if (panelDauer.Visible)
			{
				numDauerMin.Value = numDauerMin.Minimum;
				numDauerStd.Value = numDauerStd.Minimum;
			}
		}

		private void pickDateAbfahrt_ContentChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Behandlung von Füllung mit bereits vorhandenen Routeneinträgen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void tbOrt_TextChanged(object sender, EventArgs e)
		{
			// Rebuilds suggestions only while no route is selected, so filling the destination
			// from a chosen route does not clear the list; an item reads like "A-B  --> Köln = 30
			// km".
			if (cobRoute.SelectedIndex == -1)
			{
				cobRoute.Items.Clear();
				cobRoute.Tag = Logistik.Tools.FBToolkit.GetRouten(ucAnschVon.tbOrt.Text, ucAnschNach.tbOrt.Text);
				for (int i = 0; i < ((Logistik.Tools.Route[])cobRoute.Tag).Length; i++)
				{
					cobRoute.Items.Add(((Logistik.Tools.Route[])cobRoute.Tag)[i].aRoute + "  --> " + ((Logistik.Tools.Route[])cobRoute.Tag)[i].NachOrt + " = " + ((Logistik.Tools.Route[])cobRoute.Tag)[i].Entfernung + " km");
				}
			}
		}

/// <summary>
/// Behandelt die Fremdpersonalauswahl
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
void chFremdpersonal_CheckedChanged(object sender, EventArgs e)
{
    // The pickers are swapped by their current visibility, not by the checkbox state; the newly
    // shown picker is moved to the hidden one's position, and selections are reset.
    if (pickerPersonal.Visible)
    {
        pickerPersonal.Visible = false;
        pickerFremd.Visible = true;
        pickerFremd.DatensatzID=0;
        pickerPersonal.DatensatzID = 0;
        pickerFremd.Location = pickerPersonal.Location;
    }
    else if (pickerFremd.Visible)
    {
        pickerFremd.Visible = false;
        pickerPersonal.Visible = true;
        pickerFremd.DatensatzID = 0;
        pickerPersonal.Location = pickerFremd.Location;
    }
}

		/// <summary>
		/// Beim Programmende die Id des letzten Fahrzeugs speichern
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FahrtenbuchFormular_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Without a chosen vehicle nothing is stored.
			if (ucsuchPanel.GewähltesFahrzeug == null)
				return;

			int FahrzeugID = ucsuchPanel.GewähltesFahrzeug.ID;

			FenvitoDataTable dt = new FenvitoDataTable(dbConn, "UserKonfig",
				"select UserID, LetztesFbFahrzeug from UserKonfig where UserID = " + Benutzerverwaltung.User.Current.ID.ToString(),
				null, "UserID");
			// The user's settings row is updated if it exists; otherwise a row is inserted in a
			// transaction, and a failed insert is rolled back and ignored.
			if (dt.Locate("UserID", Benutzerverwaltung.User.Current.ID.ToString()))
			{
				dt["LetztesFbFahrzeug"] = FahrzeugID;
				dt.Update();
			}
			else
			{
				try
				{
					dbConn.BeginTransaction();
					dbConn.nonquery("insert into userkonfig (UserId, LetztesFbFahrzeug) values (" + Benutzerverwaltung.User.Current.ID.ToString() + " , " + FahrzeugID.ToString() + ");");
					dbConn.Commit();
				}
				catch
				{
					dbConn.Rollback();
				}
			}
		}

		/// <summary>
		/// Beim Programmstart letzte Fahrzeugauswahl laden
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FahrtenbuchFormular_Load(object sender, EventArgs e)
		{
			FenvitoDataTable dt = new FenvitoDataTable(dbConn, "UserKonfig",
				"select UserID, LetztesFbFahrzeug from UserKonfig where UserID = " + Benutzerverwaltung.User.Current.ID.ToString(),
				null, "UserID");
			// Restores the vehicle only when the user's row exists, its value is not -1 and the
			// vehicle is still in the Fahrzeug table.
			if (dt.Locate("UserID", Benutzerverwaltung.User.Current.ID.ToString()))
			{
				int Fahrzeugid = dt.GetInt32("LetztesFbFahrzeug");
				if (Fahrzeugid == -1)
					return;
				if (dt.RowCount == 0)
					return;
				dt = new FenvitoDataTable(dbConn, "select FahrzeugID from Fahrzeug where FahrzeugID = " + Fahrzeugid.ToString());
				if (dt.RowCount == 0)
					return;
				ucsuchPanel.picker.Fahrzeug = new Logistik.Fuhrpark.Fahrzeug(user, Fahrzeugid);
			}
		}

		#endregion

		#endregion
	}	
}
