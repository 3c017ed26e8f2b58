/*
 * Ressource is a stored Projektressourcen record that ties one worker, either staff or temporary,
 * to a project and/or a task, together with target hours. Project, task and worker are held as IDs
 * and loaded lazily on first read, and their setters keep object and ID in step. The overrides
 * give the base class the table, the saved columns, the loading of fields and the checks run
 * before saving. IstStunden is not stored: each read sums the booked hours in Projektstunden.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Fenvito.Base;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using Fenvito.Globalization;
using Fenvito.Personen;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.Interface;
using Benutzerverwaltung;

using PersonalModul;


namespace ProjektModul.Ressourcen {
	/// <summary>
	/// Darstellung von einer Projektressource.
	/// </summary>
	public class Ressource : FenvitoDatenklasse {
		/// <summary>
		/// Column names for saving and loading all come from this table.
		/// </summary>
		ProjektressourcenTable t = Tables.Projektressourcen;

		private IMitarbeiter mitarbeiter;
		/// <summary>
		/// persID and leiharbeiterID are meant to be exclusive, and the Mitarbeiter setter clears
		/// the one not used to 0.
		/// </summary>
		private int persID;
		private int leiharbeiterID;
		private decimal sollstunden;
		private IProjekt projekt;
		private int projektID;
		private IAufgabe aufgabe;
		private int aufgabenID;

		public IAufgabe Aufgabe {
			get {
				// The task is loaded by type name only when the cache is empty and the ID is
				// valid, then kept; otherwise null is returned.
				if (aufgabe == null && DatensatzToolkit.IsValidID(aufgabenID)) {
					aufgabe = (IAufgabe) ObjectSupport.ObjectLoader(
						Dlls.ProjektModul, "ProjektModul.Aufgaben.Aufgabe", aufgabenID);
				}

				return aufgabe;
			}
			set {
				aufgabe = value;
				// The ID is taken from the object just set, so saving writes that object's ID.
				aufgabenID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		public IProjekt Projekt {
			get {
				if (projekt == null && DatensatzToolkit.IsValidID(projektID)) {
					projekt = (IProjekt) ObjectSupport.ObjectLoader(
						Dlls.ProjektModul, "ProjektModul.Projekt", projektID);
				}

				return projekt;
			}
			set {
				projekt = value;
				projektID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		/// <summary>
		/// Der Mitarbeiter der die Aufaben-Ressource hält.
		/// </summary>
		public IMitarbeiter Mitarbeiter {
			get {
				if (mitarbeiter == null) {
					// Unlike the other lazy getters, this one runs whenever the cache is empty and
					// does no ID check. If Laden returns null, it is called again on the next
					// read.
					mitarbeiter = MitarbeiterHelper.Laden(persID, leiharbeiterID);
				}

				return mitarbeiter;
			}
			set {
				mitarbeiter = value;
				if (value != null) {
					// For example, a Personal worker with ID 12 gives persID 12 and leiharbeiterID
					// 0, and any other type gives leiharbeiterID 12 and persID 0.
					if(value.MitarbeiterTyp == MitarbeiterTyp.Personal){
						persID			= DatensatzToolkit.GetNullSafeID(value);
						leiharbeiterID	= 0;
					} else {
						persID			= 0;
						leiharbeiterID	= DatensatzToolkit.GetNullSafeID(value);
					}
					return;
				}
				// Setting null clears both IDs, so ValidateBeforeSave then rejects the record.
				persID			= 0;
				leiharbeiterID	= 0;
			}
		}

		/// <summary>
		/// Soll Arbeitstunden
		/// Gibt die Solll Arbeitstunden für diesen Mitarbeiter oder Leiharbeiter
		/// an. Werte dürfen nicht kleiner`0 sein.
		/// </summary>
		public decimal SollStunden {
			get { return sollstunden; }
			set {
				// Zero is allowed. LoadFields also goes through this setter, so a negative stored
				// value throws while loading.
				if (value < 0) {
					throw new ArgumentException(Sprachtools.Translate("Sollstunden dürfen nicht negativ sein."));
				}
				sollstunden = value;
			}
		}

		/// <summary>
		/// Gibt alle Arbeitsstunden für diese Ressource zurück.
		/// </summary>
		public decimal IstStunden {
			get {
				ProjektstundenTable ps = Tables.Projektstunden;
				// Stunden aus Projektstunden holen.
				SelectQuery sqry = new SelectQuery();
				sqry.From(ps);
				sqry.Select(sqry.Functions.Sum(ps.fpStunden));
				// Each read runs a fresh SUM query over the hours booked to this resource's ID.
				sqry.Where(ps.ProjektRessourcenID == this.ID);

				string ergebnis = User.Current.Datenbankverbindung.gettext(sqry.QueryString);

				// With no matching rows the sum comes back empty, and this yields 0.
				if (ergebnis == null || ergebnis == "") {
					return 0;
				}

				return decimal.Parse(ergebnis);
			}
		}


		#region Konstruktoren
		/// <summary>
		/// This creates a new, unsaved resource; the worker and hours must be set before it can be
		/// saved.
		/// </summary>
		public Ressource(int projektID, int aufgabenID) : base(null) {
			this.projektID				= projektID;
			this.aufgabenID			= aufgabenID;
		}

		internal Ressource(IDataReaderEx rd) : base(null, rd, rd.GetInt32("ProjektRessourcenID")) { }
		#endregion


		#region Overrides

		protected override void CreateEntityParameter(EntityParams parms) {
			parms.Tabelle					= t;
			parms.EntityBezeichnung			= "Ressource";
			parms.EntityGeschlecht			= Geschlecht.Weiblich;
		}

		protected override Parameter[] GetSaveFields() {
			return new Parameter[]{
				new Parameter(t.fpSollstunden,	this.SollStunden),
				new Parameter(t.ProjektID,		DB_Connection.NullsafeInt(projektID)),
				new Parameter(t.AufgabenID,	DB_Connection.NullsafeInt(aufgabenID)),
				new Parameter(t.PersID,			DB_Connection.NullsafeInt(persID)),
				new Parameter(t.LeihArbID,		DB_Connection.NullsafeInt(leiharbeiterID)),
			};
		}

		protected override void LoadFields(IDataReaderEx rd) {
			this.SollStunden			= rd.GetDecimal(t.fpSollstunden.ColumnName);
			this.projektID			= rd.GetNullsafeInt(t.ProjektID.ColumnName);
			this.aufgabenID		= rd.GetNullsafeInt(t.AufgabenID.ColumnName);
			this.persID				= rd.GetNullsafeInt(t.PersID.ColumnName);
			this.leiharbeiterID		= rd.GetNullsafeInt(t.LeihArbID.ColumnName);
		}

		protected override void ValidateBeforeSave() {
			// Equal validity means both IDs are set or neither is, and either case is rejected.
			if (DatensatzToolkit.IsValidID(this.persID) == DatensatzToolkit.IsValidID(this.leiharbeiterID)) {
				throw new ArgumentException(Sprachtools.Translate("Entweder persID oder leiharbeiterID müssen gesetzt sein (Exklusiv)"));
			}
			// At least one of project or task must be set; both together are accepted.
			if ( !DatensatzToolkit.IsValidID(this.projektID) && !DatensatzToolkit.IsValidID(this.aufgabenID)) {
				throw new FenvitoIllegalOperationException(Sprachtools.Translate("Die Ressource muss mindestens einem Projekt oder einer Aufgabe zugeordnet sein."));
			}			
		}

		#endregion

}
}
