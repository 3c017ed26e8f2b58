using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Bezeichnet die Art des LVIs an sich.
	/// </summary>
	public enum KalkLVIKennzeichen 
	{
		/// <summary>
		/// Material-LVI.
		/// </summary>
		Material = 1,
		/// <summary>
		/// Fertigungs-LVI.
		/// </summary>
		Fertigung = 2,
		/// <summary>
		/// Arbeitsgang-LVI.
		/// </summary>
		Arbeitsgang = 3,
		/// <summary>
		/// Maschinen-LVI.
		/// </summary>
		Maschine = 4,
		/// <summary>
		/// Verwaltungs-LVI.
		/// </summary>
		Verwaltung = 5,
		/// <summary>
		/// Vertriebs-LVI.
		/// </summary>
		Vertrieb = 6
	}
}
