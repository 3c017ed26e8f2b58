/*
 * Loads, edits and stores the leave records of one employee and weighs them against that
 * employee's leave entitlement. Urlaub either reads one row of the Urlaub table joined with its
 * leave type or inserts a bare new row when constructed. Save writes all of its fields back, and
 * Urlaubslänge counts the working days of a leave from the company calendar. Urlaubsliste fills a
 * list of Urlaub objects from ID queries filtered by booking state, date, month or range. It then
 * splits the days taken into current-year, previous-year remainder and following-year parts. Field
 * assignments stay in memory until Save is called on either class.
 */
#region

using System;
using System.Collections;
using System.Data;
using Benutzerverwaltung;
using Fenvito.Globalization;
using Betriebskalender;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

#endregion

namespace PersonalModul {

    #region Urlaub

    /// <summary>
    /// Repräsentiert einen Urlaub
    /// </summary>
    public class Urlaub {
        #region Membervariablen
        /// <summary>
        /// Employee the leave belongs to; it supplies the user, the connection, the names and the
        /// PersID that Save writes and that the working-day count uses.
        /// </summary>
        private Personal personal;
        public DB_Connection dbConn;
        public int PersID;

        /// <summary>
        /// -1 means no substitute; the Vertretung getter loads a Personal only when this differs
        /// from -1.
        /// </summary>
        private int vertretungID = -1;
        public Anschrift anschrift;
        public int urlaubID;
        private bool isnew;
        private bool modified;
        private bool deleted;
        public User user;

        public string Nachname;
        public string Vorname;
        public int Urlaubsjahr;
        public bool HalbVon;
        public bool HalbBis;

        /// <summary>
        /// liefert die Entsprechende <see cref="Urlaubsart"/>
        /// </summary>
        public Urlaubsart uArt;

        private Personal vertretung;
        public string Telefon;
        public string Bemerkungen;
        public FenvitoDate DateVon;
        public FenvitoDate DateBis;
        /// <summary>
        /// The Anschrift getter uses this ID to load the address lazily when the anschrift field is
        /// still null.
        /// </summary>
        private int anschriftID; //PersönlicheAnschrift des Urlaubs
        /// <summary>
        /// Overwritten on every read of Urlaubslänge, so it holds only the most recently computed
        /// count.
        /// </summary>
        public double urlaubstage;
        public bool gebucht;
        /// <summary>
        /// Text code of the leave type: Save looks up UArtID by it, and Kürzel is derived from it.
        /// </summary>
        public string urlaubsart;

        #endregion

        /// <summary>
        /// Loads leave number ID; any failure, including a missing row, is rethrown as one
        /// ApplicationException carrying the ID, so the original exception is not passed on.
        /// </summary>
        public Urlaub(Personal personal, int ID) {
            this.personal = personal;
            user = personal.user;
            dbConn = user.Datenbankverbindung;
            urlaubID = ID;
            Nachname = personal.Name;
            Vorname = personal.Vorname;
            Urlaubsjahr = personal.AktAbschlussJahr + 1;

            try {
                int UArtID;
                // The join brings the leave type columns into the same row, so Urlaubsart can be
                // built from this reader without a second query.
                using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT u.*, ua.bBezahlt, ua.bAbgezogen, ua.aBeschreibung, ua.aart FROM urlaub u JOIN urlaubsarten ua ON u.uartid = ua.uartid WHERE u.urlaubid= " + urlaubID)) {
                    if (!rd.Read()) {
                        throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
                    }
                    PersID = DB_Connection.DBToInt(rd["PersID"]);
                    Urlaubsjahr = (int)rd["Urlaubsjahr"];
                    DateVon = rd.GetFenvitoDate("dateVon");
                    DateBis = rd.GetFenvitoDate("dateBis");
                    HalbVon = rd.GetBoolean("bHalbVon");
                    HalbBis = rd.GetBoolean("bHalbBis");
                    gebucht = rd.GetBoolean("bGebucht");
                    UArtID = rd.GetNullsafeInt("UArtID");
                    vertretungID = DB_Connection.DBToInt(rd["VertretungID"]);
                    anschriftID = DB_Connection.DBToInt(rd["AnschriftID"]);
                    Telefon = rd.GetNullsafeString("aTelefon");
                    Bemerkungen = rd.GetNullsafeString("aBemerkungen");
                    uArt = new Urlaubsart(user, UArtID, rd);
                }

                urlaubsart = uArt.uArt;
                isnew = true;
                modified = true;
            }
            catch (Exception) {
                throw new ApplicationException(
                    Sprachtools.Translate("Fehler beim Laden des Urlaubs #{0}\" aufgetreten.", urlaubID));
            }
        }

