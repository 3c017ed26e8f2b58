/*
 * Presents a Technologie as an assembly, forwarding its number and description, and is built
 * either from an existing object or from a technology ID.
 */
using PPS.Planung.Technologien;

namespace PPS.Stammdaten
{
	/// <summary>
	/// Baugruppe
	/// </summary>
	public class Baugruppe : IBaugruppenInterface
	{
		private Technologie technologie;

		public string Nummer
		{
			get	{ return technologie.Nummer; }
		}

		public string Bezeichnung
		{
			get	{ return technologie.Bezeichnung; }
		}
		
		public Technologie Technologie
		{
			get { return technologie; }
		}

		public Baugruppe(Technologie technologie)
		{
			this.technologie = technologie;
		}

		/// <summary>
		/// Builds a new Technologie from the ID instead of taking a shared instance.
		/// </summary>
		public Baugruppe(int technologieID)
		{
			technologie = new Technologie(technologieID);
		}
	}
}
