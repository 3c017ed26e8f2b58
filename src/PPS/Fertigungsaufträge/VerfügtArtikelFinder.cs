/*
 * Builds production suggestions (ProduktionsvorschlagPPS) for production articles from open
 * positions of purchase documents and from low stock levels, then nets them against stock, ordered
 * quantities and running manufacturing orders. The private search fills one Hashtable keyed by
 * article ID in phases: open positions first, then articles below their stock thresholds, then
 * stock info through LagerInfoLaden, then netting and deduction of quantities already in
 * production. Suggestions with nothing left to produce are dropped. With the BG_ZUORDNUNG option
 * it follows manufacturing-order parent links to their top-level orders and collects document and
 * customer labels through BaugruppenBelegZuordnungErmitteln. KundenArtikelZuordnungen is instance
 * state reset at the start of each search, so calls on one instance must not overlap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Fenvito.Globalization;

using ArtikelModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using BelegeModul;
using Benutzerverwaltung;
using Contact = GeschäftspartnerModul.Geschäftspartner;
using LagerModul;
using PPS.Fertigungsaufträge.Enum;

namespace PPS.Fertigungsaufträge {
	/// <summary>
	/// Its only instance field is KundenArtikelZuordnungen; everything else lives in locals of one
	/// search call.
	/// </summary>
	public class VerfügtArtikelFinder	{
		/// <summary>
		/// Option bits for the optionen argument; they are distinct powers of two, so they combine
		/// with |, e.g. ANGEBOTE_ANZEIGEN | BG_ZUORDNUNG = 33 turns on both.
		/// </summary>
		public const int ANGEBOTE_ANZEIGEN = 1;
		public const int ZUSATZ_IGNORIEREN = 2;
		/// <summary>
		/// When set, rows whose article counts as greyed out are skipped entirely instead of only
		/// being flagged on the suggestion.
		/// </summary>
		public const int DELEGIERTE_AUSBLENDEN = 4;
		/// <summary>
		/// Adds CallOff documents to the position query, but only when ANGEBOTE_ANZEIGEN is not
		/// set, because that branch is checked first.
		/// </summary>
		public const int MIT_ABRUFAUFTRÄGEN = 8;
		public const int MIT_ABRUFBESTELLUNGEN = 16;
		public const int BG_ZUORDNUNG = 32;
		
		/// <summary>
		/// Collects the distinct customer IDs under which one article was found in open positions.
		/// </summary>
		private class KundenArtikelZuordnung {
			private int[] kundenIDs;
			private int artikelID;
			public bool Abgearbeitet;
			
			public KundenArtikelZuordnung(int artikelID) {
				this.artikelID = artikelID;
				// Starts with an empty array, so KundenIDs is never null.
				this.kundenIDs = new int[0];
				this.Abgearbeitet = true;
			}
			
			public int ArtikelID {
				get {
					return this.artikelID;
				}
			}
			
			public int[] KundenIDs {
				get {
					return this.kundenIDs;
				}
			}
			/// <summary>
			/// A linear duplicate check keeps the IDs distinct, then the array is copied into one
			/// that is one slot longer. For example, [5, 7] plus 7 stays unchanged, while [5, 7]
			/// plus 9 becomes [5, 7, 9] and Abgearbeitet becomes false.
			/// </summary>
			public void AddKundenID(int kundenID) {
				foreach(int id in kundenIDs) {
					if(id == kundenID) return;
				}
				int[] neue = new int[this.kundenIDs.Length + 1];
				for(int i = 0; i < this.kundenIDs.Length; i++)
					neue[i] = this.kundenIDs[i];
				neue[this.kundenIDs.Length] = kundenID;
				this.kundenIDs = neue;
				this.Abgearbeitet = false;
			}
		}
		
		/// <summary>
		/// Caches the document labels and customer names found for one manufacturing order, keyed
		/// by its ID in the caller's SortedList.
		/// </summary>
		private class Textdaten {
			public List<string> Belege = new List<string>(), Kunden = new List<string>();
		}
		
		/// <summary>
		/// One entry per article seen in the position phase. The stock query later excludes each of
		/// these articles so they are not added a second time.
		/// </summary>
		private List<KundenArtikelZuordnung> KundenArtikelZuordnungen;
		
		/// <summary>
		/// Looks up the entry for the article by linear search and adds the customer to it, or
		/// creates a new entry when the article is not there yet. The list is created on first use
		/// if it is still null.
		/// </summary>
		private void AddKundeArtikelZuordnung(int kundenID, int artikelID) {
			if(this.KundenArtikelZuordnungen == null) {
				this.KundenArtikelZuordnungen = new List<KundenArtikelZuordnung>();
			}
			foreach(KundenArtikelZuordnung kaZuordnung in this.KundenArtikelZuordnungen) {
				if(kaZuordnung.ArtikelID == artikelID) {
					kaZuordnung.AddKundenID(kundenID);
					return;
				}
			}
			KundenArtikelZuordnung kaNeu = new KundenArtikelZuordnung(artikelID);
			kaNeu.AddKundenID(kundenID);
			this.KundenArtikelZuordnungen.Add(kaNeu);
		}
		
		/// <summary>
		/// Recomputes a single article. ignoreFilters is true, so the customer, material and
		/// article-list filters are skipped and only produktionsartikelID restricts both queries,
		/// while the date filters still apply. Returns null when the article produced no data or
		/// needed nothing, since suggestions with ProduktionMenge &lt;= 0 are removed.
		/// </summary>
		public ProduktionsvorschlagPPS AktualisiereArtikel(PPSArtikelBedarfsAlgorithmus alg, FenvitoDate dateVon, FenvitoDate dateBis, FenvitoDate lieferVon, FenvitoDate lieferBis, int produktionsartikelID, int optionen) {
			List<ProduktionsvorschlagPPS> produktionsvorschlaege = this.VerfügteMengenFindenFürPPS(alg, null, null, null, dateVon, dateBis, lieferVon, lieferBis, optionen, produktionsartikelID, null, false, true);
			if(produktionsvorschlaege.Count == 0)
				return null;
			return produktionsvorschlaege[0];
		}
		
		/// <summary>
		/// Passes 0 as the single article ID and ignoreFilters false, so restriction goes by
		/// produktionsartikel or, failing that, by produktionsartikelIDs.
		/// </summary>
		public List<ProduktionsvorschlagPPS> VerfügteMengenFindenFürPPS(PPSArtikelBedarfsAlgorithmus alg, Contact kunde, Artikel material, Artikel produktionsartikel, FenvitoDate dateVon, FenvitoDate dateBis, FenvitoDate lieferVon, FenvitoDate lieferBis, int optionen, bool optMatAusblenden, int[] produktionsartikelIDs) {
			return this.VerfügteMengenFindenFürPPS(alg, kunde, material, produktionsartikel, dateVon, dateBis, lieferVon, lieferBis, optionen, 0, produktionsartikelIDs, optMatAusblenden, false);
		}
		
		#region private VerfügteMengenFindenFürPPS(PPSArtikelBedarfsAlgorithmus alg, Contact kunde, Artikel material, Artikel produktionsartikel, FenvitoDate dateVon, FenvitoDate dateBis, FenvitoDate lieferVon, FenvitoDate lieferBis, int optionen, int produktionsartikelID, int[] produktionsartikelIDs, bool optMatAusblenden, bool ignoreFilters)
		/// <summary>
		/// Returns the suggestions that still have a positive ProduktionMenge. Their order comes
		/// from enumerating a Hashtable and is not defined.
		/// </summary>
		private List<ProduktionsvorschlagPPS> VerfügteMengenFindenFürPPS(PPSArtikelBedarfsAlgorithmus alg, Contact kunde, Artikel material, Artikel produktionsartikel, FenvitoDate dateVon, FenvitoDate dateBis, FenvitoDate lieferVon, FenvitoDate lieferBis, int optionen, int produktionsartikelID, int[] produktionsartikelIDs, bool optMatAusblenden, bool ignoreFilters) {
			// Maps the boxed article ID to its suggestion and is shared by every phase below; a
			// second Add for the same key would throw, so each phase looks up the key before
			// creating an entry.
			Hashtable htPPSVorschläge = new Hashtable();
			this.KundenArtikelZuordnungen = new List<KundenArtikelZuordnung>();
			// ppsArtikelInProduktionsliste is fixed to true here, so both queries always join
			// produktionsartikelzuordnung. bedarfInProduktionsliste is the default used for
			// articles that have no assignment row.
			bool ppsArtikelInProduktionsliste = true, bedarfInProduktionsliste = PPSEinrichtung.GetEinrichtung().BedarfInProduktionsliste;
			// Maps a manufacturing order ID to its root order ID (0 for a top-level order). It is
			// filled across all suggestions, so links found for one suggestion are reused by later
			// ones.
			SortedList<int, int> elternFA = new SortedList<int, int>();
			// Label cache shared by all BaugruppenBelegZuordnungErmitteln calls of this search.
			SortedList<int, Textdaten> bgtextdaten = new SortedList<int, Textdaten>();
			// Each option is decoded by masking its bit; e.g. optionen = 12 turns on optDelAusbl
			// (4) and optMitAbrAuf (8) only.
			bool optAngAnz = ((optionen & ANGEBOTE_ANZEIGEN) == ANGEBOTE_ANZEIGEN);
			bool optZusatzIgn = ((optionen & ZUSATZ_IGNORIEREN) == ZUSATZ_IGNORIEREN);
			bool optDelAusbl = ((optionen & DELEGIERTE_AUSBLENDEN) == DELEGIERTE_AUSBLENDEN);
			bool optMitAbrAuf = ((optionen & MIT_ABRUFAUFTRÄGEN) == MIT_ABRUFAUFTRÄGEN);
			bool optMitAbrBest = ((optionen & MIT_ABRUFBESTELLUNGEN) == MIT_ABRUFBESTELLUNGEN);
			bool optBGZuordnung = ((optionen & BG_ZUORDNUNG) == BG_ZUORDNUNG);
			string belegtypFilter, sql, artikelIDs;
			FenvitoDate kundenDatum;
			IDataReaderEx dr;
			
			ArrayList alArtikelIDs;
			int artikelID, batagID, kundenID, belegID;
			bool ausgegraut;
			BelegTyp belegTyp;
			decimal faktorVkZuPPS, faktorEkZuVk;
			ProduktionsvorschlagPPS vorschlag;
			WertEinheit menge, soll, ja;
			ArtikelBestandsbedingung bedingung;
			int lagerplatzID;
			
			// Belegtyp-Filter:
			if(optAngAnz) {
				belegtypFilter = "b.belegtyp = " + (int)BelegTyp.Anfrage;
			} else if(optMitAbrAuf) {
				belegtypFilter = "(b.belegtyp = " + (int)BelegTyp.Bestellung + " OR b.belegtyp = " + (int)BelegTyp.CallOff + ")";
			} else {
				belegtypFilter = "b.belegtyp = " + (int)BelegTyp.Bestellung;
			}
			// Artikel-Filter:
			if(!ignoreFilters) {
				// A single article takes precedence over the list. A list such as {3, 8, 12}
				// yields " AND p.artikelID IN (3,8,12)"; an empty or null list adds no condition.
				if(produktionsartikel != null) {
					belegtypFilter += " AND p.artikelID=" + produktionsartikel.ID;
				} else if(produktionsartikelIDs != null && produktionsartikelIDs.Length > 0) {
					belegtypFilter += " AND p.artikelID IN (" + produktionsartikelIDs[0];
					for(int i = 1; i < produktionsartikelIDs.Length; i++) {
						belegtypFilter += "," + produktionsartikelIDs[i];
					}
					belegtypFilter += ")";
				}
			} else {
				// With ignoreFilters only the given single ID restricts the positions, even when
				// it is 0.
				belegtypFilter += " AND p.artikelID="+produktionsartikelID;
			}
			
			#region Fremdauftragspositionen auflisten
			// One row per open position of a document that is not posted, not archived and without
			// goods received, whose called-off quantity is still below its quantity, for
			// production articles only. SUM(bz.fpMenge) totals the quantities already assigned to
			// manufacturing orders and is NULL when there is no assignment. Supplier and
			// base-article factors both come through left joins, so either may be NULL.
			sql = @"
SELECT SUM(bz.fpMenge) AS fpSollMenge, bz.fpMengeWE AS fpSollMengeWE, 
b.belegID, b.BelegNummer, b.chance, b.belegtyp AS belegtyp, b.GeschaeftspartnerID AS KundenID,
v.variantenID AS ArtikelID, k.Nummer AS KundenNummer, k.aFirm1 AS KundenBezeichnung,
ba.fpFaktorVKzuPPS, ba.ppsEinheitID, p.LagerplatzID, p.dateLieferfrist AS lieferfrist, p.dateFaellig2 AS lieferfrist2, p.bestellungartikelpositionenID as BAPID, eka.fpfaktorekzuvk AS a_EK2VK,
v.aArtikelnummer AS Artikelnummer, p.aZeichnungsNummer as ZeichnungsNummer, v.aBez AS Bezeichnung1, p.aBez2 AS Bezeichnung2, ekl.fpfaktorekzuvk AS l_EK2VK,
p.fpMenge, p.fpAbgerufeneMenge, p.ePositionsTyp AS PositionsTyp,
bz.FeAuftragID " + (ppsArtikelInProduktionsliste ? ", zu.bPPSArtikelInProduktionsliste " : "") + @"
FROM einkaufbeleg b JOIN bestellungartikelpositionen p ON b.bVerbucht=0 AND b.bArchiv=0 AND b.bWareErhalten=0 AND p.bestellungID=b.BelegID 
AND p.fpAbgerufeneMenge < p.fpMenge AND " + belegtypFilter + @" AND p.artikelID > 1
JOIN varianten v ON v.variantenID=p.artikelID JOIN Basisartikel ba ON v.BasisartikelID=ba.BasisartikelID AND ba.eArtikelTyp=" + (int)ArtikelTyp.Produktionsartikel + @"
LEFT JOIN feAuftragBelegZuordnung bz ON bz.bestellungartikelpositionenID=p.bestellungartikelpositionenID AND bz.VariantenID=p.artikelID
LEFT JOIN lieferantenartikelstamm l ON l.lieferantenartikelstammid=p.lieferantenartikelstammid
LEFT JOIN einkauffaktor ekl ON ekl.ekfaktorid=l.ekfaktorid LEFT JOIN einkauffaktor eka ON eka.ekfaktorid=ba.ekfaktorid
LEFT JOIN Kunden k ON k.KundenID = b.GeschaeftspartnerID ";
			if(ppsArtikelInProduktionsliste) { //Hier ist ein Filter bezogen auf das neue Feld in der produktionsartikelzuordnungen
				sql += "LEFT JOIN produktionsartikelzuordnung zu ON zu.variantenID = v.variantenID ";
			}
			if(optAngAnz) {
				// In Angebote mode, follow-up positions that name this position as their
				// predecessor are joined in.
				sql+="LEFT JOIN bestellungartikelpositionen au_pos ON au_pos.vorgaengerartikelpositionenID = p.bestellungartikelpositionenID ";
			}
			sql+="WHERE ";
			// Material-Filter
			if(material != null && !ignoreFilters) {
				// Keeps only articles whose technology appears as a parent technology for the
				// material. With optMatAusblenden only rows with eOptionalSelected = 0 count. The
				// else branch writes 1=1 so every later filter can start with AND.
				sql += "v.TechnologieID IN (SELECT DISTINCT OberTechnologieID FROM techposmatzuordnung WHERE VariantenID = " + material.ID;
				if(optMatAusblenden)
					sql += " AND eOptionalSelected=0) ";
				else
					sql += ") ";
			} else
				sql += "1=1 ";
			// Kunden-Filter
			if(kunde != null && !ignoreFilters)
				sql += "AND b.GeschaeftspartnerID = " + kunde.ID + " ";
			// Datums-Filter
			if(dateVon != null)
				sql += "AND b.dateAusgang >= '"+DB_Connection.DateTimeToDBString(dateVon.Date)+"' ";
			// Bounds are inclusive and compare only the date part. Unlike the article, customer
			// and material filters, the date filters apply even with ignoreFilters.
			if(dateBis != null)
				sql += "AND b.dateAusgang <= '"+DB_Connection.DateTimeToDBString(dateBis.Date)+"' ";
			if(lieferVon != null)
				sql += "AND p.dateLieferfrist >= '"+DB_Connection.DateTimeToDBString(lieferVon.Date)+"' ";
			if(lieferBis != null)
				sql += "AND p.dateLieferfrist <= '"+DB_Connection.DateTimeToDBString(lieferBis.Date)+"' ";
			// Grouping by position gives one row per position even when several
			// manufacturing-order assignments exist, with their quantities summed.
			sql += "GROUP BY p.bestellungArtikelPositionenID";
			
			// alArtikelIDs collects only the articles first created in this phase, for the
			// LagerInfoLaden call at the end of the block.
			using(dr = User.Current.Datenbankverbindung.getResultReaderEx(sql)) {
				alArtikelIDs = new ArrayList();
				while(dr.Read()) {
					ausgegraut = false;
					if(ppsArtikelInProduktionsliste) {
						// An assignment flag of 0 marks the article as greyed out; with no
						// assignment row it is greyed out only when BedarfInProduktionsliste is
						// off.
						if(dr.IsDBNull("bPPSArtikelInProduktionsliste")) ausgegraut = (bedarfInProduktionsliste == false);
						else ausgegraut = dr.GetInt16("bPPSArtikelInProduktionsliste") == 0;
					}
					
					// Skipped rows add neither a customer mapping nor any quantity.
					if (ausgegraut && optDelAusbl) {
						continue;
					}
					belegTyp = (BelegTyp)dr.GetInt32("belegtyp");
					faktorVkZuPPS = dr.GetDecimal("fpFaktorVKzuPPS");
					// A zero factor is treated as 1 so that quantities do not collapse to zero.
					if(faktorVkZuPPS == 0)
						faktorVkZuPPS = 1;
					// The supplier-article factor is preferred; otherwise the base-article factor
					// is used only for purchase documents. Either one is multiplied by
					// faktorVkZuPPS. Example: l_EK2VK 2 and fpFaktorVKzuPPS 0.5 give 1.0. A result
					// of 0 falls back to 1.
					faktorEkZuVk = 1;
					if(dr.IsDBNull("l_EK2VK")) {
						if(BelegTypen.IsEinkaufbeleg(belegTyp)) {
							faktorEkZuVk = dr.GetNullsafeDecimal("a_EK2VK") * faktorVkZuPPS;
						}
					}
					else faktorEkZuVk = dr.GetDecimal("l_EK2VK") * faktorVkZuPPS;
					if(faktorEkZuVk == 0) {
						faktorEkZuVk = 1;
					}
					artikelID = dr.GetNullsafeInt("ArtikelID");
					
					vorschlag = null;
					
					soll = null;
					ja = null;
					
					// Ordered quantity in the PPS unit; e.g. fpMenge 10 with faktorEkZuVk 1.0
					// gives 10.
					menge = new WertEinheit(dr.GetDecimal("fpMenge") * faktorEkZuVk, Einheiten.GetEinheitByID(dr.GetInt32("ppsEinheitID")));
					batagID = dr.GetNullsafeInt("BAPID");
					kundenID = dr.GetNullsafeInt("KundenID");
					// Recorded for every row that survives the greying filter, so the stock phase
					// later leaves out this article.
					AddKundeArtikelZuordnung(kundenID, artikelID);
					
					if (!dr.IsDBNull("fpSollMenge")) {
						// The assigned quantity is converted with faktorVkZuPPS only, while menge
						// and ja use faktorEkZuVk.
						soll = new WertEinheit(dr.GetDecimal("fpSollMenge") * faktorVkZuPPS, Einheiten.GetEinheitByID(dr.GetInt32("ppsEinheitID")));
					}
					ja = new WertEinheit(dr.GetDecimal("fpAbgerufeneMenge") * faktorEkZuVk, Einheiten.GetEinheitByID(dr.GetInt32("ppsEinheitID")));
					
					// The first row of an article creates its suggestion; later rows of the same
					// article reuse it and only add conditions.
					if(DatensatzToolkit.IsValidID(artikelID)) {
						vorschlag = (ProduktionsvorschlagPPS) htPPSVorschläge[artikelID];
					}
					
					if(vorschlag == null) {
						vorschlag = new ProduktionsvorschlagPPS(false);
						vorschlag.SetArtikelEinheit(Einheiten.GetEinheitByID(dr.GetInt32("ppsEinheitID")), faktorVkZuPPS);
						vorschlag.Artikelnummer = dr.GetString("Artikelnummer");
						vorschlag.Zeichnungsnummer = dr.GetString("ZeichnungsNummer");
						vorschlag.Bez1 = dr.GetString("Bezeichnung1");
						vorschlag.Bez2 = dr.GetString("Bezeichnung2");
						vorschlag.Ausgegraut = ausgegraut;
						vorschlag.PPSArtikelBedarfsAlgorithmus = alg;
						
						lagerplatzID = dr.GetNullsafeInt("LagerplatzID");
						// The position's storage location is used when it is valid; otherwise the
						// default store from LagerEinrichtung is filled in below.
						if(DatensatzToolkit.IsValidID(lagerplatzID)) {
							vorschlag.Lager = LagerManager.GetLagerPlatz(User.Current, lagerplatzID);
						} else {
							vorschlag.Lager = null;
						}
						
						vorschlag.ArtikelID = artikelID;
						
						// Den Standardlagerplatz setzen wenn keiner angegeben wurde
						if(vorschlag.Lager == null) {
							vorschlag.Lager = LagerEinrichtung.GetEinrichtung().Standardlager;
						}
						
						// A new article goes into both collections: the list drives this phase's
						// stock loading and the Hashtable holds the suggestion.
						alArtikelIDs.Add(artikelID);
						htPPSVorschläge.Add(artikelID, vorschlag);
					}
					
					bedingung = null;
					
					belegID = dr.GetInt32("BelegID");
					
					#region duplikatsbedingungen filtern - auftreten bei zfaufträgen die auch unter AG aufgelistet werden
					// When the same document and position already produced a condition on this
					// suggestion, its quantities are added to that condition instead of creating a
					// second one.
					ArtikelBestandsbedingung gefAbb = null;
					foreach(ArtikelBestandsbedingung abb in vorschlag.Aufträge) {
						if(abb.BelegID == belegID && abb.BestellungArtikelPositionenID == batagID) {
							gefAbb=abb;
							break;
						}
					}
					#endregion
					// A customer date is read only for inquiry documents, from the position's
					// second due date.
					kundenDatum = null;
					if(belegTyp == BelegTyp.Lieferantenanfrage || belegTyp == BelegTyp.Anfrage) {
						kundenDatum = dr.GetFenvitoDate("Lieferfrist2");
					}
					
					// Without a manufacturing-order assignment the open quantity is menge − ja,
					// e.g. 10 − 4 = 6.
					if (soll == null) {
						if (gefAbb == null) {
							bedingung = new ArtikelBestandsbedingung(dr.GetNullsafeInt("KundenID"), dr.GetNullsafeInt("KundenNummer"), dr.GetString("KundenBezeichnung"), artikelID, menge - ja, dr.GetFenvitoDate("Lieferfrist"), kundenDatum, belegID, dr.GetInt64("BelegNummer"), (BelegTyp)dr.GetInt32("BelegTyp"), dr.GetInt32("BAPID"));
						}
						else {
							gefAbb.ProduktionMenge += menge - ja;
							gefAbb.Restmenge += menge - ja;
						}
					}
					else {
						// When the called-off quantity exceeds the assigned one, both are
						// subtracted; otherwise only the assigned one is. Example: menge 10, soll
						// 3, ja 5 gives 10 − 3 − 5 = 2, and menge 10, soll 6, ja 5 gives 10 − 6 =
						// 4. Any exception from this arithmetic leaves differenz null.
						WertEinheit differenz = null;
						try {
							if (ja > soll) {
								differenz = menge - soll - ja;
							} else {
								differenz = menge - soll;
							}
						}
						catch {
						}
						if (gefAbb == null) {
							bedingung = new ArtikelBestandsbedingung(dr.GetNullsafeInt("kundenID"), dr.GetNullsafeInt("KundenNummer"), dr.GetString("KundenBezeichnung"), artikelID, differenz, dr.GetFenvitoDate("lieferfrist"), kundenDatum, belegID, dr.GetInt64("BelegNummer"), (BelegTyp)dr.GetInt32("BelegTyp"), dr.GetInt32("BAPID"));
						}
						else {
							gefAbb.ProduktionMenge += differenz;
							gefAbb.Restmenge += differenz;
						}
					}
					
					// The chance is set only in Angebote mode and only on newly created
					// conditions.
					if(optAngAnz && bedingung != null) {
						bedingung.Chance = dr.GetNullsafeInt("chance");
					}
					
					// Only CallOff, Bestellung and Anfrage positions with a positive quantity are
					// attached; quantities merged into an existing condition were already added
					// above.
					if(dr.GetInt32("belegtyp") == (int)BelegTyp.CallOff || dr.GetInt32("belegtyp") == (int)BelegTyp.Bestellung || dr.GetInt32("belegtyp") == (int)BelegTyp.Anfrage) {
						if( bedingung != null && bedingung.ProduktionMenge.Wert > 0 ) {
							vorschlag.Aufträge.Add(bedingung);
						}
					}
				}
				// Loads stock figures for this phase's new articles, overwriting any existing
				// LagerInfo and copying the figures into the suggestions. It runs while the reader
				// is still open.
				this.LagerInfoLaden(alArtikelIDs, htPPSVorschläge, dateVon, dateBis, lieferVon, lieferBis, optMitAbrAuf, optMitAbrBest, true, true);
			}
			#endregion
			
			#region Fremdaufträge nach Materialien auflisten
			// The stock phase runs only when the algorithm is not NurNachAufträgen, the Angebote
			// mode is off and no customer filter is given.
			if (alg != PPSArtikelBedarfsAlgorithmus.NurNachAufträgen && !optAngAnz && kunde == null) {
				// The inner query sums the stock figures per variant over all storage areas that
				// have neither an area lock nor a location lock and are of normal, goods-in or
				// goods-out type.
				sql = "SELECT ArtikelID,Artikelnummer,ZeichnungsNummer,Bezeichnung1,Bezeichnung2,Minbestand,Reserviert,Maxbestand, Normbestand,Bestand,Bestellt,Verfuegt,LagerplatzID,fpFaktorVKzuPPS,ppsEinheitID";
				if(ppsArtikelInProduktionsliste) sql += ",bPPSArtikelInProduktionsliste";
				sql += @" FROM 
(SELECT v.VariantenID AS ArtikelID, v.aArtikelnummer AS Artikelnummer, ba.aZeichnungsnummer AS ZeichnungsNummer, v.aBez AS Bezeichnung1, v.aBeschr AS Bezeichnung2, 
SUM(lv.fpMinbestand) AS Minbestand, SUM(lv.fpReserviert) AS Reserviert, SUM(lv.fpMaxbestand) AS Maxbestand, SUM(lv.fpNormbestand) AS Normbestand, 
SUM(lv.fpBestand) AS Bestand, SUM(lv.fpBestellt) AS Bestellt, SUM(lv.fpVerfuegt) AS Verfuegt, ba.fpFaktorVKzuPPS, ba.ppsEinheitID, v.DefaultLagerplatzID AS LagerplatzID";
				if(ppsArtikelInProduktionsliste) {
					sql += ", zu.bPPSArtikelInProduktionsliste ";
				}
				sql += @"
FROM basisartikel ba JOIN varianten v ON ba.BasisArtikelID = v.BasisArtikelID AND v.VariantenID > 1 
JOIN lagervariante lv ON v.VariantenID = lv.VariantenID 
JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID JOIN lagerort lo ON lo.lagerortid=lb.lagerortID";
				if(ppsArtikelInProduktionsliste) {
					sql += " LEFT JOIN produktionsartikelzuordnung zu ON zu.variantenID=v.variantenID ";
				}
				
				//Nur auf Lagerbereiche gehen, die keine Bereichssperre oder Lagerort-Lagersperre haben!!!	
				sql += " WHERE lb.bBereichsperre=0 AND lo.bLagerSperre=0 AND ba.eArtikelTyp = " + (int)ArtikelTyp.Produktionsartikel + " AND lb.eTyp IN (" + LagerTyp.Normal.ID + "," + LagerTyp.Wareneingangslager.ID + "," + LagerTyp.Warenausgangslager.ID + ")";
				// Unlike the position query, here a single article and an article list can both
				// restrict the result at the same time.
				if(!ignoreFilters) {
					if(produktionsartikel != null)
						sql += " AND v.variantenID = " + produktionsartikel.ID + " ";
					if(produktionsartikelIDs != null && produktionsartikelIDs.Length > 0) {
						sql += " AND v.variantenID IN (" + produktionsartikelIDs[0];
						for(int i = 1; i < produktionsartikelIDs.Length; i++) {
							sql += ", " + produktionsartikelIDs[i];
						}
						sql += ") ";
					}
					if(material != null) {
						sql += " AND v.TechnologieID IN (SELECT DISTINCT OberTechnologieID FROM techposmatzuordnung WHERE VariantenID = " + material.ID;
						if(optMatAusblenden)
							sql += " AND eOptionalSelected = 0) ";
						else
							sql += ") ";
					}
					// Adds one exclusion per article already found in the position phase, e.g. "
					// AND (NOT (v.VariantenID = 42))".
					foreach(KundenArtikelZuordnung kaZuordnung in this.KundenArtikelZuordnungen) {
						sql += " AND (NOT (v.VariantenID = " + kaZuordnung.ArtikelID + "))";
					}
				} else {
					sql += " AND v.variantenID = " + produktionsartikelID + " ";
				}
				
				sql += " GROUP BY v.VariantenID";
				// Selects articles whose free stock (Bestand − Reserviert) is below a threshold:
				// NullBestand compares with 0, MinBestand with Minbestand, and every other
				// algorithm with Minbestand or Normbestand. Example: Bestand 5, Reserviert 3,
				// Minbestand 4 gives 2 < 4, so the article is selected.
				sql += ") AS table1 WHERE (((Bestand - Reserviert) < ";
				if(alg == PPSArtikelBedarfsAlgorithmus.NullBestand)
					sql += "0))";
				else if(alg == PPSArtikelBedarfsAlgorithmus.MinBestand)
					sql += "Minbestand))";
				else
					sql += "Minbestand) OR ((Bestand - Reserviert) < Normbestand))";
				
				dr = User.Current.Datenbankverbindung.getResultReaderEx(sql);
				try {
					alArtikelIDs = new ArrayList();
					while(dr.Read( )) {
						ausgegraut=false;
						if(ppsArtikelInProduktionsliste) {
							if(dr.IsDBNull("bPPSArtikelInProduktionsliste")) ausgegraut = (bedarfInProduktionsliste == false);
							else ausgegraut = dr.GetInt16("bPPSArtikelInProduktionsliste") == 0;
						}
						if (ausgegraut && optDelAusbl) {
							continue;
						}
						artikelID=dr.GetNullsafeInt("ArtikelID");
						
						if(DatensatzToolkit.IsValidID(artikelID)) {
							vorschlag = (ProduktionsvorschlagPPS) htPPSVorschläge[artikelID];
							
							if(vorschlag==null) {
								vorschlag=new ProduktionsvorschlagPPS(false);
								// An exception while reading a row drops that row:
								// htPPSVorschläge.Add is the last step, so a partly filled
								// suggestion is never stored.
								try {
									faktorVkZuPPS = dr.GetDecimal("fpFaktorVKzuPPS");
									vorschlag.SetArtikelEinheit(Einheiten.GetEinheitByID(dr.GetInt32("ppsEinheitID")), faktorVkZuPPS);
									vorschlag.ArtikelID=artikelID;
									vorschlag.Artikelnummer=dr.GetString("Artikelnummer");
									vorschlag.Zeichnungsnummer = dr.GetString("ZeichnungsNummer");
									vorschlag.Bez1=dr.GetString("Bezeichnung1");
									vorschlag.Bez2=dr.GetString("Bezeichnung2");
									vorschlag.Verfügt = 0;
									// The suggestion's figures are scaled into the PPS unit by
									// faktorVkZuPPS, while LagerInfo keeps the raw values.
									vorschlag.MinBestand = dr.GetDecimal("Minbestand") * faktorVkZuPPS;
									vorschlag.MaxBestand=dr.GetDecimal("Maxbestand") * faktorVkZuPPS;
									vorschlag.Bestand=dr.GetDecimal("Bestand") * faktorVkZuPPS;
									vorschlag.Bestellt=dr.GetDecimal("Bestellt") * faktorVkZuPPS;
									vorschlag.NormBestand=dr.GetDecimal("Normbestand") * faktorVkZuPPS;
									vorschlag.Reserviert=dr.GetDecimal("Reserviert") * faktorVkZuPPS;
									vorschlag.Ausgegraut=ausgegraut;
									
									vorschlag.LagerInfo = new LagerInfo();
									vorschlag.LagerInfo.Bestand = dr.GetDecimal("Bestand");
									vorschlag.LagerInfo.Bestellt = dr.GetDecimal("Bestellt");
									vorschlag.LagerInfo.Verfügt = dr.GetDecimal("Verfuegt");
									vorschlag.LagerInfo.Min = dr.GetDecimal("Minbestand");
									vorschlag.LagerInfo.Max = dr.GetDecimal("Maxbestand");
									vorschlag.LagerInfo.Norm = dr.GetDecimal("Normbestand");
									vorschlag.LagerInfo.Reserviert = dr.GetDecimal("Reserviert");
									
									// A NULL storage location falls back to the default store; a
									// non-NULL but invalid ID leaves Lager unset.
									if(!dr.IsDBNull("LagerplatzID")) {
										lagerplatzID = dr.GetNullsafeInt("LagerplatzID");
										if(DatensatzToolkit.IsValidID(lagerplatzID))
											vorschlag.Lager = LagerManager.GetLagerPlatz(User.Current, lagerplatzID);
									} else {
										vorschlag.Lager = LagerEinrichtung.GetEinrichtung().Standardlager;
									}
									
									// A zero-quantity placeholder condition, so a stock-only
									// suggestion also has an entry in Aufträge.
									bedingung = new ArtikelBestandsbedingung(0, 0, null, artikelID, new WertEinheit(0, vorschlag.PPSEinheit), null, null, 0, 0, BelegTyp.Bestellung, 0);
									vorschlag.PPSArtikelBedarfsAlgorithmus = alg;
									vorschlag.Aufträge.Add(bedingung);
									alArtikelIDs.Add(artikelID);
									
									htPPSVorschläge.Add(artikelID, vorschlag);
								} catch {
									
								}
							}
						}
					}
				} finally {
					dr.Dispose();
				}
			}
			#endregion
			
			// Second pass over all suggestions without overwriting and without copying. It only
			// picks up suggestions still lacking LagerInfo, recomputes their Verfügt when date
			// filters are set, and ends by giving every suggestion without LagerInfo an empty one,
			// so the netting below always finds one.
			this.LagerInfoLaden(htPPSVorschläge.Keys, htPPSVorschläge, dateVon, dateBis, lieferVon, lieferBis, optMitAbrAuf, optMitAbrBest, false, false);
			
			#region Nettobestand berechnen
			foreach(DictionaryEntry de in htPPSVorschläge) {
				vorschlag = (ProduktionsvorschlagPPS) de.Value;
				Einheit einheit = vorschlag.PPSEinheit;
				
				LagerInfo lInfo = null;
				if(vorschlag.LagerInfo != null) {
					lInfo = vorschlag.LagerInfo;
				}
				if(lInfo != null) {
					// Available quantity is stock plus ordered quantity. NormBestand subtracts the
					// larger of Norm and Min, MinBestand subtracts Min, and any other algorithm
					// subtracts nothing. Example: Bestand 20, Bestellt 5, Norm 10, Min 12 give 25
					// − 12 = 13.
					decimal menger = lInfo.Bestand + lInfo.Bestellt;
					if(alg == PPSArtikelBedarfsAlgorithmus.NormBestand) {
						menger -= Math.Max(lInfo.Norm, lInfo.Min);
					}
					if(alg == PPSArtikelBedarfsAlgorithmus.MinBestand) {
						menger -= lInfo.Min;
					}
					
					// The netted quantity is converted into the PPS unit before it is compared
					// with the conditions.
					WertEinheit we = new WertEinheit(vorschlag.VkEinheitZuPpsEinheit(menger), einheit);
					
					vorschlag.NettoBestand = new WertEinheit(we.Wert, einheit);
					vorschlag.ProduktionMenge = new WertEinheit(0, einheit);
					
					// Conditions consume the available quantity in insertion order; the part a
					// condition cannot cover goes into ProduktionMenge. Example: we 13 with
					// conditions 8 and 10 gives 13 − 8 = 5, then ProduktionMenge += 10 − 5 = 5 and
					// we = 0. A non-positive we is also added negated unless the algorithm is
					// NurNachAufträgen.
					foreach(ArtikelBestandsbedingung bb in vorschlag.Aufträge) {
						FenvitoDate auftragsLieferfirst = null;
						if(we >= bb.ProduktionMenge) {
							we -= bb.ProduktionMenge;
						} else {
							if((we.Wert <= 0 && alg != PPSArtikelBedarfsAlgorithmus.NurNachAufträgen)) {
								WertEinheit negativ = new WertEinheit(-we.Wert, we.AktEinheit);
								vorschlag.ProduktionMenge += negativ;
								we.Wert = 0;
							}
							if(bb.ProduktionMenge.Wert != 0) {
								if(auftragsLieferfirst == null) auftragsLieferfirst = bb.Lieferfrist;
								if(auftragsLieferfirst != null && bb.Lieferfrist != null) {
									if(bb.Lieferfrist.Date < auftragsLieferfirst.Date) {
										auftragsLieferfirst = bb.Lieferfrist;
									}
								}
								if(bb.ProduktionMenge != null) {
									vorschlag.ProduktionMenge += bb.ProduktionMenge - we;
									we.Wert = 0;
								}
							}
						}
					}
				}
			}
			#endregion
			
			// Copied into a list so that suggestions can be removed by index below.
			List<ProduktionsvorschlagPPS> prodVorschlaege = new List<ProduktionsvorschlagPPS>();
			foreach(int id in htPPSVorschläge.Keys) {
				ProduktionsvorschlagPPS pv = (ProduktionsvorschlagPPS) htPPSVorschläge[id];
				prodVorschlaege.Add(pv);
			}
			
			#region FAs aus der Produktionsartikelliste übernehmen
			#region FAs auflisten, aus denen die Artikel bereits hervorgehen
			if(prodVorschlaege.Count > 0) {
				// Sums the open main manufacturing orders that are not completed and whose
				// original technology is the article's technology, counting only top-level
				// positions. The rows are ordered by variant so that consecutive rows belong to
				// the same suggestion.
				sql = "SELECT v.VariantenID, ba.ppsEinheitID, fe.fpSollMenge AS FASollMenge, fe.fpSollMengeWE AS FASollMengeWE, fe.fpZusatzMenge AS FAZusatzMenge, fe.fpZusatzMengeWE AS FAZusatzMengeWE, fe.eStatus, fap.fpEingelagert, fap.fpEingelagertWE FROM varianten v JOIN fertigungsauftrag fe ON fe.barchiv=0 AND v.TechnologieID = fe.OriginalTechnologieID AND fe.bFertigungsauftragTyp = " + (int)FertigungsauftragTyp.Hauptauftrag + @" JOIN fertigungsauftragsposition fap ON fap.barchiv=0 AND (fap.oberpositionID IS NULL) AND fe.AuftragID = fap.AuftragID JOIN Basisartikel ba ON v.BasisartikelID = ba.BasisartikelID WHERE v.VariantenID IN (" + prodVorschlaege[0].ArtikelID;
				for(int i = 1; i < prodVorschlaege.Count; i++) {
					sql += ", " + prodVorschlaege[i].ArtikelID;
				}
				sql += ") AND NOT (fe.eStatus =" + (int) FertigungsauftragStatus.Abgeschlossen + ") ORDER BY VariantenID";
				dr = User.Current.Datenbankverbindung.getResultReaderEx(sql);
				try {
					// The linear search for the suggestion runs only when the variant changes from
					// one row to the next.
					int oldVarID = 0, newVarID;
					ProduktionsvorschlagPPS pv = null;
					while (dr.Read()) {
						newVarID = dr.GetInt32("VariantenID");
						if (oldVarID != newVarID || pv == null) {
							for (int i = 0; i < prodVorschlaege.Count; i++) {
								if (prodVorschlaege[i].ArtikelID == newVarID) {
									oldVarID = newVarID;
									pv = prodVorschlaege[i];
									break;
								}
							}
						}
						if (pv != null) {
                            // Both totals start at zero in the PPS unit taken from the row.
                            if (pv.InProduktion == null) pv.InProduktion = new WertEinheit(0, Einheiten.GetEinheitByID(dr.GetInt32("ppsEinheitID")));
							if (pv.InProduktionEingesteuert == null) pv.InProduktionEingesteuert = new WertEinheit(0, Einheiten.GetEinheitByID(dr.GetInt32("ppsEinheitID")));
							// Target quantity plus extra quantity (unless ZUSATZ_IGNORIEREN),
							// minus the quantity already stored when the unit categories match.
							// Example: 100 + 10 − 40 = 70 is added to InProduktion, and also to
							// InProduktionEingesteuert when the order's status is Eingesteuert.
							// Values in another unit category are not added.
							WertEinheit addWert = WE.GetWertEinheit(dr, "FASollMenge");
							if (!optZusatzIgn) addWert += WE.GetWertEinheit(dr, "FAZusatzMenge");
							
							WertEinheit eingelagert = WE.GetWertEinheit(dr, "fpEingelagert");
							if (eingelagert != null && addWert.AktEinheit.Kategorie == pv.InProduktion.AktEinheit.Kategorie) {
								addWert -= eingelagert;
							}
							if (addWert != null && addWert.Wert > 0) {
								int eStatus = dr.GetInt32("eStatus");
								if (addWert.AktEinheit.Kategorie == pv.InProduktion.AktEinheit.Kategorie) {
									pv.InProduktion += addWert;
								}
								if (eStatus == (int)FertigungsauftragStatus.Eingesteuert && addWert.AktEinheit.Kategorie == pv.InProduktion.AktEinheit.Kategorie) {
									pv.InProduktionEingesteuert += addWert;
								}
							}
						}
					}
				} finally {
					dr.Dispose();
				}
			}
			#endregion
			
			// Walks backwards so that RemoveAt does not shift unvisited entries. The required
			// quantity replaces the netted one: Verfügt + Reserviert − InProduktion −
			// NettoBestand. Example: 30 + 5 − 10 − 13 = 12. At or below zero the suggestion leaves
			// the result, but the remaining steps still run on it.
			for(int i = prodVorschlaege.Count-1; i >= 0; i--) {
				ProduktionsvorschlagPPS pVR = prodVorschlaege[i];
				if (pVR.InProduktion == null) pVR.InProduktion = new WertEinheit(0, pVR.ProduktionMenge.AktEinheit);
				if (pVR.InProduktionEingesteuert == null) pVR.InProduktionEingesteuert = new WertEinheit(0, pVR.ProduktionMenge.AktEinheit);
				pVR.ProduktionMenge = new WertEinheit(pVR.Verfügt+pVR.Reserviert, pVR.ProduktionMenge.AktEinheit) - pVR.InProduktion - pVR.NettoBestand;
				if(pVR.ProduktionMenge.Wert <= 0) {
					prodVorschlaege.RemoveAt(i);
				}
				
				// Sums the open quantity of all conditions. Any shortfall is added as an anonymous
				// condition with BelegID 0; e.g. 12 − 8 adds a condition of 4.
				WertEinheit auftragsMenge = new WertEinheit(0, pVR.ProduktionMenge.AktEinheit);
				foreach(ArtikelBestandsbedingung auf in pVR.Aufträge) {
					if(auf.Restmenge != null) auftragsMenge += auf.Restmenge;
				}
				
				WertEinheit diff = pVR.ProduktionMenge - auftragsMenge;
				if(diff.Wert > 0) {
					pVR.Aufträge.Add(new ArtikelBestandsbedingung(0, 0, null, pVR.ArtikelID, diff, null, null, 0, 0, BelegTyp.Bestellung, 0));
				}
				
				// Spreads the required quantity over the conditions from last to first. Conditions
				// it fully covers stay as they are; the first one it cannot fully cover is cut to
				// what is left, which equals setting Restmenge to restProduktion, and it is
				// removed when that is zero. Example: 10 spread over [8, 6] keeps 6, then cuts 8
				// down to 4.
				WertEinheit restProduktion = new WertEinheit(pVR.ProduktionMenge.Wert, pVR.ProduktionMenge.AktEinheit);
				for(int ii = pVR.Aufträge.Count - 1; ii >= 0; ii--) {
					ArtikelBestandsbedingung auftrag = pVR.Aufträge[ii];
					if(restProduktion >= auftrag.Restmenge) {
						restProduktion -= auftrag.Restmenge;
					} else {
						auftrag.Restmenge -= auftrag.Restmenge - restProduktion;
						restProduktion.Wert = 0;
						if(auftrag.Restmenge.Wert == 0) {
							pVR.Aufträge.RemoveAt(ii);
						}
					}
				}
			}
			#endregion
			
			#region Zugehörige Baugruppen suchen
			// Only the first condition with BelegID 0 and a positive quantity is handled for each
			// suggestion; the break below ends the loop after it. The query collects manufacturing
			// orders with a stock-receipt planning entry from a material position for the article.
			if(optBGZuordnung) {
				foreach(ProduktionsvorschlagPPS pVR2 in prodVorschlaege) {
					SortedList<int, int> faIDsFremdaufträge = new SortedList<int, int>();
					SortedList<int, int> faIDsBaueps = new SortedList<int, int>();
					SortedList<int, int> faIDsBaueps2 = new SortedList<int, int>(); // <- wird nur gebraucht für die nachfolgenden FAs
					foreach(ArtikelBestandsbedingung ab in pVR2.Aufträge) {
						if(ab.BelegID == 0 && ab.ProduktionMenge != null && ab.ProduktionMenge.Wert > 0) {
							//Fremdauftragspositionen dieser Bestellbedingung abrufen
							using(IDataReaderEx dr2 = User.Current.Datenbankverbindung.getResultReaderEx("SELECT fa.auftragid,fa.root,fa2.root AS rootroot FROM lagerplanung lp JOIN fertigungsauftrag fa ON fa.auftragid=lp.fertigungsauftragid AND lp.variantenid="+ab.ArtikelID+" AND lp.matposid IS NOT NULL AND lp.eplanungstyp=" + (int)LagerplanungTyp.Lagerzugang + " AND fa.estatus<6 LEFT JOIN fertigungsauftrag fa2 ON fa2.auftragid=fa.root AND fa2.estatus<6")) {
								while(dr2.Read()) {
									int faid = dr2.GetNullsafeInt("auftragid");
									int root = dr2.GetNullsafeInt("root");
									int rootroot = dr2.GetNullsafeInt("rootroot");
									// Records order→root and root→rootroot. Root 0 makes the order
									// itself top-level; rootroot 0 makes the root top-level;
									// otherwise rootroot stays pending in faIDsBaueps.
									if(!elternFA.ContainsKey(faid)) elternFA.Add(faid, root);
									if(root != 0 && !elternFA.ContainsKey(root)) elternFA.Add(root, rootroot);
									if(root == 0) {
										if(!faIDsFremdaufträge.ContainsKey(faid)) faIDsFremdaufträge.Add(faid, faid);
									} else if(rootroot == 0) {
										if(!faIDsFremdaufträge.ContainsKey(root)) faIDsFremdaufträge.Add(root, root);
									} else if(!faIDsBaueps.ContainsKey(rootroot)) faIDsBaueps.Add(rootroot, rootroot);
								}
							}
							// Pending IDs whose parent chain is already known are resolved through
							// HauptAuftragID and removed from the pending list; the loop runs
							// backwards because of RemoveAt.
							for(int fai =  faIDsBaueps.Count - 1; fai >= 0; fai--) {
								if(elternFA.ContainsKey(faIDsBaueps.Values[fai])) {
									int hauptauftragID = HauptAuftragID(faIDsBaueps.Values[fai], elternFA);
									if(hauptauftragID > 0 && !faIDsFremdaufträge.ContainsKey(hauptauftragID)) faIDsFremdaufträge.Add(hauptauftragID, hauptauftragID);
									faIDsBaueps.RemoveAt(fai);
								}
							}
							// Each round loads the pending orders, moves one level up and repeats
							// until nothing is pending. The IDs are queried in chunks of 500 (i %
							// 500 == 499 flushes a chunk), and Substring(1) strips the leading
							// comma.
							while(faIDsBaueps.Count > 0) {
								//Hauptaufträge der BGs holen und wieder schauen, ob es noch weitere Hauptaufträge gibt...
								faIDsBaueps2 = faIDsBaueps;
								faIDsBaueps = new SortedList<int, int>();
								artikelIDs = "";
								for(int i = 0; i < faIDsBaueps2.Count; i++) {
									artikelIDs +=  "," + faIDsBaueps2.Values[i];
									if(i==faIDsBaueps2.Count - 1 || i % 500 == 499) {
										using(IDataReaderEx dr2 = User.Current.Datenbankverbindung.getResultReaderEx("SELECT auftragid,root FROM fertigungsauftrag WHERE auftragid IN (" + artikelIDs.Substring(1) + ") AND estatus<6")) {
											while(dr2.Read()) {
												int faid = dr2.GetNullsafeInt("auftragid");
												int root = dr2.GetNullsafeInt("root");
												if(!elternFA.ContainsKey(faid)) elternFA.Add(faid, root);
												if(root == 0) {
													if(!faIDsFremdaufträge.ContainsKey(faid)) faIDsFremdaufträge.Add(faid, faid);
												} else if(!faIDsBaueps.ContainsKey(root)) faIDsBaueps.Add(root, root);
											}
										}
										artikelIDs = "";
									}
								}
								for(int fai = faIDsBaueps.Count - 1; fai >= 0; fai--) {
									if(elternFA.ContainsKey(faIDsBaueps.Values[fai])) {
										int hauptauftragID = HauptAuftragID(faIDsBaueps.Values[fai], elternFA);
										if(hauptauftragID > 0 && !faIDsFremdaufträge.ContainsKey(hauptauftragID)) faIDsFremdaufträge.Add(hauptauftragID, hauptauftragID);
										faIDsBaueps.RemoveAt(fai);
									}
								}
							}
							// The labels are written straight into the suggestion's out fields,
							// and only when at least one top-level order was found.
							if(faIDsFremdaufträge.Count > 0) {
								//Kunden und Belegnummern ermitteln
								this.BaugruppenBelegZuordnungErmitteln(faIDsFremdaufträge.Values, bgtextdaten, out pVR2.BgBelegBezeichner, out pVR2.BgKundenBezeichner);
							}
							break;
						}
					}
				}
			}
			#endregion
			
			return prodVorschlaege;
		}
		#endregion
		
		/// <summary>
		/// IDs already in the cache reuse its labels. Uncached IDs get an empty entry first, so an
		/// order without documents is not queried again later. They are then queried in chunks of
		/// 500, and each label is the translated document-type short code followed by the document
		/// number. Both outputs are sorted, distinct and joined with ", ".
		/// </summary>
		private void BaugruppenBelegZuordnungErmitteln(IList<int> faids, SortedList<int, Textdaten> bgBelegZuordnungen, out string belege, out string kunden) {
			SortedList<string, int> gefundeneBelege = new SortedList<string, int>(), gefundeneKunden = new SortedList<string, int>();
			List<int> vorhand = new List<int>();
			Textdaten temp;
			foreach(int id in faids) {
				if(bgBelegZuordnungen.TryGetValue(id, out temp)) {
					foreach(string beleg in temp.Belege) {
						if(!gefundeneBelege.ContainsKey(beleg)) gefundeneBelege.Add(beleg, 0);
					}
					foreach(string kunde in temp.Kunden) {
						if(!gefundeneKunden.ContainsKey(kunde)) gefundeneKunden.Add(kunde, 0);
					}
				} else vorhand.Add(id);
			}
			if(vorhand.Count > 0) {
				string faliste = "";
				for(int fai = 0; fai < vorhand.Count; fai++) {
					faliste += "," + vorhand[fai];
					if(!bgBelegZuordnungen.TryGetValue(vorhand[fai], out temp)) {
						temp = new Textdaten();
						bgBelegZuordnungen.Add(vorhand[fai], temp);
					}
					if(fai == vorhand.Count - 1 || fai % 500 == 499) {
						//daten holen...
						using(IDataReaderEx dr2 = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT bz.feauftragid, b.belegnummer, b.belegtyp, b.alieferantenbez FROM feAuftragBelegZuordnung bz JOIN einkaufbeleg b ON bz.wawibelegID=b.belegid WHERE bz.feauftragid IN (" + faliste.Substring(1) + ") ORDER BY bz.feauftragid")) {
							while(dr2.Read()) {
								int id = dr2.GetInt32("feauftragid");
								string kunde = dr2.GetNullsafeString("alieferantenbez");
								string beleg = Sprachtools.Translate(BelegeToolkit.BelegTypKurzzeichen((BelegTyp)dr2.GetInt32("belegtyp"))) + dr2.GetInt64("belegnummer");
								if(bgBelegZuordnungen.TryGetValue(id, out temp)) {
									temp.Kunden.Add(kunde);
									temp.Belege.Add(beleg);
									if(!gefundeneBelege.ContainsKey(beleg)) gefundeneBelege.Add(beleg, 0);
									if(!gefundeneKunden.ContainsKey(kunde)) gefundeneKunden.Add(kunde, 0);
								}
							}
						}
						faliste = "";
					}
				}
			}
			belege = "";
			foreach(string beleg in gefundeneBelege.Keys) belege += ", " + beleg;
			kunden = "";
			foreach(string kunde in gefundeneKunden.Keys) kunden += ", " + kunde;
			// Strips the leading ", "; with nothing found both strings stay empty.
			if(belege.Length > 2) belege = belege.Substring(2);
			if(kunden.Length > 2) kunden = kunden.Substring(2);
		}
		
		/// <summary>
		/// Follows the parent links until it reaches parent 0 and returns that order. It returns -1
		/// when any ID along the chain is unknown. Example: {7→3, 3→0} gives 3 for 7.
		/// </summary>
		private int HauptAuftragID(int uaID, SortedList<int, int> elternFA) {
			if(!elternFA.ContainsKey(uaID)) return -1;
			int vater = elternFA[uaID];
			if(vater != 0) {
				return HauptAuftragID(vater, elternFA);
			}
			return uaID;
		}
		
		/// <param name="lagerInfoInVorschlagÜbertragen">soll das lagerinfo in die produktionsvorschläge übertragen werden</param>
        /// <param name="lieferBis">das Lieferdatum des Vergleichsdatums (ganzzeitig von Beginn des Tages bis Ende des Tages)</param>
        /// <param name="lieferVon">das Lieferdatum des Vergleichsdatums (ganzzeitig von Beginn des Tages bis Ende des Tages)</param>
        /// <param name="lagerInfoÜberschreiben">bestehende LagerInfos im Produktionsvorschlag überschreiben</param>
		private void LagerInfoLaden(ICollection alVariantenIDs, Hashtable htPPSVorschläge, FenvitoDate dateVon, FenvitoDate dateBis, FenvitoDate lieferVon, FenvitoDate lieferBis, bool mitAbrufAufträgen, bool mitAbrufBestellungen, bool lagerInfoÜberschreiben, bool lagerInfoInVorschlagÜbertragen) {
			int i, j;
			ArrayList alVarianten = new ArrayList();
			foreach(int varID in alVariantenIDs) {
				if(htPPSVorschläge.ContainsKey(varID)) {
					if (lagerInfoÜberschreiben || ((ProduktionsvorschlagPPS) htPPSVorschläge[varID]).LagerInfo == null)
						alVarianten.Add(varID);
				}
			}
			// Clears the marker on every suggestion, including those outside alVariantenIDs,
			// before the batches set it again.
			foreach (ProduktionsvorschlagPPS pvPPS in htPPSVorschläge.Values) {
				pvPPS.TemporärMarkiert = false;
			}
			int portionen = 150;
			j = 0;
			string varIDs = "";
			for(i = 0; i < alVarianten.Count; i++) {
				varIDs += "," + (int)alVarianten[i];
				j++;
				if(j == portionen || i == alVarianten.Count - 1) {
					varIDs = varIDs.Substring(1);
					// Returns a Hashtable of LagerInfo keyed by variant ID for the current batch.
					Hashtable laInfos = LagerModul.Lagerverwaltung.GetLagerInfo(varIDs);
					// Unless call-off orders are included, their planned quantities are taken out
					// of Verfügt; unless call-off purchase orders are included, theirs are taken
					// out of Bestellt. This happens before the figures are copied into the
					// suggestions.
					if(!mitAbrufAufträgen || !mitAbrufBestellungen) {
						using(IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT lp.VariantenID, SUM(lp.fpMenge) AS menge, b.BelegTyp FROM lagerplanung lp JOIN einkaufbeleg b ON lp.WaWiBelegID = b.BelegID AND lp.VariantenID IN(" + varIDs + ") AND (b.BelegTyp = " + (int)BelegTyp.CallOff + " OR b.BelegTyp = " + (int)BelegTyp.Order + ") GROUP BY lp.VariantenID, b.BelegTyp")) {
							LagerInfo lInfo;
							while (dr.Read()) {
								lInfo = (LagerInfo)laInfos[dr.GetInt32("VariantenID")];
								if(lInfo != null) {
									if(!mitAbrufAufträgen && dr.GetInt32("BelegTyp")==(int)BelegTyp.CallOff) {
										lInfo.Verfügt -= dr.GetDecimal("menge");
									}
									if(!mitAbrufBestellungen && dr.GetInt32("BelegTyp")==(int)BelegTyp.Order) {
										lInfo.Bestellt -= dr.GetDecimal("menge");
									}
								}
							}
						}
					}
					
					
					if(lagerInfoInVorschlagÜbertragen) {
						foreach(int key in laInfos.Keys) {
							ProduktionsvorschlagPPS pvPPS = (ProduktionsvorschlagPPS) htPPSVorschläge[key];
							if(pvPPS != null) {
								LagerInfo lInfo = (LagerInfo)laInfos[key];
								pvPPS.LagerInfo = lInfo;
								// The figures are scaled into the PPS unit. With any date filter
								// the suggestion is marked, because its Verfügt has to be
								// recomputed for the date window.
								pvPPS.Bestellt = lInfo.Bestellt * pvPPS.FaktorVkZuPPS;
								pvPPS.Verfügt = lInfo.Verfügt * pvPPS.FaktorVkZuPPS;
								pvPPS.Reserviert = lInfo.Reserviert * pvPPS.FaktorVkZuPPS;
								pvPPS.Bestand = lInfo.Bestand * pvPPS.FaktorVkZuPPS;
								pvPPS.MinBestand = lInfo.Min * pvPPS.FaktorVkZuPPS;
								pvPPS.MaxBestand = lInfo.Max * pvPPS.FaktorVkZuPPS;
								pvPPS.NormBestand = lInfo.Norm * pvPPS.FaktorVkZuPPS;
								
								if (lieferBis != null || lieferVon != null || dateBis != null || dateVon != null) {
									pvPPS.TemporärMarkiert = true; //Vorschlag wird markiert, wenn die Mengen nachher neu berechnet werden müssen
								}
							}
						}
					}
					
					// With any date filter, Verfügt is recomputed from sales deduction planning
					// entries of Bestellung documents (plus CallOff when included) within the
					// window. Suggestions found this way are unmarked, and those still marked are
					// set to Verfügt 0 in the loop below.
					if (lieferBis != null || lieferVon != null || dateBis != null || dateVon != null) {
						string vkMenge_sql = "SELECT plan.variantenid, SUM(plan.fpmenge) AS Verfuegt " +
						                     "FROM lagerplanung plan " +
						                     "JOIN lagerplatz platz ON plan.lagerplatzID=platz.lagerplatzID AND plan.eplanungsTyp=" + (int)LagerplanungTyp.VKAbzug + " AND plan.variantenid IN (" + varIDs + ") " +
						                     "JOIN einkaufbeleg b ON plan.WaWiBelegID = b.BelegID AND plan.VariantenID AND (b.BelegTyp=" + (int)BelegTyp.Bestellung + (mitAbrufAufträgen ? " OR b.BelegTyp=" + (int)BelegTyp.CallOff : "") + ") " +
						                     "JOIN bestellungartikelpositionen p ON p.lagerplanungid=plan.lagerplanungid AND b.belegid = p.bestellungid AND p.artikelid = plan.variantenid ";
						if(dateVon != null)
							vkMenge_sql += "AND b.dateAusgang >= '"+DB_Connection.DateTimeToDBString(dateVon.Date)+"' ";
						if(dateBis != null)
							vkMenge_sql += "AND b.dateAusgang <= '"+DB_Connection.DateTimeToDBString(dateBis.Date)+"' ";
						if(lieferVon != null || lieferBis != null) {
							if (lieferVon != null) vkMenge_sql += "AND p.dateLieferfrist >= '"+DB_Connection.DateTimeToDBString(lieferVon.Date)+"' ";
							if (lieferBis != null) vkMenge_sql += "AND p.dateLieferfrist <= '" + DB_Connection.DateTimeToDBString(lieferBis.Date) + "' ";
						}
						vkMenge_sql += " GROUP BY plan.variantenid";
							using (IDataReaderEx dr2 = User.Current.Datenbankverbindung.getResultReaderEx(vkMenge_sql)) {
							ProduktionsvorschlagPPS pvPPS;
							while (dr2.Read()) {
								pvPPS = (ProduktionsvorschlagPPS)htPPSVorschläge[dr2.GetInt32("variantenID")];
								if (pvPPS != null) {
									pvPPS.Verfügt = dr2.GetDecimal("Verfuegt") * pvPPS.FaktorVkZuPPS;
									pvPPS.TemporärMarkiert = false;
								}
							}
						}
					}
					
					// Resets the ID string and counter for the next batch.
					varIDs = "";
					j = 0;
				}
			}
			
			//Varianten ohne Lagerinfo mit 0 füllen
			foreach (ProduktionsvorschlagPPS pvPPS in htPPSVorschläge.Values) {
				if (pvPPS.TemporärMarkiert) {
					pvPPS.TemporärMarkiert = false;
					pvPPS.Verfügt = 0;
				}
				if (pvPPS.LagerInfo == null) pvPPS.LagerInfo = new LagerInfo();
			}
		}
	}
}
