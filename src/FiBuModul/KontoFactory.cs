/*
 * Turns an account kind into an IKontoInterface object: the Sachkonto kind gets a SachKonto and
 * any other kind gets a PersonKonto, either loaded by account number for a given user or built
 * from an ID with User.Current.
 */
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
    public abstract class KontoFactory
    {
        public static IKontoInterface CreateKonto(User user, int kontoNr, KontoArt kontoKennzeichen)
        {
            if (kontoKennzeichen == KontoArt.Sachkonto)
            {
                return SachKonto.SachKontoLaden(user, kontoNr);
            }

            // Every kind other than Sachkonto lands here, and the kind itself is passed on to the
            // loader.
            return PersonKonto.PersonKontoLaden(user, kontoNr, kontoKennzeichen);
        }

        public static IKontoInterface CreateKonto(int ID, KontoArt kontoKennzeichen)
        {
            if (kontoKennzeichen == KontoArt.Sachkonto)
            {
                return new SachKonto(User.Current, ID);
            }
            // Unlike the loading overload, this constructor call does not receive the kind.
            return new PersonKonto(User.Current, ID);
        }
    }
}
