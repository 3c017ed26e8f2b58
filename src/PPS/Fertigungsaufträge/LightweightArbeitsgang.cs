using Benutzerverwaltung;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// What a message about a running time recording names of an operation position: its order's
	/// kind and number, the position number and the operation's number and name.
	/// </summary>
	public class LightweightArbeitsgang
	{
		public FertigungsauftragArt FAArt;
		public int FANummer;
		public string FAPNummer = "";
		public string AGNummer = "";
		public string AGBezeichung = "";

		/// <summary>The operation of the order position with this ID (null: no such position).</summary>
		public static LightweightArbeitsgang GetByFAP(int fapID)
		{
			string auftrag = User.Current.Datenbankverbindung.gettext("SELECT AuftragID FROM fertigungsauftragsposition WHERE PositionID=@p", new Parameter("p", fapID));
			int auftragID;
			if (!int.TryParse(auftrag, out auftragID) || auftragID == 0)
				return null;
			Fertigungsauftrag fa = new Fertigungsauftrag(auftragID);
			foreach (FertigungsauftragPosition fap in fa.GetAllePositionen())
			{
				if (fap.ID != fapID)
					continue;
				LightweightArbeitsgang lag = new LightweightArbeitsgang();
				lag.FAArt = fa.Art;
				lag.FANummer = fa.AuftragNummer;
				lag.FAPNummer = fap.PositionsNummer;
				lag.AGBezeichung = fap.Bezeichnung;
				if (fap.TechPosition != null && fap.TechPosition.Arbeitsgang != null)
					lag.AGNummer = fap.TechPosition.Arbeitsgang.Nummer;
				return lag;
			}
			return null;
		}
	}
}
