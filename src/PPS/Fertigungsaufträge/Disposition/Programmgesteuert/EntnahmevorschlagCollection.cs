/*
 * Holds withdrawal proposals in an untyped list and fills it from the database, either for a
 * technology position or for a single material assignment. Load builds a SQL filter from the
 * position's material and assembly assignment IDs and passes it to
 * Entnahmevorschlag.GetEntnahmevorschläge. The constructor that takes a position copies Load's
 * result through Add, which skips entries already in the list.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert
{
    public class EntnahmevorschlagCollection
    {
        #region Private member
        ArrayList liste;
        #endregion

        #region Konstruktoren
        public EntnahmevorschlagCollection()
        {
            liste = new ArrayList();
        }
        public EntnahmevorschlagCollection(PPS.Planung.Technologien.TechnologiePosition techPos)
        {
            liste = new ArrayList();
            foreach(Entnahmevorschlag ev in Load(techPos))
            {
                Add(ev);
            }
        }
        #endregion

        #region Properties
        public int Count
        {
            get { return this.liste.Count; }
        }
        private ArrayList VorschlagListe
        {
            get { return liste; }
        }
		#endregion

		#region Methods
		public IEnumerator GetEnumerator()
		{
			return liste.GetEnumerator();
		}
		/// <summary>
		/// Duplicates, as decided by ArrayList.Contains, are ignored silently.
		/// </summary>
		public void Add(Entnahmevorschlag ev)
		{
			if(liste != null && !liste.Contains(ev))
			{
				liste.Add(ev);
			}
		}
		/// <summary>
		/// Unlike Add, removing an entry that is not in the list throws instead of being ignored.
		/// </summary>
		public void Remove(Entnahmevorschlag ev)
		{
			if(liste != null && liste.Contains(ev))
			{
				liste.Remove(ev);
			}
			else
			{
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Zuordnungsliste enthält diesen Entnahmevorschlag nicht!"));
			}
		}
		#endregion
		#region Indexer
		public Entnahmevorschlag this[int index]
		{
			get
			{
				// Valid indexes run from 0 to Count - 1, so an empty collection rejects every
				// index.
				if(index < 0 || index > this.Count - 1)
				{
					throw new IndexOutOfRangeException(Fenvito.Globalization.Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				}
				else
				{
					return (Entnahmevorschlag)this.liste[index];
				}
			}
		}
        #endregion

        #region Serverkommunikation
        /// <summary>
        /// A position with no material and no assembly assignments returns an empty collection
        /// without a query. Otherwise, material IDs 3 and 4 with assembly ID 8 give " matposid IN
        /// (3,4) OR matposid IN (8) ". The results go straight into the inner list, bypassing Add's
        /// duplicate check.
        /// </summary>
        public static EntnahmevorschlagCollection Load(PPS.Planung.Technologien.TechnologiePosition techPos)
        {
            EntnahmevorschlagCollection liste = new EntnahmevorschlagCollection();

            if (techPos.MaterialCollection.Count + techPos.BaugruppenCollection.Count == 0)
            {
                return liste;
            }

            string filter = "";
            if (techPos.MaterialCollection.Count > 0)
            {
                filter += " matposid IN (" + techPos.MaterialCollection[0].MatZuOrdnungID;
                for (int i = 1; i < techPos.MaterialCollection.Count; i++)
                {
                    filter += "," + techPos.MaterialCollection[i].MatZuOrdnungID;
                }
                filter += ") ";
            }
            if (techPos.BaugruppenCollection.Count > 0)
            {
                if (filter != "")
                {
                    filter += "OR";
                }
                filter += " matposid IN (" + techPos.BaugruppenCollection[0].MatZuOrdnungID;
                for (int i = 1; i < techPos.BaugruppenCollection.Count; i++)
                {
                    filter += "," + techPos.BaugruppenCollection[i].MatZuOrdnungID;
                }
                filter += ") ";
            }

            liste.liste.AddRange(Entnahmevorschlag.GetEntnahmevorschläge(filter));

            return liste;
        }
        /// <summary>
        /// Loads only the proposals whose matposid equals this one assignment ID.
        /// </summary>
        public static EntnahmevorschlagCollection Load(PPS.Planung.Technologien.MatZuordnungBase matBgPos)
        {
            EntnahmevorschlagCollection liste = new EntnahmevorschlagCollection();

            liste.liste.AddRange(Entnahmevorschlag.GetEntnahmevorschläge("matposid = " + matBgPos.MatZuOrdnungID));

            return liste;
        }
        #endregion
    }
}
