/*
 * Gives each Arbeitsgang member a fixed explicit integer, numbered contiguously from 0 to 26 in
 * declaration order with no gaps.
 */
namespace Import.FenvitoProjektTechnologieImport
{
    public enum Arbeitsgang
    {
        /// <summary>
        /// Being the zero member, MandantenNummer is also what default(Arbeitsgang) or an unset
        /// field of this type reads as.
        /// </summary>
        MandantenNummer = 0,
        ArbeitsgangNummer = 1,
        Bezeichnung = 2,
        TaInMinuten = 3,
        TsFürMaschineInMinuten = 4,
        Personalnummer = 5,
        d610blind1 = 6,
        LohnkostenProMinuten = 7,
        ZusatzfaktorVKPLohn = 8,
        MaschinenNr = 9,
        MaschinenkostenProMinTa = 10,
        MaschinenkostenProMinTs = 11,
        ZusatzfaktorVKPMaschine = 12,
        Mengeneinheit = 13,
        TsFürLohnInMinuten = 14,
        MaschinenFixkosten = 15,
        Beschreibung1 = 16,
        Beschreibung2 = 17,
        Beschreibung3 = 18,
        Beschreibung4 = 19,
        Beschreibung5 = 20,
        Datum = 21,
        d610IntL = 22,
        PersonalPool = 23,
        ArbeitsgangArt = 24,
        PlanArt = 25,
        /// <summary>
        /// Because every value is explicit, reordering members keeps their numbers; a member
        /// appended without a value would get 27.
        /// </summary>
        MaschinenPool = 26,
    }
}
