/*
 * Lets the user edit the code, description and value of one DatevStammdaten record passed in by
 * the caller. The constructor copies the record into the three text boxes and puts the dialog into
 * edit mode. OK runs Speichern, which checks the controls, writes the boxes into the record,
 * checks mandatory fields and field lengths, asks the user when lengths are exceeded, and saves;
 * every failed path puts back the earlier values. The dialog closes with DialogResult.OK only
 * after a successful save.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace DatevModul
{
	public class StammdatenEditFormular : FenvitoBaseDialog
	{
		private FenvitoLabel label5;
		private System.ComponentModel.Container components = null;

		private FenvitoLabel label2;
		private FenvitoLabel label3;
		private Button buOK;
		private Button buAbbrechen;
		private GroupBox gbDatensatz;
		private FenvitoLabel label12;
		private LongIntTextBox tbKennzeichen;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoTextBox tbWert;

		private DatevStammdaten stamm;
		private DB_Connection dbConn;
		private Benutzerverwaltung.User user;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="user">Benutzerkontext mit allen Berechtigungen</param>
		/// <param name="stamm">anzuzeigender Datensatz</param>
		public StammdatenEditFormular(Benutzerverwaltung.User user, ref DatevStammdaten stamm)
		{
			InitializeComponent();

			this.user=user;
			dbConn=user.Datenbankverbindung;

			this.stamm=stamm;
			MaskenLaden();

			this.Editiermodus(true);
		}

		#region Disposing der Komponenten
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
		#endregion

		private void MaskenLaden()
		{
			try
			{
				this.tbKennzeichen.Text = this.stamm.Kennzeichen.ToString();
				this.tbBezeichnung.Text= this.stamm.KennzeichenBezeichnung;
				this.tbWert.Text=this.stamm.Wert;
			}
		
			catch (ApplicationException)
			{
				// Only ApplicationException is caught here; any other exception leaves the
				// constructor.
				FenvitoEvents.Notification(Sprachtools.Translate("Fehler beim Laden des Datensatzes aufgetreten!"));
			}

		}

		private bool Speichern()
		{
			// With no record there is nothing to save, so OK closes the dialog as if it had
			// succeeded.
			if(this.stamm==null) return true;

			// The values are taken before anything is written, so the restore lines below can undo
			// the changes on each failing path.
			var altKennzeichen=this.stamm.Kennzeichen;
			var altBezeichnung=this.stamm.KennzeichenBezeichnung;
			var altWert=this.stamm.Wert;

			try
			{
				if (!FenvitoDialogHelper.ValidateAllControls(this.gbDatensatz))
				{
					// Datensatz ist nicht gültig. Die UI sollte eine entsprechende Meldung angezeigt haben
					return false;
				}

				// The values are written into the caller's record before the checks. If a check
				// fails or the user declines, the previous values are put back.
				this.stamm.Kennzeichen=this.tbKennzeichen.Value;
				this.stamm.KennzeichenBezeichnung=this.tbBezeichnung.Text;
				this.stamm.Wert=this.tbWert.Text;

				
				// Werden alle Pflichtfelder ausgefüllt?
				if(DatevStammdaten.PflichtFelderPrüfen(this.stamm)==false)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Es sind nicht alle benötigten Felder richtig ausgefüllt!"));
					this.tbKennzeichen.Focus();
					this.stamm.Kennzeichen=altKennzeichen; this.stamm.KennzeichenBezeichnung=altBezeichnung; this.stamm.Wert=altWert;
					return false;
				}

				// Passen die Textboxlängen?
				string strMeldung=DatevStammdaten.FelderLängenPrüfen(this.stamm); 
				// An empty message means every length fits and the record is saved at once;
				// otherwise it is saved only when the user answers Yes, and No falls through to
				// the restore.
				if(strMeldung=="" || (strMeldung!="" && MessageBox.Show(strMeldung,Sprachtools.Translate("Speichern"),MessageBoxButtons.YesNo)==DialogResult.Yes))
				{
					stamm.Save();
					return true;
				}
				this.stamm.Kennzeichen=altKennzeichen; this.stamm.KennzeichenBezeichnung=altBezeichnung; this.stamm.Wert=altWert;
				return false;

			}
			catch (Exception ex)
			{
				// Errors from the checks or from Save land here; the message is shown, the earlier
				// values are restored and the form stays open.
				MessageBox.Show(ex.Message,Sprachtools.Translate("Achtung!"), 
					MessageBoxButtons.OK,MessageBoxIcon.Warning);
				this.stamm.Kennzeichen=altKennzeichen; this.stamm.KennzeichenBezeichnung=altBezeichnung; this.stamm.Wert=altWert;
				return false;
			}

		}


		private void buOK_Click(object sender, EventArgs e)
		{
			if(this.Speichern())
			{
				this.DialogResult=DialogResult.OK;
				this.Close();
			}
		}

		private void buAbbrechen_Click(object sender, EventArgs e)
		{
			// Closes without saving; the designer sets this button's DialogResult to Cancel.
			this.Close();
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StammdatenEditFormular));
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.gbDatensatz = new System.Windows.Forms.GroupBox();
			this.tbWert = new WindowsControlLibrary.FenvitoTextBox();
			this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
			this.tbKennzeichen = new WindowsControlLibrary.LongIntTextBox();
			this.label12 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.gbDatensatz.SuspendLayout();
			this.SuspendLayout();
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 82);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(55, 21);
			this.label5.TabIndex = 77;
			this.label5.Text = "Wert";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.Location = new System.Drawing.Point(315, 122);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(76, 24);
			this.buOK.TabIndex = 0;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(395, 122);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(76, 24);
			this.buAbbrechen.TabIndex = 1;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// gbDatensatz
			// 
			this.gbDatensatz.Controls.Add(this.tbWert);
			this.gbDatensatz.Controls.Add(this.tbBezeichnung);
			this.gbDatensatz.Controls.Add(this.tbKennzeichen);
			this.gbDatensatz.Controls.Add(this.label3);
			this.gbDatensatz.Controls.Add(this.label2);
			this.gbDatensatz.Controls.Add(this.label5);
			this.gbDatensatz.ForeColor = System.Drawing.Color.Black;
			this.gbDatensatz.Location = new System.Drawing.Point(4, 0);
			this.gbDatensatz.Name = "gbDatensatz";
			this.gbDatensatz.Size = new System.Drawing.Size(468, 116);
			this.gbDatensatz.TabIndex = 0;
			this.gbDatensatz.TabStop = false;
			this.gbDatensatz.Text = " Stamm - Datensatz";
			// 
			// tbWert
			// 
			this.tbWert.BackColor = System.Drawing.SystemColors.Window;
			this.tbWert.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbWert.Location = new System.Drawing.Point(96, 82);
			this.tbWert.Name = "tbWert";
			this.tbWert.Size = new System.Drawing.Size(360, 21);
			this.tbWert.TabIndex = 2;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(96, 50);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(360, 21);
			this.tbBezeichnung.TabIndex = 1;
			// 
			// tbKennzeichen
			// 
			this.tbKennzeichen.BackColor = System.Drawing.SystemColors.Window;
			this.tbKennzeichen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKennzeichen.Format = null;
			this.tbKennzeichen.Location = new System.Drawing.Point(96, 18);
			this.tbKennzeichen.MaxLength = 19;
			this.tbKennzeichen.MinValue = ((long)(0));
			this.tbKennzeichen.Name = "tbKennzeichen";
			this.tbKennzeichen.Size = new System.Drawing.Size(100, 21);
			this.tbKennzeichen.TabIndex = 0;
			this.tbKennzeichen.Text = "0";
			this.tbKennzeichen.Value = ((long)(0));
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 16);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(28, 20);
			this.label12.TabIndex = 114;
			this.label12.Text = "WG";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 50);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 20);
			this.label3.TabIndex = 114;
			this.label3.Text = "Bezeichnung";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 18);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(83, 21);
			this.label2.TabIndex = 113;
			this.label2.Text = "Kennzeichen";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// StammdatenEditFormular
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(476, 161);
			this.Controls.Add(this.gbDatensatz);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.buAbbrechen);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "StammdatenEditFormular";
			this.Text = "DATEV - Stammdaten";
			this.gbDatensatz.ResumeLayout(false);
			this.gbDatensatz.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}

}
