using System;
using System.Data;
using WindowsControlLibrary;

using Fenvito.Globalization;

namespace Fenvito.Personen
{
    #region LeiharbeiterKontaktdaten
    /// <summary>
    /// Stellt die Daten (Fenvito= Person) für die Mobilen und normalen Textbausteine zur Verfügung.
    /// </summary>
    public class LeiharbeiterKontaktdaten : Kontaktdaten
    {
        /// <summary>
        /// Every property reads and writes straight through to this worker object. Nothing is
        /// cached here.
        /// </summary>
        private PersonalModul.Leiharbeiter gp;

        /// <summary>
        /// Erstellt ein neues Objekt vom Typ LeiharbeiterKontaktdaten
        /// </summary>
        /// <param name="gp">gewerbliche Person</param>
        public LeiharbeiterKontaktdaten(PersonalModul.Leiharbeiter gp) : base()
        {
            // gp is not checked for null, so every later property access needs it set.
            this.gp = gp;
        }

        /// <summary>
        /// Gibt die Nummer im string format zurück.
        /// </summary>
        public override string Nummer { get { return gp.Nummer.ToString(); } }

        /// <summary>
        /// Gibt die Anschrift der Person zurück
        /// </summary>
        public override Anschrift Anschrift
        {
            get
            {
                return gp.Anschrift;
            }
        }

        /// <summary>
        /// Gibt den vollen Namen zurück.
        /// </summary>
        public override string VollName { get { return gp.VollName; } }

        /// <summary>
        /// Gibt die Telefonnummer zurück und setzt sie im Datensatz.
        /// </summary>
        public override string Telefon
        {
            get
            {
                return gp.Tel;
            }
            set
            {
                // Setters change only the worker object. Saving it is left to the owner of gp.
                gp.Tel = value;
            }
        }
        /// <summary>
        /// Gibt die Telefonvorwahl zurück und setzt sie im Datensatz.
        /// </summary>
        public override string TelefonVorw
        {
            get
            {
                return gp.Vorw;
            }
            set
            {
                gp.Vorw = value;
            }
        }

        /// <summary>
        /// Gibt die Faxnummer zurück und setzt sie im Datensatz.
        /// </summary>
        public override string Fax
        {
            get
            {
                return gp.Fax;
            }
            set
            {
                gp.Fax = value;
            }
        }
        /// <summary>
        /// Gibt die Faxvorwahl zurück und setzt sie im Datensatz.
        /// </summary>
        public override string FaxVorw
        {
            get
            {
                return gp.FaxVorw;
            }
            set
            {
                gp.FaxVorw = value;
            }
        }

        /// <summary>
        /// Gibt die Rufnummer des Handys zurück und setzt sie im Datensatz.
        /// </summary>
        public override string Mobil
        {
            get
            {
                return gp.Handy;
            }
            set
            {
                gp.Handy = value;
            }
        }
        /// <summary>
        /// Gibt die Vorwahl der Handynummer zurück und setzt sie im Datensatz.
        /// </summary>
        public override string MobilVorw
        {
            get
            {
                return gp.HandyVorw;
            }
            set
            {
                gp.HandyVorw = value;
            }
        }

        /// <summary>
        /// Gibt die EMail Adresse zurück und setzt sie im Datensatz.
        /// </summary>
        public override string Email
        {
            get
            {
                return gp.Email;
            }
            set
            {
                gp.Email = value;
            }
        }

        /// <summary>
        /// Gibt den Vornamen des Datensatzes zurück
        /// </summary>
        public override string Vorname { get { return gp.Vorname; } }

        /// <summary>
        /// Gibt den Nachnamen des Datensatzes zurück
        /// </summary>
        public override string Nachname { get { return gp.Name; } }
    }
    #endregion
}
