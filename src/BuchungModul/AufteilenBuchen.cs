/*
 * Collects the partial amounts of a split posting as Hilfskonto entries on a debit (Soll) side and
 * a credit (Haben) side, checks them, and hands them with up to three tax keys to the posting the
 * instance was built with. Tax keys live in a fixed slot array: SteuerschlüsselTest fills free
 * slots, and Löschen clears a slot once no remaining entry uses its key. Verbuchen passes the
 * array and the entry list to aktBuchung.AufteilenVerbuchen only when both sides sum exactly to
 * the posting amount. AufteilenPrüfen decides from the accounting parameters and the two accounts
 * whether splitting applies, and SteuerBerechnen derives net and gross amounts.
 */
using System;

using Fenvito.Globalization;

using System.Collections;
using WindowsControlLibrary;
using Benutzerverwaltung;

namespace BuchungModul
{
    /// <summary>
    /// Wird verwendet um verscheidene Betragsaufteilungen zu buchen
    /// Zwei Seiten (Soll- und Habenkonten)
    /// </summary>
    public class AufteilenBuchen : IDatensatz, IDatabaseRow
    {
        #region Publics, Membervariablen
        /// <summary>
        /// Number of tax-key slots per split posting; it sizes stSchl and is the maximum named in
        /// the error thrown by SteuerschlüsselTest.
        /// </summary>
        public const int StSchlCount = 3;
        public DB_Connection dbConn;
        public User user;
        private FiBuModul.FiBuParameter aktParameter;
        private FiBuModul.IKontoInterface KontoHaben;
        private FiBuModul.IKontoInterface KontoSoll;
        public FiBuModul.IKontoInterface Konto;
        public Standardbuchung aktBuchung;
        public FiBuModul.Kostenstelle kst, ktr;
        public FiBuModul.Steuerschlüssel aktSteuerschlüssel;
        
        /// <summary>
        /// Slot array of tax keys in which a null slot is free; SteuerschlüsselTest fills slots,
        /// Löschen clears them, and Verbuchen passes the whole array on, nulls included.
        /// </summary>
        private FiBuModul.Steuerschlüssel[] stSchl = new FiBuModul.Steuerschlüssel[StSchlCount];
        public string Buchtext;
        public decimal AusgangsBetrag;
        public decimal NettoBetrag;
        public decimal BruttoBetrag;
        private bool modified;
        private bool isNew;
        /// <summary>
        /// Hilfskonto entries of both sides; SchlüsselNochBenötigt replaces this reference with the
        /// list passed to it, so after Löschen the instance works on the caller's list.
        /// </summary>
        public IList Konten = new ArrayList();
        public bool HilfskontenVerbucht;
        #endregion

		#region Konstruktor
		/// <summary>
		/// Only stores the posting and both accounts; Verbuchen and SteuerschlüsselPrüfen read
		/// aktBuchung and AufteilenPrüfen reads both accounts, so these must not be null when those
		/// methods run.
		/// </summary>
		public AufteilenBuchen(Standardbuchung aktBuchung, FiBuModul.IKontoInterface KontoSoll, FiBuModul.IKontoInterface KontoHaben)
		{
			this.KontoSoll=KontoSoll;
			this.KontoHaben=KontoHaben;
			this.aktBuchung=aktBuchung;
		}
		#endregion Konstruktor

		#region Methoden
        #region Rechnen
        /// <summary>
        /// Stores the starting amount and sums the gross amounts per side; the new amount fits if
        /// it stays within the starting amount on either side, e.g. starting 100, debit 70, credit
        /// 0, new 50: debit would reach 120 but credit only 50, so the result is true.
        /// </summary>
        public bool AufteilBetragPrüfen(decimal AufzuteilenderBetrag, decimal Ausgangsbetrag)
        {
            AusgangsBetrag = Ausgangsbetrag;
            decimal BetragSoll = 0.00M;
            decimal BetragHaben = 0.00M;
            foreach (Hilfskonto Element in this.Konten)
            {
                if (Element.KontoSeite == KontoSeite.Soll)
                    BetragSoll += Element.BruttoBetrag;
                else
                    BetragHaben += Element.BruttoBetrag;
            }
            if (BetragSoll + AufzuteilenderBetrag <= AusgangsBetrag ||
               BetragHaben + AufzuteilenderBetrag <= AusgangsBetrag)
                return true;
            return false;
        }

        /// <summary>
        /// Linear search with DatensatzToolkit.Vergleich; each element is cast to Steuerschlüssel,
        /// so a list holding other types raises an InvalidCastException.
        /// </summary>
        public bool SchlüsselVorhanden(FiBuModul.Steuerschlüssel aktSteuerschlüssel, IList Steuerschlüssel)
        {
            for (int i = 0; i < Steuerschlüssel.Count; i++)
            {
                if (DatensatzToolkit.Vergleich((FiBuModul.Steuerschlüssel)Steuerschlüssel[i], aktSteuerschlüssel))
                {
                    return true;
                }
            }
            return false;
        }

