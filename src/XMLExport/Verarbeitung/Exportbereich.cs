namespace XMLExport.Verarbeitung
{
    /// <summary>
    /// Bereich für den Export
    /// </summary>
    /// <para>Artikel: 0</para>
    /// <para>Lieferantenkatalog: 1</para>
    /// <para>Bestellung: 2</para>
    public enum Exportbereich { Artikel = 0, Lieferantenkatalog = 1, Bestellung = 2, Hersteller = 3 }
}
