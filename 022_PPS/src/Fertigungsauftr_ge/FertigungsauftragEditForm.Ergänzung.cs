using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Fenvito;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Members of the order edit window that are in no piece; they work as the same members of
	/// the order window (FertigungsauftragFormular) on this window's controls.
	/// </summary>
	public partial class FertigungsauftragEditForm
	{
        protected void UpdateFilter()
        {
            this.cobFilterArbeitsgang.Items.Clear();
            this.cobNummernFilter.Items.Clear();

            this.cobFilterArbeitsgang.Items.Add(Sprachtools.Translate("Alle"));
            this.cobNummernFilter.Items.Add(Sprachtools.Translate("Alle"));
            // The numbers filter has two fixed entries, so its positions start at index 2. The
            // operation filter has one fixed entry, so its positions start at index 1.
            this.cobNummernFilter.Items.Add(Sprachtools.Translate("Alle außer gelöschte"));

            if (aktAuftrag != null)
            {
                foreach (PPS.Fertigungsaufträge.FertigungsauftragPosition position in aktAuftrag.GetAllePositionen())
                {
                    if (position.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang)
                    {
                        this.cobFilterArbeitsgang.Items.Add(position);
                    }
                    if (position.Typ == PPS.Planung.Technologien.PositionsTyp.Material || position.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie)
                    {
                        this.cobNummernFilter.Items.Add(position);
                    }
                }
                // Deleted operation positions are appended after the live ones, so history entries
                // of deleted operations can still be selected in the filter.
                foreach (FertigungsauftragPosition position in aktAuftrag.GetGelöschteAGPositionen())
                {
                    this.cobFilterArbeitsgang.Items.Add(position);
                }
            }
            // Index 0 is always the "Alle" entry added above. The history code treats
            // SelectedIndex 0 as "no operation filter", so this reset turns the filter off for a
            // new order.
            this.cobFilterArbeitsgang.SelectedIndex = 0;
            this.cobNummernFilter.SelectedIndex = 0;
        }

        internal void UpdatePositionen()
        {
            try
            {
                // Caching is switched on only for the duration of the list fill. The finally block
                // switches it off again on every path, including when an exception is thrown.
                ArtikelModul.Artikel.CacheDataFromDB = true;
                LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = true;

                // All four lists are emptied even when aktAuftrag is null, so no rows of a
                // previously shown order remain.
                this.lvPositionen.Empty();
                this.lvMengen.Empty();
                this.lvZeitenKosten.Empty();
                this.lvHistory.Empty();

                if (aktAuftrag != null)
                {
                    lvPositionen.FertigungsauftragAnzeigen(aktAuftrag);

                    UpdateListViews();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ArtikelModul.Artikel.CacheDataFromDB = false;
                LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = false;
            }
        }

        private System.Windows.Forms.TreeListViewItem TabellenEintragnachArbeitskraft(ArrayList arrP, string Arbeitskraftname)
        {
            System.Windows.Forms.TreeListViewItem lviGroup = new System.Windows.Forms.TreeListViewItem(new string[this.lvHistory.Columns.Count]);
            ArrayList lviGroupChildIDs = new ArrayList();
            ArrayList GetHistoryList = new ArrayList();

            foreach (PPS.Fertigungsaufträge.FertigungsauftragHistory h in arrP)
            {
                GetHistoryList.Add(h);
            }

            for ( int i = 0; i < GetHistoryList.Count; i++)
            {
                bool wert = false;
                PPS.Fertigungsaufträge.FertigungsauftragHistory fapHistory = GetHistoryList[i] as PPS.Fertigungsaufträge.FertigungsauftragHistory;

                if (fapHistory.ArbeitskraftName != null)
                {
                    if (fapHistory.ArbeitskraftName == Arbeitskraftname)
                    {
                        string wertHistoryMaschinenbezeichnung = "";
                        if (fapHistory.Maschinenbezeichung != null)
                        {
                            wertHistoryMaschinenbezeichnung = fapHistory.Maschinenbezeichung;
                        }
                        // The group header is filled only once, on the first matching entry. Tag
                        // carries the pair "Rückmeldung" and the worker name for later use.
                        if (lviGroup.SubItems[this.chBezeichnungHistory.Index].Text == "")
                        {
                            lviGroup.ImageIndex = 5;
                            lviGroup.SubItems[this.chPositionenHistory.Index].Text = "Rückmeldung";
                            lviGroup.SubItems[this.chBezeichnungHistory.Index].Text = Arbeitskraftname;
                            ArrayList AL = new ArrayList();
                            AL.Add("Rückmeldung");
                            AL.Add(Arbeitskraftname);
                            lviGroup.Tag = AL;
                        }

                        DateTime von = new DateTime();
                        DateTime bis = new DateTime();
                        DateTime Addieren = fapHistory.EingetragenAm.Date;
                        // A time already used for a slot of this group is skipped when another
                        // recorded time lies strictly within four minutes of it. For example, with
                        // a slot at 10:00, an entry at 10:03 is skipped and an entry at 10:04
                        // starts a new slot.
                        for (int i1 = 0; i1 < lviGroupChildIDs.Count; i1++)
                        {
                            DateTime Que = fapHistory.EingetragenAm.Date.AddMinutes(-4);
                            DateTime Even = fapHistory.EingetragenAm.Date.AddMinutes(+4);
                            Addieren = Convert.ToDateTime(lviGroupChildIDs[i1]);
                            if (Addieren < Even && Addieren > Que)
                            {
                                wert = true;
                                break;
                            }
                        }
                        if (wert == false)
                        {
                            ArrayList GesternPflegen = new ArrayList();
                            // An entry joins the slot when it lies within four minutes of the
                            // current entry, inclusive, and either belongs to the same worker, or
                            // has no worker but the same non-empty machine name.
                            for (int i1 = 0; i1 < GetHistoryList.Count; i1++)
                            {
                                PPS.Fertigungsaufträge.FertigungsauftragHistory Blub = GetHistoryList[i1] as PPS.Fertigungsaufträge.FertigungsauftragHistory;
                                von = Blub.EingetragenAm.Date.AddMinutes(-4);
                                bis = Blub.EingetragenAm.Date.AddMinutes(4);
                                if (fapHistory.EingetragenAm.Date >= von && fapHistory.EingetragenAm.Date <= bis)
                                {
                                    if (Blub.ArbeitskraftName != null)
                                    {
                                        if (Blub.ArbeitskraftName == Arbeitskraftname)
                                        {
                                            GesternPflegen.Add(Blub);
                                        }
                                    }
                                    else if (Blub.Maschinenbezeichung != null)
                                    {
                                        if (wertHistoryMaschinenbezeichnung != "" && Blub.Maschinenbezeichung == wertHistoryMaschinenbezeichnung)
                                        {
                                            GesternPflegen.Add(Blub);
                                        }
                                    }
                                }
                            }
                            // The collected entries are taken out of the working list so they are
                            // not grouped a second time.
                            for (int i1 = 0; i1 < GetHistoryList.Count; i1++)
                            {
                                for (int i2 = 0; i2 < GesternPflegen.Count; i2++)
                                {
                                    if (GetHistoryList[i1] == GesternPflegen[i2])
                                    {
                                        GetHistoryList.RemoveAt(i1);
                                    }
                                }
                            }
                            lviGroup.Items.Add(TabelleneintragnachDatum(GesternPflegen, Arbeitskraftname));
                            // Remember the time of this slot so later entries near it are
                            // recognised at the check above.
                            lviGroupChildIDs.Add(Addieren.Date);
                            // Restart the scan from the first entry, because removals have shifted
                            // the indexes. When nothing is left, the group is complete.
                            if (GetHistoryList != null && GetHistoryList.Count > 0)
                                i = -1;
                            else
                                break;
                        }
                    }
                }
            }
            return lviGroup;
        }

        private System.Windows.Forms.TreeListViewItem TabelleneintragnachDatum(ArrayList arrPosition, string Arbeitskraftname)
        {
            // Group node for one time slot. Its label is taken from EingetragenAm of the entries,
            // so with several entries the last one that has a value wins.
            System.Windows.Forms.TreeListViewItem lviGroupParent = new System.Windows.Forms.TreeListViewItem(new string[this.lvHistory.Columns.Count]);
            for (int i = 0; i < arrPosition.Count; i++)
            {
                PPS.Fertigungsaufträge.FertigungsauftragHistory fapHistory = arrPosition[i] as PPS.Fertigungsaufträge.FertigungsauftragHistory;

                if (fapHistory.EingetragenAm != null)
                {
                    lviGroupParent.ImageIndex = 6;
                    lviGroupParent.SubItems[this.chBezeichnungHistory.Index].Text = fapHistory.EingetragenAm.Date.ToString();
                }

                // The operation, worker and machine filters are combined with AND. A filter at
                // index 0 or with no resource set lets every entry through.
                if (this.cobFilterArbeitsgang.SelectedIndex == 0 || fapHistory.FapID == ((FertigungsauftragPosition)this.cobFilterArbeitsgang.SelectedItem).ID)
                {
                    if (this.ucFilterPersonal.Ressource == null || fapHistory.ArbeitskraftID == ((PPS.Ressourcen.Arbeitskraft)this.ucFilterPersonal.Ressource).ID)
                    {
                        if (this.ucHistoryMaschine.Ressource == null || fapHistory.MaschinenID == ((IDatabaseRow)this.ucHistoryMaschine.Ressource).ID)
                        {
                            System.Windows.Forms.TreeListViewItem tlvHistory = new System.Windows.Forms.TreeListViewItem(new string[this.lvHistory.Columns.Count]);
                            bool highlighted = false;
                            if (fapHistory.Sollmenge != null && fapHistory.Istmenge != null)
                            {
                                // A difference is computed only when both quantities have a unit
                                // of the same category. Otherwise the difference column stays
                                // empty, but target and actual are still shown.
                                if (fapHistory.Sollmenge.AktEinheit != null && fapHistory.Istmenge.AktEinheit != null
                                    && fapHistory.Sollmenge.AktEinheit.Kategorie == fapHistory.Istmenge.AktEinheit.Kategorie)
                                {
                                    WertEinheit differenz = fapHistory.Sollmenge - fapHistory.Istmenge;
                                    // Target minus actual. For example, target 100 and actual 105
                                    // give -5, and the row is drawn in red. Target 100 and actual
                                    // 95 give 5, and the row keeps the normal colour.
                                    if (differenz.Wert < 0)
                                        highlighted = true;
                                    tlvHistory.SubItems[this.chDifferenzBDE.Index].Text = WertString(differenz);
                                }
                                tlvHistory.SubItems[this.chSollmengeBDE.Index].Text = WertString(fapHistory.Sollmenge);
                                tlvHistory.SubItems[this.chIstmengeBDE.Index].Text = WertString(fapHistory.Istmenge);
                            }
                            tlvHistory.SubItems[this.chVeranlasst.Index].Text = fapHistory.ArbeitskraftName;
                            tlvHistory.SubItems[this.chHistoryMaschine.Index].Text = fapHistory.Maschinenbezeichung;

                            if (fapHistory.Wert != null)
                            {
                                tlvHistory.SubItems[this.chStueckzahl.Index].Text = WertString(fapHistory.Wert);
                            }
                            tlvHistory.SubItems[this.chEreignis.Index].Text = fapHistory.Status.Bezeichnung;
                            tlvHistory.SubItems[this.chEingetragenAm.Index].Text = fapHistory.EingetragenAm.Date.ToString();

                            // A missing or negative scrap value is shown as "-". The same rule
                            // applies to extra work and rework below.
                            if (fapHistory.Ausschuss != null && fapHistory.Ausschuss.Wert >= 0)
                                tlvHistory.SubItems[this.chAusschussBDE.Index].Text = Format.NKSMinAnzeige(fapHistory.Ausschuss.Wert);
                            else
                                tlvHistory.SubItems[this.chAusschussBDE.Index].Text = "-";

                            if (fapHistory.Mehrarbeit != null && fapHistory.Mehrarbeit.Wert >= 0)
                                tlvHistory.SubItems[this.chMehrarbeitBDE.Index].Text = Format.NKSMinAnzeige(fapHistory.Mehrarbeit.Wert);
                            else
                                tlvHistory.SubItems[this.chMehrarbeitBDE.Index].Text = "-";

                            if (fapHistory.Nacharbeit != null && fapHistory.Nacharbeit.Wert >= 0)
                                tlvHistory.SubItems[this.chNacharbeitBDE.Index].Text = Format.NKSMinAnzeige(fapHistory.Nacharbeit.Wert);
                            else
                                tlvHistory.SubItems[this.chNacharbeitBDE.Index].Text = "-";

                            // The history entry is kept in Tag so later handlers can reach the
                            // source record of the row.
                            tlvHistory.Tag = fapHistory;

                            if (highlighted)
                            {
                                tlvHistory.SubItems[this.chDifferenzBDE.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chSollmengeBDE.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chIstmengeBDE.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chMehrarbeitBDE.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chAusschussBDE.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chNacharbeitBDE.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chPositionenHistory.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chBezeichnungHistory.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chVeranlasst.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chHistoryMaschine.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chStueckzahl.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chEreignis.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chEingetragenAm.Index].ForeColor = System.Drawing.Color.Red;
                            }
                            else
                            {
                                tlvHistory.SubItems[this.chDifferenzBDE.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chSollmengeBDE.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chIstmengeBDE.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chMehrarbeitBDE.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chAusschussBDE.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chNacharbeitBDE.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chPositionenHistory.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chBezeichnungHistory.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chVeranlasst.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chHistoryMaschine.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chStueckzahl.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chEreignis.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chEingetragenAm.Index].ForeColor = SystemColors.MenuText;
                            }
                            lviGroupParent.Items.Add(tlvHistory);
                        }
                    }
                }
            }
            return lviGroupParent;
        }

		/// <summary>Takes over the settings that the windows share before the controls are filled: the
		/// decimals of the quantity fields and the user of the text tabs.</summary>
		protected void Initialisieren()
		{
			ucSollmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucZusatzmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucMehrmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			tabSprachenKurztext.User = Benutzerverwaltung.User.Current;
			tabSprachenLangtext.User = Benutzerverwaltung.User.Current;
		}

		/// <summary>Fills the controls from the order again; with neuLaden the order is read anew.</summary>
		protected void MaskenLaden(bool neuLaden)
		{
			FertigungsauftragLaden(neuLaden);
		}

		/// <summary>Shows the quantity stored from the main position and how far (in per cent of its
		/// target quantity) the order is done.</summary>
		public void SetEingelagerteMengeUndFertigZu()
		{
			if (aktAuftrag == null) return;
			ArrayList typen = new ArrayList();
			typen.Add(Planung.Technologien.PositionsTyp.Technologie);
			foreach (FertigungsauftragPosition position in aktAuftrag.GetAllePositionen(typen))
			{
				if (!position.IstHauptPosition) continue;
				WertEinheit eingelagert = position.Eingelagert;
				ucEingelagert.WertEinheit = eingelagert;
				decimal soll = position.SollMenge.Wert;
				laFertigZu.Text = soll == 0 ? "" : (eingelagert.Wert * 100 / soll).ToString("0") + " %";
				return;
			}
		}
	}
}
