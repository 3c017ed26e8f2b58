/*
 * Represents one dunning level, found by its Nummer, with grace days, fee, interest rate and a
 * multilingual text. The numbered constructor loads the matching row. If no row exists, it inserts
 * placeholder rows and marks the instance new. Save writes the values back by MahnStufeID, and
 * Reject deletes the inserted row while the instance is still new.
 */
using System;
using System.Data;

using WindowsControlLibrary;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace FiBuModul
{
	/// <summary>
	/// Summary description for MahnStufe.
	/// </summary>
	public class MahnStufe
	{
		public MahnStufe(User user)
		{
			this.user = user;
		}

		public const string defaultSprache = "Deutsch";
		private User user;
		private DB_Connection dbConn;
		#region Member 
		private bool modified;
		private bool isnew;

		private int mahnStufeNr;
		private int mahnStufeID;
		/// <summary>
		/// nur MehrsprachenText wird benötigt
		/// </summary>
		private int mahnTextID;
		private int kulanztage;
		private string bezeichnung;
		private decimal gebühr;
		private decimal zinssatz;
		private bool maxMahnStufe;
		private MehrsprachenText mahnText;
		#endregion

		#region Constructors 
		public MahnStufe(User user, int mahnStNr)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;

			// MahnungsNr
			this.MahnStufeNr = mahnStNr;

			// Nummer is concatenated into the SQL. Both branches close the reader before making
			// any further database calls.
			using(DataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM mahnstufe WHERE Nummer=" + MahnStufeNr))
			{

				if(dr.Read()) // Wurde eine Zeile gefunden ???
				{
					// Laden
					kulanztage  = dr.GetInt32("Kulanztage");
					mahnStufeID = dr.GetInt32("MahnStufeID");
					bezeichnung = dr.GetString("aBezeichnung");
					mahnTextID  = dr.GetNullsafeInt("MahnTextID");
					zinssatz	= dr.GetDecimal("fpZinssatz");
					gebühr  = dr.GetDecimal("fpGebuehr");
					dr.Close();
					// Levels below the parameter ZinsenMahnStufe charge no interest: with
					// ZinsenMahnStufe 2, level 1 loads with zinssatz 0 whatever fpZinssatz holds.
					if(mahnStNr < FiBuParameter.GetFibuParameter(user, false).ZinsenMahnStufe)
					{
						zinssatz = 0;
					}
					this.isnew = false;
				}
				// Wenn nicht => Neuer dummy-Datensatz
				else
				{
					dr.Close();
					// Fills every gap from the highest existing number up to the requested one.
					// Example: on an empty table MaxVorhandeneMahnSt is -1, so requesting 2
					// inserts numbers 0, 1 and 2. Number 0 is named Zahlungserinnerung and the
					// others e.g. "2. Mahnung". Each row gets its own saved empty text, and the
					// fields end up holding the last row's values.
					for(int i = this.MaxVorhandeneMahnSt; i < MahnStufeNr; i++)
					{
						int number = i + 1;
						bezeichnung = ((number != 0 ? Convert.ToString(number) + ". Mahnung" : "Zahlungserinnerung"));
						this.mahnText = new MehrsprachenText(user);
						this.MahnText.Save();
						// identifikationsnummer
						this.mahnStufeID = dbConn.NextAvailableID("Mahnstufe","MahnStufeID");
						dbConn.InsertValues("mahnstufe",
							new Parameter("MahnStufeID", mahnStufeID),
							new Parameter("Nummer" , number),
							new Parameter("MahnTextID", DB_Connection.NullsafeInt(mahnText.ID)),
							new Parameter("aBezeichnung", bezeichnung));
					}
					this.isnew = true;
				}
			}
		}
		#endregion

		#region Properties 
		public decimal Zinssatz
		{
			get{return zinssatz;}
			set{zinssatz = value;}
		}
		public decimal Gebühr
		{
			get{return gebühr;}
			set{gebühr = value;}
		}
		public int MahnStufeNr
		{
			get{return mahnStufeNr;}
			set{mahnStufeNr = value;}
		}
		public int MahnStufeID
		{
			get{return mahnStufeID;}
			set{mahnStufeID = value;}
		}
		public bool MaxMahnStufe
		{
			get{return maxMahnStufe;}
			set{maxMahnStufe = value;}
		}
		public int Kulanztage
		{
			get{return kulanztage;}
			set{kulanztage=value;}
		}
		/// <summary>
		/// Runs the MAX query twice. When it yields null, as on an empty table, the result is -1
		/// and the placeholder loop starts at number 0.
		/// </summary>
		public int MaxVorhandeneMahnSt
		{
			get
			{
				string sql = "SELECT MAX(Nummer) FROM mahnstufe";
				if(dbConn.gettext(sql) != null)
				{
					return int.Parse(dbConn.gettext(sql));
				}
				else
				{
					return -1;
				}
			}
		}
		public string Bezeichnung
		{
			get{return bezeichnung;}
			set{bezeichnung = value;}
		}
		public MehrsprachenText MahnText
		{
			get
			{
				// Loads the text on first access only when a valid MahnTextID was read; for a new
				// instance the constructor has already set the field.
				if (mahnText == null && DatensatzToolkit.IsValidID(mahnTextID))
				{
					mahnText = new MehrsprachenText(user,this.mahnTextID);
				}
				return mahnText;
			}
		}
		public bool Modified
		{
			get{return modified;}
		}
		/// <summary>
		/// markiert die Mahnstufe als geändert
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}
		#endregion 
	
		#region Öffentliche Methoden 
		public void Save()
		{
			// With a text, that text is saved first so its current ID can be written to
			// MahnTextID; without one, the row's MahnTextID stays unchanged.
			if(MahnText!= null)
			{	
				MahnText.Save();
				dbConn.UpdateValues("MahnStufe","MahnStufeID=" + mahnStufeID
					, new Parameter("aBezeichnung", bezeichnung)
					, new Parameter("Kulanztage", kulanztage)
					, new Parameter("fpGebuehr", gebühr)
					, new Parameter("fpZinssatz", zinssatz)
					, new Parameter("MahnTextID", DB_Connection.NullsafeInt(mahnText.ID)));
			}
			else
			{
				dbConn.UpdateValues("MahnStufe","MahnStufeID=" + mahnStufeID
					, new Parameter("aBezeichnung", bezeichnung)
					, new Parameter("Kulanztage", kulanztage)
					, new Parameter("fpGebuehr", gebühr)
					, new Parameter("fpZinssatz", zinssatz));
			}

			// Clearing isnew means a later Reject no longer deletes anything.
			isnew = false;
		}
		public void Delete()
		{
		}
		private void DeleteNew()
		{
			// eintrag löschen für rollback
			dbConn.nonquery("DELETE FROM mahnstufe WHERE MahnStufeID=" + this.MahnStufeID);
			// Only the row with the current MahnStufeID and its text rows are removed; placeholder
			// rows inserted for lower numbers remain.
			dbConn.nonquery("DELETE FROM textzuordnung WHERE TextZuordnungID=" + MahnText.ID);
			dbConn.nonquery("DELETE FROM sprachtext WHERE TexteID=" + MahnText.ID);
		}
		public void Reject()
		{
			// Deletes only while the instance is new and unsaved; for a level that was loaded,
			// Reject does nothing.
			if(isnew)
			{
				DeleteNew();
			}
		}
		#endregion
	}
}
