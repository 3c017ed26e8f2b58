/*
 * Wraps the year-end close states Kein, Vorläufig and Endgültig as fixed instances with IDs 0 to
 * 2. GetByID and GetValues pass this type to the EnumWrapper lookups and cast their results back.
 */
namespace WindowsControlLibrary
{
	/// <summary>The year-end close state of a fiscal year or period (column eJahresabschluss).</summary>
	public class Jahresabschluss : EnumWrapper
	{
		public static readonly Jahresabschluss Kein = new Jahresabschluss(0, "Kein");
		public static readonly Jahresabschluss Vorläufig = new Jahresabschluss(1, "Vorläufig");
		public static readonly Jahresabschluss Endgültig = new Jahresabschluss(2, "Endgültig");

		/// <summary>
		/// The constructor is private, so the three static fields are the only instances.
		/// </summary>
		private Jahresabschluss(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static Jahresabschluss GetByID(int id)
		{
			return (Jahresabschluss)GetByID(typeof(Jahresabschluss), id);
		}

		public static Jahresabschluss[] GetValues()
		{
			return (Jahresabschluss[])GetValues(typeof(Jahresabschluss));
		}
	}
}
