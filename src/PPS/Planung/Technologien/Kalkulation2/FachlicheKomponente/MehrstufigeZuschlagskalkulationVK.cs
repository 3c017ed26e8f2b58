/*
 * Computes a multi-level surcharge calculation. Kalkulieren sums the material amounts and wage
 * values of every work operation in Technologiegrößen. From those two sums it derives material,
 * production, manufacturing, administration, sales and total costs by applying percentage rates.
 * Technologiegrößen and all rates must be set before Kalkulieren is called. The other rates and
 * results live in inherited KalkulationKomplex properties.
 */
using PPS.Planung.Technologien.Kalkulation2;

namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>
	/// Summary description for MehrstufigeZuschlagskalkulation.
	/// </summary>
	public class MehrstufigeZuschlagskalkulationVK:  KalkulationKomplex
	{
		private decimal 
			fertigungsgemeinkostenzuschlagssatz,
			fertigungsgemeinkosten;
		Technologiegrößen technologiegrößen;

		public MehrstufigeZuschlagskalkulationVK()
		{
		}

		#region properties
		public decimal Fertigungsgemeinkostenzuschlagssatz
		{
			set{fertigungsgemeinkostenzuschlagssatz=value;}
			get{return fertigungsgemeinkostenzuschlagssatz;}
		}
		
		
		public decimal Fertigungsgemeinkosten
			// Gemeinkostenerhöhter Fertigungskostenanteil.
			// Fertigungskosten sind aber nicht nur diese;
			// vgl. weitere Unterteilung. Aber Fertigungsgemeinkosten sind nur dieser erhöhte Zuschlag
			// gemeint von Fertigungseinzelkosten zu Fertigungskosten. 
			// Fertigung_gesamt = Fertigungseinzel(fertigungseinzelkosten) + Fertigungsgemein(fertigungsgemeinkosten) + Fertigungssoneinzel(fertigungssondereinzelkosten)
		{
			set{fertigungsgemeinkosten=value;}
			get{return fertigungsgemeinkosten;}
		}
		
		public Technologiegrößen Technologiegrößen
		{
			get{return technologiegrößen;}
			set{technologiegrößen=value;}
		}
		              
		#endregion

	
		public override void Kalkulieren()
		{
			decimal matanteil = 0,			// Materialeinzelkosten
				lohnanteil = 0;				// Fertigungseinzelkosten
			AG_mit_Technologiedaten ag_Inhalt;
			// Each element is cast to AG_mit_Technologiedaten, so any element of another type
			// throws InvalidCastException.
			foreach(object e in Technologiegrößen)
			{		// über ALLE AGs
				ag_Inhalt=(AG_mit_Technologiedaten)e;
				foreach(Collections.MaterialDaten material in ag_Inhalt.MaterialCollectionProAG)
				{		// über alle Materialien
					matanteil += material.DecBetrag;
				}
				// Wages from production entries and from wage pool entries both count toward the
				// single production direct cost sum.
				foreach(Collections.FertigungsDaten fertigung in ag_Inhalt.FertigungsCollectionProAG)
				{
					lohnanteil += fertigung.Lohn.Wert;
				}
				foreach(Collections.LohnPoolDaten lohnpool in ag_Inhalt.LohnPoolCollectionProAG)
				{
					lohnanteil += lohnpool.Lohn.Wert;
				}
			}
			this.Materialeinzelkosten=matanteil;
			// Rates are percentages. For example, material of 1000 at a rate of 15 gives 150
			// overhead and 1150 material costs.
			this.Materialgemeinkosten = matanteil * this.Materialgemeinkostenzuschlagssatz/100;
			this.Materialkosten=Materialeinzelkosten+Materialgemeinkosten;

			this.Fertigungseinzelkosten=lohnanteil;
			// This assigns the field directly. The result is lohnanteil times the rate divided by
			// 100, e.g. 400 at 50 gives 200.
			this.fertigungsgemeinkosten = lohnanteil * this.Fertigungsgemeinkostenzuschlagssatz/ 100;
			this.Fertigungskosten=Fertigungseinzelkosten+
				fertigungsgemeinkosten+Fertigungssondereinzelkosten;

			this.Herstellkosten=Materialkosten+Fertigungskosten;

			// Administration and sales overheads are both based on Herstellkosten, not on each
			// other. For example, Herstellkosten of 2000 at 10 gives 200.
			this.Verwaltungsgemeinkosten=Herstellkosten*Verwaltungsgemeinkostenzuschlagssatz/100;
			this.Verwaltungskosten=Verwaltungsgemeinkosten;

			this.Vertriebsgemeinkosten=Herstellkosten*Vertriebsgemeinkostenzuschlagssatz/100;
			this.Vertriebskosten=Vertriebsgemeinkosten+Vertriebssondereinzelkosten;

			// Verwaltungsgemeinkosten is added here. It equals Verwaltungskosten as set above,
			// while Vertriebskosten also includes the sales special direct costs.
			this.Selbstkosten=Herstellkosten+Verwaltungsgemeinkosten+Vertriebskosten;

		}

	}
}
