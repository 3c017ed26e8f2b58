/*
 * Builds an advance VAT return (UStVa) for one month, for one quarter or from an already stored
 * return, as a one-row DataSet for form output plus a list of UStVaRow amounts that Save writes
 * back. Each constructor copies its flags, picks the newest ustpositionen year not later than the
 * requested year, builds the SQL for its case and then calls initialize. initialize runs that
 * query, turns each position into string columns of a single DataRow, feeds running totals into
 * summary lines and then appends company, tax office and parameter columns. The property setters
 * later patch that same row, while Charges rebuilds everything.
 */
using System;
using System.Collections;
using Fenvito.Globalization;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using FormularModul;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using FiBuModul;

namespace PeriodenAbschluss.Umsatzsteuer {
    /// <summary>
    /// Erstellt die UStVa
    /// </summary>
    public class UStVa {
        #region Parameter Definitionen

        /// <summary>
        /// Parameter columns of the form row. They are created anew in each initialize call after
        /// all position columns, and the setters use them to patch Rows[0].
        /// </summary>
        private DataColumn dcParamsYear;
        private DataColumn dcParamsType;
        private DataColumn dcParamsPeriod;
        private DataColumn dcParamsCorrection;
        private DataColumn dcParamsDocumentsAttached;
        private DataColumn dcParamsCharging;
        private DataColumn dcParamsRevocation;
        private DataColumn dcParamsTaxNumber;
        private DataColumn dcParamsAdrFinanzamtName;
        private DataColumn dcParamsAdrFinanzamtStreet;
        private DataColumn dcParamsAdrFinanzamtCity;
        private DataColumn dcParamsAdrCompanyName1;
        private DataColumn dcParamsAdrCompanyName2;
        private DataColumn dcParamsAdrCompanyStreet;
        private DataColumn dcParamsAdrCompanyCity;
        private DataColumn dcParamsAdrCompanyPhone;
        private DataColumn dcParamsAdrCompanyEMail;
        private DataColumn dcParamsDateTime;
        private DataColumn dcParamsCharges;
        #endregion

        /// <summary>
        /// UStVaRow entries in query order, one per filled position including summary lines;
        /// cleared and refilled by initialize and written out by Save.
        /// </summary>
        private ArrayList rows = new ArrayList();
        /// <summary>
        /// True only for the constructor that reloads a stored return; then amounts are used as
        /// stored, without sign inversion and without recomputing summary lines.
        /// </summary>
        private bool isReport;
        /// <summary>
        /// Holds one table named UStVA with exactly one row; initialize replaces it with a new
        /// instance each time it runs.
        /// </summary>
        private DataSet dataSet;

        private bool correction;
        private bool documentsAttached;
        private bool charging;
        private bool revocation;
        /// <summary>
        /// Month for monthly returns, quarter for quarterly ones, or the stored period when
        /// reloading; written unchanged into the Period column.
        /// </summary>
        private int period;
        private int year;
        private FenvitoDate date;
        private UStVoranmeldungArt type;
        /// <summary>
        /// SQL text built by the constructor; initialize executes it twice, once for UStVerprobung
        /// and once for the reader that fills the form.
        /// </summary>
        private string query;
        private int ustposYear = -1; // Indikator welches Jahr in der tabelle ustpositionen verwendet werden soll
        //Die Variable wird in initialize zugewiesen.
        private bool totalValueCalculated;
        /// <summary>
        /// Amount of the last summary line handled by initialize; it keeps its previous value if no
        /// summary line appears.
        /// </summary>
        private decimal totalValue;
        /// <summary>
        /// Set from the stored return or through Charges, and used in place of the summed amount
        /// for Kennzahl 39. It stays 0 in the two booking-based constructors until the setter is
        /// used.
        /// </summary>
        private decimal charges;

