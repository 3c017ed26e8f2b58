/*
 * Declares the fixed set of discount kinds as static instances of an enum-like wrapper, each
 * pairing a numeric id with a display text. GetByID turns a stored id back into its instance
 * through the base class lookup by type.
 */
using WindowsControlLibrary;

namespace ArtikelModul.Rabatte
{
	/// <summary>The kind of a price break or discount (rabatte.Rabatttyp).</summary>
	public class RabattTyp : EnumWrapper
	{
		public static readonly RabattTyp RabattAbMenge = new RabattTyp(0, "Rabatt ab Menge");
		public static readonly RabattTyp FestpreisBisMenge = new RabattTyp(1, "Festpreis bis Menge");
		public static readonly RabattTyp NachlassFestAbMenge = new RabattTyp(2, "Nachlass fest ab Menge");
		public static readonly RabattTyp AufschlagFestBisMenge = new RabattTyp(3, "Aufschlag fest bis Menge");
		/// <summary>4: the value the article price import writes (WaWiImport.ImportArtikelpreise).</summary>
		public static readonly RabattTyp FestpreisAbMenge = new RabattTyp(4, "Festpreis ab Menge");
		public static readonly RabattTyp AufschlagProzentBisMenge = new RabattTyp(5, "Aufschlag % bis Menge");

		/// <summary>
		/// Private, so the six static fields above are the only instances, and ids 0 to 5 the only
		/// values.
		/// </summary>
		private RabattTyp(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static RabattTyp GetByID(int id)
		{
			return (RabattTyp)GetByID(typeof(RabattTyp), id);
		}
	}
}
