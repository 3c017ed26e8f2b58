/*
 * Recursively searches a tree of technologies, where each position's assembly positions point to
 * sub-technologies. One method looks for an operation by ID and the other looks for a technology
 * by Nummer. Null input yields false.
 */
using PPS.Planung.Technologien;

namespace PPS.Planung.Arbeitsgänge
{
    public class BaugruppenCheck
    {
        #region Public Static Methods

		public static bool IsAgInTech(Arbeitsgang ag, PPS.Planung.Technologien.Technologie tech)
		{
			if (ag==null|| tech==null)
				return false;
			bool found = false;
			foreach (TechnologiePosition techpos in tech.Positioncollection)
			{
				// A match sets found but the loop continues over the remaining positions without
				// descending further.
				if (techpos.Arbeitsgang.ID == ag.ID)
				{
					found = true;
				}
				else
				{
					foreach (PPS.Planung.Technologien.BaugruppenPosition baugruppepos in techpos.BaugruppenCollection)
					{
						// Once found is true, the remaining assemblies are iterated without
						// recursing.
						if (!found)
							found = IsAgInTech(ag, baugruppepos.Technologie);
					}
				}
			}
			return found;
		}
        /// <summary>
        /// Eingabe ist die oberste Technologie
        /// </summary>
		public static bool IsTechInBGTech(PPS.Planung.Technologien.Technologie obertech, PPS.Planung.Technologien.Technologie baugr)
		{
			if (obertech == null || baugr == null)
				return false;
			bool found = false;
			// The search descends through baugr, not obertech, so this is true when obertech
			// occurs somewhere within baugr's subtree.
			if (obertech.Nummer == baugr.Nummer)
				found = true;
			else
			{
				foreach (TechnologiePosition techpos in baugr.Positioncollection)
				{
					foreach (PPS.Planung.Technologien.BaugruppenPosition baugruppepos in techpos.BaugruppenCollection)
					{
						if (!found)
							found = IsTechInBGTech(obertech, baugruppepos.Technologie);
					}
				}
			}
			return found;
		}
        #endregion
    }
}
