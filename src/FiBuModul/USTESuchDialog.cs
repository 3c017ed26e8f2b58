/*
 * Modal dialog for picking one VAT-return position from a UStESuchPanel list for the given return
 * type. Selecting a row whose Tag is set stores its row number, column number and ID and enables
 * OK; activating a row closes the dialog with OK only in that case. Callers read Zeile, Spalte and
 * UStID afterwards.
 */
using System;
using System.Windows.Forms;
using FiBuModul;
using Fenvito.Globalization;
using Benutzerverwaltung;
using WindowsControlLibrary;


namespace FiBuModul
{
	/// <summary>
	/// Zusammenfassung für USTESuchDialog.
	/// </summary>
	public class USTESuchDialog : FenvitoBaseDialog
	{
		private DB_Connection dbConn;
		private Benutzerverwaltung.User user;
		private System.Windows.Forms.Button buOK;
    private System.Windows.Forms.Button buAbbrechen;
		private int UStZeile;
		private int UStSpalte;

		private UStESuchPanel ucUStSuchPanel;

		private System.Windows.Forms.Panel panel1;
		private System.ComponentModel.Container components = null;
		private int _ustID;

		public USTESuchDialog(User user, UStVoranmeldungArt typ)
		{
			this.user=user;
			this.dbConn=user.Datenbankverbindung;
			InitializeComponent();
			this.HandBuchTyp = HandBuchTyp.UStErklaerungPositionen;
			// Annual returns get the declaration title; every other type gets the advance-return
			// title.
			if (typ == UStVoranmeldungArt.Jährliche )
			{
				this.Text = Sprachtools.Translate("Umsatzsteuererklärung - Positionen");
			}
			else
			{
				this.Text = Sprachtools.Translate("Umsatzsteuervoranmeldung - Positionen");
			}
			// The panel needs its database and type before SucheBeginnen runs the search.
			ucUStSuchPanel.DataBase = dbConn;
			ucUStSuchPanel.UStDetailliertListView.ItemActivate += 
				new EventHandler(UStDetailliertListView_ItemActivate);
			ucUStSuchPanel.UStDetailliertListView.SelectedIndexChanged += 
				new EventHandler(UStDetailliertListView_SelectedIndexChanged);
			ucUStSuchPanel.Typ = typ;
			ucUStSuchPanel.SucheBeginnen();
			// OK starts disabled and only a valid selection enables it; its designer DialogResult
			// of OK closes the dialog when clicked.
			this.buOK.Enabled=false;
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void UStDetailliertListView_ItemActivate(object sender, EventArgs e)
		{
			// Activating a row without a valid selection shows a notification instead of closing.
			if (this.buOK.Enabled)
			{
				this.DialogResult= DialogResult.OK;
				this.Close();
			}
			else
			{
				FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Bitte wählen Sie eine Position aus"));
			}
		}

		private void UStDetailliertListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Rows without a Tag count as no selection. Sub-items 2 and 3 are parsed as integers,
			// so non-numeric text throws FormatException.
			if (ucUStSuchPanel.UStDetailliertListView.SelectedItems.Count > 0 &&
				 ucUStSuchPanel.UStDetailliertListView.SelectedItems[0].Tag != null )
			{
				UStZeile = int.Parse(ucUStSuchPanel.UStDetailliertListView.SelectedItems[0].SubItems[2].Text);
				UStSpalte = int.Parse(ucUStSuchPanel.UStDetailliertListView.SelectedItems[0].SubItems[3].Text);
				this._ustID = (int)ucUStSuchPanel.UStDetailliertListView.SelectedItems[0].Tag;
				this.buOK.Enabled=true;	
			}
			else
			{
				// Zeile and Spalte are reset to 0, but the last UStID is kept.
				UStZeile = 0;
				UStSpalte = 0;
				this.buOK.Enabled=false;	
			}
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			// The button's designer DialogResult of Cancel is what callers receive.
			this.Close();		
		}


		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(USTESuchDialog));
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.ucUStSuchPanel = new UStESuchPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Image = (System.Drawing.Image)(resources.GetObject("buOK.Image"));
			this.buOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buOK.Location = new System.Drawing.Point(624, 8);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(88, 26);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(736, 8);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(88, 26);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// ucUStSuchPanel
			// 
			this.ucUStSuchPanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.ucUStSuchPanel.DisplayMax = 5000;
			this.ucUStSuchPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucUStSuchPanel.Location = new System.Drawing.Point(8, 8);
			this.ucUStSuchPanel.Name = "ucUStSuchPanel";
			this.ucUStSuchPanel.ProtectedSperre = true;
			this.ucUStSuchPanel.Size = new System.Drawing.Size(816, 456);
			this.ucUStSuchPanel.TabIndex = 3;
			this.ucUStSuchPanel.Typ = null;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buOK);
			this.panel1.Controls.Add(this.buAbbrechen);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 465);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(832, 40);
			this.panel1.TabIndex = 4;
			// 
			// USTESuchDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(832, 505);
			this.Controls.Add(this.ucUStSuchPanel);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MinimumSize = new System.Drawing.Size(300, 300);
			this.Name = "USTESuchDialog";
			this.Text = "Umsatzsteuer Voranmeldung/Erklärung";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public void Springen()
		{}
		protected override bool ProcessCmdKey (ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			// Returning true marks the ExpandLookup key as handled, so the base form never
			// processes it in this dialog.
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.ExpandLookup))
			{
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		public int Zeile
		{
			get { return UStZeile; }
		}
		public int Spalte
		{
			get { return UStSpalte; }
		}
		public int UStID
		{
			get { return this._ustID; }
		}
	}
}
