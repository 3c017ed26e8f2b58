using System.Collections;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Walks the rows of a FenvitoDataTable and hands out a TechnologiePosition for each row instead
	/// of the raw row.
	/// </summary>
	public class PositionEnumerator : ZDT_Enumerator
	{
        private Technologie tech;
        public PositionEnumerator(FenvitoDataTable zdt, Technologie tech)
            : base(zdt)
        {
            this.tech = tech;
        }
		/// <summary>
		/// Every read of Current builds a new wrapper, so repeated reads at the same position give
		/// different objects.
		/// </summary>
		public override object Current
		{
			get 
			{
				FenvitoDataRow row = (FenvitoDataRow)base.Current;
				return new TechnologiePosition(row, tech);
			}
		}

    }

	#region TechPosComparer
    /// <summary>
	///  <b>TechPosComparer</b> vergleicht 2 Technologiepositionen anhand der Positionsnummern.
    /// </summary>
    public class TechPosComparer : IComparer
    {
		/// <summary>Vergleich</summary>
		/// <param name="x">Erste Position</param>
		/// <param name="y">Zweite Position</param>
		/// <returns>0 falls Positionsnummern gleich sind, 1 falls Positionsnummer von x grösser ist als die von y, -1 sonst</returns>
		#region public int Compare(object x, object y)
        public int Compare(object x, object y)
        {
			// castet x und y in FenvitoDataRows
            FenvitoDataRow row1 = x as FenvitoDataRow;
            FenvitoDataRow row2 = y as FenvitoDataRow;

			// castet beide Positionen zurück in eine Technologieposition
            TechnologiePosition 	techPos1 = (TechnologiePosition)((DataRecord)row1)[row1.ObjektIndex];
            TechnologiePosition 	techPos2 = (TechnologiePosition)((DataRecord)row2)[row2.ObjektIndex];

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
	#endregion
}
