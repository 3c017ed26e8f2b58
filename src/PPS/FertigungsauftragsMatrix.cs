using System.Collections;
using PPS.Planung.Technologien;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary;

namespace PPS
{
	/// <summary>
	/// The order's operations in their sequence, to work out their target quantities backwards
	/// from the quantity the order must deliver.
	/// </summary>
	public class FertigungsauftragsMatrix
	{
		private readonly Fertigungsaufträge.Fertigungsauftrag auftrag;

		public FertigungsauftragsMatrix(Fertigungsaufträge.Fertigungsauftrag auftrag)
		{
			this.auftrag = auftrag;
		}

		/// <summary>
		/// The last operation must deliver the order's total quantity; every operation before it
		/// must deliver what the next one starts with. An operation's planned scrap (its target
		/// less its target without planned scrap) stays on top of what it must deliver when
		/// ausschussNachProduktionsmenge is set. With speichern the positions are stored.
		/// </summary>
		public void BerechneSollMengenRückwärts(bool speichern, bool ausschussNachProduktionsmenge)
		{
			if (auftrag.HauptPosition == null)
			{
				return;
			}
			// The main position delivers the order's total quantity (as the order window sets it
			// before a recalculation); the per-position calculation below works from it.
			auftrag.HauptPosition.SollMenge = auftrag.MengeGesamt;
			auftrag.HauptPosition.MengeEF = auftrag.MengeGesamt;
			// The operations' runs, target times (setup, labour, machine) and their materials come
			// from the technology through the order's own per-position calculation, which works
			// in status Erstellt only.
			if (auftrag.Status == PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Erstellt)
			{
				auftrag.MengenVerrechnen(auftrag.HauptPosition, false);
			}
			ArrayList arbeitsgänge = Arbeitsgänge();

			WertEinheit benötigt = auftrag.MengeGesamt;
			for (int i = arbeitsgänge.Count - 1; i >= 0 && benötigt != null; i--)
			{
				FertigungsauftragPosition ag = (FertigungsauftragPosition)arbeitsgänge[i];
				WertEinheit soll = Soll(ag, benötigt, ausschussNachProduktionsmenge);
				ag.SollMenge = soll;
				ag.SetModified();
				benötigt = soll;
			}
			// Saving stores the positions with their targets, as the order's position save does.
			if (speichern)
			{
				auftrag.HauptPosition.Save(auftrag.ID, true);
			}
		}
	
		/// <summary>The operations directly below the main position, in their sequence.</summary>
		private ArrayList Arbeitsgänge()
		{
			ArrayList arbeitsgänge = new ArrayList();
			foreach (FertigungsauftragPosition fap in auftrag.HauptPosition.UnterPositionen)
			{
				if (fap.Typ == PositionsTyp.Arbeitsgang)
				{
					arbeitsgänge.Add(fap);
				}
			}
			arbeitsgänge.Sort(new FertigungsauftragPositionComparer());
			return arbeitsgänge;
		}

		/// <summary>What the operation must start with to deliver benötigt (in its unit), with its planned scrap on top when ausschussNachProduktionsmenge is set.</summary>
		private static WertEinheit Soll(FertigungsauftragPosition ag, WertEinheit benötigt, bool ausschussNachProduktionsmenge)
		{
			WertEinheit soll = benötigt.ConvertTo(ag.SollMenge == null ? null : ag.SollMenge.AktEinheit, true);
			if (ausschussNachProduktionsmenge && ag.SollMenge != null && ag.SollMengeOhneGeplantenAusschuss != null)
			{
				soll = soll + (ag.SollMenge - ag.SollMengeOhneGeplantenAusschuss);
			}
			return soll;
		}

		/// <summary>
		/// The target quantities the operations would get if the order delivered
		/// <paramref name="menge"/>, worked out backwards as in BerechneSollMengenRückwärts, without
		/// changing the positions: position ID -> quantity. With unterPositionen the positions below
		/// each operation get their target scaled by the same ratio as their operation; the other
		/// positions below the main position scale with <paramref name="menge"/>.
		/// </summary>
		public Hashtable BerechneSollMengenRückwärtsOhneSpeichern(WertEinheit menge, bool unterPositionen, bool ausschussNachProduktionsmenge)
		{
			Hashtable mengen = new Hashtable();
			if (auftrag.HauptPosition == null)
			{
				return mengen;
			}
			ArrayList arbeitsgänge = Arbeitsgänge();

			WertEinheit benötigt = menge;
			for (int i = arbeitsgänge.Count - 1; i >= 0 && benötigt != null; i--)
			{
				FertigungsauftragPosition ag = (FertigungsauftragPosition)arbeitsgänge[i];
				WertEinheit soll = Soll(ag, benötigt, ausschussNachProduktionsmenge);
				mengen[ag.ID] = soll;
				if (unterPositionen && ag.SollMenge != null && ag.SollMenge.Wert != 0)
				{
					decimal faktor = soll.Wert / ag.SollMenge.Wert;
					foreach (FertigungsauftragPosition up in ag.UnterPositionen)
					{
						if (up.SollMenge != null)
						{
							mengen[up.ID] = new WertEinheit(up.SollMenge.Wert * faktor, up.SollMenge.AktEinheit);
						}
					}
				}
				benötigt = soll;
			}
			// The other positions below the main position (materials, sub-assemblies) scale with
			// the quantity the order delivers.
			WertEinheit gesamt = auftrag.MengeGesamt;
			if (gesamt != null && gesamt.Wert != 0 && menge != null)
			{
				decimal faktor = menge.ConvertTo(gesamt.AktEinheit, true).Wert / gesamt.Wert;
				foreach (FertigungsauftragPosition fap in auftrag.HauptPosition.UnterPositionen)
				{
					if (fap.Typ != PositionsTyp.Arbeitsgang && fap.SollMenge != null)
					{
						mengen[fap.ID] = new WertEinheit(fap.SollMenge.Wert * faktor, fap.SollMenge.AktEinheit);
					}
				}
			}
			return mengen;
		}

		/// <summary>Orders the positions below a position by their position numbers.</summary>
		public class FertigungsauftragsPositionComparer : FertigungsauftragPositionComparer
		{
		}

		/// <summary>
		/// Orders operations together with their sub-positions by position number, so each
		/// operation's sub-positions ("10.1", "10.2") follow it before the next operation ("20").
		/// </summary>
		public class FertigungsauftragAGundUnterposComparer : FertigungsauftragPositionComparer
		{
		}
	}
}
