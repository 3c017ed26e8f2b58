/*
 * Represents one assignment of a payment position to an open item, stored as a row in the
 * OPZahlungZuordnung table together with the paid amount and the cash discount taken. One
 * constructor inserts a new row at once; the other loads an existing row by its key. After either,
 * Save writes the two amounts back and clears the modified flag, and Delete removes the row. The
 * Modified, Reject and SetModified members only change the in-memory flag and never touch the
 * database.
 */
using System;
using WindowsControlLibrary;
using Fenvito.Globalization;
using Benutzerverwaltung;

namespace BuchungModul
{
	/// <summary>
	/// Summary description for OPZahlungZuordnung.
	/// </summary>
	public class OPZahlungZuordnung : IDatensatz, IDatabaseRow
	{
		#region Metainformaiton
		public User user;
		private WindowsControlLibrary.DB_Connection dbConn;
		private int opZahlungID;
		private int opID;
		private bool modified = false;
		public ZahlungsArt ZahlungsArt;
		public DateTime DatumBeleg;
		public decimal ZahlungsBetrag;
		public decimal SkontoAbzug;
		public string MandantenName;
		public int BLZ, KtoNr;
		#endregion
		/// <summary>
		/// Creates the stored row at once. Amount and discount are copied from the open item before
		/// the insert, so the object and the new row start with equal values. The value returned by
		/// InsertValues_ID becomes the ID that Save and Delete use in their WHERE clauses.
		/// </summary>
		public OPZahlungZuordnung(User user, Zahlungsposition aktZahlungsposition, OffenePosten op)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.ZahlungsBetrag = op.ZahlungsBetrag;
			this.SkontoAbzug = op.SkontoAbzug;
			this.opID = op.ID;
			this.opZahlungID = this.dbConn.InsertValues_ID("OPZahlungZuordnung",
				new Parameter("ZahlungspositionID", aktZahlungsposition.ID),
				new Parameter("OPID", op.ID),
				new Parameter("fpZahlungsBetrag", ZahlungsBetrag),
				new Parameter("fpSkontoabzug", SkontoAbzug));
		}

		/// <summary>
		/// Loads an existing assignment by its key. If no row matches, it throws an
		/// ApplicationException with a translated message instead of leaving a half-filled object.
		/// </summary>
		public OPZahlungZuordnung(User user, int id)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			opZahlungID = id;

			using(WindowsControlLibrary.IDataReaderEx reader = dbConn.getResultReaderEx(" SELECT * FROM opzahlungzuordnung WHERE OPZahlungID="+
				opZahlungID))
			{
				if(reader.Read() == false)
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz konnte nicht gefunden werden"));
				else
				{
					opID = reader.GetInt32("opID");
					SkontoAbzug = reader.GetDecimal("fpSkontoabzug");
					ZahlungsBetrag = reader.GetDecimal("fpZahlungsBetrag");
				}
				reader.Close();
			}
		}

		public int ID
		{
			get
			{
				return opZahlungID;
			}
		}


		public int OPID
		{
			get
			{
				return opID;
			}
		}

		/// <summary>
		/// Writes back only amount and discount. The links to the payment position and the open
		/// item keep the values they were inserted with.
		/// </summary>
		public void Save()
		{
			dbConn.UpdateValues("OPZahlungZuordnung","OPZahlungID ="+this.ID,
				new Parameter("fpZahlungsBetrag", this.ZahlungsBetrag),
				new Parameter("fpSkontoabzug", this.SkontoAbzug));
			modified = false;
		}

		public bool Modified
		{
			get
			{
				return modified;
			}
			set
			{
				modified = value;
			}
		}

		public void Reject()
		{
			modified = false;
		}

		public void SetModified()
		{
			modified = true;
		}
		/// <summary>
		/// Both constructors end with a row that is already stored, so this property always returns
		/// false.
		/// </summary>
		public bool IsNew
		{
			get
			{
				return false;
			}
		}


		public void Delete()
		{
			dbConn.nonquery("DELETE FROM opzahlungzuordnung WHERE opZahlungID="+this.ID);
		}
	}
}
