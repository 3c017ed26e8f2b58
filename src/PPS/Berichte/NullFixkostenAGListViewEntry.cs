/*
 * Holds one entry's text fields and two IDs; ToStringArray flattens the six text fields, ending
 * with Baugruppenpfad, into one array, leaving the IDs out.
 */
namespace PPS.Berichte
{
    class NullFixkostenAGListViewEntry
    {
        internal string TechnologieNummer;
        internal string TechnologieBezeichnung;
        internal string Position;
        internal string ArbeitsgangNummer;
        internal string ArbeitsgangBezeichnung;
        internal int TechnologieID;
        internal int LetzteOberTechnologieID;

        internal string[] ToStringArray()
        {
            return new string[]
            {
                this.TechnologieNummer,
                this.TechnologieBezeichnung,
                this.Position,
                this.ArbeitsgangNummer,
                this.ArbeitsgangBezeichnung,
                this.Baugruppenpfad
            };
        }

        /// <summary>
        /// Defaults to an empty string, so an unset path yields "" in ToStringArray rather than
        /// null.
        /// </summary>
        internal string Baugruppenpfad = "";
    }
}
