/*
 * Defines a fixed set of three reference options as instances of this wrapper, each pairing an
 * integer ID with a display text; GetValues and GetByID pass this type to the base class for
 * lookup.
 */
using System;

namespace PPS.Enumerations
{
	/// <summary>
	/// Summary description for MatBgBezug.
	/// </summary>
	[Serializable]
	public class MatBgBezug : WindowsControlLibrary.EnumWrapper
	{
        /// <summary>
        /// Private, so the three static fields below are the only instances.
        /// </summary>
        private MatBgBezug(int val, string bez) : base(val, bez) { }

		public static MatBgBezug[] GetValues()
		{
			return (MatBgBezug[])WindowsControlLibrary.EnumWrapper.GetValues(typeof(MatBgBezug));
		}

		public static MatBgBezug GetByID(int val)
		{
			return (MatBgBezug)WindowsControlLibrary.EnumWrapper.GetByID(typeof(MatBgBezug), val);
		}

        public static MatBgBezug BezugAufAusbringgröße = new MatBgBezug(1, "Bezug auf die Ausbringgröße diese Arbeitsganges");
        public static MatBgBezug BezugAufDurchführungen = new MatBgBezug(2, "Bezug auf die Anzahl der Durchführungen des Arbeitsganges");
        /// <summary>
        /// ID 0 is declared last, so declaration order does not follow ID order.
        /// </summary>
        public static MatBgBezug BezugAufLosgröße = new MatBgBezug(0, "Bezug auf die Losgröße einer Technologie");
	}
}
