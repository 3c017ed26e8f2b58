/*
 * Writes and reads change-log entries in the database table LoggingTabelle. HistoryTables lists
 * the trackable tables as fixed ID/label pairs. HistoryObjekt collects the details of one change,
 * and its Save turns them into a remark through the static History.SaveLogInfo overloads. Each
 * overload inserts a row with table, record ID, remark and the current user's full name. The
 * static read methods return ArrayLists of HistoryObjekt that only carry date, remark and user,
 * and two delete methods remove entries by age or by record. All database access goes through the
 * current user's connection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Fenvito.Globalization;
using Fenvito.Data;

namespace WindowsControlLibrary.Logging
{


    /// <summary>
    /// Enthält alle Tabellen, die getrackt werden können
    /// </summary>
    public class HistoryTables : EnumWrapper
    {
        /// <summary>
        /// The private constructor limits the values to the static fields below, with IDs 1 to 11.
        /// </summary>
        private HistoryTables(int id, string bez) : base(id, bez) { }


        public static readonly HistoryTables Technologie = new HistoryTables(1, "Technologie");
        public static readonly HistoryTables Arbeitsgang = new HistoryTables(2, "Arbeitsgang");
        public static readonly HistoryTables Fertigungsauftrag = new HistoryTables(3, "Fertigungsauftrag");
        public static readonly HistoryTables Produktionsliste = new HistoryTables(4, "Produktionsliste");
        public static readonly HistoryTables Maschine = new HistoryTables(5, "Maschine");
        public static readonly HistoryTables MaschinenPool = new HistoryTables(6, "MaschinenPool");
        public static readonly HistoryTables Werkzeug = new HistoryTables(7, "Werkzeug");
        public static readonly HistoryTables Arbeitskraft = new HistoryTables(8, "Arbeitskraft");
        public static readonly HistoryTables ArbeitskraftPool = new HistoryTables(9, "ArbeitskraftPool");
        public static readonly HistoryTables ArbeitskraftGruppe = new HistoryTables(10, "Arbeitskraftgruppe");
        public static readonly HistoryTables Werkbereich = new HistoryTables(11, "Werkbereich");


        /// <summary>
        /// Gibt den Wert als HistoryTables zurück
        /// </summary>
        /// <param name="val">Einer der ID's aus der Datenbanktabelle LoggingTabellen</param>
        public new static HistoryTables GetByID(int val)
        {

            return (HistoryTables)EnumWrapper.GetByID(typeof(HistoryTables), val);
        }

        public new static HistoryTables[] GetValues()
        {
            return (HistoryTables[])EnumWrapper.GetValues(typeof(HistoryTables));
        }


        /// <summary>
        /// Maps a label back to its ID by exact, case-sensitive comparison. It returns 0 when
        /// nothing matches, including for null. The label of ArbeitskraftGruppe is
        /// "Arbeitskraftgruppe", so passing "ArbeitskraftGruppe" yields 0.
        /// </summary>
        public static int GetID(string val)
        {
            if (val == Technologie.Bezeichnung)
                return Technologie.ID;
            if (val == Arbeitsgang.Bezeichnung)
                return Arbeitsgang.ID;
            if (val == Fertigungsauftrag.Bezeichnung)
                return Fertigungsauftrag.ID;
            if (val == Produktionsliste.Bezeichnung)
                return Produktionsliste.ID;
            if (val == Maschine.Bezeichnung)
                return Maschine.ID;
            if (val == MaschinenPool.Bezeichnung)
                return MaschinenPool.ID;
            if (val == Werkzeug.Bezeichnung)
                return Werkzeug.ID;
            if (val == Arbeitskraft.Bezeichnung)
                return Arbeitskraft.ID;
            if (val == ArbeitskraftPool.Bezeichnung)
                return ArbeitskraftPool.ID;
            if (val == ArbeitskraftGruppe.Bezeichnung)
                return ArbeitskraftGruppe.ID;
            if (val == Werkbereich.Bezeichnung)
                return Werkbereich.ID;

            return 0;
        }
    }

    /// <summary>
    /// Only a holder for static log methods; it has no instance state.
    /// </summary>
    public abstract class History
    {
        public History()
        {
        }


        #region Static Methods
        public static void SaveLogInfo(string oldValue, string newValue,
                                        string logreason, string datensatzNr,
                                        string datensatzBez, string feldname,
                                            IDatensatz ds, HistoryTables tabelle)
        {
            // Same as the full overload, with no copy source.
            SaveLogInfo(oldValue, newValue, logreason, datensatzNr, datensatzBez, feldname, ds, tabelle, "");
        }

        public static void SaveLogInfo(string oldValue, string newValue,
                                        string logreason, string datensatzNr,
                                        string datensatzBez, string feldname,
                                            IDatensatz ds, HistoryTables tabelle, string copyFrom)
        {
            // The remark starts with "Der Datensatz", the designation, the number and the reason.
            // For designation "Fräse", number "7" and reason "wurde gelöscht" it reads "Der
            // Datensatz Fräse 7 wurde gelöscht".
            string bemerkung = "Der Datensatz " + datensatzBez + " " +
                                datensatzNr + " " + logreason;

            // An empty string leaves its part out. HistoryObjekt.Save passes "" for null values,
            // so unset values never show up in the remark.
            if (oldValue != "")
                bemerkung += ("Alter Wert " + feldname + ":" + oldValue);

            if (newValue != "")
                bemerkung += ("Neuer Wert " + feldname + ":" + newValue);

            if (copyFrom != "")
                bemerkung += " als Kopie von " + copyFrom;

            // ds.ID is read unconditionally, so ds must not be null; HistoryObjekt.Save checks
            // this before calling. Unlike the short overloads, this one also logs records whose ID
            // is 0 or below.
            Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues("LoggingTabelle",
                    new Parameter("TabellenID", tabelle),
                    new Parameter("DatensatzID", ds.ID),
                    new Parameter("aBemerkung", bemerkung),
                    new Parameter("aUserName", Benutzerverwaltung.User.Current.VollName));
        }

        public static void SaveLogInfo(string änderungsgrund, IDatensatz ds, HistoryTables tabelle)
        {
            // Skips a null record and any record whose ID is 0 or below, so only records with a
            // positive ID are logged.
            if (ds != null)
            {
                if (ds.ID > 0)
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues("LoggingTabelle",
                            new Parameter("TabellenID", tabelle),
                            new Parameter("DatensatzID", ds.ID),
                            new Parameter("aBemerkung", änderungsgrund),
                            new Parameter("aUserName", Benutzerverwaltung.User.Current.VollName));
                }
            }
        }

        public static void SaveLogInfo(string änderungsgrund, int datensatzID, HistoryTables tabelle)
        {
                // Same rule without a record object: an ID of 0 or below writes nothing.
                if (datensatzID > 0)
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues("LoggingTabelle",
                            new Parameter("TabellenID", tabelle),
                            new Parameter("DatensatzID", datensatzID),
                            new Parameter("aBemerkung", änderungsgrund),
                            new Parameter("aUserName", Benutzerverwaltung.User.Current.VollName));
                }
        }

        /// <summary>
        /// Holt alle History-Objekte, die dieser Tabelle, Datensatz-ID entsprechen. 
        /// </summary>
        /// <returns>Gibt eine ArrayList vom Typ HistoryObject zurück.</returns>
        public static System.Collections.ArrayList GetHistoryObjekteByID(HistoryTables tb, int id, string volleNummer)
        {
            System.Collections.ArrayList returnValue = new System.Collections.ArrayList();
            // Lists every entry for one record in one table, with no row limit. Without an ORDER
            // BY, the order is whatever the database returns.
            string sql = "select dateDatum,aBemerkung,aUserName from LoggingTabelle where DatensatzID =" + id +
                " and TabellenID=" + (int)tb;

            // For production orders with a full number given, only remarks that start or end with
            // that number are returned. The number is passed through DbTools.EscapeFullText before
            // going into the LIKE patterns.
            if (tb == HistoryTables.Fertigungsauftrag && volleNummer != null && volleNummer != "")
            {
                // für Fertigungsauftrage werden alle Änderungen gesucht, die eine mit der 
                // vollen Nummer bezeichnung haben
                sql += " and (aBemerkung like '%" + WindowsControlLibrary.DbTools.EscapeFullText(volleNummer) + "' or aBemerkung like '" + WindowsControlLibrary.DbTools.EscapeFullText(volleNummer) + "%')";
            }


            // The using block disposes the reader even if reading throws.
            using (IDataReaderEx rdr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (rdr.Read())
                {
                    // Carries only date, remark and user. Its Datensatz is null, so calling Save
                    // on it returns without writing.
                    HistoryObjekt obj = new HistoryObjekt(null, HistoryTables.Technologie);
                    obj.DatumÄnderung = rdr.GetDateTime("dateDatum");
                    obj.Bezeichnung = rdr.GetString("aBemerkung");
                    obj.UserName = rdr.GetString("aUserName");
                    returnValue.Add(obj);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Holt alle History-Objekte, die dieser Tabelle und den Optionen entsprechen. 
        /// </summary>
        /// <returns>Gibt eine ArrayList vom Typ HistoryObject zurück.</returns>
        public static System.Collections.ArrayList GetHistoryObjekteByOptionen(HistoryTables tb, 
                DateTime dtVon, DateTime dtBis, string user, string Änderung, string start)
        {
            // At most 500 rows are taken per call. One extra row is requested so the code can tell
            // whether more exist.
            int vollständigEnthalten = 500;
            int anzahlDS = 0;
            // A default DateTime, i.e. DateTime.MinValue, marks an unset bound, so passing new
            // DateTime() for dtVon or dtBis drops that filter. Both bounds are inclusive.
            DateTime dtz = new DateTime();
            List<Parameter> parameter = new List<Parameter>();

            System.Collections.ArrayList returnValue = new System.Collections.ArrayList();
            string sql = "select dateDatum,aBemerkung,aUserName from LoggingTabelle where TabellenID=" + (int)tb + " ";
            if (dtz != dtVon)
            {
                sql += "AND dateDatum >= '" + DB_Connection.DateTimeToDBString(dtVon) + "' ";
            }

            if (dtz != dtBis)
            {
                sql += "AND dateDatum <= '" + DB_Connection.DateTimeToDBString(dtBis) + "' ";
            }
            // The user name is bound as a ? parameter; a null or empty user means entries of all
            // users.
            if (user != null && user != "")
            {
                sql += "AND aUserName = ?";
                parameter.Add(new Parameter("aUserName", user));
            }

            // start is a 1-based position entered by the user. "1" and "0" both give offset 0, and
            // "5" gives offset 4. Text that is not an integer, or a negative value, shows a
            // message and returns an empty list.
            int i = 0;
            if (!int.TryParse(start, out i))
            {
                System.Windows.Forms.MessageBox.Show(Sprachtools.Translate
                                        ("Bitte geben Sie einen gültigen Wert in das Feld \"Start\" ein!"),
                                                    Sprachtools.Translate
                                                    ("Falsche Eingabe"),
                                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return returnValue;
            }

            if (i > 0)
                i--;
            else if (i < 0)
            {
                System.Windows.Forms.MessageBox.Show(Sprachtools.Translate
                                        ("Bitte geben Sie einen positiven Wert in das Feld \"Start\" ein!"),
                                                    Sprachtools.Translate
                                                    ("Falsche Eingabe"),
                                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return returnValue;
            }
            // Uses the offset,count form of LIMIT; start "1" gives LIMIT 0,501.
            sql += " LIMIT " + i+"," +(vollständigEnthalten + 1).ToString();

            using (IDataReaderEx rdr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql, parameter.ToArray()))
            {
                // The 500 limit is checked after Read, so the 501st row is read but not used.
                while (rdr.Read() && anzahlDS < vollständigEnthalten)
                {
                    // i ends as the 1-based position of the last row taken. From start "1", after
                    // 500 rows i is 500 and the notice names position 501. The text filter below
                    // runs after the limit, so the 500 counts raw rows, and fewer than 500 entries
                    // can come back even when more matching rows lie further on.
                    anzahlDS++;
                    i++;
                    HistoryObjekt obj = new HistoryObjekt(null, HistoryTables.Technologie);
                    obj.DatumÄnderung = rdr.GetDateTime("dateDatum");
                    obj.Bezeichnung = rdr.GetString("aBemerkung");
                    obj.UserName = rdr.GetString("aUserName");
                    // A null Änderung adds no entries. An empty one adds all entries. Any other
                    // value is searched for as plain text anywhere in the remark.
                    if (Änderung != null)
                   {
                       if (Änderung != "")
                       {
                           if (obj.Bezeichnung.Contains(Änderung))
                           {
                               returnValue.Add(obj);
                           }
                       }
                       else
                       {
                           returnValue.Add(obj);
                       }
                   }
                   
                }
                // When the reader reports more than 500 rows, the extra requested row exists and
                // the user is told where to continue.
                if (rdr.Rows > vollständigEnthalten)
                {
                    MessageBox.Show(Sprachtools.Translate("Zusätzlich zu den folgenden " + vollständigEnthalten.ToString() + 
                                    " Datensätzen sind ab Position " + (i+1).ToString() + 
                                    " weitere Datensätze verfügbar!"), 
                                    Sprachtools.Translate("Anzeigelimit erreicht"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Löscht alle History-Objekte die vor «upto» geloggt wurden
        /// </summary>
        /// <param name="upto">Einträge vor diesem Zeitpunkt löschen</param>
        public static void CleanHistory(DateTime upto)
        {
            // Removes the entries of all tables whose dateDatum is strictly earlier than upto.
            Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("delete from LoggingTabelle where dateDatum<?",
                new Parameter("dateDatum", upto));
        }

        /// <summary>
        /// Löscht alle History-Objekte die von «datensatzID» geloggt wurden
        /// </summary>
        /// <param name="tabelle">Die Tabelle, zu der der Datensatz gehört</param>
        public static void Delete(int datensatzID, HistoryTables tabelle)
        {
            // Removes all entries of one record in one table. Any exception is caught and dropped,
            // so the call returns normally whether or not rows were deleted.
            try
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(
                    "delete from LoggingTabelle where DatensatzID = " + datensatzID + " AND TabellenID = " + tabelle.ID);
            }
            catch (Exception) { }
        }

        #endregion
    }

    /// <summary>
    /// Used two ways: callers fill it and write it with Save, or the read methods in History fill
    /// it as one result row.
    /// </summary>
    public class HistoryObjekt
    {
        #region Properties
        /// <summary>
        /// Der Veränderte Datensatz
        /// </summary>
        public IDatensatz Datensatz;

        /// <summary>
        /// Der alte Wert des per «Feldname» angegebenen Feldes
        /// </summary>
        public object OldValue;

        /// <summary>
        /// Der neue Wert
        /// </summary>
        public object NewValue;

        /// <summary>
        /// Der Name der veränderten Feldes
        /// </summary>
        public string Feldname;

        /// <summary>
        /// Die Daten, die im ersten Teil des Logs gespeichert werden, entweder Nummer
        /// oder Bezeichnung
        /// </summary>
        public string Nummer;
        /// <summary>
        /// In read results Bezeichnung holds the whole stored remark, not just the designation.
        /// </summary>
        public string Bezeichnung;

        /// <summary>
        /// Legt fest, ob Nummer und Bezeichnung mit in den Log geschrieben werden
        /// </summary>
        public bool SaveNrBez = true;

        /// <summary>
        /// Die Tabelle aus der die Änderungen stammen
        /// </summary>
        public HistoryTables Tabelle;
        
        /// <summary>
        /// Der Grund warum der Datensatz geändert wurde
        /// </summary>
        public LogReason LogReason;

        /// <summary>
        /// Set only by the read methods; Save does not write it.
        /// </summary>
        private DateTime aenderDate;

        /// <summary>
        /// Das Datum der Änderung
        /// </summary>
        public DateTime DatumÄnderung
        {
            get { return aenderDate; }
            set { aenderDate = value; }
        }

        /// <summary>
        /// Der Benutzer, der die Änderung vorgenommen hat
        /// </summary>
        public string UserName;

        /// <summary>
        /// Copy source for the next Save only; Save clears it after a successful log call.
        /// </summary>
        public string CopyFrom = "";
        #endregion
        /// <summary>
        /// Initialisiert das History Objekt und legt fest, welcher 
        /// DS in welche Datenbanktabelle geloggt werden soll.
        /// </summary>
        public HistoryObjekt(IDatensatz ds, HistoryTables table)
        {
            // Only table and record are set here. Nummer, Bezeichnung, Feldname and both values
            // stay null until a caller sets them, and SaveNrBez starts as true.
            Tabelle = table;
            Datensatz = ds;
        }

        /// <summary>
        /// Speichert den Datensatz in die Datenbank
        /// </summary>
        public void Save()
        {
            if (Datensatz == null)
                return; // keine Daten da, also abbrechen damit keine Fehler auftreten

            string oldWert = "";
            string newWert = "";
            string datensatzGrund = "";

            if (OldValue != null)
                oldWert = OldValue.ToString();

            if (NewValue != null)
                newWert = NewValue.ToString();

            // Any LogReason other than wurdeAngelegt or wurdeGelöscht is logged as a change. The
            // leading space separates the reason from the number in the remark.
            if (this.LogReason == LogReason.wurdeAngelegt)
                datensatzGrund = " wurde angelegt";
            else if (this.LogReason == LogReason.wurdeGelöscht)
                datensatzGrund = " wurde gelöscht";
            else
                datensatzGrund = " wurde verändert";
            // Any exception from the logging call is caught and dropped, so Save does not throw
            // from it.
            try
            {
                // The branches differ only in whether CopyFrom is passed. With SaveNrBez false,
                // number and designation are sent as empty strings and so drop out of the remark
                // text.
                if (CopyFrom == "")
                {
                    if (this.SaveNrBez)
                    {
                        History.SaveLogInfo(oldWert, newWert, datensatzGrund,
                                    this.Nummer, this.Bezeichnung, this.Feldname, this.Datensatz, this.Tabelle);
                    }
                    else
                    {
                        History.SaveLogInfo(oldWert, newWert, datensatzGrund,
                                     "", "", this.Feldname, this.Datensatz, this.Tabelle);
                    }

                }
                else
                {
                    if (this.SaveNrBez)
                    {
                        History.SaveLogInfo(oldWert, newWert, datensatzGrund,
                                    this.Nummer, this.Bezeichnung, this.Feldname, this.Datensatz, this.Tabelle, this.CopyFrom);
                    }
                    else
                    {
                        History.SaveLogInfo(oldWert, newWert, datensatzGrund,
                                     "", "", this.Feldname, this.Datensatz, this.Tabelle, this.CopyFrom);
                    }
                    // Reached only if SaveLogInfo did not throw; after an exception, CopyFrom
                    // keeps its value for the next Save.
                    CopyFrom = "";
                }
            }
            catch (Exception) { }
        }
    }
}
