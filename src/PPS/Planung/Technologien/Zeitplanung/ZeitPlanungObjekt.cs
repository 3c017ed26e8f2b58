/*
 * Ties one resource to a date range and supplies that resource's ZeitmodellCollection, built from
 * its SchichtModellSetID and AbwesenheitListe. An optional process-wide cache, keyed by
 * RessourcenHeaderID and switched through a static property, lets all instances for the same
 * resource share one collection. Once an instance has a collection it keeps it in zmColl and
 * returns it on later calls.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Data.SqlClient;


using Fenvito.Globalization;

using PPS.Planung.Kapazitätsplanung;
using Betriebskalender.Betriebskalender;
using WindowsControlLibrary;
using AnlagenBuchhaltung;

namespace PPS.Planung.Technologien.Zeitplanung
{
	/// <summary>
	/// Summary description for ZeitAuslastungsObjekt.
	/// </summary>
	public class ZeitPlanungObjekt
	{
		private IRessourcenInterface ressource = null;
		private DateTime zeitraumVon;
		private DateTime zeitraumBis;

		private ZeitmodellCollection zmColl = null;

		/// <summary>
		/// Shared by all instances; null means caching is off, and an existing table means it is
		/// on.
		/// </summary>
		private static Hashtable ht_cacheZeitmodellCollection = null;

		public IRessourcenInterface Ressource
		{
			get
			{
				return ressource;
			}
		}
		public DateTime ZeitraumVon
		{
			get
			{
				return zeitraumVon;
			}
			set
			{
				zeitraumVon = value;
			}
		}
		public DateTime ZeitraumBis
		{
			get
			{
				return zeitraumBis;
			}
			set
			{
				zeitraumBis = value;
			}
		}

		public static bool CacheDataFromDB_ZeitmodellCollection
		{
			get
			{
				return (ht_cacheZeitmodellCollection != null);
			}
			set
			{
				// Switching the cache off discards every cached collection, and switching it on
				// again starts with an empty table.
				if(value == false && ht_cacheZeitmodellCollection != null)
				{
					ht_cacheZeitmodellCollection = null;
				}
				else if(value && ht_cacheZeitmodellCollection == null)
				{
					ht_cacheZeitmodellCollection = new Hashtable();
				}
			}
		}
		public ZeitmodellCollection ZeitmodellCollection
		{
			get
			{
				// An instance's own collection wins, even if the shared cache was cleared or
				// refilled after it was built.
				if(ressource != null && zmColl != null)
				{
					return zmColl;
				}
				if(ht_cacheZeitmodellCollection != null)
				{
					if(ressource == null)
					{
						return null;
					}
					// A missing key yields null from the Hashtable. In that case a collection is
					// built and stored so the next instance for the same resource reuses it.
					zmColl =(ZeitmodellCollection) ht_cacheZeitmodellCollection[ressource.RessourcenHeaderID];
					if(zmColl == null)
					{
						zmColl = new ZeitmodellCollection(ressource.SchichtModellSetID, ressource.AbwesenheitListe);
						ht_cacheZeitmodellCollection.Add(ressource.RessourcenHeaderID, zmColl);
					}
					return zmColl;
				}
				else if(ressource != null)
				{
					// Without the cache, each instance builds its own collection once and keeps
					// it.
					return zmColl = new ZeitmodellCollection(ressource.SchichtModellSetID, ressource.AbwesenheitListe);
				}
				return null;
			}
		}



		public ZeitPlanungObjekt(IRessourcenInterface ressource)
		{
			this.ressource = ressource;
		}
	}
}
