namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// The tables of the tenant database.
	/// </summary>
	public static class Tables
	{
		public static readonly StringkeyTable Stringkey = new StringkeyTable();
		public static readonly SprachstringTable Sprachstring = new SprachstringTable();
		public static readonly MandantenspracheTable Mandantensprache = new MandantenspracheTable();
		public static readonly UstpositionenTable Ustpositionen = new UstpositionenTable();
	}
}
