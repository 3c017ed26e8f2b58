using PPS.Fertigungsaufträge;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
    /// <summary>
    /// Fetches an order by its faid.
    /// </summary>
    public interface IFertigungsauftragGetter
    {
        Fertigungsauftrag GetFertigungsauftrag(int faid);
    }
}
