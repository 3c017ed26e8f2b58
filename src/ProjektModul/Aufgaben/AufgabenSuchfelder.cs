using System;

using WindowsControlLibrary;
using WindowsControlLibrary.Interface;

using Fenvito.Globalization;

using ProjektModul.Ressourcen;
using Fenvito.Dal;
using Fenvito.Änderungsverfolgung;
using Fenvito.Dal.Schema;
using PersonalModul;
using Fenvito.Base;

namespace ProjektModul.Aufgaben
{
    /// <summary>
    /// Summary description for AufgabenSuchfelder.
    /// </summary>
    public class AufgabenSuchfelder : EnumWrapper
    {
        /// <summary>
        /// Suche nach allen Feldern
        /// </summary>
        public static readonly AufgabenSuchfelder AlleFelder = new AufgabenSuchfelder(0, "Alle Felder");
        /// <summary>
        /// Suche in der Nummer
        /// </summary>
        public static readonly AufgabenSuchfelder Nummer = new AufgabenSuchfelder(1, "Nummer");
        /// <summary>
        /// Suche nach der Bezeichnung
        /// </summary>
        public static readonly AufgabenSuchfelder Bezeichnung = new AufgabenSuchfelder(2, "Bezeichnung");
        /// <summary>
        /// Suche nach der Beschreibung
        /// </summary>
        public static readonly AufgabenSuchfelder Beschreibung = new AufgabenSuchfelder(3, "Beschreibung");

        /// <summary>
        /// Private so that the four static fields stay the only instances; the numeric value passed
        /// here is what GetByID looks up.
        /// </summary>
        private AufgabenSuchfelder(int val, String bez)
            : base(val, bez)
        {
        }

        /// <summary>
        /// Liefert ein Array von allen Enum-Werten von AufgabenSuchfelder.
        /// </summary>
        public new static AufgabenSuchfelder[] GetValues()
        {
            // The base class returns the values for the given type; the cast assumes every one of
            // them is an AufgabenSuchfelder, which holds because the constructor is private.
            return (AufgabenSuchfelder[])EnumWrapper.GetValues(typeof(AufgabenSuchfelder));
        }
        
        /// <summary>
        /// Liefert das Element der Klasse AufgabenSuchfelder mit dem übergebenen Wert.
        /// </summary>
        /// <param name="val">Der Wert des Elements.</param>
        /// <returns></returns>
        public new static AufgabenSuchfelder GetByID(int val)
        {
            // Returns whatever the base lookup yields for an unknown value; this method adds no
            // check of its own.
            return (AufgabenSuchfelder)EnumWrapper.GetByID(typeof(AufgabenSuchfelder), val);
        }
        
    } // AufgabenSuchfelder
}
