namespace PPS.Planung.Technologien {
    partial class TechnologieSuchPanel {
        private System.Windows.Forms.ColumnHeader chZeichnungsnummer;
        private System.Windows.Forms.GroupBox suchBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.FenvitoComboBox cobSuchArt;
        private WindowsControlLibrary.FenvitoTextBox tbSuche;
        private WindowsControlLibrary.FenvitoLabel sucheLabel;
        private System.Windows.Forms.Button buErweitern;
        private WindowsControlLibrary.FenvitoVirtualListView lvTechnologie;
        private System.Windows.Forms.ColumnHeader chNr;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chSuchBegriff;
        private System.Windows.Forms.ColumnHeader chLosgröße;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chGültigAb;
        private System.Windows.Forms.ColumnHeader chGültigBis;
        private System.Windows.Forms.ColumnHeader chVersion;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoComboBox cobStatus;
        private WindowsControlLibrary.FenvitoLabel label2;
        private WindowsControlLibrary.FenvitoLabel label3;
        private WindowsControlLibrary.FenvitoDatePicker dateGültigAb;
        private WindowsControlLibrary.FenvitoDatePicker dateGültigBis;
        private WindowsControlLibrary.FenvitoLabel resultLabel;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
        private ArtikelModul.ArtikelPicker ucMaterial;
        private System.Windows.Forms.CheckBox cbRekursiv;
        private System.Windows.Forms.CheckBox cbBaugruppen;
        private System.Windows.Forms.CheckBox cbMaterial;
        private System.Windows.Forms.CheckBox cbOhneBeschr;
        private WindowsControlLibrary.FenvitoLabel laAG;
        private PPS.Planung.Arbeitsgänge.ArbeitsgangPicker ucAG;
        private System.Windows.Forms.CheckBox cbFremdleistungen;
        private System.Windows.Forms.ColumnHeader chDatumAngelegt;
        private System.Windows.Forms.ColumnHeader chDatumGeändert;
        private System.Windows.Forms.Button buErwSuchEinst;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TechnologieSuchPanel));
            this.suchBox = new System.Windows.Forms.GroupBox();
            this.buErwSuchEinst = new System.Windows.Forms.Button();
            this.cbFremdleistungen = new System.Windows.Forms.CheckBox();
            this.laAG = new WindowsControlLibrary.FenvitoLabel();
            this.ucAG = new PPS.Planung.Arbeitsgänge.ArbeitsgangPicker();
            this.cbOhneBeschr = new System.Windows.Forms.CheckBox();
            this.cbRekursiv = new System.Windows.Forms.CheckBox();
            this.cbBaugruppen = new System.Windows.Forms.CheckBox();
            this.cbMaterial = new System.Windows.Forms.CheckBox();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.ucMaterial = new ArtikelModul.ArtikelPicker();
            this.resultLabel = new WindowsControlLibrary.FenvitoLabel();
            this.dateGültigBis = new WindowsControlLibrary.FenvitoDatePicker();
            this.dateGültigAb = new WindowsControlLibrary.FenvitoDatePicker();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.buErweitern = new System.Windows.Forms.Button();
            this.cobSuchArt = new WindowsControlLibrary.FenvitoComboBox();
            this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
            this.sucheLabel = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvTechnologie = new WindowsControlLibrary.FenvitoVirtualListView();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chSuchBegriff = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            this.chLosgröße = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chGültigAb = new System.Windows.Forms.ColumnHeader();
            this.chGültigBis = new System.Windows.Forms.ColumnHeader();
            this.chVersion = new System.Windows.Forms.ColumnHeader();
            this.chDatumAngelegt = new System.Windows.Forms.ColumnHeader();
            this.chDatumGeändert = new System.Windows.Forms.ColumnHeader();
            this.suchBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // suchBox
            // 
            this.suchBox.Controls.Add(this.buErwSuchEinst);
            this.suchBox.Controls.Add(this.cbFremdleistungen);
            this.suchBox.Controls.Add(this.laAG);
            this.suchBox.Controls.Add(this.ucAG);
            this.suchBox.Controls.Add(this.cbOhneBeschr);
            this.suchBox.Controls.Add(this.cbRekursiv);
            this.suchBox.Controls.Add(this.cbBaugruppen);
            this.suchBox.Controls.Add(this.cbMaterial);
            this.suchBox.Controls.Add(this.fenvitoLabel1);
            this.suchBox.Controls.Add(this.ucMaterial);
            this.suchBox.Controls.Add(this.resultLabel);
            this.suchBox.Controls.Add(this.dateGültigBis);
            this.suchBox.Controls.Add(this.dateGültigAb);
            this.suchBox.Controls.Add(this.label3);
            this.suchBox.Controls.Add(this.label2);
            this.suchBox.Controls.Add(this.cobStatus);
            this.suchBox.Controls.Add(this.label1);
            this.suchBox.Controls.Add(this.buErweitern);
            this.suchBox.Controls.Add(this.cobSuchArt);
            this.suchBox.Controls.Add(this.tbSuche);
            this.suchBox.Controls.Add(this.sucheLabel);
            this.suchBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.suchBox.Location = new System.Drawing.Point(0, 0);
            this.suchBox.Name = "suchBox";
            this.suchBox.Size = new System.Drawing.Size(924, 120);
            this.suchBox.TabIndex = 0;
            this.suchBox.TabStop = false;
            this.suchBox.Text = "Suche";
            // 
            // buErwSuchEinst
            // 
            this.buErwSuchEinst.Image = ((System.Drawing.Image)(resources.GetObject("buErwSuchEinst.Image")));
            this.buErwSuchEinst.Location = new System.Drawing.Point(756, 12);
            this.buErwSuchEinst.Name = "buErwSuchEinst";
            this.buErwSuchEinst.Size = new System.Drawing.Size(28, 28);
            this.buErwSuchEinst.TabIndex = 34;
            this.toolTip.SetToolTip(this.buErwSuchEinst, "erweiterte Sucheinstellungen");
            this.buErwSuchEinst.Click += new System.EventHandler(this.buErwSuchEinst_Click);
            // 
            // cbFremdleistungen
            // 
            this.cbFremdleistungen.AutoSize = true;
            this.cbFremdleistungen.Checked = true;
            this.cbFremdleistungen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFremdleistungen.Location = new System.Drawing.Point(292, 64);
            this.cbFremdleistungen.Name = "cbFremdleistungen";
            this.cbFremdleistungen.Size = new System.Drawing.Size(77, 19);
            this.cbFremdleistungen.TabIndex = 24;
            this.cbFremdleistungen.Text = "FL-Artikel";
            this.cbFremdleistungen.UseVisualStyleBackColor = true;
            // 
            // laAG
            // 
            this.laAG.Location = new System.Drawing.Point(400, 88);
            this.laAG.Name = "laAG";
            this.laAG.Size = new System.Drawing.Size(78, 21);
            this.laAG.TabIndex = 30;
            this.laAG.Text = "Arbeitsgang";
            this.laAG.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucAG
            // 
            this.ucAG.Arbeitsgang = null;
            this.ucAG.ArbeitsgangNummer = "";
            this.ucAG.Location = new System.Drawing.Point(493, 88);
            this.ucAG.Name = "ucAG";
            this.ucAG.Size = new System.Drawing.Size(246, 21);
            this.ucAG.TabIndex = 31;
            this.ucAG.AuswahlGeändert += new System.EventHandler(this.ucAG_AuswahlGeändert);
            // 
            // cbOhneBeschr
            // 
            this.cbOhneBeschr.AutoSize = true;
            this.cbOhneBeschr.Location = new System.Drawing.Point(493, 64);
            this.cbOhneBeschr.Name = "cbOhneBeschr";
            this.cbOhneBeschr.Size = new System.Drawing.Size(255, 19);
            this.cbOhneBeschr.TabIndex = 30;
            this.cbOhneBeschr.Text = "nur Techn. ohne Gültigkeitsbeschränkung";
            this.cbOhneBeschr.UseVisualStyleBackColor = true;
            this.cbOhneBeschr.CheckedChanged += new System.EventHandler(this.cbOhneBeschr_CheckedChanged);
            // 
            // cbRekursiv
            // 
            this.cbRekursiv.AutoSize = true;
            this.cbRekursiv.Checked = true;
            this.cbRekursiv.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRekursiv.Location = new System.Drawing.Point(200, 64);
            this.cbRekursiv.Name = "cbRekursiv";
            this.cbRekursiv.Size = new System.Drawing.Size(76, 19);
            this.cbRekursiv.TabIndex = 23;
            this.cbRekursiv.Text = "gestaffelt";
            this.cbRekursiv.UseVisualStyleBackColor = true;
            // 
            // cbBaugruppen
            // 
            this.cbBaugruppen.AutoSize = true;
            this.cbBaugruppen.Checked = true;
            this.cbBaugruppen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbBaugruppen.Location = new System.Drawing.Point(145, 64);
            this.cbBaugruppen.Name = "cbBaugruppen";
            this.cbBaugruppen.Size = new System.Drawing.Size(43, 19);
            this.cbBaugruppen.TabIndex = 22;
            this.cbBaugruppen.Text = "BG";
            this.cbBaugruppen.UseVisualStyleBackColor = true;
            // 
            // cbMaterial
            // 
            this.cbMaterial.AutoSize = true;
            this.cbMaterial.Checked = true;
            this.cbMaterial.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMaterial.Location = new System.Drawing.Point(88, 64);
            this.cbMaterial.Name = "cbMaterial";
            this.cbMaterial.Size = new System.Drawing.Size(48, 19);
            this.cbMaterial.TabIndex = 21;
            this.cbMaterial.Text = "Mat.";
            this.cbMaterial.UseVisualStyleBackColor = true;
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.Location = new System.Drawing.Point(8, 40);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(80, 24);
            this.fenvitoLabel1.TabIndex = 20;
            this.fenvitoLabel1.Text = "Material";
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMaterial
            // 
            this.ucMaterial.Artikel = null;
            this.ucMaterial.ArtikelNummer = "";
            this.ucMaterial.ArtikelValidieren = true;
            this.ucMaterial.Location = new System.Drawing.Point(88, 40);
            this.ucMaterial.Name = "ucMaterial";
            this.ucMaterial.Size = new System.Drawing.Size(280, 21);
            this.ucMaterial.TabIndex = 19;
            this.ucMaterial.AuswahlGeändert += new System.EventHandler(this.ucMaterial_AuswahlGeändert);
            // 
            // resultLabel
            // 
            this.resultLabel.Location = new System.Drawing.Point(8, 88);
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Size = new System.Drawing.Size(75, 21);
            this.resultLabel.TabIndex = 14;
            this.resultLabel.Text = "Datensätze";
            this.resultLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateGültigBis
            // 
            this.dateGültigBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateGültigBis.Location = new System.Drawing.Point(653, 40);
            this.dateGültigBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGültigBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateGültigBis.Name = "dateGültigBis";
            this.dateGültigBis.Size = new System.Drawing.Size(86, 21);
            this.dateGültigBis.TabIndex = 28;
            this.dateGültigBis.ContentChanged += new System.EventHandler(this.dateGültigAb_ContentChanged);
            // 
            // dateGültigAb
            // 
            this.dateGültigAb.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateGültigAb.Location = new System.Drawing.Point(493, 40);
            this.dateGültigAb.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGültigAb.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateGültigAb.Name = "dateGültigAb";
            this.dateGültigAb.Size = new System.Drawing.Size(86, 21);
            this.dateGültigAb.TabIndex = 27;
            this.dateGültigAb.ContentChanged += new System.EventHandler(this.dateGültigAb_ContentChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(580, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 21);
            this.label3.TabIndex = 11;
            this.label3.Text = "Gültig bis";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(400, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 21);
            this.label2.TabIndex = 10;
            this.label2.Text = "Gültig von";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobStatus
            // 
            this.cobStatus.Location = new System.Drawing.Point(493, 16);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.Size = new System.Drawing.Size(248, 23);
            this.cobStatus.TabIndex = 26;
            this.cobStatus.Text = "fenvitoComboBox1";
            this.cobStatus.SelectedIndexChanged += new System.EventHandler(this.cobStatus_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(400, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 23);
            this.label1.TabIndex = 8;
            this.label1.Text = "Status";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(272, 88);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(96, 23);
            this.buErweitern.TabIndex = 25;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cobSuchArt.Location = new System.Drawing.Point(272, 16);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
            this.cobSuchArt.TabIndex = 1;
            this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(88, 16);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(176, 21);
            this.tbSuche.TabIndex = 0;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            // 
            // sucheLabel
            // 
            this.sucheLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sucheLabel.Location = new System.Drawing.Point(8, 16);
            this.sucheLabel.Name = "sucheLabel";
            this.sucheLabel.Size = new System.Drawing.Size(76, 21);
            this.sucheLabel.TabIndex = 0;
            this.sucheLabel.Text = "Suchbegriffe";
            this.sucheLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvTechnologie);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 120);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(924, 440);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ergebnisse";
            // 
            // lvTechnologie
            // 
            this.lvTechnologie.AllowColumnReorder = true;
            this.lvTechnologie.BackColor = System.Drawing.SystemColors.Window;
            this.lvTechnologie.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chBezeichnung,
            this.chSuchBegriff,
            this.chZeichnungsnummer,
            this.chLosgröße,
            this.chStatus,
            this.chGültigAb,
            this.chGültigBis,
            this.chVersion,
            this.chDatumAngelegt,
            this.chDatumGeändert});
            this.lvTechnologie.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTechnologie.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvTechnologie.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvTechnologie.FullRowSelect = true;
            this.lvTechnologie.GridLines = true;
            this.lvTechnologie.HideSelection = false;
            this.lvTechnologie.Location = new System.Drawing.Point(3, 17);
            this.lvTechnologie.Name = "lvTechnologie";
            this.lvTechnologie.Protected = false;
            this.lvTechnologie.Size = new System.Drawing.Size(918, 420);
            this.lvTechnologie.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvTechnologie.TabIndex = 0;
            this.lvTechnologie.UseCompatibleStateImageBehavior = false;
            this.lvTechnologie.View = System.Windows.Forms.View.Details;
            // 
            // chNr
            // 
            this.chNr.Text = "Nr";
            this.chNr.Width = 56;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 98;
            // 
            // chSuchBegriff
            // 
            this.chSuchBegriff.Text = "Matchcode";
            this.chSuchBegriff.Width = 90;
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichn. Nr.";
            this.chZeichnungsnummer.Width = 86;
            // 
            // chLosgröße
            // 
            this.chLosgröße.Text = "Losgröße";
            this.chLosgröße.Width = 86;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 78;
            // 
            // chGültigAb
            // 
            this.chGültigAb.Text = "Gültig ab";
            this.chGültigAb.Width = 80;
            // 
            // chGültigBis
            // 
            this.chGültigBis.Text = "Gültig bis";
            this.chGültigBis.Width = 70;
            // 
            // chVersion
            // 
            this.chVersion.Text = "Version";
            // 
            // chDatumAngelegt
            // 
            this.chDatumAngelegt.Text = "Datum angelegt";
            this.chDatumAngelegt.Width = 120;
            // 
            // chDatumGeändert
            // 
            this.chDatumGeändert.Text = "Datum geändert";
            this.chDatumGeändert.Width = 120;
            // 
            // TechnologieSuchPanel
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.suchBox);
            this.Name = "TechnologieSuchPanel";
            this.Size = new System.Drawing.Size(924, 560);
            this.suchBox.ResumeLayout(false);
            this.suchBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
