using System.Windows.Forms;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// Shows an amount, read-only, formatted with two decimals.
	/// </summary>
	public class BetragAnzeigePicker : UserControl
	{
		private readonly DecimalTextBox tbBetrag = new DecimalTextBox();

		public BetragAnzeigePicker()
		{
			tbBetrag.Dock = DockStyle.Fill;
			tbBetrag.Protected = true;
			tbBetrag.TextAlign = HorizontalAlignment.Right;
			Controls.Add(tbBetrag);
		}

		public decimal Betrag
		{
			get { return tbBetrag.Value; }
			set { tbBetrag.Value = value; }
		}
	}
}
