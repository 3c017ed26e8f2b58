/*
 * Keeps process-wide static caches of supplier catalog items per article, and of delivery times
 * per catalog article. Entries persist until ClearCache drops both caches. Each article gets one
 * entry that holds the supplier-specific item arrays it has loaded. It also records the suppliers
 * that returned nothing, so that supplier is not queried again. The full item list for the article
 * is loaded only when first requested.
 */
using System.Collections;

using LieferantenkatalogModul;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation2
{
	/// <summary>
	/// Summary description for LieferantenkatalogCache.
	/// </summary>
	public class KalkulationLieferantenCache
	{
		/// <summary>
		/// Holds at most one entry per article ID. It is created on first use and searched
		/// linearly.
		/// </summary>
		private static ArrayList cache;
	
		internal ArrayList LieferantenkatalogArray;
		/// <summary>
		/// Holds supplier IDs whose load returned no items, so repeated lookups for them skip the
		/// load.
		/// </summary>
		internal ArrayList NichtexistendeKatalogartikelArray;
		internal Lieferantenkatalog[] AlleKatalogArtikel;
		internal int ArtikelID;

		private static Hashtable lieferzeiten;

		private KalkulationLieferantenCache(int artikelID)
		{
			ArtikelID = artikelID;
			LieferantenkatalogArray         = new ArrayList();
			NichtexistendeKatalogartikelArray= new ArrayList();

			AlleKatalogArtikel				= null;
		}

		/// <summary>
		/// Loads all catalog items for the article on first access and then returns the stored
		/// array.
		/// </summary>
		private Lieferantenkatalog[] Katalogartikel
		{
			get 
			{
				if (this.AlleKatalogArtikel == null)
				{
					this.AlleKatalogArtikel = Lieferantenkatalog.KatalogartikelFürArtikelLaden(this.ArtikelID);
				}

				return this.AlleKatalogArtikel;
			}
		}

		private static KalkulationLieferantenCache GetLieferantenkatalogCacheByArtikelID(int artikelID)
		{
			if (cache == null) cache = new ArrayList();

			foreach (KalkulationLieferantenCache cc in cache)
			{
				if (cc.ArtikelID == artikelID) return cc;
			}

			// A new entry starts empty; nothing is loaded until a lookup needs it.
			KalkulationLieferantenCache result = new KalkulationLieferantenCache(artikelID);
			cache.Add(result);
			
			return result;
		}

		
		public static Lieferantenkatalog[] GetLieferantenkatalog(int artikelID, int lieferantID)
		{
			KalkulationLieferantenCache lkc = GetLieferantenkatalogCacheByArtikelID(artikelID);
				
			foreach (int id in lkc.NichtexistendeKatalogartikelArray)
			{
				// Each call returns a new empty array instead of a shared one.
				if (id == lieferantID) return new Lieferantenkatalog[0];
			}

			foreach (Lieferantenkatalog[] katalogartikels in lkc.LieferantenkatalogArray)
			{
				// The supplier match is made on the supplier of the first element of each cached
				// array, which holds only that supplier's items; arrays are only cached when
				// non-empty, so index 0 exists.
				if (katalogartikels[0].LieferantenID == lieferantID) return katalogartikels;
			}

			Lieferantenkatalog[] retVal = Lieferantenkatalog.KatalogartikelFürArtikelLaden(artikelID, lieferantID);
			if (retVal.Length == 0) 
			{
				// Records the empty result for the supplier; the empty array itself is not stored
				// in LieferantenkatalogArray.
				lkc.NichtexistendeKatalogartikelArray.Add(lieferantID);
				return new Lieferantenkatalog[0];
			}

			lkc.LieferantenkatalogArray.Add(retVal);
			return retVal;
		}

		public static Lieferantenkatalog[] GetLieferantenkatalog(int artikelID)
		{
			return GetLieferantenkatalogCacheByArtikelID(artikelID).Katalogartikel;
		}

		public static Lieferantenkatalog GetLieferantenkatalog(int artikelID, int lieferantenID, int katalogartikelID)
		{
			// Goes through the per-supplier cache, so a miss for this supplier also answers this
			// lookup with null.
			foreach (Lieferantenkatalog katalogartikel in GetLieferantenkatalog(artikelID, lieferantenID))
			{
				if (katalogartikel.ID == katalogartikelID) return katalogartikel;
			}
			return null;
		}

		public static WertEinheit GetLieferzeit(int katalogartikelID)
		{
			if (lieferzeiten == null)
			{
				lieferzeiten = new Hashtable();
			}

			if (lieferzeiten.ContainsKey(katalogartikelID))
			{
				return (WertEinheit)lieferzeiten[katalogartikelID];
			}

			WertEinheit  lz = Lieferantenkatalog.GetLieferzeit(katalogartikelID, true);
			// Whatever the load returns is stored and handed back on later calls for the same
			// catalog article.
			lieferzeiten.Add(katalogartikelID, lz);
			return lz;
		}

		public static void ClearCache()
		{
			// The next lookup after this rebuilds both caches from scratch.
			cache = null; 
			lieferzeiten = null; 
		}
	}
}
