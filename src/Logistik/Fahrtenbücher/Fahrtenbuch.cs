/*
 * Holds one vehicle logbook entry (vehicle, usage, category, start and end places with addresses,
 * driver, trip, odometer readings, distance, departure and arrival times, cancelled and booked
 * flags) and maps it to the Fahrtenbuch table through the base class's hooks. Property setters
 * reject some bad single values at once. ValidateBeforeSave checks the entry as a whole against
 * the database before it is written. GetSaveFields saves both addresses first and then builds the
 * column list from their AnschriftID values, while LoadFields fills the fields from a reader row
 * and rebuilds the addresses from their stored IDs. The public editstorno flag switches off the
 * check against already booked trips for one validation run.
 */
using System;
using System.Data;
using Fenvito.Base;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;
using Benutzerverwaltung;
using System.Windows.Forms;
using Fenvito.Globalization;


namespace Logistik.Fahrtenbücher
{
    /// <summary>
    /// Summary description for FahrtenbuchDS.
    /// </summary>
    public class Fahrtenbuch : FenvitoLockableDatenklasse
    {
        /// <summary>
        /// The connection is taken from User.Current when the object is built, not from the user
        /// passed to the constructors; ValidateBeforeSave uses it for its query.
        /// </summary>
        DB_Connection dbConn = User.Current.Datenbankverbindung;
        /// <summary>
        /// These column definitions name the columns for GetSaveFields, LoadFields and the
        /// validation query.
        /// </summary>
        FahrtenbuchTable table = Tables.Fahrtenbuch;
        FahrzeugTable fztab = Tables.Fahrzeug;
        int fahrzeugid;
        int nutzungsid;
        int kategorieid;
        string vonOrt = "";
        string route = "";
        string nachOrt = "";
        Anschrift anschriftVon;
        Anschrift anschriftNach;
        /// <summary>
        /// Staff and external staff IDs use 0 or -1 for unset; GetSaveFields writes an unset one as
        /// null and rejects an entry with both set.
        /// </summary>
        int personalid;
        int fremdid;
        int reiseid;
        /// <summary>
        /// The Storniert and Verbucht properties keep these as 0 or 1, and LoadFields reads them as
        /// 16-bit integers.
        /// </summary>
        int storniert;
        int verbucht;
        decimal kmStandEnde;
        decimal kmStandAnfang;
        decimal entfernung;
        DateTime abfahrt;
        DateTime ankunft;
        string fahrername = "";
        string fahrervorname = "";
        string bemerkungen = "";
        string nutzung = "";
        /// <summary>
        /// When true, ValidateBeforeSave skips the check against the latest booked trip. Every run
        /// that ends normally or with an ArgumentException resets it to false, so it has to be set
        /// again before each save.
        /// </summary>
        public bool editstorno;       

        /// <summary>
        /// Starts a new entry with two empty addresses for the given user; GetSaveFields and
        /// ValidateBeforeSave dereference both.
        /// </summary>
        public Fahrtenbuch(User user)
        {
            anschriftVon = new Anschrift(user, false);
            anschriftNach = new Anschrift(user, false);
        }
        /// <summary>
        /// Opens an existing entry by ID and creates no addresses here; anschriftVon and
        /// anschriftNach are set when LoadFields runs.
        /// </summary>
        public Fahrtenbuch(User user, int id)
            : base(id) { }

