namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls
{
    public class EinplanungDialog : WindowsControlLibrary.FenvitoDialog
    {
        private System.ComponentModel.Container components;
        private System.Windows.Forms.RadioButton rbVorwärts;
        private System.Windows.Forms.RadioButton rbRückwärts;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoLabel label2;
        private WindowsControlLibrary.FenvitoDateTimePicker zdtVorwärts;
        private WindowsControlLibrary.FenvitoDateTimePicker zdtRückwärts;
        private WindowsControlLibrary.FenvitoDate dateVorwärts;
        private System.Windows.Forms.GroupBox gbMat;
        private System.Windows.Forms.RadioButton rbMatTermBestätigt;
        private System.Windows.Forms.RadioButton rbMatTermBestellungen;
        private System.Windows.Forms.RadioButton rbMatTermVLZ;
        private System.Windows.Forms.RadioButton rbMatTermAus;
        private WindowsControlLibrary.FenvitoCheckBox cbUA;
        private WindowsControlLibrary.FenvitoCheckBox cbDispositionAnpassen;
        private WindowsControlLibrary.FenvitoCheckBox cbAlteRBZ;
        private WindowsControlLibrary.FenvitoDate dateRückwärts;


        public EinplanungDialog()
        {
            InitializeComponent();
        }

        public EinplanungDialog(WindowsControlLibrary.FenvitoDate vorwärts, WindowsControlLibrary.FenvitoDate rückwärts, bool enableRBZalt, bool enableUAterm, bool enableDispoAkt)
        {
            InitializeComponent();

            dateVorwärts = vorwärts;
            dateRückwärts = rückwärts;
            zdtVorwärts.FenvitoValue = dateVorwärts;
            zdtRückwärts.FenvitoValue = dateRückwärts;
            
            if (!enableRBZalt)
            {
                this.cbAlteRBZ.Visible = false;
                this.cbAlteRBZ.Enabled = false;
                this.cbAlteRBZ.Checked = false;
                this.Height -= 24;
                this.cbUA.Location = new System.Drawing.Point(cbUA.Location.X, cbUA.Location.Y - 24);
            }
            if (!enableUAterm)
            {
                this.cbUA.Visible = false;
                this.cbUA.Enabled = false;
                this.cbUA.Checked = false;
                this.Height -= 24;
            }
            if (!enableDispoAkt)
            {
                this.cbDispositionAnpassen.Visible = false;
                this.cbDispositionAnpassen.Enabled = false;
                this.cbDispositionAnpassen.Checked = false;
                this.Height -= 24;
            }

            PPSEinrichtung einr = PPSEinrichtung.GetEinrichtung();

            this.cbUA.Checked = enableUAterm && einr.UnteraufträgeTerminieren;
            this.rbMatTermAus.Checked = einr.Materialplanungstyp == Materialplanungstyp.aus;
            this.rbMatTermVLZ.Checked = einr.Materialplanungstyp == Materialplanungstyp.vorlauf;
            this.rbMatTermBestellungen.Checked = einr.Materialplanungstyp == Materialplanungstyp.bestellungen;
            this.rbMatTermBestätigt.Checked = einr.Materialplanungstyp == Materialplanungstyp.bestellungenBestätigt;

            rbRückwärts.Checked = vorwärts == null && rückwärts != null;

            rbVorwärts.CheckedChanged += new System.EventHandler(rbRichtung_CheckedChanged);
            rbRückwärts.CheckedChanged += new System.EventHandler(rbRichtung_CheckedChanged);
        }

        private void rbRichtung_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbVorwärts.Checked && zdtVorwärts.FenvitoValue == null)
            {
                System.DateTime dtStart = System.DateTime.Now.AddHours(1);

                dtStart = dtStart.Date.AddHours((double)dtStart.Hour);

                zdtVorwärts.FenvitoValue = new WindowsControlLibrary.FenvitoDate(dtStart);
            }
            else if (rbRückwärts.Checked && zdtRückwärts.FenvitoValue == null)
            {
                System.DateTime dtStart = System.DateTime.Now.AddHours(1);

                dtStart = dtStart.Date.AddHours((double)dtStart.Hour);

                zdtRückwärts.FenvitoValue = new WindowsControlLibrary.FenvitoDate(dtStart);
            }
        }

        #region Properties

        public Planungstyp Typ
        {
            get
            {
                return rbVorwärts.Checked ? Planungstyp.vorwärts : Planungstyp.rückwärts;
            }
        }

        public Materialplanungstyp MatTyp
        {
            get
            {
                if (this.rbMatTermAus.Checked)
                    return Materialplanungstyp.aus;

                if (this.rbMatTermVLZ.Checked)
                    return Materialplanungstyp.vorlauf;

                if (this.rbMatTermBestellungen.Checked)
                    return Materialplanungstyp.bestellungen;

                return Materialplanungstyp.bestellungenBestätigt;
            }
        }

        public bool UnteraufträgeTerminieren
        {
            get
            {
                return this.cbUA.Checked;
            }
        }

        public bool DispositionAktualisieren
        {
            get
            {
                return this.cbDispositionAnpassen.Checked;
            }
        }

        public bool AlteRBZverwenden
        {
            get
            {
                return this.cbAlteRBZ.Checked;
            }
        }


        public WindowsControlLibrary.FenvitoDate Datum
        {
            get
            {
                if (this.rbVorwärts.Checked)
                {
                    if (zdtVorwärts.FenvitoValue != null)
                        return zdtVorwärts.FenvitoValue;
                }
                else if (zdtRückwärts.FenvitoValue != null)
                {
                    return zdtRückwärts.FenvitoValue;
                }

                return new WindowsControlLibrary.FenvitoDate(new System.DateTime());
            }
        }

        #endregion


        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg,
                                              System.Windows.Forms.Keys keyData)
        {
            if (keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(
                WindowsControlLibrary.FenvitoKeyActions.ApplyData))
            {
                base.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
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

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbVorwärts = new System.Windows.Forms.RadioButton();
            this.rbRückwärts = new System.Windows.Forms.RadioButton();
            this.zdtVorwärts = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.zdtRückwärts = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbAlteRBZ = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbDispositionAnpassen = new WindowsControlLibrary.FenvitoCheckBox();
            this.gbMat = new System.Windows.Forms.GroupBox();
            this.rbMatTermBestätigt = new System.Windows.Forms.RadioButton();
            this.rbMatTermBestellungen = new System.Windows.Forms.RadioButton();
            this.rbMatTermVLZ = new System.Windows.Forms.RadioButton();
            this.rbMatTermAus = new System.Windows.Forms.RadioButton();
            this.cbUA = new WindowsControlLibrary.FenvitoCheckBox();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox1.SuspendLayout();
            this.gbMat.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbVorwärts
            // 
            this.rbVorwärts.Checked = true;
            this.rbVorwärts.Location = new System.Drawing.Point(8, 16);
            this.rbVorwärts.Name = "rbVorwärts";
            this.rbVorwärts.Size = new System.Drawing.Size(160, 24);
            this.rbVorwärts.TabIndex = 1;
            this.rbVorwärts.TabStop = true;
            this.rbVorwärts.Text = "Vorwärtsterminierung";
            // 
            // rbRückwärts
            // 
            this.rbRückwärts.Location = new System.Drawing.Point(8, 40);
            this.rbRückwärts.Name = "rbRückwärts";
            this.rbRückwärts.Size = new System.Drawing.Size(160, 24);
            this.rbRückwärts.TabIndex = 3;
            this.rbRückwärts.Text = "Rückwärtsterminierung";
            // 
            // zdtVorwärts
            // 
            this.zdtVorwärts.Algorithmus = 0;
            this.zdtVorwärts.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtVorwärts.LeftAllign = false;
            this.zdtVorwärts.Location = new System.Drawing.Point(248, 16);
            this.zdtVorwärts.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtVorwärts.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtVorwärts.Name = "zdtVorwärts";
            this.zdtVorwärts.Protected = false;
            this.zdtVorwärts.Size = new System.Drawing.Size(136, 21);
            this.zdtVorwärts.TabIndex = 2;
            this.zdtVorwärts.TopAllign = false;
            // 
            // zdtRückwärts
            // 
            this.zdtRückwärts.Algorithmus = 0;
            this.zdtRückwärts.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtRückwärts.LeftAllign = false;
            this.zdtRückwärts.Location = new System.Drawing.Point(248, 40);
            this.zdtRückwärts.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtRückwärts.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtRückwärts.Name = "zdtRückwärts";
            this.zdtRückwärts.Protected = false;
            this.zdtRückwärts.Size = new System.Drawing.Size(136, 21);
            this.zdtRückwärts.TabIndex = 4;
            this.zdtRückwärts.TopAllign = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbAlteRBZ);
            this.groupBox1.Controls.Add(this.cbDispositionAnpassen);
            this.groupBox1.Controls.Add(this.gbMat);
            this.groupBox1.Controls.Add(this.cbUA);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.zdtRückwärts);
            this.groupBox1.Controls.Add(this.zdtVorwärts);
            this.groupBox1.Controls.Add(this.rbRückwärts);
            this.groupBox1.Controls.Add(this.rbVorwärts);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(394, 285);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // cbAlteRBZ
            // 
            this.cbAlteRBZ.AutoSize = true;
            this.cbAlteRBZ.Checked = true;
            this.cbAlteRBZ.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAlteRBZ.Location = new System.Drawing.Point(8, 72);
            this.cbAlteRBZ.Name = "cbAlteRBZ";
            this.cbAlteRBZ.Size = new System.Drawing.Size(278, 19);
            this.cbAlteRBZ.TabIndex = 6;
            this.cbAlteRBZ.Text = "bestehende Ressourcenauswahl beibehalten";
            this.cbAlteRBZ.UseVisualStyleBackColor = true;
            // 
            // cbDispositionAnpassen
            // 
            this.cbDispositionAnpassen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbDispositionAnpassen.AutoSize = true;
            this.cbDispositionAnpassen.Checked = true;
            this.cbDispositionAnpassen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDispositionAnpassen.Location = new System.Drawing.Point(8, 120);
            this.cbDispositionAnpassen.Name = "cbDispositionAnpassen";
            this.cbDispositionAnpassen.Size = new System.Drawing.Size(258, 19);
            this.cbDispositionAnpassen.TabIndex = 9;
            this.cbDispositionAnpassen.Text = "Disposition mit neuen Zeiten aktualisieren";
            this.cbDispositionAnpassen.UseVisualStyleBackColor = true;
            // 
            // gbMat
            // 
            this.gbMat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gbMat.Controls.Add(this.rbMatTermBestätigt);
            this.gbMat.Controls.Add(this.rbMatTermBestellungen);
            this.gbMat.Controls.Add(this.rbMatTermVLZ);
            this.gbMat.Controls.Add(this.rbMatTermAus);
            this.gbMat.Location = new System.Drawing.Point(8, 149);
            this.gbMat.Name = "gbMat";
            this.gbMat.Size = new System.Drawing.Size(378, 128);
            this.gbMat.TabIndex = 10;
            this.gbMat.TabStop = false;
            this.gbMat.Text = "Berücksichtigung von nicht vorrätigem Material";
            // 
            // rbMatTermBestätigt
            // 
            this.rbMatTermBestätigt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbMatTermBestätigt.Location = new System.Drawing.Point(16, 96);
            this.rbMatTermBestätigt.Name = "rbMatTermBestätigt";
            this.rbMatTermBestätigt.Size = new System.Drawing.Size(352, 24);
            this.rbMatTermBestätigt.TabIndex = 14;
            this.rbMatTermBestätigt.Text = "bestätigte Bestellungen, LZ aus Kalkulation, VLZ";
            // 
            // rbMatTermBestellungen
            // 
            this.rbMatTermBestellungen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbMatTermBestellungen.Location = new System.Drawing.Point(16, 72);
            this.rbMatTermBestellungen.Name = "rbMatTermBestellungen";
            this.rbMatTermBestellungen.Size = new System.Drawing.Size(352, 24);
            this.rbMatTermBestellungen.TabIndex = 13;
            this.rbMatTermBestellungen.Text = "offene Bestellungen, LZ aus Kalkulation, VLZ";
            // 
            // rbMatTermVLZ
            // 
            this.rbMatTermVLZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbMatTermVLZ.Location = new System.Drawing.Point(16, 48);
            this.rbMatTermVLZ.Name = "rbMatTermVLZ";
            this.rbMatTermVLZ.Size = new System.Drawing.Size(352, 24);
            this.rbMatTermVLZ.TabIndex = 12;
            this.rbMatTermVLZ.Text = "Lieferzeiten aus Kalkulation, Vorlaufzeiten";
            // 
            // rbMatTermAus
            // 
            this.rbMatTermAus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbMatTermAus.Checked = true;
            this.rbMatTermAus.Location = new System.Drawing.Point(16, 24);
            this.rbMatTermAus.Name = "rbMatTermAus";
            this.rbMatTermAus.Size = new System.Drawing.Size(352, 24);
            this.rbMatTermAus.TabIndex = 11;
            this.rbMatTermAus.TabStop = true;
            this.rbMatTermAus.Text = "aus";
            // 
            // cbUA
            // 
            this.cbUA.AutoSize = true;
            this.cbUA.Location = new System.Drawing.Point(8, 96);
            this.cbUA.Name = "cbUA";
            this.cbUA.Size = new System.Drawing.Size(261, 19);
            this.cbUA.TabIndex = 7;
            this.cbUA.Text = "Unteraufträge mit Hauptauftrag terminieren";
            this.cbUA.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(200, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 23);
            this.label2.TabIndex = 6;
            this.label2.Text = "ab:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(200, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 23);
            this.label1.TabIndex = 5;
            this.label1.Text = "von:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EinplanungDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(394, 325);
            this.Controls.Add(this.groupBox1);
            this.Name = "EinplanungDialog";
            this.Text = "Planungskriterium";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbMat.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
