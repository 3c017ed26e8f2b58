/*
 * Carries the figures of one accounting month of a depreciation schedule: the year and month it
 * belongs to, acquisition cost, the regular depreciation amount and method, additions, disposals,
 * the other write-down and write-up kinds, scrapping, sale and book value. Every value is a plain
 * settable field with no calculation, and the two comparison methods identify a period by year and
 * month only.
 */
using System;
using AnlagenBuchhaltung.AnlagenGüter;

namespace AnlagenBuchhaltung.Abschreibungsplan
{
	public class AbschreibungsPeriode
	{
		public AbschreibungsPeriode()
		{			
		}

		/// <summary>
		/// Matches on year and month alone, so any day and time within the same calendar month
		/// counts as this period.
		/// </summary>
		public bool Zeitgleich(DateTime DT)
		{
			return (jahr == DT.Year && monat == DT.Month);
		}

		/// <summary>
		/// True only for December of the year before ReferenzJahr, e.g. ReferenzJahr N matches jahr
		/// N-1 with monat 12.
		/// </summary>
		public bool GleichVorjahrDez(int ReferenzJahr)
		{
			return (jahr == ReferenzJahr - 1 && monat == 12);
		}

		#region Properties

		public int Jahr
		{
			get { return jahr; }
			set	{ jahr = value; }
		}

		public int Monat
		{
			get { return monat; }
			set { monat = value; }
		}

		public decimal Anschaffungskosten
		{
			get { return anschaffungskosten; }
			set { anschaffungskosten = value; }
		}
		
		public decimal Abschreibungsbetrag
		{
			get { return abschreibung; }
			set { abschreibung = value; }
		}

		public AbschreibungsMethode Methode
		{
			get { return methode; }
			set { methode = value; }
		}

		public decimal Zugänge
		{
			get { return zugänge; }
			set { zugänge = value; }
		}

		public decimal Abgänge
		{
			get { return abgänge; }
			set { abgänge = value;}
		}

		public decimal AußerplanmäßgigeAbschreibungen
		{
			get { return außerplanmäßgigeAbschreibungen; }
			set { außerplanmäßgigeAbschreibungen = value; }
		}

		public decimal Sonderabschreibungen
		{
			get { return sonderabschreibungen; }
			set { sonderabschreibungen = value; }
		}

		public decimal Zuschreibungen
		{
			get {return zuschreibungen; }
			set { zuschreibungen = value; }
		}

		public decimal Verschrottung
		{
			get { return verschrottung; }
			set { verschrottung = value; }
		}

		public decimal Verkauf
		{
			get { return verkauf; }
			set { verkauf = value; }
		}

		public decimal Buchwert
		{
			get { return buchwert; }
			set { buchwert = value; }
		}

		#endregion

		#region Member

		private int jahr;
		private int monat;

		private decimal anschaffungskosten;
		private decimal abschreibung;
		private AnlagenBuchhaltung.AnlagenGüter.AbschreibungsMethode methode;

		private decimal zugänge;
		private decimal abgänge;

		private decimal außerplanmäßgigeAbschreibungen;
		private decimal sonderabschreibungen;
		private decimal zuschreibungen;
		private decimal verschrottung;
		private decimal verkauf;

		private decimal buchwert;
		#endregion
	}
}
