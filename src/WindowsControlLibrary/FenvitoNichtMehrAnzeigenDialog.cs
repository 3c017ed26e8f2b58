using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A message with the box "Nicht mehr anzeigen" (don't show again) below it; GetCheckedState
	/// tells whether the user ticked it.
	/// </summary>
	public class FenvitoNichtMehrAnzeigenDialog : Form
	{
		private readonly Label lbText = new Label();
		private readonly CheckBox cbNichtMehrAnzeigen = new CheckBox();
		private readonly FlowLayoutPanel knöpfe = new FlowLayoutPanel();

		/// <param name="angehakt">Whether the box starts ticked.</param>
		/// <param name="text">The message.</param>
		/// <param name="titel">The window title.</param>
		/// <param name="abbrechen">Whether a cancel button is offered beside OK.</param>
		public FenvitoNichtMehrAnzeigenDialog(bool angehakt, string text, string titel, bool abbrechen)
			: this(angehakt, text, titel, abbrechen ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK)
		{
		}

		/// <param name="angehakt">Whether the box starts ticked.</param>
		/// <param name="text">The message.</param>
		/// <param name="titel">The window title.</param>
		/// <param name="buttons">The answers offered.</param>
		public FenvitoNichtMehrAnzeigenDialog(bool angehakt, string text, string titel, MessageBoxButtons buttons)
		{
			Text = titel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(400, 170);
			lbText.Text = text;
			lbText.SetBounds(12, 12, 376, 90);
			cbNichtMehrAnzeigen.Text = Fenvito.Globalization.Sprachtools.Translate("Nicht mehr anzeigen");
			cbNichtMehrAnzeigen.Checked = angehakt;
			cbNichtMehrAnzeigen.SetBounds(12, 106, 376, 20);
			knöpfe.FlowDirection = FlowDirection.RightToLeft;
			knöpfe.SetBounds(12, 130, 376, 34);
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel:
					Knopf("Abbrechen", DialogResult.Cancel);
					Knopf("OK", DialogResult.OK);
					break;
				case MessageBoxButtons.YesNo:
					Knopf("Nein", DialogResult.No);
					Knopf("Ja", DialogResult.Yes);
					break;
				case MessageBoxButtons.YesNoCancel:
					Knopf("Abbrechen", DialogResult.Cancel);
					Knopf("Nein", DialogResult.No);
					Knopf("Ja", DialogResult.Yes);
					break;
				default:
					Knopf("OK", DialogResult.OK);
					break;
			}
			Controls.Add(lbText);
			Controls.Add(cbNichtMehrAnzeigen);
			Controls.Add(knöpfe);
		}

		private void Knopf(string text, DialogResult ergebnis)
		{
			Button b = new Button();
			b.Text = Fenvito.Globalization.Sprachtools.Translate(text);
			b.DialogResult = ergebnis;
			knöpfe.Controls.Add(b);
		}

		/// <summary>Whether the box "don't show again" is shown.</summary>
		public bool CheckBoxVisible
		{
			get { return cbNichtMehrAnzeigen.Visible; }
			set { cbNichtMehrAnzeigen.Visible = value; }
		}

		/// <summary>Whether the user ticked "don't show again".</summary>
		public bool GetCheckedState()
		{
			return cbNichtMehrAnzeigen.Checked;
		}
	}
}
