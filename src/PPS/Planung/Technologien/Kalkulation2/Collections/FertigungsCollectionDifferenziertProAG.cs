using System;
using System.Collections;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	/// <summary>The labour of one operation, split by cost centre (differentiated surcharge calculation).</summary>
	public class FertigungsCollectionDifferenziertProAG
	{
		private readonly ArrayList liste = new ArrayList();

		public int Count
		{
			get { return liste.Count; }
		}

		public void Add(FertigungsDaten daten)
		{
			liste.Add(daten);
		}

		public IEnumerator GetEnumerator()
		{
			return liste.GetEnumerator();
		}
	}
}
