/*
 * Holds the assembly positions of one technology position as an editable table of material
 * assignment rows that have no variant. Each row is wrapped in a BaugruppenPosition when it is
 * indexed or enumerated. Before loading, KorrigiereZuordnung repoints any of these rows that still
 * use a technology with copy number 0 to a fresh copy. Changes collect in the table: Remove
 * deletes rows and records the technologies of stored ones. Update stamps the position ID, gives
 * positions their own technology copies, saves the table and then deletes the recorded
 * technologies.
 */
using System;
using WindowsControlLibrary.Data;
using System.Collections;
using WindowsControlLibrary;
using System.Data;
using Benutzerverwaltung;



namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Verwaltet die TechPosBaugruppen-Objekte einer Technologie
	/// </summary>
	public class TechPosBaugruppenCollection
	{
        //Attributes

        #region Felder

        private FenvitoDataTable table;
        private TechnologiePosition aktTechPosition;
        private User user = User.Current;
        private WindowsControlLibrary.DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

        #endregion


        //Properties
        #region Eigenschaften
        public int Count
		{
			get
			{
                // Row count of the underlying table, which is also the upper bound the indexer
                // checks.
                return table.RowCount;
			}
		}

        public FenvitoDataTable Table
        {
            get { return table; }
        }
        
        /// <summary>
        /// wird zum löschen aller Technologien verwendet, deren Baugruppenpositionen entfernt wurden
        /// </summary>
        System.Collections.ArrayList DeletedTechnologies = new System.Collections.ArrayList();

        #endregion

        #region statische Methoden

        /// <summary>
        /// For each variant-free assignment row of the position whose technology has copy number 0,
        /// copies that technology and points the row at the copy, using one transaction per row. A
        /// copy that ends with ID 0 counts as failed: the thrown exception lands in the catch,
        /// which rolls back so the row keeps its old technology. A failure on one row is swallowed,
        /// and the loop continues with the next row.
        /// </summary>
        public static void KorrigiereZuordnung(TechnologiePosition aktTechPosition)
        {
            // The join limits the result to rows whose technology has copy number 0, so rows
            // already on a copy are left alone.
            string sql = "SELECT m.TechPosMatZuordnungID, m.OberTechnologieID, m.TechnologieID, m.TechPosID FROM techPosMatZuordnung m JOIN technologie t ON t.technologieid = m.TechnologieID AND t.kopienummer = 0 WHERE techPosID = " + aktTechPosition.PosID + " AND VariantenID IS NULL";

            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (dr.Read())
                {
                    /// Eine Technologie wurde gefunden, die von einer TechPosMatZuordnung verwendet wird, die Technologie einen KopieNummer=0 hat
                    /// dann wird die Technologie gelöscht. Das Problem ist nun, dass wenn Baugruppenpositionen gelöscht werden (vor einer
                    ///  Mat.Zuo. oder bei neu einlesen der Daten in eine neue Technologie noch nicht gelöscht ist und somit alle Bugru-Posen mitgelöscht werden
                    /// aus der Technologie=0. Es wird also die Technologie 

                    Technologie tec = new Technologie(dr.GetInt32("TechnologieID"));
                    Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                    try
                    {
                        Technologie newTech = tec.CopyForTechnologie(false);
                        newTech.LeaveEditmode();
                        if (newTech.ID == 0)
                            throw new ApplicationException("goto catch-Block und rolle zurück");//auf jeden Fall catchen

                        // Only this one assignment row is repointed. Another row found with the
                        // same copy-0 technology gets its own copy in a later pass.
                        Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE techposmatzuordnung SET technologieid = " + newTech.ID + " WHERE techposmatzuordnungid = " + dr.GetInt32("techposmatzuordnungid"));
                        Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                    }
                    catch
                    {
                        Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                    }
                }
            }
        }

        #endregion


        //Constructors
        #region Konstruktoren
        /// <summary>
		/// Creates a TechBaugruppeCollection containing all Baugruppenpositionen for a given techPos
		/// </summary>
		/// <param name="aktTechPosition">The TechnologiePosition whose Baugruppenpositionen are loaded</param>
		public TechPosBaugruppenCollection(TechnologiePosition aktTechPosition)
		{
            // Running the correction first means the rows loaded below already reference copies
            // instead of copy-0 technologies.
            KorrigiereZuordnung(aktTechPosition);

			  this.aktTechPosition = aktTechPosition; 
			
			
			  string sql = ""; 
            sql += "SELECT TechPosMatZuordnungID, OberTechnologieID, TechnologieID, VariantenID, TechPosID, LagerplanungID, fpMengeVar, fpMengeVarWE, lagerplatzid, ";
            sql += "fpMengeFix, fpMengeFixWE, bEigenfertigung, bLagerentnahme, eOptionalSelected, eBezug, fpMaterialFaktor, aBemerkung,  fpEntnommen, fpEntnommenWE, bKundenbeistellung ";
            sql += "FROM techPosMatZuordnung ";
			  sql += "WHERE techPosID = " + aktTechPosition.PosID + " AND VariantenID IS NULL";
			
              // An extra column named object is declared next to the selected columns, and
              // TechPosMatzuordnungID is given as the key column.
              ColumnDescriptor tech = new ColumnDescriptor("object");
              table = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, "techPosMatZuordnung", sql, new ColumnDescriptor[]{tech}, new string[]{"TechPosMatzuordnungID"});
			  table.AutoInc = true; //notwendig für neue Datensätze
		}
        /// <summary>
        /// CTOR: wird verwendet um aus einer andere Technologie die Bgr-Positionen für eine andere Technologie zu betrachten
        /// </summary>
        /// <param name="newPos">TechnologiePosition für die die BGr erstellt werden sollen</param>
        /// <param name="alteBGColl">Quelltechnologie der BGr-Positionen</param>
        public TechPosBaugruppenCollection(TechnologiePosition newPos, TechPosBaugruppenCollection alteBGColl):this(newPos)
        {
            // this(newPos) has already run the correction for newPos and loaded its own rows. Each
            // source position is then passed to a BaugruppenPosition constructor together with the
            // new position and its parent technology ID; the result is not stored here. Update
            // then saves under newPos.PosID with fürAuftrag false.
            foreach(BaugruppenPosition aktBgrPos in alteBGColl )
            {
                new BaugruppenPosition(newPos,newPos.ParentTechnologieID,aktBgrPos);
            }
            Update(newPos.PosID,false);
        }


        #endregion

		//Methods
        #region Allgemeine Funktionen
        public IEnumerator GetEnumerator()
		{
            return new TechBaugruppeEnumerator(this.table);
		}		

		#endregion

		#region Indexer
		public BaugruppenPosition this[int index]
		{
			get
			{
				// Valid indexes run from 0 to Count - 1, so on an empty table every index throws.
				if ((index < 0) || (index > this.Count - 1))
					throw new IndexOutOfRangeException(Fenvito.Globalization.Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));

                
				// Each call wraps the current row in a fresh BaugruppenPosition, so two reads of
				// the same index give two different objects.
				table.MoveTo(index);
                FenvitoDataRow row = table.CurrentDataRow;
                return new BaugruppenPosition(row);
			}
		}

		#endregion
        #region Eigene Methoden

        /// <summary>
        /// Writes the given position ID into every row, so rows added or copied from another
        /// position belong to techPosID before saving.
        /// </summary>
        public void SetTechPosIDForElements(int techPosID)
        {
            foreach (BaugruppenPosition aktBGR in this)
            {
                aktBGR.TechPosID = techPosID;
            }

        }

        /// <summary>
        /// Returns false only when there is no table. Order matters: IDs are stamped and
        /// technologies copied before the table is saved. Technologies of removed rows are deleted
        /// only after the table save. The list is then cleared so those technologies are not
        /// deleted twice. Any exception is rethrown as an ApplicationException that keeps only the
        /// original message.
        /// </summary>
        public bool Update(int techPosID, bool fürAuftrag)
        {
            try
            {
                if (this.table != null)
                {
                    SetTechPosIDForElements(techPosID);
                    EnsureTechnologienKopiert(fürAuftrag);
                    this.table.Update(true);
                    if (DeletedTechnologies != null && DeletedTechnologies.Count > 0)
                    {
                        Technologie.DeleteFromTechnologiebaum(DeletedTechnologies);
                        DeletedTechnologies.Clear();
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// A position gets its own technology copy when it is new or still points at a technology
        /// with copy number 0, so saved rows do not reference copy-0 technologies. fürAuftrag is
        /// passed on to each copy.
        /// </summary>
        private void EnsureTechnologienKopiert(bool fürAuftrag)
        {
            foreach (BaugruppenPosition aktBGR in this)
            {
                if (aktBGR.IsNew || aktBGR.Technologie.KopieNummer == 0)
                {
                    aktBGR.Technologie = aktBGR.Technologie.CopyForTechnologie(fürAuftrag);
                    aktBGR.Technologie.LeaveEditmode();
                }
            }
            this.table.Fehlerdiagnose_SpeichernErlauben = true;

        }

        /// <summary>
        /// Records the technology ID only for rows already stored, because a new row has nothing
        /// stored to delete. With removeDirect false, the deletion waits for the next Update. With
        /// removeDirect true, positions are copied as non-order copies, the table is saved and the
        /// recorded technologies are deleted at once. Returns true, and errors are rethrown as
        /// ApplicationException.
        /// </summary>
        public bool Remove(BaugruppenPosition bgPos, bool removeDirect)
        {
            try
            {
                if (DeletedTechnologies == null)
                {
                    DeletedTechnologies = new System.Collections.ArrayList();
                }
                if (!bgPos.IsNew)
                {
                    DeletedTechnologies.Add(bgPos.Technologie.ID);
                }
                table.DeleteRow(bgPos.Row.Cursor);
                if (removeDirect)
                {
                    EnsureTechnologienKopiert(false);
                    table.Update();
                    if (DeletedTechnologies != null && DeletedTechnologies.Count > 0)
                    {
                        Technologie.DeleteFromTechnologiebaum(DeletedTechnologies);
                        DeletedTechnologies.Clear();
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message);
            }

        }

        #endregion
    }

    /// <summary>
    /// Typisierter Enumerator für eine TechBaugruppenCollection
    /// </summary>
    public class TechBaugruppeEnumerator : ZDT_Enumerator
    {
        /// <summary>
        /// Passes the table to the base enumerator. Current then wraps each base row in a new
        /// BaugruppenPosition.
        /// </summary>
        public TechBaugruppeEnumerator(FenvitoDataTable zdt) : base(zdt) {}
        
		public override object Current
		{
			get
			{
                var row = (FenvitoDataRow) base.Current;
                return new BaugruppenPosition(row);
			}
		}
    }
}
