/*
 * Represents one node of a three-level balance-sheet structure stored in the Bilanzaufbau table,
 * one tree per side, and fills the nodes with period totals from the bookings. Instances are
 * created by inserting a new row or by loading an existing one, and all database access goes
 * through the user's DB_Connection. Editing is guarded by a DataRowLocker: QueryEditmode must
 * succeed before changes, and LeaveEditmode releases the lock. The reporting constructors and the
 * static BilanzLaden methods sum Haben minus Soll per Sachkonto over period ID ranges and write
 * the results into fpWert1/fpWert2 and Kontenauswertung. BilanzLaden also fills the shared static
 * totals Jahresergebnis and Bilanzsumme.
 */
using System;
using System.Collections;
using System.Data;

using Fenvito.Globalization;

using Benutzerverwaltung;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace FiBuModul
{
	/// <summary>
	/// Zusammenfassungsbeschreibung für BilanzPosition.
	/// </summary>
	public class Bilanzposition : WindowsControlLibrary.IDatensatz, WindowsControlLibrary.IDatabaseRow
	{
		/// <summary>
		/// VollBezeichnung joins the levels with Separators[0], the backslash, and trims both
		/// characters from the ends of the assembled path.
		/// </summary>
		public static readonly char[] Separators = new char[] { '\\', '/' };
		/// <summary>
		/// These totals are static, so all instances and callers share them; each BilanzLaden
		/// overload resets both to zero and then accumulates them, and callers read them after the
		/// call returns.
		/// </summary>
		public static decimal Jahresergebnis;
		public static decimal Bilanzsumme;
		
		/// <summary>
		/// Every constructor sets this from the user, and every read and write of this class goes
		/// through it.
		/// </summary>
		public readonly DB_Connection dbConn;
		private User user;
		/// <summary>
		/// Stays null until Load or the insert constructor creates it, which is why LeaveEditmode
		/// checks for null.
		/// </summary>
		private DataRowLocker rowLocker;

		/// <summary>
		/// Set on creation or by SetModified, and cleared by Save, Delete and Reject.
		/// </summary>
		private bool modified;
		private bool isnew;
		private bool deleted;
			
		//Daten des Bilanzstrukturbaumes
		private string bezeichnung;
		private BilanzSeite seite;
		private int bilanzpositionID;
		/// <summary>
		/// The group IDs place the node in the tree of its side. A top node has gruppeID2 and
		/// gruppeID3 equal to 0, a second-level node has only gruppeID3 equal to 0, and a leaf has
		/// all three set. gruppeID4 and gruppeID5 are neither loaded nor saved here.
		/// </summary>
		private int gruppeID1;
		private int gruppeID2;
		private int gruppeID3;
		private int gruppeID4;
		private int gruppeID5;
		/// <summary>
		/// Copies of fpWert1/fpWert2 as read by Load; they do not change when the reporting code
		/// updates the row later.
		/// </summary>
		private decimal wert1;
		private decimal wert2;
		/// <summary>
		/// Only the reporting constructors set these; on other instances they stay 0 and null.
		/// </summary>
		public readonly decimal Umsatz;
		public readonly decimal UmsatzVergleich;
		public readonly FenvitoDataTable Sachkonto;

		//getter setter für die eigenschaften:
		public string Bezeichnung			{ get{ return bezeichnung; } set{ bezeichnung = value; } }
		public BilanzSeite Seite		{ get{ return seite; } set{ seite = value; } }
		public int ID			{ get { return bilanzpositionID; } set { bilanzpositionID = value; } }
		public User User					{ get { return user; } }
		public int GruppeID1				{ get { return gruppeID1; } set { gruppeID1 = value; } }
		public int GruppeID2				{ get { return gruppeID2; } set { gruppeID2 = value; } }
		public int GruppeID3				{ get { return gruppeID3; } set { gruppeID3 = value; } }
		public int GruppeID4				{ get { return gruppeID4; } set { gruppeID4 = value; } }
		public int GruppeID5				{ get { return gruppeID5; } set { gruppeID5 = value; } }
		public decimal Wert1				{ get { return wert1; } set { wert1 = value; } }
		public decimal Wert2				{ get { return wert2; } set { wert2 = value; } }

		public bool IsNew { get { return isnew; } set { isnew = value; } }
		public bool Deleted { get { return deleted; } }
		public bool Modified { get { return modified; } }
		public void SetModified() { modified = true; }		
				
		//Konstruktor beim neu anlegen einer position
		public Bilanzposition(int rootID, string bez, BilanzSeite seite)
		{
			//die Verbindung zur DB holen:
			try
			{
				// The insert and the lock creation share one transaction, and the catch rolls back
				// and rethrows, so a failed creation leaves no inserted row behind.
				dbConn = User.Current.Datenbankverbindung;
				dbConn.BeginTransaction();
				// Must be set before MaxGruppeID1 runs, because that query filters by this side.
				this.seite = seite;
				if (DatensatzToolkit.IsValidID(rootID))
				{
					// The parent is loaded only to read its group IDs. MaxGruppeID2/3 are called
					// on it, so they use the parent's side and groups, not this instance's.
					Bilanzposition root = new Bilanzposition(User.Current, rootID);
					// A parent with gruppeID2 set gets a new leaf: for parent (1,2,0), when the
					// largest existing gruppeID3 is 4, the new node is (1,2,5). A leaf parent
					// (1,2,3) takes the same branch and yields a sibling (1,2,5).
					if (root.gruppeID2 != 0)
					{
						this.gruppeID1 = root.gruppeID1;
						this.gruppeID2 = root.gruppeID2;
						this.gruppeID3 = root.MaxGruppeID3 + 1;					
					}
					else if(root.gruppeID1 != 0)
					{
						// A top-level parent gets a new second-level child: for parent (3,0,0),
						// when the largest gruppeID2 is 2, the new node is (3,3,0).
						this.gruppeID1 = root.gruppeID1;
						this.gruppeID2 = root.MaxGruppeID2 + 1;
						this.gruppeID3 = 0;											
					}
					else
					{
						// A parent with gruppeID1 equal to 0 is treated like no parent at all and
						// yields a new top node.
						this.gruppeID1 = MaxGruppeID1 + 1;
						this.gruppeID2 = 0;
						this.gruppeID3 = 0;						
					}
				}
				else
				{
					// Without a valid parent the node becomes a new top node after the largest
					// gruppeID1 of this side, for example (1,0,0) on an empty side.
					this.gruppeID1 = MaxGruppeID1 + 1;
					this.gruppeID2 = 0;
					this.gruppeID3 = 0;		
				}
				// InsertValues_ID returns the generated key, which the lock below needs. Nummer is
				// always inserted as 0.
				bilanzpositionID = dbConn.InsertValues_ID("Bilanzaufbau",
					new Parameter("aBezeichnung", bez),
					new Parameter("GruppeID1", GruppeID1),
					new Parameter("GruppeID2", GruppeID2),
					new Parameter("GruppeID3", GruppeID3),
					new Parameter("Nummer", 0),
					new Parameter("eSeite", (int)seite));
				this.seite = seite;
				// Created only after the insert, because the lock is keyed on the new ID.
				this.rowLocker = CreateDataRowLocker();
				dbConn.Commit();
				bezeichnung = bez;
				// isnew makes Reject delete the row again, since the row already exists in the
				// table.
				isnew = true;
				modified = true;
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}

		//Konstruktor zum Laden
		public Bilanzposition(User user, int bilanzpositionID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.bilanzpositionID = bilanzpositionID;
			// Load throws ApplicationException when the ID has no row, so a constructed instance
			// always holds database values.
			this.Load();
		}

		//Konsturktor für den Bilanzeriefer mit Umsatz -2
		public Bilanzposition(User user, int bilanzpositionID, int vonID, int bisID, int vvonID, int vbisID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.bilanzpositionID = bilanzpositionID;
			this.Load();
			// Both range totals are written to fpWert1/fpWert2 right away and outside a
			// transaction, so WertErmitteln on parent nodes can sum them.
			Umsatz = UmsatzLaden(vonID, bisID);
			UmsatzVergleich = UmsatzLaden(vvonID, vbisID);
			dbConn.UpdateValues("Bilanzaufbau", "bilanzpositionID = " + bilanzpositionID, new Parameter("fpWert1", Umsatz), new Parameter("fpWert2", UmsatzVergleich));
			// Building the table moves its cursor to the end, so First rewinds it for the caller.
			Sachkonto = SachkontoUmsatzLaden(vonID, bisID, vvonID, vbisID);
			Sachkonto.First();
		}
		
		//Konsturktor für den Bilanzeriefer mit Umsatz -1
		public Bilanzposition(User user, int bilanzpositionID, int vonID, int bisID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.bilanzpositionID = bilanzpositionID;
		
			this.Load();
			Umsatz = UmsatzLaden(vonID, bisID);
			// The single-range variant writes 0 into fpWert2, so the comparison value does not
			// keep an older result.
			dbConn.UpdateValues("Bilanzaufbau", "bilanzpositionID = " + bilanzpositionID, new Parameter("fpWert1", Umsatz), new Parameter("fpWert2", 0));
			Sachkonto = SachkontoUmsatzLaden(vonID, bisID);
			Sachkonto.First();
		}
		
		//Speichern
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();

				// Writes only the name, the three group IDs and the side. Values and Nummer are
				// left unchanged.
				dbConn.UpdateValues("Bilanzaufbau", "bilanzpositionID = " + this.bilanzpositionID,
					new Parameter("aBezeichnung", this.Bezeichnung),
					new Parameter("GruppeID1", this.GruppeID1),
					new Parameter("GruppeID2", this.GruppeID2),				
					new Parameter("GruppeID3", this.GruppeID3),
					new Parameter("eSeite", (int)this.Seite));
				dbConn.Commit();
				// The flags are cleared only after the commit, so a failed save leaves the object
				// marked as changed.
				modified = false;
				isnew = false;
			}
			catch (FenvitoDuplicateEntryException)
			{
				dbConn.Rollback();
				// A duplicate-key error from the database is rolled back and reported as a
				// translated message; other errors are rethrown unchanged.
				throw new ApplicationException(Sprachtools.Translate("Bilanzpositionnummer schon vergeben!"));
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}

		//Löschen		
		public void Delete()
		{
			try
			{
				dbConn.BeginTransaction();
				// A second-level node deletes its whole branch: every row on this side with the
				// same gruppeID1 and gruppeID2, itself included.
				if (gruppeID2 != 0 && gruppeID3 == 0)
				{
					// The IDs come back as strings and are parsed for each statement. The loop
					// variable hides the field of the same name inside this loop only.
					IList list = dbConn.getSingleColumn("select bilanzpositionID from Bilanzaufbau where eSeite = " + (int)seite + " and gruppeID2 = " + gruppeID2 + " and gruppeID1 = "+ gruppeID1);
					foreach (string bilanzpositionID in list)
					{
						// Before a row is removed, each Sachkonto of the current SKR that points
						// at it is reset to 0: the bilanz1 column on the Aktiva side, bilanz2
						// otherwise.
						if ((int)seite == (int)BilanzSeite.Aktiva)
						{
							dbConn.UpdateValues("Sachkonto",
								"SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID + " and bilanz1=" + int.Parse(bilanzpositionID),
								new Parameter("bilanz1", 0));
						}
						else
						{
							dbConn.UpdateValues("Sachkonto",
								"SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID + " and bilanz2=" + int.Parse(bilanzpositionID),
								new Parameter("bilanz2", 0));
						}
						dbConn.nonquery("DELETE FROM Bilanzaufbau WHERE bilanzpositionID = " + int.Parse(bilanzpositionID));
					}
				}
				else if (gruppeID1 != 0 && gruppeID2 == 0)
				{
					// A top node deletes every row on this side with its gruppeID1, which covers
					// all its second-level nodes and leaves.
					IList list = dbConn.getSingleColumn("select bilanzpositionID from Bilanzaufbau where  eSeite = " + (int)seite + " and gruppeID1 = " + gruppeID1);
					foreach (string bilanzpositionID in list)
					{
						if ((int)seite == (int)BilanzSeite.Aktiva)
						{
							dbConn.UpdateValues("Sachkonto",
								"SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID + " and bilanz1=" + int.Parse(bilanzpositionID),
								new Parameter("bilanz1", 0));
						}
						else
						{
							dbConn.UpdateValues("Sachkonto",
								"SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID + " and bilanz2=" + int.Parse(bilanzpositionID),
								new Parameter("bilanz2", 0));
						}
						dbConn.nonquery("DELETE FROM Bilanzaufbau WHERE bilanzpositionID = " + int.Parse(bilanzpositionID));
					}
				}
				// Applies to this node's own ID. After either branch above its row is already
				// gone; for a leaf this is the only deletion. This reset has no SKRNummer
				// condition.
				if ((int)seite == (int)BilanzSeite.Aktiva)
				{
					dbConn.UpdateValues("Sachkonto", "bilanz1=" + bilanzpositionID,
						new Parameter("bilanz1", 0));
				}
				else
				{
					dbConn.UpdateValues("Sachkonto", "bilanz2=" + bilanzpositionID,
						new Parameter("bilanz2", 0));
				}
				dbConn.nonquery("delete from Bilanzaufbau where bilanzpositionID = " + bilanzpositionID);
				dbConn.Commit();
				deleted = true;
				modified = false;
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
			finally
			{
				// The lock is released whether the delete succeeded or threw.
				LeaveEditmode();
			}
		}

		//Rückgängig
		public void Reject()
		{
			// A new position already exists as a row, so discarding it means deleting it; an
			// existing one only loses its modified flag, and its fields are not reloaded.
			if (isnew)
			{
				Delete();
			}
			modified = false;
		}

		//Laden und Speichern - Allgemein

		//Load
		private void Load()
		{
			try
			{
				using (IDataReaderEx r = dbConn.getResultReaderEx("SELECT * FROM Bilanzaufbau " +
					" WHERE bilanzpositionID = " + this.bilanzpositionID))
				{
					// The not-found message never reaches the caller, because the catch below
					// replaces every error with the general loading message.
					if (!r.Read())
					{
						throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", ID));
					}
					else
					{
						Bezeichnung = r.GetString("aBezeichnung");
						Seite = (BilanzSeite)r.GetInt32("eSeite");
						gruppeID1 = r.GetNullsafeInt("gruppeID1");
						gruppeID2 = r.GetNullsafeInt("gruppeID2");
						gruppeID3 = r.GetNullsafeInt("gruppeID3");
						wert1 = r.GetDecimal("fpWert1");
						wert2 = r.GetDecimal("fpWert2");
					}
				}
				this.rowLocker = CreateDataRowLocker();//Sperre zum Bearbeiten anlegen (noch nicht im Bearbeitungsmodus)
			}
			catch (Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Bilanzpositions #{0}\" aufgetreten", ID));
			}
		}
				
		//Umbenennen		
		public void Rename(string newlabel)
		{
			// Writes immediately, without a transaction or a lock check, and then updates the
			// in-memory name.
			dbConn.UpdateValues("Bilanzaufbau", "bilanzpositionID=" + bilanzpositionID,
				new Parameter("aBezeichnung", newlabel));
			this.Bezeichnung = newlabel;
		}

		//eigenschaften
		//letzte gruppennummer1 ermitteln
		private int MaxGruppeID1
		{
			get
			{
				// MAX returns no value when the side has no rows, so the result is 0 and the first
				// new top node gets 1. The query runs twice when a value exists.
				string sql = "select max(gruppeID1) from Bilanzaufbau where eSeite = " + (int)seite;
				if (dbConn.gettext(sql) == null)
				{return 0;}
				else
				{return int.Parse(dbConn.gettext(sql));}
			}
		}
		//letzte gruppennummer2 ermitteln
		private int MaxGruppeID2
		{
			get
			{
				// Limited to the children of this node's gruppeID1 on its side.
				string sql = "select max(gruppeID2) from Bilanzaufbau where eSeite = " + (int)seite + 
					" and gruppeID1 =" + this.gruppeID1;
				if (dbConn.gettext(sql) == null)
				{return 0;}
				else
				{return int.Parse(dbConn.gettext(sql));}
			}
		}
		//letzte gruppennummer3 ermitteln
		private int MaxGruppeID3
		{
			get
			{
				// Limited to the leaves under this node's gruppeID1/gruppeID2 pair.
				string sql = "select max(gruppeID3) from Bilanzaufbau where eSeite = " + (int)seite + 
					" and gruppeID1 =" + this.gruppeID1 + " and gruppeID2 =" + this.gruppeID2;
				if (dbConn.gettext(sql) == null)
				{return 0;}
				else
				{return int.Parse(dbConn.gettext(sql));}
			}
		}

		//sperre query/leave
		public bool QueryEditmode()
		{
			try
			{
				// Once the lock is granted the row is reloaded, so edits start from the current
				// database state. Returns false when the locker refuses without throwing.
				if (rowLocker.QueryEditmode())
				{
					this.Load();
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException ex)
			{
				// A lock held by someone else is reported with that user's full name.
				throw new ApplicationException(Sprachtools.Translate("Die Position kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}
		public void LeaveEditmode()
		{
			if (rowLocker != null)
			{
				rowLocker.LeaveEditmode();
			}
		}
		//umsatz laden
		private decimal UmsatzLaden(int vonID, int bisID)
		{
			// Sums Haben minus Soll over bookings whose period ID lies from vonID to bisID
			// inclusive, for accounts of the current SKR. For example, Haben 100 and Soll 30 give
			// 70.
			string sql = "select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) " 
				+" from Buchungsvorgang bv " 
				+" left join buchung b on b.buchungID = bv.buchungID"
				+" left join " + Benutzerverwaltung.User.Current.table + " us on b.BearbeiterID = us.UserID " 
				+" left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " 
				+" left join Sachkonto s on bv.Konto= s.Nummer " 
				+" where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID
				+" and bp.PeriodeID>="+vonID + " and bp.PeriodeID<=" + bisID;

			// Aktiva accounts point at their position through bilanz1, the other side through
			// bilanz2.
			if ((int)seite == (int)BilanzSeite.Aktiva)
			{
				sql = sql + " and s.bilanz1 = "+this.ID + " group by s.bilanz1";
			}
			else
			{
				sql = sql + " and s.bilanz2 = "+this.ID + " group by s.bilanz2";
			}
			// No matching bookings yield 0 instead of a parse error.
			if (dbConn.gettext(sql) == null)
			{return 0;}
			else
			{return decimal.Parse(dbConn.gettext(sql));}
		}
		//wert ermitteln
		public decimal WertErmitteln()
		{
			// A top node sums fpWert1 of all rows with its gruppeID1, and a second-level node sums
			// those of its branch, its own row included. These sums have no eSeite condition. A
			// leaf returns the value read by Load.
			if (this.GruppeID2 == 0)
			{
				// A null sum becomes "0", so an empty group yields 0.
				return decimal.Parse(dbConn.gettext("select sum(fpWert1) from bilanzaufbau where GruppeID1 =" + this.GruppeID1) ?? "0");
			}
			else if (this.GruppeID3 == 0)
			{
				return decimal.Parse(dbConn.gettext("select sum(fpWert1) from bilanzaufbau where GruppeID1 =" + this.GruppeID1 +" and  GruppeID2 =" + this.GruppeID2) ?? "0");
			}
			else
			{
				return this.Wert1;
			}
		}
		//Sachkonto aus Umsätze anzeigen
		private FenvitoDataTable SachkontoUmsatzLaden(int vonID, int bisID)
		{
			// Returns one row per Sachkonto assigned to this position, with its Haben minus Soll
			// total for the range in umsatz1.
			string datensatz = "select s.Nummer, s.bilanz1, s.bilanz2, s.aBezeichnung, sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz1 from Buchungsvorgang bv " 
				+" left join buchung b on b.buchungID = bv.buchungID"
				+" left join "+Benutzerverwaltung.User.Current.table+" us on b.BearbeiterID = us.UserID " 
				+" left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " 
				+" left join Sachkonto s on bv.Konto= s.Nummer " 
				+" where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID
				+" and bp.PeriodeID>="+vonID + " and bp.PeriodeID<=" + bisID;

			if ((int)seite == (int)BilanzSeite.Aktiva)
			{
				datensatz = datensatz + " and s.bilanz1 = "+this.ID + " group by s.Nummer";
			}
			else
			{
				datensatz = datensatz + " and s.bilanz2 = "+this.ID + " group by s.Nummer";
			}
			return new FenvitoDataTable(dbConn, datensatz);
		}
		//Sachkonto aus Umsätze anzeigen mit Umsätze-2
		private FenvitoDataTable SachkontoUmsatzLaden(int vonID, int bisID, int vvonID, int vbisID)
		{
			// Base query for one account's total; the loop below appends the account number and
			// the range.
			string sql = "select  sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) " 
				+" from Buchungsvorgang bv " 
				+" left join buchung b on b.buchungID = bv.buchungID " 
				+" left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " 
				+" left join Sachkonto s on bv.Konto= s.Nummer ";

			// The grouped query spans both ranges, so umsatz1 and umsatz2 both start as the same
			// combined sum and serve only as placeholders.
			string datensatz = "select s.Nummer, s.bilanz1, s.bilanz2, s.aBezeichnung, sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz1, sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz2"
				+" from Buchungsvorgang bv " 
				+" left join buchung b on b.buchungID = bv.buchungID " 
				+" left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " 
				+" left join Sachkonto s on bv.Konto= s.Nummer " 
				+" where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID
				+" and (bp.PeriodeID>="+vonID + " and bp.PeriodeID<=" + bisID
				+" or bp.PeriodeID>="+vvonID + " and bp.PeriodeID<=" + vbisID +")";

			if ((int)seite == (int)BilanzSeite.Aktiva)
			{
				datensatz = datensatz + " and s.bilanz1 = "+this.ID + " group by s.Nummer";
			}
			else
			{
				datensatz = datensatz + " and s.bilanz2 = "+this.ID + " group by s.Nummer";
			}
			FenvitoDataTable tab = new FenvitoDataTable(dbConn, datensatz);

			tab.First();
			while (!tab.EOF)
			{
				// Each placeholder is replaced by the account's total for its own range: umsatz1
				// for vonID..bisID, umsatz2 for vvonID..vbisID, with 0 when there are no bookings.
				datensatz = sql + " where s.Nummer = " + tab.GetInt32("Nummer")
					+" and s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID
					+" and bp.PeriodeID>="+vonID + " and bp.PeriodeID<=" + bisID;

				tab["umsatz1"] = (dbConn.gettext(datensatz) != null ? decimal.Parse(dbConn.gettext(datensatz)) : 0);
				datensatz = sql + " where s.Nummer = " + tab.GetInt32("Nummer")
					+" and s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID
					+" and bp.PeriodeID>="+vvonID + " and bp.PeriodeID<=" + vbisID;

				tab["umsatz2"] = (dbConn.gettext(datensatz) != null ? decimal.Parse(dbConn.gettext(datensatz)) : 0);

				tab.Next();
			}
			return tab;
		}
		//DataRowLocker initialisieren
		private DataRowLocker CreateDataRowLocker()
		{
			// Uses User.Current rather than the user passed to the loading constructors.
			return new DataRowLocker(User.Current,"Bilanzaufbau", "bilanzpositionID", this.ID);
		}

		public static FenvitoDataTable Bilanz(BilanzSeite seite)
		{
			FenvitoDataTable tab;
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			// The ordering puts each top node (x,0,0) before its second-level nodes and each of
			// those before its leaves. bilanzpositionID is given as the key column.
			tab = new FenvitoDataTable(dbConn, "Bilanzaufbau", "SELECT * FROM Bilanzaufbau where eSeite = " + (int)seite + " ORDER BY GruppeID1, GruppeID2, GruppeID3", null, new string[] { "bilanzpositionID" });
			return tab;
		}
		public string VollBezeichnung
		{
			get
			{
				string name = this.bezeichnung;
				// A top node's path is its own name.
				if (this.GruppeID2 == 0 && this.GruppeID3 == 0)
				{
					return name;
				}
				else if (this.GruppeID3 == 0)
				{
					// A second-level node is prefixed with the name of its top node (same
					// gruppeID1, other IDs 0), giving "Top \ Name".
					string bezeichnung2 = dbConn.gettext("select aBezeichnung from Bilanzaufbau where eSeite =" + (int)this.Seite
						+ " and gruppeID1 =" + this.GruppeID1 + " and gruppeID2 = 0 and GruppeID3 =0");
					name = bezeichnung2 + " " + Separators[0] + " " + name;
					// Trim removes only backslash and slash characters at the very start or end,
					// not the surrounding spaces.
					name = name.Trim(Separators);
					return name;
				}
				else
				{
					// A leaf gets the names of its second-level node and then of its top node,
					// giving "Top \ Mid \ Leaf".
					string bezeichnung1 = dbConn.gettext("select aBezeichnung from Bilanzaufbau where eSeite =" + (int)this.Seite
						+ " and gruppeID1 =" + this.GruppeID1 + " and gruppeID2 =" + this.GruppeID2 + " and GruppeID3 =0");
					name = bezeichnung1 + " " + Separators[0] + " " + name;
					string bezeichnung2 = dbConn.gettext("select aBezeichnung from Bilanzaufbau where eSeite =" + (int)this.Seite
						+ " and gruppeID1 =" + this.GruppeID1 + " and gruppeID2 = 0 and GruppeID3 =0");
					name = bezeichnung2 + " " + Separators[0] + " " + name;

					name = name.Trim(Separators);
					return name;
				}
			}
		}
		public static string FullPath(User user, int pk)
		{
			// Invalid IDs give an empty path without any database access.
			if (!DatensatzToolkit.IsValidID(pk))
			{ return ""; }
			Bilanzposition b = new Bilanzposition(user, pk);
			return b.VollBezeichnung;
		}
		public static Bilanzposition BilanzPositionLaden(User user, string bezeichnung, BilanzSeite seite)
		{
			DB_Connection dbConn = user.Datenbankverbindung;
			// Looks the position up by exact name on the given side, with single quotes doubled
			// for the SQL literal. If several rows match, gettext decides which ID is used.
			string pk = dbConn.gettext("select BilanzpositionID from Bilanzaufbau where eSeite =" + (int)seite 
				+ " and aBezeichnung = '" + (bezeichnung ?? "").Replace("'", "''") + "'");

				
			if (pk == null)
			{
				// With no match, -1 goes to the loading constructor, whose Load throws when no row
				// has that ID.
				return new Bilanzposition(user, -1);
			}
			else
			{
				return new Bilanzposition(user, int.Parse(pk));
			}
		}

		public static bool Verschieben(User user, Bilanzposition old, Bilanzposition ziel)
		{
			return true;
		}
		public static void BilanzLaden(int vonID, int bisID, int vvonID, int vbisID, AuswertungModul.AuswertungsBereich bereich)
		{
			try
			{
				// Everything runs in one transaction. All position values are zeroed and
				// Kontenauswertung is emptied first, so the result holds only this run.
				Jahresergebnis = 0;
				Bilanzsumme = 0;
				User.Current.Datenbankverbindung.BeginTransaction();
				User.Current.Datenbankverbindung.nonquery("UPDATE bilanzaufbau set fpwert1=0, fpWert2=0");
				User.Current.Datenbankverbindung.nonquery("DELETE from kontenauswertung");

				FenvitoDataTable tab;
				// summe computes one account's total; the per-account conditions are appended in
				// the loops.
				string summe = "select  sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) "
					+" from Buchungsvorgang bv " 
					+" left join buchung b on b.buchungID = bv.buchungID " 
					+" left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " 
					+" left join Sachkonto s on bv.Konto= s.Nummer " 
					+" where s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID;

				// Both sum columns start as the combined total over both ranges and are recomputed
				// per account below.
				string sql = "select s.bilanz1, s.bilanz2, s.Nummer, s.aBezeichnung, "
					+" sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz1,"
					+" sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz2"
					+" from Buchungsvorgang bv "
					+" left join buchung b on b.buchungID = bv.buchungID"
					+" left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID "
					+" left join Sachkonto s on bv.Konto= s.Nummer "
					+" where s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID;
				
				// Journal keeps only bookings with eStapelKennzeichen 1 and Stapel only those with
				// 0; any other value applies no filter.
				if(bereich == AuswertungModul.AuswertungsBereich.Journal)
				{
					sql = sql + " and b.eStapelKennzeichen = 1";
					summe = summe + " and b.eStapelKennzeichen = 1";
				}
				else if(bereich == AuswertungModul.AuswertungsBereich.Stapel)
				{
					sql = sql + " and b.eStapelKennzeichen = 0";
					summe = summe + " and b.eStapelKennzeichen = 0";
				}
				
				// Lists every account with at least one side assigned and bookings in either
				// range, one row per account.
				string satz = " and (bp.PeriodeID>="+vonID + " and bp.PeriodeID<=" + bisID
					+" or bp.PeriodeID>="+vvonID + " and bp.PeriodeID<=" + vbisID +") and (s.Bilanz1 >0 or s.Bilanz2 >0 )group by s.Nummer";
				tab = new FenvitoDataTable(User.Current.Datenbankverbindung,
					sql + satz);
				tab.First();
				while (!tab.EOF)
				{

					// Recomputes the current-range and the comparison-range total separately,
					// counted only if the account has an Aktiva position; otherwise the total is
					// 0.
					string atz = " and s.Nummer = " + tab.GetInt32("Nummer")
						+" and bp.PeriodeID>="+vonID + " and bp.PeriodeID<=" + bisID +" and s.Bilanz1 >0 " +" group by s.Nummer";

					tab["umsatz1"] = (User.Current.Datenbankverbindung.gettext(summe + atz) != null ? decimal.Parse(User.Current.Datenbankverbindung.gettext(summe + atz)) : 0);
					
					atz = " and s.Nummer = " + tab.GetInt32("Nummer")
						+" and bp.PeriodeID>="+vvonID + " and bp.PeriodeID<=" + vbisID +" and s.Bilanz1 >0 " +" group by s.Nummer";

					tab["umsatz2"] = (User.Current.Datenbankverbindung.gettext(summe + atz) != null ? decimal.Parse(User.Current.Datenbankverbindung.gettext(summe + atz)) : 0);

					// An account goes to Aktiva when it has no Passiva position, or when it has
					// one and its current total is negative. For example, Soll 500 and Haben 200
					// give umsatz1 -300, booked as +300.
					if((tab.GetDecimal("umsatz1")<0 && tab.GetInt32("bilanz2")>0) || (tab.GetInt32("bilanz2")==0))
					{
						// Aktiva values are negated so that a Soll balance shows as a positive
						// amount.
						User.Current.Datenbankverbindung.InsertValues_ID("Kontenauswertung",
							new Parameter("Nummer", tab.GetInt32("Nummer")),
							new Parameter("PositionID", tab.GetInt32("Bilanz1")), 
							new Parameter("aBezeichnung", tab.GetString("aBezeichnung")), 
							new Parameter("fpWert1", -tab.GetDecimal("umsatz1")),
							new Parameter("fpWert2", -tab.GetDecimal("umsatz2")));
						// The value is added to the stored one, so several accounts accumulate on
						// one position. InvariantCulture keeps the decimal point valid in SQL
						// under any UI culture.
						User.Current.Datenbankverbindung.UpdateValues("Bilanzaufbau",
							"BilanzPositionID =" + tab.GetInt32("Bilanz1"),
							new Parameter("fpWert1", new SqlExpression("fpWert1+" + (-tab.GetDecimal("umsatz1")).ToString(System.Globalization.CultureInfo.InvariantCulture))),
							new Parameter("fpWert2", new SqlExpression("fpWert2+" + (-tab.GetDecimal("umsatz2")).ToString(System.Globalization.CultureInfo.InvariantCulture))));
					}
					tab.Next();
				}

				// The second pass re-reads the same account list and handles the Passiva side.
				satz = " and (bp.PeriodeID>="+vonID + " and bp.PeriodeID<=" + bisID
					+" or bp.PeriodeID>="+vvonID + " and bp.PeriodeID<=" + vbisID +") and (s.Bilanz1 >0 or s.Bilanz2 >0 )group by s.Nummer";
				
				tab = new FenvitoDataTable(User.Current.Datenbankverbindung,
					sql + satz);
				tab.First();
				while (!tab.EOF)
				{
				
					// Same per-range recomputation as above, but counted only if the account has a
					// Passiva position.
					string atz = " and s.Nummer = " + tab.GetInt32("Nummer")
						+" and bp.PeriodeID>="+vonID + " and bp.PeriodeID<=" + bisID +" and s.Bilanz2 >0 " +" group by s.Nummer";

					tab["umsatz1"] = (User.Current.Datenbankverbindung.gettext(summe + atz) != null ? decimal.Parse(User.Current.Datenbankverbindung.gettext(summe + atz)) : 0);
					
					atz = " and s.Nummer = " + tab.GetInt32("Nummer")
						+" and bp.PeriodeID>="+vvonID + " and bp.PeriodeID<=" + vbisID +" and s.Bilanz2 >0 " +" group by s.Nummer";

					tab["umsatz2"] = (User.Current.Datenbankverbindung.gettext(summe + atz) != null ? decimal.Parse(User.Current.Datenbankverbindung.gettext(summe + atz)) : 0);

					// An account goes to Passiva when it has no Aktiva position, or when its
					// current total is positive. Haben 800 and Soll 300 add +500, not negated. An
					// account with both positions and a current total of 0 lands on neither side.
					if((tab.GetDecimal("umsatz1")>0 && tab.GetInt32("bilanz1")>0) || (tab.GetInt32("bilanz1")==0))
					{
						User.Current.Datenbankverbindung.InsertValues_ID("Kontenauswertung",
							new Parameter("Nummer", tab.GetInt32("Nummer")),
							new Parameter("PositionID", tab.GetInt32("Bilanz2")), 
							new Parameter("aBezeichnung", tab.GetString("aBezeichnung")), 
							new Parameter("fpWert1", tab.GetDecimal("umsatz1")),
							new Parameter("fpWert2", tab.GetDecimal("umsatz2")));
						User.Current.Datenbankverbindung.UpdateValues("Bilanzaufbau",
							"BilanzPositionID =" + tab.GetInt32("Bilanz2"),
							new Parameter("fpWert1", new SqlExpression("fpWert1+" + tab.GetDecimal("umsatz1").ToString(System.Globalization.CultureInfo.InvariantCulture))),
							new Parameter("fpWert2", new SqlExpression("fpWert2+" + tab.GetDecimal("umsatz2").ToString(System.Globalization.CultureInfo.InvariantCulture))));
						// Only accounts whose bilanz2 is 2151 add to Jahresergebnis.
						if(tab.GetInt32("bilanz2")==2151)
						{
							Jahresergebnis += tab.GetDecimal("umsatz1");
						}
						// Bilanzsumme adds up only current-range amounts placed on the Passiva
						// side.
						Bilanzsumme += tab.GetDecimal("umsatz1");
					}
				
					tab.Next();
				}
				// The commit makes all resets, inserts and increments visible together; any error
				// rolls all of them back.
				User.Current.Datenbankverbindung.Commit();
			}
			catch (Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw ex;
			}
		}

		public static void BilanzLaden(int vonID, int bisID, AuswertungModul.AuswertungsBereich bereich)
		{
			try
			{
				// Single-range variant with the same reset and side rules; fpWert2 stays 0 after
				// the reset.
				Jahresergebnis = 0;
				Bilanzsumme = 0;
				User.Current.Datenbankverbindung.BeginTransaction();
				User.Current.Datenbankverbindung.nonquery("UPDATE bilanzaufbau set fpwert1=0, fpWert2=0");
				User.Current.Datenbankverbindung.nonquery("DELETE from kontenauswertung");

				FenvitoDataTable tab;
				// Here the range and the bereich filter sit in the grouped query itself, so its
				// sums are used directly without per-account recomputation.
				string sql = "select s.bilanz1, s.bilanz2, s.Nummer, s.aBezeichnung,  sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz1"
					+" from Buchungsvorgang bv "
					+" left join buchung b on b.buchungID = bv.buchungID"
					+" left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID "
					+" left join Sachkonto s on bv.Konto= s.Nummer " 				
					+" where s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID
					+" and bp.PeriodeID>="+vonID + " and bp.PeriodeID<=" + bisID;
				if(bereich == AuswertungModul.AuswertungsBereich.Journal)
				{
					sql = sql + " and b.eStapelKennzeichen = 1";
				}
				else if(bereich == AuswertungModul.AuswertungsBereich.Stapel)
				{
					sql = sql + " and b.eStapelKennzeichen = 0";
				}
				
				// The first pass lists only accounts with an Aktiva position.
				string satz = " and s.Bilanz1 >0 group by s.Nummer";
				tab = new FenvitoDataTable(User.Current.Datenbankverbindung,
					sql + satz);
				tab.First();

				while (!tab.EOF)
				{
					// Same Aktiva rule as the two-range version: no Passiva position, or a
					// negative total.
					if((tab.GetDecimal("umsatz1")<0 && tab.GetInt32("bilanz2")>0) || (tab.GetInt32("bilanz2")==0))
					{
						// Negated, so a total of -300 is stored as 300 on the position and in
						// Kontenauswertung.
						decimal neuwert = -tab.GetDecimal("umsatz1");
						User.Current.Datenbankverbindung.InsertValues_ID("Kontenauswertung",
							new Parameter("Nummer", tab.GetInt32("Nummer")),
							new Parameter("PositionID", tab.GetInt32("Bilanz1")), 
							new Parameter("aBezeichnung", tab.GetString("aBezeichnung")), 
							new Parameter("fpWert1", neuwert));
						User.Current.Datenbankverbindung.UpdateValues("Bilanzaufbau",
							"BilanzPositionID =" + tab.GetInt32("Bilanz1"),
							new Parameter("fpWert1", new SqlExpression("fpWert1+" + neuwert.ToString(System.Globalization.CultureInfo.InvariantCulture))));
					
					}
					tab.Next();
				}


				// The second pass lists only accounts with a Passiva position.
				satz = " and s.Bilanz2 >0 group by s.Nummer";
				tab = new FenvitoDataTable(User.Current.Datenbankverbindung,
					sql + satz);
				tab.First();
				while (!tab.EOF)
				{					
					// Same Passiva rule: no Aktiva position, or a positive total.
					if((tab.GetDecimal("umsatz1")>0 && tab.GetInt32("bilanz1")>0) || (tab.GetInt32("bilanz1")==0))
					{
						User.Current.Datenbankverbindung.InsertValues_ID("Kontenauswertung",
							new Parameter("Nummer", tab.GetInt32("Nummer")),
							new Parameter("PositionID", tab.GetInt32("Bilanz2")), 
							new Parameter("aBezeichnung", tab.GetString("aBezeichnung")), 
							new Parameter("fpWert1", tab.GetDecimal("umsatz1")));
						User.Current.Datenbankverbindung.UpdateValues("Bilanzaufbau",
							"BilanzPositionID =" + tab.GetInt32("Bilanz2"),
							new Parameter("fpWert1", new SqlExpression("fpWert1+" + tab.GetDecimal("umsatz1").ToString(System.Globalization.CultureInfo.InvariantCulture))));
						if(tab.GetInt32("bilanz2")==2151)
						{
							Jahresergebnis += tab.GetDecimal("umsatz1");
						}
						// As above, Bilanzsumme collects only the amounts placed on the Passiva
						// side.
						Bilanzsumme += tab.GetDecimal("umsatz1");
					}
					tab.Next();
				}
				User.Current.Datenbankverbindung.Commit();
			}
			catch (Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw ex;
			}
		}
	}
}
