using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge
{
  public class SollIstVergleichFormular : FenvitoBaseForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private FenvitoTabControl tcFormular;
    private System.Windows.Forms.TabPage tbSollIstVergleich;
    private System.Windows.Forms.GroupBox gbFilter;
    private FertigungsauftragPicker ucAuftrag;
    private FenvitoLabel laAuftrag;
    private System.Windows.Forms.GroupBox gbPositionen;
    private FenvitoListView lvPositionen;
    private System.Windows.Forms.ColumnHeader chPositionsnr;
    private System.Windows.Forms.ColumnHeader chBezeichnung;
    private System.Windows.Forms.ColumnHeader chSollmengeGesamt;
    private System.Windows.Forms.ColumnHeader chSollmengeBerechnet;
    private System.Windows.Forms.ColumnHeader chIstmenge;
    private System.Windows.Forms.ColumnHeader chErfüllungsgrad;
    private System.Windows.Forms.ImageList ilIcons;

    private CallaTia.Lizenz lizenz = null;
    private System.Windows.Forms.ColumnHeader chGeplanterStart;
    private System.Windows.Forms.ColumnHeader chGeplantesEnde;
    private System.Windows.Forms.CheckBox cbFL;
    private FenvitoLabel laAb;
    private FenvitoLabel laAbgeschlossen;
    private FenvitoLabel laEin;
    private FenvitoLabel laEingesteuert;
    private System.Windows.Forms.ColumnHeader chSollzeitA;
    private System.Windows.Forms.ColumnHeader chSollzeitM;
    private System.Windows.Forms.ColumnHeader chIstzeitA;
    private System.Windows.Forms.ColumnHeader chIstzeitM;
    private System.Windows.Forms.ToolBarButton buAktualisieren;

    protected override WindowsControlLibrary.IDatensatz Datensatz { get { return null; } }

    public SollIstVergleichFormular()
      : base(CallaTia.LizenzTyp.PPS, "53")
    {
      InitializeComponent();

      //Filterung Fertigungsaufträge 
      ucAuftrag.SuchStatus = new int[] 
              { PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Eingesteuert.ID, 
                PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Ausgesteuert.ID, 
                PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Abgeschlossen.ID };
      
      InitFenvitoBaseClass(null, tcFormular, false);

      if (Benutzerverwaltung.User.Current == null)
        return;
      user = Benutzerverwaltung.User.Current;
      dbConn = user.Datenbankverbindung;

      buAktualisieren = new ToolBarButton("Aktualisieren");
      buAktualisieren.ToolTipText = "Aktualisiert die Übersicht (F12)";
      buAktualisieren.ImageIndex = this.AddImageToImageList(ilIcons.Images[0]);
      toolBar.Buttons.Insert(0, buAktualisieren);

      FenvitoColumnTypes[] ct = new FenvitoColumnTypes[lvPositionen.Columns.Count];
      ct[chBezeichnung.Index] = FenvitoColumnTypes.String;
      ct[chGeplanterStart.Index] = FenvitoColumnTypes.Date;
      ct[chGeplantesEnde.Index] = FenvitoColumnTypes.Date;
      ct[chErfüllungsgrad.Index] = FenvitoColumnTypes.Decimal;
      ct[chIstmenge.Index] = FenvitoColumnTypes.Decimal;
      ct[chPositionsnr.Index] = FenvitoColumnTypes.SortedString;
      ct[chSollmengeBerechnet.Index] = FenvitoColumnTypes.Decimal;
      ct[chSollmengeGesamt.Index] = FenvitoColumnTypes.Decimal;
      ct[chIstzeitM.Index] = FenvitoColumnTypes.String;
      ct[chIstzeitA.Index] = FenvitoColumnTypes.String;
      ct[chSollzeitM.Index] = FenvitoColumnTypes.String;
      ct[chSollzeitA.Index] = FenvitoColumnTypes.String;
      lvPositionen.SetColumnTypes(ct);

      UpdateButtons();
    }

    public SollIstVergleichFormular(int feAuftragID)
      : this()
    {
      ucAuftrag.Fertigungsauftrag = new Fertigungsauftrag(feAuftragID);
    }

    protected override void UpdateButtons()
    {
      PrepareButtons(false);
    }

    protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
    {
      if (e.Button == buAktualisieren)
      {
        if (ucAuftrag.Fertigungsauftrag != null)
          ucAuftrag.Fertigungsauftrag = new Fertigungsauftrag(ucAuftrag.Fertigungsauftrag.ID);
        this.ArbeitsgängeAnzeigen();
        return;
      }
      base.OnToolbarButtonClick(e);
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Aktualisieren))
      {
        ArbeitsgängeAnzeigen();
        return true;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    protected void Reset()
    {
      ucAuftrag.Fertigungsauftrag = null;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (lizenz != null)
      {
        CallaTia.Lizenzen.CloseLicense(lizenz);
        lizenz = null;
      }
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SollIstVergleichFormular));
      this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
      this.tbSollIstVergleich = new System.Windows.Forms.TabPage();
      this.gbPositionen = new System.Windows.Forms.GroupBox();
      this.lvPositionen = new WindowsControlLibrary.FenvitoListView();
      this.chPositionsnr = new System.Windows.Forms.ColumnHeader();
      this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
      this.chSollmengeGesamt = new System.Windows.Forms.ColumnHeader();
      this.chSollmengeBerechnet = new System.Windows.Forms.ColumnHeader();
      this.chIstmenge = new System.Windows.Forms.ColumnHeader();
      this.chErfüllungsgrad = new System.Windows.Forms.ColumnHeader();
      this.chGeplanterStart = new System.Windows.Forms.ColumnHeader();
      this.chGeplantesEnde = new System.Windows.Forms.ColumnHeader();
      this.gbFilter = new System.Windows.Forms.GroupBox();
      this.laAb = new WindowsControlLibrary.FenvitoLabel();
      this.laAbgeschlossen = new WindowsControlLibrary.FenvitoLabel();
      this.laEin = new WindowsControlLibrary.FenvitoLabel();
      this.laEingesteuert = new WindowsControlLibrary.FenvitoLabel();
      this.cbFL = new System.Windows.Forms.CheckBox();
      this.ucAuftrag = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
      this.laAuftrag = new WindowsControlLibrary.FenvitoLabel();
      this.ilIcons = new System.Windows.Forms.ImageList(this.components);
      this.chSollzeitA = new System.Windows.Forms.ColumnHeader();
      this.chSollzeitM = new System.Windows.Forms.ColumnHeader();
      this.chIstzeitA = new System.Windows.Forms.ColumnHeader();
      this.chIstzeitM = new System.Windows.Forms.ColumnHeader();
      this.tcFormular.SuspendLayout();
      this.tbSollIstVergleich.SuspendLayout();
      this.gbPositionen.SuspendLayout();
      this.gbFilter.SuspendLayout();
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
      this.imageList.Images.SetKeyName(15, "Info2.gif");
      this.imageList.Images.SetKeyName(16, "");
      this.imageList.Images.SetKeyName(17, "");
      this.imageList.Images.SetKeyName(18, "Historie.gif");
      this.imageList.Images.SetKeyName(19, "reload.gif");
      this.imageList.Images.SetKeyName(20, "lkw2.gif");
      // 
      // buNeu
      // 
      this.buNeu.Enabled = false;
      this.buNeu.Visible = false;
      // 
      // buBearbeiten
      // 
      this.buBearbeiten.Enabled = false;
      this.buBearbeiten.Visible = false;
      // 
      // buKopieren
      // 
      this.buKopieren.Enabled = false;
      // 
      // buSpeichern
      // 
      this.buSpeichern.Enabled = false;
      this.buSpeichern.Visible = false;
      // 
      // buVerwerfen
      // 
      this.buVerwerfen.Enabled = false;
      this.buVerwerfen.Visible = false;
      // 
      // buLöschen
      // 
      this.buLöschen.Enabled = false;
      this.buLöschen.Visible = false;
      // 
      // buDrucken
      // 
      this.buDrucken.Enabled = false;
      // 
      // toolBar
      // 
      this.toolBar.Size = new System.Drawing.Size(744, 42);
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Location = new System.Drawing.Point(104, 600);
      this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
      // 
      // buOK
      // 
      this.buOK.Location = new System.Drawing.Point(8, 600);
      this.buOK.Size = new System.Drawing.Size(86, 25);
      // 
      // buErweitern
      // 
      this.buErweitern.Location = new System.Drawing.Point(200, 600);
      this.buErweitern.Size = new System.Drawing.Size(38, 25);
      // 
      // tcFormular
      // 
      this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.tcFormular.ControlGuid = new System.Guid("b6de6fb9-03f6-4ce3-bb98-90d8761f92a8");
      this.tcFormular.Controls.Add(this.tbSollIstVergleich);
      this.tcFormular.Location = new System.Drawing.Point(0, 48);
      this.tcFormular.Name = "tcFormular";
      this.tcFormular.SelectedIndex = 0;
      this.tcFormular.Size = new System.Drawing.Size(744, 584);
      this.tcFormular.TabIndex = 47;
      // 
      // tbSollIstVergleich
      // 
      this.tbSollIstVergleich.Controls.Add(this.gbPositionen);
      this.tbSollIstVergleich.Controls.Add(this.gbFilter);
      this.tbSollIstVergleich.Location = new System.Drawing.Point(4, 24);
      this.tbSollIstVergleich.Name = "tbSollIstVergleich";
      this.tbSollIstVergleich.Size = new System.Drawing.Size(736, 556);
      this.tbSollIstVergleich.TabIndex = 0;
      this.tbSollIstVergleich.Text = "Soll-Ist-Vergleich";
      // 
      // gbPositionen
      // 
      this.gbPositionen.Controls.Add(this.lvPositionen);
      this.gbPositionen.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gbPositionen.Location = new System.Drawing.Point(0, 72);
      this.gbPositionen.Name = "gbPositionen";
      this.gbPositionen.Size = new System.Drawing.Size(736, 484);
      this.gbPositionen.TabIndex = 50;
      this.gbPositionen.TabStop = false;
      // 
      // lvPositionen
      // 
      this.lvPositionen.AllowColumnReorder = true;
      this.lvPositionen.BackColor = System.Drawing.Color.Beige;
      this.lvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPositionsnr,
            this.chBezeichnung,
            this.chSollmengeGesamt,
            this.chSollmengeBerechnet,
            this.chIstmenge,
            this.chErfüllungsgrad,
            this.chGeplanterStart,
            this.chGeplantesEnde,
            this.chSollzeitA,
            this.chSollzeitM,
            this.chIstzeitA,
            this.chIstzeitM});
      this.lvPositionen.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvPositionen.FullRowSelect = true;
      this.lvPositionen.GridLines = true;
      this.lvPositionen.HideSelection = false;
      this.lvPositionen.Location = new System.Drawing.Point(3, 17);
      this.lvPositionen.Name = "lvPositionen";
      this.lvPositionen.Protected = true;
      this.lvPositionen.Size = new System.Drawing.Size(730, 464);
      this.lvPositionen.TabIndex = 1;
      this.lvPositionen.UseCompatibleStateImageBehavior = false;
      this.lvPositionen.View = System.Windows.Forms.View.Details;
      // 
      // chPositionsnr
      // 
      this.chPositionsnr.Text = "Positionsnr.";
      this.chPositionsnr.Width = 81;
      // 
      // chBezeichnung
      // 
      this.chBezeichnung.Text = "Bezeichnung";
      this.chBezeichnung.Width = 117;
      // 
      // chSollmengeGesamt
      // 
      this.chSollmengeGesamt.Text = "Sollmenge (Auftrag)";
      this.chSollmengeGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chSollmengeGesamt.Width = 110;
      // 
      // chSollmengeBerechnet
      // 
      this.chSollmengeBerechnet.Text = "berechnete Sollmenge";
      this.chSollmengeBerechnet.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chSollmengeBerechnet.Width = 110;
      // 
      // chIstmenge
      // 
      this.chIstmenge.Text = "Istmenge";
      this.chIstmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chIstmenge.Width = 90;
      // 
      // chErfüllungsgrad
      // 
      this.chErfüllungsgrad.Text = "Planerfüllungsgrad";
      this.chErfüllungsgrad.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // chGeplanterStart
      // 
      this.chGeplanterStart.Text = "geplanter Start";
      this.chGeplanterStart.Width = 80;
      // 
      // chGeplantesEnde
      // 
      this.chGeplantesEnde.Text = "geplantes Ende";
      this.chGeplantesEnde.Width = 80;
      // 
      // gbFilter
      // 
      this.gbFilter.Controls.Add(this.laAb);
      this.gbFilter.Controls.Add(this.laAbgeschlossen);
      this.gbFilter.Controls.Add(this.laEin);
      this.gbFilter.Controls.Add(this.laEingesteuert);
      this.gbFilter.Controls.Add(this.cbFL);
      this.gbFilter.Controls.Add(this.ucAuftrag);
      this.gbFilter.Controls.Add(this.laAuftrag);
      this.gbFilter.Dock = System.Windows.Forms.DockStyle.Top;
      this.gbFilter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.gbFilter.Location = new System.Drawing.Point(0, 0);
      this.gbFilter.Name = "gbFilter";
      this.gbFilter.Size = new System.Drawing.Size(736, 72);
      this.gbFilter.TabIndex = 47;
      this.gbFilter.TabStop = false;
      this.gbFilter.Text = "Suchfilter";
      // 
      // laAb
      // 
      this.laAb.Location = new System.Drawing.Point(384, 40);
      this.laAb.Name = "laAb";
      this.laAb.Size = new System.Drawing.Size(112, 24);
      this.laAb.TabIndex = 6;
      this.laAb.Text = "-";
      this.laAb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // laAbgeschlossen
      // 
      this.laAbgeschlossen.Location = new System.Drawing.Point(272, 40);
      this.laAbgeschlossen.Name = "laAbgeschlossen";
      this.laAbgeschlossen.Size = new System.Drawing.Size(104, 24);
      this.laAbgeschlossen.TabIndex = 5;
      this.laAbgeschlossen.Text = "Abgeschlossen:";
      this.laAbgeschlossen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // laEin
      // 
      this.laEin.Location = new System.Drawing.Point(125, 40);
      this.laEin.Name = "laEin";
      this.laEin.Size = new System.Drawing.Size(112, 24);
      this.laEin.TabIndex = 4;
      this.laEin.Text = "-";
      this.laEin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // laEingesteuert
      // 
      this.laEingesteuert.Location = new System.Drawing.Point(16, 40);
      this.laEingesteuert.Name = "laEingesteuert";
      this.laEingesteuert.Size = new System.Drawing.Size(104, 24);
      this.laEingesteuert.TabIndex = 3;
      this.laEingesteuert.Text = "Eingesteuert:";
      this.laEingesteuert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbFL
      // 
      this.cbFL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.cbFL.AutoSize = true;
      this.cbFL.Location = new System.Drawing.Point(488, 19);
      this.cbFL.Name = "cbFL";
      this.cbFL.Size = new System.Drawing.Size(239, 19);
      this.cbFL.TabIndex = 2;
      this.cbFL.Text = "Fremdleistungsarbeitsgänge anzeigen";
      this.cbFL.UseVisualStyleBackColor = true;
      this.cbFL.CheckedChanged += new System.EventHandler(this.cbFL_CheckedChanged);
      // 
      // ucAuftrag
      // 
      this.ucAuftrag.Fertigungsauftrag = null;
      this.ucAuftrag.Location = new System.Drawing.Point(128, 16);
      this.ucAuftrag.Name = "ucAuftrag";
      this.ucAuftrag.Size = new System.Drawing.Size(344, 21);
      this.ucAuftrag.TabIndex = 1;
      this.ucAuftrag.AuswahlGeändert += new System.EventHandler(this.ucAuftrag_AuswahlGeändert);
      // 
      // laAuftrag
      // 
      this.laAuftrag.Location = new System.Drawing.Point(16, 16);
      this.laAuftrag.Name = "laAuftrag";
      this.laAuftrag.Size = new System.Drawing.Size(112, 24);
      this.laAuftrag.TabIndex = 0;
      this.laAuftrag.Text = "Fertigungsauftrag";
      this.laAuftrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ilIcons
      // 
      this.ilIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilIcons.ImageStream")));
      this.ilIcons.TransparentColor = System.Drawing.Color.Transparent;
      this.ilIcons.Images.SetKeyName(0, "");
      // 
      // chSollzeitA
      // 
      this.chSollzeitA.Text = "Sollzeit Personal";
      this.chSollzeitA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chSollzeitA.Width = 80;
      // 
      // chSollzeitM
      // 
      this.chSollzeitM.Text = "Sollzeit Maschine";
      this.chSollzeitM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chSollzeitM.Width = 80;
      // 
      // chIstzeitA
      // 
      this.chIstzeitA.Text = "Istzeit Personal";
      this.chIstzeitA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chIstzeitA.Width = 80;
      // 
      // chIstzeitM
      // 
      this.chIstzeitM.Text = "Istzeit Maschine";
      this.chIstzeitM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chIstzeitM.Width = 80;
      // 
      // SollIstVergleichFormular
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(744, 634);
      this.Controls.Add(this.tcFormular);
      this.MinimumSize = new System.Drawing.Size(752, 661);
      this.Name = "SollIstVergleichFormular";
      this.Text = "Zeitlicher Soll-Ist-Vergleich für Arbeitsgänge";
      this.Controls.SetChildIndex(this.tcFormular, 0);
      this.Controls.SetChildIndex(this.buErweitern, 0);
      this.Controls.SetChildIndex(this.buOK, 0);
      this.Controls.SetChildIndex(this.buAbbrechen, 0);
      this.Controls.SetChildIndex(this.toolBar, 0);
      this.tcFormular.ResumeLayout(false);
      this.tbSollIstVergleich.ResumeLayout(false);
      this.gbPositionen.ResumeLayout(false);
      this.gbFilter.ResumeLayout(false);
      this.gbFilter.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    private void cbFL_CheckedChanged(object sender, System.EventArgs e)
    {
      this.ArbeitsgängeAnzeigen();
    }

    private void ArbeitsgängeAnzeigen()
    {
      lvPositionen.Empty();
      Fertigungsauftrag feAuftrag = ucAuftrag.Fertigungsauftrag;
      if (feAuftrag == null) return;
      ArrayList arrayList1 = new ArrayList();
      ArrayList arrayList2 = new ArrayList();
      ArrayList beschäftigungen = feAuftrag.GetRessourcenBelegungen(false, true);
      foreach (PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung ressourcenbelegung in beschäftigungen)
      {
        var zeitspanne = ressourcenbelegung.DateBis - ressourcenbelegung.DateVon;
        var jetztZeit = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime() - ressourcenbelegung.DateVon;
        var techPos = ucAuftrag.Fertigungsauftrag.FindFapByTechPosID(ressourcenbelegung.TechPosID);
        if (techPos != null)
        {
          arrayList2.Add(techPos.ID);
          ListViewItem newItem = new ListViewItem(new string[lvPositionen.Columns.Count]);

          decimal percent;
          if (techPos.SollMenge.Wert != 0)
            percent = techPos.IstMenge.Wert/techPos.SollMenge.Wert;
          else
          {
            percent = 0;
            arrayList1.Add(techPos.PositionsNummerText + " " + techPos.Bezeichnung);
          }
          decimal prozentuale_Arbeitszeit = 0;
          if (jetztZeit.TotalDays > 0 && (decimal)zeitspanne.TotalHours > 0)
          {
            prozentuale_Arbeitszeit = (decimal)jetztZeit.TotalHours/(decimal)zeitspanne.TotalHours;
            if (prozentuale_Arbeitszeit > 0)
            {
              var x2 = percent/prozentuale_Arbeitszeit;
            }
            else
              percent++;
          }
          else
          {
            prozentuale_Arbeitszeit = 0;
            percent++;
          }

          WertEinheit wert = prozentuale_Arbeitszeit*techPos.SollMenge;
          if (wert > techPos.SollMenge)
            wert = techPos.SollMenge;

          newItem.SubItems[this.chPositionsnr.Index].Text = techPos.PositionsNummerText;
          newItem.SubItems[this.chBezeichnung.Index].Text = techPos.TechPosition.Arbeitsgang.Bezeichnung;
          newItem.SubItems[this.chSollmengeGesamt.Index].Text = Format.NKSMinAnzeige(techPos.SollMenge);
          newItem.SubItems[this.chSollmengeBerechnet.Index].Text = Format.NKSMinAnzeige(wert);
          newItem.SubItems[this.chIstmenge.Index].Text = Format.NKSMinAnzeige(techPos.IstMenge);
          newItem.SubItems[this.chErfüllungsgrad.Index].Text = Sprachtools.Translate("{0} %", techPos.StatusProzent.ToString("n0"));
          newItem.SubItems[this.chGeplanterStart.Index].Text = ressourcenbelegung.DateVon.ToString("dd.MM.yy HH:mm");
          newItem.SubItems[this.chGeplantesEnde.Index].Text = ressourcenbelegung.DateBis.ToString("dd.MM.yy HH:mm");

          if (techPos.TechPosition.CanEigenleistung)
          {
            try
            {
              ErmittleZeiten(techPos, newItem);
            }
            catch { }

          }
          lvPositionen.Items.Add(newItem);
        }
      }

      foreach (FertigungsauftragPosition fap in feAuftrag.HauptPosition.UnterPositionen)
      {
        if (fap.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang && fap.TechPosition != null)
        {
          if (fap.TechPosition.CanEigenleistung || cbFL.Checked)
          {
            bool nichtRechnen = false;
            foreach (int arbeitsgangId in arrayList2)
            {
              if (arbeitsgangId == fap.ID)
              {
                nichtRechnen = true;
              }
            }

            if (!nichtRechnen)
            {
              ListViewItem newItem = new ListViewItem(new string[lvPositionen.Columns.Count]);

              newItem.SubItems[this.chPositionsnr.Index].Text = fap.PositionsNummerText;
              newItem.SubItems[this.chBezeichnung.Index].Text = fap.TechPosition.Arbeitsgang.Bezeichnung;
              newItem.SubItems[this.chSollmengeGesamt.Index].Text = Format.NKSMinAnzeige(fap.SollMenge);
              newItem.SubItems[this.chSollmengeBerechnet.Index].Text = Format.NKSMinAnzeige(fap.SollMenge);
              newItem.SubItems[this.chIstmenge.Index].Text = Format.NKSMinAnzeige(fap.IstMenge);
              newItem.SubItems[this.chErfüllungsgrad.Index].Text = Sprachtools.Translate("{0} %", fap.StatusProzent.ToString("n0"));
              if (fap.TechPosition.CanEigenleistung)
              {
                try
                {
                  ErmittleZeiten(fap, newItem);
                }
                catch { }
              }

              if (fap.SollMenge.Wert == 0)
              {
                arrayList1.Add(fap.PositionsNummerText + " " + fap.Bezeichnung);
              }
              lvPositionen.Items.Add(newItem);
            }
          }
        }
      }

      if (arrayList1.Count > 0)
      {
        string arbeitsgänge = Sprachtools.Translate("Folgenden Arbeitsgängen ist die Sollmenge 0 zugewiesen: \n");
        foreach (string str in arrayList1)
        {
          arbeitsgänge += "\n" + str;
        }
        System.Windows.Forms.MessageBox.Show(arbeitsgänge, Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }

      this.lvPositionen.SortBy();
      laEin.Text = (feAuftrag.EingesteuertAm == null || feAuftrag.EingesteuertAm.Date == new DateTime() ? "-" : feAuftrag.EingesteuertAm.Date.ToString("dd.MM.yy HH:mm"));
      laAb.Text = (feAuftrag.FertiggestelltAm == null || feAuftrag.FertiggestelltAm.Date == new DateTime() ? "-" : feAuftrag.FertiggestelltAm.Date.ToString("dd.MM.yy HH:mm"));


    }

    private void ErmittleZeiten(FertigungsauftragPosition fap, ListViewItem lvi)
    {
      SekundenWrapper personalZeitUrsprung = new SekundenWrapper();
      SekundenWrapper maschinenZeitUrsprung = new SekundenWrapper();

      if (fap.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt != null)
      {
        bool maschinenBearbeiter = false;
        bool maschinenEinrichter = false;
        bool ressourceBearbeiter = false;
        bool ressourceEinrichter = false;


        foreach (PPS.Planung.Arbeitsgänge.EigenleistungRessourcen eigenRes in fap.TechPosition.Arbeitsgang.Eigenleistung.Ressourcen)
        {
          if (eigenRes.Ressource is PPS.Ressourcen.Arbeitskraft || eigenRes.Ressource is PPS.Ressourcen.Pool.Lohnpool || eigenRes.Ressource is PPS.Ressourcen.ArbeitskraftGruppe)
          {
            if (eigenRes.Einrichter)
              ressourceEinrichter = true;
            if (eigenRes.Bearbeiter)
              ressourceBearbeiter = true;
          }
          else if (eigenRes.Ressource is PPS.Ressourcen.Maschine || eigenRes.Ressource is PPS.Ressourcen.Pool.Maschinenpool)
          {
            if (eigenRes.Einrichter)
              maschinenEinrichter = true;
            if (eigenRes.Bearbeiter)
              maschinenBearbeiter = true;
          }
        }


        WertEinheit rüstZeit = fap.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.TA;
        WertEinheit maschinenZeit = fap.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch;
        WertEinheit lohnZeit = fap.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn;

        if (maschinenEinrichter)
          maschinenZeitUrsprung.AddZeit(rüstZeit);

        if (maschinenBearbeiter)
          maschinenZeitUrsprung.AddZeit(maschinenZeit);

        if (ressourceEinrichter)
          personalZeitUrsprung.AddZeit(rüstZeit);

        if (ressourceBearbeiter)
          personalZeitUrsprung.AddZeit(lohnZeit);


        Hashtable pZeitenIST = new Hashtable();
        Hashtable mZeitenIST = new Hashtable();

        Hashtable pZeitenSOLL = new Hashtable();
        Hashtable mZeitenSOLL = new Hashtable();

        SekundenWrapper rüstZeitF;
        SekundenWrapper lohnZeitF;
        SekundenWrapper maschinenZeitF;

        foreach (FertigungsauftragHistory eintrag in fap.History)
        {
          if (eintrag.Status == PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Rüstzeit)
          {
            if (eintrag.IstPersonaleintrag)
            {
              rüstZeitF = (SekundenWrapper)pZeitenSOLL[eintrag.ArbeitskraftID];
              if (rüstZeitF == null)
              {
                rüstZeitF = new SekundenWrapper(eintrag.Wert);
                pZeitenSOLL.Add(eintrag.ArbeitskraftID, rüstZeitF);
              }
              else
              {
                rüstZeitF.AddZeit(eintrag.Wert);
              }
            }
            if (eintrag.IstMaschineneintrag)
            {
              rüstZeitF = (SekundenWrapper)mZeitenSOLL[eintrag.MaschinenID];
              if (rüstZeitF == null)
              {
                rüstZeitF = new SekundenWrapper(eintrag.Wert);
                mZeitenSOLL.Add(eintrag.MaschinenID, rüstZeitF);
              }
              else
              {
                rüstZeitF.AddZeit(eintrag.Wert);
              }
            }

          }
          else if (eintrag.Status == PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zeiterfassung)
          {
            if (eintrag.IstPersonaleintrag)
            {
              lohnZeitF = (SekundenWrapper)pZeitenIST[eintrag.ArbeitskraftID];
              if (lohnZeitF == null)
              {
                lohnZeitF = new SekundenWrapper(eintrag.Wert);
                pZeitenIST.Add(eintrag.ArbeitskraftID, lohnZeitF);
              }
              else
              {
                lohnZeitF.AddZeit(eintrag.Wert);
              }
            }
            if (eintrag.IstMaschineneintrag)
            {
              maschinenZeitF = (SekundenWrapper)mZeitenIST[eintrag.MaschinenID];
              if (maschinenZeitF == null)
              {
                maschinenZeitF = new SekundenWrapper(eintrag.Wert);
                mZeitenIST.Add(eintrag.MaschinenID, maschinenZeitF);
              }
              else
              {
                maschinenZeitF.AddZeit(eintrag.Wert);
              }

            }

          }
        }

        decimal maxRüstZeit = GetMaxTime(pZeitenIST) + GetMaxTime(pZeitenSOLL);
        decimal maxMaschinenZeit = GetMaxTime(mZeitenIST) + GetMaxTime(mZeitenSOLL);



        lvi.SubItems[this.chIstzeitA.Index].Text = WindowsControlLibrary.WertEinheit.Time2String(maxRüstZeit, PPS.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
        lvi.SubItems[this.chIstzeitM.Index].Text = WindowsControlLibrary.WertEinheit.Time2String(maxMaschinenZeit, PPS.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);


        lvi.SubItems[this.chSollzeitA.Index].Text = WindowsControlLibrary.WertEinheit.Time2String(personalZeitUrsprung.sekunden, PPS.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
        lvi.SubItems[this.chSollzeitM.Index].Text = WindowsControlLibrary.WertEinheit.Time2String(maschinenZeitUrsprung.sekunden, PPS.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);

      }
    }

    private decimal GetMaxTime(Hashtable timeTable)
    {
      decimal maxT = 0;
      foreach (DictionaryEntry entry in timeTable)
      {
        if (((SekundenWrapper)entry.Value).sekunden > maxT)
          maxT = ((SekundenWrapper)entry.Value).sekunden;
      }

      return maxT;
    }
    
    private class SekundenWrapper
    {

      //Ergebnis der Zeit in Sekunden
      public decimal sekunden;

      public SekundenWrapper()
      {
        sekunden = 0;
      }
    
      public SekundenWrapper(WertEinheit zeit)
      {
        sekunden = 0;
        AddZeit(zeit);
      }

      public void AddZeit(WertEinheit zeit)
      { 
        WertEinheit test2 = new WertEinheit(zeit);
        test2.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11));
        sekunden = sekunden + test2.Wert;
      }
    }

    private void ucAuftrag_AuswahlGeändert(object sender, System.EventArgs e)
    {
      if (ucAuftrag.Fertigungsauftrag != null)
      {
        lvPositionen.ListenDruckTitel = "Soll-Ist-Vergleich für " + ucAuftrag.Fertigungsauftrag.Fertigungsauftragtyp + " " + ucAuftrag.Fertigungsauftrag.AuftragNummer;
        if (ucAuftrag.Fertigungsauftrag.Status != PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Ausgesteuert
          && ucAuftrag.Fertigungsauftrag.Status != PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Eingesteuert
          && ucAuftrag.Fertigungsauftrag.Status != PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Abgeschlossen)
        {
          System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Nur eingesteuerte, ausgesteuerte und abgeschlossene Aufträge können ausgewählt werden."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          ucAuftrag.Fertigungsauftrag = null;
          return;
        }
      }
      ArbeitsgängeAnzeigen();
    }

    private void ucArbeitsgang_Validated(object sender, System.EventArgs e)
    {
      ArbeitsgängeAnzeigen();
    }

    private void ucBerechnungsgrundlage_ContentChanged(object sender, System.EventArgs e)
    {
      ArbeitsgängeAnzeigen();
    }

    private void rbFrühestesDatum_CheckedChanged(object sender, System.EventArgs e)
    {
      ArbeitsgängeAnzeigen();
    }

    private void rbSpätestesDatum_CheckedChanged(object sender, System.EventArgs e)
    {
      ArbeitsgängeAnzeigen();
    }
    
  }
}
