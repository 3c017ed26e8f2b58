/*
 * Defines a fixed set of resource states, each an instance with an integer id and display text;
 * both static lookups pass this type to the EnumWrapper base and cast the result back.
 */
using System;
using WindowsControlLibrary;

namespace PPS.Enumerations
{
    /// <summary>
    /// Komfortklasse für den Enumerationstyp RessourcenStatus.
    /// </summary>
    public class RessourcenStatus : WindowsControlLibrary.EnumWrapper
	{
		/// <summary>
		/// Being private, only the static fields below create instances.
		/// </summary>
		private RessourcenStatus(Int32 val, String bez) : base(val, bez) {}

		public static new RessourcenStatus[] GetValues()
		{
			return (RessourcenStatus[]) EnumWrapper.GetValues(typeof(RessourcenStatus));
		}

		public static RessourcenStatus GetByID(Int32 val)
		{
			// Valid ids are those given below, for example 3 for Wartung.
			return (RessourcenStatus) EnumWrapper.GetByID(typeof(RessourcenStatus), val);
		}
		
		/// <summary>
		/// Ids run 0 through 5, and the second argument is the display text.
		/// </summary>
		public static RessourcenStatus Frei = new RessourcenStatus( 0, "Frei");
		public static RessourcenStatus InProd = new RessourcenStatus( 1, "in Produktion");
		public static RessourcenStatus Gesperrt = new RessourcenStatus( 2, "Gesperrt");
		public static RessourcenStatus Wartung= new RessourcenStatus( 3, "Wartung");
		public static RessourcenStatus Reparatur= new RessourcenStatus( 4, "Reparatur");
		public static RessourcenStatus Urlaub= new RessourcenStatus( 5, "Urlaub");
	}
}
