using PPS.Planung.Technologien;
using System;
using System.Data;
using WindowsControlLibrary;
using Fenvito.Globalization;
namespace Disposition.Verbrauchsgesteuert
{
	/// <summary>
	/// Summary description for Berechnungsgrundlage.
	/// </summary>
	public class Berechnungsgrundlage
	{
		private Benutzerverwaltung.User user;
		private DB_Connection dbConn;
		private VerbrauchDispo verbrdispo_berech;

		private ArtikelObjekte selektArtObj;
		private PrognoseVerfahrenAuswahl prog;	
		private int anzahlPerGleit, anzahlPerGewog, anzahlPerExp, periode;
		FaktorWertZuordnung[] fakGewog;
		private decimal fakExp;
		private decimal bedarfGleitMittelwert, bedarfGewogMittelwert, 
			bedarfExpGlaetErstOrd, bedarfExpGlaetZweitOrd; 

		/// <summary>
		/// Im Konstruktor wird mit den Übergabeparametern die Berechnung durchgeführt
		/// </summary>
		/// <param name="selektArtObj">Selektierter Artikel</param>
		/// <param name="prog">Verfahrenwahl</param>
		/// <param name="anzahlPerGleit">Anzahl Perioden bei GleitMittelwert</param>
		/// <param name="anzahlPerGewog">Anzahl Perioden bei GewogGleitMittelwert</param>
		/// <param name="anzahlPerExp">Anzahl Perioden bei Exp,Glätt 1., bzw. 2.Ord.</param>
		/// <param name="fakGewog">Faktor bei gewogener GleitMittelwert</param>
		/// <param name="fakExp">Faktor bei Exp,Glätt 1., bzw. 2.Ord.</param>
		/// <param name="vd">VergangenheitsBedarf</param>
		public Berechnungsgrundlage(ArtikelObjekte selektArtObj, PrognoseVerfahrenAuswahl prog, 
									int anzahlPerGleit, int anzahlPerGewog, int anzahlPerExp,
									Disposition.Verbrauchsgesteuert.FaktorWertZuordnung[] fakGewog, 
									decimal fakExp, Disposition.Verbrauchsgesteuert.VerbrauchDispo vd)
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			
			this.selektArtObj = selektArtObj;
			this.prog = prog;
			this.anzahlPerGleit = anzahlPerGleit;
			this.anzahlPerGewog = anzahlPerGewog;	
			this.anzahlPerExp = anzahlPerExp;
			this.fakGewog = fakGewog;
			this.fakExp = fakExp;
			this.verbrdispo_berech = vd;
			
				// Array length per method: p for the moving averages, p+1 for exponential
				// smoothing. For any other method the existing array is kept.
				if (this.prog ==PrognoseVerfahrenAuswahl.GleitMittelwert)
				{this.selektArtObj.PeriodenMengenObjekt = new decimal[anzahlPerGleit];}
				else if (this.prog ==PrognoseVerfahrenAuswahl.GewogGleitMittelwert)
				{this.selektArtObj.PeriodenMengenObjekt = new decimal[anzahlPerGewog];}			
				else if (this.prog ==PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung||
					this.prog ==PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung)
				{this.selektArtObj.PeriodenMengenObjekt = new decimal[anzahlPerExp + 1];}
		}

		#region Properties		
		public int Periode
		{
			get { return periode; }
			set { periode = value; }
		}
		/// <summary>
		/// For exponential smoothing this returns p even though the array holds p+1 values; it
		/// returns -1 for an unknown method.
		/// </summary>
		public int AnzahlPerioden
		{
			get
			{
				if (this.prog == PrognoseVerfahrenAuswahl.GleitMittelwert)
					return anzahlPerGleit;
				else if (this.prog == PrognoseVerfahrenAuswahl.GewogGleitMittelwert)
					return anzahlPerGewog;
				else if (this.prog ==PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung||
					this.prog ==PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung)
					return anzahlPerExp;
				else
					return -1;
			}
		}
		public PrognoseVerfahrenAuswahl progVerfahren
		{
			get{return prog;}
		}
		public decimal BedarfGleitMittelwert
		{
			get { return bedarfGleitMittelwert; }
			set { bedarfGleitMittelwert = value; }
		}
		public decimal BedarfGewogMittelwert
		{
			get { return bedarfGewogMittelwert; }
			set { bedarfGewogMittelwert = value; }
		}
		public decimal BedarfExpGlaetErstOrd
		{
			get { return bedarfExpGlaetErstOrd; }
			set { bedarfExpGlaetErstOrd = value; }
		}
		public decimal BedarfExpGlaetZweitOrd
		{
			get { return bedarfExpGlaetZweitOrd; }
			set { bedarfExpGlaetZweitOrd = value; }
		}
		#endregion

		#region Methoden

