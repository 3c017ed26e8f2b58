/*
 * Keeps the plan values, the opening value, the Saldo2Vorjahr value and the overall Soll/Haben
 * totals as a base value plus a pending difference. Load fills the bases from the row and clears
 * the differences. Each property returns base plus difference, and its setter stores only the
 * change. PreSave, called while a subclass builds its UPDATE, appends a column=column+difference
 * clause for each non-zero difference. PostSave, called once that statement has gone through,
 * folds the differences into the bases. The order must be Load, then changes, then PreSave, then
 * the statement, then PostSave.
 */
using System.Text;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace FiBuModul
{
    /// <summary>
    /// <para>enthält die Felder von KostenstelleBase und SachkontoBase die diese Klassen gemeinsam haben.</para>
    /// </summary>
    public abstract class KontoBase2 : KontoBase1
    {
        //alle basiswerte sind schreibgeschützt
        protected decimal umsatzSollGesamtBase;
        /// <summary>
        /// The pending change to the Soll total is kept apart from its base so a save can send it
        /// as an increment; zero means there is nothing to write.
        /// </summary>
        protected decimal umsatzSollGesamtDiff;

        //alle basiswerte sind schreibgeschützt
        protected decimal umsatzHabenGesamtBase;
        protected decimal umsatzHabenGesamtDiff;

        /// <summary>
        /// Eröffnungswert bei der Aufnahme einer neuen Kostenstelle/Kostenträger.
        /// </summary>
        protected decimal eröffnungswertBase;
        protected decimal eröffnungswertDiff;

        /// <summary>
        /// Each pair here follows one rule: the base is the value last read or saved, the
        /// difference is the unsaved change, and the property returns their sum.
        /// </summary>
        protected decimal planGesamtBase;
        protected decimal planGesamtDiff;

        protected decimal planVorjahrBase;
        protected decimal planVorjahrDiff;

        protected decimal planAktJahrBase;
        protected decimal planAktJahrDiff;


        /// <summary>
        /// Reads the bases from the current reader row after the parent's fields, then clears every
        /// difference so a fresh load reports no pending change.
        /// </summary>
        protected override void Load(IDataReaderEx reader)
        {
            base.Load(reader);
            planGesamtBase = reader.GetDecimal("fpPlanGesamt");
            planVorjahrBase = reader.GetDecimal("fpPlanVorjahr");
            planAktJahrBase = reader.GetDecimal("fpPlanAktjahr");
            saldo2VorJahrBase = reader.GetDecimal("fpSaldo2Vorjahr");
            eröffnungswertBase = reader.GetDecimal("fpEroeffnungsWert");
            umsatzSollGesamtBase = reader.GetDecimal("fpUmsatzSollGesamt");
            umsatzHabenGesamtBase = reader.GetDecimal("fpUmsatzHabenGesamt");
            ResetDiff();
        }

        protected override void PreSave(ref StringBuilder sb)
        {
            base.PreSave(ref sb);

            // Each clause adds the difference to the value already stored instead of overwriting
            // it, and it ends with a comma that the caller removes from the last clause. Example:
            // base 100 set to 130 gives difference 30 and the clause fpPlanGesamt=fpPlanGesamt+30.
            string f = "\r\n {0}={0}+{1},";
            // Zero differences are skipped, so untouched columns stay out of the statement.
            if (planGesamtDiff!= 0)
            {
                sb.AppendFormat(f, "fpPlanGesamt", planGesamtDiff.ValueToDBValue());
            }

            if (planVorjahrDiff!= 0)
            {
                sb.AppendFormat(f, "fpPlanVorjahr", planVorjahrDiff.ValueToDBValue());
            }

            if (planAktJahrDiff!= 0)
            {
                sb.AppendFormat(f, "fpPlanAktJahr", planAktJahrDiff.ValueToDBValue());
            }


            // The difference for fpSaldo2Vorjahr is written here, folded into its base value in
            // PostSave and cleared in ResetDiff.
            if (saldo2VorJahrDiff!= 0)
            {
                sb.AppendFormat(f, "fpSaldo2Vorjahr", saldo2VorJahrDiff.ValueToDBValue());
            }
            if (eröffnungswertDiff!= 0)
            {
                sb.AppendFormat(f, "fpEroeffnungsWert", eröffnungswertDiff.ValueToDBValue());
            }

            if (umsatzSollGesamtDiff != 0)
            {
                sb.AppendFormat(f, "fpUmsatzSollGesamt", umsatzSollGesamtDiff.ValueToDBValue());
            }

            if (umsatzHabenGesamtDiff != 0)
            {
                sb.AppendFormat(f, "fpUmsatzHabenGesamt", umsatzHabenGesamtDiff.ValueToDBValue());
            }
        }

        /// <summary>
        /// This must run only after the UPDATE is committed. Afterwards the base equals the stored
        /// value (130 in the example) and the difference is 0, so a second save writes no clause
        /// for that field. Run after a failed statement, the bases would hold changes the database
        /// never received.
        /// </summary>
        protected override void PostSave()
        {
            base.PostSave();
            planGesamtBase += planGesamtDiff;
            planVorjahrBase += planVorjahrDiff;
            planAktJahrBase += planAktJahrDiff;
            saldo2VorJahrBase += saldo2VorJahrDiff;

            eröffnungswertBase += eröffnungswertDiff;
            umsatzSollGesamtBase += umsatzSollGesamtDiff;
            umsatzHabenGesamtBase += umsatzHabenGesamtDiff;
            ResetDiff();
        }

        /// <summary>
        /// Clears every pending difference, including the inherited saldo2VorJahrDiff. Both Load
        /// and PostSave depend on this.
        /// </summary>
        private void ResetDiff()
        {
              planGesamtDiff = 0;

              planVorjahrDiff = 0;

              planAktJahrDiff = 0;
            
            saldo2VorJahrDiff = 0;
            eröffnungswertDiff = 0;
            umsatzSollGesamtDiff = 0;
            umsatzHabenGesamtDiff = 0;
        }
        #region Properties
        /// <summary>
        /// gibt umsatzSollGesamt  zurück oder setzt es
        /// </summary>
        public decimal UmsatzSollGesamt
        {
            get { return umsatzSollGesamtBase + umsatzSollGesamtDiff;}
            // The setter keeps only the gap to the base, so repeated += calls accumulate: base
            // 500, then += 20 and += 5, leaves difference 25 and total 525.
            set { umsatzSollGesamtDiff = value- umsatzSollGesamtBase;}
        }

        /// <summary>
        /// gibt umsatzHabenGesamt  zurück oder setzt es
        /// </summary>
        public decimal UmsatzHabenGesamt
        {
            get { return umsatzHabenGesamtBase + umsatzHabenGesamtDiff; }
            set { umsatzHabenGesamtDiff = value- umsatzHabenGesamtBase; }
        }

        /// <summary>
        /// gibt plan Gesamt zurück oder setzt es
        /// </summary>
        public decimal PlanGesamt
        {
            get { return planGesamtBase + planGesamtDiff; }
            set {  planGesamtDiff = value - planGesamtBase;}
        }

        /// <summary>
        /// Eröffungswert bei der Anlage eines neue Kostenstellen, bzw.Kostenträgers.
        /// </summary>
        public decimal Eröffnungswert
        {
            get { return eröffnungswertBase + eröffnungswertDiff; }
            set {  eröffnungswertDiff = value - eröffnungswertBase;}
            
        }


        /// <summary>
        /// Plan für das Vorjahr.
        /// </summary>
        public decimal PlanVorjahr
        {
            get {return planVorjahrBase + planVorjahrDiff;}
            set {planVorjahrDiff = value - planVorjahrBase;}
            
        }

        /// <summary>
        /// Plan für das aktuelle Jahr.
        /// </summary>
        public decimal PlanAktJahr
        {
            get {return planAktJahrBase + planAktJahrDiff;}
            set {planAktJahrDiff = value - planAktJahrBase;}
        }
        
        #endregion

    }
}
