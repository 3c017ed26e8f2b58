using System;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>Builds the rows of the control centre's small dialogs: a label with a field beside it, one row under the other.</summary>
	internal static class LeitstandEFDialogHilfe
	{
		internal static T Zeile<T>(Form dlg, ref int y, string text, T feld) where T : Control
		{
			dlg.Controls.Add(new Label { Text = Sprachtools.Translate(text), Location = new Point(12, y + 3), AutoSize = true });
			feld.Location = new Point(150, y);
			if (feld.Width < 150)
				feld.Width = 150;
			dlg.Controls.Add(feld);
			y += 30;
			return feld;
		}

		internal static DateTimePicker Zeitfeld(DateTime wert)
		{
			return new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd.MM.yyyy HH:mm", Value = wert < DateTimePicker.MinimumDateTime ? DateTime.Now : wert };
		}

		/// <summary>Sizes the dialog to its rows, with the base's bar of OK and Abbrechen below them.</summary>
		internal static void Abschließen(WindowsControlLibrary.FenvitoDialog dlg, int y)
		{
			dlg.ClientSize = new Size(330, y + 45);
		}
	}
}
