namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
    partial class LieferantenAuswahlDialog
    {
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
        private System.Windows.Forms.ColumnHeader chLieferant;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel2;
        private WindowsControlLibrary.FenvitoLabel lMaterialbezeichnung;
        private LieferantenAuswahlDialog.ArtikelMaterialPicker artikelLieferantenPicker1;
        private WindowsControlLibrary.FenvitoCheckBox cbFesterLieferant;
        private WindowsControlLibrary.FenvitoCheckBox cbPreiseEinzeln;
        private WindowsControlLibrary.BaseControls.FenvitoRadioListView rlvRabatte;
        private System.Windows.Forms.ColumnHeader chrLieferant;
        private System.Windows.Forms.ColumnHeader chrMengeEK;
        private System.Windows.Forms.ColumnHeader chrMengePPS;
        private System.Windows.Forms.ColumnHeader chrPro;
        private System.Windows.Forms.ColumnHeader chrPreis;
        private System.Windows.Forms.ColumnHeader chrPreisProPPS;
        private System.Windows.Forms.ColumnHeader chrLieferzeit;
        private System.Windows.Forms.ColumnHeader chrVon;
        private System.Windows.Forms.ColumnHeader chrBis;
        private System.Windows.Forms.ColumnHeader chrBemerkungen;
        private System.Windows.Forms.ColumnHeader chrKatalogartikel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.rlvLieferanten = new WindowsControlLibrary.BaseControls.FenvitoRadioListView();
            this.chLieferant = new System.Windows.Forms.ColumnHeader();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.lMaterialbezeichnung = new WindowsControlLibrary.FenvitoLabel();
            this.artikelLieferantenPicker1 = new LieferantenAuswahlDialog.ArtikelMaterialPicker();
            this.cbFesterLieferant = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbPreiseEinzeln = new WindowsControlLibrary.FenvitoCheckBox();
            this.rlvRabatte = new WindowsControlLibrary.BaseControls.FenvitoRadioListView();
            this.chrLieferant = new System.Windows.Forms.ColumnHeader();
            this.chrMengeEK = new System.Windows.Forms.ColumnHeader();
            this.chrMengePPS = new System.Windows.Forms.ColumnHeader();
            this.chrPro = new System.Windows.Forms.ColumnHeader();
            this.chrPreis = new System.Windows.Forms.ColumnHeader();
            this.chrPreisProPPS = new System.Windows.Forms.ColumnHeader();
            this.chrLieferzeit = new System.Windows.Forms.ColumnHeader();
            this.chrVon = new System.Windows.Forms.ColumnHeader();
            this.chrBis = new System.Windows.Forms.ColumnHeader();
            this.chrBemerkungen = new System.Windows.Forms.ColumnHeader();
            this.chrKatalogartikel = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.fenvitoLabel1.BackColor = System.Drawing.Color.White;
            this.fenvitoLabel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.fenvitoLabel1.Location = new System.Drawing.Point(0, 0);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(415, 58);
            this.fenvitoLabel1.TabIndex = 1006;
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rlvLieferanten
            // 
            this.rlvLieferanten.AllowColumnReorder = true;
            this.rlvLieferanten.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.rlvLieferanten.BackColor = System.Drawing.SystemColors.Window;
            this.rlvLieferanten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLieferant});
            this.rlvLieferanten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rlvLieferanten.FullRowSelect = true;
            this.rlvLieferanten.GridLines = true;
            this.rlvLieferanten.HideSelection = false;
            this.rlvLieferanten.Location = new System.Drawing.Point(0, 84);
            this.rlvLieferanten.Name = "rlvLieferanten";
            this.rlvLieferanten.Protected = false;
            this.rlvLieferanten.Size = new System.Drawing.Size(415, 116);
            this.rlvLieferanten.TabIndex = 5;
            this.rlvLieferanten.UseCompatibleStateImageBehavior = false;
            this.rlvLieferanten.View = System.Windows.Forms.View.Details;
            // 
            // chLieferant
            // 
            this.chLieferant.Text = "Lieferant";
            this.chLieferant.Width = 406;
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.AutoSize = true;
            this.fenvitoLabel2.BackColor = System.Drawing.Color.White;
            this.fenvitoLabel2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.fenvitoLabel2.Location = new System.Drawing.Point(12, 9);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(212, 15);
            this.fenvitoLabel2.TabIndex = 1008;
            this.fenvitoLabel2.Text = "Lieferantenauswahl für das Material";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lMaterialbezeichnung
            // 
            this.lMaterialbezeichnung.BackColor = System.Drawing.Color.White;
            this.lMaterialbezeichnung.Location = new System.Drawing.Point(12, 33);
            this.lMaterialbezeichnung.Name = "lMaterialbezeichnung";
            this.lMaterialbezeichnung.Size = new System.Drawing.Size(391, 13);
            this.lMaterialbezeichnung.TabIndex = 1009;
            this.lMaterialbezeichnung.Text = "fenvitoLabel3";
            this.lMaterialbezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // artikelLieferantenPicker1
            // 
            this.artikelLieferantenPicker1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.artikelLieferantenPicker1.Artikel = null;
            this.artikelLieferantenPicker1.ArtikelNummer = "";
            this.artikelLieferantenPicker1.ArtikelValidieren = true;
            this.artikelLieferantenPicker1.Location = new System.Drawing.Point(0, 61);
            this.artikelLieferantenPicker1.Name = "artikelLieferantenPicker1";
            this.artikelLieferantenPicker1.Size = new System.Drawing.Size(415, 21);
            this.artikelLieferantenPicker1.TabIndex = 1011;
            this.artikelLieferantenPicker1.ContentChanged += new System.EventHandler(this.artikelLieferantenPicker1_ContentChanged);
            // 
            // cbFesterLieferant
            // 
            this.cbFesterLieferant.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cbFesterLieferant.Checked = true;
            this.cbFesterLieferant.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFesterLieferant.Location = new System.Drawing.Point(3, 227);
            this.cbFesterLieferant.Name = "cbFesterLieferant";
            this.cbFesterLieferant.Size = new System.Drawing.Size(405, 19);
            this.cbFesterLieferant.TabIndex = 1010;
            this.cbFesterLieferant.Text = "Diesen Lieferanten für das selbe Material in allen Staffeln verwenden";
            this.cbFesterLieferant.UseVisualStyleBackColor = true;
            // 
            // cbPreiseEinzeln
            // 
            this.cbPreiseEinzeln.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cbPreiseEinzeln.Location = new System.Drawing.Point(3, 205);
            this.cbPreiseEinzeln.Name = "cbPreiseEinzeln";
            this.cbPreiseEinzeln.Size = new System.Drawing.Size(162, 19);
            this.cbPreiseEinzeln.TabIndex = 1012;
            this.cbPreiseEinzeln.Text = "Staffelpreise auflisten";
            this.cbPreiseEinzeln.UseVisualStyleBackColor = true;
            // 
            // rlvRabatte
            // 
            this.rlvRabatte.AllowColumnReorder = true;
            this.rlvRabatte.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.rlvRabatte.BackColor = System.Drawing.SystemColors.Window;
            this.rlvRabatte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chrLieferant,
            this.chrMengeEK,
            this.chrMengePPS,
            this.chrPro,
            this.chrPreis,
            this.chrPreisProPPS,
            this.chrLieferzeit,
            this.chrVon,
            this.chrBis,
            this.chrBemerkungen,
            this.chrKatalogartikel});
            this.rlvRabatte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rlvRabatte.FullRowSelect = true;
            this.rlvRabatte.GridLines = true;
            this.rlvRabatte.HideSelection = false;
            this.rlvRabatte.Location = new System.Drawing.Point(0, 84);
            this.rlvRabatte.Name = "rlvRabatte";
            this.rlvRabatte.Protected = false;
            this.rlvRabatte.Size = new System.Drawing.Size(415, 116);
            this.rlvRabatte.TabIndex = 1013;
            this.rlvRabatte.UseCompatibleStateImageBehavior = false;
            this.rlvRabatte.View = System.Windows.Forms.View.Details;
            // 
            // chrLieferant
            // 
            this.chrLieferant.Text = "Lieferant";
            this.chrLieferant.Width = 96;
            // 
            // chrMengeEK
            // 
            this.chrMengeEK.Text = "Menge (EK)";
            this.chrMengeEK.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrMengeEK.Width = 75;
            // 
            // chrMengePPS
            // 
            this.chrMengePPS.Text = "Menge (PPS)";
            this.chrMengePPS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrMengePPS.Width = 102;
            // 
            // chrPro
            // 
            this.chrPro.DisplayIndex = 8;
            this.chrPro.Text = "Preis pro";
            // 
            // chrPreis
            // 
            this.chrPreis.DisplayIndex = 3;
            this.chrPreis.Text = "Preis bzw. Rabatt";
            this.chrPreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrPreis.Width = 116;
            // 
            // chrPreisProPPS
            // 
            this.chrPreisProPPS.DisplayIndex = 3;
            this.chrPreisProPPS.Text = "Preis PPS-Eh.";
            this.chrPreisProPPS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrPreisProPPS.Width = 116;
            // 
            // chrLieferzeit
            // 
            this.chrLieferzeit.DisplayIndex = 4;
            this.chrLieferzeit.Text = "Lieferzeit";
            this.chrLieferzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrLieferzeit.Width = 126;
            // 
            // chrVon
            // 
            this.chrVon.Text = "gilt ab";
            this.chrVon.Width = 78;
            // 
            // chrBis
            // 
            this.chrBis.Text = "gilt bis";
            this.chrBis.Width = 90;
            // 
            // chrBemerkungen
            // 
            this.chrBemerkungen.DisplayIndex = 5;
            this.chrBemerkungen.Text = "Bemerkungen";
            this.chrBemerkungen.Width = 197;
            // 
            // chrKatalogartikel
            // 
            this.chrKatalogartikel.Text = "Katalogartikel";
            this.chrKatalogartikel.Width = 200;
            // 
            // LieferantenAuswahlDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 288);
            this.Controls.Add(this.rlvRabatte);
            this.Controls.Add(this.cbPreiseEinzeln);
            this.Controls.Add(this.cbFesterLieferant);
            this.Controls.Add(this.artikelLieferantenPicker1);
            this.Controls.Add(this.lMaterialbezeichnung);
            this.Controls.Add(this.fenvitoLabel2);
            this.Controls.Add(this.fenvitoLabel1);
            this.Controls.Add(this.rlvLieferanten);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "LieferantenAuswahlDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Lieferantenauswahl";
            this.Controls.SetChildIndex(this.rlvLieferanten, 0);
            this.Controls.SetChildIndex(this.fenvitoLabel1, 0);
            this.Controls.SetChildIndex(this.fenvitoLabel2, 0);
            this.Controls.SetChildIndex(this.lMaterialbezeichnung, 0);
            this.Controls.SetChildIndex(this.artikelLieferantenPicker1, 0);
            this.Controls.SetChildIndex(this.cbFesterLieferant, 0);
            this.Controls.SetChildIndex(this.cbPreiseEinzeln, 0);
            this.Controls.SetChildIndex(this.rlvRabatte, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
