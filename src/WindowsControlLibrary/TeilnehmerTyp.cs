using System.Collections;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The kinds of record a contact or appointment participant can be. Kunde, Lieferant and
	/// Personal are the names some callers use for KundeInteressent, LieferantHersteller and
	/// PersonalBewerber.
	/// </summary>
	public class TeilnehmerTyp : EnumWrapper
	{
		private static Hashtable table = new Hashtable();

		private TeilnehmerTyp(int id, string bezeichnung) : base(id, bezeichnung)
		{
			table[id] = this;
		}

		public static readonly TeilnehmerTyp Kein = new TeilnehmerTyp(0, "Kein");
		public static readonly TeilnehmerTyp KundeInteressent = new TeilnehmerTyp(1, "Kunde/Interessent");
		public static readonly TeilnehmerTyp LieferantHersteller = new TeilnehmerTyp(2, "Lieferant/Hersteller");
		public static readonly TeilnehmerTyp PersonalBewerber = new TeilnehmerTyp(3, "Personal/Bewerber");
		public static readonly TeilnehmerTyp Leiharbeiter = new TeilnehmerTyp(4, "Leiharbeiter");
		public static readonly TeilnehmerTyp Manuell = new TeilnehmerTyp(5, "Manuell");

		public static readonly TeilnehmerTyp Kunde = KundeInteressent;
		public static readonly TeilnehmerTyp Lieferant = LieferantHersteller;
		public static readonly TeilnehmerTyp Personal = PersonalBewerber;

		/// <summary>Throws for a number that names no type.</summary>
		public static TeilnehmerTyp GetByID(int id)
		{
			TeilnehmerTyp t = (TeilnehmerTyp)table[id];
			if (t == null)
				throw new System.ArgumentException("TeilnehmerTyp " + id);
			return t;
		}
	}
}
