/*
 * Loads every TechPosition row of one Technologie into a single FenvitoDataTable, together with
 * its Arbeitsgang's processing quantity and its text. It hands out new TechnologiePosition objects
 * over those rows by index, by ID or by enumeration. Remove and UpdateSinglePosition each run
 * inside a database transaction. They write the position's Baugruppen and material collections and
 * its row, and on save also its conditions, text and Fremdleistung assignment. They then record
 * history entries against the Technologie or its parent. After writing, the table can be swapped
 * for a freshly queried one, so positions handed out earlier still wrap rows of the replaced
 * table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using Benutzerverwaltung;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.Logging;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Wraps one FenvitoDataTable holding every TechPosition row of a single Technologie, ordered by
	/// PosNummer, and hands out TechnologiePosition objects built on those rows.
	/// </summary>
	public class TechnologiepositionCollection
	{
        private User                user = User.Current;
        /// <summary>
        /// Captured once from User.Current at construction. UpdateSinglePosition uses this
        /// connection, while Remove reads User.Current.Datenbankverbindung again on every call.
        /// </summary>
        private WindowsControlLibrary.DB_Connection dbConn = User.Current.Datenbankverbindung;
		// Felder
        private WindowsControlLibrary.Data.FenvitoDataTable	table;
        /// <summary>
        /// Passed to every TechnologiePosition created here, and used to rebuild the table on each
        /// reload.
        /// </summary>
        private Technologie         aktTechnologie;

        /// <summary>
        /// -1 means the PosNummer column has not been found yet; SortIndexColumn caches the found
        /// index here.
        /// </summary>
        private int                 sortindexCol = -1;

        /// <summary>
        /// Both are created empty by the constructor. Reloads replace only table, so these keep
        /// their contents for the life of this instance.
        /// </summary>
        public System.Collections.Hashtable BedingungIDsTable;
        public System.Collections.Hashtable TechPOsIDCopyTable;

        #region Eigenschaften

        /// <summary>
		/// Anzahl Technologiepositionen
		/// </summary>
		public int Count
		{
			get { return table.RowCount; }
		}
		/// <summary>
		/// Returns the live table object. After Remove, Update or a reloading UpdateSinglePosition,
		/// a reference taken earlier points to the replaced table.
		/// </summary>
		public WindowsControlLibrary.Data.FenvitoDataTable Table
		{
			get { return table; }
		}
        /// <summary>
        /// Gibt den Index der Spalte der Sortierung an, um sie in Sortierung schneller Finden 
        /// zu können.
        /// </summary>
        public int SortIndexColumn
        {
            get 
			{
				// maximal einmal prüfen
				if (sortindexCol > -1) return sortindexCol;
					
				// If no column has the exact, case-sensitive name PosNummer, sortindexCol stays -1
				// and the next call scans again.
				if (table != null) 
				{
					int i = 0;

					foreach (ColumnDescriptor cd in table.Columns)
					{
						// i counts columns in table.Columns order, so the cached value is a
						// position in that list, not in the SELECT list.
						if (cd.Name == "PosNummer")
						{
							sortindexCol = i;
							break;
						}
						++i;
					}
					// Returns -1 when no column matched.
					return sortindexCol;
				}
				else 
					return -1;
			}
        }
        #endregion

		#region Konstruktor
		/// <summary>
		/// Runs the query at once, so constructing a collection reads the database. Remove, Update
		/// and UpdateSinglePosition build a new instance just to get a freshly loaded table.
		/// </summary>
		public TechnologiepositionCollection(Technologie aktTech)
		{
			aktTechnologie = aktTech;

			ColumnDescriptor objektColum = new ColumnDescriptor("object"); 

            // Collection für die IDs der importierten Bedingungen (Kalkulationsarbeitsgang) der Text-IDs
            BedingungIDsTable    = new System.Collections.Hashtable();
            TechPOsIDCopyTable   = new System.Collections.Hashtable();
            
			// FenvitoDataTable für alle TechPositionen des Technologieobjektes anlegen und füllen 
			string    strSQL =    "SELECT te.textID, te.aLangtext, te.aKurztext, tp.PositionID, tp.TechnologieID, tp.PosNummer, tp.fpMengeFix, " +
                                           "tp.fpMengeVar, tp.fpBenoetigteMenge, tp.Bemerkung, tp.bCanEigen, tp.bCanFremd, tp.bKalkSperre, " +
								           "tp.KomponentID, tp.bisoptional, ag.fpBearbeitungmenge AS AGBearbeitungsmenge, ag.fpBearbeitungmengeWE AS AGBearbeitungsmengeWE, tp.xUeberfuehrungsflag " +
                                   "FROM TechPosition tp " + 
                                   "LEFT JOIN Arbeitsgang ag ON tp.KomponentID = ag.ArbeitsgangID " +
                                   "LEFT JOIN TechPosText te ON tp.PositionId = te.PositionID " +
                                   "LEFT JOIN Eigenleistung e ON ag.ArbeitsgangID = e.ArbeitsgangID " +
			                       "WHERE tp.TechnologieID = " + aktTech.ID +
				                   " ORDER BY tp.PosNummer";
            // The table is keyed on PositionID, which Remove later locates by. ORDER BY PosNummer
            // makes row index 0 the lowest position number as loaded. The left joins keep
            // positions that have no matching Arbeitsgang or text, with those fields null.
            table = new FenvitoDataTable(User.Current.Datenbankverbindung, "TechPosition", strSQL, new ColumnDescriptor[]{objektColum}, new string[]{"PositionID"});

            // All five helper fields come from the joined Arbeitsgang and TechPosText tables or
            // are aliases; none is a column of TechPosition.
            this.Table.Hilfsfelder.Add("AGBearbeitungsmenge");
            this.Table.Hilfsfelder.Add("AGBearbeitungsmengeWE");
            this.Table.Hilfsfelder.Add("aLangtext");
            this.Table.Hilfsfelder.Add("aKurztext");
            this.Table.Hilfsfelder.Add("TextID");

            // Runs after all five names are added, handing the complete list back to the table.
            this.Table.SetHilfsfelder(this.Table.Hilfsfelder);

            table.AutoInc = true;
		}
		#endregion

		#region Methoden
		/// <summary>
		/// A foreach over this collection, as in PositionByID, works through this method even
		/// though the class implements no interface. Each step yields a new TechnologiePosition
		/// over the current row.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return new PositionEnumerator(table, aktTechnologie);
		}
		public TechnologiePosition this[int index]
		{
			get
			{
				// Valid indexes run from 0 to Count-1. With 3 rows, index 3 or -1 throws, with a
				// translated message.
				if (index < 0 || index > Count-1) throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
						
				// Moves the table's current-row position before reading CurrentDataRow. Each call
				// returns a new TechnologiePosition object, even for the same index.
				table.MoveTo(index);
				FenvitoDataRow row = table.CurrentDataRow;
				return new TechnologiePosition(row, aktTechnologie);
			}
		}
        /// <summary>
        /// Liefert die Position zu einer ID
        /// </summary>
        /// <param name="id">ID der gesuchten Technologieposition</param>
        /// <returns>Die Position oder null</returns>
        public TechnologiePosition PositionByID(int id)
        {
            // A linear scan in PosNummer order that builds a position object for each row visited.
            // The first match by PosID wins, and null is returned if none matches.
            foreach (TechnologiePosition pos in this)
            {
                if (pos.PosID == id)
                    return pos;
            }
            return null;
        }
		/// <summary>
		/// Removes the position's Baugruppen and materials, its saved row and its Arbeitsgang in
		/// one transaction, then reloads the table. Any exception rolls back and is rethrown as an
		/// ApplicationException.
		/// </summary>
		public void Remove(TechnologiePosition techPos)
		{
            try
            {
                // The transaction begins before the null check, so a position with no row closes
                // the still empty transaction before it returns.
                Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

                // A null techPos throws here, inside the try block, so it ends in the rollback
                // below.
                if (techPos.Row == null)
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                    return;
                }

                // nicht temporäre Daten sind zu löschen
                int i;

                // als erstes die BaugruppenPosition löschen
                for (i = 0; i < techPos.BaugruppenCollection.Count; i--, i++)
                {
                    // The step i--, i++ leaves i at 0, so every pass takes the first entry, and
                    // the loop ends only once Count reaches 0.
                    BaugruppenPosition bgPos = techPos.BaugruppenCollection[i];
                    techPos.BaugruppenCollection.Remove(bgPos, false);
                }
                // Writes the removals for this PosID once, after every entry has been taken out.
                techPos.BaugruppenCollection.Update(techPos.PosID, false);

                // als zweites die MaterialPosition löschen
                for (i = 0; i < techPos.MaterialCollection.Count; i--, i++)
                {
                    // Same pattern as above: always index 0, until the material list is empty.
                    MaterialPosition matPos = techPos.MaterialCollection[i];
                    techPos.MaterialCollection.Remove(matPos, false);
                }
                techPos.MaterialCollection.Update(techPos.PosID);

                // die TechPosition löschen, sofern diese bereits in der Datenbank gespeichert ist
                if (techPos.ID > 0)
                {
                    // Only a position with a saved ID above 0 has a row to delete. Locate matches
                    // the PositionID key column against the ID as text.
                    if (this.table.Locate("positionid", techPos.ID.ToString()))
                    {
                        this.table.DeleteRow();
                        // Writes the deletion at once, inside the open transaction.
                        this.table.Update(true);
                    }
                }

                //Den zugehörigen Arbeitsgang auch löschen
                if (techPos.Arbeitsgang != null)
                {
                    // Edit mode is left before Delete is called on the Arbeitsgang.
                    techPos.Arbeitsgang.LeaveEditmode();
                    techPos.Arbeitsgang.Delete();

                    string logDescr;
                    // GetParentTech also returns logDescr, which goes into the log text when a
                    // parent exists. With no parent, the Technologie is logged against itself.
                    Technologie techParent = aktTechnologie.GetParentTech(out logDescr);
                    if (techParent == null)
                        techParent = aktTechnologie;

                    // Example: a top-level Technologie gets "Technologieposition 3 , Bez.: … wurde
                    // entfernt." A nested one instead names logDescr, its own Nummer and the
                    // Arbeitsgang Nummer, and the entry goes to the parent's history.
                    if (techParent.ID == aktTechnologie.ID)
                        WindowsControlLibrary.Logging.History.SaveLogInfo("Technologieposition " + techPos.PositionsNummer + " , Bez.: " + techPos.Arbeitsgang.Bezeichnung + " wurde entfernt.", aktTechnologie, HistoryTables.Technologie);
                    else
                        WindowsControlLibrary.Logging.History.SaveLogInfo("Technologieposition " + logDescr + "/Tech:" + aktTechnologie.Nummer + "/AG:" + techPos.Arbeitsgang.Nummer + " wurde entfernt.", techParent, HistoryTables.Technologie);
                }
            // Replaces the table with a freshly queried one while the transaction is still open.
            // The query is the same, so the cached SortIndexColumn still fits.
            this.table = new TechnologiepositionCollection(aktTechnologie).Table;

            Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception ex)
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                // Only the message is carried over; the original exception is not attached as an
                // inner exception.
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>
        /// Saves all pending changes in the table, then swaps in a freshly queried table. No
        /// transaction is opened here.
        /// </summary>
        public void Update()
        {
            this.Table.Update(true);
            this.table = new TechnologiepositionCollection(aktTechnologie).Table;
        }
        /// <summary>
        /// Aktualisiert die Daten einer Technologieposition in der Datenbank
        /// </summary>
        /// <param name="tPos">Die zu aktualisierende Technologieposition</param>
        /// <param name="reload">wahr, wenn die Tabelle nach dem Speichern neu geladen werden soll</param>
        /// <remarks>Im Falle, dass tPos jungfräulich ist, also noch nicht in der Datenbank geschrieben ist, wird bereits hier die jungfräuliche Technologieposition gespeichert</remarks>
        public void UpdateSinglePosition(TechnologiePosition tPos, bool reload)
        {
            // Stays true unless this call switches the Technologie into edit mode itself. The
            // catch block reads it to switch edit mode off again.
            bool editierModus = true;
            try
            {
                this.dbConn.BeginTransaction();

                // Read before saving, because tPos.IsNew is set to false further down. It decides
                // between one "added" log entry and one entry per change chunk.
                bool bnewPos = tPos.IsNew;
                System.Collections.ArrayList arrModifications = new System.Collections.ArrayList();
                if (!bnewPos)
                {
                    // Builds comma-separated change labels, storing a chunk once it exceeds 60
                    // characters, with its trailing ", " cut off. Example: "Anz. Arbeitsgänge, "
                    // (19) + "AG optional, " (13) + "Bemerkung, " (11) + "benötigte Menge, " (17)
                    // makes 60, which is not yet over. Adding "+ EL, " makes 66, so the
                    // 64-character chunk ending in "+ EL" is stored.
                    string modifikationen = "";
                    if (tPos.IsModMengeFix || tPos.IsModMengeVar)
                        modifikationen += "Anz. Arbeitsgänge, ";
                    if (tPos.IsModIsOptional && tPos.IsOptional)
                        modifikationen += "AG optional, ";
                    if (tPos.IsModIsOptional && !tPos.IsOptional)
                        modifikationen += "AG nicht opt., ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModBemerkung)
                        modifikationen += "Bemerkung, ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModBenötigteMenge)
                        modifikationen += "benötigte Menge, ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModCanEigenleistung && tPos.CanEigenleistung)
                        modifikationen += "+ EL, ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModCanEigenleistung && !tPos.CanEigenleistung)
                        modifikationen += "- EL, ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModCanFremdleistung && tPos.CanFremdleistung)
                        modifikationen += "+ FL, ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModCanFremdleistung && !tPos.CanFremdleistung)
                        modifikationen += "- FL, ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModKalkulationssperre && tPos.Kalkulationssperre)
                        modifikationen += "+ Kalk.-sperre, ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModKalkulationssperre && !tPos.Kalkulationssperre)
                        modifikationen += "- Kalk.-sperre, ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModFremdleistung)
                        modifikationen += "Fremdleistung, ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModArbeitsgang)
                        modifikationen += "Arbeitsgang, ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModBearbeitungsmenge)
                        modifikationen += "Bearbeitungsmenge, ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModZeitobjekt)
                        modifikationen += "Zeit, ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModAusschuss)
                        modifikationen += "Ausschuss, ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModFixeKosten)
                        modifikationen += "Fixe Kosten, ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModRessourcen)
                        modifikationen += "Ressourcen, ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModMaterialzuordnung)
                        modifikationen += "Mat.-zuord., ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModBaugruppen)
                        modifikationen += "Baugruppen, ";
                    if (modifikationen.Length > 60)
                    {
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                        modifikationen = "";
                    }
                    if (tPos.IsModFremdleistungsartikel)
                        modifikationen += "FL-Artikel, ";
                    // This last check is > 2 rather than > 60, so any leftover labels form a final
                    // chunk. With no flag set, nothing is added and no change is logged.
                    if (modifikationen.Length > 2)
                        arrModifications.Add(modifikationen.Substring(0, modifikationen.Length - 2));
                }

                //das TechPos-Objekt aktualisieren
                table.Update(true);

                //Logging
                string PositionArt = PositionsTyp.Arbeitsgang.Bezeichnung;
                // Positions without an Arbeitsgang get no history entry, whether new or changed.
                if (tPos.Arbeitsgang != null)
                {
                    string logDescr;
                    Technologie techParent = aktTechnologie.GetParentTech(out logDescr);
                    if (techParent == null)
                        techParent = aktTechnologie;

                    // Each stored chunk becomes its own history entry, so one save can write
                    // several entries for the same position.
                    if (techParent.ID == aktTechnologie.ID)
                    {
                        if (bnewPos)
                            WindowsControlLibrary.Logging.History.SaveLogInfo("Tech.-pos. " + tPos.PositionsNummer + " , Bez.: " + tPos.Arbeitsgang.Bezeichnung + " hinzugefügt.", aktTechnologie, HistoryTables.Technologie);
                        else
                            for (int i = 0; i < arrModifications.Count; i++)
                                WindowsControlLibrary.Logging.History.SaveLogInfo("Tech.-pos. " + tPos.PositionsNummer + " , Bez.: " + tPos.Arbeitsgang.Bezeichnung + " geändert (" + (string)arrModifications[i] + ")", aktTechnologie, HistoryTables.Technologie);
                    }
                    else
                    {
                        if (bnewPos)
                            WindowsControlLibrary.Logging.History.SaveLogInfo("Tech.-pos. " + logDescr + "/Tech:" + aktTechnologie.Nummer + "/AG:" + tPos.Arbeitsgang.Nummer + " hinzugefügt.", techParent, HistoryTables.Technologie);
                        else
                            for (int i = 0; i < arrModifications.Count; i++)
                                WindowsControlLibrary.Logging.History.SaveLogInfo("Tech.-pos. " + logDescr + "/Tech:" + aktTechnologie.Nummer + "/AG:" + tPos.Arbeitsgang.Nummer + " geändert (" + (string)arrModifications[i] + ")", techParent, HistoryTables.Technologie);
                    }
                }
                // die Bedingungen speichern
                if(tPos != null)
                {
                    // These saves run after the row update and in the same transaction, so a
                    // failure in any of them rolls back the row too.
                    tPos.BedingungCollection.SaveVirtual(null, false);
                    tPos.BaugruppenCollection.Update(tPos.PosID, false);
                    tPos.MaterialCollection.Update(tPos.PosID);
                    //die Texte, sofern vorhanden,  speichern
                    if((tPos.Langtext != null && tPos.Langtext.Trim() != "") || tPos.TextID != 0)
                        tPos.SaveText(tPos.TextID == 0);

                    // A position that can take Fremdleistung must have an FLTechPos; otherwise the
                    // throw below rolls back the whole save.
                    if (tPos.CanFremdleistung)
                    {
                        if (tPos.FLTechPos == null)
                            throw new ApplicationException(Sprachtools.Translate("Obwohl die Technologieposition fremdleistbar ist besitzt sie keine Fremdleistungszuordnung!"));
                        // falls die TechPos neu ist kann fehlt in der FL-Position auch noch die ID
                        if (tPos.FLTechPos.TechPosID == 0)
                            tPos.FLTechPos.TechPosID = tPos.PosID;
                        
                        // wenn die TechPos nicht im editierModus ist, so muss der im FLID gespeichert werden, um später zurückgehen zu können
                        // ist der editierModus aber ein, so wird er ausgeschaltet und mit dem LeaveEditModus wieder eingeschaltet
                        if (!tPos.Technologie.Editiermodus)
                        {
                            tPos.Technologie.QueryEditmode();
                            editierModus = false;
                        }
                        // Saved while the Technologie is in edit mode, whether it already was or
                        // was switched on just above.
                        tPos.FLTechPos.Save();
                        //wenn der EditierModus zu Begin ausgeschaltet war, so muss der wieder zurückgestellt werden (das QueryEditmodus() und das change technologie im FLTechpos-Objekt schalten ihnen ein
                        if (!editierModus)
                        {
                            tPos.Technologie.LeaveEditmode();
                        }
                    }

                    // Set only after every part has been saved; if anything throws first, IsNew
                    // stays true.
                    tPos.IsNew = false;
                }

                this.dbConn.Commit();

                // With reload false, the table keeps its current rows and cursor.
                if(reload)
                    this.table = new TechnologiepositionCollection(aktTechnologie).Table;
                
            }
            catch (Exception ex)
            {
                // Switches off an edit mode that this call turned on, before rolling back.
                if(!editierModus)
                    tPos.Technologie.LeaveEditmode();         
                this.dbConn.Rollback();
                // As in Remove, only the message of the original exception is kept.
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>
        /// Vergleicht 2 Technologiepositionen anhand der Positionsnummern.
        /// </summary>
		/// <param name="x">Erste Technologieposition</param>
		/// <param name="y">Zweite Technologieposition</param>
		/// <returns></returns>
		public int Vergleiche(object x, object y)
		{
			// castet x und y zurück in eine Technologieposition
			TechnologiePosition techPos1 = (TechnologiePosition)x;
			// Both arguments are cast straight to TechnologiePosition, whereas TechPosComparer
			// unwraps rows first. A null passes the cast and yields 0 below; any other type throws
			// InvalidCastException.
			TechnologiePosition techPos2 = (TechnologiePosition)y;

			// falls eine fehlt, also kein Vergleich stattgefunden hat, wird 0 zurückgegeben
			if ((techPos1 == null) || (techPos2 == null)) return 0;

			// wenn die Positionsnummer von x kleiner ist als die von y
			if (techPos1.PositionsNummer < techPos2.PositionsNummer)
			{
				// vergleiche -1 zurückgeben, d.h. x ist kleiner als y
				return -1;
			}
				// wenn x größer als y ist
			else if (techPos1.PositionsNummer > techPos2.PositionsNummer)
			{
				// 1 zurückgeben, d.h. x ist größer als y
				return 1;
			}
	
			// ansonsten 0 zurückgeben, x ist gleich y
			return 0;
		}
        #endregion

		}
}
