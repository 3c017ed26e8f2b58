using System;
using System.Windows.Forms;
using System.Collections;

using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
	public class ProduktionsvorschlagCollection
	{
		private ArrayList liste;

		public int Count { get { return liste.Count; } }

		/// <summary>
		/// Prüfmethode,wird aber anscheinend nirgends aufgerufen!
		/// </summary>
		private ArrayList VorschlagsListe
		{
			get { return liste; }
		}


		private int interneVorschlagID = 1;

		/// <summary>
		/// Konstruktor der VorschlagCollection
		/// </summary>
		public ProduktionsvorschlagCollection()
		{
			this.liste = new ArrayList();
		}

		/// <summary>
		/// GetEnumator für Schleifen
		/// </summary>
		/// <returns>ein enumerator</returns>
		public IEnumerator GetEnumerator() {
			return this.liste.GetEnumerator();
		}


		/// <summary>
		/// fügt einen Produktionsvorschlag zur Liste hinzu
		/// </summary>
		/// <param name="pv">der Produktionsvorschlag</param>
		public void Add(Produktionsvorschlag pv) 
		{
			// Adding a proposal already in the list is silently ignored and keeps its InterneID.
			if (this.liste != null && !this.liste.Contains(pv)) 
			{
				// The counter starts at 1 and is raised before use, so the first added proposal
				// gets InterneID 2; IDs are not reused after Remove.
				this.interneVorschlagID++;
				pv.InterneID = interneVorschlagID;
				this.liste.Add(pv);
			}
		}

		/// <summary>
		/// Entfernt einen Produktionsvorschlag aus der Liste
		/// </summary>
		/// <param name="pv">der  Produktionsvorschlag</param>
		public void Remove(Produktionsvorschlag pv) 
		{
			// Unlike Add, removing a proposal that is not in the list throws instead of being
			// ignored.
			if (this.liste != null && this.liste.Contains(pv)) 
			{
				this.liste.Remove(pv);
			} 
			else 
			{
				throw new ApplicationException(Sprachtools.Translate("Die Zuordnungsliste enthält diesen Produktionsvorschlag nicht!"));
			}
		}


		/// <summary>
		/// Indexer für ProduktionsvorschlagCollection
		/// </summary>
		public Produktionsvorschlag this[int index] 
		{ 
			get 
			{ 
				// Valid indices run from 0 to Count - 1; an empty list rejects every index.
				if (index < 0 || index > Count - 1) // 0 is also allowed as first entry because first entry is 0
				{
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				}
				return (Produktionsvorschlag) this.liste[index]; 
			} 
			
		}

	}
}
