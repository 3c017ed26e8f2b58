/*
 * Fills the form's machine list, its total fields and its production order tree, and keeps the
 * from/to date range consistent. FillMaschinenLV pairs each machine with its month record,
 * computes the record if needed and passes both to Maschine2lvi, which stores the record in the
 * machine-number cell's Tag. AuswertungSummenBerechnen reads those Tags back, so its totals follow
 * the list as it was last filled. FillFertigungsauftragTreeListView builds order rows with
 * document and operation children and lets CheckKosten color overruns red. The two Leave handlers
 * clamp the dates, keep them in order and at most five years apart, and align them to whole
 * months.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    using FormularModul;
    using PPS.Data;
    using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
    using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung;
    using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary;
    using Fenvito;
    using Fenvito.Data;
    using Fenvito.Globalization;

    ///<summary>
    /// Leitstand Einzelfertigung
    ///</summary>
    public partial class LeitstandEinzelfertigungFormular : WindowsControlLibrary.FenvitoBaseForm, IFertigungsauftragGetter
    {
        /// <summary>
        /// Recomputes the totals shown below the machine list. All fields are first reset to zero,
        /// and dbSollkosten is protected with a Tag of 0M. An empty list therefore leaves zeros and
        /// a protected target cost field. The background colors are only set when rows exist, so
        /// with an empty list they keep whatever they had before.
        /// </summary>
        private void AuswertungSummenBerechnen()
        {
            dbSollkosten.Value = 0;
            dbSollkosten.Tag = 0M;
            dbSollkosten.Protected = true;

            dbGewinn.Value = 0;
            dbSollstunden.Value = 0;
            dbPlanstunden.Value = 0;
            dbIststunden.Value = 0;
            dbPrognose.Value = 0;
            tbSollstunden.Text = "";
            tbPlanstunden.Text = "";
            tbIststunden.Text = "";
            tbPrognose.Text = "";

            if (lvMaschinen.Items.Count > 0)
            {
                // Times are summed in the unit with ID 13, which Maschine2lvi labels as hours.
                // Each row's month record is the Tag that Maschine2lvi put on the machine-number
                // cell.
                decimal sollkosten = 0M;
                decimal sollstunden = 0M;
                decimal planstunden = 0M;
                decimal planrestStunden = 0M;
                decimal iststunden = 0M;

                LEFmaschinenMonat monat;
                foreach (ListViewItem lvi in lvMaschinen.Items)
                {
                    monat = (LEFmaschinenMonat)lvi.SubItems[chSTmaschNr.Index].Tag;

                    sollkosten += monat.SollKostenGesamt;
                    sollstunden += monat.SollZeit.ConvertTo(Einheiten.GetEinheitByID(13), true).Wert;
                    planstunden += monat.PlanZeitNetto.ConvertTo(Einheiten.GetEinheitByID(13), true).Wert;
                    planrestStunden += monat.PlanZeitNettoRest.ConvertTo(Einheiten.GetEinheitByID(13), true).Wert;
                    iststunden += monat.IstZeitNetto.ConvertTo(Einheiten.GetEinheitByID(13), true).Wert;
                }

                dbSollkosten.Value = sollkosten;
                // The Tag keeps the computed total next to the displayed value, and the field is
                // unprotected only once there is a total.
                dbSollkosten.Tag = dbSollkosten.Value;
                dbSollkosten.Protected = false;

                // Profit is the order value minus dbKostenFL minus the summed target costs. For
                // example, 10000 - 1500 - 6000 gives 2500, which is colored light green below.
                dbGewinn.Value = dbAuftragswert.Value - dbKostenFL.Value - sollkosten;

                dbSollstunden.Value = sollstunden;
                dbPlanstunden.Value = planstunden;
                dbIststunden.Value = iststunden;
                // The forecast is the actual hours so far plus the remaining planned hours, e.g.
                // 12 actual plus 5 remaining gives 17.
                dbPrognose.Value = iststunden + planrestStunden;

                // The hour totals are multiplied by 3600 and rounded to whole seconds before
                // Time2String formats them, the same seconds form the order tree passes in; 1.5
                // hours becomes 5400.
                tbSollstunden.Text = WertEinheit.Time2String(Math.Round(3600M * sollstunden), 14);
                tbPlanstunden.Text = WertEinheit.Time2String(Math.Round(3600M * planstunden), 14);
                tbIststunden.Text = WertEinheit.Time2String(Math.Round(3600M * iststunden), 14);
                tbPrognose.Text = WertEinheit.Time2String(Math.Round(3600M * dbPrognose.Value), 14);

                if (dbGewinn.Value < 0)
                {
                    dbGewinn.BackColor = Color.Red;
                }
                else if (dbGewinn.Value > 0)
                {
                    dbGewinn.BackColor = Color.LightGreen;
                }
                else
                {
                    dbGewinn.BackColor = FenvitoColors.ProtectedBackColor;
                }

                // Planned hours below target are shown red, more plan than target is light green,
                // and equality falls back to the protected background.
                if (planstunden < sollstunden)
                {
                    dbPlanstunden.BackColor = Color.Red;
                    tbPlanstunden.BackColor = Color.Red;
                }
                else if (planstunden > sollstunden)
                {
                    dbPlanstunden.BackColor = Color.LightGreen;
                    tbPlanstunden.BackColor = Color.LightGreen;
                }
                else
                {
                    dbPlanstunden.BackColor = FenvitoColors.ProtectedBackColor;
                    tbPlanstunden.BackColor = FenvitoColors.ProtectedBackColor;
                }

                // The forecast is compared with the planned hours, not the target. A forecast of
                // 17 against 20 planned hours colors the actual and forecast fields red.
                if (dbPrognose.Value < planstunden)
                {
                    dbIststunden.BackColor = Color.Red;
                    tbIststunden.BackColor = Color.Red;
                    dbPrognose.BackColor = Color.Red;
                    tbPrognose.BackColor = Color.Red;
                }
                else if (dbPrognose.Value > planstunden)
                {
                    dbIststunden.BackColor = Color.LightGreen;
                    tbIststunden.BackColor = Color.LightGreen;
                    dbPrognose.BackColor = Color.LightGreen;
                    tbPrognose.BackColor = Color.LightGreen;
                }
                else
                {
                    dbIststunden.BackColor = FenvitoColors.ProtectedBackColor;
                    tbIststunden.BackColor = FenvitoColors.ProtectedBackColor;
                    dbPrognose.BackColor = FenvitoColors.ProtectedBackColor;
                    tbPrognose.BackColor = FenvitoColors.ProtectedBackColor;
                }
            }
        }

        /// <summary>
        /// Fills one machine row from the machine and its month record. The month record goes into
        /// the machine-number cell's Tag and the machine into the row Tag. Most cells keep the raw
        /// value in their Tag next to the formatted text, but the cost-per-hour forecast cell gets
        /// text only.
        /// </summary>
        private void Maschine2lvi(LEFmaschine m, LEFmaschinenMonat lm, ListViewItem lvi)
        {
            WertEinheit we;
            WertEinheit weRestAbMon;
            // we is the forecast, i.e. actual plus remaining planned time. weRestAbMon is total
            // planned time minus the remaining part; for 30 h planned with 10 h remaining that is
            // 20 h.
            we = lm.IstZeitNetto + lm.PlanZeitNettoRest;
            weRestAbMon = lm.PlanZeitNetto - lm.PlanZeitNettoRest;

            lvi.SubItems[chSTmaschNr.Index].Text = m.MaschNr;
            lvi.SubItems[chSTmaschNr.Index].Tag = lm;
            lvi.SubItems[chSTmaschBez.Index].Text = m.MaschBez;
            lvi.SubItems[chSTsollh.Index].Text = WertEinheit.Time2String(lm.SollZeit, false, 14);
            lvi.SubItems[chSTsollh.Index].Tag = lm.SollZeit;

            lvi.SubItems[chSTplanh.Index].Text = WertEinheit.Time2String(lm.PlanZeitNetto, false, 14);
            lvi.SubItems[chSTplanh.Index].Tag = lm.PlanZeitNetto;
            // The planned share of target is only computed for a positive target. The percentage
            // relies on the plan value being in the target's unit after the conversion, e.g. 8 h
            // planned against a 10 h target gives 80,00 %. Without a target the cell shows a fixed
            // "0,00 %" with a Tag of 0M.
            if (lm.SollZeit.Wert > 0)
            {
                //Umrechnung der Plan- in die Soll-Einheit
                lm.PlanZeitNetto.ConvertTo(lm.SollZeit.AktEinheit);
                decimal proz = 100M * lm.PlanZeitNetto.Wert / lm.SollZeit.Wert;
                lvi.SubItems[chSTplanaus.Index].Text = proz.ToString("n2") + " %";
                lvi.SubItems[chSTplanaus.Index].Tag = proz;
            }
            else
            {
                lvi.SubItems[chSTplanaus.Index].Text = "0,00 %";
                lvi.SubItems[chSTplanaus.Index].Tag = 0M;
            }

            // Red is only ever set here, never cleared; the rows built by FillMaschinenLV are new
            // items, so no earlier red has to be undone.
            if (lm.PlanZeitNetto < lm.SollZeit)
            {
                lvi.SubItems[chSTplanh.Index].ForeColor = Color.Red;
                lvi.SubItems[chSTplanaus.Index].ForeColor = Color.Red;
            }

            lvi.SubItems[chSTisth.Index].Text = WertEinheit.Time2String(lm.IstZeitNetto, false, 14);
            lvi.SubItems[chSTisth.Index].Tag = lm.IstZeitNetto;
            lvi.SubItems[chSTplanrest.Index].Text = WertEinheit.Time2String(lm.PlanZeitNettoRest, false, 14);
            lvi.SubItems[chSTplanrest.Index].Tag = lm.PlanZeitNettoRest;

            lvi.SubItems[chSTprognoseh.Index].Text = WertEinheit.Time2String(we, false, 14);
            lvi.SubItems[chSTprognoseh.Index].Tag = we;
            lvi.SubItems[chSTplanhbis.Index].Text = WertEinheit.Time2String(weRestAbMon, false, 14);
            lvi.SubItems[chSTplanhbis.Index].Tag = weRestAbMon;

            // Computes the share of actual time in planned time the same way, and falls back to
            // "0,00 %" when the plan is zero or negative.
            if (lm.PlanZeitNetto.Wert > 0)
            {
                //Umrechnung der Ist- in die Plan-Einheit
                lm.IstZeitNetto.ConvertTo(lm.PlanZeitNetto.AktEinheit);
                decimal prozIst = 100M * lm.IstZeitNetto.Wert / lm.PlanZeitNetto.Wert;
                lvi.SubItems[chSTistaus.Index].Text = prozIst.ToString("n2") + " %";
                lvi.SubItems[chSTistaus.Index].Tag = prozIst;
            }
            else
            {
                lvi.SubItems[chSTistaus.Index].Text = "0,00 %";
                lvi.SubItems[chSTistaus.Index].Tag = 0M;
            }

            // Actual time is marked red when it exceeds weRestAbMon, the planned time outside the
            // remaining part.
            if (weRestAbMon < lm.IstZeitNetto)
            {
                lvi.SubItems[chSTisth.Index].ForeColor = Color.Red;
            }

            lvi.SubItems[chSTsollk.Index].Text = lm.SollKostenGesamt.ToString(NKSpreis);
            lvi.SubItems[chSTsollk.Index].Tag = lm.SollKostenGesamt;
            lvi.SubItems[chSTsollks.Index].Text = lm.SollKostenProStunde.ToString(NKSpreis);
            lvi.SubItems[chSTsollks.Index].Tag = lm.SollKostenProStunde;
            lvi.SubItems[chSTplanks.Index].Text = lm.PlanKostenNettoProStunde.ToString(NKSpreis);
            lvi.SubItems[chSTplanks.Index].Tag = lm.PlanKostenNettoProStunde;

            // The forecast cost per hour divides the total target costs by the forecast converted
            // to the unit marked as hours; 6000 over 40 h gives 150. A forecast that is not
            // positive shows 0 instead of dividing.
            decimal pks;
            if (we.Wert > 0)
            {
                we.ConvertTo(Einheiten.GetEinheitByID(13)); //h
                pks = lm.SollKostenGesamt / we.Wert;
                lvi.SubItems[chSTprogks.Index].Text = pks.ToString(NKSpreis);
            }
            else
            {
                lvi.SubItems[chSTprogks.Index].Text = 0M.ToString(NKSpreis);
            }

            // For archived machines every cell is recolored: red cells become orange and all
            // others gray, so overruns stay visible in archived rows. This loop must stay after
            // all red marks, or they would be lost to gray.
            if (m.Archiv)
            {
                for (int i = 0; i < lvi.SubItems.Count; i++)
                {
                    if (lvi.SubItems[i].ForeColor == Color.Red)
                    {
                        lvi.SubItems[i].ForeColor = Color.Orange;
                    }
                    else
                    {
                        lvi.SubItems[i].ForeColor = Color.Gray;
                    }
                }
            }

            lvi.Tag = m;
        }

        /// <summary>
        /// Adds one top-level row per order, in the key order of the SortedList. Each order gets
        /// two child nodes: "Belege" with one row per document position, and
        /// "Technologiepositionen" with one row per operation that has planned or actual time in
        /// the period. The tree is not cleared here, so new items are appended to tlvFA.
        /// </summary>
        private void FillFertigungsauftragTreeListView(SortedList<int, AuswertungFA> auswertungenStatus)
        {
            foreach (AuswertungFA exp in auswertungenStatus.Values)
            {
                //Hauptzeile:
                TreeListViewItem tlvi = new TreeListViewItem(new String[tlvFA.Columns.Count]);
                tlvi.UseItemStyleForSubItems = false;
                // Row Tags identify the node kind: the order row carries the order ID as ulong,
                // the two group nodes an EFauswnode value as ulong, document rows BelegPosID and
                // operation rows ag.Index.
                tlvi.Tag = (ulong)exp.FaID;
                tlvFA.Items.Add(tlvi);
                foreach (ListViewItem.ListViewSubItem lvis in tlvi.SubItems)
                {
                    lvis.Font = boldFont;
                    lvis.BackColor = FenvitoColors.SelectionColor_A;
                }

                tlvi.SubItems[chTnummer.Index].Text = exp.FAnummer;
                tlvi.SubItems[chTbezeichnung.Index].Text = exp.Artikel;
                tlvi.SubItems[chTmenge.Index].Text = exp.SollUndMehrmenge.ToString(NKSmenge);
                tlvi.SubItems[chTwert.Index].Text = exp.Auftragswert.ToString(NKSpreis);
                tlvi.SubItems[chTplank.Index].Text = exp.Plankosten_Zeitraum.ToString(NKSpreis);
                tlvi.SubItems[chTistk.Index].Text = exp.Istkosten_Zeitraum.ToString(NKSpreis);
                tlvi.SubItems[chTplanz.Index].Text = WertEinheit.Time2String(Math.Round(exp.PlanNettoSekunden_Zeitraum), 14);
                tlvi.SubItems[chTistz.Index].Text = WertEinheit.Time2String(Math.Round(exp.IstNettoSekunden_Zeitraum), 14);
                tlvi.SubItems[chTbeginnp.Index].Text = ToLocalString(exp.BeginnUTC_Zeitraum.ToLocalTime());
                tlvi.SubItems[chTendep.Index].Text = ToLocalString(exp.EndeUTC_Zeitraum.ToLocalTime());
                tlvi.SubItems[chTbeginni.Index].Text = ToLocalString(exp.BeginnIstUTC_Zeitraum.ToLocalTime());
                tlvi.SubItems[chTendei.Index].Text = ToLocalString(exp.EndeIstUTC_Zeitraum.ToLocalTime());

                //Belege
                TreeListViewItem tlviBelege = new TreeListViewItem(new String[tlvFA.Columns.Count]);
                tlviBelege.SubItems[chTbezeichnung.Index].Text = Fenvito.Globalization.Sprachtools.Translate("Belege");
                tlviBelege.UseItemStyleForSubItems = false;
                tlviBelege.Tag = (ulong)EFauswnode.Belege;
                tlvi.Items.Add(tlviBelege);
                foreach (ListViewItem.ListViewSubItem lvis in tlviBelege.SubItems)
                {
                    lvis.BackColor = FenvitoColors.ProtectedBackColor;
                }

                foreach (AuswertungBeleg ab in exp.ListAuswertungBeleg.Values)
                {
                    TreeListViewItem tlviB = new TreeListViewItem(new String[tlvFA.Columns.Count]);
                    tlviB.UseItemStyleForSubItems = false;
                    tlviB.Tag = ab.BelegPosID;
                    tlviBelege.Items.Add(tlviB);

                    // The position number is appended after " / " only when there is one.
                    tlviB.SubItems[chTnummer.Index].Text = ab.BelegName + (string.IsNullOrEmpty(ab.PosNummer) ? "" : " / " + ab.PosNummer);
                    tlviB.SubItems[chTbezeichnung.Index].Text = ab.KundeBezeichnung;
                    tlviB.SubItems[chTmenge.Index].Text = ab.Menge.ToString(NKSmenge) + " " + ab.Einheit;
                    tlviB.SubItems[chTwert.Index].Text = ab.Gesamtpreis.ToString(NKSpreis);
                    // This cell shows the order's actual seconds in the period, so every document
                    // row of an order repeats the parent's value.
                    tlviB.SubItems[chTistz.Index].Text = WertEinheit.Time2String(Math.Round(exp.IstNettoSekunden_Zeitraum), 14);

                    // Wert BLPosKundenlieferdatum von AuswertungBelege
                    if ((ab.Lieferdatum > LeitstandEF.MINDATE) && (ab.Lieferdatum < LeitstandEF.MAXDATE))
                    {
                        // The delivery date is shown only when it lies strictly between
                        // LeitstandEF.MINDATE and LeitstandEF.MAXDATE; otherwise the cell stays
                        // empty.
                        tlviB.SubItems[chTendep.Index].Text = ab.Lieferdatum.ToShortDateString();
                    }
                }

                //Arbeitsgänge:
                decimal MontagePlankosten_Gesamt = 0;
                // These sums only count operations that pass the period filter below. Own-work
                // operations add to the planned cost and time sums, the others to
                // FLPlankosten_Zeitraum. Every shown operation adds to the forecast sums.
                decimal MontagePlankosten_Zeitraum = 0;
                decimal FLPlankosten_Zeitraum = 0;
                decimal MontagePlanSekunden_Gesamt = 0;
                decimal MontagePlanSekunden_Zeitraum = 0;
                decimal MontagePrognosekosten_Zeitraum = 0;
                decimal MontagePrognosesekunden_Zeitraum = 0;

                TreeListViewItem tlviArbeitsgaenge = new TreeListViewItem(new String[tlvFA.Columns.Count]);
                tlviArbeitsgaenge.SubItems[chTbezeichnung.Index].Text = Fenvito.Globalization.Sprachtools.Translate("Technologiepositionen");
                tlviArbeitsgaenge.UseItemStyleForSubItems = false;
                tlviArbeitsgaenge.Tag = (ulong)EFauswnode.Arbeitsgaenge;
                tlvi.Items.Add(tlviArbeitsgaenge);
                foreach (ListViewItem.ListViewSubItem lvis in tlviArbeitsgaenge.SubItems)
                {
                    lvis.BackColor = FenvitoColors.ProtectedBackColor;
                }

                foreach (AuswertungAG ag in exp.Values)
                {
                    // Operations with neither planned nor actual time in the period get no row and
                    // add nothing to the order's sums.
                    if ((ag.PlanNettoSekunden_Zeitraum != 0) || (ag.IstNettoSekunden_Zeitraum != 0))
                    {
                        TreeListViewItem tlviAG = new TreeListViewItem(new String[tlvFA.Columns.Count]);
                        tlviAG.UseItemStyleForSubItems = false;
                        tlviAG.Tag = ag.Index;
                        tlviArbeitsgaenge.Items.Add(tlviAG);

                        // The suffix marks the operation kind: own work with BearbTyp 0 gets "
                        // (Rüst.)", other own work " (Bearb.)", and everything else " (FL)".
                        tlviAG.SubItems[chTnummer.Index].Text = ag.PosNummer + (ag.Eigenleistung ? ((ag.BearbTyp == 0) ? " (Rüst.)" : " (Bearb.)") : " (FL)");

                        tlviAG.SubItems[chTbezeichnung.Index].Text = ag.AGbezeichnung;
                        tlviAG.SubItems[chTmenge.Index].Text = ag.ZuoBezeichnung;
                        tlviAG.SubItems[chTplank.Index].Text = ag.Plankosten_Zeitraum.ToString(NKSpreis);
                        tlviAG.SubItems[chTistk.Index].Text = ag.Istkosten_Zeitraum.ToString(NKSpreis);
                        tlviAG.SubItems[chTplanz.Index].Text = WertEinheit.Time2String(Math.Round(ag.PlanNettoSekunden_Zeitraum), 14);
                        tlviAG.SubItems[chTistz.Index].Text = WertEinheit.Time2String(Math.Round(ag.IstNettoSekunden_Zeitraum), 14);
                        tlviAG.SubItems[chTbeginnp.Index].Text = ToLocalString(ag.BeginnUTC_Zeitraum.ToLocalTime());
                        tlviAG.SubItems[chTendep.Index].Text = ToLocalString(ag.EndeUTC_Zeitraum.ToLocalTime());
                        tlviAG.SubItems[chTbeginni.Index].Text = ToLocalString(ag.BeginnIstUTC_Zeitraum.ToLocalTime());
                        tlviAG.SubItems[chTendei.Index].Text = ToLocalString(ag.EndeIstUTC_Zeitraum.ToLocalTime());


                        if (ag.Eigenleistung)
                        {
                            MontagePlankosten_Gesamt += ag.Plankosten;
                            MontagePlankosten_Zeitraum += ag.Plankosten_Zeitraum;
                            MontagePlanSekunden_Gesamt += ag.PlanNettoSekunden;
                            MontagePlanSekunden_Zeitraum += ag.PlanNettoSekunden_Zeitraum;
                        }
                        else
                        {
                            FLPlankosten_Zeitraum += ag.Plankosten_Zeitraum;
                        }

                        decimal Prognosekosten;
                        decimal Prognosesekunden;


                        // A closed operation forecasts its actual values. An open one forecasts
                        // the larger of actual and planned: 40 actual against 100 planned gives
                        // 100, while 120 actual against 100 planned gives 120.
                        if (ag.Abgeschlossen)
                        {
                            tlviAG.SubItems[chThinweis.Index].Text = Fenvito.Globalization.Sprachtools.Translate("abgeschlossen");
                            Prognosekosten = ag.Istkosten_Zeitraum;
                            Prognosesekunden = ag.IstNettoSekunden_Zeitraum;
                        }
                        else
                        {
                            tlviAG.SubItems[chThinweis.Index].Text = Fenvito.Globalization.Sprachtools.Translate(ag.IstNettoSekunden_Zeitraum > 0 ? "läuft" : "nicht begonnen");
                            Prognosekosten = Math.Max(ag.Istkosten_Zeitraum, ag.Plankosten_Zeitraum);
                            Prognosesekunden = Math.Max(ag.IstNettoSekunden_Zeitraum, ag.PlanNettoSekunden_Zeitraum);
                        }

                        MontagePrognosekosten_Zeitraum += Prognosekosten;
                        MontagePrognosesekunden_Zeitraum += Prognosesekunden;

                        tlviAG.SubItems[chTprognk.Index].Text = Prognosekosten.ToString(NKSpreis);
                        tlviAG.SubItems[chTprognz.Index].Text = WertEinheit.Time2String(Math.Round(Prognosesekunden), 14);

                        // Passing decimal.MaxValue as the order value disables the two checks
                        // against it in CheckKosten. Operation rows are therefore only checked
                        // plan against forecast and plan against actual.
                        CheckKosten(tlviAG, decimal.MaxValue, ag.Plankosten_Zeitraum, ag.Istkosten_Zeitraum, Prognosekosten);
                    }
                }

                decimal MontageAuftragswert;
                // The order value is prorated to the period by the share of period planned costs
                // in total own-work planned costs. If those are zero, it falls back to planned
                // seconds, then to the order's actual seconds, and otherwise uses the full value.
                // For example, a value of 10000 with planned costs of 4000 in total and 1000 in
                // the period gives 2500.
                if (MontagePlankosten_Gesamt > 0)
                {
                    MontageAuftragswert = exp.Auftragswert * MontagePlankosten_Zeitraum / MontagePlankosten_Gesamt;
                }
                else if (MontagePlanSekunden_Gesamt > 0)
                {
                    MontageAuftragswert = exp.Auftragswert * MontagePlanSekunden_Zeitraum / MontagePlanSekunden_Gesamt;
                }
                else if (exp.IstNettoSekunden > 0)
                {
                    MontageAuftragswert = exp.Auftragswert * exp.IstNettoSekunden_Zeitraum / exp.IstNettoSekunden;
                }
                else
                {
                    MontageAuftragswert = exp.Auftragswert;
                }

                tlvi.SubItems[chTwertant.Index].Text = MontageAuftragswert.ToString(NKSpreis);
                // The forecast totals in the order row include the non-own-work operations too,
                // since every shown operation was added to them.
                tlvi.SubItems[chTprognk.Index].Text = MontagePrognosekosten_Zeitraum.ToString(NKSpreis);
                tlvi.SubItems[chTprognz.Index].Text = WertEinheit.Time2String(Math.Round(MontagePrognosesekunden_Zeitraum), 14);

                tlvi.SubItems[chThinweis.Index].Text = exp.FAstatus;
                tlvi.SubItems[chTzn.Index].Text = exp.FAzn;

                // Markiere Überschreitungen mit rot:
                CheckKosten(tlvi, MontageAuftragswert, exp.Plankosten_Zeitraum, exp.Istkosten_Zeitraum,
                    MontagePrognosekosten_Zeitraum);

            }
        }

        /// <summary>
        /// Colors cells red for four cases: value below planned costs, value below forecast,
        /// planned costs below forecast, and planned costs below actual costs. It only sets red and
        /// never resets a color, so several cases can mark the same cell. Example: value 5000, plan
        /// 4000, actual 4500 and forecast 6000 mark the value, forecast, plan and actual cells.
        /// </summary>
        private void CheckKosten(TreeListViewItem tlvi, decimal aw, decimal plankosten, decimal istkosten, decimal prognose)
        {
            if (aw < plankosten)
            {
                tlvi.SubItems[chTwertant.Index].ForeColor = Color.Red;
                tlvi.SubItems[chTplank.Index].ForeColor = Color.Red;
            }

            if (aw < prognose)
            {
                tlvi.SubItems[chTwertant.Index].ForeColor = Color.Red;
                tlvi.SubItems[chTprognk.Index].ForeColor = Color.Red;
            }

            if (plankosten < prognose)
            {
                tlvi.SubItems[chTplank.Index].ForeColor = Color.Red;
                tlvi.SubItems[chTprognk.Index].ForeColor = Color.Red;
            }

            if (plankosten < istkosten)
            {
                tlvi.SubItems[chTplank.Index].ForeColor = Color.Red;
                tlvi.SubItems[chTistk.Index].ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Rebuilds the machine list by walking the machines in ascending ID order together with
        /// monateSortiert. That list must be sorted by LefMaschineID for the forward-only cursor
        /// mon to find the matching records.
        /// </summary>
        private void FillMaschinenLV(List<LEFmaschinenMonat> monateSortiert, SortedList<int, LEFmaschine> lmSortiert, DateTime monat, DateTime utcNow)
        {
            ListViewItem lvi;
            int mon = 0;
            LEFmaschinenMonat lm = null;

            lvMaschinen.Items.Clear();
            foreach (KeyValuePair<int, LEFmaschine> lmsKV in lmSortiert)
            {
                lvi = new ListViewItem(new string[lvMaschinen.Columns.Count]);
                lvi.UseItemStyleForSubItems = false;

                // The cursor stops at the last index rather than past the end, so
                // monateSortiert[mon] stays a valid index for a non-empty list.
                while ((mon < monateSortiert.Count - 1) && (lmsKV.Key > monateSortiert[mon].LefMaschineID))
                {
                    mon++;
                }

                // The Count check covers an empty list: mon stays 0 and a new record is inserted
                // at position 0.
                if ((mon < monateSortiert.Count) && (lmsKV.Key == monateSortiert[mon].LefMaschineID))
                {
                    lm = monateSortiert[mon];
                }
                else
                {
                    // A machine without a record gets a new one for monat, inserted into the
                    // caller's list at mon. mon then points at the new record, which is why the
                    // next step can read monateSortiert[mon] in both branches.
                    lm = LEFmaschinenMonat.NeuerMaschinenMonat(monat, lmsKV.Key, false);
                    monateSortiert.Insert(mon, lm);
                }

                // The record is computed for utcNow before Maschine2lvi reads its times and costs.
                monateSortiert[mon].BerechneFallsNotwendig(utcNow);

                Maschine2lvi(lmsKV.Value, lm, lvi);

                lvMaschinen.Items.Add(lvi);
            }
            lvMaschinen.Items.ShowAddedListViewItems();
            lvMaschinen.SortBy();
        }

        /// <summary>
        /// Returns at once when the from field is empty. Otherwise it clamps from to
        /// LeitstandEF.MINDATE and MAXDATE, then moves the to date so it is neither earlier than
        /// from nor more than five years after it.
        /// </summary>
        private void dt_Von_Leave(object sender, EventArgs e)
        {
            if (dt_Von.FenvitoValue == null)
            {
                return;
            }

            if (dt_Von.FenvitoValue.Date < LeitstandEF.MINDATE)
            {
                dt_Von.FenvitoValue = LeitstandEF.MINDATE;
            }
            else if (dt_Von.FenvitoValue.Date > LeitstandEF.MAXDATE)
            {
                dt_Von.FenvitoValue = LeitstandEF.MAXDATE;
            }

            if (dt_Bis.FenvitoValue != null)
            {
                if (dt_Bis.FenvitoValue.Date < dt_Von.FenvitoValue.Date)
                {
                    dt_Bis.FenvitoValue = new FenvitoDate(dt_Von.FenvitoValue.Date);
                }
            }

            if (dt_Bis.FenvitoValue != null)
            {
                if (dt_Bis.FenvitoValue.Date > dt_Von.FenvitoValue.Date.AddYears(5))
                {
                    dt_Bis.FenvitoValue = new FenvitoDate(dt_Von.FenvitoValue.Date.AddYears(5));
                }
            }

            // Snaps from to the first of its month: on day 17, AddDays(-16) gives day 1. To is
            // snapped to its last day: from day 15 of a 31-day month, adding a month lands on day
            // 15, and subtracting 15 days gives day 31. When the next month is shorter, AddMonths
            // clamps, so day 31 becomes day 28, and subtracting 28 still gives the last day. The
            // five-year limit is checked before this snapping, so the final range can exceed it by
            // the days added at either end.
            dt_Von.Value = dt_Von.Value.Date.AddDays(1 - dt_Von.Value.Date.Day);

            //dt_Bis auf den Monatsletzten stellen
            dt_Bis.Value = dt_Bis.Value.Date.AddMonths(1).AddDays(-(dt_Bis.Value.Date.AddMonths(1).Day));
        }

        /// <summary>
        /// Mirrors dt_Von_Leave for the to field. After clamping, it is the from date that moves:
        /// to the to date when it lies after it, or to five years before it when the range is
        /// longer.
        /// </summary>
        private void dt_Bis_Leave(object sender, EventArgs e)
        {
            if (dt_Bis.FenvitoValue == null)
            {
                return;
            }

            if (dt_Bis.FenvitoValue.Date < LeitstandEF.MINDATE)
            {
                dt_Bis.FenvitoValue = LeitstandEF.MINDATE;
            }
            else if (dt_Bis.FenvitoValue.Date > LeitstandEF.MAXDATE)
            {
                dt_Bis.FenvitoValue = LeitstandEF.MAXDATE;
            }

            if (dt_Von.FenvitoValue != null)
            {
                if (dt_Bis.FenvitoValue.Date < dt_Von.FenvitoValue.Date)
                {
                    dt_Von.FenvitoValue = new FenvitoDate(dt_Bis.FenvitoValue.Date);
                }
            }

            if (dt_Von.FenvitoValue != null)
            {
                if (dt_Bis.FenvitoValue.Date > dt_Von.FenvitoValue.Date.AddYears(5))
                {
                    dt_Von.FenvitoValue = new FenvitoDate(dt_Bis.FenvitoValue.Date.AddYears(-5));
                }
            }

            //Von auf den Monatsersten, Bis auf den Monatsletzten setzen
            dt_Von.Value = dt_Von.Value.Date.AddDays(1 - dt_Von.Value.Date.Day);
            // Same month-end snapping as in dt_Von_Leave: add a month, then subtract that date's
            // day number to land on the last day of the original month.
            dt_Bis.Value = dt_Bis.Value.Date.AddMonths(1).AddDays(-(dt_Bis.Value.Date.AddMonths(1).Day));
        }
    }
}
