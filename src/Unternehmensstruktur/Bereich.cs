/*
 * Manages company areas (Bereiche) stored as a nested-set tree in table Bereiche. Each row has an
 * lft..rgt interval, and a row's descendants are exactly the rows whose lft lies inside that
 * interval. Objects load from and write to the user's database connection. Inserts (the first
 * constructor and AddChild) open a gap of 2 in the numbering inside a transaction. The static
 * helpers find ancestors and descendants by interval containment in order to list areas, staff and
 * workplaces, build paths and move subtrees. Editing is guarded by a DataRowLocker: QueryEditmode
 * locks the row and reloads it, and LeaveEditmode releases it.
 */
using System;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;

namespace Unternehmensstruktur
{
	/// <summary>
	/// Verwaltung der Unternehmensbereiche
	/// </summary>
	public class Bereich : ILockableDatensatz 
	{
		private DB_Connection dbConn;
		private User user;
		private bool isNew;
		private bool isDeleted;
		private bool isModified;
		public int BereichID;
		public int leiterID;
		public int typID;
		public string bemerkung;
		public string bezeichnung;
		/// <summary>
		/// Nested-set bounds as last read or written by this object. Only Load re-reads them, so
		/// AddChild updates right itself after shifting the table.
		/// </summary>
		private int left;
		private int right;
		/// <summary>
		/// Depth of the area. Load and the creating constructor store the count of containing rows
		/// minus one, while GetListe overwrites it with the raw count.
		/// </summary>
		private int level;
		private DataRowLocker rowVersionInfo;
		
		/// <summary>
		/// Characters forbidden in names: FullPath joins names with the first one and trims all
		/// three from the result's ends.
		/// </summary>
		public static readonly Char[] Separators={'\\','/','.'};
		
		#region public properties / interface
		public int ID
		{
			get { return BereichID; }
		}

		public IList BereichTypen
		{
			get { return GetBereichTypen(user); }
		}

		public User User
		{
			get{return user;}
		}

		public bool IsNew
		{
			get { return isNew; }
		}

		public bool Modified
		{
			get { return isModified; }
		}

		public bool IsDeleted
		{
			get { return isDeleted; }
		}
		public int Level
		{
			get { return level; }
		}

		#endregion

		#region Konstruktoren

		public Bereich(User user, string bezeichnung, int typ, string bemerkung)
		{
			this.user=user;
			this.bezeichnung=bezeichnung;
			this.typID=typ;
			this.bemerkung=bemerkung;
			this.dbConn=user.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();
				// Since right has not been assigned yet it is zero here. So every root-0 row with
				// lft > 0 and every one with rgt >= 0 moves up by 2, and the new row takes lft 0
				// and rgt 1.
				dbConn.nonquery("UPDATE Bereiche set lft = lft + 2 where root = 0 and lft >?",
					new Parameter("rgt",right));
				dbConn.nonquery("UPDATE Bereiche set rgt = rgt + 2 where root = 0 and rgt >=?",
					new Parameter("rgt",right));
				BereichID=dbConn.NextAvailableID("Bereiche","BereicheID");
				dbConn.InsertValues("Bereiche",
					new Parameter("BereicheID",BereichID),
					new Parameter("aBez",bezeichnung),
					new Parameter("lft",right),
					new Parameter("rgt",right+1),
					new Parameter("typID",typ),
					new Parameter("aBemerkung",bemerkung));
				// Mirrors the bounds just inserted, so this object matches its row without
				// reloading.
				left=right;
				right=left+1;
				if(ID==0)
				{
					level=0;
				}
				else
				{
					// Counts the root-0 rows whose interval contains this row, itself included.
					// For example, a row inside one other row gives count 2 and level 1.
					string s= "SELECT count(*) AS level FROM Bereiche AS node1, Bereiche AS node2 "+
						"WHERE node1.root=0 AND node2.root=0 AND node1.lft BETWEEN node2.lft AND node2.rgt AND node1.bereicheID="+
						ID.ToString()+" GROUP BY node1.lft";
					string l=dbConn.gettext(s);
					// If the query returns nothing, it is treated as a count of 1, which gives
					// level 0.
					level=int.Parse(l==null?"1":l)-1;
				}
				rowVersionInfo=CreateDataRowLocker();
				dbConn.Commit();
				isModified=true;
				isNew=true;
			}
			catch(Exception ex)
			{
				// Undoes the shifts and the insert together, then rethrows the original exception.
				dbConn.Rollback();
				throw;
			}
		}


