namespace WindowsControlLibrary
{
	/// <summary>Which fiscal year a record stands for, seen from the current one (column geschaeftsjahr.eTyp).</summary>
	public class JahrTyp : EnumWrapper
	{
		public static readonly JahrTyp Kein = new JahrTyp(0, "Kein");
		public static readonly JahrTyp Aktuell = new JahrTyp(1, "Aktuell");
		public static readonly JahrTyp Vorjahr = new JahrTyp(2, "Vorjahr");
		public static readonly JahrTyp Vorvorjahr = new JahrTyp(3, "Vorvorjahr");

		private JahrTyp(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static JahrTyp GetByID(int id)
		{
			return (JahrTyp)GetByID(typeof(JahrTyp), id);
		}

		public static JahrTyp[] GetValues()
		{
			return (JahrTyp[])GetValues(typeof(JahrTyp));
		}
	}
}
