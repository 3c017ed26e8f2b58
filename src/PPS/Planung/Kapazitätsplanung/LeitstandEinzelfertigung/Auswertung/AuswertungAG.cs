/*
 * Aggregates one work step's planned and actual times and costs by calendar month. Each added
 * assignment or time record is spread over every local month its start-to-end span touches, with
 * one AuswertungMO per month, keyed by the first day of that month. FLkostensatzErmitteln reads
 * planNettoSekunden, so BerechnePlanNettoSekunden must run before it. BerechneSummen reads the
 * month costs set by FLkostensatzErmitteln or IstNettoSekundenErmitteln, so it runs last. It then
 * rolls the months up into overall totals and into period totals bounded by the owning
 * AuswertungFA.
 */
using System;
using System.Collections.Generic;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung
{
	public class AuswertungAG : SortedList<DateTime, AuswertungMO>
	{
		public ulong Index;
		/// <summary>
		/// MaxValue and MinValue act as sentinels so the first month compared replaces them; with
		/// no months the sentinels remain.
		/// </summary>
		public DateTime BeginnUTC = DateTime.MaxValue;
		public DateTime EndeUTC = DateTime.MinValue;
		public DateTime BeginnIstUTC = DateTime.MaxValue;
		public DateTime EndeIstUTC = DateTime.MinValue;
		public DateTime BeginnUTC_Zeitraum = DateTime.MaxValue;
		public DateTime EndeUTC_Zeitraum = DateTime.MinValue;
		public DateTime BeginnIstUTC_Zeitraum = DateTime.MaxValue;
		public DateTime EndeIstUTC_Zeitraum = DateTime.MinValue;
		/// <summary>
		/// With no assignments added, the flag stays true.
		/// </summary>
		public bool Abgeschlossen = true;
		public string PosNummer;
		public string AGbezeichnung;
		public string ZuoBezeichnung;
		private decimal plankosten;
		private decimal istkosten;
		private decimal planNettoSekunden;
		private decimal istNettoSekunden;
		private decimal plankosten_Zeitraum;
		private decimal istkosten_Zeitraum;
		private decimal planNettoSekunden_Zeitraum;
		private decimal istNettoSekunden_Zeitraum;
		public bool ZeiterfassungLäuft;
		public int FapAGid;
		public int StammAGid;
		public bool Filter;
		public Bearbeitungstyp BearbTyp;
		public LEFmaschine LefMaschine;
		public AuswertungFA AuswertungFA;
		private List<Datenklassen.LefZuordnung.LEFzuordnung> lefzList;
		private List<ExtendedLEFmaschZeiterfassung> zeList;
		public decimal Plankosten => plankosten;
		public decimal Istkosten => istkosten;
		public decimal PlanNettoSekunden => planNettoSekunden;
		public decimal IstNettoSekunden => istNettoSekunden;
		public decimal Plankosten_Zeitraum => plankosten_Zeitraum;
		public decimal Istkosten_Zeitraum => istkosten_Zeitraum;
		public decimal PlanNettoSekunden_Zeitraum => planNettoSekunden_Zeitraum;
		public decimal IstNettoSekunden_Zeitraum => istNettoSekunden_Zeitraum;
		/// <summary>
		/// This switch chooses between machine-rate costing inside each month and purchase-price
		/// costing in FLkostensatzErmitteln.
		/// </summary>
		public bool Eigenleistung => LefMaschine != null;
		public AuswertungAG(ulong index, int fapAGid, string posNummer, AuswertungFA auswertungFA, Bearbeitungstyp bearbTyp, string agBezeichnung, int agID, string zuoBezeichnung, LEFmaschine lefMaschine)
		{
			Index = index;
			FapAGid = fapAGid;
			PosNummer = posNummer;
			AuswertungFA = auswertungFA;
			BearbTyp = bearbTyp;
			AGbezeichnung = agBezeichnung;
			ZuoBezeichnung = zuoBezeichnung;
			StammAGid = agID;
			lefzList = new List<Datenklassen.LefZuordnung.LEFzuordnung>();
			zeList = new List<ExtendedLEFmaschZeiterfassung>();
			LefMaschine = lefMaschine;
		}
		public void AddLefZuordnung(Datenklassen.LefZuordnung.LEFzuordnung lefz)
		{
			lefzList.Add(lefz);
			// The flag stays set only while every added assignment is closed.
			Abgeschlossen &= lefz.ZeiterfassungAbgeschlossen;
			// Both ends are moved to the first day of their local month. For example, a span from
			// 20 Jan to 3 Mar gives 1 Jan and 1 Mar, so the loop visits 1 Jan, 1 Feb and 1 Mar.
			DateTime dateTime = lefz.StartZeitUTC.ToLocalTime().Date;
			dateTime = dateTime.AddDays(1 - dateTime.Day);
			DateTime date = lefz.EndeZeitUTC.ToLocalTime().Date;
			date = date.AddDays(1 - date.Day);
			DateTime dateTime2 = DateTime.MaxValue;
			for (DateTime dateTime3 = dateTime; dateTime3 <= date; dateTime3 = dateTime2)
			{
				dateTime3.ToUniversalTime();
				dateTime2 = dateTime3.AddMonths(1);
				dateTime2.ToUniversalTime();
				// Months are created on demand, so only months touched by some record appear; each
				// month clips the record to its own bounds.
				if (!TryGetValue(dateTime3, out AuswertungMO nsMO))
				{
					nsMO = new AuswertungMO(dateTime3, this);
					Add(dateTime3, nsMO);
				}
				nsMO.AddLefZuordnung(lefz);
			}
		}
		/// <summary>
		/// Uses the same month spreading as AddLefZuordnung, but for recorded actual times;
		/// Abgeschlossen is left untouched.
		/// </summary>
		public void AddLEFmaschZeiterfassung(ExtendedLEFmaschZeiterfassung ze)
		{
			zeList.Add(ze);
			DateTime dateTime = ze.StartZeitUTC.ToLocalTime().Date;
			dateTime = dateTime.AddDays(1 - dateTime.Day);
			DateTime date = ze.EndeZeitUTC.ToLocalTime().Date;
			date = date.AddDays(1 - date.Day);
			DateTime dateTime2 = DateTime.MaxValue;
			for (DateTime dateTime3 = dateTime; dateTime3 <= date; dateTime3 = dateTime2)
			{
				dateTime3.ToUniversalTime();
				dateTime2 = dateTime3.AddMonths(1);
				dateTime2.ToUniversalTime();
				if (!TryGetValue(dateTime3, out AuswertungMO nsMO))
				{
					nsMO = new AuswertungMO(dateTime3, this);
					Add(dateTime3, nsMO);
				}
				nsMO.AddLEFmaschZeiterfassung(ze);
			}
		}
		/// <summary>
		/// Recomputed from scratch, so a call after further additions yields the current sum.
		/// </summary>
		public void BerechnePlanNettoSekunden()
		{
			planNettoSekunden = 0m;
			foreach (AuswertungMO item in Values)
			{
				planNettoSekunden += item.PlanNettoSekunden;
			}
		}
		/// <summary>
		/// Applies only to work without a machine. The plan rate is the first assignment's FLpreis
		/// spread over all planned net seconds, e.g. 720 over 7200 s gives 0.1 per second, which is
		/// 360 per hour. With zero planned seconds nothing is set.
		/// </summary>
		public void FLkostensatzErmitteln()
		{
			if (planNettoSekunden > 0m && !Eigenleistung && lefzList.Count > 0)
			{
				decimal kostensatz = lefzList[0].FLpreis / planNettoSekunden;
				decimal istkostensatz = 0m;
				// Sums the line prices per purchase document for order lines linked to this step's
				// FapAGid, giving one row per document.
				string query = "SELECT SUM(p.fpGesamtpreis) AS preis,b.fpkurs,b.ebruttonetto,s.fpsteuersatz FROM bestellungartikelpositionen p JOIN fremdleistung fl ON fl.bapid=p.bestellungartikelpositionenid AND fl.fapid=" + FapAGid + " JOIN einkaufbeleg b ON p.bestellungid=b.belegid LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid GROUP by b.belegid";
				using (IDataReaderEx resultReaderEx = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
				{
					decimal d = 0m;
					// Reading stops at the first row whose summed price is null, so later
					// documents are not added.
					while (resultReaderEx.Read() && !resultReaderEx.IsDBNull("preis"))
					{
						decimal @decimal = resultReaderEx.GetDecimal("preis");
						decimal decimal2 = resultReaderEx.GetDecimal("fpkurs");
						if (decimal2 != 0m)
						{
							@decimal /= decimal2;
						}
						// When ebruttonetto is 0 the tax share is removed, e.g. 119 at 19 % gives
						// 119 / 1.19 = 100.
						if (resultReaderEx.GetInt16("ebruttonetto") == 0)
						{
							decimal dbValue = 1m + 0.01m * resultReaderEx.GetNullsafeDecimal("fpsteuersatz");
							if (dbValue != 0m)
							{
								@decimal /= dbValue;
							}
						}
						d += @decimal;
					}
					// The actual rate is also divided by planned seconds, so a month's actual cost
					// is this rate times that month's IstNettoSekunden.
					istkostensatz = d / planNettoSekunden;
				}
				foreach (AuswertungMO item in Values)
				{
					// Every month gets the same hourly rates, so month costs differ only by their
					// seconds.
					item.PlankostenProH = 3600m * kostensatz;
					item.IstkostenProH = 3600m * istkostensatz;
					item.Plankosten = kostensatz * item.PlanNettoSekunden;
					item.Istkosten = istkostensatz * item.IstNettoSekunden;
				}
			}
		}
		/// <summary>
		/// The months do the work and also set their own costs from the machine rates.
		/// </summary>
		public void IstNettoSekundenErmitteln()
		{
			if (!Eigenleistung)
			{
				return;
			}
			foreach (AuswertungMO item in Values)
			{
				item.IstNettoSekundenErmitteln();
			}
		}
		/// <summary>
		/// All totals and bounds are reset first so repeated calls don't accumulate.
		/// </summary>
		public void BerechneSummen()
		{
			plankosten = 0m;
			istkosten = 0m;
			planNettoSekunden = 0m;
			istNettoSekunden = 0m;
			plankosten_Zeitraum = 0m;
			istkosten_Zeitraum = 0m;
			planNettoSekunden_Zeitraum = 0m;
			istNettoSekunden_Zeitraum = 0m;
			BeginnUTC = DateTime.MaxValue;
			EndeUTC = DateTime.MinValue;
			BeginnIstUTC = DateTime.MaxValue;
			EndeIstUTC = DateTime.MinValue;
			BeginnUTC_Zeitraum = DateTime.MaxValue;
			EndeUTC_Zeitraum = DateTime.MinValue;
			BeginnIstUTC_Zeitraum = DateTime.MaxValue;
			EndeIstUTC_Zeitraum = DateTime.MinValue;
			foreach (AuswertungMO item in Values)
			{
				plankosten += item.Plankosten;
				istkosten += item.Istkosten;
				planNettoSekunden += item.PlanNettoSekunden;
				istNettoSekunden += item.IstNettoSekunden;
				if (BeginnUTC > item.BeginnUTC)
				{
					BeginnUTC = item.BeginnUTC;
				}
				if (EndeUTC < item.EndeUTC)
				{
					EndeUTC = item.EndeUTC;
				}
				if (BeginnIstUTC > item.BeginnIstUTC)
				{
					BeginnIstUTC = item.BeginnIstUTC;
				}
				if (EndeIstUTC < item.EndeIstUTC)
				{
					EndeIstUTC = item.EndeIstUTC;
				}
				// A month counts toward the period totals when it starts between VonLokal and
				// BisLokal, and then is flagged as in the period.
				if (item.Monat >= AuswertungFA.VonLokal && item.Monat <= AuswertungFA.BisLokal)
				{
					plankosten_Zeitraum += item.Plankosten;
					istkosten_Zeitraum += item.Istkosten;
					planNettoSekunden_Zeitraum += item.PlanNettoSekunden;
					istNettoSekunden_Zeitraum += item.IstNettoSekunden;
					if (BeginnUTC_Zeitraum > item.BeginnUTC)
					{
						BeginnUTC_Zeitraum = item.BeginnUTC;
					}
					if (EndeUTC_Zeitraum < item.EndeUTC)
					{
						EndeUTC_Zeitraum = item.EndeUTC;
					}
					if (BeginnIstUTC_Zeitraum > item.BeginnIstUTC)
					{
						BeginnIstUTC_Zeitraum = item.BeginnIstUTC;
					}
					if (EndeIstUTC_Zeitraum < item.EndeIstUTC)
					{
						EndeIstUTC_Zeitraum = item.EndeIstUTC;
					}
					item.Zeitraum = true;
				}
				// The flag is only ever set here, never cleared, so once any month has reported a
				// running record it stays true.
				ZeiterfassungLäuft |= item.ZeiterfassungLäuft;
			}
		}
	}
}
