/*
 * PersonKonto keeps the running turnover totals, carry-forwards and balances of one customer or
 * supplier account. That account is a PersonenKonto row joined to its kunden row through KontoID.
 * Load fills the fields from that join. Each booking method follows the same order: QueryEditmode
 * (which locks and re-reads the row), then a change in memory, then Save, which writes all amount
 * columns back, then LeaveEditmode. Balances are derived on read as Haben minus Soll plus
 * carry-forward. The static functions find or create accounts by number, and they roll every
 * account's period and year columns forward with single SQL updates.
 */
using System;
using System.Data;

using Fenvito.Globalization;

using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
    /// <summary>
    /// Implements both account and lockable-record interfaces. Edit locking and version tracking
    /// are handed to the DataRowLocker in rowVersionInfo, while the change-tracking members further
    /// down return fixed values.
    /// </summary>
    public class PersonKonto: IKontoInterface, WindowsControlLibrary.ILockableDatensatz
    {
        #region Constanten

        /// <summary>
        /// Compared against kunden.kundenID in ErstesKonto and LetztesKonto, so that record is left
        /// out when picking the lowest or highest customer number.
        /// </summary>
        private const int DefaultKundenID = 1;
        /// <summary>
        /// Plays the same role as DefaultKundenID, but for the supplier queries in ErstesKonto and
        /// LetztesKonto.
        /// </summary>
        private const int DefaultLieferantID = 2;

        #endregion

        // Felder
        #region Felder

        private WindowsControlLibrary.DB_Connection dbConn;
        /// <summary>
        /// Kept so that Load can build the Zahlungsbedingung and both CreateRowVersionInfo
        /// overloads can pass it to the DataRowLocker.
        /// </summary>
        private Benutzerverwaltung.User user;
        /// <summary>
        /// The new-account constructor creates it without a version hash. Every Load replaces it
        /// with a locker carrying the VersionHash just read, so QueryEditmode ends up with a fresh
        /// locker after its reload.
        /// </summary>
        private WindowsControlLibrary.DataRowLocker rowVersionInfo;

        /// <summary>
        /// Filled from kunden.Nummer. LtzUmsatz and KontoBebucht match bookings against this number
        /// rather than against kontoID, and Save does not write it back.
        /// </summary>
        private int kontoNr;
        /// <summary>
        /// Filled from kunden.kundenID. OffenePosten uses it to select this partner's open items.
        /// </summary>
        private int kundenID;
        private int währungID;
        private string bezeichnung;
        /// <summary>
        /// Set only as a side effect of reading LtzUmsatz. When no booking is found it keeps its
        /// earlier value.
        /// </summary>
        public string BuchungsText;
        public FenvitoDate DatumLtzUmsatz;
        /// <summary>
        /// Each turnover comes as a Soll/Haben pair. UmsatzBuchen and UmsatzLöschen keep the Jahr
        /// pair equal to the sum of the Akt, Folge and Vor period amounts plus any other-period
        /// postings, and the Gesamt pair as the sum of every posting.
        /// </summary>
        private decimal umsatzSollGesamt;
        private decimal umsatzHabenGesamt;
        private decimal umsatzSollAktPeriode;
        private decimal umsatzHabenAktPeriode;
        private decimal umsatzSollFolgePeriode;
        private decimal umsatzHabenFolgePeriode;
        private decimal umsatzSollVorPeriode;
        private decimal umsatzHabenVorPeriode;
        private decimal umsatzSollJahr;
        private decimal umsatzHabenJahr;
        private decimal umsatzSollVorJahr;
        private decimal umsatzHabenVorJahr;
        private decimal umsatzSoll2VorJahr;
        private decimal umsatzHaben2VorJahr;
        private decimal umsatzSollLMVorJahr;
        private decimal umsatzHabenLMVorJahr;
        /// <summary>
        /// Cache only: the LtzUmsatz getter recomputes it from the database on every read and
        /// overwrites it.
        /// </summary>
        private decimal ltzUmsatz;
        /// <summary>
        /// Loaded and saved, but changed only by VorlJahresAbschluss in the database or through its
        /// property setter.
        /// </summary>
        private decimal saldo2VorJahr;
        private decimal vortrag2VorJahr;
        private decimal vortragVorJahr;
        private decimal vortrag;
        /// <summary>
        /// Stays null when the kunden row has no payment-term ID, meaning zahlBedID reads 0.
        /// </summary>
        private Zahlungsbedingung zahlungsBedingung;
        /// <summary>
        /// Only held in memory through the KontoSeite property. Load and Save do not touch it.
        /// </summary>
        private KontoSeite kontoSeite;
        /// <summary>
        /// The value 0 is treated as having no payment terms, and Load then sets Zahlungsbedingung
        /// to null.
        /// </summary>
        private int zahlBedID;
        /// <summary>
        /// Primary key of the PersonenKonto row, and the value kunden.KontoID must hold for Load to
        /// find the account.
        /// </summary>
        private int kontoID;
        public sbyte funtkion;
        public string umsatzKennzeichen;
        private WindowsControlLibrary.ZahlungsArt zahlungsArt;
        private WindowsControlLibrary.KontoArt kontoKennzeichen;
        /// <summary>
        /// Only held in memory. Neither Load nor Save reads or writes it.
        /// </summary>
        private bool automatikkonto;

        #endregion

        #region Konstruktoren und Destruktoren

        /// <summary>
        /// Neues Konto erstellen, Art des Kontos über die KontoArt erstellen
        /// </summary>
        /// <param name="user"></param>
        /// <param name="kontoArt"></param>
        public PersonKonto(Benutzerverwaltung.User user, KontoArt kontoArt)
        {
            // Used for a brand-new account. Unlike the ID constructor, no Load runs, so every
            // amount stays 0 and kontoNr, kundenID and Bezeichnung stay unset.
            this.user = user;
            dbConn = user.Datenbankverbindung;
            // Inserting happens right away, so merely constructing this object adds a
            // PersonenKonto row. That row is not linked to any kunden row here; PersonKontoLaden
            // writes the returned ID into kunden.kontoID afterwards.
            kontoID = dbConn.InsertValues_ID("PersonenKonto");
            kontoKennzeichen = kontoArt;
            // No version hash exists yet, so the locker is created with the ID only.
            rowVersionInfo = CreateRowVersionInfo();
        }

        /// <summary>
        /// Neues Konto, die ID bestimmt die art des Kontos, den Kunde, und Nummer des Kontos wird
        /// geladen.
        /// </summary>
        /// <param name="user"></param>
        /// <param name="ID"></param>
        public PersonKonto(Benutzerverwaltung.User user, int ID)
        {
            // Loads the account whose kunden.KontoID equals ID. An ID with no matching row, such
            // as the -1 passed by PersonKontoLaden, makes Load throw an ApplicationException.
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            kontoID = ID;
            Load();
        }

        #endregion

        #region Private Funktionen

        /// <summary>
        /// Kontodaten aus der DB laden
        /// </summary>
        private void Load()
        {
            // Joins personenkonto and kunden on PersonenKontoID = KontoID. The display name is
            // both company-name fields joined with one space, for example "Muster" and "GmbH" give
            // "Muster GmbH".
            using(WindowsControlLibrary.IDataReaderEx dr = dbConn.getResultReaderEx("SELECT pk.*,k.eTyp AS Typ,kundenID,k.Nummer AS Nummer,k.WaehrungID,k.ZBedID AS ZahlbedID,k.eZahlungsart AS Zahlungsart,CONCAT(k.aFirm1,' ', k.aFirm2) AS Bezeichnung,pk.VersionHash FROM personenkonto pk,kunden k WHERE k.KontoID=" + ID + " AND pk.PersonenKontoID=k.KontoID")) {
                // Throws when no matching row exists. The reader is disposed by the using block on
                // this path too.
                if(!dr.Read()) { throw new ApplicationException(Sprachtools.Translate("Das Konto wurde nicht gefunden")); }

                kontoNr = dr.GetInt32("Nummer");
                kundenID = dr.GetInt32("kundenID");
                währungID = dr.GetNullsafeInt("waehrungID");
                Bezeichnung = dr.GetString("Bezeichnung");
                // Only the Kunde partner type becomes KontoArt.Kunde; every other eTyp value is
                // treated as Lieferant.
                kontoKennzeichen = GeschäftspartnerTyp.GetByID(dr.GetInt32("Typ")) == GeschäftspartnerTyp.Kunde ? KontoArt.Kunde : KontoArt.Lieferant;
                umsatzHabenAktPeriode = dr.GetDecimal("fpUmsatzHabenAktPeriode");
                umsatzSollAktPeriode = dr.GetDecimal("fpUmsatzSollAktPeriode");
                umsatzSollJahr = dr.GetDecimal("fpUmsatzSollJahr");
                umsatzHabenJahr = dr.GetDecimal("fpUmsatzHabenJahr");

                umsatzSollVorJahr = dr.GetDecimal("fpUmsatzSollVorJahr");
                umsatzHabenVorJahr = dr.GetDecimal("fpUmsatzHabenVorJahr");

                umsatzSoll2VorJahr = dr.GetDecimal("fpUmsatzSoll2VorJahr");
                umsatzHaben2VorJahr = dr.GetDecimal("fpUmsatzHaben2VorJahr");

                umsatzSollVorPeriode = dr.GetDecimal("fpUmsatzSollVorperiode");
                umsatzHabenVorPeriode = dr.GetDecimal("fpUmsatzHabenVorperiode");

                umsatzSollFolgePeriode = dr.GetDecimal("fpUmsatzSollFolgePeriode");
                umsatzHabenFolgePeriode = dr.GetDecimal("fpUmsatzHabenFolgeperiode");

                umsatzSollLMVorJahr = dr.GetDecimal("fpUmsatzSollLMVorJahr");
                umsatzHabenLMVorJahr = dr.GetDecimal("fpUmsatzHabenLMVorJahr");

                umsatzSollGesamt = dr.GetDecimal("fpUmsatzSollGesamt");
                umsatzHabenGesamt = dr.GetDecimal("fpUmsatzHabenGesamt");

                saldo2VorJahr = dr.GetDecimal("fpSaldo2VorJahr");

                vortrag = dr.GetDecimal("fpVortrag");
                vortragVorJahr = dr.GetDecimal("fpVortragVorjahr");
                vortrag2VorJahr = dr.GetDecimal("fpVortrag2Vorjahr");

                zahlungsArt = WindowsControlLibrary.ZahlungsArt.GetByID(dr.GetInt32("Zahlungsart"));
                zahlBedID = dr.GetNullsafeInt("ZahlbedID");
                // The stored hash is read as a signed 64-bit value and cast to ulong for the
                // locker, which compares it later to detect changes by others.
                rowVersionInfo = CreateRowVersionInfo((ulong)dr.GetInt64("VersionHash"));
            }

            // Zahlungsbedingung
            Zahlungsbedingung = zahlBedID != 0 ? new Zahlungsbedingung(user, zahlBedID) : null;
        }

        #endregion

        #region Buchungsfunktionen
        /// <summary>
        /// Adds betrag to one period pair and to the matching year pair, chosen by the period's
        /// status. For example, 100 on Soll in the Aktuell period raises umsatzSollAktPeriode,
        /// umsatzSollJahr and umsatzSollGesamt by 100 each, while LtzMonVorjahr raises the
        /// LMVorJahr and VorJahr pair instead of Jahr. A locked period throws before anything
        /// changes.
        /// </summary>
        public void UmsatzBuchen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
        {
            // Abfrage ob die Buchungsperiode gesperrt ist
            if (buchPeriode.Gesperrt)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
            }

            // Runs before the amounts change because a granted lock triggers Load, so the
            // additions apply to the values stored now rather than to values read earlier. The
            // returned bool is not checked here; a lock held by someone else surfaces as an
            // ApplicationException.
            this.QueryEditmode();

            if (kontoSeite == KontoSeite.Soll)
            {
                // The status checks come first. Jahresabschluss.Vorläufig is only looked at when
                // the status is none of the four listed, and such a posting lands in the
                // previous-year totals alone.
                if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
                {
                    this.umsatzSollAktPeriode += betrag;
                    this.umsatzSollJahr += betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                {
                    this.umsatzSollFolgePeriode += betrag;
                    this.umsatzSollJahr += betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                {
                    this.umsatzSollVorPeriode += betrag;
                    this.umsatzSollJahr += betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                {
                    this.umsatzSollLMVorJahr += betrag;
                    this.umsatzSollVorJahr += betrag;
                }
                else if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    this.umsatzSollVorJahr += betrag;
                }
                else
                {
                    this.umsatzSollJahr += betrag;
                }
                // The total grows with every Soll posting, whichever branch was taken above.
                umsatzSollGesamt += betrag;
            }
            else
            {
                if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
                {
                    this.umsatzHabenAktPeriode += betrag;
                    this.umsatzHabenJahr += betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                {
                    this.umsatzHabenFolgePeriode += betrag;
                    this.umsatzHabenJahr += betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                {
                    this.umsatzHabenVorPeriode += betrag;
                    this.umsatzHabenJahr += betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                {
                    this.umsatzHabenLMVorJahr += betrag;
                    this.umsatzHabenVorJahr += betrag;
                }
                else if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    this.umsatzHabenVorJahr += betrag;
                }
                else
                {
                    this.umsatzHabenJahr += betrag;
                }
                umsatzHabenGesamt += betrag;
            }

            // Save writes every amount column, not only the ones changed above, so the values it
            // writes are those re-read by QueryEditmode plus this posting.
            this.Save();

            LeaveEditmode();
        }

        /// <summary>
        /// Posts into the current carry-forward with the same sign rule as the balances (Haben
        /// minus Soll). For example, vortrag 50 with 20 on Soll becomes 30, and 20 on Haben makes
        /// it 70.
        /// </summary>
        public void SaldenvortragBuchen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
        {
            // Abfrage ob die Buchungsperiode gesperrt ist
            if (buchPeriode.Gesperrt)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
            }

            this.QueryEditmode();

            this.vortrag = kontoSeite == KontoSeite.Soll ? this.vortrag - betrag : this.vortrag + betrag;

            this.Save();

            LeaveEditmode();
        }

        /// <summary>
        /// Works the same way as SaldenvortragBuchen, but on the previous year's carry-forward.
        /// </summary>
        public void SaldenvortragVorjahrBuchen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
        {
            // Abfrage ob die Buchungsperiode gesperrt ist
            if (buchPeriode.Gesperrt)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
            }

            this.QueryEditmode();

            this.vortragVorJahr = kontoSeite == KontoSeite.Soll ? this.vortragVorJahr - betrag : this.vortragVorJahr + betrag;

            this.Save();

            LeaveEditmode();
        }

        /// <summary>
        /// Reverses UmsatzBuchen by subtracting betrag from the same fields, using the same branch
        /// order. For example, removing 100 Soll from an Aktuell period lowers
        /// umsatzSollAktPeriode, umsatzSollJahr and umsatzSollGesamt by 100.
        /// </summary>
        public void UmsatzLöschen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
        {
            // Abfrage ob die Buchungsperiode gesperrt ist
            if (buchPeriode.Gesperrt)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
            }

            // For previous-year postings, the same amount is first taken back out of the current
            // year's carry-forward. SaldenvortragLöschen runs its own lock, save and release cycle
            // before this method takes the lock again.
            if ((buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr) || (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig))
            {
                this.SaldenvortragLöschen(betrag, kontoSeite, buchPeriode);
            }

            this.QueryEditmode();

            if (kontoSeite == KontoSeite.Soll)
            {
                if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
                {
                    this.umsatzSollAktPeriode -= betrag;
                    this.umsatzSollJahr -= betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                {
                    this.umsatzSollFolgePeriode -= betrag;
                    this.umsatzSollJahr -= betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                {
                    this.umsatzSollVorPeriode -= betrag;
                    this.umsatzSollJahr -= betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                {
                    this.umsatzSollLMVorJahr -= betrag;
                    this.umsatzSollVorJahr -= betrag;
                }
                else if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    this.umsatzSollVorJahr -= betrag;
                }
                else
                {
                    this.umsatzSollJahr -= betrag;
                }
                umsatzSollGesamt -= betrag;
            }
            else
            {
                if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
                {
					this.umsatzHabenAktPeriode -= betrag;
                    this.umsatzHabenJahr -= betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                {
                    this.umsatzHabenFolgePeriode -= betrag;
                    this.umsatzHabenJahr -= betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                {
                    this.umsatzHabenVorPeriode -= betrag;
                    this.umsatzHabenJahr -= betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                {
                    this.umsatzHabenLMVorJahr -= betrag;
                    this.umsatzHabenVorJahr -= betrag;
                }
                else if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    this.umsatzHabenVorJahr -= betrag;
                }
                else
                {
                    this.umsatzHabenJahr -= betrag;
                }
                umsatzHabenGesamt -= betrag;
            }

            this.Save();

            LeaveEditmode();
        }

        /// <summary>
        /// Undoes SaldenvortragBuchen on the current carry-forward. Soll adds betrag back, Haben
        /// subtracts it; for example, vortrag 30 with 20 on Soll returns to 50.
        /// </summary>
        public void SaldenvortragLöschen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
        {
            // Abfrage ob die Buchungsperiode gesperrt ist
            if (buchPeriode.Gesperrt)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
            }

            this.QueryEditmode();

            if (kontoSeite == KontoSeite.Soll)
            {
                this.vortrag += betrag;
            }
            else
            {
                this.vortrag -= betrag;
            }

            this.Save();

            LeaveEditmode();
        }

        /// <summary>
        /// Works the same way as SaldenvortragLöschen, but on the previous year's carry-forward.
        /// </summary>
        public void SaldenvortragVorjahrLöschen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
        {
            // Abfrage ob die Buchungsperiode gesperrt ist
            if (buchPeriode.Gesperrt)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
            }

            this.QueryEditmode();

            if (kontoSeite == KontoSeite.Soll)
            {
                this.vortragVorJahr += betrag;
            }
            else
            {
                this.vortragVorJahr -= betrag;
            }

            this.Save();

            LeaveEditmode();
        }
        #endregion

        // Eigenschaften

        #region Eigenschaften

        /// <summary>
        /// Kontonummer des Kontos, wenn möglich verwenden!
        /// </summary>
        public int ID
        {
            // Returns kontoID, the PersonenKonto key, which is not the same value as KontoNr.
            get
            {
                return this.kontoID;
            }
        }

        /// <summary>
        /// The setter changes only the in-memory number used by LtzUmsatz and KontoBebucht. Save
        /// does not store it.
        /// </summary>
        public int KontoNr
        {
            get
            {
                return this.kontoNr;
            }
            set
            {
                this.kontoNr = value;
            }
        }

        /// <summary>
        /// Built by Load from the two company-name fields. Setting it changes only this object.
        /// </summary>
        public string Bezeichnung
        {
            get { return this.bezeichnung; }
            set { this.bezeichnung = value; }
        }

        public int KundenID
        {
            get { return this.kundenID; }
        }

        public int WährungID
        {
            get { return this.währungID; }
        }

        /// <summary>
        /// Uses two queries to get the newest booking line for kontoNr. The first picks the line
        /// with the latest document date, breaking ties with the highest line ID. The second reads
        /// that line's amounts, its text and its date. The result is Haben minus Soll, so Haben 120
        /// / Soll 0 gives 120, and Soll 80 gives -80.
        /// </summary>
        public decimal LtzUmsatz
        {
            get
            {
                string id = dbConn.gettext("select buchungvorgangid from buchungsvorgang bv left join buchung b on b.buchungid=bv.buchungid " +
                                " where konto = " + this.kontoNr + " order by dateBelegDatum desc, buchungvorgangid desc limit 1 ");
                // A null ID means no booking line refers to this account number, and the result is
                // 0.
                if (id != null)
                {
                    decimal umsatz;
                    using (IDataReaderEx reader = dbConn.getResultReaderEx("select bv.fpumsatzsoll, bv.fpumsatzhaben, bu.dateBelegDatum,bu.aBuchungtext from Buchungsvorgang bv, buchung bu where bv.BuchungID = bu.BuchungID and bv.buchungvorgangID = " + id))
                    {
                        // The line was found by the first query but has no matching buchung row in
                        // the join; the result is then 0 and the text and date are left unchanged.
                        if (!reader.Read()) { this.ltzUmsatz = 0.00m; }
                        else
                        {
                            this.BuchungsText = (string)reader["aBuchungtext"];
                            this.DatumLtzUmsatz = reader.GetFenvitoDate("dateBelegDatum");
                            umsatz = reader.GetDecimal("fpumsatzhaben") - reader.GetDecimal("fpumsatzsoll");
                            this.ltzUmsatz = umsatz;
                        }
                    }
                }
                else
                    this.ltzUmsatz = 0.00m;

                return this.ltzUmsatz;
            }
        }
        public decimal UmsatzSollGesamt
        {
            get
            {
                return umsatzSollGesamt;
            }
            set
            {
                this.umsatzSollGesamt = value;
            }
        }

        public decimal UmsatzHabenGesamt
        {
            get
            {
                return umsatzHabenGesamt;
            }
            set
            {
                this.umsatzHabenGesamt = value;
            }
        }

        public decimal UmsatzSollAktPeriode
        {
            get
            {
                return umsatzSollAktPeriode;
            }
            set
            {
                this.umsatzSollAktPeriode = value;
            }
        }

        public decimal UmsatzHabenAktPeriode
        {
            get
            {
                return umsatzHabenAktPeriode;
            }
            set
            {
                this.umsatzHabenAktPeriode = value;
            }
        }

        public decimal UmsatzSollVorPeriode
        {
            get
            {
                return umsatzSollVorPeriode;
            }
            set
            {
                this.umsatzSollVorPeriode = value;
            }
        }

        public decimal UmsatzHabenVorPeriode
        {
            get
            {
                return umsatzHabenVorPeriode;
            }
            set
            {
                this.umsatzHabenVorPeriode = value;
            }
        }

        public decimal UmsatzSollFolgePeriode
        {
            get
            {
                return umsatzSollFolgePeriode;
            }
            set
            {
                this.umsatzSollFolgePeriode = value;
            }
        }

        public decimal UmsatzHabenFolgePeriode
        {
            get
            {
                return umsatzHabenFolgePeriode;
            }
            set
            {
                this.umsatzHabenFolgePeriode = value;
            }
        }

        public decimal UmsatzHabenJahr
        {
            get
            {
                return umsatzHabenJahr;
            }
            set
            {
                this.umsatzHabenJahr = value;
            }
        }

        public decimal UmsatzSollJahr
        {
            get
            {
                return umsatzSollJahr;
            }
            set
            {
                this.umsatzSollJahr = value;
            }
        }

        public decimal UmsatzHabenVorJahr
        {
            get
            {
                return umsatzHabenVorJahr;
            }
            set
            {
                this.umsatzHabenVorJahr = value;
            }
        }

        public decimal UmsatzSollVorJahr
        {
            get
            {
                return umsatzSollVorJahr;
            }
            set
            {
                this.umsatzSollVorJahr = value;
            }
        }

        public decimal UmsatzHaben2VorJahr
        {
            get
            {
                return umsatzHaben2VorJahr;
            }
            set
            {
                this.umsatzHaben2VorJahr = value;
            }
        }

        public decimal UmsatzSoll2VorJahr
        {
            get
            {
                return umsatzSoll2VorJahr;
            }
            set
            {
                this.umsatzSoll2VorJahr = value;
            }
        }

        public decimal UmsatzSollLMVorJahr
        {
            get
            {
                return umsatzSollLMVorJahr;
            }
            set
            {
                this.umsatzSollLMVorJahr = value;
            }
        }

        public decimal UmsatzHabenLMVorJahr
        {
            get
            {
                return umsatzHabenLMVorJahr;
            }
            set
            {
                this.umsatzHabenLMVorJahr = value;
            }
        }

        /// <summary>
        /// The current balance without next-period postings. For example, Vortrag 100, HabenJahr
        /// 500 and SollJahr 200 give SaldoAktuell 400; Folge Haben 50 and Soll 10 subtract 40,
        /// giving 360.
        /// </summary>
        public decimal SaldoAktPeriode
        {
            get
            {
                return SaldoAktuell - (umsatzHabenFolgePeriode - umsatzSollFolgePeriode);
            }
        }

        /// <summary>
        /// Carry-forward plus the year's net Haben; with Vortrag 100, Haben 500 and Soll 200 the
        /// result is 400.
        /// </summary>
        public decimal SaldoAktuell
        {
            get
            {
                return Vortrag + (UmsatzHabenJahr - UmsatzSollJahr);
            }
        }

        /// <summary>
        /// Same formula, built from the previous year's carry-forward and turnover.
        /// </summary>
        public decimal SaldoVorJahr
        {
            get
            {
                return VortragVorJahr + (UmsatzHabenVorJahr - UmsatzSollVorJahr);
            }
        }

        /// <summary>
        /// Stored rather than computed. VorlJahresAbschluss sets it from the old previous-year
        /// values.
        /// </summary>
        public decimal Saldo2VorJahr
        {
            get
            {
                return saldo2VorJahr;
            }
            set
            {
                saldo2VorJahr = value;
            }
        }

        public decimal Vortrag
        {
            get
            {
                return vortrag;
            }
            set
            {
                vortrag = value;
            }
        }

        public decimal VortragVorJahr
        {
            get
            {
                return vortragVorJahr;
            }
            set
            {
                vortragVorJahr = value;
            }
        }

        public decimal Vortrag2VorJahr
        {
            get
            {
                return vortrag2VorJahr;
            }
            set
            {
                vortrag2VorJahr = value;
            }
        }

        /// <summary>
        /// Sums Restbetrag Haben minus Soll over this partner's open items whose eStatus is not 0.
        /// IFNULL makes the result 0 when there are none, so result[0] always holds a number.
        /// </summary>
        public decimal OffenePosten
        {
            get
            {
                string sql = "SELECT IFNULL(SUM(fpRestbetragHaben-fpRestbetragSoll),0.0) FROM offene_posten "
                                + " WHERE eStatus <> 0 AND KundenID = " + this.kundenID;
                // Takes the first value of the single returned column, which the aggregate query
                // always returns as exactly one row.
                System.Collections.IList result = dbConn.getSingleColumn_Raw(sql);
                return Convert.ToDecimal(result[0]);
            }
        }
        /// <summary>
        /// Den Standard (=nicht kostenstellenbezogenen) Steuerschlüssel ermitteln.
        /// </summary>
        public Steuerschlüssel Steuerschlüssel
        {
            // Does not depend on this account: it loads key 0 for the globally current user, not
            // for the user passed to the constructor.
            get
            {
                return Steuerschlüssel.SteuerschlüsselLaden(User.Current,0);
            }
            set
            {
                // The key cannot be assigned through this account, so any set throws.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Fixed value; every instance reports itself as a person account.
        /// </summary>
        public KontoFunktion Funktion
        {
            get 
            {
                return KontoFunktion.Personkonto;
            }
        }

        /// <summary>
        /// Fixed false, so cost-centre accounting is never reported for these accounts.
        /// </summary>
        public bool KSTRechnung
        {
            get { return false; }
        }

        public Zahlungsbedingung Zahlungsbedingung
        {
            get
            {
                return this.zahlungsBedingung;
            }
            set
            {
                this.zahlungsBedingung = value;
            }
        }

        public WindowsControlLibrary.ZahlungsArt ZahlungsArt
        {
            get
            {
                return this.zahlungsArt;
            }
            set
            {
                this.zahlungsArt = value;
            }
        }

        public KontoSeite KontoSeite
        {
            get
            {
                return this.kontoSeite;
            }
            set
            {
                this.kontoSeite = value;
            }
        }

        public KontoArt KontoArt
        {
            get
            {
                return kontoKennzeichen;
            }
        }

        public bool Automatikkonto
        {
            get
            {
                return automatikkonto;
            }
            set
            {
                this.automatikkonto = value;
            }
        }

        /// <summary>
        /// Fixed true for every person account, next to Saldenvortragkonto being fixed false.
        /// </summary>
        public bool Saldoübernahme
        {
            get
            {
                return true;
            }
        }

        public bool Saldenvortragkonto
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// True as soon as one booking has kontoNr as its Soll or Haben account; the LIMIT 1 stops
        /// at the first hit. Delete refuses to delete when this is true.
        /// </summary>
        public bool KontoBebucht
        {
            get
            {
                string sql = "SELECT BuchungID FROM buchung WHERE KontoSoll=" + this.kontoNr
                            + " OR KontoHaben=" + this.kontoNr + " LIMIT 1";
                if (dbConn.gettext(sql) == null)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// IsNew and Modified always return false, and SetModified and Reject below do nothing.
        /// Changes reach the database only through explicit Save calls.
        /// </summary>
        public bool IsNew
        {
            get { return false; }
        }

        public bool Modified
        {
            get { return false; }
        }

        public void SetModified()
        {
        }

        public void Reject()
        {
        }
        #endregion

        // Methoden
        #region Methoden

        /// <summary>
        /// Kontodaten in die DB schreiben
        /// </summary>
        public void Save()
        {
            // Updates exactly 20 amount columns of this PersonenKonto row. Number, name, currency,
            // payment terms and the other in-memory settings are not written. Save does not take
            // the lock itself; the booking methods call it between QueryEditmode and
            // LeaveEditmode.
            dbConn.UpdateValues("PersonenKonto", "PersonenkontoID = " + kontoID,
                new Parameter("fpUmsatzSollAktPeriode", UmsatzSollAktPeriode),
                new Parameter("fpUmsatzHabenAktPeriode", UmsatzHabenAktPeriode),
                new Parameter("fpUmsatzSollFolgePeriode", UmsatzSollFolgePeriode),
                new Parameter("fpUmsatzHabenFolgePeriode", UmsatzHabenFolgePeriode),
                new Parameter("fpUmsatzSollVorperiode", UmsatzSollVorPeriode),
                new Parameter("fpUmsatzHabenVorperiode", UmsatzHabenVorPeriode),
                new Parameter("fpUmsatzSollLMVorjahr", UmsatzSollLMVorJahr),
                new Parameter("fpUmsatzHabenLMVorjahr", UmsatzHabenLMVorJahr),
                new Parameter("fpUmsatzSollJahr", UmsatzSollJahr),
                new Parameter("fpUmsatzHabenJahr", UmsatzHabenJahr),
                new Parameter("fpUmsatzSollVorJahr", UmsatzSollVorJahr),
                new Parameter("fpUmsatzHabenVorJahr", UmsatzHabenVorJahr),
                new Parameter("fpUmsatzSoll2VorJahr", UmsatzSoll2VorJahr),
                new Parameter("fpUmsatzHaben2VorJahr", UmsatzHaben2VorJahr),
                new Parameter("fpUmsatzSollGesamt", UmsatzSollGesamt),
                new Parameter("fpUmsatzHabenGesamt", UmsatzHabenGesamt),
                new Parameter("fpVortrag", Vortrag),
                new Parameter("fpVortragVorJahr", VortragVorJahr),
                new Parameter("fpVortrag2VorJahr", Vortrag2VorJahr),
                new Parameter("fpSaldo2VorJahr", Saldo2VorJahr)
            );
            // Reports the write to the locker after the update, so its version state follows the
            // row.
            rowVersionInfo.Modify();
        }

        /// <summary>
        /// Passes on the locker's Changed flag.
        /// </summary>
        public bool DataRowLocker_Changed
        {
            get { return rowVersionInfo.Changed; }
        }
        /// <summary>
        /// Kontodaten aus der DB löschen
        /// </summary>
        public void Delete()
        {
            // The record is locked before the usage check. The lock is released afterwards, both
            // on success and when the exception is thrown.
            this.QueryEditmode();
            try
            {
            // Zuerst prüfen, ob das Konto bereits verwendet wird, und nur im Notfall löschen
            if (this.KontoBebucht == false)
            {
                // Removes only the PersonenKonto row. The kunden row that links to it through
                // KontoID is not changed here.
                dbConn.nonquery("Delete from PersonenKonto where PersonenkontoID=" + ID);
            }
            else
            {
                throw new ApplicationException(Sprachtools.Translate("Das Konto darf nicht gelöscht werden."));
            }
            }
            finally
            {
                LeaveEditmode();
            }
        }


        /// <summary>
        /// Personenkonto in den Editmodus versetzen. Falls das bereits jemand anders macht, wird man hier benachrichtigt
        /// </summary>
        public bool QueryEditmode()
        {
            // Returns true only when the locker grants edit mode. In that case Load re-reads every
            // field and swaps in a new locker with the current hash. When it returns false,
            // nothing is reloaded.
            try
            {
                if (rowVersionInfo.QueryEditmode())
                {
                    Load();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (WindowsControlLibrary.EditmodeFailedException ex)
            {
                // Turns the locker's conflict into a translated message naming this account number
                // and the full name of the user who holds the lock.
                throw new ApplicationException(Sprachtools.Translate("Das Personenkonto Nr.{0} kann nicht bearbeitet werden da es bereits von {1} bearbeitet wird", kontoNr, ex.User.VollName));
            }
        }
        /// <summary>
        /// Personenkonto aus dem Editmodus lassen.
        /// </summary>
        public void LeaveEditmode()
        {
            // Called on whatever locker is current, which after a successful QueryEditmode is the
            // one Load created.
            this.rowVersionInfo.LeaveEditmode();
        }
        public bool Editiermodus
        {
            get { return this.rowVersionInfo.Editiermodus; }
        }
        /// <summary>
        /// Used by the new-account constructor, which has no stored version to compare against.
        /// </summary>
        private WindowsControlLibrary.DataRowLocker CreateRowVersionInfo()
        {
            return new DataRowLocker(user, "Personenkonto", "PersonenkontoID", this.ID);
        }
        /// <summary>
        /// Used by Load with the VersionHash just read from the row.
        /// </summary>
        private WindowsControlLibrary.DataRowLocker CreateRowVersionInfo(ulong VersionHash)
        {
            return new DataRowLocker(user, "Personenkonto", "PersonenkontoID", this.ID, VersionHash);
        }
        #endregion

        #region Statische Funktionen (ex Unit1)

        /// <summary>
        /// Ersten Kunden holen
        /// </summary>
        /// <param name="kontoArt"><see cref="KontoArt.Lieferant"/>
        /// <see cref="KontoArt.Kunde"/></param>
        /// <returns>Konto als Objekt, null wenn nicht gefunden</returns>
        public static PersonKonto ErstesKonto(KontoArt kontoArt)
        {
            // Despite its name, this variable holds the lowest account number (kunden.Nummer) of
            // the given partner type, not a kundenID. It is passed on as the number to
            // PersonKontoLaden.
            string kundenID;
            if (kontoArt == KontoArt.Lieferant)
            {
                kundenID = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
                    "select min(nummer) from kunden where kundenID <>" + DefaultLieferantID + " and eTyp=" + GeschäftspartnerTyp.Lieferant.ID);
            }
            else
            {
                kundenID = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
                    "select min(nummer) from kunden where kundenID <>" + DefaultKundenID + " and eTyp=" + GeschäftspartnerTyp.Kunde.ID);
            }

            // A null result means no matching partner, and the caller gets null instead of an
            // account.
            if (kundenID == null) return null;

            // Parses the returned number and loads or creates the account for it. If the partner
            // has no account yet, PersonKontoLaden creates one.
            return PersonKontoLaden(Benutzerverwaltung.User.Current, Int32.Parse(kundenID), kontoArt);
        }

        /// <summary>
        /// Letzen Kunden holen
        /// </summary>
        /// <param name="kontoArt"><see cref="KontoArt.Lieferant"/>
        /// <see cref="KontoArt.Kunde"/></param>
        /// <returns>Konto als Objekt, null wenn nicht gefunden</returns>
        public static PersonKonto LetztesKonto(KontoArt kontoArt)
        {
            // Same as ErstesKonto, but picks the highest number with max(nummer).
            string kundenID;
            if (kontoArt == KontoArt.Lieferant)
            {
                kundenID = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
                    "select max(nummer) from kunden where kundenID <>" + DefaultLieferantID + " and eTyp=" + GeschäftspartnerTyp.Lieferant.ID);
            }
            else
            {
                kundenID = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
                    "select max(nummer) from kunden where kundenID <>" + DefaultKundenID + " and eTyp=" + GeschäftspartnerTyp.Kunde.ID);
            }

            if (kundenID == null) return null;

            return PersonKontoLaden(Benutzerverwaltung.User.Current, Int32.Parse(kundenID), kontoArt);
        }

        /// <summary>
        /// Personenkonto als Objekt laden.
        /// </summary>
        /// <param name="user"></param>
        /// <param name="nummer">Kontonummer</param>
        /// <param name="kontoArt"></param>
        /// <returns>Konto als Objekt</returns>
        public static PersonKonto PersonKontoLaden(Benutzerverwaltung.User user, int nummer, KontoArt kontoArt)
        {
            // Finds the kunden row for nummer, filtered by eTyp for Kunde or Lieferant. Any other
            // KontoArt matches the number alone. It then loads the linked account or creates and
            // links a new one, so it can write to the database.
            string kundenID;
            if (kontoArt == KontoArt.Lieferant)
            {
                kundenID = user.Datenbankverbindung.gettext("select kundenID from kunden where nummer=" + nummer +
                    " and eTyp=" + (int)GeschäftspartnerTyp.Lieferant);
            }
            else if (kontoArt == KontoArt.Kunde)
            {
                kundenID = user.Datenbankverbindung.gettext("select kundenID from kunden where nummer=" + nummer +
                    " and eTyp=" + (int)GeschäftspartnerTyp.Kunde);
            }
            else
            {
                kundenID = user.Datenbankverbindung.gettext("select kundenID from kunden where nummer=" + nummer);
            }

            PersonKonto PersonKontoLaden;
            // No partner has this number. Loading ID -1 then throws the "not found"
            // ApplicationException unless such a KontoID exists.
            if (kundenID == null)
            {
                PersonKontoLaden = new PersonKonto(user, -1);
            }
            else
            {
                string id;
                if (kontoArt == KontoArt.Lieferant)
                {
                    id = user.Datenbankverbindung.gettext("select kontoID from kunden where nummer=" + nummer +
                        " and eTyp=" + (int)GeschäftspartnerTyp.Lieferant);
                }
                else if (kontoArt == KontoArt.Kunde)
                {
                    id = user.Datenbankverbindung.gettext("select kontoID from kunden where nummer=" + nummer +
                        " and eTyp=" + (int)GeschäftspartnerTyp.Kunde);
                }
                else
                {
                    id = user.Datenbankverbindung.gettext("select kontoID from kunden where nummer=" + nummer);
                }

                // The partner is already linked to an account, so it is loaded directly by that
                // KontoID.
                if (id != null)
                {
                    // Einen Treffer in der FiBu-Kundensicht gefunden (:-)
                    // Kunden-ID merken
                    PersonKontoLaden = new PersonKonto(user, Int32.Parse(id));
                }
                else
                {
                    // Kunde muss evtl. noch dem FiBu-System hinzugefuegt werden...
                    // Wenn man von der FiBu-KundenSicht sich in die personenbezogenen
                    // Stammdaten einklinkt, kommt man in die KundenSuche - dann natürlich
                    // auch auf richtige Kontonummer kommen und dann JETZT gerade angelegt
                    // werden muss!!!

                    if (kontoArt != KontoArt.Lieferant && kontoArt != KontoArt.Kunde)
                    {
                        // With no type given, the type is read from the partner row; every eTyp
                        // other than Kunde is treated as Lieferant, matching Load.
                        id = user.Datenbankverbindung.gettext("select eTyp from kunden where nummer=" + nummer);
                        kontoArt = GeschäftspartnerTyp.GetByID(Int32.Parse(id)) == GeschäftspartnerTyp.Kunde ? KontoArt.Kunde : KontoArt.Lieferant;
                    }

                    // Constructing this object inserts a new PersonenKonto row and reserves its
                    // ID.
                    PersonKontoLaden = new PersonKonto(user, kontoArt);
                    if (kontoArt == KontoArt.Lieferant)
                    {
                        // Links the new account by writing its ID into kunden.kontoID, limited to
                        // the rows with this number and type. Every non-Lieferant case goes to the
                        // Kunde branch.
                        user.Datenbankverbindung.UpdateValues("kunden", "Nummer=" + nummer +
                            " and eTyp=" + (int)GeschäftspartnerTyp.Lieferant,
                        new WindowsControlLibrary.Parameter("kontoID", PersonKontoLaden.ID));
                    }
                    else
                    {
                        user.Datenbankverbindung.UpdateValues("kunden", "Nummer=" + nummer +
                            " and eTyp=" + (int)GeschäftspartnerTyp.Kunde,
                        new WindowsControlLibrary.Parameter("kontoID", PersonKontoLaden.ID));
                    }

                    // Kunden-ID merken
                    PersonKontoLaden = new PersonKonto(user, PersonKontoLaden.ID);
                }
            }
            return PersonKontoLaden;
        }

        public static void PeriodenAbschluss(WindowsControlLibrary.DB_Connection dbConn)
        {
            // Shifts every account's period columns one step in one statement: Vor gets Akt, Akt
            // gets Folge, and Folge becomes 0. For example, Akt 100 and Folge 30 become Vor 100,
            // Akt 30 and Folge 0. The assignments are ordered so each column is read before it is
            // overwritten, and Jahr and Gesamt stay as they are.
            dbConn.nonquery("Update Personenkonto set " +
                     " fpUmsatzSollVorPeriode = fpUmsatzSollAktPeriode, " +
                     " fpUmsatzHabenVorPeriode = fpUmsatzHabenAktPeriode, " +

                     " fpUmsatzSollAktPeriode = fpUmsatzSollFolgePeriode, " +
                     " fpUmsatzHabenAktPeriode = fpUmsatzHabenFolgePeriode, " +

                     " fpUmsatzSollFolgePeriode = " + DB_Connection.DecimalToDBDecimal(0.00m) + ", " +
                     " fpUmsatzHabenFolgePeriode =  " + DB_Connection.DecimalToDBDecimal(0.00m) + "");
        }

        public static void VorlJahresAbschluss(WindowsControlLibrary.DB_Connection dbConn)
        {
            // Moves every account one year back. The carry-forward and turnover of two years ago
            // take the old previous-year values. Saldo2VorJahr gets the old SaldoVorJahr formula.
            // The previous year takes the year totals minus next-period postings. The new year
            // keeps only those next-period postings, and the carry-forward becomes 0. For example,
            // SollJahr 1000, SollFolge 100 and SollAkt 200 give SollVorJahr 900, SollJahr 100,
            // SollLMVorJahr 200, SollAkt 100 and SollFolge 0.
            dbConn.nonquery("Update Personenkonto set " +
                 " fpVortrag2VorJahr = fpVortragVorJahr, " +
                 " fpSaldo2VorJahr = fpVortragVorJahr+(fpUmsatzHabenVorJahr-fpUmsatzSollVorJahr), " +
                 " fpUmsatzSoll2VorJahr = fpUmsatzSollVorJahr, " +
                 " fpUmsatzHaben2VorJahr = fpUmsatzHabenVorJahr, " +

                 " fpVortragVorJahr = fpVortrag, " +
                 " fpUmsatzSollVorJahr = fpUmsatzSollJahr-fpUmsatzSollFolgePeriode, " +
                 " fpUmsatzHabenVorJahr = fpUmsatzHabenJahr-fpUmsatzHabenFolgePeriode, " +

                 " fpVortrag = " + DB_Connection.DecimalToDBDecimal(0.00m) + ", " +
                 " fpUmsatzSollJahr = fpUmsatzSollFolgePeriode, " +
                 " fpUmsatzHabenJahr = fpUmsatzHabenFolgePeriode, " +

                 " fpUmsatzSollVorPeriode = " + DB_Connection.DecimalToDBDecimal(0.00m) + ", " +
                 " fpUmsatzHabenVorPeriode = " + DB_Connection.DecimalToDBDecimal(0.00m) + ", " +

                 " fpUmsatzSollLMVorjahr = fpUmsatzSollAktPeriode, " +
                 " fpUmsatzHabenLMVorjahr = fpUmsatzHabenAktPeriode, " +

                 " fpUmsatzSollAktPeriode = fpUmsatzSollFolgePeriode, " +
                 " fpUmsatzHabenAktPeriode = fpUmsatzHabenFolgePeriode, " +

                 " fpUmsatzSollFolgePeriode = " + DB_Connection.DecimalToDBDecimal(0.00m) + ", " +
                 " fpUmsatzHabenFolgePeriode =  " + DB_Connection.DecimalToDBDecimal(0.00m) + "");
        }

        public static void JahresAbschluss(WindowsControlLibrary.DB_Connection dbConn)
        {
        }

        #endregion
    }
}
