using WindowsControlLibrary;

namespace Fenvito.Berichtsgenerator
{
	/// <summary>The type of a field (a column of a record) as the report generator and the custom columns know it.</summary>
	public class FeldTyp : EnumWrapper
	{
		private FeldTyp(int id, string bez) : base(id, bez)
		{
		}

		public static readonly FeldTyp
			Kein = new FeldTyp(0, "Kein"),
			String = new FeldTyp(1, "Text"),
			Integer = new FeldTyp(2, "Ganzzahl"),
			Decimal = new FeldTyp(3, "Dezimalzahl"),
			Datum = new FeldTyp(4, "Datum"),
			TrueOrFalse = new FeldTyp(5, "Ja/Nein");

		/// <summary>The type with this number, or null.</summary>
		public static FeldTyp GetByID(int id)
		{
			return (FeldTyp)EnumWrapper.GetByID(typeof(FeldTyp), id);
		}
	}
}
