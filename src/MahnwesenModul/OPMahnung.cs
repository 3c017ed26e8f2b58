/*
 * Stores and removes one link row in OPMahnungZuordnung between a printed notice and an open item.
 * The row holds a snapshot of the item's document data, amounts, dunning level and last dunning
 * date as they were when the notice was created. One constructor reads a row by its ID. The other
 * takes the next free ID and inserts the snapshot. Mahnung.Delete uses the snapshot to restore the
 * item before deleting the row.
 */
using System;
using WindowsControlLibrary;
using System.Data;

using Benutzerverwaltung;
using GeschäftspartnerModul;

namespace MahnwesenModul
{
	public class OPMahnung
	{
		private DB_Connection dbConn;
		private User user;
		public WindowsControlLibrary.GeschäftspartnerTyp typ;
		public bool isnew;
		/// <summary>
		/// Set by both constructors and used to find the open item to restore and to check for
		/// later notices.
		/// </summary>
		public readonly int opID;

		private int opMahnungID;
		public DateTime BelegDatum;
		public string BuchBelegNr;
		public DateTime DatumFaelligohneSK;
		public OPTyp OPtyp;
		public int MahnungID;
		public int MahnstufeOP;
		public FenvitoDate DatumLtzMahnOP;
		public Decimal BetragOP;
		public Decimal ZinsenOP;
		public string eStatus;

		public OPMahnung(User user, int opMahnID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.opMahnungID = opMahnID;
			using(IDataReaderEx dr = dbConn.getResultReaderEx(" select *  from OPMahnungzuordnung "
															 + " where opMahnungID = " + this.opMahnungID))
			{
				if(!dr.Read()) 
				{
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die OPMahnung konnte nicht gefunden werden"));
				}

				this.opID = int.Parse(dr["OPID"].ToString());
				this.MahnungID = dr.GetNullsafeInt("MahnungID");
				this.BelegDatum = dr.GetDateTime("dateBelegDatum");
				this.BuchBelegNr = dr["aBuchBelegNr"].ToString();
				this.DatumFaelligohneSK = dr.GetDateTime("dateFaelligohneSK");
				// Kept as FenvitoDate so Mahnung.Delete can assign it straight back to the item's
				// DatumLtzMahn.
				this.DatumLtzMahnOP = dr.GetFenvitoDate("dateLtzMahnOP");
				this.BetragOP = decimal.Parse(dr["FPBETRAGOP"].ToString());
				this.ZinsenOP = decimal.Parse(dr["FPZINSENOP"].ToString());
				this.MahnstufeOP = int.Parse(dr["MAHNSTUFEOP"].ToString());
				this.OPtyp = WindowsControlLibrary.OPTyp.GetByID(dr.GetInt32("eOPTyp"));
			}
		}
		public OPMahnung(User user, Mahnung mahnung, BuchungModul.OffenePosten op)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;

			// The ID is taken from the table before the insert rather than generated by the
			// insert.
			this.opMahnungID = dbConn.NextAvailableID("OPMahnungZuordnung", "OPMahnungID");
			this.opID = op.ID;
			this.MahnstufeOP = op.MahnStufe;
			this.MahnungID = mahnung.MahnungID;

			dbConn.InsertValues("OPMahnungZuordnung", new Parameter("OPMahnungID", this.opMahnungID), 
													  new Parameter("MahnungID", mahnung.MahnungID), 
													  new Parameter("OPID", op.ID),
													  new Parameter("eOPTyp", op.OffenerPostenTyp),
													  new Parameter("eZahlungsart", op.ZahlungsArt),
													  new Parameter("dateFaelligohneSK", op.DatumOhneSkonto),
													  new Parameter("aBuchBelegNr", op.BelegNr1),
													  new Parameter("dateBelegdatum", op.DatumBeleg),
													  new Parameter("dateLtzMahnOP", op.DatumLtzMahn),
													  new Parameter("MahnStufeOP", op.MahnStufe),
													  new Parameter("fpZinsenOP", FMath.Round(op.Zinsen * op.Kurs)),
													  new Parameter("fpBetragOP ", FMath.Round(- op.Restbetrag * op.Kurs)));
		}
		public void Delete()
		{
			// The item has at least this row, so the maximum exists; for stored levels 1 and 2,
			// deleting the level-1 row finds max 2 and throws.
			int maxMahnStufe = int.Parse(dbConn.gettext("select max(MahnStufeOP) from OPMahnungZuordnung where OPID=" + this.opID));
			
			if(this.MahnstufeOP == maxMahnStufe)
			{
				dbConn.nonquery("Delete from OPMahnungZuordnung where OPMahnungID=" + this.opMahnungID);
			}
			else
			{
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Mahnung darf nicht gelöscht werden.\nEs gibt eine spätere Mahnung"));
			}
		}
		public int ID
		{
			get{return opMahnungID;}
		}
	}
}
