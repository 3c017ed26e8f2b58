using System;
using System.Collections;
using Fenvito.Globalization;
using PPS.Planung.Technologien;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;

namespace PPS.Planung.Kapazitätsplanung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	/// <summary>
	/// Summary description for BaseTerminierung.
	/// </summary>
	public class BaseTerminierung
	{
		#region Objekt-Felder (3)

		protected Grobplanung planung;
		protected Technologie tech;
		protected Fertigungsauftrag fa;


		#endregion Objekt-Felder


		#region Eigenschaften (1)

		public Grobplanung Planung
		{
			get{return planung;}
		}


		#endregion Eigenschaften


		#region Objekt-Felder (1)

		protected ArrayList faPositionen=new ArrayList();


		#endregion Objekt-Felder

		#region Konstruktoren (1)

		public BaseTerminierung()
		{
		}


		#endregion Konstruktoren

		#region Methoden (2)

		// Protected-Methoden (2) 

		/// <summary>
		/// Start und Ende des Auftrages festlegen (aus den Positionen ableiten)
		/// </summary>
		protected void StartUndEndeBestimmen()
		{
			// Seeded with the extreme values so any position narrows them; with no positions Start
			// stays MaxValue and Ende MinValue.
			planung.Start=DateTime.MaxValue;
			planung.Ende=DateTime.MinValue;
			foreach(GrobplanungPosition pos in planung.Positionen)
			{
				// Example: positions 3.–5. and 4.–9. give Start 3. and Ende 9.
				if(planung.Start>pos.Start)
					planung.Start=pos.Start;
				if(planung.Ende<pos.Ende)
					planung.Ende=pos.Ende;
			}
		}

		/// <summary>
		/// Bestimmt die herzustellende Menge, die in der aktuellen Operation bearbeitet werden soll
		/// </summary>
		protected decimal MengeBestimmen(TechnologiePosition tp)
		{
			// The first order position whose TechPosID matches wins; its target quantity is the
			// quantity for this operation.
			foreach(FertigungsauftragPosition fp in faPositionen)
			{
				if(fp.TechPosID==tp.PosID)
				{
					return fp.SollMenge.Wert;
				}
			}
			// No matching order position means the order and its technology are out of step, which
			// is treated as an error rather than a zero quantity.
			throw new ApplicationException(Sprachtools.Translate("Der Fertigungsauftrag ist inkonsistent! Es wird empfohlen den Fertigungsauftrag zu löschen und anschliessend neu anzulegen!"));
		}


		#endregion Methoden
	}
}
