/*
 * Edits one Angehöriger record in a dialog. The constructor builds the controls, binds the address
 * field and the status list to the record's user and database connection, and copies the record's
 * values into the controls. Pressing OK sets DialogResult to OK and closes. The closing override
 * then validates all controls and cancels the close if any fail; otherwise it writes the control
 * values back to the record and saves it. With any other result the dialog closes without writing
 * back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PersonalModul
{
	/// <summary>
	/// Zusammenfassung für Angehöriger.
	/// </summary>
	public class AngehörigeDialog : FenvitoBaseDialog
	{
		#region Variablen

		/// <summary>
		/// The record being edited; MaskenLaden reads from it, and OnClosing writes to it and saves
		/// it.
		/// </summary>
		private Angehöriger angehöriger;
		private System.Windows.Forms.GroupBox AngehörigeGroupBox;
		private FenvitoLabel label1;
		private EditableComboBox cobStatus;
        private FenvitoLabel label3;
		private FenvitoTextBox tbNachname;
		private FenvitoTextBox tbVorname;
		private AnschriftsFeld anschriftsFeld;
        private FenvitoLabel label5;
		private FenvitoTextBox tbTelefon;
        private FenvitoLabel label6;
		private FenvitoDatePicker ucdateGeburtstag;
        private FenvitoLabel label7;
        private FenvitoLabel label8;
        private FenvitoTextBox tbEmail;
		private FenvitoTextBox tbAnmerkungen;
		private FenvitoLabel label2;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Methoden



		#region Konstruktor, Destruktor

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.AngehörigeGroupBox = new System.Windows.Forms.GroupBox();
			this.tbAnmerkungen = new WindowsControlLibrary.FenvitoTextBox();
			this.tbEmail = new WindowsControlLibrary.FenvitoTextBox();
			this.tbTelefon = new WindowsControlLibrary.FenvitoTextBox();
			this.tbVorname = new WindowsControlLibrary.FenvitoTextBox();
			this.tbNachname = new WindowsControlLibrary.FenvitoTextBox();
			this.cobStatus = new WindowsControlLibrary.EditableComboBox();
			this.anschriftsFeld = new WindowsControlLibrary.AnschriftsFeld();
			this.ucdateGeburtstag = new WindowsControlLibrary.FenvitoDatePicker();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.AngehörigeGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// AngehörigeGroupBox
			// 
			this.AngehörigeGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.tbAnmerkungen,
																							 this.tbEmail,
																							 this.tbTelefon,
																							 this.tbVorname,
																							 this.tbNachname,
																							 this.cobStatus,
																							 this.anschriftsFeld,
																							 this.ucdateGeburtstag,
																							 this.label8,
																							 this.label7,
																							 this.label6,
																							 this.label5,
																							 this.label3,
																							 this.label2,
																							 this.label1});
			this.AngehörigeGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.AngehörigeGroupBox.Location = new System.Drawing.Point(0, 0);
			this.AngehörigeGroupBox.Name = "AngehörigeGroupBox";
			this.AngehörigeGroupBox.Size = new System.Drawing.Size(538, 362);
			this.AngehörigeGroupBox.TabIndex = 0;
			this.AngehörigeGroupBox.TabStop = false;
			this.AngehörigeGroupBox.Text = "Angehörige";
			// 
			// tbAnmerkungen
			// 
			this.tbAnmerkungen.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnmerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnmerkungen.Location = new System.Drawing.Point(96, 232);
			this.tbAnmerkungen.Multiline = true;
			this.tbAnmerkungen.Name = "tbAnmerkungen";
			this.tbAnmerkungen.Protected = false;
			this.tbAnmerkungen.Size = new System.Drawing.Size(432, 120);
			this.tbAnmerkungen.TabForwardHandling = true;
			this.tbAnmerkungen.TabIndex = 8;
			this.tbAnmerkungen.Text = "";
			// 
			// tbEmail
			// 
			this.tbEmail.BackColor = System.Drawing.SystemColors.Window;
			this.tbEmail.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEmail.Location = new System.Drawing.Point(376, 192);
			this.tbEmail.Name = "tbEmail";
			this.tbEmail.Protected = false;
			this.tbEmail.Size = new System.Drawing.Size(152, 21);
			this.tbEmail.TabForwardHandling = true;
			this.tbEmail.TabIndex = 6;
			this.tbEmail.Text = "";
			// 
			// tbTelefon
			// 
			this.tbTelefon.BackColor = System.Drawing.SystemColors.Window;
			this.tbTelefon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTelefon.Location = new System.Drawing.Point(96, 198);
			this.tbTelefon.Name = "tbTelefon";
			this.tbTelefon.Protected = false;
			this.tbTelefon.Size = new System.Drawing.Size(184, 21);
			this.tbTelefon.TabForwardHandling = true;
			this.tbTelefon.TabIndex = 5;
			this.tbTelefon.Text = "";
			// 
			// tbVorname
			// 
			this.tbVorname.BackColor = System.Drawing.SystemColors.Window;
			this.tbVorname.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVorname.Location = new System.Drawing.Point(376, 24);
			this.tbVorname.Name = "tbVorname";
			this.tbVorname.Protected = false;
			this.tbVorname.Size = new System.Drawing.Size(152, 21);
			this.tbVorname.TabForwardHandling = true;
			this.tbVorname.TabIndex = 1;
			this.tbVorname.Text = "";
			// 
			// tbNachname
			// 
			this.tbNachname.BackColor = System.Drawing.SystemColors.Window;
			this.tbNachname.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNachname.Location = new System.Drawing.Point(96, 24);
			this.tbNachname.Name = "tbNachname";
			this.tbNachname.Protected = false;
			this.tbNachname.Size = new System.Drawing.Size(200, 21);
			this.tbNachname.TabForwardHandling = true;
			this.tbNachname.TabIndex = 0;
			this.tbNachname.Text = "";
			// 
			// cobStatus
			// 
			this.cobStatus.BackColor = System.Drawing.SystemColors.Window;
			this.cobStatus.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobStatus.FragenObHinzufügen = true;
			this.cobStatus.HinzufügenOhneFrage = false;
			this.cobStatus.Location = new System.Drawing.Point(376, 56);
			this.cobStatus.Name = "cobStatus";
			this.cobStatus.Protected = false;
			this.cobStatus.Size = new System.Drawing.Size(152, 23);
			this.cobStatus.Sorted = true;
			this.cobStatus.TabIndex = 3;
			// 
			// anschriftsFeld
			// 
			this.anschriftsFeld.Anschrift = null;
			this.anschriftsFeld.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.anschriftsFeld.Location = new System.Drawing.Point(8, 88);
			this.anschriftsFeld.Name = "anschriftsFeld";
			this.anschriftsFeld.Protected = false;
			this.anschriftsFeld.Size = new System.Drawing.Size(520, 103);
			this.anschriftsFeld.TabIndex = 4;
			this.anschriftsFeld.User = null;
			// 
			// ucdateGeburtstag
			// 
			this.ucdateGeburtstag.AllowEmpty = true;
			this.ucdateGeburtstag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucdateGeburtstag.Location = new System.Drawing.Point(96, 56);
			this.ucdateGeburtstag.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucdateGeburtstag.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.ucdateGeburtstag.Name = "ucdateGeburtstag";
			this.ucdateGeburtstag.Protected = false;
			this.ucdateGeburtstag.Size = new System.Drawing.Size(88, 26);
			this.ucdateGeburtstag.TabIndex = 2;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 233);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(86, 17);
			this.label8.TabIndex = 7;
			this.label8.Text = "Anmerkungen";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(296, 200);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(48, 17);
			this.label7.TabIndex = 6;
			this.label7.Text = "E-Mail";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(70, 17);
			this.label6.TabIndex = 1;
			this.label6.Text = "Geburtstag";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 198);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(57, 17);
			this.label5.TabIndex = 5;
			this.label5.Text = "Telefon";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(312, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 18);
			this.label3.TabIndex = 3;
			this.label3.Text = "Vorname";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(76, 18);
			this.label2.TabIndex = 2;
			this.label2.Text = "Nachname";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(312, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(57, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "Status";
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(360, 368);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(80, 24);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(448, 368);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// AngehörigeDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(538, 402);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buAbbrechen,
																		  this.buOK,
																		  this.AngehörigeGroupBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "AngehörigeDialog";
			this.Text = "Angehörige";
			this.AngehörigeGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Bereinigung der verwendeten Ressourcen.
		/// </summary>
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

		public AngehörigeDialog( Angehöriger angehöriger )
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			this.angehöriger = angehöriger;

			anschriftsFeld.User = angehöriger.user;
			// Runs before MaskenLaden, so the status list is filled before the stored status text
			// is assigned to it.
			cobStatus.SetContent( "Angehoerstatus", angehöriger.dbConn, "Angehoerstatus", "AngehoerStatusID", "aStatus"  );
			MaskenLaden();
		}
		#endregion

		#region virtuelle Methoden
		/// <summary>
		/// Copies the record's values into the controls; the address field is handed the record's
		/// anschrift object itself.
		/// </summary>
		private void MaskenLaden()
		{
			tbNachname.Text = angehöriger.Nachname;
			tbVorname.Text = angehöriger.Vorname;
            anschriftsFeld.Anschrift = angehöriger.anschrift;
			tbTelefon.Text = angehöriger.Telefon;
			tbEmail.Text = angehöriger.Email;
			tbAnmerkungen.Text = angehöriger.Anmerkungen;
			cobStatus.Text = angehöriger.Status;
			tbTelefon.Text = angehöriger.Telefon;
			ucdateGeburtstag.FenvitoValue = angehöriger.Geburtstag;
		}
		#endregion

		//
		// private event handling methods
		//
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);

			// Only an OK result saves. If validation fails, setting e.Cancel keeps the dialog open
			// so the input can be corrected.
			if (this.DialogResult == DialogResult.OK)
			{
				if (!ValidateAllControls(this))
				{
					e.Cancel = true;
					return;
				}

				angehöriger.Status = cobStatus.Text; 
				angehöriger.Nachname = tbNachname.Text;
				angehöriger.Vorname = tbVorname.Text;
				angehöriger.Telefon = tbTelefon.Text;
				angehöriger.Email = tbEmail.Text;
				angehöriger.Anmerkungen = tbAnmerkungen.Text;
				angehöriger.Geburtstag = ucdateGeburtstag.FenvitoValue;						

				// Save runs only after every edited field has been copied back, so the new values
				// are what gets stored.
				angehöriger.Save( ); 
			}
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult before Close is what makes OnClosing take the validate-and-save
			// path.
			DialogResult = DialogResult.OK;
			Close( );
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close( );
		}
	}
}
