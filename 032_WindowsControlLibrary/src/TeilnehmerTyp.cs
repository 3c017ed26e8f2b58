namespace WindowsControlLibrary
{
	/// <summary>The kinds of record a contact or appointment participant can be.</summary>
	public class TeilnehmerTyp : EnumWrapper
	{
		private TeilnehmerTyp(int id, string bezeichnung) : base(id, bezeichnung) { }

		public static readonly TeilnehmerTyp Kein = new TeilnehmerTyp(0, "Kein");
		public static readonly TeilnehmerTyp KundeInteressent = new TeilnehmerTyp(1, "Kunde/Interessent");
		public static readonly TeilnehmerTyp LieferantHersteller = new TeilnehmerTyp(2, "Lieferant/Hersteller");
	}
}
