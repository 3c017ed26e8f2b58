/*
 * Builds the document positions that a production order's quantity is allocated to, keyed by
 * position ID. One overload takes the positions already attached to an assignment; the other reads
 * them from the database for an article variant and an order. Both convert the target quantity
 * with FaktorVKzuPPS and compare it with the summed allocated quantity. A shortfall becomes an
 * extra stock entry under key 0, priced at lwa.EKP, and a surplus scales every entry down
 * proportionally.
 */
using System.Collections.Generic;
using System;
using BelegeModul;
using Benutzerverwaltung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung
{
	public class AuswertungBeleg
	{
		/// <summary>
		/// MinValue marks an entry without a delivery date, as the stock entry uses.
		/// </summary>
		public DateTime Lieferdatum = DateTime.MinValue;

		public string BelegName;

		public string PosNummer;

		public string KundeNummer;

		public string KundeBezeichnung;

		public decimal Menge;

		public string Einheit;

		public decimal Einzelpreis;

		public int BelegPosID;

		public AuswertungFA AuswertungFA;

		/// <summary>
		/// Computed on each read, so scaling Menge in Erzeuge also scales this total.
		/// </summary>
		public decimal Gesamtpreis => Einzelpreis * Menge;

		public static SortedList<int, AuswertungBeleg> Erzeuge(LEFzuordnung lefz, AuswertungFA auswertungFA)
		{
			SortedList<int, AuswertungBeleg> sortedList = new SortedList<int, AuswertungBeleg>();

			AuswertungBeleg value;
			decimal d2 = 0m;
			decimal num = 0m;
			// A zero factor returns an empty list before any division.
			if (auswertungFA.lwa.FaktorVKzuPPS == 0m)
			{
				return sortedList;
			}
			// For example, a target of 100 with factor 10 gives 10.
			num = auswertungFA.lwfa.SollmengePlusMehrarbeit.Wert / auswertungFA.lwa.FaktorVKzuPPS;
			foreach (LEFbelegZuordnung belegZuordnung in lefz.BelegZuordnungen)
			{
				// A repeated position is kept once and only its first occurrence adds to d2, so
				// duplicates don't inflate the allocated total.
				if (!sortedList.TryGetValue(belegZuordnung.BelegPosID, out value))
				{
					value = new AuswertungBeleg();
					value.BelegPosID = belegZuordnung.BelegPosID;
					value.BelegName = belegZuordnung.BelegName;
					value.PosNummer = belegZuordnung.BelegPositionsNummer;
					value.KundeNummer = belegZuordnung.KundenNr;
					value.KundeBezeichnung = belegZuordnung.Kunde;
					value.Menge = belegZuordnung.MengeVKE;
					value.Einheit = auswertungFA.lwa.Einheit;
					value.Einzelpreis = belegZuordnung.PreisProVKE;
					value.Lieferdatum = belegZuordnung.LieferTermin;
					sortedList.Add(belegZuordnung.BelegPosID, value);
					d2 += belegZuordnung.MengeVKE;
				}
			}
			// A target of zero or below leaves the allocated quantities unchanged.
			if (num > 0m)
			{
				// Shortfall example: target 10 with 7 allocated gives a stock entry of 3.
				if (num > d2)
				{
					if (!sortedList.TryGetValue(0, out value))
					{
						value = new AuswertungBeleg();
						value.BelegPosID = 0;
						value.BelegName = Sprachtools.Translate("Lager");
						value.PosNummer = "";
						value.KundeNummer = "";
						value.KundeBezeichnung = "";
						value.Menge = num - d2;
						value.Einheit = auswertungFA.lwa.Einheit;
						value.Einzelpreis = auswertungFA.lwa.EKP;
						value.Lieferdatum = DateTime.MinValue;
						sortedList.Add(0, value);
					}
				}
				else if (num < d2)
				{
					// Surplus example: target 6 with 8 allocated scales each quantity by 0.75, so
					// 4 and 4 become 3 and 3 and sum to the target.
					foreach (AuswertungBeleg item in sortedList.Values)
					{
						item.Menge *= num / d2;
					}
				}
			}
			return sortedList;
		}

		/// <summary>
		/// Returns the same result shape, but the positions come from order-line assignments
		/// matching lwa.VariantenID and lwfa.ID, with unit prices derived per row.
		/// </summary>
		public static SortedList<int, AuswertungBeleg> Erzeuge(LEFlightWeightArtikel lwa, LEFlightWeightFertigungsauftrag lwfa, AuswertungFA auswertungFA)
		{
			SortedList<int, AuswertungBeleg> sortedList = new SortedList<int, AuswertungBeleg>();

			AuswertungBeleg value;
			decimal d2 = 0m;
			if (lwa.FaktorVKzuPPS == 0m)
			{
				return sortedList;
			}
			decimal num = lwfa.SollmengePlusMehrarbeit.Wert / lwa.FaktorVKzuPPS;
			string query = "SELECT b.alieferantenbez,b.kundennummer,b.belegnummer,b.belegtyp,p.fpGesamtpreis,p.fpmenge,b.ebruttonetto,s.fpsteuersatz,b.fpkurs,e.fpfaktorekzuvk,p.bestellungartikelpositionenid,p.artikelid,fz.zuordnungid,fz.fpmenge AS zuomenge,p.dateLieferfrist,p.dateFaellig2,p.abelegpositionsnummer FROM feauftragbelegzuordnung fz JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.artikelid=" + lwa.VariantenID + " AND fz.feauftragid=" + lwfa.ID + " JOIN einkaufbeleg b ON p.bestellungid=b.belegid LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid LEFT JOIN lieferantenartikelstamm l ON l.lieferantenartikelstammid=p.lieferantenartikelstammid LEFT JOIN einkauffaktor e ON e.ekfaktorid=l.ekfaktorid";
			List<LEFbelegZuordnung> list = new List<LEFbelegZuordnung>();
			using (WindowsControlLibrary.DataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				while (dataReaderEx.Read())
				{
					// The unit price divides the line total by fpkurs, by fpfaktorekzuvk, by the
					// tax factor when ebruttonetto is 0, and by the line quantity, skipping each
					// step whose divisor is zero. For example, 238 with rate 1, factor 2, 19 % and
					// quantity 5 gives 238/2/1.19/5 = 20.
					decimal @decimal = dataReaderEx.GetDecimal("fpGesamtpreis");
					decimal decimal2 = dataReaderEx.GetDecimal("fpkurs");
					if (decimal2 != 0m)
					{
						@decimal /= decimal2;
					}
					decimal nullsafeDecimal = dataReaderEx.GetNullsafeDecimal("fpfaktorekzuvk");
					if (nullsafeDecimal != 0m)
					{
						@decimal /= nullsafeDecimal;
					}
					if (dataReaderEx.GetInt16("ebruttonetto") == 0)
					{
						decimal dbValue = 1m + 0.01m * dataReaderEx.GetNullsafeDecimal("fpsteuersatz");
						if (dbValue != 0m)
						{
							@decimal /= dbValue;
						}
					}
					if (dataReaderEx.GetDecimal("fpMenge") > 0m)
					{
						@decimal /= dataReaderEx.GetDecimal("fpMenge");
					}
					// Uses the same factor as the target so both quantities compare in one unit.
					decimal decimal3 = dataReaderEx.GetDecimal("zuomenge") / lwa.FaktorVKzuPPS;
					DateTime dateTime = dataReaderEx.GetDateTime("dateLieferfrist");
					// For this document type the date comes from dateFaellig2, or MinValue when
					// that is null.
					if (dataReaderEx.GetInt32("belegtyp") == int.MinValue + 1)
					{
						if (dataReaderEx.IsDBNull("dateFaellig2"))
						{
							dateTime = DateTime.MinValue;
						}
						else
						{
							dateTime = dataReaderEx.GetDateTime("dateFaellig2");
						}
					}
					// The document name is the type's short code followed by the document number.
					LEFbelegZuordnung item = new LEFbelegZuordnung(dataReaderEx.GetInt32("zuordnungid"), dataReaderEx.GetInt32("bestellungartikelpositionenid"), dataReaderEx.GetString("abelegpositionsnummer"), BelegeToolkit.BelegTypKurzzeichen((BelegTyp)dataReaderEx.GetInt32("belegtyp")) + dataReaderEx.GetInt64("belegnummer"), dataReaderEx.GetString("kundennummer"), dataReaderEx.GetString("alieferantenbez"), @decimal, decimal3, dataReaderEx.GetInt32("artikelid"), dateTime);
					list.Add(item);
				}
			}
			foreach (LEFbelegZuordnung item2 in list)
			{
				if (!sortedList.TryGetValue(item2.BelegPosID, out value))
				{
					value = new AuswertungBeleg();
					value.BelegPosID = item2.BelegPosID;
					value.BelegName = item2.BelegName;
					value.PosNummer = item2.BelegPositionsNummer;
					value.KundeNummer = item2.KundenNr;
					value.KundeBezeichnung = item2.Kunde;
					value.Menge = item2.MengeVKE;
					value.Einheit = auswertungFA.lwa.Einheit;
					value.Einzelpreis = item2.PreisProVKE;
					value.Lieferdatum = item2.LieferTermin;
					sortedList.Add(item2.BelegPosID, value);
					d2 += item2.MengeVKE;
				}
			}
			if (num > 0m)
			{
				if (num > d2)
				{
					if (!sortedList.TryGetValue(0, out value))
					{
						value = new AuswertungBeleg();
						value.BelegPosID = 0;
						value.BelegName = "";
						value.PosNummer = "";
						// In this overload the stock label goes into KundeNummer, and BelegName
						// stays empty.
						value.KundeNummer = Sprachtools.Translate("Lager");
						value.KundeBezeichnung = "";
						value.Menge = num - d2;
						value.Einheit = auswertungFA.lwa.Einheit;
						value.Einzelpreis = auswertungFA.lwa.EKP;
						value.Lieferdatum = DateTime.MinValue;
						sortedList.Add(0, value);
					}
				}
				else if (num < d2)
				{
					foreach (AuswertungBeleg item3 in sortedList.Values)
					{
						item3.Menge *= num / d2;
					}
				}
			}
			return sortedList;
		}
	}
}