        /// <summary>
        /// Konstruktor.
        /// Die UStVa wird mit den Stammdaten und Buchungen aus der angegebenen Buchungsperiode versorgt.
        /// </summary>
        /// <param name="date">Datum der UStVa</param>
        /// <param name="period">Buchungsperiode mit zu verarbeitendem Monat und Jahr</param>
        /// <param name="correction">Berichtigte UStVa</param>
        /// <param name="documentsAttached">Belege beigefuegt (nicht elektronisch uebermittelt)</param>
        /// <param name="charging">Verrechnung des Erstattungsanspruchs beantragt</param>
        /// <param name="revocation">Widerruf der einzugsermaechtigung</param>
        public UStVa(FenvitoDate date, BuchungPeriode period, bool correction, bool documentsAttached,
                     bool charging, bool revocation) {
            this.date = date;
            this.correction = correction;
            this.documentsAttached = documentsAttached;
            this.charging = charging;
            this.revocation = revocation;
            // The period supplies month and year here; its ID later restricts which bookings the
            // query sums.
            this.period = period.Monat;
            year = period.Jahr;
            type = UStVoranmeldungArt.Monatliche;
            /* get year for ustpositions*/
            using(var reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT Jahr FROM ustpositionen WHERE Jahr<=" + year + " ORDER BY Jahr DESC LIMIT 1")) {
                // The lookup yields the newest position year not after the return year, e.g.
                // position years Y-1 and Y+1 with return year Y give Y-1; with no such year the
                // return cannot be built.
                if(reader.Rows == 0) {
                    throw new FenvitoException(Sprachtools.Translate("Es sind keine Positions-Daten für eine Umsatzsteuer-Voranmeldung <= {0} vorhanden.", year));
                }
                // Read must come before GetInt32 to move onto the single result row.
                reader.Read();
                ustposYear = reader.GetInt32(0);

                // A year value of 0 is rejected the same way as an empty result.
                if(ustposYear == 0) {
                    throw new FenvitoException(Sprachtools.Translate("Es sind keine Positions-Daten für eine Umsatzsteuer-Voranmeldung <= {0} vorhanden.", year));
                }
            }
            // Sums Haben minus Soll per account over the bookings of this period, leaving out
            // bookings whose eHerkunft is 4 and limiting to the current chart of accounts and to
            // accounts flagged with bUSTVA, then maps accounts to positions through
            // ustvakontozuordnung. The left joins keep every position of ustposYear, so positions
            // without bookings still come back with 0 via IFNULL.
            this.query = " select ustpos.kennzahl as kennzahl, IFNULL(sum(a.summ),0) as summe, ustpos.ustzeile as ustzeile, ustpos.ustspalte as ustspalte, ustpos.aDetailliert AS text, ustpos.aBezeichnung as caption, ustpos.options as options  " +
                               "from ustpositionen ustpos  " +
                               "left join ustvakontozuordnung uvk on uvk.ustid = ustpos.ustid  " +
                               "left join  (select sk.sachkontoid as sachkontoid, IFNULL(sum(fpUmsatzHaben-fpUmsatzSoll),0) as summ  " +
                               "from Buchungsvorgang bv  " +
                               "left join Sachkonto sk on bv.Konto = sk.Nummer  " +
                               "left join Buchung b on bv.BUCHUNGid = b.BuchungID  " +
                               "WHERE  b.eHerkunft <> 4" +
                               " and sk.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
                               " and sk.bUSTVA = 1 " +
                               " and b.PeriodeID = " + period.ID + 
                               " group by bv.konto) a on uvk.skid = a.sachkontoid  " +
                               "where ustpos.jahr = " + ustposYear +
                               " group by ustpos.ustzeile, ustpos.ustspalte  " +
                               "order by ustpos.ustzeile asc, ustpos.ustspalte asc ";

            // Must run last, since it reads the query, flags and charges assigned above.
            initialize();
        }

