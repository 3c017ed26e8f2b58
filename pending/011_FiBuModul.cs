// Scaffold: the classes of 011_FiBuModul that joined code names, until that part joins.
namespace WindowsControlLibrary
{
	public enum Herkunft
	{
		SB, OP, EK, VK, SV, ZV, KB
	}
}
