/*
 * Edits one time model through four panels (weekdays, Saturday, Sunday, holidays), a label field
 * and a New/Edit/Delete toolbar that the panels share. Callers assign LefZeitmodell, or leave it
 * null for a fresh model, and then call Init. Init binds each panel to its day object, gives it
 * this dialog as Dlg and fills in the label. The toolbar acts on the panel held in ucSelected, and
 * UpdateButtons copies its enabled state from that panel. The model is saved only when the dialog
 * closes with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Dialog zum Verwalten eines Zeitmodells
	/// </summary>
	public class LeitstandEFZeitmodellDialog : FenvitoDialog, ILeitstandEFZeitmodellDialog
	{
		private LeitstandEFZeitmodellPanel ucWochentag;
		private LeitstandEFZeitmodellPanel ucSamstag;
		private LeitstandEFZeitmodellPanel ucSonntag;
		private LeitstandEFZeitmodellPanel ucFeiertag;
		/// <summary>
		/// Panel that the toolbar buttons forward to; null means there is none, and all three
		/// buttons are then disabled.
		/// </summary>
		private LeitstandEFZeitmodellPanel ucSelected;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoLabel lbBezeichnung;
		public LEFzeitmodell LefZeitmodell;
		private FenvitoButton buLöschen;
		private ImageList imageList;
		private FenvitoButton buNeu;
		private FenvitoButton buBearbeiten;
		/// <summary>
		/// Label as it was at Init; OnClosing compares against it to detect a rename and passes it
		/// on as the old name.
		/// </summary>
		public string initBezeichnung;
		private System.ComponentModel.IContainer components;
		
		
		public LeitstandEFZeitmodellDialog()
		{
			InitializeComponent();
		}

		public void Init()
		{
			// With no model assigned, a new one with an empty label is created, so OK stays
			// disabled until a label is typed.
			if (this.LefZeitmodell == null)
			{
				this.LefZeitmodell = new LEFzeitmodell("");
			}
			ucWochentag.LefZeitmodellTag = this.LefZeitmodell.tagWochentag;
			ucSamstag.LefZeitmodellTag = this.LefZeitmodell.tagSamstag;
			ucSonntag.LefZeitmodellTag = this.LefZeitmodell.tagSonntag;
			ucFeiertag.LefZeitmodellTag = this.LefZeitmodell.tagFeiertag;
			
			ucWochentag.Dlg = this;
            ucSamstag.Dlg = this;
            ucSonntag.Dlg = this;
            ucFeiertag.Dlg = this;

			this.tbBezeichnung.Text = this.LefZeitmodell.Bezeichnung;
			this.initBezeichnung = this.LefZeitmodell.Bezeichnung;
			
			ucWochentag.SetAnzeigeZeitmodellTag();
			ucSamstag.SetAnzeigeZeitmodellTag();
			ucSonntag.SetAnzeigeZeitmodellTag();
			ucFeiertag.SetAnzeigeZeitmodellTag();
			
			// The weekday panel becomes the initial toolbar target, and the Leave handler is run
			// directly to apply the lock state for the loaded label.
			this.ucSelected = this.ucWochentag;
			this.tbBezeichnung_Leave(null,null);
			
			if (this.HandBuchTyp != HandBuchTyp.Stammdaten)
			{
				this.HandBuchTyp = HandBuchTyp.Stammdaten;
			}
		}

		private void tbBezeichnung_Leave(object sender, EventArgs e)
		{
			// A blank or whitespace-only label disables OK and protects all four panels; any other
			// text unlocks them.
			if (this.tbBezeichnung.Text.Trim() == "")
			{
				this.OkButton.Enabled = false;
				ucWochentag.Protected = true;
                ucSamstag.Protected = true;
                ucSonntag.Protected = true;
                ucFeiertag.Protected = true;
			}
			else
			{
				this.OkButton.Enabled = true;
				ucWochentag.Protected = false;
                ucSamstag.Protected = false;
                ucSonntag.Protected = false;
                ucFeiertag.Protected = false;
			}
		}
	
		protected override void OnClosing(CancelEventArgs e)
		{
			
			// Only an OK close saves; any other close leaves the model untouched.
			if (this.DialogResult == DialogResult.OK)
			{
				string bezeichnung = this.tbBezeichnung.Text.Trim();
				if (bezeichnung == "")
				{
					e.Cancel = true;
					return;
				}
				
				//Bezeichnung geändert und bereits vorhanden
				if (bezeichnung != this.initBezeichnung && LEFzeitmodell.BezeichnungVorhanden(bezeichnung))
				{					

					// Answering No cancels the close so another label can be entered; Yes
					// continues to the save steps.
					if (MessageBox.Show(Sprachtools.Translate("Es besteht bereits ein Zeitmodell mit dieser Bezeichnung. Soll es überschrieben werden?"), Sprachtools.Translate("Einzeltag überschreiben"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						e.Cancel = true;
						return;
					}
				}
				
				//Daten speichern
				this.LefZeitmodell.Delete(false);
				// Delete is called while the model still carries its previous label; the new label
				// is set only afterwards, just before Save.
				this.LefZeitmodell.Bezeichnung = bezeichnung;
				this.LefZeitmodell.Save();
				
				//Alle Objekte gültig im Zeitmodell modellbezeichnung
                LEFzeitmodellGueltigkeit.ChangeModellBezeichnung(this.initBezeichnung, bezeichnung);
			}
		}
		
		#region Vom Designer erstellter Code
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LeitstandEFZeitmodellDialog));
            this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
            this.lbBezeichnung = new WindowsControlLibrary.FenvitoLabel();
            this.buLöschen = new WindowsControlLibrary.FenvitoButton();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.buNeu = new WindowsControlLibrary.FenvitoButton();
            this.buBearbeiten = new WindowsControlLibrary.FenvitoButton();
            this.ucFeiertag = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEFZeitmodellPanel();
            this.ucSonntag = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEFZeitmodellPanel();
            this.ucSamstag = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEFZeitmodellPanel();
            this.ucWochentag = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEFZeitmodellPanel();
            this.SuspendLayout();
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Location = new System.Drawing.Point(412, 12);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(232, 21);
            this.tbBezeichnung.TabIndex = 1005;
            this.tbBezeichnung.Leave += new System.EventHandler(this.tbBezeichnung_Leave);
            this.tbBezeichnung.MouseEnter += new System.EventHandler(this.tbBezeichnung_MouseEnter);
            // 
            // lbBezeichnung
            // 
            this.lbBezeichnung.AutoSize = true;
            this.lbBezeichnung.Location = new System.Drawing.Point(328, 14);
            this.lbBezeichnung.Name = "lbBezeichnung";
            this.lbBezeichnung.Size = new System.Drawing.Size(78, 15);
            this.lbBezeichnung.TabIndex = 1006;
            this.lbBezeichnung.Text = "Bezeichnung";
            this.lbBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buLöschen
            // 
            this.buLöschen.BackColor = System.Drawing.SystemColors.Control;
            this.buLöschen.Enabled = false;
            this.buLöschen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buLöschen.ImageIndex = 2;
            this.buLöschen.ImageList = this.imageList;
            this.buLöschen.Location = new System.Drawing.Point(164, 4);
            this.buLöschen.Name = "buLöschen";
            this.buLöschen.Size = new System.Drawing.Size(80, 40);
            this.buLöschen.TabIndex = 1240;
            this.buLöschen.Text = "Löschen";
            this.buLöschen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buLöschen.UseVisualStyleBackColor = false;
            this.buLöschen.Click += new System.EventHandler(this.buLöschen_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "neu.gif");
            this.imageList.Images.SetKeyName(1, "bea.gif");
            this.imageList.Images.SetKeyName(2, "loe.gif");
            // 
            // buNeu
            // 
            this.buNeu.BackColor = System.Drawing.SystemColors.Control;
            this.buNeu.Enabled = false;
            this.buNeu.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buNeu.ImageIndex = 0;
            this.buNeu.ImageList = this.imageList;
            this.buNeu.Location = new System.Drawing.Point(4, 4);
            this.buNeu.Name = "buNeu";
            this.buNeu.Size = new System.Drawing.Size(80, 40);
            this.buNeu.TabIndex = 1239;
            this.buNeu.Text = "Neu";
            this.buNeu.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buNeu.UseVisualStyleBackColor = false;
            this.buNeu.Click += new System.EventHandler(this.buNeu_Click);
            // 
            // buBearbeiten
            // 
            this.buBearbeiten.BackColor = System.Drawing.SystemColors.Control;
            this.buBearbeiten.Enabled = false;
            this.buBearbeiten.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buBearbeiten.ImageIndex = 1;
            this.buBearbeiten.ImageList = this.imageList;
            this.buBearbeiten.Location = new System.Drawing.Point(84, 4);
            this.buBearbeiten.Name = "buBearbeiten";
            this.buBearbeiten.Size = new System.Drawing.Size(80, 40);
            this.buBearbeiten.TabIndex = 1241;
            this.buBearbeiten.Text = "Bearbeiten";
            this.buBearbeiten.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buBearbeiten.UseVisualStyleBackColor = false;
            this.buBearbeiten.Click += new System.EventHandler(this.buBearbeiten_Click);
            // 
            // ucFeiertag
            // 
            this.ucFeiertag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucFeiertag.Caption = "Feiertag";
            this.ucFeiertag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucFeiertag.Location = new System.Drawing.Point(328, 256);
            this.ucFeiertag.Name = "ucFeiertag";
            this.ucFeiertag.Protected = false;
            this.ucFeiertag.Size = new System.Drawing.Size(320, 204);
            this.ucFeiertag.TabIndex = 1004;
            // 
            // ucSonntag
            // 
            this.ucSonntag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucSonntag.Caption = "Sonntag";
            this.ucSonntag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucSonntag.Location = new System.Drawing.Point(2, 256);
            this.ucSonntag.Name = "ucSonntag";
            this.ucSonntag.Protected = false;
            this.ucSonntag.Size = new System.Drawing.Size(320, 204);
            this.ucSonntag.TabIndex = 1003;
            // 
            // ucSamstag
            // 
            this.ucSamstag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucSamstag.Caption = "Samstag";
            this.ucSamstag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucSamstag.Location = new System.Drawing.Point(328, 48);
            this.ucSamstag.Name = "ucSamstag";
            this.ucSamstag.Protected = false;
            this.ucSamstag.Size = new System.Drawing.Size(320, 204);
            this.ucSamstag.TabIndex = 1002;
            // 
            // ucWochentag
            // 
            this.ucWochentag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucWochentag.Caption = "Wochentag";
            this.ucWochentag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucWochentag.Location = new System.Drawing.Point(2, 48);
            this.ucWochentag.Name = "ucWochentag";
            this.ucWochentag.Protected = false;
            this.ucWochentag.Size = new System.Drawing.Size(320, 204);
            this.ucWochentag.TabIndex = 1001;
            // 
            // LeitstandEFZeitmodellDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(651, 501);
            this.Controls.Add(this.buBearbeiten);
            this.Controls.Add(this.buLöschen);
            this.Controls.Add(this.buNeu);
            this.Controls.Add(this.lbBezeichnung);
            this.Controls.Add(this.tbBezeichnung);
            this.Controls.Add(this.ucFeiertag);
            this.Controls.Add(this.ucSonntag);
            this.Controls.Add(this.ucSamstag);
            this.Controls.Add(this.ucWochentag);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LeitstandEFZeitmodellDialog";
            this.Text = "Zeitmodell bearbeiten";
            this.Controls.SetChildIndex(this.ucWochentag, 0);
            this.Controls.SetChildIndex(this.ucSamstag, 0);
            this.Controls.SetChildIndex(this.ucSonntag, 0);
            this.Controls.SetChildIndex(this.ucFeiertag, 0);
            this.Controls.SetChildIndex(this.tbBezeichnung, 0);
            this.Controls.SetChildIndex(this.lbBezeichnung, 0);
            this.Controls.SetChildIndex(this.buNeu, 0);
            this.Controls.SetChildIndex(this.buLöschen, 0);
            this.Controls.SetChildIndex(this.buBearbeiten, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	
		#region Funktionen

        /// <summary>
        /// Aktualisiert die Schaltzustände der Buttons (Neu, Bearbeiten, Löschen)
        /// </summary>
        public void UpdateButtons()
        {
            // With no target panel, for example after the pointer enters the label field, New,
            // Edit and Delete all stay disabled.
            if (this.ucSelected == null)
            {
                buNeu.Enabled = false;
                buBearbeiten.Enabled = false;
                buLöschen.Enabled = false;
            }
            else
            {
                buNeu.Enabled = ucSelected.NeuEnabled;
                buBearbeiten.Enabled = ucSelected.BearbeitenEnabled;
                buLöschen.Enabled = ucSelected.LöschenEnabled;
            }
        }

        /// <summary>
        /// Setzt das aktuelle Panel.
        /// </summary>
        /// <param name="panel">aktuelles Panel</param>
        public void Select(LeitstandEFZeitmodellPanel panel)
        {
            this.ucSelected = panel;

            this.UpdateButtons();
        }
		#endregion
		
		#region Events
		/// <summary>
		/// Moving the pointer over the label field clears the target panel, which disables the
		/// toolbar.
		/// </summary>
		private void tbBezeichnung_MouseEnter(object sender, EventArgs e)
		{
			this.Select(null);
		}

		/// <summary>
		/// Each toolbar click is passed to the target panel and ignored when none is set.
		/// </summary>
		private void buNeu_Click(object sender, EventArgs e)
		{
            if (this.ucSelected != null)
            {
                ucSelected.Neu();
            }
		}

		private void buBearbeiten_Click(object sender, EventArgs e)
		{
            if (this.ucSelected != null)
            {
                ucSelected.Bearbeiten();
            }
		}

		private void buLöschen_Click(object sender, EventArgs e)
		{
            if (this.ucSelected != null)
            {
                ucSelected.Löschen();
            }
		}

		#endregion
			
	}
}
