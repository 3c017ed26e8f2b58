/*
 * Represents one part of a fixed asset as a row of the AnlageTeile table. It loads the row by ID,
 * holds the part's purchase, sale and construction data, and writes it back by insert or update
 * inside a transaction. Editing goes through a DataRowLocker: QueryEditmode acquires the row lock
 * and reloads the row so that changes start from the stored state, and Delete asks for that lock
 * before removing the row. Parts created from an Anlagengut stay IsNew until the first Save
 * commits.
 */
using System;
using System.Data;
using LieferantenModul;
using WindowsControlLibrary;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace AnlagenBuchhaltung.AnlageTeile
{
	public class AnlageTeil : ILockableDatensatz
	{

		#region Member

		private int anlageTeileID;
		private int anlagengutID;

		private string aBezeichnung;

		private FenvitoDate dateKaufdatum;
		private FenvitoDate dateVerkaufsdatum;

		private decimal einkaufspreis;
		private decimal verkaufspreis;
		private decimal ank;
		private decimal preisnachlass;

		private FenvitoDate dateBaubeginn;
		private FenvitoDate dateBauende;

		private string belegNr;

		private bool  deleted;
		private bool isnew;
		private bool modified = false;

		private AkVeränderung akVeränderung;

		#endregion

		private User user;
		private DB_Connection dbConn;

		/// <summary>
		/// Builds an unsaved part attached to the given asset; the ID stays 0 and IsNew is true, so
		/// Save will insert.
		/// </summary>
		public AnlageTeil(AnlagenBuchhaltung.AnlagenGüter.Anlagengut gut)
		{
			this.dbConn = User.Current.Datenbankverbindung;
			anlageTeileID = 0;
			anlagengutID = gut.ID;
			isnew = true;			
		}

		
		/// <summary>
		/// Loads the stored row when id is not 0; with 0 the object stays empty and IsNew stays
		/// false.
		/// </summary>
		public AnlageTeil(int id)
		{
			this.user = User.Current;
			this.dbConn = User.Current.Datenbankverbindung;
			if(id != 0)
			{
				Load(id);
			}
		}

		/// <summary>
		/// Depreciation starts at the end of construction when DateBauende is set, otherwise at the
		/// purchase date; only the date part is returned.
		/// </summary>
		public DateTime BeginnAbschreibung
		{
			get
			{
				DateTime abschreibungsbeginn;
				if (this.DateBauende != null)
				{
					// Sonderfall Bau
					abschreibungsbeginn = this.DateBauende.Date;
				}
				else
				{
					// Normalfall
					abschreibungsbeginn = this.DateKaufdatum.Date;
				}
				
				return abschreibungsbeginn.Date;
			}
		}

		#region Properties		

		private Lieferant lieferant;
		private int lieferantID;
		/// <summary>
		/// Loaded lazily from lieferantID on first access when that ID is valid; the setter keeps
		/// lieferantID in step with the assigned object, so Save writes the matching ID.
		/// </summary>
		public Lieferant Lieferant
		{
			get
			{
				if( lieferant == null && DatensatzToolkit.IsValidID(lieferantID) )
				{
					lieferant = new Lieferant(lieferantID);
				}
				return lieferant;				
			}
			set
			{
				lieferant = value;
				lieferantID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		public AkVeränderung AkVeränderung
		{
			get { return akVeränderung; }
			set { akVeränderung = value; }
		}

		private DataRowLocker rowVersionInfo;

		/// <summary>
		/// Created on first access, so a part that never went through Load still gets a locker for
		/// its current ID.
		/// </summary>
		public DataRowLocker RowVersionInfo
		{
			get
			{
				if( rowVersionInfo == null )
				{
					rowVersionInfo = this.CreateDataRowLocker();
				}
				return rowVersionInfo;
			}
		}

		public string Bezeichnung
		{
			get { return aBezeichnung ; }
			set
			{
				aBezeichnung = value;
			}
		}

		public decimal Einkaufspreis
		{
			get { return einkaufspreis; }
			set { einkaufspreis = value; }
		}

		public decimal Anschaffungsnebenkosten
		{
			get { return ank; }
			set { ank = value; }
		}

		public decimal Verkaufspreis
		{
			get { return verkaufspreis; }
			set { verkaufspreis = value; }
		}

		public decimal Preisnachlass
		{
			get { return preisnachlass; }
			set { preisnachlass = value; }
		}

		/// <summary>
		/// Purchase price plus incidental acquisition costs minus discount, e.g. 1000 + 50 - 100 =
		/// 950.
		/// </summary>
		public decimal EffektiverPreis
		{
			get 
			{
				return einkaufspreis + ank - preisnachlass;
			}
		}

		public string BelegNr
		{
			get { return belegNr; }
			set 
			{ 
				belegNr = value;
			}
		}

		public FenvitoDate DateKaufdatum
		{
			get 
			{ 
				return dateKaufdatum; 
			}
			set 
			{
				dateKaufdatum = value;
			}
		}

		public FenvitoDate DateVerkaufsdatum
		{
			get { return dateVerkaufsdatum; }
			set { dateVerkaufsdatum = value; }
		}

		public FenvitoDate DateBaubeginn
		{
			get
			{
				return dateBaubeginn;
			}
			set
			{
				dateBaubeginn = value;
			}
		}
		public FenvitoDate DateBauende
		{
			get { return dateBauende;  }
			set { dateBauende = value; }
		}

		#endregion
		

		#region Load

		/// <summary>
		/// Reads the single AnlageTeile row for id and throws a translated ApplicationException if
		/// none exists; nullable ID columns are read through GetNullsafeInt. The locker is rebuilt
		/// afterwards even when dbConn is null and nothing was read.
		/// </summary>
		private void Load( int id )
		{
			if(dbConn != null)
			{
				string sql = "Select * from AnlageTeile where AnlageTeileID=" + id;
				using (IDataReaderEx rd = dbConn.getResultReaderEx(sql))
				{
					if(!rd.Read())
						throw new System.ApplicationException(Sprachtools.Translate("AnlageTeil wurde nicht gefunden!"));

					this.anlageTeileID = id;
					this.anlagengutID			= rd.GetNullsafeInt			("anlagegutID");
					this.aBezeichnung		= rd.GetString			("aBezeichnung");

					this.dateKaufdatum		= rd.GetFenvitoDate		("dateKaufdatum");
					this.dateVerkaufsdatum	= rd.GetFenvitoDate		("dateVerkaufdatum");

					this.einkaufspreis		= rd.GetDecimal			("fpEinkaufspreis");
					this.verkaufspreis		= rd.GetDecimal			("fpVerkaufspreis");
					this.ank				= rd.GetDecimal			("fpANK");
					this.preisnachlass		= rd.GetDecimal			("fpPreisnachlass");

					this.dateBaubeginn		= rd.GetFenvitoDate		("dateBaubeginn");
					this.dateBauende		= rd.GetFenvitoDate		("dateBauende");
					
					this.lieferantID		= rd.GetNullsafeInt		("lieferantID");
					this.belegNr			= rd.GetString			("BelegNr");

					this.AkVeränderung		= AnlagenBuchhaltung.AnlageTeile.AkVeränderung.GetByID(rd.GetInt32(("artAkVeraenderungID")));
				}
			}
			rowVersionInfo = this.CreateRowVersionInfo();
		}

		#endregion

		public int ID
		{
			get {return anlageTeileID;}
		}
		

		public bool Modified
		{
			get { return modified; }
			set { modified = value; }
		}

		public void SetModified()
		{
			modified = true;
		}

		public bool IsNew
		{
			get { return isnew; }
			set { isnew = value; }
		}

		/// <summary>
		/// Only clears the state flags; field values changed since loading stay as they are.
		/// </summary>
		public void Reject()
		{
			this.modified = false;
			this.isnew = false;
		}

		public bool Deleted
		{
			get { return deleted; }
		}

		/// <summary>
		/// Requests edit mode first, which throws if another user holds the lock; a
		/// FenvitoConstraintException from the delete leaves Deleted false and is reported as a
		/// translated message.
		/// </summary>
		public void Delete()
		{
			QueryEditmode();
			try
			{
				this.dbConn.nonquery("delete from AnlageTeile where AnlageTeileID = " + this.ID);
				deleted = true;
			}
			catch (FenvitoConstraintException)
			{
				this.deleted = false;
				throw new System.ApplicationException(Sprachtools.Translate("Das Anlageteil kann nicht gelöscht werden"));
			}
		}

		#region Save

		public static readonly char[] Separators = { '\\', '/', '.' };

		/// <summary>
		/// Rejects a construction end before the construction start and a sale before the purchase
		/// before the database is touched.
		/// </summary>
		public void Save()
		{
			if(DateBaubeginn > DateBauende)
				throw new FenvitoIllegalOperationException(Sprachtools.Translate("Datum Bauende darf nicht vor Datum Baubeginn liegen."));
			if(DateKaufdatum > DateVerkaufsdatum)
				throw new FenvitoIllegalOperationException(Sprachtools.Translate("Datum Verkauf darf nicht vor Datum Einkauf liegen."));
			this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

			try
			{
				dbConn.BeginTransaction();

				Parameter[] param = {new Parameter("AnlagegutID", DB_Connection.NullsafeInt(anlagengutID)),
										new Parameter("aBezeichnung", aBezeichnung),

										new Parameter("dateKaufdatum", this.dateKaufdatum),
										new Parameter("dateVerkaufdatum", this.dateVerkaufsdatum),

										new Parameter("fpVerkaufspreis", verkaufspreis),
										new Parameter("fpEinkaufspreis", einkaufspreis),
										new Parameter("fpANK", ank),
										new Parameter("fpPreisnachlass", preisnachlass),

										new Parameter("dateBaubeginn", this.dateBaubeginn),
										new Parameter("dateBauende", this.dateBauende),

										new Parameter("lieferantID", DB_Connection.NullsafeInt(lieferantID)),
										new Parameter("BelegNr", belegNr),
										new Parameter("ArtAkVeraenderungID", this.AkVeränderung.ID)
				};  




				// New parts are inserted and receive their generated ID, existing ones are updated
				// by ID; the flags are cleared only after Commit succeeds.
				if(this.IsNew)
				{
					this.anlageTeileID = dbConn.InsertValues_ID("AnlageTeile", param);					
					this.QueryEditmode();
				}
				else
				{
					dbConn.UpdateValues("AnlageTeile", "AnlageTeileID =" + ID, param);
				}
				
				dbConn.Commit();

				this.isnew = false;
				this.modified = false;
			}
			catch(Exception ex)
			{
				// Any failure rolls the transaction back and is rethrown as an
				// ApplicationException carrying only the original message, so IsNew and Modified
				// keep their previous values.
				dbConn.Rollback();
				throw new System.ApplicationException(ex.Message);
			}
		}

		#endregion

		#region RowVersionInfo

		public DataRowLocker CreateRowVersionInfo()
		{
			if( Benutzerverwaltung.User.Current != null 
				|| anlageTeileID != 0 )
			{
				return new DataRowLocker (
					Benutzerverwaltung.User.Current,
					"AnlageTeile", "AnlageTeileID", anlageTeileID );
			}
			return null;
		}

		public DataRowLocker CreateDataRowLocker()
		{
			if( Benutzerverwaltung.User.Current != null 
				|| anlageTeileID != 0 )
			{
				return new DataRowLocker (
					Benutzerverwaltung.User.Current, 
					"AnlageTeile", "AnlageTeileID", anlageTeileID );
			}
			return null;
		}

		/// <summary>
		/// New parts return false without locking. For stored parts, a granted lock triggers a
		/// reload so the object reflects the current row, and a lock held by someone else becomes
		/// an ApplicationException naming that user.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if( this.IsNew )
				{
					return false;
				}
				else if( RowVersionInfo.QueryEditmode() )
				{
					this.Load(ID);			
					return true;
				}
				return false;

			}
			catch( EditmodeFailedException ex )
			{
				throw new ApplicationException (
					Sprachtools.Translate("Das Anlageteil kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird",
					ex.User.VollName)
					);
			}
		}

		public bool Editiermodus
		{
			get	{ return RowVersionInfo.Editiermodus; }
		}

		public void LeaveEditmode()
		{
			this.RowVersionInfo.LeaveEditmode();
		}

		#endregion


	}

}
