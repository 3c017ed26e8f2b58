/*
 * Shows a modal dialog that lists the passed CachedFAP entries in a checked list and, on
 * confirmation, hands the checked ones back to the caller. The list constructor fills the box with
 * every entry checked. Clicking OK (or the OK key) copies the checked items into zuKorrigieren,
 * which ZuKorrigierendeFAP exposes after the dialog closes. Cancelling leaves that list empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Fenvito;
using Fenvito.Globalization;

using WindowsControlLibrary;
using LicenseLibrary;

namespace PPS.Fertigungsaufträge.BDE
{
	public class BDEKorrekturArbeitsgangAutoKorrekturDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckedListBox lbArbeitsgänge;
		private System.Windows.Forms.Label laHinweis;
		private System.Windows.Forms.Button buOK;
        private System.Collections.ArrayList zuKorrigieren;
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Without entries the box stays empty, so OK yields an empty list.
		/// </summary>
		public BDEKorrekturArbeitsgangAutoKorrekturDialog()
		{
			InitializeComponent();
            zuKorrigieren = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Every entry starts checked, so confirming without changes selects all of them.
        /// </summary>
        public BDEKorrekturArbeitsgangAutoKorrekturDialog(System.Collections.ArrayList lwFaps)
		{
			InitializeComponent();
			FormBorderStyle = FormBorderStyle.FixedDialog;

            zuKorrigieren = new System.Collections.ArrayList();
			laHinweis.Text = Sprachtools.Translate( "Bei ein oder mehreren Arbeitsgängen stimmt die Summe der zurückgemeldeten Positionen nicht mit den Werten des Arbeitsgangs überein. Geben Sie an, für welche Arbeitsgänge automatische Meldungen zur Korrektur angelegt werden sollen.");

             foreach( CachedFAP fap in lwFaps )
            {
                 lbArbeitsgänge.Items.Add( fap );
                 // Items.Count - 1 is the index of the item just added.
                 lbArbeitsgänge.SetItemChecked( lbArbeitsgänge.Items.Count - 1, true );
            }
		}

        /// <summary>
        /// Filled only in buOK_Click; empty after cancel.
        /// </summary>
        public System.Collections.ArrayList ZuKorrigierendeFAP
		{
			get
			{
                return zuKorrigieren;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        protected override bool ProcessCmdKey( ref Message msg, Keys keyData)
        {
            // PerformClick runs buOK_Click and applies buOK's DialogResult of OK, so the keyboard
            // path also fills the list.
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.OK))
            {
                buOK.PerformClick();
                return true;
            }
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Abbrechen))
            {
                // Closes without touching zuKorrigieren, so the caller sees no entries to correct.
                DialogResult = DialogResult.Cancel;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void buOK_Click(object sender, EventArgs e)
        {
            // Runs before the dialog closes, because buOK's DialogResult of OK takes effect only
            // once this handler returns.
            for (int i = 0; i < lbArbeitsgänge.Items.Count; i++)
            {
                if(lbArbeitsgänge.GetItemChecked(i))
                {
                    zuKorrigieren.Add(lbArbeitsgänge.Items[i]);
                }
            }
        }

        #region Vom Windows Form-Designer generierter Code

		///<summary>
		///Erforderliche Methode für die Designerunterstützung. 
		///Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		///</summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BDEKorrekturArbeitsgangAutoKorrekturDialog));
			this.lbArbeitsgänge = new System.Windows.Forms.CheckedListBox();
			this.laHinweis = new System.Windows.Forms.Label();
			this.buOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbArbeitsgänge
			// 
			this.lbArbeitsgänge.FormattingEnabled = true;
			this.lbArbeitsgänge.Location = new System.Drawing.Point(8, 104);
			this.lbArbeitsgänge.Name = "lbArbeitsgänge";
			this.lbArbeitsgänge.Size = new System.Drawing.Size(272, 109);
			this.lbArbeitsgänge.TabIndex = 0;
			// 
			// laHinweis
			// 
			this.laHinweis.Location = new System.Drawing.Point(8, 8);
			this.laHinweis.Name = "laHinweis";
			this.laHinweis.Size = new System.Drawing.Size(272, 96);
			this.laHinweis.TabIndex = 1;
			this.laHinweis.Text = "";
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(80, 232);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(128, 24);
			this.buOK.TabIndex = 2;
			this.buOK.Text = "OK";
			this.buOK.UseVisualStyleBackColor = true;
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// BDEKorrekturArbeitsgangAutoKorrekturDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(289, 273);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.laHinweis);
			this.Controls.Add(this.lbArbeitsgänge);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BDEKorrekturArbeitsgangAutoKorrekturDialog";
			this.Text = "BDE-Korrektur";
			this.ResumeLayout(false);

		}
        #endregion
	}//class
}//namespace
