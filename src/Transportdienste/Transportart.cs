/*
 * Models one transport type that belongs to a Transportdienst and keeps itself in that owner's
 * Transportarten list. Both constructors add the object to the list, and DeleteImpl removes it
 * again. LoadFields and GetSaveFields map the properties to and from table columns through the
 * base class hooks. GetByID first finds the owning service's ID, then builds that service and
 * searches its list for the requested type.
 */
using System.Collections.Generic;
using System.Text;
using Fenvito;
using Fenvito.Base;
using Fenvito.Dal;
using WindowsControlLibrary;
using System.Data;
using CallaTia;
using WindowsControlLibrary.Data;

namespace Transportdienste
{
    public class Transportart : FenvitoDatenklasse
    {

        #region Datenfelder

        /// <summary>
        /// Set only in the constructors and read-only from outside. It provides the owner list and
        /// the glTransportdienstID value that GetSaveFields writes.
        /// </summary>
        private Transportdienst transportdienst;
        private string bezeichnung = "";
        private string matchcode = "";
        private int zeit;
        private WertEinheit gewicht;
        private bool warenrückgabe;

        #endregion

        #region Eigenschaften

        public string Bezeichnung
        {
            get { return this.bezeichnung; }
            set { this.bezeichnung = value; }
        }
        public string MatchCode
        {
            get { return this.matchcode; }
            set { this.matchcode = value; }
        }
        public int Zeit
        {
            get { return this.zeit; }
            set { this.zeit = value; }
        }
        public WertEinheit Gewicht
        {
            get { return this.gewicht; }
            set { this.gewicht = value; }
        }
        public bool Warenrückgabe
        {
            get { return this.warenrückgabe; }
            set { this.warenrückgabe = value; }
        }
        public Transportdienst Transportdienst
        {
            get { return this.transportdienst; }
        }
        public int TransportArtID
        {
            get { return this.ID; }
        }

        #endregion

        #region Konstruktor

        /// <summary>
        /// Creates a new record with defaults: "Standard" and "Std", no goods return, and a weight
        /// from GetWertEinheit(0, 19). Each call adds another entry to the owner's list.
        /// </summary>
        public Transportart(Transportdienst transportdienst)
                : base(transportdienst)
        {
            this.transportdienst = transportdienst;
            this.Bezeichnung = "Standard";
            this.MatchCode = "Std";
            this.Gewicht = WertEinheit.GetWertEinheit(0, 19);
            this.warenrückgabe = false;
            this.Transportdienst.Transportarten.Add(this);
        }

        /// <summary>
        /// Sets only the owner here. The remaining fields are left to the base constructor and
        /// LoadFields.
        /// </summary>
        public Transportart(Transportdienst transportdienst, int transportartID)
            : base(transportdienst, transportartID)
        {
            this.transportdienst = transportdienst;
            this.Transportdienst.Transportarten.Add(this);
        }


        #endregion

        #region Methoden

        protected override void CreateEntityParameter(EntityParams parms)
        {
            parms.EntityBezeichnung = "Transportart";
            parms.EntityGeschlecht = Geschlecht.Weiblich;
            parms.Tabelle = Fenvito.Dal.Schema.Tables.Transportarten;
        }

        /// <summary>
        /// Column names and types here must agree with GetSaveFields. Gewicht is stored as text and
        /// parsed back into a WertEinheit.
        /// </summary>
        protected override void LoadFields(IDataReaderEx rd)
        {
            this.Bezeichnung = rd.GetString("aBezeichnung");
            this.Zeit = rd.GetInt32("zeit");
            this.MatchCode = rd.GetString("aMatchCode");
            this.Gewicht = WertEinheit.Parse(rd.GetString("aGewicht"));
            this.warenrückgabe = rd.GetBoolean("bWarenrueckgabe");
        }

        public override string ToString()
        {
            return this.Bezeichnung;
        }

        /// <summary>
        /// The owner's ID is read at save time, so the owner must be set, which both constructors
        /// ensure.
        /// </summary>
        protected override Parameter[] GetSaveFields()
        {
            return new Parameter[] 
            {
                new Parameter("aBezeichnung", this.Bezeichnung),
                new Parameter("Zeit", this.Zeit),
                new Parameter("aMatchCode", this.MatchCode),
                new Parameter("glTransportdienstID", this.Transportdienst.ID),
                new Parameter("aGewicht", this.Gewicht),
                new Parameter("bWarenrueckgabe", this.Warenrückgabe)
            };
        }

        
        /// <summary>
        /// The base delete runs first, so if it throws, the object stays in the owner's list.
        /// </summary>
        protected override void DeleteImpl()
        {
            base.DeleteImpl();
            this.Transportdienst.Transportarten.Remove(this);
        }
        #endregion

        #region Statische Methoden
       
        /// <summary>
        /// Returns null when the query yields no row. int.Parse throws if the stored text is not a
        /// number.
        /// </summary>
        public static Transportart GetByID(int transportArtID)
        {
            string transportDienstID = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
                    "select glTransportdienstID from Transportarten where glTransportartenID=" + transportArtID, new Parameter[0]);
            if (transportDienstID != null)
            {
                // A fresh Transportdienst instance is built on each call, so the object returned
                // belongs to that new owner rather than to any instance the caller already holds.
                Transportdienst transportDienst = new Transportdienst(int.Parse(transportDienstID));
                foreach (Transportart transportArt in transportDienst.Transportarten)
                {
                    if (transportArt.ID == transportArtID)
                        return transportArt;
                }
            }
            // Also reached when the owner's list holds no entry with this ID.
            return null;
        }
        

        #endregion
    }
}
