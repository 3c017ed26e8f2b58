/*
 * Holds an optional labour-cost table along with the database connection of the user current at
 * construction, and defines a two-valued enumeration wrapper for the kind of worker.
 */
using System.Data.SqlClient;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace PPS.Ressourcen
{
	public class AlternativeLohnkosten
	{
		private FenvitoDataTable lohnkostenTabelle = null;
		private Benutzerverwaltung.User user;
		private WindowsControlLibrary.DB_Connection dbConn;

		public AlternativeLohnkosten()
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
		}

		/// <summary>
		/// The table reference is stored as given; the parameterless constructor leaves it null, so
		/// LohnkostenTabelle can return null.
		/// </summary>
		public AlternativeLohnkosten(FenvitoDataTable lohnkostenTabelle)
		{
			this.lohnkostenTabelle = lohnkostenTabelle;
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
		}

		public void Save()
		{
		}

		public WindowsControlLibrary.Data.FenvitoDataTable LohnkostenTabelle
		{
			get{return this.lohnkostenTabelle;}
		}

		public static FenvitoDataTable GetAlternativeLohnkosten(Arbeitskraft arbeitskraft)
		{
			return null;
		}
	}

	public class AKArt: WindowsControlLibrary.EnumWrapper
	{
		public AKArt(int val, string bez):base(val, bez)
		{
		}

		public static AKArt[] GetValues()
		{
			return (AKArt[]) EnumWrapper.GetValues(typeof(AKArt));
		}

		/// <summary>
		/// The new modifier hides the base GetByID so callers receive an AKArt without casting
		/// themselves.
		/// </summary>
		public static new AKArt GetByID(int val)
		{
			return (AKArt) EnumWrapper.GetByID(typeof(AKArt), val);
		}
		
		/// <summary>
		/// The integer passed here is the value used for lookup by GetByID.
		/// </summary>
		public static AKArt Arbeitskraft = new AKArt(0, "Personal");
		public static AKArt Fremdpersonal = new AKArt(1, "Fremdpersonal");
	}
}
