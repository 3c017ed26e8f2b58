/*
 * Names the category trees of table kategorien as fixed instances, each holding the root value of
 * its tree.
 */
namespace WindowsControlLibrary
{
	/// <summary>The category trees of table kategorien; a value's ID is the root of its tree (column root).</summary>
	public class KategorienTyp : EnumWrapper
	{
		/// <summary>
		/// The root passed here becomes the EnumWrapper ID, so typ.ID is the value that
		/// Kategorie.GetListe compares with column root.
		/// </summary>
		private KategorienTyp(int root, string bezeichnung) : base(root, bezeichnung) { }

		public static readonly KategorienTyp WarenKategorien = new KategorienTyp(1, "Warenkategorien");
		/// <summary>
		/// IDs do not follow declaration order: FormularKategorien uses root 14 and
		/// PersonalKategorien uses root 2. A new tree needs a root that no other value uses, or
		/// both would list the same rows.
		/// </summary>
		public static readonly KategorienTyp FormularKategorien = new KategorienTyp(14, "Formularkategorien");
		public static readonly KategorienTyp AufgabenKategorien = new KategorienTyp(3, "Aufgabenkategorien");
		public static readonly KategorienTyp KundenKategorien = new KategorienTyp(4, "Kundenkategorien");
		public static readonly KategorienTyp LieferantenKategorien = new KategorienTyp(5, "Lieferantenkategorien");
		public static readonly KategorienTyp InteressentenKategorien = new KategorienTyp(6, "Interessentenkategorien");
		public static readonly KategorienTyp PersonalKategorien = new KategorienTyp(2, "Personalkategorien");
	}
}
