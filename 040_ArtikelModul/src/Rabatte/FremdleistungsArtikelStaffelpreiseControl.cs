using System.Windows.Forms;

namespace ArtikelModul.Rabatte
{
	/// <summary>The list of an outsourcing article's suppliers with their quantity-break prices.</summary>
	public class FremdleistungsArtikelStaffelpreiseControl : UserControl
	{
	}
}
