/*
 * Loads, analyses and splits assignment records of the lefzuordnung table for the single-part
 * production control board. The receipt-position loaders and Reload build SQL filter text and pass
 * it to Load. LightWeightLoad reads rows itself, clamps durations, ratios and times into fixed
 * ranges, and fills an ID-keyed sorted list plus a flat list. ZurAuswertungLaden runs
 * LightWeightLoad in batches of 500 order IDs, then adds day entries and, if requested, receipt
 * data through the ID-keyed list, so that list must be complete first.
 * SortiereNachFertigungsaufträgen groups loaded records by order, month and machine or storage;
 * KopieFürLagerErzeugen and Teilen derive new records from an existing one.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
    using System;
    using System.Collections.Generic;
    using System.Data;

    using PPS.Einkauf.Datenklassen;
    using PPS.Fertigungsaufträge;
    using PPS.Fertigungsaufträge.Enum;
    using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;

    using WE = WindowsControlLibrary.WE;

    /// <summary>Entspricht der Tabelle lefzuordnung</summary>
    public partial class LEFzuordnung : IFertigungsauftragGetter, WindowsControlLibrary.IDatensatz, WindowsControlLibrary.IDatabaseRow
    {
        /// <summary>Rückgabe einer Liste aller existierenden Zuordnungen für einen Beleg</summary>
        /// <param name="belegPosID">Die SQL-ID des zu untersuchenden Beleg</param>
        /// <param name="meldungsListe">Hier werden eventuelle Meldungen über einen bestehenden Arbeitsgange abgelegt</param>
        /// <param name="faGetter">Fertigungsauftrag-Getter der passt</param>
        /// <param name="nutzerEinstellungen">Einstellungen des Nutzers</param>
        /// <param name="nurInÜbersicht">Nur Zuordnungen laden, die von der Arbeitsplanung aus sichtbar sind</param>
        /// <returns>Die gewünschte Liste bzw. bei Problem mit den Zuordnungen eine leere Liste</returns>
        public static IList<LEFzuordnung> LadeEinträgeBelegPosition(
            int belegPosID, 
            SortedList<int, LEFfehlerArbeitsgang> meldungsListe, 
            IFertigungsauftragGetter faGetter, 
            LeitstandEFNutzereinstellungen nutzerEinstellungen, 
            bool nurInÜbersicht)
        {
            // Same position filter as the overload below, but without a lower bound on the end
            // time and with search type ALLES; nurInÜbersicht keeps only rows with a positive
            // storage or machine ID.
            return Load(
                null, 
                "", 
                "p.bestellungartikelpositionenid=" + belegPosID + (nurInÜbersicht ? " AND (lefz.lefAblageID>0 OR lefz.lefMaschineID>0)" : ""), 
                0, 
                faGetter, 
                nutzerEinstellungen, 
                meldungsListe,
                LEFsuchtyp.ALLES);
        }

        /// <summary>Rückgabe einer Liste aller existierenden Zuordnungen für einen Beleg</summary>
        /// <param name="belegPosID">Die SQL-ID des zu untersuchenden Beleg</param>
        /// <param name="meldungsListe">Hier werden eventuelle Meldungen über einen bestehenden Arbeitsgange abgelegt</param>
        /// <param name="faGetter">Fertigungsauftrag-Getter der passt</param>
        /// <param name="nutzerEinstellungen">Einstellungen des Nutzers</param>
        /// <param name="nurInÜbersicht">Nur Zuordnungen laden, die von der Arbeitsplanung aus sichtbar sind</param>
        /// <param name="vonLokal">Alle Zuordnungen ab diesem Zeitpunkt laden (z.B. um zukünftige Zuordnungen zu laden)</param>
        /// <param name="suchTyp">Welche Arten der Zuordnungen sollen bestätigt sein</param>
        /// <returns>Die gewünschte Liste bzw. bei Problem mit den Zuordnungen eine leere Liste</returns>
        public static IList<LEFzuordnung> LadeEinträgeBelegPosition(
            int belegPosID, 
            SortedList<int, LEFfehlerArbeitsgang> meldungsListe, 
            IFertigungsauftragGetter faGetter, 
            LeitstandEFNutzereinstellungen nutzerEinstellungen, 
            DateTime vonLokal,
            bool nurInÜbersicht,
            LEFsuchtyp suchTyp)
        {
            // The bound is converted from local time to UTC before formatting, because dateEndeUTC
            // holds UTC; local midnight in a UTC+1 zone becomes 23:00 of the previous day. Rows
            // ending at or after that moment match, so assignments that started earlier but still
            // run are included.
            return Load(
                null, 
                "lefz.dateEndeUTC>= '" + WindowsControlLibrary.DbTools.DateTimeToDBValue(vonLokal.ToUniversalTime()) + "'", 
                "p.bestellungartikelpositionenid=" + belegPosID + (nurInÜbersicht ? " AND (lefz.lefAblageID>0 OR lefz.lefMaschineID>0)" : ""), 
                0, 
                faGetter, 
                nutzerEinstellungen, 
                meldungsListe,
                suchTyp);
        }

        /// <summary>Lädt die aktuellen Daten der Zuordnung (bisher ohne FA-Daten)</summary>
        public void Reload()
        {
            // The instance itself is passed as the target, filtered by its own ID, and the return
            // value is discarded, so any effect comes through the passed object; no message list
            // is given.
            Load(
                this, 
                "lefzuordnungid=" + this.id, 
                "", 
                0, 
                faGetter, 
                nutzerEinstellungen, 
                null, 
                LEFsuchtyp.ALLES);
        }

        /// <summary>Rückgabe einer Liste aller existierenden Zuordnungen für die Fertigungsaufträge</summary>
        /// <param name="faIDs">Liste der Zu ladenden Aufträge</param>
        /// <param name="faGetter">Fertigungsauftrag-Getter der passt</param>
        /// <param name="nutzerEinstellungen">Einstellungen des Nutzers</param>
        /// <param name="mitBelegzuordnungen">Sollen bei den Zuordnungen auch die Belegdaten geladen werden?</param>
        /// <param name="mitArbeitsgangDaten">Arbeitsgangnummer- und Bezeichnung?</param>
        /// <returns>Die gewünschte Liste bzw. bei Problem mit den Zuordnungen eine leere Liste</returns>
        public static List<LEFzuordnung> ZurAuswertungLaden(
            IList<int> faIDs,
            IFertigungsauftragGetter faGetter,
            LeitstandEFNutzereinstellungen nutzerEinstellungen,
            bool mitBelegzuordnungen,
            bool mitArbeitsgangDaten)
        {
            // list, keyed by assignment ID, lets AddEinzeltage and AddBelegzuordnungen find each
            // record from the ID column of their rows; list2 keeps the load order and is what the
            // method returns.
            SortedList<int, LEFzuordnung> list = new SortedList<int, LEFzuordnung>();
            List<LEFzuordnung> list2 = new List<LEFzuordnung>();
            // Null or empty input returns an empty list without any database access.
            if (faIDs == null || faIDs.Count == 0)
            {
                return list2;
            }

            // Fewer than 500 IDs are read in one query; otherwise they are sent in chunks of 500,
            // which keeps the IN list of each statement bounded.
            if (faIDs.Count < 500)
            {
                LightWeightLoad(faIDs, list, list2, faGetter, nutzerEinstellungen, 0, DateTime.MinValue, DateTime.MinValue, mitArbeitsgangDaten);
            }
            else
            {
                // andereTransaktion is true while faIDList holds IDs that have not been loaded
                // yet.
                bool andereTransaktion = false;
                List<int> faIDList = new List<int>();
                for (int i = 0; i < faIDs.Count; i++)
                {
                    andereTransaktion = true;
                    faIDList.Add(faIDs[i]);
                    // With 1203 IDs this loads at i=499 and i=999, each time 500 IDs, and leaves
                    // 203 for the call after the loop.
                    if ((i + 1) % 500 == 0)
                    {
                        LightWeightLoad(faIDList, list, list2, faGetter, nutzerEinstellungen, 0, DateTime.MinValue, DateTime.MinValue, mitArbeitsgangDaten);
                        andereTransaktion = false;
                        faIDList.Clear();
                    }
                }

                // Needed only when the count is not a multiple of 500; with exactly 1000 IDs the
                // flag is false and no empty batch is sent.
                if (andereTransaktion)
                {
                    LightWeightLoad(faIDList, list, list2, faGetter, nutzerEinstellungen, 0, DateTime.MinValue, DateTime.MinValue, mitArbeitsgangDaten);
                }
            }

            // Both steps run after every batch because they look records up in list; an assignment
            // ID loaded twice, e.g. when one order ID appears in two batches, makes SortedList.Add
            // throw, so the order IDs must be distinct.
            AddEinzeltage(list, list2);
            if (mitBelegzuordnungen)
            {
                AddBelegzuordnungen(list, list2);
            }

            return list2;
        }

        /// <summary>Sortiert die Zuordnungsliste nach Fertigungsaufträgen, Monaten und in den einzelnen Monate nach Maschinen</summary>
        /// <param name="liste">Die zu sortierende Liste, die von den Zuordnungen noch verändert wird</param>
        /// <returns>Eine sortierte Liste</returns>
        public static SortedList<int, SortedList<System.DateTime, SortedList<int, LEFobjektKosten>>> SortiereNachFertigungsaufträgen(
            List<LEFzuordnung> liste)
        {
            // The nesting is order ID, then local first day of a month, then object key (machine
            // ID or negated storage ID), then the accumulated minutes or cost.
            SortedList<int, SortedList<DateTime, SortedList<int, LEFobjektKosten>>> erg =
                new SortedList<int, SortedList<DateTime, SortedList<int, LEFobjektKosten>>>();
            SortedList<DateTime, SortedList<int, LEFobjektKosten>> faKosten;
            SortedList<int, LEFobjektKosten> monatsKosten;
            LEFobjektKosten objektdauer;

            DateTime monatsBeginn, monatsEnde, endeMonat;
            // Holds every operation ID whose price has been counted in this call, across all
            // orders, months and records, so the price of a storage-assigned operation is added
            // only once.
            SortedList<int, int> fapAGs = new SortedList<int, int>();

            if (liste.Count > 0)
            {
                foreach (LEFzuordnung zuo in liste)
                {
                    if (!erg.TryGetValue(zuo.faID, out faKosten))
                    {
                        faKosten = new SortedList<DateTime, SortedList<int, LEFobjektKosten>>();
                        erg.Add(zuo.faID, faKosten);
                    }

                    // Rounds the local start down to the first of its month: a start on day 15
                    // gives AddDays(1 - 15), i.e. 14 days back.
                    monatsBeginn = zuo.startZeitUTC.ToLocalTime().Date;
                    monatsBeginn = monatsBeginn.AddDays(1 - monatsBeginn.Day);

                    // Walks month slices in UTC: endeMonat is the UTC start of the current slice
                    // and monatsEnde that of the next. The loop stops once a slice begins at or
                    // after the record's end, so a record from mid-month into the next month
                    // yields two slices, the first starting at the month's beginning rather than
                    // at the record's start.
                    for (endeMonat = monatsBeginn.ToUniversalTime(); endeMonat < zuo.endeZeitUTC; endeMonat = monatsEnde)
                    {
                        // Keys are local first-of-month values, so slices of different records for
                        // the same month share one entry.
                        if (!faKosten.TryGetValue(monatsBeginn, out monatsKosten))
                        {
                            monatsKosten = new SortedList<int, LEFobjektKosten>();
                            faKosten.Add(monatsBeginn, monatsKosten);
                        }

                        // The month key was already used above; monatsBeginn now denotes the next
                        // month, and its UTC value closes the current slice.
                        monatsBeginn = monatsBeginn.AddMonths(1);
                        monatsEnde = monatsBeginn.ToUniversalTime();
                        // Machines keep their positive ID and storage uses the negated storage ID,
                        // so machine 7 maps to 7 and storage 7 to -7 without collision; with both
                        // IDs zero the key is 0 and takes the storage branch.
                        int objektID = zuo.LefMaschineID > 0 ? zuo.LefMaschineID : -zuo.lefAblageID;

                        if (!monatsKosten.TryGetValue(objektID, out objektdauer))
                        {
                            // Noch nicht vorhanden
                            objektdauer = new LEFobjektKosten();
                            monatsKosten.Add(objektID, objektdauer);
                        }

                        // Machines accumulate net minutes of the slice; all other keys accumulate
                        // price instead of time.
                        if (objektID > 0)
                        {
                            objektdauer.DauerInMin += zuo.NettoMinutenVonBis(endeMonat, monatsEnde);
                        }
                        else
                        {
                            int merker;
                            // The price is added only the first time an operation ID appears, so
                            // it lands in the month and object of that first slice, and later
                            // slices or records of the same operation add nothing.
                            if (!fapAGs.TryGetValue(zuo.fapAgID, out merker))
                            {
                                fapAGs.Add(zuo.fapAgID, zuo.fapAgID);
                                objektdauer.Kosten += zuo.preisFL;
                            } 
                        }
                    }
                }
            }

            return erg;
        }

        /// <summary>Erzeugt eine Kopie der Zuordnung für ein Lager.</summary>
        /// <param name="lefAblageID">SQL-ID des Lagers</param>
        /// <returns>Kopierte Zuordnung</returns>
        public LEFzuordnung KopieFürLagerErzeugen(int lefAblageID)
        {
            // Copies every listed field, but clears the machine, sets the given storage and forces
            // the type to LAGER; the ID is not copied.
            LEFzuordnung erg = new LEFzuordnung(faGetter, nutzerEinstellungen)
            {
                agID = this.agID,
                anzahlMitarbeiter = this.anzahlMitarbeiter,
                artikelBezeichnung = this.artikelBezeichnung,
                artikelNummer = this.artikelNummer,
                bearbTyp = this.bearbTyp,
                belegPosID = this.belegPosID,
                bezAG = this.bezAG,
                bezeichnung = this.bezeichnung,
                bezFA = this.bezFA,
                endeZeitUTC = this.endeZeitUTC,
                fertigungsauftragTyp = this.fertigungsauftragTyp,
                fertigungsauftragStatus = this.fertigungsauftragStatus,
                faID = this.faID,
                fertigungsauftrag = this.fertigungsauftrag,
                fapAgID = this.fapAgID,
                IsEigenleistung = this.IsEigenleistung,
                kommentar = this.kommentar,
                lefAblageID = lefAblageID,
                lefMaschineID = 0,
                mengeAGsoll = this.mengeAGsoll,
                nettoMinutenAGEL = this.nettoMinutenAGEL,
                nettoMinuten = this.nettoMinuten,
                nummerAG = this.nummerAG,
                PositionAGinFA = this.PositionAGinFA,
                preisFL = this.preisFL,
                tsMaschNettoRatioFeiertag = this.tsMaschNettoRatioFeiertag,
                tsMaschNettoRatioSamstag = this.tsMaschNettoRatioSamstag,
                tsMaschNettoRatioSonntag = this.tsMaschNettoRatioSonntag,
                tsMaschNettoRatioWerktag = this.tsMaschNettoRatioWerktag,
                startZeitUTC = this.startZeitUTC,
                variantenID = this.variantenID,
                zeiterfassungAbgeschlossenFA = this.zeiterfassungAbgeschlossenFA,
                ZeiterfassungAbgeschlossenManuell = this.ZeiterfassungAbgeschlossenManuell,
                ZeiterfassungAusFA = this.ZeiterfassungAusFA,
                zuordTyp = LEFzuordnungTyp.LAGER,
                ekpManuell = this.ekpManuell,
                prodMengeVKE = this.prodMengeVKE,
                faEnde = this.faEnde,
                zeichnungsnummer = this.zeichnungsnummer
            };

            // Each receipt assignment is rebuilt as a new object, so the two records hold separate
            // lists and adding to or removing from one does not affect the other.
            foreach (var belegZuo in this.belegZuordnungen)
            {
                erg.belegZuordnungen.Add(new LEFbelegZuordnung(
                    belegZuo.FaZuordnungID,
                    belegZuo.BelegPosID, 
                    belegZuo.BelegPositionsNummer, 
                    belegZuo.BelegName, 
                    belegZuo.KundenNr, 
                    belegZuo.Kunde, 
                    belegZuo.PreisProVKE,
                    belegZuo.MengeVKE,
                    belegZuo.VariantenID,
                    belegZuo.LieferTermin));
            }

            // deleted is reset, and the colour is taken from the bgColor field through the BgColor
            // property.
            erg.deleted = false;
            erg.BgColor = this.bgColor;
            return erg;
        }

        /// <summary>Teilt die Zuordnung in zwei Zuordnungen auf (dabei wird diese als einer der beiden Teile verwendet)</summary>
        /// <param name="startZeitUTC">Beginnzeit der ersten Zuordnung</param>
        /// <param name="trennenUTC">Endzeit und Beginnzeit der beiden Zuordnungen</param>
        /// <param name="endeZeitUTC">Endzeit der zweiten Zuordnung</param>
        /// <returns>Neue Zuordnung</returns>
        public LEFzuordnung TeilenUndSpeichern(System.DateTime startZeitUTC, System.DateTime trennenUTC, System.DateTime endeZeitUTC)
        {
            // Always saves, i.e. calls Teilen with speichern set to true.
            return Teilen(startZeitUTC, trennenUTC, endeZeitUTC, true);
        }

        #region Implementation

        /// <summary>Teilt die Zuordnung in zwei Zuordnungen auf (dabei wird diese als einer der beiden Teile verwendet)</summary>
        /// <param name="startZeitUTC">Beginnzeit der ersten Zuordnung</param>
        /// <param name="trennenUTC">Endzeit und Beginnzeit der beiden Zuordnungen</param>
        /// <param name="endeZeitUTC">Endzeit der zweiten Zuordnung</param>
        /// <param name="speichern">Soll der neue Datensatz gespeichert werden?</param>
        /// <returns>Geteilter Datensatz</returns>
        private LEFzuordnung Teilen(
            DateTime startZeitUTC,
            DateTime trennenUTC,
            DateTime endeZeitUTC,
            bool speichern)
        {
            // If the split point is not strictly between start and end, nothing is split. When
            // start is before end the record only takes the new span and is saved; otherwise it
            // stays unchanged. Both cases return null, e.g. start 8:00, split 8:00, end 10:00
            // gives one record 8:00–10:00.
            if (startZeitUTC >= trennenUTC || endeZeitUTC <= trennenUTC)
            {
                if (startZeitUTC < endeZeitUTC)
                {
                    this.SetStartZeitUTC(startZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
                    this.SetEndeZeitUTC(endeZeitUTC, LEFzeitberechnung.ÄNDERE_ZEITSPANNE);
                    this.Save(true, false);
                }

                return null;
            }

            // The record first takes the whole new span through the setters, before dauer is
            // computed and the fields are cut at the split point.
            this.SetStartZeitUTC(startZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
            this.SetEndeZeitUTC(endeZeitUTC, LEFzeitberechnung.ÄNDERE_ZEITSPANNE);

            LEFzuordnung erg = new LEFzuordnung(faGetter, nutzerEinstellungen);
            // Net minutes from the split to the end, computed with this record's ratios, move to
            // the new part: 600 total minutes with 240 after the split leave 360 here and give 240
            // to the new record.
            int dauer = this.NettoMinutenVonBis(trennenUTC, endeZeitUTC);

            erg.agID = this.agID;
            erg.anzahlMitarbeiter = this.anzahlMitarbeiter;
            erg.artikelBezeichnung = this.artikelBezeichnung;
            erg.artikelNummer = this.artikelNummer;
            erg.bearbTyp = this.bearbTyp;
            erg.belegPosID = this.belegPosID;
            erg.bezAG = this.bezAG;
            erg.bezeichnung = this.bezeichnung;
            erg.bezFA = this.bezFA;
            erg.endeZeitUTC = endeZeitUTC;
            // Direct field writes bypass the setters; this record ends at the split, the new part
            // ends at the old end.
            this.endeZeitUTC = trennenUTC;
            erg.fertigungsauftragTyp = this.fertigungsauftragTyp;
            erg.fertigungsauftragStatus = this.fertigungsauftragStatus;
            erg.faID = this.faID;
            erg.fertigungsauftrag = this.fertigungsauftrag;
            erg.fapAgID = this.fapAgID;
            erg.IsEigenleistung = this.IsEigenleistung;
            erg.kommentar = this.kommentar;
            erg.lefAblageID = this.lefAblageID;
            erg.lefMaschineID = this.lefMaschineID;
            erg.mengeAGsoll = this.mengeAGsoll;
            erg.nettoMinutenAGEL = this.nettoMinutenAGEL;
            erg.nettoMinuten = dauer;
            this.nettoMinuten -= dauer;
            erg.nummerAG = this.nummerAG;
            erg.PositionAGinFA = this.PositionAGinFA;
            erg.preisFL = this.preisFL;
            erg.tsMaschNettoRatioFeiertag = this.tsMaschNettoRatioFeiertag;
            erg.tsMaschNettoRatioSamstag = this.tsMaschNettoRatioSamstag;
            erg.tsMaschNettoRatioSonntag = this.tsMaschNettoRatioSonntag;
            erg.tsMaschNettoRatioWerktag = this.tsMaschNettoRatioWerktag;
            erg.startZeitUTC = trennenUTC;
            // Reassigns the requested start, so this part runs from startZeitUTC to trennenUTC.
            this.startZeitUTC = startZeitUTC;
            erg.variantenID = this.variantenID;
            erg.zeiterfassungAbgeschlossenFA = this.zeiterfassungAbgeschlossenFA;
            erg.ZeiterfassungAbgeschlossenManuell = this.ZeiterfassungAbgeschlossenManuell;
            erg.ZeiterfassungAusFA = this.ZeiterfassungAusFA;
            erg.zuordTyp = this.zuordTyp;
            erg.ekpManuell = this.ekpManuell;
            erg.prodMengeVKE = this.prodMengeVKE;
            erg.faEnde = this.faEnde;
            erg.zeichnungsnummer = this.zeichnungsnummer;

            foreach (var belegZuo in this.belegZuordnungen)
            {
                erg.belegZuordnungen.Add(new LEFbelegZuordnung(
                    belegZuo.FaZuordnungID, 
                    belegZuo.BelegPosID,
                    belegZuo.BelegPositionsNummer,
                    belegZuo.BelegName, 
                    belegZuo.KundenNr, 
                    belegZuo.Kunde, 
                    belegZuo.PreisProVKE,
                    belegZuo.MengeVKE,
                    belegZuo.VariantenID,
                    belegZuo.LieferTermin));
            }

            erg.deleted = false;
            erg.BgColor = this.bgColor;
            // The new part is saved once before the day entries are attached and again at the end
            // with a different second argument.
            if (speichern)
            {
                erg.Save(false, false);
            }

            // Day entries of this record that overlap the new part are copied to it as new
            // objects; this record keeps all of its own entries.
            foreach (var einz in this.einzeltage)
            {
                if (einz.Überschneidet(erg))
                {
                    erg.einzeltage.Add(new LEFzuordnungTag(einz, erg));
                }
            }

            // Re-applies this record's end and the new part's start (the split point) through the
            // setters with ÄNDERE_ZEITSPANNE, after the direct field writes above.
            this.SetEndeZeitUTC(this.endeZeitUTC, LEFzeitberechnung.ÄNDERE_ZEITSPANNE);
            erg.SetStartZeitUTC(this.endeZeitUTC, LEFzeitberechnung.ÄNDERE_ZEITSPANNE);

            if (speichern)
            {
                this.Save(true, false);
                erg.Save(true, true);
            }

            return erg;
        }

        /// <summary>Lädt die Zuordnungen der übergebenen Fertigungsaufträge ohne
        /// zeitraubende Ladung aller Arbeitsgangdaten</summary>
        /// <param name="faIDs">Liste der Fertigungsaufträge, die zu laden sind</param>
        /// <param name="liste">Wenn gesetzt, werden die Daten hier in die sortierte Liste geladen statt in die Rückgabeliste (zusätzlich auch in diese)</param>
        /// <param name="list2">Listenobjekt für die auszulesenden Zuordnungen</param>
        /// <param name="faGetter">Objekt, das aus SQL-ID und F/LK die FertigungsauftragBasis erzeugt</param>
        /// <param name="nutzerEinstellungen">Einstellungen des Nutzers</param>
        /// <param name="lefMaschineID">Nur Zuordnungen für diese Maschine laden</param>
        /// <param name="vonLokal">Frühestes zu ladendes Datum</param>
        /// <param name="bisLokal">Spätestes zu ladendes Datum</param>
        /// <param name="arbeitsgangDaten">Sollen Arbeitsgang-ID und -Bezeichnung geladen werden?</param>
        private static void LightWeightLoad(
            IList<int> faIDs,
            SortedList<int, LEFzuordnung> liste,
            List<LEFzuordnung> list2,
            IFertigungsauftragGetter faGetter,
            LeitstandEFNutzereinstellungen nutzerEinstellungen,
            int lefMaschineID,
            DateTime vonLokal,
            DateTime bisLokal, bool arbeitsgangDaten)
        {
            // DateTime.MinValue and 0 mean "no filter". Each condition starts with AND because
            // kriterium is appended directly to the ON clause of the join with
            // fertigungsauftragsposition. The two date bounds select records that overlap the
            // range: ending at or after von and starting at or before bis.
            var kriterium = (vonLokal != DateTime.MinValue ? "AND lefz.dateEndeUTC>= '" + WindowsControlLibrary.DbTools.DateTimeToDBValue(vonLokal.ToUniversalTime()) + "' " : "");
            if (bisLokal != DateTime.MinValue)
            {
                kriterium += "AND lefz.dateStartUTC<= '" + WindowsControlLibrary.DbTools.DateTimeToDBValue(bisLokal.ToUniversalTime()) + "' ";
            }

            if (lefMaschineID != 0)
            {
                kriterium += "AND lefz.lefMaschineID=" + lefMaschineID + " ";
            }

            // With no IDs and no condition, nothing would restrict the query, so the method
            // returns without reading anything.
            if (faIDs.Count == 0 && kriterium == "")
            {
                return;
            }

            string join = "";
            string sel = "";
            // Maps the operation to the master operation with the same number and kopienummer 0,
            // whose ID becomes agID. These are inner joins, so rows without a matching operation
            // drop out when arbeitsgangDaten is set.
            if (arbeitsgangDaten)
            {
                sel = ", agStamm.arbeitsgangid AS stammagid, ag.abezeichnung AS agbez ";
                join =
                    "JOIN arbeitsgang ag ON ag.arbeitsgangid=lefz.arbeitsgangid JOIN arbeitsgang agStamm ON ag.aarbeitsgangnummer=agStamm.aarbeitsgangnummer AND agStamm.kopienummer=0 ";
            }

            // Keeps only rows whose order position has no deletion ID and that lie on a machine or
            // on storage of type PRODUKTIONSMITTEL.
            string sql = "SELECT DISTINCT lefz.*, fap.fpsollmenge AS fapsoll,fap.fpsollmengewe AS fapsollwe "
                + sel + ",fap.fpistmenge AS fapist, fap.fpistmengewe AS fapistwe, fap.fpmehrarbeit AS fapmehr, fap.fpmehrarbeitwe AS fapmehrwe"
                + " FROM lefzuordnung lefz JOIN fertigungsauftragsposition fap ON fap.positionid = lefz.fapagid " + kriterium
                + "LEFT JOIN lefablage lefa ON lefa.lefAblageID=lefz.lefAblageID " + join
                + "WHERE fap.fapgeloeschtid IS NULL AND (lefz.lefMaschineID IS NOT NULL OR lefa.eTyp="
                + (int)LEFablageTyp.PRODUKTIONSMITTEL + ")";

            if (faIDs.Count > 0)
            {
                // The first ID is written without a comma and each further one with a leading
                // comma, giving e.g. "IN (3,8,15)".
                sql += " AND lefz.faid IN (" + faIDs[0];
                for (int i = 1; i < faIDs.Count; i++)
                {
                    sql += "," + faIDs[i];
                }

                sql += ")";
            }

            // Rows arrive per order by start time, and list2 keeps this order within each batch.
            sql += " ORDER BY lefz.faid, lefz.dateStartUTC";

            using (var ds = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (ds.Read())
                {
                    LEFzuordnung newRec = new LEFzuordnung(faGetter, nutzerEinstellungen);

                    var beendetAutomatisch = false;

                    // Prüfung darauf, ob vollständig erfasst wurde
                    if (!ds.IsDBNull("fapsollwe") && !ds.IsDBNull("fapistwe") && !ds.IsDBNull("fapmehrwe"))
                    {
                        try
                        {
                            // What remains is target minus extra work minus actual quantity; zero
                            // or less marks the order position as fully recorded. For example,
                            // target 100, extra 0 and actual 100 give 0, so the flag is true. Any
                            // exception in this computation leaves the flag false.
                            WindowsControlLibrary.WertEinheit erfasst = WE.GetWertEinheit(ds, "fapsoll") -
                                                                        WE.GetWertEinheit(ds, "fapmehr") -
                                                                        WE.GetWertEinheit(ds, "fapist");
                            beendetAutomatisch = erfasst.Wert <= 0;
                        }
                        catch
                        {
                        }
                    }

                    if (arbeitsgangDaten)
                    {
                        newRec.agID = ds.GetInt32("stammagid");
                        newRec.bezAG = ds.GetNullsafeString("agbez");
                    }

                    newRec.anzahlMitarbeiter = ds.GetInt32("anzahlMitarbeiter");
                    newRec.bearbTyp = (Bearbeitungstyp)ds.GetInt16("bBearbTyp");
                    newRec.bezeichnung = ds.GetString("aBezeichnung");
                    newRec.endeZeitUTC = ds.GetDateTime("dateEndeUTC");
                    // The order type is set to PRODUKTIONSFA for every row, whatever the database
                    // holds.
                    newRec.fertigungsauftragTyp = FertigungsauftragTyp.PRODUKTIONSFA;
                    newRec.faID = ds.GetNullsafeInt("faID");
                    newRec.fapAgID = ds.GetNullsafeInt("fapagID");
                    newRec.id = ds.GetInt32("lefzuordnungID");
                    newRec.IsEigenleistung = ds.GetInt16("bEigenleistung") == 1;
                    newRec.kommentar = ds.GetString("akommentar");
                    newRec.lefAblageID = ds.GetNullsafeInt("lefAblageID");
                    newRec.lefMaschineID = ds.GetNullsafeInt("lefMaschineID");
                    newRec.nettoMinutenAGEL = ds.GetInt32("dauerNettoAGorig");
                    // A zero or negative stored duration becomes 1 minute, and larger values are
                    // capped at 1052640.
                    newRec.nettoMinuten = Math.Max(1, Math.Min(1052640, ds.GetInt32("dauerNettoVorab")));
                    newRec.PositionAGinFA = ds.GetString("apositionAGinFA");
                    newRec.preisFL = ds.GetDecimal("fpPreis");
                    // Ratios are stored as integers in millionths, so 500000 gives 0.5. Each is
                    // clamped to [0, 1], and the weekday ratio to at least 0.01.
                    newRec.tsMaschNettoRatioFeiertag = Math.Max(0, Math.Min(1, (ds.GetInt32("tsMaschNettoRatioFeiertag")) * 0.000001));
                    newRec.tsMaschNettoRatioSamstag = Math.Max(0, Math.Min(1, (ds.GetInt32("tsMaschNettoRatioSamstag")) * 0.000001));
                    newRec.tsMaschNettoRatioSonntag = Math.Max(0, Math.Min(1, (ds.GetInt32("tsMaschNettoRatioSonntag")) * 0.000001));
                    newRec.tsMaschNettoRatioWerktag = Math.Max(0.01, Math.Min(1, (ds.GetInt32("tsMaschNettoRatioWerktag")) * 0.000001));
                    newRec.startZeitUTC = ds.GetDateTime("dateStartUTC");
                    newRec.variantenID = ds.GetInt32("variantenid");
                    newRec.zeiterfassungAbgeschlossenFA = beendetAutomatisch;
                    // JA and AUTOMATISCH_JA set the manual flag, while AUT and AUTOMATISCH_JA set
                    // ZeiterfassungAusFA, so AUTOMATISCH_JA sets both.
                    var beendetManuell = (LEFabgeschlossen)ds.GetInt16("eZeiterfassungAbgesschossen");
                    newRec.ZeiterfassungAbgeschlossenManuell = (beendetManuell == LEFabgeschlossen.JA
                                                                || beendetManuell == LEFabgeschlossen.AUTOMATISCH_JA);
                    newRec.ZeiterfassungAusFA = beendetManuell == LEFabgeschlossen.AUT || beendetManuell == LEFabgeschlossen.AUTOMATISCH_JA;
                    newRec.zuordTyp = (LEFzuordnungTyp)ds.GetInt16("etyp");
                    // A positive machine ID overrides the stored type with MASCHINE.
                    if (newRec.lefMaschineID > 0)
                    {
                        newRec.zuordTyp = LEFzuordnungTyp.MASCHINE;
                    }
                    // Clamping runs in this order: the start into [MINDATE, MAXDATE minus net
                    // minutes], then the end into [MINDATE plus net minutes, MAXDATE], then the
                    // end to at least start plus net minutes.
                    if (newRec.startZeitUTC < LeitstandEF.MINDATE)
                    {
                        newRec.startZeitUTC = LeitstandEF.MINDATE;
                    }

                    if (newRec.startZeitUTC > LeitstandEF.MAXDATE.AddMinutes(-newRec.nettoMinuten))
                    {
                        newRec.startZeitUTC = LeitstandEF.MAXDATE.AddMinutes(-newRec.nettoMinuten);
                    }

                    if (newRec.endeZeitUTC < LeitstandEF.MINDATE.AddMinutes(newRec.nettoMinuten))
                    {
                        newRec.endeZeitUTC = LeitstandEF.MINDATE.AddMinutes(newRec.nettoMinuten);
                    }

                    if (newRec.endeZeitUTC > LeitstandEF.MAXDATE)
                    {
                        newRec.endeZeitUTC = LeitstandEF.MAXDATE;
                    }

                    // Makes the span hold at least the net minutes: start 8:00, 120 net minutes
                    // and end 9:00 give the end 10:00.
                    if (newRec.endeZeitUTC < newRec.startZeitUTC.AddMinutes(newRec.nettoMinuten))
                    {
                        newRec.endeZeitUTC = newRec.startZeitUTC.AddMinutes(newRec.nettoMinuten);
                    }

                    // With liste null only list2 is filled; with a list, a repeated assignment ID
                    // makes Add throw.
                    if (liste != null)
                    {
                        liste.Add(newRec.id, newRec);
                    }

                    list2.Add(newRec);
                }
            }
        }

        /// <summary>Ergänzt die Zuordnungen um die einzelnen Tage</summary>
        /// <param name="list">SQL-IDs als Index und Zuordnung dazu</param>
        /// <param name="list2">Liste aller Zuordnungen, die vorkommen</param>
        private static void AddEinzeltage(SortedList<int, LEFzuordnung> list, List<LEFzuordnung> list2)
        {
            // Keys are sent in chunks of 500, and a query runs at every 500th key and at the last
            // one; 1203 keys give queries at i=499, 999 and 1202.
            if (list.Count > 0)
            {
                LEFzuordnung lz = null;
                var sql = "SELECT * FROM lefzuordnungtag WHERE LEFzuordnungID IN(";
                var sel = "";
                for (int i = 0; i < list.Keys.Count; i++)
                {
                    sel += "," + list.Keys[i];
                    if ((i + 1) % 500 == 0 || list.Keys.Count - 1 == i)
                    {
                        // Substring(1) drops the leading comma of the collected IDs; rows come in
                        // date order, so each record's day entries are added by date.
                        using (var ds = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql + sel.Substring(1) + ") ORDER BY dateDatum"))
                        {
                            while (ds.Read())
                            {
                                // Every ID in the query comes from list, so the indexer finds the
                                // record for each row.
                                lz = list[ds.GetInt32("LEFzuordnungID")];
                                lz.einzeltage.Add(new LEFzuordnungTag(
                                    ds.GetInt32("LEFzuordnungTagID"),
                                    lz,
                                    ds.GetDateTime("dateDatum"),
                                    ds.GetInt32("nettoMinutenProTag"),
                                    ds.GetInt16("bWarnungAnzeigen") == 1));
                            }
                        }

                        // Clears the collected IDs so the next chunk starts empty.
                        sel = "";
                    }
                }
            }
        }

        /// <summary>Ermittelt die Belegdaten für die Zuordnungen</summary>
        /// <param name="list">SQL-IDs als Index und Zuordnung dazu</param>
        /// <param name="list2">Liste aller Zuordnungen, die vorkommen</param>
        private static void AddBelegzuordnungen(
            SortedList<int, LEFzuordnung> list,
            List<LEFzuordnung> list2)
        {
            // Batches the assignment IDs in chunks of 500, like AddEinzeltage.
            if (list.Count > 0)
            {
                // Links each assignment through its order's receipt assignments to receipt
                // positions whose article equals the assignment's variant, so one assignment can
                // receive several receipt rows.
                var sql =
                    "SELECT lefz.lefzuordnungid, b.alieferantenbez, b.kundennummer, b.belegnummer, b.belegtyp, "
                    + "       p.fpGesamtpreis, p.fpmenge, ba.fpFaktorVKzuPPS,b.fpkurs, "
                    + "            b.ebruttonetto,s.fpsteuersatz, p.bestellungartikelpositionenid, p.artikelid, fz.zuordnungid, "
                    + "            fz.fpmenge AS zuomenge, p.dateLieferfrist, p.dateFaellig2, p.abelegpositionsnummer "
                    + "FROM lefzuordnung lefz  "
                    + "JOIN feauftragbelegzuordnung fz ON fz.feauftragid=lefz.faid  "
                    + "JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.artikelid=lefz.variantenid  "
                    + "JOIN einkaufbeleg b ON p.bestellungid=b.belegid  "
                    + "JOIN varianten v on v.variantenid = lefz.variantenid "
                    + "JOIN basisartikel ba on v.basisartikelid = ba.basisartikelid "
                    + "LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid  " + "WHERE lefz.lefzuordnungid IN (";
                string sql1 = "";
                for (int i = 0; i < list.Keys.Count; i++)
                {
                    sql1 += "," + list.Keys[i];
                    if ((i + 1) % 500 == 0 || list.Keys.Count - 1 == i)
                    {
                        using (var ds = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
                            sql + sql1.Substring(1) + ") ORDER BY p.dateLieferfrist"))
                        {
                            while (ds.Read())
                            {
                                LEFzuordnung lefz;
                                // Rows whose ID is not in list are skipped.
                                if (list.TryGetValue(ds.GetInt32("lefzuordnungid"), out lefz))
                                {
                                    // Unit price is the total divided by the quantity when it is
                                    // positive, then by a non-zero exchange rate, then by the tax
                                    // factor when ebruttonetto is 0. For example, 238 for quantity
                                    // 2 gives 119, rate 1 keeps 119, and 19 % tax gives 119 / 1.19
                                    // = 100.
                                    decimal ekp = ds.GetDecimal("fpGesamtpreis");
                                    if (ds.GetDecimal("fpMenge") > 0)
                                    {
                                        ekp /= ds.GetDecimal("fpMenge");
                                    }

                                    decimal kurs = ds.GetNullsafeDecimal("fpkurs");
                                    if (kurs != 0)
                                    {
                                        ekp /= kurs;
                                    }

                                    if (!ds.IsDBNull("ebruttonetto") && ds.GetInt16("ebruttonetto") == 0)
                                    {
                                        // A missing tax rate gives factor 1; the factor is zero
                                        // only for a rate of -100.
                                        decimal faktor = 0.01m * ds.GetNullsafeDecimal("fpsteuersatz") + 1;
                                        if (faktor != 0)
                                        {
                                            ekp /= faktor;
                                        }
                                    }

                                    // A positive factor converts the assigned quantity, e.g. 12
                                    // with factor 12 gives 1; otherwise the quantity is kept.
                                    decimal menge = ds.GetDecimal("zuomenge");
                                    if (ds.GetDecimal("fpFaktorVKzuPPS") > 0)
                                    {
                                        menge /= ds.GetDecimal("fpFaktorVKzuPPS");
                                    }

                                    // For ordered receipts the second due date replaces the
                                    // delivery date, and a missing one gives MinValue with type
                                    // Bestellung_unklar. Two other receipt types are remapped, and
                                    // all others keep the plain cast of belegtyp.
                                    DateTime lt = ds.GetDateTime("dateLieferfrist");
                                    var bt = (Einkaufbelegtyp)ds.GetInt32("belegtyp");
                                    if (ds.GetInt32("belegtyp") == (int)Belegart.Bestellungbestellt)
                                    {
                                        if (ds.IsDBNull("dateFaellig2"))
                                        {
                                            lt = DateTime.MinValue;
                                            bt = Einkaufbelegtyp.Bestellung_unklar;
                                        }
                                        else
                                        {
                                            lt = ds.GetDateTime("dateFaellig2");
                                            bt = Einkaufbelegtyp.Bestellung_bestätigt;
                                        }
                                    }
                                    else if (ds.GetInt32("belegtyp") == (int)Belegart.Bestellungabvorläufig)
                                    {
                                        bt = Einkaufbelegtyp.Angebot;
                                    }
                                    else if (ds.GetInt32("belegtyp") == (int)Belegart.Bestellungrücklieferung)
                                    {
                                        bt = Einkaufbelegtyp.Rücklieferung;
                                    }

                                    // The receipt name is the type's short code followed by the
                                    // receipt number.
                                    var bz = new LEFbelegZuordnung(
                                        ds.GetInt32("zuordnungid"),
                                        ds.GetInt32("bestellungartikelpositionenid"), ds.GetString("abelegpositionsnummer"),
                                        bt.BelegTypKurzzeichen() + ds.GetInt64("belegnummer"),
                                        ds.GetString("kundennummer"), ds.GetString("alieferantenbez"),
                                        ekp, menge, ds.GetInt32("artikelid"), lt);
                                    lefz.belegZuordnungen.Add(bz);
                                }
                            }
                        }

                        // Clears the collected IDs for the next chunk.
                        sql1 = "";
                    }
                }
            }
        }

        #endregion
    }
}