        /// <summary>
        /// Creates a new leave for the employee and inserts its row at once through InsertNew, so
        /// the instance already has a database ID before Save is called.
        /// </summary>
        public Urlaub(Personal personal) {
            this.personal = personal;
            user = personal.user;
            dbConn = user.Datenbankverbindung;
            Nachname = personal.Name;
            Vorname = personal.Vorname;
            if (gebucht) {
                if (Jahresabschluss.LetzterJahresabschluss() == 0)
                    throw new ApplicationException(Sprachtools.Translate("Es können keine Änderungen im abgeschlossenen Jahr vorgenommen werden, weil kein Jahresabschluss gefunden wurde."));
                else Urlaubsjahr = this.personal.AktAbschlussJahr;
            }
            else {
                // With closing year X, no recorded year closing gives X + 2, otherwise X + 1.
                if (Jahresabschluss.LetzterJahresabschluss() == 0) Urlaubsjahr = this.personal.AktAbschlussJahr + 2;
                else Urlaubsjahr = this.personal.AktAbschlussJahr + 1;
            }
            uArt = new Urlaubsart(user, 0);
            urlaubsart = "";
            // The new address's ID is kept so that InsertNew links the leave row to it.
            anschrift = new Anschrift(user);
            anschriftID = anschrift.ID;
            InsertNew();
        }

        #region IsNew

        public bool IsNew {
            get { return isnew; }
        }

        #endregion

        #region IsNeu

        public bool Modified {
            get { return modified; }
        }

        #endregion

        #region IsDeleted

        public bool Deleted {
            get { return deleted; }
        }

        #endregion

        #region Urlaublänge

        /// <summary>
        /// Returns 0 when either date is missing or the leave type is not deducted. Otherwise it
        /// asks the company calendar for the employee's working days from DateVon to DateBis
        /// inclusive, then subtracts 0.5 when exactly one half-day flag is set and 1 when both are
        /// set. For example, 5 working days with only HalbVon set gives 4.5.
        /// </summary>
        public decimal Urlaubslänge {
            get {
                if (this.DateVon == null || this.DateBis == null)
                    return 0;

                if (uArt != null && !uArt.abgezogen) return 0;

                urlaubstage = Betriebskalender.Betriebskalender.Betriebskalendar.AnzahlArbeitstageImZeitraum(this.DateVon.Date, this.DateBis.Date,
                                                                           personal.PersID);
                
                // The first test is an exclusive or: exactly one of the two half-day flags is set.
                if (this.HalbVon && !this.HalbBis || !this.HalbVon && this.HalbBis)
                    urlaubstage -= 0.5;
                else if (this.HalbVon && this.HalbBis)
                    urlaubstage -= 1;

                return (decimal)urlaubstage;
            }
        }

        #endregion

        #region Beantragt

        /// <summary>
        /// Builds display text from Urlaubslänge: an empty string for 0, "1 Tag" for exactly 1, and
        /// the count followed by " Tage" above 1. For example, 3.5 gives "3.5 Tage", with the
        /// decimal separator of the current culture.
        /// </summary>
        public string Beantragt {
            get {
                decimal tage;
                tage = Urlaubslänge;
                if (tage == 0)
                    return "";
                if (tage == 0.5M) {
                    if (HalbVon || HalbBis)
                        return "1 Halber Tag";
                    if (tage == 1 && DateVon == null || DateBis == null)
                        return "1 Tag";
                    return "";
                }

                string s = "";
                if (tage == 1)
                    s += "1 Tag";
                else if (tage > 1)
                    s += (double)tage + " Tage";
                return s;
            }
        }
        #endregion

        #region Vertretung

