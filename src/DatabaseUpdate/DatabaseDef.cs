/*
 * Compares the schema of a new and an old MySQL database and writes an update script that brings
 * the old one to the new structure. Stored table and field renames for a version are read from and
 * written back to the db_updates schema by Load_FieldMapping and SaveZ. The loaders build TableDef
 * arrays for both sides, and CompareTables pairs them and tags tables, fields, keys and
 * constraints through CompareFields, CompareKeys and CompareConstraints. _tabula_rasa turns those
 * tags into ordered statements, inserts stored script blocks, and splits the text into numbered
 * .sql files at $DLL_n$ markers. Load_FieldMapping must run before the first tabula_rasa, because
 * Load_OldDB reads Tables, CompareTables reads Table_Mapping and Append_Script reads the Scripts
 * rows.
 */
namespace DatabaseUpdate
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.IO;
	using System.Text;

	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;

	using Benutzerverwaltung;

	using Fenvito.Globalization;


	public class DatabaseDef
	{
#		region private stuff

		/// <summary>
		/// Script text in output order: header, section comments, stored statement blocks, ALTER
		/// statements and the $DLL_n$ markers at which the writer moves to the next file.
		/// </summary>
		private ArrayList script = new ArrayList();

		private DB_Connection dbc;

		/// <summary>
		/// user_neu supplies the new schema, user_alt the old one, and user_upd the connection used
		/// for db_updates.
		/// </summary>
		private User user_neu, user_alt, user_upd;

		private string db_alt, db_neu;

		/// <summary>
		/// Definitions read from the new (N) and old (A) database; the Compare methods set their
		/// tags and the script builder reads them.
		/// </summary>
		public TableDef[] tblDefN, tblDefA;

		/// <summary>
		/// One entry per table found on both sides, holding its field, key and constraint pairs and
		/// the PStat flags of the parts that matched.
		/// </summary>
		public Table_Pair[] tab_pairs;

		/// <summary>
		/// Explicit list of new-side tables; when set, _tabula_rasa loads these tables instead of
		/// running SHOW TABLES.
		/// </summary>
		public readonly string[] tableNames;

#		endregion



		public readonly string Version = "";

		/// <summary>
		/// Base path of the output; each script file is this path plus '-&lt;n&gt;.sql'.
		/// </summary>
		public readonly string UpdateFileName = "";

		/// <summary>
		/// Number of output files: one before the first marker plus one for each position
		/// Append_Script can split at.
		/// </summary>
		public readonly int max_scripts = 0;


		/// <summary>
		/// Rows from db_updates: the Updates row for Version, its Scripts rows and its Tabellen
		/// rows. Tabellen carries an extra Exists column that SaveZ uses to mark rows still in use.
		/// </summary>
		internal FenvitoDataTable zdtUpd,
														 zdtTab,
														 zdtScripts;

		/// <summary>
		/// Table_Mapping maps an old table name to its new name; Tables maps an old table name to a
		/// SortedList of old field name to new field name.
		/// </summary>
		public  SortedList Table_Mapping,
													 Tables;


		#region Constructor/Initialisations

		public DatabaseDef()
		{
			this.user_neu =
			this.user_alt =
			this.user_upd = null;

			this.max_scripts = 0;

			this.dbc = null;

		}


		/// <summary>
		/// Uses one user and connection for both the new side and db_updates; the given table names
		/// replace SHOW TABLES when the new side is loaded.
		/// </summary>
		public DatabaseDef(User user, string[] TableNames)
		{
			this.user_neu = user;
			this.user_alt = null;
			this.user_upd = user;

			this.max_scripts = 0;

			this.tableNames = TableNames;

			this.dbc = user.Datenbankverbindung;
		}


		/// <summary>
		/// Full comparison: User1 is the new side, User2 the old side, and User_Upd provides the
		/// connection for db_updates.
		/// </summary>
		public DatabaseDef(User User1, User User2, User User_Upd, string Version)
		{
			this.user_neu = User1;
			this.user_alt = User2;
			this.user_upd = User_Upd;

			this.dbc = this.user_upd.Datenbankverbindung;

			this.Version = Version;

			// Example: Version "3.2.1" gives <temp>DBUpdate-3_2_1, so the files are
			// DBUpdate-3_2_1-0.sql, DBUpdate-3_2_1-1.sql and so on.
			this.UpdateFileName = Path.GetTempPath() + "DBUpdate-" + Version.Replace('.', '_');

			max_scripts = 1;	// 'Statements' in Tablestructure + ScriptID=0

			// Adds one file for each active entry in Support.Aktiv[1..5], the positions where
			// Append_Script emits a marker. Example: with entries 2 and 4 active, max_scripts is
			// 3.
			for (int i = 1; i < 6; i++)
				if (Support.Aktiv[i]) max_scripts++;
		}


		/// <summary>
		/// Reads the stored rename mappings for Version into Table_Mapping and Tables, and keeps
		/// the Updates, Scripts and Tabellen rows open for SaveZ and Append_Script. The current
		/// database name is saved first and selected again at the end.
		/// </summary>
		public void Load_FieldMapping()
		{
			string fdb = this.dbc.Database;

			this.dbc.nonquery("use db_updates");

			// Backslashes and single quotes in the version are doubled before it is placed in the
			// SQL literal.
			this.zdtUpd = new FenvitoDataTable(this.dbc, "updates", @"SELECT * FROM Updates WHERE aVersion='" + this.Version.Replace("\\", "\\\\").Replace("'", "''") + @"'", null, new string[] {"UpdateID"});
			if (this.zdtUpd.RowCount == 0)
				throw new Exception(Sprachtools.Translate("Keine Updateversion gefunden."));

			this.zdtScripts = new FenvitoDataTable(this.dbc, "Scripts", @"SELECT * FROM Scripts WHERE UpdateID=" + this.zdtUpd.GetString("UpdateID"), null, new string[] {"ScriptID"});

			ColumnDescriptor[] zcd = {new ColumnDescriptor("Exists", "Byte")};
			this.zdtTab = new FenvitoDataTable(this.dbc, "Tabellen", @"SELECT * FROM Tabellen WHERE UpdateID=" + this.zdtUpd.GetString("UpdateID"), zcd, new string[] {"TabelleID"});


			this.Tables = new SortedList(this.zdtTab.RowCount);

			SortedList fm;
			FenvitoDataTable zdtFelder;
			string TabName,
						 TabName_Neu;
			int iTabID;


			this.Table_Mapping = new SortedList();

			this.zdtTab.First();

			while (!this.zdtTab.EOF)
			{
				TabName = this.zdtTab.GetString("aName");
				TabName_Neu = this.zdtTab.GetString("aName_Neu");

				// Only rows with a non-empty new name become table renames; rows kept only for
				// their field list add nothing here.
				if (TabName_Neu != "")
					this.Table_Mapping.Add(TabName, TabName_Neu);

				// Column 0 is used as the table id that Felder rows refer to.
				iTabID = zdtTab.GetInt32(0);

				zdtFelder = new FenvitoDataTable(this.dbc, "Felder", @"SELECT * FROM Felder WHERE TabelleID=" + iTabID, null, new string[] {"FeldID"});
				// A table gets an entry in Tables only if it has at least one Felder row.
				if (zdtFelder.RowCount > 0)
				{
					fm = new SortedList(zdtFelder.RowCount);

					this.Tables.Add(TabName, fm);

					zdtFelder.First();

					while (!zdtFelder.EOF)
					{
						fm.Add(zdtFelder.GetString("aName"), zdtFelder.GetString("aName_Neu"));

						zdtFelder.Next();
					}
				}

				this.zdtTab.Next();
			}

			this.dbc.nonquery("use " + fdb);
		}


		/// <summary>
		/// Writes the current table and field mappings from tab_pairs back to db_updates. It saves
		/// Scripts, adds or updates Tabellen and Felder rows, and removes rows that no mapping
		/// still needs. Errors are reported through FenvitoEvents and not thrown, and the previous
		/// database is selected again whenever the connection is still open.
		/// </summary>
		public void SaveZ()
		{
			string fdb = this.dbc.Database;

			try
			{
				this.dbc.nonquery("use db_updates");

				this.zdtScripts.Update();


				int	iUpdID	= this.zdtTab.GetOrdinal("UpdateID"),
							iName		= this.zdtTab.GetOrdinal("aName"),
							iName_N	= this.zdtTab.GetOrdinal("aName_Neu");


				string TabName;
				int i;
				foreach (Table_Pair tp in this.tab_pairs)
				{
					TabName = tp.A.Name;

					i = this.Table_Mapping.IndexOfKey(TabName);
					// A table row is kept when the table has a rename in Table_Mapping or at least
					// one field mapping; otherwise the else-branch below removes its rows.
					if (i != -1  ||  tp.A.Field_Mapping.Count != 0)
					{
						// Looks up the row by old name. A missing row is added with the mapped new
						// name, or with an empty new name when only fields are mapped.
						if (!this.zdtTab.LocateEx("aName", TabName))
						{
							// new Entry in Tables
							this.zdtTab.AddRow();
							
							this.zdtTab[iUpdID]	=	this.zdtUpd.GetInt32("UpdateID");
							this.zdtTab[iName]	=	TabName;
							if (i != -1)
								this.zdtTab[iName_N]	=	this.Table_Mapping[TabName];
							else
								this.zdtTab[iName_N]	=	"";
						}
						else
						{
							// active Entry in Tables
							if (this.zdtTab.GetString(iName) != TabName)
								this.zdtTab[iName] = TabName;

							if (tp.A.Field_Mapping.Count != 0  &&  i != -1 
									&&  this.zdtTab.GetString(iName_N) != this.Table_Mapping[TabName].ToString())
									this.zdtTab[iName_N] = this.Table_Mapping[TabName];
						}

						// Marks the row as in use so the backward sweep after the loop keeps it.
						this.zdtTab["Exists"] = 1;



						// update Fieldslists...
						if (tp.A.Field_Mapping.Count != 0)
						{
							// A new row is written first so that column 0 holds a table id for the
							// Felder rows to reference.
							if (this.zdtTab.IsNew())
								this.zdtTab.Update();

							// open 'Felder' with actual TableID
							int TabID = this.zdtTab.GetInt32(0);
							ColumnDescriptor[] zcd = {new ColumnDescriptor("Exists", "Byte")};

							FenvitoDataTable zdtFelder	=	
								new FenvitoDataTable(
									this.dbc, 
									"Felder", 
									"SELECT * FROM Felder WHERE TabelleID=" + TabID, 
									zcd, 
									new string[] {"FeldID"});


							// check/update Feldlist
							foreach(object oKey in tp.A.Field_Mapping.Keys)
							{
								string feldName = (string) oKey;


								// Each field mapping becomes a Felder row keyed by old name; the
								// new name is written only when it differs.
								if (!zdtFelder.LocateEx("aName", feldName))
								{
									// new Entry in Felder
									zdtFelder.AddRow();

									zdtFelder["TabelleID"] = TabID;
									zdtFelder["aName"] = feldName;
									zdtFelder["aName_Neu"] = tp.A.Field_Mapping[feldName];
								}
								else
								{
									// update active Entry in Felder
									if (zdtFelder.GetString("aName") != feldName)
										zdtFelder["aName"] = feldName;

									string neuerFeldName = tp.A.Field_Mapping[feldName].ToString();

									if (zdtFelder.GetString("aName_Neu") != neuerFeldName)
										zdtFelder["aName_Neu"] = neuerFeldName;
								}

								zdtFelder["Exists"] = 1;
							}



							// delete unused entries from list
							zdtFelder.Last();
							// Walks from the last row toward the first and deletes rows whose
							// Exists value stayed null, meaning fields no longer in Field_Mapping.
							// The cursor moves back only when a row is kept.
							while (!zdtFelder.BOF)
							{
								if (zdtFelder.GetValue("Exists") == null)
									zdtFelder.DeleteRow();
								else
									zdtFelder.Prior();
							}


							if (zdtFelder.IsTableModified())
								zdtFelder.Update();
						}
					}
					else if (this.zdtTab.LocateEx("aName", TabName))
					{
						// delete entry in Feldlist and Tables
						this.dbc.nonquery(@"DELETE FROM Felder WHERE TabelleID=" + this.zdtTab.GetString("TabelleID"));

						// The table no longer has any mapping, so its Felder rows are deleted, and
						// its Tabellen row is deleted here only when it has no new name.
						if (this.zdtTab.GetString("aName_Neu") == "")
							this.zdtTab.DeleteRow();
					}
				}


				// delete unused entries from list
				this.zdtTab.Last();
				// Same backward sweep for Tabellen: rows not marked Exists during this pass are
				// deleted.
				while (!this.zdtTab.BOF)
				{
					if (this.zdtTab.GetValue("Exists") == null)
						this.zdtTab.DeleteRow();
					else
						this.zdtTab.Prior();
				}



				// update Tables
				if (this.zdtTab.IsTableModified()) 
					this.zdtTab.Update();
			}
			catch (Exception e)
			{
				FenvitoEvents.Notification(e, Sprachtools.Translate("Fehler"));
			}
			finally
			{
				// Selects again the database that was active before the switch to db_updates.
				if (this.dbc.State == ConnectionState.Open)
					this.dbc.nonquery("use " + fdb);
			}
		}




		private char[] cc = {'\'', '`'};

		/// <summary>
		/// Returns the text between the first and last character when the string starts and ends
		/// with a quote or backtick, and an empty string otherwise. Example: "`id`" gives "id", and
		/// "id" gives "".
		/// </summary>
		private string Cleaner(string s)
		{
			string t = "";

			if (s.IndexOfAny(cc) == 0  &&  s.LastIndexOfAny(cc) == s.Length - 1)
				t = s.Substring(1, s.Length -2);

			return t;
		}
#		endregion



#		region Progress-Event

		/// <summary>
		/// Raised with a null sender. Percent updates and the two script-phase notices pass null
		/// args; a failed first run passes an empty EventArgs.
		/// </summary>
		public event EventHandler Progress;


		/// <summary>
		/// max_lines is the expected number of steps, line_count the steps taken, and last_percent
		/// the threshold the next percentage must exceed. After the scripts are written, max_lines
		/// holds the number of lines written.
		/// </summary>
		internal int max_lines = 0,
								 last_percent = 0,
								 line_count;

		/// <summary>
		/// Non-null args are forwarded as they are. Null args mean a step update, which fires only
		/// when max_lines is set and the percentage passes last_percent.
		/// </summary>
		internal void OnProgress(EventArgs e)
		{
			if (this.Progress != null)
			{
				if (e != null)
					this.Progress(null, e);
				else
					if (max_lines != 0)
				{
					int ip = (this.line_count * 100) / max_lines;
					if ((ip > this.last_percent) && (ip <= 100))
					{
						// Example: line_count 30 and max_lines 200 give 15. If last_percent is 10,
						// the event fires and the threshold becomes 19, so the next event needs 20
						// percent.
						this.last_percent = ip+4;
						this.Progress(null, e);
					}
				}
			}
		}
#		endregion



#		region tabula-rasa-Functions

		/// <summary>
		/// True means both schemas match and nothing was written. False means scripts were written
		/// or an exception was swallowed; on a first run, a failure also raises Progress with empty
		/// args.
		/// </summary>
		public bool tabula_rasa(bool bFirstRun)
		{
			try
			{
				return _tabula_rasa(bFirstRun);
			}
			catch (Exception)
			{
				if (bFirstRun)
					this.OnProgress(new EventArgs());

				return false;
			}
		}


		private string _SQL = @"SHOW TABLES";


		/// <summary>
		/// Builds the old-side definitions, attaches the stored field mapping of each table listed
		/// in Tables, and counts one progress step per table.
		/// </summary>
		public void Load_OldDB()
		{
			DB_Connection dbConn = user_alt.Datenbankverbindung;

			this.db_alt = dbConn.Database;

			IList tables = dbConn.getSingleColumn_Raw(this._SQL);
			this.tblDefA = new TableDef[tables.Count];

			int i = 0;
			int ti;
			foreach(string strTable in tables)
			{
				this.tblDefA[i] = new TableDef(dbConn, strTable);

				ti = Tables.IndexOfKey(strTable);
				if (ti != -1)
					this.tblDefA[i].Field_Mapping = Tables.GetByIndex(ti) as SortedList;

				++i;

				this.line_count++;
				this.OnProgress(null);
			}


			// The cast to object compares references, so the user is logged out only when it is a
			// different object from the update user.
			if ((object) user_alt != (object) user_upd)
				user_alt.LogoutEx();
		}


		/// <summary>
		/// Attaches the mappings in Tables to the old definitions again; a table without an entry
		/// has its current Field_Mapping emptied.
		/// </summary>
		public void Refresh_FieldMapping()
		{
			int i = 0;
			int ti;
			foreach(TableDef td in this.tblDefA)
			{
				ti = Tables.IndexOfKey(td.Name);
				if (ti != -1)
					this.tblDefA[i].Field_Mapping = Tables.GetByIndex(ti) as SortedList;
				else
					this.tblDefA[i].Field_Mapping.Clear();

				++i;
			}
		}


		public void Load_NewDB()
		{
			DB_Connection dbConn = user_neu.Datenbankverbindung;

			this.db_neu = dbConn.Database;

			IList tables = dbConn.getSingleColumn_Raw(this._SQL);
			// Example: 20 tables give a target of 66 steps. Steps are counted here, in Load_OldDB,
			// in CompareTables and in the script loop over old tables.
			this.max_lines = System.Convert.ToInt32(tables.Count * 3.3);
			this.tblDefN = new TableDef[tables.Count];

			int i = 0;
			foreach(string strTable in tables)
			{
				this.tblDefN[i] = new TableDef(dbConn, strTable);

				++i;

				this.line_count++;
				this.OnProgress(null);
			}


			if ((object) user_neu != (object) user_upd)
				user_neu.LogoutEx();
		}



		/// <summary>
		/// Same as Load_NewDB, but loads only the tables named in the constructor.
		/// </summary>
		public void Load_NewDB_Ex()
		{
			DB_Connection dbConn = user_neu.Datenbankverbindung;

			this.db_neu = dbConn.Database;

			this.max_lines = System.Convert.ToInt32(this.tableNames.Length * 3.3);
			this.tblDefN = new TableDef[this.tableNames.Length];

			int i = 0;
			foreach(string strTable in this.tableNames)
			{
				this.tblDefN[i] = new TableDef(dbConn, strTable);

				++i;

				this.line_count++;
				this.OnProgress(null);
			}


			if ((object) user_neu != (object) user_upd)
				user_neu.LogoutEx();
		}



		// Appends the Statement of Scripts[Position] 
		// to the end of this.script
		void Append_Script(int pos)
		{
			// Positions 1 to 5 emit a $DLL_n$ marker when active in Support.Aktiv, and the writer
			// starts the next file after each marker. Positions 0 and 6 never split the output.
			switch (pos)
			{
				case 0:
				case 6:
					break;

				default:
					if (Support.Aktiv[pos]) {
						this.script.Add("\r\n$DLL_" + pos + "$;");
					}
					break;
			}

			// The Scripts cursor is restored after a successful lookup; a stored block for this
			// position follows a "--" line.
			int cp = this.zdtScripts.Cursor;
			if (this.zdtScripts.Locate("Position", pos.ToString()))
			{
				this.script.Add("--");

				this.script.Add(this.zdtScripts.GetString("Statements"));
				this.zdtScripts.MoveTo(cp);
			}
		}


		// #param#		bFirstRun  =  false: NewDB and OldDB were not build newly!
		bool _tabula_rasa(bool bFirstRun)
		{
			// Clearing max_lines means only a first run, whose loaders set it again, reports
			// percent progress. Later runs reuse the existing definitions with their tags reset.
			this.max_lines = 0;

			if (bFirstRun)
			{
				// neu aufbauen
				if (this.tableNames == null)
					this.Load_NewDB();
				else
					this.Load_NewDB_Ex();

				this.Load_OldDB();
			}
			else
			{
				// reset Tags
				foreach (TableDef td in this.tblDefA)
					td.Reset();

				foreach (TableDef td in this.tblDefN)
					td.Reset();
			}



			// compare TableDef and save result
			if (this.tblDefN != null  &&  this.tblDefA != null)
				this.tab_pairs = this.CompareTables(this.tblDefN, this.tblDefA, this);


			// Datenbank unterschiedlich?
			bool bNoUpdate = this.tab_pairs.Length > 0  &  this.tblDefA.Length == this.tblDefN.Length;

			// The schemas count as equal only when at least one pair exists, both sides have the
			// same number of tables, and every pair has PStat Full. In that case the update file
			// is removed, ignoring errors, and true is returned.
			if (bNoUpdate)
				foreach (Table_Pair tp in this.tab_pairs)
					if (tp.PStat != PairStatus.Full)
					{
						bNoUpdate = false;
						break;
					}

			if (bNoUpdate)
			{
				if (System.IO.File.Exists(this.UpdateFileName))
				{
					try
					{
						System.IO.File.SetAttributes(this.UpdateFileName, System.IO.FileAttributes.Normal);
						System.IO.File.Delete(this.UpdateFileName);
					}
					catch
					{
					}
				}

				// nichts zu tun...
				return true;
			}



			// 2. correct/update list of T/F/K/C with stat modified
			int k = -1;

			string TabName;
			// Step 2: in each pair with differences, every changed or dropped key is looked up in
			// all pairs' constraints. A constraint that references the key by table name and exact
			// column string is retagged so it is dropped and recreated around the key change.
			foreach(Table_Pair tp in this.tab_pairs)
			{
				if (tp.PStat != PairStatus.Full)
				{
					// Key not equal?
					foreach(Key_Pair kp in tp.KP)
					{
						if (kp.Tag != StatusTag.Equal)
						{
							k = -1;
							TabName = tp.N.Name;

							// Table_Pair is a value type, so tp2 is a copy. k tracks its index so
							// the PStat change lands in the array, while CP entries change in
							// place through the shared array.
							foreach(Table_Pair tp2 in this.tab_pairs)
							{
								k++;

								// find & update ConstraintDef which reference now modified key
								int m = FindConstrKey_Str(tp2.CP, TabName, kp.N.Columns_Str);
								// Removing the Constr flag means that pair no longer counts its
								// constraints as equal.
								if (m != -1)
								{
									tp2.CP[m].N.Tag = StatusTag.Modify;
									tp2.CP[m].Tag = StatusTag.Not_Equal;

									// Table with constraint is now handled/sorted by Constraints
									this.tab_pairs[k].PStat = 
										this.tab_pairs[k].PStat & ~PairStatus.Constr;
								}
							}
						}
					}


					// delete Keys
					foreach(KeyDef kyd in tp.A.Keys)
					{
						// Keys dropped from the old table are handled the same way, but the
						// constraint's old side is dropped and its new side added.
						if (kyd.Tag == StatusTag.Drop)
						{
							k = -1;
							TabName = tp.N.Name;

							foreach(Table_Pair tp2 in this.tab_pairs)
							{
								k++;

								// find & update ConstraintDef which reference now modified key
								int m = FindConstrKey_Str(tp2.CP, TabName, kyd.Columns_Str);
								if (m != -1)
								{
									tp2.CP[m].A.Tag = StatusTag.Drop;
									tp2.CP[m].N.Tag = StatusTag.Add;
									tp2.CP[m].Tag = StatusTag.Not_Equal;

									// Table with constraint is now handled/sorted by Constraints
									this.tab_pairs[k].PStat = 
										this.tab_pairs[k].PStat & ~PairStatus.Constr;
								}
							}
						}
					}
				}
			}
			// 2. end



			// 3. create scripts
			if (bFirstRun)
				this.Progress?.Invoke(null, null);

			// The script is rebuilt from scratch on each run.
			this.script.Clear();



			StringBuilder script_l = new StringBuilder(512);
			string version = "0.0.11";

			// The header names both databases; the old side's version is the fixed literal above,
			// the new side's is Version.
			script_l.Append("-- Updatescript: ").Append(user_alt.Datenbankverbindung.Database).Append(" (V").Append(version).Append(")  ->  ");
			script_l.Append(user_neu.Datenbankverbindung.Database).Append(" (V").Append(Version).Append(')');
			this.script.Add(script_l.ToString());

			script_l.Length = 0;

			// Position 0 only adds stored statements and never splits the file.
			Append_Script(0);
		


			//
			// Constraints löschen (Parent, Child)
			//
			this.script.Add("\r\n-- delete foreign keys");

			// Foreign keys are dropped first, before the keys and fields they depend on change.
			// Constraints of a dropped table are tagged Drop, then each old table gets one ALTER
			// TABLE with its Drop or Modify constraints. This loop also counts progress.
			foreach (TableDef td in tblDefA)
			{
				this.line_count++;
				this.OnProgress(null);

				// alle Constraints von Table, die gelöscht wird, entfernen
				if (td.Tag == StatusTag.Drop)
					foreach(ConstraintDef cd in td.Constraints)
						cd.Tag = StatusTag.Drop;
				

				script_l.Length = 0;
				// alle DropStatements der als DELETE/MODIFY markierten Constraints anhängen
				foreach(ConstraintDef cd in td.Constraints)
				{
					if (cd.Tag == StatusTag.Drop  ||  cd.Tag == StatusTag.Modify)
						script_l.Append(cd.Drop_Script());
				}

				if (script_l.Length > 0)
				{
					this.script.Add("ALTER TABLE `" + td.Name + @"`");
					
					// Cuts the last two characters of the final fragment and turns the character
					// before them into ';', which ends the statement.
					script_l.Length -= 2;
					script_l[script_l.Length-1] = ';';
					this.script.Add(script_l.ToString());
				}
			}




			//
			// Constraints löschen (Nur ihre ParentKeys, wurden sie in der letzten Schleife nicht gelöscht - modified)
			//
			this.script.Add("\r\n-- delete (modified) foreign keys");

			// Drops constraints tagged on the new side, such as those set to Modify in step 2,
			// which the old-side loop does not see.
			foreach (TableDef td in this.tblDefN)
			{
				script_l.Length = 0;
				// verbleibende DropStatements anhängen
				foreach(ConstraintDef cd in td.Constraints)
				{
					if (cd.Tag == StatusTag.Drop  ||  cd.Tag == StatusTag.Modify)
						script_l.Append(cd.Drop_Script());
				}

				if (script_l.Length > 0)
				{
					script_l.Length -= 2;
					script_l[script_l.Length-1] = ';';
					// Here the ALTER TABLE header goes into the same entry; the old-side sections
					// add it as a separate entry.
					script_l.Insert(0, "ALTER TABLE `" + td.Name +  "`\r\n");

					this.script.Add(script_l.ToString());
				}
			}

			this.Append_Script(1);




			//
			// Keys löschen
			//
			this.script.Add("\r\n-- delete keys");

			// Old keys tagged Drop or Modify are removed after the foreign keys that may use them.
			foreach (TableDef td in tblDefA)
			{
				script_l.Length = 0;
				foreach(KeyDef kyd in td.Keys)
				{
					if (kyd.Tag == StatusTag.Drop  ||  kyd.Tag == StatusTag.Modify)
						script_l.Append(kyd.Drop_Script());
				}

				if (script_l.Length > 0)
				{
					this.script.Add("ALTER TABLE `" + td.Name + @"`");
					
					script_l.Length -= 2;
					script_l[script_l.Length-1] = ';';
					this.script.Add(script_l.ToString());
				}
			}


			this.script.Add("\r\n-- delete (modified) keys");

			foreach (TableDef td in this.tblDefN)
			{
				script_l.Length = 0;

				if (script_l.Length > 0)
				{
					this.script.Add("ALTER TABLE `" + td.Name + @"`");
					
					script_l.Length -= 2;
					script_l[script_l.Length-1] = ';';
					this.script.Add(script_l.ToString());
				}
			}


			this.Append_Script(2);




			//
			// than delete fields
			//
			this.script.Add("\r\n-- delete tables/fields");
			
			// Dropped tables get a DROP statement; every other old table gets one ALTER TABLE with
			// its dropped fields.
			foreach (TableDef td in this.tblDefA)
			{
				// Drop table
				if (td.Tag == StatusTag.Drop)
				{
					this.script.Add(td.Drop_Script());
				}
				else
				{
					script_l.Length = 0;
					// OR 'Drop Field'
					foreach(FieldDef fd in td.Fields)
					{
						if (fd.Tag == StatusTag.Drop)
							script_l.Append(fd.Drop_Script());
					}

					if (script_l.Length > 0)
					{
						this.script.Add("ALTER TABLE `" + td.Name + @"`");

						script_l.Length -= 2;
						script_l[script_l.Length-1] = ';';
						this.script.Add(script_l.ToString());
					}
				}
			}

			this.Append_Script(3);




			//
			// renames tables/fields or create new ones
			//
			this.script.Add("\r\n-- create/rename tables/fields");

			// New tables are created, renamed or altered, and then each table's field and key
			// changes go into one ALTER TABLE.
			foreach (TableDef td in this.tblDefN)
			{
				switch (td.Tag)
				{
					case StatusTag.Add :
						// A created table already contains its fields and keys, so the rest of the
						// loop is skipped.
						this.script.Add(td.Create_Script());
						// TableDef ist mit allen Feldern/Keys angelegt
						continue;

					case StatusTag.Rename :
						this.script.Add(td.Rename_Script());
						break;

					case StatusTag.Modify :
						this.script.Add(td.Alter_Script());
						break;
				}


				// alle verbleibenden DropKeys anhängen
				script_l.Length = 0;
				// Dropped or changed keys of the new definition are removed in the same statement,
				// ahead of the field changes.
				foreach(KeyDef kyd in td.Keys)
				{
					if (kyd.Tag == StatusTag.Drop  ||  kyd.Tag == StatusTag.Modify)
						script_l.Append(kyd.Drop_Script());
				}


				// alle Felder/Keys prüfen und evtl. verändern
				if (td.Fields.Length > 0)
				{
					foreach(FieldDef fd in td.Fields)
					{
						switch (fd.Tag)
						{
							case StatusTag.Add :
								script_l.Append(fd.Add_Script());
								break;

							case StatusTag.Modify :
								script_l.Append(fd.Modify_Script());
								break;

							case StatusTag.Rename :
								script_l.Append(fd.Rename_Script());
								break;
						}
					}
					// Keys are added here only when the statement already has content. They are
					// retagged Checked so the create-keys section does not add them again.
					if (script_l.Length > 0)
					{
						foreach(KeyDef kyd in td.Keys)
						{
							if (kyd.Tag == StatusTag.Add  ||  kyd.Tag == StatusTag.Modify)
							{
								script_l.Append(kyd.Add_Script());
								kyd.Tag = StatusTag.Checked;
							}
						}

						this.script.Add("ALTER TABLE `" + td.Name + @"`");

						script_l.Length -= 2;
						script_l[script_l.Length-1] = ';';
						this.script.Add(script_l.ToString());
					}
				}
			}

			this.Append_Script(4);





			//
			// create keys
			//
			this.script.Add("\r\n-- create keys");

			// Adds the keys still tagged Add or Modify; keys handled above were retagged Checked.
			foreach (TableDef td in this.tblDefN)
			{
				script_l.Length = 0;
				foreach(KeyDef kyd in td.Keys)
				{
					switch (kyd.Tag)
					{
						case StatusTag.Add :
						case StatusTag.Modify :
							script_l.Append(kyd.Add_Script());
							break;
					}
				}
				if (script_l.Length > 0)
				{
					this.script.Add("ALTER TABLE `" + td.Name + @"`");

					script_l.Length -= 2;
					script_l[script_l.Length-1] = ';';
					this.script.Add(script_l.ToString());
				}

			}

			this.Append_Script(5);




			//
			// create constraints (Parent, Child)
			//
			this.script.Add("\r\n-- create foreign keys");

			// Foreign keys come last, once the tables and keys they reference exist.
			foreach (TableDef td in this.tblDefN)
			{
				script_l.Length = 0;
				foreach(ConstraintDef cd in td.Constraints)
				{
					switch (cd.Tag)
					{
						case StatusTag.Add :
						case StatusTag.Modify :
							script_l.Append(cd.Add_Script());
							break;
					}
				}
				if (script_l.Length > 0)
				{
					this.script.Add("ALTER TABLE `" + td.Name + @"`");

					script_l.Length -= 2;
					script_l[script_l.Length-1] = ';';
					this.script.Add(script_l.ToString());
				}
			}

			this.Append_Script(6);


			if (bFirstRun)
				this.Progress?.Invoke(null, null);


			#region Script in Dateien einlesen
			try
			{
				// Each run leaves its files read-only, so the attributes are reset before the
				// files are overwritten.
				for (int i=0; i < this.max_scripts; i++)
				{
					// Readonly-Attribut entfernen
					string file = this.UpdateFileName + '-' + i + ".sql";

					if (System.IO.File.Exists(file))
						System.IO.File.SetAttributes(file, System.IO.FileAttributes.Normal);
				}
			}
			catch (Exception e) 
			{
				WindowsControlLibrary.FenvitoEvents.Notification(e, Sprachtools.Translate("tabula_rasa"));
			}

			this.max_lines = 0;
			System.IO.StreamWriter[] sfile = new System.IO.StreamWriter[this.max_scripts];

			// Open Stream
			for (int i=0; i < this.max_scripts; i++)
			{
				string file = this.UpdateFileName + '-' + i + ".sql";

				// Each file is overwritten and encoded with code page 1252.
				sfile[i] = new System.IO.StreamWriter(file, false, Encoding.GetEncoding(1252), 1024);
			}


			int ypos = 0;
			System.IO.StreamWriter sw = sfile[0];

			// A marker line is written to the current file, and output then continues in the next
			// file. max_lines is rebuilt as the number of lines written.
			foreach (string s in this.script)
			{
				if (s.StartsWith("\r\n$DLL_"))
				{
					sw.WriteLine(s);
					++this.max_lines;

					++ypos;
					sw = sfile[ypos];
				}
				else
				{
					// An entry can span several lines, so each embedded newline counts as one
					// line, plus one for WriteLine.
					foreach(char c in s.ToCharArray())
						if (c == '\n')
							++this.max_lines;


					sw.WriteLine(s);
					++this.max_lines;
				}
			}


			// Close Stream
			try
			{
				// After closing, each file is marked read-only, system and hidden.
				for (int i=0; i < this.max_scripts; i++)
				{
					sfile[i].Close();

					string file = this.UpdateFileName + '-' + i + ".sql";

					System.IO.File.SetAttributes(file, 
						System.IO.FileAttributes.ReadOnly | System.IO.FileAttributes.System | System.IO.FileAttributes.Hidden);
				}
			}
			catch (Exception e) 
			{
				WindowsControlLibrary.FenvitoEvents.Notification(e, Sprachtools.Translate("tabula_rasa"));
			}
			#endregion


			// 3. end

			return false;
		}



		// Finds first ConstraintDef of a ConstraintDef-Pair, which reference KeyName in TableName
		int FindConstrKey(Constraint_Pair[] c_pairs, string TableName, string KeyName)
		{
			int i = 0;
			ConstraintDef cd;

			foreach(Constraint_Pair c in c_pairs)
			{
				cd = c.N;
				// Matches when the new-side constraint references the table and lists KeyName
				// among its referenced columns.
				if (cd.RefTable == TableName)
					foreach(string s in cd.RefColumns)
						if (s == KeyName)
						return i;

				++i;
			}

			return -1;
		}



		// Finds first ConstraintDef of a ConstraintDef-Pair, which reference KeyName in TableName
		int FindConstrKey_Str(Constraint_Pair[] c_pairs, string TableName, string KeyNames_Str)
		{
			int i = 0;
			ConstraintDef cd;

			foreach(Constraint_Pair c in c_pairs)
			{
				cd = c.N;
				// The referenced column string must equal KeyNames_Str exactly, and only the new
				// side (N) of each pair is checked.
				if (cd.RefTable == TableName  &&  KeyNames_Str == cd.RefColumns_Str)
					return i;

				++i;
			}

			return -1;
		}


		/// <summary>
		/// Pairs an old table with a new one by hand: records the rename, tags both sides Modify
		/// and appends a pair whose fields are compared. Keys and constraints are not compared
		/// here.
		/// </summary>
		public void Add_TablePair(TableDef tdN, TableDef tdA)
		{
			// SortedList.Add throws if the old table already has a mapping.
			Table_Mapping.Add(tdA.Name, tdN.Name);

			if (tdN.Name != tdA.Name)
				tdN.Old_Name = tdA.Name;

			tdN.Tag = StatusTag.Modify;
			tdA.Tag = StatusTag.Modify;


			// The array is replaced by one that is one slot longer; the new pair is set through
			// its index because Table_Pair is a value type.
			int i = this.tab_pairs.Length;
			Table_Pair[] new_tp = new Table_Pair[i+1];
			Array.Copy(this.tab_pairs, new_tp, i);

			new_tp[i].N = tdN;
			new_tp[i].A = tdA;
			new_tp[i].FP = this.CompareFields(tdA, tdN.Fields, tdA.Fields, out new_tp[i].PStat);

			this.tab_pairs = new_tp;

		}



		/// <summary>
		/// Finds the pair by old table name and removes it; nothing happens when no pair matches.
		/// </summary>
		public void Drop_TablePair(TableDef td)
		{
			for (int i=0; i < this.tab_pairs.Length; i++)
				if (this.tab_pairs[i].A.Name == td.Name)
			{
				this.Drop_TablePair(i);
				return;
			}
		}


		/// <summary>
		/// Undoes a pairing: removes the rename, turns the new table into an Add and the old one
		/// into a Drop, and removes the pair.
		/// </summary>
		public void Drop_TablePair(int tp_idx)
		{
			this.Table_Mapping.Remove(this.tab_pairs[tp_idx].A.Name);

			this.tab_pairs[tp_idx].N.Old_Name = "";
			this.tab_pairs[tp_idx].N.Tag = StatusTag.Add;
			this.tab_pairs[tp_idx].A.Tag = StatusTag.Drop;

			int tp_len = this.tab_pairs.Length - 1;
			// The last pair moves into the freed slot, so order is not kept. Example: from P0, P1,
			// P2, dropping index 0 leaves P2, P1.
			if (tp_idx != tp_len)	// Tabelle ist nicht das Letzte der Liste
				this.tab_pairs[tp_idx] = this.tab_pairs[tp_len];

			Table_Pair[] new_tp = new Table_Pair[tp_len];
			if (tp_len > 0)
				Array.Copy(this.tab_pairs, new_tp, tp_len);

			this.tab_pairs = new_tp;
		}



		/// <summary>
		/// Pairs two fields by hand the same way, recording old name to new name in the old table's
		/// Field_Mapping.
		/// </summary>
		public void Add_FieldPair(int tp_idx, FieldDef fdN, FieldDef fdA)
		{
			// tp is a copy of the struct, so it is stored back into tab_pairs at the end; the
			// FieldDef changes apply directly.
			Table_Pair tp = this.tab_pairs[tp_idx];

			tp.A.Field_Mapping.Add(fdA.Name, fdN.Name);

			if (fdN.Name != fdA.Name)
				fdN.Old_Name = fdA.Name;

			fdN.Tag = StatusTag.Modify;
			fdA.Tag = StatusTag.Modify;

			int i = tp.FP.Length;
			Field_Pair[] new_tp = new Field_Pair[i+1];
			Array.Copy(tp.FP, new_tp, i);

			new_tp[i].N = fdN;
			new_tp[i].A = fdA;
			new_tp[i].Tag = StatusTag.Not_Equal;

			tp.FP = new_tp;

			this.tab_pairs[tp_idx] = tp;
		}


		public void Drop_FieldPair(int tp_idx, FieldDef fd)
		{
			Table_Pair tp = this.tab_pairs[tp_idx];

			for (int i=0; i < tp.FP.Length; i++)
				if (tp.FP[i].A.Name == fd.Name)
			{
				this.Drop_FieldPair(tp_idx, i);
				return;
			}
		}



		/// <summary>
		/// Undoes a field pairing with the same swap-with-last removal as Drop_TablePair(int).
		/// </summary>
		public void Drop_FieldPair(int tp_idx, int fp_idx)
		{
			Table_Pair tp = this.tab_pairs[tp_idx];

			tp.A.Field_Mapping.Remove(tp.FP[fp_idx].A.Name);

			tp.FP[fp_idx].N.Old_Name = "";
			tp.FP[fp_idx].N.Tag = StatusTag.Add;
			tp.FP[fp_idx].A.Tag = StatusTag.Drop;

			int tp_len = tp.FP.Length - 1;
			if (fp_idx != tp_len)	// Field ist nicht das Letzte der Liste
				tp.FP[fp_idx] = tp.FP[tp_len];

			Field_Pair[] new_tp = new Field_Pair[tp_len];
			if (tp_len > 0)
				Array.Copy(tp.FP, new_tp, tp_len);

			tp.FP = new_tp;
			this.tab_pairs[tp_idx] = tp;
		}




		/// <summary>
		/// Pairs new tables with old ones by name, following any rename in Table_Mapping, and tags
		/// both sides. For each pair, the field, key and constraint comparisons fill the sub-pairs,
		/// and their flags are ORed into PStat. Unmatched new tables and their keys and constraints
		/// become Add; old tables left at Default become Drop.
		/// </summary>
		Table_Pair[] CompareTables(TableDef[] tablesN, 
			TableDef[] tablesA, DatabaseDef dbdef)
		{
			string name;
			bool e_, renamed;
			
			int D = 0;
			int SMIAK;

			int max1 = tablesN.Length;
			int max2 = tablesA.Length;
			if (max1 < max2)
				max1 = max2;

			Table_Pair[] tp = new Table_Pair[max1];
			Table_Pair new_tp;

			PairStatus teilStatus = PairStatus.None;

			foreach (TableDef tN in tablesN)
			{
				renamed = false;
				name = tN.Name;

				dbdef.line_count++;
				dbdef.OnProgress(null);

				// A new name found as a mapping value is translated back to its old name before
				// matching. Example: the mapping kunde -> kunden turns new table kunden into
				// kunde, and the table is tagged Rename.
				SMIAK = Table_Mapping.IndexOfValue(name);
				if (SMIAK != -1)
				{
					name = Table_Mapping.GetKey(SMIAK).ToString();
					renamed = true;
				}


				e_ = false;
				foreach (TableDef tA in tablesA)
					if (name == tA.Name)
				{
					e_ = true;

					if (renamed)
					{
						tN.Old_Name = tA.Name;
						tN.Tag = StatusTag.Rename;
					}
					else
						tN.Tag = StatusTag.Checked;
					
					tA.Tag = StatusTag.Checked;


					// new_tp starts as a copy of the empty slot and is stored in tp[D] only after
					// all its fields are set.
					new_tp = tp[D];
					new_tp.N = tN;
					new_tp.A = tA;
					new_tp.Tag = StatusTag.None;

					new_tp.FP = this.CompareFields(tA, tN.Fields, tA.Fields, out teilStatus);
					new_tp.PStat |= teilStatus;

					new_tp.KP = this.CompareKeys(name, tN.Keys, tA.Keys, out teilStatus);
					new_tp.PStat |= teilStatus;

					new_tp.CP = this.CompareConstraints(name, 
						tN.Constraints, tA.Constraints, out teilStatus);
					new_tp.PStat |= teilStatus;

					// Equal engines add the Table flag. A different engine tags the new table
					// Modify, replacing a Rename tag.
					if (tA.engine == tN.engine)
						new_tp.PStat |= PairStatus.Table;
					else
						tN.Tag = StatusTag.Modify;
		


					tp[D] = new_tp;
					++D;

					break;
				}
				
				if (e_)
					continue;

				tN.Tag = StatusTag.Add;

				foreach (KeyDef kyd in tN.Keys)
					kyd.Tag = StatusTag.Add;

				foreach (ConstraintDef cd in tN.Constraints)
					cd.Tag = StatusTag.Add;
			}


			foreach (TableDef tA in tablesA)
				if (tA.Tag == StatusTag.Default)
					tA.Tag = StatusTag.Drop;

			// The array was sized for the larger side and is cut down to the D matched pairs.
			if (tp.Length == D)
				return tp;

			Table_Pair[] tp_f = new Table_Pair[D];
			System.Array.Copy(tp, tp_f, D);

			return tp_f;
		}



		/// <summary>
		/// Matches constraints by content, not name. For each new constraint, the first unmatched
		/// old one is taken that has the same referenced table (ignoring case), equal foreign and
		/// referenced keys, and equal delete and update rules. ps is Constr only when both lists
		/// have the same length and every new constraint matched.
		/// </summary>
		Constraint_Pair[] CompareConstraints(string TableName, 
			ConstraintDef[] ConstraintsA, ConstraintDef[] ConstraintsB,
			out PairStatus ps)
		{
			ps = (ConstraintsA.Length == ConstraintsB.Length) ? PairStatus.Constr : PairStatus.None;
			
			int max = ConstraintsA.Length;
			if (max < ConstraintsB.Length)
				max = ConstraintsB.Length;

			Constraint_Pair[] c_pairs = new Constraint_Pair[max];
			int D = 0;

			foreach(ConstraintDef cd1 in ConstraintsA)
			{
				foreach(ConstraintDef cd2 in ConstraintsB)
				{
					if (
						cd2.Tag != StatusTag.Checked 
						&&  cd1.RefTable_UC == cd2.RefTable_UC 
						&&  CompareKeysEx(cd1.foreignKey, cd2.foreignKey)
						&&  CompareKeysEx(cd1.referenceKey, cd2.referenceKey)
						&&  cd1.Delete == cd2.Delete 
						&&  cd1.Update == cd2.Update 
						)
					{
						cd1.Tag = StatusTag.Checked;
						cd2.Tag = StatusTag.Checked;
	
						c_pairs[D].N = cd1;
						c_pairs[D].A = cd2;
						c_pairs[D].Tag = StatusTag.Equal;
	
						++D;
						break;
					}
				}
				
				// An unmatched new constraint is added; unmatched old ones are dropped below.
				if (cd1.Tag != StatusTag.Checked)
					cd1.Tag = StatusTag.Add;
			}
			
			foreach(ConstraintDef cd in ConstraintsB)
				if (cd.Tag != StatusTag.Checked)
					cd.Tag = StatusTag.Drop;
			

			if (ps == PairStatus.Constr  &&  D != ConstraintsA.Length)
				ps = PairStatus.None;
	
			if (c_pairs.Length == D)
				return c_pairs;

			Constraint_Pair[] c_pairs_f = new Constraint_Pair[D];
			Array.Copy(c_pairs, c_pairs_f, D);

			return c_pairs_f;
		}



		/// <summary>
		/// Matches keys by upper-case name. A match with equal type and columns is Equal; otherwise
		/// the new key is Modify. ps stays KeyIdx only when every key on both sides matched
		/// unchanged.
		/// </summary>
		Key_Pair[] CompareKeys(string TableName, 
			KeyDef[] KeysA, KeyDef[] KeysB,
			out PairStatus ps)
		{
			ps = PairStatus.KeyIdx;

			int max = KeysA.Length;
			if (max < KeysB.Length)
				max = KeysB.Length;

			Key_Pair[] k_pairs = new Key_Pair[max];
			bool e_;
			string name;

			int D = 0;

			foreach (KeyDef a in KeysA)
			{
				name = a.Name_UC;
				e_ = false;

				foreach (KeyDef b in KeysB)
					if (name == b.Name_UC)
				{
					e_ = true;
					b.Tag = StatusTag.Checked;

					k_pairs[D].N = a;
					k_pairs[D].A = b;

					if (this.CompareKeysEx(a, b))
					{
						a.Tag = StatusTag.Checked;
						k_pairs[D].Tag = StatusTag.Equal;
					}
					else
					{
						a.Tag = StatusTag.Modify;
						k_pairs[D].Tag = StatusTag.Not_Equal;
						ps = PairStatus.None;
					}

					++D;
					break;
				}

				if (!e_)
				{
					a.Tag = StatusTag.Add;
					ps = PairStatus.None;
				}
			}

			// Old keys still tagged Default had no counterpart and are dropped.
			foreach (KeyDef b in KeysB)
				if (b.Tag == StatusTag.Default)
				{
					b.Tag = StatusTag.Drop;
					ps = PairStatus.None;
				}


			if (k_pairs.Length == D)
				return k_pairs;

			Key_Pair[] tmp = new Key_Pair[D];
			Array.Copy(k_pairs, tmp, D);

			return tmp;
		}



		/// <summary>
		/// Keys are equal when type and column string match; names are compared by the caller.
		/// </summary>
		bool CompareKeysEx(KeyDef keyA, KeyDef keyB)
		{
			return		keyA.KeyType == keyB.KeyType
				&&		keyA.Columns_Str == keyB.Columns_Str;
		}



		/// <summary>
		/// Pairs new fields (FieldsA) with old ones (FieldsB). Table is the old table, whose
		/// Field_Mapping holds old-to-new names. A case-only name match is added to Field_Mapping
		/// and treated as a rename. ps stays Fields only if no field differs.
		/// </summary>
		Field_Pair[] CompareFields(TableDef Table, 
			FieldDef[] FieldsA, FieldDef[] FieldsB,
			out PairStatus ps)
		{
			ps = PairStatus.Fields;

			int max = FieldsA.Length;
			if (max < FieldsB.Length)
				max = FieldsB.Length;

			Field_Pair[] f_pairs = new Field_Pair[max];
			bool e_, renamed;
			string name_n, uname_n, name_a, uname_a;
			int SMIAK;

			int D = 0;

			foreach (FieldDef fa in FieldsA)
			{
				renamed = false;

				name_n = fa.Name;
				uname_n = fa.Name_UC;
				
				// Looks up whether some old field was mapped to this new name.
				SMIAK = Table.Field_Mapping.IndexOfValue(name_n);
				if (SMIAK != -1)
				{
					name_a = Table.Field_Mapping.GetKey(SMIAK).ToString();
					uname_a = name_a.ToUpper();
					renamed = true;
				}
				else
					name_a = uname_a = "";
				

				e_ = false;
				foreach (FieldDef fb in FieldsB)
				{
					// The first old field that passes a branch is paired. Example: old kundeid and
					// new KundeID with no mapping match by upper-case name, so kundeid -> KundeID
					// is added and the field is tagged Rename with Old_Name kundeid.
					if (name_n == fb.Name)
						renamed = false;
					else if (name_a == fb.Name)
					{
					}
					else if (uname_n == fb.Name_UC)
					{
						Table.Field_Mapping.Add(fb.Name, name_n);
						renamed = true;
					}
					else if (uname_a == fb.Name_UC)
					{
						Table.Field_Mapping.Add(fb.Name, name_a);
						renamed = true;
					}
					else
						continue;


					e_ = true;
					fb.Tag = StatusTag.Checked;

					f_pairs[D].N = fa;
					f_pairs[D].A = fb;

					// A field counts as Equal only when it is not renamed and its attributes
					// match. Otherwise it becomes Rename or Modify, and its stat is set to 'm'.
					if (!renamed && this.CompareFieldsEx(fa, fb))
					{
						fa.Tag = StatusTag.Checked;
						f_pairs[D].Tag = StatusTag.Equal;
					}
					else
					{
						if (renamed)
						{
							fa.Tag = StatusTag.Rename;
							fa.Old_Name = fb.Name;
						}
						else
							fa.Tag = StatusTag.Modify;

						f_pairs[D].Tag = StatusTag.Not_Equal;
						fa.stat = 'm';
						ps = PairStatus.None;
					}

					++D;
					break;
				}

				if (!e_)
				{
					fa.Tag = StatusTag.Add;
					ps = PairStatus.None;
				}
			}

			// Old fields still tagged Default had no counterpart and are dropped.
			foreach (FieldDef fb in FieldsB)
				if (fb.Tag == StatusTag.Default)
				{
					fb.Tag = StatusTag.Drop;
					ps = PairStatus.None;
				}


			if (f_pairs.Length == D)
				return f_pairs;

			Field_Pair[] tmp = new Field_Pair[D];
			Array.Copy(f_pairs, tmp, D);

			return tmp;
		}



		/// <summary>
		/// Compares the column attributes only; names are handled by CompareFields.
		/// </summary>
		bool CompareFieldsEx(FieldDef fdA, FieldDef fdB)
		{
			return		fdA.Type == fdB.Type
				&&		fdA.Binary == fdB.Binary
				&&		fdA.Default == fdB.Default
				&&		fdA.Zerofill == fdB.Zerofill
				&&		fdA.Auto_Inc == fdB.Auto_Inc
				&&		fdA.Not_Null == fdB.Not_Null
				&&		fdA.Unsigned == fdB.Unsigned;
		}
#		endregion
	}
}
