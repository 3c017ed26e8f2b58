using System;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Betriebskalender.Betriebskalender
{
	/// <summary>
	/// A deviation from a shift (table abweichung): extra work or time off from VonInMinuten to
	/// BisInMinuten, counted from midnight of the shift's day, on the days from dateVon to dateBis
	/// (either open when NULL).
	/// </summary>
	public class Abweichung
	{
		private int id;
		private int betriebskalendarID;
		private AbweichungStatus status;
		private DateTime gültigVon;
		private DateTime gültigBis;
		private int vonInMinuten;
		private int bisInMinuten;

		private static Hashtable cacheAbweichungen;

		public int ID { get { return id; } }

		public int BetriebskalendarID { get { return betriebskalendarID; } }

		public AbweichungStatus AbweichungStatus { get { return status; } }

		public int VonInMinuten { get { return vonInMinuten; } }

		public int BisInMinuten { get { return bisInMinuten; } }

		/// <summary>The deviation applies on the date.</summary>
		public bool BetrifftTag(DateTime tag)
		{
			return (gültigVon == DateTime.MinValue || gültigVon.Date <= tag.Date)
				&& (gültigBis == DateTime.MinValue || gültigBis.Date >= tag.Date);
		}

		/// <summary>While true, GetAbweichungenSortiert keeps the lists it read; switching it off empties the cache.</summary>
		public static bool CacheDataFromDB_Abweichungen
		{
			get { return cacheAbweichungen != null; }
			set
			{
				if (!value)
					cacheAbweichungen = null;
				else if (cacheAbweichungen == null)
					cacheAbweichungen = new Hashtable();
			}
		}

		/// <summary>The deviations of the shift, by their start in the day.</summary>
		public static ArrayList GetAbweichungenSortiert(int betriebskalendarID)
		{
			if (cacheAbweichungen != null && cacheAbweichungen.ContainsKey(betriebskalendarID))
				return (ArrayList)cacheAbweichungen[betriebskalendarID];
			ArrayList ret = new ArrayList();
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM abweichung WHERE BetriebskalendarID=@id ORDER BY VonInMinuten, AbweichungID", new Parameter("id", betriebskalendarID)))
			{
				while (dr.Read())
				{
					Abweichung a = new Abweichung();
					a.id = dr.GetInt32("AbweichungID");
					a.betriebskalendarID = betriebskalendarID;
					a.status = (AbweichungStatus)dr.GetInt32("eStatus");
					a.gültigVon = dr.GetDateTime("dateVon");
					a.gültigBis = dr.GetDateTime("dateBis");
					a.vonInMinuten = dr.GetInt32("VonInMinuten");
					a.bisInMinuten = dr.GetInt32("BisInMinuten");
					ret.Add(a);
				}
			}
			if (cacheAbweichungen != null)
				cacheAbweichungen.Add(betriebskalendarID, ret);
			return ret;
		}
	}
}
