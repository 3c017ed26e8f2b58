/*
 * Modal dialog that asks for a whole number of years and of days, each in an IntegerTextBox. It
 * closes with Yes or No. The caller shows it and then reads the two internal text-box fields to
 * get the amounts.
 */
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace ProjektModul
{
	/// <summary>Asks by how many years and days the copy of a project is moved.</summary>
	internal class ProjektKopierenDlg : Form
	{
		internal IntegerTextBox itbYear = new IntegerTextBox();
		internal IntegerTextBox itbDay = new IntegerTextBox();

		public ProjektKopierenDlg()
		{
			Text = Sprachtools.Translate("Projekt kopieren");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new System.Drawing.Size(300, 110);
			Label laJahre = new Label { Text = Sprachtools.Translate("Jahre verschieben"), Left = 8, Top = 12, Width = 140 };
			Label laTage = new Label { Text = Sprachtools.Translate("Tage verschieben"), Left = 8, Top = 40, Width = 140 };
			itbYear.SetBounds(156, 8, 80, 21);
			itbDay.SetBounds(156, 36, 80, 21);
			// Copy answers Yes and cancel answers No, so the caller must test for DialogResult.Yes
			// rather than OK.
			Button buJa = new Button { Text = Sprachtools.Translate("Kopieren"), DialogResult = DialogResult.Yes, Left = 72, Top = 72, Width = 100 };
			Button buNein = new Button { Text = Sprachtools.Translate("Abbrechen"), DialogResult = DialogResult.No, Left = 180, Top = 72, Width = 100 };
			Controls.AddRange(new Control[] { laJahre, laTage, itbYear, itbDay, buJa, buNein });
			// Enter presses Kopieren and Escape presses Abbrechen, so the keyboard gives the same
			// Yes and No results.
			AcceptButton = buJa;
			CancelButton = buNein;
		}
	}
}
