namespace Benutzerimport.Log
{
	/// <summary>
	/// One run of an import script in the protocol file.
	/// </summary>
	public class LogEintrag
	{
		public string Mandant = "";
		public string Startzeit = "";
		public int Fehler;
		public int Erfolgreich;
		public string Transferdatei = "";
		public string Importtyp = "";

		public override string ToString()
		{
			return Startzeit + " | " + Mandant + " | " + Importtyp + " | " + Transferdatei + " | " + Erfolgreich + " | " + Fehler;
		}
	}
}
