/*
 * Represents one row of the zahlung table and posts that payment to the ledger. The type-based
 * constructor inserts a row at once and takes its new ID, while the ID-based constructor reads an
 * existing row through Load. Edits go through QueryEditmode, LeaveEditmode and Save, which
 * coordinate with a DataRowLocker. Verbuchen runs inside one database transaction: it builds a
 * Standardbuchung, books every open item of every Zahlungsposition (payment, discount with tax
 * split, exchange-rate difference), closes or updates the items and their source documents, adds
 * the closing lines, marks the payment posted and saves it. Any exception rolls the whole
 * transaction back; when the FiBu parameter selects the DATEV interface for all bookings,
 * DatevZahlungVerbuchen does the same with one entry per position.
 */
namespace BuchungModul {
    using System;
    using System.Collections.Generic;
    using System.Data;

    using FiBuModul;

    using BelegeModul;

    using WährungsModul;

    using Benutzerverwaltung;

    using Fenvito.Globalization;

    using WindowsControlLibrary;
    using WindowsControlLibrary.Data;

    /// <summary>
    /// Keeps the header values in fields, writes them back in a single update in Save, and reuses
    /// the posting fields below as shared working state while Verbuchen or DatevZahlungVerbuchen
    /// runs.
    /// </summary>
    public class Zahlung : ILockableDatensatz {
        
        private User user;
        private DB_Connection dbConn;
        /// <summary>
        /// Lock and row-version helper for this row. It is built only after zahlungID is known, is
        /// replaced whenever Load runs, and is used by QueryEditmode, LeaveEditmode, Editiermodus
        /// and Save.
        /// </summary>
        private DataRowLocker rowVersionInfo;
        /// <summary>
        /// Set by SetModified. Cleared by Save, Reject, a committed posting and a committed delete.
        /// </summary>
        bool modified = false;
        bool deleted = false;
        /// <summary>
        /// Null makes DatumFällig return the current database date instead, so Save then writes
        /// that date.
        /// </summary>
        FenvitoDate datumFällig=null;
        FenvitoDate datumErstellt=null;
        Herkunft herkunft;
        bool verbucht;
        ZahlungsArt zahlungsArt;
        decimal gesamtBetrag;
        decimal gesamtBetragVorkommastellen;
        long gesamtBLZ;
        long gesamtKontoNr;
        int anzahlDatensätze;
        SachKonto sachKonto;
        /// <summary>
        /// Divisor that converts the payment currency into the client currency, e.g. GesamtBetrag
        /// 1100 with Kurs 1.1 gives a posted amount of 1000. The first constructor sets it to 1,
        /// which leaves amounts unchanged.
        /// </summary>
        decimal kurs;
        /// <summary>
        /// Compared with the current user's client currency to decide whether foreign-currency
        /// conversion applies. The Währung setter keeps this ID in step with the cached object.
        /// </summary>
        int währungID;
        /// <summary>
        /// Resolved lazily from währungID on first read of Währung.
        /// </summary>
        Währung währung=null;
        int buchungID;
        /// <summary>
        /// Assigned by the insert in the first constructor or passed to the second. Every query,
        /// update and lock on this object is keyed on it.
        /// </summary>
        int zahlungID;
        // Firmendaten
        string name;
        string name2;
        long blz;
        long kontoNr;
        // Auslandsüberweisungen
        long blz_A;
        long kontoNr_A;
        string währung_A;
        string dateiname;
        /// <summary>
        /// Both lists start as null and are filled from the database on first access, then cached
        /// for the life of the object.
        /// </summary>
        List<Zahlungsposition> zahlungspositionList = null;
        List<OffenePosten> opList = null;
        /// <summary>
        /// bearbeiterID holds the loaded value. Save writes the current user's ID instead.
        /// </summary>
        int bearbeiterID, sachkontoID;
        LaufendeNummer lfdNummer;

        // Wird beim Buchen benutzt
        Standardbuchung aktBuchung;
        Buchungsvorgang aktBuchungsvorgang;
        IKontoInterface kontoHaben, kontoSoll;
        KontoSeite kontoSeite;
        /// <summary>
        /// These four values are set only through their properties and are not part of Load or
        /// Save.
        /// </summary>
        bool awvMeldung;
        string strasse;
        string ort;
        string bankname;

        /// <summary>
        /// Creates a new payment. The creation time comes from the database clock, the currency is
        /// the client's currency and the rate is 1. A row holding only the payment type is inserted
        /// immediately, so the record exists in the database even if Save is never called. The
        /// locker is created last because it needs the ID returned by the insert.
        /// </summary>
        public Zahlung(User user, ZahlungsArt zahlungsArt) {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            this.DatumErstellt = new FenvitoDate(user.Datenbankverbindung.GetDateTime());
            this.sachkontoID = 0;
            this.BuchungID = 0;
            this.währungID = user.Mandant.WährungID;
            this.kurs = 1.00M;

            // Sequence number over the LfdNummer column of table Zahlung, with the filter string
            // "bVerbucht = 0" passed through to LaufendeNummer.
            this.lfdNummer = new LaufendeNummer(dbConn, false, "Zahlung", "LfdNummer", "bVerbucht = 0");

            ZahlungsArt = zahlungsArt;
            // InsertValues_ID returns the key of the new row, and that key becomes this payment's
            // ID.
            zahlungID = dbConn.InsertValues_ID("Zahlung", new Parameter("eZahlungsart", ZahlungsArt));

            this.rowVersionInfo = CreateRowVersionInfo();
        }

        /// <summary>
        /// Opens an existing payment. Load throws an ApplicationException if no row has this ID.
        /// </summary>
        public Zahlung(User user, int id) {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            this.zahlungID = id;

            Load();
        }

        /// <summary>
        /// Reads every stored column into the fields, mostly through the property setters. A
        /// SachKontoID of 0 means no account object is created. The sequence number is rebuilt from
        /// its stored string. The locker is recreated at the end, so an existing DataRowLocker
        /// object is replaced on each call, including calls from QueryEditmode.
        /// </summary>
        void Load() {
            using (IDataReaderEx r = dbConn.getResultReaderEx("SELECT * FROM zahlung WHERE ZahlungID=" + zahlungID)) {
                if (!r.Read()) {
                    throw new ApplicationException(Sprachtools.Translate("Die Zahlung konnte nicht gefunden werden."));
                }
                this.BuchungID = r.GetNullsafeInt("BuchungID");
                KontoNr = r.GetInt64("Kontonummer");
                BLZ = r.GetInt64("BLZ");
                this.sachkontoID = r.GetNullsafeInt("SachKontoID");
                // 0 stands for "no account" and leaves sachKonto null. Save then writes null as
                // the account parameter.
                this.sachKonto = this.sachkontoID != 0 ? new SachKonto(user, this.sachkontoID) : null;
                this.bearbeiterID = r.GetNullsafeInt("BearbeiterID");
                DatumErstellt = r.GetFenvitoDate("dateErstellt");
                DatumFällig = r.GetFenvitoDate("dateFaellig");
                Herkunft = (Herkunft)r.GetInt32("eHerkunft");
                ZahlungsArt = ZahlungsArt.GetByID(r.GetInt32("eZahlungsart"));
                GesamtBetrag = r.GetDecimal("fpGesamtBetrag");
                GesamtBLZ = r.GetInt64("GesamtBLZ");
                GesamtKontoNr = r.GetInt64("GesamtKontoNr");
                AnzahlDatensätze = r.GetInt32("AnzahlC");
                lfdNummer = new LaufendeNummer(r.GetString("LfdNummer"));
                Verbucht = r.GetBoolean("bVerbucht");
                dateiname = r.GetString("aDateiname");
                name = r.GetString("aFirmenname");
                name2 = r.GetString("aFirmenname2");
                // Only the ID is replaced here. A Währung object cached earlier in this instance
                // is kept.
                währungID = r.GetNullsafeInt("WaehrungID");
                kurs = r.GetDecimal("fpZahlungskurs");
            }

            rowVersionInfo = CreateRowVersionInfo();
        }

        
        
