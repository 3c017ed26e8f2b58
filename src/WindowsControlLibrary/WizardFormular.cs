using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A step-by-step dialog: one tab page a step, a heading, and the buttons Zurück, Weiter and
	/// Abbrechen. Weiter checks the step (ValidateStep) and goes on to NextStep; a next step that
	/// does not lie after the current one ends the wizard with OK.
	/// </summary>
	public class WizardFormular : Form
	{
		protected TabControl tcWizard = new TabControl();
		protected Panel pnlTopReightBorder = new Panel();
		protected Label lblÜberschrift = new Label();
		private readonly Panel pnlTop = new Panel();
		private readonly Button buZurück = new Button();
		private readonly Button buWeiter = new Button();
		private readonly Button buAbbrechen = new Button();
		private int step;

		public WizardFormular()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			pnlTop.Dock = DockStyle.Top;
			pnlTop.Height = 61;
			pnlTop.BackColor = SystemColors.Window;
			lblÜberschrift.Dock = DockStyle.Fill;
			lblÜberschrift.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
			pnlTopReightBorder.Dock = DockStyle.Right;
			pnlTop.Controls.Add(lblÜberschrift);
			pnlTop.Controls.Add(pnlTopReightBorder);
			tcWizard.Location = new Point(0, 61);
			tcWizard.Appearance = TabAppearance.FlatButtons;
			buZurück.Text = Fenvito.Globalization.Sprachtools.Translate("Zurück");
			buWeiter.Text = Fenvito.Globalization.Sprachtools.Translate("Weiter");
			buAbbrechen.Text = Fenvito.Globalization.Sprachtools.Translate("Abbrechen");
			buAbbrechen.DialogResult = DialogResult.Cancel;
			foreach (Button b in new Button[] { buZurück, buWeiter, buAbbrechen })
			{
				b.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				b.Size = new Size(84, 27);
				Controls.Add(b);
			}
			buZurück.Click += delegate { Gehe(LastStep(step)); };
			buWeiter.Click += delegate { Weiter(); };
			CancelButton = buAbbrechen;
			Controls.Add(tcWizard);
			Controls.Add(pnlTop);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			buAbbrechen.Location = new Point(ClientSize.Width - 90, ClientSize.Height - 33);
			buWeiter.Location = new Point(ClientSize.Width - 180, ClientSize.Height - 33);
			buZurück.Location = new Point(ClientSize.Width - 270, ClientSize.Height - 33);
			base.OnLayout(e);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			Gehe(0);
		}

		private void Weiter()
		{
			if (!ValidateStep(step))
				return;
			int next = NextStep(step);
			if (next <= step || next >= tcWizard.TabPages.Count)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
			else
				Gehe(next);
		}

		private void Gehe(int stepIndex)
		{
			if (stepIndex < 0 || stepIndex >= tcWizard.TabPages.Count)
				return;
			step = stepIndex;
			tcWizard.SelectedIndex = stepIndex;
			buZurück.Enabled = stepIndex > 0;
			InitStep(stepIndex);
		}

		/// <summary>The step after <paramref name="stepIndex"/>.</summary>
		protected virtual int NextStep(int stepIndex)
		{
			return stepIndex + 1;
		}

		/// <summary>The step before <paramref name="stepIndex"/>.</summary>
		protected virtual int LastStep(int stepIndex)
		{
			return stepIndex - 1;
		}

		/// <summary>Checks the input of a step before the wizard leaves it forwards.</summary>
		protected virtual bool ValidateStep(int stepIndex)
		{
			return true;
		}

		/// <summary>Prepares a step when it is shown.</summary>
		protected virtual void InitStep(int stepIndex)
		{
		}

		/// <summary>Sets the caption of the forward button.</summary>
		protected void SetButtonWeiterText(string text)
		{
			buWeiter.Text = Fenvito.Globalization.Sprachtools.Translate(text);
		}
	}
}
