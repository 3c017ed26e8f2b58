/*
 * Holds one work step's figures for a single local month, clipping each added assignment and time
 * record to the month's UTC bounds. For machine steps the constructor loads the machine's monthly
 * load, or reuses it from the AuswertungFA cache keyed by machine ID and month. That load supplies
 * the hourly rates and the net actual times that IstNettoSekundenErmitteln looks up. For other
 * steps, planned time is copied into actual time.
 */
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using System;
using System.Collections.Generic;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung
{
	public class AuswertungMO
	{
		public DateTime Monat;
		public DateTime BeginnUTC = DateTime.MaxValue;
		public DateTime EndeUTC = DateTime.MinValue;
		public DateTime BeginnIstUTC = DateTime.MaxValue;
		public DateTime EndeIstUTC = DateTime.MinValue;
		public decimal Plankosten;
		public decimal Istkosten;
		public decimal PlankostenProH;
		public decimal IstkostenProH;
		public decimal PlanNettoSekunden;
		public decimal IstNettoSekunden;
		public bool ZeiterfassungLäuft;
		public bool Zeitraum;
		private decimal planBruttoSekunden;
		private decimal istBruttoSekunden;
		public AuswertungAG AuswertungAG;
		private List<Datenklassen.LefZuordnung.LEFzuordnung> lefzList;
		private List<ExtendedLEFmaschZeiterfassung> zeList;
		private DateTime beginnMonatUTC;
		private DateTime endeMonatUTC;
		private LEFmaschinenMonat lefMaschinenMonat;
		public AuswertungMO(DateTime monat, AuswertungAG auswertungAG)
		{
			Monat = monat;
			// The clip bounds run from the first of this month to the first of the next, both in
			// UTC.
			beginnMonatUTC = monat.ToUniversalTime();
			endeMonatUTC = monat.AddMonths(1).ToUniversalTime();
			AuswertungAG = auswertungAG;
			lefzList = new List<Datenklassen.LefZuordnung.LEFzuordnung>();
			zeList = new List<ExtendedLEFmaschZeiterfassung>();
			if (auswertungAG.Eigenleistung)
			{
				// The cache lives on AuswertungFA, so each machine month is loaded and computed
				// once per evaluation.
				if (!auswertungAG.AuswertungFA.lefMaschinenMonatListe.TryGetValue(auswertungAG.LefMaschine.ID, out System.Collections.Generic.SortedList<DateTime, LEFmaschinenMonat> sortedList))
				{
					sortedList = new System.Collections.Generic.SortedList<DateTime, LEFmaschinenMonat>();
					auswertungAG.AuswertungFA.lefMaschinenMonatListe.Add(auswertungAG.LefMaschine.ID, sortedList);
				}
				if (!sortedList.TryGetValue(monat, out lefMaschinenMonat))
				{
					lefMaschinenMonat = LEFmaschinenMonat.GetBelegung(monat, auswertungAG.LefMaschine.ID, false);
					lefMaschinenMonat.BerechneFallsNotwendig();
					sortedList.Add(monat, lefMaschinenMonat);
				}
				PlankostenProH = lefMaschinenMonat.PlanKostenNettoProStunde;
				IstkostenProH = lefMaschinenMonat.IstKostenNettoProStunde;
			}
		}
		public void AddLefZuordnung(Datenklassen.LefZuordnung.LEFzuordnung lefz)
		{
			lefzList.Add(lefz);
			if (BeginnUTC > lefz.StartZeitUTC)
			{
				BeginnUTC = lefz.StartZeitUTC;
			}
			if (EndeUTC < lefz.EndeZeitUTC)
			{
				EndeUTC = lefz.EndeZeitUTC;
			}
			// Only the share inside this month counts. For example, 30 of an assignment's hours
			// falling in March add 108000 s to March.
			planBruttoSekunden += (decimal)lefz.BruttoMinutenVonBis(beginnMonatUTC, endeMonatUTC) * 60m;
			if (AuswertungAG.Eigenleistung)
			{
				PlanNettoSekunden += (decimal)lefz.NettoMinutenVonBis(beginnMonatUTC, endeMonatUTC) * 60m;
				return;
			}
			// Without a machine there is no separate net time, so planned net and both actual
			// values are set to the accumulated planned gross seconds.
			PlanNettoSekunden = planBruttoSekunden;
			istBruttoSekunden = planBruttoSekunden;
			IstNettoSekunden = planBruttoSekunden;
		}
		public void AddLEFmaschZeiterfassung(ExtendedLEFmaschZeiterfassung ze)
		{
			zeList.Add(ze);
			if (BeginnIstUTC > ze.StartZeitUTC)
			{
				BeginnIstUTC = ze.StartZeitUTC;
			}
			if (EndeIstUTC < ze.EndeZeitUTC)
			{
				EndeIstUTC = ze.EndeZeitUTC;
			}
			istBruttoSekunden += (decimal)ze.SekundenVonBis(beginnMonatUTC, endeMonatUTC, true);
			ZeiterfassungLäuft |= ze.Läuft;
		}
		public void IstNettoSekundenErmitteln()
		{
			if (!AuswertungAG.Eigenleistung)
			{
				return;
			}
			bool flag = false;
			if (lefMaschinenMonat.NettoIstZeitListe != null)
			{
				foreach (LEFnettoIstZeit current in lefMaschinenMonat.NettoIstZeitListe)
				{
					// The first entry matching both FapAGid and Bearbeitungstyp is used.
					if (current.FapAgID == AuswertungAG.FapAGid && current.Bearbeitungstyp == AuswertungAG.BearbTyp)
					{
						IstNettoSekunden = (decimal)current.IstNettoZeitSekunden;
						flag = true;
						break;
					}
				}
			}
			if (!flag)
			{
				// The fallback scales recorded gross time by the planned net-to-gross ratio, e.g.
				// 10000 s with 6000 net of 8000 gross gives 7500 s.
				if (planBruttoSekunden > 0m)
				{
					IstNettoSekunden = istBruttoSekunden * PlanNettoSekunden / planBruttoSekunden;
				}
				else
				{
					IstNettoSekunden = istBruttoSekunden;
				}
			}
			// For example, 60 per hour over 5400 s gives a cost of 90.
			Plankosten = PlankostenProH * PlanNettoSekunden / 3600m;
			Istkosten = IstkostenProH * IstNettoSekunden / 3600m;
		}
	}
}
