/*
 * Shows the user's current StammEinrichtung as rows of labels and text boxes, each box holding its
 * Laufnummer in Tag. The base form drives the cycle. Bearbeiten asks for edit mode and reloads the
 * mask. Speichern copies the box texts into the Laufnummer objects and saves. Verwerfen rejects
 * the changes, leaves edit mode and loads the record afresh. Editiermodus ties the tab's
 * editability to the form's edit state.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito
{
	/// <summary>
	/// Mask of the running numbers (StammEinrichtung): the tab lists each running number with its
	/// current value. Edit takes the settings row's lock and reloads the numbers; saving writes them
	/// all. The record is never created or deleted.
	/// </summary>
	public class StammEinrichtungFormular : FenvitoBaseForm
	{
		private FenvitoTabControl tcEinrichtung;
		private TabPage tabNummern;
		private StammEinrichtung einrichtung;

		public StammEinrichtungFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			InitializeComponent();
			buNeu.Visible = false;
			buLöschen.Visible = false;
			einrichtung = StammEinrichtung.GetAktuelleEinrichtung(user);
			MaskenLaden();
			SetEditable(tcEinrichtung, false);
		}

		protected override IDatensatz Datensatz { get { return einrichtung; } }

		/// <summary>One line a running number: its name and, in the text box, its value.</summary>
		protected override void MaskenLaden()
		{
			// Clearing first lets every reload rebuild the rows without doubling them; rows are 28
			// pixels apart, so the third number sits at y = 16 + 2 × 28 = 72.
			tabNummern.Controls.Clear();
			Laufnummer[] nummern = einrichtung.LaufendeNummern;
			for (int i = 0; i < nummern.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = nummern[i].Bezeichnung;
				label.SetBounds(8, 16 + i * 28, 200, 21);
				FenvitoTextBox tbWert = new FenvitoTextBox();
				tbWert.Text = nummern[i].Wert;
				tbWert.Tag = nummern[i];
				tbWert.SetBounds(210, 16 + i * 28, 160, 21);
				tabNummern.Controls.Add(label);
				tabNummern.Controls.Add(tbWert);
			}
		}

		protected override void Bearbeiten()
		{
			try
			{
				// The mask is reloaded only when QueryEditmode returns true; a failure is reported
				// and edit mode is not entered.
				if (einrichtung.QueryEditmode())
					MaskenLaden();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			einrichtung.SetModified();
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			// Only controls with a Laufnummer in Tag are written, so the labels are skipped; if
			// Save fails, the method returns false and the form stays in edit mode.
			foreach (Control c in tabNummern.Controls)
				if (c.Tag is Laufnummer)
					((Laufnummer)c.Tag).Wert = c.Text;
			try
			{
				einrichtung.Save();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			einrichtung.LeaveEditmode();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			einrichtung.Reject();
			einrichtung.LeaveEditmode();
			// Loads the record again after rejecting, so the mask shows the stored values.
			einrichtung = StammEinrichtung.GetAktuelleEinrichtung(user);
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			SetEditable(tcEinrichtung, an);
		}

		private void InitializeComponent()
		{
			tcEinrichtung = new FenvitoTabControl();
			tabNummern = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Laufende Nummern"));
			SuspendLayout();
			tcEinrichtung.SetBounds(0, 56, 400, 360);
			tcEinrichtung.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcEinrichtung.Controls.Add(tabNummern);
			tabNummern.AutoScroll = true;
			ClientSize = new System.Drawing.Size(400, 420);
			Controls.Add(tcEinrichtung);
			Name = "StammEinrichtungFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("Nummernkreise");
			ResumeLayout(false);
		}
	}
}
