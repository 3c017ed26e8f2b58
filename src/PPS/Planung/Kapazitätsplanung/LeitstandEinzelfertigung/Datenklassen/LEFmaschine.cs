/*
 * Represents one row of the lefmaschine table, together with the machine name, number and archive
 * flag read from the maschine and ressourcenheader tables. An object is either created for a
 * machine and saved at once, built from values a caller has already read, or loaded by its id. The
 * setters for the editable fields mark the object as modified, and Save writes only when that flag
 * is set. A new row is inserted inside a transaction that rejects a second row for the same
 * machine, and an existing row is updated by its id. The static helpers find the row id for a
 * machine and key a list by row id.
 */
using System;
using Benutzerverwaltung;
using WindowsControlLibrary.Data;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
	public class LEFmaschine : IDatabaseRow
	{
        private int id;
        private int maschID;
        private int ressHeaderID;
        private string maschNr;
        private string maschBez;
        private string beschreibung = "";
        private LEFsichtbarkeit sichtbarkeitAdmin = LEFsichtbarkeit.NICHT_ARCHIVIERT;
        private LEFsichtbarkeit sichtbarkeitReadonly = LEFsichtbarkeit.NICHT_ARCHIVIERT;
        private int position;
        private bool archiv;
		
        /// <summary>
        /// Set by the creating constructor and by the four setters when a value changes; Save
        /// returns early while it is false and resets it after a successful write.
        /// </summary>
        internal bool modified;
		
		/// <summary>
		/// Creates and stores a new row at once: id stays 0 so Save inserts, position 0 makes Save
		/// pick the next free position, and description and both visibilities keep their field
		/// defaults.
		/// </summary>
		internal LEFmaschine( int maschID, int ressHeaderID, string maschBez, string maschNr, bool archiv ) {
			
			this.maschID = maschID;
            this.ressHeaderID = ressHeaderID;
            this.maschBez = maschBez;
			this.maschNr = maschNr;
			this.archiv = archiv;
			
			this.modified = true;
			this.Save();
		}
		
		/// <summary>
		/// Takes values already read from the database without any query; modified stays false, so
		/// Save does nothing until a setter changes a value.
		/// </summary>
		internal LEFmaschine( int ID, int maschID, int ressHeaderID, string maschBez, string maschNr, string beschreibung,
				LEFsichtbarkeit sichtbarkeitAdmin, LEFsichtbarkeit sichtbarkeitReadonly, int position, bool archiv  ) {
			this.id = ID;
			this.maschID = maschID;
            this.ressHeaderID = ressHeaderID;
            this.maschBez = maschBez;
			this.maschNr = maschNr;
			this.beschreibung = beschreibung;
			this.sichtbarkeitAdmin = sichtbarkeitAdmin;
			this.sichtbarkeitReadonly = sichtbarkeitReadonly;
			this.position = position;
			this.archiv = archiv;
		}
		
		/// <summary>
		/// Because both joins are inner joins, a row whose machine or resource header is missing
		/// also ends in the not-found exception; Archiv is true only when barchiv is exactly 1.
		/// </summary>
		public LEFmaschine(int id) {
			string sql = "SELECT lefm.*, rh.abezeichnung, rh.anummer, m.barchiv "
				+ "FROM lefmaschine lefm "
				+ "JOIN maschine m ON m.maschinenid=lefm.maschineid AND lefm.lefmaschineid=" + id 
				+ " JOIN ressourcenheader rh ON rh.ressourcenheaderid=m.ressourcenheaderid";
			this.id = id;
			
			using ( IDataReaderEx myReader = User.Current.Datenbankverbindung.getResultReaderEx(sql) ) {
				if ( myReader.Read() ) {
                    this.maschID = myReader.GetInt32("MaschineID");
                    this.ressHeaderID = myReader.GetNullsafeInt("RessourcenHeaderID");
                    maschBez = myReader.GetString("abezeichnung");
					maschNr = myReader.GetString("anummer");
					beschreibung = myReader.GetString("aBeschreibung");
					sichtbarkeitAdmin = (LEFsichtbarkeit)myReader.GetInt16("eSichtbarAdmin");
					sichtbarkeitReadonly = (LEFsichtbarkeit)myReader.GetInt16("eSichtbarReadonly");
					position = myReader.GetInt32("position");
                    archiv = myReader.GetInt16("barchiv") == 1;
                } else {
					throw new FenvitoRecordNotFoundException( Fenvito.Globalization.Sprachtools.Translate("Maschine nicht gefunden") );
				}
			}
		}
		
		public int ID {
			get {
				return id;
			}
		}
		
		public int MaschID {
			get {
				return maschID;
			}
		}

        public int RessHeaderID {
            get {
                return ressHeaderID;
            }
        }

		public string MaschNr {
			get {
				return maschNr;
			}
		}
		
		public string MaschBez {
			get {
				return maschBez;
			}
		}

        public bool Archiv {
            get {
                return archiv;
            }
        }
		
		/// <summary>
		/// Each setter compares before assigning, so setting the current value again does not mark
		/// the object modified and causes no write.
		/// </summary>
		public LEFsichtbarkeit SichtbarkeitAdmin {
			set {
				if ( this.sichtbarkeitAdmin != value ) {
					this.sichtbarkeitAdmin = value;
					modified = true;
				}
			}
			get {
				return sichtbarkeitAdmin;
			}
		}
		
		public LEFsichtbarkeit SichtbarkeitReadonly {
			set {
				if ( this.sichtbarkeitReadonly != value ) {
					this.sichtbarkeitReadonly = value;
					modified = true;
				}
			}
			get {
				return sichtbarkeitReadonly;
			}
		}
		
		public string Beschreibung {
			set {
				if ( this.beschreibung != value ) {
					this.beschreibung = value;
					modified = true;
				}
			}
			get {
				return beschreibung;
			}
		}
		
		public int Position {
			set {
				if ( this.position != value ) {
					this.position = value;
					modified = true;
				}
			}
			get {
				return position;
			}
		}
		
        public override string ToString() {
            return Fenvito.Globalization.Sprachtools.Translate("Masch.") + " " + MaschBez;
        }

		public void Save() {
			if ( !modified ) {
				return;
			}
			
			// Position 0 counts as unassigned and is replaced by the highest stored position plus
			// one, e.g. highest 7 gives 8.
			if ( position == 0 ) {
				using ( IDataReaderEx myReader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT MAX(position) AS position FROM lefmaschine") ) {
					if ( myReader.Read() ) {
						this.position = myReader.GetNullsafeInt("position") + 1;
					} else {
						this.position = 1;
					}
				}
			}
			
			// Name, number and archive flag are not written; they belong to the maschine and
			// ressourcenheader rows and are only read here.
			Parameter[] parameter = new Parameter[] {
					new Parameter( "MaschineID", maschID ),
                    new Parameter( "RessourcenHeaderID", ressHeaderID ),
					new Parameter( "aBeschreibung", this.Beschreibung ),
					new Parameter( "Position", this.position ),
					new Parameter( "eSichtbarAdmin", sichtbarkeitAdmin ),
					new Parameter( "eSichtbarReadonly", sichtbarkeitReadonly )
				};
			
			if ( id == 0 ) {
				try {
					User.Current.Datenbankverbindung.BeginTransaction();
					id = User.Current.Datenbankverbindung.InsertValues_ID("lefmaschine", parameter);
					
					// The check runs after the insert so that the new id can be excluded; if
					// another row for the same machine exists, the exception reaches the catch and
					// the rollback removes the new row.
					string sql = "SELECT lefmaschineid FROM lefmaschine WHERE lefmaschineid != " + this.ID + " AND maschineid=" + maschID;
					using ( IDataReaderEx myReader = User.Current.Datenbankverbindung.getResultReaderEx(sql) ) {
						if ( myReader.Read() ) {
							throw new ApplicationException( "Es existiert schon ein Eintrag für Maschine " + maschID );
						}
					}
					
					User.Current.Datenbankverbindung.Commit();
				} catch {
					User.Current.Datenbankverbindung.Rollback();
					throw;
				}
			} else {
				User.Current.Datenbankverbindung.UpdateValues("lefmaschine", "lefmaschineid=" + this.ID, parameter);
			}
			
			// Reached only after a successful write, so after an exception the object stays
			// modified and a later Save tries again.
			this.modified = false;
		}
		
		/// <summary>
		/// Returns 0 when the given id is not positive or no row refers to that machine.
		/// </summary>
		public static int LoadLEFmaschineID( int maschinenRessourceID ) {
			if ( maschinenRessourceID > 0 ) {
				string sql = "SELECT lefmaschineid FROM lefmaschine WHERE maschineid=" + maschinenRessourceID;
				using ( IDataReaderEx myReader = User.Current.Datenbankverbindung.getResultReaderEx( sql ) ) {
					if ( myReader.Read() ) {
						return myReader.GetInt32("lefmaschineid");
					}
				}
			}
			return 0;
		}
		
		/// <summary>
        /// Konvertiert die Liste in eine SortedList, wobei Eintraege mit null ausgefiltert werden
        /// </summary>
        /// <param name="liste">Liste</param>
        /// <returns>sortierte Liste</returns>
		public static SortedList<int, LEFmaschine> SortierteListe( IList<LEFmaschine> liste ) {
            // Keyed by row id, so the first entry with a given id wins and later ones are skipped;
            // all unsaved entries share id 0, so only the first of them is kept.
            SortedList<int, LEFmaschine> machines = new SortedList<int, LEFmaschine>();
            if (liste == null)
            {
                return machines;
            }
            foreach (LEFmaschine m in liste)
            {
                if(m != null && !machines.ContainsKey(m.id))
                {
                    machines.Add(m.id, m);
                }
            }
            return machines;
		}

    }
}
