/*
 * Shows a fixed-size modal form that asks for one date. The constructor builds a short-format date
 * picker and OK and Cancel buttons, presets the date, and the Datum property reads the picked day
 * after the form closes. The buttons' DialogResult values close the form with OK or Cancel.
 */
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
	/// <summary>Asks for one date (the order list's bulk archiving asks up to which completion date).</summary>
	public class DatumseingabeDialog : Form
	{
		private readonly DateTimePicker dtpDatum = new DateTimePicker();
		private readonly Button buOK = new Button();
		private readonly Button buAbbrechen = new Button();

		/// <param name="vorgabe">The date the dialog offers.</param>
		public DatumseingabeDialog(FenvitoDate vorgabe)
		{
			Text = Fenvito.Globalization.Sprachtools.Translate("Datum eingeben");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(240, 80);
			dtpDatum.Format = DateTimePickerFormat.Short;
			dtpDatum.SetBounds(12, 12, 216, 20);
			// With a null preset the picker keeps its own default value.
			if (vorgabe != null)
				dtpDatum.Value = vorgabe.Date;
			buOK.Text = "OK";
			buOK.DialogResult = DialogResult.OK;
			buOK.SetBounds(72, 46, 75, 23);
			buAbbrechen.Text = Fenvito.Globalization.Sprachtools.Translate("Abbrechen");
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.SetBounds(153, 46, 75, 23);
			Controls.Add(dtpDatum);
			Controls.Add(buOK);
			Controls.Add(buAbbrechen);
			// Enter triggers OK and Escape triggers Abbrechen.
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
		}

		/// <summary>The chosen date.</summary>
		public FenvitoDate Datum
		{
			// The time of day is dropped, so only the calendar day is returned.
			get { return new FenvitoDate(dtpDatum.Value.Date); }
		}
	}
}
