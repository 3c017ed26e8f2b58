/*
 * Plain data holders for elements of a technology path and for technologies that use a work
 * operation. Two lazily created, shared comparers sort BaugruppenTechnologieEntry objects by an
 * integer ID, for example with ArrayList.Sort.
 */
using System;
using System.Collections;
using WindowsControlLibrary;
using PPS;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Infos zu einem Pfadelement in einer Technologie
	/// </summary>
	public class TechnologiePfadEntry
	{
		public string TechnologieNummer;
		public string TechnologieBezeichnung1;
		public string TechnologieBezeichnung2;
		public string Position;
		public string AGNummer;
		public string AGBezeichnung1;
		public string AGBezeichnung2;
		public int    TechnologieID;
	}
	/// <summary>
	/// Infos zu einer Technologie, in der eine AG benutzt wird
	/// </summary>
	public class BaugruppenTechnologieEntry
	{
		public int      LetzteEinbettendeTechnologie;
		public int      TechnologieID;
		public string   Pfad;
		public DateTime GeändertAm;		// Zeitpunkt der letzten Änderung (also auch Anlegen)
		public object   Tag;			// von außen notwendige Daten
		public BaugruppenTechnologieEntry(int technologieID, DateTime geändertAm)
		{
			// LetzteEinbettendeTechnologie starts equal to the entry's own ID, so both comparers
			// give the same order until a caller changes it.
			TechnologieID               = technologieID;	
			LetzteEinbettendeTechnologie= technologieID;
			Pfad			  = "";
			GeändertAm		  = geändertAm;
		}
		static IComparer comparerE;
		public static IComparer ComparerEinbettendeTechnologie	// Sortieren nach Technologie, falls Bezugsobjekt vohanden
		{
			get
			{
				// The comparer is created on first access and reused afterwards. There is no
				// locking, so concurrent first calls may each create an instance, and the comparer
				// holds no state.
				if (comparerE==null) comparerE = new SortierenNachLetzterEinbettenderTechnologie();
				return comparerE;
			}
		}
		static IComparer comparer;
		public static IComparer Comparer	// Sortieren nach Technologie, falls Bezugsobjekt vohanden
		{
			get
			{
				if (comparer ==null) comparer  = new SortierenNachTechnologie();
				return comparer;
			}
		}
		private class SortierenNachLetzterEinbettenderTechnologie : IComparer
		{
			int IComparer.Compare(object a, object b)
			{
				// Both arguments are cast, so comparing anything other than
				// BaugruppenTechnologieEntry throws InvalidCastException.
				BaugruppenTechnologieEntry d1 = (BaugruppenTechnologieEntry)a;
				BaugruppenTechnologieEntry d2 = (BaugruppenTechnologieEntry)b;
				// Explicit comparisons avoid the overflow that subtraction could cause, e.g.
				// int.MinValue minus 1 wraps to a positive value.
				if (d1.LetzteEinbettendeTechnologie> d2.LetzteEinbettendeTechnologie) return  1;
				if (d1.LetzteEinbettendeTechnologie< d2.LetzteEinbettendeTechnologie) return -1;
				return 0;
			}
		}
		private class SortierenNachTechnologie : IComparer
		{
			int IComparer.Compare(object Ax, object Ay)
			{
				BaugruppenTechnologieEntry d1 = (BaugruppenTechnologieEntry)Ax;
				BaugruppenTechnologieEntry d2 = (BaugruppenTechnologieEntry)Ay;
				if (d1.TechnologieID>d2.TechnologieID) return  1;
				if (d1.TechnologieID<d2.TechnologieID) return -1;
				// Equal IDs return 0. Array.Sort is not stable, so entries that share an ID may
				// end up in any relative order.
				return 0; 
			}
		}

			
	}
}
