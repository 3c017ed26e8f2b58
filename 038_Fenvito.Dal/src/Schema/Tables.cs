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
		public static readonly OrtTable Ort = new OrtTable();
		public static readonly LandTable Land = new LandTable();
		public static readonly BundeslandTable Bundesland = new BundeslandTable();
		public static readonly KontaktadressenTable Kontaktadressen = new KontaktadressenTable();
		public static readonly KontaktadressenbildTable Kontaktadressenbild = new KontaktadressenbildTable();
		public static readonly AnredeTable Anrede = new AnredeTable();
		public static readonly ProjekteTable Projekte = new ProjekteTable();
		public static readonly ProjekthistoriezuordnungTable Projekthistoriezuordnung = new ProjekthistoriezuordnungTable();
		public static readonly AufgabenTable Aufgaben = new AufgabenTable();
		public static readonly AufgabenhistoryzuordnungTable Aufgabenhistoryzuordnung = new AufgabenhistoryzuordnungTable();
		public static readonly TermineTable Termine = new TermineTable();
	}
}
