namespace PPS.Produktionsartikel
{
    partial class FremdleistungArtikelHistorieMaske
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbFlArtikel = new WindowsControlLibrary.FenvitoLabel();
            this.ucFlArtikel = new ArtikelModul.ArtikelPicker();
            this.laFA = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.cbEingesteuert = new System.Windows.Forms.CheckBox();
            this.cbAusgesteuert = new System.Windows.Forms.CheckBox();
            this.cbAbgeschlossen = new System.Windows.Forms.CheckBox();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.ucFAuftrag = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
            this.cbAndere = new System.Windows.Forms.CheckBox();
            this.cbTechnologien = new System.Windows.Forms.CheckBox();
            this.gbAnzeigeoptionen.SuspendLayout();
            this.gbPositionen.SuspendLayout();
            this.gbZusammenfassung.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelZus.SuspendLayout();
            this.panelLv.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbAnzeigeoptionen
            // 
            this.gbAnzeigeoptionen.Controls.Add(this.cbTechnologien);
            this.gbAnzeigeoptionen.Controls.Add(this.cbAndere);
            this.gbAnzeigeoptionen.Controls.Add(this.fenvitoLabel1);
            this.gbAnzeigeoptionen.Controls.Add(this.lbFlArtikel);
            this.gbAnzeigeoptionen.Controls.Add(this.ucFlArtikel);
            this.gbAnzeigeoptionen.Controls.Add(this.ucFAuftrag);
            this.gbAnzeigeoptionen.Controls.Add(this.laFA);
            this.gbAnzeigeoptionen.Controls.Add(this.fenvitoLabel2);
            this.gbAnzeigeoptionen.Controls.Add(this.cbEingesteuert);
            this.gbAnzeigeoptionen.Controls.Add(this.cbAusgesteuert);
            this.gbAnzeigeoptionen.Controls.Add(this.cbAbgeschlossen);
            this.gbAnzeigeoptionen.Size = new System.Drawing.Size(960, 176);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.cbAbgeschlossen, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.cbAusgesteuert, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.cbEingesteuert, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.fenvitoLabel2, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.laFA, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.ucFAuftrag, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.cbStückliste, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.ucFlArtikel, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.lbFlArtikel, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.fenvitoLabel1, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.lbProjekt, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.ucArtGruppe, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.ucGruppe, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.lbLieferantenKat, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.laArtikelkategorie, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.cbOffeneBelege, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.lbBezeichnung, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.ucStückliste, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.ucArtikel, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.buErweit, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.lbLieferant, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.ucGeschäftspartner, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.ucProjekt, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.cbAndere, 0);
            this.gbAnzeigeoptionen.Controls.SetChildIndex(this.cbTechnologien, 0);
            // 
            // lbProjekt
            // 
            this.lbProjekt.Location = new System.Drawing.Point(392, 56);
            // 
            // buErweit
            // 
            this.buErweit.TabIndex = 50;
            // 
            // lbLieferantenKat
            // 
            this.lbLieferantenKat.Location = new System.Drawing.Point(8, 136);
            // 
            // laArtikelkategorie
            // 
            this.laArtikelkategorie.Location = new System.Drawing.Point(8, 112);
            // 
            // cobBelegArt
            // 
            this.cobBelegArt.Size = new System.Drawing.Size(152, 23);
            this.cobBelegArt.TabIndex = 60;
            // 
            // dateBis
            // 
            this.dateBis.TabIndex = 66;
            // 
            // dateVon
            // 
            this.dateVon.TabIndex = 65;
            // 
            // lvBelege
            // 
            this.lvBelege.Size = new System.Drawing.Size(944, 365);
            // 
            // ucGruppe
            // 
            this.ucGruppe.Location = new System.Drawing.Point(112, 144);
            this.ucGruppe.TabIndex = 26;
            // 
            // ucArtikel
            // 
            this.ucArtikel.Protected = true;
            this.ucArtikel.TabStop = false;
            // 
            // ucArtGruppe
            // 
            this.ucArtGruppe.Location = new System.Drawing.Point(112, 112);
            this.ucArtGruppe.TabIndex = 25;
            // 
            // gbPositionen
            // 
            this.gbPositionen.Size = new System.Drawing.Size(960, 432);
            // 
            // ucGeschäftspartner
            // 
            this.ucGeschäftspartner.TabIndex = 27;
            // 
            // ucProjekt
            // 
            this.ucProjekt.Location = new System.Drawing.Point(464, 56);
            this.ucProjekt.TabIndex = 28;
            // 
            // cbOffeneBelege
            // 
            this.cbOffeneBelege.Location = new System.Drawing.Point(112, 82);
            this.cbOffeneBelege.Size = new System.Drawing.Size(186, 19);
            this.cbOffeneBelege.TabIndex = 18;
            // 
            // panelMain
            // 
            this.panelMain.Location = new System.Drawing.Point(0, 176);
            this.panelMain.Size = new System.Drawing.Size(960, 568);
            // 
            // panelZus
            // 
            this.panelZus.Location = new System.Drawing.Point(0, 432);
            // 
            // panelLv
            // 
            this.panelLv.Size = new System.Drawing.Size(960, 432);
            // 
            // lbFlArtikel
            // 
            this.lbFlArtikel.AutoSize = true;
            this.lbFlArtikel.Location = new System.Drawing.Point(8, 56);
            this.lbFlArtikel.Name = "lbFlArtikel";
            this.lbFlArtikel.Size = new System.Drawing.Size(58, 15);
            this.lbFlArtikel.TabIndex = 12;
            this.lbFlArtikel.Text = "FL-Artikel";
            this.lbFlArtikel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucFlArtikel
            // 
            this.ucFlArtikel.Artikel = null;
            this.ucFlArtikel.ArtikelNummer = "";
            this.ucFlArtikel.ArtikelValidieren = true;
            this.ucFlArtikel.Location = new System.Drawing.Point(112, 56);
            this.ucFlArtikel.Name = "ucFlArtikel";
            this.ucFlArtikel.Size = new System.Drawing.Size(264, 21);
            this.ucFlArtikel.TabIndex = 13;
            this.ucFlArtikel.AuswahlGeändert += new System.EventHandler(this.updateData);
            // 
            // laFA
            // 
            this.laFA.AutoSize = true;
            this.laFA.Location = new System.Drawing.Point(392, 88);
            this.laFA.Name = "laFA";
            this.laFA.Size = new System.Drawing.Size(21, 15);
            this.laFA.TabIndex = 14;
            this.laFA.Text = "FA";
            this.laFA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.AutoSize = true;
            this.fenvitoLabel1.Location = new System.Drawing.Point(392, 144);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(0, 15);
            this.fenvitoLabel1.TabIndex = 16;
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbEingesteuert
            // 
            this.cbEingesteuert.AutoSize = true;
            this.cbEingesteuert.Checked = true;
            this.cbEingesteuert.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEingesteuert.Location = new System.Drawing.Point(464, 119);
            this.cbEingesteuert.Name = "cbEingesteuert";
            this.cbEingesteuert.Size = new System.Drawing.Size(102, 19);
            this.cbEingesteuert.TabIndex = 31;
            this.cbEingesteuert.Text = "eingesteuerte";
            this.cbEingesteuert.UseVisualStyleBackColor = true;
            this.cbEingesteuert.CheckedChanged += new System.EventHandler(this.cbEingesteuert_CheckedChanged);
            // 
            // cbAusgesteuert
            // 
            this.cbAusgesteuert.AutoSize = true;
            this.cbAusgesteuert.Checked = true;
            this.cbAusgesteuert.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAusgesteuert.Location = new System.Drawing.Point(584, 119);
            this.cbAusgesteuert.Name = "cbAusgesteuert";
            this.cbAusgesteuert.Size = new System.Drawing.Size(106, 19);
            this.cbAusgesteuert.TabIndex = 32;
            this.cbAusgesteuert.Text = "ausgesteuerte";
            this.cbAusgesteuert.UseVisualStyleBackColor = true;
            this.cbAusgesteuert.CheckedChanged += new System.EventHandler(this.cbAusgesteuert_CheckedChanged);
            // 
            // cbAbgeschlossen
            // 
            this.cbAbgeschlossen.AutoSize = true;
            this.cbAbgeschlossen.Location = new System.Drawing.Point(712, 119);
            this.cbAbgeschlossen.Name = "cbAbgeschlossen";
            this.cbAbgeschlossen.Size = new System.Drawing.Size(119, 19);
            this.cbAbgeschlossen.TabIndex = 40;
            this.cbAbgeschlossen.Text = "abgeschlossene";
            this.cbAbgeschlossen.UseVisualStyleBackColor = true;
            this.cbAbgeschlossen.CheckedChanged += new System.EventHandler(this.cbAbgeschlossen_CheckedChanged);
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.AutoSize = true;
            this.fenvitoLabel2.Location = new System.Drawing.Point(392, 120);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(57, 15);
            this.fenvitoLabel2.TabIndex = 19;
            this.fenvitoLabel2.Text = "anzeigen";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucFAuftrag
            // 
            this.ucFAuftrag.Fertigungsauftrag = null;
            this.ucFAuftrag.Location = new System.Drawing.Point(464, 88);
            this.ucFAuftrag.Name = "ucFAuftrag";
            this.ucFAuftrag.Size = new System.Drawing.Size(280, 21);
            this.ucFAuftrag.TabIndex = 29;
            this.ucFAuftrag.AuswahlGeändert += new System.EventHandler(this.ucFAuftrag_AuswahlGeändert);
            // 
            // cbAndere
            // 
            this.cbAndere.AutoSize = true;
            this.cbAndere.Checked = true;
            this.cbAndere.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAndere.Location = new System.Drawing.Point(464, 144);
            this.cbAndere.Name = "cbAndere";
            this.cbAndere.Size = new System.Drawing.Size(65, 19);
            this.cbAndere.TabIndex = 41;
            this.cbAndere.Text = "andere";
            this.cbAndere.UseVisualStyleBackColor = true;
            this.cbAndere.CheckedChanged += new System.EventHandler(this.cbAndere_CheckedChanged);
            // 
            // cbTechnologien
            // 
            this.cbTechnologien.AutoSize = true;
            this.cbTechnologien.Location = new System.Drawing.Point(584, 144);
            this.cbTechnologien.Name = "cbTechnologien";
            this.cbTechnologien.Size = new System.Drawing.Size(148, 19);
            this.cbTechnologien.TabIndex = 42;
            this.cbTechnologien.Text = "Technologien (nur Preisanfragen)";
            this.cbTechnologien.UseVisualStyleBackColor = true;
            this.cbTechnologien.CheckedChanged += new System.EventHandler(this.cbTechnologien_CheckedChanged);
            // 
            // FremdleistungArtikelHistorieMaske
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FremdleistungArtikelHistorieMaske";
            this.gbAnzeigeoptionen.ResumeLayout(false);
            this.gbAnzeigeoptionen.PerformLayout();
            this.gbPositionen.ResumeLayout(false);
            this.gbZusammenfassung.ResumeLayout(false);
            this.gbZusammenfassung.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.panelZus.ResumeLayout(false);
            this.panelLv.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private WindowsControlLibrary.FenvitoLabel lbFlArtikel;
        private ArtikelModul.ArtikelPicker ucFlArtikel;
        private PPS.Fertigungsaufträge.FertigungsauftragPicker ucFAuftrag;
        private WindowsControlLibrary.FenvitoLabel laFA;
        private System.Windows.Forms.CheckBox cbAbgeschlossen;
        private System.Windows.Forms.CheckBox cbAusgesteuert;
        private System.Windows.Forms.CheckBox cbEingesteuert;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel2;
        private System.Windows.Forms.ColumnHeader chFAuftrag;
        private System.Windows.Forms.ContextMenu kontextMenü;
        private System.Windows.Forms.MenuItem miFAöffnen;
        private System.Windows.Forms.CheckBox cbTechnologien;
        private System.Windows.Forms.CheckBox cbAndere;
    }
}
