/*
 * Declares the contract for an account record on top of ILockableDatensatz. It covers header data
 * such as the number, the description and the customer and currency ids. It also holds debit and
 * credit turnovers for the current, previous and following period and for several years, balances
 * and carry-forward amounts, account flags, and methods that book or remove amounts. Most figures
 * have only getters, so callers change them through the booking methods.
 */
using WindowsControlLibrary;

namespace FiBuModul
{
    public interface IKontoInterface : ILockableDatensatz
    {
        #region Kontokopfdaten
        int KontoNr     {get; set;}
        string Bezeichnung {get;set;}
        int KundenID { get; }
        int WährungID {get;}

        // Umsatzfelder
        decimal LtzUmsatz {get;}
        decimal UmsatzSollAktPeriode { get; }
        decimal UmsatzHabenAktPeriode { get; }
        decimal UmsatzSollVorPeriode { get; }
        decimal UmsatzHabenVorPeriode { get; }
        decimal UmsatzSollFolgePeriode { get; }
        decimal UmsatzHabenFolgePeriode { get; }
        decimal UmsatzSollJahr { get; }
        decimal UmsatzHabenJahr { get; }
        decimal UmsatzSollVorJahr { get; }
        decimal UmsatzHabenVorJahr { get; }
        decimal UmsatzSoll2VorJahr { get; }
        decimal UmsatzHaben2VorJahr { get; }
        decimal UmsatzSollLMVorJahr { get; }
        decimal UmsatzHabenLMVorJahr { get; }
        /// <summary>
        /// Unlike the period and year turnovers above, the two overall totals also have setters.
        /// </summary>
        decimal UmsatzSollGesamt { get; set; }
        decimal UmsatzHabenGesamt { get; set; }

        /// <summary>
        /// The balance and Vortrag figures are read-only; the interface offers no way to set them
        /// directly.
        /// </summary>
        decimal SaldoAktuell { get; }
        decimal SaldoAktPeriode { get; }
        decimal SaldoVorJahr { get; }
        decimal Saldo2VorJahr { get; }
        decimal Vortrag { get; }
        decimal VortragVorJahr { get; }
        decimal Vortrag2VorJahr { get; }
        KontoArt KontoArt { get; }
        KontoFunktion Funktion { get; }
        Steuerschlüssel Steuerschlüssel { get; set; }
        /// <summary>
        /// Umsatz, Saldenvortrag and SaldenvortragVorjahr each have a Buchen method and a Löschen
        /// counterpart taking the same amount, account side and booking period.
        /// </summary>
        void UmsatzBuchen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode);
        void SaldenvortragBuchen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode);
        void SaldenvortragVorjahrBuchen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode);
        void UmsatzLöschen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode);
        void SaldenvortragLöschen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode);
        void SaldenvortragVorjahrLöschen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode);
        #endregion // Kontokopfdaten

        // **Merkmale**
        bool KSTRechnung { get; }
        bool Saldenvortragkonto { get; }
        bool Automatikkonto {get;}
        bool Saldoübernahme { get; }
        Zahlungsbedingung Zahlungsbedingung { get; set; }
        KontoSeite KontoSeite { get; set; }        
    }
}
