using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using PPS.Planung.Technologien;
using PPS.Ressourcen;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// Beschreibung für FertigungsauftragZeiterfassungPanel.
    /// </summary>
    public partial class FertigungsauftragZeiterfassungPanel : FenvitoUserControl
    {
        #region Events
        #endregion Events

        #region GUI-Variablen
        #endregion GUI-Variablen

        #region Daten-Variablen

        #region Parameter-Eigenschaften


        /// <summary>
        /// Auftrag
        /// </summary>
        private Fertigungsauftrag aktAuftrag;

        /// <summary>
        /// komponente
        /// </summary>
        private FertigungsauftragEditForm parent;

        /// <summary>
        /// die IDs der FertigungsauftragPositionen der Typen -ARBEITSGANG- im Fertigungsauftrag
        /// </summary>
        private string agFapIDsFürZeiterfassungBerechnen;

        /// <summary>
        /// Hashtable, die von jedem Mitarbeiter genau ein Objekt enthält
        /// </summary>
        private Hashtable htMitarbeiter;

        /// <summary>
        /// Hashtable, die von jeder Maschine genau ein Objekt enthält
        /// </summary>
        private Hashtable htMaschinen;

        /// <summary>
        /// Einheit Sekunde
        /// </summary>
        private Einheit Sekunde;

        /// <summary>
        /// zeiterfassung Summe TA
        /// </summary>
        private int zeiterfassungSummeTA;

        /// <summary>
        /// zeiterfassung Summe TA ZE
        /// </summary>
        private int zeiterfassungSummeTAZE;

        /// <summary>
        /// zeiterfassung Summe TS Lohn
        /// </summary>
        private int zeiterfassungSummeTSL;

        /// <summary>
        /// zeiterfassung Summe TS Lohn ZE
        /// </summary>
        private int zeiterfassungSummeTSLZE;

        /// <summary>
        /// zeiterfassung Summe TS Maschine
        /// </summary>
        private int zeiterfassungSummeTSM;

        /// <summary>
        /// zeiterfassung Summe TS Maschine ZE
        /// </summary>
        private int zeiterfassungSummeTSMZE;

        /// <summary>
        /// Zeitraumdatum Datezeitbis
        /// </summary>
        private DateTime dtZeitBis;

        /// <summary>
        /// Zeitraumdatum Datezeitvon
        /// </summary>
        private DateTime dtZeitVon;

        #endregion Parameter-Eigenschaften

        #endregion Daten-Variablen

        #region Hilfsvariablen
        /// <summary>
        /// initialized
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// eventsActive
        /// </summary>
        private bool eventsActive = false;
        #endregion Hilfsvariablen

        #region Konstruktoren
        public FertigungsauftragZeiterfassungPanel()
        {
            InitializeComponent();
        }
        #endregion Konstruktoren

        #region Methods
        #region Initialisierung, editiermodus
        /// <summary>
        /// initialisiert Parameter-Eigenschaften für das Panel ohne Editiermodus-Einstellung
        /// </summary> 
        /// <param name="parent">parent</param>
        /// <param name="auftrag"></param>
        public void Init(FertigungsauftragEditForm parent, Fertigungsauftrag auftrag)
        {
            this.parent = parent;

            // New orders are not stored yet and have no bookings, so the panel stays locked and
            // empty for them.
            if(auftrag!=null && !auftrag.IsNew)
            {
                eventsActive = true;
                
                this.aktAuftrag = auftrag;
                this.htMitarbeiter = new Hashtable();
                this.htMaschinen = new Hashtable();

                // Unit 11 is used as the seconds unit for all time values of this panel.
                Sekunde = Einheiten.GetEinheitByID(11);

                DateTime dtNow = User.Current.Datenbankverbindung.GetDate().Date;
                // First day of the current month: e.g. on the 17th, AddDays(-16). The 'bis' date
                // stays unset, so the range is open-ended.
                this.dtZeitVon = dtNow.AddDays(-dtNow.Day + 1);
                this.ucZeitVon.FenvitoValue = new FenvitoDate(this.dtZeitVon);

                ucZeitVon.Protected = false;
                ucZeitBis.Protected = false;

                initialized = true;
            }
            else
            {
                lvZeiterfassung.Items.Clear();

                this.aktAuftrag = null;
                this.eventsActive = false;
                this.htMitarbeiter = new Hashtable();
                this.htMaschinen = new Hashtable();

                this.ucZeitVon.FenvitoValue = null;

                ucZeitVon.Protected = true;
                ucZeitBis.Protected = true;
                
                initialized = false;
            }
        }

        /// <summary>
        /// Alle Controls der Eingabe-Eigenschaften ausblenden.
        /// </summary>
        public static void SetEditable(Control c, bool editable)
        {
        }
        #endregion Initialisierung, editiermodus
        #region Properties

        /// <summary>
        /// Gibt an, ob die übergeordnete Komponente gerade geladen wird
        /// </summary>
        private bool IsLoading
        {
            get
            {
                if (parent == null)
                {
                    return false;
                }
                return parent.IsLoading;
            }
        }

        /// <summary>
        /// Sperrt und gibt den sperrzustand der zeiterfassungsliste an
        /// </summary>
        public bool Protected
        {
            get
            {
                return this.lvZeiterfassung.Protected;
            }
            set
            {
                this.lvZeiterfassung.Protected = value;
            }
        }

        /// <summary>The list stays locked even when the order's mask is edited.</summary>
        public bool ProtectedSperre { get; set; }
        #endregion Properties
        #region allgemeine Events
        #endregion allgemeine Events

        #region Eingabe-Events

        /// <summary>
        /// eventhandler Zeige nur laufende Zeiterfassungen ohne BDE
        /// </summary> 
        /// <param name="sender"></param> 
        /// <param name="e">Event-Argumente</param>
        private void cbZeitNurLaufend_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!initialized || IsLoading)
                return;

            this.ZeiterfassungBerechnen();
        }

        /// <summary>
        /// eventhandler Zeige nur Bearbeitungszeiten
        /// </summary> 
        /// <param name="sender"></param> 
        /// <param name="e">Event-Argumente</param>
        private void cbZeitNurBearb_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!initialized || IsLoading || !this.eventsActive)
                return;

            // eventsActive is cleared while the other checkbox is reset, so its handler does not
            // recalculate a second time.
            this.eventsActive = false;
            if (cbZeitNurBearb.Checked)
                cbZeitNurRüst.Checked = false;
            this.ZeiterfassungBerechnen();
            this.eventsActive = true;
        }

        /// <summary>
        /// eventhandler Zeige nur Rüstzeiten
        /// </summary> 
        /// <param name="sender"></param> 
        /// <param name="e">Event-Argumente</param>
        private void cbZeitNurRüst_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!initialized || IsLoading || !this.eventsActive)
                return;

            this.eventsActive = false;
            if (cbZeitNurRüst.Checked)
                cbZeitNurBearb.Checked = false;
            this.ZeiterfassungBerechnen();
            this.eventsActive = true;
        }

        /// <summary>
        /// eventhandler für item doppelklick zeiterfassungsliste
        /// </summary> 
        /// <param name="sender"></param> 
        /// <param name="e">Event-Argumente</param>
        private void lvZeiterfassung_ItemActivate(object sender, System.EventArgs e)
        {
            if (this.lvZeiterfassung.Protected || !this.initialized || this.lvZeiterfassung.SelectedItems.Count == 0)
                return;

            ListViewItem lvi = this.lvZeiterfassung.SelectedItems[0];

            // The totals row has no Tag, so double-clicking it does nothing.
            if( lvi.SubItems[chFAP.Index].Tag == null || (int)lvi.SubItems[chFAP.Index].Tag == 0)
                return;

            BDE.ZeiterfassungAbschließenDlg f = new BDE.ZeiterfassungAbschließenDlg(this.aktAuftrag.GetPosition((int)lvi.SubItems[chFAP.Index].Tag), null, null, this.aktAuftrag.VolleNummer, aktAuftrag.Editiermodus);
            f.ShowDialog(this);
            f.Dispose();
            // The list is rebuilt after the dialog because the dialog can close running bookings.
            this.ZeiterfassungBerechnen();

            if (this.parent != null)
                this.parent.UpdateListViews();

            ProgressDialogAsync.DisposeProgressbar();
        }

        /// <summary>
        /// eventhandler beim verlassen des datums-textfeldes 'von'
        /// </summary> 
        /// <param name="sender"></param> 
        /// <param name="e">Event-Argumente</param>
        private void ucZeitVon_Leave(object sender, System.EventArgs e)
        {
            if (!this.initialized || this.IsLoading)
                return;

            if (ucZeitVon.FenvitoValue == null)
            {
                // Clearing the field removes the lower bound and recalculates only if one was set.
                if (this.dtZeitVon != default(DateTime))
                {
                    this.dtZeitVon = default(DateTime);
                    this.ZeiterfassungBerechnen();
                }
            }
            else
            {
                if (this.dtZeitVon != this.ucZeitVon.FenvitoValue.Date)
                {
                    this.dtZeitVon = this.ucZeitVon.FenvitoValue.Date;
                    // Keeps von not after bis by moving the other date along; an unset date is an
                    // open end and is not adjusted.
                    if (this.dtZeitBis != default(DateTime) && this.dtZeitVon > this.dtZeitBis)
                    {
                        this.dtZeitBis = this.dtZeitVon;
                        this.ucZeitBis.FenvitoValue = new FenvitoDate(this.dtZeitBis);
                    }
                    this.ZeiterfassungBerechnen();
                }
            }
        }

        /// <summary>
        /// eventhandler beim verlassen des datums-textfeldes 'bis'
        /// </summary> 
        /// <param name="sender"></param> 
        /// <param name="e">Event-Argumente</param>
        private void ucZeitBis_Leave(object sender, System.EventArgs e)
        {
            if (!this.initialized || this.IsLoading)
                return;

            if (ucZeitBis.FenvitoValue == null)
            {
                if (this.dtZeitBis != default(DateTime))
                {
                    this.dtZeitBis = default(DateTime);
                    this.ZeiterfassungBerechnen();
                }
            }
            else
            {
                if (this.dtZeitBis != this.ucZeitBis.FenvitoValue.Date)
                {
                    this.dtZeitBis = this.ucZeitBis.FenvitoValue.Date;
                    if (this.dtZeitVon != default(DateTime) && this.dtZeitVon > this.dtZeitBis)
                    {
                        this.dtZeitVon = this.dtZeitBis;
                        this.ucZeitVon.FenvitoValue = new FenvitoDate(this.dtZeitVon);
                    }
                    this.ZeiterfassungBerechnen();
                }
            }
        }

        /// <summary>
        /// Erzeugt ein Arbeitskraft-Objekt zum ak oder recycelt es bei Bedarf.
        /// </summary> 
        /// <param name="akID">Die ID der Arbeitskraft</param>
        /// <returns>Die Arbeitskraft</returns>
        private Arbeitskraft GetArbeitskraft(int akID)
        {
            // IDs below 1 stand for no worker; objects are cached per ID so each worker is loaded
            // only once.
            if (akID < 1)
                return null;

            if (this.htMitarbeiter.ContainsKey(akID))
                return (Arbeitskraft)this.htMitarbeiter[akID];
            Arbeitskraft ak = new Arbeitskraft(akID);
            this.htMitarbeiter.Add(akID, ak);
            return ak;
        }

        /// <summary>
        /// erzeugt ein maschinen-Objekt zur ID oder recycelt es bei Bedarf. 
        /// </summary> 
        /// <param name="maschID">Die ID der Maschine</param>
        /// <returns>Maschine</returns>
        private Maschine GetMaschine(int maschID)
        {
            if (maschID < 1)
                return null;

            if (htMaschinen.ContainsKey(maschID))
                return (Maschine)htMaschinen[maschID];
            Maschine maschine = new Maschine(maschID);
            htMaschinen.Add(maschID, maschine);
            return maschine;
        }

        /// <summary>
        /// erzeugt die IDs der FertigungsauftragPositionen der Typen -ARBEITSGANG- im Fertigungsauftrag
        /// </summary> 
        /// <param name="neuBerechnen">true wenn neue berechnet werden soll, nötig bei reload</param>
        /// <returns>string</returns>
        private string AGFapIDsFürZeiterfassungBerechnen(bool neuBerechnen)
        {
            if (neuBerechnen)
            {
                // ermitteln der IDs der FertigungsauftragsPositionen die vom Typ Arbeitsgang sind
                agFapIDsFürZeiterfassungBerechnen = "(0";
                foreach (FertigungsauftragPosition agFap in this.aktAuftrag.HauptPosition.UnterPositionen)
                {
                    if (agFap.Typ == PositionsTyp.Arbeitsgang)
                    {
                        agFapIDsFürZeiterfassungBerechnen += "," + agFap.ID;
                    }
                }
                // Hidden sub-positions are included too, so their bookings still appear in the
                // list.
                foreach (FertigungsauftragPosition agFap in this.aktAuftrag.HauptPosition.VerdeckteUnterPositionen)
                {
                    if (agFap.Typ == PositionsTyp.Arbeitsgang)
                    {
                        agFapIDsFürZeiterfassungBerechnen += "," + agFap.ID;
                    }
                }
                agFapIDsFürZeiterfassungBerechnen += ")";
            }
            return agFapIDsFürZeiterfassungBerechnen;
        }

        /// <summary>
        /// Berechnet die Zeiteintragungen und fügt sie in die Zeiteintragungsliste ein
        /// </summary> 
        public void ZeiterfassungBerechnen()
        {
            this.lvZeiterfassung.Items.Clear();

            // The list is cleared first, so an uninitialised panel always shows an empty list
            // without a totals row.
            if (!this.initialized || aktAuftrag.ID == 0)
                return;

            //● die IDs der FertigungsauftragsPositionen die vom Typ Arbeitsgang sind in Abhängigkeit von der fap-ID
            string agFapIDsFürZeiterfassung = this.AGFapIDsFürZeiterfassungBerechnen(true);

            string qrZeitErfassung, qrZeitRefresh, qpfZeitpunkt = "", SelectText;
            if (cbZeitNurRüst.Checked)
            {
                qrZeitErfassung = "btarunning=1 OR tasec>0";
                qrZeitRefresh = "estatus=" + ArbeitsgangStatus.Rüstzeit.ID;
            }
            else if (cbZeitNurBearb.Checked)
            {
                qrZeitErfassung = "btsmaschinerunning=1 OR tsmaschsec>0";
                qrZeitRefresh = "estatus=" + ArbeitsgangStatus.Zeiterfassung.ID;
            }
            else
            {
                qrZeitErfassung = "btsmaschinerunning=1 OR tsmaschsec>0 OR btarunning=1 OR tasec>0";
                qrZeitRefresh = "estatus=" + ArbeitsgangStatus.Zeiterfassung.ID + " OR estatus=" + ArbeitsgangStatus.Rüstzeit.ID;
            }

            if (!cbZeitNurLaufend.Checked)
            {
                // Without 'nur laufende' a position also appears if it has status entries of the
                // chosen kind inside the date range, even with no booking in the time tracking
                // table.
                qpfZeitpunkt = "OR fap.positionid IN (SELECT DISTINCT positionid FROM arbeitsgangstatus WHERE positionid IN " + agFapIDsFürZeiterfassung +
                    (this.dtZeitVon != default(DateTime) ? " AND dateeintrag >='" + DbTools.DateTimeToDBValue(this.dtZeitVon) + "'" : "") +
                    (this.dtZeitBis != default(DateTime) ? " AND dateeintrag <'" + DbTools.DateTimeToDBValue(this.dtZeitBis.AddDays(1)) + "'" : "") +
                    " AND (" + qrZeitRefresh + "))";
            }

            //ermitteln der Liste der Arbeitsgang-Positionen mit Zeiteintragungen
            SelectText = "SELECT DISTINCT fap.apositionsnummer, ag.aarbeitsgangnummer, ag.abezeichnung AS agbez,1,1,1,1,1,1,fap.positionid " +
                "FROM fertigungsauftragsposition fap " +
                "JOIN arbeitsgang ag ON ag.arbeitsgangid=fap.komponentenid " +
                "AND fap.auftragid=" + aktAuftrag.ID +
                " AND fap.etyp=1 AND ag.beigenleistbar=1 AND (fap.positionid IN (" +
                "SELECT DISTINCT positionid FROM fertigungsauftragpositionzeiterfassung WHERE positionid IN " + agFapIDsFürZeiterfassung +
                " AND (" + qrZeitErfassung + "))" +
                qpfZeitpunkt + ")";

            this.zeiterfassungSummeTA = 0;
            this.zeiterfassungSummeTAZE = 0;
            this.zeiterfassungSummeTSL = 0;
            this.zeiterfassungSummeTSLZE = 0;
            this.zeiterfassungSummeTSM = 0;
            this.zeiterfassungSummeTSMZE = 0;

            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(SelectText))
            {
                while (reader.Read())
                {
                    // Items get one empty cell per column up front so SubItems can be addressed by
                    // column index.
                    ListViewItem itm = new ListViewItem(new string[this.lvZeiterfassung.Columns.Count]);
                    lvZeiterfassung_QueryItem(itm, reader);
                    this.lvZeiterfassung.Items.Add(itm);
                }
            }

            // füge Summierungsitem hinzu.
            ListViewItem newItem = new ListViewItem(new string[this.lvZeiterfassung.Columns.Count]);
            // Needed so the light blue background of each cell of the totals row is shown.
            newItem.UseItemStyleForSubItems = false;
            // Für jede Spalte Farben konfigurieren
            for (int i = 0; i < newItem.SubItems.Count; ++i)
            {
                newItem.SubItems[i].BackColor = Color.LightBlue;
            }

            newItem.SubItems[chTA.Index].Text = WertEinheit.Time2String((uint)this.zeiterfassungSummeTA);
            newItem.SubItems[chTAZE.Index].Text = WertEinheit.Time2String((uint)this.zeiterfassungSummeTAZE);
            newItem.SubItems[chTSL.Index].Text = WertEinheit.Time2String((uint)this.zeiterfassungSummeTSL);
            newItem.SubItems[chTSLZE.Index].Text = WertEinheit.Time2String((uint)this.zeiterfassungSummeTSLZE);
            newItem.SubItems[chTSM.Index].Text = WertEinheit.Time2String((uint)this.zeiterfassungSummeTSM);
            newItem.SubItems[chTSMZE.Index].Text = WertEinheit.Time2String((uint)this.zeiterfassungSummeTSMZE);

            newItem.SubItems[chFAP.Index].Text = Sprachtools.Translate("Summe");

            this.lvZeiterfassung.Items.Add(newItem);
        }

        /// <summary>
        /// füllt eine Zeile der zeiterfassungsliste
        /// </summary> 
        /// <param name="lvi">die zu füllende Zeile</param> 
        /// <param name="dr">Datensatz der Arbeitsgang-Position</param>
        void lvZeiterfassung_QueryItem(ListViewItem lvi, IDataRecordEx dr)
        {
            String agNr = dr.GetString("aarbeitsgangnummer");

            string qrZeitErfassung, qrZeitRefresh;
            if (cbZeitNurRüst.Checked)
            {
                qrZeitErfassung = "btarunning=1 OR tasec>0";
                qrZeitRefresh = "estatus=" + ArbeitsgangStatus.Rüstzeit.ID;
            }
            else if (cbZeitNurBearb.Checked)
            {
                qrZeitErfassung = "btsmaschinerunning=1 OR tsmaschsec>0";
                qrZeitRefresh = "estatus=" + ArbeitsgangStatus.Zeiterfassung.ID ;
            }
            else
            {
                qrZeitErfassung = "btsmaschinerunning=1 OR tsmaschsec>0 OR btarunning=1 OR tasec>0";
                qrZeitRefresh = "estatus=" +  ArbeitsgangStatus.Zeiterfassung.ID + " OR estatus=" +  ArbeitsgangStatus.Rüstzeit.ID ;
            }

            lvi.SubItems[chFAP.Index].Text = dr.GetString("apositionsnummer");
            lvi.SubItems[chAGNr.Index].Text = agNr;
            lvi.SubItems[chAGBez.Index].Text = dr.GetString("agbez");
            // The position ID in the first cell's Tag is used by the selects below and by the
            // double-click handler to find the position.
            lvi.SubItems[chFAP.Index].Tag = dr.GetInt32("positionid");

            // ermitteln der aktiven Meldungen zur fap-ID
            int laufendZeit = 0;
            int laufendZeitTslohn = 0;
            int laufendZeitTsmaschine = 0;
            // The current time is taken from the database server rather than the client clock, so
            // running times match the start times stored there.
            DateTime laufendeZeitErm = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
            DateTime laufendeZeit = DateTime.MaxValue;
            int defaultHinzufügen = 0;

            // falls der Bereich relevant ist, soll die Standardzeit aus dem Bereich hinzugefügt werden, die durchzuspielen ist.
            if (this.dtZeitBis != default(DateTime) && this.dtZeitBis.AddDays(1) < laufendeZeitErm)
            {
                TimeSpan difTAbfrage = laufendeZeitErm.Subtract(this.dtZeitBis.AddDays(1));
                // Ticks are 100-nanosecond units, so dividing by 10000000 gives whole seconds. The
                // result is negative: it is the span from the end of the 'bis' day to now, e.g.
                // bis = day 10, now = day 12 12:00 gives -(1.5 days) = -129600 seconds, and that
                // is subtracted from every running time below.
                defaultHinzufügen = (int)(-difTAbfrage.Ticks / 10000000);
            }

            //ermitteln der Liste der laufenden Zeiteintragungen zur fap-ID
            string SelectText = "SELECT * FROM fertigungsauftragpositionzeiterfassung WHERE positionid=" + (int)lvi.SubItems[chFAP.Index].Tag +
                    " AND (" + qrZeitErfassung + ")";

            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(SelectText))
            {
                // Each counter starts at zero; the offset is applied to every running booking
                // separately and not to the stored seconds.
                int lZeit = 0;
                int lZeitTslohn = 0;
                int lZeitTsmaschine = 0;
                while (reader.Read())
                {
                    // The Rüst and Bearb checkboxes are exclusive (see their handlers), so at most
                    // one of these two blocks is skipped.
                    if (!this.cbZeitNurBearb.Checked)
                    {
                        // Berechnung der Rüstzeit
                        if (reader.GetNullsafeInt("btarunning") == 1)
                        {
                            // rüstzeit
                            DateTime datezeitstartta = reader.GetDateTime("datetimestartta");
                            if (datezeitstartta != default(DateTime) && datezeitstartta < laufendeZeitErm)
                            {
                                TimeSpan difTStart = laufendeZeitErm.Subtract(datezeitstartta);
                                // Seconds from the start of the running booking up to the database
                                // time read above, or up to the end of the 'bis' day if that is
                                // earlier; a start time in the future or unset adds nothing.
                                lZeit += Math.Max(0, (int)(difTStart.Ticks / 10000000) + defaultHinzufügen);
                                // laufendeZeit keeps the earliest start among all running times of
                                // this position; DateTime.MaxValue means nothing is running, which
                                // decides the 'läuft' column.
                                if (datezeitstartta < laufendeZeit)
                                    laufendeZeit = datezeitstartta;
                            }
                        }
                        // The stored seconds are added regardless of whether the booking is
                        // running, so closed and running parts of the same row both count.
                        lZeit += reader.GetNullsafeInt("tasec");
                    }

                    // Wage time is counted here although the filter strings only test setup and
                    // machine flags; a row with only running wage time is read only if it matched
                    // through one of those.
                    if (!this.cbZeitNurRüst.Checked)
                    {
                        // Lohn-Zeit
                        if (reader.GetNullsafeInt("btslohnrunning") == 1)
                        {
                            // tslohn
                            DateTime datezeitstarttsl = reader.GetDateTime("datetimestarttslohn");
                            if (datezeitstarttsl != default(DateTime) && datezeitstarttsl < laufendeZeitErm)
                            {
                                TimeSpan difTsloStart = laufendeZeitErm.Subtract(datezeitstarttsl);
                                lZeitTslohn += Math.Max(0, (int)(difTsloStart.Ticks / 10000000) + defaultHinzufügen);
                                if (datezeitstarttsl < laufendeZeit)
                                    laufendeZeit = datezeitstarttsl;
                            }
                        }
                        lZeitTslohn += reader.GetNullsafeInt("tslohnsec");

                        // Maschinen-Zeit
                        if (reader.GetNullsafeInt("btsmaschinerunning") == 1)
                        {
                            // tsmaschine
                            DateTime datezeitstarttsm = reader.GetDateTime("datetimestarttsmaschine");
                            if (datezeitstarttsm != default(DateTime) && datezeitstarttsm < laufendeZeitErm)
                            {
                                TimeSpan difTsmStart = laufendeZeitErm.Subtract(datezeitstarttsm);
                                lZeitTsmaschine += Math.Max(0, (int)(difTsmStart.Ticks / 10000000) + defaultHinzufügen);
                                if (datezeitstarttsm < laufendeZeit)
                                    laufendeZeit = datezeitstarttsm;
                            }
                        }
                        lZeitTsmaschine += reader.GetNullsafeInt("tsmaschsec");
                    }
                }

                // A counter is only taken over if it is positive; the offset is already limited
                // to each running time above, so no counter goes below zero for the (uint)
                // conversions below.
                if (lZeit > 0)
                    laufendZeit += lZeit;
                if (lZeitTslohn > 0)
                    laufendZeitTslohn += lZeitTslohn;
                if (lZeitTsmaschine > 0)
                    laufendZeitTsmaschine += lZeitTsmaschine;
            }

            // Fortschreiben aktuell laufender Zeiterfassungen
            lvi.SubItems[chTAZE.Index].Text =  WertEinheit.Time2String((uint)laufendZeit);
            lvi.SubItems[chTSLZE.Index].Text =  WertEinheit.Time2String((uint)laufendZeitTslohn);
            lvi.SubItems[chTSMZE.Index].Text =  WertEinheit.Time2String((uint)laufendZeitTsmaschine);
            lvi.SubItems[chZE.Index].Text = (laufendeZeit != DateTime.MaxValue) ? Sprachtools.Translate("seit {0}", laufendeZeit.ToString()) : Sprachtools.Translate("nein");

            // Zeiterfassungszeiten ermitteln
            WertEinheit TA = new WertEinheit(Sekunde), TSL = new WertEinheit(Sekunde), TSM = new WertEinheit(Sekunde);
            if (!this.cbZeitNurLaufend.Checked)
            {

                // Summenzeiten für die einzelnen Positionen ermitteln
                SelectText = "SELECT positionen, positionenwe, estatus, maschinenid, arbeitskraftid FROM arbeitsgangstatus WHERE positionid=" + (int)lvi.SubItems[chFAP.Index].Tag +
                (this.dtZeitVon != default(DateTime) ? " AND dateeintrag >='" + DbTools.DateTimeToDBValue(this.dtZeitVon) + "'" : "") +
                (this.dtZeitBis != default(DateTime) ? " AND dateeintrag <'" + DbTools.DateTimeToDBValue(this.dtZeitBis.AddDays(1)) + "'" : "") +
                " AND (" + qrZeitRefresh + ") AND positionenwe IS NOT NULL";
                
                using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(SelectText))
                {
                    while (reader.Read())
                    {
                        // A row whose value cannot be read as a unit value is left out of the sums
                        // instead of aborting the whole list.
                        try
                        {
                            if (reader.GetInt32("eStatus") == ArbeitsgangStatus.Rüstzeit.ID)
                            {
                                // Status Rüstzeit goes into TA only; every other status that
                                // passes qrZeitRefresh is the Zeiterfassung status.
                                TA += WE.GetWertEinheit(reader, "positionen");
                            }
                            else // ArbeitsgangStatus.ZeitErfassung
                            {
                                // One status row can add its value to both TSL and TSM when both a
                                // worker and a machine are set.
                                if (!reader.IsDBNull("arbeitskraftid"))
                                {
                                    TSL += WE.GetWertEinheit(reader, "positionen");
                                }
                                if (!reader.IsDBNull("maschinenid"))
                                {
                                    TSM += WE.GetWertEinheit(reader, "positionen");
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            // The status values can carry other time units; converting to seconds makes Wert
            // comparable with the running seconds added below.
            TA.ConvertTo(Sekunde);
            TSL.ConvertTo(Sekunde);
            TSM.ConvertTo(Sekunde);

            // The 'gesamt' columns are status bookings plus running time; the 'ohne BDE' columns
            // hold only the running part.
            lvi.SubItems[chTA.Index].Text = WertEinheit.Time2String((uint)TA.Wert + (uint)laufendZeit);
            lvi.SubItems[chTSL.Index].Text = WertEinheit.Time2String((uint)TSL.Wert + (uint)laufendZeitTslohn);
            lvi.SubItems[chTSM.Index].Text = WertEinheit.Time2String((uint)TSM.Wert + (uint)laufendZeitTsmaschine);

            // Summen aktualisieren
            this.zeiterfassungSummeTA += (int)TA.Wert + laufendZeit;
            this.zeiterfassungSummeTAZE += laufendZeit;
            this.zeiterfassungSummeTSL += (int)TSL.Wert + laufendZeitTslohn;
            this.zeiterfassungSummeTSLZE += laufendZeitTslohn;
            this.zeiterfassungSummeTSM += (int)TSM.Wert + laufendZeitTsmaschine;
            this.zeiterfassungSummeTSMZE += laufendZeitTsmaschine;

        }

        #endregion Eingabe-Events
        #endregion Methods
    }
}