        /// <summary>
        /// Posts the payment against the bank or cash account konto. A payment already marked
        /// Verbucht is refused. Every row change from here to the commit shares one transaction,
        /// and a failure at any step rolls all of them back and rethrows. On success sachKonto,
        /// BuchungID and Verbucht are set and saved.
        /// </summary>
        public void Verbuchen(Sitzung aktSitzung, IKontoInterface konto, DateTime belegdatum, string belegNr, string buchungstext) {
            if (Verbucht) {
                throw new ApplicationException(Sprachtools.Translate("Die Zahlung ist bereits gebucht."));
            }
            // In DATEV mode the per-position variant does the whole posting and this method
            // returns without building its own entry.
            if (FiBuParameter.GetFibuParameter().DatevSchnittstelle == DatevSchnittstelle.alleBuchungen) {
                DatevZahlungVerbuchen(aktSitzung, konto, belegdatum, belegNr, buchungstext);
                return;
            }
            try {
                dbConn.BeginTransaction();

                FiBuParameter fparams = FiBuParameter.GetFibuParameter(user);                
                /* ************************Verbuchung auf Gesamtsumme*********************** */
                aktBuchung = new Standardbuchung(user);
                aktBuchung.Belegdatum = belegdatum;
                aktBuchung.SitzungID = aktSitzung.SitzungID;
                aktBuchung.Herkunft = Herkunft.Zahlungsmodul;
                aktBuchung.BuchungDatum = user.Datenbankverbindung.GetDate();
                aktBuchung.AktPeriode = aktSitzung.AktPeriode;
                aktBuchung.BuchungText = buchungstext;
                aktBuchung.Belegnummer1 = belegNr;
                
                // Conversion applies only to a foreign transfer whose currency differs from the
                // client's currency. Example: GesamtBetrag 1100 at Kurs 1.1 posts 1000.00; every
                // other case posts GesamtBetrag unchanged.
                if (ZahlungsArt == ZahlungsArt.Auslandsüberweisung && währungID != Benutzerverwaltung.User.Current.Mandant.WährungID) {
                    aktBuchung.Betrag = FMath.Round(GesamtBetrag / Kurs); // Zahlungsbetrag in Mandantenwährung
                }
                else {
                    aktBuchung.Betrag = GesamtBetrag;
                }

                // The header uses tax key 0. Discount tax is taken from each open item's original
                // tax key further down.
                aktBuchung.AktStSchl = new Steuerschlüssel(user, 0);
                aktBuchung.SkontoEin = true;

                aktBuchung.Kurs = Kurs;
                aktBuchung.Währung = Währung;

                // Direct debit: debit the chosen account and credit the receivables collective
                // account. Transfer, cheque and foreign transfer: debit the payables collective
                // account and credit the chosen account. Any other type throws, which rolls the
                // transaction back.
                if (ZahlungsArt == ZahlungsArt.Lastschrift) {
                    aktBuchung.KontoSoll = konto;
                    aktBuchung.KontoHaben = new SachKonto(this.user, fparams.Forderungenkonto.ID); // Konto als ID
                }
                else if (ZahlungsArt == ZahlungsArt.Überweisung || ZahlungsArt == ZahlungsArt.Scheck || ZahlungsArt == ZahlungsArt.Auslandsüberweisung) {
                    aktBuchung.KontoSoll = new SachKonto(this.user, fparams.Verbindlichkeitenkonto.ID); // Konto als ID
                    aktBuchung.KontoHaben = konto;
                }
                else {
                    throw new ApplicationException(Sprachtools.Translate("Die Buchung der Zahlung dieser Art wird nicht unterstützt!"));
                }

                // The header is posted before any Buchungsvorgang refers to it. Its ID is read at
                // the end as the payment's BuchungID.
                aktBuchung.BuchungVerbuchen();                

                /* ************************Verbuchung auf die OPs*********************** */
                decimal betrag;
                decimal tmpBetrag;
                // Each open item is put into edit mode and left again at the end of its own
                // iteration.
                foreach (Zahlungsposition zp in Zahlungsposition) {
                    foreach (OffenePosten op in zp.OffenePosten) {
                        op.QueryEditmode();
                        // The side follows the sign of payment plus discount. For a direct debit a
                        // negative sum goes to Haben and zero or more goes to Soll. For transfers
                        // a positive sum goes to Soll and zero or less goes to Haben, so a zero
                        // amount lands on opposite sides for the two groups.
                        if (ZahlungsArt == ZahlungsArt.Lastschrift) {
                            kontoSoll = op.Geschäftspartner.PersonKonto;
                            kontoHaben = konto;
                            if (op.ZahlungsBetrag + op.SkontoAbzug < 0) {
                                kontoSeite = KontoSeite.Haben;
                            }
                            else {
                                kontoSeite = KontoSeite.Soll;
                            }
                        }
                        else if (ZahlungsArt == ZahlungsArt.Überweisung || ZahlungsArt == ZahlungsArt.Scheck || ZahlungsArt == ZahlungsArt.Auslandsüberweisung) {
                            kontoSoll = op.Geschäftspartner.PersonKonto;
                            kontoHaben = konto;
                            if (op.ZahlungsBetrag + op.SkontoAbzug > 0) {
                                kontoSeite = KontoSeite.Soll;
                            }
                            else {
                                kontoSeite = KontoSeite.Haben;
                            }
                        }
                        else {
                            throw new ApplicationException(Sprachtools.Translate("Die Buchung der Zahlung dieser Art wird nicht unterstützt!"));
                        }

                        // Brutto Basisbetrag in Mandantenwährung
                        tmpBetrag = FMath.Round(System.Math.Abs(op.ZahlungsBetrag) + op.SkontoAbzug);
                        // Brutto Restbetrag in Mandantenwährung
                        betrag = FMath.Round(System.Math.Abs(op.ZahlungsBetrag));
                        if (ZahlungsArt == ZahlungsArt.Auslandsüberweisung && währungID != Benutzerverwaltung.User.Current.Mandant.WährungID) {
                            // Both steps are rounded. Example: 100 at op.Kurs 1.2 becomes 120.00,
                            // and 120.00 / 1.1 gives 109.09.
                            tmpBetrag = FMath.Round(FMath.Round(tmpBetrag * op.Kurs) / op.Zahlungskurs); // Brutto Basisbetrag in Fremdwährung - Offener Betrag einmal in Mandantenwährung umrechnen, dann in Fremwährung gewünschten Betrag buchen
                            betrag = FMath.Round(FMath.Round(betrag * op.Kurs) / op.Zahlungskurs); // Brutto Restbetrag in Fremdwährung
                        }

                        // The booked amount includes the discount, while the text shows only the
                        // paid amount. "F2" gives two decimals without group separators, whereas
                        // the DATEV variant uses "n2".
                        aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, kontoSoll, kontoHaben, tmpBetrag, kontoSeite, null, null, aktBuchung.AktStSchl, "Zahlung " + op.KontoNr + "/RNr." + op.BelegnummerFürVerwendungszweck + "/ZB " + betrag.ToString("F2"));
                        aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);

                        // mwst is the discount minus what FMath.BruttoSteuernAbschlagen returns
                        // for it at the original tax rate. The discount account then gets netto −
                        // mwst and the tax account gets mwst, so the two lines together add up to
                        // the whole discount.
                        if (op.SkontoAbzug != 0) { //Buchungszeile fuer Skonto
                            string skontotext = "Skonto " + op.KontoNr + "/RNr." + op.BelegnummerFürVerwendungszweck + "/ZB " + betrag.ToString("F2");
                            decimal netto = op.SkontoAbzug;
                            decimal satz = op.AktBuchung.AktStSchl.Steuersatz;
                            decimal mwst = FMath.Round(op.SkontoAbzug - FMath.BruttoSteuernAbschlagen(op.SkontoAbzug, satz));
                            // The discount amounts are converted with a single rounding, unlike
                            // the two-step rounding of the payment line above.
                            if (ZahlungsArt == ZahlungsArt.Auslandsüberweisung && währungID != Benutzerverwaltung.User.Current.Mandant.WährungID) {
                                netto = FMath.Round(netto * op.Kurs / op.Zahlungskurs);
                                mwst = FMath.Round(mwst * op.Kurs / op.Zahlungskurs);
                            }
                            // The totals are signed, so credit items reduce them. Example:
                            // discounts of 2 and -0.50 leave SkontoBetrag at 1.50. Only the
                            // absolute value is used in the closing lines.
                            if (op.ZahlungsBetrag < 0) {
                                aktBuchung.SkontoBetrag -= netto;
                                aktBuchung.SkontoSteuer -= mwst;
                            }
                            else {
                                aktBuchung.SkontoBetrag += netto;
                                aktBuchung.SkontoSteuer += mwst;
                            }
                            // The accounts come from the tax key of the original invoice entry,
                            // not from the header's key 0.
                            IKontoInterface vsta = op.AktBuchung.AktStSchl.VstKonto;
                            IKontoInterface msta = op.AktBuchung.AktStSchl.MwStKonto;
                            IKontoInterface skta = op.AktBuchung.AktStSchl.SkontoKonto;

                            // Supplier items get discount and input-tax lines, customer items get
                            // discount and output-tax lines, and an account of any other kind gets
                            // no discount lines although the totals above still change. A positive
                            // ZahlungsBetrag books to Haben in both cases. With ZahlungsBetrag
                            // zero a supplier books to Soll and a customer to Haben.
                            if (kontoSoll.KontoArt == KontoArt.Lieferant) {
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, skta, kontoHaben, netto - mwst, op.ZahlungsBetrag > 0 ? KontoSeite.Haben : KontoSeite.Soll, null, null, op.AktBuchung.AktStSchl, skontotext);
                                aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, vsta, kontoHaben, mwst, op.ZahlungsBetrag > 0 ? KontoSeite.Haben : KontoSeite.Soll, null, null, op.AktBuchung.AktStSchl, "VSt.aus " + skontotext);
                                aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                            }
                            if (kontoSoll.KontoArt == KontoArt.Kunde) {
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, skta, kontoHaben, netto - mwst, op.ZahlungsBetrag < 0 ? KontoSeite.Soll : KontoSeite.Haben, null, null, op.AktBuchung.AktStSchl, skontotext);
                                aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, msta, kontoHaben, mwst, op.ZahlungsBetrag < 0 ? KontoSeite.Soll : KontoSeite.Haben, null, null, op.AktBuchung.AktStSchl, "MwSt.aus " + skontotext);
                                aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                            }
                        }
                        // Example with a positive payment: Restbetrag 100 − (98 + 2) = 0. Example
                        // with a credit: Restbetrag -100 − (-98 − 2) = 0. In both cases the
                        // discount reduces the outstanding amount as well.
                        op.Restbetrag = op.ZahlungsBetrag > 0 ? op.Restbetrag - (op.ZahlungsBetrag + op.SkontoAbzug) : op.Restbetrag - (op.ZahlungsBetrag - op.SkontoAbzug);
                        // Runs after Restbetrag is reduced and before the item is closed or saved,
                        // and only books when the rates differ.
                        KursDifferenzBuchen(aktBuchung, op);                        

                        // Only an exact zero closes the item, dated with the document date. Any
                        // remainder keeps it open, clears its ZVSammel and ZahlungGesperrt flags
                        // and saves it.
                        if (op.Restbetrag == 0) {
                            op.OPAusbuchen(new FenvitoDate(aktBuchung.Belegdatum));
                        } else {
                            op.ZVSammel = false;
                            op.ZahlungGesperrt = false;
                            op.Save();
                        }
                        // ggf. Zahlungsstatus bei Beleg setzen:
                        if (op.AktBuchung.UrBelegID != 0) {
                            IBeleg beleg = Belege.BelegLaden(user, op.AktBuchung.UrBelegID);
                            try {
                                beleg.QueryEditmode();
                                if (op.Restbetrag == 0) {
                                    beleg.Bezahlt = true;
                                }
                                beleg.BereitsBezahlt = aktBuchung.BereitsBezahlt(op);
                                beleg.Save();
                            } finally {
                                beleg.LeaveEditmode();
                            }
                        }
                        op.LeaveEditmode();
                    }
                }                
                // The header account that equals konto gets the plain Betrag, and the collective
                // account gets Betrag plus the absolute discount total. Example for a direct
                // debit: Betrag 980 with discounts of 20 gives 980 on the bank side and 1000 on
                // receivables.
                if (DatensatzToolkit.Vergleich(this.aktBuchung.KontoSoll, konto)) {
                    aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, this.aktBuchung.KontoSoll, this.aktBuchung.KontoHaben, this.aktBuchung.Betrag, KontoSeite.Soll, null, null, this.aktBuchung.AktStSchl, this.aktBuchung.BuchungText);
                } else {
                    aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, this.aktBuchung.KontoSoll, this.aktBuchung.KontoHaben, this.aktBuchung.Betrag + Math.Abs(this.aktBuchung.SkontoBetrag), KontoSeite.Soll, null, null, this.aktBuchung.AktStSchl, this.aktBuchung.BuchungText);
                }
                
                if (DatensatzToolkit.Vergleich(this.aktBuchung.KontoHaben, konto)) {
                    aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, this.aktBuchung.KontoHaben, this.aktBuchung.KontoSoll, this.aktBuchung.Betrag, KontoSeite.Haben, null, null, this.aktBuchung.AktStSchl, this.aktBuchung.BuchungText);
                } else {
                    aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, this.aktBuchung.KontoHaben, this.aktBuchung.KontoSoll, this.aktBuchung.Betrag + Math.Abs(this.aktBuchung.SkontoBetrag), KontoSeite.Haben, null, null, this.aktBuchung.AktStSchl, this.aktBuchung.BuchungText);
                }

                // The explicit cast throws InvalidCastException when konto is not a SachKonto, and
                // the whole posting is then rolled back.
                this.sachKonto = (SachKonto) konto;
                this.BuchungID = aktBuchung.ID;
                this.Verbucht = true;
                // Save runs inside the transaction, so the Verbucht flag is stored only when
                // everything else commits.
                Save();

                dbConn.Commit();
                // modified is cleared only after the commit has succeeded.
                modified = false;
            } catch (Exception e) {
                // Nothing written to the database in this call survives the rollback. The
                // in-memory fields set before the failure keep their values.
                dbConn.Rollback();
                throw e;
            }
        }
        
        /// <summary>
        /// Books the gain or loss that arises when an open item is paid at a rate other than its
        /// booking rate. It does nothing when this payment uses the client currency, when both
        /// rates are equal, or when KursGuV is 0. The sign of KursGuV picks loss or gain, and three
        /// lines are written against the header entry.
        /// </summary>
        public void KursDifferenzBuchen(Standardbuchung aktBuchung, OffenePosten op){
            if (währungID == Benutzerverwaltung.User.Current.Mandant.WährungID || op.Kurs == op.Zahlungskurs || op.KursGuV == 0) {
                return;
            }
            IKontoInterface zielkonto;
            IKontoInterface satzkonto;
            // Negative means a loss and zero or more means a gain. Zero has already returned
            // above.
            decimal tmpBetrag = op.KursGuV;
            bool resetBelegnummer = false;
            string belegnummer1 = aktBuchung.Belegnummer1;
            string belegnummer2 = aktBuchung.Belegnummer2;
            // The header's document numbers are swapped for the item's numbers only when both are
            // empty strings, and they are restored at the end. Other values, including null, are
            // left as they are.
            if (belegnummer1 == "" && belegnummer2 == "") { // Wir werden Belegnummern mehrfach benutzen, dass heißt hier aus dem OPs setzen und am Ende der Schleife wieder zurücksetzen
                resetBelegnummer = true;
                aktBuchung.Belegnummer1 = op.BelegNr1;
                aktBuchung.Belegnummer2 = op.BelegNr2;
            }
            // Loss: partner account Haben against the expense account Soll, plus a Haben line on
            // the collective account. All three lines carry the absolute value of KursGuV.
            if (tmpBetrag < 0) { // Kursverlust
                zielkonto = FiBuParameter.GetFibuParameter().AufwendungenKurskonto;                
                // A missing account in the FiBu setup throws here, which inside a posting rolls
                // everything back.
                if (zielkonto == null) {
                    throw new ApplicationException(Sprachtools.Translate("Bitte legen Sie das Konto für Aufwendungen aus Kursdifferenzen in der FiBu-Einrichtung fest!"));
                }
                // Supplier accounts use the payables collective account, and every other account
                // kind uses receivables.
                if (op.Geschäftspartner.PersonKonto.KontoArt == KontoArt.Lieferant) {
                    satzkonto = FiBuParameter.GetFibuParameter().Verbindlichkeitenkonto;
                } else {
                    satzkonto = FiBuParameter.GetFibuParameter().Forderungenkonto;
                }
                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, op.Geschäftspartner.PersonKonto, zielkonto, Math.Abs(tmpBetrag), KontoSeite.Haben, null, null, aktBuchung.AktStSchl, "Kursverlust");
                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, zielkonto, op.Geschäftspartner.PersonKonto, Math.Abs(tmpBetrag), KontoSeite.Soll, null, null, aktBuchung.AktStSchl, "Kursverlust");
                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, satzkonto, zielkonto, Math.Abs(tmpBetrag), KontoSeite.Haben, null, null, aktBuchung.AktStSchl, "Kursverlust");
            }
            else { // Kursgewinn
                zielkonto = FiBuParameter.GetFibuParameter().ErträgeKurskonto;                
                if (zielkonto == null) {
                    throw new ApplicationException(Sprachtools.Translate("Bitte legen Sie das Konto für Erträge aus Kursdifferenzen in der FiBu-Einrichtung fest!"));
                }
                if (op.Geschäftspartner.PersonKonto.KontoArt == KontoArt.Lieferant) {
                    satzkonto = FiBuParameter.GetFibuParameter().Verbindlichkeitenkonto;
                } else {
                    satzkonto = FiBuParameter.GetFibuParameter().Forderungenkonto;
                }
                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, op.Geschäftspartner.PersonKonto, zielkonto, Math.Abs(tmpBetrag), KontoSeite.Soll, null, null, aktBuchung.AktStSchl, "Kursgewinn");
                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, zielkonto, op.Geschäftspartner.PersonKonto, Math.Abs(tmpBetrag), KontoSeite.Haben, null, null, aktBuchung.AktStSchl, "Kursgewinn");
                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, satzkonto, zielkonto, Math.Abs(tmpBetrag), KontoSeite.Soll, null, null, aktBuchung.AktStSchl, "Kursgewinn");
            }
            if (resetBelegnummer) { // Belegnummern zurücksetzen
                aktBuchung.Belegnummer1 = belegnummer1;
                aktBuchung.Belegnummer2 = belegnummer2;
            }
        }

        ///Negative Beträge werden auf der anderen Kontoseite gebucht
        private void DatevZahlungVerbuchen(Sitzung aktSitzung, IKontoInterface konto, DateTime belegdatum, string belegNr, string buchungstext) {
            try {
                dbConn.BeginTransaction();

                FiBuParameter fparams = FiBuParameter.GetFibuParameter(user); // FiBuParameter benötigt user

                foreach (Zahlungsposition zp in Zahlungsposition) {
                    /* ************************Verbuchung auf Gesamtsumme*********************** */
                    aktBuchung = new Standardbuchung(user);
                    aktBuchung.Belegdatum = belegdatum;
                    aktBuchung.SitzungID = aktSitzung.SitzungID;
                    aktBuchung.Herkunft = Herkunft.Zahlungsmodul;
                    aktBuchung.BuchungDatum = user.Datenbankverbindung.GetDate();
                    aktBuchung.AktPeriode = aktSitzung.AktPeriode;
                    aktBuchung.BuchungText = buchungstext;
                    aktBuchung.Belegnummer1 = belegNr;

                    // Converts the position amount instead of the payment total, e.g. zp.Betrag
                    // 550 at Kurs 1.1 posts 500.00.
                    if (ZahlungsArt == ZahlungsArt.Auslandsüberweisung && währungID != Benutzerverwaltung.User.Current.Mandant.WährungID) {
                        aktBuchung.Betrag = FMath.Round(zp.Betrag / Kurs); // Zahlungsbetrag in Mandantenwährung
                    }
                    else {
                        aktBuchung.Betrag = zp.Betrag;
                    }

                    aktBuchung.AktStSchl = new Steuerschlüssel(user, 0);
                    aktBuchung.SkontoEin = true;

                    aktBuchung.Kurs = Kurs;
                    aktBuchung.Währung = Währung;

                    string kundenNummer;
                    KontoArt kontoArt = KontoArt.Kein;
                    kundenNummer = zp.KundenNummer;
                    // Die DatevKundenummern beginnen mit einem K, LF oder einer irrsinnigen Zahl!!!
                    if (kundenNummer != null && kundenNummer.Length > 0) {
                        kontoArt = (kundenNummer.ToUpper()[0].CompareTo('K') == 0 ? KontoArt.Kunde : KontoArt.Lieferant);
                        kundenNummer = kundenNummer.Substring(1).Trim();                        
                    }

                    // The partner account created from the number replaces the collective account
                    // that Verbuchen uses on the header.
                    if (ZahlungsArt == ZahlungsArt.Lastschrift) {
                        aktBuchung.KontoSoll = konto;
                        aktBuchung.KontoHaben = KontoFactory.CreateKonto(user, int.Parse(kundenNummer), kontoArt);
                    }
                    else if (ZahlungsArt == ZahlungsArt.Überweisung || ZahlungsArt == ZahlungsArt.Scheck || ZahlungsArt == ZahlungsArt.Auslandsüberweisung) {
                        aktBuchung.KontoSoll = KontoFactory.CreateKonto(user, int.Parse(kundenNummer),kontoArt);
                        aktBuchung.KontoHaben = konto;
                    }
                    else {
                        throw new ApplicationException(Sprachtools.Translate("Die Buchung der Zahlung dieser Art wird nicht unterstützt!"));
                    }

                    aktBuchung.BuchungVerbuchen();

                    /* ************************Verbuchung auf die OPs*********************** */
                    foreach (OffenePosten op in zp.OffenePosten) {
                        op.QueryEditmode();
                        if (ZahlungsArt == ZahlungsArt.Lastschrift) {
                            kontoSoll = op.Geschäftspartner.PersonKonto;
                            kontoHaben = konto;
                            if (op.ZahlungsBetrag + op.SkontoAbzug < 0) {
                                kontoSeite = KontoSeite.Haben;
                            } else {
                                kontoSeite = KontoSeite.Soll;
                            }
                        } else if (ZahlungsArt == ZahlungsArt.Überweisung || ZahlungsArt == ZahlungsArt.Scheck || ZahlungsArt == ZahlungsArt.Auslandsüberweisung) {
                            kontoSoll = op.Geschäftspartner.PersonKonto;
                            kontoHaben = konto;
                            if (op.ZahlungsBetrag + op.SkontoAbzug > 0) {
                                kontoSeite = KontoSeite.Soll;
                            } else {
                                kontoSeite = KontoSeite.Haben;
                            }
                        } else {
                            throw new ApplicationException(Sprachtools.Translate("Die Buchung der Zahlung dieser Art wird nicht unterstützt!"));
                        }

                        // Brutto Basisbetrag in Mandantenwährung
                        decimal betrag = FMath.Round(System.Math.Abs(op.ZahlungsBetrag) + op.SkontoAbzug);
                        // Brutto Restbetrag in Mandantenwährung
                        decimal betrag2 = FMath.Round(System.Math.Abs(op.ZahlungsBetrag));
                        // The extra rate check skips conversion when both rates are equal.
                        // Conversion here rounds once, e.g. 100 × 1.2 / 1.1 gives 109.09.
                        if (ZahlungsArt == ZahlungsArt.Auslandsüberweisung && währungID != Benutzerverwaltung.User.Current.Mandant.WährungID && op.Kurs != op.Zahlungskurs) {
                            betrag = FMath.Round((betrag * op.Kurs / op.Zahlungskurs)); // Brutto Basisbetrag in Mandantenwährung umrechnen
                            betrag2 = FMath.Round((betrag2 * op.Kurs / op.Zahlungskurs)); // Brutto Restbatrag in Mandantenwährung umrechnen
                        }

                        // "n2" formats with two decimals and culture-specific group separators.
                        aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, kontoSoll, kontoHaben, betrag, kontoSeite, null, null, aktBuchung.AktStSchl, "Zahlung " + op.KontoNr + "/RNr." + op.BelegnummerFürVerwendungszweck + "/ZB " + betrag2.ToString("n2"));
                        aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);

                        if (op.SkontoAbzug != 0) { //Buchungszeile fuer Skonto
                            string skontotext = "Skonto " + op.KontoNr + "/RNr." + op.BelegnummerFürVerwendungszweck + "/ZB " + betrag2.ToString("n2");
                            decimal netto = op.SkontoAbzug;
                            decimal satz = op.AktBuchung.AktStSchl.Steuersatz;
                            decimal mwst = FMath.Round(op.SkontoAbzug - FMath.BruttoSteuernAbschlagen(op.SkontoAbzug, satz));
                            if (ZahlungsArt == ZahlungsArt.Auslandsüberweisung && währungID != Benutzerverwaltung.User.Current.Mandant.WährungID) {
                                netto = FMath.Round(netto * op.Kurs / op.Zahlungskurs); // Netto Skontobetrag in Mandantenwährung umrechnen
                                mwst = FMath.Round(mwst * op.Kurs / op.Zahlungskurs); // MwSt Skontobetrag in Mandantenwährung umrechnen
                            }
                            // These totals start fresh with every position's new header, so each
                            // position's closing lines see only their own discounts.
                            if (op.ZahlungsBetrag < 0) {
                                aktBuchung.SkontoBetrag -= netto;
                                aktBuchung.SkontoSteuer -= mwst;
                            } else {
                                aktBuchung.SkontoBetrag += netto;
                                aktBuchung.SkontoSteuer += mwst;
                            }

                            IKontoInterface vsta = op.AktBuchung.AktStSchl.VstKonto;
                            IKontoInterface msta = op.AktBuchung.AktStSchl.MwStKonto;
                            IKontoInterface skta = op.AktBuchung.AktStSchl.SkontoKonto;
                            
                            if (kontoSoll.KontoArt == KontoArt.Lieferant) {
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, skta, kontoHaben, netto - mwst, op.ZahlungsBetrag > 0 ? KontoSeite.Haben : KontoSeite.Soll, null, null, op.AktBuchung.AktStSchl, skontotext);
                                aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, vsta, kontoHaben, mwst, op.ZahlungsBetrag > 0 ? KontoSeite.Haben : KontoSeite.Soll, null, null, op.AktBuchung.AktStSchl, "VSt.aus " + skontotext);
                                aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                            }
                            if (kontoSoll.KontoArt == KontoArt.Kunde) {
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, skta, kontoHaben, netto - mwst, op.ZahlungsBetrag < 0 ? KontoSeite.Soll : KontoSeite.Haben, null, null, op.AktBuchung.AktStSchl, skontotext);
                                aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, msta, kontoHaben, mwst, op.ZahlungsBetrag < 0 ? KontoSeite.Soll : KontoSeite.Haben, null, null, op.AktBuchung.AktStSchl, "MwSt.aus " + skontotext);
                                aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                            }
                        }
                        // Same remaining-amount rule as in Verbuchen: a positive payment subtracts
                        // payment plus discount and a credit subtracts payment minus discount.
                        op.Restbetrag = op.ZahlungsBetrag > 0 ? op.Restbetrag - (op.ZahlungsBetrag + op.SkontoAbzug) : op.Restbetrag - (op.ZahlungsBetrag - op.SkontoAbzug);
                        KursDifferenzBuchen(aktBuchung, op);

                        if (op.Restbetrag == 0) {
                            op.OPAusbuchen(new FenvitoDate(aktBuchung.Belegdatum));
                        } else {
                            op.ZVSammel = false;
                            op.ZahlungGesperrt = false;
                            op.Save();
                        }

                        // ggf. Zahlungsstatus bei Beleg setzen:
                        if (op.AktBuchung.UrBelegID != 0) {
                            IBeleg beleg = Belege.BelegLaden(user, op.AktBuchung.UrBelegID);
                            try {
                                beleg.QueryEditmode();
                                if (op.Restbetrag == 0) {
                                    beleg.Bezahlt = true;
                                }
                                beleg.BereitsBezahlt = aktBuchung.BereitsBezahlt(op);
                                beleg.Save();
                            } finally {
                                beleg.LeaveEditmode();
                            }
                        }
                        op.LeaveEditmode();
                    }
                    
                    // These closing lines are per position, using the entry's amount (the position
                    // amount in client currency). The amount plus the absolute discount goes to the
                    // collective account side. The discount total accumulates on this position's
                    // entry only, because each position gets a new entry.
                    if (ZahlungsArt == ZahlungsArt.Lastschrift) { //Buchungszeile Gesamtbetrag
                        // Example with position Betrag 980 and discounts of 20: 980 Soll on the
                        // header's debit account and 1000 Haben on receivables.
                        aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, aktBuchung.KontoSoll, fparams.Forderungenkonto, aktBuchung.Betrag, KontoSeite.Soll, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText);
                        aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, fparams.Forderungenkonto, aktBuchung.KontoSoll, aktBuchung.Betrag + Math.Abs(aktBuchung.SkontoBetrag), KontoSeite.Haben, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText);
                    }
                    else if (ZahlungsArt == ZahlungsArt.Überweisung || ZahlungsArt == ZahlungsArt.Scheck || ZahlungsArt == ZahlungsArt.Auslandsüberweisung) {
                        // Example with position Betrag 980 and discounts of 20: 1000 Soll on
                        // payables and 980 Haben on the paying account.
                        aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, fparams.Verbindlichkeitenkonto, aktBuchung.KontoHaben, aktBuchung.Betrag + Math.Abs(aktBuchung.SkontoBetrag), KontoSeite.Soll, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText);
                        aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, aktBuchung.KontoHaben, fparams.Verbindlichkeitenkonto, aktBuchung.Betrag, KontoSeite.Haben, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText);
                    }
                }
                // BuchungID takes the ID of the entry created for the last position processed.
                this.sachKonto = (SachKonto) konto;
                this.BuchungID = aktBuchung.ID;
                this.Verbucht = true;
                Save();

                dbConn.Commit();
                modified = false;
            } catch (Exception e) {
                dbConn.Rollback();
                throw e;
            }
        }

        /***************************************************************************************************************
         ***************  Eigenschaften                                                              *******************
         ***************************************************************************************************************/

        /// <summary>
        /// ID der Zahlung
        /// </summary>
        public int ID {
            // Fixed for the life of the object and used as the key in every query, update and
            // lock.
            get { return zahlungID; }
        }

        /// <summary>
        /// The BearbeiterID of this chall.
        /// </summary>
        public int BearbeiterID {
            // Value read by Load. A new payment reports 0 until it is reloaded.
            get {
                return bearbeiterID;
            }
        }

        /// <summary>
        /// The BuchungID of this chall.
        /// </summary>
        public int BuchungID {
            // 0 after the first constructor. Save passes it through DB_Connection.NullsafeInt.
            get { return buchungID; }
            set { buchungID = value; }
        }

        // ILockableDatensatz-Member

        /// <summary>
        /// Gibt an, ob das Dataset geändert wurde, aber noch nicht gespeichert wurde.
        /// </summary>
        public bool Modified {
            get { return modified; }
            set { modified = value; }
        }

        /// <summary>
        /// Gibt an, ob das Dataset gelöscht wurde, aber noch nicht gespeichert wurde.
        /// </summary>
        public bool Deleted {
            // Becomes true only after Delete has committed.
            get { return deleted; }
        }

        /// <summary>
        /// Gibt an, ob der Datensatz neu erstellt wurde, aber noch nicht gespeichert wurde
        /// </summary>
        public bool IsNew {
            // Returns false for every instance, because the first constructor already inserts the
            // row.
            get {
                return false;
            }
        }

        /// <summary>
        /// Das Fälligkeitsdatum wird angezeigt.
        /// </summary>
        public FenvitoDate DatumFällig {
            // The fallback is a new date without a time part, built from the database clock on
            // each read and never stored in the field.
            get {
                if (datumFällig != null) {
                    return datumFällig; 
                }else {
                    return new FenvitoDate(dbConn.GetDateTime().Date);
                }
            }
            set { datumFällig = value; }
        }


        /// <summary>
        /// Das Datum an dem die Zahlung erstellt wurde wird angezeigt.
        /// </summary>
        public FenvitoDate DatumErstellt{
            // The first constructor stores the full database date and time. The fallback when the
            // field is null has no time part.
            get {
                if (datumErstellt != null) {
                    return datumErstellt;
                } else {
                    return new FenvitoDate(dbConn.GetDateTime().Date);
                }
            }
            set { datumErstellt = value; }
        }

        /// <summary>
        /// Die Zahlungspositionen der Zahlung.
        /// </summary>
        public List<Zahlungsposition> Zahlungsposition {
            // Loaded once from the position IDs of this payment and then cached. Rows added or
            // removed later are not seen by this instance, and Load does not clear the cache.
            get {
                if (zahlungspositionList == null) {
                    zahlungspositionList = new List<Zahlungsposition>();

                    System.Collections.IList r2 = dbConn.getSingleColumn("SELECT ZahlungspositionID FROM zahlungsposition WHERE ZahlungID=" + zahlungID);

                    Zahlungsposition zp;
                    // Each value is taken as a string and parsed to build a Zahlungsposition.
                    foreach (string zkid in r2) {
                        zp = new Zahlungsposition(user, int.Parse(zkid));
                        zahlungspositionList.Add(zp);
                    }
                }
                return zahlungspositionList;
            }
        }

        /// <summary>
        /// Die Liste der offenen Posten
        /// </summary>
        public List<OffenePosten> OPListe {
            // Finds the open items through the opzahlungzuordnung assignment table joined to this
            // payment's positions, and caches them like Zahlungsposition. The posting methods walk
            // zp.OffenePosten instead of this list.
            get {
                if (opList == null) {
                    opList = new List<OffenePosten>();
                    System.Collections.IList r2 = dbConn.getSingleColumn("SELECT OPID FROM opzahlungzuordnung o LEFT JOIN zahlungsposition z ON z.ZahlungspositionID=o.ZahlungspositionID WHERE ZahlungID=" + ID);

                    OffenePosten op;
                    foreach (string zkid in r2) {
                        op = new OffenePosten(user, int.Parse(zkid));
                        opList.Add(op);
                    }
                }
                return opList;
            }
        }

        public bool AWVMeldung {
            get {
                return awvMeldung;
            }
            set {
                awvMeldung = value;
            }
        }

        /// <summary>
        /// Der Firmenname.
        /// Wird beim Auslandszahlungsverkehr benutzt.
        /// </summary>
        public string Firmenname {
            // Stored as aFirmenname by Save and read back by Load.
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Dies ist die Straße
        /// </summary>
        public string Strasse {
            get {
                return strasse;
            }
            set {
                strasse = value;
            }
        }

        /// <summary>
        /// Dies ist der Ort
        /// </summary>
        public string Ort {
            get {
                return ort;
            }
            set {
                ort = value;
            }
        }

        /// <summary>
        /// Der Bankname
        /// </summary>
        public string Bankname {
            get {
                return bankname;
            }
            set {
                bankname = value;
            }
        }

        /// <summary>
        /// Der Firmenname2.
        /// Wird beim Auslandszahlungsverkehr benutzt.
        /// </summary>
        public string Firmenname2 {
            get { return name2; }
            set { name2 = value; }
        }

        /// <summary>
        /// Die Kontonummer.
        /// </summary>
        public long KontoNr {
            // Stored in the Kontonummer column.
            get { return kontoNr; }
            set { kontoNr = value; }
        }

        /// <summary>
        /// Die Bankleitzahl.
        /// </summary>
        public long BLZ {
            get { return blz; }
            set { blz = value; }
        }

        /// <summary>
        /// Die Kontonummer.
        /// Wird beim Auslandszahlungsverkehr benutzt.
        /// </summary>
        /// <exception cref="System.NotImplementedException">Wurde die Eigenschaft aufgerufen, die nicht im Auslandszahlungsverkehr verwendet wird, wird eine NotImplementedException geworfen.</exception>
        public long KontoNr_A {
           // Every accessor of the three foreign-transfer properties checks the current
           // ZahlungsArt first, so the type has to be set before these values are read or
           // assigned.
           get {
                if (ZahlungsArt != ZahlungsArt.Auslandsüberweisung) {
                    throw new NotImplementedException(Sprachtools.Translate("Nur für den Auslandszahlungsverkehr relevant!"));
                }
                return kontoNr_A;
            }
            set {
                if (ZahlungsArt != ZahlungsArt.Auslandsüberweisung) {
                    throw new NotImplementedException(Sprachtools.Translate("Nur für den Auslandszahlungsverkehr relevant!"));
                }
                kontoNr_A = value;
            }
        }

        /// <summary>
        /// Die Bankleitzahl.
        /// Wird beim Auslandszahlungsverkehr benutzt.
        /// </summary>
        /// <exception cref="System.NotImplementedException">Wurde die Eigenschaft aufgerufen, die nicht im Auslandszahlungsverkehr verwendet wird, wird eine NotImplementedException geworfen.</exception>
        public long BLZ_A {
            get {
                if (ZahlungsArt != ZahlungsArt.Auslandsüberweisung) {
                    throw new NotImplementedException(Sprachtools.Translate("Nur für den Auslandszahlungsverkehr relevant!"));
                }
                return blz_A;
            }
            set {
                if (ZahlungsArt != ZahlungsArt.Auslandsüberweisung) {
                    throw new NotImplementedException(Sprachtools.Translate("Nur für den Auslandszahlungsverkehr relevant!"));
                }
                blz_A = value;
            }
        }

        /// <summary>
        /// Der 3-Buchstaben Währungscode.
        /// Wird beim Auslandszahlungsverkehr benutzt.
        /// </summary>
        /// <exception cref="System.NotImplementedException">Wurde die Eigenschaft aufgerufen, die nicht im Auslandszahlungsverkehr verwendet wird, wird eine NotImplementedException geworfen.</exception>
        public string Währung_A {
            get {
                if (ZahlungsArt != ZahlungsArt.Auslandsüberweisung) {
                    throw new NotImplementedException(Sprachtools.Translate("Nur für den Auslandszahlungsverkehr relevant!"));
                }
                return währung_A;
            }
            set {
                if (ZahlungsArt != ZahlungsArt.Auslandsüberweisung) {
                    throw new NotImplementedException(Sprachtools.Translate("Nur für den Auslandszahlungsverkehr relevant!"));
                }
                währung_A = value;
            }
        }

        /// <summary>
        /// The DateiName of this chall.
        /// </summary>
        public string Dateiname {
            // Stored as aDateiname.
            get { return dateiname; }
            set { dateiname = value; }
        }

        /// <summary>
        /// lfdNummer.
        /// </summary>
        public LaufendeNummer Nummer {
            // Save passes the LaufendeNummer object itself as the LfdNummer parameter, and Load
            // rebuilds it from the stored string.
            get { return lfdNummer; }
            set { lfdNummer = value; }
        }

        /// <summary>
        /// The Herkunft of this chall.
        /// </summary>
        public Herkunft Herkunft {
            // Together with Verbucht it decides whether Delete is allowed. Posting sets it on the
            // entry, not here.
            get { return herkunft; }
            set { herkunft = value; }
        }

        /// <summary>
        /// Gibt an, ob die Zahlung bereits verbucht wurde.
        /// </summary>
        public bool Verbucht {
            // Checked by Verbuchen and Delete, and set to true only inside a successful posting
            // transaction.
            get { return verbucht; }
            set { verbucht = value; }
        }
        
        /// <summary>
        /// Die Zahlungsart wird angezeigt.
        /// </summary>
        public ZahlungsArt ZahlungsArt {
            // Decides how the posting methods choose accounts and sides, and guards the
            // foreign-transfer properties.
            get { return zahlungsArt; }
            set { zahlungsArt = value; }
        }

        /// <summary>
        /// Der Gesamtbetrag wird angezeigt.
        /// </summary>
        public decimal GesamtBetrag {
            // Amount in the payment currency. It is divided by Kurs for foreign transfers in
            // another currency.
            get { return gesamtBetrag; }
            set { gesamtBetrag = value; }
        }

        /// <summary>
        /// Der Vorkommateil des Gesamtbetrags.
        /// </summary>
        public decimal GesamtBetragVorkommastellen {
            get { return gesamtBetragVorkommastellen; }
            set { gesamtBetragVorkommastellen = value; }
        }

        /// <summary>
        /// Gibt die Gesamt-BLZ an, in der Summe aller einzelnen BLZ's
        /// </summary>
        public long GesamtBLZ {
            get { return gesamtBLZ; }
            set { gesamtBLZ = value; }
        }

        /// <summary>
        /// Gibt die Gesamt-Kontonummer an, in der Summe aller einzelnen Kontonummern
        /// </summary>
        public long GesamtKontoNr {
            get { return gesamtKontoNr; }
            set { gesamtKontoNr = value; }
        }

        /// <summary>
        /// Gibt die Anzahl der einzelnen Datensätze an.
        /// </summary>
        public int AnzahlDatensätze {
            get { return anzahlDatensätze; }
            set { anzahlDatensätze = value; }
        }
        
        /// <summary>
        /// Wird beim Auslandszahlungsverkehr benutzt.
        /// </summary>
        public decimal Kurs {
            // Also copied onto the header entry as its rate.
            get { return kurs; }
            set { kurs = value; }
        }

        /// <summary>
        /// Gibt die Verbuchungswährung an!
        /// </summary>
        public Währung Währung {
            // Lookup is deferred until first read. The setter keeps währungID in step, and
            // assigning null sets the ID to 0.
            get {
                if (währung == null) {
                    währung = Währung.GetByID(währungID);
                }
                return währung;                
            }
            set { 
                währung = value; 
                währungID = value == null ? 0 : value.ID;
            }
        }

        /// <summary>
        /// Writes every column in one update keyed on ID and then marks a new row version.
        /// BearbeiterID is taken from the current user, SachKontoID from the account object, and
        /// WaehrungID from Währung, which may trigger its lookup.
        /// </summary>
        public void Save() {
            dbConn.UpdateValues("zahlung",
                "ZahlungID=" + ID, 
                new Parameter("BuchungID", DB_Connection.NullsafeInt(BuchungID)), 
                new Parameter("Kontonummer", KontoNr),
                new Parameter("BLZ", BLZ),
                new Parameter("SachKontoID", sachKonto),
                new Parameter("BearbeiterID", DB_Connection.NullsafeInt(user.UserID)),
                new Parameter("dateErstellt", DatumErstellt),
                new Parameter("dateFaellig", DatumFällig),
                new Parameter("eHerkunft", Herkunft),
                new Parameter("eZahlungsart", ZahlungsArt),
                new Parameter("fpGesamtBetrag", GesamtBetrag),
                new Parameter("GesamtBLZ", GesamtBLZ),
                new Parameter("GesamtKontoNr", GesamtKontoNr),
                new Parameter("AnzahlC", AnzahlDatensätze),
                new Parameter("LfdNummer", Nummer),
                new Parameter("bVerbucht", Verbucht),
                new Parameter("aDateiname", Dateiname),
                new Parameter("aFirmenname", Firmenname),
                new Parameter("aFirmenname2", Firmenname2),
                new Parameter("WaehrungID", Währung),
                new Parameter("fpZahlungsKurs", Kurs)
            );

            modified = false;
            rowVersionInfo.Modify();
        }

        /// <summary>
        /// Only clears the flag. Field values changed in memory are not reloaded.
        /// </summary>
        public void Reject() {
            modified = false;
        }

        public void SetModified() {
            modified = true;
        }

        /// <summary>
        /// A posted payment that came from the payment module cannot be deleted. A posted payment
        /// of another origin is allowed through. In one transaction each still-open item has its
        /// ZahlungGesperrt and ZVSammel flags released, each position is deleted, and then the row
        /// itself is deleted. Items in any other status are only put into and taken out of edit
        /// mode.
        /// </summary>
        public void Delete() {          
            if (Verbucht && Herkunft == Herkunft.Zahlungsmodul) {
                throw new ApplicationException(Sprachtools.Translate("Die Zahlung ist bereits gebucht und kann nicht gelöscht werden."));
            }
            try {
                dbConn.BeginTransaction();

                foreach (Zahlungsposition zp in Zahlungsposition) {
                    foreach (OffenePosten op in zp.OffenePosten) {
                        op.QueryEditmode();
                        
                        if (op.OPStatus == OPStatus.offen) {
                            op.ZahlungGesperrt = false;
                            op.ZVSammel = false;
                            op.Save();
                        }
                        op.LeaveEditmode();
                    }
                    zp.Delete();
                }
                dbConn.DeleteRow("Zahlung", "ZahlungID=" + ID);

                dbConn.Commit();
                // Flags change only after the commit, so a failed delete leaves them untouched.
                deleted = true;
                modified = false;
            } catch (Exception e) {
                dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Zahlung zum überarbeiten freistellen
        /// </summary>
        /// <returns>true wenn Edit erlaubt</returns>
        /// <exception cref="System.ApplicationException">Die Zahlung kann nicht bearbeitet werden da sie bereits von (Anzeige des Benutzers) bearbeitet wird.</exception>    
        public bool QueryEditmode() {
            // When the locker grants edit mode, Load rereads all columns so editing starts from
            // the stored state; note that Load also builds a new locker object. It returns false
            // when the locker declines. An EditmodeFailedException becomes an ApplicationException
            // naming the user who holds the row.
            try {
                if (rowVersionInfo.QueryEditmode()) {
                    Load();
                    return true;
                } else {
                    return false;
                }
            } catch (EditmodeFailedException e) {
                throw new ApplicationException(Sprachtools.Translate("Die Zahlung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", e.User.VollName));
            }
        }

        public void LeaveEditmode() {
            // Releases the row through the locker currently held, which is the one created by the
            // latest Load or constructor.
            rowVersionInfo.LeaveEditmode();
        }

        public bool Editiermodus {
            get { return rowVersionInfo.Editiermodus; }
        }

        /// <summary>
        /// Keyed on table zahlung, column ZahlungID and the current ID, so it must not be called
        /// before the ID is known.
        /// </summary>
        private DataRowLocker CreateRowVersionInfo() {
            return new DataRowLocker(user, "zahlung", "ZahlungID", ID);
        }
    }
}
