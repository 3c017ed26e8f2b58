/*
 * Builds and holds an ordered list of Staffelmenge entries, each pairing a quantity with its step
 * number counted from 1. CollectionFüllen clears the list and refills it from a minimum, a step
 * width and a maximum, and the indexer and enumerator then read those entries.
 */
using System;
using System.Collections;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien.Kalkulation2.Dialogsteuerung
{
	/// <summary>
	/// Summary description for Schrittweitencollection.
	/// </summary>
	public class Schrittweitencollection
	{
		private ArrayList alSchrittweitencollection;

		public Schrittweitencollection()
		{
			alSchrittweitencollection = new ArrayList();
		}

        public int Count
		{
			get
			{
				return alSchrittweitencollection.Count;
			}
		}

		public void Add(Staffelmenge sm)
		{
			alSchrittweitencollection.Add(sm);
		}

		public void Remove(Staffelmenge sm)
		{
			// Contains compares by reference because Staffelmenge does not override Equals, so
			// only the same instance is found; otherwise a translated exception is thrown.
			if (alSchrittweitencollection != null
				&& alSchrittweitencollection.Contains(sm))
			{
				alSchrittweitencollection.Remove(sm);
				return;
			}
			else
			{
				throw (new ApplicationException(Sprachtools.Translate("Diese Staffelmenge ist nicht in der Collection enthalten.")));
			}
		}
		
		public System.Collections.IEnumerator GetEnumerator()
		{
			return alSchrittweitencollection.GetEnumerator();
		}

		public Staffelmenge this[int index]
		{
			get
			{
				if (index < 0 || index > this.Count-1) 
				{
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				}	
				
				return (Staffelmenge) alSchrittweitencollection[index];
			}	
		}

	
		/// <summary>
		/// hier wird die Collection auf die richtige Größe vorbereitet
		/// </summary>
		public void CollectionFüllen(decimal minMenge, decimal schrittweite, decimal maxMenge)
		{
			// die Staffelmengen verschiedene Elemente hinzufügen
			alSchrittweitencollection.Clear();
			decimal laufindex = 0;
			int noerster = 0;

			// Equal bounds give exactly one entry with step 1, whatever the step width.
			if (minMenge == maxMenge)
			{
				Staffelmenge neuesElement = new Staffelmenge();
				neuesElement.Menge = minMenge;
				neuesElement.Schritt = 1;
				this.Add(neuesElement);
			}
			else
			{
				// Example: 10, 5, 20 yields 10, 15 and 20 with steps 1 to 3, because a value equal
				// to the maximum is still added. A step width of zero or less, or a minimum above
				// the maximum, leaves the list empty.
				while (minMenge < maxMenge && schrittweite > 0)
				{
					// noerster is 0 only on the first pass, so the start value itself becomes the
					// first step.
					minMenge = minMenge + (schrittweite*noerster);
					if (minMenge > maxMenge)
					{
						break;
					}
					noerster = 1;

					laufindex++;

					Staffelmenge neuesElement = new Staffelmenge();
					neuesElement.Menge = minMenge;
					neuesElement.Schritt = laufindex;
					this.Add(neuesElement);
				}				
			}
		}
	}


	public class Staffelmenge
	{
		private decimal menge;
		private decimal schritt;

		public Staffelmenge()
		{
		}

		public decimal Menge
		{
			get
			{
				return this.menge;
			}
			set
			{
				this.menge = value;
			}
		}

		public decimal Schritt
		{
			get
			{
				return this.schritt;
			}
			set
			{
				this.schritt = value;
			}
		}

	}

}