        /// <summary>
        /// Konstruktor.
        /// Die UStVa wird mit den Stammdaten und Buchungen aus der angegebenen Buchungsperiode versorgt.
        /// </summary>
        /// <param name="date">Datum der UStVa</param>
        /// <param name="year">Jahr</param>
        /// <param name="quarter">Quartal</param>
        /// <param name="correction">Berichtigte UStVa</param>
        /// <param name="documentsAttached">Belege beigefuegt (nicht elektronisch uebermittelt)</param>
        /// <param name="charging">Verrechnung des Erstattungsanspruchs beantragt</param>
        /// <param name="revocation">Widerruf der Einzugsermaechtigung</param>
        public UStVa(FenvitoDate date, int year, int quarter, bool correction, bool documentsAttached,
                     bool charging, bool revocation) {
            this.date = date;
            this.correction = correction;
            this.documentsAttached = documentsAttached;
            this.charging = charging;
            this.revocation = revocation;
            // The quarter number goes into period, so the Period column holds a quarter for this
            // type.
            period = quarter;
            this.year = year;
            type = UStVoranmeldungArt.Vierteljährliche;

            /* get year for ustpositions*/
            using(var reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT Jahr FROM ustpositionen WHERE Jahr<=" + this.year + " ORDER BY Jahr DESC LIMIT 1")) {
                // Same position-year lookup as in the monthly constructor.
                if (reader.Rows == 0)
                {
                    throw new FenvitoException(Sprachtools.Translate("Für das Jahr <= {0} sind keine Umsatzsteuerpositionen vorhanden.", this.year));
                }
                reader.Read();
                ustposYear = reader.GetInt32(0);
                if (ustposYear == 0) {
                    throw new FenvitoException(Sprachtools.Translate("Es sind keine Positions-Daten für eine Umsatzsteuer-Voranmeldung <= {0} vorhanden.", this.year));
                }
            }
            // Same aggregation as the monthly query, but bookings are selected through
            // Buchungsperiode by year and quarter instead of one period ID. There is no IFNULL
            // here, so positions without bookings return a NULL summe, which initialize reads as 0
            // on value lines.
            this.query = " select ustpos.kennzahl as kennzahl, sum(a.summ) as summe, ustpos.ustzeile as ustzeile, ustpos.ustspalte as ustspalte, ustpos.aDetailliert AS text, ustpos.aBezeichnung as caption, ustpos.options as options " +
                               " from ustpositionen ustpos  " +
                               "left join ustvakontozuordnung uvk on uvk.ustid = ustpos.ustid  " +
                               "left join  (select sk.sachkontoid as sachkontoid, sum(fpUmsatzHaben-fpUmsatzSoll) as summ" +
                                       " from Buchungsvorgang bv " +
                                       " left join Sachkonto sk on bv.Konto = sk.Nummer " +
                                       " left join Buchung b on bv.BUCHUNGid = b.BuchungID" + 
                                       " left join Buchungsperiode bp on b.PeriodeID = bp.PeriodeID" + 
                                       " WHERE  b.eHerkunft <> 4" +
                                       " and sk.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
                                       " and sk.bUSTVA = 1 " +
                                       " and bp.jahr = " + this.year +
                                       " and bp.Quartal = " + quarter +
                                       " group by bv.konto) a on uvk.skid = a.sachkontoid " +
                " where ustpos.jahr = " + ustposYear +
                " group by ustpos.ustzeile, ustpos.ustspalte  " +
                "order by ustpos.ustzeile asc, ustpos.ustspalte asc ";

            initialize();
        }

        /// <summary>
        /// Konstruktor.
        /// Die UStVa wird mit bereits zuvor bestimmten Parametern und Buchungen versorgt.
        /// </summary>
        /// <param name="date">Datum der UStVa</param>
        /// <param name="ustva">Die bisherige, fertige UStVa</param>
        public UStVa(FenvitoDate date, UStVoranmeldung ustva) {
            // Marks reload mode, which changes how initialize treats signs and summary lines.
            isReport = true;
            this.date = date;
            correction = ustva.Berichtigt;
            documentsAttached = ustva.BelegeEingereicht;
            charging = ustva.Verrechnung;
            // Only this constructor takes charges from its source; the others start at 0.
            charges = ustva.Anrechnung;
            revocation = ustva.Widerruf;
            period = ustva.Periode;
            year = ustva.Jahr;
            type = ustva.Typ;
            /* get year for ustpositions*/
            using(var reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT Jahr FROM ustpositionen WHERE Jahr<=" + year + " ORDER BY Jahr DESC LIMIT 1")) {
                if(reader.Rows == 0) {
                    throw new FenvitoException(Sprachtools.Translate("Für das Jahr <= {0} sind keine Umsatzsteuerpositionen vorhanden.", year));
                }
                reader.Read();
                ustposYear = reader.GetInt32(0);

                if(ustposYear == 0) {
                    throw new FenvitoException(Sprachtools.Translate("Es sind keine Positions-Daten für eine Umsatzsteuer-Voranmeldung <= {0} vorhanden.", year));
                }
            }
            // Reads the stored amounts of the return with this ID from ustvapositionen, matched by
            // line, column and Kennzahl, and also keeps heading rows with column 0, which have no
            // stored amount; only positions of ustposYear with etyp 0 are selected.
            this.query = " select ustpos.kennzahl as kennzahl, ustvapos.fpBetrag as summe, ustpos.ustzeile as ustzeile, ustpos.ustspalte as ustspalte, ustpos.aDetailliert AS text, ustpos.aBezeichnung as caption, ustpos.options as options  " +
                 "from ustpositionen ustpos  " +
                 "left join ustvapositionen ustvapos on ustpos.ustzeile = ustvapos.ustzeile and ustpos.ustspalte = ustvapos.ustspalte and ustpos.kennzahl = ustvapos.kennzahl  " +
                 "left join ustva ON ustvapos.ustvaid = ustva.ustvaid  " +
                 "where (ustva.ustvaid = " + ustva.ID + " or ustpos.ustspalte = 0) and ustpos.jahr = " + ustposYear +
                                   " and ustpos.etyp = 0 " +
                                   " group by ustpos.ustzeile, ustpos.ustspalte  " +
                                   "order by ustpos.ustzeile asc, ustpos.ustspalte asc ";

            initialize();
        }

