/*
 * Represents one vehicle route row with from and to place, postcode, street, route text and
 * distance, read and written through the user's database connection. The ID constructor loads the
 * row, and every setter marks the object modified. Reject reloads a modified object from the row
 * with its current ID. Save inserts only when no row with the same from place, to place and route
 * text exists, and Delete removes the row by ID.
 */
using System;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Base;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Data;


namespace Logistik.Tools
{
	public class Route: IDatensatz, IDatabaseRow
	{
		private User user;
		private DB_Connection dbConn;

		private FahrzeugrouteTable rtab = Tables.Fahrzeugroute;

        private int id;
        private string vonOrt;
        private string vonPLZ;
		private string vonStrasse;
		private string nachPLZ;
        private string nachOrt;
        private string nachStrasse;
        private string aroute;
        private decimal entfernung;

		private bool isnew;
        private bool modified;


		/// <summary>
		/// A new route has ID 0, empty texts, distance 0, IsNew true and Modified false.
		/// </summary>
		public Route(User user)
        {
			this.user = user;
			dbConn = user.Datenbankverbindung;

			id = 0;
			vonOrt = "";
			vonPLZ = "";
			vonStrasse = "";
			nachOrt = "";
			nachPLZ = "";
			nachStrasse = "";
			aroute = "";
			entfernung = 0.0M;

			isnew = true;
			modified = false;
        }
		public Route(User user, int ID)
        {
			this.user = user;
			dbConn = user.Datenbankverbindung;

			isnew = false;
			// The row is read by position from select *, so the assignments below depend on the
			// table's column order: 0 ID, 1 distance, 2 from place, 3 from postcode, 4 to place, 5
			// to postcode, 6 route text, 7 from street, 8 to street.
			IList RouteValue = dbConn.getSingleRow("select * from " + rtab.TableName + " where " + rtab.FahrzeugRouteID.ColumnName + " = " + ID);

			modified = false;
			id = (int)RouteValue[0];
			entfernung = Convert.ToDecimal(RouteValue[1]);
			vonOrt = RouteValue[2].ToString();
			vonPLZ = RouteValue[3].ToString();
			nachOrt = RouteValue[4].ToString();
			nachPLZ = RouteValue[5].ToString();
			aroute = RouteValue[6].ToString();
			vonStrasse = RouteValue[7].ToString();
			nachStrasse = RouteValue[8].ToString();
        }

        public string VonPLZ
        {
            get {return this.vonPLZ;}
            // Each setter marks the object modified even when the new value equals the old one.
            set {modified = true;this.vonPLZ = value;}
        }
        public string VonOrt
        {
            get {return this.vonOrt;}
            set {modified = true;this.vonOrt = value;}
        }
        public string VonStrasse
        {
            get { return this.vonStrasse; }
            set { modified = true; this.vonStrasse = value; }
        }

        public string NachPLZ
        {
            get {return this.nachPLZ;}
            set {modified = true;this.nachPLZ = value;}
        }
        public string NachOrt
        {
            get {return this.nachOrt;}
            set {modified = true;this.nachOrt = value;}
        }
        public string NachStrasse
        {
            get { return this.nachStrasse; }
            set { modified = true; this.nachStrasse = value; }
        }

        public string aRoute
        {
            get {return this.aroute;}
            set {modified = true;this.aroute = value;}
        }
        public decimal Entfernung
        {
            get {return this.entfernung;}
            set {modified = true;this.entfernung = value;}
        }
        #region IDatensatz Member

        /// <summary>
        /// Informiert über den Status des Instanz
        /// </summary>
        public bool IsNew
        {
            // Only the constructors set this flag; Save, Reject and Delete leave it unchanged.
            get
            {
                return this.isnew;
            }
        }

        /// <summary>
        /// Informiert über den Status des Instanz
        /// </summary>
        public bool Modified
        {
            get
            {
                return this.modified;
            }
        }

        /// <summary>
        /// Marks the object modified without changing a value, so a later Reject reloads it.
        /// </summary>
        public void SetModified()
        {
            this.modified = true;
        }

        /// <summary>
        /// Die Daten wurden schon geändert das Objekt lässt sich aber nicht speichern
        /// Also die aktuellen Daten müssen wieder mit der Datenbank synchronisiert weden
        /// </summary>
        public void Reject()
        {
            // An unmodified object is left as it is; otherwise the listed fields are reread from
            // the row with the current ID and the flag is cleared.
            if (this.modified == true)
            {
                dbConn.BeginTransaction();
                IList FBRValue = dbConn.getSingleRow("select * from " + rtab.TableName + " where " + rtab.FahrzeugRouteID.ColumnName + " = " + this.ID);

                this.modified = false;
                id = (int)FBRValue[0];
                entfernung = Convert.ToDecimal(FBRValue[1]);
                vonOrt = FBRValue[2].ToString();
                vonPLZ = FBRValue[3].ToString();
                nachOrt = FBRValue[4].ToString();
                nachPLZ = FBRValue[5].ToString();
                aroute = FBRValue[6].ToString();
				dbConn.Commit();
            }
        }

        /// <summary>
        /// Löscht das aktuelle Objekt
        /// </summary>
        public void Delete()
        {
			// Runs the delete in its own transaction; the in-memory fields and flags stay as they
			// were.
			dbConn.BeginTransaction();
			dbConn.nonquery("delete from " + rtab.TableName + " where " + rtab.FahrzeugRouteID.ColumnName + " = " + id);
			dbConn.Commit();
        }

        /// <summary>
        /// Speichert die Daten in der Datenbank und setzt modified auf false
        /// </summary>
        public void Save()
        {
			// The existence check and the insert share one transaction. With an empty route text
			// nothing is written, yet Modified is still cleared below.
			dbConn.BeginTransaction();
			//schauen ob es diese Route bereits gibt!
			if (aroute != "")
			{
				// A route counts as existing only when from place, to place and route text are equal.
				if (Convert.ToInt32(dbConn.gettext("select count(*) from " + rtab.TableName + " where " + rtab.aVonOrt.ColumnName + " = ? and " +
					rtab.aNachOrt.ColumnName + " = ? and " + rtab.aRoute.ColumnName + " = ?",
					new Parameter("vonOrt", vonOrt), new Parameter("nachOrt", nachOrt), new Parameter("aroute", aroute))) == 0)
				{
					//noch nicht vorhanden, also einfügen
					dbConn.nonquery("insert into " + rtab.TableName + " (" + rtab.aVonOrt.ColumnName + ", " + rtab.aNachOrt.ColumnName + ", " + rtab.aRoute.ColumnName +
                        ", " + rtab.fpEntfernung.ColumnName + ", " + rtab.aVonPLZ.ColumnName + ", " + rtab.aNachPLZ.ColumnName + ") values('" + DbTools.Escape(vonOrt) + "', '" +
                        DbTools.Escape(nachOrt) + "', '" + DbTools.Escape(aroute) + "', '" + entfernung.ToString(System.Globalization.CultureInfo.InvariantCulture) + "', '" + DbTools.Escape(vonPLZ) + "', '" + DbTools.Escape(nachPLZ) + "')");
				}
			}
			dbConn.Commit();
            // Modified is cleared even when an equal route already existed and nothing was
            // inserted; for example, saving from A to B with route X when that triple is already
            // stored leaves the stored distance as it was.
            this.modified = false;
        }
        #endregion
        #region IDatensatz Member

        /// <summary>
        /// Gibt die ID der aktuellen Instanz der Klasse zurück
        /// </summary>
        public int ID
        {
            get
            {
                return this.id;
            }
        }
        #endregion
	}
}
