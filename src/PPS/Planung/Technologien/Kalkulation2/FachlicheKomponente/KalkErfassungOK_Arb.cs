/*
 * Contract to calculate, then save or load the result by product ID.
 */
namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	public interface IKalkulationDurchführen
	{
		void Kalkulieren();
		void Speichern(int erzeugnisID);
		void Laden(int erzeugnisID);
    }
}
