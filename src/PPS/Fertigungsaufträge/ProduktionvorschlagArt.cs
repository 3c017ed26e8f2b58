using PPS.Planung.Technologien;
using PPS.Ressourcen;
using WindowsControlLibrary;
using PPS.Ressourcen.Pool;

namespace PPS.Fertigungsaufträge
{
    #region Enumeratoren

    /// <summary>
    /// eigenständig is 0 and therefore the default of an unset field; a new proposal starts as
    /// keineAngabe (Produktionsvorschlag).
    /// </summary>
    public enum ProduktionvorschlagArt {eigenständig, Auftragsänderung, keineAngabe}

	#endregion
}
