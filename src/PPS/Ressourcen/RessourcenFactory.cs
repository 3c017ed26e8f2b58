using System;

using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

using PPS.Ressourcen.Pool;

namespace PPS.Ressourcen
{

	/// <summary>
	/// Factory um Ressourceninstanzen von verschiedenen Typen zu erzeugen.
	/// </summary>
	public abstract class RessourcenFactory
	{

		/// <summary>
		/// Gibt an, ob Ressourcendaten im Speicher vorgehalten werden sollen (true) oder
		///	jedes mal von der Datenbank geladen werden sollen (false).
		///	Default ist false.
		/// </summary>
		public static bool CacheDataFromDB
		{
			// The cache field doubles as the switch: caching is on exactly while the hashtable
			// exists.
			get
            {
				return (ht_cacheRessourcen != null);
			}
			set 
            {
				// Turning caching off drops the whole hashtable, so every cached resource is
				// discarded; turning it on again starts empty.
				if (!value && ht_cacheRessourcen != null)
                {
					ht_cacheRessourcen = null;
				}
                else if (value && ht_cacheRessourcen == null) 
                {
					ht_cacheRessourcen = new System.Collections.Hashtable();
                }
			}
		}


		// Fuer die Ressourcen stehen in der Ressourcenfactory ein Hashtable
		// zur makulardatenspeicherung bereit. Zeitersparnis beim nachladen!!!
		/// <summary>
		/// Verwaltet Ressourcen im Puffer.
		/// </summary>
		private static System.Collections.Hashtable ht_cacheRessourcen;

		#region Erzeugung von Ressources generell

		/// <summary>
		/// Erzeugt eine Ressourceninstanz des entsprechenden Typen.
		/// </summary>
		/// <param name="ressourcenHeadID">
		/// ID in der Tabelle RessourcenHeader
		/// </param>
		/// <returns>
		/// Wenn eine ungueltige RessourcenheadID uebergeben wird ist der Return null.
		/// </returns>
		public static IRessourcenInterface CreateRessource(int ressourcenHeadID)
		{
			//evtl Fehler, oder Ressource im cache suchen

			if (ht_cacheRessourcen != null)
            {
                // A cache hit returns the same instance every time, so changes made to it by one
                // caller are seen by all later callers for that header ID.
                if (ht_cacheRessourcen.ContainsKey(ressourcenHeadID))
                    return (IRessourcenInterface)ht_cacheRessourcen[ressourcenHeadID];
            }

			// Built by the type-specific case below; stays null if the type is not handled.
			IRessourcenInterface _aktRessource = null;
		
			StrukturTyp typ;
			// A NullReferenceException or FormatException anywhere in the lookup is swallowed and
			// ends as a null return; the "not found" ApplicationException is not caught here and
			// reaches the caller.
			try
			{
				using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT typID, ressourcenID "+
												" FROM Ressourcenheader " +
												"WHERE RessourcenHeaderID=" + ressourcenHeadID))
				{
					// An unknown header ID throws rather than returning null, unlike an unhandled
					// type.
					if (!dr.Read())
						throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Ressource nicht gefunden!"));
					
					// The stored type number decides which class is built; a number outside
					// StrukturTyp falls to the default case and returns null without caching.
					typ = (StrukturTyp)dr.GetInt32("TypID");

					//je nach typ direkt neues Objekt erzeugen
					switch (typ)
					{
						case StrukturTyp.Maschine:
							_aktRessource = new Maschine(dr.GetInt32("RessourcenID"));

							if (ht_cacheRessourcen != null)
                            {
                                // The key check keeps Hashtable.Add from throwing if the same ID
                                // was already added between the first lookup and here.
                                if (!ht_cacheRessourcen.ContainsKey(ressourcenHeadID))
                                    ht_cacheRessourcen.Add(ressourcenHeadID, _aktRessource);
                            }
							//ressource zurueckgeben
							return _aktRessource;
						case StrukturTyp.Werkzeug:
							_aktRessource = new Werkzeug(dr.GetInt32("RessourcenID"));

							if (ht_cacheRessourcen != null)
                            {
                                if (!ht_cacheRessourcen.ContainsKey(ressourcenHeadID))
                                    ht_cacheRessourcen.Add(ressourcenHeadID, _aktRessource);
                            }
							//ressource zurueckgeben
							return _aktRessource;
						case StrukturTyp.Arbeitskraft:
							_aktRessource = new Arbeitskraft(dr.GetInt32("RessourcenID"));

							if (ht_cacheRessourcen != null)
                            {
                                if (!ht_cacheRessourcen.ContainsKey(ressourcenHeadID))
                                    ht_cacheRessourcen.Add(ressourcenHeadID, _aktRessource);
                            }
							//ressource zurueckgeben
							return _aktRessource;
						case StrukturTyp.ArbeitskraftGruppe:
							_aktRessource = new ArbeitskraftGruppe(dr.GetInt32("RessourcenID"));

							if (ht_cacheRessourcen != null)
                            {
                                if (!ht_cacheRessourcen.ContainsKey(ressourcenHeadID))
                                    ht_cacheRessourcen.Add(ressourcenHeadID, _aktRessource);
                            }
							//ressource zurueckgeben
							return _aktRessource;
						case StrukturTyp.MaschinenPool:
							// Both pool kinds go through PoolManager.CreatePool, which receives
							// the ressourcenID, not the header ID.
							_aktRessource = PoolManager.CreatePool(dr.GetInt32("RessourcenID"));
							
							if (ht_cacheRessourcen != null)
                            {
                                if (!ht_cacheRessourcen.ContainsKey(ressourcenHeadID))
                                    ht_cacheRessourcen.Add(ressourcenHeadID, _aktRessource);
                            }
							//ressource zurueckgeben
							return _aktRessource;
						case StrukturTyp.LohnPool:
							_aktRessource = PoolManager.CreatePool(dr.GetInt32("RessourcenID"));
							
							if (ht_cacheRessourcen != null)
                            {
                                if (!ht_cacheRessourcen.ContainsKey(ressourcenHeadID))
                                    ht_cacheRessourcen.Add(ressourcenHeadID, _aktRessource);
                            }
							//ressource zurueckgeben
							return _aktRessource;
						default:
							return null;
					}
				}
			}
            catch (NullReferenceException)
            {
            }
            catch (FormatException)
            {

            }
            // Reached only after one of the two swallowed exceptions.
            return null;
		}
		#endregion

	}
}
