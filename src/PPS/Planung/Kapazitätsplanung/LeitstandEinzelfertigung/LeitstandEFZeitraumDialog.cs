using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Asks for one slot of a time model's day: from and to (minutes since midnight, to 0 meaning
	/// midnight at the day's end) and how many workers are there.
	/// </summary>
	public class LeitstandEFZeitraumDialog : FenvitoDialog
	{
		private DateTimePicker dtVon;
		private DateTimePicker dtBis;
		private NumericUpDown nudAnzahl;

		public LeitstandEFZeitraumDialog()
		{
			Text = Sprachtools.Translate("Zeitraum");
			ClientSize = new Size(300, 150);
			dtVon = NeuerZeitPicker(15);
			dtBis = NeuerZeitPicker(45);
			nudAnzahl = new NumericUpDown { Location = new Point(120, 75), Size = new Size(60, 20), Minimum = 0, Maximum = 1000, Value = 1 };
			Controls.Add(nudAnzahl);
			Controls.Add(new Label { Text = Sprachtools.Translate("von"), Location = new Point(12, 18), AutoSize = true });
			Controls.Add(new Label { Text = Sprachtools.Translate("bis"), Location = new Point(12, 48), AutoSize = true });
			Controls.Add(new Label { Text = Sprachtools.Translate("Anzahl"), Location = new Point(12, 78), AutoSize = true });
		}

		private DateTimePicker NeuerZeitPicker(int y)
		{
			DateTimePicker dt = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true, Location = new Point(120, y), Size = new Size(80, 20) };
			Controls.Add(dt);
			return dt;
		}

		/// <summary>Beginning in minutes since midnight.</summary>
		public int Von { get; set; }

		/// <summary>End in minutes since midnight (0: midnight at the day's end).</summary>
		public int Bis { get; set; }

		/// <summary>Workers present in the slot.</summary>
		public int Anzahl { get; set; } = 1;

		/// <summary>Shows Von, Bis and Anzahl in the fields.</summary>
		public void Aktualisiere()
		{
			dtVon.Value = DateTime.Today.AddMinutes(Von % (24 * 60));
			dtBis.Value = DateTime.Today.AddMinutes(Bis % (24 * 60));
			nudAnzahl.Value = Math.Max(nudAnzahl.Minimum, Math.Min(nudAnzahl.Maximum, Anzahl));
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				Von = dtVon.Value.Hour * 60 + dtVon.Value.Minute;
				Bis = dtBis.Value.Hour * 60 + dtBis.Value.Minute;
				Anzahl = (int)nudAnzahl.Value;
			}
			base.OnClosing(e);
		}
	}
}
