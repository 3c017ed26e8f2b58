/*
 * Defines a fixed set of customer fields, each pairing a numeric id from 0 to 12 with a column
 * name from the customer or address table. Lookup by id and listing of all values are passed to
 * the EnumWrapper base with this type.
 */
using WindowsControlLibrary;

namespace DublettenModul.Base
{
    using static Fenvito.Dal.Schema.Tables;

    /// <summary>
    /// Zusammenfassung für KundenFelder.
    /// </summary>

    public class KundenFelder : EnumWrapper
    {
        /// <summary>
        /// Being private, only the static fields below can create instances.
        /// </summary>
        private KundenFelder(int id, string bez) : base(id, bez)
        {
        }

        public static readonly KundenFelder
            Web = new KundenFelder(0, Kunden.aWeb.ColumnName),
            TelefonVorw = new KundenFelder(1, Kunden.aTelefonVorw.ColumnName),
            FaxVorw = new KundenFelder(2, Kunden.aFaxVorw.ColumnName),
            Firma1 = new KundenFelder(3, Kunden.aFirm1.ColumnName),
            Firma2 = new KundenFelder(4, Kunden.aFirm2.ColumnName),
            Strasse = new KundenFelder(5, Anschrift.aStrasse.ColumnName),
            PLZ = new KundenFelder(6, Anschrift.aPLZ.ColumnName),
            Ort = new KundenFelder(7, Anschrift.aOrt.ColumnName),
            Telefon = new KundenFelder(8, Kunden.aTelefon.ColumnName),
            Fax = new KundenFelder(9, Kunden.aFax.ColumnName),
            Postfach = new KundenFelder(10, Anschrift.aPostfach.ColumnName),
            Bundesland = new KundenFelder(11, Anschrift.aBundesland.ColumnName),
            email = new KundenFelder(12, Kunden.aEmail.ColumnName);

        /// <summary>
        /// Holds the field count by hand; it matches the thirteen ids 0 to 12 only while kept in
        /// step with the list above.
        /// </summary>
        static public int Anzahl = 13;

        public static KundenFelder GetByID(int val)
        {
            // The cast assumes the base lookup returns an instance registered for this type.
            return (KundenFelder)EnumWrapper.GetByID(typeof(KundenFelder), val);
        }

        public static KundenFelder[] GetValues()
        {
            return (KundenFelder[])EnumWrapper.GetValues(typeof(KundenFelder));
        }
    }
}
