using System;
using System.Collections;
using PPS;
using PPS.Data;
using PPS.Ressourcen;
using Betriebskalender.Betriebskalender;
using Betriebskalender.EinsatzPlanung;
using PPS.Planung.Technologien.Zeitplanung;
using Fenvito.Globalization;
using Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{


	/// <summary>
	/// Für die Einplanung müssen häufig die Verfügbarkeitstage und Schichtmodelle ausgelesen werden.
	/// Um Lesezugriffe zu reduzieren und die Lesezugriffprozedur zu kapselnm wird diese Klasse verwendet. 
	/// </summary>
	public class SchichtKapazitätBuilder
	{
		/// <summary>
		/// Beim Wiederholen einer Einplanungsiteration braucht wieder die vergangenen 'Schichttage' in der richtigen
		/// Reihenfolge reproduziert werden. Dieser Cache macht es möglich diese Schichttage ohne DB-Anstoß zu Rekonstruieren 
		/// (außer die 'referentielle Integrität' ist gefährdet)
		/// </summary>
		public class RessourcenSchichtmodellZuordnung 
		{
			public IRessourcenInterface iri;
			public SchichtmodellEinsatzplanungZuordnung[] sez;
			
			public RessourcenSchichtmodellZuordnung(){}
			
			public RessourcenSchichtmodellZuordnung(IRessourcenInterface iri, SchichtmodellEinsatzplanungZuordnung[] sez)
			{
				this.iri = iri;
				this.sez = sez;
			}
		}

		public class SchichtmodellEinsatzplanungZuordnung 
		{
			public Zeitmodell zm;
			public EinsatzplanungObjekt[] epo;

			/// <summary>
			/// HasTable Mapping von Tag-und-Woche-zu-EinsatzplanungsObjekt
			/// Wird hier gecached für performante Zugriffe
			/// </summary>
			private System.Collections.Hashtable htTab;

			public EinsatzplanungObjekt GetEpo(int dayOfWeek, int aktWoNo)
			{
				// The table is built once on first call from epo; changing epo afterwards does not
				// refresh it.
				if(htTab == null)
				{
					// Capacity is only a sizing hint, so an empty epo still yields a valid table
					// and every lookup returns null.
					htTab = new System.Collections.Hashtable(1 + epo.Length); 
					foreach(EinsatzplanungObjekt tmpEpo in epo)
					{
						// The key packs weekday and week number as (WoTag << 8) + WoNr, e.g.
						// Tuesday of week 3 gives 2*256+3 = 515; week numbers of 256 or more would
						// collide with the next weekday.
						if(!htTab.ContainsKey((tmpEpo.WoTag << 8) + tmpEpo.WoNr))
						{
							htTab.Add((tmpEpo.WoTag << 8) + tmpEpo.WoNr, tmpEpo);
						}
					}
				}
				
				if(htTab.ContainsKey((dayOfWeek << 8) + aktWoNo))
					return (EinsatzplanungObjekt)htTab[(dayOfWeek << 8) + aktWoNo];
				// Null means the time model has no entry for that weekday and week.
				return null;
			}
			public SchichtmodellEinsatzplanungZuordnung(){}

			public SchichtmodellEinsatzplanungZuordnung(Zeitmodell zm, EinsatzplanungObjekt[] epo)
			{
				this.zm = zm;
				this.epo = epo;
			}
		}

		public RessourcenSchichtmodellZuordnung[] RessSchichtmodellZuordnung
		{
			get
			{
				return resSmZuo;
			}
		}

		ArrayList ressourcen;
		RessourcenSchichtmodellZuordnung[] resSmZuo;

		/// <summary>
		/// Diese Änderung bildet die Verfügbarkeit für einen Tag ab
		/// d.h die Arbeitszeit und die Unterbrechungen sind auf den Tag gerundet
		/// Zusätzlich ist ein Objekt des SCheduling-Typs angegeben, der ein Bezug zum SchichtBuilder 
		/// angibt (also für wen er für welchen Tag aufgelöst wurde)
		/// </summary>
		public SchichtKapazitätBuilder(ArrayList ressourcen)			
		{
			if (ressourcen == null) 
				throw new System.NullReferenceException(Sprachtools.Translate("Die Ressourcensammlung zur Bildung des Schichtmodells ist nicht initialisiet"));

			this.ressourcen = new ArrayList();
			// Only machines and workers are kept; other resources in the list get no shift data
			// and are skipped silently.
			foreach(IRessourcenInterface curriRessouce in ressourcen)
				if(curriRessouce is Maschine ||
					curriRessouce is Arbeitskraft)
					this.ressourcen.Add(curriRessouce);
			
			
			{
				// resSmZuo is filled once here in the order of the filtered list, so Build always
				// reports resources in that order.
				resSmZuo = new RessourcenSchichtmodellZuordnung[this.ressourcen.Count];

				for(int i=0; i<this.ressourcen.Count; i++)
				{
					resSmZuo[i] = new RessourcenSchichtmodellZuordnung();
					resSmZuo[i].iri = (IRessourcenInterface) this.ressourcen[i];
					// Time models and their planning entries are copied into arrays now, so later
					// Build calls read the arrays and not the collections.
					SchichtmodellEinsatzplanungZuordnung[] sez = new SchichtmodellEinsatzplanungZuordnung[resSmZuo[i].iri.ZeitPlanungObjekt.ZeitmodellCollection.Count];
					for(int j=0; j<sez.Length; j++)
					{
						sez[j] = new SchichtmodellEinsatzplanungZuordnung();
						sez[j].zm = resSmZuo[i].iri.ZeitPlanungObjekt.ZeitmodellCollection[j];
						sez[j].epo = new EinsatzplanungObjekt[sez[j].zm.EinsatzplanungCollection.Count];
						for(int p=0; p<sez[j].zm.EinsatzplanungCollection.Count; p++)
							sez[j].epo[p] = sez[j].zm.EinsatzplanungCollection[p];
					}
					resSmZuo[i].sez = sez;
				}
			}
		}


		/// <summary>
		/// Für die Einplanung müssen häufig die Verfügbarkeitstage und Schichtmodelle ausgelesen werden.
		/// Um Lesezugriffe zu reduzieren und die Lesezugriffprozedur zu kapsel wird eine Methode bereitgestellt, 
		/// die das Schichtmodell direkt aufbaut. D.h. die Reihenfolge der Ressourcensammlung muß für mehre Builds 
		/// beibehalten werden (damit die Caches greifen)
		/// Der Tag, der bei der Regelung in 'Verfügbarkeiten auf anderen Tagen einsehen' untersucht wird, wird extra markiert
		/// </summary>
		public RessourcenVerfügbarkeit Build(DateTime date_for_build /*Tag, der untersucht wird*/, bool AddPreviousDay /*Tag, der vorher eingeplant wurde*/)
		{
			ArrayList schichttage = new ArrayList();

			// C#'s Wochentag wird vom Sonntag angegeben; wochentag ist vom Montag aus welt
			int wochentag = (int)date_for_build.DayOfWeek;
			// DayOfWeek counts Sunday as 0; mapping it to 7 gives Monday=1 … Sunday=7, the scale
			// WoTag and the Von_k/Bis_k index use.
			if (wochentag == 0) 
				wochentag = 7;
			DateTime yesterday = DateTime.MinValue;
			// AddDays(-1) throws for DateTime.MinValue; yesterday then stays at MinValue, and the
			// Year > 1 check below skips the previous day.
			try
			{
				yesterday = date_for_build.Date.AddDays(-1);
			}
			catch{}

			bool thisDayIsAbwessenheitsTag=false;
			bool yesterdayIsAbwessenheitsTag=false;
			// These flags are set across all resources, so leave or sickness of any one resource
			// marks the day absent for every resource.
			for(int i=0; i<resSmZuo.Length; i++)
			{
				foreach(AbwesenheitObj abw in resSmZuo[i].iri.ZeitPlanungObjekt.ZeitmodellCollection.AbwesenheitsListe)
				{
					if((abw.AbwesenheitArt == AbwesenheitsTyp.Urlaub) ||
						(abw.AbwesenheitArt == AbwesenheitsTyp.Krank))
					{
						// AbwZeitBis.AddDays(1) makes the end date inclusive: leave ending on the
						// 5th still covers the whole 5th.
						if(abw.AbwZeitVon <= date_for_build &&
							abw.AbwZeitBis.AddDays(1) > date_for_build.Date)
							thisDayIsAbwessenheitsTag = true;

						if(abw.AbwZeitVon <= yesterday &&
							abw.AbwZeitBis.AddDays(1) > yesterday.Date)
							yesterdayIsAbwessenheitsTag = true;
					}

				}
			}
			
			//
			// Für alle übergebenen Ressourcen wird "Verfügbarkeitstag" ausgemacht.
			// 
			bool schichttag_hinzugefügt = false;
			{
				for(int i=0; i<resSmZuo.Length; i++)
				{
					bool schichtFoundForThisRessouceForDate = false;
					bool schichtFoundForThisRessouceForYesterdayIsSet = false;

					for(int j=0; j<resSmZuo[i].sez.Length; j++)
					{
						Zeitmodell zm = resSmZuo[i].sez[j].zm;

						//
						// Am Vorgebenen Tag kann immer noch eine Schicht stattfinden, wenn dieser nach dem einbezogenen
						// statt findet, dann hat die Ressource keine Schicht
						//
						if(AddPreviousDay)
						{
							// Only the first time model current on yesterday contributes the
							// previous day, because the flag stops later models.
							if(	yesterday.Year > 1 &&
								!schichtFoundForThisRessouceForYesterdayIsSet &&
								zm.IsAktuell(yesterday) &&
								!yesterdayIsAbwessenheitsTag)
							{

								//
								// Wochentag holen und ggf. Sonntag zu 7 machen.
								// 
								int newWochentag = wochentag - 1;
								// Monday (1) minus one gives 0, which wraps to Sunday (7).
								if (newWochentag == 0) 
								{
									newWochentag = 7;
								}
								
								//
								// Aktuelle Woche bestimmen.
								//
								schichtFoundForThisRessouceForYesterdayIsSet = true;
								int aktWoche = zm.AktWoNummer(zm.AbstandWochen(yesterday, zm.Beginn));

								//
								// Ist der Abweichende Tag eine Arbeitstag, so ist der Suchvorgang beendet und
								// 'schichttag_hinzugefügt' gesetzt 
								//
								Betriebskalendar bk = null;
								for(int k=0; k<resSmZuo[i].sez[j].epo.Length; k++)
								{
									EinsatzplanungObjekt epo = resSmZuo[i].sez[j].epo[k];
									// bk ends up as the shift of the last entry scanned (or the
									// matching one), and only serves as calendar for overtime
									// lookup when no regular shift was added.
									bk = epo.AktSchicht;
									if(epo.WoTag == newWochentag && epo.WoNr == aktWoche)
									{
										schichttag_hinzugefügt = RegulärenSchichttagHinzufügen(schichttage, yesterday, newWochentag, epo);
										break;
									}
								}

								//
								// Ansonsten, gab es keinen regulären Schichttag an diesem Tag, so ist der 'Schichttag' als freier Tag mit den Abweichungen anzunehmen
								//
								if(!schichttag_hinzugefügt && bk != null)
									AbweichendenSchichttagHinzufügen(schichttage, yesterday, bk.ID);
							}
						}
						// Reset so the previous-day result does not stop the current day's
						// fallback to overtime.
						schichttag_hinzugefügt = false;


						//
						// wenn schichttag gefunden wurde
						// eine ressource kann auch frei haben obwohl eine schicht geplant ist
						// 
						if(zm.IsAktuell(date_for_build))
						{
							schichtFoundForThisRessouceForDate = true;

							//
							// Wenn der Tag eine Abwesenheitstag ist, dann nehmen wir wie bei Feierabend an,
							// dass die Ressource gar nicht verfügber ist.
							//
							if(!thisDayIsAbwessenheitsTag)
							{

								//
								// Aktuelle Woche bestimmen.
								//
								int aktWoche = zm.AktWoNummer(zm.AbstandWochen(date_for_build, zm.Beginn));

								//
								// Ist der Abweichende Tag eine Arbeitstag, so ist der Suchvorgang beendet und
								// 'schichttag_hinzugefügt' gesetzt 
								//
								Betriebskalendar bk = null;
								for(int k=0; k<resSmZuo[i].sez[j].epo.Length; k++)
								{
									EinsatzplanungObjekt epo = resSmZuo[i].sez[j].epo[k];
									bk = epo.AktSchicht;
									if(epo.WoTag == wochentag && epo.WoNr == aktWoche)
									{
										schichttag_hinzugefügt = RegulärenSchichttagHinzufügen(schichttage, date_for_build, wochentag, epo);
										break;
									}
								}

								//
								// Ansonsten, gab es keinen regulären Schichttag an diesem Tag, so ist der 'Schichttag' als freier Tag mit den Abweichungen anzunehmen
								//
								if(!schichttag_hinzugefügt && bk != null)
									AbweichendenSchichttagHinzufügen(schichttage, date_for_build, bk.ID);
								// The first time model current on the date ends the search for
								// this resource; on an absence day no break happens and later
								// current models are still tried.
								break;
							}
						}
					}

					// Every resource must have at least one time model current on the date, or the
					// whole build fails.
					if(!schichtFoundForThisRessouceForDate)
					{
						string errorMsg = "Der Ressource '{0}' wurde für den {1} kein Zeitmodell zugeordnet!";
						throw new System.ApplicationException(Sprachtools.Translate(errorMsg, resSmZuo[i].iri.Bezeichnung, date_for_build.ToShortDateString()));
					}
				}
			}

			// Returns null when no shift day was added for any resource.
			return RessourcenVerfügbarkeitBilden(schichttage, date_for_build);
		}


		/// <summary>
		/// Diese Methode fügt ein regulären Schichttag für einen Tag (dayOfWeek) der Liste der Schichttage (schichttage) hinzu, wenn 
		/// die Konditionen erfüllt sind (feiertagserkennung ist sonst Aktiviert)
		/// Wenn die Konditionen nicht erfüllt werden, wird falsch ausgegeben
		/// </summary>
		/// <param name="schichttage">Hinzufügeliste</param>
		/// <param name="dayOfWeek">1-Montag, 7-Sonntag; Systemmethoden sind abweichend Indiziert (Sonntag 0, Montag 1, samstag 6)</param>
		/// <param name="epo">Epo, das an diesem Tag ausgeführt wird</param>
		/// <returns>falls der Tag ein Feiertag ist und feiertagserkennung aktiviert ist, wird false zurück gegeben</returns>
		private bool RegulärenSchichttagHinzufügen(ArrayList schichttage, DateTime tag, int dayOfWeek, EinsatzplanungObjekt epo)
		{
			//
			// Wenn an diesem Tag keine Schicht stattfinden soll, dann wird aus der Methode herausgesprungen.  
			//
			if(!epo.ArbeitAnFeiertage)
			{
				ArrayList feiertage;
				// Holidays are checked for the country of the current user's client, not per
				// resource.
				feiertage = Betriebskalendar.FeiertageList(tag, tag, User.Current.Mandant.DefaultLandID);
				if(feiertage.Count != 0)
				{
					return false;
				}
			}
			
			Betriebskalendar bk = epo.AktSchicht;
			// C#'s Wochentag wird vom Sonntag angegeben; wochentag ist vom Montag aus welt
			schichttage.Add(new Schichttag(bk.Von_k[dayOfWeek - 1], bk.Bis_k[dayOfWeek - 1], tag, false, Abweichung.GetAbweichungenSortiert(bk.ID)));
			return true;
		}

		/// <summary>
		/// Da es für jeden Tag eine mehrwertige Arbeitsschicht-Ja-oder-Nein-Eintrag gibt, kann es am eigentlich freien Tag aber die Schicht notwendig ist, 
		/// zu einer Mehrarbeit kommen
		/// </summary>
		private bool AbweichendenSchichttagHinzufügen(ArrayList schichttage, DateTime tag, int kalenderID)
		{
			ArrayList abws = Abweichung.GetAbweichungenSortiert(kalenderID);
			foreach(Abweichung ab in abws)
			{
				if(ab.AbweichungStatus == AbweichungStatus.MehrArbeit && ab.BetrifftTag(tag))
				{
					// "00:00" to "00:00" becomes a 24-hour span, since equal start and end roll
					// the end to the next day; flagged as no real shift day so it is later turned
					// into a break, with overtime cut back out.
					schichttage.Add(new Schichttag("00:00", "00:00", tag, true, abws));
					return true;
				}
			}
			return false;
		}





		/// <summary>
		/// Diese Methode fügt die Unterbrechung chronologisch in die vorhandene Untebrechung ein und mergt sie wenn nötig
		/// </summary>
		private void AddUnterbrechungChronologisch(Unterbrechung u, ArrayList unterbrechungen)
		{
			//
			// Prüfungen
			// 
			int j = 0;
			bool comparably = false;
			// When the loop runs to the end, j equals Count, so Insert appends at the end.
			for(j = 0; j <= unterbrechungen.Count; j++)
			{
				if(j == unterbrechungen.Count)
					break;
				Unterbrechung unterbrechung = (Unterbrechung) unterbrechungen[j];

				//
				// Unterbrechung liegt vor dieser, gehe weiter
				//
				if(unterbrechung.bis < u.von)
					continue;

				
				//
				// Unterbrechung liegt hinter dieser Unterbrechungen, gehe aus der Schleife (Unterbrechung wird an der Stelle j eingefügt)
				//
				if(unterbrechung.von > u.bis)
					break;
				

				//
				// Unterbrechung überschneidet vorhandene Unterbrechungen, ergo: mergen
				//
				DateTime bis = u.bis;
				int k = j;
				// k stops at the first entry beginning after u.bis; entries j to k-1 overlap u and
				// are folded into entry j.
				for(k = j; k <= unterbrechungen.Count; k++)
				{
					if(k == unterbrechungen.Count)
						break;
					//
					// Break, wenn Unterbrechung dahinter liegt
					//
					Unterbrechung xRohr = (Unterbrechung) unterbrechungen[k];
					if(xRohr.von > u.bis)
						break;

					if(xRohr.bis > bis)
						bis = xRohr.bis;
									
				}
				//
				// Anzahl der Elemente, die jetzt weg sind ausrechnen (von j nach k - j)
				// Das erste Element ist schon das richtige, dies wird hier ignorriert also das erste im Bereich von j - k
				//
				for(int l = k - j;  l > 1; l--)
				{
					unterbrechungen.RemoveAt(j + 1);
				}
				unterbrechung.bis = bis;
				//
				// von prüfen und setzen
				//
				if(u.von < unterbrechung.von)
				{
					unterbrechung.von = u.von;
				}

				// The outer loop keeps running after a merge, so later entries are compared
				// against u again.
				comparably = true;
			}


			//
			// Wenn eine Unterbrechung nirgends passt, anfügen
			//
			if(!comparably)
				unterbrechungen.Insert(j, u);

          
		}

		/// <summary>
		/// Da es sein kann, dass die Planung nicht nach dem von Datum eingeplant wird, müssen Unterbrechungen hineingerechnet werden.
		/// </summary>
		/// <param name="unterbrechungen"></param>
		/// <param name="a"></param>
		private void AddArbeitszeitChronologisch(Arbeitszeit a, ArrayList unterbrechungen)
		{
			for(int i = 0; i < unterbrechungen.Count; i++)
			{
				//
				// Ende der Unterbrechung Generic, wenn Ende der Unterbrechungszeitenklasse erreicht ist.
				//
				if(i == unterbrechungen.Count)
					break;
				Unterbrechung u =(Unterbrechung) unterbrechungen[i];

				// Breaks must be sorted by start; the first break starting at or after a.bis ends
				// the scan.
				if(u.bis <= a.von)
					continue;
				
				//
				// Ende Unterbrechungszeiten Generic, wenn der Anfang der aktuell eingeplanten Zeiten hier schon vorüber ist.
				//
				if(u.von >= a.bis)
					break;


				//
				// Wenn eine Unterbrechung komplett in die Arbeitszeit fällt diese Unterbrechung generic rauswerfen
				//
				if(u.von >= a.von && u.bis <= a.bis)
				{
					// The index is decremented so the entry that shifts into slot i is not
					// skipped.
					unterbrechungen.RemoveAt(i--);
					continue;

				}

				//
				// Wenn eine Unterbrechung die eingeplante Arbeitszeit übersträngt, die Unterbrechung splitten mit spliten des Bahnbrechungsobjektes
				// und hinten einfügen.
				//
				if(u.von < a.von && u.bis > a.bis)
				{
					Unterbrechung u2 = new Unterbrechung();
					u2.bis = u.bis;
					u2.von = a.bis;
					u.bis = a.von;
					// The split part is inserted after u and i moves to it; it starts at a.bis, so
					// the next pass only steps past it.
					unterbrechungen.Insert(i = i + 1, u2);
					continue;
				}
				
				// verkorkste vorhandene Unterbrechung anpassen
				if(u.von < a.von)
				{
					u.bis = a.von;
					continue;

				}
				
				if(u.bis > a.bis)
				{
					u.von = a.bis;
					continue;
				}
				
			}
		}
		
		/// <summary>
		/// Es wird aus den Schichttagen ermittelt, ob die zu der Schicht gehörenden Zeitpunkte frei sind und die Verfügbarkeit wird zurückgeliefert.
		/// </summary>
		/// <param name="schichttage">alle Schichttage an diesem Tag aller Ressourcen</param>
		/// <param name="datum">der Tag, der untersucht wird</param>
		/// <returns>die Verfügbarkeit aller Ressourcen an diesem Tag</returns>
		private RessourcenVerfügbarkeit RessourcenVerfügbarkeitBilden(ArrayList schichttage, DateTime datum)
		{
			if(schichttage.Count == 0)
				return null;

			RessourcenVerfügbarkeit nm = new RessourcenVerfügbarkeit();
			nm.datum = datum;
			DateTime dt1 = datum.Date;
			DateTime dt2 = dt1.AddDays(1);

			// die Schichtage chronologisch sortieren
			schichttage.Sort(new DateComparer_Bis_ASC());
			// Shift end is the latest end of all shift days; the list is then re-sorted by start,
			// which the loop below relies on.
			nm.bis = ((Schichttag)schichttage[schichttage.Count - 1]).bis;
			schichttage.Sort(new DateComparer_Von_ASC());
			nm.von = ((Schichttag)schichttage[0]).von;

			//
			// min / max setzen und gleich unterbrechungen für den Schichterstart aufbauen
			// 
			DateTime buf = new DateTime();
			for(int i = 0; i < schichttage.Count; i++)
			{
				//
				// beim ersten Schichttag gibt es keinen Vorgänger, bei den anderen den von dem anderen
				//
				if(i > 0 && ((Schichttag)schichttage[i - 1]).bis > buf)
					buf = ((Schichttag)schichttage[i - 1]).bis;

				//
				// beim ersten kann es niemals eine Unterbrechung geben bei den anderen muss mal gucken
				//
				if(i > 0 && ((Schichttag)schichttage[i]).von > buf)
				{
					Unterbrechung u = new Unterbrechung();
					u.von = buf;
					u.bis = ((Schichttag)schichttage[i]).von;

					// Unterbrechungen chronologisch einfügen
					AddUnterbrechungChronologisch(u, nm.unterbrechungen);
				}

				//
				// Unterbrechungen für den gesamten Schichttag eintragen, wenn der Tag eigentlich kein Schichttag war
				//
				if(((Schichttag)schichttage[i]).EigentlichKeinSchichttag)
				{
					Schichttag st = (Schichttag)schichttage[i];
					Unterbrechung u = new Unterbrechung();
					u.von = st.von;
					u.bis = st.bis;

					// Unterbrechungen chronologisch einfügen
					AddUnterbrechungChronologisch(u, nm.unterbrechungen);
				}
			}

			
			//
			// noch die Abweichungen der Schichttage einfügen
			//
			for(int i = 0; i < schichttage.Count; i++)
			{
				Schichttag st = (Schichttag)schichttage[i];
				DateTime dateFirstInSchicht = st.von.Date;
				// dt1 and dt2 widen the window to all calendar days touched by shift days, e.g.
				// yesterday's night shift adds the previous day.
				if(dt1 > dateFirstInSchicht)
					dt1 = dateFirstInSchicht;
				if(dt2 < dateFirstInSchicht.AddDays(1))
					dt2 = dateFirstInSchicht.AddDays(1);
				
				for(int j = 0; j < st.Abweichungen.Count; j++)
				{
					Abweichung ab = (Abweichung)st.Abweichungen[j];


					// ggf. Mehrarbeit chronoligisch einfügen
					if(ab.AbweichungStatus == AbweichungStatus.MehrArbeit)
					{
						Arbeitszeit a = new Arbeitszeit();
						// Deviation minutes count from midnight of the shift's start day, so 1380
						// to 1500 means 23:00 to 01:00 of the next day.
						a.von = dateFirstInSchicht.AddMinutes(ab.VonInMinuten);
						a.bis = dateFirstInSchicht.AddMinutes(ab.BisInMinuten);

						AddArbeitszeitChronologisch(a, nm.unterbrechungen);
					}
					else
					// ggf. Freistellung chronoligisch einfügen
						if(ab.AbweichungStatus == AbweichungStatus.Frei)
					{
						Unterbrechung u = new Unterbrechung();
						u.von = dateFirstInSchicht.AddMinutes(ab.VonInMinuten);
						u.bis = dateFirstInSchicht.AddMinutes(ab.BisInMinuten);

						// Unterbrechungen chronologisch einfügen
						AddUnterbrechungChronologisch(u, nm.unterbrechungen);
					}
				}
			}

			//
			// ggf. noch Unterbrechungszeiten durch Krankheit einrechnen
			// 
			foreach(RessourcenSchichtmodellZuordnung rsm in resSmZuo)
			{
				foreach(AbwesenheitObj abw in rsm.iri.ZeitPlanungObjekt.ZeitmodellCollection.AbwesenheitsListe)
				{
					// Only sick leave within the widened window becomes a break; vacation here
					// adds nothing.
					if(abw.AbwZeitVon < dt2 && abw.AbwZeitBis > dt1)
					{
						if(abw.AbwesenheitArt == AbwesenheitsTyp.Urlaub)
						{
						}
						else
							if(abw.AbwesenheitArt == AbwesenheitsTyp.Krank)
						{
							Unterbrechung u = new Unterbrechung();
							u.von = abw.AbwZeitVon;
							u.bis = abw.AbwZeitBis;

							// Unterbrechungen chronologisch einfügen
							AddUnterbrechungChronologisch(u, nm.unterbrechungen);
						}
					}
				}
			}

			return nm;
		}

		#region IComparer Member
		private class DateComparer_Von_ASC : IComparer
		{
			#region IComparer Member
			public int Compare(object st1, object st2)
			{
				return DateTime.Compare(((Schichttag)st1).von, ((Schichttag)st2).von);
			}
			#endregion
		}
		private class DateComparer_Bis_ASC : IComparer
		{
			#region IComparer Member
			public int Compare(object st1, object st2)
			{
				return DateTime.Compare(((Schichttag)st1).bis, ((Schichttag)st2).bis);
			}
			#endregion
		}
		#endregion
    }


	/// <summary>
	/// Ist das Ergebnis einer Anfrage an den SchichtKapazitäts
	/// Der Ergebnistyp kapselt die Frei-Zeiten: auf einer 24-h-Basis
	/// wird aus den Schichtmodell-Angaben immer ein *tag ermittelt
	/// 
	/// Positive sind die Arbeitszeiten, negative sind die Unterbrechungen
	/// 
	/// Nachdem die Kapzitätsüberprüfung für alle Tage durchgeführt 
	/// wurden stellt sich bei einer Regelung zum suchen des
	/// Einträgen ein Problem: 
	/// Wenn ein Teil abgearbeitet ist, wird bei der
	/// Einplanung am EO-Objekt gesetzt, das das Teil abgearbeitet wird.
	/// das nächste TEil davaongeht und ist nicht mehr auffindbar. Die Lösung dafür: bei einem Neuaufbau der 
	/// Ergebnisstabelle wird die alte Ergebnisstabelle berücksichtigt.
	///	Das Ergebnis ist eine RessourcenVerfügbarkeit.
	///		 
	/// Suchresultat der Methode ZeitpunktFrei
	/// </summary>
	public class RessourcenVerfügbarkeit 
	{		
		public static readonly int VOR_SCHICHT = 0;
		public static readonly int IN_SCHICHT = 1;
		public static readonly int NACH_SCHICHT = 2;

		public static readonly bool VORWÄRTS = true;
		public static readonly bool RÜCKWÄRTS = false;


		public DateTime datum;
		public DateTime von;
		public DateTime bis;
		public ArrayList unterbrechungen = new ArrayList();

		public RessourcenVerfügbarkeit()
		{}


		/// <summary>
		/// Diese Methode teilt mit, ob der übergebene Zeitpunkt vor der Schicht/in der Schicht/nach der Schicht liegt
		/// Wichtig für Einplanung, dort ist die Feinplanung nötig um die genaue Endzeit zu ermitteln, jeder Eintrag wird in die DB geschrieben und muss dann auf einer Minute genau sein.
		/// </summary>
		public int ZeitpunktInSchicht(DateTime dateAkt_, bool vorwärts, ref int minZeitfenster)
		{
			// Seconds and fractions are dropped, so all comparisons and windows are whole minutes.
			DateTime dateAkt = new DateTime(dateAkt_.Year, dateAkt_.Month, dateAkt_.Day, dateAkt_.Hour, dateAkt_.Minute, 0);
			int zeitfenster = 0;
			if(vorwärts)
			{
				if(von > dateAkt)
					return RessourcenVerfügbarkeit.VOR_SCHICHT;
				if(bis <= dateAkt)
					return RessourcenVerfügbarkeit.NACH_SCHICHT;
				// 600000000 ticks are one minute, so the window is the whole minutes left until
				// shift end, clamped to int.
				zeitfenster = (int)Math.Min(Int32.MaxValue, Math.Max(Int32.MinValue,((bis.Ticks - dateAkt.Ticks)/TimeSpan.TicksPerMinute)));
			}
			else
			{
				// Backwards the bounds flip: a moment equal to von is before the shift, one equal
				// to bis still inside.
				if(von >= dateAkt)
					return RessourcenVerfügbarkeit.VOR_SCHICHT;
				if(bis < dateAkt)
					return RessourcenVerfügbarkeit.NACH_SCHICHT;
				zeitfenster = (int)Math.Min(Int32.MaxValue, Math.Max(Int32.MinValue,((dateAkt.Ticks - von.Ticks)/TimeSpan.TicksPerMinute)));
			}

			// minZeitfenster only shrinks, so callers pass in a large start value and collect the
			// smallest window over several calls.
			if(minZeitfenster > zeitfenster)
				minZeitfenster = zeitfenster;
			return RessourcenVerfügbarkeit.IN_SCHICHT;
		}


		/// <summary>
		/// Diese Prozedur prüft, ob der Zeitpunkt in der Schicht auch eine Unterbrechung ist
		/// </summary>
		public bool IsUnterbrechung(DateTime dateAkt_, bool vorwärts,  ref int minZeitfenster)
		{
			DateTime dateAkt = new DateTime(dateAkt_.Year, dateAkt_.Month, dateAkt_.Day, dateAkt_.Hour, dateAkt_.Minute, 0);

			int zeitfenster = 0;
			if(vorwärts)
			{
				foreach(Unterbrechung u in unterbrechungen)
				{
					// Forward, break start belongs to the break and end does not; backward it is
					// the other way round.
					if(dateAkt >= u.von && dateAkt < u.bis)
					{
						// Inside a break, minZeitfenster is overwritten, not minimised, with the
						// minutes to the break's edge.
						minZeitfenster = (int)Math.Min(Int32.MaxValue, Math.Max(Int32.MinValue,((u.bis.Ticks - dateAkt.Ticks)/TimeSpan.TicksPerMinute)));
						return true;
					}
				}
			}
			else
			{
				foreach(Unterbrechung u in unterbrechungen)
				{
					if(dateAkt > u.von && dateAkt <= u.bis)
					{
						minZeitfenster = (int)Math.Min(Int32.MaxValue, Math.Max(Int32.MinValue,((dateAkt.Ticks - u.von.Ticks)/TimeSpan.TicksPerMinute)));
						return true;
					}
				}
			}


			BenachbarteEreignisse be = BenachbarteEreignisse(dateAkt);
			// Outside a break, the window runs to the next break start or, with none, to shift
			// end; backwards from the last break end or shift start.
			zeitfenster = vorwärts ? 
				(int)Math.Min(Int32.MaxValue, Math.Max(Int32.MinValue,((be.NächsteUnterbrechungVon.Ticks - dateAkt.Ticks)/TimeSpan.TicksPerMinute))) :
				(int)Math.Min(Int32.MaxValue, Math.Max(Int32.MinValue,((dateAkt.Ticks - be.LetzteUnterbrechungBis.Ticks)/TimeSpan.TicksPerMinute)));


			if(minZeitfenster > zeitfenster)
				minZeitfenster = zeitfenster;
			return false;
		}


		#region BenachbarteEreignisse
		public BenachbarteEreignisse BenachbarteEreignisse(DateTime dateAkt)
		{
			DateTime minDate = new DateTime();
			BenachbarteEreignisse be = new BenachbarteEreignisse();
			// Defaults are shift start and end, so without breaks the neighbours are the shift
			// bounds.
			be.LetzteUnterbrechungBis = von;
			be.NächsteUnterbrechungVon = bis;

			foreach(Unterbrechung u in unterbrechungen)
			{
				if (u.bis <= dateAkt && be.LetzteUnterbrechungBis < u.bis)
					be.LetzteUnterbrechungBis = u.bis;

				if (u.bis > dateAkt)
				{
					// NächsteUnterbrechungBis starts at default DateTime, which counts as unset.
					if (be.NächsteUnterbrechungBis == minDate || be.NächsteUnterbrechungBis > u.bis)
						be.NächsteUnterbrechungBis = u.bis;
				}

				if (u.von <= dateAkt && be.LetzteUnterbrechungVon < u.von)
					be.LetzteUnterbrechungVon = u.von;

				if (u.von > dateAkt && be.NächsteUnterbrechungVon > u.von)
					be.NächsteUnterbrechungVon = u.von;
			}


			return be;

		}
		#endregion
	}
	public class BenachbarteEreignisse
	{
		public DateTime NächsteUnterbrechungVon = new DateTime();
		public DateTime LetzteUnterbrechungBis = new DateTime();

		public DateTime NächsteUnterbrechungBis = new DateTime();
		public DateTime LetzteUnterbrechungVon = new DateTime();

		public BenachbarteEreignisse(){}
	}

	/// <summary>
	/// Eine Klasse, die einen Schichttag repräsentiert, auf einer 24 - Stunden - Basis
	/// d.h., es wird vom Schichttag nur ein Tag betrachtet. Wenn ein Schichttag nachts durchläuft,
	/// dann wird um Mitternacht der Schichttag abgebrochen. Grund dafür ist die Berücksichtigung von 
	/// Unterbrechungen und Mehrarbeiten auf den Tages-Differenzierungsbasis (netTimevorMitternacht, netTimenachMitternacht)
	/// </summary>
	public class Schichttag
	{
		/// <summary>
		/// Damit lässt sich die Zeit vorab optimieren, wenn man davon profitiert, dass die Untebrechung, die vor einer MarkierterZeit beginnt, dann garantiert auch vor der
		/// nachfolgenden MarkierterZeit beginnt ....
		/// </summary>
		public ArrayList Abweichungen;
		public DateTime von;
		public DateTime bis;

		/// <summary>
		/// Feiertag, Urlaub, Krank -> Schicht nicht nötig, also auch die Gesamten Abweiechungen in Unterbrechung verwandeln
		/// </summary>
		public bool EigentlichKeinSchichttag;
		public Schichttag(string von, string bis, DateTime datum, bool eigentlichKeinSchichttag, ArrayList abweichungen)
		{
			// Times must be "HH:mm" with two-digit hours; characters 0-1 and 3-4 are parsed.
			this.von = new DateTime(datum.Year, datum.Month, datum.Day, Convert.ToInt32(von.Substring(0, 2)), Convert.ToInt32(von.Substring(3, 2)), 0);
			this.bis = new DateTime(datum.Year, datum.Month, datum.Day, Convert.ToInt32(bis.Substring(0, 2)), Convert.ToInt32(bis.Substring(3, 2)), 0);

			// Wenn der Endpunkt der Schicht, dann geht die Schicht einfach über 24 Uhr, wegen Berechnung der Arbeitszeit kommt hier der 1erExpoz ins Spiel, der hier entfernt wird
			if(von.CompareTo(bis) == 1 || von.CompareTo(bis) == 0)
				this.bis = this.bis.AddDays(1);



			EigentlichKeinSchichttag = eigentlichKeinSchichttag;

			Abweichungen = new ArrayList();
			// Only deviations affecting this date are kept.
			foreach(Abweichung ab in abweichungen)
			{
				if(ab.BetrifftTag(datum))
					Abweichungen.Add(ab);
			}	
		}
	}
	/// <summary>
	/// Ist das Ergebnis der Fertigundwerte für Unterbrechungen oder Arbeitszeiten
	/// </summary>
	public class UnterbrechungOderArbeitszeit
	{
		/// <summary>
		/// Bildungsfunktion, die die VonInMinuten und BisInMinuten berücksichtigt : werden wenn sie > -1 sind zurückgeliefert 
		/// per Hand lässt sich aber berechnen
		/// </summary>
		private int vonInMinuten = -1;
		private int bisInMinuten = -1;
		
		public UnterbrechungOderArbeitszeit()
		{}
		public DateTime von;
		public DateTime bis;

		public int VonInMinuten
		{
			get
			{
				// -1 marks not yet computed; the value is cached on first read, so later changes
				// to von or bis are not reflected.
				if(vonInMinuten == -1)
					vonInMinuten =  von.Hour * 60 +  von.Minute;
				return vonInMinuten;
			}
		}
		public int BisInMinuten 
		{
			get
			{
				if(bisInMinuten == -1)
				{
                    long diff = (bis.Ticks - von.Ticks) / TimeSpan.TicksPerMinute;
					// The end is start minutes plus length, so it may exceed 1440 for spans past
					// midnight, e.g. 22:00 to 02:00 gives 1320 to 1560.
					bisInMinuten = VonInMinuten + (int)diff;
				}
                return bisInMinuten;
			}
		}
	}
	/// <summary>
	/// Einzelne Block die Unterbrechung bezeichnet, es kann aber wiederholt werden, wenn eine Unterbrechung mehrere Tage zusammenfässt
	/// <name>Ressourcenverwaltung.Unterbrechung</name>
	/// <date>09.04.02</date>
	/// </summary>
	public class Unterbrechung : UnterbrechungOderArbeitszeit
	{
		public Unterbrechung()
		{}
	}
	/// <summary>
	/// Einen Arbeitszeitblock bezeichnet, ein zusätzlicher Aktionsblock, der auf eine Mehrarbeit zurückgeführt wird.
	/// </summary>
	public class Arbeitszeit : UnterbrechungOderArbeitszeit 
	{
		public Arbeitszeit()
		{}
	}

}
