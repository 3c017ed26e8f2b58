using System;
using System.Collections;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	internal class RessourcenWrapper
	{
		public IRessourcenInterface Iri;
		public DateTime Zeit;
		/// <summary>
		/// Constructors that do not set Kosten or Zeit leave them at 0 and DateTime.MinValue, so
		/// such wrappers sort as cheapest or earliest.
		/// </summary>
		public Decimal Kosten;
		public RessourcenWrapper(IRessourcenInterface iri, Decimal kosten, DateTime zeit)
		{
			Iri = iri;
			Kosten = kosten;
			Zeit = zeit;
		}
		public RessourcenWrapper(IRessourcenInterface iri, Decimal kosten)
		{
			Iri = iri;
			Kosten = kosten;
		}
		public RessourcenWrapper(IRessourcenInterface iri, DateTime zeit)
		{
			Iri = iri;
			Zeit = zeit;
		}
	}

	/// <summary>
	/// Comparer zum Sortieren von Ressourcen, wahlweise nach Einplanungstyp oder direkt nach den Kosten bzw der Zeit
	/// </summary>
	internal class RessourcenWrapperComparer : IComparer
	{
		/// <summary>
		/// Sortieren nach Kosten
		/// </summary>
		public const int BILLIGSTES_ZUERST = 0;

		/// <summary>
		/// Sortieren nach Datum - Frühester Bearbeitungsbeginn zuerst
		/// </summary>
		public const int FRÜHESTES_ZUERST = 1;

		/// <summary>
		/// Sortieren nach Datum - spätester Bearbeitungsbeginn zuerst
		/// </summary>
		public const int SPÄTESTES_ZUERST = 2;
		
		/// <summary>
		/// Sortieren nach...
		/// </summary>
		int methode;


		public RessourcenWrapperComparer(int methode)
		{
			// Clamps out-of-range values, e.g. 5 becomes SPÄTESTES_ZUERST and -3 becomes
			// BILLIGSTES_ZUERST.
			this.methode = Math.Max(BILLIGSTES_ZUERST, Math.Min(SPÄTESTES_ZUERST, methode));
		}
		public RessourcenWrapperComparer(Planungstyp planungstyp)
		{
			// Only vorwärts (start given) sorts earliest first; every other planning type sorts latest
			// first.
			switch(planungstyp)
			{
				case Planungstyp.vorwärts:
					methode = FRÜHESTES_ZUERST;
					break;
				default:
					methode = SPÄTESTES_ZUERST;
					break;
			}
		}

		public int GetMethode()
		{
			return methode;
		}

		#region IComparer Member

		/// <returns>-1, wenn y hinter x gelistet wird, 0 wenn extern keine Sortierung verwirklicht werden soll, 1, wenn x hinter y gelistet wird</returns>
		public int Compare(object x, object y)
		{
			RessourcenWrapper x_ = x as RessourcenWrapper;
			RessourcenWrapper y_ = y as RessourcenWrapper;
			// Objects that are not RessourcenWrapper, including null, compare as equal to
			// anything.
			if ((x_ == null) || (y_ == null))
				return 0;
			
			switch (methode)
			{
				case BILLIGSTES_ZUERST:
					if (x_.Kosten < y_.Kosten)
						return -1;
					else if (x_.Kosten > y_.Kosten)
						return 1;
					else
						return 0;
					
				case SPÄTESTES_ZUERST:
							
					// Reversed order: the later time gets -1 and so comes first.
					if (x_.Zeit < y_.Zeit)
						return +1;
					else if (x_.Zeit > y_.Zeit)
						return -1;
					else
						return 0;
				case FRÜHESTES_ZUERST:
					if (x_.Zeit < y_.Zeit)
						return -1;
					else if (x_.Zeit > y_.Zeit)
						return +1;
					else
						return 0;					
				
				default:
					return 0;
			}
		}

		#endregion
	}
}
