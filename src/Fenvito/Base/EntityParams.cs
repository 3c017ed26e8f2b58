using Fenvito.Dal.Schema;

namespace Fenvito.Base
{
	/// <summary>
	/// What a data class says about its records: their table and their name in messages.
	/// </summary>
	public class EntityParams
	{
		public Table Tabelle;
		public string EntityBezeichnung = "";
		public Geschlecht EntityGeschlecht;
	}
}
