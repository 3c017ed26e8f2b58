using System.Collections;
using PPS.Planung.Technologien;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// The order's operations in their sequence, to work out their target quantities backwards
	/// from the quantity the order must deliver.
	/// </summary>
	public class FertigungsauftragsMatrix
	{
		private readonly Fertigungsauftrag auftrag;

		public FertigungsauftragsMatrix(Fertigungsauftrag auftrag)
		{
			this.auftrag = auftrag;
		}

		/// <summary>
		/// The last operation must deliver the order's total quantity; every operation before it
		/// must deliver what the next one starts with. An operation's planned scrap (its target
		/// less its target without planned scrap) stays on top of what it must deliver when
		/// ausschussNachProduktionsmenge is set. With speichern the quantities are stored.
		/// </summary>
		public void BerechneSollMengenRückwärts(bool speichern, bool ausschussNachProduktionsmenge)
		{
			if (auftrag.HauptPosition == null)
			{
				return;
			}
			ArrayList arbeitsgänge = new ArrayList();
			foreach (FertigungsauftragPosition fap in auftrag.HauptPosition.UnterPositionen)
			{
				if (fap.Typ == PositionsTyp.Arbeitsgang)
				{
					arbeitsgänge.Add(fap);
				}
			}
			arbeitsgänge.Sort(new FertigungsauftragPositionComparer());

			WertEinheit benötigt = auftrag.HauptPosition.MengeGesamt;
			for (int i = arbeitsgänge.Count - 1; i >= 0 && benötigt != null; i--)
			{
				FertigungsauftragPosition ag = (FertigungsauftragPosition)arbeitsgänge[i];
				WertEinheit soll = benötigt.ConvertTo(ag.SollMenge == null ? null : ag.SollMenge.AktEinheit, true);
				if (ausschussNachProduktionsmenge && ag.SollMenge != null && ag.SollMengeOhneGeplantenAusschuss != null)
				{
					soll = soll + (ag.SollMenge - ag.SollMengeOhneGeplantenAusschuss);
				}
				ag.SollMenge = soll;
				if (speichern)
				{
					ag.SaveMengen();
				}
				benötigt = soll;
			}
		}
	}
}
