/*
 * Lets the user pick which costing of a technology counts as the current one, through a
 * KalkulationSuchPanel that fills the dialog. The constructor binds the panel to the technology,
 * optionally preselects a costing and highlights the last list entry. OnClosing then stores the
 * choice through Kalkulation.SetKalkActual, or Kalkulation.RepairKalkulation in repair mode. The
 * dialog stays open when nothing is selected or SetKalkActual returns false.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Zusammenfassung für SetAktuellDlg.
	/// </summary>
	public class SetAktuellDlg : FenvitoDialog
	{
		private System.ComponentModel.Container components = null;
		#region "Properties and Variables"
		private KalkulationSuchPanel ucKalkulationen;
		private Technologie tech;
		private bool repair = false;
		#endregion
		public SetAktuellDlg(Technologie tech, int aktKalkID)
		{
			InitializeComponent();
			this.tech = tech;
			this.ucKalkulationen.AktTechnologie = tech;
			// An ID of 0 means there is no costing to preselect, and the repair constructor always
			// passes 0.
			if (aktKalkID != 0)
			{
				this.ucKalkulationen.FürAuswahlaktuellSetzen(aktKalkID);
			}
			this.AbbrechenButton.Enabled = true;
			this.ucKalkulationen.EnableErweitern(false);

			//select last item in list
			if (this.ucKalkulationen.ActiveListView.Items.Count > 0)
			{
				// Selecting the last entry of the active list gives a default choice, and an empty
				// list leaves nothing selected.
				this.ucKalkulationen.ActiveListView.Select();
				this.ucKalkulationen.ActiveListView.Focus();
				this.ucKalkulationen.ActiveListView.Items[this.ucKalkulationen.ActiveListView.Items.Count - 1].Selected = true;
			}
		}

		public SetAktuellDlg(Technologie tech, bool repair) : this(tech, 0)
		{
			// Set after the chained constructor has run, so the list setup is identical in both
			// modes.
			this.repair = repair;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Only an OK close checks the selection. Any other close result still calls
			// SetKalkActual with the ID from GetAktuelleKalkulationID, and a false return there
			// cancels the close as well.
			if (this.DialogResult == DialogResult.OK)
			{
				// With nothing selected, the close is cancelled and a message is shown, so OK
				// cannot leave the dialog without a choice.
				if (this.ucKalkulationen.KalkulationListView.SelectedItems.Count == 0)
				{
					e.Cancel = true;
					FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Es muss eine Kalkulation ausgewählt werden welche als aktuelle Kalkulation betrachtet wird!"));
					return;
				}

				//Aktuelle Technologie wieder anstoßen
				if (this.repair)
				{
					// The selected item's Tag holds the costing ID as an int, and repair mode
					// returns right after this call.
					Kalkulation.RepairKalkulation(this.tech.ID, (int) this.ucKalkulationen.KalkulationListView.SelectedItems[0].Tag);
					return;
				}
				else
				{
                    //update KG_Aktuell und schreibe neuen Key in Technologie Aktuell
					if (!Kalkulation.SetKalkActual((int)this.ucKalkulationen.KalkulationListView.SelectedItems[0].Tag, this.tech.ID))
					{
						e.Cancel = true;
						return;
					}
				}
			}
			else
			{
				//update KG_Aktuell und schreibe neuen Key in Technologie Aktuell
				if (!Kalkulation.SetKalkActual(this.ucKalkulationen.GetAktuelleKalkulationID(), this.tech.ID))
				{
					e.Cancel = true;
					return;
				}
			}
			base.OnClosing (e);
		}

		#region Vom Windows Form Designer generierter Code
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Docks the panel to fill the form and turns off the control box, so the window has no
		/// title-bar buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.ucKalkulationen = new PPS.Planung.Technologien.Kalkulation.KalkulationSuchPanel();
			this.SuspendLayout();
			// 
			// ucKalkulationen
			// 
			this.ucKalkulationen.AktTechnologie = null;
			this.ucKalkulationen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKalkulationen.Location = new System.Drawing.Point(0, 0);
			this.ucKalkulationen.Name = "ucKalkulationen";
			this.ucKalkulationen.ProtectedSperre = true;
			this.ucKalkulationen.Size = new System.Drawing.Size(674, 351);
			this.ucKalkulationen.TabIndex = 1001;
			// 
			// SetAktuellDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(674, 391);
			this.ControlBox = false;
			this.Controls.Add(this.ucKalkulationen);
			this.Name = "SetAktuellDlg";
			this.Text = "aktuelle Kalkulation auswählen";
			this.Controls.SetChildIndex(this.ucKalkulationen, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