        #region Properties

        /// <summary>
        /// Varianten-Nummer des UStVa Rechenzentrums
        /// </summary>
        public int UStVaVariante {
            get {
                // -1 is the initial value of ustposYear, before a constructor has assigned a
                // position year.
                if (ustposYear == -1) {
                    throw new ArgumentOutOfRangeException (Sprachtools.Translate ("Die Variante ist nicht initialisiert."));
                }

                // The variant is the position year minus 2000, e.g. 2021 gives 21; a result of 0
                // is raised to 1.
                int year = (this.ustposYear - 2000);
                if (year == 0)
                {
                    year = 1;

                }
                return year;
            }
        }

        /// <summary>
        /// Gesamtbetrag der Verarbeiteten Daten
        /// </summary>
        public decimal TotalAmount {
            get {
                // The flag is set at the end of initialize.
                if(!this.totalValueCalculated) {
                    throw new FenvitoException(Sprachtools.Translate("Der Gesamtbetrag wurde noch nicht errechnet."));
                }
                return this.totalValue;
            }
        }

        /// <summary>
        /// Anzahl der eingefuegten Reihen
        /// </summary>
        public int Count {
            get {
                // Number of UStVaRow entries from the last initialize, summary lines included.
                return this.rows.Count;
            }
        }

        public bool Correction {
            get {
                return this.correction;
            }
            set {
                this.correction = value;
                // Writes straight into the single form row built by initialize, so the DataSet
                // reflects the change without a rebuild; flags are stored as 1 or 0, as in the
                // other flag setters.
                this.dataSet.Tables[0].Rows[0][this.dcParamsCorrection] = value ? 1 : 0;
            }
        }

        public bool DocumentsAttached {
            get {
                return this.documentsAttached;
            }
            set {
                this.documentsAttached = value;
                this.dataSet.Tables[0].Rows[0][this.dcParamsDocumentsAttached] = value ? 1 : 0;
            }
        }

        public bool Charging {
            get {
                return this.charging;
            }
            set {
                this.charging = value;
                this.dataSet.Tables[0].Rows[0][this.dcParamsCharging] = value ? 1 : 0;
            }
        }

        public decimal Charges {
            get {
                return this.charges;
            }
            set {
                this.charges = value;
                this.dataSet.Tables[0].Rows[0][this.dcParamsCharges] = value;
                // A full rebuild is needed because charges replaces the Kennzahl 39 amount, which
                // feeds the running total, every later summary line and TotalAmount; the rebuilt
                // DataSet replaces the one patched on the line above.
                this.initialize();
            }
        }

