/*
 * Groups article positions of one document under a single booking assignment (account, tax key,
 * cost center and cost object) and sums their net and gross values. The constructor picks the
 * account, then calls Add_THIS. Add_THIS converts the position's price through the document and
 * adds it to the two running totals.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using BelegeModul;
using FiBuModul;
using Fenvito.Globalization;
using WaWi;
using WährungsModul;

namespace BelegVerbuchen
{
    public class Zuordnung
    {
        /// <summary>
        /// Taken from the position if it is set; otherwise the tax key's cost account is used for
        /// purchase documents and its revenue account for all others.
        /// </summary>
        public IKontoInterface FiBuKonto;
        public IArtikelPosition artikelPosition;
        public Steuerschlüssel Steuerschlüssel;
        public Kostenstelle Kostenstelle;
        public Kostenstelle Kostenträger;
        public List<IArtikelPosition> ArtikelListe;
        public decimal GesamtBruttoWert2;
        public decimal GesamtNettoWert2;

        public Zuordnung(IArtikelPosition artikelPosition)
        {
            try
            {
                IBeleg Beleg = artikelPosition.Beleg;
                ArtikelListe = new List<IArtikelPosition>();
                Steuerschlüssel = artikelPosition.Steuerschlüssel;
                if (artikelPosition.FiBuKonto != null)
                {
                     FiBuKonto = artikelPosition.FiBuKonto;
                }
                else
                {
                    if(BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp))
                        FiBuKonto = Steuerschlüssel.Kostenkonto;
                    else
                        FiBuKonto = Steuerschlüssel.Erlöskonto;
                }
                Add_THIS(Beleg, artikelPosition);

                Kostenstelle  = artikelPosition.Kostenstelle;
                Kostenträger = artikelPosition.Kostenträger;

                if (!ArtikelListe.Contains(artikelPosition))
                {
                    ArtikelListe.Add(artikelPosition);
                }
            }
            catch (ApplicationException)
            {
                // Only ApplicationException is rewrapped here, with a translated message; other
                // exceptions pass through unchanged.
                throw new ApplicationException(Sprachtools.Translate("Fehler bei der Zuordnung der Artikelpositionen aufgetreten!"));
            }
        }

        public void Add_THIS(IBeleg Beleg, IArtikelPosition ArtikelPosition)
        {
            // Stays 0 when the position has no tax key, so the net and gross amounts come out
            // equal.
            decimal Steuersatz = 0;
            if(ArtikelPosition.Steuerschlüssel != null)
                    Steuersatz = ArtikelPosition.Steuerschlüssel.Steuersatz;

            decimal Wert;
            decimal MwStAnteil;
           
            // Net documents convert the net price and add tax to it; gross documents convert the
            // gross price and take tax off it. In both branches MwStAnteil ends up holding the
            // gross amount and Wert the net amount.
            if (Beleg.BruttoNetto == BruttoNetto.Netto)
            {
                Wert = Beleg.Wert_BW2MW(ArtikelPosition.GesamtPreisNetto, 10, null);
                MwStAnteil = FMath.Round(FMath.NettoSteuernAufschlagen(Wert, Steuersatz));
            }
            else
            {
                MwStAnteil = Beleg.Wert_BW2MW(ArtikelPosition.GesamtPreisBrutto, 2, null);
                Wert = FMath.Round(FMath.BruttoSteuernAbschlagen(MwStAnteil, Steuersatz));
            }

            GesamtBruttoWert2 += MwStAnteil;
            GesamtNettoWert2 += Wert;
        }

        public decimal GesamtNettoWert
        {
            get
            {
                // Rounds to 2 places only on read; the setter stores the value unrounded.
                return FMath.Round(GesamtNettoWert2, 2);
            }
            set
            {
                GesamtNettoWert2 = value;
            }
        }
    }
}
