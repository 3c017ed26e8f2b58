/*
 * Models staffing over a display period as a list of consecutive intervals, each carrying a worker
 * count. BerechneVerfügbarkeit builds the available-worker profile in stages.
 * UnterbrechungenErmitteln turns each worker's shift model, holidays and absences into unavailable
 * periods in a ZeitraumCollection. A sweep over their UTC boundaries turns those periods into
 * count changes, ÜberschreibeBereich lays temporary models over parts of the result, and
 * Komprimiere merges neighbours with equal counts. GetIstWerte builds a second profile from
 * planned assignments, and ÜberschreitungenTage walks a model profile and a plan profile together
 * to collect the days on which the plan needs more workers than are available.
 */
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;
using PPS.Planung.Technologien.Zeitplanung;
using System;
using System.Collections;
using System.Collections.Generic;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// Liste enthält die Zeiträume der Gruppenzuordnung
    /// </summary>
    public class ArbeitskraftVerfügbarkeitHelper : List<ArbeitskraftVerfügbarkeit>
    {
        /// <summary>
        /// Highest Anzahl among the intervals, set by BerechneVerfügbarkeit and GetIstWerte;
        /// ÜberschreitungenTage treats a plan with zero here as having no overload.
        /// </summary>
        public Int32 MaxArbeitskräfte;

        /// <summary>
        /// Finde die Position des Elements, welches local liegt.
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public Int32 FindIndexLokalzeit(DateTime time)
        {
            //Intervallschachtelung
            Int32 unten = 0;
            // Binary search over intervals that must be sorted by von and must not overlap. An
            // interval matches when von <= time < bis, so the end of the last interval is not
            // found and yields -1.
            Int32 oben = this.Count - 1;
            Int32 mitte = 0;
            //Prüfe, ob der Wert im Bereich dieser Liste ist.
            if (this.Count == 0 || this[0].von > time || this[this.Count - 1].bis < time)
            {
                return -1;
            }

            //prüfe ober Element
            if ((this[oben].von <= time) && (this[oben].bis > time))
                return oben;

            // The midpoint is floored, so while unten < oben it never reaches oben; that is why
            // the top element is tested on its own above. The loop stops once the midpoint no
            // longer moves. Example with four hourly intervals starting at 0, 1, 2 and 3 and time
            // 1.5: the top test fails, the first midpoint is 1, its interval [1,2) holds the time
            // and the loop breaks with 1.
            while (mitte != ((unten + oben) >> 1))
            {
                mitte = (unten + oben) >> 1;

                if (this[mitte].von > time)
                {
                    // The bound is set to mitte itself, not mitte±1, which is what lets the
                    // midpoint stop changing and end the loop.
                    oben = mitte;
                }
                else if (this[mitte].bis <= time)
                {
                    unten = mitte;
                }
                else
                {
                    break;   //Halbierungswert ist der Wert welchen wir suchen
                }
            }
            //Der gesuchte Wert liegt im Element [mitte], wenn nicht ist er nicht vorhanden
            if (mitte >= 0 && mitte < this.Count)
            {
                // Reached both after a break and after the search stalls; this last test makes the
                // stalled case return -1 when time falls in no interval, for example in a gap.
                if (this[mitte].von <= time && this[mitte].bis > time)
                {
                    return mitte;
                }
            }
            return -1;
        }

        /// <summary>
        /// Finde die Position des Elements, in welchem die UTC-Zeit liegt.
        /// </summary>
        /// <param name="utc"></param>
        /// <returns></returns>
        public Int32 FindIndexUTC(DateTime utc)
        {
            //Intervallschachtelung
            Int32 unten = 0;
            // Same search as FindIndexLokalzeit, but every von and bis is converted to UTC before
            // comparing, so utc must already be a UTC instant; ÜberschreibeBereich uses this form.
            Int32 oben = this.Count - 1;
            Int32 mitte = 0;
            //Prüfe, ob der Wert im Bereich dieser Liste ist.
            if (this.Count == 0
                || this[0].von.ToUniversalTime() > utc
                || this[this.Count - 1].bis.ToUniversalTime() < utc)
            {
                return -1;
            }

            //prüfe ober Element
            if ((this[oben].von.ToUniversalTime() <= utc)
                && (this[oben].bis.ToUniversalTime() > utc))
                return oben;

            while (mitte != ((unten + oben) >> 1))
            {
                mitte = (unten + oben) >> 1;

                if (this[mitte].von.ToUniversalTime() > utc)
                {
                    oben = mitte;
                }
                else if (this[mitte].bis.ToUniversalTime() <= utc)
                {
                    unten = mitte;
                }
                else
                {
                    break;   //Halbierungswert ist der Wert welchen wir suchen
                }
            }
            //Der gesuchte Wert liegt im Element [mitte], wenn nicht ist er nicht vorhanden
            if (mitte >= 0 && mitte < this.Count)
            {
                if (this[mitte].von.ToUniversalTime() <= utc
                    && this[mitte].bis.ToUniversalTime() > utc)
                {
                    return mitte;
                }
            }
            return -1;
        }

        /// <summary>
        /// Verfügbarkeit der Arbeitskräfte für die angegebenen Ressourcen
        /// </summary>
        /// <param name="AnzeigeStart"></param>
        /// <param name="AnzeigeEnde"></param>
        /// <param name="alArbeiter"></param>
        public void BerechneVerfügbarkeit(DateTime AnzeigeStart, DateTime AnzeigeEnde, List<LightweightArbeitskraft> alArbeiter)
        {
            // The list is rebuilt from scratch on each call, and MaxArbeitskräfte is recomputed
            // near the end.
            this.Clear();
            MaxArbeitskräfte = 0;

            // Starting count: every worker counts as available outside their unavailable periods.
            // Workers whose interruptions cannot be computed are taken off below.
            Int32 anzArbeiter = alArbeiter.Count;

            // These static cache switches are on for the whole computation, including every
            // per-worker call, and are switched off again before the final merge.
            Zeitmodell.CacheDataFromDB_EinsatzplanungCollection = true;
            Betriebskalender.Betriebskalender.Betriebskalendar.CacheDataFromDB_GetBetriebskalender = true;
            ArrayList alPersIDSchichtmodell = new ArrayList();
            Hashtable htSchichtmodelle = new Hashtable();
            // htSchichtmodelle maps a worker ID to its shift builder; htSchichten is handed to
            // every UnterbrechungenErmitteln call as a shared shift cache.
            Hashtable htSchichten = new Hashtable();

            //Feiertage des Planungszeitraums ermitteln
            ArrayList feiertage = Betriebskalender.Betriebskalender.Betriebskalendar.FeiertageList(AnzeigeStart.AddDays(-1), AnzeigeEnde.AddDays(1), Benutzerverwaltung.User.Current.Mandant.DefaultBundID);

            // Without shift models the list stays empty and falls to the single zero-count
            // interval below, so only temporary models can give a count. Holidays above are
            // fetched one day wider on each side, matching the widened range passed to
            // UnterbrechungenErmitteln.
            if (LeitstandEFGlobaleEinstellungen.GetGlobaleEinstellungen().SchichtmodelleLaden)
            {
                foreach (LightweightArbeitskraft ak in alArbeiter)
                {
                    alPersIDSchichtmodell.Add(ak.PersonalID);

                    // A worker ID seen twice keeps the first builder; both entries still get their
                    // own interruptions and both count in anzArbeiter.
                    if (!htSchichtmodelle.ContainsKey(ak.ID))
                    {
                        ArrayList list = new ArrayList();
                        list.Add(ak);
                        SchichtKapazitätBuilder skb = new SchichtKapazitätBuilder(list);
                        htSchichtmodelle.Add(ak.ID, skb);
                    }
                }

                Hashtable alAbwesenheiten = PPS.Ressourcen.Arbeitskraft.AbwesenheitOhneFehlzeitenSortiert_AusDB(alPersIDSchichtmodell, AnzeigeStart, AnzeigeEnde.AddDays(1));
                // UnterbrechungenErmitteln moves a forward-only index through the holidays, so
                // they are sorted once before the per-worker loop.
                feiertage.Sort(new DateTimeComparer(false));

                //Regelarbeitszeit für jeden Ausgewählten Arbeiter mit entsprechender Schicht zu Gruppe zusammenfügen
                SortedList<DateTime, int> saldenImUtc = new SortedList<DateTime, int>(1000);

                ArrayList all = new ArrayList();
                foreach (LightweightArbeitskraft ak in alArbeiter)
                {
                    try
                    {
                        // Unavailable periods are computed one day beyond each end of the display
                        // range, in UTC and rounded to five minutes by ZeitraumCollection.Add.
                        ZeitraumCollection b = UnterbrechungenErmitteln(AnzeigeStart.AddDays(-1), AnzeigeEnde.AddDays(1), feiertage,
                                     (ArrayList)alAbwesenheiten[ak.PersonalID], (SchichtKapazitätBuilder)htSchichtmodelle[ak.ID], htSchichten);
                        all.Add(b);
                    }
                    catch
                    {
                        // An exception for one worker takes that worker out of the starting count,
                        // so the profile treats them as never available instead of aborting the
                        // whole computation.
                        anzArbeiter--;
                    }
                }
                int saldo;

                // Each unavailable period adds -1 at its start and +1 at its end, keyed by UTC
                // instant. A key whose net change would become zero is removed, so an end and a
                // new start at the same instant leave no boundary. Example with two workers: A
                // unavailable 00:00-08:00 and 16:00-24:00, B 00:00-06:00 gives 00:00 -2, 06:00 +1,
                // 08:00 +1, 16:00 -1, 24:00 +1.
                foreach (ZeitraumCollection zc in all)
                {
                    saldo = 0;
                    foreach (Zeitraum zr in zc)
                    {
                        if (saldenImUtc.ContainsKey(zr.von))
                        {
                            saldo = saldenImUtc[zr.von];
                            if (saldo == 1)
                                saldenImUtc.Remove(zr.von);
                            else
                                saldenImUtc[zr.von] = saldo - 1;
                        }
                        else
                            saldenImUtc.Add(zr.von, -1);
                        if (saldenImUtc.ContainsKey(zr.bis))
                        {
                            saldo = saldenImUtc[zr.bis];
                            if (saldo == -1)
                                saldenImUtc.Remove(zr.bis);
                            else
                                saldenImUtc[zr.bis] = saldo + 1;
                        }
                        else
                            saldenImUtc.Add(zr.bis, +1);
                    }
                }

                // The first interval starts at the display start with every counted worker
                // available. Each key, in ascending order, closes the open interval and opens the
                // next with the count plus that key's change. Continuing the example with a start
                // of 00:00: [00:00,00:00) 2, [00:00,06:00) 0, [06:00,08:00) 1, [08:00,16:00) 2,
                // [16:00,24:00) 1, then 2 up to the display end.
                ArbeitskraftVerfügbarkeit ak1 = new ArbeitskraftVerfügbarkeit();
                ak1.von = AnzeigeStart.ToUniversalTime();
                ak1.Anzahl = anzArbeiter;
                this.Add(ak1);

                Int32 anzahl;
                TimeSpan ts;
                foreach (var x in saldenImUtc)
                {
                    // The open interval's von is still UTC here: the duration is taken in UTC
                    // first, and only then are von and bis converted to local time.
                    ts = x.Key - ak1.von;
                    ak1.von = ak1.von.ToLocalTime();
                    ak1.dauerInMin = (int)ts.TotalMinutes;
                    ak1.bis = x.Key.ToLocalTime();

                    anzahl = ak1.Anzahl + x.Value;

                    ak1 = new ArbeitskraftVerfügbarkeit();
                    ak1.von = x.Key;
                    ak1.Anzahl = anzahl;
                    this.Add(ak1);
                }
                // The last open interval is closed at the display end.
                ts = AnzeigeEnde.ToUniversalTime() - ak1.von;
                ak1.von = ak1.von.ToLocalTime();
                ak1.dauerInMin = (int)ts.TotalMinutes;
                ak1.bis = AnzeigeEnde;

                // Keys at or before the display start make the first interval zero or negative in
                // length, as the zero-length one in the example; only that first interval is
                // dropped here.
                if (this.Count > 0 && this[0].dauerInMin <= 0)  //Temp.Modell erste Periode stimmt nicht immer
                    this.RemoveAt(0);

                // Keys at or after the display end leave intervals starting there; they are
                // trimmed from the tail, then a final zero-length interval is dropped as well.
                while (this.Count > 0 && this[this.Count - 1].von >= AnzeigeEnde)
                    this.RemoveAt(this.Count - 1);

                if (this.Count > 0 && this[this.Count - 1].dauerInMin <= 0)
                    this.RemoveAt(this.Count - 1);
            }

            // Reached when shift models are off or every interval was trimmed. One zero-count
            // interval then spans the whole range, which also gives ÜberschreibeBereich the
            // non-empty list it reads from.
            if (this.Count == 0)
            {
                var t1 = new ArbeitskraftVerfügbarkeit();
                t1.dauerInMin = (int)(AnzeigeEnde.ToUniversalTime() - AnzeigeStart.ToUniversalTime()).TotalMinutes;
                t1.von = AnzeigeStart;
                t1.bis = AnzeigeEnde;
                t1.Anzahl = 0;
                this.Add(t1);
            }


            //Temporäre Modelle überlagern
            var zms = LeitstandEinzelfertigung.Datenklassen.LEFzeitmodell.LadeEinträge(AnzeigeStart, AnzeigeEnde, feiertage);
            // Each temporary model replaces the counts over its own span, so a later entry
            // overrides an earlier one where they overlap.
            foreach (var z in zms)
            {
                ÜberschreibeBereich(z);
            }

            // The maximum is taken before merging; merging joins only equal counts, so it stays
            // the same.
            foreach (var a in this)
            {
                if (MaxArbeitskräfte < a.Anzahl)
                {
                    MaxArbeitskräfte = a.Anzahl;
                }
            }
            Zeitmodell.CacheDataFromDB_EinsatzplanungCollection = false;
            Betriebskalender.Betriebskalender.Betriebskalendar.CacheDataFromDB_GetBetriebskalender = false;

            Komprimiere(this);
        }

        /// <summary>
        /// Überschreibe gegebenen Bereich
        /// </summary>
        /// <param name="bereich"></param>
        private void ÜberschreibeBereich(List<ArbeitskraftVerfügbarkeit> bereich)
        {
            // Replaces the part of this list covered by bereich with bereich's own intervals,
            // trimming or splitting the neighbours at its edges. This list must hold at least one
            // interval, since its first and last elements are read without a check.
            if (bereich.Count == 0)
                return;

            // bereich is merged first, so neighbouring equal counts inside it are inserted as one
            // interval.
            Komprimiere(bereich);

            var von = bereich[0].von.ToUniversalTime();
            var bis = bereich[bereich.Count - 1].bis.ToUniversalTime();

            /////Datenbereiche von bereich prüfen
            if (von > this[this.Count - 1].bis.ToUniversalTime()
                || bis < this[0].von.ToUniversalTime()
                )
            {
                return;
            }

            // gleichVon and gleichBis mean bereich reaches at least to this list's start or end;
            // both together replace the whole list with bereich's elements.
            Boolean gleichVon = von <= this[0].von.ToUniversalTime();
            Boolean gleichBis = bis >= this[this.Count - 1].bis.ToUniversalTime();
            if (gleichVon && gleichBis)
            {
                this.Clear();
                foreach (var a in bereich)
                {
                    this.Add(a);
                }
                return;
            }

            Int32 posVon = 0;
            if (von > this[0].von.ToUniversalTime())
                posVon = FindIndexUTC(von);

            Int32 posBis = this.Count - 1;
            if (bis < this[this.Count - 1].bis.ToUniversalTime())
                posBis = FindIndexUTC(bis);

            // posVon and posBis are the intervals holding bereich's UTC start and end. A failed
            // search, for example when an edge falls into a gap, or reversed positions leave the
            // list unchanged.
            if (posVon < 0 || posVon >= this.Count
            || posBis < 0 || posBis >= this.Count || posBis < posVon)
            {
                return;
            }
            // When bereich starts exactly on an interval boundary, that interval is covered
            // entirely and must be removed, not cut to zero length, so posVon steps back to the
            // interval before it. Example with [0,4), [4,8), [8,12) and bereich [4,10): the search
            // gives 1, posVon becomes 0, [8,12) is cut to [10,12) and [4,8) is removed.
            if (this[posVon].von.ToUniversalTime() == von)
                --posVon;

            if (!gleichBis && !gleichVon)
            {
                //nur im Mittel
                if (posVon == posBis)
                {
                    // bereich lies inside one interval, which is split into a head ending at von
                    // and a tail starting at bis, inserted right after it. Example: [08:00,16:00)
                    // with 2 and bereich [10:00,12:00) with 5 gives [08:00,10:00) 2, then bereich,
                    // then [12:00,16:00) 2.
                    if (this[posVon].von != von)//trenne bei bereich.von
                    {
                        var a = new ArbeitskraftVerfügbarkeit();
                        a.von = bis.ToLocalTime();
                        a.bis = this[posVon].bis;
                        a.Anzahl = this[posVon].Anzahl;
                        a.dauerInMin = (int)(a.bis.ToUniversalTime() - bis).TotalMinutes;
                        this.Insert(posVon + 1, a);

                        this[posVon].bis = von.ToLocalTime();
                        this[posVon].dauerInMin = (int)(von - this[posVon].von.ToUniversalTime()).TotalMinutes;
                    }
                    else if (posVon < posBis)
                    {//von = bereich.von, mittel ist zu löschen
                        if (this[posBis].von.ToUniversalTime() < bis)//trenne bei bereich.bis
                        {
                            this[posBis].von = bis.ToLocalTime();
                            this[posBis].dauerInMin = (int)(this[posBis].bis.ToUniversalTime() - bis).TotalMinutes;
                        }
                    }
                }
                else
                {
                    // bereich spans several intervals: the one before it is cut to end at von, and
                    // the one holding bis is moved to start at bis. When bis equals that
                    // interval's start, it is kept whole.
                    if (posVon >= 0 && posVon < posBis)
                    {
                        if (this[posVon].bis.ToUniversalTime() > von)
                        {
                            this[posVon].bis = von.ToLocalTime();
                            this[posVon].dauerInMin = (int)(von - this[posVon].von.ToUniversalTime()).TotalMinutes;
                        }
                    }
                    if (posVon < posBis)
                    {
                        if (this[posBis].von.ToUniversalTime() < bis)//trenne bei bereich.bis
                        {
                            this[posBis].von = bis.ToLocalTime();
                            this[posBis].dauerInMin = (int)(this[posBis].bis.ToUniversalTime() - bis).TotalMinutes;
                        }
                    }
                }
                // Intervals strictly between posVon and posBis are fully covered and removed, then
                // bereich is inserted right after posVon. After a split, zuLösch is -1 and nothing
                // is removed.
                var zuLösch = posBis - (posVon + 1);
                for (var i = 0; i < zuLösch; ++i)
                {
                    this.RemoveAt(posVon + 1);
                }
                for (var i = 0; i < bereich.Count; ++i)
                {
                    this.Insert(i + posVon + 1, bereich[i]);
                }
                return;
            }
            // bereich reaches the list start: the interval holding bis is moved to start at bis,
            // the posBis intervals before it are removed and bereich goes to the front.
            if (gleichVon)
            {
                if (this[posBis].von.ToUniversalTime() < bis)//trenne bei bereich.bis
                {
                    this[posBis].von = bis.ToLocalTime();
                    this[posBis].dauerInMin = (int)(this[posBis].bis.ToUniversalTime() - bis).TotalMinutes;
                }
                var zuLösch = posBis;
                for (var i = 0; i < zuLösch; ++i)
                {
                    this.RemoveAt(0);
                }
                for (var i = 0; i < bereich.Count; ++i)
                {
                    this.Insert(i, bereich[i]);
                }
                return;
            }
            // bereich reaches the list end: the interval holding von is cut at von, everything
            // after it is removed and bereich is appended.
            if (gleichBis)//somit ist gleichvon false
            {
                //trenne bei bereich.von
                if (posVon >= 0 && this[posVon].bis.ToUniversalTime() > von)
                {
                    this[posVon].bis = von.ToLocalTime();
                    this[posVon].dauerInMin = (int)(von - this[posVon].von.ToUniversalTime()).TotalMinutes;
                }
                while (posVon + 1 < this.Count)
                {
                    this.RemoveAt(this.Count - 1);
                }
                foreach (var a in bereich)
                {
                    this.Add(a);
                }
            }
        }

        /// <summary>
        /// Returns new intervals clipped to [vonLokal, bisLokal) with Typ KEIN, merged where counts
        /// repeat; the list itself is left as it is. If the range misses the list, or vonLokal lies
        /// in no interval (also when it is before the first one), the result is one zero-count
        /// interval over the whole range. If bisLokal is past the last interval, the result ends at
        /// that interval's bis.
        /// </summary>
        public List<ArbeitskraftVerfügbarkeit> GetBereich(DateTime vonLokal, DateTime bisLokal)
        {
            List<ArbeitskraftVerfügbarkeit> list = new List<ArbeitskraftVerfügbarkeit>();

            if (this.Count == 0 || this[0].von >= bisLokal || this[this.Count - 1].bis <= vonLokal)
            {
                list.Add(ArbeitskraftVerfügbarkeit.Create(vonLokal, bisLokal, 0, LEFzeitmodellTyp.KEIN));
                return list;
            }

            Int32 posVon = FindIndexLokalzeit(vonLokal);
            if (posVon == -1)
            {
                list.Add(ArbeitskraftVerfügbarkeit.Create(vonLokal, bisLokal, 0, LEFzeitmodellTyp.KEIN));
                return list;
            }

            //Anfügen
            for (Int32 i = posVon; i < this.Count; ++i)
            {
                // Each interval is clipped to the requested range, and the loop stops at the first
                // interval reaching bisLokal.
                DateTime von = this[i].von > vonLokal ? this[i].von : vonLokal;
                DateTime bis = this[i].bis < bisLokal ? this[i].bis : bisLokal;
                if (this[i].bis > von)
                    list.Add(ArbeitskraftVerfügbarkeit.Create(von, bis, this[i].Anzahl, LEFzeitmodellTyp.KEIN));

                if (bis >= bisLokal)
                    break;
            }
            Komprimiere(list);
            return list;
        }

        /// <summary>
        /// Merges each run of neighbouring intervals with equal Anzahl into its first interval and
        /// adds up dauerInMin; Typ is not compared, and the first interval's Typ is kept. Walking
        /// backwards lets a run collapse step by step without index shifts: counts 2, 2, 2, 1
        /// become 2, 1, with the first interval spanning all three.
        /// </summary>
        private void Komprimiere(List<ArbeitskraftVerfügbarkeit> list)
        {
            for (Int32 i = list.Count - 2; i >= 0; --i)
            {
                if (list[i].Anzahl == list[i + 1].Anzahl)
                {
                    list[i].bis = list[i + 1].bis;
                    list[i].dauerInMin += list[i + 1].dauerInMin;
                    list.RemoveAt(i + 1);
                }
            }
        }


        /// <summary>
        /// Ermittelt den nicht verfügbaren Zeitraum dieser Kapazität
        /// </summary>
        /// <returns></returns>
        private ZeitraumCollection UnterbrechungenErmitteln(DateTime AnzeigeStart, DateTime AnzeigeEnde, ArrayList feiertage, ArrayList Abwesenheiten, SchichtKapazitätBuilder skb, Hashtable htBetriebskalender)
        {
            // Builds one worker's unavailable periods from the first shift-model assignment in
            // skb. nichtVerfügbarVon marks where the current unavailable stretch began, normally
            // one minute after the last shift end. Each day closes that stretch at the next shift
            // start or, on a holiday or absence, extends it over the day. Periods are added in
            // time order, so ZeitraumCollection.Add can merge touching ones.
            ZeitraumCollection zrc = new ZeitraumCollection();
            DateTime endeDateTime = AnzeigeEnde;
            int feiertageIndex = 0;
            int abwesenheitenIndex = 0;

            DateTime nichtVerfügbarVon = AnzeigeStart;
            DateTime nichtVerfügbarBis;
            bool feiertagDavor = false;
            // feiertagDavor tells Converter.InSchicht whether the day before the start is a
            // holiday.
            foreach (DateTime feiertag in feiertage)
            {
                if (feiertag == nichtVerfügbarVon.AddDays(-1).Date)
                {
                    feiertagDavor = true;
                    break;
                }
            }

            // Skipped for year 1, where one minute before the date could fall below
            // DateTime.MinValue. If Converter.InSchicht reports true for the minute before the
            // start day, the first stretch begins one minute after the time it writes into von.
            if (nichtVerfügbarVon.Year > 1)
            {
                DateTime von = nichtVerfügbarVon;
                if (Converter.InSchicht(skb, nichtVerfügbarVon.Date.AddMinutes(-1), ref von, false, feiertagDavor))
                {
                    nichtVerfügbarVon = von.AddMinutes(1);
                }
            }

            // Days run up to one day past endeDateTime; the inner while also advances
            // tagDesZeitraums, so one pass of the outer loop can cover several days.
            for (DateTime tagDesZeitraums = AnzeigeStart; tagDesZeitraums < endeDateTime.AddDays(1);  tagDesZeitraums = tagDesZeitraums.AddDays(1))
            {
                bool amTagVorhanden = false;
                for (Int32 zuordnung = 0; zuordnung < skb.RessSchichtmodellZuordnung[0].sez.Length; zuordnung++)
                {
                    Zeitmodell zm = skb.RessSchichtmodellZuordnung[0].sez[zuordnung].zm;
                    while (zm.IsAktuell(tagDesZeitraums) && tagDesZeitraums <= endeDateTime.AddDays(1))
                    {
                        // DayOfWeek counts Sunday as 0; it is mapped to 7, so weekdays run from 1
                        // to 7 and index Von_k and Bis_k as wochentag - 1.
                        int wochentag = (int) tagDesZeitraums.DayOfWeek; //Montag ist nun 1, Sonntag ist 7
                        if (wochentag == 0)
                            wochentag = 7;
                        int wochennummer = zm.AktWoNummer(zm.AbstandWochen(tagDesZeitraums, zm.Beginn));

                        amTagVorhanden = true;

                        // epo is the planned entry for this weekday and model week; without one,
                        // no period is closed or started for the day.
                        EinsatzplanungObjekt epo = skb.RessSchichtmodellZuordnung[0].sez[zuordnung].GetEpo(wochentag, wochennummer);
                        if (epo != null)
                        {
                            // Shifts are cached in htBetriebskalender, which the caller shares
                            // across all workers.
                            var sch = (Betriebskalender.Betriebskalender.Betriebskalendar) htBetriebskalender[epo.SchichtID];
                            if (sch == null)
                            {
                                sch = epo.AktSchicht;
                                htBetriebskalender.Add(sch.ID, sch);
                            }

                            bool abwesend = false;
                            if (!epo.ArbeitAnFeiertage)
                            {
                                // Holidays count only when the entry does not work on them. The
                                // index only moves forward, which relies on sorted holidays and
                                // increasing days, and it stops at the last holiday so the read
                                // below stays in range.
                                if (feiertage.Count != 0)
                                {
                                    while (feiertageIndex < feiertage.Count - 1 && ((DateTime)feiertage[feiertageIndex]) < tagDesZeitraums)
                                        feiertageIndex++;

                                    abwesend = ((DateTime)feiertage[feiertageIndex]) == tagDesZeitraums;
                                }
                            }

                            if (!abwesend)
                            {
                                if (Abwesenheiten.Count != 0)
                                {
                                    // Same forward-only scan over the worker's absences, skipping
                                    // those that ended before this day.
                                    while (abwesenheitenIndex < Abwesenheiten.Count - 1 && ((Betriebskalender.EinsatzPlanung.AbwesenheitObj)Abwesenheiten[abwesenheitenIndex]).AbwZeitBis < tagDesZeitraums) //abwesenheiten beinhaltet immer noch abwesenheiten die schon überall abgehakt wurden
                                        abwesenheitenIndex++;

                                    var abw = (Betriebskalender.EinsatzPlanung.AbwesenheitObj) Abwesenheiten[abwesenheitenIndex];
                                    abwesend = abw.AbwZeitVon <= tagDesZeitraums && abw.AbwZeitBis >= tagDesZeitraums;
                                }
                            }

                            // On an absent day, the unavailable stretch carries on through the
                            // day.
                            if (abwesend)
                            {
                                feiertagDavor = false;
                                DateTime feiertagsSchichtVon = default(DateTime);

                                foreach (DateTime feiertag in feiertage)
                                {
                                    if (feiertag == tagDesZeitraums.Date.AddDays(-1).Date)
                                    {
                                        feiertagDavor = true;
                                        break;
                                    }
                                }

                                // If the stretch was set to begin after this day started and
                                // Converter.InSchicht reports false for the minute before the day,
                                // the stretch is moved back to the start of the day.
                                if (nichtVerfügbarVon > tagDesZeitraums)
                                {
                                    if (!Converter.InSchicht(skb, tagDesZeitraums.Date.AddMinutes(-1), ref feiertagsSchichtVon, false, feiertagDavor))
                                    {
                                        nichtVerfügbarVon = tagDesZeitraums;
                                    }
                                }

                                // Von_k and Bis_k hold per-weekday times whose first two
                                // characters are the hours and whose fourth and fifth are the
                                // minutes. A start not earlier than the end, by string comparison,
                                // marks a shift over midnight; the stretch then runs to just past
                                // that shift's end on the next day, otherwise to one minute before
                                // the next day.
                                if (sch.Von_k[wochentag - 1].CompareTo(sch.Bis_k[wochentag - 1]) == 0 || sch.Von_k[wochentag - 1].CompareTo(sch.Bis_k[wochentag - 1]) == 1)
                                {
                                    DateTime bis = new DateTime(tagDesZeitraums.Year, tagDesZeitraums.Month, tagDesZeitraums.Day, Convert.ToInt32(sch.Bis_k[wochentag - 1].Substring(0, 2)), Convert.ToInt32(sch.Bis_k[wochentag - 1].Substring(3, 2)), 0);
                                    DateTime p = bis.AddDays(1);
                                    nichtVerfügbarBis = p.AddMinutes(1);
                                }
                                else //normaler Tag mit Von bis
                                    nichtVerfügbarBis = tagDesZeitraums.AddDays(1).AddMinutes(-1);
                            }
                            else
                            {
                                // On a working day the stretch ends one minute before the shift
                                // start: with a 06:00 start that is 05:59, and the minute added
                                // below closes the period at 06:00.
                                nichtVerfügbarBis = new DateTime(tagDesZeitraums.Year, tagDesZeitraums.Month, tagDesZeitraums.Day, Convert.ToInt32(sch.Von_k[wochentag - 1].Substring(0, 2)), Convert.ToInt32(sch.Von_k[wochentag - 1].Substring(3, 2)), 0);
                                nichtVerfügbarBis = nichtVerfügbarBis.AddMinutes(-1);
                            }

                            // The period end is capped at the date of endeDateTime, and a period
                            // ending before its start is skipped.
                            var vonFür = nichtVerfügbarBis.AddMinutes(1) < endeDateTime.Date ? nichtVerfügbarBis.AddMinutes(1) : endeDateTime.Date;
                            if (vonFür >= nichtVerfügbarVon)
                            {
                                zrc.Add(nichtVerfügbarVon, vonFür);
                            }

                            // The next stretch starts one minute after the shift end, on the next
                            // day for a shift over midnight (1441 minutes is one day plus one).
                            // With a 22:00-06:00 shift it starts at 06:01 the next day, which
                            // ZeitraumCollection.Add rounds to 06:00.
                            if (sch.Von_k[wochentag - 1].CompareTo(sch.Bis_k[wochentag - 1]) == 0 || sch.Von_k[wochentag - 1].CompareTo(sch.Bis_k[wochentag - 1]) == 1)
                            {
                                nichtVerfügbarVon = new DateTime(tagDesZeitraums.Year, tagDesZeitraums.Month, tagDesZeitraums.Day, Convert.ToInt32(sch.Bis_k[wochentag - 1].Substring(0, 2)), Convert.ToInt32(sch.Bis_k[wochentag - 1].Substring(3, 2)), 0);
                                nichtVerfügbarVon = nichtVerfügbarVon.AddMinutes(1441);
                            }
                            else //normaler Tag mit Von bis
                            {
                                nichtVerfügbarVon = new DateTime(tagDesZeitraums.Year, tagDesZeitraums.Month, tagDesZeitraums.Day, Convert.ToInt32(sch.Bis_k[wochentag - 1].Substring(0, 2)), Convert.ToInt32(sch.Bis_k[wochentag - 1].Substring(3, 2)), 0);
                                nichtVerfügbarVon = nichtVerfügbarVon.AddMinutes(1);
                            }
                        }

                        // Leaving the model's validity ends the while loop and flags the day as
                        // having no model.
                        tagDesZeitraums = tagDesZeitraums.AddDays(1);
                        if (!zm.IsAktuell(tagDesZeitraums))
                        {
                            amTagVorhanden = false;
                            break;
                        }
                    }

                }

                // A day that no valid model covers is unavailable in full.
                if (!amTagVorhanden)
                {
                    zrc.Add(tagDesZeitraums, tagDesZeitraums.AddDays(1));
                }
            }

            return zrc;
        }

        /// <summary>
        /// Builds the planned-staffing profile from assignments: each start raises and each end
        /// lowers a running count, and a new interval is written only when the count changes.
        /// Assignments with no duration, no workers or machine ID 0 are ignored. With none left,
        /// the result is one zero-count interval; otherwise it gets a zero-count lead-in when the
        /// first start is after the range start, and a zero-count tail after the last change.
        /// </summary>
        public static ArbeitskraftVerfügbarkeitHelper GetIstWerte(IList<LEFzuordnung> unsortiert,
            DateTime startZeitraumLokal, DateTime endeZeitraumLokal)
        {
            ArbeitskraftVerfügbarkeitHelper plan = new ArbeitskraftVerfügbarkeitHelper();
            DateTime start = startZeitraumLokal.ToUniversalTime();
            DateTime ende = endeZeitraumLokal.ToUniversalTime();
            // The same assignments are kept twice, once sorted by start and once by end, and the
            // loop below merges both like two sorted lists.
            List<LEFzuordnung> sortiertN = new List<LEFzuordnung>();
            List<LEFzuordnung> sortiertE = new List<LEFzuordnung>();
            foreach (var zu in unsortiert)
            {
                if (zu.StartZeitUTC >= zu.EndeZeitUTC || zu.AnzahlMitarbeiter <= 0 || zu.LefMaschineID == 0)
                {
                    continue;
                }

                sortiertN.Add(zu);
                sortiertE.Add(zu);
            }
            sortiertN = LEFzuordnung.QuickSort(sortiertN, LEFsortierung.STARTZEIT);
            sortiertE = LEFzuordnung.QuickSort(sortiertE, LEFsortierung.ENDEZEIT);

            if (sortiertN.Count == 0)
            {
                var v2 = ArbeitskraftVerfügbarkeit.Create(startZeitraumLokal, endeZeitraumLokal, 0, LEFzeitmodellTyp.KEIN);
                plan.Add(v2);
                return plan;
            }
            if (sortiertN[0].StartZeitUTC > start)
            {
                var v1 = ArbeitskraftVerfügbarkeit.Create(startZeitraumLokal, sortiertN[0].StartZeitUTC.ToLocalTime(), 0, LEFzeitmodellTyp.KEIN);
                plan.Add(v1);
            }


            // ne walks sortiertN (starts) and ns walks sortiertE (ends); gStart and gAnzArbeiter
            // describe the open interval and anzArbeiter the running count. Example: A 08:00-12:00
            // with 2 workers and B 10:00-14:00 with 1 gives [08:00,10:00) 2, [10:00,12:00) 3,
            // [12:00,14:00) 1, then the zero tail.
            Int32 ne = 0;
            Int32 ns = 0;
            var gStart = sortiertN[0].StartZeitUTC;
            Int32 gAnzArbeiter = sortiertN[0].AnzahlMitarbeiter;
            Int32 anzArbeiter = gAnzArbeiter;
            plan.MaxArbeitskräfte = gAnzArbeiter;

            while (ns < sortiertE.Count || ne < sortiertN.Count)
            {
                if (ne < sortiertN.Count)
                {
                    // A start strictly earlier than the next end, or any start once all ends are
                    // used, is handled first. The first start is already in the initial count, so
                    // it is not added again.
                    if (ns == sortiertE.Count || sortiertN[ne].StartZeitUTC < sortiertE[ns].EndeZeitUTC)
                    {//Neuer gruppenstart wird überschritten
                        if (ne != 0)
                        {
                            anzArbeiter += sortiertN[ne].AnzahlMitarbeiter;
                        }

                        // When the count changes after gStart, the open interval is closed here.
                        // When the event lies at gStart itself, several events at one instant only
                        // update its count, so no zero-length interval appears.
                        if (gStart < sortiertN[ne].StartZeitUTC && anzArbeiter != gAnzArbeiter)
                        {
                            //Regelung neue Zone als Bereich schreiben
                            var z = ArbeitskraftVerfügbarkeit.Create(gStart.ToLocalTime(), sortiertN[ne].StartZeitUTC.ToLocalTime(), gAnzArbeiter, LEFzeitmodellTyp.KEIN);
                            plan.Add(z);

                            if (plan.MaxArbeitskräfte < gAnzArbeiter)
                            {
                                plan.MaxArbeitskräfte = gAnzArbeiter;
                            }
                            gAnzArbeiter = anzArbeiter;
                            gStart = sortiertN[ne].StartZeitUTC;

                        }
                        else if (gStart == sortiertN[ne].StartZeitUTC)
                        {
                            gAnzArbeiter = anzArbeiter;
                        }

                        ne++;
                        continue;
                    }
                }
                // An end strictly earlier than the next start, or any end once all starts are
                // used.
                if (ne == sortiertN.Count || sortiertE[ns].EndeZeitUTC < sortiertN[ne].StartZeitUTC)
                {//Gruppenende wird überschritten
                    anzArbeiter -= sortiertE[ns].AnzahlMitarbeiter;

                    if (gStart < sortiertE[ns].EndeZeitUTC && anzArbeiter != gAnzArbeiter)
                    {
                        var z = ArbeitskraftVerfügbarkeit.Create(gStart.ToLocalTime(), sortiertE[ns].EndeZeitUTC.ToLocalTime(), gAnzArbeiter, LEFzeitmodellTyp.KEIN);
                        plan.Add(z);

                        if (plan.MaxArbeitskräfte < gAnzArbeiter)
                        {
                            plan.MaxArbeitskräfte = gAnzArbeiter;
                        }

                        gAnzArbeiter = anzArbeiter;
                        gStart = sortiertE[ns].EndeZeitUTC;
                    }
                    else if (gStart == sortiertE[ns].EndeZeitUTC)
                    {
                        gAnzArbeiter = anzArbeiter;
                    }
                    ns++;
                    continue;
                }
                //Für den Gruppenstart und den GruppenEnde gilt die gleiche Arbeitszeit
                anzArbeiter += sortiertN[ne].AnzahlMitarbeiter - sortiertE[ns].AnzahlMitarbeiter;

                if (gStart < sortiertE[ns].EndeZeitUTC && anzArbeiter != gAnzArbeiter)
                {
                    var z = ArbeitskraftVerfügbarkeit.Create(gStart.ToLocalTime(), sortiertE[ns].EndeZeitUTC.ToLocalTime(), gAnzArbeiter, LEFzeitmodellTyp.KEIN);
                    plan.Add(z);

                    if (plan.MaxArbeitskräfte < gAnzArbeiter)
                    {
                        plan.MaxArbeitskräfte = gAnzArbeiter;
                    }

                    gAnzArbeiter = anzArbeiter;
                    gStart = sortiertE[ns].EndeZeitUTC;
                }
                else if (gStart == sortiertE[ns].EndeZeitUTC)
                {
                    gAnzArbeiter = anzArbeiter;
                }
                ne++;
                ns++;
            }
            // The tail is written with count zero and ends at endeZeitraumLokal.
            if (gStart < ende)
            {
                var z = ArbeitskraftVerfügbarkeit.Create(gStart.ToLocalTime(), endeZeitraumLokal, 0,
                    LEFzeitmodellTyp.KEIN);
                plan.Add(z);
                if (plan.MaxArbeitskräfte < gAnzArbeiter)
                {
                    plan.MaxArbeitskräfte = gAnzArbeiter;
                }
            }

            return plan;
        }



        /// <summary>
        /// Returns, in ascending order, the days on which the plan's count is above the model's.
        /// Both profiles are walked together in von order; each step takes the next interval from
        /// whichever list starts first (the plan on a tie) and updates that list's current count.
        /// An empty plan, or one with MaxArbeitskräfte zero, gives an empty result.
        /// </summary>
        public static IList<DateTime> ÜberschreitungenTage(ArbeitskraftVerfügbarkeitHelper zeitmodell,
                                                 ArbeitskraftVerfügbarkeitHelper plan, DateTime startZeitraumLokal, DateTime endeZeitraumLokal)
        {

            SortedList<DateTime, int> ergebnis = new SortedList<DateTime, int>();
            if (plan.Count == 0 || plan.MaxArbeitskräfte == 0)
                return ergebnis.Keys;


            int zmpos = 0;
            int planPos = 0;

            int zmposAlt = 0;
            int planPosAlt = 0;
            int planAnzahl = 0;
            int zmAnzahl = 0;

            DateTime von;
            DateTime bis = new DateTime();
            while (zmpos < zeitmodell.Count || planPos < plan.Count)
            {
                zmposAlt = zmpos;
                planPosAlt = planPos;

                if (planPos < plan.Count && (zmpos == zeitmodell.Count || plan[planPos].von <= zeitmodell[zmpos].von))
                {
                    von = plan[planPos].von;
                    planAnzahl = plan[planPos].Anzahl;
                    ++planPos;
                }
                else
                {
                    von = zeitmodell[zmpos].von;
                    zmAnzahl = zeitmodell[zmpos].Anzahl;
                    zmpos++;
                }

                // No overload while the model count is at least the planned count. Before the
                // first model interval zmAnzahl is 0, so any planned count above zero counts as
                // overload.
                if (zmAnzahl >= planAnzahl)
                    continue;

                // With the model list used up, the segment runs to the end of the plan interval
                // just taken.
                if (zmposAlt == zeitmodell.Count)
                {
                    bis = plan[planPosAlt].bis;
                }
                else if (planPosAlt == plan.Count)
                {
                    bis = zeitmodell[zmposAlt].von;
                }
                else
                {
                    // The overload segment ends at the earlier of the end of the interval just
                    // taken and the start of the other list's next interval.
                    if (planPos != planPosAlt)
                    {
                        bis = plan[planPosAlt].bis < zeitmodell[zmposAlt].von ? plan[planPosAlt].bis : zeitmodell[zmposAlt].von;
                    }
                    else
                    {
                        bis = plan[planPosAlt].von < zeitmodell[zmposAlt].bis ? plan[planPosAlt].von : zeitmodell[zmposAlt].bis;
                    }
                }
                // One second is taken off so that a segment ending exactly at midnight does not
                // mark the next day; 22:00 to 00:00 of the next day marks only the first day.
                var letzterTag = (bis.AddSeconds(-1)).Date;

                for (var tag = von.Date; tag <= letzterTag; tag = tag.AddDays(1))
                {
                    if (!ergebnis.Keys.Contains(tag))
                    {
                        ergebnis.Add(tag, 0);
                    }
                }
            }
            return ergebnis.Keys;
        }
    }

    /// <summary>
    /// One interval of a profile: Anzahl workers from von to bis, which the code here stores as
    /// local times, with dauerInMin as its length.
    /// </summary>
    public class ArbeitskraftVerfügbarkeit
    {
        public LEFzeitmodellTyp Typ = LEFzeitmodellTyp.KEIN;
        public Int32 Anzahl;
        public DateTime von;
        public DateTime bis;
        public Int32 dauerInMin;

        public static ArbeitskraftVerfügbarkeit Create(DateTime vonLocal, DateTime bisLocal, int anzahl, LEFzeitmodellTyp typ)
        {
            ArbeitskraftVerfügbarkeit p = new ArbeitskraftVerfügbarkeit();
            p.von = vonLocal;
            p.bis = bisLocal;
            p.Anzahl = anzahl;
            p.Typ = typ;
            // The duration is measured between the UTC forms, so an interval across a
            // daylight-saving change gets its real length rather than the wall-clock difference.
            p.dauerInMin = (int)(bisLocal.ToUniversalTime() - vonLocal.ToUniversalTime()).TotalMinutes;

            return p;
        }

        public ArbeitskraftVerfügbarkeit()
        {
        }
    }


    /// <summary>
    /// List of non-overlapping UTC periods, built by Add from periods given in increasing start
    /// order.
    /// </summary>
    public class ZeitraumCollection : List<Zeitraum>
    {
        public Int32 Index;

        /// <summary>
        /// Rounds both ends to the nearest five minutes by the minute value (14:03 becomes 14:05,
        /// 14:02 becomes 14:00), then converts them to UTC. Empty periods are dropped, and a period
        /// starting after the last end is appended. One that touches or overlaps the last period is
        /// merged into it: [06:00,14:00) plus [13:58,16:02) gives [06:00,16:00). A period ending
        /// inside the last one changes nothing.
        /// </summary>
        public void Add(DateTime von, DateTime bis)
        {
            Int32 m = von.Minute % 5;
            von = von.AddMinutes(m > 2 ? 5 - m : -m).ToUniversalTime();

            m = bis.Minute % 5;
            bis = bis.AddMinutes(m > 2 ? 5 - m : -m).ToUniversalTime();

            if (von >= bis)
                return;

            if (Count == 0 || this[Count - 1].bis < von)
            {
                Zeitraum neu = new Zeitraum();
                neu.von = von;
                neu.bis = bis;
                base.Add(neu);
            }
            else if (this[Count - 1].bis < bis)
            {
                Zeitraum neu = new Zeitraum();
                neu.von = this[Count - 1].von;
                neu.bis = bis;
                RemoveAt(Count - 1);
                base.Add(neu);
            }

        }

    }
}
