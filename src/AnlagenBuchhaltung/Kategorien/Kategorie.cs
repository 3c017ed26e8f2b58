using System;
using System.Collections;
using System.Data;
using Fenvito.Globalization;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace AnlagenBuchhaltung.Kategorien
{
	/// <summary>
	/// Kategorie repräsentiert eine Kategorie, die in einer Hierarchie angeordnet werden kann
	/// </summary>
	public class Kategorie : ILockableDatensatz
	{
		public LaufnummerAlpha lfdid;

		// DB Connection
		DB_Connection dbConn;
		
		private int kategorieID;
		private int kategorieNr;
		private string aKategorieName;
		bool bDefault;
		private int left, right, root;
		// Kosten
		private IList anlagegüter;
		private int anlagenkontoID;
		private int abschreibKontoID;

		//Status
		private bool isnew,modified,deleted;
		private int level = -1;

		// for use with the locking mechanism
		User user;
		DataRowLocker rowVersionInfo;

		/// <summary>
		/// Konstruktor für eine neue Kategorie
		/// </summary>
		public Kategorie()
		{
			dbConn = User.Current.Datenbankverbindung;
			kategorieID = 0;
			rowVersionInfo = CreateDataRowLocker();
			lfdid = new LaufnummerAlpha("KategorieNr", "AnlagenKategorien", "KategorieNr");
			KategorieNr = Convert.ToInt32(lfdid.Nummer);
			isnew = true;
		}

		/// <summary>
		/// Konstruktor für eine bereits bestehende Kategorie
		/// </summary>
		/// <param name="KategorieID">Die Id der Kategorie</param>
		public Kategorie(Benutzerverwaltung.User user, int KategorieID)
		{
			// The user argument is ignored; both the lock owner and the connection come from
			// User.Current.
			this.user = User.Current;
			dbConn = User.Current.Datenbankverbindung;
			kategorieID = KategorieID;
			Load();
			
		}

		// Costum constructor
		public Kategorie(int id, string bezeichnung)
		{
			this.user = User.Current;
			dbConn = User.Current.Datenbankverbindung;
			kategorieID = id;
			rowVersionInfo = CreateDataRowLocker();
			lfdid = new LaufnummerAlpha("KategorieNr", "AnlagenKategorien", "KategorieNr");
			KategorieNr = Convert.ToInt32(lfdid.Nummer);
			aKategorieName = bezeichnung;
			isnew = true;
			modified = true;
		}

		#region Properties Read/Write
		public String Bezeichnung
		{
			get{return aKategorieName;}
		}
		
		public int KategorieNr
		{
			get{return kategorieNr;}
			set{kategorieNr = value;}
		}
		public String KategorieName
		{
			get{return aKategorieName;}
			set{aKategorieName = value;}
		}
		public bool StandardKategorie
		{
			get{return bDefault;}
			set{bDefault = value;}
		}
		public int Root
		{
			get{return root;}
			set{root = value;}
		}
		public int AnlagenkontoID
		{
			get{return anlagenkontoID;}
			set{anlagenkontoID = value;}
		}
		public int AbschreibKontoID
		{
			get{return abschreibKontoID;}
			set{abschreibKontoID = value;}
		}
		public IList Anlagegüter
		{
			get
			{
				anlagegüter = new ArrayList();
				IList l_listAnlagegut = User.Current.Datenbankverbindung.getSingleColumn("SELECT anlagegutID FROM anlagegut WHERE kategorieID = " + kategorieID);				
				AnlagenBuchhaltung.AnlagenGüter.Anlagengut anlGut;
				foreach(string anlagengutID in l_listAnlagegut)
				{
					anlGut = new AnlagenBuchhaltung.AnlagenGüter.Anlagengut(Int32.Parse(anlagengutID));
					anlagegüter.Add(anlGut);
				}
				return anlagegüter;
			}
		}
		#endregion



		#region Load

		/// <summary>
		/// Lädt Daten aus der Datenbank und setzt die Properties
		/// </summary>
		private void Load()
		{
			try
			{
				// ID is concatenated into the SQL text; it is an int, so only digits reach the
				// query.
				using(DataReaderEx l_DataReader = (dbConn.getResultReaderEx("SELECT * FROM AnlagenKategorien WHERE KategorieID=" + ID)))
				{
					// No row for this ID is reported as an error, and the outer catch then rewraps
					// it in the generic load message.
					if(!l_DataReader.Read())
						throw new ApplicationException(Sprachtools.Translate("Die Kategorie konnte nicht gefunden werden"));
				
					right = l_DataReader.GetInt32("rgt");
					left = l_DataReader.GetInt32("lft");
					kategorieNr = l_DataReader.GetInt32("kategorienr");
					aKategorieName = l_DataReader.GetString("aKategorieName");
					bDefault = l_DataReader.GetBoolean("bDefault");
					root = l_DataReader.GetNullsafeInt("root");
					AnlagenkontoID = l_DataReader.GetNullsafeInt("AnlageKontoID");
					AbschreibKontoID = l_DataReader.GetNullsafeInt("AbschrKontoID");
					lfdid = new LaufnummerAlpha(kategorieNr.ToString());
				}
			
				// Nested-set depth: count the root-flagged nodes whose lft..rgt range contains
				// this node. The node counts itself, hence the minus one below.
				string l_level = dbConn.gettext("SELECT count(*) AS level FROM AnlagenKategorien AS node1, AnlagenKategorien AS node2 "+
       				"WHERE 1=1 AND node1.root = 1 AND node2.root = 1 AND node1.lft BETWEEN node2.lft AND node2.rgt AND node1.KategorieID>0 AND node1.KategorieID=" + ID+" "+
					"GROUP BY node1.lft");
				// No result (for example a node without root = 1) falls back to "1", giving level
				// 0.
				level = int.Parse(l_level == null ? "1" : l_level) - 1;
			
				// A new locker is built after every load, so a Load started by QueryEditmode
				// replaces the locker that was just used.
				rowVersionInfo=CreateDataRowLocker();
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Kategorie #{0}\" aufgetreten",ID));
			}
		}

		#endregion
		#region Getliste
		/// <summary>
		/// Gibt eine Liste mit Kategorien zurück
		/// </summary>
		/// <param name="user"></param>
		/// <returns></returns>
		public static IList GetListe(Benutzerverwaltung.User user)
		{
			IList out_list = new ArrayList();
			// Unlike Load, this depth query has no root filter and its count is stored as is,
			// without subtracting one, so Level differs by source.
			string query="SELECT node1.KategorieID AS ID, node1.aKategorieName AS Bez, count(*) AS level FROM AnlagenKategorien AS node1, AnlagenKategorien AS node2 "+
						"WHERE node1.lft BETWEEN node2.lft AND node2.rgt AND node1.KategorieID>0 "+
						"GROUP BY node1.lft";
			using(IDataReaderEx IDRKategorie = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				while (IDRKategorie.Read()) {
					// Each row triggers a full Load plus a depth query, so the list costs two
					// round trips per category.
					Kategorie cat =(new Kategorie(user,IDRKategorie.GetInt32("ID")));
					cat.level = IDRKategorie.GetInt32("level");
					out_list.Add(cat);
				}
			}
			return out_list;
		}
		public static IList GetAnlagegutListe(Benutzerverwaltung.User user, int kategorieID)
		{
			IList out_list = new ArrayList();
			string query = "SELECT AnlagegutID FROM Anlagegut WHERE KategorieID =" + kategorieID;
			AnlagenBuchhaltung.AnlagenGüter.Anlagengut anlgut;
			using(IDataReaderEx IDRKategorie = user.Datenbankverbindung.getResultReaderEx(query))
			{
				while(IDRKategorie.Read())
				{
					anlgut = new AnlagenBuchhaltung.AnlagenGüter.Anlagengut(IDRKategorie.GetInt32("AnlagegutID"));
					out_list.Add(anlgut);
				}
			}
			return out_list;
		}
		public static IList GetAnlagegutListeAll(Benutzerverwaltung.User user, int kategorieID)
		{ 
			Kategorie kat = new Kategorie(user, kategorieID);
			IList anlagegüter = new ArrayList();
			IList kategorien = GetListe(user);
			foreach (Kategorie c in kategorien) 
			{
				// Nested-set containment: a node lies in kat's branch when its lft..rgt range sits
				// inside kat's range. kat itself matches, so its own assets are included.
				if ((c.left >= kat.left) && (c.right <= kat.right)) 
				{					
					IList anls = GetAnlagegutListe(user, c.kategorieID);
					foreach (AnlagenBuchhaltung.AnlagenGüter.Anlagengut a in anls) 
					{
						anlagegüter.Add(a);
					}
				}
			}
			return anlagegüter;
		}
		#endregion
		#region Hierarchy
		/// <summary>
		/// Gibt eine Kategorie der aktuellen als Unterkategorie hinzu.
		/// Die angelegte Kategorie wird zurückgegeben.
		/// </summary>
		public Kategorie AddChild(string name)
		{
			try
			{
				dbConn.BeginTransaction();
				// Make room for the new child at this node's right edge. Nodes strictly right of
				// it shift by 2. Example: parent 1..4 gets a child at 4..5 and becomes 1..6.
				dbConn.nonquery("UPDATE AnlagenKategorien set lft = lft + 2 where lft >?",new Parameter("rgt",right));
				// Using >= also moves this node's own rgt, so it keeps enclosing the new child.
				// This instance's right field is refreshed after the commit.
				dbConn.nonquery("UPDATE AnlagenKategorien set rgt = rgt + 2 where rgt >=?",new Parameter("rgt",right));

				int id = dbConn.NextAvailableID("AnlagenKategorien","KategorieID");
				// The child reuses this category's KategorieNr from lfdid rather than drawing a
				// new number.
				dbConn.InsertValues("AnlagenKategorien",
					new Parameter("KategorieID",id),
					new Parameter("KategorieNr",lfdid.Nummer),
					new Parameter("aKategorieName",name),
					new Parameter("lft",right),
					new Parameter("rgt",right+1));

				rowVersionInfo=CreateDataRowLocker();

				dbConn.Commit();
				right += 2;

				modified = true;

				return new Kategorie(user,id);
			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}
		
		/// <summary>
		/// Verschiebt eine Kategorie an einen anderen Ort im Hierarchiebaum
		/// </summary>	
		/// <param name="user">Der Benutzer mit dem der Vorgang stattfindet</param>
		/// <param name="old">Das Objekt welches verschoben werden soll</param>
		/// <param name="ziel">Das Objekt bei dem es danach Kindknoten ist</param>
		public static bool Verschieben(Benutzerverwaltung.User user, Kategorie old, Kategorie ziel)
		{
			try
			{	
				// false means "not possible" (circular move)
				if(ziel.IsChildVon(old)){return false;}

				// calculate subchildren
				string queryGetChildren = "SELECT node2.KategorieID AS child FROM AnlagenKategorien AS node1, AnlagenKategorien AS node2 "+
					"WHERE node1.lft<node2.lft AND node1.rgt>node2.rgt AND node2.KategorieID IN "+
					"(SELECT KategorieID from AnlagenKategorien WHERE lft BETWEEN "+(old.left+1)+" AND "+old.right+") "+
					"GROUP BY node2.KategorieID "+
					"ORDER BY node2.lft";

				IList children = User.Current.Datenbankverbindung.getSingleColumn(queryGetChildren);
				
				// calculate old parents of the children
				IList oldParents = new ArrayList();
				foreach(string childID in children)
				{
					oldParents.Add(new Kategorie(user,int.Parse(childID)).GetParent().kategorieID);
				}
	
				// remove children temporarily
				Kategorie newKat = ziel.AddChild(old.aKategorieName);
				old.left = newKat.left;
				old.right = newKat.right;
				old.Save();
				// Delete goes through QueryEditmode, so a placeholder that is locked elsewhere
				// aborts the move partway. The catch below only reports it; rows already rewritten
				// stay as they are.
				newKat.Delete();
				
				// move sub children
				for(int i=0;i<children.Count;i++)
				{
					old = new Kategorie(user,Int32.Parse((string)children[i]));
					// The same rule repeats for each descendant: it gets a new leaf slot under its
					// recorded old parent, which by then has already been moved.
					ziel = new Kategorie(user,(int)oldParents[i]);

					newKat = ziel.AddChild(old.aKategorieName);
					old.left = newKat.left;
					old.right = newKat.right;
					old.Save();
					newKat.Delete();
				}

				return true;
			}
			catch(Exception ex)
			{
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Achtung"));
				return false;
			}
		}
		/// <summary>
		/// Prüft ob diese Kategorie in einer anderen enthalten ist
		/// </summary>
		/// <param name="b">Die andere Kategorie</param>
		/// <returns>true falls es ein Kind ist</returns>
		public bool IsChildVon(Kategorie b)
		{
			// Containment check by lft alone. The other category counts as its own child, because
			// its lft lies within its own range.
			string query = "SELECT KategorieID FROM AnlagenKategorien WHERE lft between " + b.left + " AND " + b.right;
			IList result = user.Datenbankverbindung.getSingleColumn(query);
			if(result==null){return false;}
			return result.Contains(kategorieID.ToString());
		}
		/// <summary>
		/// Gibt die Elterkategorie zurück (denselben falls es keine Elter gibt)
		/// </summary>
		/// <returns></returns>
		public Kategorie GetParent()
		{
			// ID 1 is treated as the root and returns itself.
			if(kategorieID==1){return this;} // parent of root is root
			string query = "SELECT node1.KategorieID FROM AnlagenKategorien node1, AnlagenKategorien node2 "+
				"WHERE node1.lft<node2.lft AND node1.rgt>node2.rgt and node2.KategorieID=" + kategorieID +" ORDER BY node1.lft DESC";
			IList result = dbConn.getSingleColumn(query);
			if(result == null){return this;}
			return new Kategorie(user,int.Parse((string)result[0]));
		}
		/// <summary>
		/// Gibt den Pfad zum Root an
		/// </summary>
		/// <param name="user"></param>
		/// <param name="pk"></param>
		/// <returns></returns>
		public static string FullPath(Benutzerverwaltung.User user, int pk)
		{
			// 0 means "no category" and yields an empty path without a database access.
			if(pk == 0)
			{
				return "";
			}

			IList nextelement;
			Kategorie currentKategorie = new Kategorie(user, pk);
			string outstring = currentKategorie.aKategorieName;
			// Walks upward one ancestor at a time, always taking the nearest enclosing node, until
			// nothing encloses the current one. Example: A > B > C gives "A\B\C".
			while((nextelement = user.Datenbankverbindung.getSingleRow("SELECT KategorieID, aKategorieName FROM AnlagenKategorien WHERE lft<" + 
				currentKategorie.left + " AND rgt>" + currentKategorie.right + " ORDER BY lft desc limit 1")) != null)
			{
				outstring = nextelement[1].ToString()+Separators[0] + outstring;
				currentKategorie = new Kategorie(user, Int32.Parse(nextelement[0].ToString()));
			}
			// Removes separators left at either end of the assembled path.
			outstring = outstring.Trim(Separators);
			return outstring;
		}
		#endregion
		#region Propertys
		/// <summary>
		/// Gibt die PK
		/// </summary>
		public int ID
		{
			get{return kategorieID;}
		}
		
		/// <summary>
		/// Die Anzahl der Elterknoten/Die Solltiefe. Hierarchiesicht nur intern nutzen
		/// </summary>
		public int Level
		{
			get{return level;}
		}
		/// <summary>
		/// Gibt/Setzt ein Flag das angibt ob es sich um eine neue Kategorie handelt
		/// </summary>
		public bool IsNew
		{
			get{return isnew;}
			set{isnew=value;}
		}
		/// <summary>
		/// Ein Flag das angibt ob das Objekt noch nicht in der Datenbank gespeichert wurde
		/// </summary>
		public bool Modified
		{
			get{return modified;}
		}
		/// <summary>
		/// Markiert das Obejkt als geändert (und damit speicherbedürftig)
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}
		/// <summary>
		/// Gibt ob das Obejkt grade gelöscht wird
		/// </summary>
		public bool Deleted
		{
			get{return deleted;}
		}
		#endregion

		#region Speicherfunktionen (Reject,Save, Delete) und Datenbankperre
		/// <summary>
		/// Wird aufgerufen, falls ein noch nicht gespeichertes Objekt nicht mehr benötigt wird
		/// Löscht das Objekt in diesem Fall.
		/// Ansonsten wird der zuletzt gespeicherte Zustand wiederhergestellt.
		/// </summary>
		public void Reject()
		{
			// A new category that is rejected is removed from the database entirely, not merely
			// reset.
			if(isnew){Delete();}
			else
			{
				LeaveEditmode();
				modified = false;
			}
		}

		/// <summary>
		/// Speichert die Daten in der Datenbank
		/// Muss vor Speichervorgängen aufgerufen werden.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();

				// Separators are used in FullPath, so a name containing one would make the path
				// ambiguous.
				if(Bezeichnung.IndexOfAny(Separators) != -1)
				{
					throw new ApplicationException(Sprachtools.Translate("Die Kategorie darf keines der folgenden Zeichen enthalten: {0}",new string(Separators)));
				}

				Parameter[] l_parameters = new Parameter[8];
				l_parameters[0] = new Parameter("aKategorieName",this.Bezeichnung);
				l_parameters[1] = new Parameter("KategorieNr",kategorieNr);
				l_parameters[2] = new Parameter("bDefault", bDefault);
				l_parameters[3] = new Parameter("AnlageKontoID", DB_Connection.NullsafeInt(AnlagenkontoID));
				l_parameters[4] = new Parameter("AbschrKontoID", DB_Connection.NullsafeInt(AbschreibKontoID));
				l_parameters[5] = new Parameter("lft",left);
				l_parameters[6] = new Parameter("rgt",right);
				l_parameters[7] = new Parameter("root",root);

				// Every field, including lft/rgt/root, is written back. Stale tree bounds in this
				// instance would overwrite the ones stored in the database.
				dbConn.UpdateValues("AnlagenKategorien", "KategorieID=" + kategorieID, l_parameters);
				
				dbConn.Commit();
				
				modified = false;
				isnew = false;
			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}
		/// <summary>
		/// Löscht die Kategorie von der Datenbank.
		/// </summary>
		/// <remarks>
		/// Es müssen vor dem Löschen alle Datensätze gesperrt worden sein. Danach wird <see cref="LeaveEditmode"/> aufgerufen.
		/// </remarks>
		/// <exception cref="FenvitoConstraintException">Falls die Kategorie nicht gelöscht werden konnte und in anderen Datensätzen noch benutzt wird</exception>
		/// <exception cref="ApplicationException">Falls die Kategorie nicht gelöscht werden konnte</exception>
		public void Delete()
		{
			try
			{
				// Default categories cannot be deleted; this check runs before any lock is
				// requested.
				if(StandardKategorie) {throw new ApplicationException(Sprachtools.Translate("Eine Standardkategorie kann nicht gelöscht werden"));}
				
				// A lock held by another user surfaces as an ApplicationException naming that
				// user. A false return does not stop the delete.
				this.QueryEditmode(); //If we are not able to aquire editmod here a EditmodeFailedException will be thrown

				dbConn.nonquery("DELETE FROM AnlagenKategorien WHERE KategorieID=" + kategorieID);
				LeaveEditmode();

				deleted = true;
			}
			catch(ApplicationException ex)
			{
				//Falls das löschen aus irgend einem Grund nicht ging, auf false zurücksetzen
				deleted = false;
				// A constraint violation means other records still use the category; it is
				// translated into a user-facing message.
				if(ex is FenvitoConstraintException)
					throw new ApplicationException(Sprachtools.Translate("Die Kategorie kann nicht gelöscht werden da sie bereits verwendet wird."));
				throw ex;
			}
		}


		/// <summary>
		/// Fordert den Editiermodus an.
		/// </summary>
		/// <returns>erfolgreich</returns>
		/// <exception cref="EditmodeFailedException">Das Objekt konnte aufgrund paralleler Sperren nicht angefordert werden</exception>
		public bool QueryEditmode()
		{
			try
			{
				// Reloads only after the lock is granted, so editing starts from the current
				// database state.
				if(rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				return false;
			}
			catch(EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Kategorie kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}

		/// <summary>
		/// Prueft, ob sich der Datensatz im Editiermodus befindet
		/// </summary>
		public bool Editiermodus
		{
			get{return rowVersionInfo.Editiermodus;}
		}

		/// <summary>
		/// Sperrt den Datensatz für andere User in der DB
		/// </summary>
		public void LeaveEditmode()
		{
			if(rowVersionInfo!=null) {rowVersionInfo.LeaveEditmode();}
		}
		#endregion

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(User.Current, "AnlagenKategorien", "KategorieID", ID);
		}
		/// <summary>
		/// Wird von Unterkategorien verwendet
		/// </summary>
		public static readonly char[] Separators = new char[] {'\\','/','.'};
	}
}
