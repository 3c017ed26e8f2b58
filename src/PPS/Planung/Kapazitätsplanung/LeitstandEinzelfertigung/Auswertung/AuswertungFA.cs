/*
 * Evaluates production orders for the control centre. Init builds one AuswertungFA per order and
 * groups that order's assignments and machine time records into AuswertungAG steps, keyed by
 * operation position, processing type and machine. Each step then computes its plan and actual
 * times and costs, and the order adds the step figures into four sets of sums: all, period,
 * filter, and period with filter. The articles of all orders are loaded in one batch first, and
 * one machine list is shared by all orders of a call, so each LEFmaschine is made once per call.
 * BerechnneSummeneintrag adds finished order results into a single sum row.
 */
using System;
using System.Collections.Generic;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung
{
	/// <summary>
	/// The evaluation of one production order: its work steps (one AuswertungAG per operation
	/// position, processing type and machine or area) with their plan and actual times and costs,
	/// the sums over all steps, over the period (months of the period), over the steps the filter
	/// (operation, machine) selects and over both, and the order's value from its document lines.
	/// </summary>
	public class AuswertungFA : SortedList<ulong, AuswertungAG>
	{
		/// <summary>
		/// Key under which Init stores this order in its result list.
		/// </summary>
		public int FaID;
		public string FAnummer = "";
		/// <summary>
		/// The digits of FAnummer read as one number, e.g. "FA-00123" gives 123; it stays 0 when
		/// there are no digits or they overflow an int.
		/// </summary>
		public int FAnummerInt;
		public string FAzn = "";
		public string Artikel = "";
		/// <summary>Target quantity plus extra work in production units.</summary>
		public decimal SollUndMehrmenge;
		/// <summary>The order's value: the document lines it is made for (and stock), at their prices.</summary>
		public decimal Auftragswert;
		/// <summary>
		/// True only on the row built by BerechnneSummeneintrag, which holds no steps.
		/// </summary>
		public bool Summeneintrag;
		/// <summary>The order's status as text.</summary>
		public string FAstatus = "";
		public bool ZeiterfassungLäuft;
		/// <summary>Beginning and end (local) of the evaluated period.</summary>
		public DateTime VonLokal;
		public DateTime BisLokal;
		/// <summary>
		/// Null when no article was found for the order's variant; Artikel then stays empty and the
		/// order has no document lines.
		/// </summary>
		public LEFlightWeightArtikel lwa;
		public LEFlightWeightFertigungsauftrag lwfa;
		/// <summary>The machines' months read so far, by machine and month, so each is read and computed once.</summary>
		public SortedList<int, SortedList<DateTime, LEFmaschinenMonat>> lefMaschinenMonatListe = new SortedList<int, SortedList<DateTime, LEFmaschinenMonat>>();
		public SortedList<int, AuswertungBeleg> ListAuswertungBeleg = new SortedList<int, AuswertungBeleg>();

		/// <summary>
		/// Sums over all steps, added up by BerechneSummen.
		/// </summary>
		public decimal Plankosten, Istkosten, PlanNettoSekunden, IstNettoSekunden;
		public decimal Plankosten_Zeitraum, Istkosten_Zeitraum, PlanNettoSekunden_Zeitraum, IstNettoSekunden_Zeitraum;
		/// <summary>
		/// The filter sums count only steps whose Filter flag Init has set.
		/// </summary>
		public decimal Plankosten_Filter, Istkosten_Filter, PlanNettoSekunden_Filter, IstNettoSekunden_Filter;
		public decimal Plankosten_Zeitraum_Filter, Istkosten_Zeitraum_Filter, PlanNettoSekunden_Zeitraum_Filter, IstNettoSekunden_Zeitraum_Filter;
		/// <summary>
		/// Begins start at MaxValue and ends at MinValue, so the first value compared replaces
		/// them; an order without steps keeps these values.
		/// </summary>
		public DateTime BeginnUTC = DateTime.MaxValue, EndeUTC = DateTime.MinValue, BeginnIstUTC = DateTime.MaxValue, EndeIstUTC = DateTime.MinValue;
		public DateTime BeginnUTC_Zeitraum = DateTime.MaxValue, EndeUTC_Zeitraum = DateTime.MinValue, BeginnIstUTC_Zeitraum = DateTime.MaxValue, EndeIstUTC_Zeitraum = DateTime.MinValue;
		public DateTime BeginnUTC_Filter = DateTime.MaxValue, EndeUTC_Filter = DateTime.MinValue, BeginnIstUTC_Filter = DateTime.MaxValue, EndeIstUTC_Filter = DateTime.MinValue;
		public DateTime BeginnUTC_Zeitraum_Filter = DateTime.MaxValue, EndeUTC_Zeitraum_Filter = DateTime.MinValue, BeginnIstUTC_Zeitraum_Filter = DateTime.MaxValue, EndeIstUTC_Zeitraum_Filter = DateTime.MinValue;

		/// <summary>
		/// Evaluates the given orders from their assignments and machine time records (both grouped
		/// by order). agID and lefMaschID (0: none) set the filter; the machine months of
		/// monatMaschListe (may be null) are used instead of reading them again.
		/// </summary>
		public static SortedList<int, AuswertungFA> Init(SortedList<int, LEFlightWeightFertigungsauftrag> faObjects,
			SortedList<int, List<LEFzuordnung>> lefZuordnungen, SortedList<int, List<ExtendedLEFmaschZeiterfassung>> zeiterfassungen,
			DateTime vonLokal, DateTime bisLokal, int agID, int lefMaschID, List<LEFmaschinenMonat> monatMaschListe)
		{
			SortedList<int, AuswertungFA> ergebnis = new SortedList<int, AuswertungFA>();

			// The articles of all orders are read at once.
			List<int> variantenIDs = new List<int>();
			// Variant IDs from both sources, skipping 0 and duplicates, so each article is
			// requested once.
			foreach (List<LEFzuordnung> liste in lefZuordnungen.Values)
				foreach (LEFzuordnung lefz in liste)
					if (lefz.VariantenID > 0 && !variantenIDs.Contains(lefz.VariantenID))
						variantenIDs.Add(lefz.VariantenID);
			foreach (List<ExtendedLEFmaschZeiterfassung> liste in zeiterfassungen.Values)
				foreach (ExtendedLEFmaschZeiterfassung ze in liste)
					if (ze.VariantenID > 0 && !variantenIDs.Contains(ze.VariantenID))
						variantenIDs.Add(ze.VariantenID);
			SortedList<int, LEFlightWeightArtikel> artikel = new SortedList<int, LEFlightWeightArtikel>();
			LEFlightWeightArtikel.LadeLightWeightArtikel(variantenIDs, artikel);

			// Shared by every GetAG call of this Init run, so the same machine ID yields the same
			// LEFmaschine object across orders.
			SortedList<int, LEFmaschine> maschinen = new SortedList<int, LEFmaschine>();
			foreach (LEFlightWeightFertigungsauftrag lwfa in faObjects.Values)
			{
				AuswertungFA fa = new AuswertungFA();
				fa.FaID = lwfa.ID;
				fa.lwfa = lwfa;
				fa.VonLokal = vonLokal;
				fa.BisLokal = bisLokal;
				fa.FAnummer = lwfa.VolleNummer ?? "";
				int.TryParse(new string(Array.FindAll(fa.FAnummer.ToCharArray(), char.IsDigit)), out fa.FAnummerInt);
				fa.FAzn = lwfa.Zeichnungsnummer;
				fa.FAstatus = lwfa.Status == null ? "" : lwfa.Status.ToString();
				fa.SollUndMehrmenge = lwfa.SollmengePlusMehrarbeit == null ? 0m : lwfa.SollmengePlusMehrarbeit.Wert;
				// The given machine months are copied into each order's own nested list; for a
				// repeated machine and month the first entry is kept.
				if (monatMaschListe != null)
				{
					foreach (LEFmaschinenMonat lmm in monatMaschListe)
					{
						if (!fa.lefMaschinenMonatListe.TryGetValue(lmm.LefMaschineID, out SortedList<DateTime, LEFmaschinenMonat> monate))
						{
							monate = new SortedList<DateTime, LEFmaschinenMonat>();
							fa.lefMaschinenMonatListe.Add(lmm.LefMaschineID, monate);
						}
						if (!monate.ContainsKey(lmm.Monat))
							monate.Add(lmm.Monat, lmm);
					}
				}

				// The order's variant is the first non-zero one met, taken from the assignments
				// first and otherwise from the time records.
				int variantenID = 0;
				if (lefZuordnungen.TryGetValue(lwfa.ID, out List<LEFzuordnung> zuordnungen))
				{
					foreach (LEFzuordnung lefz in zuordnungen)
					{
						variantenID = variantenID == 0 ? lefz.VariantenID : variantenID;
						// Only in-house work carries its machine in the key; other assignments use
						// machine 0, so they group by position and processing type alone.
						AuswertungAG ag = fa.GetAG(lefz.FapAgID, lefz.BearbTyp, lefz.IsEigenleistung ? lefz.LefMaschineID : 0,
							lefz.PositionAGinFA, lefz.BezeichnungArbeitsgang, lefz.ArbeitsgangID, lefz.Bezeichnung, maschinen);
						ag.AddLefZuordnung(lefz);
					}
				}
				if (zeiterfassungen.TryGetValue(lwfa.ID, out List<ExtendedLEFmaschZeiterfassung> erfasst))
				{
					foreach (ExtendedLEFmaschZeiterfassung ze in erfasst)
					{
						variantenID = variantenID == 0 ? ze.VariantenID : variantenID;
						// Time records always key by their machine, and the operation name serves
						// as their description too.
						AuswertungAG ag = fa.GetAG(ze.FapAgID, ze.Bearbeitungstyp, ze.LefMaschineID,
							ze.PositionAGinFA, ze.BezeichnungArbeitsgang, ze.StammArbeitsgangID, ze.BezeichnungArbeitsgang, maschinen);
						ag.AddLEFmaschZeiterfassung(ze);
					}
				}

				// TryGetValue leaves lwa null when the variant is 0 or no article was loaded for
				// it.
				artikel.TryGetValue(variantenID, out fa.lwa);
				if (fa.lwa != null)
				{
					fa.Artikel = fa.lwa.Nummer + " " + fa.lwa.Bezeichnung;
					// Document lines come from the first assignment when the order has any
					// (zuordnungen is null if none were found), else from the article and the
					// order.
					fa.ListAuswertungBeleg = zuordnungen != null && zuordnungen.Count > 0
						? AuswertungBeleg.Erzeuge(zuordnungen[0], fa)
						: AuswertungBeleg.Erzeuge(fa.lwa, lwfa, fa);
				}
				// Without an article the list keeps its empty initial value, so Auftragswert stays
				// 0.
				foreach (AuswertungBeleg beleg in fa.ListAuswertungBeleg.Values)
					fa.Auftragswert += beleg.Gesamtpreis;

				foreach (AuswertungAG ag in fa.Values)
				{
					// A 0 means no restriction on that part. With agID 0 and lefMaschID 7, only
					// steps on machine 7 pass, and a step without a machine fails any machine
					// filter.
					ag.Filter = (agID == 0 || ag.StammAGid == agID) && (lefMaschID == 0 || (ag.LefMaschine != null && ag.LefMaschine.ID == lefMaschID));
					ag.BerechnePlanNettoSekunden();
					ag.FLkostensatzErmitteln();
					ag.IstNettoSekundenErmitteln();
					ag.BerechneSummen();
				}
				// Reads the figures the loop above produced, so it has to run after it.
				fa.BerechneSummen();
				ergebnis.Add(fa.FaID, fa);
			}
			return ergebnis;
		}

		/// <summary>The step of this operation position, processing type and machine (0: none), made on first use.</summary>
		private AuswertungAG GetAG(int fapAgID, Einplanung.Datenklassen.Bearbeitungstyp bearbTyp, int lefMaschineID, string posNummer,
			string agBezeichnung, int agID, string zuoBezeichnung, SortedList<int, LEFmaschine> maschinen)
		{
			// Packs the three values into one key: fapAgID in the upper 32 bits, the processing
			// type from bit 24, and the machine in the low bits. For example, 5, type 2 and
			// machine 7 give 5<<32 | 2<<24 | 7. The keys stay distinct while machine IDs are below
			// 2^24, and SortedList orders the steps by position ID, then type, then machine.
			ulong index = ((ulong)(uint)fapAgID << 32) | ((ulong)(uint)bearbTyp << 24) | (uint)lefMaschineID;
			if (!TryGetValue(index, out AuswertungAG ag))
			{
				LEFmaschine maschine = null;
				// Machine 0 gives a step without a machine; any other ID is looked up in the
				// shared list and added to it on first use.
				if (lefMaschineID > 0 && !maschinen.TryGetValue(lefMaschineID, out maschine))
				{
					maschine = new LEFmaschine(lefMaschineID);
					maschinen.Add(lefMaschineID, maschine);
				}
				// The texts and IDs of the first record that creates the step are kept; later
				// records with the same key only add to it.
				ag = new AuswertungAG(index, fapAgID, posNummer, this, bearbTyp, agBezeichnung, agID, zuoBezeichnung, maschine);
				Add(index, ag);
			}
			return ag;
		}

		/// <summary>Sums the steps' figures into the order's (all, period, filter, period and filter).</summary>
		private void BerechneSummen()
		{
			// Adds onto the current field values without resetting them; Init calls it once per
			// order.
			foreach (AuswertungAG ag in Values)
			{
				Plankosten += ag.Plankosten;
				Istkosten += ag.Istkosten;
				PlanNettoSekunden += ag.PlanNettoSekunden;
				IstNettoSekunden += ag.IstNettoSekunden;
				Plankosten_Zeitraum += ag.Plankosten_Zeitraum;
				Istkosten_Zeitraum += ag.Istkosten_Zeitraum;
				PlanNettoSekunden_Zeitraum += ag.PlanNettoSekunden_Zeitraum;
				IstNettoSekunden_Zeitraum += ag.IstNettoSekunden_Zeitraum;
				// The order spans from the earliest step begin to the latest step end, for plan
				// and actual alike.
				Früher(ref BeginnUTC, ag.BeginnUTC); Später(ref EndeUTC, ag.EndeUTC);
				Früher(ref BeginnIstUTC, ag.BeginnIstUTC); Später(ref EndeIstUTC, ag.EndeIstUTC);
				Früher(ref BeginnUTC_Zeitraum, ag.BeginnUTC_Zeitraum); Später(ref EndeUTC_Zeitraum, ag.EndeUTC_Zeitraum);
				Früher(ref BeginnIstUTC_Zeitraum, ag.BeginnIstUTC_Zeitraum); Später(ref EndeIstUTC_Zeitraum, ag.EndeIstUTC_Zeitraum);
				ZeiterfassungLäuft |= ag.ZeiterfassungLäuft;
				// Filtered sums reuse the same step figures, but only for the steps the filter
				// selects.
				if (!ag.Filter)
					continue;
				Plankosten_Filter += ag.Plankosten;
				Istkosten_Filter += ag.Istkosten;
				PlanNettoSekunden_Filter += ag.PlanNettoSekunden;
				IstNettoSekunden_Filter += ag.IstNettoSekunden;
				Plankosten_Zeitraum_Filter += ag.Plankosten_Zeitraum;
				Istkosten_Zeitraum_Filter += ag.Istkosten_Zeitraum;
				PlanNettoSekunden_Zeitraum_Filter += ag.PlanNettoSekunden_Zeitraum;
				IstNettoSekunden_Zeitraum_Filter += ag.IstNettoSekunden_Zeitraum;
				Früher(ref BeginnUTC_Filter, ag.BeginnUTC); Später(ref EndeUTC_Filter, ag.EndeUTC);
				Früher(ref BeginnIstUTC_Filter, ag.BeginnIstUTC); Später(ref EndeIstUTC_Filter, ag.EndeIstUTC);
				Früher(ref BeginnUTC_Zeitraum_Filter, ag.BeginnUTC_Zeitraum); Später(ref EndeUTC_Zeitraum_Filter, ag.EndeUTC_Zeitraum);
				Früher(ref BeginnIstUTC_Zeitraum_Filter, ag.BeginnIstUTC_Zeitraum); Später(ref EndeIstUTC_Zeitraum_Filter, ag.EndeIstUTC_Zeitraum);
			}
		}

		/// <summary>
		/// Keeps the earlier of the two dates in ziel; Später below keeps the later one.
		/// </summary>
		private static void Früher(ref DateTime ziel, DateTime wert)
		{
			if (wert < ziel)
				ziel = wert;
		}

		private static void Später(ref DateTime ziel, DateTime wert)
		{
			if (wert > ziel)
				ziel = wert;
		}

		/// <summary>The sum row over the given orders (flagged Summeneintrag, no steps).</summary>
		public static AuswertungFA BerechnneSummeneintrag(IEnumerable<AuswertungFA> auswertungen)
		{
			// Each field is the sum, or for dates the span, of the orders' matching fields. An
			// empty input returns zeros and the MaxValue/MinValue starting dates.
			AuswertungFA summe = new AuswertungFA { Summeneintrag = true };
			foreach (AuswertungFA fa in auswertungen)
			{
				summe.Auftragswert += fa.Auftragswert;
				summe.SollUndMehrmenge += fa.SollUndMehrmenge;
				summe.Plankosten += fa.Plankosten;
				summe.Istkosten += fa.Istkosten;
				summe.PlanNettoSekunden += fa.PlanNettoSekunden;
				summe.IstNettoSekunden += fa.IstNettoSekunden;
				summe.Plankosten_Zeitraum += fa.Plankosten_Zeitraum;
				summe.Istkosten_Zeitraum += fa.Istkosten_Zeitraum;
				summe.PlanNettoSekunden_Zeitraum += fa.PlanNettoSekunden_Zeitraum;
				summe.IstNettoSekunden_Zeitraum += fa.IstNettoSekunden_Zeitraum;
				summe.Plankosten_Filter += fa.Plankosten_Filter;
				summe.Istkosten_Filter += fa.Istkosten_Filter;
				summe.PlanNettoSekunden_Filter += fa.PlanNettoSekunden_Filter;
				summe.IstNettoSekunden_Filter += fa.IstNettoSekunden_Filter;
				summe.Plankosten_Zeitraum_Filter += fa.Plankosten_Zeitraum_Filter;
				summe.Istkosten_Zeitraum_Filter += fa.Istkosten_Zeitraum_Filter;
				summe.PlanNettoSekunden_Zeitraum_Filter += fa.PlanNettoSekunden_Zeitraum_Filter;
				summe.IstNettoSekunden_Zeitraum_Filter += fa.IstNettoSekunden_Zeitraum_Filter;
				Früher(ref summe.BeginnUTC, fa.BeginnUTC); Später(ref summe.EndeUTC, fa.EndeUTC);
				Früher(ref summe.BeginnIstUTC, fa.BeginnIstUTC); Später(ref summe.EndeIstUTC, fa.EndeIstUTC);
				Früher(ref summe.BeginnUTC_Zeitraum, fa.BeginnUTC_Zeitraum); Später(ref summe.EndeUTC_Zeitraum, fa.EndeUTC_Zeitraum);
				Früher(ref summe.BeginnIstUTC_Zeitraum, fa.BeginnIstUTC_Zeitraum); Später(ref summe.EndeIstUTC_Zeitraum, fa.EndeIstUTC_Zeitraum);
				Früher(ref summe.BeginnUTC_Filter, fa.BeginnUTC_Filter); Später(ref summe.EndeUTC_Filter, fa.EndeUTC_Filter);
				Früher(ref summe.BeginnIstUTC_Filter, fa.BeginnIstUTC_Filter); Später(ref summe.EndeIstUTC_Filter, fa.EndeIstUTC_Filter);
				Früher(ref summe.BeginnUTC_Zeitraum_Filter, fa.BeginnUTC_Zeitraum_Filter); Später(ref summe.EndeUTC_Zeitraum_Filter, fa.EndeUTC_Zeitraum_Filter);
				Früher(ref summe.BeginnIstUTC_Zeitraum_Filter, fa.BeginnIstUTC_Zeitraum_Filter); Später(ref summe.EndeIstUTC_Zeitraum_Filter, fa.EndeIstUTC_Zeitraum_Filter);
				// The sum row reports running time recording if any order does.
				summe.ZeiterfassungLäuft |= fa.ZeiterfassungLäuft;
			}
			return summe;
		}
	}
}
