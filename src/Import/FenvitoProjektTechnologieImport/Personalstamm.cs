/*
 * Numbers Personalstamm members with explicit sparse values: 0 to 4, 6 to 19, 41 to 43, then 170
 * to 176.
 */
namespace Import.FenvitoProjektTechnologieImport
{
    public enum Personalstamm
    {
        Mandantennummer = 0,
        Personalnummer = 1,
        Name = 2,
        Geschlecht = 3,
        Kontonummer = 4,
        /// <summary>
        /// No member has the value 5, so casting 5 to Personalstamm yields an unnamed value that
        /// Enum.IsDefined rejects.
        /// </summary>
        Straße = 6, //Adresse
        Ort = 7,
        Ortsteil = 8,
        Telefonvorwahl = 9,
        Telefon = 10,
        Bankbezeichnung = 11,
        Bankleitzahl = 12,
        KontoAlt = 13,
        Geburtsdatum = 14,
        Berufsbezeichnung = 15,
        EintrittsDatum = 16,
        Abteilung = 17,
        AustrittsDatum = 18,
        StLohn = 19,
        Steuerklasse = 41,
        RentenversicherungsNr = 42,
        Personalgruppe = 43,
        Postleitzahl = 170,
        Lohngruppe = 171,
        Verrechnungssatz = 172,
        LohnProMinute = 173,
        LohnFaktorVK = 174,
        Kostenstelle = 175,
        Kostenträger = 176
    }
}
