/*
 * Offers fixed delays in a drop-down list and returns the chosen one as a TimeSpan.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PIMModul.Nachrichten
{
	/// <summary>Asks after how long a reminder comes again.</summary>
	public class SpäterErinnernDialog : FenvitoDialog
	{
		/// <summary>
		/// The order matches cobZeit's entries, so the selected index picks the minutes.
		/// </summary>
		private static readonly int[] minuten = { 5, 10, 15, 30, 60, 120, 240, 1440 };
		private readonly ComboBox cobZeit = new ComboBox();

		public SpäterErinnernDialog()
		{
			Text = Sprachtools.Translate("Später erinnern");
			cobZeit.DropDownStyle = ComboBoxStyle.DropDownList;
			cobZeit.SetBounds(16, 16, 200, 21);
			foreach (int m in minuten)
				cobZeit.Items.Add(m < 60 ? Sprachtools.Translate("in {0} Minuten", m)
					: m < 1440 ? Sprachtools.Translate("in {0} Stunden", m / 60) : Sprachtools.Translate("morgen"));
			cobZeit.SelectedIndex = 0;
			Controls.Add(cobZeit);
		}

		/// <summary>The chosen time until the next reminder.</summary>
		public TimeSpan Wiedererinnern
		{
			// An index of -1 falls back to the first entry, five minutes.
			get { return TimeSpan.FromMinutes(minuten[Math.Max(0, cobZeit.SelectedIndex)]); }
		}
	}
}
