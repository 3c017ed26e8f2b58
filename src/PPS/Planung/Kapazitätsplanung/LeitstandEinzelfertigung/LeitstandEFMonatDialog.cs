using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Asks for the month a machine's target month is added for (its first day), and whether it
	/// is added for every machine that is not archived.
	/// </summary>
	public class LeitstandEFMonatDialog : FenvitoDialog
	{
		private DateTimePicker dtMonat;
		private CheckBox cbAlle;

		public LeitstandEFMonatDialog()
		{
			Text = Sprachtools.Translate("Monat hinzufügen");
			ClientSize = new Size(300, 120);
			dtMonat = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "MM/yyyy", ShowUpDown = true, Location = new Point(120, 15), Size = new Size(100, 20) };
			cbAlle = new CheckBox { Text = Sprachtools.Translate("für alle Maschinen"), Location = new Point(12, 48), AutoSize = true };
			Controls.Add(new Label { Text = Sprachtools.Translate("Monat"), Location = new Point(12, 18), AutoSize = true });
			Controls.Add(dtMonat);
			Controls.Add(cbAlle);
		}

		/// <summary>The month (its first day).</summary>
		public DateTime Datum
		{
			get { return new DateTime(dtMonat.Value.Year, dtMonat.Value.Month, 1); }
			set { dtMonat.Value = new DateTime(value.Year, value.Month, 1); }
		}

		/// <summary>Add the month for every machine that is not archived.</summary>
		public bool Alle
		{
			get { return cbAlle.Checked; }
			set { cbAlle.Checked = value; }
		}
	}
}
