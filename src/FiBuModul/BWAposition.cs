/*
 * Represents one row of the BWAaufbau table, which holds a tree of report positions addressed by
 * five group ids, where zeros mark the unused deeper levels; it also computes the position's
 * figures from posted bookings. A position is either created under a parent by the insert
 * constructor, which picks the next free id one level below that parent and inserts the row at
 * once, or loaded by its ID. Edits go through QueryEditmode, Save, Rename, Delete or Reject, and a
 * DataRowLocker keyed on the row ID guards concurrent editing. The static BWA overloads fill
 * fpWert1 and fpWert2 of every position and rebuild the kontenauswertung table for one or two
 * period ranges; after that, WertErmitteln can sum the stored values of a subtree.
 */
using System;
using System.Collections;

using System.Data;

using FiBuModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using AuswertungModul;

namespace FiBuModul
{
	
	public class BWAposition: IDatensatz, IDatabaseRow
	{
		/// <summary>
		/// The five group ids form the row's path, and its level is the deepest nonzero id: for
		/// example, (3,2,0,0,0) is the level-two entry with id 2 under top-level group 3.
		/// </summary>
		private int gruppeID1;
		private int gruppeID2;
		private int gruppeID3;
		private int gruppeID4;
		private int gruppeID5;
		
		public readonly decimal Umsatz;
		public readonly decimal UmsatzVergleich;
		public readonly FenvitoDataTable Sachkonto;
		
		/// <summary>
		/// Connection used by every instance query. The insert constructor takes it from
		/// User.Current, while the loading constructor takes it from the user passed in.
		/// </summary>
		private DB_Connection dbConn;
		/// <summary>
		/// Set only by the loading constructor; the insert constructor leaves it null.
		/// </summary>
		private Benutzerverwaltung.User user;
		/// <summary>
		/// Created after the insert and again on every Load, always keyed on this row's
		/// BWApositionID.
		/// </summary>
		private DataRowLocker rowLocker;
		
		private bool modified;
		/// <summary>
		/// True after the insert constructor, because that row already exists in the table; Save
		/// clears it, and Reject uses it to delete the row.
		/// </summary>
		private bool isnew;
		private bool deleted;
		
		/// <summary>
		/// Primary key, either returned by the insert or passed to the loading constructor.
		/// </summary>
		private int BWApositionID;
		private string bezeichnung;

		
		
		
		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			
			set 
			{
				bezeichnung = value;
				
			}
		}
		
		/// <summary>
		/// A top-level name is returned as it is; otherwise it is prefixed with the name of the
		/// level-two row that has the same gruppeID1 and gruppeID2 (a level-two name with the name of
		/// its top-level row). Example: "Personal" under
		/// "Kosten" gives "Kosten \ Personal".
		/// </summary>
		public string VollBezeichnung
		{
			get
			{
				string VollBez = bezeichnung;
				if (GruppeID2 == 0 && GruppeID3 ==0 && GruppeID4 == 0 && GruppeID5 == 0)
					  return VollBez;
				// The conditional picks gruppeID2 = 0 for a level-two row, so the lookup hits its
				// top-level row; deeper rows get their level-two row. If no row matches, the null
				// concatenates as an empty string.
				string Group1 = dbConn.gettext("select aBezeichnung from BWAaufbau where gruppeID1 ="+GruppeID1+" and gruppeID2 = "+(GruppeID3 == 0 ? 0 : GruppeID2)+" and GruppeID3 =0 and GruppeID4 =0 and GruppeID5 =0");
				VollBez = Group1 +" "+ Separators[0] + " " +VollBez;
				// Trim removes only backslash and slash characters from the two ends, so the
				// spaces around the joining separator stay.
				VollBez = VollBez.Trim(Separators);
				return  VollBez;
			}
		}
		
		
		public int ID
		{
			get
			{
				return BWApositionID;
			}
		}

		
		public int GruppeID1
		{
			get
			{
				return gruppeID1;
			}
			
			set
			{
				gruppeID1 = value; 
			}
		}
		
		public int GruppeID2
		{
			get
			{
				return gruppeID2;
			}
			
			set
			{
				gruppeID2 = value; 
			}
		}

		
		
		public int GruppeID3
		{
			get
			{
				return gruppeID3;
			}
			
			set
			{
				gruppeID3 = value; 
			}
		}

		public int GruppeID4
		{
			get
			{
				return gruppeID4;
			}
			
			set
			{
				gruppeID4 = value; 
			}
		}
		
		public int GruppeID5
		{
			get
			{
				return gruppeID5;
			}
			
			set
			{
				gruppeID5 = value; 
			}
		}

