/*
 * Holds the quantity tiers (KalkMengenStaffel rows) of a calculation, sorted by MengeAb in
 * ascending order. They are loaded either for the technology's calculations flagged baktuell = 1
 * or for one calculation by ID. The indexer and the enumerator both wrap table rows in new
 * KalkMengenStaffel objects that are bound to the calculation passed to the constructor.
 */
using System;
using System.Collections;

using Benutzerverwaltung;
using PPS.Data;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien.Kalkulation
{
	#region KalkulationCollection
	public class KalkulationCollection
	{
		/// <summary>
		/// Rows are keyed by KalkMengenStaffelID. AutoInc is turned on in both constructors.
		/// </summary>
		private WindowsControlLibrary.Data.FenvitoDataTable table;
		private PPS.Planung.Technologien.Kalkulation.Kalkulation aktCalc;

		public int Count
		{
			get
			{
				return table.RowCount;
			}
		}

		public WindowsControlLibrary.Data.FenvitoDataTable Table
		{
			get
			{
				return table;
			}
		}

		

		public KalkulationCollection(PPS.Planung.Technologien.Technologie tech,Kalkulation calc) {
			ColumnDescriptor col = new ColumnDescriptor("object");
			// The rows come from the technology's ID, not from calc. The calc argument is only
			// attached to each wrapped tier.
			string strSql = "SELECT ks.* FROM kalkulation k JOIN kalkmengenstaffel ks ON k.kalkulationsID = ks.kalkulationsID WHERE k.technologieID = " + tech.ID + " AND k.baktuell = 1 ORDER BY ks.MengeAb ASC";
			table = new FenvitoDataTable(User.Current.Datenbankverbindung,"KalkMengenStaffel",strSql,new ColumnDescriptor[]{col},new string[] {"KalkMengenStaffelID"});
			this.aktCalc = calc;
			table.AutoInc = true;
		}

		public KalkulationCollection(Kalkulation calc)
		{
			ColumnDescriptor col = new ColumnDescriptor("object");
			// Loads the tiers of exactly the given calculation by its ID.
			string strSql = "SELECT ks.* FROM Kalkulation k JOIN kalkmengenstaffel ks on k.kalkulationsID = ks.kalkulationsID WHERE k.KalkulationsID = " + calc.ID + " ORDER BY ks.MengeAb ASC";
			table = new FenvitoDataTable(User.Current.Datenbankverbindung,"KalkMengenStaffel",strSql,new ColumnDescriptor[]{col},new string[] {"KalkMengenStaffelID"});
			this.aktCalc = calc;
			table.AutoInc = true;
		}
		#region Enumerator Files
		/// <summary>
		/// Makes the collection usable with foreach. Each step yields a new KalkMengenStaffel for
		/// the current row.
		/// </summary>
		public IEnumerator GetEnumerator() {
			return (new CalcEnumerator(table,aktCalc));
		}
		#endregion
		#region iindexer

		public KalkMengenStaffel this[int index] {
			get {
				// Valid indexes run from 0 to Count - 1. With an empty table, every index throws.
				if (index < 0 || index > this.Count - 1) {
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				} 
				else {
					// MoveTo moves the table's current row, so any other code using the same table
					// sees the new position.
					table.MoveTo(index);
					FenvitoDataRow row = table.CurrentDataRow;
					return (new KalkMengenStaffel(row,aktCalc));
				}
			}

		}
		#endregion
	}
	#region Enumerator
	/// <summary>
	/// Walks the rows through ZDT_Enumerator and returns each one wrapped as a KalkMengenStaffel
	/// tied to aktKalk.
	/// </summary>
	public class CalcEnumerator : ZDT_Enumerator {
		private Kalkulation aktKalk;

		public CalcEnumerator(FenvitoDataTable zdt, Kalkulation aktKalk) : base(zdt)
		{
			this.aktKalk = aktKalk;
		}

		public override object Current
		{
			get
			{
				FenvitoDataRow zdr = (FenvitoDataRow) base.Current;
				return new KalkMengenStaffel(zdr, aktKalk);
			}
		}

	}
	#endregion

	#endregion
}
