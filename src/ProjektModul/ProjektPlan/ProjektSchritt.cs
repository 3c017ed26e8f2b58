using WindowsControlLibrary;
using Benutzerverwaltung;

namespace ProjektModul.ProjektPlan
{
	/// <summary>
	/// Ein Schritt eines Projektplans: eine Zeile der Tabelle ProjektPlan (Nummer, Bezeichnung,
	/// Bearbeiter und Zuarbeiter mit ihrem Typ, Start, Ende, Bemerkung, Fortschritt).
	/// </summary>
	public class ProjektSchritt
	{
		/// <summary>Wer einen Schritt ausführt: ein eigener Mitarbeiter oder ein Leiharbeiter.</summary>
		public enum AusführendPersonTyp
		{
			PERSONALBEARBEITER = 0,
			LEIHARBEITER = 1
		}

		public int SchrittID;
		public int ProjektPlanID;
		public string Nummer = "";
		public string Bezeichnung = "";
		public int BearbeiterTyp;
		public int BearbeiterID;
		public int ZuarbeiterTyp;
		public int ZuarbeiterID;
		public FenvitoDate Start;
		public FenvitoDate Ende;
		public string Notizen = "";
		public int StatusInt;
		public string Status = "";

		public ProjektSchritt()
		{
		}

		/// <summary>Kopie eines Schritts; als neuer Schritt, wenn neu gesetzt ist.</summary>
		public ProjektSchritt(ProjektSchritt original, bool neu)
		{
			SchrittID = neu ? 0 : original.SchrittID;
			ProjektPlanID = original.ProjektPlanID;
			Nummer = original.Nummer;
			Bezeichnung = original.Bezeichnung;
			BearbeiterTyp = original.BearbeiterTyp;
			BearbeiterID = original.BearbeiterID;
			ZuarbeiterTyp = original.ZuarbeiterTyp;
			ZuarbeiterID = original.ZuarbeiterID;
			Start = original.Start;
			Ende = original.Ende;
			Notizen = original.Notizen;
			StatusInt = original.StatusInt;
			Status = original.Status;
		}

		/// <summary>Speichert den Schritt; ein neuer Schritt bekommt dabei seine laufende Nummer.</summary>
		public void Save()
		{
			if (SchrittID == 0)
				Projektplan.NeuerSchritt(User.Current, ProjektPlanID, this);

			User.Current.Datenbankverbindung.UpdateValues("ProjektPlan", "SchrittID = " + SchrittID,
				new Parameter("aBezeichnung", Bezeichnung),
				new Parameter("bBearbeiterTyp", BearbeiterTyp),
				new Parameter("BearbeiterID", BearbeiterID),
				new Parameter("bZuarbeiterTyp", ZuarbeiterTyp),
				new Parameter("ZuarbeiterID", ZuarbeiterID),
				new Parameter("Start", Start),
				new Parameter("Ende", Ende),
				new Parameter("aBemerkung", Notizen ?? ""),
				new Parameter("Status", StatusInt),
				new Parameter("aStatus", Status));
		}
	}
}
