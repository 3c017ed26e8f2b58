/*
 * Runs a totals-and-balances evaluation for general ledger accounts, customers or suppliers over a
 * range of booking periods within one fiscal year. Changing either period picker validates the
 * pair and stores the periods and the fiscal year. That change, or a change of account type,
 * reports user input to the base panel. SucheBeginnen then builds SQL fragments for the chosen
 * account type and hands them to ListViewFüllen, which runs one set of queries per account and
 * fills both list view items and rows of a DataTable exposed through DataSet. Afterwards
 * SucheBeginnen computes aggregate totals into public fields and raises AuswahlGeändert.
 */
#region NameSpaces

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Benutzerverwaltung;
using FiBuModul;
using Mandanten;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using WindowsControlLibrary.SpecialControls;

#endregion




namespace AuswertungModul
{
    public partial class SummenSaldenSuchPanel : SuchPanel
    {
        
        

        #region DetailEvent

        /// <summary>
        /// Raised at the end of a SucheBeginnen that got past its checks, after the list and the
        /// aggregate fields for the chosen account type have been filled, so subscribers can read
        /// them.
        /// </summary>
        public event EventHandler AuswahlGeändert;

        #endregion DetailEvent

        #region Felder
        
        private int displayMax = 5000;
        /// <summary>
        /// Set only by Zeitraum_AuswahlGeändert, and only when both pickers hold periods of the
        /// same fiscal year; SucheBeginnen does nothing while either is null.
        /// </summary>
        private BuchungPeriode periodeVon;
        private BuchungPeriode periodeBis;
        /// <summary>
        /// Fiscal year of periodeVon; its JahrTyp chooses which carry-forward column of the master
        /// data SucheBeginnen reads.
        /// </summary>
        private GeschaeftsJahr jahr;
        /// <summary>
        /// Shared FROM/WHERE fragment of the current search; in the customer and supplier branches
        /// it is overwritten by the carry-forward query once the booking totals are read.
        /// </summary>
        private string query;
        string result;
        /// <summary>
        /// Rebuilt by every SucheBeginnen; ListViewFüllen adds dt to ds only after its loop, so ds
        /// has no table if the key query returned nothing.
        /// </summary>
        DataSet ds;
        DataTable dt;
        /// <summary>
        /// Row currently being filled by ListViewFüllen; a new one is created per account and added
        /// to dt at the end of that iteration.
        /// </summary>
        DataRow row;

        #region Haupt
        //WaWi
        public decimal AnlageuKapitalSoll;
        /// <summary>
        /// Debit and credit sums per account class for a ledger search, from class 0 on this pair
        /// through class 9 on the Vortragskonten pair; bookings whose origin is Saldenvortrag are
        /// excluded. Classes 5 and 6 have no fields.
        /// </summary>
        public decimal AnlageuKapitalHaben;
        
        public decimal FinanzuPrivatSoll;
        public decimal FinanzuPrivatHaben;
        
        public decimal AbgrenzgSoll;
        public decimal AbgrenzgHaben;
        
        public decimal WareneingangSoll;
        public decimal WareneingangHaben;
        
        public decimal BetriebAufwSoll;
        public decimal BetriebAufwHaben;
        
        public decimal ErzeugnisseSoll;
        public decimal ErzeugnisseHaben;
        
        public decimal ErlöseSoll;
        public decimal ErlöseHaben;
        
        public decimal VortragskontenSoll;
        public decimal VortragskontenHaben;

        //Fibu
        public decimal Vortrag0;
        /// <summary>
        /// Carry-forward per account class, summed from the ledger master for the chosen year type,
        /// whether or not the accounts have bookings.
        /// </summary>
        public decimal Vortrag1;
        public decimal Vortrag2;
        public decimal Vortrag3;
        public decimal Vortrag4;
        public decimal Vortrag7;
        public decimal Vortrag8;
        public decimal Vortrag9;

        /// <summary>
        /// Balance per class: carry-forward plus credit minus debit of the matching class.
        /// </summary>
        public decimal Saldo0;
        public decimal Saldo1;
        public decimal Saldo2;
        public decimal Saldo3;
        public decimal Saldo4;
        public decimal Saldo7;
        public decimal Saldo8;
        public decimal Saldo9;

        /// <summary>
        /// Totals over the eight classes that have fields; set only by a ledger search and
        /// otherwise left at the values of an earlier search.
        /// </summary>
        public decimal GesamtVortrag;
        public decimal GesamtSoll;
        public decimal GesamtHaben;

        /// <summary>
        /// Sum of the eight class balances, which equals GesamtVortrag + GesamtHaben - GesamtSoll.
        /// </summary>
        public decimal SaldoGesamt1;
        #endregion

        #region Kunden
        /// <summary>
        /// Customer totals over all customer bookings of the range fragment; set only when the
        /// customer option is searched, otherwise they keep earlier values.
        /// </summary>
        public decimal UmsatzSollKunden;
        public decimal UmsatzHabenKunden;
        public decimal SaldoKunden;
        public decimal VortragKunden;
        #endregion

        #region Lieferanten
        /// <summary>
        /// Supplier totals, filled the same way as the customer ones and only by a supplier search.
        /// </summary>
        public decimal UmsatzSollLieferanten;
        public decimal UmsatzHabenLieferanten;
        public decimal SaldoLieferanten;
        public decimal VortragLieferanten;
        #endregion
        #endregion Felder

