/*
 * Dunning dialog preset to customer business partners, opened for the current user.
 */
using WindowsControlLibrary;
using Benutzerverwaltung;

namespace MahnwesenModul
{
    public class KundenMahnwesenFormular : MahnwesenDialog
    {
        public KundenMahnwesenFormular() :
            base(User.Current, GeschäftspartnerTyp.Kunde)
        {
        }
    }
}
