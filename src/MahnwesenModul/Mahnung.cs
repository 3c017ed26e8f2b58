/*
 * Records printed dunning notices (table GedruckteMahn) and ties each one to the open items it
 * covers. The first constructor builds a notice from a MahnVorschlag in one transaction. It
 * inserts the notice row, and for each listed open item flagged Mahnen it writes an OPMahnung
 * snapshot and then raises the item's dunning level. The second constructor reloads a stored
 * notice. Both fill opMahnIDList, which Delete uses in its own transaction to put each item back
 * to its snapshotted state before removing the notice. Contact person and address are loaded
 * lazily when first read.
 */
using System;
using System.Collections;
using WindowsControlLibrary;
using System.Data;
using Benutzerverwaltung;
using GeschäftspartnerModul;



namespace MahnwesenModul
{
	public class Mahnung
	{
		private DB_Connection dbConn;
		private User user;

		private Anschrift anschrift;

		private int mahnungID;
		private int kundenID;
		private string firmenname;
		private int anspID;
		private int anschriftID;
		private int mahnStufe;
		private int anzahlOP;
		private DateTime datumMahnung;
		private DateTime datumZahlungsziel;
		private DateTime datumLtzBuch;
		private Decimal betragM;
		private Decimal gebuehrM;
		private Decimal zinsenM;
		private string mahnText;

		private Ansprechpartner ansp;

		private IList opIDList = new ArrayList();
		private IList opMahnIDList = new ArrayList();


		/// <summary>
		/// The list must hold open-item IDs as strings, since each element is cast to string and
		/// parsed to int.
		/// </summary>
		public Mahnung(Benutzerverwaltung.User user, MahnVorschlag mahnVorschlag, IList list)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;

			try
			{
				dbConn.BeginTransaction();

				// Anschrift
				this.anschrift = new Anschrift(mahnVorschlag.Anschrift);

				// Stores 0 when the proposal has no contact person, so the Ansprechpartner getter
				// later treats the ID as absent.
				this.anspID = (mahnVorschlag.Ansprechpartner != null ? mahnVorschlag.Ansprechpartner.ID : 0);
				this.anzahlOP = mahnVorschlag.AnzahlOPs;
				this.betragM = mahnVorschlag.BetragOPs;
				this.datumLtzBuch = mahnVorschlag.DatumLtzBuch;
				this.datumMahnung = mahnVorschlag.DatumAktMahn;
				this.datumZahlungsziel = mahnVorschlag.DatumZahlungsziel;
				this.firmenname = mahnVorschlag.Firmenname;
				this.gebuehrM = mahnVorschlag.Gebühr;
				this.kundenID = mahnVorschlag.Firma.ID;
				this.mahnStufe = mahnVorschlag.MahnStufe;
				this.zinsenM = mahnVorschlag.ZinsenOPs;
				this.mahnText = mahnVorschlag.MahnText;

				// The AnspID and AnschriftID parameters receive the Ansprechpartner and Anschrift
				// objects rather than the ID fields; the insert returns the new MahnungID, which
				// the OPMahnung rows below refer to.
				this.mahnungID = dbConn.InsertValues_ID("GedruckteMahn", new Parameter("KundenID", KundenID),
																	     new Parameter("aFirma", Firmenname),
																	     new Parameter("DATEMAHNUNG", DatumMahnung),
																	     new Parameter("dateZahlungsziel", DatumZahlungsziel),
																	     new Parameter("AnspID", Ansprechpartner),
																		 new Parameter("AnschriftID", Anschrift),
																	     new Parameter("MAHNSTUFE", MahnStufe),
																	     new Parameter("FPBETRAGM", BetragM),
																	     new Parameter("FPZINSENM", ZinsenM),
																	     new Parameter("AnzahlOP",AnzahlOP),
																	     new Parameter("FPGEBUEHRM", GebuehrM),
																		 new Parameter("aText", mahnText),
																	     new Parameter("dateLtzBuch", DatumLtzBuch));
	
				this.opIDList = list;
				
				foreach(string id in this.OPIDList)
				{
					BuchungModul.OffenePosten op = new BuchungModul.OffenePosten(user, int.Parse(id));
					// Items not flagged Mahnen are skipped, so they get no link row and keep their
					// level.
					if(op.Mahnen)
					{
						op.QueryEditmode();
						// The link row is written before the level and date change, so it records
						// the item's state before this notice; Delete restores exactly that state.
						OPMahnung opMahnung = new OPMahnung(user, this, op);
						op.MahnStufe = op.MahnStufe + 1;
						op.DatumLtzMahn = new FenvitoDate(dbConn.GetDate());
						op.MahnVorschlag = false;
						op.Save();
						op.LeaveEditmode();
					}
				}
				
				dbConn.Commit();

				// Read after the commit, so it holds only the links just written, one per item
				// that passed the Mahnen check.
				this.opMahnIDList = dbConn.getSingleColumn("select OPMahnungID from OPMahnungzuordnung where MahnungID = " + this.mahnungID);
			}
			catch(Exception ex)
			{
				// Any failure, including a non-numeric ID, undoes the notice row and every item
				// change made so far, then rethrows.
				dbConn.Rollback();
				throw ex;
			}
		}		
		public Mahnung(User user, int mahnungID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.mahnungID = mahnungID;
			using(IDataReaderEx dr = dbConn.getResultReaderEx(" select *  from GedruckteMahn "
															 + " where MahnungID = " + this.mahnungID))
			{
				// A missing MahnungID ends construction with a translated ApplicationException.
				if(!dr.Read()) 
				{
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Mahnung konnte nicht gefunden werden"));
				}

				this.kundenID = int.Parse(dr["KundenID"].ToString());
				this.datumLtzBuch = WindowsControlLibrary.DB_Connection.DBStringToDateTime(dr["dateLtzBuch"].ToString());
				this.datumMahnung = WindowsControlLibrary.DB_Connection.DBStringToDateTime(dr["dateMahnung"].ToString());
				this.datumZahlungsziel = WindowsControlLibrary.DB_Connection.DBStringToDateTime(dr["dateZahlungsziel"].ToString());
				this.betragM = decimal.Parse(dr["FPBETRAGM"].ToString());
				this.zinsenM = decimal.Parse(dr["FPZINSENM"].ToString());
				this.gebuehrM = decimal.Parse(dr["FPGEBUEHRM"].ToString());
				// AnspID and AnschriftID are read null-safe because they may be empty; the other
				// numeric columns are parsed directly.
				this.anspID = dr.GetNullsafeInt("AnspID");
				this.anschriftID = dr.GetNullsafeInt("AnschriftID");
				this.mahnStufe = int.Parse(dr["MAHNSTUFE"].ToString());
				this.anzahlOP = int.Parse(dr["AnzahlOP"].ToString());
				this.firmenname = (string)dr["AFIRMA"];
				this.mahnText = dr.GetString("aText");
			}
			this.opMahnIDList = dbConn.getSingleColumn("select OPMahnungID from OPMahnungzuordnung where MahnungID = " + this.mahnungID);

		}
		
