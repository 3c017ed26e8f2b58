/*
 * A Windows Forms window for viewing and closing accounting periods. A search panel on the left
 * lists the periods, and selecting a row builds a BuchungPeriode from the ID in the row's Tag and
 * copies its values into the tab page on the right. The field ausgewähltePeriode is the state
 * every handler reads, and UpdateButtons derives the enabled toolbar actions from its lock flag,
 * status and booking type. PeriodeAbschliessen and PeriodeEntsperren run only while their buttons
 * are enabled, which UpdateButtons turns off when no period is selected. Only the period number
 * and description can be edited; Speichern writes them back and UpdateListView copies them into
 * the list row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;
using Benutzerverwaltung;
using CallaTia;
using FiBuModul;
using BuchungModul;

namespace PeriodenAbschluss
{
	/// <summary>
	/// Klasse zum Bearbeiten der Buchungsperioden
	/// </summary>
	public class PeriodenabschlussFormular : WindowsControlLibrary.FenvitoBaseForm
	{
		/// <summary>
		/// Loaded once in the constructor; PeriodeAbschliessen reads the fiscal year end from it.
		/// </summary>
		private FiBuModul.FiBuParameter fibuParameter;
		/// <summary>
		/// The period shown in the mask, or null when no row is selected; replaced by a newly built
		/// object on every selection change.
		/// </summary>
		private FiBuModul.BuchungPeriode ausgewähltePeriode;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem neueBuchung;
		private System.Windows.Forms.MenuItem neuePeriode;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private WindowsControlLibrary.FenvitoTabControl tcFormular;
		private System.Windows.Forms.ToolBarButton buPeriodeEnde;
		private System.Windows.Forms.TabPage tabPeriode;
		private System.Windows.Forms.GroupBox gbPeriode;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoLabel label6;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.IntegerTextBox tbPeriode;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoLabel label34;
		private WindowsControlLibrary.FenvitoLabel label30;
		private WindowsControlLibrary.FenvitoTextBox tbPeriodeBez;
		private WindowsControlLibrary.FenvitoLabel label8;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoTextBox tbBearbeiterE;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.IntegerTextBox tbSitzUsr;
		private WindowsControlLibrary.IntegerTextBox tbSitzAll;
		private WindowsControlLibrary.IntegerTextBox tbBelegeUsr;
		private WindowsControlLibrary.IntegerTextBox tbBelegeAll;
		private System.Windows.Forms.ToolBarButton buEntsperren;
		private System.Windows.Forms.ToolBarButton buAktuell;
		private System.Windows.Forms.ToolBarButton buBerichtigt;
		private System.Windows.Forms.ToolBarButton buVorperiode;
		private FiBuModul.BuchPeriodePicker ucBuchPeriode;
		private WindowsControlLibrary.FenvitoLabel label7;
		private WindowsControlLibrary.IntegerTextBox tbKasseAll;
		private WindowsControlLibrary.FenvitoLabel label9;
		private WindowsControlLibrary.IntegerTextBox tbKasseUsr;
		private WindowsControlLibrary.FenvitoDatePicker dateAbschluss;
		/// <summary>
		/// Search panel whose ListView rows carry the period ID as an int in their Tag.
		/// </summary>
		private WindowsControlLibrary.PeriodenabschlussSuchPanel ucSuchPanel;
		#region Designer-Code
		/// <summary>
		/// Designer layout. buPeriodeEnde and buEntsperren are created here, but they get their
		/// images and their place on the toolbar only in LoadDefaultButtons.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PeriodenabschlussFormular));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.neueBuchung = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.neuePeriode = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
			this.tabPeriode = new System.Windows.Forms.TabPage();
			this.gbPeriode = new System.Windows.Forms.GroupBox();
			this.dateAbschluss = new WindowsControlLibrary.FenvitoDatePicker();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.tbKasseUsr = new WindowsControlLibrary.IntegerTextBox();
			this.tbKasseAll = new WindowsControlLibrary.IntegerTextBox();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.ucBuchPeriode = new FiBuModul.BuchPeriodePicker();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.tbSitzUsr = new WindowsControlLibrary.IntegerTextBox();
			this.tbSitzAll = new WindowsControlLibrary.IntegerTextBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBelegeUsr = new WindowsControlLibrary.IntegerTextBox();
			this.tbBelegeAll = new WindowsControlLibrary.IntegerTextBox();
			this.tbPeriode = new WindowsControlLibrary.IntegerTextBox();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.label34 = new WindowsControlLibrary.FenvitoLabel();
			this.label30 = new WindowsControlLibrary.FenvitoLabel();
			this.tbPeriodeBez = new WindowsControlLibrary.FenvitoTextBox();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBearbeiterE = new WindowsControlLibrary.FenvitoTextBox();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.buPeriodeEnde = new System.Windows.Forms.ToolBarButton();
			this.buEntsperren = new System.Windows.Forms.ToolBarButton();
			this.buAktuell = new System.Windows.Forms.ToolBarButton();
			this.buBerichtigt = new System.Windows.Forms.ToolBarButton();
			this.buVorperiode = new System.Windows.Forms.ToolBarButton();
			this.ucSuchPanel = new WindowsControlLibrary.PeriodenabschlussSuchPanel();
			this.tcFormular.SuspendLayout();
			this.tabPeriode.SuspendLayout();
			this.gbPeriode.SuspendLayout();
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
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(896, 42);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(280, 424);
			this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(192, 424);
			this.buOK.Size = new System.Drawing.Size(80, 24);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(368, 424);
			this.buErweitern.Size = new System.Drawing.Size(38, 24);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			this.imageList1.Images.SetKeyName(5, "");
			this.imageList1.Images.SetKeyName(6, "");
			this.imageList1.Images.SetKeyName(7, "");
			this.imageList1.Images.SetKeyName(8, "");
			this.imageList1.Images.SetKeyName(9, "");
			this.imageList1.Images.SetKeyName(10, "");
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.neueBuchung,
																						 this.menuItem2,
																						 this.neuePeriode,
																						 this.menuItem1});
			// 
			// neueBuchung
			// 
			this.neueBuchung.DefaultItem = true;
			this.neueBuchung.Index = 0;
			this.neueBuchung.Text = "Neue Buchung";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "-";
			// 
			// neuePeriode
			// 
			this.neuePeriode.Index = 2;
			this.neuePeriode.Text = "Neue Periode";
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 3;
			this.menuItem1.Text = "Neue Buchung";
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.tcFormular.ControlGuid = new System.Guid("a9ce06ae-573d-4e2c-bdb8-1aa6bc83b303");
			this.tcFormular.Controls.Add(this.tabPeriode);
			this.tcFormular.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tcFormular.Location = new System.Drawing.Point(424, 56);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(472, 396);
			this.tcFormular.TabIndex = 1;
			// 
			// tabPeriode
			// 
			this.tabPeriode.Controls.Add(this.gbPeriode);
			this.tabPeriode.Location = new System.Drawing.Point(4, 24);
			this.tabPeriode.Name = "tabPeriode";
			this.tabPeriode.Size = new System.Drawing.Size(464, 368);
			this.tabPeriode.TabIndex = 1;
			this.tabPeriode.Text = "Buchungsperiode";
			// 
			// gbPeriode
			// 
			this.gbPeriode.Controls.Add(this.dateAbschluss);
			this.gbPeriode.Controls.Add(this.label7);
			this.gbPeriode.Controls.Add(this.tbKasseUsr);
			this.gbPeriode.Controls.Add(this.tbKasseAll);
			this.gbPeriode.Controls.Add(this.label9);
			this.gbPeriode.Controls.Add(this.ucBuchPeriode);
			this.gbPeriode.Controls.Add(this.label2);
			this.gbPeriode.Controls.Add(this.label6);
			this.gbPeriode.Controls.Add(this.tbSitzUsr);
			this.gbPeriode.Controls.Add(this.tbSitzAll);
			this.gbPeriode.Controls.Add(this.label4);
			this.gbPeriode.Controls.Add(this.tbBelegeUsr);
			this.gbPeriode.Controls.Add(this.tbBelegeAll);
			this.gbPeriode.Controls.Add(this.tbPeriode);
			this.gbPeriode.Controls.Add(this.label5);
			this.gbPeriode.Controls.Add(this.label34);
			this.gbPeriode.Controls.Add(this.label30);
			this.gbPeriode.Controls.Add(this.tbPeriodeBez);
			this.gbPeriode.Controls.Add(this.label8);
			this.gbPeriode.Controls.Add(this.label1);
			this.gbPeriode.Controls.Add(this.tbBearbeiterE);
			this.gbPeriode.Controls.Add(this.label3);
			this.gbPeriode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbPeriode.Location = new System.Drawing.Point(0, 0);
			this.gbPeriode.Name = "gbPeriode";
			this.gbPeriode.Size = new System.Drawing.Size(464, 368);
			this.gbPeriode.TabIndex = 0;
			this.gbPeriode.TabStop = false;
			// 
			// dateAbschluss
			// 
			this.dateAbschluss.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateAbschluss.Location = new System.Drawing.Point(136, 128);
			this.dateAbschluss.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAbschluss.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateAbschluss.Name = "dateAbschluss";
			this.dateAbschluss.Size = new System.Drawing.Size(86, 21);
			this.dateAbschluss.TabIndex = 3;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(233, 256);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(136, 24);
			this.label7.TabIndex = 52;
			this.label7.Text = "von anderen Benutzern";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKasseUsr
			// 
			this.tbKasseUsr.BackColor = System.Drawing.SystemColors.Window;
			this.tbKasseUsr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKasseUsr.Location = new System.Drawing.Point(377, 256);
			this.tbKasseUsr.MaxLength = 11;
			this.tbKasseUsr.Name = "tbKasseUsr";
			this.tbKasseUsr.Size = new System.Drawing.Size(66, 21);
			this.tbKasseUsr.TabIndex = 10;
			// 
			// tbKasseAll
			// 
			this.tbKasseAll.BackColor = System.Drawing.SystemColors.Window;
			this.tbKasseAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKasseAll.Location = new System.Drawing.Point(137, 256);
			this.tbKasseAll.MaxLength = 11;
			this.tbKasseAll.Name = "tbKasseAll";
			this.tbKasseAll.Size = new System.Drawing.Size(66, 21);
			this.tbKasseAll.TabIndex = 9;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 256);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(130, 21);
			this.label9.TabIndex = 49;
			this.label9.Text = "Offene Kassenblätter";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucBuchPeriode
			// 
			this.ucBuchPeriode.BuchPeriode = null;
			this.ucBuchPeriode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucBuchPeriode.Location = new System.Drawing.Point(136, 32);
			this.ucBuchPeriode.Name = "ucBuchPeriode";
			this.ucBuchPeriode.PeriodeID = 0;
			this.ucBuchPeriode.Protected = false;
			this.ucBuchPeriode.Size = new System.Drawing.Size(304, 24);
			this.ucBuchPeriode.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(232, 224);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 24);
			this.label2.TabIndex = 47;
			this.label2.Text = "von anderen Benutzern";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(232, 192);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(136, 24);
			this.label6.TabIndex = 46;
			this.label6.Text = "von anderen Benutzern";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSitzUsr
			// 
			this.tbSitzUsr.BackColor = System.Drawing.SystemColors.Window;
			this.tbSitzUsr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSitzUsr.Location = new System.Drawing.Point(376, 224);
			this.tbSitzUsr.MaxLength = 11;
			this.tbSitzUsr.Name = "tbSitzUsr";
			this.tbSitzUsr.Size = new System.Drawing.Size(66, 21);
			this.tbSitzUsr.TabIndex = 8;
			// 
			// tbSitzAll
			// 
			this.tbSitzAll.BackColor = System.Drawing.SystemColors.Window;
			this.tbSitzAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSitzAll.Location = new System.Drawing.Point(136, 224);
			this.tbSitzAll.MaxLength = 11;
			this.tbSitzAll.Name = "tbSitzAll";
			this.tbSitzAll.Size = new System.Drawing.Size(66, 21);
			this.tbSitzAll.TabIndex = 7;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 224);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(130, 21);
			this.label4.TabIndex = 42;
			this.label4.Text = "Offene Sitzungen";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegeUsr
			// 
			this.tbBelegeUsr.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegeUsr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegeUsr.Location = new System.Drawing.Point(376, 192);
			this.tbBelegeUsr.MaxLength = 11;
			this.tbBelegeUsr.Name = "tbBelegeUsr";
			this.tbBelegeUsr.Size = new System.Drawing.Size(66, 21);
			this.tbBelegeUsr.TabIndex = 6;
			// 
			// tbBelegeAll
			// 
			this.tbBelegeAll.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegeAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegeAll.Location = new System.Drawing.Point(136, 192);
			this.tbBelegeAll.MaxLength = 11;
			this.tbBelegeAll.Name = "tbBelegeAll";
			this.tbBelegeAll.Size = new System.Drawing.Size(66, 21);
			this.tbBelegeAll.TabIndex = 5;
			// 
			// tbPeriode
			// 
			this.tbPeriode.BackColor = System.Drawing.SystemColors.Window;
			this.tbPeriode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPeriode.Location = new System.Drawing.Point(136, 64);
			this.tbPeriode.MaxLength = 11;
			this.tbPeriode.Name = "tbPeriode";
			this.tbPeriode.Size = new System.Drawing.Size(64, 21);
			this.tbPeriode.TabIndex = 1;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 192);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(130, 21);
			this.label5.TabIndex = 30;
			this.label5.Text = "Ungebuchte Belege";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label34
			// 
			this.label34.Location = new System.Drawing.Point(8, 160);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(112, 21);
			this.label34.TabIndex = 12;
			this.label34.Text = "Abgeschlossen von";
			this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(8, 96);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(96, 21);
			this.label30.TabIndex = 10;
			this.label30.Text = "Bezeichnung";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPeriodeBez
			// 
			this.tbPeriodeBez.BackColor = System.Drawing.SystemColors.Window;
			this.tbPeriodeBez.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPeriodeBez.Location = new System.Drawing.Point(136, 96);
			this.tbPeriodeBez.Name = "tbPeriodeBez";
			this.tbPeriodeBez.Size = new System.Drawing.Size(304, 21);
			this.tbPeriodeBez.TabIndex = 2;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 64);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(102, 21);
			this.label8.TabIndex = 7;
			this.label8.Text = "Periodennummer";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(130, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Monat/Jahr";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBearbeiterE
			// 
			this.tbBearbeiterE.BackColor = System.Drawing.SystemColors.Window;
			this.tbBearbeiterE.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeiterE.Location = new System.Drawing.Point(136, 160);
			this.tbBearbeiterE.Name = "tbBearbeiterE";
			this.tbBearbeiterE.Size = new System.Drawing.Size(304, 21);
			this.tbBearbeiterE.TabIndex = 4;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 128);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(118, 21);
			this.label3.TabIndex = 5;
			this.label3.Text = "Abschlussdatum";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buPeriodeEnde
			// 
			this.buPeriodeEnde.Name = "buPeriodeEnde";
			this.buPeriodeEnde.Text = "Abschließen";
			// 
			// buEntsperren
			// 
			this.buEntsperren.Name = "buEntsperren";
			this.buEntsperren.Text = "Entsperren";
			// 
			// buAktuell
			// 
			this.buAktuell.ImageIndex = 0;
			this.buAktuell.Name = "buAktuell";
			this.buAktuell.Text = "Aktuell";
			// 
			// buBerichtigt
			// 
			this.buBerichtigt.ImageIndex = 5;
			this.buBerichtigt.Name = "buBerichtigt";
			this.buBerichtigt.Text = "Berichtigt";
			// 
			// buVorperiode
			// 
			this.buVorperiode.ImageIndex = 0;
			this.buVorperiode.Name = "buVorperiode";
			this.buVorperiode.Text = "Vorperiode";
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.DisplayMax = 5000;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 56);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(416, 396);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 47;
			// 
			// PeriodenabschlussFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(896, 453);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "PeriodenabschlussFormular";
			this.Text = "Periodenabschluss";
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabPeriode.ResumeLayout(false);
			this.gbPeriode.ResumeLayout(false);
			this.gbPeriode.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#region Konstruktor/Destruktor

		/// <summary>
		/// Passes false for suche, so the list starts filtered to open periods.
		/// </summary>
		public PeriodenabschlussFormular(User user)
			: this(user, false)
		{
		}

		/// <summary>
		/// The order matters: the list handlers are attached before SucheBeginnen, so a selection
		/// made by the first search already loads the mask, and LoadDefaultButtons runs before
		/// UpdateButtons.
		/// </summary>
		public PeriodenabschlussFormular(User user, bool suche)
			: base(user, LizenzTyp.Premiumversion, "28")
		{
			//
			// Required for Windows Forms Designer support
			//
			InitializeComponent();

			// Gives the base class the search panel and the tab control, together with the suche
			// flag.
			InitFenvitoBaseClass(ucSuchPanel, tcFormular, suche);

			ucSuchPanel.User = user;
		
			ucBuchPeriode.User = this.user;

			// ErrorProvider
			errorProvider1 = new System.Windows.Forms.ErrorProvider();
	
			// Changed-Handler für die zu verknüpfenden Controls der Controls in den TabPages installieren
			foreach (TabPage tabPage in tcFormular.TabPages)
				ChangedHandlerInstallieren(tabPage);

			// The form opens in display mode; editing starts only through Bearbeiten.
			Editiermodus(false);
			
			// With suche the list shows all periods; otherwise it shows only open periods.
			if (suche)
			{
				ucSuchPanel.raallePerioden.Checked = true;
			}
			else
			{
				ucSuchPanel.raOffenPerioden.Checked = true;
			}
			
			ucSuchPanel.PeriodeListView.SelectedIndexChanged += new EventHandler(PeriodeListView_SelectedIndexChanged);
			ucSuchPanel.PeriodeListView.ItemActivate += new EventHandler(PeriodeListView_ItemActivated);

			LeereMaskeLaden(tcFormular);
			
			// If the parameters exist but are not set up, the warning is shown and construction
			// continues with the field still assigned; a null result raises no message.
			try
			{
				fibuParameter = FiBuModul.FiBuParameter.GetFibuParameter(user);
				if (fibuParameter != null && !fibuParameter.Eingerichtet) throw new ApplicationException(Sprachtools.Translate("Richten Sie bitte die Finanzbuchhaltung unter Rechnungswesen->Einrichtung->Finanzbuchhaltung ein!"));
			}
			catch(ApplicationException e)
			{
				MessageBox.Show(e.Message, Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			
			LoadDefaultButtons();
			
			ucSuchPanel.SucheBeginnen();
			
			UpdateButtons();
		}

		#endregion
		#region Eigenschaften

		/// <summary>
		/// Lets the base class see the current period, which may be null.
		/// </summary>
		protected override IDatensatz Datensatz{get{return ausgewähltePeriode;}}

		/// <summary>
		/// Gibt die aktuell dargestellte Buchungsperiode (oder null) zurück
		/// </summary>
		public FiBuModul.BuchungPeriode AusgewähltePeriode{get{return ausgewähltePeriode;}}

		#endregion
		#region ButtonSteurung



		/// <summary>
		/// Computes the enabled state of each action from the selection; with no period, every
		/// action is disabled.
		/// </summary>
		protected override void UpdateButtons()
		{
			if (ausgewähltePeriode != null)
			{
				buBearbeiten.Enabled = !editiermodus;
				// Discard and save make sense only while there are unsaved changes or the record
				// is new.
				buVerwerfen.Enabled = ausgewähltePeriode.Modified || ausgewähltePeriode.IsNew;
				buSpeichern.Enabled = ausgewähltePeriode.Modified || ausgewähltePeriode.IsNew;
				// Closing needs an unlocked period; the status test accepts Aktuell or any status
				// that is not Folgeperiode.
				buPeriodeEnde.Enabled = (!ausgewähltePeriode.Gesperrt) && (ausgewähltePeriode.PeriodeStatus == BPStatus.Aktuell || ausgewähltePeriode.PeriodeStatus != BPStatus.Folgeperiode);
				// Unlocking is offered only for locked periods whose booking type is not
				// Offiziell; PeriodeEntsperren then decides per type.
				buEntsperren.Enabled = ausgewähltePeriode.Gesperrt && (ausgewähltePeriode.BuchungsArt!= BuchungsArt.Offiziell);
			}
			else
			{
				buBearbeiten.Enabled = false;
				buVerwerfen.Enabled = false;
				buSpeichern.Enabled = false;
				buPeriodeEnde.Enabled = false;
				buEntsperren.Enabled = false;
			}
		}
		#endregion

		/// <summary>
		/// Rebuilds the toolbar from scratch. AddImageToImageList copies images 9 and 10 of
		/// imageList1 into the toolbar's list and returns the index each button must use.
		/// </summary>
		private void LoadDefaultButtons()
		{
			toolBar.Buttons.Clear();
			buPeriodeEnde.ImageIndex = AddImageToImageList(imageList1.Images[9]);
			buEntsperren.ImageIndex = AddImageToImageList(imageList1.Images[10]);

			this.toolBar.Buttons.AddRange(new ToolBarButton[] {this.buBearbeiten,
																  this.buSpeichern,
																  this.buVerwerfen,
																  this.buPeriodeEnde,
																  this.buEntsperren,
																  this.buHilfe,
																  this.buBeenden});
		}

		/// <summary>
		/// Macht die eigentliche Arbeit bei Dispose. Wird von Dispose() aufgerufen.
		/// </summary>
		/// <param name="disposing"><c>true</c>, wenn managed Resourcen freigegeben werden sollen; ansonsten <c>false</c>.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Methoden zur GUI-Steuerung

		/// <summary>
		/// Clears the mask, leaves edit mode and drops the selection, so the next UpdateButtons
		/// disables every action.
		/// </summary>
		private void KeinePeriodeAusgewählt()
		{
			LeereMaskeLaden(tcFormular);
			Editiermodus(false);
			this.ausgewähltePeriode = null;
		}

		/// <summary>
		/// Copies every displayed value from the selected period into the controls; with no period
		/// it shows an empty mask.
		/// </summary>
		protected override void MaskenLaden()
		{
			if (ausgewähltePeriode == null)
			{
				LeereMaskeLaden(tcFormular);
				return;
			}
			
			ucBuchPeriode.PeriodeID = ausgewähltePeriode.ID;
			tbPeriode.Value = ausgewähltePeriode.PeriodeNr;
			tbPeriodeBez.Text = ausgewähltePeriode.Bezeichnung;
			dateAbschluss.FenvitoValue = ausgewähltePeriode.DatumPeriodenAbschluss;
			// The closing user's first and last name are joined by a space; the field stays empty
			// while no one has closed the period.
			tbBearbeiterE.Text = ausgewähltePeriode.EndeUser != null ? ausgewähltePeriode.EndeUser.Vorname + " " + ausgewähltePeriode.EndeUser.Nachname : "";
			tbBelegeAll.Value = ausgewähltePeriode.BelegeAll;
			tbBelegeUsr.Value = ausgewähltePeriode.BelegeUsr;
			tbSitzAll.Value = ausgewähltePeriode.SitzungenAll;
			tbSitzUsr.Value = ausgewähltePeriode.SitzungenUsr;
			tbKasseAll.Value = ausgewähltePeriode.Kassenblätter;
			tbKasseUsr.Value = ausgewähltePeriode.KassenblätterUser;
		}

		/// <summary>
		/// Returns early when the button is disabled, so double-clicking a row does nothing with no
		/// period selected or while already editing. Only the number and description fields are
		/// unprotected.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (!buBearbeiten.Enabled)
				return;
			
			editiermodus = true;

			tbPeriodeBez.Protected = false;
			tbPeriode.Protected = false;
			tbPeriode.Focus();
			UpdateButtons();
		}

		protected override void Verwerfen()
		{
			if (!buVerwerfen.Enabled)
				return;
		
			// The period object keeps the last saved values, because only Speichern writes the
			// controls into it. Reloading the mask therefore drops what was typed, and clearing
			// Modified disables save and discard again.
			if (ausgewähltePeriode != null && ausgewähltePeriode.Modified)
			{
				MaskenLaden();
				ausgewähltePeriode.Modified = false;
				ucSuchPanel.PeriodeListView.Focus();
			}

			Editiermodus(false);
			UpdateButtons();
		}		

		/// <summary>
		/// Returns true when nothing stops the caller from going on: no period, or no changes.
		/// Returns false for a disabled button, failed validation of the visible tab, or a failed
		/// save.
		/// </summary>
		protected override bool Speichern()
		{
			if (!buSpeichern.Enabled)
				return false;

			if (ausgewähltePeriode == null)
				return true;

			if (!this.ValidateAllControls(this.tcFormular.SelectedTab))
				return false;

			if (!ausgewähltePeriode.Modified)
				return true;

			try
			{
				// Only number and description are written back; every other value shown is
				// read-only here.
				ausgewähltePeriode.PeriodeNr = tbPeriode.Value;
				ausgewähltePeriode.Bezeichnung = tbPeriodeBez.Text;
				ausgewähltePeriode.Save();
				ausgewähltePeriode.Modified = false;
				UpdateButtons();
				UpdateListView();
				return true;
			}
			catch (Exception exc) 
			{ 
				FenvitoEvents.Notification(exc); 
				return false; 
			}
		}

		/// <summary>
		/// No print layout exists for this form, so the user only gets a hint.
		/// </summary>
		protected override void Drucken()
		{
			MessageBox.Show(Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden.\nBitte wenden Sie sich an Ihren Fachhändler."), Sprachtools.Translate("Hilfe"),MessageBoxButtons.OK);
		}

		/// <summary>
		/// Quick print, new and copy do nothing on this form.
		/// </summary>
		protected override void Schnelldrucken()
		{
		}

		protected override void Neu()
		{
		}

		protected override void Kopieren()
		{
		}
		#endregion
		#region Action
			
		/// <summary>
		/// Closes the selected period after several checks. Open cash sheets block first, then open
		/// sessions; only when both counts are zero does the user confirm the close itself.
		/// Optional archiving follows, and then the list is searched again.
		/// </summary>
		private void PeriodeAbschliessen()
		{			
			if (!buPeriodeEnde.Enabled)
				return;
			
			try 
			{
				// Blocks closing the last month of the fiscal year. Example: if DateEndeJahr falls
				// in month 12 of year Y and the period is month 12 of year Y, the message appears
				// and nothing is closed.
				if(fibuParameter.DateEndeJahr.Month == ausgewähltePeriode.Monat)
				{
					if(fibuParameter.DateEndeJahr.Year == ausgewähltePeriode.Jahr)
					{
						MessageBox.Show(this, Sprachtools.Translate("Es ist kein Monatswechsel mehr möglich.\nBitte führen Sie einen vorläufigen Jahreswechsel durch!"), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
				}

				
				DialogResult result;
		
				// When the user accepts, the cash sheet dialog opens modally. The method then ends
				// without closing, so the user must start the close again.
				if (ausgewähltePeriode.Kassenblätter > 0)
				{
					result = MessageBox.Show(
						Sprachtools.Translate("Um den Periodenabschluss durchzuführen\nmüssen Sie zuerst alle offenen Kassenblätter abschließen.\nMöchten Sie das nun tun?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
					if (result == DialogResult.Yes)
					{
						using (KassenblattFormular formular = new KassenblattFormular(user, false))
							formular.ShowDialog();
					}
				} 
					
				else if (ausgewähltePeriode.SitzungenAll > 0)
				{
					// Reached only when no cash sheets are open; it handles open sessions the same
					// way.
					result = MessageBox.Show(
						Sprachtools.Translate("Um den Periodenabschluss durchzuführen\nmüssen Sie zuerst alle offenen Sitzungen beenden.\nMöchten Sie das nun tun?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
					if (result == DialogResult.Yes)
					{
						using (SitzungDialog formular = new SitzungDialog(user, false))
							formular.ShowDialog();
					}
				} 
				else 
				{
					result = MessageBox.Show(this,
						Sprachtools.Translate("Der Periodenabschluss ist nicht widerrufbar\nMöchten Sie den Periodenabschluss jetzt starten?"),
						Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					
					if (result == DialogResult.Yes) 
					{
						// Periods that are not Aktuell get the VAT correction hint before they are
						// closed.
						if(ausgewähltePeriode.PeriodeStatus != BPStatus.Aktuell)
							MessageBox.Show(this, Sprachtools.Translate("Wenn Sie bereits eine UStVA abgegeben und danach steuerrelevante Beträge gebucht haben\nmüssen Sie eine 'Berichtigte Anmeldung' nachreichen!"), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						
						// If this throws, the catch below reports it and the archiving questions
						// and refresh are skipped.
						ausgewähltePeriode.PeriodeAbschliessen();

						MessageBox.Show(this, Sprachtools.Translate("Die Buchungsperiode wurde abgeschlossen!"), Sprachtools.Translate(""), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

						// Belege archivieren
						if(MessageBox.Show(Sprachtools.Translate("Sollen abgeschlossene Belege jetzt archiviert werden?"), Sprachtools.Translate("Belege archivieren"), MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							// Optional archiving of closed documents, run through the merchandise
							// setup.
							BelegeModul.WaWiEinrichtung waWiEinrichtung = BelegeModul.WaWiEinrichtung.GetEinrichtung();
							waWiEinrichtung.AlteBelegeArchivieren();
						}

						// Mahnungen archivieren
						if(MessageBox.Show(Sprachtools.Translate("Sollen gedruckte Mahnungen jetzt archiviert werden?"), Sprachtools.Translate("Belege archivieren"), MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							FiBuModul.MahnwesenEinrichtung mahnwesenEinrichtung = FiBuModul.MahnwesenEinrichtung.GetMahnwesenEinrichtung();
							// The cutoff is the date from dbConn moved back by ArchivierenAb
							// months; for example, 3 gives a date three months earlier.
							FenvitoDate stichtag = new FenvitoDate(dbConn.GetDate().AddMonths(-mahnwesenEinrichtung.ArchivierenAb));
							mahnwesenEinrichtung.ArchiviereMahnungen(true, null, stichtag);
						}

						// Suche neu starten
						ucSuchPanel.SucheBeginnen();

						// ermöglicht die Aktualisierung der Buttons im Periodenabschlussdialog in Abhängigkeit vom BPStatusWert
						PeriodeListView_SelectedIndexChanged(null, null);
					}
				}
			}
			catch(Exception e)
			{
				// Any failure in the checks, the close or the archiving is reported here instead
				// of escaping the toolbar click.
				FenvitoEvents.Notification(e);
			}
		}

		/// <summary>
		/// Acts on the booking type. OffiziellDarfBebucht and Berichtigt are unlocked after a VAT
		/// hint, while Offiziell and Vorläufig only show a message. Other types match no case.
		/// </summary>
		private void PeriodeEntsperren()
		{
			if(!buEntsperren.Enabled)
				return;

			switch(ausgewähltePeriode.BuchungsArt)
			{
				case BuchungsArt.OffiziellDarfBebucht: 
					FenvitoEvents.Notification(Sprachtools.Translate("Wenn Sie bereits eine UStVA abgegeben haben müssen Sie eine 'Berichtigte Anmeldung' nachreichen!"));
					ausgewähltePeriode.PeriodeEntsperren();
					break;
				case BuchungsArt.Offiziell: 
					FenvitoEvents.Notification(Sprachtools.Translate("Die Buchungsperiode ist endgültig abgeschlossen."));
					break;
				case BuchungsArt.Vorläufig: 
					FenvitoEvents.Notification(Sprachtools.Translate("Die Buchungsperiode darf nicht bebucht werden bitte führen Sie einen vorläufigen Jahreswechsel durch!"));
					break;
				case BuchungsArt.Berichtigt: 
					FenvitoEvents.Notification(Sprachtools.Translate("Wenn Sie bereits eine UStVA abgegeben haben müssen Sie eine 'Berichtigte Anmeldung' nachreichen!"));
					ausgewähltePeriode.PeriodeEntsperren();
					break;
			}

			// Runs on every branch, so the row and the buttons show the current state.
			UpdateListView();
			UpdateButtons();
		}
		#endregion
		#region Eventhandler
		#region Allgemein

		/// <summary>
		/// In edit mode the form asks about saving and leaves edit mode only when Speicherabfrage
		/// returns true; otherwise the whole form closes.
		/// </summary>
		public void Escape()
		{
			if (editiermodus)
			{
				if (Speicherabfrage())
				{
					Editiermodus(false);
					UpdateButtons();
				}
			}
			else
				Close();
		}
		#endregion
		#region Liste

		/// <summary>
		/// Also called directly with null arguments after a close, to reload the period and refresh
		/// its buttons.
		/// </summary>
		private void PeriodeListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// When Speicherabfrage returns false, the handler stops and keeps the old period in
			// the mask.
			if (!Speicherabfrage()) 
				return;
					
			if (ucSuchPanel.PeriodeListView.SelectedItems.Count == 0)
			{
				//Keine Periode ausgewählt
				KeinePeriodeAusgewählt(); 
			}
			else
			{
				// Bei Reitersprung nicht gleich in den Anzeigemodus gehen
				if (!pageflag)
					Editiermodus(false);
			
				// Uses the first selected row; its Tag must hold the period ID as an int.
				int periodeID = (int) ucSuchPanel.PeriodeListView.Items[ucSuchPanel.PeriodeListView.SelectedIndices[0]].Tag;
				ausgewähltePeriode = new FiBuModul.BuchungPeriode(user, periodeID);
				MaskenLaden();
			}

			UpdateButtons();
		}

		/// <summary>
		/// Activating a row enters edit mode, subject to the same checks as the toolbar button.
		/// </summary>
		private void PeriodeListView_ItemActivated(object sender, EventArgs e)
		{
			Bearbeiten();
		}

		/// <summary>
		/// Updates the row whose Tag matches the current period's ID; if no row matches, nothing
		/// happens.
		/// </summary>
		public void UpdateListView()
		{
			ListViewItem lvItem = ucSuchPanel.PeriodeListView.FindByTag(ausgewähltePeriode.ID);
			if (lvItem != null)
			{
				// Pads the row with empty subitems up to the column count. For example, a row with
				// 3 subitems in an 8-column list gets 5 added, so indexes 0 to 7 exist.
				while(lvItem.SubItems.Count < ucSuchPanel.PeriodeListView.Columns.Count)
					lvItem.SubItems.Add("");

				lvItem.SubItems[0].Text = ausgewähltePeriode.PeriodeNr.ToString();
				lvItem.SubItems[1].Text = ausgewähltePeriode.Bezeichnung;
				lvItem.SubItems[2].Text = ausgewähltePeriode.Monat.ToString();
				lvItem.SubItems[3].Text = ausgewähltePeriode.Jahr.ToString();
				lvItem.SubItems[4].Text = ausgewähltePeriode.PeriodeStatus.Bezeichnung;
				lvItem.SubItems[5].Text = ausgewähltePeriode.Gesperrt ? "ja" : "-";
				lvItem.SubItems[6].Text = ausgewähltePeriode.Jahresabschluss.Bezeichnung;
				// The closing date column stays empty until a closing date is set.
				lvItem.SubItems[7].Text = ausgewähltePeriode.DatumPeriodenAbschluss != null ? ausgewähltePeriode.DatumPeriodenAbschluss.Date.ToShortDateString() : "";
			}
		}

		#endregion
		#region ToolBar

		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			// The base class handles the standard buttons first; only the two period buttons are
			// dispatched here.
			base.OnToolbarButtonClick (e);

			if(e.Button == buEntsperren)
				PeriodeEntsperren();
			else if(e.Button == buPeriodeEnde)
				PeriodeAbschliessen();
		}
		#endregion
		#endregion
	}
}
