namespace JallaNix.Clipboard
{
    partial class ClipboardFormular
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        ///// Verwendete Ressourcen bereinigen.
        ///// </summary>
        ///// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponentendesigner generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClipboardFormular));
            this.gbView = new System.Windows.Forms.GroupBox();
            this.rbPublic = new WindowsControlLibrary.FenvitoRadioButton();
            this.rbPrivat = new WindowsControlLibrary.FenvitoRadioButton();
            this.laDate = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoTabControl1 = new WindowsControlLibrary.FenvitoTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.gbNotiz = new System.Windows.Forms.GroupBox();
            this.riNotePanel = new WindowsControlLibrary.FenvitoRichTextBox();
            this.gbAlgemein = new System.Windows.Forms.GroupBox();
            this.upUser = new Benutzerverwaltung.UserPicker();
            this.dateDatum = new Fenvito.Customizing.Controls.DynDatePicker();
            this.laBetreff = new WindowsControlLibrary.FenvitoLabel();
            this.tbBetreff = new WindowsControlLibrary.FenvitoTextBox();
            this.laUser = new WindowsControlLibrary.FenvitoLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.clipboardSuchPanel1 = new global::JallaNix.Clipboard.ClipboardSuchPanel();
            this.gbView.SuspendLayout();
            this.fenvitoTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.gbNotiz.SuspendLayout();
            this.gbAlgemein.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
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
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(1012, 42);
            this.toolBar.TabIndex = 5;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(212, 48);
            this.buAbbrechen.Size = new System.Drawing.Size(84, 27);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(161, 48);
            this.buOK.Size = new System.Drawing.Size(84, 27);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(305, 48);
            this.buErweitern.Size = new System.Drawing.Size(37, 27);
            // 
            // gbView
            // 
            this.gbView.Controls.Add(this.rbPublic);
            this.gbView.Controls.Add(this.rbPrivat);
            this.gbView.Location = new System.Drawing.Point(11, 96);
            this.gbView.Name = "gbView";
            this.gbView.Size = new System.Drawing.Size(618, 53);
            this.gbView.TabIndex = 1;
            this.gbView.TabStop = false;
            this.gbView.Text = "Sichbarkeit";
            // 
            // rbPublic
            // 
            this.rbPublic.AutoSize = true;
            this.rbPublic.Location = new System.Drawing.Point(402, 20);
            this.rbPublic.Name = "rbPublic";
            this.rbPublic.Protected = true;
            this.rbPublic.Size = new System.Drawing.Size(76, 19);
            this.rbPublic.TabIndex = 1;
            this.rbPublic.TabStop = true;
            this.rbPublic.Text = "Öffentlich";
            this.rbPublic.UseVisualStyleBackColor = true;
            // 
            // rbPrivat
            // 
            this.rbPrivat.AutoSize = true;
            this.rbPrivat.Location = new System.Drawing.Point(141, 20);
            this.rbPrivat.Name = "rbPrivat";
            this.rbPrivat.Protected = true;
            this.rbPrivat.Size = new System.Drawing.Size(55, 19);
            this.rbPrivat.TabIndex = 0;
            this.rbPrivat.TabStop = true;
            this.rbPrivat.Text = "Privat";
            this.rbPrivat.UseVisualStyleBackColor = true;
            // 
            // laDate
            // 
            this.laDate.AutoSize = true;
            this.laDate.Location = new System.Drawing.Point(16, 17);
            this.laDate.Name = "laDate";
            this.laDate.Size = new System.Drawing.Size(44, 15);
            this.laDate.TabIndex = 50;
            this.laDate.Text = "Datum";
            this.laDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoTabControl1
            // 
            this.fenvitoTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoTabControl1.ControlGuid = new System.Guid("7bfac3fb-fe17-4dad-b16b-aca3583cc63f");
            this.fenvitoTabControl1.Controls.Add(this.tabPage1);
            this.fenvitoTabControl1.Location = new System.Drawing.Point(398, 48);
            this.fenvitoTabControl1.Name = "fenvitoTabControl1";
            this.fenvitoTabControl1.SelectedIndex = 0;
            this.fenvitoTabControl1.Size = new System.Drawing.Size(614, 635);
            this.fenvitoTabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gbNotiz);
            this.tabPage1.Controls.Add(this.gbAlgemein);
            this.tabPage1.Controls.Add(this.gbView);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(606, 607);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Notizbuch";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // gbNotiz
            // 
            this.gbNotiz.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbNotiz.Controls.Add(this.riNotePanel);
            this.gbNotiz.Location = new System.Drawing.Point(11, 155);
            this.gbNotiz.Name = "gbNotiz";
            this.gbNotiz.Size = new System.Drawing.Size(583, 442);
            this.gbNotiz.TabIndex = 2;
            this.gbNotiz.TabStop = false;
            this.gbNotiz.Text = "Notiz";
            // 
            // riNotePanel
            // 
            this.riNotePanel.AcceptsTab = true;
            this.riNotePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.riNotePanel.BackColor = System.Drawing.Color.Beige;
            this.riNotePanel.HideSelection = false;
            this.riNotePanel.Location = new System.Drawing.Point(6, 20);
            this.riNotePanel.Name = "riNotePanel";
            this.riNotePanel.Protected = true;
            this.riNotePanel.ReadOnly = true;
            this.riNotePanel.Size = new System.Drawing.Size(571, 418);
            this.riNotePanel.TabIndex = 0;
            this.riNotePanel.TabStop = false;
            this.riNotePanel.Text = "";
            this.riNotePanel.Enter += new System.EventHandler(this.riNotePanel_Enter);
            this.riNotePanel.Leave += new System.EventHandler(this.riNotePanel_Leave);
            // 
            // gbAlgemein
            // 
            this.gbAlgemein.Controls.Add(this.upUser);
            this.gbAlgemein.Controls.Add(this.dateDatum);
            this.gbAlgemein.Controls.Add(this.laBetreff);
            this.gbAlgemein.Controls.Add(this.tbBetreff);
            this.gbAlgemein.Controls.Add(this.laDate);
            this.gbAlgemein.Controls.Add(this.laUser);
            this.gbAlgemein.Location = new System.Drawing.Point(11, 3);
            this.gbAlgemein.Name = "gbAlgemein";
            this.gbAlgemein.Size = new System.Drawing.Size(618, 87);
            this.gbAlgemein.TabIndex = 0;
            this.gbAlgemein.TabStop = false;
            // 
            // upUser
            // 
            this.upUser.Location = new System.Drawing.Point(232, 17);
            this.upUser.Name = "upUser";
            this.upUser.Protected = true;
            this.upUser.Size = new System.Drawing.Size(287, 20);
            this.upUser.TabIndex = 2;
            this.upUser.TabStop = false;
            // 
            // dateDatum
            // 
            this.dateDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateDatum.Location = new System.Drawing.Point(76, 17);
            this.dateDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateDatum.Name = "dateDatum";
            this.dateDatum.Protected = true;
            this.dateDatum.Size = new System.Drawing.Size(87, 20);
            this.dateDatum.TabIndex = 1;
            this.dateDatum.TabStop = false;
            // 
            // laBetreff
            // 
            this.laBetreff.AutoSize = true;
            this.laBetreff.Location = new System.Drawing.Point(16, 57);
            this.laBetreff.Name = "laBetreff";
            this.laBetreff.Size = new System.Drawing.Size(42, 15);
            this.laBetreff.TabIndex = 53;
            this.laBetreff.Text = "Betreff";
            this.laBetreff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBetreff
            // 
            this.tbBetreff.BackColor = System.Drawing.Color.Beige;
            this.tbBetreff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBetreff.Location = new System.Drawing.Point(76, 54);
            this.tbBetreff.MaxLength = 64;
            this.tbBetreff.Name = "tbBetreff";
            this.tbBetreff.Protected = true;
            this.tbBetreff.ReadOnly = true;
            this.tbBetreff.Size = new System.Drawing.Size(420, 21);
            this.tbBetreff.TabIndex = 0;
            this.tbBetreff.TabStop = false;
            // 
            // laUser
            // 
            this.laUser.AutoSize = true;
            this.laUser.Location = new System.Drawing.Point(169, 17);
            this.laUser.Name = "laUser";
            this.laUser.Size = new System.Drawing.Size(64, 15);
            this.laUser.TabIndex = 51;
            this.laUser.Text = "Bearbeiter";
            this.laUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Palette.png");
            this.imageList1.Images.SetKeyName(1, "regal.gif");
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // clipboardSuchPanel1
            // 
            this.clipboardSuchPanel1.AutomatischeSuche = true;
            this.clipboardSuchPanel1.Location = new System.Drawing.Point(0, 48);
            this.clipboardSuchPanel1.Name = "clipboardSuchPanel1";
            this.clipboardSuchPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.clipboardSuchPanel1.ProtectedSperre = true;
            this.clipboardSuchPanel1.Size = new System.Drawing.Size(392, 635);
            this.clipboardSuchPanel1.SucheBeimStart = true;
            this.clipboardSuchPanel1.TabIndex = 47;
            // 
            // ClipboardFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1012, 683);
            this.Controls.Add(this.fenvitoTabControl1);
            this.Controls.Add(this.clipboardSuchPanel1);
            this.Name = "ClipboardFormular";
            this.Text = "Notizbuch";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ClipboardFormular_FormClosing);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.clipboardSuchPanel1, 0);
            this.Controls.SetChildIndex(this.fenvitoTabControl1, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.gbView.ResumeLayout(false);
            this.gbView.PerformLayout();
            this.fenvitoTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.gbNotiz.ResumeLayout(false);
            this.gbAlgemein.ResumeLayout(false);
            this.gbAlgemein.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gbView;
        private WindowsControlLibrary.FenvitoTabControl fenvitoTabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ImageList imageList1;
        private WindowsControlLibrary.FenvitoRichTextBox riNotePanel;
        private System.Windows.Forms.GroupBox gbAlgemein;
        private System.Windows.Forms.GroupBox gbNotiz;
        private Fenvito.Customizing.Controls.DynDatePicker dateDatum;
        private Benutzerverwaltung.UserPicker upUser;
        private WindowsControlLibrary.FenvitoRadioButton rbPublic;
        private WindowsControlLibrary.FenvitoRadioButton rbPrivat;
        private WindowsControlLibrary.FenvitoLabel laDate;
        private WindowsControlLibrary.FenvitoTextBox tbBetreff;
        private WindowsControlLibrary.FenvitoLabel laBetreff;
        private WindowsControlLibrary.FenvitoLabel laUser;
        private ClipboardSuchPanel clipboardSuchPanel1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ToolBarButton buPalette;
        private System.Windows.Forms.ToolBarButton buTextBausteine;

    }
}