        public bool SchlüsselNochBenötigt(FiBuModul.Steuerschlüssel aktSteuerschlüssel, IList Konten)
        {
            // Replaces the instance's list as a side effect, which Löschen relies on.
            this.Konten = Konten;
            bool found = false;
            // Stops at the first entry whose key matches; an empty list yields false.
            foreach (Hilfskonto hk in this.Konten)
            {
                if (DatensatzToolkit.Vergleich(hk.Steuerschlüssel, aktSteuerschlüssel))
                {
                    found = true;
                    break;
                }
            }
            return found;
        }
        /// <summary>
        /// Only resets the change flags; nothing is written anywhere.
        /// </summary>
        public void Save()
        {
            modified = false;
            isNew = false;
        }
        /// <summary>
        /// Stores the amount as net and computes gross as net times (1 + rate / 100), rounded to
        /// two places by FMath.Round. Without a key, or with a key of ID 0, gross equals net, so
        /// the returned tax portion is 0.
        /// </summary>
        public decimal SteuerBerechnen(decimal Betrag, FiBuModul.Steuerschlüssel aktSteuerschlüssel)
        {
            this.NettoBetrag = Betrag;
            if (aktSteuerschlüssel != null && aktSteuerschlüssel.ID != 0)
                this.BruttoBetrag = FMath.Round(Betrag * (1 + aktSteuerschlüssel.Steuersatz / 100), 2);
            else
                BruttoBetrag = Betrag;
            
            return this.BruttoBetrag - this.NettoBetrag;
        }
        public void Delete() {}
        /// <summary>
        /// The entry is removed first so that SchlüsselNochBenötigt sees only the remaining
        /// entries; only if none of them uses the removed entry's key is every matching slot set to
        /// null, freeing it for SteuerschlüsselTest.
        /// </summary>
        public void Löschen(Hilfskonto hk, IList Konten)
        {
            Konten.Remove(hk);
            if (!SchlüsselNochBenötigt(hk.Steuerschlüssel, Konten))
            {
                for (int i = 0; i < Steuerschlüssel.Length; i++)
                {
                    if (DatensatzToolkit.Vergleich(hk.Steuerschlüssel, Steuerschlüssel[i]))
                        Steuerschlüssel[i] = null;
                }
            }            
        }
        public void Verbuchen()
        {
            decimal BetragSoll = 0.00M;
            decimal BetragHaben = 0.00M;
            // Same per-side gross sums as in AufteilBetragPrüfen.
            foreach (Hilfskonto Element in this.Konten)
            {
                if (Element.KontoSeite == KontoSeite.Soll)
                    BetragSoll += Element.BruttoBetrag;
                else
                    BetragHaben += Element.BruttoBetrag;
            }
            // Both sides must equal the posting amount exactly, e.g. an amount of 100 with debit
            // entries 60 and 40 and a credit entry of 100 is posted, while a debit of 60 alone
            // throws; the Aufteilen flag is set before AufteilenVerbuchen is called.
            if (BetragSoll == this.aktBuchung.Betrag &&
               BetragHaben == this.aktBuchung.Betrag)
            {
                aktBuchung.Aufteilen = true;
                aktBuchung.AufteilenVerbuchen(Steuerschlüssel, Konten);
            }
            else
                throw new ApplicationException(Sprachtools.Translate("Der aufzuteilende Betrag ist nicht ausgeglichen!"));
        }
        /// <summary>
        /// Keeps the parameters and decides by split type: allesAufteilen needs a Sachkonto on
        /// either side, UmsatzAufteilen needs a VAT or input-tax account, and KeineAufteilung or
        /// any other value gives false.
        /// </summary>
        public bool AufteilenPrüfen(FiBuModul.FiBuParameter aktParameter)
        {
            this.aktParameter = aktParameter;
            switch (aktParameter.AufteilungBuchung)
            {
                case var _ when aktParameter.AufteilungBuchung == FiBuModul.AufteilungsTyp.allesAufteilen:
                    if ((KontoSoll.KontoArt == WindowsControlLibrary.KontoArt.Sachkonto) ||
                        (KontoHaben.KontoArt == WindowsControlLibrary.KontoArt.Sachkonto))
                        return true;
                    break;
                case var _ when aktParameter.AufteilungBuchung == FiBuModul.AufteilungsTyp.UmsatzAufteilen:
                    // Because && binds tighter than ||, an account with function Vorst qualifies
                    // whatever its KontoArt, while Mehrwertst additionally needs a Sachkonto; the
                    // credit check below follows the same rule.
                    if ((KontoSoll.KontoArt == WindowsControlLibrary.KontoArt.Sachkonto) && (KontoSoll.Funktion == WindowsControlLibrary.KontoFunktion.Mehrwertst) ||
                                                    (KontoSoll.Funktion == WindowsControlLibrary.KontoFunktion.Vorst))
                    {
                        return true;
                    }
                    if ((KontoHaben.KontoArt == WindowsControlLibrary.KontoArt.Sachkonto) && (KontoHaben.Funktion == WindowsControlLibrary.KontoFunktion.Mehrwertst) ||
                                                    (KontoHaben.Funktion == WindowsControlLibrary.KontoFunktion.Vorst))
                    {
                        return true;
                    }
                    break;
                case var _ when aktParameter.AufteilungBuchung == FiBuModul.AufteilungsTyp.KeineAufteilung:
                    return false;
            }	
            return false;
        }
        /// <summary>
        /// Checks that the posting's current key fits the account function: VAT accounts accept VAT
        /// or null keys, input-tax accounts accept input-tax or null keys, and non-tax, cash and
        /// collective accounts accept only null keys; any other function gives false.
        /// aktBuchung.AktStSchl must be set.
        /// </summary>
        public bool SteuerschlüsselPrüfen(FiBuModul.IKontoInterface Konto)
        {        
            if (Konto.Funktion == WindowsControlLibrary.KontoFunktion.Mehrwertst)
            {
                return (aktBuchung.AktStSchl.Schlüsselart == FiBuModul.SchlüsselArt.Mehrwertsteuer ||
                        aktBuchung.AktStSchl.Schlüsselart == FiBuModul.SchlüsselArt.NullSchlüssel);
            }
            else if (Konto.Funktion == WindowsControlLibrary.KontoFunktion.Vorst)
            {
                return (aktBuchung.AktStSchl.Schlüsselart == FiBuModul.SchlüsselArt.Vorsteuer ||
                        aktBuchung.AktStSchl.Schlüsselart == FiBuModul.SchlüsselArt.NullSchlüssel);
            }
            else if (Konto.Funktion == WindowsControlLibrary.KontoFunktion.KeineUmsatzbuchung ||
                     Konto.Funktion == WindowsControlLibrary.KontoFunktion.Geldkonto ||
                     Konto.Funktion == WindowsControlLibrary.KontoFunktion.Sammelkonto)
            {
                return (aktBuchung.AktStSchl.Schlüsselart == FiBuModul.SchlüsselArt.NullSchlüssel);
            }
            return false;
        }
        #endregion Rechnen

