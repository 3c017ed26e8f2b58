using System;
using Fenvito.Base;

namespace ProjektModul.Aufgaben
{
	/// <summary>
	/// Liste von anhängen für Aufgaben
	/// </summary>
	public class AufgabenAnhangCollection : FenvitoBaseCollection
	{
		/// <summary>
		/// new
		/// </summary>
		/// <param name="array">Array of AufgabenAnhang</param>
		public AufgabenAnhangCollection(AufgabenAnhang[] array)
		{
			// Each element goes through Add, so duplicates in the array are kept only once.
			foreach (AufgabenAnhang an in array)
			{
				this.Add(an);
			}
		}
		/// <summary>
		/// fügt ein neues Element ein
		/// </summary>
		/// <param name="an">AufgabenAnhang</param>
		public void Add(AufgabenAnhang an)
		{
			// The list holds each attachment at most once; adding one already present does
			// nothing.
			if(this.BaseList.IndexOf(an) == -1)
				this.BaseList.Add(an);
		}
		/// <summary>
		/// entfernt ein Element
		/// </summary>
		/// <param name="an">AufgabenAnhang</param>
		public void Remove(AufgabenAnhang an)
		{
			this.BaseList.Remove(an);
		}
		/// <summary>
		/// entfernt alle Elemente
		/// </summary>
		public void Clear()
		{
			this.BaseList.Clear();
		}
		/// <summary>
		/// gibt true zurück wenn ein Element vorhanden ist
		/// </summary>
		/// <param name="an">AufgabenAnhang</param>
		/// <returns>bool</returns>
		public bool Contains(AufgabenAnhang an)
		{
			return this.BaseList.Contains(an);
		}
		/// <summary>
		/// gibt den Index eins Elementes zurück
		/// </summary>
		/// <param name="an">AufgabenAnhang</param>
		/// <returns>int</returns>
		public int IndexOf(AufgabenAnhang an)
		{
			return this.BaseList.IndexOf(an);
		}
		/// <summary>
		/// 'Indexer'
		/// </summary>
		public AufgabenAnhang this[int index]  
		{
			get
			{
				return ((AufgabenAnhang)(this.BaseList[index]));
			}
			// The setter does not check for duplicates, so assigning through the indexer can place
			// an attachment twice.
			set
			{
				this.BaseList[index] = value;
			}
		}
	}
}
