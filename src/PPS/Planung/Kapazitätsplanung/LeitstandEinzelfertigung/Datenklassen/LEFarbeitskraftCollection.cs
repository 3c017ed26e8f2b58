using System;
using System.Collections.Generic;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
	/// <summary>The control centre's workers (see LEFarbeitskraft), in number order.</summary>
	public class LEFarbeitskraftCollection : List<LEFarbeitskraft>
	{
		/// <summary>Adds an entry (visibility NICHT_ARCHIVIERT) for every worker that has none yet.</summary>
		public static void NeueArbeitskräfteEintragen()
		{
			List<int> neu = new List<int>();
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT a.arbeitskraftid FROM arbeitskraft a WHERE a.arbeitskraftid NOT IN (SELECT arbeitskraftid FROM lefarbeitskraft)"))
			{
				while (reader.Read())
					neu.Add(reader.GetInt32("arbeitskraftid"));
			}
			foreach (int akID in neu)
				new LEFarbeitskraft(0, akID, 0, "", "", LEFsichtbarkeit.NICHT_ARCHIVIERT, false).Save();
		}

		/// <summary>
		/// Loads the entries: all of them (alle, for the settings dialog) or only the workers the
		/// control centre counts (their visibility applied to whether they have left).
		/// </summary>
		public void LadeEinträge(bool alle)
		{
			Clear();
			int[] ausgeschieden = PPS.Ressourcen.Arbeitskraft.GetAusgeschiedeneArbeitskräfteIDsSortiert();
			string sql = "SELECT lefa.lefarbeitskraftid, lefa.arbeitskraftid, lefa.eSichtbar, a.persid, rh.anummer, rh.abezeichnung "
				+ "FROM lefarbeitskraft lefa JOIN arbeitskraft a ON a.arbeitskraftid = lefa.arbeitskraftid "
				+ "LEFT JOIN ressourcenheader rh ON rh.ressourcenheaderid = a.ressourcenheaderid "
				+ "ORDER BY rh.anummer, lefa.arbeitskraftid";
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (reader.Read())
				{
					int akID = reader.GetInt32("arbeitskraftid");
					LEFarbeitskraft lefa = new LEFarbeitskraft(reader.GetInt32("lefarbeitskraftid"), akID, reader.GetNullsafeInt("persid"),
						reader.GetNullsafeString("anummer"), reader.GetNullsafeString("abezeichnung"),
						(LEFsichtbarkeit)reader.GetInt32("eSichtbar"), Array.BinarySearch(ausgeschieden, akID) >= 0);
					if (alle || lefa.Sichtbar)
						Add(lefa);
				}
			}
		}

		/// <summary>The loaded workers as the availability calculation takes them.</summary>
		public List<LightweightArbeitskraft> Arbeitskräfte
		{
			get
			{
				List<LightweightArbeitskraft> liste = new List<LightweightArbeitskraft>();
				foreach (LEFarbeitskraft lefa in this)
					liste.Add(new LightweightArbeitskraft { ID = lefa.ArbeitskraftID, PersonalID = lefa.PersonalID });
				return liste;
			}
		}
	}
}
