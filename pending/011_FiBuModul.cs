// Scaffold: the classes of 011_FiBuModul that joined code names, until that part joins.
namespace WindowsControlLibrary
{
	public enum Herkunft
	{
		SB, OP, EK, VK, SV, ZV, KB, DTAZahlung
	}
}

namespace FiBuModul
{
	public class BetragAnzeigePicker : System.Windows.Forms.UserControl
	{
		public BetragAnzeigePicker() { throw new System.NotImplementedException(); }
		public decimal Betrag { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
	}
}
