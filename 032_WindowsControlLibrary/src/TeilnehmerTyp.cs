namespace WindowsControlLibrary
{
	/// <summary>The kind of person contacts and appointments are kept for (eTeilnehmerTyp).</summary>
	public class TeilnehmerTyp : EnumWrapper
	{
		public static readonly TeilnehmerTyp Kein = new TeilnehmerTyp(0, "Kein");
		public static readonly TeilnehmerTyp PersonalBewerber = new TeilnehmerTyp(3, "Personal/Bewerber");
		public static readonly TeilnehmerTyp Leiharbeiter = new TeilnehmerTyp(4, "Leiharbeiter");

		private TeilnehmerTyp(int val, string bez) : base(val, bez)
		{
		}
	}
}
