/*
 * Holds one entry of additional hours booked on a project resource: a date, a positive number of
 * hours and remarks. New entries are built from a Ressource and saved through the base class,
 * which takes its table and label from CreateEntityParameter and the values from GetSaveFields.
 * Entries read from the database come through the reader constructor, and LoadFields copies the
 * columns back. ValidateBeforeSave rejects an entry whose hours were never set.
 */
using System;
using System.Data;
using WindowsControlLibrary;

using Fenvito.Globalization;

namespace ProjektModul.Ressourcen
{
	#region Projektstunden
    /// <summary>
    /// Datenklasse für die zusätzlichen Stunden der Projekt-Ressourcen.
    /// </summary>
    public class Projektstunde : Fenvito.Base.FenvitoDatenklasse
    {
        #region Felder
        private Fenvito.Dal.Schema.ProjektstundenTable t = Fenvito.Dal.Schema.Tables.Projektstunden;
        /// <summary>
        /// Each new instance asks the database for its current date, so a new entry defaults to
        /// that date and building one needs a working connection.
        /// </summary>
        private DateTime datum = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
        private decimal stunden = 0;
        private string bemerkungen = "";
        private Ressource ressource;
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Gibt die Ressource zurück, auf die sich die Stunden beziehen.
        /// </summary>
        public Ressource Ressource => ressource;

        /// <summary>
        /// Stunden
        /// </summary>
        public decimal Stunden
        {
            get
            {
                return stunden;
            }
            set
            {
                // Zero is rejected as well, so the setter can never put hours back to the initial
                // 0.
                if (value <= 0)
                    throw new ArgumentException(Sprachtools.Translate("Stunden dürfen nicht null oder negativ sein."));
                stunden = value;
            }
        }
        /// <summary>
        /// Bemerkungen
        /// </summary>
        public string Bemerkungen
        {
            get { return bemerkungen; }
            set
            {
                // Empty text is allowed; only null is refused, so the field never holds null after
                // starting as an empty string.
                if (value == null)
                    throw new ArgumentNullException(Sprachtools.Translate("value"));
                bemerkungen = value;
            }
        }
        /// <summary>
        /// Datum der Leistung
        /// </summary>
        public DateTime Datum
        {
            get
            {
                return datum;
            }
            set
            {
                // Only the two extreme DateTime values are refused; any other past or future date
                // passes.
                if (value == DateTime.MaxValue || value == DateTime.MinValue)
                    throw new ArgumentOutOfRangeException(Sprachtools.Translate("value"));
                datum = value;
            }
        }
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Gibt ein Objekt für ein neues Projektstunden-Objekt zurück, auf das mit Save() gespeichert werden kann.
        /// </summary>
        public Projektstunde(Ressource ressource) : base((IDatensatz)null)
        {
            // The resource is required because it is written as ProjektRessourcenID when saving.
            if (ressource == null)
                throw new ArgumentNullException(Sprachtools.Translate("ressource"));
            this.ressource = ressource;
        }

        /// <summary>
        /// Erstellt ein Projektstunden-Objekt aus einem DataReader
        /// </summary>
        internal Projektstunde(Ressource ressource, IDataReaderEx rd) : base(null, rd, rd.GetInt32("ProjektstundenID"))
        {
            if (ressource == null)
                throw new ArgumentNullException(Sprachtools.Translate("ressource"));
            if (rd == null)
                throw new ArgumentNullException(Sprachtools.Translate("rd"));
            this.ressource = ressource;
        }
        #endregion

        #region Overrides
        protected override void CreateEntityParameter(Fenvito.Base.EntityParams parms)
        {
            // The schema table t supplies both this table and the columns used in GetSaveFields,
            // so the two always refer to the same table.
            parms.Tabelle = t;
            parms.EntityBezeichnung = "Projektstunde";
            parms.EntityGeschlecht = Fenvito.Base.Geschlecht.Feminim;
        }

        protected override Parameter[] GetSaveFields()
        {
            // The values are read through the properties, so they carry the checks the setters
            // have already made.
            return new Parameter[]
                {
                    new Parameter(t.aBemerkungen, Bemerkungen),
                    new Parameter(t.dateDatum, Datum),
                    new Parameter(t.fpStunden, Stunden),
                    new Parameter(t.ProjektRessourcenID, ressource),
                };
        }

        protected override void LoadFields(IDataReaderEx rd)
        {
            // Remarks and date go through their setters, so a null remark or an extreme date in
            // the row raises an exception here. Hours are assigned to the field directly, so a
            // stored value of 0 or below loads without error.
            this.Bemerkungen = rd.GetString(t.aBemerkungen.ColumnName);
            this.Datum = rd.GetDateTime(t.dateDatum.ColumnName);
            this.stunden = rd.GetDecimal(t.fpStunden.ColumnName);
        }

        /// <summary>
        /// Ensures that hours were set, since a new entry starts with zero hours.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            // A new entry starts at 0 hours and the setter never accepts 0. This check therefore
            // catches an entry whose hours were never set, as well as one loaded with 0 from the
            // row.
            if (stunden <= 0)
                throw new ArgumentException(Sprachtools.Translate("Stunden dürfen nicht null oder negativ sein."));
        }
        #endregion

    }
    #endregion
}
