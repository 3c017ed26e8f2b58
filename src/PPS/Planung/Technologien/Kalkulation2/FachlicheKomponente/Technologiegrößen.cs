/*
 * Keeps AG_mit_Technologiedaten items in insertion order inside an ArrayList behind a typed Add,
 * Remove and indexer. Add accepts anything, including null and duplicates. Remove and the indexer
 * throw translated exceptions instead of failing quietly, and GetEnumerator makes the class usable
 * in foreach.
 */
using System;
using System.Collections;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>
	/// Die Faktoren des Arbeitsgangs, die gerechnet werden müssen.
	/// </summary>
	public class Technologiegrößen
	{
		#region Felder
		private ArrayList alAG_mit_Technologiedaten = new ArrayList();
		#endregion

		#region Konstruktor
		public Technologiegrößen()
		{
		}
		#endregion


		#region Eigenschaften
		public int Count
		{
			get
			{
				return alAG_mit_Technologiedaten.Count;
			}
		}
		#endregion


		#region Methoden

		public void Add(AG_mit_Technologiedaten agTD)
		{
			alAG_mit_Technologiedaten.Add(agTD);
		}

		public void Remove(AG_mit_Technologiedaten agTD)
		{
			// ArrayList.Remove deletes only the first element equal to agTD, so after adding an
			// item twice one copy stays. Removing an absent item throws ApplicationException.
			if(alAG_mit_Technologiedaten!=null && alAG_mit_Technologiedaten.Contains(agTD))
				alAG_mit_Technologiedaten.Remove(agTD);
			else 
				throw new System.ApplicationException(Sprachtools.Translate("Dieses Kalkulationsobjekt ist nicht in der Collection enthalten."));
		}

		public IEnumerator GetEnumerator() 
		{
			return alAG_mit_Technologiedaten.GetEnumerator();
		}
		#endregion

		#region Indexer
		/// <summary>
		/// Valid indexes run from 0 to Count-1; with 3 items, index 3 or -1 throws
		/// IndexOutOfRangeException rather than ArgumentOutOfRangeException.
		/// </summary>
		public AG_mit_Technologiedaten this[int index]
		{
			get 
			{
				// Check the index limits.
				if (index < 0 || index > this.Count-1)
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				else 
					return (AG_mit_Technologiedaten) alAG_mit_Technologiedaten[index];
			}
		}
		#endregion
	}
}
