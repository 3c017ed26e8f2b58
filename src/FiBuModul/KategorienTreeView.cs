using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>The tree of the account categories (KontenKategorie); each node's Tag is its ID.</summary>
	public class KategorienTreeView : FenvitoTreeView
	{
		public User User { get; set; }
	}
}
