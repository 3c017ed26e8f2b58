/*
 * Defines a closed set of absence types as static instances of an EnumWrapper subclass, each
 * pairing an integer id with a display name. The private constructor limits the set to the eight
 * fields declared here, and the two static methods look values up by this type through the
 * EnumWrapper base.
 */
using System;


using WindowsControlLibrary;


namespace Betriebskalender.EinsatzPlanung
{
	public class AbwesenheitsTyp : WindowsControlLibrary.EnumWrapper
	{
        #region Felder und Attribute
        public static readonly AbwesenheitsTyp Stillstand = new AbwesenheitsTyp(0, "Stillstand");
        public static readonly AbwesenheitsTyp Fehler = new AbwesenheitsTyp(1, "Fehler");
        public static readonly AbwesenheitsTyp Reparatur = new AbwesenheitsTyp(2, "Reparatur");
        public static readonly AbwesenheitsTyp Wartung = new AbwesenheitsTyp(3, "Wartung");
        public static readonly AbwesenheitsTyp Inspektion = new AbwesenheitsTyp(4, "Inspektion");

        /// <summary>
        /// Ids jump from 4 to 20, so a lookup by id must use one of the declared values; the ids do
        /// not form a contiguous range.
        /// </summary>
        public static readonly AbwesenheitsTyp Urlaub = new AbwesenheitsTyp(20, "Urlaub");
        public static readonly AbwesenheitsTyp Krank = new AbwesenheitsTyp(21, "Krank");
        public static readonly AbwesenheitsTyp Fehlzeit = new AbwesenheitsTyp(22, "Fehlzeit");
        #endregion

        #region Konstruktion
        private AbwesenheitsTyp(int val, string bez)
            : base(val, bez)
        {
        }
        #endregion

        #region Methoden
        public static AbwesenheitsTyp[] GetValues()
        {
            return (AbwesenheitsTyp[])EnumWrapper.GetValues(typeof(AbwesenheitsTyp));
        }

        public static AbwesenheitsTyp GetByID(int val)
        {
            return (AbwesenheitsTyp)EnumWrapper.GetByID(typeof(AbwesenheitsTyp), val);
        }

        #endregion

    }
}