		/// <summary>
		/// Laden eines Bereichs aus der Datenbank
		/// </summary>
		/// <param name="BereichID">ID des Bereichs</param>
		public Bereich(User user, int BereichID)
		{
			this.user=user;
			this.dbConn=user.Datenbankverbindung;
			this.BereichID=BereichID;
			Load();
		}

		/// <summary>
		/// Allocates a new (memory based) Bereich-Suchparameter-Object
		/// </summary>
		public Bereich(int id, string bezeichnung)
		{
			// Sets no user or connection. Only the ID, the name and the modified flag are filled
			// in.
			BereichID=id;
			this.bezeichnung = bezeichnung;
			isModified=true;
		}

		private void Load()
		{
			// Throws ApplicationException if the ID has no row, so the loading constructor fails
			// for unknown IDs.
			using(DataReaderEx DR=dbConn.getResultReaderEx("SELECT * FROM Bereiche WHERE BereicheID="+ID.ToString()))
			{
				if(!DR.Read())
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Bereich konnte nicht gefunden werden"));
				right=DR.GetInt32("rgt");
				left=DR.GetInt32("lft");
				bezeichnung=DR.GetString("aBez");
				string bemerkungText=DR.GetString("aBemerkung");
				// The literal text "[NULL]" in the remark column is shown as an empty remark.
				this.bemerkung=bemerkungText=="[NULL]"?"":bemerkungText;
				typID=DR.GetInt32("typID");
				leiterID=DR.GetNullsafeInt("leiterID");
			}
			if(ID==0)
			{
				level=0;
			}
			else
			{
				string s= "SELECT count(*) AS level FROM Bereiche AS node1, Bereiche AS node2 "+
					"WHERE node1.root=0 AND node2.root=0 AND node1.lft BETWEEN node2.lft AND node2.rgt AND node1.bereicheID="+
					ID.ToString()+" GROUP BY node1.lft";
				string l=dbConn.gettext(s);
				level=int.Parse(l==null?"1":l)-1;
			}
			rowVersionInfo=CreateRowVersionInfo();
		}

		#endregion

		#region Methoden

		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				// Checked inside the transaction, so this throw passes through the catch and is
				// rolled back.
				if(bezeichnung.IndexOfAny(Separators)!=-1)
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Bezeichnung darf keines der folgenden Zeichen enthalten: {0}",new string(Separators)));
				// ID 0 only triggers a notification, and the save still goes ahead.
				if(ID==0)
				{
					WindowsControlLibrary.FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Standardbereich"));
				}

