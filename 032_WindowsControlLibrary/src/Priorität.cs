namespace WindowsControlLibrary
{
	/// <summary>The priority of an appointment or task.</summary>
	public class Priorität : EnumWrapper
	{
		private Priorität(int id, string bezeichnung) : base(id, bezeichnung) { }

		public static readonly Priorität Niedrig = new Priorität(0, "Niedrig");
		public static readonly Priorität Mittel = new Priorität(1, "Mittel");
		public static readonly Priorität Hoch = new Priorität(2, "Hoch");
	}
}
