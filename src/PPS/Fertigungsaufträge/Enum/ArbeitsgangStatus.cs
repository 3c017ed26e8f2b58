/*
 * Defines the fixed set of operation statuses as instances of an EnumWrapper subclass, each
 * pairing an integer ID with a German display text. The two static methods wrap the base class
 * lookups for all values and for one value by ID, and cast the untyped results to this type so
 * callers work with ArbeitsgangStatus directly.
 */
using System;
using WindowsControlLibrary;
using Benutzerverwaltung;

namespace PPS.Fertigungsaufträge.Enum
{
	/// <summary>
	/// Zusammenfassung für ArbeitsgangStatus.
	/// </summary>
	public class ArbeitsgangStatus: EnumWrapper
	{
		
		#region Konstruktoren (1)
		
		
		/// <summary>
		/// Passes the numeric ID and the display text unchanged to EnumWrapper; every status below
		/// is built through this constructor.
		/// </summary>
		public ArbeitsgangStatus(int val, string bez) : base(val, bez) {}
		
		
		#endregion Konstruktoren
		
		#region Methoden (2) 

		// Öffentliche Methoden (2) 
		
		
		/// <summary>
		/// Alle Werte zurückgeben
		/// </summary>
		/// <returns>Alle Werte</returns>
		public static ArbeitsgangStatus[] GetValues()
		{
			// The base lookup is keyed by this type, and its result is cast to an
			// ArbeitsgangStatus array.
			return (ArbeitsgangStatus[]) GetValues(typeof(ArbeitsgangStatus));
		}
		
		/// <summary>
		/// Anhand seiner ID (Datenbankschlüssel) wird ein ArbeitsgangStatus geladen.
		/// </summary>
		/// <param name="val">ID</param>
		/// <returns>ArbeitsgangStatus</returns>
		public static ArbeitsgangStatus GetByID(int val)
		{
            // Looks the ID up through the base class for this type and casts the result; the IDs
            // to pass are the numbers given to the statuses below.
            return (ArbeitsgangStatus)GetByID(typeof(ArbeitsgangStatus), val);
		}


		#endregion Methoden
				
		/// <summary>
		/// IDs 1 to 14 run without gaps, while the last two statuses use 1015 and 1016 and sit
		/// outside that run.
		/// </summary>
		public static ArbeitsgangStatus Zurückgemeldet	= new ArbeitsgangStatus(1,"Positionen zurückgemeldet");
		public static ArbeitsgangStatus Unterbrochen	= new ArbeitsgangStatus(2,"Bearbeitung unterbrochen");
		public static ArbeitsgangStatus Fortgesetzt	    = new ArbeitsgangStatus(3,"Bearbeitung fortgesetzt");
		public static ArbeitsgangStatus Nacharbeit	    = new ArbeitsgangStatus(4,"Nacharbeit gemeldet");
		public static ArbeitsgangStatus Ausschuss	    = new ArbeitsgangStatus(5,"Ausschuss gemeldet");
		public static ArbeitsgangStatus NichtBegonnen	= new ArbeitsgangStatus(6,"Bearbeitung wurde noch nicht begonnen");
		public static ArbeitsgangStatus Zeiterfassung	= new ArbeitsgangStatus(7,"Zeiterfassung");
		public static ArbeitsgangStatus BearbeitungBegonnen = new ArbeitsgangStatus(8,"Bearbeitung begonnen");
		public static ArbeitsgangStatus BearbeitungBeendet	= new ArbeitsgangStatus(9,"Bearbeitung beendet");
		public static ArbeitsgangStatus Rüstbeginn			= new ArbeitsgangStatus(10,"Rüstbeginn");
		public static ArbeitsgangStatus Rüstende			= new ArbeitsgangStatus(11,"Rüstende");
		public static ArbeitsgangStatus Rüstzeit			= new ArbeitsgangStatus(12,"Rüstzeiterfassung");
		public static ArbeitsgangStatus Mehrarbeit			= new ArbeitsgangStatus(13,"Mehrarbeit gemeldet");
		public static ArbeitsgangStatus Fertiggestellt			= new ArbeitsgangStatus(14,"Soll-Ist-Abgleich & AG fertiggestellt");
		public static ArbeitsgangStatus nurPositionen	= new ArbeitsgangStatus(1015,"nur Positionen");
		public static ArbeitsgangStatus nurZeiten		= new ArbeitsgangStatus(1016,"nur Zeiten");

	}
}
