/*
 * Exposes settable maintenance data (Wartung) for a message.
 */
namespace PPS.Ressourcen
{
    public interface IMeldung
    {
        Wartung Wartungsdaten { get; set; }
    }
}