        /// <summary>
        /// liefert die Vertretung als Personal-Instanz
        /// </summary>
        public Personal Vertretung {
            // Loads the substitute on first access and caches it; the setter replaces the cached
            // instance, and Save writes its PersID, or -1 when it is null.
            get {
                if (vertretung == null) {
                    if (vertretungID != -1) {
                        vertretung = new Personal(vertretungID);
                    }
                }
                return vertretung;
            }
            set { vertretung = value; }
        }

        #endregion

        #region Kürzel

        /// <summary>
        /// gibt das maximal 2-stellige Kürzel zurück.
        /// </summary>
        public string Kürzel {
            // Uppercases the first two characters of urlaubsart, or the only one; for example,
            // "ab" gives "AB". A null value becomes "", and an empty string is returned unchanged.
            get {
                string s = urlaubsart;
                if (s == null)
                    return "";
                if (s != null && s.Length == 1) {
                    s = s.Substring(0, 1).ToUpper();
                }
                else if (s != null && s.Length > 1) {
                    s = s.Substring(0, 2).ToUpper();
                }
                return s;
            }
        }

        #endregion

        #region Anschrift

        /// <summary>
        /// Lazily loads the stored address by anschriftID; instances built by the new-leave
        /// constructor already hold one.
        /// </summary>
        private Anschrift Anschrift {
            get {
                if (anschrift == null)
                    anschrift = new Anschrift(anschriftID);
                return anschrift;
            }
        }
        #endregion

        #region SplitUrlaub

        /// <summary>
        /// Cuts the sickness period krankVon to krankBis out of this leave. If the sickness covers
        /// the start, the leave now begins the day after krankBis. If it covers the whole leave,
        /// the row is deleted and nothing is saved. If it covers the end, the leave now ends the
        /// day before krankVon. If it lies strictly inside, a second leave is created for the part
        /// after it. For example, leave on days 10–20 with sickness on days 13–15 becomes 10–12
        /// plus a new leave for 16–20.
        /// </summary>
        public void SplitUrlaub(FenvitoDate krankVon, FenvitoDate krankBis) {
            Urlaub split;


            //Krank vor dem Anfang, endet aber vor dem Ende des Urlaubs
            if ((krankBis >= this.DateVon && krankBis < this.DateBis) && (krankVon <= this.DateVon)) {
                DateVon = new FenvitoDate(krankBis.Date.AddDays(1));
                // The new first day is a full day, so the half-day flag no longer applies.
                HalbVon = false;
            }

            //Urlaub ganz krank, Urlaub wird gelöscht 
            if (krankVon <= this.DateVon && krankBis >= this.DateBis) {
                this.Delete();
                return;
            }
            if (krankVon <= this.DateBis && krankVon > this.DateVon && krankBis >= this.DateBis) {
                DateBis = new FenvitoDate(krankVon.Date.AddDays(-1));
                HalbBis = false;
            }

            if (krankVon > this.DateVon && krankBis < this.DateBis) {
                //neuer Urlaub mit Daten von Original

                split = new Urlaub(personal);
                // Copying before DateBis is shortened gives the split leave the original end date
                // and half-day flags.
                DatenKopieren(this, split);
                DateBis = new FenvitoDate(krankVon.Date.AddDays(-1));
                HalbBis = false;
                split.DateVon = new FenvitoDate(krankBis.Date.AddDays(1));
                split.HalbVon = false;
                // The split's row already exists from InsertNew in its constructor, so Save only
                // has to update it.
                split.Save();
            }
            this.Save();
        }

        #endregion

        #region DatenKopieren

        /// <summary>
        /// Copies the editable fields from u1 to u2. The leave type object is shared, the address
        /// content is passed to u2's own address through Übernehmen, and gebucht and the IDs are
        /// not copied.
        /// </summary>
        private void DatenKopieren(Urlaub u1, Urlaub u2) {
            u2.Vertretung = u1.Vertretung;
            u2.Urlaubsjahr = u1.Urlaubsjahr;
            u2.DateVon = u1.DateVon;
            u2.DateBis = u1.DateBis;
            u2.Telefon = u1.Telefon;
            u2.Bemerkungen = u1.Bemerkungen;
            u2.uArt = u1.uArt;
            u2.urlaubsart = u1.urlaubsart;
            u2.HalbVon = u1.HalbVon;
            u2.HalbBis = u1.HalbBis;
            u2.Anschrift.Übernehmen(u1.Anschrift);
        }