        //------------------------------------------------------   
        public int Fahrzeugid
        {
            get { return fahrzeugid; }
            set { fahrzeugid = value; }
        }
        //------------------------------------------------------   
        public int Nutzungsid
        {
            get { return nutzungsid; }
            set
            {
                // 0 and -1 both count as no usage chosen. LoadFields assigns the field directly
                // and so bypasses this check.
                if (value == -1 || value == 0)
                    throw new ArgumentException(Sprachtools.Translate("Nutzung nicht gesetzt"));
                nutzungsid = value;
            }
        }
        //------------------------------------------------------   
        public int KategorieID
        {
            get { return kategorieid; }
            set { kategorieid = value; }
        }
        //------------------------------------------------------   
        public Anschrift AnschriftVon
        {
            get { return anschriftVon; }
            set { anschriftVon = value; }
        }
        //------------------------------------------------------   
        public Anschrift AnschriftNach
        {
            get { return anschriftNach; }
            set { anschriftNach = value; }
        }
        //------------------------------------------------------   
        public int Personalid
        {
            get { return personalid; }
            set { personalid = value; }
        }
        //------------------------------------------------------   
        public int Fremdid
        {
            get { return fremdid; }
            set { fremdid = value; }
        }
        //------------------------------------------------------   
        public int ReiseID
        {
            get { return reiseid; }
            set
            {
                // Only -1 (no trip) or a positive ID is accepted: 0 and -5 are rejected, while -1
                // and 12 pass. A new entry's field still starts at 0, and GetSaveFields writes
                // whatever it holds.
                if ((value <= 0) && (value != -1))
                    throw new ArgumentException(Sprachtools.Translate("Ungültige ReiseID übergeben -1 für keine Reise."));
                reiseid = value;
            }
        }
        //------------------------------------------------------   
        public decimal KmStandEnde
        {
            get { return kmStandEnde; }
            set { kmStandEnde = value; }
        }
        //------------------------------------------------------   
        public decimal KmStandAnfang
        {
            get { return kmStandAnfang; }
            set { kmStandAnfang = value; }
        }
        //------------------------------------------------------   
        public decimal Entfernung
        {
            get { return entfernung; }
            set
            {
                // Zero and negative distances are rejected. The value is not compared with the
                // difference of the odometer readings.
                if (value <= 0)
                    throw new ArgumentException(Sprachtools.Translate("Die Fahrt hat keine Länge."));
                entfernung = value;
            }
        }
        //------------------------------------------------------   
        public DateTime Abfahrt
        {
            get { return abfahrt; }
            set { abfahrt = value; }
        }
        //------------------------------------------------------   
        public DateTime Ankunft
        {
            get { return ankunft; }
            set { ankunft = value; }
        }
        //------------------------------------------------------   
        public string VonOrt
        {
            get { return vonOrt; }
            set { vonOrt = value; }
        }
        //------------------------------------------------------   
        public string Route
        {
            get { return route; }
            set { route = value; }
        }
        //------------------------------------------------------   
        public string NachOrt
        {
            get { return nachOrt; }
            set { nachOrt = value; }
        }
        //------------------------------------------------------   
        public string Fahrername
        {
            get { return fahrername; }
            set
            {
                // Only this setter rejects an empty string, so LoadFields can still fill an empty
                // name from the row.
                if (value == "")
                    throw new ArgumentException(Sprachtools.Translate("Fahrer-Nachname nicht gesetzt."));
                fahrername = value;
            }
        }
        //------------------------------------------------------   
        public string Fahrervorname
        {
            get { return fahrervorname; }
            set
            {
                if (value == "")
                    throw new ArgumentException(Sprachtools.Translate("Fahrer-Vorname nicht gesetzt"));
                fahrervorname = value;
            }
        }
        //------------------------------------------------------   
        public string Bemerkungen
        {
            get { return bemerkungen; }
            set { bemerkungen = value; }
        }
        //------------------------------------------------------   
        public string Nutzung
        {
            get { return nutzung; }
            set { nutzung = value; }
        }
        //------------------------------------------------------   
        public bool Storniert
        {
            get
            {
                // Any stored value other than 0 reads as true, so a row holding 2 counts as
                // cancelled; the setter only ever writes 0 or 1.
                if (storniert == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value == false)
                    storniert = 0;
                else
                    storniert = 1;
            }
        }
        //------------------------------------------------------   
        public bool Verbucht
        {
            get
            {
                if (verbucht == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value == false)
                    verbucht = 0;
                else
                    verbucht = 1;
            }
        }

        /// <summary>
        /// Tells the base class which table holds the entry and which display name and grammatical
        /// gender to use for it.
        /// </summary>
        protected override void CreateEntityParameter(EntityParams parms)
        {
            parms.Tabelle = Fenvito.Dal.Schema.Tables.Fahrtenbuch;
            parms.EntityBezeichnung = "Fahrtenbucheintrag";
            parms.EntityGeschlecht = Geschlecht.Maskulin;
        }

