/*
 * Keeps the KalkulationK entries of a technology, one per quantity break, in an ArrayList in the
 * order they were added; the indexer casts each entry back on read.
 */
using System.Collections;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;

namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	/// <summary>The surcharge calculations of a technology, one per quantity break.</summary>
	public class KalkMengStaffelCollection
	{
		private readonly ArrayList liste = new ArrayList();

		public int Count
		{
			get { return liste.Count; }
		}

		public void Add(KalkulationK kalkulation)
		{
			liste.Add(kalkulation);
		}

		/// <summary>Appends the breaks of another collection.</summary>
		public void AddWeitereCollection(KalkMengStaffelCollection weitere)
		{
			// The same objects are then held by both collections.
			liste.AddRange(weitere.liste);
		}

		public KalkulationK this[int index]
		{
			// An index outside 0..Count-1 throws an ArgumentOutOfRangeException.
			get { return (KalkulationK)liste[index]; }
		}

		public void Remove(KalkulationK kalkulation)
		{
			// Removes only the first equal entry; if the entry is absent, nothing happens.
			liste.Remove(kalkulation);
		}

		public IEnumerator GetEnumerator()
		{
			return liste.GetEnumerator();
		}
	}
}
