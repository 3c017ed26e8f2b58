/*
 * Fills the display side of the control-station options dialog and runs the edit handlers behind
 * it. It covers time models (single days and validity ranges), machine and worker rows, a machine
 * month's evaluation, and the storage, subcontractor and carrier lists. Each row carries its data
 * object in Tag, and handlers find rows again by comparing that Tag by reference. The fields
 * lefZeitmodellTag, lefZeitmodellGueltigkeit, ablage and fremdleister hold the current selections.
 * LadelvZeitmodelle clears the two time-model fields, and LadeZeitmodellSchemata must fill the
 * combo before SetAnzeigeZeitmodellGültigkeit searches it.
 */
using System;
using System.Collections.Generic;
using WindowsControlLibrary;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public partial class LeitstandEFOptionenDialog : WindowsControlLibrary.FenvitoDialog
    {
        /// <summary>
        /// Shows the single-day editor for lefZeitmodellTag by unlocking its controls, swapping the
        /// single-day group in for the schema group and rebuilding the availability list from the
        /// day's entries. The list always starts with the NeuItem row, so a row to add from exists
        /// even when no day is selected. With a null day the date box is emptied and nothing else
        /// is loaded.
        /// </summary>
        private void SetAnzeigeZeitmodellTag()
        {
            dtEinzeltag.Protected = false;
            lvEinzeltag.Protected = false;
            buEinzeltagLöschen.Protected = false;
            buEinzeltagZeitraumLöschen.Protected = false;
            gbEinzeltag.Visible = true;
            gbZeitschema.Visible = false;
            lvEinzeltag.Items.Clear();
            lvEinzeltag.Items.Add(lvEinzeltag.NeuItem);
            if (lefZeitmodellTag == null)
            {
                dtEinzeltag.FenvitoValue = null;
                return;
            }
            // Only a year strictly between 1900 and 2999 is written to the date control. A default
            // DateTime (year 1) is skipped, and the control keeps its previous value.
            if (lefZeitmodellTag.Datum.Year > 1900 && lefZeitmodellTag.Datum.Year < 2999)
            {
                dtEinzeltag.Value = lefZeitmodellTag.Datum;
            }
            // Each availability becomes one row. The text shows the time as HH:mm, while the
            // sub-item Tags keep the full DateTime values and the row Tag keeps the object itself,
            // so later code can use the original values instead of parsing text.
            foreach (ArbeitskraftVerfügbarkeit avf in lefZeitmodellTag)
            {
                // The string array sized to the column count creates one sub-item per column up
                // front, which the index-based assignments below rely on.
                System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[lvEinzeltag.Columns.Count]);
                lvi.SubItems[chEinzeltagVon.Index].Text = avf.von.ToString("HH:mm");
                lvi.SubItems[chEinzeltagVon.Index].Tag = avf.von;
                lvi.SubItems[chEinzeltagBis.Index].Text = avf.bis.ToString("HH:mm");
                lvi.SubItems[chEinzeltagBis.Index].Tag = avf.bis;
                lvi.SubItems[chEinzeltagAnzahl.Index].Text = avf.Anzahl.ToString();
                lvi.Tag = avf;
                lvEinzeltag.Items.Add(lvi);
            }
        }
        /// <summary>
        /// Writes the chosen schema into the current validity range. The enabled flag lets code
        /// change the selection without writing back. A null selection, such as after SelectedIndex
        /// -1, leaves the range's schema untouched.
        /// </summary>
        private void cobZeitschemaAuswahl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!cobZeitschemaAuswahl_SelectedIndexChanged_Enabled || lefZeitmodellGueltigkeit == null)
                return;
            if (cobZeitschemaAuswahl.SelectedItem != null)
            {
                lefZeitmodellGueltigkeit.LEFzeitmodell = (Datenklassen.LEFzeitmodell)cobZeitschemaAuswahl.SelectedItem;
            }
        }

        /// <summary>
        /// Applies a new start date when the box is left. dtZeitschemaVonValue holds the last value
        /// applied, so leaving the box without a change does nothing.
        /// </summary>
        private void dtZeitschemaVon_Leave(object sender, EventArgs e)
        {
            if (lefZeitmodellGueltigkeit == null || dtZeitschemaVon.FenvitoValue == null || dtZeitschemaVonValue == dtZeitschemaVon.Value)
                return;
            lefZeitmodellGueltigkeit.Von = dtZeitschemaVon.Value;
            // Both boxes are read back from the object after the assignment, so they show whatever
            // Von and Bis hold afterwards, including any change the assignment made to Bis.
            dtZeitschemaVon.Value = lefZeitmodellGueltigkeit.Von;
            dtZeitschemaBis.Value = lefZeitmodellGueltigkeit.Bis;
            dtZeitschemaVonValue = dtZeitschemaVon.Value;
        }

        /// <summary>
        /// Mirror of the start-date handler for the end date, with dtZeitschemaBisValue as the last
        /// applied value and Von read back into its box.
        /// </summary>
        private void dtZeitschemaBis_Leave(object sender, EventArgs e)
        {
            if (lefZeitmodellGueltigkeit == null || dtZeitschemaBis.FenvitoValue == null || dtZeitschemaBisValue == dtZeitschemaBis.Value)
                return;
            lefZeitmodellGueltigkeit.Bis = dtZeitschemaBis.Value;
            dtZeitschemaBis.Value = lefZeitmodellGueltigkeit.Bis;
            dtZeitschemaVon.Value = lefZeitmodellGueltigkeit.Von;
            dtZeitschemaBisValue = dtZeitschemaBis.Value;
        }

        /// <summary>
        /// Shows the schema editor for lefZeitmodellGueltigkeit and unlocks its controls. When the
        /// range is null, only the controls are unlocked and the groups swapped, and the boxes and
        /// combo keep their previous content.
        /// </summary>
        private void SetAnzeigeZeitmodellGültigkeit()
        {
            if (lefZeitmodellGueltigkeit != null)
            {
                dtZeitschemaVon.Value = lefZeitmodellGueltigkeit.von;
                dtZeitschemaBis.Value = lefZeitmodellGueltigkeit.bis;
                // Zeitschema in cobZeitschemaAuswahl.Items suchen, ggf auswählen
                bool found = false;
                // The combo items come from LadeZeitmodellSchemata and are matched by Bezeichnung,
                // not by reference. If the selection handler's flag is enabled at this point,
                // selecting the match also writes that item back into the range.
                foreach (Datenklassen.LEFzeitmodell lefzm in cobZeitschemaAuswahl.Items)
                {
                    if (lefzm.Bezeichnung == lefZeitmodellGueltigkeit.Bezeichnung)
                    {
                        cobZeitschemaAuswahl.SelectedItem = lefzm;
                        found = true;
                        break;
                    }
                }
                // With no matching name, the combo is cleared and IsModified is reset to false, so
                // showing a range whose schema is not in the combo leaves it marked unmodified.
                if (!found)
                {
                    cobZeitschemaAuswahl.SelectedIndex = -1;
                    lefZeitmodellGueltigkeit.IsModified = false;
                }
            }
            cobZeitschemaAuswahl.Protected = false;
            buZeitschemaAuswahl.Protected = false;
            dtZeitschemaVon.Protected = false;
            dtZeitschemaBis.Protected = false;
            buZeitschemaLöschen.Protected = false;
            gbEinzeltag.Visible = false;
            gbZeitschema.Visible = true;
        }

        /// <summary>
        /// Public helpers that let a caller choose which tab is shown; each one only sets the tab
        /// control's selected tab.
        /// </summary>
        public void SetTabAllgemein()
        {
            this.tabControl.SelectedTab = tabAllgemein;
        }
        public void SetTabMaschinen()
        {
            this.tabControl.SelectedTab = tabMaschinen;
        }
        public void SetTabArbeitskräfte()
        {
            this.tabControl.SelectedTab = tabArbeitskräfte;
        }
        public void SetTabAblagen()
        {
            this.tabControl.SelectedTab = tabAblagen;
        }
        public void SetTabFremdleister()
        {
            this.tabControl.SelectedTab = tabFremdleister;
        }
        public void SetTabSpeditionen()
        {
            this.tabControl.SelectedTab = tabSpeditionen;
        }


        /// <summary>
        /// Selects and scrolls to the first machine row whose Tag has the given ID. An ID of zero
        /// or less does nothing, and the selection of other rows is left as it is. Every row's Tag
        /// is cast to LEFmaschine, which SetLEFmaschine2Lvi puts there.
        /// </summary>
        public void SelectMaschineID(int lefmid)
        {
            if (lefmid > 0)
            {
                foreach (System.Windows.Forms.ListViewItem lvi in lvMaschinen.Items)
                {
                    if ((lvi.Tag as Datenklassen.LEFmaschine).ID == lefmid)
                    {
                        lvi.Selected = true;
                        lvi.EnsureVisible();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Selects the first month row matching by month and year only, so any day within a month
        /// finds that month's row. Rows without an LEFmaschinenMonat Tag are skipped. On a match
        /// cbAlleMaschinen is unchecked; with no match nothing changes.
        /// </summary>
        public void SelectMonat(DateTime monat)
        {
            foreach (System.Windows.Forms.ListViewItem lvi in lvMaschMonate.Items)
            {
                if (lvi.Tag != null && lvi.Tag is Datenklassen.LEFmaschinenMonat)
                {
                    DateTime monattag = (lvi.Tag as Datenklassen.LEFmaschinenMonat).Monat;
                    if (monattag.Month == monat.Month && (lvi.Tag as Datenklassen.LEFmaschinenMonat).Monat.Year == monat.Year)
                    {
                        lvi.Selected = true;
                        lvi.EnsureVisible();
                        cbAlleMaschinen.Checked = false;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes a machine into an existing row, which needs one sub-item per column. The status
        /// text and every visibility part go through the translation helper.
        /// </summary>
        private void SetLEFmaschine2Lvi(Datenklassen.LEFmaschine lefm, System.Windows.Forms.ListViewItem lvi)
        {
            lvi.Tag = lefm;
            lvi.SubItems[chMaschNr.Index].Text = lefm.MaschNr;
            lvi.SubItems[chMaschBez.Index].Text = lefm.MaschBez;
            lvi.SubItems[chStatus.Index].Text = lefm.Archiv ? Fenvito.Globalization.Sprachtools.Translate("stillgelegt") : Fenvito.Globalization.Sprachtools.Translate("aktiv");

            // The visibility column combines the admin and the read-only setting as "admin /
            // read-only". IMMER and NIE give fixed answers, and any other value is resolved by
            // Archiv. Example: admin IMMER and read-only automatic on an active machine give "ja /
            // auto (ja)". An archived machine with both automatic gives "auto (nein) / auto
            // (nein)".
            string sichtbarkeit = "";
            if (lefm.SichtbarkeitAdmin == LEFsichtbarkeit.IMMER)
            {
                sichtbarkeit += Fenvito.Globalization.Sprachtools.Translate("ja") + " / ";
            }
            else if (lefm.SichtbarkeitAdmin == LEFsichtbarkeit.NIE)
            {
                sichtbarkeit += Fenvito.Globalization.Sprachtools.Translate("nein") + " / ";
            }
            else if (lefm.Archiv)
            {
                sichtbarkeit += Fenvito.Globalization.Sprachtools.Translate("auto (nein)") + " / ";
            }
            else
            {
                sichtbarkeit += Fenvito.Globalization.Sprachtools.Translate("auto (ja)") + " / ";
            }
            
            if (lefm.SichtbarkeitReadonly == LEFsichtbarkeit.IMMER)
            {
                sichtbarkeit += Fenvito.Globalization.Sprachtools.Translate("ja");
            }
            else if (lefm.SichtbarkeitReadonly == LEFsichtbarkeit.NIE)
            {
                sichtbarkeit += Fenvito.Globalization.Sprachtools.Translate("nein");
            }
            else if (lefm.Archiv)
            {
                sichtbarkeit += Fenvito.Globalization.Sprachtools.Translate("auto (nein)");
            }
            else
            {
                sichtbarkeit += Fenvito.Globalization.Sprachtools.Translate("auto (ja)");
            }

            lvi.SubItems[chSichtbarkeit.Index].Text = sichtbarkeit;
            lvi.SubItems[chBeschreibung.Index].Text = lefm.Beschreibung;
            // Archived machines are shown in gray. Otherwise the colour is reset to the default, so
            // a list item reused for a machine that has become active again loses its gray text.
            if (lefm.Archiv)
            {
                lvi.ForeColor = System.Drawing.Color.Gray;
            }
            else
            {
                lvi.ForeColor = System.Drawing.Color.Empty;
            }
            
        }

        /// <summary>
        /// Same row mapping for a worker, but with a single visibility value shown as "immer",
        /// "nie" or an automatic answer taken from Archiv. Archived workers get gray text, and
        /// others get the default colour back, as for machines.
        /// </summary>
        private void SetLEFarbeitskraft2Lvi(Datenklassen.LEFarbeitskraft lefa, System.Windows.Forms.ListViewItem lvi)
        {
            lvi.Tag = lefa;
            lvi.SubItems[chAKNr.Index].Text = lefa.ArbeitskraftNr;
            lvi.SubItems[chAKName.Index].Text = lefa.ArbeitskraftBez;
            lvi.SubItems[chAKStatus.Index].Text = lefa.Archiv ? Fenvito.Globalization.Sprachtools.Translate("ausgeschieden") : Fenvito.Globalization.Sprachtools.Translate("aktiv");

            string sichtbarkeit = "";
            if (lefa.Sichtbarkeit == LEFsichtbarkeit.IMMER)
            {
                sichtbarkeit += Fenvito.Globalization.Sprachtools.Translate("immer");
            }
            else if (lefa.Sichtbarkeit == LEFsichtbarkeit.NIE)
            {
                sichtbarkeit += Fenvito.Globalization.Sprachtools.Translate("nie");
            }
            else if (lefa.Archiv)
            {
                sichtbarkeit += Fenvito.Globalization.Sprachtools.Translate("auto (nein)");
            }
            else
            {
                sichtbarkeit += Fenvito.Globalization.Sprachtools.Translate("auto (ja)");
            }

            lvi.SubItems[chAKSichtbar.Index].Text = sichtbarkeit;
            if (lefa.Archiv)
            {
                lvi.ForeColor = System.Drawing.Color.Gray;
            }
            else
            {
                lvi.ForeColor = System.Drawing.Color.Empty;
            }
        }

        /// <summary>
        /// Rebuilds the combined list of single days and validity ranges for the period from
        /// dtZeitmodellVon to dtZeitmodellBis. Both current selections are cleared first because
        /// the rows they came from are replaced.
        /// </summary>
        private void LadelvZeitmodelle()
        {
            lefZeitmodellTag = null;
            lefZeitmodellGueltigkeit = null;
            lvZeitmodelle.Items.Clear();
            lvZeitmodelle.Items.Add(lvZeitmodelle.NeuItem);
            System.Collections.Generic.IList<Datenklassen.LEFzeitmodellTag> lstd = Datenklassen.LEFzeitmodellTag.LadeEinzeltage(dtZeitmodellVon.Value, dtZeitmodellBis.Value);
            System.Collections.Generic.IList<Datenklassen.LEFzeitmodellGueltigkeit> lstg = Datenklassen.LEFzeitmodellGueltigkeit.LadeGültigkeiten(dtZeitmodellVon.Value, dtZeitmodellBis.Value);
            // A single day shows the same date as start and end and has no schema name. The row's
            // Tag type, day or validity range, is what tells the two kinds apart.
            foreach (Datenklassen.LEFzeitmodellTag lefzmt in lstd)
            {
                System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[lvZeitmodelle.Columns.Count]);
                lvi.SubItems[chSchemaVon.Index].Text = lefzmt.Datum.ToShortDateString();
                lvi.SubItems[chSchemaBis.Index].Text = lefzmt.Datum.ToShortDateString();
                lvi.SubItems[chSchemaZeitmodell.Index].Text = ""; // kein Schema
                lvi.SubItems[chSchemaArt.Index].Text = Fenvito.Globalization.Sprachtools.Translate("Einzeltag");
                lvi.Tag = lefzmt;
                lvZeitmodelle.Items.AddOptimiert(lvi);
            }
            foreach (Datenklassen.LEFzeitmodellGueltigkeit lefzmg in lstg)
            {
                System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[lvZeitmodelle.Columns.Count]);
                lvi.SubItems[chSchemaVon.Index].Text = lefzmg.von.ToShortDateString();
                lvi.SubItems[chSchemaBis.Index].Text = lefzmg.bis.ToShortDateString();
                lvi.SubItems[chSchemaZeitmodell.Index].Text = lefzmg.Bezeichnung;
                lvi.SubItems[chSchemaArt.Index].Text = Fenvito.Globalization.Sprachtools.Translate("Zeitschema");
                lvi.Tag = lefzmg;
                lvZeitmodelle.Items.AddOptimiert(lvi);
            }
            // Rows from both loops go in through AddOptimiert and are shown in one call
            // afterwards. The list is then sorted, so days and ranges end up interleaved by the
            // sort rather than in load order.
            lvZeitmodelle.Items.ShowAddedListViewItems();
            lvZeitmodelle.SortBy();
        }
        /// <summary>
        /// Fills the schema combo with the loaded models. SetAnzeigeZeitmodellGültigkeit searches
        /// these items by name, so this has to run before it.
        /// </summary>
        private void LadeZeitmodellSchemata()
        {
            cobZeitschemaAuswahl.Items.Clear();
            foreach (Datenklassen.LEFzeitmodell lefzm in Datenklassen.LEFzeitmodell.LadeModellNamen())
            {
                cobZeitschemaAuswahl.Items.Add(lefzm);
            }
        }
        /// <summary>
        /// Fills the monthly evaluation for one machine month, or resets it when the month is null.
        /// brutto is a zero value whose unit (ID 13) is the target of every conversion below, so
        /// all hour fields share one unit.
        /// </summary>
        private void ResetAuswertung(Datenklassen.LEFmaschinenMonat monat)
        {
            WindowsControlLibrary.WertEinheit brutto = new WindowsControlLibrary.WertEinheit(0,WindowsControlLibrary.Einheiten.GetEinheitByID(13));
            // For a null month, the target fields are locked and all hours and rates are set to
            // zero. The hours are set before SetSollstundenAuswertung, which then sees a zero
            // target and shows 0 for both utilisation values.
            if (monat == null)
            {
                tbMonat.Text = "";
                ucSollStunden.Protected = true;
                tbSollKosten.Protected = true;
                tbSollKosten.Value = 0;
                
                ucOffeneStunden.WertEinheit = brutto;
                ucPlanStundenBrutto.WertEinheit = brutto;
                ucPlanStundenNetto.WertEinheit = brutto;
                ucPlanStundenBruttoAngebot.WertEinheit = brutto;
                ucPlanStundenNettoAngebot.WertEinheit = brutto;
                ucIstStundenBrutto.WertEinheit = brutto;
                ucIstStundenNetto.WertEinheit = brutto;

                tbOffeneStunden.Text = WindowsControlLibrary.WertEinheit.Time2String(ucOffeneStunden.WertEinheit, false, 14);
                tbPlanStundenBruttoAngebot.Text = WindowsControlLibrary.WertEinheit.Time2String(ucPlanStundenBruttoAngebot.WertEinheit, false, 14);
                tbPlanStundenNettoAngebot.Text = WindowsControlLibrary.WertEinheit.Time2String(ucPlanStundenNettoAngebot.WertEinheit, false, 14);
                tbPlanStundenBrutto.Text = WindowsControlLibrary.WertEinheit.Time2String(ucPlanStundenBrutto.WertEinheit, false, 14);
                tbPlanStundenNetto.Text = WindowsControlLibrary.WertEinheit.Time2String(ucPlanStundenNetto.WertEinheit, false, 14);
                tbIstStundenBrutto.Text = WindowsControlLibrary.WertEinheit.Time2String(ucIstStundenBrutto.WertEinheit, false, 14);
                tbIstStundenNetto.Text = WindowsControlLibrary.WertEinheit.Time2String(ucIstStundenNetto.WertEinheit, false, 14);

                tbSollKostensatz.Value = 0;
                tbPlanKostensatzBrutto.Value = 0;
                tbPlanKostensatzNetto.Value = 0;
                tbIstKostensatzBrutto.Value = 0;
                tbIstKostensatzNetto.Value = 0;
                SetSollstundenAuswertung(brutto);
                return;
            }
            // Totals are calculated if needed before any of them is read below.
            monat.BerechneFallsNotwendig();
            tbMonat.Text = Monat2String(monat.Monat);
            // Target hours and target costs are editable only while cbAlleMaschinen is unchecked.
            ucSollStunden.Protected = cbAlleMaschinen.Checked;
            tbSollKosten.Protected = cbAlleMaschinen.Checked;
            tbSollKosten.Value = monat.SollKostenGesamt;
            ucPlanStundenBruttoAngebot.WertEinheit = monat.PlanZeitBruttoAngebot.ConvertTo(brutto.AktEinheit, false);
            ucPlanStundenNettoAngebot.WertEinheit = monat.PlanZeitNettoAngebot.ConvertTo(brutto.AktEinheit, false);
            ucPlanStundenBrutto.WertEinheit = monat.PlanZeitBrutto.ConvertTo(brutto.AktEinheit, false);
            ucPlanStundenNetto.WertEinheit = monat.PlanZeitNetto.ConvertTo(brutto.AktEinheit, false);
            ucIstStundenBrutto.WertEinheit = monat.IstZeitBrutto.ConvertTo(brutto.AktEinheit, false);
            ucIstStundenNetto.WertEinheit = monat.IstZeitNetto.ConvertTo(brutto.AktEinheit, false);


            tbPlanStundenBruttoAngebot.Text = WindowsControlLibrary.WertEinheit.Time2String(ucPlanStundenBruttoAngebot.WertEinheit, false, 14);
            tbPlanStundenNettoAngebot.Text = WindowsControlLibrary.WertEinheit.Time2String(ucPlanStundenNettoAngebot.WertEinheit, false, 14);
            tbPlanStundenBrutto.Text = WindowsControlLibrary.WertEinheit.Time2String(ucPlanStundenBrutto.WertEinheit, false, 14);
            tbPlanStundenNetto.Text = WindowsControlLibrary.WertEinheit.Time2String(ucPlanStundenNetto.WertEinheit, false, 14);
            tbIstStundenBrutto.Text = WindowsControlLibrary.WertEinheit.Time2String(ucIstStundenBrutto.WertEinheit, false, 14);
            tbIstStundenNetto.Text = WindowsControlLibrary.WertEinheit.Time2String(ucIstStundenNetto.WertEinheit, false, 14);

            tbSollKostensatz.Value = monat.SollKostenProStunde;
            tbPlanKostensatzBrutto.Value = monat.PlanKostenBruttoProStunde;
            tbPlanKostensatzNetto.Value = monat.PlanKostenNettoProStunde;
            tbIstKostensatzBrutto.Value = monat.IstKostenBruttoProStunde;
            tbIstKostensatzNetto.Value = monat.IstKostenNettoProStunde;
            // This has to run after the net plan and actual hours are set, because it divides
            // those by the target.
            SetSollstundenAuswertung(monat.SollZeit.ConvertTo(brutto.AktEinheit,false));

            
            // Open hours are target minus net planned hours and need ucSollStunden, which
            // SetSollstundenAuswertung has just set. Example: 160 target hours and 120 planned net
            // hours give 40 open hours.
            ucOffeneStunden.WertEinheit = new WindowsControlLibrary.WertEinheit(ucSollStunden.WertEinheit - ucPlanStundenNetto.WertEinheit);
            tbOffeneStunden.Text = WindowsControlLibrary.WertEinheit.Time2String(ucOffeneStunden.WertEinheit, false, 14);
        }

        /// <summary>
        /// Sets the target hours and derives utilisation as net hours divided by target, times 100.
        /// Example: 120 planned net and 150 actual net against a target of 160 give 75 and 93.75. A
        /// target of zero or less gives 0 for both instead of dividing.
        /// </summary>
        private void SetSollstundenAuswertung(WindowsControlLibrary.WertEinheit sollstunden)
        {
            ucSollStunden.WertEinheit = sollstunden;
            tbSollStunden.Text = WindowsControlLibrary.WertEinheit.Time2String(ucSollStunden.WertEinheit, false, 14);
            if (sollstunden.Wert > 0)
            {
                tbAuslastungPlan.Value = 100 * WindowsControlLibrary.WertEinheit.Dividieren(ucPlanStundenNetto.WertEinheit, sollstunden, false,false);
                tbAuslastungIst.Value = 100 * WindowsControlLibrary.WertEinheit.Dividieren(ucIstStundenNetto.WertEinheit, sollstunden, false,false);
            }
            else
            {   
                tbAuslastungPlan.Value = 0;
                tbAuslastungIst.Value = 0;
            }
        }

        /// <summary>
        /// Loads all entries once and sorts each into its list by type: LAGER into lvAblagen,
        /// FREMDLEISTER into lvFl and SPEDITION into lvSped. An entry of any other type is not
        /// shown.
        /// </summary>
        private void LadeAblagen()
        {
            Datenklassen.LEFablageCollection ablagen = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablageCollection();
            ablagen.LadeEinträge();
            lvAblagen.Items.Clear();
            foreach (Datenklassen.LEFablage lefa in ablagen)
            {
                if (lefa.LEFablageTyp == LEFablageTyp.LAGER)
                {
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[lvAblagen.Columns.Count]);
                    LefAblage2lvi(lefa, lvi);
                    lvAblagen.Items.Add(lvi);
                }
                else if (lefa.LEFablageTyp == LEFablageTyp.FREMDLEISTER)
                {
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[lvFl.Columns.Count]);
                    LefFl2lvi(lefa, lvi);
                    lvFl.Items.Add(lvi);
                }
                else if (lefa.LEFablageTyp == LEFablageTyp.SPEDITION)
                {
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[lvSped.Columns.Count]);
                    LefSped2lvi(lefa, lvi);
                    lvSped.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// The three mapping methods share this layout: name, comment, two visibility columns and
        /// the object as Tag. Only IMMER shows "ja"; NIE and the automatic value both show "nein".
        /// </summary>
        private void LefAblage2lvi(Datenklassen.LEFablage lefa, System.Windows.Forms.ListViewItem lvi)
        {
            lvi.SubItems[chAblageBez.Index].Text = lefa.Bezeichnung;
            lvi.SubItems[chAblageKommentar.Index].Text = lefa.Kommentar;
            lvi.SubItems[chAblageSichtbarA.Index].Text = lefa.SichtbarkeitAdmin == LEFsichtbarkeit.IMMER ? Fenvito.Globalization.Sprachtools.Translate("ja") : Fenvito.Globalization.Sprachtools.Translate("nein");
            lvi.SubItems[chAblageSichtbarR.Index].Text = lefa.SichtbarkeitReadonly == LEFsichtbarkeit.IMMER ? Fenvito.Globalization.Sprachtools.Translate("ja") : Fenvito.Globalization.Sprachtools.Translate("nein");
            lvi.Tag = lefa;
        }
        /// <summary>
        /// Same mapping for a subcontractor row, using the lvFl columns.
        /// </summary>
        private void LefFl2lvi(Datenklassen.LEFablage lefa, System.Windows.Forms.ListViewItem lvi)
        {
            lvi.SubItems[chFlBez.Index].Text = lefa.Bezeichnung;
            lvi.SubItems[chFlKommentar.Index].Text = lefa.Kommentar;
            lvi.SubItems[chFlSichtbarA.Index].Text = lefa.SichtbarkeitAdmin == LEFsichtbarkeit.IMMER ? Fenvito.Globalization.Sprachtools.Translate("ja") : Fenvito.Globalization.Sprachtools.Translate("nein");
            lvi.SubItems[chFlSichtbarR.Index].Text = lefa.SichtbarkeitReadonly == LEFsichtbarkeit.IMMER ? Fenvito.Globalization.Sprachtools.Translate("ja") : Fenvito.Globalization.Sprachtools.Translate("nein");
            lvi.Tag = lefa;
        }
        /// <summary>
        /// Same mapping for a carrier row, using the lvSped columns.
        /// </summary>
        private void LefSped2lvi(Datenklassen.LEFablage lefa, System.Windows.Forms.ListViewItem lvi)
        {
            lvi.SubItems[chSpedBez.Index].Text = lefa.Bezeichnung;
            lvi.SubItems[chSpedKommentar.Index].Text = lefa.Kommentar;
            lvi.SubItems[chSpedSichtbarA.Index].Text = lefa.SichtbarkeitAdmin == LEFsichtbarkeit.IMMER ? Fenvito.Globalization.Sprachtools.Translate("ja") : Fenvito.Globalization.Sprachtools.Translate("nein");
            lvi.SubItems[chSpedSichtbarR.Index].Text = lefa.SichtbarkeitReadonly == LEFsichtbarkeit.IMMER ? Fenvito.Globalization.Sprachtools.Translate("ja") : Fenvito.Globalization.Sprachtools.Translate("nein");
            lvi.Tag = lefa;
        }

        /// <summary>
        /// Adds a new storage entry to the list only; no save call appears here. Its default name
        /// is the translated prefix plus the row count plus one, so with three rows it is numbered
        /// 4. Selecting the row and focusing tbAblageBez lets the name be typed at once.
        /// </summary>
        private void buAblageNeu_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[lvAblagen.Columns.Count]);
            Datenklassen.LEFablage lefa = new Datenklassen.LEFablage(LEFablageTyp.LAGER, Fenvito.Globalization.Sprachtools.Translate("Ablage ") + (lvAblagen.Items.Count + 1).ToString(), "");
            LefAblage2lvi(lefa, lvi);
            lvAblagen.Items.Add(lvi);
            lvi.Selected = true;
            lvi.EnsureVisible();
            tbAblageBez.Focus();
        }

        /// <summary>
        /// Same as for storage, with type FREMDLEISTER, numbered from the row count of lvFl and
        /// with focus on tbFlBez.
        /// </summary>
        private void buFlNeu_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[lvFl.Columns.Count]);
            Datenklassen.LEFablage lefa = new Datenklassen.LEFablage(LEFablageTyp.FREMDLEISTER, Fenvito.Globalization.Sprachtools.Translate("Fremdleister ") + (lvFl.Items.Count + 1).ToString(), "");
            LefFl2lvi(lefa, lvi);
            lvFl.Items.Add(lvi);
            lvi.Selected = true;
            lvi.EnsureVisible();
            tbFlBez.Focus();
        }

        /// <summary>
        /// Same as for storage, with type SPEDITION, numbered from the row count of lvSped and with
        /// focus on tbSpedBez.
        /// </summary>
        private void buSpedNeu_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[lvSped.Columns.Count]);
            Datenklassen.LEFablage lefa = new Datenklassen.LEFablage(LEFablageTyp.SPEDITION, Fenvito.Globalization.Sprachtools.Translate("Spedition ") + (lvSped.Items.Count + 1).ToString(), "");
            LefSped2lvi(lefa, lvi);
            lvSped.Items.Add(lvi);
            lvi.Selected = true;
            lvi.EnsureVisible();
            tbSpedBez.Focus();
        }

        /// <summary>
        /// Deletes the storage entry held in ablage. Its row is found by reference through the Tag,
        /// and if no row matches, nothing happens.
        /// </summary>
        private void buAblageLöschen_Click(object sender, EventArgs e)
        {
            if (ablage != null)
            {
                for (int i = 0; i < lvAblagen.Items.Count; i++)
                {
                    if (lvAblagen.Items[i].Tag == ablage)
                    {
                        // The number of work-step objects using the entry picks the question. Zero
                        // gives a plain confirmation; otherwise the question names the count that
                        // would be lost.
                        int zuordnungen = Datenklassen.LefZuordnung.LEFzuordnung.LEFablageBenutzt(ablage.ID);
                        string frage;
                        if (zuordnungen == 0)
                            frage = Fenvito.Globalization.Sprachtools.Translate("Soll die Ablage '{0}' gelöscht werden?", ablage.Bezeichnung);
                        else
                            frage = Fenvito.Globalization.Sprachtools.Translate("Die Ablage '{0}' ist {1} Arbeitsgangobjekt(en) zugeordnet,\r\ndie beim Löschen der Ablage verlorengehen.\r\n.Wirklich löschen?", ablage.Bezeichnung, zuordnungen.ToString());
                        // Any answer but Yes leaves both the list and the data unchanged.
                        if (System.Windows.Forms.MessageBox.Show(frage, Fenvito.Globalization.Sprachtools.Translate("Ablage löschen"),
                            System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                            break;
                        // After the row is removed and the object deleted, the selection handler
                        // is called directly with null arguments, so controls that follow the
                        // selection are updated for the removal.
                        lvAblagen.Items.RemoveAt(i);
                        ablage.Delete();
                        lvAblagen_SelectedIndexChanged(null, null);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same flow for the subcontractor in fremdleister, with its own texts and
        /// lvFl_SelectedIndexChanged called after the removal.
        /// </summary>
        private void buFlLöschen_Click(object sender, EventArgs e)
        {
            if (fremdleister != null)
            {
                for (int i = 0; i < lvFl.Items.Count; i++)
                {
                    if (lvFl.Items[i].Tag == fremdleister)
                    {
                        int zuordnungen = Datenklassen.LefZuordnung.LEFzuordnung.LEFablageBenutzt(fremdleister.ID);
                        string frage;
                        if (zuordnungen == 0)
                            frage = Fenvito.Globalization.Sprachtools.Translate("Soll der Datensatz zu Fremdleister '{0}' gelöscht werden?", fremdleister.Bezeichnung);
                        else
                            frage = Fenvito.Globalization.Sprachtools.Translate("Der Fremdleister '{0}' ist {1} Arbeitsgangobjekt(en) zugeordnet,\r\ndie beim Löschen des Datensatzes verlorengehen.\r\n.Wirklich löschen?", fremdleister.Bezeichnung, zuordnungen.ToString());
                        if (System.Windows.Forms.MessageBox.Show(frage, Fenvito.Globalization.Sprachtools.Translate("Fremdleister löschen"),
                            System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                            break;
                        lvFl.Items.RemoveAt(i);
                        fremdleister.Delete();
                        lvFl_SelectedIndexChanged(null, null);
                        break;
                    }
                }
            }
        }

        

    }
}    
