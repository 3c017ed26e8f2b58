/*
 * Loads planning rows for the single-part production control board from the database into
 * LEFzuordnung objects, together with their document assignments, per-day entries and converted
 * quantities. Load first builds a main query whose joins and filters depend on the search type,
 * the extra filters and the work-step ID. It reads the rows into a list sorted by assignment ID,
 * clamps their times and records error options. It then adds document links found through the
 * order-to-document table, attaches day rows in batches of 500 IDs, and divides the linked
 * quantities by purchase factors; the map allBZ ties those last steps together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using NPlot;

using Benutzerverwaltung;
using BelegeModul;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

using Fenvito.Globalization;

using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
	/// <summary>
	/// Klasse zum Laden einer Zeile aus dem gleichnamigen Leitstand.
	/// Kapselt auch Zugriffe auf die LefZuordnung
	/// </summary>
	public partial class LEFzuordnung : IFertigungsauftragGetter
	{
		#region Methoden

		#region Laden

		/// <summary>
		/// Initialdatenzuweisungen ans LEF
		/// </summary>
		/// <param name="referenz">Falls die Überladung eine bestimmte Zuweisungs-ID
		/// in einem Zeilenobjekt verwendet wird diese hier mitgegeben. Sonst null.</param>
		/// <param name="where">Zusätzliche Filterkriterien</param>
		/// <param name="whereBeleg">Zusätzliche Filterkriterien auf Belegzuordnungsebene</param>
		/// <param name="arbeitsgangID">Falls nur ein bestimmter Arbeitsgang geladen werden soll
		/// siene ID hier eintragen. Sonst 0</param>
		/// <param name="faGetter">FertigungsauftragKlasse.</param>
		/// <param name="nutzerEinstellungen">Einstellungen des Nutzers in der GUI</param>
		/// <param name="meldungsListe">Optionale Übergabe einer Liste, um Fehlermeldungen
		/// zu erfassen</param>
		/// <returns>Datenkilassen des Typs LEFzuordnung</returns>
		private static IList<LEFzuordnung> Load(LEFzuordnung referenz, string where, string whereBeleg,
			int arbeitsgangID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen,
			SortedList<int, LEFfehlerArbeitsgang> meldungsListe, LEFsuchtyp suchTyp)
		{
			// Keyed by lefzuordnungID, so a row repeated by the joins is only turned into an
			// object once, and the result comes back in ascending ID order.
			var zuordnungen = new SortedList<int, LEFzuordnung>();
			// Holds each document link read in the second query, keyed by its link ID, so one
			// instance is shared by every assignment of the same production order and the factor
			// step at the end can find it again.
			var allBZ = new SortedList<int, LEFbelegZuordnung>();
			var sql = "";

			// The document position and document joins are outer joins only when there is no
			// document filter and the search is not for quotes; otherwise assignments without a
			// matching document position are dropped by the inner join.
			var joinzudocs = whereBeleg == "" && suchTyp != LEFsuchtyp.ANGEBOTE ? "LEFT " : "";
			var kunde = "";
			// With a given work step, the work-step joins become inner joins so that the extra ON
			// condition added below removes rows of other steps; without one, assignments lacking
			// a work step are kept.
			var joinAG = arbeitsgangID > 0 ? "" : "LEFT ";
			var joinAuftrag = "";
			var whereTyp = "";

			// kunde decides whether the production-order and order-position joins are outer joins,
			// joinAuftrag adds an order-type condition to the production-order ON clause, and
			// whereTyp becomes an extra WHERE term; search types not listed leave all three empty,
			// which gives inner joins with no type filter.
			switch (suchTyp)
			{
				case LEFsuchtyp.ALLES:
					kunde = "LEFT ";
					break;

				case LEFsuchtyp.ALLES_ABGESCHLOSSEN:
					kunde = "LEFT ";
					break;

				case LEFsuchtyp.ALLES_NICHT_ABGESCHLOSSEN:
					kunde = "LEFT ";
					break;

				// For order searches the production-order join stays inner and only orders of type
				// Auftrag match, so assignments without a production order fall out.
				case LEFsuchtyp.AUFTRÄGE:
					whereTyp = "lefz.faid IS NOT NULL";
					joinAuftrag = " AND fa.bFertigungsauftragTyp=" + ((int) FertigungsauftragTyp.Auftrag) + " ";
					break;

				case LEFsuchtyp.AUFTRÄGE_ABGESCHLOSSEN:
					whereTyp = "lefz.faid IS NOT NULL";
					joinAuftrag = " AND fa.bFertigungsauftragTyp=" + ((int) FertigungsauftragTyp.Auftrag) + " ";
					break;

				case LEFsuchtyp.AUFTRÄGE_NICHT_ABGESCHLOSSEN:
					whereTyp = "lefz.faid IS NOT NULL";
					joinAuftrag = " AND fa.bFertigungsauftragTyp=" + ((int) FertigungsauftragTyp.Auftrag) + " ";
					break;

				// Quote searches keep production orders optional but require a direct document
				// position on the assignment.
				case LEFsuchtyp.ANGEBOTE:
					kunde = "LEFT ";
					whereTyp = "lefz.bestellungartikelpositionid IS NOT NULL";
					break;
			}

			// Main query: one row per assignment with article, work step, production order, order
			// position, document and tax data; the optionen column exists only when an error list
			// was passed, so later reads of it must stay behind the same null check.
			sql = "SELECT lefz.*, lefa.eTyp AS ablagetyp, el.eigenleistungid, v.aartikelnummer, v.abez AS artbez, " +
				"ag.abezeichnung AS agbez," +
				"b.fpkurs,b.ebruttonetto,s.fpsteuersatz, " +
				(meldungsListe == null ? "" : "fehler.optionen AS optionen, ") +
				"fa.dateWunschFertig, fa.eart AS faeart, fa.aauftragnummer AS fanummer, fa.estatus AS faestatus, " +
				"agStamm.arbeitsgangid AS stammagid, v.fpekpmanuell, " +
				"ag.arbeitsgangid AS agid, fa.bFertigungsauftragTyp, ag.aarbeitsgangnummer AS aagnummer, " +
				"fap.fpMengeAGSoll, fap.fpsollmenge AS fapsoll, fap.fpsollmengewe AS fapsollwe, fap.fpistmenge AS fapist, " +
				"fap.fpistmengewe AS fapistwe, fap.fpmehrarbeit AS fapmehr, fap.fpmehrarbeitwe AS fapmehrwe, " +
				"b.alieferantenbez, b.kundennummer, b.belegnummer, b.belegtyp, " +
				"p.bestellungartikelpositionenid, p.fpGesamtpreis, p.fpmenge AS fpMengeBeleg, p.dateLieferfrist, p.dateFaellig2, " +
				"p.abelegpositionsnummer, " +
				"ba.fpFaktorVKzuPPS, ba.ppseinheitid, fap.aPositionsnummer, fap.fapgeloeschtid, " +
				"fa.fpSollmenge AS fasoll, fa.fpSollmengeWE AS fasollWE, fa.fpZusatzmenge AS fazusatz, fa.fpZusatzmengeWE AS fazusatzWE, " +
				"fa.azeichnungsnummer " +
				"FROM lefzuordnung lefz JOIN varianten v on v.variantenid=lefz.variantenid " +
				"JOIN basisartikel ba on v.basisartikelid=ba.basisartikelid " +
				kunde +
				"JOIN fertigungsauftrag fa ON fa.auftragid = lefz.faid " +
				joinAuftrag +
				kunde +
				"JOIN fertigungsauftragsposition fap ON fap.positionid = lefz.fapagid " +
				joinzudocs +
				"JOIN bestellungartikelpositionen p ON p.bestellungartikelpositionenid = lefz.bestellungartikelpositionid " +
				joinzudocs +
				"JOIN einkaufbeleg b ON p.bestellungid=b.belegid " +
				joinAG +
				"JOIN arbeitsgang ag ON ag.arbeitsgangid=lefz.arbeitsgangid " +
				joinAG +
				"JOIN arbeitsgang agStamm ON ag.aarbeitsgangnummer = agStamm.aarbeitsgangnummer AND agStamm.kopienummer = 0 ";

			// This text follows the master work-step join directly, so it becomes part of its ON
			// clause; it matches the copy-free master step (kopienummer 0), so every copy with the
			// same step number is included.
			if (arbeitsgangID > 0)
				sql = sql + "AND agStamm.arbeitsgangid=" + arbeitsgangID + " ";

			sql = sql +
				"LEFT JOIN eigenleistung el ON el.arbeitsgangid=lefz.arbeitsgangid ";

			// The error join uses OR on two keys, so one assignment can yield several rows; the
			// ContainsKey check in the read loop keeps only the first.
			if (meldungsListe != null)
				sql = sql + "LEFT JOIN leffehler fehler ON fehler.fapagID=lefz.fapagID OR fehler.BestellungArtikelPositionID=lefz.BestellungArtikelPositionID ";

			// Tax key is joined through the document position and is used later to turn gross
			// prices into net prices.
			sql = sql + "LEFT JOIN lefablage lefa ON lefa.lefAblageID=lefz.lefAblageID " + "LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid ";

			// Combines the filters with parentheses, e.g. where "a=1", whereBeleg "b=2" and
			// whereTyp "lefz.faid IS NOT NULL" give "((a=1) AND (b=2)) AND (lefz.faid IS NOT
			// NULL)".
			var fullwhere = "";

			if (where != "")
				fullwhere = where;

			if (whereBeleg != "")
				fullwhere = fullwhere == "" ? whereBeleg : "(" + fullwhere + ") AND (" + whereBeleg + ")";

			if (whereTyp != "")
				fullwhere = fullwhere == "" ? whereTyp : "(" + fullwhere + ") AND (" + whereTyp + ")";

			// With all three filters empty the query has no WHERE clause at all.
			if (fullwhere != "")
				sql = sql + " WHERE " + fullwhere;

			//FA-neu
			//UNION mit dem neuen Code für die Auftragskommisionierung
			if (whereBeleg != "")
			{
				// Only with a document filter: a second SELECT with the same column list finds
				// assignments without a direct document position whose production order is linked
				// to a document position of the same variant. The column lists must match for the
				// UNION, and fullwhere is non-empty here because whereBeleg is.
				sql = sql +
					" UNION " +
					"SELECT lefz.*, lefa.eTyp AS ablagetyp, el.eigenleistungid, v.aartikelnummer, v.abez AS artbez, " +
					"ag.abezeichnung AS agbez," +
					"b.fpkurs,b.ebruttonetto,s.fpsteuersatz, " +
					(meldungsListe == null ? "" : "fehler.optionen AS optionen, ") +
					"fa.dateWunschFertig, fa.eart AS faeart, fa.aauftragnummer AS fanummer, fa.estatus AS faestatus, " +
					"agStamm.arbeitsgangid AS stammagid, v.fpekpmanuell, " +
					"ag.arbeitsgangid AS agid, fa.bFertigungsauftragTyp, ag.aarbeitsgangnummer AS aagnummer, " +
					"fap.fpMengeAGSoll, fap.fpsollmenge AS fapsoll, fap.fpsollmengewe AS fapsollwe, fap.fpistmenge AS fapist, " +
					"fap.fpistmengewe AS fapistwe, fap.fpmehrarbeit AS fapmehr, fap.fpmehrarbeitwe AS fapmehrwe, " +
					"b.alieferantenbez, b.kundennummer, b.belegnummer, b.belegtyp, " +
					"p.bestellungartikelpositionenid, p.fpGesamtpreis, p.fpmenge AS fpMengeBeleg, p.dateLieferfrist, p.dateFaellig2, " +
					"p.abelegpositionsnummer, " +
					"ba.fpFaktorVKzuPPS, ba.ppseinheitid, fap.aPositionsnummer, fap.fapgeloeschtid, " +
					"fa.fpSollmenge AS fasoll, fa.fpSollmengeWE AS fasollWE, fa.fpZusatzmenge AS fazusatz, fa.fpZusatzmengeWE AS fazusatzWE, " +
					"fa.azeichnungsnummer " +
					"FROM lefzuordnung lefz JOIN varianten v on v.variantenid=lefz.variantenid AND lefz.bestellungartikelpositionid IS NULL " +
					"JOIN basisartikel ba on v.basisartikelid=ba.basisartikelid " +
					"JOIN fertigungsauftrag fa ON fa.auftragid=lefz.faid " +
					joinAuftrag +
					"JOIN fertigungsauftragsposition fap ON fap.positionid = lefz.fapagid " +
					"JOIN feauftragbelegzuordnung fz ON fz.feauftragid=lefz.faid " +
					"JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.artikelid=v.variantenid " +
					"JOIN einkaufbeleg b ON p.bestellungid=b.belegid " +
					joinAG +
					"JOIN arbeitsgang ag ON ag.arbeitsgangid=lefz.arbeitsgangid " +
					joinAG +
					"JOIN arbeitsgang agStamm ON ag.aarbeitsgangnummer = agStamm.aarbeitsgangnummer AND agStamm.kopienummer = 0 ";

				if (arbeitsgangID > 0)
					sql = sql + "AND agStamm.arbeitsgangid=" + arbeitsgangID + " ";

				sql = sql +
					"LEFT JOIN eigenleistung el ON el.arbeitsgangid=lefz.arbeitsgangid ";

				if (meldungsListe != null)
					sql = sql + "LEFT JOIN leffehler fehler ON fehler.fapagID=lefz.fapagID OR fehler.BestellungArtikelPositionID=lefz.BestellungArtikelPositionID ";

				// The same combined filter is applied to the second half, so the document filter
				// works on the aliases p and b in both halves.
				sql = sql + "LEFT JOIN lefablage lefa ON lefa.lefAblageID=lefz.lefAblageID " +
							"LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid WHERE " + fullwhere;
			}
			//FA-neu:Ende

			//FA-Neu
			var zählen = true;

			//FA-Neu:Ende

			using (var lr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
				while (lr.Read())
				{
					// A repeated assignment ID is skipped, and so are rows whose order position is
					// marked deleted.
					if (!zuordnungen.ContainsKey(lr.GetInt32("lefzuordnungID")))
						if (lr.IsDBNull("fapgeloeschtid"))
						{
							// A missing order type is treated as the enum value 0.
							var ftyp = (FertigungsauftragTyp) (lr.IsDBNull("bFertigungsauftragTyp") ? 0 : lr.GetInt32("bFertigungsauftragTyp"));

							// Drops Auftrag-type rows from quote searches and non-Auftrag rows
							// from all three order searches; the ALLES searches accept every type.
							if (!(ftyp == FertigungsauftragTyp.Auftrag && suchTyp == LEFsuchtyp.ANGEBOTE) &&
								!(suchTyp == LEFsuchtyp.AUFTRÄGE && ftyp != FertigungsauftragTyp.Auftrag) && !(suchTyp == LEFsuchtyp.AUFTRÄGE_ABGESCHLOSSEN && ftyp != FertigungsauftragTyp.Auftrag) &&
								!(suchTyp == LEFsuchtyp.AUFTRÄGE_NICHT_ABGESCHLOSSEN && ftyp != FertigungsauftragTyp.Auftrag))
							{
								// With a referenz object the caller's instance is filled instead
								// of a new one, and the loop stops after the first accepted row.
								var zuordnung = referenz == null ? new LEFzuordnung(faGetter, nutzerEinstellungen) : referenz;
								// Without a production-order type the in-house flag comes from the
								// existence of an eigenleistung row for the work step; otherwise
								// the assignment's own bEigenleistung column decides.
								var eigenleistung = lr.IsDBNull("bFertigungsauftragTyp") ? !lr.IsDBNull("eigenleistungid") : lr.GetInt16("bEigenleistung") == 1;

								if (!lr.IsDBNull("fpekpmanuell"))
									zuordnung.ekpManuell = lr.GetDecimal("fpekpmanuell");

								//nmprod aus VKE Menge einholen
								if (!lr.IsDBNull("fasollwe") && !lr.IsDBNull("fazusatzwe") && !lr.IsDBNull("ppseinheitid") && !lr.IsDBNull("fpekpmanuell"))
								{
									// Sums the order's target and extra quantity, converts the sum
									// into the article's PPS unit and divides by the sales-to-PPS
									// factor, e.g. 100 + 20 converted to 120 with factor 4 gives
									// 30. Any failure is swallowed and prodMengeVKE keeps its
									// previous value; a factor of 0 or less leaves it unchanged as
									// well.
									try
									{
										var wert = WE.GetWertEinheit(lr, "fasoll") + WE.GetWertEinheit(lr, "fazusatz");
										wert.ConvertTo(Einheiten.GetEinheitByID(lr.GetInt32("ppseinheitid")));

										if (lr.GetDecimal("fpFaktorVKzuPPS") > 0)
											zuordnung.prodMengeVKE = wert.Wert / lr.GetDecimal("fpFaktorVKzuPPS");
									}
									catch
									{
									}
								}

								//fertig
								if (!lr.IsDBNull("fapsollwe") && !lr.IsDBNull("fapistwe") && !lr.IsDBNull("fapmehrwe"))
								{
									// zählen is true when target minus extra work minus actual is
									// 0 or less, e.g. 100 - 0 - 100 = 0 is finished while 100 - 0
									// - 80 = 20 is not. Missing columns or a failing calculation
									// count as finished.
									try
									{
										var diffIst = WE.GetWertEinheit(lr, "fapsoll") - WE.GetWertEinheit(lr, "fapmehr") - WE.GetWertEinheit(lr, "fapist");
										zählen = diffIst.Wert <= 0;
									}
									catch
									{
										zählen = true;
									}
								}
								else
								{
									zählen = true;
								}

								// The column name is read with its database spelling.
								var abgeschlossen = (LEFabgeschlossen)lr.GetInt16("eZeiterfassungAbgesschossen");

								// The automatic state follows the position: AUTOMATISCH_JA becomes
								// AUTOMATISCH_NEIN while the position is unfinished, and AUT
								// becomes AUTOMATISCH_JA once it is finished.
								if (abgeschlossen == LEFabgeschlossen.AUTOMATISCH_JA && !zählen)
									abgeschlossen = LEFabgeschlossen.AUTOMATISCH_NEIN;

								if (abgeschlossen == LEFabgeschlossen.AUT)
								if (zählen)
									abgeschlossen = LEFabgeschlossen.AUTOMATISCH_JA;

								// A row is taken when it is not an Auftrag, or not placed on a
								// machine (no machine ID and no machine-type storage), or when it
								// passes the completion filter. For the not-completed searches the
								// state must be neither JA nor AUTOMATISCH_JA, and for the
								// completed searches neither NEIN nor AUT. The completion filter
								// therefore only affects Auftrag rows placed on a machine.
								if (ftyp != FertigungsauftragTyp.Auftrag || (lr.GetNullsafeInt("lefMaschineID") <= 0 &&
									(lr.IsDBNull("ablagetyp") || lr.GetInt16("ablagetyp") != (int) LEFzuordnungTyp.MASCHINE) ||
									(suchTyp != LEFsuchtyp.ALLES_NICHT_ABGESCHLOSSEN && suchTyp != LEFsuchtyp.AUFTRÄGE_NICHT_ABGESCHLOSSEN ||
									(abgeschlossen != LEFabgeschlossen.JA && abgeschlossen != LEFabgeschlossen.AUTOMATISCH_JA)) &&
									(suchTyp != LEFsuchtyp.ALLES_ABGESCHLOSSEN && suchTyp != LEFsuchtyp.AUFTRÄGE_ABGESCHLOSSEN ||
									(abgeschlossen != LEFabgeschlossen.NEIN && abgeschlossen != LEFabgeschlossen.AUT))))
								{
									// Copies the row into the object; columns read without a null
									// check must be non-null, or the reader call fails.
									zuordnung.agID = lr.GetNullsafeInt("agid");
									zuordnung.anzahlMitarbeiter = lr.GetInt32("anzahlMitarbeiter");
									zuordnung.artikelBezeichnung = lr.GetString("artbez");
									zuordnung.artikelNummer = lr.GetString("aartikelnummer");
									zuordnung.bearbTyp = (Bearbeitungstyp) lr.GetInt16("bBearbTyp");
									zuordnung.belegPosID = lr.GetNullsafeInt("BestellungArtikelPositionID");
									zuordnung.bezAG = lr.GetNullsafeString("agbez");
									zuordnung.bezeichnung = lr.GetString("aBezeichnung");

									if (!lr.IsDBNull("faeart") && !lr.IsDBNull("fanummer"))
										zuordnung.bezFA = FertigungsauftragArt.GetByID(lr.GetInt32("faeart")).Kürzel + lr.GetString("fanummer");

									zuordnung.endeZeitUTC = lr.GetDateTime("dateEndeUTC");
									zuordnung.fertigungsauftragTyp = ftyp;
									zuordnung.fertigungsauftragStatus = lr.IsDBNull("faestatus") ? FertigungsauftragStatus.Erstellt : FertigungsauftragStatus.GetByID(lr.GetInt32("faestatus"));
									zuordnung.faID = lr.GetNullsafeInt("faID");
									zuordnung.fapAgID = lr.GetNullsafeInt("fapagID");
									zuordnung.id = lr.GetInt32("lefzuordnungID");
									zuordnung.IsEigenleistung = eigenleistung;
									zuordnung.kommentar = lr.GetString("akommentar");
									zuordnung.lefAblageID = lr.GetNullsafeInt("lefAblageID");
									zuordnung.lefMaschineID = lr.GetNullsafeInt("lefMaschineID");
									zuordnung.mengeAGsoll = (int) lr.GetNullsafeDecimal("fpMengeAGSoll");
									zuordnung.nettoMinutenAGEL = lr.GetInt32("dauerNettoAGorig");
									// Net minutes are clamped to 1..1052640, e.g. a stored 0
									// becomes 1, so the date clamping below always has a positive
									// span.
									zuordnung.nettoMinuten = Math.Max(1, Math.Min(1052640, lr.GetInt32("dauerNettoVorab")));
									zuordnung.nummerAG = lr.GetString("aagNummer");
									// Without an order position the position text comes from the
									// assignment's own column.
									zuordnung.PositionAGinFA = zuordnung.fapAgID == 0 ? lr.GetString("apositionAGinFA") : lr.GetString("aPositionsnummer");
									zuordnung.preisFL = lr.GetDecimal("fpPreis");
									// Ratios are stored as millionths: 750000 becomes 0.75, and
									// results are clamped to 0..1.
									zuordnung.tsMaschNettoRatioFeiertag = Math.Max(0.0, Math.Min(1.0, lr.GetInt32("tsMaschNettoRatioFeiertag") * 0.000001));
									zuordnung.tsMaschNettoRatioSamstag = Math.Max(0.0, Math.Min(1.0, lr.GetInt32("tsMaschNettoRatioSamstag") * 0.000001));
									zuordnung.tsMaschNettoRatioSonntag = Math.Max(0.0, Math.Min(1.0, lr.GetInt32("tsMaschNettoRatioSonntag") * 0.000001));
									// The weekday ratio has a lower bound of 0.01 instead of 0, so
									// a stored 0 becomes 0.01.
									zuordnung.tsMaschNettoRatioWerktag = Math.Max(0.01, Math.Min(1.0, lr.GetInt32("tsMaschNettoRatioWerktag") * 0.000001));
									zuordnung.startZeitUTC = lr.GetDateTime("dateStartUTC");
									zuordnung.variantenID = lr.GetInt32("variantenid");
									zuordnung.zeiterfassungAbgeschlossenFA = zählen;
									// The manual-closed flag is set for JA and AUTOMATISCH_JA, and
									// the from-order flag for AUT and AUTOMATISCH_JA.
									zuordnung.ZeiterfassungAbgeschlossenManuell = abgeschlossen == LEFabgeschlossen.JA ||
																				abgeschlossen == LEFabgeschlossen.AUTOMATISCH_JA;
									zuordnung.ZeiterfassungAusFA = abgeschlossen == LEFabgeschlossen.AUT ||
																abgeschlossen == LEFabgeschlossen.AUTOMATISCH_JA;
									// A machine ID overrides the stored assignment type.
									zuordnung.zuordTyp = (LEFzuordnungTyp) lr.GetInt16("etyp");

									if (zuordnung.lefMaschineID > 0)
										zuordnung.zuordTyp = LEFzuordnungTyp.MASCHINE;

									// Assignments with a direct document position get
									// DateTime.MinValue as order end; otherwise the order's wish
									// date is used when present, and if not the field keeps its
									// previous value.
									if (zuordnung.belegPosID > 0)
										zuordnung.faEnde = DateTime.MinValue;
									else if (!lr.IsDBNull("dateWunschFertig"))
										zuordnung.faEnde = lr.GetDateTime("dateWunschFertig");

									zuordnung.zeichnungsnummer = lr.GetNullsafeString("azeichnungsnummer");

									// Moves start and end into MINDATE..MAXDATE while keeping at
									// least nettoMinuten between them. With 120 minutes and a
									// start at MAXDATE, the start moves to MAXDATE minus 120
									// minutes and the end is capped at MAXDATE. The last check
									// runs after both clamps, so end is at least start plus the
									// net minutes.
									if (zuordnung.startZeitUTC < LeitstandEF.MINDATE)
										zuordnung.startZeitUTC = LeitstandEF.MINDATE;

									if (zuordnung.startZeitUTC > LeitstandEF.MAXDATE.AddMinutes(-zuordnung.nettoMinuten))
										zuordnung.startZeitUTC = LeitstandEF.MAXDATE.AddMinutes(-zuordnung.nettoMinuten);

									if (zuordnung.endeZeitUTC < LeitstandEF.MINDATE.AddMinutes(zuordnung.nettoMinuten))
										zuordnung.endeZeitUTC = LeitstandEF.MINDATE.AddMinutes(zuordnung.nettoMinuten);

									if (zuordnung.endeZeitUTC > LeitstandEF.MAXDATE)
										zuordnung.endeZeitUTC = LeitstandEF.MAXDATE;

									if (zuordnung.endeZeitUTC < zuordnung.startZeitUTC.AddMinutes(zuordnung.nettoMinuten))
										zuordnung.endeZeitUTC = zuordnung.startZeitUTC.AddMinutes(zuordnung.nettoMinuten);

									// Error options are keyed by the positive order-position ID or
									// by the negated document-position ID, so both kinds share one
									// list without colliding; the first entry per key is kept.
									if (meldungsListe != null && (zuordnung.fapAgID != 0 || zuordnung.belegPosID > 0) && !lr.IsDBNull("optionen"))
									{
										if (zuordnung.fapAgID > 0)
										{
											if (!meldungsListe.ContainsKey(zuordnung.fapAgID))
												meldungsListe.Add(zuordnung.fapAgID, new LEFfehlerArbeitsgang(zuordnung.fapAgID, 0, lr.GetInt32("optionen")));
										}
										else if (zuordnung.belegPosID > 0)
											if (!meldungsListe.ContainsKey(-zuordnung.belegPosID))
												meldungsListe.Add(-zuordnung.belegPosID, new LEFfehlerArbeitsgang(0, zuordnung.belegPosID, lr.GetInt32("optionen")));
									}

									// Only rows with a directly joined document get a document
									// link here. Unit price is total divided by quantity, then by
									// the exchange rate, then, when ebruttonetto is 0, by 1 +
									// tax/100, e.g. 238 / 2 = 119, rate 1, tax 19 gives 100.
									if (!lr.IsDBNull("belegtyp"))
									{
										var epreis = lr.GetDecimal("fpGesamtpreis");

										if (lr.GetDecimal("fpMengeBeleg") > 0)
											epreis = epreis / lr.GetDecimal("fpMengeBeleg");

										var kurs = lr.GetNullsafeDecimal("fpkurs");

										if (kurs != 0)
											epreis = epreis / kurs;

										if (!lr.IsDBNull("ebruttonetto") && lr.GetInt16("ebruttonetto") == 0)
										{
											var mws = 1 + 0.01m * lr.GetNullsafeDecimal("fpsteuersatz");

											if (mws != 0)
												epreis = epreis / mws;
										}

										// Quantity is converted into PPS units, e.g. 10 with
										// factor 2 gives 5; a factor of 0 or less leaves it as it
										// is.
										var menge = lr.GetDecimal("fpMengeBeleg");

										if (lr.GetDecimal("fpFaktorVKzuPPS") > 0)
											menge = menge / lr.GetDecimal("fpFaktorVKzuPPS");

										// For supplier orders the second due date is used, or
										// DateTime.MinValue when it is missing.
										var abdateFaellig = lr.GetDateTime("dateLieferfrist");

										if (lr.GetInt32("belegtyp") == (int) BelegTyp.Lieferantenauftrag)
										{
											if (lr.IsDBNull("dateFaellig2"))
												abdateFaellig = DateTime.MinValue;
											else
												abdateFaellig = lr.GetDateTime("dateFaellig2");
										}

										// Direct links get link ID 0 and are not stored in allBZ,
										// so the factor division at the end does not touch them.
										zuordnung.belegZuordnungen.Add(new LEFbelegZuordnung(0,
											lr.GetInt32("bestellungartikelpositionenid"),
											lr.GetString("abelegpositionsnummer"),
											BelegeToolkit.BelegTypKurzzeichen((BelegTyp) lr.GetInt32("belegtyp")) + lr.GetInt64("belegnummer"),
											lr.GetString("kundennummer"), lr.GetString("alieferantenbez"),
											epreis, menge, lr.GetInt32("variantenid"), abdateFaellig
											));
									}
									zuordnung.deleted = false;
									// Background colour comes from the production order or from
									// the master work step, depending on the user setting.
									zuordnung.BgColor = nutzerEinstellungen.FarbeNachFA ? LeitstandEFfarben.GetFarbeFertigungsauftrag(zuordnung.faID) : LeitstandEFfarben.GetFarbeArbeitsgang(lr.GetNullsafeInt("stammagid"));
									zuordnungen.Add(zuordnung.id, zuordnung);
									if (referenz != null)
										break;
								}
							}
						}

				} // end of using

			// Loading into a given object fails when no row passed the filters.
			if (referenz != null && zuordnungen.Count == 0)
				throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Zuordnungsobjekt nicht gefunden"));

			// Second query: document positions linked to each assignment's production order with
			// the same article. The filter reuses where and whereBeleg but not the search-type
			// term; rows for assignments not loaded above are ignored.
			sql = "SELECT lefz.lefzuordnungid, b.alieferantenbez, b.kundennummer, b.belegnummer, b.belegtyp, " +
				"p.fpGesamtpreis, p.fpmenge, ba.fpFaktorVKzuPPS,b.fpkurs,b.ebruttonetto,s.fpsteuersatz, " +
				"p.bestellungartikelpositionenid, p.artikelid, fz.zuordnungid, fz.fpmenge AS zuomenge, p.dateLieferfrist, p.dateFaellig2, " +
				"p.abelegpositionsnummer " +
				"FROM lefzuordnung lefz " +
				"JOIN feauftragbelegzuordnung fz ON fz.feauftragid=lefz.faid " +
				"JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND " +
				"p.artikelid=lefz.variantenid " +
				"JOIN einkaufbeleg b ON p.bestellungid=b.belegid " +
				"JOIN varianten v on v.variantenid = lefz.variantenid " +
				"JOIN basisartikel ba on v.basisartikelid = ba.basisartikelid " +
				"LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid ";

			if (where != "")
				sql = sql + "WHERE (" + where + (whereBeleg == "" ? ")" : ") AND (" + whereBeleg + ")");
			else if (whereBeleg != "")
				sql = sql + "WHERE " + whereBeleg;

			using (var lr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
				while (lr.Read())
				{
					if (zuordnungen.TryGetValue(lr.GetInt32("lefzuordnungid"), out var pL))
					{
						// Same net unit price as in the first read; the divisions come in a
						// different order, which gives the same value.
						var epreis = lr.GetDecimal("fpGesamtpreis");

						var kurs = lr.GetNullsafeDecimal("fpkurs");

						if (kurs != 0)
							epreis = epreis / kurs;

						if (!lr.IsDBNull("ebruttonetto") && lr.GetInt16("ebruttonetto") == 0)
						{
							var mws = 1 + 0.01m * lr.GetNullsafeDecimal("fpsteuersatz");

							if (mws != 0)
								epreis = epreis / mws;
						}

						if (lr.GetDecimal("fpMenge") > 0)
							epreis = epreis / lr.GetDecimal("fpMenge");

						// Quantity here is the amount assigned by the link, not the position
						// quantity.
						var menge = lr.GetDecimal("zuomenge");

						if (lr.GetDecimal("fpFaktorVKzuPPS") > 0)
							menge = menge / lr.GetDecimal("fpFaktorVKzuPPS");

						var abdateFaellig = lr.GetDateTime("dateLieferfrist");

						if (lr.GetInt32("belegtyp") == (int) BelegTyp.Lieferantenauftrag)
						{
							if (lr.IsDBNull("dateFaellig2"))
								abdateFaellig = DateTime.MinValue;
							else
								abdateFaellig = lr.GetDateTime("dateFaellig2");
						}

						LEFbelegZuordnung bZ;

						// The same link instance is reused for every assignment sharing the
						// production order, so later changes to it show up in all of them.
						if (allBZ.Keys.Contains(lr.GetInt32("zuordnungid")))
							bZ = allBZ[lr.GetInt32("zuordnungid")];
						else
						{
							bZ = new LEFbelegZuordnung(lr.GetInt32("zuordnungid"),
							lr.GetInt32("bestellungartikelpositionenid"),
							lr.GetString("abelegpositionsnummer"),
							BelegeToolkit.BelegTypKurzzeichen((BelegTyp) lr.GetInt32("belegtyp")) + lr.GetInt64("belegnummer"),
							lr.GetString("kundennummer"), lr.GetString("alieferantenbez"),
							epreis, menge, lr.GetInt32("artikelid"), abdateFaellig
							);

							allBZ.Add(lr.GetInt32("zuordnungid"), bZ);
						}

						// These links are added to the ones read directly from the first query.
						pL.belegZuordnungen.Add(bZ);
					}
				} //end of using

			LEFzuordnung pLEF = null;

			// Day rows are fetched with IN lists of at most 500 IDs; the prefix is kept in sql so
			// that s1 can be reset after each batch.
			sql = @"SELECT * FROM lefzuordnungtag WHERE LEFzuordnungID IN(";

			var myor = false;
			var s1 = sql;
			for (var i = 0; i < zuordnungen.Keys.Count; i++)
			{
				s1 = s1 + (myor ? "," + zuordnungen.Keys[i] : zuordnungen.Keys[i].ToString());
				myor = true;
				// Every 500th ID runs the batch, e.g. 1200 IDs run queries after 500 and 1000, and
				// the remaining 200 run after the loop; with no assignments no query runs.
				if ((i + 1) % 500 == 0)
				{
					// Ordering by date keeps each assignment's day entries in date order, since
					// all days of one assignment fall in the same batch.
					using (var lr = User.Current.Datenbankverbindung.getResultReaderEx(s1 + @") ORDER BY dateDatum"))
						while (lr.Read())
						{
							// Each returned ID was taken from zuordnungen, so the lookup finds it.
							pLEF = zuordnungen[lr.GetInt32("LEFzuordnungID")];

							pLEF.einzeltage.Add(new LEFzuordnungTag(lr.GetInt32("LEFzuordnungTagID"),
							pLEF,
							lr.GetDateTime("dateDatum"),
							lr.GetInt32("nettoMinutenProTag"),
							lr.GetInt16("bWarnungAnzeigen") == 1));
						}//end of using
					myor = false;
					s1 = sql;
				}
			}
			// Runs the last, partial batch when IDs were added since the last reset.
			if (myor == true)
			{
				using (var lr = User.Current.Datenbankverbindung.getResultReaderEx(s1 + @") ORDER BY dateDatum"))
					while (lr.Read())
					{
						pLEF = zuordnungen[lr.GetInt32("LEFzuordnungID")];

						pLEF.einzeltage.Add(new LEFzuordnungTag(lr.GetInt32("LEFzuordnungTagID"), pLEF, lr.GetDateTime("dateDatum"), lr.GetInt32("nettoMinutenProTag"), lr.GetInt16("bWarnungAnzeigen") == 1));
					} //end of using
			}

			LEFbelegZuordnung pZ = null;

			// Finds purchase factors above 0 and other than 1 for the shared links; DISTINCT keeps
			// repeated join rows with the same link and factor from dividing twice.
			sql = @"SELECT DISTINCT fz.zuordnungid, e.fpfaktorekzuvk FROM feauftragbelegzuordnung fz " +
			"JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid " +
			"JOIN lieferantenartikelstamm l ON l.lieferantenartikelstammid=p.lieferantenartikelstammid " +
			"JOIN einkauffaktor e ON l.ekfaktorid=e.ekfaktorid AND e.fpfaktorekzuvk>0 AND e.fpfaktorekzuvk != 1 " +
			"WHERE fz.zuordnungid IN(";

			myor = false;
			s1 = sql;
			// Same 500-ID batching as for the day rows, here over the link IDs in allBZ.
			for (var i = 0; i < allBZ.Keys.Count; i++)
			{
				s1 = s1 + (myor ? "," + allBZ.Keys[i] : allBZ.Keys[i].ToString());
				myor = true;
				if ((i + 1) % 500 == 0)
				{
					using (var lr = User.Current.Datenbankverbindung.getResultReaderEx(s1 + ")"))
						while (lr.Read())
						{
							pZ = allBZ[lr.GetInt32("zuordnungid")];
							// Divides the stored sales quantity by the purchase factor, e.g. 12
							// with factor 3 gives 4; because the instance is shared, every
							// assignment holding it sees the new value.
							pZ.MengeVKE = pZ.MengeVKE / lr.GetDecimal("fpfaktorekzuvk");
						}
					myor = false;
					s1 = sql;
				}
			}
			// Runs the remaining partial batch of link IDs.
			if (myor)
			{
				using (var lr = User.Current.Datenbankverbindung.getResultReaderEx(s1 + ")"))
					while (lr.Read())
					{
						pZ = allBZ[lr.GetInt32("zuordnungid")];
						pZ.MengeVKE = pZ.MengeVKE / lr.GetDecimal("fpfaktorekzuvk");
					}
			}

			// Values come back in ascending assignment ID order.
			return zuordnungen.Values;
		}
		#endregion

		#endregion Methoden
	}
}
