namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>Machine-hour rate calculation on full costs.</summary>
	public class MaschinenstundensatzrechnungVK : KalkulationKomplex
	{
	}
}