				// lft and rgt are written as well. This is how Verschieben relocates an area: it
				// changes the bounds and then calls Save. A type of zero or less is stored as 0.
				dbConn.UpdateValues("bereiche","bereicheID="+BereichID,
					new Parameter("aBez",bezeichnung),
					new Parameter("aBemerkung",bemerkung),
					new Parameter("typID",typID>0?typID:0),
					new Parameter("leiterID",DB_Connection.NullsafeInt(leiterID)),
					new Parameter("lft",left),
					new Parameter("rgt",right)
						);
				dbConn.Commit();
				isModified=false;
				isNew=false;
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw;
			}
		}

		public void Delete()
		{
			try
			{
				// Only the row itself is deleted. Its bounds and those of other rows are not
				// renumbered, so a gap remains.
				dbConn.BeginTransaction();
				dbConn.nonquery("DELETE FROM Bereiche WHERE BereicheID="+BereichID.ToString());
				dbConn.Commit();
				isDeleted=true;
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				// Any failure is reported as "area in use", and the original exception is
				// discarded. isDeleted stays false in that case.
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Bereich kann nicht gelöscht werden da er bereits verwendet wird."));
			}
		}

		public void Reject()
		{
			// A new area is removed from the database again. An existing one only releases its
			// lock, and its in-memory fields keep their edited values.
			if(isNew)
			{
				Delete();
			}
			else
			{
				LeaveEditmode();
				isModified=false;
			}
		}

		public void Rename(string newlabel)
		{
			if(BereichID==0)
			{
				WindowsControlLibrary.FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Standardbereich"));
			}
			if(newlabel.IndexOfAny(Separators)!=-1)
			{
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Bezeichnung darf keines der folgenden Zeichen enthalten: {0}",new string(Separators)));
			}

			// Writes the name straight away, without a transaction or Save, but still marks the
			// object modified.
			dbConn.UpdateValues("Bereiche","BereicheID="+BereichID.ToString(),
				new Parameter("aBez",newlabel)
			);
			bezeichnung=newlabel;
			isModified=true;
		}

		public void SetModified()
		{
			this.isModified=true;
		}

		public string GetBereichTypByID(int typID)
		{
			string s="";
			using(DataReaderEx DR=dbConn.getResultReaderEx("SELECT aBezeichnung FROM bereicheTyp WHERE bereicheTypID = "+typID))
			{
				if(!DR.Read())
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der BereichTyp konnte nicht gefunden werden"));
				s=DR.GetString("aBezeichnung");
			}
			return s;
		}

		/// <summary>
		/// Hinzufügen eines neuen Bereichs und wählt diesen dann aus
		/// </summary>
		/// <param name="name">Name des neuen Bereichs</param>
		public Bereich AddChild(string name, int typ)
		{
			int childID;
			try
			{
				dbConn.BeginTransaction();
				// Opens a two-wide gap at this area's right edge, and this area's own rgt grows
				// with it. Example: parent 1..4 becomes 1..6, and the child takes 4..5. Unlike the
				// constructor, these updates do not filter on root.
				dbConn.nonquery("UPDATE Bereiche set lft = lft + 2 where lft >?",
					new Parameter("rgt",right));
                dbConn.nonquery("UPDATE Bereiche set rgt = rgt + 2 where rgt >=?",
					new Parameter("rgt",right));
				childID=dbConn.NextAvailableID("Bereiche","BereicheID");
				if(childID==0)
					WindowsControlLibrary.FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Standard"));
				dbConn.InsertValues("Bereiche",
					new Parameter("BereicheID",childID),
					new Parameter("aBez",name),
					new Parameter("lft",right),
					new Parameter("rgt",right+1),
					new Parameter("typID",typ));

				rowVersionInfo=CreateRowVersionInfo();
				dbConn.Commit();
				// Keeps the in-memory right in step with the row shift made above.
				right+=2;
				isModified=true;
				// The child is returned freshly loaded, with its level computed by Load.
				return new Bereich(user,childID);
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw;
			}
		}

		#endregion
		
		#region Statische Methoden

		public static IList GetListe(User user)
		{
			IList returnlist=new ArrayList();
			string sql="SELECT node1.BereicheID AS ID, node1.aBez AS Bez, count(*) AS level FROM Bereiche AS node1, Bereiche AS node2 "+ 
				"WHERE node1.lft BETWEEN node2.lft AND node2.rgt AND node1.bereicheID>0 GROUP BY node1.lft";
			// Lists every area except ID 0, with no root filter. Each row is loaded again through
			// the constructor, which costs extra queries per area.
			using(IDataReaderEx dr=user.Datenbankverbindung.getResultReaderEx(sql))
			{
				while(dr.Read())
				{
					Bereich bereich=new Bereich(user, dr.GetInt32("ID"));
					// Overwrites the level from Load with this query's count, which does not
					// subtract one.
					bereich.level=dr.GetInt32("level");
					returnlist.Add(bereich);
				}
			}
			return returnlist;
		}

		public static IList GetPersonalListe(User user, int bereichID)
		{
			IList liste=new ArrayList();
			// Only staff still marked active are listed.
			string abfrage="SELECT PersID FROM Personal WHERE BereichID = "+bereichID.ToString()+" and bMitarbeiternochaktiv = 1";
			using(IDataReaderEx dr=user.Datenbankverbindung.getResultReaderEx(abfrage))
			{
				while(dr.Read())
				{
					PersonalModul.Personal p=new PersonalModul.Personal(user, dr.GetInt32("PersID"));
					liste.Add(p);
				}
			}
			return liste;
		}

		public static IList GetPersonalListeAll(User user, int bereichID)
		{
			Bereich bereich=new Bereich(user, bereichID);
			IList returnlist=new ArrayList();
			IList bereiche=GetListe(user);
			foreach(Bereich b in bereiche)
			{
				// Interval containment selects the given area and all of its descendants. The
				// staff of each one is fetched with a separate query.
				if(b.left>=bereich.left && b.right<=bereich.right)
				{
					IList liste=GetPersonalListe(user, b.BereichID);
					foreach(PersonalModul.Personal p in liste)
					{
						returnlist.Add(p);
					}
				}
			}
			return returnlist;
		}

		public static IList GetArbeitsplätzeListe(User user, int bereichID)
		{
			IList liste=new ArrayList();
			string abfrage="SELECT ArbeitsplatzID FROM Arbeitsplaetze WHERE BereicheID = "+bereichID.ToString();
			using(IDataReaderEx dr=user.Datenbankverbindung.getResultReaderEx(abfrage))
			{
				while(dr.Read())
				{
					Arbeitsplatz a=new Arbeitsplatz(dr.GetInt32("ArbeitsplatzID"));
					liste.Add(a);
				}
			}
			return liste;
		}

		public static IList GetArbeitsplätzeListeAll(User user, int bereichID)
		{
			Bereich bereich=new Bereich(user, bereichID);
			IList returnlist=new ArrayList();
			IList bereiche=GetListe(user);
			foreach(Bereich b in bereiche)
			{
				// Same containment test as GetPersonalListeAll, collecting workplaces instead of
				// staff.
				if(b.left>=bereich.left && b.right<=bereich.right)
				{
					IList liste=GetArbeitsplätzeListe(user, b.BereichID);
					foreach(Arbeitsplatz a in liste)
					{
						returnlist.Add(a);
					}
				}
			}
			return returnlist;
		}

		/// <summary>
		/// Bereich verschieben
		/// </summary>
		/// <param name="old">Zu verschiebender Bereich</param>
		/// <param name="ziel">Neuer Eltern-Bereich</param>
		/// <returns>TRUE wenn der Bereich verschoben wurde</returns>
		public static bool Verschieben(User user, Bereich old, Bereich ziel)
		{
			try
			{
				// Refuses to move an area into itself or into one of its own descendants.
				if(ziel.IsChildVon(old))
					return false;
				
				// Finds all descendants of old in lft order, so every parent comes before its
				// children.
				string abfrage="SELECT node2.bereicheID AS child FROM Bereiche AS node1, Bereiche AS node2 "+
					"WHERE node1.lft<node2.lft AND node1.rgt>node2.rgt AND node2.bereicheID IN (SELECT bereicheID from bereiche WHERE lft BETWEEN "+
					(old.left+1).ToString()+" AND "+old.right.ToString()+") GROUP BY node2.bereicheID ORDER BY node2.lft";
				System.Collections.IList children=user.Datenbankverbindung.getSingleColumn(abfrage);
				System.Collections.IList parents=new System.Collections.ArrayList();
				// Parents are recorded before anything moves, because moving changes the bounds
				// that GetParent relies on.
				foreach(string s in children)
				{
					parents.Add(new Bereich(user, int.Parse(s)).GetParent().BereichID);
				}

				// Move by placeholder: a new child is created under ziel, old takes over its
				// bounds and saves them, and the placeholder row is deleted.
				Bereich b=ziel.AddChild(old.bezeichnung, old.typID);
				old.left=b.left;
				old.right=b.right;
				old.Save();
				b.Delete();
				// Each descendant is re-added under its recorded parent. Reloading the parent
				// picks up the bounds it received earlier in this loop.
				for(int i=0;i<children.Count; i++)
				{
					old=new Bereich(user, int.Parse((string)children[i]));
					ziel=new Bereich(user, (int)parents[i]);
					b=ziel.AddChild(old.bezeichnung, old.typID);
					old.left=b.left;
					old.right=b.right;
					old.Save();
					b.Delete();
				}
				return true;
			}
			catch(Exception ex)
			{
				// Each step commits on its own, so steps that already committed stay in place when
				// a later one fails. The error is shown to the user and false is returned.
				WindowsControlLibrary.FenvitoEvents.Notification(ex, Fenvito.Globalization.Sprachtools.Translate("Achtung"));
				return false;
			}
		}

		public bool IsChildVon(Bereich b)
		{
			// Because b's own lft lies inside its interval, this also returns true when this is b
			// itself.
			string abfrage="SELECT bereicheID FROM bereiche WHERE lft between "+b.left.ToString()+" AND "+b.right.ToString();
			System.Collections.IList result=user.Datenbankverbindung.getSingleColumn(abfrage);
			if(result==null)
				return false;
			return result.Contains(this.BereichID.ToString());
		}

		/// <summary>
		/// Gibt den direkten Eltern-Bereich zurück
		/// </summary>
		public Bereich GetParent()
		{
			if(this.BereichID==0)
				return this;
			// Ancestors are ordered by lft descending, so the first one is the direct parent.
			string abfrage = "SELECT node1.bereicheID FROM bereiche node1, bereiche node2 WHERE node1.lft<node2.lft AND node1.rgt>node2.rgt "+
				"and node2.bereicheID="+BereichID.ToString()+" ORDER BY node1.lft DESC";
			System.Collections.IList result=dbConn.getSingleColumn(abfrage);
			// No ancestor, or an ID of 0, yields the area itself.
			if(result==null)
				return this;
			return new Bereich(user, int.Parse((string)result[0]));
		}

		private static IList GetBereichTypen(User user)
		{
			IList liste=new ArrayList();
			string sql="SELECT aBezeichnung FROM BereicheTyp WHERE BereicheTypID > 0";
			using(IDataReaderEx dr=user.Datenbankverbindung.getResultReaderEx(sql))
			{
				while(dr.Read())
				{
					liste.Add(dr.GetString("aBezeichnung"));
				}
			}
			return liste;
		}

		public static string FullPath(User user, int pk)
		{
			if(pk==0)
				return "";
			Bereich b=new Bereich(user, pk);
			string sResult=b.bezeichnung;
			IList l;
			while(true)
			{
				// Fetches the nearest enclosing row at each step until none is left, prepending
				// each name. Example: C inside B inside A gives A\B\C.
				l=user.Datenbankverbindung.getSingleRow(
					"SELECT BereicheID, aBez FROM Bereiche WHERE lft<"+b.left+" AND rgt>"+b.right+" ORDER BY lft desc limit 1"
				);
				if(l==null)
					break;
				sResult=l[1].ToString()+Separators[0]+sResult;
				b=new Bereich(user, int.Parse(l[0].ToString()));
			}
			sResult=sResult.Trim(Separators);
			return sResult;
		}

		#endregion

		#region Überschriebene Methoden

		public override string ToString()
		{
			string erg=	"Bezeichnung: "+bezeichnung+
				"\nBemerkung: "+bemerkung+
				"\nID: "+BereichID+
				"\nTyp: "+typID+
				"\nLeiter: "+leiterID+
				"\nModified: "+Modified.ToString();
			return erg;
		}
		#endregion
		#region Datenbankinformationen / Sperren

		/// <summary> 
		/// Erstellt reizeeditierungsinformationen.  
		/// </summary> 
		/// <returns>reizeeditierungsinformationen</returns> 
		private DataRowLocker CreateRowVersionInfo() 
		{
			// Builds a lock for this row, keyed by ID, on behalf of the current user.
			return new DataRowLocker(Benutzerverwaltung.User.Current,"Bereiche","BereicheID", ID);
		}

		private DataRowLocker CreateDataRowLocker() 
		{
			return new DataRowLocker(Benutzerverwaltung.User.Current, "Bereiche", "BereicheID", ID);
		}

		/// <summary> 
		/// Wechselt in den EditiermodusinDatenbank
		/// </summary>
		public bool QueryEditmode() 
		{
			try
			{
				// After taking the lock the row is reloaded, so editing starts from the stored
				// data.
				if(rowVersionInfo.QueryEditmode()) 
				{
					Load();
					return true;
				}
				return false;
			}
			catch(EditmodeFailedException ef)
			{
				// Converts a failed lock into a message that names the user who holds it.
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Bereich kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird",ef.User.VollName));
			}
		} 

		/// <summary> 
		/// Beendet den Editiermodus (gibt Datensatz in DB wieder frei)
		/// </summary>
		public void LeaveEditmode() 
		{
			rowVersionInfo.LeaveEditmode();
		} 

		/// <summary> 
		/// Gibt an, ob das aktuelle Objekt von der DB-Verwaltung gesperrt ist 
		/// </summary> 
		/// <returns>
		/// True, wenn gesperrt, sonst false
		/// </returns>	 
		public bool Editiermodus 
		{
			get 
			{ 
				return rowVersionInfo.Editiermodus; 
			} 
		} 
		
		#endregion
	}
}
