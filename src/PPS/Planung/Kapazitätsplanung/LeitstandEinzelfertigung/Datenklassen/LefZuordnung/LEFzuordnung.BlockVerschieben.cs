/*
 * Moves planning entries out of a time window on the production control board, merges two entries,
 * assigns an entry to a board object, finds neighbouring times and builds unsaved entries from an
 * offer. BlockVerschieben loads the entries in the window and queues them by start time. It pulls
 * in their successors from the database through LadeEinträgeBlockVerschieben, merged by start
 * time. It then pushes each one to a minimum start, carried between entries in
 * blockVerschiebenMinStartZeitUTC, and marks moved entries with blockVerschiebenMarker.
 * VerbindenUndSpeichern folds one entry into another and deletes it. ErzeugeAusAngebot turns new
 * offer operations into one or two unsaved entries each.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
    /// <summary>
    /// hier ausgelager, damit die Eigenschaften weniger werden
    /// </summary>
    public partial class LEFzuordnung : IFertigungsauftragGetter, IDatensatz, IDatabaseRow
    {
        #region Helfer
        /// <summary>
        /// verschiebt abzüglich der angegebenen Maschinen/Ablagen alle Einträge, die in der gegebenen Zeitspanne 
        /// beginnen oder enden, sowie die nachfolgenden Einträge derselben Maschine/Ablage/FA/Beleg-Position, 
        /// hinter das Ende der Zeitspanne und gibt die Liste der betroffenen Einträge zurück
        /// </summary>
        /// <param name="vonLokal"></param>
        /// <param name="bisLokal"></param>
        /// <param name="lefmIDs">Leerliste ignoriert diese Restiktion</param>
        /// <param name="lefaIDs">Leerliste ignoriert diese Restiktion</param>
        /// <param name="getter">Getter zur FA-Bestimmung</param>
        /// <param name="trennen"></param>
        /// <param name="keineAngebote"></param>
        /// <returns></returns>
        public static SchnellspeicherListeLEFzuordnung BlockVerschieben(DateTime vonLokal, DateTime bisLokal,
            List<int> lefmIDs,
            List<int> lefaIDs, IFertigungsauftragGetter getter,
            bool trennen,
            bool keineAngebote
            )
        {
            // Result list; an empty or reversed window returns it empty, without touching the
            // database.
            SchnellspeicherListeLEFzuordnung minsuchZ = new SchnellspeicherListeLEFzuordnung();
            if (vonLokal >= bisLokal) return minsuchZ;
            // All later comparisons use the UTC fields of the entries, so the window bounds are
            // converted once here.
            DateTime vonUTC = vonLokal.ToUniversalTime();
            DateTime bisUTC = bisLokal.ToUniversalTime();

            List<LEFzuordnung> verarbeiten;



            // The SortedLists act as sets. Machines, ablagen, FAs and beleg positions record whose
            // successors were already loaded, so each is queried at most once. schonEingereiht
            // holds the ids already queued. SortedList.Add throws on a duplicate key, which is why
            // every Add is guarded by ContainsKey.
            SortedList<int, int> fas = new SortedList<int, int>();
            SortedList<int, int> belege = new SortedList<int, int>();
            SortedList<int, int> maschinen = new SortedList<int, int>();
            SortedList<int, int> ablage = new SortedList<int, int>();
            SortedList<int, int> schonEingereiht = new SortedList<int, int>();

            // With keineAngebote, the successor queries are also limited to FA entries, matching
            // the removal of offers (faID 0) from the window list below.
            LEFsuchtyp suchTyp = keineAngebote ? LEFsuchtyp.NURFA : LEFsuchtyp.ALLE;

            LeitstandEFNutzereinstellungen nutzerEinstellungen = LeitstandEFNutzereinstellungen.GetNutzereinstellungen(0);
            List<LEFzuordnung> bodenliste = new List<LEFzuordnung>();
            /////////
            /// alle Einträge ab dem links unter dem Fensterbeginn bis zum rechts oberhalb des Fensterende holen (jeweils 1 Minute)
            bodenliste.AddRange(LadeEinträge(vonLokal.AddMinutes(1 * -1), bisLokal.AddMinutes(1),
                lefmIDs.ToArray(), lefaIDs.ToArray(),
                false, getter, nutzerEinstellungen));

            if (trennen || keineAngebote)
            {
                // Runs backwards so RemoveAt(i) shifts only entries already visited. Parts
                // appended by Teilen land behind index i and are never revisited.
                for (int i = bodenliste.Count - 1; i >= 0; i--)
                {
                    // abgeschnittene Version außerhalb anlegen
                    if (trennen && bodenliste[i].startZeitUTC < vonUTC && !(keineAngebote && bodenliste[i].faID == 0))
                    {
                        // Only entries that begin before the window start are split. Offers are
                        // left out when they are about to be removed anyway.
                        bodenliste.Add(bodenliste[i].Teilen(bodenliste[i].startZeitUTC, vonUTC, bodenliste[i].endeZeitUTC, false));
                    }
                    // angebote aussortieren
                    if (keineAngebote && bodenliste[i].faID == 0)
                    {
                        bodenliste.RemoveAt(i);
                    }
                }
            }
            // Sorting by start time lets an entry raise the minimum start of its successors before
            // they are processed further down the list.
            verarbeiten = QuickSort(bodenliste, LEFsortierung.STARTZEIT);
            foreach (LEFzuordnung z in verarbeiten)
            {
                if (!schonEingereiht.ContainsKey(z.id))
                {
                    schonEingereiht.Add(z.id, z.id);
                }
                // Every entry from the widened window is marked. All of them therefore end up in
                // the result, moved or not; successors loaded later are marked only when they
                // actually move.
                z.blockVerschiebenMarker = true;
            }

            // The count is re-read on each pass, because the loop inserts and appends successors
            // behind index i.
            for (int i = 0; i < verarbeiten.Count; i++)
            {
                // Cleared so a list loaded in an earlier pass is not merged a second time.
                bodenliste.Clear();

                //Maschine/AK-Ablage prüfen
                if (verarbeiten[i].lefMaschineID > 0 && !maschinen.ContainsKey(verarbeiten[i].lefMaschineID))
                {
                    // Machine takes precedence over ablage. The query returns entries on the same
                    // machine that start at or after this entry's end.
                    bodenliste = QuickSort(LadeEinträgeBlockVerschieben(verarbeiten[i].endeZeitUTC, verarbeiten[i].lefMaschineID, 0, 0, 0, getter, nutzerEinstellungen, suchTyp), LEFsortierung.STARTZEIT);
                    maschinen.Add(verarbeiten[i].lefMaschineID, verarbeiten[i].lefMaschineID);
                }
                else if (verarbeiten[i].lefAblageID > 0 && !ablage.ContainsKey(verarbeiten[i].lefAblageID))
                {
                    bodenliste = QuickSort(LadeEinträgeBlockVerschieben(verarbeiten[i].endeZeitUTC, 0, verarbeiten[i].lefAblageID, 0, 0, getter, nutzerEinstellungen, suchTyp), LEFsortierung.STARTZEIT);
                    ablage.Add(verarbeiten[i].lefAblageID, verarbeiten[i].lefAblageID);
                }
                if (bodenliste.Count > 0)
                {
                    // Merges the sorted successors into the queue behind i by start time. Example:
                    // the queue after i holds 10:00 and 12:00, and the successors 11:00 and 13:00.
                    // 10:00 is not later than 11:00; 12:00 is, so 11:00 is inserted before it.
                    // 13:00 never fits and is appended by the loop below.
                    int j = i + 1, passendesIndexInButtom = 0;
                    for (; j < verarbeiten.Count && passendesIndexInButtom < bodenliste.Count; j++)
                    {
                        if (verarbeiten[j].startZeitUTC > bodenliste[passendesIndexInButtom].startZeitUTC)
                        {
                            if (!schonEingereiht.ContainsKey(bodenliste[passendesIndexInButtom].id))
                            {
                                verarbeiten.Insert(j, bodenliste[passendesIndexInButtom]);
                                schonEingereiht.Add(bodenliste[passendesIndexInButtom].id, bodenliste[passendesIndexInButtom].id);
                            }
                            // The pointer advances even when the successor was already queued, so
                            // a duplicate never blocks the rest of the merge.
                            passendesIndexInButtom++;
                        }
                    }
                    // Successors that start after every queued entry are appended unless already
                    // queued.
                    for (int k = passendesIndexInButtom; k < bodenliste.Count; k++)
                    {
                        if (!schonEingereiht.ContainsKey(bodenliste[k].id))
                        {
                            verarbeiten.Add(bodenliste[k]);
                            schonEingereiht.Add(bodenliste[k].id, bodenliste[k].id);
                        }
                    }
                    // Emptied so the FA/beleg step below only merges what it loads itself.
                    bodenliste.Clear();
                }
                // FA / Beleg prüfen
                if (verarbeiten[i].faID > 0 && !fas.ContainsKey(verarbeiten[i].faID))
                {
                    bodenliste = QuickSort(LadeEinträgeBlockVerschieben(verarbeiten[i].endeZeitUTC, 0, 0, verarbeiten[i].faID, 0, getter, nutzerEinstellungen, suchTyp), LEFsortierung.STARTZEIT);
                    fas.Add(verarbeiten[i].faID, verarbeiten[i].faID);
                }
                else if (verarbeiten[i].belegPosID > 0 && !belege.ContainsKey(verarbeiten[i].belegPosID))
                {
                    bodenliste = QuickSort(LadeEinträgeBlockVerschieben(verarbeiten[i].endeZeitUTC, 0, 0, 0, verarbeiten[i].belegPosID, getter, nutzerEinstellungen, suchTyp), LEFsortierung.STARTZEIT);
                    belege.Add(verarbeiten[i].belegPosID, verarbeiten[i].belegPosID);
                }
                if (bodenliste.Count > 0)
                {
                    // Same merge by start time as for the machine/ablage successors above.
                    int j = i + 1, passendesIndexInButtom = 0;
                    for (; j < verarbeiten.Count && passendesIndexInButtom < bodenliste.Count; j++)
                    {
                        if (verarbeiten[j].startZeitUTC > bodenliste[passendesIndexInButtom].startZeitUTC)
                        {
                            if (!schonEingereiht.ContainsKey(bodenliste[passendesIndexInButtom].id))
                            {
                                verarbeiten.Insert(j, bodenliste[passendesIndexInButtom]);
                                schonEingereiht.Add(bodenliste[passendesIndexInButtom].id, bodenliste[passendesIndexInButtom].id);
                            }
                            passendesIndexInButtom++;
                        }
                    }
                    for (int k = passendesIndexInButtom; k < bodenliste.Count; k++)
                    {
                        if (!schonEingereiht.ContainsKey(bodenliste[k].id))
                        {
                            verarbeiten.Add(bodenliste[k]);
                            schonEingereiht.Add(bodenliste[k].id, bodenliste[k].id);
                        }
                    }
                }



                // Entries ending at or before the window start stay in place. Their successors
                // have already been queued above, though.
                if (verarbeiten[i].endeZeitUTC <= vonUTC) continue;

                // den bleibenden Grenzzeit-Minimalstart setzen falls alte Eintragung mit höherem
                if (verarbeiten[i].blockVerschiebenMinStartZeitUTC < bisUTC) verarbeiten[i].blockVerschiebenMinStartZeitUTC = bisUTC;

                // Nothing to do when the entry already starts at or after its minimum start, for
                // example a successor that already lies behind the window and behind its moved
                // predecessors.
                if (verarbeiten[i].blockVerschiebenMinStartZeitUTC <= verarbeiten[i].startZeitUTC) continue;

                // alle Einträge mit minimaler Grenzzeit-Verschiebung (im ersten Schritt: nur recht nachfolgende ähnliche)
                List<LEFzuordnung> dieRestlichen = new List<LEFzuordnung>();
                // Collects later queued entries that start at or after this entry's current end
                // and share its FA, beleg position or machine. The ablage is not among the
                // criteria.
                for (int j = i + 1; j < verarbeiten.Count; j++)
                {
                    if (verarbeiten[i].endeZeitUTC <= verarbeiten[j].startZeitUTC)
                    {
                        if ((verarbeiten[i].faID > 0 && verarbeiten[i].faID == verarbeiten[j].faID)
                         || (verarbeiten[i].belegPosID > 0 && verarbeiten[i].belegPosID == verarbeiten[j].belegPosID)
                         || (verarbeiten[i].lefMaschineID > 0 && verarbeiten[i].lefMaschineID == verarbeiten[j].lefMaschineID)
                         )
                        {
                            dieRestlichen.Add(verarbeiten[j]);
                        }
                    }
                }

                // den Eintrag (in der gewünschten Zeitspanne) verschieben
                verarbeiten[i].SetStartZeitUTC(verarbeiten[i].blockVerschiebenMinStartZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
                // Marks successors too, so every moved entry is part of the result.
                verarbeiten[i].blockVerschiebenMarker = true;

                // alle Rest-Einträge minimal auf dessen neue Endezeit bringen
                foreach (LEFzuordnung rest in dieRestlichen)
                {
                    // Only raises the bound, so the larger limit from another predecessor is kept.
                    // Example: window 08:00–10:00, A 09:00–09:30 and B 09:45 on the same machine.
                    // A moves to 10:00; if its 30 minutes are kept, it now ends at 10:30. B's
                    // minimum start becomes 10:30, and B is moved there on its own turn.
                    if (rest.blockVerschiebenMinStartZeitUTC < verarbeiten[i].endeZeitUTC)
                    {
                        rest.blockVerschiebenMinStartZeitUTC = verarbeiten[i].endeZeitUTC;
                    }
                }
            }
            // Result in queue order, limited to marked entries.
            for (int i = 0; i < verarbeiten.Count; i++)
            {
                if (verarbeiten[i].blockVerschiebenMarker)
                {
                    minsuchZ.liste.Add(verarbeiten[i]);
                }
            }

            return minsuchZ;
        }

        /// <summary>
        /// Ladet alle Einträge, die ...
        /// für die Blockverschiebung relevant sind
        /// </summary>
        /// <param name="beginntNachUTC">Eintrag beginnt nach dieser Zeit</param>
        /// <param name="lefMaschineID">Abfilterung auf Masschine (wenn nicht 0)</param>
        /// <param name="lefAblageID">Abfilterung auf Ablage (wenn nicht 0)</param>
        /// <param name="faID">Abfilterung auf FA (wenn nicht 0)</param>
        /// <param name="belegPositionID">Abfilterung auf Beleg-Position (wenn nicht 0)</param>
        /// <param name="suchTyp">Angebotssuche?</param>
        /// <returns></returns>
        private static IList<LEFzuordnung> LadeEinträgeBlockVerschieben(DateTime beginntNachUTC, int lefMaschineID, int lefAblageID, int faID, int belegPositionID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen, LEFsuchtyp  suchTyp)
        {
            // Entries qualify from beginntNachUTC on, that instant included. Each id of 0 adds no
            // filter, and all non-zero ids are joined with AND. The callers above always pass
            // exactly one of them.
            string sqlRestriktion = " lefz.dateStartUTC>= '" + DbTools.DateTimeToDBValue(beginntNachUTC) + "'"
                + (lefMaschineID > 0 ? " AND lefz.lefMaschineID=" + lefMaschineID : "")
                + (lefAblageID > 0 ? " AND lefz.lefAblageID=" + lefAblageID : "")
                + (belegPositionID > 0 ? " AND lefz.bestellungartikelpositionid=" + belegPositionID : "")
                + (faID > 0 ? " AND lefz.faid=" + faID : "");
            // The load itself, including the offer filter given by suchTyp, is done by Load.
            return Load(null, sqlRestriktion, "", 0,  faGetter, nutzerEinstellungen, null, suchTyp);
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Folds lef into this entry, saves this entry and deletes lef. Returns false and changes
        /// nothing when the Eigenleistung flags differ or this entry's gross minutes cannot be
        /// determined.
        /// </summary>
        public bool VerbindenUndSpeichern(LEFzuordnung lef, Einplanung.Datenklassen.Bearbeitungstyp bearbeitungsTyp)
        {
            if(this.IsEigenleistung != lef.IsEigenleistung || !this.BruttoMinutenBestimmbar)
                return false;

            if (!this.IsEigenleistung)
                bearbeitungsTyp = Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf;

            double werktage = 0;
            double werktageLef = 0;
            double samstage = 0;
            double samstageLef = 0;
            double sonntage = 0;
            double sonntageLef = 0;
            double feiertage = 0;
            double feiertageLef = 0;
            double summe = 0;
            double summeLef = 0;
            double gewicht = 0;
            double gewichtLef = 0;

            // The gross times and weights of both entries are taken before the span is widened, so
            // the averages below use the unmerged entries.
            BerechneBruttozeitenNachTagesart(ref werktage, ref samstage, ref sonntage, ref feiertage,
                       ref summe, ref gewicht);
            lef.BerechneBruttozeitenNachTagesart(ref werktageLef,
            ref samstageLef,
            ref sonntageLef,
            ref feiertageLef,
            ref summeLef, ref gewichtLef);

            // Weighted average of the two ratios, only when they differ and lef has weight.
            // Example: ratio 0.5 at weight 60 with 1.0 at weight 20 gives (30 + 20) / 80 = 0.625.
            if (this.tsMaschNettoRatioFeiertag != lef.tsMaschNettoRatioFeiertag && gewichtLef > 0)
            {
                this.tsMaschNettoRatioFeiertag = (tsMaschNettoRatioFeiertag * gewicht + lef.tsMaschNettoRatioFeiertag * gewichtLef) / (gewicht + gewichtLef);
            }
            if (this.tsMaschNettoRatioSonntag != lef.tsMaschNettoRatioSonntag && gewichtLef > 0)
            {
                this.tsMaschNettoRatioSonntag = (tsMaschNettoRatioSonntag * gewicht + lef.tsMaschNettoRatioSonntag * gewichtLef) / (gewicht + gewichtLef);
            }
            if (this.tsMaschNettoRatioSamstag != lef.tsMaschNettoRatioSamstag && gewichtLef > 0)
            {
                this.tsMaschNettoRatioSamstag = (tsMaschNettoRatioSamstag * gewicht + lef.tsMaschNettoRatioSamstag * gewichtLef) / (gewicht + gewichtLef);
            }
            if (this.tsMaschNettoRatioWerktag != lef.tsMaschNettoRatioWerktag && gewichtLef > 0)
            {
                this.tsMaschNettoRatioWerktag = (tsMaschNettoRatioWerktag * gewicht + lef.tsMaschNettoRatioWerktag * gewichtLef) / (gewicht + gewichtLef);
            }

            // The merged span runs from the earlier start to the later end.
            if (this.startZeitUTC > lef.startZeitUTC)
                this.startZeitUTC = lef.startZeitUTC;
            if (this.endeZeitUTC < lef.endeZeitUTC)
                this.endeZeitUTC = lef.endeZeitUTC;

            // Net minutes add up; day records are not summed.
            this.nettoMinuten += lef.nettoMinuten;

            // A local date already present in this entry is skipped, so only new days from lef are
            // copied.
            foreach (LEFzuordnungTag lefzTagNeu in lef.einzeltage)
            {
                bool found = false;
                foreach (LEFzuordnungTag lefzTag in einzeltage)
                {
                    if (lefzTag.DatumLokal == lefzTagNeu.DatumLokal)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                { 
                    // The copy is created with this entry as owner.
                    this.einzeltage.Add(new LEFzuordnungTag(lefzTagNeu, this));
                }
            }
            // Re-applies the merged start with ÄNDERE_ZEITSPANNE after the span and the days have
            // been combined.
            SetStartZeitUTC(startZeitUTC,LEFzeitberechnung.ÄNDERE_ZEITSPANNE);
            // lef is deleted first, then this entry is saved with the merged values.
            lef.Delete();
            Save(true, true);
            return true;
        }

        /// <summary>
        /// Rüstet den Eintrag aus dem gegebenen Zeichenobjekt aus
        /// </summary>
        public void SetZeichenObjekt(ZeichenObjekt zo)
        {
            // A machine object only counts when it carries a machine; it sets the machine id and
            // clears the ablage id.
            if (zo != null && (zo) is MaschinenObjekt && ((MaschinenObjekt)(zo)).LEFMaschine != null)
            {
                LefMaschineID = ((MaschinenObjekt)(zo)).LEFMaschine.ID;
                lefAblageID = 0;
                zuordTyp = LEFzuordnungTyp.MASCHINE;
            }
            else if (zo != null && (zo) is AblageObjekt && ((AblageObjekt)(zo)).LEFablage != null)
            {
                LefMaschineID = 0;
                lefAblageID = ((AblageObjekt)(zo)).LEFablage.ID;
                // The assignment type follows the ablage type through
                // LeitstandEF.AblageTyp2ZuordnungTyp.
                zuordTyp = LeitstandEF.AblageTyp2ZuordnungTyp(((AblageObjekt)(zo)).LEFablage.LEFablageTyp);
            }
            else
            {
                // Fallback for null, other object types or objects without machine or ablage: both
                // ids become 0 and the entry counts as labour.
                LefMaschineID = 0;
                lefAblageID = 0;
                zuordTyp = LEFzuordnungTyp.ARBEITSKRAFT;
            }
        }
        /// <summary>
        /// sucht im Nachbarbereich
        /// </summary>
        /// <param name="links">links oder rechts?</param>
        /// <returns>Zeit ohne Nachbarn, eigene Start- bzw. Endezeit falls kein Nachbar</returns>
        public DateTime NachbarUTC(bool links)
        {
            // Returned unchanged when no neighbour is found.
            DateTime treffer = links ? startZeitUTC : endeZeitUTC;

            string selektSels;
            string whereZeit;
            string restriktion;
            if (links)
            {
                // Left means the latest end of another entry that ends at or before this start.
                // Example: this entry 10:00–11:00 with others ending at 08:30 and 09:45 gives
                // 09:45.
                selektSels = "MAX(dateEndeUTC)";
                whereZeit = "dateEndeUTC <= '" + DbTools.DateTimeToDBValue(this.startZeitUTC) + "'";
            }
            else
            {
                selektSels = "MIN(dateStartUTC)";
                whereZeit = "dateStartUTC >= '" + DbTools.DateTimeToDBValue(this.endeZeitUTC) + "'";
            }
            // Without a machine id the search uses the ablage id, even when that is 0.
            if (lefMaschineID > 0)
            {
                restriktion = "lefmaschineID=" + lefMaschineID;
            }
            else
            {
                restriktion = "lefablageID=" + lefAblageID;
            }
            // The entry itself is excluded by id, so a neighbour that touches it exactly still
            // counts.
            using (DataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT " + selektSels + " AS time FROM lefzuordnung WHERE " + restriktion + " AND " + whereZeit + " AND NOT lefzuordnungid=" + id))
            {
                // MIN and MAX over no rows yield one NULL row, hence the null check before
                // reading.
                if (rd.Read() && !rd.IsDBNull("time"))
                {
                    treffer = rd.GetDateTime("time");
                }
            }
            return treffer;
        }

        /// <summary>
        /// erzeugt ungespeicherte Einträge auf dem Leitstand aus der geg. Liste
        /// </summary>
        /// <param name="list">Anzeigeliste der durchzuf.AGs</param>
        /// <param name="belegPos">Beleg-Position, vom der der diese Liste kommt</param>
        /// <param name="messages">Rückgabe evtl. eingetretender Fehler bzw. Hinweise (Leerstring wenn keine)</param>
        /// <returns></returns>
        public static List<LEFzuordnung> ErzeugeAusAngebot(
            List<LEFangebotAGzuordnung> list, 
            BelegeModul.BasisArtikelPosition belegPos, 
            out string messages,
            IFertigungsauftragGetter faGetter, 
            LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            // Both the result and the messages start empty, so the messages stay an empty string
            // when nothing goes wrong.
            List<LEFzuordnung> liste = new List<LEFzuordnung>();
            messages = "";
            foreach (LEFangebotAGzuordnung z in list)
            {
                // Only new operations create entries; existing ones can only have their position
                // number updated below.
                if (z.Neu == true)
                {
                    bool eingerastet = false;
                    // One pass per entry. A set-up pass that sets eingerastet triggers a second
                    // pass for the processing part.
                    do
                    {
                        double werk = (double)z.TSmaschNettoRatioWerktag;
                        double sams = (double)z.TSmaschNettoRatioSamstag;
                        double sonn = (double)z.TSmaschNettoRatioSonntag;
                        double feri = (double)z.TSmaschNettoRatioFeiertag;
                        PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp typ;
                        int min;
                        // The second pass resets the flag, so the loop ends after it.
                        if (eingerastet)
                        {
                            eingerastet = false;
                            typ = Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf;
                            min = z.BearbeitungsZeitMinuten;
                        }
                        else
                        {
                            if (z.Eigenleistung)
                            {
                                // Set-up time gives a set-up entry. A non-zero weekday ratio then
                                // adds a Durchlauf entry with the processing minutes.
                                if (z.RüstZeitMinuten > 0)
                                {
                                    if (werk > 0) eingerastet = true;
                                    typ = Einplanung.Datenklassen.Bearbeitungstyp.Rüst;
                                    min = z.RüstZeitMinuten;
                                }
                                else
                                {
                                    // With neither set-up time nor a weekday ratio, only a message
                                    // is collected, and the break leaves the do-loop without
                                    // creating an entry.
                                    if (werk == 0)
                                    {
                                        messages += Sprachtools.Translate("Position {0} ist weder Rüst- noch Bearbeitungszeit hinterlegt.", z.PositionNr + " - \"" + z.Bezeichnung + "\"") + "\r\n";

                                        break;
                                    }
                                    typ = Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf;
                                    min = z.BearbeitungsZeitMinuten;
                                }
                            }
                            else
                            {
                                // Without Eigenleistung a single Durchlauf entry is created, with
                                // its minutes taken from RüstZeitMinuten.
                                typ = Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf;
                                min = z.RüstZeitMinuten;
                            }
                        }
                        ArtikelModul.Artikel art = belegPos.Artikel;
                        LEFzuordnung lef = new LEFzuordnung(faGetter, nutzerEinstellungen);
                        // FarbeNachFA uses the FA colour for id 0; otherwise the colour comes from
                        // the master operation of the offered one.
                        Color defaultFarbe = nutzerEinstellungen.FarbeNachFA ? LeitstandEFfarben.GetFarbeFertigungsauftrag(0) : LeitstandEFfarben.GetFarbeArbeitsgang(PPS.Planung.Arbeitsgänge.Arbeitsgang.GetStammArbeitsgangID(z.ArbeitsgangID));

                        lef.agID = z.ArbeitsgangID;
                        // Durchlauf entries take AnzahlAKTS, set-up entries AnzahlAKTA.
                        lef.anzahlMitarbeiter = typ == Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf ? z.AnzahlAKTS : z.AnzahlAKTA;
                        lef.artikelNummer = art.Artikelnummer;
                        lef.artikelBezeichnung = art.Bezeichnung;
                        lef.bearbTyp = typ;
                        lef.belegPosID = belegPos.ID;
                        lef.bezAG = z.Bezeichnung;    
                        lef.bezeichnung = z.Bezeichnung;
                        lef.bezFA = "";
                        // Start and end are set to LeitstandEF.MINDATE, so the entry is not yet
                        // placed on the board.
                        lef.endeZeitUTC = LeitstandEF.MINDATE;
                        lef.fertigungsauftragTyp = 0;
                        lef.fertigungsauftragStatus = PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Erstellt;
                        // An FA id of 0 marks an offer entry, the same test BlockVerschieben uses
                        // to drop offers.
                        lef.faID = 0;
                        lef.fapAgID = 0; 
                        lef.IsEigenleistung = z.Eigenleistung;
                        lef.kommentar = z.Kommentar;
                        lef.lefAblageID = 0;
                        lef.lefMaschineID = 0; 
                        lef.mengeAGsoll = 1;
                        lef.nettoMinutenAGEL = min;
                        lef.nettoMinuten = min;
                        lef.nummerAG = z.ArbeitsgangNr;
                        lef.PositionAGinFA = z.PositionNr;
                        lef.preisFL = 0;
                        // Durchlauf entries get a ratio of 1 for every day type; set-up entries
                        // take the offer's ratios.
                        lef.tsMaschNettoRatioFeiertag = typ == Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf ? 1 : feri;
                        lef.tsMaschNettoRatioSamstag = typ == Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf ? 1 : sams;
                        lef.tsMaschNettoRatioSonntag = typ == Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf ? 1 : sonn;
                        lef.tsMaschNettoRatioWerktag = typ == Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf ? 1 : werk;
                        lef.startZeitUTC = LeitstandEF.MINDATE;
                        lef.variantenID = art.ID;
                        lef.zeiterfassungAbgeschlossenFA = false;
                        lef.ZeiterfassungAbgeschlossenManuell = false;
                        lef.ZeiterfassungAusFA = false;
                        // Eigenleistung is assigned to labour, everything else to a machine.
                        lef.zuordTyp = lef.IsEigenleistung ? LEFzuordnungTyp.ARBEITSKRAFT : LEFzuordnungTyp.MASCHINE;

                        lef.BgColor = defaultFarbe;

                        lef.fertigungsauftrag = null;
                        lef.faEnde = DateTime.MinValue;
                        lef.zeichnungsnummer = "";
                        // Unit price from the position total. Example: 200 for a quantity of 4
                        // gives 50; with a quantity of 0 the total is kept.
                        decimal nettoPreis = belegPos.GesamtPreisNetto;
                        if (belegPos.Menge > 0) nettoPreis /= belegPos.Menge;
                        decimal ppsMenge = belegPos.Menge;
                        // Converts the sales quantity to PPS units. Example: 4 with factor 2 gives
                        // 2; a factor of 0 or less leaves the quantity as is.
                        if (art.BasisArtikel.FaktorVkZuPPS > 0) ppsMenge /= art.BasisArtikel.FaktorVkZuPPS;
                        lef.belegZuordnungen.Add(
                                new LEFbelegZuordnung(
                                    0, 
                                    belegPos.ID, 
                                    belegPos.BelegPositionsNummer,
                                    BelegeModul.BelegeToolkit.BelegTypKurzzeichen(belegPos.Beleg.BelegTyp) + belegPos.Beleg.BelegNummer,	
                                    belegPos.Beleg.Lieferantennummer.ToString(), 
                                    belegPos.Beleg.LieferantenBez, 
                                    nettoPreis, 
                                    ppsMenge, 
                                    art.ID, 
                                    belegPos.FälligkeitsDatum2 ==null ?DateTime.MinValue: belegPos.FälligkeitsDatum2.Date 
                                )
                            );


                        liste.Add(lef);
                    }
                    while (eingerastet);
					
                }
                else 
                if (z.PositionNr != z.OriginalPosNr && z.LefZuordnungIDs.Count > 0)
                {
                    // Builds the id list: the first id plus each further id with a leading comma,
                    // so [7, 9, 12] gives IN(7,9,12).
                    string wo = "";
                    for (int i = 1; i < z.LefZuordnungIDs.Count; i++)
                    {
                        wo = wo + "," + z.LefZuordnungIDs[i];
                    }
                    // Writes the changed position number directly to the database for every stored
                    // entry of this operation.
                    Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE lefzuordnung SET aPositionAGinFA = '" + DbTools.Escape(z.PositionNr) + "' WHERE LEFzuordnungID IN("+ z.LefZuordnungIDs[0] + wo + ")");
                }
            }
            // The new entries are returned sorted through QuickSortNachZugehörigkeit; none of them
            // has been saved.
            return QuickSortNachZugehörigkeit(liste, LEFzugehörigkeit.IGNORIEREN, true, false);
        }
        #endregion
    }
}
