using System;
using System.Collections;
using System.Data;
using ArtikelModul;
using Benutzerverwaltung;
using LagerModul;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Technologien;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using Einplanung = PPS.Planung.Kapazitätsplanung.Einplanung;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Zusammenfassende Beschreibung für Fertigungsauftrag.
	/// </summary>
	public partial class Fertigungsauftrag : ILockableDatensatz
	{
		#region Variables

		/// <summary>
		/// NICHT_SPEICHERN and KEIN_HEADER share the value 0.
		/// </summary>
		public static int NICHT_SPEICHERN = 0;
		public static int POSITIONEN_UND_UA_SPEICHERN = 1;
		public static int NUR_POSITIONEN_SPEICHERN = 2;
		public static int KEIN_HEADER = 0;

		public static int TERMINIEREN = 1;
		public static int EINSTEUERN = 2;
		#endregion Variables

		#region Edit Methoden

		/// <summary>
		/// Frägt beim Server nach ob der Fertigungsauftrag bearbeitet werden könnte und sperrt ihn für andere user
		/// </summary>
		/// <returns>Gibt immer false zurück</returns>
		public bool QueryEditmode()
		{
			// Always returns false, even when the lock was obtained; callers must read
			// Editiermodus to learn whether editing is allowed.
			try
			{
				// Reload only after the lock is granted, so the edited state matches the locked
				// row version and not a copy read before the lock.
				if (rowVersionInfo.QueryEditmode())
				{
					Load(true);
				}

				if (Technologie != null)
				{
					// The Technologie is locked separately from the order row and is released
					// again in LeaveEditmode.
					Technologie.QueryEditmode();
				}
				return false;
			}
			catch (EditmodeFailedException ex)
			{
				// A lock held by another user is turned into an ApplicationException naming that
				// user, so callers only need to handle one exception type.
				throw new ApplicationException(
					Sprachtools.Translate("Der Fertigungsauftrag kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird!", ex.User.VollName));
			}
		}

		/// <summary>
		/// Bearbeitungssperre aufheben
		/// </summary>
		public void LeaveEditmode()
		{
			// When the edit form owns the record, it releases the lock itself, so the lock is kept
			// here.
			if (rowVersionInfo != null && !inEditFormGeladen)
			{
				rowVersionInfo.LeaveEditmode();
			}

			if (Technologie != null)
			{
				Technologie.LeaveEditmode();
			}
		}

		/// <summary>
		/// Gets or sets whether this record has been (will be) bound to the Fertigungsausftrag edit form. If so,
		/// the edit form will take care of locking/unlocking the record. The other controls (like the ajdust 
		/// dispo control in FeAuftragsEditForm2) do not have to deal with row version info then.
		/// </summary>
		public bool InEditFormGeladen
		{
			get { return inEditFormGeladen; }
			internal set
			{
				// Ownership by the edit form is only taken while the record is actually in edit
				// mode; otherwise the flag stays false and LeaveEditmode still releases the lock.
				if (value)
				{
					if (Editiermodus)
					{
						inEditFormGeladen = true;
					}
					else
					{
						inEditFormGeladen = false;
					}
				}
				else
				{
					inEditFormGeladen = false;
				}
			}
		}

		/// <summary>
		/// Gibt zurück ob der Auftrag im Bearbeitungsmodus ist
		/// </summary>
		public bool Editiermodus => rowVersionInfo == null || rowVersionInfo.Editiermodus;

		#endregion Edit Methoden

		#region Hauptpositionen / Unterpositionen

		/// <summary>
		/// Sucht eine Position im Fertigungsauftrag die der übergebenen MatZuordnungsBase entspricht.
		/// e.g. zu dem dieser Auftrag erstellt wurde, "Hauptposition" dieses Auftrags
		/// </summary>
		/// <param name="mp">Die MatZuordnungsBase zu dem ein Auftrag oder ein Unterauftrag erstellt wird</param>
		/// <param name="positionen">Die VOLLE Liste der Positionen in dem der Performancegewinn des Caching
		/// gerade dann eintritt wenn nicht für ein Element immer die ganze Liste durchsucht werden muss.</param> 
		/// <returns></returns>
		public static FertigungsauftragPosition FindMatBgFapByMatPos(MatZuordnungBase mp, ArrayList positionen)
		{
			// The first matching non-main Material or Technologie position wins; later duplicates
			// are never returned.
			foreach (FertigungsauftragPosition fap in positionen)
			{
				if (fap.Typ == PositionsTyp.Material || fap.Typ == PositionsTyp.Technologie)
				{
					if (!fap.IstHauptPosition)
					{
						// A TechPosMatZuordnungID of 0 matches any MatZuordnung; such a position
						// is then picked by TechPosID and variant alone.
						if (fap.TechPosMatZuordnungID == mp.MatZuOrdnungID || fap.TechPosMatZuordnungID == 0)
						{
							if (fap.TechPosID == mp.TechPosID && fap.WaWiArtikel != null && fap.WaWiArtikel.ID == mp.VariantenID)
							{
								return fap;
							}
						}
					}
				}
			}
			// Never returns null; a missing position is an exception, unlike GetPosition, which
			// returns null.
			throw new ApplicationException(Sprachtools.Translate("Es wurde keine Fertigungsauftragposition zu dem übergebenen MatZuordnungsBase - Objekt gefunden!"));
		}

		/// <summary>
		/// Liefert alle unterpositionen die auch wirklich zum Produzieren benötigt werden,
		/// ignoriert dabei delegierte Unterpositionen in UAs
		/// anders: arbeitsgänge, mat, und bestehen technologien, inkl. ungeborene Unteraufträge
		/// </summary>
		/// <returns></returns>
		public ArrayList GetAllePositionen()
		{
			// An order without a main position yields an empty list instead of null, so callers
			// can iterate without a check.
			if (HauptPosition == null)
			{
				return new ArrayList();
			}
			return HauptPosition.GetPositionen();
		}

		public FertigungsauftragPosition GetPosition(int fapID)
		{
			foreach (FertigungsauftragPosition fap in GetAllePositionen())
			{
				if (fap.ID == fapID)
				{
					return fap;
				}
			}
			return null;
		}

		/// <summary>
		/// Liefert alle Unterpositionen inklusive gelöschter positionen,
		/// von diesem und allen Unteraufträgen. 
		/// Extrem schnell, da nur über die dnotütiwne Objekte gelaufen wird.
		/// </summary>
		/// <returns></returns>
		public ArrayList GetAllePositionenInclGelöschte()
		{
			if (HauptPosition == null)
			{
				return new ArrayList();
			}
			return HauptPosition.GetPositionenInclGelöschte();
		}

		/// <summary>
		/// Liefert alle direkten Unterpositionen der Hauptposition
		/// </summary>
		/// <returns></returns>
		public ArrayList GetDirekteAGPositionen()
		{
			// The list returned is the main position's own collection, so changes to it change the
			// order.
			if (HauptPosition == null)
			{
				return new ArrayList();
			}
			return HauptPosition.UnterPositionen;
		}

		public ArrayList GetGelöschteAGPositionen()
		{
			if (HauptPosition == null)
			{
				return new ArrayList();
			}
			// These are the hidden (deleted) direct sub positions, used for the history of deleted
			// work steps.
			return HauptPosition.VerdeckteUnterPositionen;
		}

		/// <summary>
		/// Results are not cached, called for example in FeAuftragsEditForm2.Load shortly after the 
		/// Fertigungsauftrag (and hence its positions) has been loaded. When calling GetIstmengen() for each of these
		/// positions, the SourceDocuments collections of each are created, leaving no need to create them again.
		/// </summary>
		/// <param name="typen">Die gesuchten Positionstypen</param>
		/// <returns></returns>
		public ArrayList GetAllePositionen(ArrayList typen)
		{
			if (HauptPosition == null)
			{
				return new ArrayList();
			}
			return HauptPosition.GetPositionen(typen);
		}

		#endregion Hauptpositionen / Unterpositionen

		#region Statische Methoden

		/// <summary>
		/// Liste der FA Anzeigeklassen.
		/// </summary>
		/// <returns></returns>
		public static ArrayList GetErstellteFertigungsaufträge(int originalTechnologieID)
		{
			var conn = User.Current.Datenbankverbindung;
			var feaArr = new ArrayList();
			// Only orders still in status Erstellt are listed. BelegNr, Kunde and Lieferfrist of
			// FeAuftragAnzeige stay unset here.
			var sqlStr =
				"SELECT f.AuftragID, f.fpSollmenge, f.fpSollmengeWE, f.fpZusatzMenge, f.fpZusatzmengeWE, f.aAuftragnummer, f.eArt as Art " +
				"FROM fertigungsauftrag f " +
				"WHERE f.eStatus = " + (int)FertigungsauftragStatus.Erstellt + " and f.OriginaltechnologieID = " +
				originalTechnologieID;
			using (var rw = conn.getResultReaderEx(sqlStr))
			{
				while (rw.Read())
				{
					var f = new FeAuftragAnzeige
					{
						Art = FertigungsauftragArt.GetByID(rw.GetInt32("Art")),
						AuftragID = rw.GetInt32("AuftragID"),
						AuftragNr = rw.GetString("aAuftragnummer"),
						Sollmenge = WE.GetWertEinheit(rw, "fpSollmenge"),
						ZusatzMenge = WE.GetWertEinheit(rw, "fpZusatzmenge"),
					};
					feaArr.Add(f);
				}
			}
			return feaArr;
		}

		public ArrayList GetRessourcenBelegungen(bool rüstBelegungen, bool bearbeitungsBelegungen)
		{
			// At least one filter is required; with neither set the method throws instead of
			// returning all or no allocations.
			if (!rüstBelegungen && !bearbeitungsBelegungen)
			{
				throw new ApplicationException(Sprachtools.Translate("Es muss ein Filter für die Belegungen gewählt werden!"));
			}

			var als = new ArrayList();

			var sql = "SELECT ressourcenBelegungsID FROM ressourcenBelegung rb ";
			sql += "WHERE rb.feauID = " + ID + " ";

			// Both flags together select set-up and processing allocations with one IN clause.
			if (rüstBelegungen && bearbeitungsBelegungen)
			{
				sql += "AND rb.eBearbeitungsTyp IN (" + (int)Einplanung.Datenklassen.Bearbeitungstyp.Rüst + ", " + (int)Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf + ") ";
			}
			else if (rüstBelegungen)
			{
				sql += "AND rb.eBearbeitungsTyp = " + (int)Einplanung.Datenklassen.Bearbeitungstyp.Rüst + " ";
			}
			else if (bearbeitungsBelegungen)
			{
				sql += "AND rb.eBearbeitungsTyp = " + (int)Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf + " ";
			}

			using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (reader.Read())
				{
					var rb = new Einplanung.Datenklassen.Ressourcenbelegung(reader.GetInt32("ressourcenBelegungsID"));
					als.Add(rb);
				}
			}

			return als;
		}

		#endregion Statische Methoden

		#region Abruf weiterer informationen in der DB

		/// <summary>
		/// Sucht die FAP zu einer übergebenen TechnologiePosition unter den direkten Arbeitsgängen dieses FA
		/// </summary>
		/// <param name="techPosID"></param>
		/// <returns></returns>
		public FertigungsauftragPosition FindFapByTechPosID(int techPosID)
		{
			foreach (FertigungsauftragPosition fap in GetDirekteAGPositionen())
			{
				if (fap.TechPosID == techPosID)
				{
					return fap;
				}
			}
			return null;
		}

		/// <summary>
		/// Gibt eine Liste mit allen historischen Einträgen zurück
		/// </summary>
		/// <returns></returns>
		public ArrayList GetHistory()
		{
			var als = new ArrayList();
			// Only direct work steps are read here, while GetHistory(bool) reads all positions
			// including sub positions.
			foreach (FertigungsauftragPosition fap in GetDirekteAGPositionen())
			{
				als.AddRange(fap.History);
			}
			return als;
		}

		public ArrayList GetHistoryGelöschteAG()
		{
			var als = new ArrayList();
			foreach (FertigungsauftragPosition fap in GetGelöschteAGPositionen())
			{
				als.AddRange(fap.History);
			}
			return als;
		}

		/// <summary>
		/// Gibt eine Liste mit allen historischen Einträgen zurück, die durch BDE-Ereignisse entstanden sind
		/// </summary>
		/// <returns></returns>
		private ArrayList GetHistory(bool bde)
		{
			var als = new ArrayList();
			foreach (FertigungsauftragPosition fap in GetAllePositionen())
			{
				als.AddRange(fap.History);
			}
			// Walk backwards so RemoveAt does not shift the entries still to be checked.
			for (int i = als.Count - 1; i >= 0; i--)
			{
				if (((FertigungsauftragHistory)als[i]).BDEEingabe != bde)
				{
					als.RemoveAt(i);
				}
			}
			return als;
		}

		public ArrayList GetHistoryNurBDE()
		{
			return GetHistory(true);
		}

		public ArrayList GetHistoryNurAuto()
		{
			return GetHistory(false);
		}


		/// <summary>
		/// Gibt die nächste Postion innerhalb des als Referenz gegebbenen Arbeitsganges aus. Wenn dies die erste Position ist, so ist die Nummer 10.
		/// </summary>
		/// <param name="fap">Der als Referenz gegebene Arbeitsgang, kann auch die Hauptposition sein</param>
		/// <returns></returns>
		private int GetNextPosNummerInt(FertigungsauftragPosition fap)
		{
			if (fap == null)
			{
				throw new ArgumentNullException(Sprachtools.Translate("fap"));
			}

			// Only the part after the last '-' counts. Example: sub positions "10-20" and "10-30"
			// give 30, so the result is 40; with no sub positions the result is 10.
			const string str = "-";
			int retValLast = 0, retValAct;
			foreach (FertigungsauftragPosition unterFap in fap.UnterPositionen)
			{
				string[] posStr = unterFap.PositionsNummer.Split(str.ToCharArray());
				// A segment that is not a plain integer makes int.Parse throw.
				retValAct = int.Parse(posStr[posStr.Length - 1]);
				if (retValAct > retValLast)
				{
					retValLast = retValAct;
				}
			}
			return retValLast + 10;
		}

		#endregion Abruf weiterer informationen in der DB

		#region overridden methodes für die anzeige

		public override string ToString()
		{
			return VolleNummer;
		}

		#endregion overridden methodes für die anzeige

        #region Methoden für den LagerTab

        /// <summary>
        /// Gibt einen Booleanwert zurück der anzeigt ob bereits alle Unterpositionen im FA produziert wurden.
        /// NICHT bei zusätzlicher Produktion prüfen, nur bei einfacher Produktion.
        /// </summary>
        /// <returns></returns>
        public bool UnterPositionenVollständig()
        {
            bool vollst = true;
            foreach (FertigungsauftragPosition fap in GetAllePositionen())
            {
                // The main position is skipped; only its sub positions must reach their planned
                // quantity. The loop stops at the first shortfall.
                if (!fap.IstHauptPosition && fap.IstMenge < fap.SollMenge)
                {
                    vollst = false;
                    break;
                }
            }
            return vollst;
        }

        /// <summary>
        /// Gibt einen Booleanwert zurück der anzeigt ob bereits die gesamte Sollmenge im FA produziert wurde.
        /// NICHT bei zusätzlicher Produktion prüfen, nur bei einfacher Produktion.
        /// </summary>
        /// <returns></returns>
        public bool HauptPositionVollständig()
        {
			// Reaching exactly the planned quantity counts as complete.
			if (HauptPosition.IstMenge < HauptPosition.SollMenge)
			{
				return false;
			}
			return true;
        }

        /// <summary>
        /// Liefert true zurück wenn ein Lagerplatz für den Hauptartikel
        /// und alle technologien die zusätzlich produziert werden sollen
        /// festgelegt worden sind.
        /// </summary>
        /// <returns></returns>
        public bool LagerbereicheÜberprüfen()
        {
            // Without a storage place for the main article the check fails before the technologies
            // are looked at.
            if (HauptPosition.Lagerplatz == null)
            {
                return false;
            }
            else
            {
				bool vollst = true;
				var als = new ArrayList();
            	als.Add(PositionsTyp.Technologie);

            	foreach(FertigungsauftragPosition fap in GetAllePositionen(als))
				{
                    // prüfe ob bei den Technologien beigegeben wurde ob diese zusätzlich produziert werden
					if (fap.Zusatzproduktion && fap.Lagerplatz == null)
					{
                        vollst = false;
                        break;
                    }
				}
                return vollst;
            }
        }

        /// <summary>
        /// Über alle für die Produktion genutzte Positionen durchiterieren und sofern sie Seriennummerpflichtig sind
        /// FAP.Seriennummermengen gegen sie FAP.Menge testen
        /// </summary>
        /// <returns></returns>
        public bool SeriennrMengenÜberprüfen()
        {
            bool vollst = true;

            // iteriert über alle Positionen des Fertigungsauftrages, und bezieht folglich auch die Unteraufträge mit ein
            var als = new ArrayList();
            als.Add(PositionsTyp.Technologie);

            foreach (FertigungsauftragPosition fap in GetAllePositionen(als))
            {
                //Prüfe ob die Seriennummermenge in dieser FAP einen Wert > 0 enthält.
				//und ob die EffektivMenge durch die Seriennummernmenge teilbar ist.
				if ((fap.Zusatzproduktion || fap.IstHauptPosition) && fap.IstSeriennummerpflichtig)
                {
                    // The zero test comes first so the modulo never divides by zero. Example:
                    // quantity 10 with serial quantity 5 passes, with serial quantity 3 fails
                    // (remainder 1).
                    if ((fap.SeriennrMenge.Wert == 0.0m) || ((fap.MengeEF.Wert % fap.SeriennrMenge.Wert) != 0.0m))
                    {
                        vollst = false;
                        break;
                    }
                }
            }
            return vollst;
        }

        public bool LieferantenUndLagerÜberprüfen(out string message)
        {
            var als = new ArrayList();
       		als.Add(PositionsTyp.Material);
			als.Add(PositionsTyp.Arbeitsgang);
			message = "";
			foreach (FertigungsauftragPosition fap in GetAllePositionen(als))
			{
			    // Work steps are always checked; other positions only when MengeFF is not zero.
			    if (fap.Typ == PositionsTyp.Arbeitsgang || fap.MengeFF.Wert != 0.0m)
			    {
			        foreach (FertigungsauftragPosition matFap in fap.UnterPositionen)
			        {
			            if (matFap.Typ == PositionsTyp.Material)
			            {
                            // The first failing material ends the check; message then names only
                            // that material.
                            if (matFap.Lieferant == null)
			                {
			                    message = "Bitte geben Sie einen Lieferanten für " + matFap.Bezeichnung + " an.";
			                    return false;
			                }
                            
			                // A material whose article has no storage variants fails.
			                if (matFap.Typ != PositionsTyp.Arbeitsgang && matFap.WaWiArtikel.LagerVarianten.Count == 0)
			                {
			                    message = "Bitte legen Sie einen Lagerbereich für " + matFap.Bezeichnung + " an.";
			                    return false;
			                }
			            }
			        }
			    }
			}

			return true;
        }
		#endregion

        #region Deleted, Interfaces und customization
		/// <summary>
		/// Always false; this order never reports itself as deleted through this interface.
		/// </summary>
		public bool Deleted => false;

        public Fenvito.Customizing.IData Data
        {
            get
            {
                // Created on first access and reused afterwards.
                if (_customizing == null)
                {
                    _customizing = new Fenvito.Customizing.Record(this, Fenvito.Dal.Schema.Tables.Fertigungsauftrag);
                }

                return _customizing;
            }
        }
        #endregion

        #region öffentl. statische Methoden
        /// <summary>Ordnet den Fertigungsauftrag dem angegebenen artikel zu und gibt eine Liste von <see cref="LagerModul.Lagerplanung"/> zurück</summary>
        /// <param name="auftrag">Der Fertigungsauftrag de rarbeitet wird</param>
        /// <param name="artikel">Der Artikel mit dem gearbeitet wird</param>
        /// <returns>Liste von <see cref="LagerModul.Lagerplanung"/></returns>
        public static Lagerplanung[] GetLagerPlanung(Fertigungsauftrag auftrag, Artikel artikel)
        {
            var list = new ArrayList();
            // With a null order or article the result is an empty array, not null.
            if (auftrag != null && artikel != null)
            {
                string SQLStr = "SELECT LagerplanungID FROM Lagerplanung WHERE FertigungsAuftragID=" + auftrag.ID + " AND VariantenID=" + artikel.VariantenID;
                var reader = User.Current.Datenbankverbindung.getResultReaderEx(SQLStr);
                using (reader)
                {
                    while (reader.Read())
                    {
                        var id = reader.GetInt32(0);
                        list.Add(new Lagerplanung(id));
                    }
                }
            }

            return (Lagerplanung[])list.ToArray(typeof(Lagerplanung));
        }
        /// <summary>Gibt die Lagerplanungen aus, für einen bestimmten Lagerbereich, die noch nicht vom Auftrag entnommen sind.</summary>
        /// <param name="artikel">Der <see cref="ArtikelModul.Artikel"/> mit dem gearbeitet wird</param>
        /// <param name="lb">Der Lagerbereich für den disponiert werden soll</param>
        /// <param name="nachStartDatumSortieren">ob das Ergebnis nach dem EinsteuerDatum sortiert werden soll</param>
        /// <returns>Liste von <see cref="LagerModul.Lagerplanung"/></returns>
        public static Lagerplanung[] GetLagerPlanung(Artikel artikel, LagerBereich lb, bool nachStartDatumSortieren)
        {
            var list = new ArrayList();
            if (artikel != null)
            {
                string SQLStr;
                if (nachStartDatumSortieren)
                {
                    // Start date falls back in order: wished start, released date, created
                    // date, and finally the planned date of the storage plan. The LEFT JOIN
                    // keeps plans that have no order.
                    SQLStr = "SELECT lagerplanungID FROM (SELECT IF (fa.datewunschstart IS NULL, IF (fa.dateeingesteuert IS NULL, IF (fa.dateangelegt IS NULL, lp.datetermin, fa.dateangelegt), fa.dateeingesteuert), fa.dateWunschstart) AS dateStart, lp.lagerplanungid FROM lagerplanung lp LEFT JOIN Fertigungsauftrag fa ON lp.FertigungsauftragID = fa.AuftragID";
                    if (lb != null)
                    {
                        // With a storage area given, only plans whose storage place lies in
                        // that area are returned; with null all areas count.
                        SQLStr += " JOIN lagerplatz lplatz ON lplatz.lagerplatzid=lp.lagerplatzid AND lplatz.lagerbereichID=" + lb.ID;
                    }
                    // Only reserved plans are returned. The ID as second sort key keeps the
                    // order stable for plans with the same date.
                    SQLStr += " WHERE lp.VariantenID=" + artikel.VariantenID + " AND lp.ePlanungstyp=" + (int)LagerplanungsTyp.Reserviert + ") AS tabelle ORDER BY dateStart ASC, lagerplanungID ASC";
                }
                else
                {
                    SQLStr = "SELECT lp.LagerplanungID FROM Lagerplanung lp";
                    if (lb != null)
                    {
                        SQLStr += " JOIN lagerplatz lplatz ON lplatz.lagerplatzid=lp.lagerplatzid AND lplatz.lagerbereichID=" + lb.ID;
                    }
                    // Unsorted by start date, plans are ordered by their own planned date,
                    // again with the ID as tie-breaker.
                    SQLStr += " WHERE lp.VariantenID=" + artikel.VariantenID + " AND lp.ePlanungstyp=" + (int)LagerplanungsTyp.Reserviert + " ORDER BY lp.dateTermin ASC, lp.LagerplanungID ASC";
                }
                var reader = User.Current.Datenbankverbindung.getResultReaderEx(SQLStr);
                using (reader)
                {
                    while (reader.Read())
                    {
                        // Unlike the order-based overload, entries are built with
                        // Lagerplanung.Load.
                        list.Add(Lagerplanung.Load(reader.GetInt32(0)));
                    }
                }
            }
            return (Lagerplanung[])list.ToArray(typeof(Lagerplanung));
        }
        /// <summary>Gibt die Lagerplanungen aus, für einen bestimmten Lagerort</summary>
        /// <param name="artikel">Der <see cref="ArtikelModul.Artikel"/> mit dem gearbeitet wird</param>
        /// <param name="lager">Der <see cref="LagerModul.Lager"/> für den disponiert werden soll, oder null wenn für alle Lagerorte disponiert werden soll</param>
        /// <param name="nachStartDatumSortieren">ob das Ergebnis nach dem EinsteuerDatum sortiert werden soll</param>
        /// <returns>Liste von <see cref="LagerModul.Lagerplanung"/></returns>
        public static Lagerplanung[] GetLagerPlanung(Artikel artikel, Lager lager, bool nachStartDatumSortieren)
        {
            var list = new ArrayList();
            if (artikel != null)
            {
                string SQLStr;
                if (nachStartDatumSortieren)
                {
                    SQLStr = "SELECT lagerplanungID FROM (SELECT IF (fa.datewunschstart IS NULL, IF (fa.dateeingesteuert IS NULL, IF (fa.dateangelegt IS NULL, lp.datetermin, fa.dateangelegt), fa.dateeingesteuert), fa.dateWunschstart) AS dateStart, lp.lagerplanungid FROM lagerplanung lp LEFT JOIN Fertigungsauftrag fa ON lp.FertigungsauftragID = fa.AuftragID";
                    if (lager != null)
                    {
                        // The storage location is reached through storage place and storage
                        // area; with null all locations count.
                        SQLStr += " JOIN lagerplatz lplatz ON lplatz.lagerplatzid=lp.lagerplatzid JOIN lagerbereich lb ON lplatz.lagerbereichID=lb.lagerbereichid AND lb.lagerortid=" + lager.ID;
                    }
                    SQLStr += " WHERE lp.VariantenID=" + artikel.VariantenID + " AND lp.ePlanungstyp=" + (int)LagerplanungsTyp.Reserviert + ") AS tabelle ORDER BY dateStart ASC, lagerplanungID ASC";
                }
                else
                {
                    SQLStr = "SELECT lp.LagerplanungID FROM Lagerplanung lp";
                    if (lager != null)
                    {
                        SQLStr += " JOIN lagerplatz lplatz ON lplatz.lagerplatzid=lp.lagerplatzid JOIN lagerbereich lb ON lplatz.lagerbereichID=lb.lagerbereichid AND lb.lagerortid=" + lager.ID;
                    }
                    SQLStr += " WHERE lp.VariantenID=" + artikel.VariantenID + " AND lp.ePlanungstyp=" + (int)LagerplanungsTyp.Reserviert + " ORDER BY lp.dateTermin ASC, lp.LagerplanungID ASC";
                }

                var reader = User.Current.Datenbankverbindung.getResultReaderEx(SQLStr);
                using (reader)

                {
                    while (reader.Read())
                    {
                        list.Add(Lagerplanung.Load(reader.GetInt32(0)));
                    }
                }
            }

            return (Lagerplanung[])list.ToArray(typeof(Lagerplanung));
        }

        #endregion			

        #region öffentl. Methoden
        /// <summary>
        /// Gibt für jede Fertigungsposition das Datum für GeplanteBelegung aus.
        /// </summary>
        /// <returns>key = matPosID / value = Termin</returns>
        public Hashtable GetDispositionsDaten()
        {
            var ht = new Hashtable();
            // The earliest reserved date per material position is used, so each matposid appears
            // at most once and Hashtable.Add does not meet a duplicate key.
            string strSQL = "SELECT MIN(datetermin) AS datum, matposid FROM lagerplanung WHERE eplanungstyp="
                + (int)LagerplanungsTyp.Reserviert + " AND fertigungsauftragid=" + this.ID
                + " GROUP BY matposid";
            using (var rw = User.Current.Datenbankverbindung.getResultReaderEx(strSQL))
            {
                while (rw.Read())
                {
                    // Groups without a date are left out, so a missing key means no reserved date.
                    if (!rw.IsDBNull("datum"))
                    {
                        ht.Add(rw.GetNullsafeInt("matposid"), rw.GetDateTime("datum"));
                    }
                }
            }
            return ht;
        }

        /// <summary>
        /// Summe der bereits produzierten Menge aus ausgesteuerten Entnahmen.
        /// </summary>
        /// <param name="auftrag">Fertigungsauftrag der ausgesteuert wurde</param>
        /// <param name="matPos">Material</param>
        /// <returns></returns>
        public static WertEinheit EntnommeneMenge(Fertigungsauftrag auftrag, MaterialPosition matPos)
        {
            // Returns null when an argument is null, but zero in the article's PPS unit when
            // nothing was withdrawn.
            WertEinheit weEntnommen = null;
            if (auftrag != null && matPos != null)
            {
                weEntnommen = new WertEinheit(0.0m, matPos.Artikel.BasisArtikel.PPSEinheit);
                // Only carried-out withdrawals of this order whose position belongs to the given
                // technology position count.
                string strSQL = @"SELECT e.fpMenge as fpMenge, e.fpMengeWE as fpMengeWE FROM EntnahmeEinlagerungZuo e JOIN FertigungsauftragsPosition p ON e.PositionID = p.PositionID WHERE e.bDurchgefuehrt=1 AND e.bEntnahme=1 AND e.AuftragID=" + auftrag.ID + " AND (SELECT TechPosID FROM FertigungsauftragsPosition f WHERE f.PositionID=p.PositionID LIMIT 1) =" + matPos.TechPosID;
                using (var rw = User.Current.Datenbankverbindung.getResultReaderEx(strSQL))
                {
                    while (rw.Read())
                    {
                        if (!rw.IsDBNull("fpMenge"))
                        {
                                // sicherheitshalber überprüfen ob einheiten übereinstimmen
                            var weDaten = WE.GetWertEinheit(rw, "fpMenge");
                            // Quantities of another unit category are skipped silently instead of
                            // being converted, so the sum can be below the real withdrawal.
                            if (weDaten.AktEinheit.Kategorie == weEntnommen.AktEinheit.Kategorie)
                            {
                                weEntnommen += weDaten;
                            }
                        }
                    }
                }
            }
            return weEntnommen;
        }
        #endregion

        #region Prüfungen

        /// <summary>
        /// Bricht mit einer Exception ab, wenn die Einheit der Ausbringmenge des letzten Arbeitsganges
        /// nicht zur Losgröße der Technologie passt. Die Unteraufträge werden ebenfalls geprüft.
        /// </summary>
        public void AbbruchBeiEinheitenkonflikt()
        {
            // Sub orders are checked recursively after this order; the first conflict found aborts
            // with an exception.
            if (Technologie.EinheitenkonfliktLosgrößeLetzterAG())
            {
                throw new ApplicationException(Sprachtools.Translate("Technologie") + ": " + Technologie.Nummer + " - " + Technologie.Bezeichnung + "\r\n"
                    + Sprachtools.Translate("Einheiten von Ausbringmenge des letzten Arbeitsganges und der Losgröße der Technologie sind verschieden."));
            }

            foreach (Fertigungsauftrag unterAuftrag in UnterAufträge)
            {
                unterAuftrag.AbbruchBeiEinheitenkonflikt();
            }
        }

        /// <summary>
        /// Bricht mit einer Exception ab, wenn der Hauptartikel oder ein Artikel der Positionen gesperrt ist.
        /// Die Unteraufträge werden ebenfalls geprüft.
        /// </summary>
        public void AbbruchBeiArtikelSperre()
        {
            // Articles with ID 0 or 1 are never treated as blocked, even when the block flag is
            // set.
            if (HauptPosition.WaWiArtikel.BasisArtikel.ArtikelSperre && HauptPosition.WaWiArtikel.BasisArtikel.ID > 1)
            {
                throw new ApplicationException(VolleNummer + "\r\n" + Sprachtools.Translate("Der Artikel ist gesperrt") + ": "
                    + HauptPosition.WaWiArtikel.Artikelnummer + " - " + HauptPosition.Bezeichnung);
            }

            // Level 0 is the direct work steps; their own sub positions are checked as level 1,
            // deeper levels are not visited.
            AbbruchBeiArtikelSperre(HauptPosition.UnterPositionen, 0);

            // Each sub order checks its own main position and positions, so blocks in sub orders
            // also abort.
            foreach (Fertigungsauftrag unterAuftrag in UnterAufträge)
            {
                unterAuftrag.AbbruchBeiArtikelSperre();
            }
        }

        private void AbbruchBeiArtikelSperre(ArrayList fapc, int level)
        {
            foreach (FertigungsauftragPosition fap in fapc)
            {
                if (fap.Typ == PositionsTyp.Material || fap.Typ == PositionsTyp.Technologie)
                {
                    if (fap.WaWiArtikel.BasisArtikel.ArtikelSperre && fap.WaWiArtikel.BasisArtikel.ID > 1)
                    {
                        throw new ApplicationException(VolleNummer + "\r\n" + Sprachtools.Translate("Der Artikel ist gesperrt") + ": "
                            + fap.WaWiArtikel.Artikelnummer + " - " + fap.Bezeichnung);
                    }
                }

                if (level < 1)
                {
                    AbbruchBeiArtikelSperre(fap.UnterPositionen, level + 1);
                }
            }
        }

        /// <summary>
        /// Prüft ob der Fertigungsauftrag eingesteuert werden kann.
        /// </summary>
        /// <returns>Eine Fehlermeldung, oder einen leeren String wenn eingesteuert werden kann</returns>
        public string EinsteuernPreCheck()
        {
            // Checks run in this order and the first failing one decides the message; an empty
            // string means the order may be released.
            if (Fertigungsauftragtyp == FertigungsauftragTyp.Angebot)
            {
                return Sprachtools.Translate("{0} ist ein Fertigungsangebot! Angebote können nicht eingesteuert werden.", VolleNummer);
            }

            if (Technologie == null)
            {
                return Sprachtools.Translate("Dem Fertigungsauftrag {0} ist keine Technologie zugewiesen.\r\nEinsteuern abgebrochen.", VolleNummer);
            }

            if (Technologie.Positioncollection.Count == 0)
            {
                return Sprachtools.Translate("Dem Fertigungsauftrag {0} sind keine Arbeitsgänge zugewiesen.\r\nEinsteuern abgebrochen.", VolleNummer);
            }

            // Only orders that are disponiert, ausgesteuert, terminiert or erstellt may be
            // released.
            if (Status != FertigungsauftragStatus.Disponiert && Status != FertigungsauftragStatus.Ausgesteuert
                && Status != FertigungsauftragStatus.Terminiert && Status != FertigungsauftragStatus.Erstellt)
            {
                return Sprachtools.Translate("Der Auftrag {0} muss im Status 'disponiert', 'terminiert', 'erstellt' oder 'ausgesteuert' sein.\r\nEinsteuern abgebrochen.", VolleNummer);
            }

            return "";
        }

        #endregion
    }

    /// <summary>
    /// Display row for created orders; filled by GetErstellteFertigungsaufträge.
    /// </summary>
    public class FeAuftragAnzeige
    {
        public string AuftragNr;
        public int AuftragID;
        public WertEinheit Sollmenge;
        public WertEinheit ZusatzMenge;
        public string BelegNr;
        public string Kunde;
        public FenvitoDate Lieferfrist;
        public FertigungsauftragArt Art;
    }
}