		/// <summary>
		/// Zuweisung der ProduktID für die Suche bei der Berechnung
		/// Bedarfsmengen werden den Perioden zugewiesen
		/// Methode Berechnung_Formel() wird aufgerufen
		/// </summary>
		public void Berechnung()
		{
			//richtige Anzeige: Beim 2. Durchgang werden die letzten Berechnungswerte noch stehen gelassen
			verbrdispo_berech.ArtikelIdent = selektArtObj.ArtID;
			//Array mit neuen Elementen füllen
			for (int i=0; i <= selektArtObj.PeriodenMengenObjekt.Length-1; i++)
			{selektArtObj.PeriodenMengenObjekt[i] = 0;}
			
            using (IDataReaderEx reader = dbConn.getResultReaderEx(verbrdispo_berech.GetQueryString(), new Parameter[] { }))
            {
                while (reader.Read())
                {
                    //Periode in dem der Artikel drin liegt
                    this.periode = reader.GetInt32("Periode");

                    // Periods past the array end are skipped; negative periods do not occur
                    // because every date lies at or after the start date.
                    if (reader.GetInt32("Periode") < selektArtObj.PeriodenMengenObjekt.Length)
                    {
                        //Mengenwerte werden in das Periodenarray reingerutscht
                        selektArtObj.PeriodenMengenObjekt[periode] += reader.GetDecimal("MengePeriode");
                    }
                }
            }

			//Aufruf der Berechnung_Formel
			Berechnung_Formel();
		}
		
		/// <summary>
		/// GleitMittelwert-, gewogener GleitMittelwert-, Exp,Glätt 1.,bzw. 2.Ord. Berechnung
		/// </summary>
		public void Berechnung_Formel()
		{
			
			//If-Abfrage für die Verfahrenauswahl erheblich
			if (this.prog ==PrognoseVerfahrenAuswahl.GleitMittelwert)
			{	
				// Example with p = 3 and quantities 30, 60, 90: 10 + 20 + 30 = 60.
				bedarfGleitMittelwert = 0.0m;
				foreach (decimal perioden_menge in selektArtObj.PeriodenMengenObjekt)
				{
					//GleitMittelwert: (Xn + Xn-1 + ... Xn-p + 1)/p
					bedarfGleitMittelwert += (perioden_menge/anzahlPerGleit);
				}
			}
			else if (this.prog ==PrognoseVerfahrenAuswahl.GewogGleitMittelwert)
			{
				decimal zaehler = 0.0m;
				decimal nenner = 0.0m;
				//gewogener GleitMittelwert: (Xn * fn + Xn-1 * fn-1 + ... + Xn-p+1 * fn-p+1)/(fn + fn-1 + ... + fn-p+1)
				for (int i=0; i < anzahlPerGewog; i++)
				{
					zaehler = zaehler + (selektArtObj.PeriodenMengenObjekt[i] * fakGewog[i].FaktorGewog);

					nenner = nenner + fakGewog[i].FaktorGewog;
				}

				bedarfGewogMittelwert = zaehler / nenner;
			}
			//If-Abfrage, da 2.Ord für die Berechnung der 1.Ord benutzt wird
			else if (this.prog ==PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung)
			{
				//Exp,Glätt. 1.Ord: Y(t+Tau) = F(k) * Y(t) + (1-F(k)) * Y(t-1)
				bedarfExpGlaetErstOrd = selektArtObj.PeriodenMengenObjekt[0];
				periode = 1;
				while (periode < (anzahlPerExp+1))
				{
					// Example with f = 0.2, a month value of 100 and a previous value of 50: 20 +
					// 40 = 60.
					bedarfExpGlaetErstOrd = ZwischenRechnungExpGlaett(fakExp, selektArtObj.PeriodenMengenObjekt[periode],
						bedarfExpGlaetErstOrd);
					periode = periode + 1;
				}
			}
			else if (this.prog ==PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung)
			{				
				//Exp,Glätt. 2.Ord: allg.: st = F(k) * x + (1-F(k))*st-1; in der Periode wird eine Variable für die Berechnung 
				//der 1.Ord (vor der 2.Ord) benutzt und nach der Berechnung auf den Ausgangswert zurückgesetzt (st-1 wird beim nächsten mal
				//wieder in die Formel mit reingerechnet ...
				decimal var = selektArtObj.PeriodenMengenObjekt[0];
				bedarfExpGlaetZweitOrd = selektArtObj.PeriodenMengenObjekt[0];

				periode = 1;
				while (periode < (anzahlPerExp+1))
				{
					//var ist der alte Wert der 1.Ordnung
					var = ZwischenRechnungExpGlaett(fakExp, selektArtObj.PeriodenMengenObjekt[periode],var);
					// Second order smooths the first-order series again with the same factor, so
					// both values move one step per period.
					bedarfExpGlaetZweitOrd = ZwischenRechnungExpGlaett(fakExp, var, bedarfExpGlaetZweitOrd);
					periode = periode + 1;
				}
			}

		}

		//ZwischenrechnungExpGlaett, 1. Ordnung: f * Y(t) + (1-f) * Y(t-1), aufgerufen von Exp,Glätt. 1.& 2.Ord.
		private decimal ZwischenRechnungExpGlaett(decimal faktorGlaettung, decimal periodenWert, 
			decimal vorPeriodenWert)
		{
			// f is used directly as a share, e.g. 0.2, not as a percentage.
			return ((faktorGlaettung * periodenWert) + ((1-faktorGlaettung)*vorPeriodenWert));
		}
		
		#endregion
	}
}
