using System;
using System.Collections;
using PPS.Kalkulation;

namespace PPS.Ressourcen.Pool 
{
	/// <summary>
	/// comparer Klasse für Selektion von Pool Members mit Earliest Scheduling Time
	/// aufruf zB im Pool Comparable Array sortierArrayList();
	/// </summary>
	public class PoolBaseEinplanungszeitComparer : IComparer
	{
		/// <summary>
		/// Sorts BestFitMember entries ascending by earliest start date; any other element type
		/// throws InvalidCastException.
		/// </summary>
		public int Compare(object x,object y) 
		{
			return DateTime.Compare(((PoolBase.BestFitMember)x).frühestAnfangsdatum,((PoolBase.BestFitMember)y).frühestAnfangsdatum); 
		}
	}

	/// <summary>
	/// comparer Klasse für Selektion von Pool Members kostenobjektabhängig
	/// aufruf zB im Pool Comparable Array CArray.Sort()
	/// </summary>
	public class PoolBaseKostenObjektComparer : IComparer
	{
		public int Compare(object x,object y) 
		{
			// Both arguments must be PoolBase.BestFitMember.
			PoolBase.BestFitMember xFeld = (PoolBase.BestFitMember)x;
			PoolBase.BestFitMember yFeld = (PoolBase.BestFitMember)y;

			Kostenobjekt xk = xFeld.Ressource.Kostenobjekt;
			Kostenobjekt yk = yFeld.Ressource.Kostenobjekt;
			// A member without a cost object sorts after every member that has one; such members
			// count as equal to each other.
			if (xk == null ||	yk == null)
				return (xk == null && yk == null) ? 0 : (xk == null ? 1 : -1);

			// Relies on the comparison operators defined on Kostenobjekt; lower cost sorts first.
			if (xk < yk)
				return -1;
			else if (xk > yk)
				return 1;
			else
				return 0;
		}
	}
}
