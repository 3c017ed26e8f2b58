/*
 * Shows a building depreciation step's number, rate and duration in a dialog and saves them to the
 * step when the dialog closes with OK. The constructor that takes a step fills the fields and then
 * calls Bearbeiten, which enables editing and asks an existing step to enter edit mode. On
 * closing, OnClosing handles OK by running Speichern: it validates the group box, copies the three
 * values into the step and saves it. If saving fails, the close is cancelled. Otherwise an
 * existing step leaves edit mode again.
 */
using System.Windows.Forms;
using System;
using System.ComponentModel;


using WindowsControlLibrary;

namespace AnlagenBuchhaltung.AbuEinrichtung
{
	/// <summary>
	/// Dialogfenster zum Anlegen und Bearbeiten einer GebäudeAfaStufe.
	/// </summary>
	public class GebäudeAfaStufeForm : WindowsControlLibrary.FenvitoBaseDialog
	{
		private WindowsControlLibrary.FenvitoLabel laNrStufe;
		private System.Windows.Forms.GroupBox gbStufe;
		private WindowsControlLibrary.FenvitoButton buOk;
		private WindowsControlLibrary.FenvitoButton buAbbrechen;
		private WindowsControlLibrary.IntegerTextBox tbNrStufe;
		private WindowsControlLibrary.FenvitoLabel laAfaProzent;
		private WindowsControlLibrary.FenvitoLabel laDauer;
		private WindowsControlLibrary.IntegerTextBox tbDauer;
		private WindowsControlLibrary.FenvitoLabel laJahre;
		private WindowsControlLibrary.DecimalTextBox tbAfaSatz;
		private System.ComponentModel.Container components = null;

		// Aktuelle Gebäude-Afa-Stufe, die angezeigt oder bearbeitet wird.
		private GebäudeAfaStufe aktGebäudeAfaStufe;
		DB_Connection dbConn;