		/// <summary>
		/// Mirrors fpWert1, which the static BWA methods fill with the sum for the first period
		/// range.
		/// </summary>
		private decimal wert1;
		public decimal Wert1
		{
			get
			{
				return wert1;
			}
			
			set
			{
				wert1 = value; 
			}
		}
		/// <summary>
		/// Mirrors fpWert2, the sum for the comparison range; the single-range BWA overload sets it
		/// to 0.
		/// </summary>
		private decimal wert2;
		public decimal Wert2
		{
			get
			{
				return wert2;
			}
			
			set
			{
				wert2 = value; 
			}
		}

		public bool IsNew
		{
			get
			{
				return isnew;
			}
			
			set
			{
				isnew = value;
			}
		}
		
		/// <summary>
		/// Index 0, the backslash, joins the path parts in VollBezeichnung, and both characters are
		/// stripped from its ends.
		/// </summary>
		public static readonly char[] Separators = new char[] {'\\', '/'};
		public bool Deleted
		{
			get
			{
				return deleted;
			}
		}

		public bool Modified
		{
			get
			{
				return modified;
			}
		}
		
		/// <summary>
		/// Besides the insert constructor, this is the only way to raise the flag; Save, Delete and
		/// Reject clear it.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}

		
		/// <summary>
		/// Creates and immediately inserts a new position below rootID, or a new top-level group
		/// when rootID is not valid. The row exists in the table before any Save, which is why
		/// Reject deletes it.
		/// </summary>
		public BWAposition(int rootID, string bez)
		{
			try
			{
			
				dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
				// One transaction covers the max lookups and the insert, so a failure in either
				// leaves no new row behind.
				dbConn.BeginTransaction();
				if (DatensatzToolkit.IsValidID(rootID))
				{
					// The parent is loaded as its own object, so its MaxGruppeID properties query
					// with the parent's ids rather than this one's.
					BWAposition aktuellePosition = new BWAposition(Benutzerverwaltung.User.Current, rootID);
					// The deepest nonzero id of the parent decides the level. For example, parent
					// (3,2,0,0,0) with existing gruppeID3 values 1 and 4 under it gives the new
					// row (3,2,5,0,0).
					if (aktuellePosition.gruppeID4 != 0) 
					{
						gruppeID1 = aktuellePosition.gruppeID1;
						gruppeID2 = aktuellePosition.gruppeID2;
						gruppeID3 = aktuellePosition.gruppeID3;
						gruppeID4 = aktuellePosition.gruppeID4;
						// A parent that already sits on level five also lands here, so the new row
						// becomes its sibling with the next free gruppeID5, since no deeper level
						// exists.
						gruppeID5 = aktuellePosition.MaxGruppeID5 + 1;
					}
					else
					{
						if (aktuellePosition.gruppeID3 != 0) 
						{
							gruppeID1 = aktuellePosition.gruppeID1;
							gruppeID2 = aktuellePosition.gruppeID2;
							gruppeID3 = aktuellePosition.gruppeID3;
							gruppeID4 = aktuellePosition.MaxGruppeID4 + 1;
							gruppeID5 = 0;
						}
						else
						{
							if (aktuellePosition.gruppeID2 != 0) 
							{
								gruppeID1 = aktuellePosition.gruppeID1;
								gruppeID2 = aktuellePosition.gruppeID2;
								gruppeID3 = aktuellePosition.MaxGruppeID3 + 1;
								gruppeID4 = 0;
								gruppeID5 = 0;
							}
							else
							{
								if (aktuellePosition.gruppeID1 != 0) 
								{
									gruppeID1 = aktuellePosition.gruppeID1;
									gruppeID2 = aktuellePosition.MaxGruppeID2 + 1;
									gruppeID3 = 0;
									gruppeID4 = 0;
									gruppeID5 = 0;
								}
								else
								{
									// A parent whose ids are all zero is treated like no parent
									// and starts a new top-level group.
									gruppeID1 = this.MaxGruppeID1 + 1;
									gruppeID2 = 0;
									gruppeID3 = 0;
									gruppeID4 = 0;
									gruppeID5 = 0;
								}
							}
						}
					}
				}
				else
				{
				
				// Without a valid parent, the new group takes the table-wide maximum of gruppeID1
				// plus one; an empty table gives 1.
				gruppeID1 = this.MaxGruppeID1 + 1;
				gruppeID2 = 0;
				gruppeID3 = 0;
				gruppeID4 = 0;
				gruppeID5 = 0;
				}
			
				// The insert returns the new primary key, which the row locker below needs. Nummer
				// starts at 0, and the value columns are not set here.
				this.BWApositionID = dbConn.InsertValues_ID("BWAaufbau", 
				                                            
				                                            new Parameter("aBezeichnung", bez),
				                                            new Parameter("GruppeID1", GruppeID1),
				                                            new Parameter("GruppeID2", GruppeID2),
				                                            new Parameter("GruppeID3", GruppeID3),
				                                            new Parameter("GruppeID4", GruppeID4),
				                                            new Parameter("GruppeID5", GruppeID5),
				                                            new Parameter("Nummer", 0)
				                                           );
				
				// The locker can only be built now, because it is keyed on the ID just returned by
				// the insert.
				rowLocker = this.CreateDataRowLocker();
				
				dbConn.Commit();
				bezeichnung = bez;
				isnew = true;
				modified = true;
			}
			catch (Exception exx)
			{
				dbConn.Rollback();
				throw exx;
			}
		}
		
