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
			tbBetrag.ProtectedSperre = true;
			tbBetrag.TextAlign = HorizontalAlignment.Right;
			Controls.Add(tbBetrag);
		}

		/// <summary>The amount is only shown (always read-only).</summary>
		public bool Protected { get; set; }

		public decimal Betrag
		{
			get { return tbBetrag.Value; }
			set { tbBetrag.Value = value; }
		}
	}
}
