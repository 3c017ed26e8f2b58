/*
 * Lays out one label and one input per field in a single loop, fills the inputs from the passed
 * event, and writes back to it only in OnClosing. It writes back only after OK with every control
 * valid, so a cancelled or refused close leaves the event unchanged.
 */
using System;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace Logistik.Fuhrpark
{
	/// <summary>
	/// Edits a cost event of a vehicle: date, description, receipt number, gross cost, VAT rate and
	/// the editor's name. OK writes the fields into the event; the fleet mask saves it.
	/// </summary>
	public class EreignissDlg : FenvitoDialog
	{
		/// <summary>
		/// The caller's event object; the constructor reads it and OnClosing writes into it.
		/// </summary>
		private readonly Ereigniss ereigniss;
		private readonly FenvitoDatePicker pickDatum = new FenvitoDatePicker();
		private readonly FenvitoTextBox tbBezeichnung = new FenvitoTextBox();
		private readonly FenvitoTextBox tbBelegNr = new FenvitoTextBox();
		private readonly DecimalTextBox tbKosten = new DecimalTextBox();
		private readonly DecimalTextBox tbUST = new DecimalTextBox();
		private readonly FenvitoTextBox tbBearbeiterName = new FenvitoTextBox();
		private readonly FenvitoTextBox tbBearbeiterVorname = new FenvitoTextBox();

		public EreignissDlg(Ereigniss ereigniss, bool isNew)
		{
			this.ereigniss = ereigniss;
			Text = Sprachtools.Translate(isNew ? "Neues Ereignis" : "Ereignis bearbeiten");
			ClientSize = new System.Drawing.Size(380, 250);
			// Rows are 27 pixels apart: the seventh row starts at 10 + 6 * 27 = 172 and ends at
			// 193, inside the 250-pixel client height.
			int y = 10;
			// Each pair is the caption to translate and its input; the cast below requires the
			// second entry to be a Control.
			foreach (object[] zeile in new object[][] {
				new object[] { "Datum", pickDatum }, new object[] { "Bezeichnung", tbBezeichnung },
				new object[] { "Beleg-Nr.", tbBelegNr }, new object[] { "Kosten (brutto)", tbKosten },
				new object[] { "USt. %", tbUST }, new object[] { "Bearbeiter Name", tbBearbeiterName },
				new object[] { "Bearbeiter Vorname", tbBearbeiterVorname } })
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Sprachtools.Translate((string)zeile[0]);
				label.SetBounds(10, y + 3, 120, 21);
				Control feld = (Control)zeile[1];
				feld.SetBounds(135, y, 235, 21);
				Controls.Add(label);
				Controls.Add(feld);
				y += 27;
			}
			// Cost is shown with two decimals and the VAT rate with one.
			tbKosten.Format = "n2";
			tbUST.Format = "n1";
			// A null date leaves the picker at its own initial value.
			if (ereigniss.Datum != null)
				pickDatum.FenvitoValue = ereigniss.Datum;
			tbBezeichnung.Text = ereigniss.Bezeichnung;
			tbBelegNr.Text = ereigniss.BelegNr;
			tbKosten.Value = ereigniss.Kosten;
			tbUST.Value = ereigniss.UST;
			tbBearbeiterName.Text = ereigniss.BearbeiterName;
			tbBearbeiterVorname.Text = ereigniss.BearbeiterVorname;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			// A failed validation cancels the close, so the dialog stays open with the user's
			// entries.
			if (DialogResult == DialogResult.OK && !ValidateAllControls(this))
				e.Cancel = true;
			// Any result other than OK, or a close cancelled here or by the base class, returns
			// before writing anything.
			if (DialogResult != DialogResult.OK || e.Cancel)
				return;
			ereigniss.Datum = pickDatum.FenvitoValue;
			ereigniss.Bezeichnung = tbBezeichnung.Text;
			ereigniss.BelegNr = tbBelegNr.Text;
			ereigniss.Kosten = tbKosten.Value;
			ereigniss.UST = tbUST.Value;
			ereigniss.BearbeiterName = tbBearbeiterName.Text;
			ereigniss.BearbeiterVorname = tbBearbeiterVorname.Text;
		}
	}
}
