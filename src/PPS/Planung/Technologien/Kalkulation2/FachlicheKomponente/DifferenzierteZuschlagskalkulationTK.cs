namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>Differentiated surcharge calculation on partial costs.</summary>
	public class DifferenzierteZuschlagskalkulationTK : DifferenzierteZuschlagskalkulationVK
	{
	}
}
