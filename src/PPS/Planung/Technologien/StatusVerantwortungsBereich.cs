using System;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Repräsentiert den Status den ein Verantwortungsbereich haben kann.
	/// </summary>
	public class StatusVerantwortungsBereich : WindowsControlLibrary.EnumWrapper
	{
        /// <summary>
        /// Statische Referenz auf den Typ "nicht Abgeschlossen".
        /// </summary>
        public static StatusVerantwortungsBereich Unfertig = new StatusVerantwortungsBereich(0, "nicht abgeschlossen");
		/// <summary>
		/// Statische Referenz auf den Typ "Abgeschlossen".
		/// </summary>
		public static StatusVerantwortungsBereich Abgeschlossen = new StatusVerantwortungsBereich(1, "abgeschlossen");

        /// <summary>
        /// Konstruktor der Basisklasse.
        /// </summary>
        /// <param name="val">Ist der Wert.</param>
        /// <param name="bez">Ist die Bezeichnung des Objekts.</param>
        private StatusVerantwortungsBereich(int val, string bez) : base(val, bez) {}

        /// <summary>
        /// Diese Methode liefert in einem Array alle Status-Typen zurück.
        /// </summary>
        /// <returns>
        /// StatusVerantwortungsBereich[].
        /// </returns>
        public static StatusVerantwortungsBereich[] GetValues()
        {
            // Lists the status instances known to EnumWrapper for this type, here Unfertig (0) and
            // Abgeschlossen (1).
            return (StatusVerantwortungsBereich[])WindowsControlLibrary.EnumWrapper.GetValues(typeof(StatusVerantwortungsBereich));
        }

        /// <summary>
        /// Liefert den Typ anhand des ID´s.
        /// Diese Methode darf nur auf EnumWrapper angewendet werden!!
        /// </summary>
        /// <param name="val">Ist der ID des Typs.</param>
        /// <returns>
        /// StatusVerantwortungsBereich.
        /// </returns>
        public static StatusVerantwortungsBereich GetByID(int val)
        {
            // Maps a stored integer back to the shared instance, so statuses loaded from the
            // database compare equal by reference to Unfertig and Abgeschlossen. Lookup of an
            // unknown ID is handled by EnumWrapper.GetByID.
            return (StatusVerantwortungsBereich)WindowsControlLibrary.EnumWrapper.GetByID(typeof(StatusVerantwortungsBereich), val);
        }
	}
}
