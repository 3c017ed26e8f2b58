/*
 * Lists nine NichtVorhanden conditions, numbered 0 to 8 in declaration order.
 */
namespace Import.FenvitoProjektTechnologieImport
{
    public enum Datei
    {
        /// <summary>
        /// As the zero member, ArbeitsgangNichtVorhanden is also the value of default(Datei).
        /// </summary>
        ArbeitsgangNichtVorhanden = 0,
        MaschinenNichtVorhanden = 1,
        WerkzeugeNichtVorhanden = 2,
        KalkulationsvorgabenNichtVorhanden = 3,
        TechnologieKopfNichtVorhanden = 4,
        TechnologiePositionNichtVorhanden = 5,
        MandantenstammNichtVorhanden = 6,
        PersonalStammNichtVorhanden = 7,
        ArtikelStammNichtVorhanden = 8
    }
}