		/// <summary>
		/// Erstellung der GebäudeAfaStufeForm.
		/// </summary>
		public GebäudeAfaStufeForm()
		{
			// This constructor leaves the step null, so MaskenLaden fills nothing and
			// AktGebäudeAfaStufe returns null.
			InitializeComponent();
		}
		/// <summary>
		/// Erstellung und Anzeige des GebäudeAfaStufe-Dialogs.
		/// Mit dem gebäudeAfaStufe-Objekt wird die aktuelle Gebäude-Afa-Stufe gestetzt, 
		/// die angezeigt und bearbeitet werden soll.
		/// </summary>
		public GebäudeAfaStufeForm(GebäudeAfaStufe gebäudeAfaStufe)
		{
			InitializeComponent();
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			aktGebäudeAfaStufe = gebäudeAfaStufe;

			// The fields are filled before Bearbeiten, so a new step, which skips QueryEditmode,
			// still shows its values.
			MaskenLaden();
			Bearbeiten();
		}
		/// <summary>
		/// Rückgabe der Gebäudeabschreibungsstufe, die im Eingabedialog angezeigt wird.
		/// </summary>
		public GebäudeAfaStufe AktGebäudeAfaStufe
		{
			get { return aktGebäudeAfaStufe; }
		}
		/// <summary>
		/// Clean up any resources being used.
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
		/// <summary>
		/// Mit dieser Methode werden die Eingabefelder des Formulars mit den Daten der 
		/// aktuellen Gebäudeabschreibungsstufe initialisiert.
		/// </summary>
		public void MaskenLaden()
		{
			if(aktGebäudeAfaStufe!=null)
			{
				tbDauer.Value=aktGebäudeAfaStufe.Dauer;
				tbNrStufe.Value=aktGebäudeAfaStufe.Nr;
				tbAfaSatz.Value=aktGebäudeAfaStufe.AfaProzent;
				tbNrStufe.Focus();
			}
		}
		/// <summary>
		/// Methode zur Bearbeitung einer Gebäudeabschreibungsstufe.
		/// </summary>
		public void Bearbeiten()
		{
			// Controlfocus setzen
			tbNrStufe.Focus();
			// Textbox aktivieren
			this.Editiermodus(true);
			// New steps skip QueryEditmode. For an existing step the fields are reloaded only when
			// QueryEditmode returns true.
			if (!aktGebäudeAfaStufe.IsNew)
			{
				if (aktGebäudeAfaStufe.QueryEditmode())
				{
					MaskenLaden();
				}
			}

		}
		/// <summary>
		/// Abspeichern der Daten in der Database.
		/// </summary>
		/// <returns></returns>
		protected bool Speichern()
		{
			if (aktGebäudeAfaStufe==null)
			{
				return false;
			}
			// Validation runs before any value is copied, so invalid input leaves the step
			// unchanged.
			if (!FenvitoDialogHelper.ValidateAllControls(gbStufe))
			{
				return false;
			}
			try
			{
				aktGebäudeAfaStufe.AfaProzent = tbAfaSatz.Value;
				aktGebäudeAfaStufe.Dauer = tbDauer.Value;
				aktGebäudeAfaStufe.Nr = tbNrStufe.Value;
				
				// Save runs only after all three values are assigned, so it sees the complete
				// input.
				aktGebäudeAfaStufe.Save();
				
			}
			catch (ApplicationException appException)
			{
				// Only ApplicationException is caught. It is reported and turned into false, which
				// keeps the dialog open. Other exceptions propagate.
				FenvitoEvents.Notification(appException);
				return false;
			}	
			return true;
		}	

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.laNrStufe = new WindowsControlLibrary.FenvitoLabel();
			this.gbStufe = new System.Windows.Forms.GroupBox();
			this.laJahre = new WindowsControlLibrary.FenvitoLabel();
			this.tbDauer = new WindowsControlLibrary.IntegerTextBox();
			this.tbAfaSatz = new WindowsControlLibrary.DecimalTextBox();
			this.laDauer = new WindowsControlLibrary.FenvitoLabel();
			this.laAfaProzent = new WindowsControlLibrary.FenvitoLabel();
			this.tbNrStufe = new WindowsControlLibrary.IntegerTextBox();
			this.buOk = new WindowsControlLibrary.FenvitoButton();
			this.buAbbrechen = new WindowsControlLibrary.FenvitoButton();
			this.gbStufe.SuspendLayout();
			this.SuspendLayout();
			// 
			// laNrStufe
			// 
			this.laNrStufe.Location = new System.Drawing.Point(10, 26);
			this.laNrStufe.Name = "laNrStufe";
			this.laNrStufe.Size = new System.Drawing.Size(86, 17);
			this.laNrStufe.TabIndex = 0;
			this.laNrStufe.Text = "Nr. der Stufe";
			// 
			// gbStufe
			// 
			this.gbStufe.Controls.Add(this.laJahre);
			this.gbStufe.Controls.Add(this.tbDauer);
			this.gbStufe.Controls.Add(this.tbAfaSatz);
			this.gbStufe.Controls.Add(this.laDauer);
			this.gbStufe.Controls.Add(this.laAfaProzent);
			this.gbStufe.Controls.Add(this.tbNrStufe);
			this.gbStufe.Controls.Add(this.laNrStufe);
			this.gbStufe.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbStufe.Location = new System.Drawing.Point(0, 0);
			this.gbStufe.Name = "gbStufe";
			this.gbStufe.Size = new System.Drawing.Size(350, 146);
			this.gbStufe.TabIndex = 1;
			this.gbStufe.TabStop = false;
			this.gbStufe.Text = "Stufe der Gebäudeabschreibung";
			// 
			// laJahre
			// 
			this.laJahre.Location = new System.Drawing.Point(269, 95);
			this.laJahre.Name = "laJahre";
			this.laJahre.Size = new System.Drawing.Size(38, 17);
			this.laJahre.TabIndex = 6;
			this.laJahre.Text = "Jahre";
			// 
			// tbDauer
			// 
			this.tbDauer.BackColor = System.Drawing.SystemColors.Window;
			this.tbDauer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDauer.Format = null;
			this.tbDauer.Location = new System.Drawing.Point(163, 95);
			this.tbDauer.MaxLength = 11;
			this.tbDauer.MaxValue = 2147483647;
			this.tbDauer.MinValue = -2147483647;
			this.tbDauer.Name = "tbDauer";
			this.tbDauer.Protected = false;
			this.tbDauer.Size = new System.Drawing.Size(96, 21);
			this.tbDauer.TabForwardHandling = true;
			this.tbDauer.TabIndex = 5;
			this.tbDauer.Text = "0";
			this.tbDauer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// tbAfaSatz
			// 
			this.tbAfaSatz.BackColor = System.Drawing.SystemColors.Window;
			this.tbAfaSatz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAfaSatz.Format = "n2";
			this.tbAfaSatz.Location = new System.Drawing.Point(163, 60);
			this.tbAfaSatz.MaxLength = 19;
			this.tbAfaSatz.MaxValue = new decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 65536});
			this.tbAfaSatz.MinValue = new decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 -2147418112});
			this.tbAfaSatz.Name = "tbAfaSatz";
			this.tbAfaSatz.Protected = false;
			this.tbAfaSatz.Size = new System.Drawing.Size(96, 21);
			this.tbAfaSatz.TabForwardHandling = true;
			this.tbAfaSatz.TabIndex = 4;
			this.tbAfaSatz.Text = "0,00";
			this.tbAfaSatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbAfaSatz.Value = new decimal(new int[] {
															 0,
															 0,
															 0,
															 0});
			// 
			// laDauer
			// 
			this.laDauer.Location = new System.Drawing.Point(10, 95);
			this.laDauer.Name = "laDauer";
			this.laDauer.Size = new System.Drawing.Size(96, 17);
			this.laDauer.TabIndex = 3;
			this.laDauer.Text = "Dauer";
			// 
			// laAfaProzent
			// 
			this.laAfaProzent.Location = new System.Drawing.Point(10, 60);
			this.laAfaProzent.Name = "laAfaProzent";
			this.laAfaProzent.Size = new System.Drawing.Size(124, 18);
			this.laAfaProzent.TabIndex = 2;
			this.laAfaProzent.Text = "Abschreibungssatz";
			// 
			// tbNrStufe
			// 
			this.tbNrStufe.BackColor = System.Drawing.SystemColors.Window;
			this.tbNrStufe.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNrStufe.Format = null;
			this.tbNrStufe.Location = new System.Drawing.Point(163, 26);
			this.tbNrStufe.MaxLength = 11;
			this.tbNrStufe.MaxValue = 2147483647;
			this.tbNrStufe.MinValue = -2147483647;
			this.tbNrStufe.Name = "tbNrStufe";
			this.tbNrStufe.Protected = false;
			this.tbNrStufe.Size = new System.Drawing.Size(96, 21);
			this.tbNrStufe.TabForwardHandling = true;
			this.tbNrStufe.TabIndex = 1;
			this.tbNrStufe.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// buOk
			// 
			this.buOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOk.Location = new System.Drawing.Point(144, 155);
			this.buOk.Name = "buOk";
			this.buOk.Protected = false;
			this.buOk.Size = new System.Drawing.Size(90, 25);
			this.buOk.TabIndex = 2;
			this.buOk.Text = "Ok";
			this.buOk.Click += new System.EventHandler(this.buOk_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(250, 155);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Protected = false;
			this.buAbbrechen.Size = new System.Drawing.Size(90, 25);
			this.buAbbrechen.TabIndex = 3;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// GebäudeAfaStufeForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(350, 186);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOk);
			this.Controls.Add(this.gbStufe);
			this.Name = "GebäudeAfaStufeForm";
			this.Text = "Gebäudeabschreibungs-Stufe";
			this.gbStufe.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// buOk_Click.
		/// Aktion bei Klicken des OK-Buttons.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buOk_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal form closes it, which leads to OnClosing, where the
			// actual saving happens.
			this.DialogResult = DialogResult.OK;
		}
		/// <summary>
		/// buAbbrechen_Click.
		/// Aktion bei klicken des Abbrechen Buttons.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			// Closing with Cancel skips Speichern in OnClosing, but an existing step still leaves
			// edit mode there.
			this.Close();
		}
		/// <summary>
		/// OnClosing.
		/// Aktion beim Schließen der GebäudeAfaStufeForm.
		/// Falls die GebäudeAfaStufe nicht gültig ist wird abgebrochen.
		/// Falls die GebäudeAfaStufe noch im Editmode ist, wird diese zurück gesetzt.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);

			// Saving happens here rather than in the button handler, so every close with OK goes
			// through validation and Save.
			if (this.DialogResult == DialogResult.OK)
			{
				if (!Speichern())
				{
					this.DialogResult = DialogResult.Cancel;
					// Cancelling the close keeps the dialog open for correction. The early return
					// keeps the step in edit mode.
					e.Cancel = true;
					return;
				}
			}
			// Only existing steps entered edit mode in Bearbeiten, so only they leave it here.
			if (aktGebäudeAfaStufe != null && !aktGebäudeAfaStufe.IsNew)
			{
				aktGebäudeAfaStufe.LeaveEditmode();
			}
		}
	}
}
