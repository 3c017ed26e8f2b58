/*
 * Holds KalkulationK objects in insertion order in an ArrayList, exposing typed Add, Remove, an
 * indexer and GetEnumerator for foreach. Add performs no null or duplicate checks. Remove and the
 * indexer throw with translated messages when the object is missing or the index is out of range.
 */
using System;
using System.Collections;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien.Kalkulation2
{
	/// <summary>
	/// Collection von Objekten des Datentyp Kalkulation.
	/// </summary>
	public class KalkulationsCollectionK
	{
		#region Felder
		private ArrayList alKalkulationsCollectionK = new ArrayList();
		#endregion

		#region Konstruktor
		public KalkulationsCollectionK()
		{
		}
		#endregion


		#region Eigenschaften
		public int Count
		{
			get
			{
				return alKalkulationsCollectionK.Count;
			}
		}
		#endregion


		#region Methoden

		public void Add(KalkulationK kalkulation)
		{
			alKalkulationsCollectionK.Add(kalkulation);
		}

		public void Remove(KalkulationK kalkulation)
		{
			// Only the first equal occurrence is removed; an object not in the list raises
			// ApplicationException with a translated message.
			if(alKalkulationsCollectionK!=null && alKalkulationsCollectionK.Contains(kalkulation))
				alKalkulationsCollectionK.Remove(kalkulation);
			else 
				throw new System.ApplicationException(Sprachtools.Translate("Dieses Material ist nicht in dem Arbeitsgang enthalten."));
		}

		public IEnumerator GetEnumerator() 
		{
			return alKalkulationsCollectionK.GetEnumerator();
		}
		#endregion

		#region Indexer
		/// <summary>
		/// An empty collection rejects every index, since Count-1 is -1.
		/// </summary>
		public KalkulationK this[int index]
		{
			get 
			{
				// Check the index limits.
				if (index < 0 || index > this.Count-1)
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				else 
					return (KalkulationK) alKalkulationsCollectionK[index];
			}
		}
		#endregion

	}
}