        #endregion

        #region InsertNew

        /// <summary>
        /// Reserves the next free UrlaubID and inserts a minimal row of ID, PersID and AnschriftID
        /// inside a transaction. On failure it rolls back and rethrows; the remaining columns are
        /// filled later by Save.
        /// </summary>
        public void InsertNew() {
            DB_Connection c = dbConn;
            c.BeginTransaction();
            try {
                urlaubID = c.NextAvailableID("Urlaub", "UrlaubID");

                c.InsertValues("Urlaub", new Parameter("UrlaubID", urlaubID), new Parameter("PersID", personal.PersID),
                               new Parameter("AnschriftID", Anschrift.AnschriftID));
            }
            catch {
                c.Rollback();
                throw;
            }

            modified = true;
            isnew = true;
            c.Commit();
        }
        #endregion

        #region Delete

        /// <summary>
        /// Removes the row immediately, with no Save needed; the instance stays in memory, flagged
        /// as deleted.
        /// </summary>
        public void Delete() {
            dbConn.nonquery("delete from Urlaub where UrlaubID=" + urlaubID);
            isnew = true;
            deleted = true;
        }
        #endregion

        #region Save

        /// <summary>
        /// Saves the address first, then resolves urlaubsart to its UArtID and updates every column
        /// of the row. Afterwards the flags report the record as neither new nor modified.
        /// </summary>
        public void Save() {

            this.Anschrift.Save();
            // int.Parse requires that urlaubsart names an existing entry in Urlaubsarten.
            int UArtID = int.Parse(dbConn.gettext("select UArtID from Urlaubsarten where aArt=?", new Parameter("aArt", urlaubsart)));
            dbConn.UpdateValues("Urlaub", "UrlaubID=" + urlaubID,
                                new Parameter("PersID", DB_Connection.IntToDB(personal.PersID)),
                                new Parameter("Urlaubsjahr", Urlaubsjahr),
                                new Parameter("dateVon", DateVon),
                                new Parameter("dateBis", DateBis),
                                new Parameter("bHalbVon", HalbVon),
                                new Parameter("bHalbBis", HalbBis),
                                new Parameter("UArtID", UArtID),
                                new Parameter("aTelefon", Telefon),
                                new Parameter("aBemerkungen", Bemerkungen),
                                new Parameter("bGebucht", gebucht),
                                new Parameter("VertretungID", DB_Connection.IntToDB(Vertretung != null ? Vertretung.PersID : -1))
                );
            isnew = false;
            modified = false;
        }
        #endregion
    }

    #endregion

    #region Urlaubsliste
    /// <summary>
    /// Holds the leave records of one employee that match the filter chosen by the constructor, and
    /// computes leave balances from them.
    /// </summary>
    public class Urlaubsliste {

        public readonly Personal personal;

        /// <summary>
        /// Holds only the last record loaded by a constructor.
        /// </summary>
        public Urlaub urlaub;

        /// <summary>
        /// Filled only by the constructors; the balance properties and Save iterate over it.
        /// </summary>
        public readonly IList UListe = new ArrayList();

        /// <summary>
        /// Loads every booked or every unbooked leave of the employee, newest start date first.
        /// </summary>
        public Urlaubsliste(Personal personal, bool gebucht) {
            this.personal = personal;
            foreach (string urlaubID in personal.dbConn.getSingleColumn("select UrlaubID from Urlaub where PersID=" + personal.PersID + " and bGebucht=? order by dateVon desc", new Parameter("bgebucht", gebucht))) {
                urlaub = new Urlaub(this.personal, int.Parse(urlaubID));
                UListe.Add(urlaub);
            }
        }

        #region Urlaubsliste Konstruktor
        /// <summary>
        /// Loads the leaves whose range contains datum, both ends inclusive, in no specified order.
        /// </summary>
        public Urlaubsliste(Personal personal, DateTime datum) {
            this.personal = personal;
            IList uList = personal.dbConn.getSingleColumn("select UrlaubID from Urlaub where PersID=" + personal.PersID + " and '" + DB_Connection.DateTimeToDBString(datum) + "'>=dateVon and '" + DB_Connection.DateTimeToDBString(datum) + "'<=dateBis");
            if (uList.Count == 0)
                return;
            foreach (string urlaubID in uList) {
                urlaub = new Urlaub(this.personal, int.Parse(urlaubID));
                UListe.Add(urlaub);
            }
        }

        /// <summary>
        /// Loads the leaves that overlap the given month; a leave is excluded only if it ends
        /// before the first day or starts after the last day. For month 2 of a leap year, bis is
        /// the 29th.
        /// </summary>
        public Urlaubsliste(Personal personal, int monat, int jahr) {

            this.personal = personal;
            DateTime von = new DateTime(jahr, monat, 1);
            DateTime bis = new DateTime(jahr, monat, DateTime.DaysInMonth(jahr, monat));
            
            IList uList = personal.dbConn.getSingleColumn("select UrlaubID from Urlaub where PersID=" + personal.PersID + " and not(dateBis<'" + DB_Connection.DateTimeToDBString(von) + "' or dateVon>'" + DB_Connection.DateTimeToDBString(bis) + "') order by dateVon");
            if (uList.Count == 0)
                return;
            foreach (string urlaubID in uList) {
                urlaub = new Urlaub(this.personal, int.Parse(urlaubID));
                UListe.Add(urlaub);
            }
        }

        /// <summary>
        /// Uses the same inclusive overlap test as the month constructor, but with the given
        /// bounds.
        /// </summary>
        public Urlaubsliste(Personal personal, DateTime von, DateTime bis) {
            this.personal = personal;
            IList uList = personal.dbConn.getSingleColumn("select UrlaubID from Urlaub where PersID=" + personal.PersID + " and not(dateBis<'" + DB_Connection.DateTimeToDBString(von) + "' or dateVon>'" + DB_Connection.DateTimeToDBString(bis) + "') order by dateVon");
            if (uList.Count == 0)
                return;
            foreach (string urlaubID in uList) {
                urlaub = new Urlaub(this.personal, int.Parse(urlaubID));
                UListe.Add(urlaub);
            }
        }

        #endregion

        #region Genommen
        /// <summary>
        /// Index 0 is the current-year entitlement, index 1 the previous-year remainder and index 2
        /// the following year or overflow. Leaves in year AktAbschlussJahr + 1 first use up restVJ,
        /// then up to Gesamt minus that amount, and any excess goes to index 2; leaves of every
        /// other year go to index 2. For example, with restVJ 5, Gesamt 30 and 40 current days, the
        /// result is [25, 5, 10].
        /// </summary>
        public decimal[] Genommen {
            get {
                decimal[] genommen = new decimal[3];
                decimal gUrA = 0;
                decimal gUrF = 0;
                foreach (Urlaub urlaub in UListe)
                    if (urlaub.Urlaubsjahr == personal.AktAbschlussJahr + 1)
                        gUrA += urlaub.Urlaubslänge;
                    else
                        gUrF += urlaub.Urlaubslänge;

                // Forfeited days are removed from the previous-year remainder before it is
                // allocated.
                decimal restVJ = personal.RestVJ;
                if (personal.verfallenerUrl > 0)
                    restVJ -= personal.verfallenerUrl;

                if (gUrA >= restVJ) {
                    genommen[1] = restVJ;
                    gUrA -= genommen[1];
                    if (gUrA >= Gesamt - genommen[1]) {
                        genommen[0] = Gesamt - genommen[1];
                        genommen[2] = gUrA - genommen[0];
                    }
                    else {
                        genommen[0] = gUrA;
                        genommen[2] = 0;
                    }
                }
                else {
                    genommen[1] = gUrA;
                    genommen[0] = 0;
                    genommen[2] = 0;
                }
                genommen[2] += gUrF;
                return genommen;
            }
        }
        #endregion
        #region Resttage
        /// <summary>
        /// Current-year days left, namely Gesamt minus indexes 0 and 1; with 12 current days,
        /// restVJ 5 and Gesamt 30 this is 30 - 7 - 5 = 18.
        /// </summary>
        public decimal Resttage {
            get {
                decimal resttage = 0;
                decimal[] genommenTage = this.Genommen;
                resttage = Gesamt - genommenTage[0] - genommenTage[1];
                return resttage;
            }
        }
        /// <summary>
        /// Following-year entitlement minus the days allocated to index 2 by Genommen.
        /// </summary>
        public decimal ResttageFolgejahr {
            get {
                decimal resttageFj = 0;
                decimal[] genommenTage = this.Genommen;
                resttageFj = personal.AnzUtage - genommenTage[2];
                return resttageFj;
            }
        }

        #endregion
        #region Gesamt
        /// <summary>
        /// Annual entitlement plus previous-year remainder plus additional leave, minus forfeited
        /// days, plus the leave carry-over from Arbeitszeiterfassung.
        /// </summary>
        public decimal Gesamt {
            get {
                return personal.AnzUtage + personal.RestVJ + personal.Zusatzurlaub - personal.verfallenerUrl + Arbeitszeiterfassung.Vortragsdaten.VortragUrlaub(personal);
            }
        }
                #region GesamtFolgeJahr
        public decimal GesamtFolgeJahr {
            get {
                return personal.AnzUtage;
            }
        }
        #endregion
        #endregion
        #region ResttageOhneAkt
        /// <summary>
        /// liefert die Resttage ohne die Beruecksichtigung des Urlaubs mit der Id
        /// </summary>
        public decimal ResttageOhneAkt(int id) {
            // Sums the current-year leaves other than id and subtracts them from Gesamt, giving
            // the days still available to leave id itself.
            decimal TageOhneUrlaub = 0;
            foreach (Urlaub urlaub in UListe) {
                if (urlaub.urlaubID != id && urlaub.Urlaubsjahr == personal.AktAbschlussJahr + 1) {
                    TageOhneUrlaub += urlaub.Urlaubslänge;
                }
            }
            return Gesamt - TageOhneUrlaub;
        }
        #endregion
        #region ResttageOhneAktFolgejahr
        /// <summary>
        /// liefert die Resttage ohne die Beruecksichtigung des Urlaubs mit der Id
        /// </summary>
        public decimal ResttageOhneAktFolgejahr(int id) {
            // Works like ResttageOhneAkt, but for leaves in year AktAbschlussJahr + 2, measured
            // against GesamtFolgeJahr.
            decimal TageOhneUrlaub = 0;
            foreach (Urlaub urlaub in UListe) {
                if (urlaub.Urlaubsjahr == personal.AktAbschlussJahr + 2 && urlaub.urlaubID != id) {
                    TageOhneUrlaub += urlaub.Urlaubslänge;
                }
            }
            return GesamtFolgeJahr - TageOhneUrlaub;
        }
        #endregion


        #region UStatus
        /// <summary>
        /// Returns the end date of the first leave found that covers date for pers, or
        /// DateTime.MinValue when there is none; it queries through User.Current's connection.
        /// </summary>
        public static DateTime UStatus(Personal pers, DateTime date) {
            DateTime endurlaub = DateTime.MinValue;
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
                "select * from Urlaub where PersID=" + pers.ID + " and '" + DB_Connection.DateTimeToDBString(date) + "'>=dateVon and '" + DB_Connection.DateTimeToDBString(date) + "' <= dateBis")) {
                if (reader.Read()) {
                    endurlaub = reader.GetDateTime("dateBis");
                }
            }
            return endurlaub;
        }
        #endregion
        #region Urlaub buchen
        /// <summary>
        /// Only marks the matching leaves as booked in memory; Save must follow for the change to
        /// persist.
        /// </summary>
        public void UrlaubeBuchen(int jahr) {

            foreach (Urlaub uurlaub in UListe)
                if (uurlaub.Urlaubsjahr == jahr)
                    uurlaub.gebucht = true;
        }
        #endregion
        #region Save
        /// <summary>
        /// Schreibt alle Änderungen aller Urlaube in die Datenbank
        /// </summary>
        public void Save() {
            foreach (Urlaub urlaub in UListe) {
                urlaub.Save();
            }
        }

        #endregion
        #region Delete
        public void Delete() {
            // Deletes every leave row of the employee directly in the database; UListe keeps its
            // loaded objects.
            personal.dbConn.nonquery("delete from urlaub where PersID=" + personal.PersID);
        }
        #endregion
    }
    #endregion
}
