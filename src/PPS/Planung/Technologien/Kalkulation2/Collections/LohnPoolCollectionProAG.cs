/*
 * Keeps the pool wage entries of one operation in order of addition; only adding, counting and
 * enumerating are offered.
 */
using System;
using System.Collections;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	/// <summary>The worker pools' labour of one operation.</summary>
	public class LohnPoolCollectionProAG
	{
		private readonly ArrayList liste = new ArrayList();

		public int Count
		{
			get { return liste.Count; }
		}

		public void Add(LohnPoolDaten daten)
		{
			liste.Add(daten);
		}

		public IEnumerator GetEnumerator()
		{
			return liste.GetEnumerator();
		}
	}
}
