/*
 * Keeps the conditions of one technology position in a FenvitoDataTable and hands each row out as
 * a BedingungPosition wrapper. The rows are loaded by a join query filtered on the position's
 * PosID. Positions are copied into rows either as new rows (AddVirtual, Copy) or into their
 * existing row (UpdateVirtual). SaveVirtual stamps the owning position's ID onto every row before
 * writing the table. Indexer and enumerator both build a fresh wrapper per access, so two reads of
 * the same row give distinct objects. ReLoad swaps in a new table instance, so callers holding the
 * old Table keep stale data.
 */
using System;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using PPS;

namespace PPS.Planung.Technologien {
	/// <summary>
	/// Summary description for BedingungCollection.
	/// </summary>
	public class BedingungCollection
	{
		#region Eigenschaften
		/// <summary>
		/// Single backing store for the collection; Count and Table read straight from it, and
		/// ReLoad replaces the instance.
		/// </summary>
		private FenvitoDataTable table;
		public int Count{ get{ return table.RowCount;}}
		public FenvitoDataTable Table{ get{ return this.table;} }
		#endregion

		#region Member
		private Benutzerverwaltung.User user = Benutzerverwaltung.User.Current;
		private DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
		private TechnologiePosition aktTechPosition;
		#endregion

		#region Konstruktor
		public BedingungCollection(TechnologiePosition aktTechPosition)
		{
			this.aktTechPosition = aktTechPosition;

            // The inner join on tp.komponentID drops any condition whose PositionID finds no
            // techposition, because tp.komponentID is then null and matches no arbeitsgang row.
            // Only conditions with a resolvable work step are loaded.
            string query = @"SELECT tb.TPBedienungID, tb.AktPositionID, tb.PositionID, tb.BedienungWert, tb.BedienungWertWE, tb.UebergabeMenge, tb.UebergabeMengeWE, 
	                                         tb.MaxTransport, tb.MaxTransportWE, tb.eBedienungsTyp, ag.aBezeichnung as Bezeichnung, tp.PosNummer 
                            FROM techpositionbedienung tb 
                                LEFT JOIN techposition tp ON tb.PositionID = tp.positionid 
                                JOIN arbeitsgang ag ON ag.arbeitsgangID = tp.komponentID 
                            WHERE tb.aktpositionid = " + aktTechPosition.PosID;
			// TPBedienungID is given as the key column of the techpositionbedienung table; the
			// extra descriptor is named object.
			this.table = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, "techpositionbedienung", query, 
				new ColumnDescriptor[]{new ColumnDescriptor("object")}, new string[] {"TPBedienungID"});

			// PosNummer and Bezeichnung come from the joined tables, not from
			// techpositionbedienung, and are registered as Hilfsfelder before the table is used.
			this.Table.Hilfsfelder.Add("PosNummer");
			this.Table.Hilfsfelder.Add("Bezeichnung");
			this.Table.SetHilfsfelder(this.Table.Hilfsfelder);

			table.AutoInc = true;
		}
		#endregion

		#region Aktualisieren
		/// <summary>
		/// Builds a new table from the same query, so rows of the previous table and positions
		/// bound to them are no longer part of the collection.
		/// </summary>
		public void ReLoad()
		{
            string query = @"SELECT tb.TPBedienungID, tb.AktPositionID, tb.PositionID, tb.BedienungWert, tb.BedienungWertWE, tb.UebergabeMenge, tb.UebergabeMengeWE, 
	                                         tb.MaxTransport, tb.MaxTransportWE, tb.eBedienungsTyp, ag.aBezeichnung as Bezeichnung, tp.PosNummer 
                            FROM techpositionbedienung tb 
                                LEFT JOIN techposition tp ON tb.PositionID = tp.positionid 
                                JOIN arbeitsgang ag ON ag.arbeitsgangID = tp.komponentID 
                            WHERE tb.aktpositionid = " + aktTechPosition.PosID;
			this.table = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, "techpositionbedienung", query, 
				new ColumnDescriptor[]{new ColumnDescriptor("object")}, new string[] {"TPBedienungID"});
		
