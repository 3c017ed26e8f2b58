using System;

namespace PPS.Kalkulation
{
	/// <summary>
	/// Cost rates of a resource: setup cost per minute (TA), unit cost per minute for wage and
	/// machine (TS), fixed cost, and the article's purchase price. No part of the first commit
	/// holds it; written for the resources that carry one.
	/// </summary>
	public class Kostenobjekt
	{
		private decimal kostenTA, kostenTSLohn, kostenTSMasch, kostenFix, ekp;
		private bool modified;

		public decimal KostenTA { get { return kostenTA; } set { if (kostenTA != value) { kostenTA = value; modified = true; } } }
		public decimal KostenTSLohn { get { return kostenTSLohn; } set { if (kostenTSLohn != value) { kostenTSLohn = value; modified = true; } } }
		public decimal KostenTSMasch { get { return kostenTSMasch; } set { if (kostenTSMasch != value) { kostenTSMasch = value; modified = true; } } }
		public decimal KostenFix { get { return kostenFix; } set { if (kostenFix != value) { kostenFix = value; modified = true; } } }
		public decimal EKP { get { return ekp; } set { if (ekp != value) { ekp = value; modified = true; } } }
		public bool Modified { get { return modified; } set { modified = value; } }

		/// <summary>A new cost object with the rates of the given one.</summary>
		public Kostenobjekt Copy(Kostenobjekt k)
		{
			Kostenobjekt neu = new Kostenobjekt();
			if (k == null)
				return neu;
			neu.kostenTA = k.kostenTA;
			neu.kostenTSLohn = k.kostenTSLohn;
			neu.kostenTSMasch = k.kostenTSMasch;
			neu.kostenFix = k.kostenFix;
			neu.ekp = k.ekp;
			return neu;
		}

		/// <summary>Cost of one minute of work on the resource: wage plus machine rate.</summary>
		private decimal Minutensatz { get { return kostenTSLohn + kostenTSMasch; } }

		/// <summary>The rates added component by component (for an average over several resources).</summary>
		public static Kostenobjekt operator +(Kostenobjekt a, Kostenobjekt b)
		{
			Kostenobjekt summe = new Kostenobjekt();
			summe.kostenTA = a.kostenTA + b.kostenTA;
			summe.kostenTSLohn = a.kostenTSLohn + b.kostenTSLohn;
			summe.kostenTSMasch = a.kostenTSMasch + b.kostenTSMasch;
			summe.kostenFix = a.kostenFix + b.kostenFix;
			summe.ekp = a.ekp + b.ekp;
			return summe;
		}

		public static bool operator <(Kostenobjekt a, Kostenobjekt b) { return a.Minutensatz < b.Minutensatz; }

		public static bool operator >(Kostenobjekt a, Kostenobjekt b) { return a.Minutensatz > b.Minutensatz; }
	}
}
