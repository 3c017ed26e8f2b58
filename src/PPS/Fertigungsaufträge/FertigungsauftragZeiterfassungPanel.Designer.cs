namespace PPS.Fertigungsaufträge
{
    partial class FertigungsauftragZeiterfassungPanel
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbRahmen = new System.Windows.Forms.GroupBox();
            this.cbZeitNurLaufend = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbZeitNurRüst = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbZeitNurBearb = new WindowsControlLibrary.FenvitoCheckBox();
            this.lvZeiterfassung = new WindowsControlLibrary.FenvitoListView();
            this.chFAP = new System.Windows.Forms.ColumnHeader();
            this.chAGNr = new System.Windows.Forms.ColumnHeader();
            this.chAGBez = new System.Windows.Forms.ColumnHeader();
            this.chTA = new System.Windows.Forms.ColumnHeader();
            this.chTAZE = new System.Windows.Forms.ColumnHeader();
            this.chTSL = new System.Windows.Forms.ColumnHeader();
            this.chTSLZE = new System.Windows.Forms.ColumnHeader();
            this.chTSM = new System.Windows.Forms.ColumnHeader();
            this.chTSMZE = new System.Windows.Forms.ColumnHeader();
            this.chZE = new System.Windows.Forms.ColumnHeader();
            this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
            this.ucZeitBis = new WindowsControlLibrary.FenvitoDatePicker();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.ucZeitVon = new WindowsControlLibrary.FenvitoDatePicker();
            this.gbRahmen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbRahmen
            // 
            this.gbRahmen.Controls.Add(this.fenvitoLabel3);
            this.gbRahmen.Controls.Add(this.ucZeitBis);
            this.gbRahmen.Controls.Add(this.fenvitoLabel2);
            this.gbRahmen.Controls.Add(this.ucZeitVon);
            this.gbRahmen.Controls.Add(this.cbZeitNurLaufend);
            this.gbRahmen.Controls.Add(this.cbZeitNurRüst);
            this.gbRahmen.Controls.Add(this.cbZeitNurBearb);
            this.gbRahmen.Controls.Add(this.lvZeiterfassung);
            this.gbRahmen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbRahmen.Location = new System.Drawing.Point(0, 0);
            this.gbRahmen.Name = "gbRahmen";
            this.gbRahmen.Size = new System.Drawing.Size(952, 188);
            this.gbRahmen.TabIndex = 6;
            this.gbRahmen.TabStop = false;
            this.gbRahmen.Text = "Zeiterfassung (Terminal)";
            // 
            // cbZeitNurLaufend
            // 
            this.cbZeitNurLaufend.AutoSize = true;
            this.cbZeitNurLaufend.Location = new System.Drawing.Point(432, 16);
            this.cbZeitNurLaufend.Name = "cbZeitNurLaufend";
            this.cbZeitNurLaufend.Size = new System.Drawing.Size(196, 19);
            this.cbZeitNurLaufend.TabIndex = 24;
            this.cbZeitNurLaufend.Text = "nur Zeiterfassungen ohne BDE";
            this.cbZeitNurLaufend.UseVisualStyleBackColor = true;
            this.cbZeitNurLaufend.Visible = false;
            this.cbZeitNurLaufend.CheckedChanged += new System.EventHandler(this.cbZeitNurLaufend_CheckedChanged);
            // 
            // cbZeitNurRüst
            // 
            this.cbZeitNurRüst.AutoSize = true;
            this.cbZeitNurRüst.Location = new System.Drawing.Point(232, 16);
            this.cbZeitNurRüst.Name = "cbZeitNurRüst";
            this.cbZeitNurRüst.Size = new System.Drawing.Size(105, 19);
            this.cbZeitNurRüst.TabIndex = 23;
            this.cbZeitNurRüst.Text = "nur Rüstzeiten";
            this.cbZeitNurRüst.UseVisualStyleBackColor = true;
            this.cbZeitNurRüst.Visible = false;
            this.cbZeitNurRüst.CheckedChanged += new System.EventHandler(this.cbZeitNurRüst_CheckedChanged);
            // 
            // cbZeitNurBearb
            // 
            this.cbZeitNurBearb.AutoSize = true;
            this.cbZeitNurBearb.Location = new System.Drawing.Point(8, 16);
            this.cbZeitNurBearb.Name = "cbZeitNurBearb";
            this.cbZeitNurBearb.Size = new System.Drawing.Size(153, 19);
            this.cbZeitNurBearb.TabIndex = 18;
            this.cbZeitNurBearb.Text = "nur Bearbeitungszeiten";
            this.cbZeitNurBearb.UseVisualStyleBackColor = true;
            this.cbZeitNurBearb.Visible = false;
            this.cbZeitNurBearb.CheckedChanged += new System.EventHandler(this.cbZeitNurBearb_CheckedChanged);
            // 
            // lvZeiterfassung
            // 
            this.lvZeiterfassung.AllowColumnReorder = true;
            this.lvZeiterfassung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvZeiterfassung.BackColor = System.Drawing.SystemColors.Window;
            this.lvZeiterfassung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFAP,
            this.chAGNr,
            this.chAGBez,
            this.chTA,
            this.chTAZE,
            this.chTSL,
            this.chTSLZE,
            this.chTSM,
            this.chTSMZE,
            this.chZE});
            this.lvZeiterfassung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvZeiterfassung.FullRowSelect = true;
            this.lvZeiterfassung.GridLines = true;
            this.lvZeiterfassung.HideSelection = false;
            this.lvZeiterfassung.Location = new System.Drawing.Point(3, 40);
            this.lvZeiterfassung.Name = "lvZeiterfassung";
            this.lvZeiterfassung.Protected = false;
            this.lvZeiterfassung.Size = new System.Drawing.Size(946, 145);
            this.lvZeiterfassung.TabIndex = 14;
            this.lvZeiterfassung.UseCompatibleStateImageBehavior = false;
            this.lvZeiterfassung.View = System.Windows.Forms.View.Details;
            this.lvZeiterfassung.ItemActivate += new System.EventHandler(this.lvZeiterfassung_ItemActivate);
            // 
            // chFAP
            // 
            this.chFAP.Text = "Positionsnr.";
            this.chFAP.Width = 85;
            // 
            // chAGNr
            // 
            this.chAGNr.Text = "Arbeitsgangnummer";
            this.chAGNr.Width = 140;
            // 
            // chAGBez
            // 
            this.chAGBez.Text = "AG-Bezeichnung";
            this.chAGBez.Width = 139;
            // 
            // chTA
            // 
            this.chTA.Text = "TA gesamt";
            this.chTA.Width = 155;
            // 
            // chTAZE
            // 
            this.chTAZE.Text = "TA ohne BDE";
            this.chTAZE.Width = 155;
            // 
            // chTSL
            // 
            this.chTSL.Text = "TS Lohn gesamt";
            this.chTSL.Width = 155;
            // 
            // chTSLZE
            // 
            this.chTSLZE.Text = "TS Lohn ohne BDE";
            this.chTSLZE.Width = 155;
            // 
            // chTSM
            // 
            this.chTSM.Text = "TS Maschine";
            this.chTSM.Width = 155;
            // 
            // chTSMZE
            // 
            this.chTSMZE.Text = "TS Maschine ohne BDE";
            this.chTSMZE.Width = 155;
            // 
            // chZE
            // 
            this.chZE.Text = "Zeiterfassung läuft";
            this.chZE.Width = 155;
            // 
            // fenvitoLabel3
            // 
            this.fenvitoLabel3.AutoSize = true;
            this.fenvitoLabel3.Location = new System.Drawing.Point(200, 18);
            this.fenvitoLabel3.Name = "fenvitoLabel3";
            this.fenvitoLabel3.Size = new System.Drawing.Size(24, 15);
            this.fenvitoLabel3.TabIndex = 28;
            this.fenvitoLabel3.Text = "bis";
            this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucZeitBis
            // 
            this.ucZeitBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucZeitBis.Location = new System.Drawing.Point(232, 16);
            this.ucZeitBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucZeitBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucZeitBis.Name = "ucZeitBis";
            this.ucZeitBis.Size = new System.Drawing.Size(86, 21);
            this.ucZeitBis.TabIndex = 27;
            this.ucZeitBis.Leave += new System.EventHandler(this.ucZeitBis_Leave);
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.AutoSize = true;
            this.fenvitoLabel2.Location = new System.Drawing.Point(8, 18);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(90, 15);
            this.fenvitoLabel2.TabIndex = 25;
            this.fenvitoLabel2.Text = "Meldungen von";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucZeitVon
            // 
            this.ucZeitVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucZeitVon.Location = new System.Drawing.Point(104, 16);
            this.ucZeitVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucZeitVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucZeitVon.Name = "ucZeitVon";
            this.ucZeitVon.Size = new System.Drawing.Size(86, 21);
            this.ucZeitVon.TabIndex = 26;
            this.ucZeitVon.Leave += new System.EventHandler(this.ucZeitVon_Leave);
            // 
            // FertigungsauftragZeiterfassungPanel
            // 
            this.Controls.Add(this.gbRahmen);
            this.Name = "FertigungsauftragZeiterfassungPanel";
            this.Size = new System.Drawing.Size(952, 188);
            this.gbRahmen.ResumeLayout(false);
            this.gbRahmen.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbRahmen;
        private WindowsControlLibrary.FenvitoCheckBox cbZeitNurLaufend;
        private WindowsControlLibrary.FenvitoCheckBox cbZeitNurRüst;
        private WindowsControlLibrary.FenvitoCheckBox cbZeitNurBearb;
        private WindowsControlLibrary.FenvitoListView lvZeiterfassung;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel3;
        private WindowsControlLibrary.FenvitoDatePicker ucZeitBis;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel2;
        private WindowsControlLibrary.FenvitoDatePicker ucZeitVon;
        private System.Windows.Forms.ColumnHeader chFAP;
        private System.Windows.Forms.ColumnHeader chAGNr;
        private System.Windows.Forms.ColumnHeader chAGBez;
        private System.Windows.Forms.ColumnHeader chTA;
        private System.Windows.Forms.ColumnHeader chZE;
        private System.Windows.Forms.ColumnHeader chTAZE;
        private System.Windows.Forms.ColumnHeader chTSL;
        private System.Windows.Forms.ColumnHeader chTSLZE;
        private System.Windows.Forms.ColumnHeader chTSM;
        private System.Windows.Forms.ColumnHeader chTSMZE;
    }
}
