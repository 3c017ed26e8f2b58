/*
 * Records changes to a production order in its history and shows where that order sits in its tree
 * of sub-orders, along with smaller handlers for text tabs, the lower tabs and layout.
 * AktuellenFASichernInDummy must run before EintragHistory: it stores the order's values in
 * FaHelpHis, and EintragHistory compares the edited order with that snapshot, writing one history
 * line for each field that differs. FindRoot follows the root column up the database chain, and
 * UpdateUnteraufträgeListView uses the cached rootAuftrag to rebuild the tree through the
 * recursive AppendUnterAufträge. The handlers share aktAuftrag, rootAuftrag, isLoading and the two
 * text-changed flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Benutzerverwaltung;
using LicenseLibrary;
using Parameter = WindowsControlLibrary.Parameter;
using PPS.Planung;
using PPS.Planung.Technologien;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Fenvito;
using Fenvito.Globalization;
using Logging = WindowsControlLibrary.Logging;

namespace PPS.Fertigungsaufträge
{
	///<summary>
	///Zusammenfassung für FertigungsauftragEditForm.
	///</summary>
	public partial class FertigungsauftragEditForm : FenvitoBaseForm
	{
    /// <summary>
    /// Does nothing while isLoading is set or no order is open. Otherwise it writes the scrap
    /// reference into the technology, saves the technology, recomputes the order's quantities
    /// without saving the order, then reloads the form and the sub-order tree.
    /// </summary>
    private void OnBezugAusschussChanged(object sender, EventArgs e)
    {
      if (isLoading) return;
      if (aktAuftrag == null) return;
      // When the selection moves between radio buttons, both buttons raise the event. Only the one
      // that is now checked goes on, so the save and the recalculation run once per switch.
      if (sender is RadioButton)
        if (!((RadioButton)sender).Checked) return;
      try
      {
        if (aktAuftrag.Technologie != null)
        {
          // Runs before the technology is changed and saved, and before MaskenLaden at the end
          // reloads the form.
          DatenUebernehmen();
          aktAuftrag.Technologie.AusschussNachProduktionsmenge = rbAusBezProdmenge.Checked;
          // Save is called only after edit mode has been requested, so a technology that is not
          // yet editable is first switched into edit mode.
          if (!aktAuftrag.Technologie.Editiermodus)
            aktAuftrag.Technologie.QueryEditmode();
          aktAuftrag.Technologie.Save();
          // The quantities are recomputed from the current Soll and Zusatz inputs and the new
          // reference flag, and NICHT_SPEICHERN is passed as the save switch.
          aktAuftrag.MengenVerrechnen(Fertigungsauftrag.NICHT_SPEICHERN, ucSollmenge.WertEinheit, ucZusatzmenge.WertEinheit, aktAuftrag.Technologie.AusschussNachProduktionsmenge);
          MaskenLaden();
          UpdateUnteraufträgeListView();
        }
      }
      catch (Exception ex)
      {
        // Any exception in these steps goes to FenvitoEvents.Notification and does not leave the
        // event handler, so the steps after the failing call are skipped.
        FenvitoEvents.Notification(ex);
      }
    }

    /// <summary>
    /// Used by EintragHistory to skip snapshot quantities that are null or have no current unit;
    /// both parts must be non-null for true.
    /// </summary>
    public static bool Valid(WertEinheit we)
    {
      return we != null && we.AktEinheit != null;
    }


    //Eintrag in die Historie
    private void EintragHistory()
    {
      //Falls es ein anderer FA ist, soll kein Eintrag in die Historie gemacht werden
      if (aktAuftrag.VolleNummer == FaHelpHis.Vollnummer)
      {
        //Falls Sollmenge nicht Null ist, das alte Sollmenge gültig ist und sich die alte und neue Sollmenge unterscheiden,
        //soll ein Eintrag in die Historie gemacht werden
        if (aktAuftrag.Sollmenge != null)
          if (Valid(FaHelpHis.Sollmenge))
            if (aktAuftrag.Sollmenge != FaHelpHis.Sollmenge)
              if (aktAuftrag.Sollmenge != null)
              {
                // EintragHistory reads FaHelpHis, so AktuellenFASichernInDummy must have run
                // first. Nothing is logged unless the order number matches the snapshot. A
                // quantity line is written only when the current value exists, the snapshot value
                // passes Valid and the two differ under the != operator of WertEinheit. The format
                // string is "N" plus the configured decimal places: with 2 this gives "N2", so
                // 1234.5 prints with two decimals and the current culture's separators.
                string his = aktAuftrag.VolleNummer + "   Sollmenge wurde geändert. Sollmenge: "
                  + aktAuftrag.Sollmenge.ToString("N" + einrichtung.MengenAngabenNKS_PPS);
                // Each change is stored as its own entry, tied to aktAuftrag, in the production
                // order history table.
                Logging.History.SaveLogInfo(his, aktAuftrag, Logging.HistoryTables.Fertigungsauftrag);
              }

        if (aktAuftrag.Zusatzmenge != null)
          if (Valid(FaHelpHis.Zusatzmenge))
            if (aktAuftrag.Zusatzmenge != FaHelpHis.Zusatzmenge)
              if (aktAuftrag.Zusatzmenge != null)
              {
                // Same rule as for Sollmenge, applied to the additional quantity.
                string his = aktAuftrag.VolleNummer + "   Zusatzmenge wurde geändert. Zusatzmenge: "
                  + aktAuftrag.Zusatzmenge.ToString("N" + einrichtung.MengenAngabenNKS_PPS);
                Logging.History.SaveLogInfo(his, aktAuftrag, Logging.HistoryTables.Fertigungsauftrag);
              }
        //Falls Wunschstart nicht null ist und sich der alte und der neue Wunschstart unterscheiden soll ein Eintrag
        //in die Historie gemacht werden
        if (aktAuftrag.WunschStart != null)
          if (aktAuftrag.WunschStart.Date != FaHelpHis.FA_Start)
          {
            // The snapshot holds the same Date value, or a default DateTime when the order had no
            // start. A start set after an empty snapshot therefore differs and is logged, while a
            // start cleared since the snapshot is not, because of the null check above.
            string his = aktAuftrag.VolleNummer + "   Fertigungsauftrag-Start wurde geändert. FA-Start: "
              + aktAuftrag.WunschStart.Date.ToString();
            Logging.History.SaveLogInfo(his, aktAuftrag, Logging.HistoryTables.Fertigungsauftrag);
          }

        if (aktAuftrag.WunschFertig != null)
          if (aktAuftrag.WunschFertig.Date != FaHelpHis.FA_Ende)
          {
            // Same comparison as for the start, applied to the desired finish date.
            string his = aktAuftrag.VolleNummer + "   Fertigungsauftrag-Ende wurde geändert. FA-Ende: "
              + aktAuftrag.WunschFertig.Date.ToString();
            Logging.History.SaveLogInfo(his, aktAuftrag, Logging.HistoryTables.Fertigungsauftrag);
          }

        if (aktAuftrag.EinzusteuernBis != null)
          if (aktAuftrag.EinzusteuernBis.Date != FaHelpHis.EinsteuernBis)
          {
            // Same comparison again, applied to the latest scheduling date.
            string his = aktAuftrag.VolleNummer + "   Fertigungsauftrag Einsteurn Bis wurde geändert. Einsteuern Bis: "
              + aktAuftrag.EinzusteuernBis.Date.ToString();
            Logging.History.SaveLogInfo(his, aktAuftrag, Logging.HistoryTables.Fertigungsauftrag);
          }

        // The strategy is compared by its Bezeichnung text, because the snapshot keeps only that
        // string.
        if (aktAuftrag.AusschussStrategie != null)
          if (aktAuftrag.AusschussStrategie.Bezeichnung != FaHelpHis.Ausschussstrategie)
          {
            // Stays empty when the strategy is none of the four checked below. Each of the four
            // sets the same quoted text.
            string ausschussStart = "";
            // The strategies are matched by equality with the static members of
            // PPS.Planung.AusschussStrategie.
            if(aktAuftrag.AusschussStrategie == PPS.Planung.AusschussStrategie.SimpleTopDown)
            {
              ausschussStart = "\"Startmenge bzgl. Ausschuss\"";
            }
            else if(aktAuftrag.AusschussStrategie == PPS.Planung.AusschussStrategie.SimpleBottomUp)
            {
              ausschussStart = "\"Startmenge bzgl. Ausschuss\"";
            }
            else if(aktAuftrag.AusschussStrategie == PPS.Planung.AusschussStrategie.AbsoluteTopDown)
            {
              ausschussStart = "\"Startmenge bzgl. Ausschuss\"";
            }
            else if(aktAuftrag.AusschussStrategie == PPS.Planung.AusschussStrategie.AbsoluteBottomUp)
            {
              ausschussStart = "\"Startmenge bzgl. Ausschuss\"";
            }

            string his = aktAuftrag.VolleNummer + "   Ausschuss wurde geändert. Ausschussstrategie: " + ausschussStart;
            Logging.History.SaveLogInfo(his, aktAuftrag, Logging.HistoryTables.Fertigungsauftrag);
          }
      }
    }


    //Eintrag in die Historie
    private void AktuellenFASichernInDummy()
    {
      // true, falls aktAuftrag nicht null ist
      if (aktAuftrag != null)
      {
        // hier wird die Klasse aus diesem File benutzt.
        FaHelpHis = new FADummyFürHistoryMeldung();

        // WertEinheit-Attribute werden kopiert.
        if (aktAuftrag.Sollmenge != null)
          FaHelpHis.Sollmenge = aktAuftrag.Sollmenge;
        // FaHelpHis is replaced with a new snapshot on every call. If the order has no
        // Zusatzmenge, the snapshot keeps the WertEinheit from the constructor, which
        // EintragHistory then checks with Valid.
        if (aktAuftrag.Zusatzmenge != null)
          FaHelpHis.Zusatzmenge = aktAuftrag.Zusatzmenge;

        // AusschussstrategieStrategie.Bezeichnung wird übernommen
        if (aktAuftrag.AusschussStrategie != null)
          FaHelpHis.Ausschussstrategie = aktAuftrag.AusschussStrategie.Bezeichnung;

        // ints werden einfach übergeben
        FaHelpHis.Druckoptionen = aktAuftrag.Druckoptionen;

        // Es wird überprüft, ob das Datum auf Null gesetzt ist. Falls ja, soll das Datum ebenfalls auf Null gesetzt werden,
        // Falls es einen Wert ungleich Null besitzt, soll der korrespondiere Datumswert gewählt werden.
        if (aktAuftrag.EinzusteuernBis == null)
          FaHelpHis.EinsteuernBis = new DateTime();
        else
          FaHelpHis.EinsteuernBis = aktAuftrag.EinzusteuernBis.Date;

        // A missing date is stored as default DateTime, so the snapshot side never holds null and
        // EintragHistory can compare it directly.
        if (aktAuftrag.WunschFertig == null)
          FaHelpHis.FA_Ende = new DateTime();
        else
          FaHelpHis.FA_Ende = aktAuftrag.WunschFertig.Date;

        if (aktAuftrag.WunschStart == null)
          FaHelpHis.FA_Start = new DateTime();
        else
          FaHelpHis.FA_Start = aktAuftrag.WunschStart.Date;

        // ints werden normal übernommen
        FaHelpHis.ID = aktAuftrag.ID;

        //bools werden normal übernommen
        FaHelpHis.IsNew = aktAuftrag.IsNew;

        FaHelpHis.Modified = aktAuftrag.Modified;

        //string wird normal übergeben
        FaHelpHis.Vollnummer = aktAuftrag.VolleNummer;

      }

    }

    /// <summary>
    /// Finds the topmost order by recursion. It reads the root of the given order; if a row with a
    /// root exists, it repeats the lookup with that id. For example, if 30 has root 12 and 12 has
    /// root 5, and 5 has no row, the result is 5. Each level costs one query, and the recursion
    /// only ends when the chain reaches an order without a root.
    /// </summary>
    private int FindRoot(int auftragID)
    {
      // The condition leaves out rows whose root column equals the text 'NULL'.
      string sql =
        @"SELECT fa.root 
                           FROM fertigungsauftrag fa
                           WHERE fa.AuftragID = " + auftragID + " AND fa.root!='NULL'";
      // The using block disposes the reader even when the method returns from inside the loop.
      using (IDataReaderEx reader = dbConn.getResultReaderEx(sql))
      {
        while (reader.Read())
        {
          // The return inside the loop means only the first row is used.
          return FindRoot(reader.GetInt32("root"));
        }
      }
      // No matching row means the order has no parent, so it is its own root.
      return auftragID;
    }

    /// <summary>
    /// Aktualisiert die Unteraufträge
    /// </summary>
    private void UpdateUnteraufträgeListView()
    {
      // Does nothing when no order is open. A new order returns early because it has no ID yet for
      // the root lookup.
      if (aktAuftrag != null)
      {
        //Neue Fertigungsaufträge haben noch keinen Rootauftrag
        if (aktAuftrag.IsNew)
          return;

        // The root is looked up on every refresh, but rootAuftrag is reloaded only when the root
        // id changes. When the open order is itself the root, aktAuftrag is reused, so the root
        // row shows the same object the form edits instead of a freshly loaded one.
        int rootID = FindRoot(aktAuftrag.ID);
        if (rootAuftrag == null || rootAuftrag.ID != rootID)
        {
          rootAuftrag = rootID == aktAuftrag.ID ? aktAuftrag : new Fertigungsauftrag(rootID);
        }

        // The list is cleared before redrawing is suspended; EndUpdate below resumes drawing once
        // the whole tree has been built.
        lvListeUnteraufträge.Empty();
        lvListeUnteraufträge.BeginUpdate();
        // The string array has one entry per column, so every column index used below has a
        // subitem.
        System.Windows.Forms.TreeListViewItem lvi = new TreeListViewItem(new String[lvListeUnteraufträge.Columns.Count]);
        // The Tag holds the order ID, which OnUnterauftrag_DoubleClick reads back.
        lvi.Tag = rootAuftrag.ID;
        lvi.SubItems[chUAuftragNr.Index].Text = rootAuftrag.Art.Kürzel + rootAuftrag.AuftragNummer;
        lvi.SubItems[chUTechNr.Index].Text = rootAuftrag.Technologie.Nummer;
        lvi.SubItems[chUStatus.Index].Text = rootAuftrag.Status.Bezeichnung;
        lvi.SubItems[chUTechBezeichnung.Index].Text = rootAuftrag.Technologie.Bezeichnung;
        lvi.SubItems[chUSoll.Index].Text = Format.NKSMinAnzeige(rootAuftrag.Sollmenge);
        lvi.SubItems[chUZusatz.Index].Text = Format.NKSMinAnzeige(rootAuftrag.Zusatzmenge);
        // The reference quantity starts at zero in the Soll unit and becomes the actual quantity
        // when a main position exists. This feeds the color check below.
        WertEinheit we = new WertEinheit(0m, rootAuftrag.Sollmenge.AktEinheit);
        if (rootAuftrag.HauptPosition != null)
        {
          we = rootAuftrag.HauptPosition.IstMenge;
          lvi.SubItems[chUIst.Index].Text = Format.NKSMinAnzeige(rootAuftrag.HauptPosition.IstMenge);
          lvi.SubItems[chUNacharbeit.Index].Text = Format.NKSMinAnzeige(rootAuftrag.HauptPosition.Nacharbeit);
          lvi.SubItems[chUAusschuss.Index].Text = Format.NKSMinAnzeige(rootAuftrag.HauptPosition.Ausschuss);
        }
        if (rootAuftrag.WunschFertig != null)
          lvi.SubItems[chUFertigZum.Index].Text = rootAuftrag.WunschFertig.Date.ToString("dd.MM.yy HH:mm");
        if (rootAuftrag.EingesteuertAm != null)
          lvi.SubItems[chUEingesteuertAm.Index].Text = rootAuftrag.EingesteuertAm.Date.ToString("dd.MM.yy HH:mm");
        if (rootAuftrag.FertiggestelltAm != null)
          lvi.SubItems[chUFertigAm.Index].Text = rootAuftrag.FertiggestelltAm.Date.ToString("dd.MM.yy HH:mm");
        // The column shows "Ja" when a material withdrawal slip object exists and "Nein"
        // otherwise.
        lvi.SubItems[chUMaterialliste.Index].Text = rootAuftrag.MaterialEntnahmeSchein != null ?
          "Ja" : "Nein";
        lvi.SubItems[chULohnschein.Index].Text = rootAuftrag.LohnscheinGedruckt ? "Ja" : "Nein";
        lvi.SubItems[chUDurchlaufschein.Index].Text = rootAuftrag.DurchlaufGedruckt ? "Ja" : "Nein";

        //Es werden nur Aufträge markiert, die wirklich Materialentnahmen hatten, nicht Preisliste.
        if (rootAuftrag.MengeGesamt <= we)
        {
          // The row is colored when MengeGesamt is at most the reference quantity. For example, a
          // total of 100 with an actual quantity of 100 is colored; without a main position, only
          // a total at or below zero is colored.
          PPS.PPSTreeListViewUtils.SetListViewItemColor(lvi, aktPPSEinrichtung.FarbeEntnommenesMaterial);
        }

        //Damit der Stammauftrag nicht doppelt in der Liste auftaucht.
        if (aktAuftrag.ID != rootAuftrag.ID)
          lvListeUnteraufträge.Items.Add(lvi);

        // When the open order is the root, the root row is not added and its children go to the
        // top level. Otherwise they are nested under the root row, which is the only row added at
        // the top.
        foreach (Fertigungsauftrag unterAuftrag in rootAuftrag.UnterAufträge)
        {
          if (aktAuftrag.ID == rootAuftrag.ID)
            AppendUnterAufträge(unterAuftrag, lvListeUnteraufträge);
          else
            AppendUnterAufträge(unterAuftrag, lvi);
        }
        lvListeUnteraufträge.EndUpdate();
        // Expands every level so the open order is visible without manual expanding.
        lvListeUnteraufträge.ExpandAll();
      }
    }

    /// <summary>
    /// Builds one row for the order, attaches it to the parent and then recurses into that order's
    /// own sub-orders, so the tree follows the nesting depth first.
    /// </summary>
    private void AppendUnterAufträge(Fertigungsauftrag unterauftrag, object parentlvi)
    {
      // Any other parent type returns here, so neither this order nor its subtree is added.
      if (!(parentlvi is System.Windows.Forms.TreeListViewItem || parentlvi is PPSComponentTreeView))
        return;

      System.Windows.Forms.TreeListViewItem lvi =
          new TreeListViewItem(new String[lvListeUnteraufträge.Columns.Count]);
      lvi.Tag = unterauftrag.ID;
      lvi.SubItems[chUAuftragNr.Index].Text = unterauftrag.Art.Kürzel + unterauftrag.AuftragNummer;
      lvi.SubItems[chUTechNr.Index].Text = unterauftrag.Technologie.Nummer;
      lvi.SubItems[chUStatus.Index].Text = unterauftrag.Status.Bezeichnung;
      lvi.SubItems[chUTechBezeichnung.Index].Text = unterauftrag.Technologie.Bezeichnung;
      lvi.SubItems[chUSoll.Index].Text = Format.NKSMinAnzeige(unterauftrag.Sollmenge);
      lvi.SubItems[chUZusatz.Index].Text = Format.NKSMinAnzeige(unterauftrag.Zusatzmenge);
      // Same reference quantity and color rule as for the root row.
      WertEinheit we = new WertEinheit(0m, unterauftrag.Sollmenge.AktEinheit);
      if (unterauftrag.HauptPosition != null)
      {
        we = unterauftrag.HauptPosition.IstMenge;
        lvi.SubItems[chUIst.Index].Text = Format.NKSMinAnzeige(unterauftrag.HauptPosition.IstMenge);
        lvi.SubItems[chUNacharbeit.Index].Text = Format.NKSMinAnzeige(unterauftrag.HauptPosition.Nacharbeit);
        lvi.SubItems[chUAusschuss.Index].Text = Format.NKSMinAnzeige(unterauftrag.HauptPosition.Ausschuss);
      }
      if (unterauftrag.WunschFertig != null)
        lvi.SubItems[chUFertigZum.Index].Text = unterauftrag.WunschFertig.Date.ToString("dd.MM.yy HH:mm");
      if (unterauftrag.EingesteuertAm != null)
        lvi.SubItems[chUEingesteuertAm.Index].Text = unterauftrag.EingesteuertAm.Date.ToString("dd.MM.yy HH:mm");
      if (unterauftrag.FertiggestelltAm != null)
        lvi.SubItems[chUFertigAm.Index].Text = unterauftrag.FertiggestelltAm.Date.ToString("dd.MM.yy HH:mm");
      lvi.SubItems[chUMaterialliste.Index].Text = unterauftrag.MaterialEntnahmeSchein != null ?
         "Ja" : "Nein";
      lvi.SubItems[chULohnschein.Index].Text = unterauftrag.LohnscheinGedruckt ? "Ja" : "Nein";
      lvi.SubItems[chUDurchlaufschein.Index].Text = unterauftrag.DurchlaufGedruckt ? "Ja" : "Nein";

      //Es werden nur Aufträge markiert, die wirklich Materialentnahmen hatten, nicht Preisliste.
      if (unterauftrag.MengeGesamt <= we)
      {
        PPS.PPSTreeListViewUtils.SetListViewItemColor(lvi, aktPPSEinrichtung.FarbeEntnommenesMaterial);
      }

      //Markierung des gerade im Fenster geöffneten Aufrages
      if (aktAuftrag.ID == unterauftrag.ID)
      {
        // Image 4 marks the row of the order currently open in this form.
        lvi.ImageIndex = 4;
      }

      // Each of the two accepted parent types gets its own cast, because their Items collections
      // are reached through different types.
      if (parentlvi is System.Windows.Forms.TreeListViewItem)
        ((System.Windows.Forms.TreeListViewItem)parentlvi).Items.Add(lvi);
      else
        ((PPSComponentTreeView)parentlvi).Items.Add(lvi);

      // Each child is appended under the row just created, so it sits one level deeper.
      foreach (Fertigungsauftrag auftrag in unterauftrag.UnterAufträge)
      {
        AppendUnterAufträge(auftrag, lvi);
      }
    }

    /// <summary>
    /// Only acts when exactly one row is selected.
    /// </summary>
    private void OnUnterauftrag_DoubleClick(object sender, EventArgs e)
    {
      if (lvListeUnteraufträge.SelectedIndices.Count == 1)
      {
        try
        {
          // The Tag is always an int order ID, set when the row was built.
          int id = (int)lvListeUnteraufträge.SelectedItems[0].Tag;
          if (DatensatzToolkit.IsValidID(id))
          {
            // The order is loaded fresh by ID and put into edit mode before the same form type
            // opens it as a modal dialog, which is disposed when it closes.
            Fertigungsauftrag auftrag = new Fertigungsauftrag(id);
            auftrag.QueryEditmode();
            using (FertigungsauftragEditForm frmFertigungsauftrag = new FertigungsauftragEditForm(auftrag))
            {
              frmFertigungsauftrag.ShowDialog();
            }
            // Resetting the sub-order cache and rootAuftrag makes the refresh reload the root and
            // its whole tree, so changes made in the dialog appear.
            aktAuftrag.ResetUnteraufträge();
            rootAuftrag = null;
            UpdateUnteraufträgeListView();
          }
        }
        catch (Exception ex)
        {
          // The error text is translated with the exception message as its argument.
          MessageBox.Show(Sprachtools.Translate("Fehler beim Öffnen des Fertigungsauftrages. {0}", ex.Message));
          // Clears the root's sub-order collection before the tree is redrawn.
          rootAuftrag.UnterAufträge.Clear();
          UpdateUnteraufträgeListView();
        }
      }
    }

    /// <summary>
    /// Marks the short text as changed only when a multilingual text object is loaded.
    /// </summary>
    private void tabSprachenKurztext_ContentChanged(object sender, System.EventArgs e)
    {
      if (tabSprachenKurztext.MehrsprachenText != null)
        kurztextGeändert = true;
    }

    /// <summary>
    /// Marks the long text as changed under the same condition.
    /// </summary>
    private void tabSprachenLangtext_ContentChanged(object sender, System.EventArgs e)
    {
      if (tabSprachenLangtext.MehrsprachenText != null)
        langtextGeändert = true;
    }

    /// <summary>
    /// Saves only when the short text was flagged; the flag is reset either way, so a second call
    /// does not save again.
    /// </summary>
    private void tabSprachenKurztextSpeichern()
    {

      if (kurztextGeändert == true)
        tabSprachenKurztext.Speichern();
      kurztextGeändert = false;
    }

    /// <summary>
    /// Saves only when the long text was flagged and resets the flag in either case.
    /// </summary>
    private void tabSprachenLangtextSpeichern()
    {

      if (langtextGeändert == true)
        tabSprachenLangtext.Speichern();
      langtextGeändert = false;
    }

    /// <summary>
    /// Switches to tab index 2, but only when an order with a technology is open.
    /// </summary>
    private void tbKurztext_DoubleClick(object sender, System.EventArgs e)
    {
      if (aktAuftrag != null && aktAuftrag.Technologie != null)
        tcFormular.SelectedIndex = 2;
    }

    /// <summary>
    /// Shows the short text in the current client's language as one line of plain text. A temporary
    /// RichTextBox turns the RTF into plain text, and newlines, tabs and carriage returns become
    /// spaces. If that conversion throws, the previous text stays. A missing text for that language
    /// clears the box, and no text object at all leaves the box unchanged.
    /// </summary>
    private void kurztextVorschau()
    {
      if (tabSprachenKurztext.MehrsprachenText != null)
      {
        string kurztextRtf;
        kurztextRtf = tabSprachenKurztext.MehrsprachenText[User.Current.Mandant.SprachID];
        if (kurztextRtf != null)
        {
          try
          {
            using (RichTextBox kt = new RichTextBox())
            {
              kt.Rtf = kurztextRtf;
              tbKurztext.Text = kt.Text.Replace("\n", " ").Replace("\t", " ").Replace("\r", " ");
            }
          }
          catch { }
        }
        else
          tbKurztext.Text = "";
      }
    }

    /// <summary>
    /// DialogResult is checked before the dialog is shown, so only a value set while it was being
    /// built can stop it from opening. The form is reloaded only after an OK result.
    /// </summary>
    private void buBDEKorrektur_Click(object sender, System.EventArgs e)
    {
      if (aktAuftrag != null)
      {
        using (PPS.Fertigungsaufträge.BDE.BDEKorrekturDialog dlg = new PPS.Fertigungsaufträge.BDE.BDEKorrekturDialog(aktAuftrag, false))
        {
        if (dlg.DialogResult != DialogResult.Abort)
        {
          dlg.ShowDialog(this);
          if (dlg.DialogResult == DialogResult.OK)
          {
            MaskenLaden();
          }
        }
        }
      }
    }

    /// <summary>
    /// Selecting the sub-order tab removes the quantity and stock tabs and renames the structure
    /// tab. Selecting the structure tab adds the three back at the end; the Contains check keeps
    /// them from being added twice. Each evaluation tab loads its data for the open order when it
    /// is selected.
    /// </summary>
    private void tcGanzUnten_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (aktAuftrag != null)
      {
        if (tcGanzUnten.SelectedTab == tpUnteraufträge)
        {
          tcGanzUnten.TabPages.Remove(tpMenge);
          tcGanzUnten.TabPages.Remove(tpLager);
          tcGanzUnten.TabPages.Remove(tpLagerStruktur);

          tpStruktur.Text = "Mengenübersicht";
        }
        else if (tcGanzUnten.SelectedTab == tpStruktur)
        {
          if (!tcGanzUnten.TabPages.Contains(tpMenge))
          {
            tcGanzUnten.TabPages.Add(tpMenge);
            tcGanzUnten.TabPages.Add(tpLager);
            tcGanzUnten.TabPages.Add(tpLagerStruktur);
          }

          tpStruktur.Text = "Strukturstückliste";
          ucStruktur.FertigungsauftragAnzeigen(aktAuftrag, Enumerations.MengenAuswertArt.StrukturStückliste);
        }
        else if (tcGanzUnten.SelectedTab == tpMenge)
        {
          ucMengen.FertigungsauftragAnzeigen(aktAuftrag, Enumerations.MengenAuswertArt.MengenStückliste);

        }
        else if (tcGanzUnten.SelectedTab == tpLager)
        {
          ucLager.FertigungsauftragAnzeigen(aktAuftrag, Enumerations.MengenAuswertArt.LagerÜbersicht);
        }
        else if (tcGanzUnten.SelectedTab == tpLagerStruktur)
        {
          ucLagerStruktur.FertigungsauftragAnzeigen(aktAuftrag, Enumerations.MengenAuswertArt.LagerStrukturÜbersicht);
        }
      }
    }

    /// <summary>
    /// Time values are written with Time2String, limited by the facility's largest time unit; all
    /// other units use NKSMinAnzeige. The value and its unit must not be null.
    /// </summary>
    private static string WertString(WertEinheit we)
    {
      if (we.AktEinheit.Kategorie == EinheitKategorie.Zeit)
        return WertEinheit.Time2String(we, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
      else
        return Format.NKSMinAnzeige(we);
    }

    /// <summary>
    /// Shrinks boxes to the tab height minus fixed margins. For example, at a height of 400 the
    /// print-status box gets max(70, 140) = 140; at 300 it gets the minimum of 70. groupBox4 has no
    /// minimum. gbZeitenKosten takes groupBox4's width and the height minus 216 minus at least 70.
    /// </summary>
    private void tcFormular_Resize(object sender, System.EventArgs e)
    {
      if (tcFormular.Height - 260 < fenvitoSplitter2.Location.Y)
        gbDruckstatus.Size = new Size(gbDruckstatus.Size.Width, Math.Max(70, tcFormular.Height - 260));
      if (tcFormular.Height - 260 < spMengenKosten.Location.Y)
        groupBox4.Size = new Size(groupBox4.Size.Width, tcFormular.Height - 260);
      if (tcFormular.Height - 200 < spZeiterfassung.Location.Y)
        gbZeitenKosten.Size = new Size(groupBox4.Size.Width, tcFormular.Height - 216 - Math.Max(70, groupBox4.Size.Height));

    }

    /// <summary>
    /// Keeps the position list at least 100 high. If it shrinks to 80, the lower tab control loses
    /// 20, the splitter moves to Y 100, the tab control goes below the splitter and the list is set
    /// back to 100.
    /// </summary>
    private void groupBox12_Resize(object sender, System.EventArgs e)
    {
      if (lvPositionen.Height < 100)
      {
        tcGanzUnten.Height += lvPositionen.Height - 100;
        fenvitoSplitter1.Location = new Point(fenvitoSplitter1.Location.X, 100);
        tcGanzUnten.Location = new Point(tcGanzUnten.Location.X, fenvitoSplitter1.Height + 100);
        lvPositionen.Height = 100;
      }
    }
	}


  /// <summary>
  /// In dieser Klasse werden Werte des FA gesichert. Mit Hilfe dieser
  /// Typen wird überprüft, ob die Werte geändert wurden. In diesem Fall
  /// erhält man einen Eintrag in der Historie.
  /// </summary>
  class FADummyFürHistoryMeldung
  {

    //Dient zum Vergleich mit vollnumemr des aktuellen FA.
    private string vollnummer;

    //Korrespondiert mit der FA id.
    private int id;

    //Attribute, die im bisherigen FA gesichere Werte darstellen
    //und welche verglichen werden
    private WertEinheit sollmenge;
    private WertEinheit zusatzmenge;
    /// <summary>
    /// Holds the strategy's Bezeichnung text, which EintragHistory compares as a string.
    /// </summary>
    private string ausschussstrategie;
    /// <summary>
    /// This date and the next two hold a default DateTime when the order had no value for them.
    /// </summary>
    private DateTime fastart;
    private DateTime faende;
    private DateTime einsteuernbis;

    //Die Druckoption, wie oft soll was gedruckt werden wird in
    //dieser Variable gesichert.
    private int druckoptionen;

    //Falls isnew true ist, dann ist das das erste speichern und die
    //eintragshistory-Funktion braucht nicht aufgerufen zu werden.
    private bool isnew;

    //Falls der Status geändert wurde wird modified behandelt werden.
    private bool modified;

    /// <summary>
    /// Konstruktor, erzeugt Objekte der Klasse 
    /// FADummyFürHistoryMeldung, die dazu dienen, die FA-Werte
    /// vor einer Änderung zu sichern.
    /// </summary>
    public FADummyFürHistoryMeldung()
    {
      // Gives every field a defined value, so a new snapshot can be compared before all of its
      // fields are set.
      vollnummer = "";

      id = 0;

      sollmenge = new WertEinheit();
      zusatzmenge = new WertEinheit();
      ausschussstrategie = "";
      fastart = new DateTime();
      faende = new DateTime();
      einsteuernbis = new DateTime();
      druckoptionen = 0;

      isnew = false;
      modified = false;
    }

    /// <summary>
    /// Get- und Set-Methode der Eigenschaft vollnummer.
    /// </summary>
    public string Vollnummer
    {
      get { return vollnummer; }
      set { vollnummer = value; }
    }

    /// <summary>
    /// Get- und Set-Methode der ID.
    /// </summary>
    public int ID
    {
      get { return id; }
      set { id = value; }
    }

    /// <summary>
    /// Get- und Set-Methode der Sollmenge.
    /// </summary>
    public WertEinheit Sollmenge
    {
      get { return sollmenge; }
      set { sollmenge = value; }
    }

    /// <summary>
    /// Get- und Set-Methode der Zusatzmenge.
    /// </summary>
    public WertEinheit Zusatzmenge
    {
      get { return zusatzmenge; }
      set { zusatzmenge = value; }
    }

    /// <summary>
    /// Get- und Set-Methode der Ausschussstrategie.
    /// </summary>
    public string Ausschussstrategie
    {
      get { return ausschussstrategie; }
      set { ausschussstrategie = value; }
    }

    /// <summary>
    /// Get- und Set-Methode der FA_Start.
    /// </summary>
    public DateTime FA_Start
    {
      get { return fastart; }
      set { fastart = value; }
    }

    /// <summary>
    /// Get- und Set-Methode des FA_Endes.
    /// </summary>
    public DateTime FA_Ende
    {
      get { return faende; }
      set { faende = value; }
    }

    /// <summary>
    /// Get- und Set-Methode des EinsteurernBis-Datums.
    /// </summary>
    public DateTime EinsteuernBis
    {
      get { return einsteuernbis; }
      set { einsteuernbis = value; }
    }

    /// <summary>
    /// Get- und Set-Methode der Druckoptionen.
    /// </summary>
    public int Druckoptionen
    {
      get { return druckoptionen; }
      set { druckoptionen = value; }
    }

    /// <summary>
    /// Get- und Set-Methode der IsNeu Eigenschaft.
    /// </summary>
    public bool IsNew
    {
      get { return isnew; }
      set { isnew = value; }
    }

    /// <summary>
    /// Get- und Set-Methode der Modified Eigenschaft.
    /// </summary>
    public bool Modified
    {
      get { return modified; }
      set { modified = value; }
    }
  }
}
