/*
 * Loads a few article fields (unit, manual purchase price, name, number, conversion factor, PPS
 * unit) for many variant IDs into a caller-owned sorted list keyed by VariantenID. The IDs are
 * sent as IN lists in batches, and entries already in the list are left untouched, so repeated
 * calls add to a shared list.
 */
using System.Collections.Generic;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung
{
	public class LEFlightWeightArtikel
	{
		/// <summary>
		/// The constructor is private, so instances are created only by LadeLightWeightArtikel.
		/// </summary>
		private LEFlightWeightArtikel()
		{ }

		public int VariantenID;
		public string Einheit;
		public decimal EKP;
		public string Bezeichnung;
		public string Nummer;
		public decimal FaktorVKzuPPS;
		public int PPSeinheitID;

		public static void LadeLightWeightArtikel(IList<int> variantenIDs, SortedList<int, LEFlightWeightArtikel> lwArtikelListe)
		{
			if (variantenIDs.Count == 0)
				return; // Nothing to do

			string sql = "SELECT DISTINCT v.variantenid, v.fpekpmanuell, v.abez, v.aartikelnummer, b.avkeinheit, b.fpFaktorVKzuPPS, b.ppseinheitid" +
				" FROM varianten v" +
				" JOIN basisartikel b ON b.basisartikelID=v.basisartikelID" +
				" WHERE v.variantenID IN (";

			LEFlightWeightArtikel lwArtikel;

			string variantenIDsString = "";
			for (int i = 0; i < variantenIDs.Count; i++)
			{
				// Each ID gets a leading comma; Substring(1) removes the first one before the IN
				// list is closed.
				variantenIDsString += "," + variantenIDs[i];

				// A query runs when (i - 1) is a multiple of 500 or at the last index. Since (0 -
				// 1) % 500 is -1 in C#, the first query runs at i = 1 with two IDs and the next at
				// i = 501 with 500 IDs; three IDs give the queries {0,1} and {2}.
				if ((i - 1) % 500 == 0 || i == variantenIDs.Count - 1)
				{
					using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql + variantenIDsString.Substring(1) + ")"))
					{
						while (reader.Read())
						{
							// An ID already present is skipped, so neither duplicates nor entries
							// added by earlier calls are overwritten.
							if (!lwArtikelListe.TryGetValue(reader.GetInt32("variantenid"), out lwArtikel))
							{
								lwArtikel = new LEFlightWeightArtikel();
								lwArtikel.VariantenID = reader.GetInt32("variantenid");
								lwArtikel.Einheit = reader.GetString("avkeinheit");
								lwArtikel.EKP = reader.GetDecimal("fpekpmanuell");
								lwArtikel.Bezeichnung = reader.GetString("abez");
								lwArtikel.Nummer = reader.GetString("aartikelnummer");
								lwArtikel.FaktorVKzuPPS = reader.GetDecimal("fpFaktorVKzuPPS");
								lwArtikel.PPSeinheitID = reader.GetInt32("ppseinheitid");
								// A zero or negative factor becomes 1, so a conversion with it can
								// neither yield zero nor flip the sign.
								if (lwArtikel.FaktorVKzuPPS <= 0.0M)
									lwArtikel.FaktorVKzuPPS = 1.0M;

								lwArtikelListe.Add(reader.GetInt32("variantenid"), lwArtikel);
							}
						} // while (reader.Read())
					} // using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql + variantenIDsString.Substring(1) + ")"))
					variantenIDsString = ""; // Nächste 500 laden
				} // if ((i - 1) % 500 == 0 || i == variantenIDs.Count - 1)
			} // for (int i = 0; i < variantenIDs.Count; i++)
		} // public static void LadeLightWeightArtikel(IList<int> variantenIDs, SortedList<int, LEFlightWeightArtikel> lwArtikelListe)
	} // public class LEFlightWeightArtikel
}
