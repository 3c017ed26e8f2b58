/*
 * Builds one row per work step for a document position, holding setup and processing times, worker
 * counts and the per-day-type TSmasch net ratios. LadeBestehendeZuordnungen loads the existing
 * assignments and sorts them by position number using QuickSortNachPosNum and CompareNumString. It
 * then merges neighbouring entries of one position into one row and picks a display unit for the
 * summed times. LadeTechnologie instead reads the variant's technology positions from the
 * database. Rows from the first path are marked not new and read-only; rows from the second are
 * new and editable.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WindowsControlLibrary;
using System.Data;
using Benutzerverwaltung;

using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen.Pool;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
    public class LEFangebotAGzuordnung
    {
        public int ArbeitsgangID;
        public string ArbeitsgangNr = "";
        /// <summary>
        /// Both times start as a WertEinheit in unit 14; LadeBestehendeZuordnungen adds unit-12
        /// values onto them, and the Minuten properties read them back converted to unit 12.
        /// </summary>
        public WertEinheit RüstZeit = new WertEinheit(Einheiten.GetEinheitByID(14));
        public WertEinheit BearbeitungsZeit = new WertEinheit(Einheiten.GetEinheitByID(14));
        /// <summary>
        /// When loaded from assignments these hold the highest worker count seen for setup (AKTA)
        /// and processing (AKTS); when loaded from technology they hold summed resource counts.
        /// </summary>
        public int AnzahlAKTA;
        public int AnzahlAKTS;
        public bool Eigenleistung = true;
        public string Bezeichnung = "";
        public string Kommentar = "";
        public string PositionNr = "";
        public string OriginalPosNr = "";
        public bool Neu = true;
        public bool ReadOnly;
        /// <summary>
        /// IDs of every existing assignment merged into this row; it stays empty for rows created
        /// by LadeTechnologie.
        /// </summary>
        public List<int> LefZuordnungIDs = new List<int>();

        #region TSmaschNettoRatio

        /// <summary>
        /// Backing fields for the four ratios; Sonntag and Feiertag default to 0, while Werktag and
        /// Samstag get the non-zero defaults declared below the properties.
        /// </summary>
        private decimal tsMaschNettoRatioSonntag = 0m;
        private decimal tsMaschNettoRatioFeiertag = 0m;

        public decimal TSmaschNettoRatioWerktag
        {
            get { return tsMaschNettoRatioWerktag; }
            set
            {
                // Clamps into 0..1, so 1.5 is stored as 1 and -0.2 as 0; the same rule holds for
                // all four ratio setters.
                tsMaschNettoRatioWerktag = Math.Max(0, Math.Min(1, value));
            }
        }
        public decimal TSmaschNettoRatioSamstag
        {
            get { return tsMaschNettoRatioSamstag; }
            set
            {
                tsMaschNettoRatioSamstag = Math.Max(0, Math.Min(1, value));
            }
        }
        public decimal TSmaschNettoRatioSonntag
        {
            get { return tsMaschNettoRatioSonntag; }
            set
            {
                tsMaschNettoRatioSonntag = Math.Max(0, Math.Min(1, value));
            }
        }
        public decimal TSmaschNettoRatioFeiertag
        {
            get { return tsMaschNettoRatioFeiertag; }
            set
            {
                tsMaschNettoRatioFeiertag = Math.Max(0, Math.Min(1, value));
            }
        }
        private decimal tsMaschNettoRatioWerktag = 0.666667m;
        private decimal tsMaschNettoRatioSamstag = 0.333333m;

        #endregion

        #region Ressourceneinsatz

        public int RüstZeitMinuten
        {
            get
            {
                // The value is converted to unit 12 and the int cast drops the fraction toward
                // zero, so 2.9 gives 2.
                WertEinheit we = RüstZeit.GetConverted(Einheiten.GetEinheitByID(12));
                return (int)we.Wert;
            }
        }

        public int BearbeitungsZeitMinuten
        {
            get
            {
                WertEinheit we = BearbeitungsZeit.GetConverted(Einheiten.GetEinheitByID(12));
                return (int)we.Wert;
            }
        }
        #endregion

        /// <summary>
        /// Lädt bestehende LEFzuorndungen, sortiert sie nach Arbeitsgang und
        /// führt fehlende Details nach. (TSMaschNettoRatios)
        /// </summary>
        public static List<LEFangebotAGzuordnung> LadeBestehendeZuordnungen(int belegePosID,
            SortedList<int, LEFfehlerArbeitsgang> meldungenListe, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            IList<LEFzuordnung> zuordnungen = LEFzuordnung.LadeEinträgeBelegPosition(belegePosID, meldungenListe, null, nutzerEinstellungen, false);
            // Sorting is required because the loop below only merges neighbouring entries; two
            // entries with position "10" separated by a "20" would otherwise become two separate
            // rows.
            zuordnungen = QuickSortNachPosNum(zuordnungen);

            List<LEFangebotAGzuordnung> l = new List<LEFangebotAGzuordnung>();

            LEFangebotAGzuordnung curr = null;
            foreach (LEFzuordnung zuo in zuordnungen)
            {
                // A new row starts whenever the position number changes, e.g. positions 10, 10, 20
                // give two rows, the first owning two assignment IDs.
                if (curr == null || curr.PositionNr != zuo.PositionAGinFA)
                {
                    curr = new LEFangebotAGzuordnung();
                    curr.Neu = false;
                    curr.ReadOnly = true;
                    curr.OriginalPosNr = zuo.PositionAGinFA;
                    curr.PositionNr = zuo.PositionAGinFA;
                    l.Add(curr);
                }

                curr.LefZuordnungIDs.Add(zuo.ID);
                // These descriptive fields are overwritten by each entry of the group, so the last
                // entry's values win.
                curr.Bezeichnung = zuo.Bezeichnung;
                curr.Kommentar = zuo.Kommentar;
                curr.ArbeitsgangID = zuo.ArbeitsgangID;
                curr.ArbeitsgangNr = zuo.ArbeitsgangNummer;
                curr.Eigenleistung = zuo.IsEigenleistung;

                // Own-work entries are split by type: setup minutes add to RüstZeit and raise
                // AnzahlAKTA to the group maximum, while every other type adds to BearbeitungsZeit
                // and raises AnzahlAKTS. For example, setup of 30 min with 2 workers plus
                // processing of 120 min with 3 workers gives AKTA 2 and AKTS 3.
                if (zuo.IsEigenleistung)
                {
                    if (zuo.BearbTyp == PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp.Rüst)
                    {
                        curr.RüstZeit += new WertEinheit(zuo.NettoMinuten, Einheiten.GetEinheitByID(12));
                        if (curr.AnzahlAKTA < zuo.AnzahlMitarbeiter)
                            curr.AnzahlAKTA = zuo.AnzahlMitarbeiter;
                    }
                    else
                    {
                        curr.BearbeitungsZeit += new WertEinheit(zuo.NettoMinuten, Einheiten.GetEinheitByID(12));
                        if (curr.AnzahlAKTS < zuo.AnzahlMitarbeiter)
                            curr.AnzahlAKTS = zuo.AnzahlMitarbeiter;
                    }
                }
                else
                {
                    // Entries that are not own work put all their minutes into RüstZeit, whatever
                    // their type, and leave both worker counts unchanged.
                    curr.RüstZeit += new WertEinheit(zuo.NettoMinuten, Einheiten.GetEinheitByID(12));
                }

            }

            foreach (LEFangebotAGzuordnung ag in l)
            {
                // Picks a display unit: values of at least 1 in unit 14, or zero, become unit 14;
                // otherwise values of at least 1 in unit 13 become unit 13; anything smaller keeps
                // its current unit.
                if (ag.RüstZeit >= new WertEinheit(1, Einheiten.GetEinheitByID(14)) || ag.RüstZeit.Wert == 0)
                    ag.RüstZeit.ConvertTo(Einheiten.GetEinheitByID(14));
                else if (ag.RüstZeit >= new WertEinheit(1, Einheiten.GetEinheitByID(13)))
                    ag.RüstZeit.ConvertTo(Einheiten.GetEinheitByID(13));

                if (ag.BearbeitungsZeit >= new WertEinheit(1, Einheiten.GetEinheitByID(14)) || ag.BearbeitungsZeit.Wert == 0)
                    ag.BearbeitungsZeit.ConvertTo(Einheiten.GetEinheitByID(14));
                else if (ag.BearbeitungsZeit >= new WertEinheit(1, Einheiten.GetEinheitByID(13)))
                    ag.BearbeitungsZeit.ConvertTo(Einheiten.GetEinheitByID(13));
            }
            return l;
        }

        /// <summary>
        /// Lädt die Varaint-Technologie und legt neue Zuordnungen an.
        /// </summary>
        public static List<LEFangebotAGzuordnung> LadeTechnologie(int belegePosID)
        {
            List<LEFangebotAGzuordnung> l = new List<LEFangebotAGzuordnung>();

            // Joins the position's variant to its technology positions and their work steps. The
            // two left joins attach an optional external-service variant, whose order offset is
            // used for rows that are not own work. ORDER BY posnummer keeps the rows in technology
            // order.
            string sql = @"SELECT ag.arbeitsgangid, ag.aarbeitsgangnummer, tp.bcaneigen,vfl.fpoffsetbestell, vfl.fpoffsetbestellWE,tp.fpmengevar,tp.fpmengefix,ag.abezeichnung,tp.posnummer FROM bestellungartikelpositionen p " +
                            "JOIN varianten v ON p.artikelid=v.variantenid AND p.bestellungartikelpositionenid=" + belegePosID +
                            " JOIN techposition tp ON tp.technologieID=v.technologieid"+
                            " JOIN arbeitsgang ag ON ag.arbeitsgangid = tp.komponentid LEFT JOIN fremdleistungTechPosZuo fl ON " +
                    " fl.techposid=tp.positionid LEFT JOIN varianten vfl ON fl.aartikelnummer=vfl.aartikelnummer ORDER BY tp.posnummer";

            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (r.Read())
                {
                    Arbeitsgang ag = new Arbeitsgang(r.GetInt32("arbeitsgangid"));

                    LEFangebotAGzuordnung n = new LEFangebotAGzuordnung();
                    n.Neu = true;
                    n.ArbeitsgangID = r.GetInt32("arbeitsgangid");
                    n.ArbeitsgangNr = r.GetString("aarbeitsgangnummer");
                    n.Bezeichnung = r.GetString("abezeichnung");
                    n.PositionNr = r.GetString("posnummer");
                    n.ReadOnly = false;

                    // Own-work data is used only when the flag is 1 and the work step has an
                    // Eigenleistung object; a flagged step without one falls into the else branch
                    // and is treated as not own work.
                    if (r.GetInt16("bcaneigen") == 1 && ag.Eigenleistung != null)
                    {
						// Times come from the step's time object and are then scaled by fpmengevar
						// plus fpmengefix, e.g. 2 + 1 turns a value of 10 into 30.
						n.RüstZeit = ag.Eigenleistung.Zeitobjekt.NullsafeTA;
                        n.BearbeitungsZeit = ag.Eigenleistung.Zeitobjekt.NullsafeTSMasch;

                        //Zeiten Mit falscher Abmessung korrigieren
                        n.RüstZeit.Wert *= r.GetDecimal("fpmengevar") + r.GetDecimal("fpmengefix");
                        n.BearbeitungsZeit.Wert *= r.GetDecimal("fpmengevar") + r.GetDecimal("fpmengefix");

						// These assignments write the backing fields directly, so values taken
						// from the time object bypass the 0..1 clamp of the setters; without
						// TSMaschNettoEnabled every ratio is set to 1.
						if (ag.Eigenleistung.Zeitobjekt.TSMaschNettoEnabled)
						{
							n.tsMaschNettoRatioFeiertag = ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioFeiertag;
							n.tsMaschNettoRatioSamstag = ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioSamstag;
							n.tsMaschNettoRatioSonntag = ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioSonntag;
							n.tsMaschNettoRatioWerktag = ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioWerktag;
						}
						else
						{
							n.tsMaschNettoRatioFeiertag = 1;
							n.tsMaschNettoRatioSamstag = 1;
							n.tsMaschNettoRatioSonntag = 1;
							n.tsMaschNettoRatioWerktag = 1;
						}

						// Counts workers per resource: an Arbeitskraft counts 1, a Lohnpool its
						// AnzahlRessourcen, a group its number of sub-resources, and any other
						// resource 0. A resource flagged as both Einrichter and Bearbeiter adds to
						// both totals, e.g. a pool of 3 adds 3 to AKTA and 3 to AKTS.
						foreach (EigenleistungRessourcen res in ag.Eigenleistung.Ressourcen)
						{
							int anz = 0;

							if (res.Ressource is Ressourcen.Arbeitskraft)
							{
								anz = 1;
							}
							else if (res.Ressource is Lohnpool)
							{
								anz = res.AnzahlRessourcen;
							}
							else if (res.Ressource is Ressourcen.ArbeitskraftGruppe)
							{
								anz = Ressourcen.ArbeitskraftGruppe.GetAnzahlSubRessourcen(res.Ressource.ID);
							}

							if (res.Einrichter)
								n.AnzahlAKTA += anz;

							if (res.Bearbeiter)
								n.AnzahlAKTS += anz;
						}
                    }
                    else
                    {
                        n.Eigenleistung = false;
						n.tsMaschNettoRatioFeiertag = 1;
						n.tsMaschNettoRatioSamstag = 1;
						n.tsMaschNettoRatioSonntag = 1;
						n.tsMaschNettoRatioWerktag = 1;


                        // RüstZeit takes the external service's order offset when its unit column
                        // is set, and otherwise a fixed 48 in unit 13; BearbeitungsZeit keeps its
                        // default.
                        if (!r.IsDBNull("fpoffsetbestellwe"))
                        // Falls Offset WE konvertieren wir
                            n.RüstZeit = WE.GetWertEinheit(r, "fpoffsetbestell");
                        else
                            n.RüstZeit = new WertEinheit(48, Einheiten.GetEinheitByID(13));
                    }
                   
                    l.Add(n);
                }
            }

            return l;
        }

        private static IList<LEFzuordnung> QuickSortNachPosNum(IList<LEFzuordnung> list)
        {
            // Lists with zero or one entry are returned as they are; the recursive calls below run
            // only for more than one entry, which is why their result can be cast back to List.
            if (list.Count < 2)
                return list;

            List<LEFzuordnung> small = new List<LEFzuordnung>(list.Count);
            List<LEFzuordnung> big = new List<LEFzuordnung>(list.Count);
            List<LEFzuordnung> same = new List<LEFzuordnung>(2);

            // Three-way partition around the middle entry's position number; entries equal to the
            // pivot go to the same list, so small and big are always shorter than the input and
            // the recursion ends.
            string pivot = list[list.Count / 2].PositionAGinFA;

            for (int i = 0; i < list.Count; i++)
            {
                int c = CompareNumString(list[i].PositionAGinFA, pivot);
                if (c < 0)
                {
                    small.Add(list[i]);
                }
                else if (c > 0)
                {
                    big.Add(list[i]);
                }
                else
                {
                    same.Add(list[i]);
                }
            }

            if (small.Count > 1)
                small = (List<LEFzuordnung>)QuickSortNachPosNum(small);

            if (big.Count > 1)
                big = (List<LEFzuordnung>)QuickSortNachPosNum(big);

            // Appends the equal part and then the bigger part onto the small list, which is
            // returned as the sorted result.
            small.AddRange(same);
            small.AddRange(big);

            return small;
        }

        private static int CompareNumString(string small, string big)
        {
            int is_, ib_;
            // Compares numerically only when both strings parse as int, so "9" sorts before "10";
            // if either string does not parse, culture-sensitive string.Compare decides.
            if (int.TryParse(small, out is_) && int.TryParse(big, out ib_))
            {
                if (is_ < ib_)
                    return -1;
                else if (is_ > ib_)
                    return 1;
                else
                    return 0;
            }
            else
                return string.Compare(small, big);
        }
    }
}