        #region Getter+Setter
        /// <summary>
        /// The setter replaces the whole array, and all loops use its Length.
        /// </summary>
        public FiBuModul.Steuerschlüssel[] Steuerschlüssel
        {
            get { return stSchl; }
            set { stSchl = value; }
        }        
        #endregion 

		#region Interfaceimplementierung
		#region IDatensatz-Interface
        /// <summary>
        /// Like Save, only clears both flags.
        /// </summary>
        public void Reject()
        {
            this.modified = false;
            this.isNew = false;
        }

        public void SetModified()
        {
            this.modified = true;
        }

        public bool Modified
        {
            get{return modified;}
        }
        #endregion IDatensatz-Interface
        #region IDatabaseRow-Interface
        public int ID
        {
            get{return 0;}
        }
        public bool IsNew
        {
            get{return isNew;}
        }        

        #endregion IDatabaseRow-Interface
        #endregion Interfaceimplementierung

        #endregion Methoden
        #region FiBu-Abfragen

        /// <summary>
        /// Accepts valid IDs and 0. It returns the slot that already holds that ID, or otherwise
        /// creates a key for User.Current in the first null slot, and throws when every slot is
        /// taken. An invalid non-zero ID returns null without touching the slots.
        /// </summary>
        public FiBuModul.Steuerschlüssel SteuerschlüsselTest(int stSchlID)
        { 
            if (DatensatzToolkit.IsValidID(stSchlID) || stSchlID == 0)
            {
                for (int i = 0; i < Steuerschlüssel.Length; i++)
                {
                    if (Steuerschlüssel[i] != null && Steuerschlüssel[i].ID == stSchlID)
                        return Steuerschlüssel[i];
                }
                for (int i = 0; i < Steuerschlüssel.Length; i++)
                {
                    if (Steuerschlüssel[i] == null)
                    {
                        // The new key is stored in its slot, so a later call with the same ID
                        // returns this same instance.
                        Steuerschlüssel[i] = new FiBuModul.Steuerschlüssel(User.Current, stSchlID);
                        return Steuerschlüssel[i];
                    }
                }
                throw new ApplicationException(Sprachtools.Translate("Es dürfen maximal {0} Steuerschlüssel pro Buchung existieren!", AufteilenBuchen.StSchlCount));
            }
            return null;
        }

        #endregion
    }
}
