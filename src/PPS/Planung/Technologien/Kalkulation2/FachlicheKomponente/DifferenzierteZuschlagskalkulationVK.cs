namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>Differentiated surcharge calculation on full costs (surcharges per cost centre).</summary>
	public class DifferenzierteZuschlagskalkulationVK : KalkulationKomplex
	{
	}
}
