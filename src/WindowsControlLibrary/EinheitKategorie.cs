namespace WindowsControlLibrary
{
	/// <summary>The kind of quantity a unit measures; units convert only within one kind.</summary>
	[System.Serializable]
	public class EinheitKategorie : EnumWrapper
	{
		public EinheitKategorie(int val, string bez) : base(val, bez) { }

		public static readonly EinheitKategorie Menge = new EinheitKategorie(1, "Menge");
		public static readonly EinheitKategorie Zeit = new EinheitKategorie(2, "Zeit");
		public static readonly EinheitKategorie Weg = new EinheitKategorie(3, "Weg");
		public static readonly EinheitKategorie Sonstige = new EinheitKategorie(4, "Sonstige");

		/// <summary>All kinds.</summary>
		public static EinheitKategorie[] GetValues()
		{
			return new EinheitKategorie[] { Menge, Zeit, Weg };
		}

		/// <summary>The kind with this number, or null.</summary>
		public static EinheitKategorie GetByID(int val)
		{
			return (EinheitKategorie)GetByID(typeof(EinheitKategorie), val);
		}
	}
}
