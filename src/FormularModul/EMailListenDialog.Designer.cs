namespace FormularModul
{
    partial class EMailListenDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EMailListenDialog));
            this.lvEmail = new WindowsControlLibrary.FenvitoListView();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chFirma = new System.Windows.Forms.ColumnHeader();
            this.chEmail = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.buOK = new WindowsControlLibrary.FenvitoButton();
            this.buAbbrechen = new WindowsControlLibrary.FenvitoButton();
            this.cbGeschäftspartner = new System.Windows.Forms.CheckBox();
            this.cbAnsprechpartner = new System.Windows.Forms.CheckBox();
            this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
            this.cbSuchTyp = new WindowsControlLibrary.FenvitoComboBox();
            this.cbMitarbeiter = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lvEmail
            // 
            this.lvEmail.AllowColumnReorder = true;
            this.lvEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvEmail.BackColor = System.Drawing.SystemColors.Window;
            this.lvEmail.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBezeichnung,
            this.chFirma,
            this.chEmail,
            this.chTyp});
            this.lvEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvEmail.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvEmail.FullRowSelect = true;
            this.lvEmail.GridLines = true;
            this.lvEmail.HideSelection = false;
            this.lvEmail.Location = new System.Drawing.Point(12, 97);
            this.lvEmail.MultiSelect = true;
            this.lvEmail.Name = "lvEmail";
            this.lvEmail.Protected = false;
            this.lvEmail.Size = new System.Drawing.Size(606, 421);
            this.lvEmail.TabIndex = 10;
            this.lvEmail.UseCompatibleStateImageBehavior = false;
            this.lvEmail.View = System.Windows.Forms.View.Details;
            this.lvEmail.GotFocus += new System.EventHandler(this.lvEmail_GotFocus);
            this.lvEmail.LostFocus += new System.EventHandler(this.lvEmail_LostFocus);
            this.lvEmail.ItemActivate += new System.EventHandler(this.buOK_Click);
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Name";
            this.chBezeichnung.Width = 161;
            // 
            // chFirma
            // 
            this.chFirma.Text = "Firma";
            this.chFirma.Width = 142;
            // 
            // chEmail
            // 
            this.chEmail.Text = "EMail";
            this.chEmail.Width = 171;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 125;
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.Location = new System.Drawing.Point(459, 536);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(75, 23);
            this.buOK.TabIndex = 20;
            this.buOK.Text = "Ok";
            this.buOK.UseVisualStyleBackColor = true;
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buAbbrechen.Location = new System.Drawing.Point(540, 536);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.buAbbrechen.TabIndex = 21;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.UseVisualStyleBackColor = true;
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // cbGeschäftspartner
            // 
            this.cbGeschäftspartner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbGeschäftspartner.Checked = true;
            this.cbGeschäftspartner.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGeschäftspartner.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbGeschäftspartner.Location = new System.Drawing.Point(170, 56);
            this.cbGeschäftspartner.Name = "cbGeschäftspartner";
            this.cbGeschäftspartner.Size = new System.Drawing.Size(127, 30);
            this.cbGeschäftspartner.TabIndex = 7;
            this.cbGeschäftspartner.Text = "Geschäftspartner";
            this.cbGeschäftspartner.UseVisualStyleBackColor = true;
            this.cbGeschäftspartner.CheckedChanged += new System.EventHandler(this.cbGeschäftspartner_CheckedChanged);
            // 
            // cbAnsprechpartner
            // 
            this.cbAnsprechpartner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAnsprechpartner.Checked = true;
            this.cbAnsprechpartner.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAnsprechpartner.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbAnsprechpartner.Location = new System.Drawing.Point(41, 56);
            this.cbAnsprechpartner.Name = "cbAnsprechpartner";
            this.cbAnsprechpartner.Size = new System.Drawing.Size(123, 30);
            this.cbAnsprechpartner.TabIndex = 5;
            this.cbAnsprechpartner.Text = "Ansprechpartner";
            this.cbAnsprechpartner.UseVisualStyleBackColor = true;
            this.cbAnsprechpartner.CheckedChanged += new System.EventHandler(this.cbAnsprechpartner_CheckedChanged);
            // 
            // tbSuche
            // 
            this.tbSuche.AcceptsReturn = true;
            this.tbSuche.AcceptsTab = true;
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(41, 24);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(173, 20);
            this.tbSuche.TabIndex = 1;
            this.tbSuche.Text = "*";
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            // 
            // cbSuchTyp
            // 
            this.cbSuchTyp.FormattingEnabled = true;
            this.cbSuchTyp.Items.AddRange(new object[] {
            "Alle Felder",
            "Name",
            "Firma",
            "E-Mail"});
            this.cbSuchTyp.Location = new System.Drawing.Point(266, 23);
            this.cbSuchTyp.Name = "cbSuchTyp";
            this.cbSuchTyp.Size = new System.Drawing.Size(137, 21);
            this.cbSuchTyp.TabIndex = 3;
            this.cbSuchTyp.ContentChanged += new System.EventHandler(this.cbSuchTyp_ContentChanged);
            // 
            // cbMitarbeiter
            // 
            this.cbMitarbeiter.BackColor = System.Drawing.Color.Transparent;
            this.cbMitarbeiter.Checked = true;
            this.cbMitarbeiter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMitarbeiter.Location = new System.Drawing.Point(303, 57);
            this.cbMitarbeiter.Name = "cbMitarbeiter";
            this.cbMitarbeiter.Size = new System.Drawing.Size(104, 30);
            this.cbMitarbeiter.TabIndex = 22;
            this.cbMitarbeiter.Text = "Mitarbeiter";
            this.cbMitarbeiter.UseVisualStyleBackColor = false;
            this.cbMitarbeiter.CheckedChanged += new System.EventHandler(this.cbMitarbeiter_CheckedChanged);
            // 
            // EMailListenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(630, 571);
            this.Controls.Add(this.cbMitarbeiter);
            this.Controls.Add(this.cbSuchTyp);
            this.Controls.Add(this.tbSuche);
            this.Controls.Add(this.cbAnsprechpartner);
            this.Controls.Add(this.cbGeschäftspartner);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.lvEmail);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EMailListenDialog";
            this.Text = "EMailListe";
            this.Load += new System.EventHandler(this.EMailListenDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private WindowsControlLibrary.FenvitoListView lvEmail;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chEmail;
        private System.Windows.Forms.ColumnHeader chTyp;
        private WindowsControlLibrary.FenvitoButton buOK;
        private WindowsControlLibrary.FenvitoButton buAbbrechen;
        private System.Windows.Forms.ColumnHeader chFirma;
        private System.Windows.Forms.CheckBox cbGeschäftspartner;
        private System.Windows.Forms.CheckBox cbAnsprechpartner;
        private WindowsControlLibrary.FenvitoComboBox cbSuchTyp;
        public WindowsControlLibrary.FenvitoTextBox tbSuche;
        private System.Windows.Forms.CheckBox cbMitarbeiter;
    }
}
