using Benutzerverwaltung;

namespace BelegeModul
{
	/// <summary>
	/// A stored line of a document (table einkaufartikelpositionen), loaded by its key or made as
	/// a stored copy of another line.
	/// </summary>
	public class ArtikelPosition_aus_DB : BasisArtikelPosition
	{
		public ArtikelPosition_aus_DB(User user, IBeleg beleg, int id) : base(user, beleg, id)
		{
		}

		/// <summary>A stored copy of another line, in the document given.</summary>
		public ArtikelPosition_aus_DB(User user, IBeleg beleg, IArtikelPosition quelle) : base(user, beleg, quelle)
		{
		}
	}
}
