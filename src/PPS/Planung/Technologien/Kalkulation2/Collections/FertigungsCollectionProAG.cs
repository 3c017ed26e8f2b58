using System;
using System.Collections;

namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	/// <summary>
	/// This is an ordered list of FertigungsDaten for one work step. Duplicates are allowed,
	/// because Add does not check for them.
	/// </summary>
	public class FertigungsCollectionProAG 
	{
		//Membervariable zur Hold der FertigungsDaten für einen Arbeitsgang
		private ArrayList alFertigungsDatenCollectionProAG;

		/// <summary>
		/// Initialisiert eine neue Instanz der Fertigungsdaten für einen Arbeitsgang
		/// </summary>
		public FertigungsCollectionProAG()
		{
			this.alFertigungsDatenCollectionProAG = new ArrayList();
		}

		/// <summary>
		/// Gibt zurück, wie viele Fertigungseinheiten zu diesem Arbeitsgang gehören
		/// </summary>
		public int Count
		{
			get
			{
				return alFertigungsDatenCollectionProAG.Count;
			} 
		}

		/// <summary>
		/// Fügt dem Arbeitsgang eine neue Fertigungseinheit hinzu
		/// </summary>
		/// <param name="fd"></param>
		public void Add(FertigungsDaten fd)
		{
			this.alFertigungsDatenCollectionProAG.Add(fd);
		}

		/// <summary>
		/// Enfernt eine Fertigungseinheit vom Arbeitsgang
		/// </summary>
		/// <param name="fd"></param>
		public void Remove(FertigungsDaten fd)
		{
			// Removing an entry that is not contained raises an ApplicationException instead of
			// doing nothing. If the same entry appears twice, only its first occurrence is
			// removed.
			if (alFertigungsDatenCollectionProAG != null && alFertigungsDatenCollectionProAG.Contains(fd))
				alFertigungsDatenCollectionProAG.Remove(fd);				
			else 
				//Meldung wird von Aufrufmethode abgefangen und in MessageBox ausgegeben 
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Diese Fertigungseinheit ist nicht in dem Arbeitsgang enthalten."));
		}

		/// <summary>
		/// Get Enumurator
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			// The enumerator comes from the underlying ArrayList, so adding or removing entries
			// while enumerating makes the enumerator throw.
			return alFertigungsDatenCollectionProAG.GetEnumerator();
		}

		/// <summary>
		/// Greift auf einen Bestimmten Index zurück und Gibt den Inhalt an dieser Stelle zurück
		/// </summary>
		public FertigungsDaten this[int index]
		{
			// Valid indexes run from 0 to Count-1, so with Count 3 the indexes 0 to 2 are valid.
			// Any other index throws IndexOutOfRangeException with a translated message.
			get { 
				//Index-Auf Gültigkeit prüfen
				if(index< 0 || index > (this.Count - 1))					
					//Meldung wird von Aufrufmethode abgefangen und in MessageBox ausgegeben 
					throw new System.IndexOutOfRangeException(Fenvito.Globalization.Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
 
				return (FertigungsDaten)alFertigungsDatenCollectionProAG[index]; 
			}

		}

	}

		
}