			this.Table.Hilfsfelder.Add("PosNummer");
			this.Table.Hilfsfelder.Add("Bezeichnung");
			this.Table.SetHilfsfelder(this.Table.Hilfsfelder);
		}
		#endregion

		#region Collection-Eigenschaften
		/// <summary>
		/// The enumerator yields new wrappers, and AddVirtual rebinds only the wrapper's Row, so
		/// the source collection's rows stay in place.
		/// </summary>
		public void Copy(BedingungCollection aktbc)
		{
			foreach(BedingungPosition p in aktbc)
			{
				this.AddVirtual(p);
			}
		}
		
		/// <summary>
		/// Writes a position's values back into its existing row. BedienungWert is written only for
		/// ProzentFertig, and a null Übergabemenge or MaxTransport leaves the previous row values
		/// untouched.
		/// </summary>
		public void UpdateVirtual(BedingungPosition bp)
		{
			if(bp == null) return;
			bp.Row["PositionID"] = bp.PositionID;
			bp.Row["Bezeichnung"] = bp.Bezeichnung;
			bp.Row["PosNummer"] = bp.PosNummer;
			bp.Row["eBedienungsTyp"] = bp.BedTyp.ID;
			if(bp.BedTyp == BedingungsTyp.ProzentFertig) bp.Row["BedienungWert"] = bp.BedWertProzent;
			if(bp.Übergabemenge != null)
			{
				bp.Row["UebergabeMenge"] = bp.Übergabemenge.Wert;
				bp.Row["UebergabeMengeWE"] = bp.Übergabemenge.AktEinheit.ID;
			}
			if(bp.MaxTransport != null)
			{
				bp.Row["MaxTransport"] = bp.MaxTransport.Wert;
				bp.Row["MaxTransportWE"] = bp.MaxTransport.AktEinheit.ID;
			}
		}

		public void AddVirtual(BedingungPosition bp)
		{
			// Any exception rolls back and resurfaces as an ApplicationException carrying the
			// original as inner exception.
			try
			{
				user.Datenbankverbindung.BeginTransaction();
				FenvitoDataRow zdr = this.table.AddDataRow();
				zdr["PositionID"] = bp.PositionID;
				zdr["Bezeichnung"] = bp.Bezeichnung;
				zdr["PosNummer"] = bp.PosNummer;
				zdr["eBedienungsTyp"] = bp.BedTyp.ID;
				if(bp.BedTyp == BedingungsTyp.ProzentFertig) zdr["BedienungWert"] = bp.BedWertProzent;
				if(bp.Übergabemenge != null)
				{
					zdr["UebergabeMenge"] = bp.Übergabemenge.Wert;
					zdr["UebergabeMengeWE"] = bp.Übergabemenge.AktEinheit.ID;
				}
				if(bp.MaxTransport != null)
				{
					zdr["MaxTransport"] = bp.MaxTransport.Wert;
					zdr["MaxTransportWE"] = bp.MaxTransport.AktEinheit.ID;
				}

				// The position is bound to the new row, and the row stores the position object in
				// its ObjektIndex column, so each refers to the other.
				bp.Row = zdr;
				bp.Row[bp.Row.ObjektIndex] = bp;
				user.Datenbankverbindung.Commit();
			}
			catch( Exception ex)
			{
				user.Datenbankverbindung.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Position aufgetreten!"), ex);
			}
		}

		/// <summary>
		/// With fuerAuftrag, PositionID is remapped through posIDsTable using the row's old value
		/// as key. For example, an entry 17→42 turns PositionID 17 into 42, while a missing key
		/// sets null because Hashtable returns null for it.
		/// </summary>
		public void SaveVirtual(Hashtable posIDsTable, bool fuerAuftrag)
		{
			if(fuerAuftrag)
			{
                foreach (FenvitoDataRow r in this.table)
				{
					r["AktPositionID"] = this.aktTechPosition.PosID;
					if(posIDsTable != null)  r["PositionID"] = posIDsTable[r["PositionID"]];
				}
				this.table.Update();
			}
			else
			{
				foreach (FenvitoDataRow r in this.table)
				{
					r["AktPositionID"] = this.aktTechPosition.PosID;
				}
				this.table.Update(true);
			}
			
		}

		/// <summary>
		/// WriteData runs per position and the table is written after each one, so three positions
		/// cause three Update calls.
		/// </summary>
		public void Update()
		{
			foreach(BedingungPosition bp in this)
			{
				bp.WriteData();
				this.Table.Update();
			}
		}

		/// <summary>
		/// Deletes by the row's cursor, so bp must be bound to a row of this table.
		/// </summary>
		public void RemoveVirtual(BedingungPosition bp)
		{
			try
			{
				this.table.DeleteRow(bp.Row.Cursor);
			}
			catch(ApplicationException exp)
			{
				throw exp;
			}
		}		

		public IEnumerator GetEnumerator()
		{
			return new BedingungEnumerator(table);
		}		

		/// <summary>
		/// Valid indexes run from 0 to Count-1; with Count 3, index 3 throws. Reading moves the
		/// table's current row as a side effect.
		/// </summary>
		public BedingungPosition this[int index]
		{
			get
			{
				if(index < 0 || index > this.Count - 1) throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				this.table.MoveTo(index);
				FenvitoDataRow zdr = table.CurrentDataRow;
				return new BedingungPosition(zdr);
			}
		}

		#endregion

	}

	#region Enumerator für Positionscollection
	/// <summary>
	/// Wraps each row produced by the base enumerator in a new BedingungPosition on every read of
	/// Current.
	/// </summary>
	public class BedingungEnumerator : ZDT_Enumerator
	{
		public BedingungEnumerator(FenvitoDataTable zdt):base(zdt){}
		public override object Current{get{FenvitoDataRow zdr = (FenvitoDataRow)base.Current; return new BedingungPosition(zdr);}}
	}
	#endregion
}
