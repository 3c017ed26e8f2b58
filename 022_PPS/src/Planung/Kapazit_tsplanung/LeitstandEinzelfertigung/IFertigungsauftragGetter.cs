using PPS.Fertigungsaufträge;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// Fetches an order by its faid.
    /// </summary>
    public interface IFertigungsauftragGetter
    {
        Fertigungsauftrag GetFertigungsauftrag(int faid);
    }
}
