/*
 * Builds the unsaved control-station assignments for one production order. Each work-step position
 * of the order gets one or more LEFzuordnung entries carrying times, staff counts, colour and
 * order data. In-house work draws these from the position's machine and worker resources, and
 * outsourced work from a supplier duration and price. New entries that match an already stored
 * assignment are kept but flagged IsRedundant, and every warning is appended to one text ending in
 * CR-LF per line. Finally the order's purchase-document links are read from the database and
 * attached to every new entry, and the sorted list is returned.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;

using Benutzerverwaltung;

using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

using ArtikelModul;
using ArtikelModul.Rabatte;
using Betriebskalender;

using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Technologien;
using PPS.Planung.Arbeitsgänge;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Ressourcen;
using PPS.Ressourcen.Pool;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	public partial class LEFzuordnung : IFertigungsauftragGetter, IDatensatz, IDatabaseRow
	{
		/// <summary>
		/// Returns a new, unsaved list; a null order gives an empty list plus a single message. A
		/// completed order is still planned, only a warning is added. faGetter and
		/// nutzerEinstellungen go to every new entry and to the lookup of stored assignments.
		/// </summary>
		public static List<LEFzuordnung> ErzeugeAusFA(Fertigungsauftrag fa, out string messages, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
		{
			messages = "";

			if(fa == null)
			{
				messages = Sprachtools.Translate("Kein Fertigungsauftrag ausgewählt.");
				return new List<LEFzuordnung>();
			}

			if(fa.Status == FertigungsauftragStatus.Abgeschlossen)
			{
				messages += Sprachtools.Translate("{0} ist bereits abgeschlossen und sollte daher nicht mehr verplant werden." ,
					fa.VolleNummer) + "\r\n";
			}

			// Stored assignments of this order are loaded once; each new entry below is compared
			// against this list to decide IsRedundant.
			IList<LEFzuordnung> existing = LadeEinträgeFA(fa.ID, null, faGetter, nutzerEinstellungen, false);
			List<LEFzuordnung> newLef = new List<LEFzuordnung>();
			// These three hashtables are shared by all outsourced positions through
			// GetFLDauerInMinStatic, so later positions can reuse what earlier lookups stored in
			// them.
			Hashtable minToFLlookup = new Hashtable();
			Hashtable fremdleisterCache = new Hashtable();
			Hashtable firmennamenCache = new Hashtable();

			// Article number, name and variant ID of every entry come from the default variant of
			// the technology's base article, not from the position.
			Artikel variante = fa.Technologie.BasisArtikel.DefaultVariante;

			//erstelle pro arbeitsgang mind. 1 LEF
			foreach(FertigungsauftragPosition fap in fa.HauptPosition.UnterPositionen)
			{
				// Only work-step positions produce entries; other position types are skipped
				// entirely.
				if(fap.Typ == PositionsTyp.Arbeitsgang)
				{
					TechnologiePosition tp = fap.TechPosition;
					Arbeitsgang ag = tp.Arbeitsgang;
					// With the colour-by-order setting all entries of the order share one colour;
					// otherwise the colour follows the master work step, so derived work steps
					// share their master's colour.
					Color bgColor = nutzerEinstellungen.FarbeNachFA ? LeitstandEFfarben.GetFarbeFertigungsauftrag(fa.ID) : LeitstandEFfarben.GetFarbeArbeitsgang(Arbeitsgang.GetStammArbeitsgangID(ag.ID));
					// Closed when the good quantity reaches the target, e.g. target 10 and good 10
					// give 0 and true. If the subtraction throws, the empty catch leaves the
					// initial true.
					bool zeiterfasungBereitsAbgeschlossen = true;
					try
					{
						WertEinheit wert = fap.SollMenge-fap.Gutmenge;
						zeiterfasungBereitsAbgeschlossen = wert.Wert <= 0;
					}
					catch{}
					// Total order quantity in the PPS unit, divided by the sales-to-PPS factor
					// when positive: 120 PPS units with factor 12 give 10. A factor of 0 or less
					// keeps the PPS value.
					decimal prodMengeVke = fa.MengeGesamt.ConvertTo(variante.BasisArtikel.PPSEinheit, true).Wert;
					if(variante.BasisArtikel.FaktorVkZuPPS > 0M)
						prodMengeVke /= variante.BasisArtikel.FaktorVkZuPPS;
					// In-house work wins; the outsourced branch runs only when the position cannot
					// be done in-house.
					if(tp.CanEigenleistung)
					{
						string maschineStr = "";
						int anzahlEinrichter = 0;
						int anzahlMitarbeiter = 0;
						int anzahlMaschinen = 0;

						Eigenleistung elSoll = ag.Eigenleistung;
						// Set once a missing processing time has been reported, so the fallback
						// below does not report it a second time.
						bool ignoriereErstePos = false;
						List<LEFzuordnung> tmpMaschine = new List<LEFzuordnung>();
						List<LEFzuordnung> tmpMitarbeiter = new List<LEFzuordnung>();
						bool maschinenHinzugefügt = false;
						WertEinheit we;

						// Machine resources decide how many entries each pass creates: a Maschine
						// counts 1, a Maschinenpool its AnzahlRessourcen. Any other resource gives
						// 0, so its loops create nothing and its missing-time messages stay
						// silent.
						foreach(EigenleistungRessourcen elr in elSoll.Ressourcen)
						{
							anzahlMaschinen = 0;
							maschineStr = "";
							if(elr.Ressource is Maschine)
							{
								maschineStr = elr.Ressource.Bezeichnung;
								anzahlMaschinen = 1;
							}
							else if(elr.Ressource is Maschinenpool)
							{
								anzahlMaschinen = elr.AnzahlRessourcen;
							}
							// Setup time TA is converted to unit 12 on every pass, because we is
							// reused for the per-piece machine time further down.
							we = new WertEinheit(elSoll.Zeitobjekt.NullsafeTA);
							we.ConvertTo(Einheiten.GetEinheitByID(12));

							//hat maschine Einrichter
							if(elr.Einrichter && we.Wert > 0)
							{
								// One setup entry per machine, each with the full setup time, so a
								// pool of 3 with setup 30 yields three entries of 30.
								for(int a=0; a<anzahlMaschinen; a++)
								{
									LEFzuordnung lef = new LEFzuordnung(faGetter, nutzerEinstellungen);
									lef.agID = ag.ID;
									lef.artikelNummer = variante.Artikelnummer;
									lef.artikelBezeichnung = variante.Bezeichnung;
									lef.bearbTyp = Bearbeitungstyp.Rüst;
									lef.belegPosID = 0;
									lef.bezAG = ag.Bezeichnung;
									lef.bezeichnung = ag.Bezeichnung;
									lef.bezFA = fa.VolleNummer;
									lef.endeZeitUTC = LeitstandEF.MINDATE;
									lef.fertigungsauftragTyp = fa.Fertigungsauftragtyp;
									lef.fertigungsauftragStatus = fa.Status;
									lef.faID = fa.ID;
									lef.fapAgID = fap.ID;
									lef.IsEigenleistung = true;
									lef.kommentar = maschineStr;
									lef.lefAblageID = 0;
									lef.lefMaschineID = 0;
									lef.mengeAGsoll = (int)fap.MengeAGSoll;
									// Setup time is per run and is not multiplied by the work-step
									// quantity, unlike the processing entries.
									lef.nettoMinutenAGEL = (int)we.Wert;
									lef.nettoMinuten = (int)we.Wert;
									lef.nummerAG = ag.Nummer;
									lef.PositionAGinFA = fap.PositionsNummer;
									lef.preisFL = 0M;
									// Setup entries keep ratio 1 for every day kind; only
									// processing entries can take the configured machine net
									// ratios.
									lef.tsMaschNettoRatioFeiertag = 1;
									lef.tsMaschNettoRatioSamstag = 1;
									lef.tsMaschNettoRatioSonntag = 1;
									lef.tsMaschNettoRatioWerktag = 1;
									lef.startZeitUTC = LeitstandEF.MINDATE;
									lef.variantenID = variante.ID;
									lef.zeiterfassungAbgeschlossenFA = zeiterfasungBereitsAbgeschlossen;
									lef.ZeiterfassungAbgeschlossenManuell = false;
									lef.ZeiterfassungAusFA = true;
									lef.zuordTyp = LEFzuordnungTyp.MASCHINE;
									lef.ekpManuell = variante.EKPmanuell;
									lef.prodMengeVKE = prodMengeVke;
									if(fa.WunschFertig != null)
										lef.faEnde = fa.WunschFertig.Date;
									lef.zeichnungsnummer = fa.ZeichnungsNummer;
									lef.BgColor = bgColor;

									lef.fertigungsauftrag = fa;
									// Any machine entry created here suppresses the resource-less
									// fallback below.
									maschinenHinzugefügt = true;

									// Setup entries later receive the setter count, processing
									// entries in tmpMitarbeiter the worker count.
									tmpMaschine.Add(lef);
								}
							}
							else if(elr.Einrichter && we.Wert == 0 && anzahlMaschinen > 0)
							{
								messages += Sprachtools.Translate("Position {0} ist keine Rüstzeit hinterlegt." , 
									fap.PositionsNummer + " - \"" + ag.Bezeichnung + "\"") + "\r\n";
							}

							// Per-piece machine time TSMasch, converted to the same unit.
							we = new WertEinheit(elSoll.Zeitobjekt.NullsafeTSMasch);
							we.ConvertTo(Einheiten.GetEinheitByID(12));
							if(elr.Bearbeiter && we.Wert > 0)
							{
								for(int a=0; a<anzahlMaschinen; a++)
								{
									LEFzuordnung lef = new LEFzuordnung(faGetter, nutzerEinstellungen);
									lef.agID = ag.ID;
									lef.artikelNummer = variante.Artikelnummer;
									lef.artikelBezeichnung = variante.Bezeichnung;
									lef.bearbTyp = Bearbeitungstyp.Durchlauf;
									lef.belegPosID = 0;
									lef.bezAG = ag.Bezeichnung;
									lef.bezeichnung = ag.Bezeichnung;
									lef.bezFA = fa.VolleNummer;
									lef.endeZeitUTC = LeitstandEF.MINDATE;
									lef.fertigungsauftragTyp = fa.Fertigungsauftragtyp;
									lef.fertigungsauftragStatus = fa.Status;
									lef.lefAblageID = 0;
									lef.lefMaschineID = 0;
									lef.mengeAGsoll = (int)fap.MengeAGSoll;
									// Per-piece time times target quantity, truncated by the int
									// cast: 0.5 per piece for 25 pieces gives 12.5, stored as 12.
									lef.nettoMinutenAGEL = (int)(fap.MengeAGSoll*we.Wert);
									lef.nettoMinuten = (int)(fap.MengeAGSoll*we.Wert);
									lef.faID = fa.ID;
									lef.fapAgID = fap.ID;
									lef.IsEigenleistung = true;
									lef.kommentar = maschineStr;
									lef.nummerAG = ag.Nummer;
									lef.PositionAGinFA = fap.PositionsNummer;
									lef.preisFL = 0M;
									lef.ekpManuell = variante.EKPmanuell;
									lef.prodMengeVKE = prodMengeVke;
									if(fa.WunschFertig != null)
										lef.faEnde = fa.WunschFertig.Date;
									// When net ratios are enabled on the work step, its four
									// day-kind ratios are copied; otherwise all four stay 1.
									if(ag.Eigenleistung.Zeitobjekt.TSMaschNettoEnabled)
									{
										lef.tsMaschNettoRatioFeiertag = (double)ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioFeiertag;
										lef.tsMaschNettoRatioSamstag = (double)ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioSamstag;
										lef.tsMaschNettoRatioSonntag = (double)ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioSonntag;
										lef.tsMaschNettoRatioWerktag = (double)ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioWerktag;
									}
									else
									{
										lef.tsMaschNettoRatioFeiertag = 1;
										lef.tsMaschNettoRatioSamstag = 1;
										lef.tsMaschNettoRatioSonntag = 1;
										lef.tsMaschNettoRatioWerktag = 1;
									}
									lef.startZeitUTC = LeitstandEF.MINDATE;
									lef.variantenID = variante.ID;
									lef.zeiterfassungAbgeschlossenFA = zeiterfasungBereitsAbgeschlossen;
									lef.ZeiterfassungAbgeschlossenManuell = false;
									lef.ZeiterfassungAusFA = true;
									lef.zuordTyp = LEFzuordnungTyp.MASCHINE;
									lef.BgColor = bgColor;
									lef.fertigungsauftrag = fa;
									lef.zeichnungsnummer = fa.ZeichnungsNummer;
									maschinenHinzugefügt = true;

									tmpMitarbeiter.Add(lef);
								}
							}
							else if(elr.Bearbeiter && we.Wert == 0 && anzahlMaschinen > 0)
							{
								messages += Sprachtools.Translate("Position {0} ist keine Bearbeitungszeit hinterlegt." , 
									fap.PositionsNummer + " - \"" + ag.Bezeichnung + "\"") + "\r\n";
								ignoriereErstePos = true;
							}
						}

						// Fallback when no machine entry was created: pass k 0 builds a setup
						// entry from TA, pass k 1 a processing entry from the labour time TSLohn,
						// both commented "keine Maschine".
						if(!maschinenHinzugefügt)
						{
							for(int k=0; k<2; k++)
							{
								if(k == 0)
								{
									we = new WertEinheit(elSoll.Zeitobjekt.NullsafeTA);
								}
								else
								{
									we = new WertEinheit(elSoll.Zeitobjekt.NullsafeTSLohn);
								}
								we.ConvertTo(Einheiten.GetEinheitByID(12));
								if(we.Wert > 0)
								{
									LEFzuordnung lef = new LEFzuordnung(faGetter, nutzerEinstellungen);
									lef.agID = ag.ID;
									lef.artikelNummer = variante.Artikelnummer;
									lef.artikelBezeichnung = variante.Bezeichnung;
									lef.bearbTyp = k==0 ? Bearbeitungstyp.Rüst : Bearbeitungstyp.Durchlauf;
									lef.belegPosID = 0;
									lef.bezAG = ag.Bezeichnung;
									lef.bezeichnung = ag.Bezeichnung;
									lef.bezFA = fa.VolleNummer;
									lef.endeZeitUTC = LeitstandEF.MINDATE;
									lef.fertigungsauftragTyp = fa.Fertigungsauftragtyp;
									lef.fertigungsauftragStatus = fa.Status;
									lef.lefAblageID = 0;
									lef.lefMaschineID = 0;
									lef.mengeAGsoll = (int)fap.MengeAGSoll;
									// Setup uses factor 1, processing the target quantity; TSLohn
									// 2 for 15 pieces gives 30.
									lef.nettoMinutenAGEL = (int)((decimal)(k==0 ? 1 : fap.MengeAGSoll)*we.Wert);
									lef.nettoMinuten = (int)((decimal)(k==0 ? 1 : fap.MengeAGSoll)*we.Wert);
									lef.faID = fa.ID;
									lef.fapAgID = fap.ID;
									lef.IsEigenleistung = true;
									lef.kommentar = Sprachtools.Translate("keine Maschine");
									lef.nummerAG = ag.Nummer;
									lef.PositionAGinFA = fap.PositionsNummer;
									lef.preisFL = 0M;
									lef.ekpManuell = variante.EKPmanuell;
									lef.prodMengeVKE = prodMengeVke;
									if(fa.WunschFertig != null)
										lef.faEnde = fa.WunschFertig.Date;
									// Only the processing pass can take the configured ratios; the
									// setup entry keeps 1.
									if(ag.Eigenleistung.Zeitobjekt.TSMaschNettoEnabled && k == 1)
									{
										lef.tsMaschNettoRatioFeiertag = (double)ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioFeiertag;
										lef.tsMaschNettoRatioSamstag = (double)ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioSamstag;
										lef.tsMaschNettoRatioSonntag = (double)ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioSonntag;
										lef.tsMaschNettoRatioWerktag = (double)ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioWerktag;
									}
									else
									{
										lef.tsMaschNettoRatioFeiertag = 1;
										lef.tsMaschNettoRatioSamstag = 1;
										lef.tsMaschNettoRatioSonntag = 1;
										lef.tsMaschNettoRatioWerktag = 1;
									}
									lef.startZeitUTC = LeitstandEF.MINDATE;
									lef.variantenID = variante.ID;
									lef.zeiterfassungAbgeschlossenFA = zeiterfasungBereitsAbgeschlossen;
									lef.ZeiterfassungAbgeschlossenManuell = false;
									lef.ZeiterfassungAusFA = true;
									lef.zuordTyp = LEFzuordnungTyp.MASCHINE;
									lef.BgColor = bgColor;
									lef.fertigungsauftrag = fa;
									lef.zeichnungsnummer = fa.ZeichnungsNummer;

									if(k == 0)
										tmpMaschine.Add(lef);
									else
										tmpMitarbeiter.Add(lef);
									
								}
								else if(!ignoriereErstePos && k == 1)
								{
									messages += Sprachtools.Translate("Position {0} ist keine Bearbeitungszeit hinterlegt." , 
										fap.PositionsNummer + " - \"" + ag.Bezeichnung + "\"") + "\r\n";
									ignoriereErstePos = true;
								}
							}
						}
						
						//ermittle anzahl von einrichter und mitarbeiter
						anzahlEinrichter = 0;
						anzahlMitarbeiter = 0;
						foreach(EigenleistungRessourcen elr in elSoll.Ressourcen)
						{
							int anzahlRessourcen = 0;
							if(elr.Ressource is Arbeitskraft)
							{
								anzahlRessourcen = 1;
							}
							else if(elr.Ressource is Lohnpool)
							{
								anzahlRessourcen = elr.AnzahlRessourcen;
							}
							else if(elr.Ressource is ArbeitskraftGruppe)
							{
								anzahlRessourcen = ArbeitskraftGruppe.GetAnzahlSubRessourcen(((ArbeitskraftGruppe)elr.Ressource).ID);
							}
							if(elr.Einrichter)
								anzahlEinrichter += anzahlRessourcen;
							if(elr.Bearbeiter)
								anzahlMitarbeiter += anzahlRessourcen;
						}

						//setze anzahl im einzelleistungsdetail
						foreach(LEFzuordnung lef in tmpMaschine)
						{
							// Every setup entry of this position gets the whole setter count, not
							// a share per machine.
							lef.anzahlMitarbeiter = anzahlEinrichter;
							// Redundant when a stored assignment has the same position ID and
							// processing type. The entry is still added, and the message repeats
							// for each redundant entry.
							foreach(LEFzuordnung lef2 in existing)
							{
								if(lef2.fapAgID == lef.fapAgID
									&& lef2.bearbTyp == lef.bearbTyp)
								{
									lef.IsRedundant = true;
									messages += Sprachtools.Translate("Position {0} sind bereits Zuordnungen für Rüstzeit hinterlegt." , 
										fap.PositionsNummer + " - \"" + ag.Bezeichnung + "\"") + "\r\n";
									break;
								}
							}
							newLef.Add(lef);
						}

						foreach(LEFzuordnung lef in tmpMitarbeiter)
						{
							lef.anzahlMitarbeiter = anzahlMitarbeiter;
							foreach(LEFzuordnung lef2 in existing)
							{
								if(lef2.fapAgID == lef.fapAgID
									&& lef2.bearbTyp == lef.bearbTyp)
								{
									lef.IsRedundant = true;
									messages += Sprachtools.Translate("Position {0} sind bereits Zuordnungen für Bearbeitungszeit hinterlegt." , 
										fap.PositionsNummer + " - \"" + ag.Bezeichnung + "\"") + "\r\n";
									break;
								}
							}
							newLef.Add(lef);
						}
					}
					else if(tp.CanFremdleistung)
					{
						//Fremdleister
						int minuten = Einplaner.GetFLDauerInMinStatic(tp, fa, true, 
							minToFLlookup, fremdleisterCache, firmennamenCache, out decimal preis, out string firmenstr, out bool preisKalkuliert);

						if(preisKalkuliert)
						{
							if(preis == 0M)
							{
								messages += Sprachtools.Translate("Position {0}: Der Preis der Fremdleistung ist in der Kalkulation mit 0 angegegeben.", 
									fap.PositionsNummer + " - \"" + ag.Bezeichnung + "\"") + "\r\n";
							}
						}
						else
						{
							// Without a calculated price, the cheapest matching tier price of this
							// technology position is chosen.
							RabattCollection prices = RabattCollection.TechnologiePositionStaffelpreise(tp.ID);
							Rabatt minRabatt = null;
							decimal min = 0M;
							foreach(Rabatt rabatt in prices.Rabatte)
							{
								// A tier is taken when none is chosen yet or its first price is
								// lower, and it is valid, that price is positive and the target
								// fits: at least Menge for the "ab Menge" types, at most Menge for
								// the "bis Menge" types. E.g. FestpreisAbMenge tiers of 12.00 from
								// 10 and 9.50 from 50 with target 20 leave min at 12.00.
								if(min == 0M
									|| rabatt.Preisliste[0] < min
									)
								{
									if(rabatt.IsGültig())
									{
										if(rabatt.Preisliste[0] > 0M)
										{
											if((fap.MengeAGSoll >= rabatt.Menge && (rabatt.RabattTyp == RabattTyp.FestpreisAbMenge || rabatt.RabattTyp == RabattTyp.NachlassFestAbMenge || rabatt.RabattTyp == RabattTyp.RabattAbMenge))
												|| (fap.MengeAGSoll <= rabatt.Menge && (rabatt.RabattTyp == RabattTyp.FestpreisBisMenge || rabatt.RabattTyp == RabattTyp.AufschlagFestBisMenge || rabatt.RabattTyp == RabattTyp.AufschlagProzentBisMenge))
												)
											{
												//preis ist gültig
												min = rabatt.Preisliste[0];
												minRabatt = rabatt;
											}
										}
									}
								}
							}
							// With no matching tier, preis becomes 0 and minRabatt stays null.
							preis = min;

							if(minRabatt == null)
							{
								messages += Sprachtools.Translate("Position {0}: Keine Kalkulation gefunden. Preisstaffel ", 
									fap.PositionsNummer + " - \"" + ag.Bezeichnung + "\"") + "\r\n";
							}
							else
							{
								// The chosen tier's delivery time, when set, replaces the duration
								// from GetFLDauerInMinStatic.
								if(minRabatt.Lieferzeit != null)
								{
									minRabatt.Lieferzeit.ConvertTo(Einheiten.GetEinheitByID(12));
									minuten = (int)minRabatt.Lieferzeit.Wert;
								}
								messages += Sprachtools.Translate("Position {0}: Keine Kalkulation gefunden. Preisstaffel {1} von Lieferant {2} verwendet ({3} {4}).", 
									fap.PositionsNummer + " - \"" + ag.Bezeichnung + "\"",
									Rabatt.MengeFormat(minRabatt.Menge, minRabatt.RabattTyp),
									minRabatt.Lieferantenbezeichnung, preis.ToString("n2"),
									User.Current.Mandant.Währung.WKZ) + "\r\n";
							}
						}

						// 2880 is two days of 24 times 60, matching the two days stated in the
						// message.
						if(minuten == 0)
						{
							messages += Sprachtools.Translate("Position {0}: Es wurde keine Lieferzeit für die Fremdleistung gefunden. Angenommene Lieferzeit 2d",
									fap.PositionsNummer + " - \"" + ag.Bezeichnung + "\"") + "\r\n";
							minuten = 2880;
						}

						LEFzuordnung lef = new LEFzuordnung(faGetter, nutzerEinstellungen);
						lef.agID = ag.ID;
						lef.anzahlMitarbeiter = 0;
						lef.artikelNummer = variante.Artikelnummer;
						lef.artikelBezeichnung = variante.Bezeichnung;
						lef.bearbTyp = Bearbeitungstyp.Durchlauf;
						lef.belegPosID = 0;
						lef.bezAG = ag.Bezeichnung;
						lef.bezeichnung = ag.Bezeichnung;
						lef.bezFA = fa.VolleNummer;
						lef.endeZeitUTC = LeitstandEF.MINDATE;
						lef.fertigungsauftragTyp = fa.Fertigungsauftragtyp;
						lef.fertigungsauftragStatus = fa.Status;
						lef.faID = fa.ID;
						lef.fapAgID = fap.ID;
						lef.IsEigenleistung = false;
						lef.kommentar = firmenstr!="" ? Sprachtools.Translate("Lieferant") + ": " + firmenstr : "";
						lef.lefAblageID = 0;
						lef.lefMaschineID = 0;
						lef.mengeAGsoll = (int)fap.MengeAGSoll;
						lef.nettoMinutenAGEL = minuten;
						lef.nettoMinuten = minuten;
						lef.nummerAG = ag.Nummer;
						lef.PositionAGinFA = fap.PositionsNummer;
						// preis is per unit, so the stored price covers the whole work-step
						// quantity: 12.00 times 20 gives 240.00.
						lef.preisFL = preis*fap.MengeAGSoll; //*menge...auf gesamtmenge des AG
						lef.tsMaschNettoRatioFeiertag = 1;
						lef.tsMaschNettoRatioSamstag = 1;
						lef.tsMaschNettoRatioSonntag = 1;
						lef.tsMaschNettoRatioWerktag = 1;
						lef.startZeitUTC = LeitstandEF.MINDATE;
						lef.variantenID = variante.ID;
						lef.zeiterfassungAbgeschlossenFA = zeiterfasungBereitsAbgeschlossen;
						lef.ZeiterfassungAbgeschlossenManuell = false;
						lef.ZeiterfassungAusFA = true;
						lef.zuordTyp = LEFzuordnungTyp.FREMDLEISTER;
						lef.ekpManuell = variante.EKPmanuell;
						lef.prodMengeVKE = prodMengeVke;
						if(fa.WunschFertig != null)
							lef.faEnde = fa.WunschFertig.Date;
						lef.BgColor = bgColor;

						lef.fertigungsauftrag = fa;

						lef.zeichnungsnummer = fa.ZeichnungsNummer;

						// Added before the redundancy check; the flag set below is on the same
						// object, so it shows in the list.
						newLef.Add(lef);

						//prüfe ob schon ein fremdleister zugeordnet ist
						foreach(LEFzuordnung lef2 in existing)
						{
							// Outsourced entries are matched on assignment type instead of
							// processing type.
							if(lef2.fapAgID == lef.fapAgID
								&& lef2.zuordTyp == lef.zuordTyp)
							{
								lef.IsRedundant = true;
								messages += Sprachtools.Translate("Position {0} sind bereits Zuordnungen hinterlegt." , 
									fap.PositionsNummer + " - \"" + ag.Bezeichnung + "\"") + "\r\n";
								break;
							}
						}
					}
				}
			}

			// Each row is a purchase-document position linked to this order, with its document,
			// tax rate and base-article factor.
			string sql =
				@"SELECT 
					b.alieferantenbez, 
					b.kundennummer,
					b.belegnummer,
					b.belegtyp,
					p.fpGesamtpreis,
					p.fpmenge,
					ba.fpFaktorVKzuPPS,
					p.bestellungartikelpositionenid,
					p.artikelid,
					fz.zuordnungid,
					fz.fpmenge as zuomenge,
					p.dateLieferfrist,
					b.fpkurs,
					b.ebruttonetto,
					s.fpsteuersatz,
					p.abelegpositionsnummer,
					p.dateFaellig2
				FROM 
					feauftragbelegzuordnung fz
					JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid
					JOIN einkaufbeleg b ON p.bestellungid=b.belegid
					JOIN varianten v on v.variantenid=p.artikelid 
					JOIN basisartikel ba on v.basisartikelid = ba.basisartikelid
					LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid
				WHERE 
					fz.feauftragid=" + fa.ID;

			using(DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while(reader.Read())
				{
					//Preis
					decimal preis = reader.GetDecimal("fpGesamtpreis");
					if(reader.GetDecimal("fpMenge") > 0)
					{
						preis = preis/reader.GetDecimal("fpMenge");
					}
					//Umrechnung Waehrungspreis
					decimal kurs = reader.GetNullsafeDecimal("fpkurs");
					if(kurs != 0)
					{
						preis = preis / kurs;
					}
					//netto
					if(!reader.IsDBNull("ebruttonetto") && reader.GetInt16("ebruttonetto") == 0)
					{
						decimal mwst = 1M + 0.01M*reader.GetNullsafeDecimal("fpsteuersatz");
						if(mwst != 0)
						{
							preis = preis / mwst;
						}
					}
					//umrechnung
					decimal menge = reader.GetDecimal("zuomenge");
					if(reader.GetDecimal("fpFaktorVKzuPPS") > 0)
					{
						menge = menge/reader.GetDecimal("fpFaktorVKzuPPS");
					}

					// Purchase orders use dateFaellig2 as the due date, or DateTime.MinValue when
					// it is null; other document types use dateLieferfrist.
					DateTime faellig = reader.GetDateTime("dateLieferfrist");
					if(reader.GetInt32("belegtyp") == (int)BelegeModul.BelegTyp.Einkaufsbestellung)
						if(reader.IsDBNull("dateFaellig2"))
							faellig = DateTime.MinValue;
						else
							faellig = reader.GetDateTime("dateFaellig2");

					// The document reference is the type's short code followed by the document
					// number.
					LEFbelegZuordnung z = new LEFbelegZuordnung(reader.GetInt32("zuordnungid"),
						reader.GetInt32("bestellungartikelpositionenid"),
						reader.GetString("abelegpositionsnummer"),
						BelegeModul.BelegeToolkit.BelegTypKurzzeichen((BelegeModul.BelegTyp)reader.GetInt32("belegtyp"))
						+ reader.GetInt64("belegnummer"),
						reader.GetString("kundennummer"),
						reader.GetString("alieferantenbez"), preis,
						menge, reader.GetInt32("artikelid"), faellig);

					// One link object is added to every new entry, redundant ones and those of
					// other positions included.
					foreach(LEFzuordnung lef in newLef)
					{
						lef.belegZuordnungen.Add(z);
					}
				}
			}
			
			return LEFzuordnung.QuickSortNachZugehörigkeit(newLef, LEFzugehörigkeit.IGNORIEREN, true, false);
		}

		/// <summary>
		/// Has no effect; calling it changes no state of the assignment.
		/// </summary>
		public void SetModified()
		{
			//nichts
		}

		/// <summary>
		/// Has no effect; nothing on the assignment is undone.
		/// </summary>
		public void Reject()
		{
			// nichts
		}
	}
}