        /// <summary>
        /// The staff columns are decided before anything is written. With personalid 5 and fremdid
        /// -1, PersID gets 5 and LeihArbID gets null. With -1 and 7, PersID is null and LeihArbID
        /// is 7. With both unset, both are null. With 5 and 7 it throws before either address is
        /// saved.
        /// </summary>
        protected override Parameter[] GetSaveFields()
        {
            Parameter Persid = null;
            Parameter Fremdeid = null;
            if ((personalid == 0) || (personalid == -1))
            {
                Persid = new Parameter(table.PersID, null);
                if ((fremdid == 0) || (fremdid == -1))
                    Fremdeid = new Parameter(table.LeihArbID, null);
                else
                    Fremdeid = new Parameter(table.LeihArbID, fremdid);
            }
            else
            {
                Persid = new Parameter(table.PersID, personalid);
                if ((fremdid == 0) || (fremdid == -1))
                    Fremdeid = new Parameter(table.LeihArbID, null);
                else
                    throw new ArgumentException(Sprachtools.Translate("Es dürfen nicht Personalid und Fremdpersonalid gesetzt sein"));
            }

            // Both addresses are saved before the array is built, so their AnschriftID values are
            // read only after the save has run.
            anschriftVon.Save();
            anschriftNach.Save();
            Parameter[] p ={    new Parameter(table.aBemerkungen,bemerkungen),
								new Parameter(table.aFahrerName,fahrername),
								new Parameter(table.aFahrerVorname,fahrervorname),
								new Parameter(table.aNachOrt,nachOrt),
								new Parameter(table.aRoute,route),
								new Parameter(table.aVonOrt,vonOrt),
								new Parameter(table.DatetimeAbfahrt,abfahrt),
								new Parameter(table.DatetimeAnkunft,ankunft),
								new Parameter(table.NutzungsID,nutzungsid),
								new Parameter(table.aNutzung,nutzung),
								new Parameter(table.KategorieID,kategorieid),
								new Parameter(table.fpEntfernung,entfernung),
								new Parameter(table.fpKmStandAnfang,kmStandAnfang),
								new Parameter(table.fpKmStandEnde,kmStandEnde),
								new Parameter(table.FahrzeugID,fahrzeugid),
								new Parameter(table.bStorniert,storniert),
								new Parameter(table.bVerbucht,verbucht),
                                new Parameter(table.AnschriftVonID,anschriftVon.AnschriftID),
                                new Parameter(table.AnschriftNachID,anschriftNach.AnschriftID),
                                new Parameter(table.ReiseID,reiseid),
                                Persid,
                                Fremdeid};
            return p;
        }

        /// <summary>
        /// Copies one reader row into the fields without going through the validating setters.
        /// KategorieID, PersID and LeihArbID are read null-safe; all other columns use plain
        /// getters.
        /// </summary>
        protected override void LoadFields(IDataReaderEx rd)
        {
            fahrzeugid = rd.GetInt32(table.FahrzeugID.ColumnName);
            nutzungsid = rd.GetInt32(table.NutzungsID.ColumnName);
            kategorieid = rd.GetNullsafeInt(table.KategorieID.ColumnName);
            kmStandEnde = rd.GetDecimal(table.fpKmStandEnde.ColumnName);
            kmStandAnfang = rd.GetDecimal(table.fpKmStandAnfang.ColumnName);
            entfernung = rd.GetDecimal(table.fpEntfernung.ColumnName);
            abfahrt = rd.GetDateTime(table.DatetimeAbfahrt.ColumnName);
            ankunft = rd.GetDateTime(table.DatetimeAnkunft.ColumnName);
            vonOrt = rd.GetString(table.aVonOrt.ColumnName);
            route = rd.GetString(table.aRoute.ColumnName);
            nachOrt = rd.GetString(table.aNachOrt.ColumnName);
            fahrername = rd.GetString(table.aFahrerName.ColumnName);
            fahrervorname = rd.GetString(table.aFahrerVorname.ColumnName);
            bemerkungen = rd.GetString(table.aBemerkungen.ColumnName);
            nutzung = rd.GetString(table.aNutzung.ColumnName);
            // The previous address objects are replaced by new ones built from the stored IDs,
            // which is how an entry opened by ID gets its addresses.
            anschriftVon = new Anschrift(rd.GetInt32(table.AnschriftVonID.ColumnName));
            anschriftNach = new Anschrift(rd.GetInt32(table.AnschriftNachID.ColumnName));
            personalid = rd.GetNullsafeInt(table.PersID.ColumnName);
            fremdid = rd.GetNullsafeInt(table.LeihArbID.ColumnName);
            reiseid = rd.GetInt32(table.ReiseID.ColumnName);
            storniert = rd.GetInt16(table.bStorniert.ColumnName);
            verbucht = rd.GetInt16(table.bVerbucht.ColumnName);
            // A staff ID read as 0 becomes -1, so both unset markers reach GetSaveFields as -1 and
            // are written as null again.
            if (personalid == 0)
                personalid = -1;
            if (fremdid == 0)
                fremdid = -1;
        }

