using WindowsControlLibrary.Logging;

using PPS.Planung.Technologien.Kalkulation2.Datenklassen;
using PPS.Fertigungsaufträge;
using PPS.Ressourcen.Pool;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;

namespace PPS.Planung.Technologien.Kalkulation2.Anwendungsfallsteuerung
{
	/// <summary>
	/// The calculation use case in steps. KalkulationVorbereiten builds a KalkulationK from
	/// selection data plus either a technology or a production order. KalkulationDurchführen runs
	/// it for a quantity, and KalkulationSpeichern stores it under a product ID. KalkulationLaden
	/// returns void, so any loaded result stays with the implementer.
	/// </summary>
	public interface IKalkulationErmöglichen
	{
		KalkulationK KalkulationVorbereiten(Auswahldaten auswahldaten, Technologie technologie);
		KalkulationK KalkulationVorbereiten(Auswahldaten auswahldaten, PPS.Fertigungsaufträge.Fertigungsauftrag fertigungsauftrag);
		void KalkulationDurchführen(decimal menge, KalkulationK kalkulation);
		void KalkulationSpeichern(int erzeugnisID, KalkulationK kalkulation);
		void KalkulationLaden(int erzeugnisID);
    }

}
