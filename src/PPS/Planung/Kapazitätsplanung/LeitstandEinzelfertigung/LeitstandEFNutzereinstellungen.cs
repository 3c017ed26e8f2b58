/*
 * Holds each user's control station display and message settings, cached per user ID in a static
 * list that GetNutzereinstellungen fills on first request and Reset empties. The constructor reads
 * the user's row from lefnutzereinstellungen or, if there is none, saves the field defaults; Save
 * replaces the row. Two bit masks carry the flags, where a set bit mostly switches an option off,
 * and column scroll holds the scroll speed.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	using System;
	using WindowsControlLibrary;
	using Benutzerverwaltung;
	using System.Collections;
	using System.Collections.Generic;

	public class LeitstandEFNutzereinstellungen
	{
		private static List<LeitstandEFNutzereinstellungen> le = new List<LeitstandEFNutzereinstellungen>();

		//User-spezifische Daten
		private	int userID;
		/// <summary>
		/// Defaults for a user with no stored row; KostenAusRessourcen, ZeitenAusRessourcen and
		/// MeldungPlanungAK default to false.
		/// </summary>
		public bool FarbeNachFA = true;
		public bool PositionAnzeigen = true;
		public bool BearbeitungstypAnzeigen = true;
		public bool ArtikelBezeichnungAnzeigen = true;
		public bool KommentarInRessourcenÜbersicht = true;
		public bool PfeileAnzeigen = true;

		public bool MeldungKritisch = true;
		public bool MeldungWarnung = true;
		public bool MeldungInformation = true;

		public bool MeldungPlanungMasch = true;
		public bool MeldungPlanungELFL = true;
		public bool MeldungPlanungReihenfolge = true;
		public bool MeldungTerminVerspätet = true;
		public bool MeldungTerminDeadline = true;
		public bool MeldungKostenZuTeuer = true;
		public bool MeldungKostenMaschinenauslastung = true;
		
		public bool AngeboteAnzeigen = true;
		public bool KollisionInArbeitsgang = true;
		public bool KollisionInFertigungsauftrag = true;

		public bool KostenAusRessourcen;
		public bool ZeitenAusRessourcen;
		public bool MeldungPlanungAK;
		public int MarkierterFAindex;

		/// <summary>
		/// The holiday list and its range are neither read nor written by the constructor or Save;
		/// the initial range has its start after its end.
		/// </summary>
		public ArrayList Feiertage = new ArrayList();
		public System.DateTime FeiertageVonLokal = DateTime.MaxValue;
		public System.DateTime FeiertageBisLokal = DateTime.MinValue;
		
		private int scrollSpeed = 2;

		#region Parameter
		public bool IsReadOnlyUser
		{
			get
			{
				return userID <= 0;
			}
		}


		public int ScrollSpeed
		{
			get
			{
				return scrollSpeed;
			}
			set
			{
				if (value == scrollSpeed) return;
				// Clamps to 0 to 4: 7 becomes 4 and -1 becomes 0.
				scrollSpeed = Math.Max(0,Math.Min(4,value));
			}
		}
		#endregion


		#region Konstruktor und Laden/Saven

		private LeitstandEFNutzereinstellungen(int id)
		{
			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
				  "SELECT * FROM lefnutzereinstellungen WHERE UserID="+id))
			{
				userID = id;
				if (dr.Read())
				{
					// Bits 1 to 128 and 1024 are inverted (set means off), while 256 and 512 set
					// mean on. For example, 273 (1+16+256) turns FarbeNachFA and
					// KommentarInRessourcenÜbersicht off, KostenAusRessourcen on, the other
					// inverted flags on and ZeitenAusRessourcen off.
					int anzeigeoptionen = dr.GetInt32("anzeigeoptionen");
					FarbeNachFA = !((anzeigeoptionen & 1) == 1);
					PositionAnzeigen = !((anzeigeoptionen & 2) == 2);
					BearbeitungstypAnzeigen = !((anzeigeoptionen & 4) == 4);
					ArtikelBezeichnungAnzeigen = !((anzeigeoptionen & 8) == 8);
					KommentarInRessourcenÜbersicht = !((anzeigeoptionen & 16) == 16);
					AngeboteAnzeigen = !((anzeigeoptionen & 32) == 32);
					KollisionInArbeitsgang = !((anzeigeoptionen & 64) == 64);
					KollisionInFertigungsauftrag = !((anzeigeoptionen & 128) == 128);
					KostenAusRessourcen = ((anzeigeoptionen & 256) == 256);
					ZeitenAusRessourcen = ((anzeigeoptionen & 512) == 512);
					PfeileAnzeigen = !((anzeigeoptionen & 1024) == 1024);
				
					// Every message bit from 1 to 1024 is inverted; a set bit hides that message
					// type.
					int warnmeldungen = dr.GetInt32("warnmeldungen");
					MeldungKritisch = !((warnmeldungen & 1) == 1);			
					MeldungWarnung = !((warnmeldungen & 2) == 2);			
					MeldungInformation = !((warnmeldungen & 4) == 4);			
					MeldungPlanungAK = !((warnmeldungen & 8) == 8);				
					MeldungPlanungMasch = !((warnmeldungen & 16) == 16);				
					MeldungPlanungELFL = !((warnmeldungen & 32) == 32);				
					MeldungPlanungReihenfolge = !((warnmeldungen & 64) == 64);				
					MeldungTerminVerspätet = !((warnmeldungen & 128) == 128);				
					MeldungTerminDeadline = !((warnmeldungen & 256) == 256);				
					MeldungKostenZuTeuer = !((warnmeldungen & 512) == 512);				
					MeldungKostenMaschinenauslastung = !((warnmeldungen & 1024) == 1024);

					scrollSpeed = dr.GetInt32("scroll");
				}
				else
				{
					// User ID 0 starts with the comment in the resource overview switched off.
					if (id == 0)
					{
						KommentarInRessourcenÜbersicht = false;
					}
					// Stores the defaults so the next construction finds a row; MeldungPlanungAK,
					// false by default, is written as bit 8 and read back as false.
					Save();
				}
			}
		}

		public void Save()
		{
			// Mirrors the decoding in the constructor bit for bit, so a save followed by a load
			// returns the same flags.
			int anzeigeoptionen = 0;
			if (!FarbeNachFA)
				anzeigeoptionen += 1;
			if (!PositionAnzeigen)
				anzeigeoptionen += 2;
			if (!BearbeitungstypAnzeigen)
				anzeigeoptionen += 4;
			if (!ArtikelBezeichnungAnzeigen)
				anzeigeoptionen += 8;
			if (!KommentarInRessourcenÜbersicht)
				anzeigeoptionen += 16;
			if (!AngeboteAnzeigen)
				anzeigeoptionen += 32;
			if (!KollisionInArbeitsgang)
				anzeigeoptionen += 64;
			if (!KollisionInFertigungsauftrag)
				anzeigeoptionen += 128;
			if (KostenAusRessourcen)
				anzeigeoptionen += 256;
			if (ZeitenAusRessourcen)
				anzeigeoptionen += 512;
			if (!PfeileAnzeigen)
				anzeigeoptionen += 1024;

			int warnmeldungen = 0;
			if (!MeldungKritisch)
				warnmeldungen += 1;
			if (!MeldungWarnung)
				warnmeldungen += 2;
			if (!MeldungInformation)
				warnmeldungen += 4;
			if (!MeldungPlanungAK)
				warnmeldungen += 8;
			if (!MeldungPlanungMasch)
				warnmeldungen += 16;
			if (!MeldungPlanungELFL)
				warnmeldungen += 32;
			if (!MeldungPlanungReihenfolge)
				warnmeldungen += 64;
			if (!MeldungTerminVerspätet)
				warnmeldungen += 128;
			if (!MeldungTerminDeadline)
				warnmeldungen += 256;
			if (!MeldungKostenZuTeuer)
				warnmeldungen += 512;
			if (!MeldungKostenMaschinenauslastung)
				warnmeldungen += 1024;

			// Deleting and then inserting leaves one row per user.
			User.Current.Datenbankverbindung.nonquery("DELETE FROM lefnutzereinstellungen WHERE UserID="+userID);

			User.Current.Datenbankverbindung.nonquery("INSERT INTO lefnutzereinstellungen (UserID,warnmeldungen,anzeigeoptionen,scroll) VALUES (" + 
				userID + "," + warnmeldungen + "," + anzeigeoptionen + "," + scrollSpeed + ")");
		}

		public static LeitstandEFNutzereinstellungen GetNutzereinstellungen(int userID)
		{
			// Linear search of the cache; a miss constructs the settings, which may insert a row,
			// and caches them.
			foreach (LeitstandEFNutzereinstellungen n in LeitstandEFNutzereinstellungen.le)
				if (n.userID == userID)
					return n;
			LeitstandEFNutzereinstellungen ne = new LeitstandEFNutzereinstellungen(userID);
			le.Add(ne);
			return ne;
		}

		public static void Reset()
		{
			le.Clear();
		}
		#endregion
	}
}