        /// <summary>
        /// The checks run in this order: duration, overlap with other trips, order against booked
        /// trips, required address fields, and finally digits-only postcodes. The first failure
        /// stops the save; the form's save reports it.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            try
            {
                // Equal departure and arrival times fail too, since the arrival must be strictly
                // later.
                if (!(abfahrt < ankunft))
                    throw new ArgumentException(Sprachtools.Translate("Die Fahrt hat keine Dauer." + "\nWenn Sie eine Fahrt mit Rückfahrt "
                        + "eingetragen prüfen Sie den Aufenthalt."));
                // The entry's own ID is handed over with the vehicle and both times, and a true
                // result rejects the entry.
                if (Logistik.Tools.FBToolkit.CheckFahrtzeit(fahrzeugid, abfahrt, ankunft, ID))
                    throw new ArgumentException(Sprachtools.Translate("Die Fahrtzeit überschneidet sich mit einer anderen Fahrt."));

                if (!editstorno)
                {
                    // Looks up the latest arrival among this vehicle's trips that are booked and
                    // not cancelled. fahrzeugid is an int and is joined into the query text, so an
                    // empty parameter array is passed.
                    DateTime checkDateTime = Convert.ToDateTime(dbConn.gettext("select max(" + table.DatetimeAnkunft.ColumnName + ") from " + table.TableName + " where " +
                                                        table.bVerbucht.ColumnName + " = 1 and " + table.bStorniert.ColumnName + " = 0 and " +
                                                         table.FahrzeugID.ColumnName + " = " + fahrzeugid, new Parameter[] { }));
                    // A new arrival may equal the latest booked one but not be earlier: with a
                    // booked arrival at 10:00, an arrival at 9:30 is rejected and one at 10:00
                    // passes.
                    if (checkDateTime > ankunft)
                        throw new ArgumentException(Sprachtools.Translate("Die einzutragende Fahrt darf nicht vor der letzten schon verbuchten Fahrt liegen."));
                }

                // Departure and arrival each need both a place and a postcode; an address with a
                // place but an empty postcode fails here.
                if ((anschriftVon.Ort == "") || (anschriftVon.Plz == ""))
                    throw new ArgumentException(Sprachtools.Translate("Die Felder Abfahrt-PLZ und Abfahrt-Ort dürfen nicht leer sein."));
                if ((anschriftNach.Ort == "") || (anschriftNach.Plz == ""))
                    throw new ArgumentException(Sprachtools.Translate("Die Felder Ankunft-PLZ und Ankunft-Ort dürfen nicht leer sein."));
                // Every character must be a number. Char.IsNumber also accepts Unicode numeric
                // characters beyond 0 to 9. Both loops report the same message naming both
                // postcodes.
                for (int i = 0; i <= AnschriftVon.Plz.Length - 1; i++)
                    if (!Char.IsNumber(AnschriftVon.Plz, i))
                        throw new ArgumentException(Sprachtools.Translate("Die Felder Abfahrt-PLZ und Ankunft-PLZ sind ungültig."));
                for (int i = 0; i <= AnschriftNach.Plz.Length - 1; i++)
                    if (!Char.IsNumber(AnschriftNach.Plz, i))
                        throw new ArgumentException(Sprachtools.Translate("Die Felder Abfahrt-PLZ und Ankunft-PLZ sind ungültig."));
            }
            catch (ArgumentException e)
            {
                // Any ArgumentException from the checks becomes a FenvitoIllegalOperationException
                // with the same message, and editstorno is reset before it is thrown. Exceptions
                // of other types, for example from the lookup or the date conversion, pass through
                // without the reset.
                editstorno = false;
                throw new FenvitoIllegalOperationException(e.Message);
            }
            // This is reached only after all checks pass; clearing the flag makes the next save
            // run the booked-trip check again.
            editstorno = false;
        }
    }
}
