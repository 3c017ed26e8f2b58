/*
 * Compares boxed DateTime values, ascending or, when constructed with true, descending, for
 * example for ArrayList.Sort.
 */
using System;
using System.Collections;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	class DateTimeComparer : IComparer  {
		private bool _sortDescending;
		public DateTimeComparer(bool descending) 
		{
			_sortDescending = descending;
		}
		public int Compare(Object x, Object y) 
		{
			if(_sortDescending) {
				return ((DateTime)y).CompareTo((DateTime)x);
			}
			else
			{
				return ((DateTime)x).CompareTo((DateTime)y);
			}
		}
	}
}