        public bool Revocation {
            get {
                return this.revocation;
            }
            set {
                this.revocation = value;
                this.dataSet.Tables[0].Rows[0][this.dcParamsRevocation] = value ? 1 : 0;
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds rows, dataSet and totalValue from query; called by every constructor and again
        /// by the Charges setter.
        /// </summary>
        private void initialize() {
            DB_Connection connection = User.Current.Datenbankverbindung;
            FenvitoDataTable table =
                new FenvitoDataTable(connection, this.query);
            // The whole query result goes to UStVoranmeldung.UStVerprobung before any form columns
            // are built; if that call throws, the previous rows and dataSet stay as they were.
            UStVoranmeldung.UStVerprobung(table);

            this.rows.Clear();
            this.dataSet = new DataSet("UStVA");
            DataTable dataTable = new DataTable("UStVA");
            // One row collects all values; each position adds its own columns, so the column set
            // depends on the positions of ustposYear. Column names must be unique, which the
            // query's grouping by line and column keeps.
            DataRow dataRow = dataTable.NewRow();

            using(var reader = connection.getResultReaderEx(query))
            {
                // lastSummary carries from one summary line to the next, wholeCarry sums the value
                // lines since the last summary line, and carryRow lets the carry columns appear
                // only once.
                Decimal lastSummary = 0;
                decimal wholeCarry = 0;
                bool carryRow = false;

                while(reader.Read()){

                    int ustZeile = reader.GetInt32("ustzeile");
                    int ustSpalte = reader.GetInt32("ustspalte");

                    if(ustSpalte == 0) {// Textzeile (z.B. Ueberschrift) ignorieren   
                        continue;
                    }

                    // Whole-euro field: column v<line>x holds the amount rounded to 0 decimals,
                    // blank when that is 0, e.g. 1234.56 gives 1235 and 0.4 gives blank.
                    if(ustSpalte == 1) /* only one field filling: value*/
                    {
                        DataColumn dataColumnValue = dataTable.Columns.Add("v" + ustZeile + "x", typeof (string));

                        decimal summe =  !reader.IsDBNull("summe") ? reader.GetDecimal("summe") : 0;

                        // Positions with options -1 are sign-inverted for booking-based returns;
                        // stored amounts were saved after this inversion, so report mode must not
                        // repeat it.
                        if(!isReport && reader.GetInt32("options") == -1)
                        {
                            summe *= -1;
                        }

                        Decimal s = Math.Round(summe, 0);

                        dataRow[dataColumnValue] = s != 0 ? s.ToString() : "";

                        // The rounded amount is also what Save stores for this position.
                        this.rows.Add(new UStVaRow(ustZeile, ustSpalte, Math.Round(summe, 0),
                                                   reader.GetInt32("kennzahl")));
                    }
                    else
                    if(ustSpalte == 2) // two td tags filling: value euro und value cents                                       
                    {
                        // Options of -1 and above mark value lines split into euros and cents;
                        // options below -1 mark summary lines, handled in the else branch.
                        if(reader.GetInt32("options") >= -1)
                        {
                            DataColumn dataColumnValueEuro = dataTable.Columns.Add("v" + ustZeile + "y1", typeof (string));
                            DataColumn dataColumnValueCents = dataTable.Columns.Add("v" + ustZeile + "y2",
                                                                                    typeof (string));

                            decimal summe = !reader.IsDBNull("summe") ? reader.GetDecimal("summe") : 0;
                            // Kennzahl 39 ignores the booking or stored sum and takes charges, in
                            // report mode as well.
                            if(reader.GetInt32("kennzahl") == 39)
                            {
                                summe = this.charges;
                            }

                            if(!isReport && reader.GetInt32("options") == -1)
                            {
                                summe *= -1;
                            }

                            if(ustZeile >= 43 && !carryRow)
                            {
                                DataColumn dataColumnWholeCarry = dataTable.Columns.Add("carry1", typeof (string));
                                DataColumn dataColumnCentsCarry = dataTable.Columns.Add("carry2", typeof (string));
                                decimal wholeCarryD = decimal.Truncate(wholeCarry);
                                decimal centsCarryD = decimal.Truncate((wholeCarry - wholeCarryD) * 100);
                                if(centsCarryD < 0)
                                {
                                    centsCarryD *= -1;
                                }
                                centsCarryD = decimal.Truncate(centsCarryD);
                                dataRow[dataColumnWholeCarry] = wholeCarryD == 0 ? "" : wholeCarryD.ToString();
                                dataRow[dataColumnCentsCarry] = (wholeCarryD == 0 && centsCarryD == 0) ? "" : centsCarryD.ToString("00");
                                carryRow = true;
                            }
                            // Euro part by truncation, cents as the absolute truncated remainder,
                            // e.g. 123.456 gives 123 and 45; a zero euro part with zero cents
                            // leaves both fields blank.
                            var e = decimal.Truncate(summe);
                            var d = decimal.Truncate((summe - e)*100);
                            if(d < 0)
                            {
                                d *= -1;
                            }

                            d = decimal.Truncate(d);
                            dataRow[dataColumnValueEuro] = e == 0 ? "" : e.ToString();
                            dataRow[dataColumnValueCents] = (e == 0 && d == 0) ? "" : d.ToString("00");
                            // The unrounded amount feeds the running total used by the next
                            // summary line.
                            wholeCarry += summe;

                            this.rows.Add(new UStVaRow(ustZeile, ustSpalte, summe, reader.GetInt32("kennzahl")));
                        }
                        else
                        {
                            if (this.isReport)
                            {
                                lastSummary = reader.GetDecimal("summe");
                            }
                            else if (reader.GetInt32("options") == -2) // include wholeCarry  (+=)
                            {
                                lastSummary += wholeCarry;
                            }
                            else if (reader.GetInt32("options") == -3) // use wholeCarry   (-=)
                            {
                                lastSummary -= wholeCarry;
                            }
                            // Resets the running total so each summary only sees the value lines
                            // since the previous one.
                            wholeCarry = 0;
                            DataColumn dataColumnValueEuro = dataTable.Columns.Add("v" + ustZeile + "y1",
                                                                                   typeof (string));
                            DataColumn dataColumnValueCents = dataTable.Columns.Add("v" + ustZeile + "y2",
                                                                                    typeof (string));
                            decimal e = decimal.Truncate(lastSummary);
                            decimal d = decimal.Truncate((lastSummary - e) * 100);
                            if (d < 0)
                            {
                                d *= -1;
                            }
                            d = decimal.Truncate(d);
                            dataRow[dataColumnValueEuro] = e == 0 ? "" : e.ToString();
                            dataRow[dataColumnValueCents] = (e == 0 && d == 0) ? "" : d.ToString("00");

                            this.rows.Add(new UStVaRow(ustZeile, ustSpalte, lastSummary, reader.GetInt32("kennzahl")));

                            // TotalAmount ends up as the last summary line in query order.
                            this.totalValue = lastSummary;
                        }
                    }
                }
            }
            // Parameter columns follow all position columns, and their DataColumn references are
            // replaced so the setters target the new table.
            this.dcParamsYear = dataTable.Columns.Add("Year", typeof (int));
            this.dcParamsType = dataTable.Columns.Add("Type", typeof (int));
            this.dcParamsPeriod = dataTable.Columns.Add("Period", typeof (int));
            this.dcParamsCorrection = dataTable.Columns.Add("Correction", typeof (int));
            this.dcParamsDocumentsAttached = dataTable.Columns.Add("DocumentsAttached", typeof (int));
            this.dcParamsCharging = dataTable.Columns.Add("Charging", typeof (int));
            this.dcParamsCharges = dataTable.Columns.Add("Charges", typeof (decimal));
            this.dcParamsRevocation = dataTable.Columns.Add("Revocation", typeof (int));
            this.dcParamsTaxNumber = dataTable.Columns.Add("TaxNumber", typeof (string));
            this.dcParamsAdrFinanzamtName = dataTable.Columns.Add("AdrFinanzamtName", typeof (string));
            this.dcParamsAdrFinanzamtStreet = dataTable.Columns.Add("AdrFinanzamtStreet", typeof (string));
            this.dcParamsAdrFinanzamtCity = dataTable.Columns.Add("AdrFinanzamtCity", typeof (string));
            this.dcParamsAdrCompanyName1 = dataTable.Columns.Add("AdrCompanyName1", typeof (string));
            this.dcParamsAdrCompanyName2 = dataTable.Columns.Add("AdrCompanyName2", typeof (string));
            this.dcParamsAdrCompanyStreet = dataTable.Columns.Add("AdrCompanyStreet", typeof (string));
            this.dcParamsAdrCompanyCity = dataTable.Columns.Add("AdrCompanyCity",
                                                                typeof (string));
            this.dcParamsAdrCompanyPhone = dataTable.Columns.Add("AdrCompanyPhone", typeof (string));
            this.dcParamsAdrCompanyEMail = dataTable.Columns.Add("AdrCompanyEMail", typeof (string));
            this.dcParamsDateTime = dataTable.Columns.Add("DateTime", typeof (string));

            dataRow[this.dcParamsYear] = this.year;
            dataRow[this.dcParamsType] = (int) this.type;
            dataRow[this.dcParamsPeriod] = this.period;
            dataRow[this.dcParamsCharges] = this.charges;
            dataRow[this.dcParamsCharging] = this.charging ? 1 : 0;
            dataRow[this.dcParamsRevocation] = this.revocation ? 1 : 0;
            dataRow[this.dcParamsCorrection] = this.correction ? 1 : 0;
            // Tax number, company name and address come from the current user's Mandant, tax
            // office data from ElsterEinrichtung; phone and email get fixed prefixes.
            dataRow[this.dcParamsTaxNumber] = User.Current.Mandant.SteuerNr;
            dataRow[this.dcParamsDocumentsAttached] = this.documentsAttached ? 1 : 0;
            dataRow[this.dcParamsAdrFinanzamtName] = "Finanzamt " + ElsterEinrichtung.Finanzamt();
            dataRow[this.dcParamsAdrFinanzamtStreet] = ElsterEinrichtung.FinanzamtAdresse1();
            dataRow[this.dcParamsAdrFinanzamtCity] = ElsterEinrichtung.FinanzamtAdresse2();
            dataRow[this.dcParamsAdrCompanyName1] = User.Current.Mandant.Firma1;
            dataRow[this.dcParamsAdrCompanyName2] = User.Current.Mandant.Firma2;
            dataRow[this.dcParamsAdrCompanyStreet] = User.Current.Mandant.Anschrift.Straße;
            dataRow[this.dcParamsAdrCompanyCity] = User.Current.Mandant.Anschrift.Plz + " " +
                                                   User.Current.Mandant.Anschrift.Ort;
            dataRow[this.dcParamsAdrCompanyPhone] = "Tel.: " + User.Current.Mandant.Telefon;
            dataRow[this.dcParamsAdrCompanyEMail] = "eMail: " + User.Current.Mandant.Email;
            // Only the date part is written, in the current culture's short date format.
            dataRow[this.dcParamsDateTime] = date.Date.ToShortDateString();

            dataTable.Rows.Add(dataRow);
            this.dataSet.Tables.Add(dataTable);

            // Set last, after the row and table are in place.
            this.totalValueCalculated = true;
        }

        /// <summary>
        /// Returns the DataSet from the latest initialize; after Charges is set, a new instance
        /// takes its place.
        /// </summary>
        public DataSet GetDataSet()
        {
            return this.dataSet;
        }

        /// <summary>
        /// Form parameters; only the year is passed.
        /// </summary>
        public ArrayList GetParameters()
        {
            ArrayList l = new ArrayList();

            l.Add(new FormParam("Year", this.year));

            return l;
        }

        /// <summary>
        /// Inserts one ustvapositionen record per UStVaRow under the given return ID, summary lines
        /// included; these records are what the reload constructor reads back by that ID.
        /// </summary>
        public void Save(int UStVAID)
        {
            foreach (UStVaRow row in this.rows)
            {
                User.Current.Datenbankverbindung.InsertValues_ID(
                    "ustvapositionen",
                    new Parameter("UStVAID", UStVAID),
                    new Parameter("fpBetrag", row.Betrag),
                    new Parameter("Kennzahl", row.Kennzahl),
                    new Parameter("UStZeile", row.UStZeile),
                    new Parameter("UStSpalte", row.UStSpalte));
            }
        }
    }

    /// <summary>
    /// Holder for one filled position: form line, column, amount and Kennzahl, as produced by
    /// initialize and stored by Save.
    /// </summary>
    public class UStVaRow
    {
        public int UStZeile;
        public int UStSpalte;
        public Decimal Betrag;
        public int Kennzahl;

        public UStVaRow(int UStZeile, int UStSpalte, Decimal Betrag, int Kennzahl)
        {
            this.UStZeile = UStZeile;
            this.UStSpalte = UStSpalte;
            this.Betrag = Betrag;
            this.Kennzahl = Kennzahl;
        }
    }
}
