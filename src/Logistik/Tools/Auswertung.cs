/*
 * Builds report data for one vehicle as an ADO.NET DataSet of the type chosen at construction: a
 * trip log (Fahrtenbuch), a cost list (Kosten) or a tax summary (Steuerbetrachtung). The caller
 * sets the vehicle ID, the period and the filter properties, calls FillDataSet and then reads
 * Daten. Each fill method composes SQL text from the schema descriptors and the stored parameters
 * and runs it on the current user's database connection. It then adds a header table "Kopf" with a
 * single row, and for the trip log and cost list a detail table linked to it by a relation. The
 * trip log also derives per-usage kilometre totals and percentages from the rows it reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Fenvito;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace Logistik.Tools
{
    /// <summary>
    /// Holds report parameters between the property setters and FillDataSet; FahrzeugID must be set
    /// before filling, since every fill method reads the vehicle object loaded by that setter.
    /// </summary>
    public class Auswertung
    {

        /// <summary>
        /// Replaced by a new DataSet on each FillDataSet call for a known report type; null until
        /// then.
        /// </summary>
        private DataSet ds;
        /// <summary>
        /// Only fillFahrtenbuch assigns this field; fillKosten and fillSteuer declare a local of
        /// the same name that hides it.
        /// </summary>
        private DataTable dtk;
                
        // Parameter der Datenanforderung
        private int fahrzeugID;
        /// <summary>
        /// Set once in the constructor; FillDataSet switches on it to pick the fill method.
        /// </summary>
        private Auswertungstyp typ;

        private DateTime von;
        private DateTime bis;
                
        // Filter
        private bool einFahrer;
        private Fahrerdaten fahrer;
        private bool showGeschäft;
        private bool showPrivat;
        private bool showWA;
        /// <summary>
        /// An empty string means no text condition; any other value is kept in the escaped form
        /// produced by the TextFilter setter.
        /// </summary>
        private string textFilter = "";

        private bool filterInNutzung;
        private bool filterInBemerkungen;
        private bool filterInStartZiel;
        private bool showFahrerNamen;

        /// <summary>
        /// Loaded by the FahrzeugID setter; left null if that property is never set, in which case
        /// the fill methods fail on their first access to it.
        /// </summary>
        private Fuhrpark.Fahrzeug fz;
                
        private DB_Connection dbConn;

        /// <summary>
        /// Schema descriptor that supplies the table and column names used to build the trip
        /// queries.
        /// </summary>
        private FahrtenbuchTable ftab = Tables.Fahrtenbuch;

        /// <summary>
        /// Schema descriptor for vehicle events, used for the cost rows in fillKosten and
        /// fillSteuer.
        /// </summary>
        private FahrzeugereignisseTable ergtab = Tables.Fahrzeugereignisse;
        
        public Auswertung(Auswertungstyp typ)
        {
            this.typ = typ;
            // The connection is taken from the user who is current at construction time and is
            // used for every later query.
            dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
        }

        public int FahrzeugID
        {
            get { return fahrzeugID; }
            set
            {
                fahrzeugID = value;
                // The vehicle is loaded only on the first assignment; any later assignment throws
                // ArgumentException, so one instance reports on one vehicle.
                if (fz == null)
                    fz = new Fuhrpark.Fahrzeug(Benutzerverwaltung.User.Current,fahrzeugID);
                else
                {
                    throw new ArgumentException(Fenvito.Globalization.Sprachtools.Translate("Fahrzeug wahr schon gesetzt."));
                }
            }
        }
        
        public DataSet Daten
        {
            get { return ds; }
        }

        public DateTime Von
        {
            get { return von; }
            set { von = value; }
        }

        public DateTime Bis
        {
            get { return bis; }
            set { bis = value; }
        }

        public bool EinFahrer
        {
            get { return einFahrer; }
            set { einFahrer = value; }
        }

        public Fahrerdaten Fahrer
        {
            get { return fahrer; }
            set { fahrer = value; }
        }

        public bool ShowGeschäft
        {
            get { return showGeschäft; }
            set { showGeschäft = value; }
        }
        
        public bool ShowPrivat
        {
            get { return showPrivat; }
            set { showPrivat = value; }
        }
        
        public bool ShowWA
        {
            get { return showWA; }
            set { showWA = value; }
        }
        
        public string TextFilter
        {
            get { return textFilter; }
            // The value is escaped on the way in, so the getter and the header text from
            // makefilter return the escaped text, not the original input.
            set { textFilter = WindowsControlLibrary.DbTools.Escape(value); }
        }

        public bool FilterInNutzung
        {
            get { return filterInNutzung; }
            set { filterInNutzung = value; }
        }

        public bool FilterInStartZiel
        {
            get { return filterInStartZiel; }
            set { filterInStartZiel = value; }
        }
        
        public bool FilterInBemerkungen
        {
            get { return filterInBemerkungen; }
            set { filterInBemerkungen = value; }
        }

        public bool ShowFahrerNamen
        {
            get { return showFahrerNamen; }
            set { showFahrerNamen = value; }
        }
        
        /// <summary>
        /// Rebuilds Daten for the report type; an unmatched type falls through and leaves the
        /// previous DataSet, or null, in place.
        /// </summary>
        public void FillDataSet()
        {
            switch (typ)
            {
                case Auswertungstyp.Fahrtenbuch:
                    fillFahrtenbuch();
                    break;

                case Auswertungstyp.Kosten:
                    fillKosten();
                    break;
                case Auswertungstyp.Steuerbetrachtung:
                    fillSteuer();
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Builds the readable filter summary shown in the trip-log header: a usage line, a driver
        /// line and, if a text filter is set, a line naming the searched fields; it reads
        /// fahrer.Name, so Fahrer must be set whenever EinFahrer is true.
        /// </summary>
        private string makefilter()
        {
            string temp = "";
            if (showGeschäft && showPrivat && showWA)
            {
                temp += "Fahrt- Arten : Alle Arten(G / P / W-A)\n";
            }
            else
            {
                temp += "Fahrt- Arten : ";
                if (showGeschäft)
                    temp += "Geschäftlich, ";
                if (showPrivat)
                    temp += "Privat, ";
                if (showWA)
                    temp += "Wohnung/ Arbeitsplatz ";
                // Drops the trailing ", " left by the last listed usage; for example only Geschäft
                // gives "Fahrt- Arten : Geschäftlich". A list that ends with the usage
                // Wohnung/Arbeitsplatz ends in a space instead and is left as is.
                if (temp[temp.Length - 2] == ',')
                    temp = temp.Remove(temp.Length - 2, 2);
                temp += "\n";
            }
            if (einFahrer)
                temp += "Fahrer : " + fahrer.Name + "\n";
            else
                temp += "Alle Fahrer\n";
            if (textFilter != "")
            {
                if (filterInStartZiel)
                    temp += "Orte oder ";
                if (filterInNutzung)
                    temp += "Nutzungen oder ";
                if (filterInBemerkungen)
                    temp += "Infos ";
                // Searches the five characters before the final space; "Orte oder Nutzungen oder "
                // becomes "Orte oder Nutzungen " because "oder " is cut. When Infos is named last,
                // nothing is removed.
                if (temp.IndexOf("oder", temp.Length - 6, 5) != -1)
                    temp = temp.Remove(temp.Length - 5, 5);
                temp += "enthalten \"" + textFilter + "\"";
            }
            return temp;
        }

        /// <summary>
        /// Builds the header row, then the trip rows, then fills in the per-usage totals in the
        /// header and links the header and trip rows by the value 1 held in kopfID and contentID.
        /// </summary>
        private void fillFahrtenbuch()
        {
            ds = new DataSet("Fahrtenbuchdaten");
            dtk = new DataTable("Kopf");
            dtk.Columns.Add("kopfID", typeof(int));
            dtk.Columns.Add("Kennzeichen", typeof(string));
            dtk.Columns.Add("HalterName", typeof(string));
            dtk.Columns.Add("Halterstrasse", typeof(string));
            dtk.Columns.Add("Halterplzort", typeof(string));
            dtk.Columns.Add("Filter", typeof(string));
            dtk.Columns.Add("Zeitraumvon", typeof(string));
            dtk.Columns.Add("KmStandAnfang", typeof(decimal));
            dtk.Columns.Add("KmStandEnde", typeof(decimal));
            dtk.Columns.Add("G AnteilKM", typeof(decimal));
            dtk.Columns.Add("G AnteilPro", typeof(decimal));
            dtk.Columns.Add("P AnteilKM", typeof(decimal));
            dtk.Columns.Add("P AnteilPro", typeof(decimal));
            dtk.Columns.Add("WA AnteilKM", typeof(decimal));
            dtk.Columns.Add("WA AnteilPro", typeof(decimal));
            dtk.Columns.Add("kmImBericht", typeof(decimal));
            dtk.Columns.Add("FahrzeugTyp", typeof(string));
            dtk.Columns.Add("FahrzeugMarke", typeof(string));
            dtk.Columns.Add("ShowFahrer", typeof(bool));

            // km stände holen
            string kmanfang = dbConn.gettext("select " + ftab.fpKmStandAnfang.ColumnName + " from " + ftab.TableName + 
                " where " + ftab.DatetimeAbfahrt.ColumnName + " >= '" + FBToolkit.MakeDBDateString(von) + "' and " +
                ftab.FahrzeugID.ColumnName +" = " + fahrzeugID + " and " + ftab.bStorniert.ColumnName + " = 0" +
                " and " + ftab.bVerbucht.ColumnName + " = 1" +
                " order by " + ftab.DatetimeAbfahrt.ColumnName + " asc limit 1");
            // The odometer start comes from the earliest booked, non-cancelled trip departing on
            // or after von. The end comes from the latest such trip arriving on or before bis, and
            // their difference becomes kmImBericht.
            string kmende = dbConn.gettext("select " + ftab.fpKmStandEnde.ColumnName + " from " + ftab.TableName + 
                " where " + ftab.DatetimeAnkunft.ColumnName + " <= '" + FBToolkit.MakeDBDateString(bis) + "' and " +
                ftab.FahrzeugID.ColumnName + " = " + fahrzeugID + " and " + ftab.bStorniert.ColumnName + " = 0" +
                " and " + ftab.bVerbucht.ColumnName + " = 1" +
                " order by " + ftab.DatetimeAnkunft.ColumnName + " desc limit 1");

            Anschrift adr = fz.AnschriftHalter;
            // Period text in day.month.year form, e.g. "01.01.2023 bis 31.12.2023".
            string ldatum = von.ToString("dd.MM.yyyy") + " bis " + bis.ToString("dd.MM.yyyy");

            // Kopfdaten holen
            dtk.Rows.Add(new object[] { 1, fz.Kennzeichen, fz.HalterName, adr.Straße, adr.Plz + " - " + adr.Ort, makefilter(), ldatum, kmanfang, kmende, 0.0M, 0.0M,
                0.0M , 0.0M , 0.0M ,0.0M , Convert.ToDecimal(kmende)-Convert.ToDecimal(kmanfang) , fz.Typ, fz.Marke,showFahrerNamen});

            // The header must be table 0, because the totals step below reads
            // ds.Tables[0].Rows[0].
            ds.Tables.Add(dtk);

            // Fahrtenbuchdaten holen
            DataTable dt = new DataTable("Fahrten");
            dt.Columns.Add("contentID", typeof(int));
            dt.Columns.Add("Abfahrt", typeof(DateTime));
            dt.Columns.Add("Ankunft", typeof(DateTime));
            dt.Columns.Add("VonOrt", typeof(string));
            dt.Columns.Add("NachOrt", typeof(string));
            dt.Columns.Add("Route", typeof(string));
            dt.Columns.Add("Entfernung", typeof(decimal));

            dt.Columns.Add("KmStandEnde", typeof(decimal));

            dt.Columns.Add("Nutzung", typeof(string));
            dt.Columns.Add("Kategorie", typeof(string));
            dt.Columns.Add("Fahrer", typeof(string));
            dt.Columns.Add("Storniert", typeof(int));
            dt.Columns.Add("Zweck", typeof(string));
            dt.Columns.Add("count", typeof(int));
            // Trip query: this vehicle, departure on or after von, arrival on or before bis,
            // booked trips only; cancelled trips are kept here and marked through the Storniert
            // column.
            string filter = "select * from " + ftab.TableName+ " where " + ftab.FahrzeugID.ColumnName + " = " + fahrzeugID + " and " +
                                ftab.DatetimeAbfahrt.ColumnName + " >= '" + FBToolkit.MakeDBDateString(von) + "' and " +
                                ftab.DatetimeAnkunft.ColumnName + " <= '" + FBToolkit.MakeDBDateString(bis) + "' and " +
                                ftab.bVerbucht.ColumnName + " = 1";
            // Staff drivers are matched on PersID, all other drivers on LeihArbID, using the same
            // fahrer.ID.
            if (einFahrer)
            {
                if (fahrer.IsPersonal)
                    filter += " and " + ftab.PersID.ColumnName + " = " + fahrer.ID;
                else
                    filter += " and " + ftab.LeihArbID.ColumnName + " = " + fahrer.ID;
            }
            if (textFilter != "")
            {
                // Only the first set flag, in the order start/destination, usage, remarks, adds a
                // LIKE condition, even when several are set.
                if (filterInStartZiel)
                    filter += " and (" + ftab.aVonOrt.ColumnName + " like '%" + textFilter + "%' or " + ftab.aNachOrt.ColumnName + " like '%" + textFilter + "%')";
                else if (filterInNutzung)
                    filter += " and " + ftab.aNutzung.ColumnName + " like '%" + textFilter + "%'";
                else if (filterInBemerkungen)
                    filter += " and " + ftab.aBemerkungen.ColumnName + " like '%" + textFilter + "%'";
            }
            // Each usage type that is switched off is excluded by its NutzungsArt ID; with all
            // three off, only trips of other usage IDs can remain.
            if (!showGeschäft)
                filter += " and not (" + ftab.NutzungsID.ColumnName + " = " + NutzungsArt.Geschäftlich.ID + ")";
            if (!showPrivat)
                filter += " and not (" + ftab.NutzungsID.ColumnName + " = " + NutzungsArt.Privat.ID + ")";
            if (!showWA)
                filter += " and not (" + ftab.NutzungsID.ColumnName + " = " + NutzungsArt.Wohnung.ID + ")";
            filter += " order by " + ftab.DatetimeAbfahrt.ColumnName + " asc";

            FenvitoDataTable lzdt = new FenvitoDataTable(dbConn, filter);
            // An empty result is reported to the caller as an ArgumentException; the header table
            // has already been added to ds at this point.
            if (lzdt.RowCount < 1)
            {
                throw new ArgumentException(Fenvito.Globalization.Sprachtools.Translate("Die von Ihnen gewählten Einstellungen führen zu einem Bericht ohne Fahrten."));
            }
            // Kilometre totals indexed directly by NutzungsID, so every trip's usage ID must lie
            // in 0..3.
            decimal[] keym = new decimal[4]{ 0.0M, 0.0M, 0.0M, 0.0M };

            for (int i = 0; i < lzdt.RowCount; i++)
            {
                // Cancelled trips appear in the list but add nothing to the kilometre totals.
                if (lzdt[i, ftab.bStorniert.ColumnName].ToString() == "0")
                {
                    //Statistikzeilen
                    keym[Convert.ToInt32(lzdt[i, ftab.NutzungsID.ColumnName])] += Convert.ToDecimal(lzdt[i, ftab.fpEntfernung.ColumnName]);
                }
                // Fahrtzeilen
                dt.Rows.Add(new object[] { 1, (DateTime)lzdt[i, ftab.DatetimeAbfahrt.ColumnName], (DateTime)lzdt[i, ftab.DatetimeAnkunft.ColumnName],
                        lzdt[i, ftab.aVonOrt.ColumnName].ToString(), lzdt[i, ftab.aNachOrt.ColumnName].ToString(), lzdt[i, ftab.aRoute.ColumnName].ToString(),
                        Convert.ToDecimal(lzdt[i,ftab.fpEntfernung.ColumnName]),Convert.ToDecimal(lzdt[i,ftab.fpKmStandEnde.ColumnName]),NutzungsArt.GetByID(
                        Convert.ToInt32(lzdt[i,ftab.NutzungsID.ColumnName])).KurzBez, lzdt[i, ftab.aNutzung.ColumnName].ToString(),
                        lzdt[i,ftab.aFahrerVorname.ColumnName].ToString()+", "+lzdt[i,ftab.aFahrerName.ColumnName].ToString(),
                        Convert.ToInt32(lzdt[i,ftab.bStorniert.ColumnName]),lzdt[i,ftab.aBemerkungen.ColumnName],i });

            }
            ds.Tables.Add(dt);

            // Zeilen im Kopf vervollständigen: 
            DataRow drk = ds.Tables[0].Rows[0];
            // The Anteil columns of the header row, added as zeros earlier, are overwritten here
            // with the totals.
            drk["G AnteilKM"] = keym[NutzungsArt.Geschäftlich.ID];
            drk["P AnteilKM"] = keym[NutzungsArt.Privat.ID];
            drk["WA AnteilKM"] = keym[NutzungsArt.Wohnung.ID];
            decimal sum = keym[NutzungsArt.Geschäftlich.ID] + keym[NutzungsArt.Privat.ID] + keym[NutzungsArt.Wohnung.ID];
            // Share in percent of the three usages' sum; for example 300, 100 and 100 km give 60,
            // 20 and 20. If every listed trip is cancelled the sum is 0 and the decimal division
            // throws DivideByZeroException.
            drk["G AnteilPro"] = keym[NutzungsArt.Geschäftlich.ID] / sum * 100.0M;
            drk["P AnteilPro"] = keym[NutzungsArt.Privat.ID] / sum * 100.0M;
            drk["WA AnteilPro"] = keym[NutzungsArt.Wohnung.ID] / sum * 100.0M;
            // Every trip row carries contentID 1 and so becomes a child of the single header row
            // with kopfID 1.
            ds.Relations.Add(dtk.Columns[0], dt.Columns[0]);
        }

        /// <summary>
        /// Lists the vehicle's events in the period as cost rows, splitting each gross amount into
        /// net and VAT, under a one-row header with the currency symbol.
        /// </summary>
        private void fillKosten()
        {
            ds = new DataSet("Kostendaten");

            DataTable dtk = new DataTable("Kopf");
            dtk.Columns.Add("kopfID", typeof(int));
            dtk.Columns.Add("Kennzeichen", typeof(string));
            dtk.Columns.Add("HalterName", typeof(string));
            dtk.Columns.Add("Halterstrasse", typeof(string));
            dtk.Columns.Add("Halterplzort", typeof(string));
            dtk.Columns.Add("Zeitraumvon", typeof(string));
            dtk.Columns.Add("Währungssymbol", typeof(string));
            dtk.Columns.Add("FahrzeugMarke", typeof(string));
            dtk.Columns.Add("FahrzeugTyp", typeof(string));

            Anschrift adr = fz.AnschriftHalter;
            dtk.Rows.Add(new object[] {1, fz.Kennzeichen, fz.HalterName, adr.Straße, adr.Plz +" - "+ adr.Ort, von.ToString("dd.MM.yyyy") + " bis " + bis.ToString("dd.MM.yyyy"),
            FBToolkit.GetWährung(), fz.Marke,fz.Typ });
            
            ds.Tables.Add(dtk);

            DataTable dt = new DataTable("Kosten");
            dt.Columns.Add("contentID", typeof(int));
            dt.Columns.Add("Datum", typeof(DateTime));
            dt.Columns.Add("BelegNr", typeof(string));
            dt.Columns.Add("Text", typeof(string));
            dt.Columns.Add("BruttoBetrag", typeof(decimal));
            dt.Columns.Add("UST", typeof(decimal));
            dt.Columns.Add("USTAbs", typeof(decimal));
            dt.Columns.Add("NettoBetrag", typeof(decimal));
            dt.Columns.Add("count", typeof(int));
            #region Fill Tables
            // Unlike the trip log, both date bounds are exclusive here, so events dated exactly at
            // von or bis are left out.
            FenvitoDataTable zdt = new FenvitoDataTable(dbConn, "select * from " + ergtab.TableName + " where " + ergtab.FahrzeugID.ColumnName + " = " + fahrzeugID.ToString() + " and " +
                ergtab.DatetimeDatum.ColumnName + " > '" + FBToolkit.MakeDBDateString(von) + "' and " + ergtab.DatetimeDatum.ColumnName + " < '" + FBToolkit.MakeDBDateString(bis) +
                "' order by " + ergtab.DatetimeDatum.ColumnName + " asc");
            decimal netto, ust;
            for (int i = 0; i < zdt.RowCount; i++)
            {
                netto = (decimal)zdt[i, ergtab.fpKosten.ColumnName];
                ust = (decimal)zdt[i, ergtab.fpUST.ColumnName];

                // Gross to net: 119.00 at 19 % gives 119 × 100 / 119 = 100.00, and the next step
                // leaves 19.00 as the VAT amount.
                netto *= 100 / (100 + ust);

                ust = (decimal)zdt[i, ergtab.fpKosten.ColumnName] - netto;

                // Gross amount and rate are stored as read; only the derived VAT and net amounts
                // are rounded to two decimals.
                dt.Rows.Add(new object[] {1,(DateTime)zdt[i,ergtab.DatetimeDatum.ColumnName],zdt[i,ergtab.aBelegNr.ColumnName].ToString(),zdt[i,ergtab.aBezeichnung.ColumnName].ToString(),
                        (decimal)zdt[i, ergtab.fpKosten.ColumnName],(decimal)zdt[i, ergtab.fpUST.ColumnName],Math.Round(ust,2),Math.Round(netto,2),i});
            }
            #endregion
            ds.Tables.Add(dt);
            // Links every cost row to the header, as in the trip log.
            ds.Relations.Add(dtk.Columns[0], dt.Columns[0]);
        }

        /// <summary>
        /// Builds a single header row with kilometre sums, cost and VAT sums, and a depreciation
        /// figure scaled to the months of the period; no detail table or relation is added.
        /// </summary>
        private void fillSteuer()
        {
            ds = new DataSet("Steuerbetrachtungsdaten");
            DataTable dtk = new DataTable("Kopf");
            dtk.Columns.Add("Kennzeichen", typeof(string));
            dtk.Columns.Add("Marke/Typ", typeof(string));
            dtk.Columns.Add("Zeitraumvon", typeof(DateTime));
            dtk.Columns.Add("Zeitraumbis", typeof(DateTime));
            dtk.Columns.Add("Währung", typeof(string));
            dtk.Columns.Add("HalterName", typeof(string));
            dtk.Columns.Add("Halterstrasse", typeof(string));
            dtk.Columns.Add("Halterplzort", typeof(string));
            dtk.Columns.Add("Abschreibungsbetrag", typeof(decimal));
            dtk.Columns.Add("Abschreibungsbetragimbericht", typeof(decimal));
            dtk.Columns.Add("KmImBericht", typeof(decimal));
            dtk.Columns.Add("Abschreibungsdauer_monate", typeof(string));
            dtk.Columns.Add("AbschreibungBis", typeof(DateTime));
            dtk.Columns.Add("AbschreibungProMonat", typeof(decimal));
            dtk.Columns.Add("MonateImBericht", typeof(string));
            dtk.Columns.Add("KostenImBerichtbrutto", typeof(decimal));
            dtk.Columns.Add("KostenImBerichtnetto", typeof(decimal));
            dtk.Columns.Add("USTsatz", typeof(decimal));
            dtk.Columns.Add("AbzugsfähigeUST", typeof(decimal));
            dtk.Columns.Add("GesamteUST", typeof(decimal));
            dtk.Columns.Add("KmPrivat", typeof(decimal));
            dtk.Columns.Add("KmWA", typeof(decimal));
            dtk.Columns.Add("BruttoListenpreis", typeof(decimal));
            dtk.Columns.Add("Pauschalbetrag", typeof(decimal));
            Anschrift adr = fz.AnschriftHalter;
            // Total distance of booked, non-cancelled trips departing after von and arriving
            // before bis, both bounds exclusive; the two queries below add a filter on the private
            // and the home-to-work usage ID.
            decimal kmim = Convert.ToDecimal(dbConn.gettext("select sum(" + ftab.fpEntfernung.ColumnName + ") from " + ftab.TableName + " where " + ftab.FahrzeugID.ColumnName + " = "+fz.ID+" and " +
                ftab.bStorniert.ColumnName + " = 0 and "+ ftab.bVerbucht.ColumnName + " = 1 and " + ftab.DatetimeAbfahrt.ColumnName + " > '" +
                FBToolkit.MakeDBDateString(von) + "' and " + ftab.DatetimeAnkunft.ColumnName + " < '" +
                FBToolkit.MakeDBDateString(bis) + "'"));
            decimal kmprivat = Convert.ToDecimal(dbConn.gettext("select sum(" + ftab.fpEntfernung.ColumnName + ") from " + ftab.TableName + " where " + ftab.FahrzeugID.ColumnName + " = " + fz.ID + " and " +
                ftab.bStorniert.ColumnName + " = 0 and " + ftab.bVerbucht.ColumnName + " = 1 and " + ftab.DatetimeAbfahrt.ColumnName + " > '" +
                FBToolkit.MakeDBDateString(von) + "' and " + ftab.DatetimeAnkunft.ColumnName + " < '" + FBToolkit.MakeDBDateString(bis) + "' and "+
                ftab.NutzungsID.ColumnName +" = "+NutzungsArt.Privat.ID));
            decimal kmwa = Convert.ToDecimal(dbConn.gettext("select sum(" + ftab.fpEntfernung.ColumnName + ") from " + ftab.TableName + " where " + ftab.FahrzeugID.ColumnName + " = " + fz.ID + " and " +
                ftab.bStorniert.ColumnName + " = 0 and " + ftab.bVerbucht.ColumnName + " = 1 and " + ftab.DatetimeAbfahrt.ColumnName + " > '" +
                FBToolkit.MakeDBDateString(von) + "' and " + ftab.DatetimeAnkunft.ColumnName + " < '" + FBToolkit.MakeDBDateString(bis) + "' and " +
                ftab.NutzungsID.ColumnName + " = " + NutzungsArt.Wohnung.ID));

            //kosten
            FenvitoDataTable ovkFahrzeug = new FenvitoDataTable(dbConn, "select (" + ergtab.fpKosten.ColumnName + " * (" + ergtab.fpUST.ColumnName + " /(100 + " + ergtab.fpUST.ColumnName + "))), "
                + ergtab.fpKosten.ColumnName + ", " + ergtab.fpUST.ColumnName + "  from " + ergtab.TableName + " where " + ergtab.FahrzeugID.ColumnName + " = " + fz.ID +
                " and " + ergtab.DatetimeDatum.ColumnName + " > '" + FBToolkit.MakeDBDateString(von) + "' and " + ergtab.DatetimeDatum.ColumnName + " < '" + FBToolkit.MakeDBDateString(bis) + "'");
            // kbrutto sums the gross costs and kust the VAT contained in them, read from the
            // computed first column of the query above; 119 at 19 % adds 119 and 19.
            decimal kbrutto = new decimal(0);
            decimal kust = new decimal(0);
            for (int i = 0; i < ovkFahrzeug.RowCount; i++)
            {
                kbrutto += (decimal)ovkFahrzeug[i, ergtab.fpKosten.ColumnName];
                kust += Convert.ToDecimal(ovkFahrzeug[i, 0]);
            }

            //alles an abschreibungen, bis jetzt erfasst
            decimal abs = new decimal(0);
            decimal abzug = new decimal(0);
            // Picks the depreciation base and the deductible VAT by the vehicle's pre-tax
            // deduction setting. With price 11900 at 19 % the contained VAT is 1900: setting 0
            // keeps 11900 and deducts nothing, 1 gives 10950 and half of kust, 2 gives 10000 and
            // all of kust.
            switch ((int)fz.USTVorabzug)
            {
                case 0:
                    abs = fz.Anschaffungspreis;
                    abzug = new decimal(0);
                    break;
                case 1:
                    abs = fz.Anschaffungspreis - fz.Anschaffungspreis * (fz.UST / (100 + fz.UST)) / 2;
                    abzug = kust / 2;
                    break;
                case 2:
                    abs = fz.Anschaffungspreis - fz.Anschaffungspreis * (fz.UST / (100 + fz.UST));
                    abzug = kust;
                    break;
                default:
                    // An unknown setting yields a base of 0; abzug stays at its initial 0.
                    abs = new decimal(0);
                    break;
            }
            
            //month
            

            int month = 0;

            // Last month of depreciation: the start date moved by DauerAfA − 1 months, so a
            // 36-month run starting July 2020 ends June 2023.
            DateTime db = fz.BeginnAfA.Date.AddMonths(fz.DauerAfA-1);
            // The months of the period up to the end of depreciation, counted across years. For
            // example, March to May gives 3, November to February 4; an end in August with bis in
            // October removes 2 months.
            DateTime ende = db > bis ? bis : db;
            // The count starts at von, not at the depreciation start; when depreciation ended
            // before von, the result would be negative and Math.Max turns it into 0.
            month = Math.Max(0, (ende.Year - von.Year) * 12 + ende.Month - von.Month + 1);

            // Depreciation in the report is base / DauerAfA × months, e.g. 10000 / 36 × 6 ≈
            // 1666.67, and 0 when DauerAfA is 0. The net cost column is kbrutto minus the
            // deductible VAT.
            dtk.Rows.Add( new object[] {fz.Kennzeichen, fz.Marke +" "+fz.Typ,von, bis, FBToolkit.GetWährung(), fz.HalterName, adr.Straße, adr.Plz +" - "+ adr.Ort, abs, 
                fz.DauerAfA != 0 ? abs / (decimal)fz.DauerAfA * month : new decimal(0),kmim,fz.DauerAfA.ToString(),fz.BeginnAfA.Date.AddMonths(fz.DauerAfA-1),fz.DauerAfA != 0 ? abs / (decimal)fz.DauerAfA : new decimal(0),
                month.ToString(),kbrutto,kbrutto-abzug,fz.UST,abzug,kust, kmprivat,kmwa,fz.Listenpreis, new decimal(1000)});
            // The tax report consists of this header table only.
            ds.Tables.Add(dtk);
        }

    }
}