		public BWAposition(Benutzerverwaltung.User user, int BWApositionID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.BWApositionID = BWApositionID;
			
			Load();
		}

		/// <summary>
		/// Writes the name, gruppeID1 to gruppeID3 and both values in one transaction; gruppeID4
		/// and gruppeID5 are not part of the update.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				
				dbConn.UpdateValues(
					"BWAaufbau",
					"BWApositionID = " + this.BWApositionID,
					
					new Parameter("aBezeichnung", Bezeichnung),
					new Parameter("GruppeID1", this.GruppeID1),
					new Parameter("GruppeID2", this.GruppeID2),
					new Parameter("GruppeID3", this.GruppeID3),
					new Parameter("fpWert1", this.Wert1),
					new Parameter("fpWert2", this.Wert2)
				
				);
				
				dbConn.Commit();
				modified = false;
				isnew = false;
			}
			catch (FenvitoDuplicateEntryException)
			{
				// A duplicate-key failure is turned into a translated message saying the position
				// number is already taken, after the transaction is rolled back.
				dbConn.Rollback();
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("BWA-Positionsnummer schon vergeben!"));
			}
		
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		}
		
		
		/// <summary>
		/// Deletes the row in one transaction and resets Sachkonto.BWA to 0 for the accounts that
		/// pointed to it, so no account keeps a dangling position.
		/// </summary>
		public void Delete()
		{
			try
			{
				IList Children;
				dbConn.BeginTransaction();
				// A level-two row takes its whole subtree with it, and a top-level row takes its
				// whole group; rows on levels three to five take neither branch and remove only
				// themselves.
				if (gruppeID2 != 0 && gruppeID3 == 0)
				{
					// The query matches the row itself as well as every row below it, because all
					// of them share gruppeID1 and gruppeID2.
					Children = dbConn.getSingleColumn("select BWApositionID from BWAaufbau where gruppeID2 = "+ gruppeID2 + " and gruppeID1 = "+gruppeID1+"");
					foreach (string ID in Children)
					{
						// Within the loop, account references are reset only in the chart of
						// accounts currently set in FiBuParameter.
						dbConn.UpdateValues("Sachkonto", "SKRNummer = "+ FiBuParameter.GetFibuParameter().SKR.ID +" and BWA=" + int.Parse(ID),
		                                                               	new Parameter("BWA", 0));						
						dbConn.nonquery("DELETE FROM BWAaufbau WHERE BWApositionID = "+int.Parse(ID));
					}
				}
				else if (gruppeID1 != 0 && gruppeID2 == 0)
				{
					Children = dbConn.getSingleColumn("select BWApositionID from BWAaufbau where  gruppeID1 = "+ gruppeID1);
					foreach (string ID in Children)
					{
						dbConn.UpdateValues("Sachkonto", "SKRNummer = "+ FiBuParameter.GetFibuParameter().SKR.ID +" and BWA=" + int.Parse(ID),
		                                                               	new Parameter("BWA", 0));						
						dbConn.nonquery("DELETE FROM BWAaufbau WHERE BWApositionID = "+int.Parse(ID));					}
				}
				
				// The row's own account references are reset in every chart of accounts, because
				// this update has no SKRNummer condition.
				dbConn.UpdateValues("Sachkonto", "BWA="+BWApositionID,
		                                                               	new Parameter("BWA", 0));
				
				// When the loop above already removed this row, the statement deletes nothing and
				// does not fail the transaction.
				dbConn.nonquery("delete from BWAaufbau where BWApositionID = " + BWApositionID);
				
				dbConn.Commit();
				deleted = true;
				modified = false;
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
			finally
			{
				// The edit lock is released whether the delete committed or was rolled back.
				LeaveEditmode();
			}
		}

		public void Reject()
		{
			// A row created by the insert constructor and never saved is removed again, since it
			// was written to the table on construction.
			if (isnew)
				Delete();
			modified = false;
		}

		private void Load()
		{
			try
			{
				// Reads the whole row by primary key and copies the name, the five ids and both
				// values into the fields. Null group ids become 0.
				using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM BWAaufbau "+
				                                                      " WHERE BWApositionID = " + this.BWApositionID))
				{
					if (! reader.Read())
					{
						throw new ApplicationException ( Fenvito.Globalization.Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", this.ID));
					}
					
					Bezeichnung = reader.GetString("aBezeichnung");
					gruppeID1 = reader.GetNullsafeInt("gruppeID1");
					gruppeID2 = reader.GetNullsafeInt("gruppeID2");
					gruppeID3 = reader.GetNullsafeInt("gruppeID3");
					gruppeID4 = reader.GetNullsafeInt("gruppeID4");
					gruppeID5 = reader.GetNullsafeInt("gruppeID5");
					wert1 = reader.GetDecimal("fpWert1");
					wert2 = reader.GetDecimal("fpWert2");
				}
				
				// A fresh locker is built on each load, replacing any earlier one.
				rowLocker = this.CreateDataRowLocker();
			}
			catch (Exception)
			{
				throw new ApplicationException (Fenvito.Globalization.Sprachtools.Translate("Fehler beim Laden der BWA-Position #{0}\" aufgetreten", this.ID));
			}
		}
		
		/// <summary>
		/// Updates only the name, in a single statement outside a transaction, and leaves the
		/// modified flag unchanged.
		/// </summary>
		public void Rename(string newlabel)
		{
			dbConn.UpdateValues
				(
					"BWAaufbau",
					"BWApositionID=" + BWApositionID,
					new Parameter("aBezeichnung", newlabel)
				);
			
			this.Bezeichnung = newlabel;
		}
		
		/// <summary>
		/// Table-wide maximum of gruppeID1; when the table is empty the query yields null and 0 is
		/// returned, so the first group gets 1. A non-null result is queried a second time for the
		/// parse.
		/// </summary>
		private int MaxGruppeID1
		{
			get
			{
				string curSql = "select max(gruppeID1) from BWAaufbau ";
				if (dbConn.gettext(curSql) == null)
				{
					return 0;
				}
				else
				{
					return int.Parse(dbConn.gettext(curSql));
				}
			}
		}
		
		/// <summary>
		/// Highest gruppeID2 within this row's top-level group. Called on the parent, it lets a new
		/// child take the next id, e.g. existing ids 1 and 3 give 4.
		/// </summary>
		private int MaxGruppeID2
		{
			get
			{
				string curSql = "select max(gruppeID2) from BWAaufbau where gruppeID1 =" + this.gruppeID1;
				if (dbConn.gettext(curSql) == null)
				{
					return 0;
				}
				else
				{
					return int.Parse(dbConn.gettext(curSql));
				}
			}
		}
		
		/// <summary>
		/// Highest gruppeID3 among rows that share this row's gruppeID1 and gruppeID2; 0 when there
		/// is none.
		/// </summary>
		private int MaxGruppeID3
		{
			get
			{
				string curSql = "select max(gruppeID3) from BWAaufbau where  gruppeID1 =" + this.gruppeID1 + " and gruppeID2 =" + this.gruppeID2;
				if (dbConn.gettext(curSql) == null)
				{
					return 0;
				}
				else
				{
					return int.Parse(dbConn.gettext(curSql));
				}
			}
		}
		
		/// <summary>
		/// Highest gruppeID4 below this row's first three ids; 0 when there is none.
		/// </summary>
		private int MaxGruppeID4
		{
			get
			{
				string curSql = "select max(gruppeID4) from BWAaufbau where  gruppeID1 =" + this.gruppeID1 + " and gruppeID2 =" + this.gruppeID2 +
				" and gruppeID3 =" + this.gruppeID3 ;
				if (dbConn.gettext(curSql) == null)
				{
					return 0;
				}
				else
				{
					return int.Parse(dbConn.gettext(curSql));
				}
			}
		}

		/// <summary>
		/// Highest gruppeID5 among rows whose first four ids equal this row's, so a level-five row
		/// finds its siblings here.
		/// </summary>
		private int MaxGruppeID5
		{
			get
			{
				string curSql = "select max(gruppeID5) from BWAaufbau where  gruppeID1 =" + this.gruppeID1 + " and gruppeID2 =" + this.gruppeID2 +
				" and gruppeID3 =" + this.gruppeID3 + " and gruppeID4 =" + this.gruppeID4;
				
				if (dbConn.gettext(curSql) == null)
				{
					return 0;
				}
				else
				{
					return int.Parse(dbConn.gettext(curSql));
				}
			}
		}

		
		/// <summary>
		/// Returns true once the row lock is granted, and reloads the row so that editing starts
		/// from the values stored now. Returns false when the locker refuses without an exception.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (rowLocker.QueryEditmode())
				{
					Load();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (EditmodeFailedException ex)
			{
				// A lock held by another user becomes a translated message that names that user.
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Position kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}
		
		public void LeaveEditmode()
		{
			// The null check covers an object whose locker was never created, for example when
			// Load failed.
			if (rowLocker != null)
			{
				rowLocker.LeaveEditmode();
			}
		}
		
		
		private DataRowLocker CreateDataRowLocker()
		{
			// The lock is taken for User.Current, not for the user held in the user field.
			return new DataRowLocker(Benutzerverwaltung.User.Current, "BWAaufbau", "BWApositionID", this.ID);
		}
		
		/// <summary>
		/// An empty result, such as a sum over no rows, yields 0 instead of a parse error.
		/// </summary>
		private decimal SummeLaden(string sql)
		{
			string summe = dbConn.gettext(sql);
			return summe == null ? 0 : decimal.Parse(summe);
		}
		
		/// <summary>
		/// Sums credit minus debit turnover over bookings in periods vonID to bisID inclusive, for
		/// accounts of the current chart that are mapped to this position. Because of the s.BWA
		/// filter, the grouping yields at most one row, and no rows yields 0.
		/// </summary>
		private decimal UmsatzLaden(int vonID, int bisID)
		{
			string curSql;
			curSql= "select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)  "+
					  "from Buchungsvorgang bv  "+
					  "left join buchung b on b.buchungID = bv.buchungID " +
					  "left join "+Benutzerverwaltung.User.Current.table+" us on b.BearbeiterID = us.UserID  " +
					  "left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID  " +
					  "left join Sachkonto s on bv.Konto= s.Nummer  " +
					  "where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
					  " and bp.PeriodeID>=" + vonID +
					  " and bp.PeriodeID<=" + bisID;
			
			curSql = curSql + " and s.BWA = " + ID + " group by s.BWA";
			
			if (dbConn.gettext(curSql) == null)
			{
				return 0;
			}
			else
			{
				return decimal.Parse(dbConn.gettext(curSql));
			}
		}
		
		/// <summary>
		/// Returns one row per account mapped to this position, with its number, name and
		/// credit-minus-debit sum over the period range as umsatz1.
		/// </summary>
		private FenvitoDataTable SachkontoUmsatzLaden(int vonID, int bisID)
		{
			string curSql;
			FenvitoDataTable dtSachkonto;
			curSql = "select s.Nummer, s.bwa, s.aBezeichnung, " +
				     "sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz1 "+
					 "from Buchungsvorgang bv  "+
					 "left join buchung b on b.buchungID = bv.buchungID " +
					 "left join "+ Benutzerverwaltung.User.Current.table +" us on b.BearbeiterID = us.UserID  " +
					 "left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID  " +
					 "left join Sachkonto s on bv.Konto= s.Nummer  " +
					 "where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
					 " and bp.PeriodeID>=" + vonID +
					 " and bp.PeriodeID<=" + bisID;
			
			curSql = curSql + " and s.BWA = " + this.ID + " group by s.Nummer";
			
			dtSachkonto = new FenvitoDataTable(dbConn,curSql);
			
			return dtSachkonto;
		}
		
		/// <summary>
		/// Lists every account mapped to this position that has bookings in either range, then
		/// fills umsatz1 with the first-range sum and umsatz2 with the comparison-range sum. For
		/// example, 100 in range one and 40 in range two first show 140 in both columns, then 100
		/// and 40.
		/// </summary>
		private FenvitoDataTable SachkontoUmsatzLaden(int vonID, int bisID,int vvonID, int vbisID)
		{
			string sumSql = "select  sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)  "+
			"from Buchungsvorgang bv  "+
			"left join buchung b on b.buchungID = bv.buchungID " +
			"left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID  " +
			"left join Sachkonto s on bv.Konto= s.Nummer ";

			// AND binds tighter than OR, so the bracket selects periods inside either of the two
			// ranges.
			string curSql = "select s.Nummer, s.bwa, s.aBezeichnung, " +
				     "sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz1, "+
				     "sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz2  "+
			         "from Buchungsvorgang bv  "+
					 "left join buchung b on b.buchungID = bv.buchungID " +
					 "left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID  " +
					 "left join Sachkonto s on bv.Konto= s.Nummer  " +
					 "where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
					 " and (bp.PeriodeID>=" + vonID +
					 " and bp.PeriodeID<=" + bisID +
					 " or bp.PeriodeID>=" + vvonID +
					 " and bp.PeriodeID<=" + vbisID + ")";
			
			curSql = curSql + " and s.BWA = " + ID + " group by s.Nummer";
			FenvitoDataTable dtSachkonto = new FenvitoDataTable(dbConn,curSql);
			dtSachkonto.First();
			
			while (!dtSachkonto.EOF)
			{
				// sumSql ends without a WHERE clause, so each per-account condition is appended
				// here.
				curSql = sumSql +
				" where s.Nummer = " + dtSachkonto.GetInt32("Nummer") +
				" and s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID+
				" and bp.PeriodeID>=" + vonID +
				" and bp.PeriodeID<=" + bisID;
				// An account with no bookings in the range gets 0, because the sum there comes
				// back null.
				dtSachkonto["umsatz1"] = dbConn.gettext(curSql) != null ? decimal.Parse(dbConn.gettext(curSql)) : 0;
				
				curSql= sumSql +
				" where s.Nummer = " + dtSachkonto.GetInt32("Nummer") +
				" and s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID+
				" and bp.PeriodeID>=" + vvonID +
				" and bp.PeriodeID<=" + vbisID;
				dtSachkonto["umsatz2"] = dbConn.gettext(curSql) != null ? decimal.Parse(dbConn.gettext(curSql)) : 0;
				
				dtSachkonto.Next();
			}
			
			return dtSachkonto;
		
		}
		
		
		/// <summary>
		/// Sums the stored fpWert1 of this row and every row below it by matching the nonzero id
		/// prefix; a level-five row returns its own loaded value. The stored values come from the
		/// static BWA methods or Save, so BWA must run first for current figures.
		/// </summary>
		public decimal WertErmitteln()
		{
			if (GruppeID2 == 0)
			{
				return SummeLaden("select sum(fpWert1) from bwaaufbau where GruppeID1 =" + this.GruppeID1);
			}
			else if (GruppeID3 == 0)
			{
				return SummeLaden("select sum(fpWert1) from bwaaufbau where GruppeID1 =" + this.GruppeID1 + " and  GruppeID2 =" +this.GruppeID2);
			}
			else if (GruppeID4 == 0)
			{
				return SummeLaden("select sum(fpWert1) from bwaaufbau where GruppeID1 =" + this.GruppeID1 + " and  GruppeID2 =" +this.GruppeID2 +" and  GruppeID3 =" +this.GruppeID3);
			}
			else if (GruppeID5 == 0)
			{
				return SummeLaden("select sum(fpWert1) from bwaaufbau where GruppeID1 =" + this.GruppeID1 + " and  GruppeID2 =" +this.GruppeID2 +" and  GruppeID3 =" +this.GruppeID3 +
				                                    " and  GruppeID4 =" +this.GruppeID4);
			}
			else 
				return wert1;
		}
		
		
		/// <summary>
		/// Returns a list with all BWA's
		/// </summary>
		public static FenvitoDataTable BWA()
		{
			// Ordering by the five ids puts each parent before its children, because the ids
			// handed out by the insert constructor start at 1 while a parent carries 0 on the
			// deeper levels.
			FenvitoDataTable ret = new FenvitoDataTable(
				Benutzerverwaltung.User.Current.Datenbankverbindung,
				"BWAaufbau",
				"SELECT * FROM BWAaufbau " +
				" ORDER BY " +
				" gruppeID1, gruppeID2, gruppeID3, gruppeID4, gruppeID5",
				null,
				"BWApositionID"
			) ;
			
			return ret;
		}
		
		// <summary>
		// berechnet die UErgebnisdaten der BWA
		// </summary>
		public static void BWA(int vonID, int bisID,int vvonID, int vbisID,AuswertungsBereich bereich,  Kostenstelle kst, bool jahresauswertung)
		{
			// Computes both period ranges in one transaction on the connection of User.Current:
			// first fpwert1 and fpwert2 of every position, then the per-account rows of
			// kontenauswertung.
			try
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				
				string curSql;
				string curSql1;
				string curSql2;
				
				// A correlated update gives every position the credit-minus-debit sum of its
				// mapped accounts over the first range. Positions with no matching bookings get
				// null, not 0.
				curSql = 
				"UPDATE bwaaufbau \r\n"+
				"				set fpwert1=\r\n"+
				"				(select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)\r\n"+
				"				from Buchungsvorgang bv \r\n"+
				"				left join buchung b on b.buchungID = bv.buchungID \r\n"+
				"				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID  \r\n"+
				"				left join Sachkonto s on bv.Konto= s.Nummer  \r\n"+
				"				where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID+
				" and bp.PeriodeID>=" + vonID +
					" and bp.PeriodeID<=" + bisID;
				// Journal keeps only bookings with eStapelKennzeichen 1 and Stapel only those with
				// 0; any other area adds no condition.
				if (bereich == AuswertungsBereich.Journal)
					curSql += " and b.eStapelKennzeichen = 1";
				else if (bereich == AuswertungsBereich.Stapel)
					curSql += " and b.eStapelKennzeichen = 0";
				else curSql += "";
				// A cost centre restricts the sum to booking lines of that KostenstelleID.
				if (kst != null)
					curSql = curSql + " and bv.KostenstelleID = "+kst.ID; 
				// Unless a full-year evaluation is requested, bookings from the year-end transfer
				// are left out.
				if (! jahresauswertung)
					curSql += " and b.eHerkunft <>" + (int) BuchungsHerkunft.Jahreswechsel;
				// bwapositionid correlates the subquery with the bwaaufbau row being updated.
				curSql +=
				" and s.BWA = bwapositionid group by s.BWA)";
				// Same statement for fpwert2 over the comparison range vvonID to vbisID, with
				// identical filters.
				curSql1 = 
				"UPDATE bwaaufbau \r\n"+
				"				set fpwert2=\r\n"+
				"				(select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)\r\n"+
				"				from Buchungsvorgang bv \r\n"+
				"				left join buchung b on b.buchungID = bv.buchungID \r\n"+
				"				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID  \r\n"+
				"				left join Sachkonto s on bv.Konto= s.Nummer  \r\n"+
				"				where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID+
				" and bp.PeriodeID>=" + vvonID +
					" and bp.PeriodeID<=" + vbisID;
				if (bereich == AuswertungsBereich.Journal)
					curSql1 += " and b.eStapelKennzeichen = 1";
				else if (bereich == AuswertungsBereich.Stapel)
					curSql1 += " and b.eStapelKennzeichen = 0";
				else curSql1 += "";
				if (kst != null)
					curSql1 = curSql1 + " and bv.KostenstelleID = "+kst.ID;
				if (! jahresauswertung)
					curSql1 += " and b.eHerkunft <>" + (int) BuchungsHerkunft.Jahreswechsel;
				curSql1 +=
				" and s.BWA = bwapositionid group by s.BWA)";
				
				
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(curSql);
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(curSql1);
				
				// kontenauswertung is emptied completely, so it always holds only the result of
				// the latest run.
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE from kontenauswertung");
				
				// Inserts one row per account that is mapped to a position and has bookings in
				// either range; the amounts are filled by the two updates that follow.
				curSql2 = 
				"INSERT INTO kontenauswertung (PositionID, Nummer ,aBezeichnung) \r\n"+
				"				select s.bwa, s.Nummer, s.aBezeichnung\r\n"+
				"				from Buchungsvorgang bv \r\n"+
				"				left join buchung b on b.buchungID = bv.buchungID\r\n"+
				"				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID \r\n"+
				"				left join Sachkonto s on bv.Konto= s.Nummer \r\n"+
				"				where s.SKRNummer= "+ FiBuParameter.GetFibuParameter().SKR.ID+
				" and (bp.PeriodeID>=" + vonID +
					" and bp.PeriodeID<=" + bisID+
					" or bp.PeriodeID>=" + vvonID +
					" and bp.PeriodeID<=" + vbisID +")";
				if (bereich == AuswertungsBereich.Journal)
					curSql2 += " and b.eStapelKennzeichen = 1";
				else if (bereich == AuswertungsBereich.Stapel)
					curSql2 += " and b.eStapelKennzeichen = 0";
				else curSql2 += "";
				if (kst != null)
					curSql2 = curSql2 + " and bv.KostenstelleID = "+kst.ID;
				if (! jahresauswertung)
					curSql2 += " and b.eHerkunft <>" + (int) BuchungsHerkunft.Jahreswechsel;
				curSql2 +=
				" and s.bwa >0 group by s.Nummer";
				
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(curSql2);
				
				// Each kontenauswertung row gets the first-range sum for its own account and
				// position, matched through k.positionid and k.nummer.
				curSql = 
				"UPDATE kontenauswertung k\r\n"+
				"				set fpwert1=\r\n"+
				"				(select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)\r\n"+
				"				from Buchungsvorgang bv \r\n"+
				"				left join buchung b on b.buchungID = bv.buchungID\r\n"+
				"				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID \r\n"+
				"				left join Sachkonto s on bv.Konto= s.Nummer \r\n"+
				"				where s.SKRNummer= "+ FiBuParameter.GetFibuParameter().SKR.ID+
				" and bp.PeriodeID>=" + vonID +
					" and bp.PeriodeID<=" + bisID;
				if (bereich == AuswertungsBereich.Journal)
					curSql += " and b.eStapelKennzeichen = 1";
				else if (bereich == AuswertungsBereich.Stapel)
					curSql += " and b.eStapelKennzeichen = 0";
				else curSql += "";
				if (kst != null)
					curSql = curSql + " and bv.KostenstelleID = "+kst.ID;
				if (! jahresauswertung)
					curSql += " and b.eHerkunft <>" + (int) BuchungsHerkunft.Jahreswechsel;
				curSql +=
				" and s.bwa = k.positionid and s.Nummer = k.nummer and s.bwa >0 group by s.Nummer)";
				curSql1 = 
				"UPDATE kontenauswertung k\r\n"+
				"				set fpwert2 = \r\n"+
				"				(select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)\r\n"+
				"				from Buchungsvorgang bv \r\n"+
				"				left join buchung b on b.buchungID = bv.buchungID\r\n"+
				"				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID \r\n"+
				"				left join Sachkonto s on bv.Konto= s.Nummer \r\n"+
				"				where s.SKRNummer= "+ FiBuParameter.GetFibuParameter().SKR.ID+
				" and bp.PeriodeID>=" + vvonID +
					" and bp.PeriodeID<=" + vbisID;
				if (bereich == AuswertungsBereich.Journal)
					curSql1 += " and b.eStapelKennzeichen = 1";
				else if (bereich == AuswertungsBereich.Stapel)
					curSql1 += " and b.eStapelKennzeichen = 0";
				else curSql1 += "";
				if (kst != null)
					curSql1 = curSql1 + " and bv.KostenstelleID = "+kst.ID;
				if (! jahresauswertung)
					curSql1 += " and b.eHerkunft <>" + (int) BuchungsHerkunft.Jahreswechsel;
				curSql1 +=
				" and s.bwa = k.positionid and s.Nummer = k.nummer and s.bwa >0 group by s.Nummer)";
				
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(curSql);
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(curSql1);
				
				// Nothing is committed until all the statements have run; any failure rolls back
				// the whole run, including the deletion of kontenauswertung.
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				
			}
			catch (Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback(); 
				throw ex;
			}
		}

		// <summary>
		// berechnet die UErgebnisdaten der BWA
		// </summary>
		public static void BWA(int vonID, int bisID,AuswertungsBereich bereich,  Kostenstelle kst, bool jahresauswertung)
		{
			// The single-range variant sets fpwert1 from the range and fpwert2 to 0 for every
			// position, then rebuilds kontenauswertung in the same transaction.
			try
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				
				string curSql;
				string curSql2;
				
				curSql = 
				"UPDATE bwaaufbau \r\n"+
				"				set fpwert1=\r\n"+
				"				(select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)\r\n"+
				"				from Buchungsvorgang bv \r\n"+
				"				left join buchung b on b.buchungID = bv.buchungID \r\n"+
				"				left join "+Benutzerverwaltung.User.Current.table+" us on b.BearbeiterID = us.UserID  \r\n"+
				"				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID  \r\n"+
				"				left join Sachkonto s on bv.Konto= s.Nummer  \r\n"+
				"				where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID+
				" and bp.PeriodeID>=" + vonID +
					" and bp.PeriodeID<=" + bisID;
				if (bereich == AuswertungsBereich.Journal)
					curSql += " and b.eStapelKennzeichen = 1";
				else if (bereich == AuswertungsBereich.Stapel)
					curSql += " and b.eStapelKennzeichen = 0";
				else curSql += "";
				if (kst != null)
					curSql = curSql + " and bv.KostenstelleID = "+kst.ID;
				if (! jahresauswertung)
					curSql += " and b.eHerkunft <>" + (int) BuchungsHerkunft.Jahreswechsel;
				// The same UPDATE resets fpwert2, so values left over from an earlier two-range
				// run do not remain.
				curSql +=
				" and s.BWA = bwapositionid group by s.BWA), fpwert2 = 0";
				
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(curSql);
				
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE from kontenauswertung");
				
				// Because only one range is needed, the account rows get their fpwert1 sum
				// directly from the insert, without a second update pass.
				curSql2 = 
				"INSERT INTO kontenauswertung (PositionID, Nummer ,aBezeichnung, fpwert1) \r\n"+
				"				select s.bwa, s.Nummer, s.aBezeichnung,  sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)\r\n"+
				"				from Buchungsvorgang bv \r\n"+
				"				left join buchung b on b.buchungID = bv.buchungID\r\n"+
				"				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID \r\n"+
				"				left join Sachkonto s on bv.Konto= s.Nummer \r\n"+
				"				where s.SKRNummer= "+ FiBuParameter.GetFibuParameter().SKR.ID+
				" and bp.PeriodeID>=" + vonID +
					" and bp.PeriodeID<=" + bisID;
				if (bereich == AuswertungsBereich.Journal)
					curSql2 += " and b.eStapelKennzeichen = 1";
				else if (bereich == AuswertungsBereich.Stapel)
					curSql2 += " and b.eStapelKennzeichen = 0";
				else curSql2 += "";
				if (kst != null)
					curSql2 = curSql2 + " and bv.KostenstelleID = "+kst.ID;
				if (! jahresauswertung)
					curSql2 += " and b.eHerkunft <>" + (int) BuchungsHerkunft.Jahreswechsel;
				curSql2 +=
				" and s.bwa >0 group by s.Nummer";
				
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(curSql2);
				
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				
			}
			catch (Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback(); 
				throw ex;
			}
		}
		
		/// <summary>
		/// Erstellt einen Pfadstring für angegebenen BWA-Wert.
		/// </summary>
		public static string FullPath(Benutzerverwaltung.User user, int pk)
		{
			// Bestimmung des vollen Pfades
			
			if (!DatensatzToolkit.IsValidID(pk))
				return "";
			
			// Loading the position reads its row and builds a locker for it before the path is
			// returned; an invalid id gives an empty string instead.
			return new BWAposition(user, pk).VollBezeichnung;
		}
	}
}
