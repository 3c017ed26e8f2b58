/*
 * Wraps an ArrayList of WerkzeugDaten as a typed list. Items are added, read by index with a range
 * check, removed after a presence check, counted, and enumerated by foreach through GetEnumerator.
 * The list is created in the constructor and no member replaces it, so every operation works on
 * that one instance.
 */
using System;

namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	public class WerkzeugCollectionProAG
	{
		/*******************************************************/
		/* Anfang Deklaration                                  */
		/*******************************************************/
		private System.Collections.ArrayList alWerkzeugDatenCollectionProAG;
		/*******************************************************/
		/* Ende Deklaration                                    */
		/*******************************************************/
		/*******************************************************/
		/* Anfang Konstruktoren                                */
		/*******************************************************/
		public WerkzeugCollectionProAG()
		{
			// Created here so that Count, Add and the indexer work right after construction.
			alWerkzeugDatenCollectionProAG = new System.Collections.ArrayList();
		}
		/*******************************************************/
		/* Ende Konstruktoren                                  */
		/*******************************************************/
		/*******************************************************/
		/* Anfang X                                            */
		/*******************************************************/
		public int Count
		{
			get {return alWerkzeugDatenCollectionProAG.Count;}
		}
		
		/// <summary>
		/// Valid indices run from 0 to Count - 1. With three items, index 3 or -1 throws
		/// IndexOutOfRangeException with a translated message, and an empty collection rejects
		/// every index. The indexer is read-only.
		/// </summary>
		public WerkzeugDaten this[int index]
		{
			get{
				// Exception einfügen wenn index außerhalb des Indizierbaren Bereichs gewählt wird
				if (index < 0 || index > this.Count - 1 ) 
				{
					throw new IndexOutOfRangeException(Fenvito.Globalization.Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				}
				else 
				{
					// The cast holds because Add accepts only WerkzeugDaten.
					return (WerkzeugDaten)alWerkzeugDatenCollectionProAG[index];
				}
			}
		
		}
		/*******************************************************/
		/* Ende X                                              */
		/*******************************************************/
		/*******************************************************/
		/* Anfang Add                                          */
		/*******************************************************/
		public void Add(WerkzeugDaten wd)
		{
			// No check is made, so null and repeated entries are stored as given.
			alWerkzeugDatenCollectionProAG.Add(wd);
		}
		/*******************************************************/
		/* Ende Add                                            */
		/*******************************************************/
		/*******************************************************/
		/* Anfang Löschen                                      */
		/*******************************************************/
		public void Remove(WerkzeugDaten wd)
		{
			// Contains and Remove compare with Equals, and Remove deletes only the first matching
			// entry. An item not in the list throws ApplicationException instead of being ignored.
			if (alWerkzeugDatenCollectionProAG !=null && alWerkzeugDatenCollectionProAG.Contains(wd))
			{
				alWerkzeugDatenCollectionProAG.Remove(wd);
			}
			else 
			{
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Diese Fertigungseinheit ist nicht in dem Arbeitsgang enthalten."));
			}
		}

		// Enumerator hinzufügen, damit foreach funktioniert.
		public System.Collections.IEnumerator GetEnumerator()
		{
			// Returns the ArrayList enumerator, which throws InvalidOperationException on the next
			// step if the collection is changed during a foreach.
			return alWerkzeugDatenCollectionProAG.GetEnumerator();
		}
		
		/*******************************************************/
		/* Ende Löschen                                        */
		/*******************************************************/
	}
}
