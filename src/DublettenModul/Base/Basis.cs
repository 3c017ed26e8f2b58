using System;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace DublettenModul.Base
{
	/// <summary>
	/// Zusammenfassung für Basis.
	/// </summary>
	public class Basis
	{
		#region Attribute

		/// <summary>
		/// Structure Dublette, die Structure enthält die ID eines Artikels
		/// und eine ArrayList der Dubletten dieses Artikels
		/// </summary>
		public struct dublette
		{
			/// <summary>
			/// Primary key of the row that served as the comparison pattern; it is the first row of
			/// its group in query order.
			/// </summary>
			public int id;
			/// <summary>
			/// Primary keys of later rows that matched the pattern row. The pattern row's own key
			/// is not in this list.
			/// </summary>
			public System.Collections.ArrayList Dubletten;
		}

		/// <summary>
		/// Structure Dublette, die Structure enthält die ID des von der unique spalte
		/// und eine ArrayList der Dubletten dieses Artikels
		/// </summary>
		public struct unidublette
		{
			/// <summary>
			/// Value of the unique column for which this group set was found.
			/// </summary>
			public int uniid;
			/// <summary>
			/// Copy of the dubletten list taken for this value. It is a copy because the next Test
			/// call clears dubletten.
			/// </summary>
			public System.Collections.ArrayList Dubletten;
		}

		#endregion

		#region Eventhandling in Basis

		#region Fortschritt

		/// <summary>
		/// fortschritt counts rows from 1 up to anzahlTests. anzahlDubletten is the number of
		/// groups found so far, not the number of duplicate rows.
		/// </summary>
		public delegate void fortschEH (int fortschritt, int anzahlTests, int anzahlDubletten);
		private fortschEH fortgeschrittenHandler;

		//
		//  FortschrittBarsetup
		//
		public event fortschEH fortgeschritten
		{
			add
			{
				// The lock serializes subscribing and unsubscribing, so concurrent += and -= calls
				// do not lose a handler.
				lock(this)
				{
					fortgeschrittenHandler += value;
				}
			}
			remove
			{
				lock(this)
				{
					fortgeschrittenHandler -= value;
				}
			}
		}

		#endregion
	
		#region Thread Fertig
		
		public delegate void threadexEH ();
		private threadexEH threadExitHandler;

		/// <summary>
		/// Setup für das Event das Thread beendet
		/// </summary>
		public event threadexEH ThreadExit
		{
			add
			{
				lock(this)
				{
					threadExitHandler += value;
				}
			}
			remove
			{
				lock(this)
				{
					threadExitHandler -= value;
				}
			}
		}
		#endregion
		#endregion

		#region Basisattribute
		/// <summary>
		/// Volatile so that a write from SetExit is seen by the row loop in Test without a cached
		/// read.
		/// </summary>
		protected volatile bool isexit;

		/// <summary>
		/// Required similarity in percent. Test accepts only 1 to 100.
		/// </summary>
		protected int gleichheit;

		private string table = "";
		/// <summary>
		/// Inserted between the table name and append in Test's select statement. The subclasses
		/// set a left join here.
		/// </summary>
		public string join = "";
		private string primarykey = "";
		/// <summary>
		/// Trailing query text, usually a where clause. UniqueTest overwrites it for every value it
		/// tests.
		/// </summary>
		protected string append = "";

		protected System.Collections.ArrayList suchfelder;

		private DB_Connection dbConn;

		private System.Collections.ArrayList dubletten = new System.Collections.ArrayList();
		//Unidubletten sind Dubletten auf eine bestimmte ID im jeweiligen Table bezogen
		private System.Collections.ArrayList unidubletten = new System.Collections.ArrayList();
		#endregion

		#region Konstruktoren

		public Basis()
		{
			dbConn = User.Current.Datenbankverbindung;
		}

		#endregion

		#region setTables

		public bool setTableSinglePrimary (string table)
		{
			// Same as the two-argument overload, with no extra query text.
			return this.setTableSinglePrimary(table, "");
		}

		/// <summary>
		/// Setzt einen Table für welchen Dubletten gesucht werden sollen
		/// </summary>
		/// <param name="table">der Table</param>
		/// <param name="appendToQuery">Zusatz für den query</param>
		public bool setTableSinglePrimary (string table, string appendToQuery)
		{
			//Zu bearbeitenden Table ermitteln
			this.table = table;

			//Variable die in der Query angehängt wird 
			append = appendToQuery;

			//Datatable mit den Primärschlüsseln des jeweiligen table organisieren
			FenvitoDataTable keys = new FenvitoDataTable(User.Current.Datenbankverbindung, "show keys from "+table);
			System.Collections.ArrayList colkeys = new System.Collections.ArrayList();
			colkeys = this.getPrimaryKeys();

			//Überprüfung wieviele primärschlüssel in dem übergebenen Table
			//existieren-> mehr als ein schlüssel wird so gemethode zurückgegeben-> no mulitprimary
			if (colkeys.Count > 1 || colkeys.Count < 1)
			{
				// Zero or several primary key columns are rejected. table and append are already
				// set at this point, but primarykey is not updated.
				return false;
			}
			//Primarykey des Tables wird zurückgegeben
			primarykey = colkeys[0].ToString();
			return true;
		}
		#endregion

		#region Dublettenlisten

		public System.Collections.ArrayList Dubletten
		{
			get
			{
				// This is the live list. Test clears it when it starts and when it is cancelled.
				return dubletten;
			}
		}

		public System.Collections.ArrayList UniDubletten
		{
			get
			{
				return unidubletten;
			}
		}

		#endregion

		#region Dublettenabfrage

		/// <summary>
		/// Sucht die Dubletten für zu untersuchene Object o:
		/// es werden alle propertys gesucht die im übergebenen Type
		/// vor kommen
		/// </summary>
		/// <param name="o">zu untersuchene Object</param>
		/// <param name="PropertyTypen">Array von Type[] mit den PropertyTypen, die untersucht werden sollen</param>
		/// <returns>Rückgabe ist der PropertyInfo</returns>
		public static System.Collections.ArrayList getProperties (object o, params System.Type[] PropertyTypen)
		{
			return Basis.getProperties(o.GetType(),PropertyTypen);
		}

		/// <summary>
		/// Sucht die Dubletten für zu untersuchene Type[] typ:
		/// es werden alle propertys gesucht die im übergebenen Type
		/// vorkommen
		/// </summary>
		/// <param name="typ">zu untersuchene Type</param>
		/// <param name="PropertyTypen">Array von Type[] mit den PropertyTypen, die untersucht werden sollen</param>
		/// <returns>Rückgabe ist der PropertyInfo</returns>
		public static System.Collections.ArrayList getProperties (System.Type typ, params System.Type[] PropertyTypen)
		{
			// GetProperties() returns public instance properties only. A property is taken only
			// when its type equals a listed type exactly, so derived types do not count, and only
			// when it has a setter. If a type is listed twice, the property is added twice.
			System.Reflection.PropertyInfo[] constinfo = typ.GetProperties();
			System.Collections.ArrayList returninfo = new System.Collections.ArrayList();
			System.Type temptype;
			
			foreach (System.Reflection.PropertyInfo prop in constinfo)
			{
				temptype = prop.PropertyType;
				foreach (System.Type checktype in PropertyTypen)
				{
					if (temptype == checktype)
					{
						if (prop.CanWrite)//kann geschrieben werden ja / nein
						{	
							returninfo.Add(prop);
						}
					}
				}
			}
			return returninfo;
		}

		/// <summary>
		/// ThreadExit is raised whether Test finished, was cancelled or rejected its input. The
		/// subclasses subscribe in their constructors, so a handler exists when this runs.
		/// </summary>
		protected void CancelableTest ()
		{
			Test(gleichheit,suchfelder);
			threadExitHandler();
		}

		/// <summary>
		/// Testmethode zur Ermittlung der Anzahl der Dubletten 
		/// gefundene Dubletten kann eine Object abfragen
		/// </summary>
		/// <param name="gleichheit">gewünschte Gleichheit als % Wert</param>
		/// <param name="suchfelder">ArrayList mit den Spaltenbezeichnungen</param>
		protected bool Test (int gleichheit, System.Collections.ArrayList suchfelder)
		{
			// A rejected call returns false before the clear, so results from an earlier run stay
			// in place.
			if (suchfelder.Count == 0 || gleichheit < 1 || gleichheit > 100 || table == "" || primarykey == "")
				return false;
			dubletten.Clear();

			string querywhere = "";
			foreach(string suchfeld in suchfelder)
				querywhere += suchfeld +", ";
			// This strips the trailing ", ". For example {"Name", "Ort"} becomes "Name, Ort". The
			// count check above guarantees that the string is not empty.
			querywhere = querywhere.Remove(querywhere.Length-2,2);

			// Column 0 is the primary key and the search fields follow it. Every datfelder[x,0]
			// below is a record ID.
			FenvitoDataTable datfelder = new FenvitoDataTable(this.dbConn, "select "+table+"."+this.primarykey+", "+querywhere+" from "+table+" "+this.join+" "+append);
			string vergleichpattern = "";
			string vergleichtext ="";
			//Listen die dazu dienen bei dem gleitenden Vergleich noch leere Felder zu haben
			System.Collections.ArrayList lengthpattern = new System.Collections.ArrayList();
			System.Collections.ArrayList nulllengthpattern = new System.Collections.ArrayList();
			int i,j,k;
			//liste der Äquivalenten
			string strEq;

			
			// Each row is compared only with the rows after it, so the number of comparisons grows
			// with the square of the row count.
			for (k=0;k<datfelder.RowCount;k++)
			{
				// Called without a null check, so a progress handler must be subscribed before a
				// test runs.
				fortgeschrittenHandler(k+1, datfelder.RowCount, dubletten.Count);
				// Processes pending window messages, so a cancel action can set isexit while the
				// loop runs on the UI thread.
				System.Windows.Forms.Application.DoEvents();
				if(isexit)
				{
					// A cancelled search discards its partial results instead of returning them.
					dubletten.Clear();
					return false;
				}
				//mach den Pattern, gegen den Verglichen wird
				//Überprüft ob der Pattern schon in der Dubletten-Liste vorhanden ist
				bool alreadyin = false;
				//alle elemente der Dublettenliste durchsuchen
				foreach (dublette dub in dubletten)
					//prüfen wird der pattern in eigener Liste tatsächlich enthalten ist
					if (dub.Dubletten.Contains(datfelder[k,0]))
						alreadyin = true;
				
				//Pattern wird nicht gefunden -> Wir fahren fort
				if (!alreadyin)
				{
					// The pattern is all search fields of row k joined together with spaces
					// removed. For example "Am Bach 3" and "Köln" give "AmBach3Köln".
					vergleichpattern = "";
					for (i=0;i<suchfelder.Count;i++)
					{
						strEq = Convert.ToString(datfelder[k, suchfelder[i].ToString()]);
						for(j=0; j < strEq.Length; j++)
						{
							if(strEq[j] == ' ')
								strEq = strEq.Remove(j,1);
						}

						vergleichpattern += strEq;
						// A field that is empty in the pattern row is remembered by name and given
						// length 0. It is then left out of the text for every comparison row.
						if (Convert.ToString(datfelder[k,suchfelder[i].ToString()]) == "")
						{
							nulllengthpattern.Add(suchfelder[i].ToString());
							lengthpattern.Add(0);
						}
						else
							lengthpattern.Add(strEq.Length);
					}

					// find all equal to pattern
					for(i=(k+1); i < datfelder.RowCount ; i++)
					{
						// Earlier rows are never compared again; they already had their turn as
						// the pattern.
						vergleichtext = "";
						int lengthpatterncounter = 0;
						// zum pattern hinzufügen
						foreach (string suchfeld in suchfelder)
						{
							// A field is handled in one of three ways. If it is empty in the
							// pattern row, it is skipped. If it is filled in row i, its text is
							// appended. If it is empty only in row i, spaces of the pattern
							// field's length are appended, so later fields keep their positions.
							// Example: pattern "Meier" + "Köln" with Ort empty in row i gives the
							// text "Meier" plus 4 spaces.
							if (!nulllengthpattern.Contains(suchfeld))
							if (Convert.ToString(datfelder[i,suchfeld]) != "")
							{
								strEq = Convert.ToString(datfelder[i,suchfeld]);
								for(j=0; j < strEq.Length; j++)
								{
									if(strEq[j] == ' ')
										strEq = strEq.Remove(j,1);
								}
								vergleichtext += strEq;
							}
							else
							{	//leere felder auffüllen
								vergleichtext = vergleichtext.PadRight((int)(lengthpattern[lengthpatterncounter])+vergleichtext.Length,' ');
							}
							// The counter advances for skipped fields too, so it stays aligned
							// with lengthpattern.
							lengthpatterncounter++;
						}
						
		
						// matching process
						if (vergleiche(vergleichpattern,vergleichtext,gleichheit) >= gleichheit)
						{	//wenn gleich
							//prüfen ob Eintrag bereits in Unter- Dublette mit höherer Priorität enthalten ist
							alreadyin = false;
							// A row that is already in another group is not added a second time.
							// Each record belongs to at most one group.
							foreach (dublette dub in dubletten)
								if (dub.Dubletten.Contains(datfelder[i,0]))
									alreadyin = true;
							//Prüfung ob bereits für diesen Pattern gesucht worden ist
							if (alreadyin == false)
							{
								//Alle Elemente der Dublettenliste durchsuchen und überprüfen ob dieser Pattern schon erkannt worden ist
								foreach (dublette dub in dubletten)
									//wenn Eintrag bereits vorhanden
									if(dub.id == (int) datfelder[k,0])
									{
										// The foreach yields a copy of the struct, but the copy
										// refers to the same ArrayList, so this Add reaches the
										// stored group.
										if (!dub.Dubletten.Contains((int)datfelder[i,0]))
											dub.Dubletten.Add((int)datfelder[i,0]);
										alreadyin = true;
									}
				
								if (alreadyin == false)
								{
								// The first match for row k opens a new group, with k as its id.
								dublette dub = new dublette();
								dub.id = (int)datfelder[k,0];
								dub.Dubletten = new System.Collections.ArrayList();
								dub.Dubletten.Add((int)datfelder[i,0]);
								dubletten.Add(dub);		//zur Dublettenliste hinzufügen
								}
							}
						}
					}
					nulllengthpattern.Clear();
					lengthpattern.Clear();
				}
			}
			// This empties the list the caller passed in. UniqueTest therefore hands over a clone
			// on each pass.
			suchfelder.Clear();
			return true;
		}

		#region Unique Test
		/// <summary>
		/// Testmethode zur Ermittlung der Anzahl der Dubletten in Bezug auf die übergebene unique-Spalte des Tables
		/// gefundene Dubletten können pro setTable im unidubletten-Objekt abgefragt werden
		/// </summary>
		/// <param name="gleichheit">gewünschte Gleichheit als % Wert</param>
		/// <param name="suchfelder">ArrayList mit den Spaltenbezeichnungen</param>
		/// <param name="unique">Spalte des Tables welche die Unterteilung darstellt</param>
		protected bool UniqueTest (int gleichheit, System.Collections.ArrayList suchfelder, string unique)
		{
			//Query String für FenvitoDataTable
			FenvitoDataTable tab;
			// Collects the distinct values of the unique column in first-seen order. Each value
			// must be convertible to int.
			tab = new FenvitoDataTable(dbConn, "select "+unique+" from "+table);
			System.Collections.ArrayList values = new System.Collections.ArrayList();
			//Erstellung ArrayList der zu untersuchenden Zeilen
			for (int i = 0; i < tab.RowCount; i++)
			{
				if (values.Contains(Convert.ToInt32(tab[i,0])) == false)
					values.Add(Convert.ToInt32(tab[i,0]));
			}

			//Leeren von unidubletten
			unidubletten.Clear();
			System.Collections.ArrayList sf;
				
			foreach (int val in values)
			{
				// Replaces any earlier append, including a where clause set by
				// setTableSinglePrimary.
				append = "where "+table+"."+unique+" = "+val;
				// A clone is needed because Test clears the list it receives.
				sf = (System.Collections.ArrayList)suchfelder.Clone();
				Test(gleichheit, sf);

				if (dubletten.Count > 0)
				{
					//Save unity
					unidublette unisaver = new unidublette();
					unisaver.uniid = val;
					unisaver.Dubletten = new System.Collections.ArrayList();
					// A clone is needed because the next Test call clears dubletten.
					unisaver.Dubletten = (System.Collections.ArrayList)dubletten.Clone();
					this.unidubletten.Add(unisaver);
				}
			}
			return true;
		}

		#endregion
		#region int vergleiche(string pattern, string text, int gleichheit)

		/// <summary>
		/// Methode, die int je nachdem ob Pattern und Text 
		/// in Bezug auf die übergeben gleichheit in Prozent übereinstimmen, zurückgibt
		/// </summary>
		/// <param name="pattern">Vergleichsstring</param>
		/// <param name="text">Vergleichstring</param>
		/// <param name="gleichheit">Gleichheitsprozent</param>
		/// <returns></returns>
		protected int vergleiche (string pattern, string text, int gleichheit)
		{
			// convert pattern and text from string to lower
			string pattr = pattern.ToLower();
			string txt = text.ToLower();

			// storing the maximum length of two compared texts
			// reducing the time processing (time cost)
	
			int maxlength;
			if (pattr.Length < txt.Length)
				maxlength = txt.Length;
			else
				maxlength = pattr.Length;
			
			// storing the needed gleichheit as index
			double neededgleich = (maxlength * gleichheit)/100;

			// denoting begin's position
			int anz = 0;

			// blanking-filling method
			if(pattr.Length < maxlength)
				pattr = pattr.PadRight(maxlength,' ');
			if(txt.Length < maxlength)
				txt = txt.PadRight(maxlength,' ');
            
			// processing
			for(int i=0; i<maxlength; i++)
			{
			
				if(pattr[i] == txt[i]){// counting the equal chars
					anz++;
				} 
				else 
				{
					//if the rest of chars could not reach the 
					//equal percentage , go out from the function
					if (anz + (maxlength-1)-i < neededgleich)
						return 0;
				}
			}
			
			// if there is one char equal then calculate 
			// equality relative to the pattern string
			if (anz != 0)
			{
				// Integer division truncates. For example 2 of 3 positions gives 66.
				return (Convert.ToInt32((anz * 100) / maxlength));
			}
			//else return zero (0)
			else 
				return 0;		 
		}

		#endregion
		#endregion
		#region weitere Methoden
		/// <summary>
		/// Returns the first column of every row of "show tables".
		/// </summary>
		public static System.Collections.ArrayList getTablenames ()
		{
            //Tablerückgabe
            System.Collections.ArrayList tables = new System.Collections.ArrayList();
			
			using (var dr = User.Current.Datenbankverbindung.getResultReaderEx ("show tables"))
			{
				while (dr.Read())
				{
					tables.Add(dr.GetString(0));
				}
			}

			// returnning the tables 
			return tables;
		}

		///<summary>
		///eingegebenen DataTablenamen nach relevanten Primärschlüssel durchsuchen
		///</summary>
		private System.Collections.ArrayList getPrimaryKeys ()
		{
			// Returns null when no table has been set.
			if (table == "") return null;

			FenvitoDataTable keys = new FenvitoDataTable(User.Current.Datenbankverbindung, "show keys from "+table);
			System.Collections.ArrayList returnstr = new System.Collections.ArrayList();
			
			//überprüfung nach relevanten Primärschlüssel im übergebenen Datatable
			for (int i =0; i< keys.RowCount;i++)
			{	
				// In the "show keys" result, column 2 is the key name and column 4 is the column
				// name.
				if (keys[i,2].ToString() == "PRIMARY")
					returnstr.Add(keys[i,4]);
			}
			return returnstr;
		}

		private System.Collections.ArrayList getIDs ()
		{
			if (table == "") return null;
			
			System.Collections.ArrayList returnstr = new System.Collections.ArrayList();
            using (var ids = User.Current.Datenbankverbindung.getResultReaderEx("Select " + primarykey + " from " + table + " " + append))
            {
                while (ids.Read())
                {
                    returnstr.Add(ids.GetInt32(primarykey));
                }
            }
			return returnstr;
		}

		private System.Collections.ArrayList getKeyColumns ()
		{
			if (table == "") return null;
			
			FenvitoDataTable keys = new FenvitoDataTable(User.Current.Datenbankverbindung, "show keys from "+table);
			System.Collections.ArrayList returnstr = new System.Collections.ArrayList();
			
			for (int i =0; i<keys.RowCount;i++)
			{
				// A column is listed once for every key it belongs to, so names can repeat.
				returnstr.Add(keys[i,4]);
			}
			return returnstr;
		}

		private System.Collections.ArrayList getColumns ()
		{
			if (table == "") return null;
			
			FenvitoDataTable keys = new FenvitoDataTable(User.Current.Datenbankverbindung, "show columns from "+table);
			System.Collections.ArrayList returnstr = new System.Collections.ArrayList();
			
			for (int i =0; i<keys.RowCount;i++)
			{
				returnstr.Add(keys[i,0]);
			}
			return returnstr;
		}

		#endregion

		#region setGetColumns

		/// <summary>
		/// Diese Methode ist für die Anwendung gewählt worden um die Datenbanktypspezifischen Präfixe zu
		/// Entfernen-> Beispiel: art_kurztext -> kurztext, blob_infotext -> infotext
		/// </summary>
		/// <returns>Gibt den string array mit den Spaltennamen zurück</returns>
		public System.Collections.ArrayList[] getNonKeyColumns ()
		{
			if (table == "")
				throw new System.ArgumentException(Fenvito.Globalization.Sprachtools.Translate("Rufen Sie erst setTableSinglePrimary auf um eine Tabelle zu wählen."));
			
			FenvitoDataTable columns = new FenvitoDataTable(User.Current.Datenbankverbindung, "show columns from "+table);
			
			//textColumns[0] beinhaltet die zu verändernen Spalten
			System.Collections.ArrayList[] textColumns = new System.Collections.ArrayList[2];
			textColumns[0] = new System.Collections.ArrayList();
			textColumns[1] = new System.Collections.ArrayList();

			for (int i =0; i < columns.RowCount; i++)
			{
				// Column 3 of "show columns" is the key marker. Only columns without any key are
				// taken.
				if (columns[i,3].ToString() == "" )
				{
					//doesn't have any key
					textColumns[0].Add(columns[i,0]);
				}

			}
			//clone the textColumns to textColumns[1]
			foreach (string tc0 in textColumns[0])
			{
				textColumns[1].Add(tc0);
			}
			//extract from names the database type
			string newstr = "";
			for (int i=0; i < textColumns[1].Count; i++)
			{
				newstr = textColumns[1][i].ToString();
				// The longer prefixes "blob" and "datetime" are checked before "b" and "date".
				// TrimStart removes every leading repeat, so "aabc" becomes "bc". Remove drops
				// exactly the length of the prefix.
				if (newstr.StartsWith("a"))
				{
					newstr = newstr.TrimStart('a');
				}
				else if (newstr.StartsWith("e"))
				{
					newstr = newstr.TrimStart('e');
				}
				else if (newstr.StartsWith("x"))
				{
					newstr = newstr.TrimStart('x');
				}
				else if (newstr.StartsWith("blob"))
				{
					newstr = newstr.Remove(0,4);
				}
				else if (newstr.StartsWith("b"))
				{
					newstr = newstr.TrimStart('b');
				}
				else if (newstr.StartsWith("fp"))
				{
					newstr = newstr.Remove(0,2);
				}
				else if (newstr.StartsWith("datetime"))
				{
					newstr = newstr.Remove(0,8);
				}
				else if (newstr.StartsWith("date"))
				{
					newstr = newstr.Remove(0,4);
				}
				textColumns[1][i] = newstr;
			}

			return textColumns;
		}

		/// <summary>
		/// Diese Methode ist für die Anwendung gewählt worden um die Datenbanktypspezifischen Präfixe zu
		/// Entfernen->Präfixsuche
		/// </summary>
		/// <returns>Gibt den string array mit den Spaltennamen zurück</returns>
		public System.Collections.ArrayList[] getNonKeyColumns (string prefix)
		{
			if (table == "")
				throw new System.ArgumentException(Fenvito.Globalization.Sprachtools.Translate("Rufen Sie erst setTableSinglePrimary auf um eine Tabelle zu wählen."));
			
			FenvitoDataTable columns = new FenvitoDataTable(User.Current.Datenbankverbindung, "show columns from "+table);
			
			//textColumns[0] beinhaltet die zu verändernen Spalten
			System.Collections.ArrayList[] textColumns = new System.Collections.ArrayList[2];
			textColumns[0] = new System.Collections.ArrayList();
			textColumns[1] = new System.Collections.ArrayList();

			for (int i =0; i < columns.RowCount; i++)
			{
				if (columns[i,3].ToString() == "" && columns[i,0].ToString().StartsWith(prefix))
				{
					//doesn't have any key
					textColumns[0].Add(columns[i,0]);
				}

			}
			//clone the textColumns to textColumns[1]
			foreach (string tc0 in textColumns[0])
			{
				// The StartsWith check above ensures the name is at least as long as the prefix.
				// Index i in [1] belongs to index i in [0].
				textColumns[1].Add((tc0.ToString().Remove(0,prefix.Length)));
			}
			
			return textColumns;
		}

		/// <summary>
		/// Joint den übergebenen Table auf den 2 dimensionalen Array
		/// Aufbau des Übergabearrays: ArrayList[0] enthält die zu Filternden Attribute den 2ten Array teilen sich diese Attribute mit dem zu Joinenden Table.
		/// Aufbau des Rückgabearrays: ArrayList[1] besteht aus den zu Filternden Attributen
		/// ArrayList [0] aus den zu Filternden Attributen und den Joinattributen
		/// Hinweis!Es werden nur Attribute aus den Joinauburteilungen herausgefischt, diese müssen für den Schlüssel unwesentlich sein, werden mit einem a weitergeführt
		/// und sind varchar
		//  Beispiel: Art1 hat eine Artikelauszeichnung enthalten diese sind: aAuszeichnung1
		/// </summary>
		/// <param name="textColumns"></param>
		/// <param name="TableToJoin"></param>
		/// <returns></returns>
		public System.Collections.ArrayList[] joinTable (System.Collections.ArrayList[] textColumns, string TableToJoin)
		{

			// The array passed in is changed and returned.
			if (textColumns.Length != 2) throw new System.ArgumentException(Fenvito.Globalization.Sprachtools.Translate("textColumns muss 2 Dimensionen besitzen"));

			
			FenvitoDataTable columns = new FenvitoDataTable(User.Current.Datenbankverbindung, "show columns from "+TableToJoin);
			
			//textColumns[0] beinhaltet die zu verändernen Spalten
			for (int i =0; i < columns.RowCount; i++)
			{
				// Only columns of the joined table that have no key and start with "a" are added.
				if (columns[i,3].ToString() == "" && columns[i,0].ToString().StartsWith("a"))
				{
					//doesn't have any key
					textColumns[0].Add(columns[i,0]);
				}

			}
			// [1] is rebuilt after sorting, so its indices match [0] again. The first character is
			// cut from every name, including the base table's names.
			textColumns[0].Sort();
			textColumns[1].Clear();

			//clone the textColumns to textColumns[1]
			foreach (string tc0 in textColumns[0])
			{
				textColumns[1].Add(tc0.ToString().Remove(0,1));
			}

			return textColumns;
		}

		#endregion
	}
}
