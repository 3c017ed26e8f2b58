namespace PPS.Ressourcen
{
	/// <summary>
	/// Search panel of the tools' window: the machine panel's search over the tools' headers
	/// (Nummer, Bezeichnung); the rows' Tags hold the tools' IDs.
	/// </summary>
	public class WerkzeugSuchPanel : MaschinenSuchPanel
	{
		public WerkzeugSuchPanel()
		{
			lvErgebnis.Columns.RemoveAt(3);
			lvErgebnis.Columns.RemoveAt(2);
		}

		protected override string Abfrage
		{
			get
			{
				return "SELECT h.RessourcenID, h.aNummer, h.aBezeichnung, '', '' FROM RessourcenHeader h"
					+ " WHERE h.TypID = " + (int)WindowsControlLibrary.SpecialControls.StrukturTyp.Werkzeug
					+ " AND (h.aNummer LIKE @s OR h.aBezeichnung LIKE @s) ORDER BY h.aNummer";
			}
		}
	}
}
