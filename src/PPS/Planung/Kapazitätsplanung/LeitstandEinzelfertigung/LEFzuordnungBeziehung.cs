using System.Linq.Expressions;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// setzt eine Beziehung zwischen 2 Zuordnungen (-objekten) im Lefzeitstrahl und den benötigten Minuten zwischen beiden.
    /// Wenn eines der beiden Lefzuordnungsobjekte bewegt wird, kann so auch das benachbarte in Bezug auf die hier gespeicherte,
    /// benötigte Zeit bewegt werden.
    /// </summary>
    class LEFzuordnungBeziehung
    {

        /// <summary>
        /// The assignment whose move triggers the linked move; the constructor stores it as given,
        /// so null is not rejected here.
        /// </summary>
        public Datenklassen.LefZuordnung.LEFzuordnung LefZuordnung;
        public Datenklassen.LefZuordnung.LEFzuordnung LefZBeziehung;
        /// <summary>
        /// Minutes kept between the two assignments; any int is accepted, including zero or
        /// negative values.
        /// </summary>
        public int Minuten;

        public LEFzuordnungBeziehung(Datenklassen.LefZuordnung.LEFzuordnung lefZuordnung,
            Datenklassen.LefZuordnung.LEFzuordnung lefZBeziehung, int minuten)
        {
            this.LefZuordnung = lefZuordnung;
            this.LefZBeziehung = lefZBeziehung;
            this.Minuten = minuten;
        }

 
    }
}
