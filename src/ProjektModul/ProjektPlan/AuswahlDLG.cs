/*
 * Lets the user pick the Bearbeiter, the Zuarbeiter or both of a ProjektSchritt through two
 * checkboxes. The constructor labels each box with the person's full name and keeps the person's
 * ID in its Tag. When the dialog closes, the Tags of the checked boxes are copied into SelectedID
 * for the caller to read afterwards.
 */
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using PersonalModul;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace ProjektModul.ProjektPlan
{
	/// <summary>
	/// Summary description for AuswahlDLG.
	/// </summary>
	public class AuswahlDLG : WindowsControlLibrary.FenvitoDialog
	{
		/// <summary>
		/// Receives the Tag values, Bearbeiter first, when the dialog closes; it stays empty if
		/// neither box is checked.
		/// </summary>
		private ArrayList selectedid = new ArrayList(2);	// enthält die id's die ausgewählt worden sind, muss trim to size haben. Arraylist enthält ID wie im ProjektSchritt angegebenm.
		private PersonalModul.PersonalPicker perspicker;
		private WindowsControlLibrary.FenvitoCheckBox cbBearbeiter;
		private WindowsControlLibrary.FenvitoCheckBox cbZuarbeiter;
		private PersonalModul.LeiharbeiterPicker leihpicker;
		private WindowsControlLibrary.FenvitoLabel laText;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public AuswahlDLG(ProjektSchritt aktschritt)
		{

			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// One picker of each kind serves both people: setting its ID again replaces the
			// earlier person, so each name is read right after its ID is set.
			perspicker = new PersonalPicker();
			leihpicker = new LeiharbeiterPicker();

			if(aktschritt.BearbeiterTyp== (int) ProjektSchritt.AusführendPersonTyp.PERSONALBEARBEITER)
			{
				perspicker.PersID = aktschritt.BearbeiterID;
				cbBearbeiter.Text = perspicker.Mitarbeiter.VollName;
			}
			else if(aktschritt.BearbeiterTyp== (int) ProjektSchritt.AusführendPersonTyp.LEIHARBEITER)
			{
				leihpicker.LeihArbID = aktschritt.BearbeiterID;
				cbBearbeiter.Text = leihpicker.Leiharbeiter.VollName;
			}					

			// The Tag is set whatever the person type; for a type matching neither branch the box
			// keeps its placeholder text.
			cbBearbeiter.Tag = aktschritt.BearbeiterID;
			cbBearbeiter.Checked = true;					

			
			if(aktschritt.ZuarbeiterTyp== (int) ProjektSchritt.AusführendPersonTyp.PERSONALBEARBEITER)
			{
				perspicker.PersID = aktschritt.ZuarbeiterID;
				cbZuarbeiter.Text = perspicker.Mitarbeiter.VollName;
			}
			else if(aktschritt.ZuarbeiterTyp== (int) ProjektSchritt.AusführendPersonTyp.LEIHARBEITER)
			{
				leihpicker.LeihArbID = aktschritt.ZuarbeiterID;
				cbZuarbeiter.Text = leihpicker.Leiharbeiter.VollName;
			}					

			cbZuarbeiter.Tag = aktschritt.ZuarbeiterID;

			// A user who is one of the two may not change the other person's box; if the user's ID
			// matches both, this first branch applies.
			if(User.Current.PersID == aktschritt.BearbeiterID)
			{
				cbZuarbeiter.Enabled = false;
				cbBearbeiter.Checked = true;
			}
			else if(User.Current.PersID == aktschritt.ZuarbeiterID)
			{

				cbBearbeiter.Enabled = false;
				cbZuarbeiter.Checked = true;
			}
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.laText = new WindowsControlLibrary.FenvitoLabel();
			this.cbBearbeiter = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbZuarbeiter = new WindowsControlLibrary.FenvitoCheckBox();
			this.SuspendLayout();
			// 
			// laText
			// 
			this.laText.AutoSize = true;
			this.laText.Location = new System.Drawing.Point(12, 13);
			this.laText.Name = "laText";
			this.laText.Size = new System.Drawing.Size(209, 15);
			this.laText.TabIndex = 1003;
			this.laText.Text = "Bitte wählen Sie den Be- / Zuarbeiter ";
			this.laText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbBearbeiter
			// 
			this.cbBearbeiter.AutoSize = true;
			this.cbBearbeiter.Location = new System.Drawing.Point(15, 45);
			this.cbBearbeiter.Name = "cbBearbeiter";
			this.cbBearbeiter.Size = new System.Drawing.Size(97, 19);
			this.cbBearbeiter.TabIndex = 1004;
			this.cbBearbeiter.Text = "<Bearbeiter>";
			this.cbBearbeiter.UseVisualStyleBackColor = true;
			// 
			// cbZuarbeiter
			// 
			this.cbZuarbeiter.AutoSize = true;
			this.cbZuarbeiter.Location = new System.Drawing.Point(15, 70);
			this.cbZuarbeiter.Name = "cbZuarbeiter";
			this.cbZuarbeiter.Size = new System.Drawing.Size(96, 19);
			this.cbZuarbeiter.TabIndex = 1005;
			this.cbZuarbeiter.Text = "<Zuarbeiter>";
			this.cbZuarbeiter.UseVisualStyleBackColor = true;
			// 
			// AuswahlDLG
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(257, 153);
			this.Controls.Add(this.cbZuarbeiter);
			this.Controls.Add(this.cbBearbeiter);
			this.Controls.Add(this.laText);
			this.Name = "AuswahlDLG";
			this.Controls.SetChildIndex(this.laText, 0);
			this.Controls.SetChildIndex(this.cbBearbeiter, 0);
			this.Controls.SetChildIndex(this.cbZuarbeiter, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public ArrayList SelectedID
		{
			get
			{
				return this.selectedid;
			}		
		}
		/// <summary>
		/// On Closing, write the tags to the ids
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e)
		{
			try
			{
				if(cbZuarbeiter.Checked == true && cbBearbeiter.Checked == true)
				{
					selectedid.Add(cbBearbeiter.Tag);
					selectedid.Add(cbZuarbeiter.Tag);
				}
				else if(cbZuarbeiter.Checked == false && cbBearbeiter.Checked == true)
				{
					selectedid.Add(cbBearbeiter.Tag);
				}
				else if(cbZuarbeiter.Checked == true && cbBearbeiter.Checked == false)
				{
					selectedid.Add(cbZuarbeiter.Tag);
				}
				// Shrinks the capacity to the number of IDs added.
				selectedid.TrimToSize();
			}
			catch
			{
				// On failure base.OnClosing is skipped, so Closing handlers do not run, while the
				// close itself is not cancelled.
				FenvitoEvents.Notification(Sprachtools.Translate("Fehler beim Auswählen der Bearbeiter"));
				return;
			}
			base.OnClosing (e);
		}
	}
}
