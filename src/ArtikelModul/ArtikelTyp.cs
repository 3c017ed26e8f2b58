/*
 * A fixed set of four article kinds, each an EnumWrapper with a numeric key and a display name.
 * GetByID maps a stored key back to its instance through EnumWrapper's lookup.
 */
using WindowsControlLibrary;

namespace ArtikelModul
{
	/// <summary>The kind of an article (basisartikel.eArtikelTyp).</summary>
	public class ArtikelTyp : EnumWrapper
	{
		public static readonly ArtikelTyp Warenartikel = new ArtikelTyp(0, "Warenartikel");
		public static readonly ArtikelTyp Produktionsartikel = new ArtikelTyp(1, "Produktionsartikel");
		public static readonly ArtikelTyp Dienstleistung = new ArtikelTyp(2, "Dienstleistung");
		public static readonly ArtikelTyp EinmalArtikel = new ArtikelTyp(3, "Einmalartikel");

		/// <summary>
		/// The constructor is private, so the four static fields are the only instances.
		/// </summary>
		private ArtikelTyp(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static ArtikelTyp GetByID(int id)
		{
			return (ArtikelTyp)GetByID(typeof(ArtikelTyp), id);
		}
	}
}