        #region Konstruktoren und Destruktoren

        /// <summary>
        /// Sets one column type per designer column in the same order (number, name, date of last
        /// booking, then eight currency columns) and wires both period pickers to one validation
        /// handler.
        /// </summary>
        public SummenSaldenSuchPanel()
        {
            InitializeComponent();
            Extended = false;
            SummenSaldenListView.SetColumnTypes(
                FenvitoColumnTypes.Numeric,
                FenvitoColumnTypes.Text,
                FenvitoColumnTypes.Date,
                FenvitoColumnTypes.Currency,
                FenvitoColumnTypes.Currency,
                FenvitoColumnTypes.Currency,
                FenvitoColumnTypes.Currency,
                FenvitoColumnTypes.Currency,
                FenvitoColumnTypes.Currency,
                FenvitoColumnTypes.Currency,
                FenvitoColumnTypes.Currency);


            // Both pickers share one handler because a valid range needs both periods; the handler
            // itself checks that each one is set.
            ucZeitraumVon.AuswahlGeändert += Zeitraum_AuswahlGeändert;
            ucZeitraumBis.AuswahlGeändert += Zeitraum_AuswahlGeändert;
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// The getter returns the global current user rather than the stored field. The setter
        /// stores the user in the base field that SucheBeginnen and the handlers check, takes its
        /// database connection and passes the user to both pickers.
        /// </summary>
        public override User User
        {
            get
            {
                return Benutzerverwaltung.User.Current;
            }
            set
            {
                user = value;
                if (value != null)
                {
                    dbConn = value.Datenbankverbindung;
                    ucZeitraumVon.User = user;
                    ucZeitraumBis.User = user;
                }
            }
        }

        /// <summary>
        /// Mirror the three radio buttons; SucheBeginnen reads the buttons directly and runs only
        /// the first checked branch, in the order ledger, customer, supplier.
        /// </summary>
        public bool Sachkonten
        {
            get { return raSachkonten.Checked; }
        }

        public bool Kunden
        {
            get { return raKunden.Checked; }
        }

        public bool Lieferanten
        {
            get { return raLieferanten.Checked; }
        }

        /// <summary>
        /// Null until the period pickers have produced a valid pair.
        /// </summary>
        public GeschaeftsJahr Jahr
        {
            get { return jahr; }
        }

        /// <summary>
        /// Expose the picker controls, not the stored periods; a picker can show a value that was
        /// rejected and never stored.
        /// </summary>
        public BuchPeriodePicker PeriodeVon
        {
            get { return ucZeitraumVon; }
        }

        public BuchPeriodePicker PeriodeBis
        {
            get { return ucZeitraumBis; }
        }

        public FenvitoListView SummenSaldenListView
        {
            get { return lvSummenSaldenListView; }
        }

        public int DisplayMax
        {
            get { return displayMax; }
            set { displayMax = value; }
        }

        /// <summary>
        /// Data set of the latest SucheBeginnen, with one table holding the same rows as the list
        /// view plus a Klasse column.
        /// </summary>
        public DataSet DataSet
        {
            get { return ds; }
        }

        public override FenvitoListView ActiveListView
        {
            get { return lvSummenSaldenListView; }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Focus starts at the lower period picker, the first input a search needs.
        /// </summary>
        public override void SuchfeldFokussieren()
        {
            ucZeitraumVon.Focus();
        }

        public override void Listenwechsel()
        {
        }

        /// <summary>
        /// Requires a user, both stored periods and a checked account type; otherwise it returns
        /// without touching the list or the data set. It then creates a fresh data set, clears the
        /// list, shows a wait window, builds the SQL fragments for the chosen type, lets
        /// ListViewFüllen fill the rows, computes the aggregates and finally adds the items in one
        /// batch.
        /// </summary>
        public override void SucheBeginnen()
        {
            if (user == null || periodeVon == null || periodeBis == null)
            {
                return;
            }

            if (raLieferanten.Checked == false &&
                raSachkonten.Checked == false &&
                raKunden.Checked == false)
            {
                return;
            }

            ds = new DataSet("SummenSaldenlistenSK");
            dt = new DataTable("SummenSaldenlistenSK");
            // The table columns mirror the list view columns, with Klasse added for the leading
            // digit of the account number; ListViewFüllen fills them by name.
            dt.Columns.Add("Konto", typeof(Int32));
            dt.Columns.Add("Bezeichnung", typeof(String));
            dt.Columns.Add("LtzBuchung", typeof(DateTime));
            dt.Columns.Add("SVSoll", typeof(Decimal));
            dt.Columns.Add("SVHaben", typeof(Decimal));
            dt.Columns.Add("Soll", typeof(Decimal));
            dt.Columns.Add("Haben", typeof(Decimal));
            dt.Columns.Add("JVZSoll", typeof(Decimal));
            dt.Columns.Add("JVZHaben", typeof(Decimal));
            dt.Columns.Add("SaldoSoll", typeof(Decimal));
            dt.Columns.Add("SaldoHaben", typeof(Decimal));
            dt.Columns.Add("Klasse", typeof(Int32));

            // Items are collected here and added to the list view in one AddRange at the end, so
            // the control is updated once.
            List<ListViewItem> list = new List<ListViewItem>(10000);
            lvSummenSaldenListView.Items.Clear();

            // Called with the user first; the parameterless GetFibuParameter calls here and in
            // ListViewFüllen then read the chart of accounts and the account number length.
            FiBuParameter.GetFibuParameter(user, false);

            String to;
            string text;
            string text1;
            string text2;
            string text3;
            string text4;
            string text5;


            int skr = FiBuParameter.GetFibuParameter().SKR.ID;
            AuswertungEinrichtung einr = AuswertungEinrichtung.GetEinrichtung(user);
            // The status label shows the evaluation area, which also decides below whether
            // bookings are filtered by their batch flag.
            laStatus.Text = Sprachtools.Translate("Auswertungsbereich : {0}", einr.AuswertungsBereich.Bezeichnung);
            // The previous cursor is saved so the finally block can restore it even when loading
            // fails.
            Cursor cur = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                wawi = new warteWin("Die Daten werden geladen ...");
                wawi.Font = new Font("Arial", 10f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
                wawi.timer1.Interval = 333;
                wawi.timer1.Start();
                wawi.Show();
                // DoEvents lets the wait window paint before the blocking queries start on the UI
                // thread.
                Application.DoEvents();

                #region Sachkonten Vortrag
                // The year type selects the carry-forward column for the current year, the
                // previous year or the one before. Any other type returns here; the finally block
                // still closes the wait window, and the list stays cleared.
                if (jahr.JahrTyp == JahrTyp.Aktuell)
                {
                    text = "fpVortrag";
                }
                else if (jahr.JahrTyp == JahrTyp.Vorjahr)
                {
                    text = "fpVortragVorjahr";
                }
                else if (jahr.JahrTyp == JahrTyp.Vorvorjahr)
                {
                    text = "fpVortrag2Vorjahr";
                }
                else
                {
                    return;
                }

                //Ab hier werden die Anfagsbestände aus dem Sachkontenstamm (aktuell,Vorjahr,Vorvorjahr)
                text = "(IFNULL(" + text + ",0)) AS Vortrag";
                #endregion

                // to limits the period-range queries. The bounds are put in ascending ID order, so
                // von 5 and bis 3 give BETWEEN 3 AND 5, and equal IDs give a plain equality.
                if (periodeVon.ID > periodeBis.ID)
                {
                    to = " AND b.PeriodeID BETWEEN " + periodeBis.ID + " AND " + periodeVon.ID;
                }
                else if (periodeVon.ID < periodeBis.ID)
                {
                    to = " AND b.PeriodeID BETWEEN " + periodeVon.ID + " AND " + periodeBis.ID;
                }
                else 
                {
                    to = " AND b.PeriodeID = " + periodeVon.ID;
                }

                #region Sachkonten
                if (raSachkonten.Checked)
                {
                    // Base fragment for all ledger queries: bookings on ledger accounts of the
                    // current chart of accounts, joined to their booking and period.
                    query = " FROM buchungsvorgang bv JOIN Sachkonto s ON bv.Konto = s.Nummer JOIN buchung b ON b.BuchungID = bv.BuchungID JOIN buchungsperiode bp ON b.PeriodeID = bp.periodeID WHERE s.SKRNummer = " + skr + " AND bv.eKontoArtKonto = " + KontoArt.Sachkonto.ID;
                    //Die richtige Buchungsperiode wird hinzugefügt
                    if (periodeVon.ID > periodeBis.ID)
                    {
                        // The upper bound is whichever period has the larger ID, and the year
                        // bound is that period's year, so the base fragment is not limited to the
                        // chosen range; only the text4 query adds the range through to.
                        query += " AND bp.JahrID >= " + periodeVon.JahrID + " AND b.PeriodeID <= " + periodeVon.ID;
                    }
                    //Die richtige Buchungsperiode wird hinzugefügt
                    else
                    {
                        query += " AND bp.JahrID >= " + periodeBis.JahrID + " AND b.PeriodeID <= " + periodeBis.ID;
                    }

                    // Stapel oder Auswertungsbereich oder Journal
                    if (einr.AuswertungsBereich == AuswertungsBereich.Journal)
                    {
                        // Journal keeps only posted bookings and Stapel only batch bookings; any
                        // other evaluation area adds no filter.
                        query += " AND b.eStapelKennzeichen = " + (int)StapelKennzeichenTyp.Verbucht;
                    }
                    else if (einr.AuswertungsBereich == AuswertungsBereich.Stapel)
                    {
                        query += " AND b.eStapelKennzeichen = " + (int)StapelKennzeichenTyp.Stapel;
                    }

                    //Hier werden alle Sachkonten gruppiert
                    text1 = "SELECT s.Nummer " + query + " GROUP BY s.Nummer ORDER BY s.Nummer";
                    // text holds (IFNULL(column,0)) AS Vortrag, so an account without a
                    // carry-forward reads 0, and its leading parenthesis lets the class query
                    // below simply prefix SUM. The fragment ends in Nummer = so ListViewFüllen can
                    // append each account number.
                    text2 = "SELECT s.Nummer AS Nummer, s.aBezeichnung AS Bezeichnung, KontoKlasse, " + text + " FROM sachkonto s WHERE s.SKRNummer = " + skr + " AND s.Nummer = ";
                    // text3 sums without the period range and fills the year columns; text4 adds
                    // the range and the latest document date and fills the period columns.
                    // ListViewFüllen appends the account number, the Saldenvortrag exclusion and
                    // text5.
                    text3 = "SELECT SUM(fpUmsatzSoll) AS fpUmsatzSoll,SUM(fpUmsatzHaben) AS fpUmsatzHaben" + query + " AND s.Nummer = ";
                    text4 = "SELECT SUM(fpUmsatzSoll) AS fpUmsatzSoll,SUM(fpUmsatzHaben) AS fpUmsatzHaben, MAX(b.dateBelegDatum) AS MaxDatum" + query + to + " AND s.Nummer = ";
                    text5 = " GROUP by s.Nummer ";

                    // Parameters arrive in order as read, read1, read2, read3 and group, so read2
                    // receives text3 and read3 receives text4.
                    this.ListViewFüllen(list, text1, text2, text3, text4, text5);

                    // One row per account class with debit and credit sums, excluding
                    // carry-forward bookings; columns 1 and 2 hold the two sums.
                    FenvitoDataTable table = new FenvitoDataTable(dbConn, "SELECT KontoKlasse,SUM(bv.fpUmsatzSoll),SUM(bv.fpUmsatzHaben)" + query + " AND b.eHerkunft <> " + (int)Herkunft.Saldenvortrag + " GROUP BY KontoKlasse");

                    // Locate moves to the row of the class; a class without bookings leaves pos
                    // false and its fields at 0.
                    bool pos = table.Locate("KontoKlasse", "0");
                    AnlageuKapitalSoll = pos ? table.GetDecimal(1) : 0;
                    AnlageuKapitalHaben = pos ? table.GetDecimal(2) : 0;
                    
                    pos = table.Locate("KontoKlasse", "1");
                    FinanzuPrivatSoll = pos ? table.GetDecimal(1) : 0;
                    FinanzuPrivatHaben = pos ? table.GetDecimal(2) : 0;
                    
                    pos = table.Locate("KontoKlasse", "2");
                    AbgrenzgSoll = pos ? table.GetDecimal(1) : 0;
                    AbgrenzgHaben = pos ? table.GetDecimal(2) : 0;
                    
                    pos = table.Locate("KontoKlasse", "3");
                    WareneingangSoll = pos ? table.GetDecimal(1) : 0;
                    WareneingangHaben = pos ? table.GetDecimal(2) : 0;
                    
                    pos = table.Locate("KontoKlasse", "4");
                    BetriebAufwSoll = pos ? table.GetDecimal(1) : 0;
                    BetriebAufwHaben = pos ? table.GetDecimal(2) : 0;
                    
                    pos = table.Locate("KontoKlasse", "7");
                    ErzeugnisseSoll = pos ? table.GetDecimal(1) : 0;
                    ErzeugnisseHaben = pos ? table.GetDecimal(2) : 0;
                    
                    pos = table.Locate("KontoKlasse", "8");
                    ErlöseSoll = pos ? table.GetDecimal(1) : 0;
                    ErlöseHaben = pos ? table.GetDecimal(2) : 0;
                    
                    pos = table.Locate("KontoKlasse", "9");
                    VortragskontenSoll = pos ? table.GetDecimal(1) : 0;
                    VortragskontenHaben = pos ? table.GetDecimal(2) : 0;
                    
                    
                    


                    // Carry-forward per class over every ledger account of the chart, not only
                    // those with bookings in the range.
                    FenvitoDataTable vortragJeKlasse = new FenvitoDataTable(dbConn, "SELECT KontoKlasse,SUM" + text + " FROM sachkonto s WHERE s.SKRNummer = " + skr + " GROUP BY KontoKlasse");
                    
                    Vortrag0 = vortragJeKlasse.Locate("KontoKlasse", "0") ? vortragJeKlasse.GetDecimal(1): 0;
                    // For example, Vortrag0 1000, Soll 400 and Haben 100 give Saldo0 = 1000 + (100
                    // - 400) = 700.
                    Saldo0 = Vortrag0 + (AnlageuKapitalHaben - AnlageuKapitalSoll);

                    Vortrag1 = vortragJeKlasse.Locate("KontoKlasse", "1") ? vortragJeKlasse.GetDecimal(1) : 0;
                    Saldo1 = Vortrag1 + (FinanzuPrivatHaben - FinanzuPrivatSoll);

                    Vortrag2 = vortragJeKlasse.Locate("KontoKlasse", "2") ? vortragJeKlasse.GetDecimal(1) : 0;
                    Saldo2 = Vortrag2 + (AbgrenzgHaben - AbgrenzgSoll);

                    Vortrag3 = vortragJeKlasse.Locate("KontoKlasse", "3") ? vortragJeKlasse.GetDecimal(1) : 0;
                    Saldo3 = Vortrag3 + (WareneingangHaben - WareneingangSoll);

                    Vortrag4 = vortragJeKlasse.Locate("KontoKlasse", "4") ? vortragJeKlasse.GetDecimal(1) : 0;
                    Saldo4 = Vortrag4 + (BetriebAufwHaben - BetriebAufwSoll);

                    Vortrag7 = vortragJeKlasse.Locate("KontoKlasse", "7") ? vortragJeKlasse.GetDecimal(1) : 0;
                    Saldo7 = Vortrag7 + (ErzeugnisseHaben - ErzeugnisseSoll);

                    Vortrag8 = vortragJeKlasse.Locate("KontoKlasse", "8") ? vortragJeKlasse.GetDecimal(1) : 0;
                    Saldo8 = Vortrag8 + (ErlöseHaben - ErlöseSoll);

                    Vortrag9 = vortragJeKlasse.Locate("KontoKlasse", "9") ? vortragJeKlasse.GetDecimal(1) : 0;
                    Saldo9 = Vortrag9 + (VortragskontenHaben - VortragskontenSoll);

                    

                    // Only the eight classes above enter the totals.
                    GesamtVortrag = Vortrag0 + Vortrag1 + Vortrag2 + Vortrag3 + Vortrag4 + Vortrag7 + Vortrag8 + Vortrag9;
                    GesamtSoll = AnlageuKapitalSoll + FinanzuPrivatSoll + AbgrenzgSoll + WareneingangSoll + BetriebAufwSoll + ErzeugnisseSoll + ErlöseSoll + VortragskontenSoll ;
                    GesamtHaben = AnlageuKapitalHaben + FinanzuPrivatHaben + AbgrenzgHaben + WareneingangHaben + BetriebAufwHaben + ErzeugnisseHaben + ErlöseHaben + VortragskontenHaben;

                    SaldoGesamt1 = Saldo0 + Saldo1 + Saldo2 + Saldo3 + Saldo4 + Saldo7 + Saldo8 + Saldo9;
                }
                #endregion

                #region Kunden
                else if (raKunden.Checked)
                {
                    // Customer and supplier queries join bookings to the kunden table through the
                    // account number and to personenkonto; the branches differ in the account-kind
                    // filter.
                    query = " FROM buchungsvorgang bv JOIN kunden k ON bv.Konto = k.Nummer JOIN personenkonto p ON k.KontoID = p.PersonenKontoID JOIN buchung b ON b.BuchungID = bv.BuchungID JOIN buchungsperiode bp ON b.PeriodeID = bp.periodeID WHERE bv.eKontoArtKonto = " + KontoArt.Kunde.ID;
                    //Die richtige Buchungsperiode wird hinzugefügt
                    if (periodeVon.ID > periodeBis.ID)
                    {
                        query += " AND bp.JahrID >=" + periodeVon.JahrID + " AND b.PeriodeID <=" + periodeVon.ID;
                    }
                    //Die richtige Buchungsperiode wird hinzugefügt
                    else
                    {
                        query += " AND bp.JahrID >=" + periodeBis.JahrID + " AND b.PeriodeID <=" + periodeBis.ID;
                    }
                   
                    // Stapel oder Auswertungsbereich oder Journal
                    if (einr.AuswertungsBereich == AuswertungsBereich.Journal)
                    {
                        query += " AND b.eStapelKennzeichen = " + (int)StapelKennzeichenTyp.Verbucht;
                    }
                    else if (einr.AuswertungsBereich == AuswertungsBereich.Stapel)
                    {
                        query += " AND b.eStapelKennzeichen = " + (int)StapelKennzeichenTyp.Stapel;
                    }

                    //Hier werden alle Kunden gruppiert
                    text1 = "SELECT k.Nummer " + query + " GROUP BY k.Nummer ORDER BY k.Nummer";
                    // The name is the two firm lines joined by a space.
                    text2 = "SELECT k.Nummer AS Nummer, CONCAT(k.aFirm1,' ',k.aFirm2) AS Bezeichnung, " + text + " FROM kunden k JOIN personenkonto p ON k.KontoID = p.PersonenKontoID WHERE k.Nummer = ";
                    text3 = "SELECT SUM(fpUmsatzSoll) AS fpUmsatzSoll,SUM(fpUmsatzHaben) AS fpUmsatzHaben " + query + " AND k.Nummer = ";
                    text4 = "SELECT SUM(fpUmsatzSoll) AS fpUmsatzSoll,SUM(fpUmsatzHaben) AS fpUmsatzHaben,MAX(b.dateBelegDatum) AS MaxDatum " + query + to + " AND k.Nummer =";
                    text5 = " GROUP BY k.Nummer ";

                    this.ListViewFüllen(list, text1, text2, text3, text4, text5);

                    // Totals over all customer bookings of the fragment, without carry-forward
                    // bookings; a null row yields 0 for both.
                    IList row = dbConn.getSingleRow_Raw("SELECT SUM(bv.fpUmsatzSoll),SUM(bv.fpUmsatzHaben)" + query + " AND b.eHerkunft <> " + (int)Herkunft.Saldenvortrag);
                    UmsatzSollKunden = row != null ? Convert.ToDecimal(row[0]) : 0;
                    UmsatzHabenKunden = row != null ? Convert.ToDecimal(row[1]) : 0;


                    // Carry-forward is summed over all partners of customer type. gettext returns
                    // a string that is parsed to decimal, and null counts as 0.
                    query = "SELECT SUM" + text + " FROM kunden k JOIN personenkonto p ON k.KontoID = p.PersonenKontoID WHERE k.eTyp =" + GeschäftspartnerTyp.Kunde.ID;
                    result = dbConn.gettext(query);
                    VortragKunden = result != null ? decimal.Parse(result) : 0;

                    // Same rule as for the ledger classes: carry-forward plus credit minus debit.
                    SaldoKunden = VortragKunden + (UmsatzHabenKunden - UmsatzSollKunden);
                }
                #endregion

                #region Lieferanten
                else if (raLieferanten.Checked)
                {
                    // Same shape as the customer branch, but filtered by the supplier account
                    // kind; suppliers are read from the kunden table as well.
                    query = " FROM buchungsvorgang bv JOIN kunden k ON bv.Konto = k.Nummer JOIN personenkonto p ON k.KontoID = p.PersonenKontoID JOIN buchung b ON b.BuchungID = bv.BuchungID JOIN buchungsperiode bp on b.PeriodeID = bp.periodeID WHERE bv.eKontoArtKonto = " + KontoArt.Lieferant.ID;
                    
                    //Die richtige Buchungsperiode wird hinzugefügt
                    if (periodeVon.ID > periodeBis.ID)
                    {
                        query += " AND bp.JahrID >=" + periodeVon.JahrID + " AND b.PeriodeID <=" + periodeVon.ID;
                    }
                    //Die richtige Buchungsperiode wird hinzugefügt
                    else
                    {
                        query += " AND bp.JahrID >=" + periodeBis.JahrID + " AND b.PeriodeID <=" + periodeBis.ID;
                    }

                    // Stapel oder Auswertungsbereich oder Journal
                    if (einr.AuswertungsBereich == AuswertungsBereich.Journal)
                    {
                        query += " AND b.eStapelKennzeichen = " + (int)StapelKennzeichenTyp.Verbucht;
                    }
                    else if (einr.AuswertungsBereich == AuswertungsBereich.Stapel)
                    {
                        query += " AND b.eStapelKennzeichen = " + (int)StapelKennzeichenTyp.Stapel;
                    }

                    //Hier werden alle Lieferanten gruppiert
                    text1 = "SELECT k.Nummer " + query + " GROUP BY k.Nummer ORDER BY k.Nummer";
                    text2 = "SELECT k.Nummer AS Nummer,CONCAT(k.aFirm1,' ',  k.aFirm2) AS Bezeichnung, " + text + " FROM kunden k JOIN personenkonto p ON k.KontoID = p.PersonenKontoID WHERE k.Nummer = ";
                    text3 = "SELECT SUM(fpUmsatzSoll) AS fpUmsatzSoll,SUM(fpUmsatzHaben) AS fpUmsatzHaben " + query + " AND k.Nummer = ";
                    text4 = "SELECT SUM(fpUmsatzSoll) AS fpUmsatzSoll,SUM(fpUmsatzHaben) AS fpUmsatzHaben,MAX(b.dateBelegDatum) AS MaxDatum " + query + to + " AND k.Nummer =";
                    text5 = " GROUP BY k.Nummer ";

                    this.ListViewFüllen(list, text1, text2, text3, text4, text5);

                    IList val = dbConn.getSingleRow_Raw("SELECT SUM(bv.fpUmsatzSoll),SUM(bv.fpUmsatzHaben)" + query + " AND b.eHerkunft <> " + (int)Herkunft.Saldenvortrag);
                    UmsatzSollLieferanten = val != null ? Convert.ToDecimal(val[0]) : 0;
                    UmsatzHabenLieferanten = val != null ? Convert.ToDecimal(val[1]) : 0;

                    // Carry-forward over partners of supplier type, parsed the same way as for
                    // customers.
                    query = "SELECT SUM" + text + " FROM kunden k JOIN personenkonto p on k.KontoID = p.PersonenKontoID WHERE k.eTyp =" + GeschäftspartnerTyp.Lieferant.ID;
                    result = dbConn.gettext(query);
                    VortragLieferanten = result != null ? decimal.Parse(result) : 0;

                    SaldoLieferanten = VortragLieferanten + (UmsatzHabenLieferanten - UmsatzSollLieferanten);
                }
                #endregion

                // BeginUpdate and EndUpdate around AddRange keep the list from repainting for each
                // item.
                lvSummenSaldenListView.BeginUpdate();
                lvSummenSaldenListView.Items.AddRange(list.ToArray());                
                lvSummenSaldenListView.EndUpdate();

                // Shows the number of accounts found in the result label.
                DisplayResultStatus(this.tbSearchResult, lvSummenSaldenListView.Items.Count);

                if (AuswahlGeändert != null)
                {
                    AuswahlGeändert(this, new EventArgs());
                }
            }
            catch (ApplicationException)
            {
                // Only an ApplicationException is replaced by a translated generic message; other
                // exceptions pass through unchanged, and the finally block runs in both cases.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden aufgetreten"));
            }
            finally
            {
                if (wawi != null)
                { 
                    // The flag is cleared before Close is called. wawi keeps its reference after
                    // closing, so the null check only matters for a failure before the first
                    // window was ever created.
                    wawi.bDenyClosing=false;
                    wawi.Close();
                }

                this.Cursor = cur;
            }
        }

        /// <summary>
        /// Runs the key query read. For each account number it then runs read1 for number, name and
        /// carry-forward, read2 for the sums without the period range (year columns), and read3 for
        /// the range sums and the latest booking date. read1, read2 and read3 must each end in a
        /// comparison that the number completes, and group is appended after the Saldenvortrag
        /// exclusion. Items go into list and rows into dt, and dt joins ds after the loop.
        /// </summary>
        private void ListViewFüllen(List<ListViewItem> list, string read, string read1, string read2, string read3, string group)
        {
            IList keys = dbConn.getSingleColumn(read);
            // With no keys the method returns before dt is added to ds.
            if (keys == null)
                return;

            decimal decVorTrag;
            foreach (string nr in keys)
            {
                // Null keys are skipped, so no item or row is made for them.
                if (nr != null)
                {
                    decVorTrag = 0;
                    // One empty string per column, so every SubItems index used below exists.
                    ListViewItem item = new ListViewItem(new String[lvSummenSaldenListView.Columns.Count]);


                    using (var Reader = dbConn.getResultReaderEx(read1 + nr))
                    {
                        // The progress bar steps once per account and wraps to 0 at its maximum,
                        // since the number of accounts is not known in advance.
                        if (wawi != null)
                        {
                            if (wawi.progressBar1.Value == wawi.progressBar1.Maximum)
                                wawi.progressBar1.Value = 0;
                            else
                                wawi.progressBar1.Value = wawi.progressBar1.Value + 1;

                        }
                        row = dt.NewRow();
                        #region leeres Datatable
                        // Defaults make every numeric column 0 rather than DBNull; LtzBuchung
                        // stays DBNull when read3 finds no row.
                        row["SVSoll"] = 0.00m;
                        row["SVHaben"] = 0.00m;
                        row["Soll"] = 0.00m;
                        row["Haben"] = 0.00m;
                        row["JVZSoll"] = 0.00m;
                        row["JVZHaben"] = 0.00m;
                        row["SaldoSoll"] = 0.00m;
                        row["SaldoHaben"] = 0.00m;
                        row["Klasse"] = 0;
                        #endregion
                        // These remain the row's number and name when read1 finds no row; in that
                        // case the list item keeps empty number and name cells.
                        row["Konto"] = nr;
                        row["Bezeichnung"] = "";
                        #region Nr. Bezeichnung
                        if (Reader.Read())
                        {

                            
                            row["Konto"] = Reader.GetInt32("Nummer"); 
                            row["Bezeichnung"] = Reader.GetString("Bezeichnung"); 

                            
                            //von klasse 0-9 machen
                            int kontolen = FiBuParameter.GetFibuParameter().Kontonummern.ID;
                            // The account class is the leading digit, but numbers shorter than the
                            // configured length count as class 0. With length 4, 845 is below 10^3
                            // and gets 0, while 8400 gets 8.
                            if (Reader.GetInt32("Nummer") < Math.Pow(10, kontolen - 1))
                                row["Klasse"] = 0;
                            else
                                row["Klasse"] = int.Parse(Reader.GetString("Nummer").Substring(0, 1));
                            
                            
                            item.SubItems[chKontoNr.Index].Text = Reader.GetInt32("Nummer").ToString();
                            item.SubItems[chKontoBez.Index].Text = Reader.GetString("Bezeichnung");
                            
                           
                            decVorTrag = Reader.GetDecimal("Vortrag");
                        }
                        else
                        {
                            decVorTrag = 0;
                        }
                        #endregion Nr. Bezeichnung

                        #region Vortrag
                        // A negative carry-forward shows as debit and a positive one as credit,
                        // both as absolute values; for example, -150 shows 150.00 under SV Soll.
                        // Zero leaves both cells blank and the row at 0.
                        if (decVorTrag < 0)
                        {
                            item.SubItems[chSaldovortragSoll.Index].Text = (Math.Abs(decVorTrag)).ToString("n2");
                            item.SubItems[chSaldovortragHaben.Index].Text = "";
                            row["SVSoll"] = Math.Abs(decVorTrag);
                        }
                        else if (decVorTrag > 0)
                        {
                            item.SubItems[chSaldovortragSoll.Index].Text = "";
                            item.SubItems[chSaldovortragHaben.Index].Text = (Math.Abs(decVorTrag)).ToString("n2");
                            row["SVHaben"] = Math.Abs(decVorTrag);
                        }
                        else
                        {
                            item.SubItems[chSaldovortragSoll.Index].Text = "";
                            item.SubItems[chSaldovortragHaben.Index].Text = "";
                        }
                        #endregion Vortrag

                        #region Gruppierung des Vortrags
                        // read2 is completed with the account number, the carry-forward exclusion
                        // and the GROUP BY; its credit minus debit is added to the carry-forward
                        // to form the balance.
                        using (var vReader = dbConn.getResultReaderEx(read2 + nr + " AND b.eHerkunft <> " + (int)Herkunft.Saldenvortrag + group))
                        {
                            if (vReader.Read())
                            {
                                
                                item.SubItems[chSumSollJahr.Index].Text = vReader.GetDecimal("fpUmsatzSoll").ToString("n2");
                                item.SubItems[chSumHabenJahr.Index].Text = vReader.GetDecimal("fpUmsatzHaben").ToString("n2");
                                    
                                // For example, carry-forward -150, Soll 300 and Haben 500 give
                                // -150 + 200 = 50.
                                decVorTrag += vReader.GetDecimal("fpUmsatzHaben") - vReader.GetDecimal("fpUmsatzSoll");

                                row["JVZSoll"] = vReader.GetDecimal("fpUmsatzSoll");
                                row["JVZHaben"] = vReader.GetDecimal("fpUmsatzHaben");

                                // read3 runs only when read2 returned a row; it fills the period
                                // sums and the last booking date but does not change the balance.
                                using (var sreader = dbConn.getResultReaderEx(read3 + nr + " AND b.eHerkunft <> " + (int)Herkunft.Saldenvortrag + group))
                                {
                                    if (sreader.Read())
                                    {
                                        item.SubItems[chltzBuchung.Index].Text = sreader.GetDateTime("MaxDatum").ToShortDateString();

                                        item.SubItems[chSumSoll.Index].Text = sreader.GetDecimal("fpUmsatzSoll").ToString("n2");
                                        item.SubItems[chSumHaben.Index].Text = sreader.GetDecimal("fpUmsatzHaben").ToString("n2");

                                        row["Soll"] = sreader.GetDecimal("fpUmsatzSoll");
                                        row["Haben"] = sreader.GetDecimal("fpUmsatzHaben");
                                        // .Date drops the time part, so the table holds only the
                                        // day.
                                        row["LtzBuchung"] = sreader.GetDateTime("MaxDatum").Date;	
                                    }
                                }
                            }
                        }
                        #endregion Vortrag
                    }

                    // Kalkulation: Saldo
                    if (decVorTrag < 0)
                    {
                        // Same sign rule as for the carry-forward: the 50 from the example above
                        // shows under Saldo Haben. If read2 had no row, the balance equals the
                        // carry-forward.
                        item.SubItems[chSaldoSoll.Index].Text = (Math.Abs(decVorTrag)).ToString("n2");
                        item.SubItems[chSaldoHaben.Index].Text = "";
                        row["SaldoSoll"] = Math.Abs(decVorTrag);
                    }
                    else if (decVorTrag > 0)
                    {
                        item.SubItems[chSaldoSoll.Index].Text = "";
                        item.SubItems[chSaldoHaben.Index].Text = Math.Abs(decVorTrag).ToString("n2");
                        row["SaldoHaben"] = Math.Abs(decVorTrag);
                    }
                    else
                    {
                        item.SubItems[chSaldoSoll.Index].Text = "";
                        item.SubItems[chSaldoHaben.Index].Text = "";
                    }
                    // Item and row are added together, so the list and the table keep the same
                    // order.
                    list.Add(item);
                    dt.Rows.Add(row);
                }
            }
            // Reached once per search, because only one branch of SucheBeginnen calls this method.
            ds.Tables.Add(dt);
        }

        #region Buttondrücker

        /// <summary>
        /// Passes the expand button to the base class handler.
        /// </summary>
        public override void Erweitern()
        {
            base.OnErweitern(buErweitern);
        }

        #endregion

        #endregion

        private void cbSachkonten_CheckedChanged(object sender, EventArgs e)
        {
            if (user == null || periodeVon == null || periodeBis == null)
            {
                return;
            }
            base.OnBenutzereingabe(sender, e);
        }

        /// <summary>
        /// The button and the Erweitern override share one path.
        /// </summary>
        private void buErweitern_Click(object sender, EventArgs e)
        {
            this.Erweitern();
        }

        private void cbKunden_CheckedChanged(object sender, EventArgs e)
        {
            if (user == null)
            {
                return;
            }
            base.OnBenutzereingabe(sender, e);
        }

        private void cbLieferanten_CheckedChanged(object sender, EventArgs e)
        {
            if (user == null)
            {
                return;
            }
            base.OnBenutzereingabe(sender, e);
        }

        /// <summary>
        /// Validates a new period pair and stores it. Only a changed pair in one fiscal year that
        /// is the current, previous or second-previous year reports user input.
        /// </summary>
        private void Zeitraum_AuswahlGeändert(object sender, EventArgs e)
        {
            // Ignored until both pickers hold a period.
            if (ucZeitraumVon.BuchPeriode == null || ucZeitraumBis.BuchPeriode == null)
            {
                return;
            }

            // Nothing happens when both pickers still match the stored periods, so an unchanged
            // selection does not report input again.
            if (DatensatzToolkit.Vergleich(ucZeitraumVon.BuchPeriode, periodeVon) && DatensatzToolkit.Vergleich(ucZeitraumBis.BuchPeriode, periodeBis))
            {
                return;
            }

            // Both periods must share a fiscal year; otherwise the pair is not stored and focus
            // returns to the lower picker.
            if (ucZeitraumVon.BuchPeriode.JahrID != ucZeitraumBis.BuchPeriode.JahrID)
            {
                MessageBox.Show(Sprachtools.Translate("Die Auswertung ist nur innerhalb eines Geschäftsjahres möglich"));
                ucZeitraumVon.Focus();
                return;
            }

            periodeVon = ucZeitraumVon.BuchPeriode;
            periodeBis = ucZeitraumBis.BuchPeriode;
            // The year is built from the lower period; the check above makes it the year of both.
            jahr = new GeschaeftsJahr(Benutzerverwaltung.User.Current, periodeVon.JahrID);

            // For JahrTyp.Kein the periods and the year stay stored but no input is reported; a
            // later SucheBeginnen would stop at its year-type check.
            if (jahr.JahrTyp != JahrTyp.Kein)
            {
                base.OnBenutzereingabe(sender, e);
            }
            else
            {
                MessageBox.Show(Sprachtools.Translate("Die Auswertung ist nur für das aktuelle Vor- und Vorvorjahr möglich"));
                ucZeitraumVon.Focus();
            }
        }

        /// <summary>
        /// Shared by all three radio buttons. CheckedChanged fires both for the button being
        /// cleared and for the one being set, so only the checked sender reports input, once per
        /// switch.
        /// </summary>
        private void raSachkonten_CheckedChanged(object sender, EventArgs e)
        {
            if (user == null)
            {
                return;
            }

            if ((sender as FenvitoRadioButton).Checked)
            {
                base.OnBenutzereingabe(sender, e);
            }
        }
    }
}
