/*
 * Holds the materials of one work step as MaterialDaten in an ArrayList, in insertion order. Add
 * appends without checks, so duplicates and null are kept. Remove and the indexer throw translated
 * exceptions on bad input instead of failing quietly.
 */
using System;
using System.Collections;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	public class MaterialCollectionProAG
	{
		ArrayList alMaterialDatenCollectionProAG;

		public MaterialCollectionProAG()
		{
			alMaterialDatenCollectionProAG = new ArrayList();
		}
		public int Count
		{
			get 
			{
				return alMaterialDatenCollectionProAG.Count;
			}

		}
		public void Add(MaterialDaten md)
		{
			alMaterialDatenCollectionProAG.Add(md);
		}
		public void Remove(MaterialDaten md)
		{
			// Contains and Remove compare with Equals, so with duplicates only the first match is
			// removed. A material that is not in the list throws.
			if( alMaterialDatenCollectionProAG != null && alMaterialDatenCollectionProAG.Contains(md))
			{
				alMaterialDatenCollectionProAG.Remove(md);
			}
			else
				throw new ApplicationException(Sprachtools.Translate("Dieses Material ist nicht in dem Arbeitsgang enthalten."));
		}

		public IEnumerator GetEnumerator()
		{
			return alMaterialDatenCollectionProAG.GetEnumerator();
		}

		public MaterialDaten this[int index]
		{
			get 
			{
				// With an empty list, Count-1 is -1, so every index, including 0, throws here with
				// the translated message.
				if(index < 0 || index > Count-1)
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				return (MaterialDaten) alMaterialDatenCollectionProAG[index];
			}
		}
	}
}
