/*
 * Keeps the entries of one operation in order of addition, but Add accepts any object, so code
 * that enumerates them must cast each item itself.
 */
using System;
using System.Collections;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	/// <summary>The machines of one operation (machine-hour rate calculation).</summary>
	public class MaschinenCollectionProAG
	{
		private readonly ArrayList liste = new ArrayList();

		public int Count
		{
			get { return liste.Count; }
		}

		public void Add(object daten)
		{
			liste.Add(daten);
		}

		public IEnumerator GetEnumerator()
		{
			return liste.GetEnumerator();
		}
	}
}
