/*
 * Declares a class with no behaviour of its own in the same calculation control namespace as the
 * multi-stage markup calculation, and imports the same calculation, article, discount, work-step
 * and resource types that the markup calculation uses.
 */
using PPS.Planung.Technologien.Kalkulation2.Collections;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using WindowsControlLibrary.SpecialControls;
using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen;
using Artikel = ArtikelModul.Artikel;
using Rabatt = ArtikelModul.Rabatte.Rabatt;
using RabattTyp = ArtikelModul.Rabatte.RabattTyp;
using BasisArtikel = ArtikelModul.BasisArtikel;
using RabattCollection = ArtikelModul.Rabatte.RabattCollection;

namespace PPS.Planung.Technologien.Kalkulation2.Controlklassen
{
    /// <summary>
    /// Has only a parameterless constructor and carries no members or state.
    /// </summary>
    public class DifferenzierteKalkVollko
    {
        #region Konstruktoren

        public DifferenzierteKalkVollko()
        {
        }

        #endregion
    }
}
