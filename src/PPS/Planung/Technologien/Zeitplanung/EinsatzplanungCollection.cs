/*
 * Lists the weekly structure of one shift model as EinsatzplanungObjekt instances, each row
 * joining a week and weekday entry with its calendar record. The indexer and the enumerator both
 * wrap a table row in a new object on each access. The indexer reaches its row by moving the
 * table's current position, so reading by index changes that position.
 */
using System;
using System.Collections;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Zeitplanung
{
	/// <summary>
	/// Zusammenfassung für EinsatzplanungCollection.
	/// </summary>
	public class EinsatzplanungCollection
	{
		private FenvitoDataTable table;
		public int Count
		{
			get{return table.RowCount;}
		}

		public FenvitoDataTable Table
		{
			get{return table;}
		}

		public EinsatzplanungCollection(int schichtmodellID)
		{
			ColumnDescriptor col = new ColumnDescriptor("object");
			// LEFT JOINs keep the shift model row even when it has no structure entries, so such a
			// model yields one row with empty week and day columns rather than none. Sorting by
			// weekday first groups, for example, Monday of weeks 1, 2 and 3 before any Tuesday.
			string sql = "SELECT Schichtmodell.SchichtmodellID, ModellAufbau.Wochennummer, ModellAufbau.Wochentag, ModellAufbau.Schichtid, Betriebskalender.* FROM Schichtmodell LEFT JOIN ModellAufbau ON Schichtmodell.SchichtmodellID = ModellAufbau.SchichtmodellID LEFT JOIN Betriebskalender ON ModellAufbau.Schichtid = Betriebskalender.BetriebskalendarID WHERE Schichtmodell.SchichtmodellID = "+schichtmodellID+" ORDER BY ModellAufbau.Wochentag, ModellAufbau.Wochennummer";

			this.table = new FenvitoDataTable(User.Current.Datenbankverbindung, "Schichtmodell", sql, new ColumnDescriptor[]{col}, new string[]{"SchichtModellID"});
			table.AutoInc = true;
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return new ZeitPlanungObjektEnumerator(this.table);
		}

		public EinsatzplanungObjekt this[int index]
		{
			get
			{
				// Valid indexes are 0 to Count-1, so with an empty table every index throws.
				if (index < 0 || index > this.Count-1)
				{
					throw new System.IndexOutOfRangeException(Fenvito.Globalization.Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				}
				// The row is read through the table's current position, so the position is moved
				// to the index first.
				table.MoveTo( index);
				FenvitoDataRow dr = table.CurrentDataRow;
				return new EinsatzplanungObjekt(dr);
			}

		}
	}

	public class ZeitPlanungObjektEnumerator : ZDT_Enumerator
	{

		public ZeitPlanungObjektEnumerator (FenvitoDataTable zdt) : base (zdt){}

		public override Object Current
		{
			get
			{
				// Each read of Current wraps the row in a new object, so two reads give two
				// distinct instances.
				FenvitoDataRow zr = (FenvitoDataRow)base.Current;
				return new EinsatzplanungObjekt(zr);
			}
		}
	}
}
