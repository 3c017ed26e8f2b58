#if TRACE
#define MODUS_TRACE
#else
#define MODUS_NICHTTRACE
#endif

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Fenvito.Globalization;
using Benutzerverwaltung;
using WaWi;
using WindowsControlLibrary;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;
using WindowsControlLibrary.BaseControls.ListViewControl;
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung {
   public partial class LeitstandEinzelfertigungFormular : FenvitoBaseForm, IFertigungsauftragGetter {

      #region LvLefZuordnungen
      void FillLvLefZuordnungen(List<LEFfertigungsauftragInfo> infoList) {
         foreach (LEFfertigungsauftragInfo info in infoList) {
            ListViewItem item = new ListViewItem(new string[lvLefZuordnungen.Columns.Count]);
            item.Tag = info.LefZuordnung;
            item.SubItems[chLEFpos.Index].Text = info.FapNummer;
            item.SubItems[chLEFarbeitsgang.Index].Text = info.AgBezeichnung;
            item.SubItems[chLEFagTyp.Index].Text = info.AgTyp;
            item.SubItems[chLEFzuordnung.Index].Text = info.ZuordnungBezeichnung;
            item.SubItems[chLEFbezeichnung.Index].Text = info.LefzBezeichnung;
            if (info.Start > DateTime.MinValue) {
               item.SubItems[chLEFstart.Index].Text = info.Start.ToString();
            }
            if (info.Ende > DateTime.MinValue) {
               item.SubItems[chLEFende.Index].Text = info.Ende.ToString();
            }
            if (info.BruttoMinuten >= 0) {
               item.SubItems[chLEFbrutto.Index].Text = WertEinheit.Time2String(((decimal)info.BruttoMinuten) * 60, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
            }
            item.SubItems[chLEFbrutto.Index].Tag = info.BruttoMinuten;
            if (info.NettoMinuten >= 0) {
               item.SubItems[chLEFnetto.Index].Text = WertEinheit.Time2String(((decimal)info.NettoMinuten) * 60, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
            }
            item.SubItems[chLEFnetto.Index].Tag = info.NettoMinuten;
            if (info.AnzahlAK >= 0) {
               item.SubItems[chLEFak.Index].Text = info.AnzahlAK.ToString();
            }
            lvLefZuordnungen.Items.AddOptimiert(item);
         }
         lvLefZuordnungen.Items.ShowAddedListViewItems();
         if (infoList.Count > 0 && lvLefZuordnungen.Items.Count > 0) {
            AktuelleZuordnung = (LEFzuordnung)lvLefZuordnungen.Items[0].Tag;
         }
         panelZeichenbereich.Refresh();
      }
      #endregion Zuordnungsliste: lvLefZuordnungen
     
      private int Parse(string str) {
         int ret = 0;
         string s = "";
         for (int i = 0; i < str.Length; i++) {
            if (str[i] >= '0' && str[i] <= '9') {
               s += str[i];
            }
         }
         int.TryParse(s, out ret);
         return ret;
      }               

      private void ucAngebote_AuswahlGeändert(object sender, EventArgs e) {
         if (ucAngebote.Protected) {
            return;
         }
         sucheAktualisieren = false;
         if (aktBeleg != ucAngebote.Beleg || sender == null) {
            aktBeleg = ucAngebote.Beleg;
            lvLefZuordnungen.Items.Clear();
            if (aktBeleg != null) {
               FillLvLefZuordnungen(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung.LEFfertigungsauftragInfo.GetInfoBeleg(aktBeleg.ID, this, userSettings));
            }

            if (geladen) {
               panelZeichenbereich.Refresh();
            }
         }
      }

      private void ucAufträge_AuswahlGeändert(object sender, EventArgs e) {
         if (ucAufträge.Protected) {
            return;
         }
         sucheAktualisieren = false;
         if (aktBeleg != ucAufträge.Beleg || sender == null) {
            aktBeleg = ucAufträge.Beleg;
            lvLefZuordnungen.Items.Clear();
            if (aktBeleg != null) {
               FillLvLefZuordnungen(LEFfertigungsauftragInfo.GetInfoBeleg(aktBeleg.ID, this, userSettings));
            }
         }
      }

      private void buFaEingabe_Click(object sender, EventArgs e) {
          int[] filter=new int[]{FertigungsauftragStatus.Terminiert.ID, FertigungsauftragStatus.Ausgesteuert.ID,
          FertigungsauftragStatus.Eingesteuert.ID,FertigungsauftragStatus.Erstellt.ID,
          FertigungsauftragStatus.Disponiert.ID
          };
          try{
            ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Öffne Fertigungsaufträge..."));
            using (FertigungsauftragFormular frm = new FertigungsauftragFormular(filter)) {
               frm.Resize += RefreshPanel;
               frm.Move += RefreshPanel;
               ProgressDialogAsync.DisposeProgressbar();
               if (frm.ShowDialog(this) == DialogResult.OK) {
                  sucheAktualisieren = false;
                  if (frm.GewählterAuftrag != null && frm.GewählterAuftrag != aktAuftrag) {
                     lvLefZuordnungen.Items.Clear();
                     aktAuftrag = frm.GewählterAuftrag;
                     tbFaEingabe.Text = aktAuftrag.VolleNummer;
                     tbFaText = aktAuftrag.VolleNummer;

                     FillLvLefZuordnungen(LEFfertigungsauftragInfo.GetInfo(aktAuftrag.ID, this, true, userSettings));
                  }
               }
               frm.Move -= RefreshPanel;
               frm.Resize -= RefreshPanel;
            }
            if (geladen) {
               panelZeichenbereich.Refresh();
            }

         } finally {
            ProgressDialogAsync.DisposeProgressbar();
         }
      }

      private void cbTimer_CheckedChanged(object sender, EventArgs e) {
         if (cbTimer.Checked) {
            Neuladen();
         }
         timerAutoLoad.Enabled = cbTimer.Checked;
      }

      private void timerAutoLoad_Tick(object sender, EventArgs e) {
         dtGoto.Value = User.Current.Datenbankverbindung.GetDateTime();
         GotoTime(false);
         Neuladen();
         if (geladen) {
            panelZeichenbereich.Refresh();
         }
      }


      ///<summary>Autoload Intervall erneuern, wenn die Autoreload-CheckBox aktiviert ist.</summary>
      public void ResetAutoLoadTimer() {
         if (timerAutoLoad.Enabled) {
            timerAutoLoad.Enabled = false;
            timerAutoLoad.Enabled = cbTimer.Checked;
         }
      }

      public void ZeigeZuordnung(LEFzuordnung lefz, bool meldung) {
         DateTime start = lefz.StartZeitUTC.ToLocalTime();
         if (start < LeitstandEF.MINDATE || start > LeitstandEF.MAXDATE) {
            throw new ApplicationException("Ungültiges Datum");
         }
         if (!lefz.BruttoMinutenBestimmbar) {
            if (meldung) {
               MessageBox.Show(Sprachtools.Translate("Die Zuordnung befindet sich nicht in der grafischen Übersicht"), Sprachtools.Translate("Leitstand manuell"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
               panelZeichenbereich.Refresh();
            }
            return;
         }

         if (panelZeichenbereich.AnzeigeVonUTC > lefz.StartZeitUTC) {
            geladen = false;
            dtZeitVon.Value = lefz.StartZeitUTC.ToLocalTime().Date;
            dtZeitVon_Leave(null, null);
            Neuladen();
         } else if (panelZeichenbereich.AnzeigeBisUTC < lefz.StartZeitUTC) {
            geladen = false;
            dtZeitBis.Value = lefz.StartZeitUTC.ToLocalTime().Date;
            dtZeitBis_Leave(null, null);
            Neuladen();
         }
         if (!geladen) {
            NeuZeichnen();
         }
         if (!panelZeichenbereich.PfeilAnzeigen(lefz)) {
            if (meldung) {
               string meldungStr = "";
               try {
                  if (lefz.LefMaschineID > 0) {
                     LEFmaschine maschine = new LEFmaschine(lefz.LefMaschineID);
                     meldungStr = Sprachtools.Translate("Maschine") + " " + maschine.MaschBez;
                  } else if (lefz.LefAblageID > 0) {
                     LEFablage ablage = new LEFablage(lefz.LefAblageID);
                     if (ablage.LEFablageTyp == LEFablageTyp.FREMDLEISTER) {
                        meldungStr = Sprachtools.Translate("Fremdleister");
                     } else if (ablage.LEFablageTyp == LEFablageTyp.ABLAGE) {
                        meldungStr = Sprachtools.Translate("Ablage");
                     } else if (ablage.LEFablageTyp == LEFablageTyp.SPEDITION) {
                        meldungStr = Sprachtools.Translate("Spedition");
                     }
                     meldungStr = meldungStr + " " + ablage.Bezeichnung;
                  }                  
               } catch (FenvitoRecordNotFoundException) { }
               if (meldungStr.Length > 0) {
                  MessageBox.Show(Sprachtools.Translate("Die Zuordnung kann nicht angezeigt werden, weil {0} ausgeblendet ist.", meldungStr), Sprachtools.Translate("Leitstand manuell"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
               } else {
                  MessageBox.Show(Sprachtools.Translate("Die Zuordnung kann nicht angezeigt werden."), Sprachtools.Translate("Leitstand manuell"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
               }
               panelZeichenbereich.Refresh();
            }
         }
      }

      private void buAuswahlFinden_Click(object sender, EventArgs e) {
         if (aktuelleZuordnung != null && aktuelleZuordnung.BruttoMinutenBestimmbar) {
            try {
               ZeigeZuordnung(aktuelleZuordnung, true);
            } catch {
               buAuswahlFinden.Enabled = false;
            }
         } else {
            buAuswahlFinden.Enabled = false;
         }
      }

      private void buAuftragJetzt_MouseUp(object sender, MouseEventArgs e) {
         IList<LEFzuordnung> list = null;
         IList<LEFzuordnung> sortList = null;
         IList<LEFzuordnung> resultList = new List<LEFzuordnung>();
         DateTime nowUTC = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();
         if(e.Button==MouseButtons.Right){
            using(LeitstandEFFindenDialog frm=new LeitstandEFFindenDialog(this, aktuelleZuordnung)){
               frm.Move+=RefreshPanel;
               if(frm.ShowDialog(this)==System.Windows.Forms.DialogResult.OK){
                  list = frm.List;
               }
               if(list==null || list.Count==0)
                  return;
               nowUTC=frm.ZeitLokal.ToUniversalTime();
               frm.Move-=RefreshPanel;
            }
         }else if (aktuelleZuordnung == null || buAuftragJetzt.Protected) {
            return;
         } else if (aktuelleZuordnung.FertigungsauftragID > 0) {
            list = LEFzuordnung.LadeEinträgeFA(aktuelleZuordnung.FertigungsauftragID, null, this, userSettings, true);
            nowUTC = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();
         } else if (aktuelleZuordnung.WaWiAngebotPositionID > 0) {
            list = LEFzuordnung.LadeEinträgeBelegPosition(aktuelleZuordnung.WaWiAngebotPositionID, null, this, userSettings, true);
            nowUTC = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();
         } else {
            return;
         }

         if (list.Count == 0) {
            MessageBox.Show(Sprachtools.Translate("Keine Zuordnungen zu {0} gefunden.", aktuelleZuordnung.FertigungsauftragID > 0 ? aktuelleZuordnung.FertigungsauftragVolleNummer : aktuelleZuordnung.BelegeString), Sprachtools.Translate("Leitstand manuell"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
         }

         sortList = LEFzuordnung.QuickSort(list, LEFsortierung.ENDEZEIT);
         list = LEFzuordnung.QuickSort(list, LEFsortierung.STARTZEIT);

         if (nowUTC > sortList[sortList.Count - 1].EndeZeitUTC) {
            for (int i = sortList.Count - 1; i >= 0 && sortList[sortList.Count-1].EndeZeitUTC == sortList[i].EndeZeitUTC; i--) {
               resultList.Add(sortList[i]);
            }
         } else if (nowUTC < list[0].StartZeitUTC) {
            for (int i = 0; i < list.Count && list[0].StartZeitUTC == list[i].StartZeitUTC; i++) {
               resultList.Add(list[i]);
            }
         } else {
            DateTime endcurrent = DateTime.MinValue;
            DateTime startcurrent = DateTime.MaxValue;
            foreach (LEFzuordnung zuo in list) {
               if (zuo.StartZeitUTC <= nowUTC && zuo.EndeZeitUTC > nowUTC) {
                  resultList.Add(zuo);
               }
               if (zuo.EndeZeitUTC < nowUTC && zuo.EndeZeitUTC > endcurrent) {
                  endcurrent = zuo.EndeZeitUTC;
               }
               if (zuo.StartZeitUTC > nowUTC && zuo.StartZeitUTC < startcurrent) {
                  startcurrent = zuo.StartZeitUTC;
               }
            }

            if (resultList.Count == 0) {
               foreach (LEFzuordnung zuo in list) {
                  if (zuo.StartZeitUTC <= nowUTC && zuo.EndeZeitUTC >= nowUTC) {
                     resultList.Add(zuo);
                  }
               }
            }
            if (resultList.Count == 0) {
               foreach (LEFzuordnung zuo in list) {
                  if (zuo.StartZeitUTC == startcurrent || zuo.EndeZeitUTC == endcurrent) {
                     resultList.Add(zuo);
                  }
               }
            }
         }

         if (resultList.Count == 1) {
            AktuelleZuordnung = resultList[0];
            buAuswahlFinden_Click(null, null);
         } else {
            using (LeitstandEFZuordnungAuswahlDialog frm = new LeitstandEFZuordnungAuswahlDialog(resultList, nowUTC.ToLocalTime())) {
               frm.Move += RefreshPanel;
               if (frm.ShowDialog(this) == DialogResult.OK) {
                  AktuelleZuordnung = frm.LefZuordnung;
                  buAuswahlFinden_Click(null, null);
               }
               frm.Move -= RefreshPanel;
            }
         }
      }

      private void lvLefZuordnungen_ItemActivate(object sender, EventArgs e) {
         buAuswahlFinden_Click(null, null);
      }

      private void lvZuordnungen_SelectedIndexChanged(object sender, EventArgs e) {
         if (lvZuordnungen.SelectedItems.Count == 1) {
            miBearbeiten.Enabled = true;
            miAuftragLöschen.Visible = true;
            if (((LEFzuordnung)lvZuordnungen.SelectedItems[0].Tag).FertigungsauftragTyp == FertigungsauftragTyp.Angebot) {
               miAuftragLöschen.Text = Sprachtools.Translate("Angebot löschen");
            } else {
               miAuftragLöschen.Text = Sprachtools.Translate("Auftrag löschen");
            }
         } else {
            miAuftragLöschen.Visible = false;
            miBearbeiten.Enabled = false;
         }
         miLöschen.Enabled = lvZuordnungen.SelectedItems.Count > 0;
         UpdateButtons();
         lvZuordnungen.Refresh();
      }

      private void buLetzterToolTip_Click(object sender, EventArgs e) {
         LastToolTip = "";
      }

      private void LeitstandEinzelfertigungFormular_GotFocus(object sender, EventArgs e) {
         panelZeichenbereich.Refresh();
         this.ResetDragDrop();
      }

      private void LeitstandEinzelfertigungFormular_LostFocus(object sender, EventArgs e) {
         this.ResetDragDrop();
      }

      private void tabControl_SelectedIndexChanged(object sender, EventArgs e) {
         panelZeichenbereich.Refresh();
         ResetDragDrop();
         if (tabControl.SelectedTab == tabSuche && sucheAktualisieren) {
            NeuSuchen();
         }
         tabAuswertungOderStatusAktiv = tabControl.SelectedTab == tabAuswertung || tabControl.SelectedTab == tabStatus;
         if (tabControl.SelectedTab == tabAuswertung) {
            tabAuswertung_Resize(null, null);
         }
         if (tabControl.SelectedTab == tabStatus) {
            gbStatus_Resize(null, null);
            StatusAuswerten();
         }
         UpdateButtons();
      }

      private void miMeldungEinblenden_Click(object sender, EventArgs e) {
         if (lvMeldungen.SelectedItems.Count > 0) {
            if (lvMeldungen.SelectedItems[0].Tag is LEFfehlermeldungen) {
               ((LEFfehlermeldungen)lvMeldungen.SelectedItems[0].Tag).SetAnzeigen(true);
               if (LeitstandGlobal != null) {
                  LeitstandGlobal.ZeigeMeldung((LEFfehlermeldungen)lvMeldungen.SelectedItems[0].Tag);
               }
            } else if (lvMeldungen.SelectedItems[0].Tag is LEFagMeldung) {
               LEFagMeldung lagm = lvMeldungen.SelectedItems[0].Tag as LEFagMeldung;
               LEFfehlerArbeitsgang value;
               if (lagm.FapAgID > 0) {
                  if (!meldungenListe.TryGetValue(lagm.FapAgID, out value)) {
                     meldungenListe.Add(lagm.FapAgID, value = new LEFfehlerArbeitsgang(lagm.FapAgID, 0, 0));
                  }
                  value.AddMeldungTyp(lagm.Typ, true);
               } else if (lagm.BelegPosID > 0) {
                  if (!meldungenListe.TryGetValue(-lagm.BelegPosID, out value)) {
                     meldungenListe.Add(-lagm.BelegPosID, value = new LEFfehlerArbeitsgang(0, lagm.BelegPosID, 0));
                  }
                  value.AddMeldungTyp(lagm.Typ, true);
               }
            }
            UpdateMeldungen();
         }
      }

      private void miMeldungAusblenden_Click(object sender, EventArgs e) {
         if (lvMeldungen.SelectedItems.Count > 0) {
            if (lvMeldungen.SelectedItems[0].Tag is LEFfehlermeldungen) {
               ((LEFfehlermeldungen)lvMeldungen.SelectedItems[0].Tag).SetAnzeigen(false);
               if (LeitstandGlobal != null) {
                  LeitstandGlobal.UnterdrückeMeldung((LEFfehlermeldungen)lvMeldungen.SelectedItems[0].Tag);
               }
            } else if (lvMeldungen.SelectedItems[0].Tag is LEFagMeldung) {
               LEFagMeldung lagm = lvMeldungen.SelectedItems[0].Tag as LEFagMeldung;
               LEFfehlerArbeitsgang value;
               if (lagm.FapAgID > 0) {
                  if (!meldungenListe.TryGetValue(lagm.FapAgID, out value)) {
                     meldungenListe.Add(lagm.FapAgID, value = new LEFfehlerArbeitsgang(lagm.FapAgID, 0, 0));
                  }
                  value.AddMeldungTyp(lagm.Typ, false);
               } else if (lagm.BelegPosID > 0) {
                  if (!meldungenListe.TryGetValue(-lagm.BelegPosID, out value)) {
                     meldungenListe.Add(-lagm.BelegPosID, value = new LEFfehlerArbeitsgang(0, lagm.BelegPosID, 0));
                  }
                  value.AddMeldungTyp(lagm.Typ, false);
               }
            }
            UpdateMeldungen();
         }
      }

      private void lvMeldungen_SelectedIndexChanged(object sender, EventArgs e) {
         if (lvMeldungen.SelectedItems.Count == 0) {
            miMeldungEinblenden.Visible = false;
            miMeldungAusblenden.Visible = false;
         } else {
            #region Meldung "Kosten zu hoch" und "Kosten deutlich niedriger" nicht verwalten
            if (lvMeldungen.SelectedItems[0].Tag is LEFagMeldung) {
               LEFagMeldung lefm = (LEFagMeldung)lvMeldungen.SelectedItems[0].Tag;
               if (lefm.Typ == LEFagMeldungTyp.KOSTEN_ZU_TEUER || lefm.Typ == LEFagMeldungTyp.KOSTEN_GERINGER) {
                  miMeldungEinblenden.Visible = false;
                  miMeldungAusblenden.Visible = false;
                  return;
               }
            }
            #endregion
            miMeldungEinblenden.Visible = true;
            miMeldungAusblenden.Visible = true;
         }
      }

      private void lvMeldungen_ItemActivate(object sender, EventArgs e) {
         if (lvMeldungen.SelectedItems.Count > 0 && geladen) {
            if (lvMeldungen.SelectedItems[0].Tag is LEFfehlermeldungen) {
               LEFfehlermeldungen fehlerMeldung = (LEFfehlermeldungen)lvMeldungen.SelectedItems[0].Tag;
               if (fehlerMeldung is LEFfehlerZuWenigAK) {
                  panelZeichenbereich.ZeigeArbeitskraftObjekt(((LEFfehlerZuWenigAK)fehlerMeldung).Datum.AddHours(12));
               }
               panelZeichenbereich.Refresh();
            } else if (lvMeldungen.SelectedItems[0].Tag is LEFagMeldung) {
               panelZeichenbereich.PfeilAnzeigen((LEFagMeldung)lvMeldungen.SelectedItems[0].Tag);
            }
         }
      }

      private void miAufklappen_Click(object sender, EventArgs e) {
         if (tlvFA != null) {
            tlvFA.ExpandAll();
         }
      }
    
   }
}
