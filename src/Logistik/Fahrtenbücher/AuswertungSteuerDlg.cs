/*
 * A dialog with three numeric boxes for a year and a range of months, read back through Jahr,
 * VonMonat and BisMonat. The year starts at the current one and the months at 1 and 12, so a whole
 * year is the default.
 */
using System;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace Logistik.Fahrtenbücher
{
	/// <summary>
	/// Asks for the period of the tax view of a vehicle: a year and its first and last month.
	/// </summary>
	public class AuswertungSteuerDlg : FenvitoDialog
	{
		private readonly FenvitoNumericUpDown numJahr = new FenvitoNumericUpDown();
		private readonly FenvitoNumericUpDown numVonMonat = new FenvitoNumericUpDown();
		private readonly FenvitoNumericUpDown numBisMonat = new FenvitoNumericUpDown();

		public AuswertungSteuerDlg()
		{
			Text = Sprachtools.Translate("Steuerbetrachtung");
			ClientSize = new System.Drawing.Size(280, 150);
			// The year range keeps Jahr within what DateTime accepts when a date is built from it.
			numJahr.Minimum = 1900;
			numJahr.Maximum = 9999;
			numJahr.Value = DateTime.Today.Year;
			numVonMonat.Minimum = numBisMonat.Minimum = 1;
			numVonMonat.Maximum = numBisMonat.Maximum = 12;
			numVonMonat.Value = 1;
			numBisMonat.Value = 12;
			string[] beschriftungen = { "Jahr", "Von Monat", "Bis Monat" };
			Control[] felder = { numJahr, numVonMonat, numBisMonat };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Sprachtools.Translate(beschriftungen[i]);
				// Each label sits 3 pixels lower than its box, and each row 30 pixels below the
				// one before.
				label.SetBounds(10, 13 + i * 30, 100, 21);
				felder[i].SetBounds(115, 10 + i * 30, 80, 21);
				Controls.Add(label);
				Controls.Add(felder[i]);
			}
		}

		public int Jahr
		{
			get { return (int)numJahr.Value; }
		}

		public int VonMonat
		{
			get { return (int)numVonMonat.Value; }
		}

		/// <summary>The last month (not before the first).</summary>
		public int BisMonat
		{
			// For example, a first month of 5 and a box value of 3 give 5, a one-month range.
			get { return Math.Max((int)numBisMonat.Value, VonMonat); }
		}
	}
}