		public void Delete()
		{
			try
			{
				dbConn.BeginTransaction();

				// The address record belonging to this notice is deleted as part of the same
				// transaction.
				this.Anschrift.Delete();
				
				foreach(string id in opMahnIDList)
				{
					OPMahnung opMahnung = new OPMahnung(user, int.Parse(id));
					BuchungModul.OffenePosten op = new BuchungModul.OffenePosten(user, opMahnung.opID);

					op.QueryEditmode();

					// Puts back the last dunning date and level captured when the notice was
					// created, and marks the item as due for dunning and proposal again.
					op.DatumLtzMahn = opMahnung.DatumLtzMahnOP;
					op.Mahnen = true;
					op.MahnVorschlag = true;
					op.MahnStufe = opMahnung.MahnstufeOP;
					// Throws if the item has a later notice, which aborts the loop and rolls
					// everything back, so notices can only be removed newest-first per item.
					opMahnung.Delete();

					op.Save();
					op.LeaveEditmode();
				}
				dbConn.nonquery("Delete from GedruckteMahn where MahnungID = " + this.mahnungID);

				dbConn.Commit();
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		}

		public string MahnText
		{
			get{return this.mahnText;}
		}

		public int MahnungID
		{
			get{return this.mahnungID;}
		}
		
		public FenvitoDate DatumLtzMahn
		{
			get
			{
				// Looks across all of the customer's notices, not only this one; returns null when
				// the query yields null.
				string ltzMahn = dbConn.gettext("select max(dateMahnung) from GedruckteMahn where KundenID = " + this.KundenID);
				if(ltzMahn != null)
				{
					return new FenvitoDate(WindowsControlLibrary.DB_Connection.DBStringToDateTime(ltzMahn));
				}
				else
				{
					return null;
				}
			}
		}
		
		public int LtzMahnStufe
		{
			get
			{
				// Highest level among the customer's open items whose status is not ausgeglichen;
				// 0 when there are none.
				string ms = dbConn.gettext("select max(MAHNSTUFE) from Offene_Posten where " 
										  + " KundenID = " + this.KundenID 
										  + " and eStatus <> " + (int)BuchungModul.OPStatus.ausgeglichen);

				return ms == null ? 0 : int.Parse(ms);
			}
		}

		public Ansprechpartner Ansprechpartner
		{
			get
			{
				// Loaded once and cached; with anspID 0 or invalid, null is returned each time.
				if(this.ansp == null && DatensatzToolkit.IsValidID(this.anspID))
				{
					this.ansp = new Ansprechpartner(user, this.anspID);
				}
				return this.ansp;
			}
		}

		public Anschrift Anschrift
		{
			get
			{
				if(this.anschrift == null && DatensatzToolkit.IsValidID(this.anschriftID))
				{
					// Only the loading constructor reaches this, as the creating constructor sets
					// the address directly and leaves anschriftID at 0.
					this.anschrift = new Anschrift(this.anschriftID);
				}
				
				
				return this.anschrift;
			}
		}

		
		public int KundenID
		{
			get{return kundenID;}
		}
		public string Firmenname
		{
			get{return firmenname;}
		}
		public int MahnStufe
		{
			get{return mahnStufe;}
		}
		public int AnzahlOP
		{
			get{return anzahlOP;}
		}
		public DateTime DatumMahnung
		{
			get{return datumMahnung;}
		}
		public DateTime DatumZahlungsziel
		{
			get{return datumZahlungsziel;}
		}
		public DateTime DatumLtzBuch
		{
			get{return datumLtzBuch;}
		}
		public Decimal BetragM
		{
			get{return betragM;}
		}
		public Decimal GebuehrM
		{
			get{return gebuehrM;}
		}
		public Decimal ZinsenM
		{
			get{return zinsenM;}
		}

		public IList OPIDList
		{
			get{return opIDList;}
		}

		public IList OPMahnIDList
		{
			get{return opMahnIDList;}
		}

	}
}
