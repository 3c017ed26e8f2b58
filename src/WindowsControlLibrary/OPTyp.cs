namespace WindowsControlLibrary
{
	/// <summary>
	/// The kind of an open item (column eOPTyp of offene_posten).
	/// </summary>
	public class OPTyp : EnumWrapper
	{
		public static readonly OPTyp Rechnung = new OPTyp(0, "Rechnung");
		public static readonly OPTyp Gutschrift = new OPTyp(1, "Gutschrift");
		public static readonly OPTyp ProformaRechnung = new OPTyp(2, "Proformarechnung");
		public static readonly OPTyp Umbuchung = new OPTyp(3, "Umbuchung");

		private OPTyp(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static OPTyp GetByID(int id)
		{
			return (OPTyp)GetByID(typeof(OPTyp), id);
		}
	}
}
