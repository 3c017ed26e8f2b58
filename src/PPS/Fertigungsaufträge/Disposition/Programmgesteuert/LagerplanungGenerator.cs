using System;
using WindowsControlLibrary;
using ArtikelModul;
using LagerModul;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert
{
	/// <summary>
	/// Statische Klasse, welche zu einem Fertigungsauftrag und einer bestimmten
	/// Menge Lagerplanungen erstellt.
	/// </summary>
	public class LagerplanungGenerator
	{		
		/// <summary>
		/// Erstellt zu jedem Eintrag in einer Entnahmevorschlagcollection eine "normale Lagerplanung"
		/// zur einfachen Verwendung durch z.B. die Lagerübersicht. Zur Reservierung der Vorschläge 
		/// im Lager selbst dient: LagerManager.Reservieren(user, Collection);
		/// </summary>
		/// <param name="evc"></param>
		/// <param name="auftrag"></param>
		/// <param name="noDuplicates">Falls true, wird nicht mehr für Vorschläge erstellt, die bereits eine ReservID haben.</param>
		public static void GenerateLagerplanungen(EntnahmevorschlagCollection evc, Fertigungsauftrag auftrag, bool noDuplicates)
		{
			if (evc != null)
			{
				foreach (Entnahmevorschlag vs in evc)
				{
					// Suggestions without a quantity or with zero quantity get no stock
					// reservation.
					if (vs.Menge == null || vs.Menge.Wert == 0) continue;
					// A suggestion whose ReservID is positive already has a reservation; skipping
					// it keeps repeated runs from reserving twice.
					if (noDuplicates && vs.ReservID > 0) continue;

					Lagerplanung lp = new Lagerplanung();
					lp.MatPosID = vs.MatPosID;
					lp.Artikel = Artikel.Load(vs.VarID);
					lp.LagerPlatz = LagerManager.GetLagerPlatz(Benutzerverwaltung.User.Current, vs.LagerPlatzID);

					// Lagerplanung ist in Einheiten des VkEk-Artikels
					// --> Umrechnung in VkEk-Einheit (einfacher Faktor)
					// LagerManager.GetVorschlag erstellt Vorschläge aber immer in PPSEinheit,
					// andere Methoden wie LagerManager.Reservieren gehen aber von VKEinheiten 
					// aus. Um hier nichts zu vermischen wird das jetzt umgerechnet.
					decimal akMenge;
					// Only when VarID is greater than 1 is the quantity converted into the sales
					// unit of the base article; otherwise the suggested value is taken unchanged.
					if(vs.VarID > 1)	// keine aktualisierung für Direktartikel
						akMenge = lp.Artikel.BasisArtikel.PpsEinheitZuVkEinheit(vs.Menge.ConvertTo(lp.Artikel.BasisArtikel.PPSEinheit, true).Wert);
					else
						akMenge = vs.Menge.Wert;

					//es wird der Start des FAs als Termin gesetzt, damit die daten sich nicht 
					//dauernd ändern
					string sql ="";
					sql += "SELECT fa.dateSpaetester, fa.dateWunschStart, fa.dateEingesteuert ";
					sql += "FROM Fertigungsauftrag fa ";
					// The order number is concatenated into the SQL text, so it must be a plain
					// number.
					sql += "WHERE fa.aAuftragNummer = " + auftrag.AuftragNummer;
					FenvitoDate spaet;
					FenvitoDate wunsch;
					FenvitoDate einges;
					using(IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(sql))
					{
						// A missing order aborts the whole loop, and reservations already saved
						// for earlier suggestions stay saved.
						if (!r.Read())
                            throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Der Fertigungsauftrag konnte nicht gefunden werden!"));

						//--> Terminskalkulation
						spaet = r.GetFenvitoDate("dateSpaetester");
						wunsch = r.GetFenvitoDate("dateWunschStart");
						einges = r.GetFenvitoDate("dateEingesteuert");
					}

					FenvitoDate termin = null;
					// Fallback order for the due date: the earlier of desired start and latest
					// start, replaced by the suggestion's own need date when set, then the release
					// date, then the current time.
					if (spaet == null)
					{
						termin = wunsch;
					}
					else if (wunsch == null)
					{
						termin = spaet;
					}
					else
					{
						termin = FenvitoDate.Min(wunsch, spaet);
					}

					if (vs.BenötigtBis_NONDB != DateTime.MinValue)
					{
						termin = vs.BenötigtBis_NONDB;
					}

					if (termin == null)
					{
						termin = einges;
					}

					if (termin == null)
					{
						termin = new FenvitoDate(DateTime.Now);
					}

					// After the fallback to the current time termin can no longer be null here, so
					// this exception is never thrown.
					if (termin==null)
						throw new System.Exception("Der Fertigungsauftrag muss ein Startdatum besitzen!\n \"FA-Start\" oder \"Spätester Beginn\" festlegen!\n");
					lp.Menge=akMenge;
					lp.Priorität=100;
					lp.Erstellt=User.Current.Datenbankverbindung.GetDateTime();
					lp.Termin = termin.Date;
					lp.LagerplanungsTyp = LagerModul.LagerplanungsTyp.Reserviert;
					lp.FertigungsauftragID = auftrag.ID;

					// With several document assignments, customer names and document numbers are
					// joined with ", " in the same order, e.g. "A, B" and "100, 101".
					if (auftrag.BelegZuordnungCollection.Count>0)
					{
						for (int i=0; i<auftrag.BelegZuordnungCollection.Count; i++)
						{
							if (i!=0)
							{
								lp.Geschäftspartner +=", ";
							lp.Belegnummer +=", ";
							}
							lp.Geschäftspartner += auftrag.BelegZuordnungCollection[i].KundenBez;
							lp.Belegnummer += auftrag.BelegZuordnungCollection[i].BelegNummer;
						}
					}
					else
					{
						lp.Geschäftspartner="";
						// Without document assignments the document number is the order type's
						// short code followed by the order number.
						lp.Belegnummer = auftrag.Art.Kürzel + (auftrag.AuftragNummer).ToString();
					}
					lp.Save();
					// The new ID is written back to the suggestion only when saving produced one,
					// so a later call with noDuplicates can skip it.
					if (lp.ID != 0)
					{
						vs.ReservID = lp.ID;
						vs.Save();
					}
				}
			}
		}
	}//ENDE public class LagerplanungGenerator
}
