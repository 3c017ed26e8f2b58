/*
 * Dialog for editing one Projektstunde: the constructor copies the employee name, remarks, date
 * and hours into the controls, and closing with OK copies them back and saves. If saving throws,
 * closing is cancelled and the error is shown, so the user can correct the entries while the
 * dialog stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Fenvito.Personen;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace ProjektModul.Ressourcen {
	/// <summary>
	/// Zugriff auf ein Formular zum Anlegen bzw. bearbeiten einer Stunde.
	/// </summary>
	public class StundenHinzufügenDialog : FenvitoDialog {
		/// <summary>
		/// Die Member für Zugriff auf die Controls im Formular.
		/// </summary>
		private Projektstunde stunde;
		private GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoTextBox tbBemerkungen;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.DecimalTextBox tbStunden;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoDatePicker dateDatum;
		/// <summary>
		/// Shown read-only; the employee cannot be changed here and is not written back on closing.
		/// </summary>
		private WindowsControlLibrary.FenvitoTextBox tbMitarbeiter;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Konstruktor, um den Dialog aufzurufen.
		/// </summary>
		/// <param name="stunde">Der Stundeneintrag der bearbeitet werden soll.</param>
		public StundenHinzufügenDialog(Projektstunde stunde) {
			
			// Controls are created here, so it has to run before they are filled from the stunde.
			InitializeComponent();				
			this.stunde = stunde;

			// Stunde -> Controls
			tbMitarbeiter.Text = this.stunde.Ressource.Mitarbeiter.Kontaktdaten.VollName;
			tbBemerkungen.Text = this.stunde.Bemerkungen;
			dateDatum.Value = this.stunde.Datum;
			tbStunden.Value = this.stunde.Stunden;
		}


		/// <summary>
		/// Daten speichern.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e) {
			
			base.OnClosing (e); // DialogResult setzen
			
			// OK gewählt?
			if(DialogResult == DialogResult.OK) {
				try {
					// Controls -> Stunde
					this.stunde.Bemerkungen = this.tbBemerkungen.Text;
					this.stunde.Datum = dateDatum.Value;
					this.stunde.Stunden = tbStunden.Value;
					this.stunde.Save();
				} catch(Exception ex) {
					// Cancelling keeps the dialog open; the fields of stunde already hold the new
					// values even though Save failed.
					e.Cancel = true;
					FenvitoEvents.Notification(ex);
				}
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbMitarbeiter = new WindowsControlLibrary.FenvitoTextBox();
			this.tbBemerkungen = new WindowsControlLibrary.FenvitoTextBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.tbStunden = new WindowsControlLibrary.DecimalTextBox();
			this.dateDatum = new WindowsControlLibrary.FenvitoDatePicker();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbMitarbeiter);
			this.groupBox1.Controls.Add(this.tbBemerkungen);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.tbStunden);
			this.groupBox1.Controls.Add(this.dateDatum);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(394, 271);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// tbMitarbeiter
			// 
			this.tbMitarbeiter.BackColor = System.Drawing.Color.Beige;
			this.tbMitarbeiter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMitarbeiter.Location = new System.Drawing.Point(104, 32);
			this.tbMitarbeiter.Name = "tbMitarbeiter";
			this.tbMitarbeiter.Protected = true;
			this.tbMitarbeiter.ReadOnly = true;
			this.tbMitarbeiter.Size = new System.Drawing.Size(272, 21);
			this.tbMitarbeiter.TabIndex = 1;
			this.tbMitarbeiter.TabStop = false;
			// 
			// tbBemerkungen
			// 
			this.tbBemerkungen.AcceptsReturn = true;
			this.tbBemerkungen.AcceptsTab = true;
			this.tbBemerkungen.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
			this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBemerkungen.Location = new System.Drawing.Point(104, 130);
			this.tbBemerkungen.MaxLength = 65000;
			this.tbBemerkungen.Multiline = true;
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbBemerkungen.Size = new System.Drawing.Size(272, 126);
			this.tbBemerkungen.TabForwardHandling = false;
			this.tbBemerkungen.TabIndex = 7;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 128);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 24);
			this.label4.TabIndex = 6;
			this.label4.Text = "Bemerkungen";
			// 
			// tbStunden
			// 
			this.tbStunden.BackColor = System.Drawing.SystemColors.Window;
			this.tbStunden.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStunden.Location = new System.Drawing.Point(104, 96);
			this.tbStunden.MaxValue = new decimal(new int[] {
																1316134902,
																2328,
																0,
																65536});
			this.tbStunden.MinValue = new decimal(new int[] {
																0,
																0,
																0,
																0});
			this.tbStunden.Name = "tbStunden";
			this.tbStunden.Size = new System.Drawing.Size(88, 21);
			this.tbStunden.TabIndex = 5;
			this.tbStunden.Value = new decimal(new int[] {
															 0,
															 0,
															 0,
															 0});
			// 
			// dateDatum
			// 
			this.dateDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateDatum.Location = new System.Drawing.Point(104, 64);
			this.dateDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateDatum.Name = "dateDatum";
			this.dateDatum.Size = new System.Drawing.Size(88, 24);
			this.dateDatum.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(52, 21);
			this.label3.TabIndex = 4;
			this.label3.Text = "Stunden";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(42, 21);
			this.label2.TabIndex = 2;
			this.label2.Text = "Datum";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Mitarbeiter";
			// 
			// StundenHinzufügenDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(394, 311);
			this.Controls.Add(this.groupBox1);
			this.Name = "StundenHinzufügenDialog";
			this.Text = "Zeiterfassung";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}


}
