namespace AnlagenBuchhaltung.Berichte
{
    partial class VerschrottungsprotokollDruckDialog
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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerschrottungsprotokollDruckDialog));
            this.cobAnlagegut = new WindowsControlLibrary.FenvitoComboBox();
            this.laAnlagegut = new WindowsControlLibrary.FenvitoLabel();
            this.laHinweis = new WindowsControlLibrary.FenvitoLabel();
            this.buOK = new WindowsControlLibrary.FenvitoButton();
            this.buAbbrechen = new WindowsControlLibrary.FenvitoButton();
            this.SuspendLayout();
            // 
            // cobAnlagegut
            // 
            this.cobAnlagegut.FormattingEnabled = true;
            this.cobAnlagegut.Location = new System.Drawing.Point(82, 83);
            this.cobAnlagegut.Name = "cobAnlagegut";
            this.cobAnlagegut.Size = new System.Drawing.Size(177, 23);
            this.cobAnlagegut.TabIndex = 0;
            // 
            // laAnlagegut
            // 
            this.laAnlagegut.Location = new System.Drawing.Point(14, 83);
            this.laAnlagegut.Name = "laAnlagegut";
            this.laAnlagegut.Size = new System.Drawing.Size(68, 23);
            this.laAnlagegut.TabIndex = 1;
            this.laAnlagegut.Text = "Anlagegut";
            this.laAnlagegut.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laHinweis
            // 
            this.laHinweis.Location = new System.Drawing.Point(12, 9);
            this.laHinweis.Name = "laHinweis";
            this.laHinweis.Size = new System.Drawing.Size(274, 61);
            this.laHinweis.TabIndex = 2;
            this.laHinweis.Text = "Wählen Sie das verschrottete Anlagegut aus, \r\nvon welchem Sie ein Verschrottungsprotokoll\r\nerstellen wollen.";
            this.laHinweis.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(82, 124);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(69, 26);
            this.buOK.TabIndex = 3;
            this.buOK.Text = "OK";
            this.buOK.UseVisualStyleBackColor = true;
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(169, 124);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(90, 26);
            this.buAbbrechen.TabIndex = 4;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.UseVisualStyleBackColor = true;
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // VerschrottungsprotokollDruckDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(291, 167);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.laHinweis);
            this.Controls.Add(this.cobAnlagegut);
            this.Controls.Add(this.laAnlagegut);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VerschrottungsprotokollDruckDialog";
            this.Text = "Verschrottungsprotokoll drucken";
            this.ResumeLayout(false);

        }

        #endregion

        private WindowsControlLibrary.FenvitoComboBox cobAnlagegut;
        private WindowsControlLibrary.FenvitoLabel laAnlagegut;
        private WindowsControlLibrary.FenvitoLabel laHinweis;
        private WindowsControlLibrary.FenvitoButton buOK;
        private WindowsControlLibrary.FenvitoButton buAbbrechen;
    }
}
