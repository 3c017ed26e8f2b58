/*
 * Edits one Ressource in a dialog: the constructor copies its target hours and person into the
 * controls, and closing with OK writes the chosen person and hours back and saves them. Both
 * pickers sit at one position, and the shared radio-button handler shows only the one matching the
 * checked option. If no person is picked the close is cancelled with nothing changed; if saving
 * fails the close is cancelled and the Ressource gets its previous person and hours back.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using WindowsControlLibrary;
using Fenvito.Globalization;
using ProjektModul;

namespace ProjektModul.Ressourcen
{
	/// <summary>
	/// Dialog that edits one Ressource: either an own employee or a temporary worker plus target
	/// hours, written back and saved only when closed with OK.
	/// </summary>
	public class RessourcenDialog : FenvitoDialog
	{
		/// <summary>
		/// The Ressource being edited; OnClosing writes the chosen values into it and calls its
		/// Save.
		/// </summary>
		private Ressource ressource;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox gbRessourcen;
		private WindowsControlLibrary.DecimalTextBox tbSollstunden;
		private WindowsControlLibrary.FenvitoRadioButton raLeiharbeiter;
		private WindowsControlLibrary.FenvitoRadioButton raMitarbeiter;
		private WindowsControlLibrary.FenvitoLabel laSollstunden;
		private PersonalModul.LeiharbeiterPicker ucLeiharbeiter;
		private PersonalModul.PersonalPicker ucPersonal;
		private WindowsControlLibrary.FenvitoLabel laMitarbeiter;

		public RessourcenDialog(Ressource ressource)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			this.ressource = ressource;
			this.tbSollstunden.Value = ressource.SollStunden;
			// Only one radio button is set here; the CheckedChanged handler is then called once
			// directly to show the matching picker. A Mitarbeiter of neither type leaves the
			// designer default, the employee option.
			if (ressource.Mitarbeiter is PersonalModul.Personal)
			{
				// Goes through the PersonalPicker setter, so a record with ID 1 is refused there
				// and the picker keeps its designer value null, showing no selection.
				ucPersonal.Mitarbeiter = ressource.Mitarbeiter as PersonalModul.Personal;
				raMitarbeiter.Checked = true;
			}
			else if (ressource.Mitarbeiter is PersonalModul.Leiharbeiter)
			{
				ucLeiharbeiter.Leiharbeiter = ressource.Mitarbeiter as PersonalModul.Leiharbeiter;
				raLeiharbeiter.Checked = true;
			}
			// Needed because setting raMitarbeiter.Checked to true when the designer already set
			// it raises no CheckedChanged, so the pickers' visibility would otherwise not follow
			// the options.
			raMitarbeiter_CheckedChanged(this, EventArgs.Empty);

		}

		#region Fenvito Entwickler Zeug

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
			// Cancel, or closing without a result, skips validation and saving entirely, so the
			// Ressource stays unchanged.
			if (this.DialogResult == DialogResult.OK)
			{
				// Captured before any assignment so the catch below can put both values back.
				var alterMitarbeiter = ressource.Mitarbeiter;
				decimal alteSollStunden = ressource.SollStunden;
				try
				{
					if (this.raMitarbeiter.Checked)
					{
						if (ucPersonal.Mitarbeiter == null)
						{
							MessageBox.Show(Sprachtools.Translate("Es muss ein Mitarbeiter angegeben werden."),Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
							// Cancelling keeps the dialog open so the user can pick someone
							// instead of losing the input.
							e.Cancel = true;
							return;
						}
						// Assignments happen before Save; a failing Save restores the previous
						// values in the catch below while the dialog stays open.
						ressource.Mitarbeiter = ucPersonal.Mitarbeiter;
					}
					else
					{
						if (ucLeiharbeiter.Leiharbeiter == null)
						{
							MessageBox.Show(Sprachtools.Translate("Es muss ein Leiharbeiter angegeben werden."),Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
							e.Cancel = true;
							return;
						}
						ressource.Mitarbeiter = ucLeiharbeiter.Leiharbeiter;
					}
					// Hours come from the DecimalTextBox, whose designer minimum is 0.
					ressource.SollStunden = this.tbSollstunden.Value;
					ressource.Save();
				}
				catch(Exception ex)
				{
					// Any error from validation or saving keeps the dialog open and is reported
					// instead of thrown.
					e.Cancel = true;
					ressource.Mitarbeiter = alterMitarbeiter;
					ressource.SollStunden = alteSollStunden;
					FenvitoEvents.Notification(ex);
				}
			}
		}

		#endregion

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.gbRessourcen = new System.Windows.Forms.GroupBox();
            this.tbSollstunden = new WindowsControlLibrary.DecimalTextBox();
            this.raLeiharbeiter = new WindowsControlLibrary.FenvitoRadioButton();
            this.raMitarbeiter = new WindowsControlLibrary.FenvitoRadioButton();
            this.laSollstunden = new WindowsControlLibrary.FenvitoLabel();
            this.laMitarbeiter = new WindowsControlLibrary.FenvitoLabel();
            this.ucPersonal = new PersonalModul.PersonalPicker();
            this.ucLeiharbeiter = new PersonalModul.LeiharbeiterPicker();
            this.gbRessourcen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbRessourcen
            // 
            this.gbRessourcen.Controls.Add(this.tbSollstunden);
            this.gbRessourcen.Controls.Add(this.raLeiharbeiter);
            this.gbRessourcen.Controls.Add(this.raMitarbeiter);
            this.gbRessourcen.Controls.Add(this.laSollstunden);
            this.gbRessourcen.Controls.Add(this.laMitarbeiter);
            this.gbRessourcen.Controls.Add(this.ucPersonal);
            this.gbRessourcen.Controls.Add(this.ucLeiharbeiter);
            this.gbRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbRessourcen.Location = new System.Drawing.Point(0, 0);
            this.gbRessourcen.Name = "gbRessourcen";
            this.gbRessourcen.Size = new System.Drawing.Size(441, 127);
            this.gbRessourcen.TabIndex = 0;
            this.gbRessourcen.TabStop = false;
            // 
            // tbSollstunden
            // 
            this.tbSollstunden.BackColor = System.Drawing.SystemColors.Window;
            this.tbSollstunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSollstunden.Location = new System.Drawing.Point(106, 80);
            this.tbSollstunden.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSollstunden.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSollstunden.Name = "tbSollstunden";
            this.tbSollstunden.Size = new System.Drawing.Size(96, 21);
            this.tbSollstunden.TabIndex = 5;
            this.tbSollstunden.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // raLeiharbeiter
            // 
            this.raLeiharbeiter.Location = new System.Drawing.Point(216, 17);
            this.raLeiharbeiter.Name = "raLeiharbeiter";
            this.raLeiharbeiter.Protected = false;
            this.raLeiharbeiter.Size = new System.Drawing.Size(134, 26);
            this.raLeiharbeiter.TabIndex = 1;
            this.raLeiharbeiter.Text = "Fremdpersonal";
            this.raLeiharbeiter.CheckedChanged += new System.EventHandler(this.raMitarbeiter_CheckedChanged);
            // 
            // raMitarbeiter
            // 
            this.raMitarbeiter.Checked = true;
            this.raMitarbeiter.Location = new System.Drawing.Point(106, 17);
            this.raMitarbeiter.Name = "raMitarbeiter";
            this.raMitarbeiter.Protected = false;
            this.raMitarbeiter.Size = new System.Drawing.Size(96, 26);
            this.raMitarbeiter.TabIndex = 0;
            this.raMitarbeiter.TabStop = true;
            this.raMitarbeiter.Text = "Personal";
            this.raMitarbeiter.CheckedChanged += new System.EventHandler(this.raMitarbeiter_CheckedChanged);
            // 
            // laSollstunden
            // 
            this.laSollstunden.Location = new System.Drawing.Point(10, 80);
            this.laSollstunden.Name = "laSollstunden";
            this.laSollstunden.Size = new System.Drawing.Size(94, 25);
            this.laSollstunden.TabIndex = 4;
            this.laSollstunden.Text = "Sollstunden";
            // 
            // laMitarbeiter
            // 
            this.laMitarbeiter.Location = new System.Drawing.Point(10, 48);
            this.laMitarbeiter.Name = "laMitarbeiter";
            this.laMitarbeiter.Size = new System.Drawing.Size(96, 26);
            this.laMitarbeiter.TabIndex = 2;
            this.laMitarbeiter.Text = "Mitarbeiter";
            // 
            // ucPersonal
            // 
            this.ucPersonal.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucPersonal.Location = new System.Drawing.Point(106, 48);
            this.ucPersonal.Mitarbeiter = null;
            this.ucPersonal.Name = "ucPersonal";
            this.ucPersonal.Nummer = "";
            this.ucPersonal.Protected = false;
            this.ucPersonal.Size = new System.Drawing.Size(316, 21);
            this.ucPersonal.TabIndex = 3;
            // 
            // ucLeiharbeiter
            // 
            this.ucLeiharbeiter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucLeiharbeiter.Leiharbeiter = null;
            this.ucLeiharbeiter.Location = new System.Drawing.Point(106, 48);
            this.ucLeiharbeiter.Name = "ucLeiharbeiter";
            this.ucLeiharbeiter.Nummer = "";
            this.ucLeiharbeiter.Protected = false;
            this.ucLeiharbeiter.Size = new System.Drawing.Size(316, 21);
            this.ucLeiharbeiter.TabIndex = 6;
            // 
            // RessourcenDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(441, 167);
            this.Controls.Add(this.gbRessourcen);
            this.Name = "RessourcenDialog";
            this.Text = "Ressource";
            this.Controls.SetChildIndex(this.gbRessourcen, 0);
            this.gbRessourcen.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region IDisposable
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
		#endregion
	
		/// <summary>
		/// Shared by both radio buttons; both pickers sit at the same location, so exactly one must
		/// be visible.
		/// </summary>
		private void raMitarbeiter_CheckedChanged(object sender, EventArgs e)
		{
			// Each picker follows its own button, so the result is the same whichever button
			// raised the event.
			ucPersonal.Visible = raMitarbeiter.Checked;
			ucLeiharbeiter.Visible = raLeiharbeiter.Checked;
		}
	}
}
