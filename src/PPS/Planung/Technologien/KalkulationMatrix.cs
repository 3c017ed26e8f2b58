using System;
using System.Collections;
using ArtikelModul;
using WindowsControlLibrary;
using PPS.Planung.Technologien.Kalkulation2;
using PPS.Planung.Technologien.Kalkulation2.Datenklassen;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// The quantity basis of a cost calculation: for a quantity break it holds one KalkNode per
	/// operation of the calculation (also the operations of calculated sub-assemblies) with the
	/// number of runs the operation needs, and gives the lead times that follow from them.
	/// </summary>
	public partial class KalkulationMatrix
	{
		private readonly Kalkulation.Kalkulation kalkulation;
		private readonly Hashtable nodes = new Hashtable();
		private readonly ArrayList reihenfolge = new ArrayList();
		private bool letzteAusbringmenge0;

		public KalkulationMatrix(Kalkulation.Kalkulation kalkulation)
		{
			this.kalkulation = kalkulation;
		}

		/// <summary>Number of operations the last BerechneMengen found.</summary>
		public int Nodes
		{
			get { return reihenfolge.Count; }
		}

		/// <summary>The last operation produces nothing (BerechneMengen returned false for it).</summary>
		public bool LetzteAusbringmenge0
		{
			get { return letzteAusbringmenge0; }
		}

		/// <summary>The node of the operation basis with this ID; null if it has none.</summary>
		public KalkNode GetKalkNode(int kalkAGGrundlagenID)
		{
			return (KalkNode)nodes[kalkAGGrundlagenID];
		}

		/// <summary>
		/// Works out the runs of every operation for the quantity menge of the technology (runs =
		/// quantity / lot size * needed quantity / processing quantity + fixed part, rounded up;
		/// with ausschussNachProduktionsmenge the operation's scrap is added). Returns false if
		/// the calculation has no operations or the last one produces nothing.
		/// </summary>
		public bool BerechneMengen(Kalkulation.Kalkulation kalk, WertEinheit menge, bool ausschussNachProduktionsmenge)
		{
			nodes.Clear();
			reihenfolge.Clear();
			letzteAusbringmenge0 = false;

			KalkNode letzter = null;
			foreach (KalkAGGrundlagen kag in kalk.KalkulationsGrundlagen)
			{
				letzter = KnotenAnlegen(kag, kalk.Losgröße, menge, ausschussNachProduktionsmenge, null);
			}
			if (letzter == null)
				return false;
			if (letzter.Arbeitsgänge <= 0)
			{
				letzteAusbringmenge0 = true;
				return false;
			}
			return true;
		}

		private KalkNode KnotenAnlegen(KalkAGGrundlagen kag, WertEinheit losgröße, WertEinheit menge, bool mitAusschuss, KalkBgGrundlagen oberBG)
		{
			WertEinheit bearbeitungsmenge = new WertEinheit(Bearbeitungsmenge(kag.TechnologiePositionID), menge.AktEinheit);
			WertEinheit benötigt = new WertEinheit(kag.MengeVar, menge.AktEinheit);
			WertEinheit los = losgröße ?? new WertEinheit(1, menge.AktEinheit);

			decimal läufe;
			if (bearbeitungsmenge.Wert == 0 || los.Wert == 0)
				läufe = 0;
			else if (mitAusschuss && kag.Ausschuss != null)
				läufe = MengenVerrechner.ArbeitsgangSollMehrMengeBerechnen(los, menge, bearbeitungsmenge, benötigt, kag.MengeFix, kag.Ausschuss, kag.AusschussQuote, true);
			else
				läufe = MengenVerrechner.ArbeitsgangSollMengeBerechnen(los, menge, bearbeitungsmenge, benötigt, kag.MengeFix, kag.Ausschuss, kag.AusschussQuote, true);

			KalkNode node = new KalkNode(null, kag, null, oberBG == null ? KalkNode.ProduktionsTyp.Eigenfertigung
				: (oberBG.Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme ? KalkNode.ProduktionsTyp.Lagerentnahme : KalkNode.ProduktionsTyp.Eigenfertigung));
			node.Arbeitsgänge = läufe;
			node.SollMenge = menge;
			nodes[kag.ID] = node;
			reihenfolge.Add(node);

			// The operations of calculated sub-assemblies: their quantity is what this operation's
			// runs need of the sub-assembly.
			foreach (KalkBgGrundlagen kbg in kag.KalkBaugruppen)
			{
				if (kbg.Baugruppenbezugsart != BaugruppenBezugsArt.KalkulierteBaugruppe || kbg.MengeVar == null)
					continue;
				WertEinheit bgMenge = kbg.MengeFix == null ? kbg.MengeVar * läufe : kbg.MengeVar * läufe + kbg.MengeFix;
				foreach (KalkAGGrundlagen unterAG in kbg.KalkArbeitsgänge)
				{
					KalkNode unter = KnotenAnlegen(unterAG, new WertEinheit(1, bgMenge.AktEinheit), bgMenge, mitAusschuss, kbg);
				}
			}
			return node;
		}

		private static decimal Bearbeitungsmenge(int techPosID)
		{
			object wert = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
				"SELECT a.fpBearbeitungmenge FROM arbeitsgang a JOIN techposition t ON a.arbeitsgangid=t.komponentid WHERE t.positionid=" + techPosID);
			decimal bm;
			if (wert == null || !decimal.TryParse(Convert.ToString(wert), out bm) || bm == 0)
				return 1;
			return bm;
		}

		/// <summary>
		/// Lead time in minutes: setup, the runs' processing, waiting and transport of every
		/// top-level operation; with nurFremdleistung only of outsourced operations.
		/// </summary>
		public uint BerechneDurchlaufzeit(bool nurFremdleistung)
		{
			decimal minuten = 0;
			foreach (KalkNode node in reihenfolge)
			{
				KalkAGGrundlagen kag = node.KalkAGGrundlagen;
				if (kag.KalkulationBgGrundlagenID != 0)
					continue;
				bool fremd = kag.KalkFremdleistung != null;
				if (nurFremdleistung && !fremd)
					continue;
				minuten += Minuten(kag.TA) + Math.Max(Minuten(kag.TSLohn), Minuten(kag.TSMaschine)) * node.Arbeitsgänge
					+ Minuten(kag.Wartezeit) + Minuten(kag.Transportzeit);
			}
			return (uint)Math.Ceiling(minuten);
		}

		/// <summary>Lead time in minutes without waiting and transport times.</summary>
		public uint BerechneDurchlaufzeitNetto()
		{
			decimal minuten = 0;
			foreach (KalkNode node in reihenfolge)
			{
				KalkAGGrundlagen kag = node.KalkAGGrundlagen;
				if (kag.KalkulationBgGrundlagenID != 0)
					continue;
				minuten += Minuten(kag.TA) + Math.Max(Minuten(kag.TSLohn), Minuten(kag.TSMaschine)) * node.Arbeitsgänge;
			}
			return (uint)Math.Ceiling(minuten);
		}

		private static decimal Minuten(WertEinheit zeit)
		{
			if (zeit == null)
				return 0;
			return zeit.ConvertTo(Einheiten.GetEinheitByID(12), true).Wert;
		}
	}
}
