/*
 * Fills the production-order search panel's result rows and reacts to its filter controls.
 * ProcessQueryItem builds one result row from a search record. It also runs two extra queries: one
 * for the linked customers and order numbers, one for whether any assembly technology exists. It
 * sets a deadline image on the row and stores the order ID in the row's Tag. Most filter handlers
 * forward to OnBenutzereingabe or SucheBeginnenBeiAutoSuche. Selecting a result reads that Tag
 * back, walks up to the root order with FindRoot, and rebuilds the lvUnterauftraege tree from the
 * root and its sub-orders through AppendUnterAufträge.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using WindowsControlLibrary;
using Benutzerverwaltung;

using Fenvito;

namespace PPS.Fertigungsaufträge
{
    public partial class FertigungsauftragSuchPanel : WindowsControlLibrary.SuchPanel
    {
        // Methoden
        private void ProcessQueryItem(System.Windows.Forms.ListViewItem lvi, WindowsControlLibrary.Data.DataRecordEx dr)
        {
            // Collects every distinct customer and purchase document linked to this order through
            // feauftragbelegzuordnung, sorted by company name, so several customers end up in one
            // cell separated by "; ".
            string strsql = "";
            //AN-Nummer
            strsql = "SELECT DISTINCT kd.aFirm1, fabz.wawiBelegID, eb.belegnummer, eb.aBelegNummer2 AS belegnummer2 ";
            strsql += "FROM feauftragbelegzuordnung fabz ";
            strsql += "JOIN bestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = fabz.BestellungArtikelPositionenID ";
            strsql += "JOIN einkaufbeleg eb ON bap.bestellungID = eb.belegID ";
            strsql += "JOIN kunden kd ON eb.geschaeftspartnerID = kd.kundenID ";
            strsql += "WHERE fabz.FEAUftragID = " + dr.GetInt32("AuftragID");
            strsql += " ORDER BY kd.aFirm1";
            // The customer and order number columns are cleared before appending because the loop
            // below adds with +=, and a reused item would otherwise collect the values a second time.
            lvi.SubItems[this.chKunde.Index].Text = "";
            lvi.SubItems[this.chAuftrag.Index].Text = "";
            lvi.SubItems[this.chKundenauftragsnummer.Index].Text = "";
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(strsql))
            {
                // The counter starts at the reported row count and is decremented once per row, so
                // the last row gets no trailing separator. With 3 rows, the first decrement gives
                // 2 (separator), then 1 (separator), then 0 (none).
                int count = reader.Rows;
                while (reader.Read())
                {
                    // Only this line decrements count, so the two lines below must stay after it,
                    // or their separator test would be one row behind.
                    lvi.SubItems[this.chKunde.Index].Text += reader.GetString("aFirm1") + ((--count > 0)? "; ": "");
                    lvi.SubItems[this.chAuftrag.Index].Text += reader.GetInt64("belegnummer") + ((count > 0) ? "; " : "");
                    // An empty second order number gets no separator, so rows without one add
                    // nothing to this cell.
                    lvi.SubItems[this.chKundenauftragsnummer.Index].Text += reader.GetString("belegnummer2") + ((count > 0 && reader.GetString("belegnummer2")!="") ? "; " : "");
                }
            }        

            //Baugruppe
            strsql = "";
            // The assembly column asks only whether any position of this order has a technology
            // assigned.
            strsql += "SELECT DISTINCT tpmz.TechnologieID ";
            strsql += "FROM techposmatzuordnung tpmz ";
            strsql += "JOIN fertigungsauftragsposition fap ON fap.TechPosMatID = tpmz.TechPosMatZuordnungID ";
            strsql += "WHERE fap.AuftragID = " + dr.GetInt32("AuftragID");
            // Defaults to "nein" and switches to "ja" at the first non-null TechnologieID; the
            // loop then stops because one match decides the result.
            lvi.SubItems[this.chBaugruppe.Index].Text = "nein";
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(strsql))
            {
                while (reader.Read())
                {
                    if (!reader.IsDBNull("TechnologieID"))
                    {
                        lvi.SubItems[this.chBaugruppe.Index].Text = "ja";
                        break;
                    }
                }
            }

            string infotext = "";

            lvi.SubItems[chStatus.Index].Text = Enum.FertigungsauftragStatus.GetByID(dr.GetInt32("eStatus")).Bezeichnung_Translate;
            // The displayed order number is the kind abbreviation from eArt followed directly by
            // aAuftragnummer.
            lvi.SubItems[chAuftragnummer.Index].Text = Fenvito.Globalization.Sprachtools.Translate("{0}{1}", Enum.FertigungsauftragArt.GetAuftragArtKürzel(dr.GetInt32("eArt")), dr.GetString("aAuftragnummer"));
            lvi.SubItems[chTechnologienummer.Index].Text = dr.GetString("aTechnologienummer");
            lvi.SubItems[chBezeichnung.Index].Text = dr.GetString("aBezeichnung");
            lvi.SubItems[chBezeichnung2.Index].Text = dr.GetString("aBez2");
            lvi.SubItems[chZeichnungsNummer.Index].Text = dr.GetString("aZeichnungsNummer");

            lvi.SubItems[chPositionen.Index].Text = dr.GetInt32("Positionen").ToString();

            lvi.SubItems[chArchiv.Index].Text = dr.GetBoolean("bArchiv")?"Ja":"Nein";

            // "n0" formats the percentage without decimals, so 87.6 is shown as "88%".
            lvi.SubItems[chFertigZuProzent.Index].Text = Fenvito.Globalization.Sprachtools.Translate("{0}%", dr.GetDecimal("FertigProzent").ToString("n0"));            
            // Quantities are read as WertEinheit values, but only the numeric Wert is shown,
            // formatted by NKSMinAnzeige; the unit is not displayed.
            lvi.SubItems[this.chGutmenge.Index].Text = Fenvito.Format.NKSMinAnzeige(WE.GetWertEinheit(dr, "fpGutmenge").Wert);
            lvi.SubItems[this.chSollmenge.Index].Text = Fenvito.Format.NKSMinAnzeige(WE.GetWertEinheit(dr, "fpSollmenge").Wert);
            lvi.SubItems[this.chZusatzmenge.Index].Text = Fenvito.Format.NKSMinAnzeige(WE.GetWertEinheit(dr, "fpZusatzmenge").Wert);
            lvi.SubItems[this.chNacharbeit.Index].Text = Fenvito.Format.NKSMinAnzeige(WE.GetWertEinheit(dr, "fpNacharbeit").Wert);
            lvi.SubItems[this.chAusschuss.Index].Text = Fenvito.Format.NKSMinAnzeige(WE.GetWertEinheit(dr, "fpAusschuss").Wert);
            lvi.SubItems[this.chMaterialscheine.Index].Text = dr.GetBoolean("bMaterialschein")?"Ja":"Nein";
            lvi.SubItems[this.chLohnscheine.Index].Text = dr.GetBoolean("bLohnschein") ? "Ja" : "Nein";
            lvi.SubItems[this.chKooperationaufträge.Index].Text = dr.GetBoolean("bKooperation") ? "Ja" : "Nein";
            lvi.SubItems[this.chProdDLSchein.Index].Text = dr.GetBoolean("bDurchlauf") ? "Ja" : "Nein";

            // First and last name are joined with a space and then trimmed, so a missing part
            // leaves no stray space and two missing parts leave an empty cell.
            infotext = dr.GetNullsafeString("bVName") + " " + dr.GetNullsafeString("bName");
            lvi.SubItems[this.chBearbeiter.Index].Text = infotext.Trim();
            infotext = dr.GetNullsafeString("aVName") + " " + dr.GetNullsafeString("aName");
            lvi.SubItems[this.chErstelltVon.Index].Text = infotext.Trim();


            // Each date cell is written only when the record holds a date and is otherwise left as
            // it is. The first three dates are tested through GetFenvitoDate against null, the
            // last three through IsDBNull.
            if (dr.GetFenvitoDate("dateWunschFertig") != null)
                lvi.SubItems[this.chWunschEnde.Index].Text = dr.GetFenvitoDate("dateWunschFertig").Date.ToShortDateString();

            if (dr.GetFenvitoDate("dateLieferfrist") != null)
                lvi.SubItems[this.chLiefernBis.Index].Text = dr.GetFenvitoDate("dateLieferfrist").Date.ToShortDateString();

            if (dr.GetFenvitoDate("dateWunschStart") != null)
                lvi.SubItems[this.chWunschstart.Index].Text = dr.GetFenvitoDate("dateWunschStart").Date.ToShortDateString();

            if (!dr.IsDBNull("dateEingesteuert"))
                lvi.SubItems[this.chEingesteuertAm.Index].Text = dr.GetFenvitoDate("dateEingesteuert").Date.ToShortDateString();
            

            if (!dr.IsDBNull("dateFruehester"))
                lvi.SubItems[this.chFertigZum.Index].Text = dr.GetFenvitoDate("dateFruehester").Date.ToShortDateString();


            if (!dr.IsDBNull("dateFertiggestellt"))
                lvi.SubItems[this.chFertiggestelltAm.Index].Text = dr.GetFenvitoDate("dateFertiggestellt").Date.ToShortDateString();


            //Auftragstyp und Ampeln setzen!
            if (dr.GetInt32("bFertigungsauftragtyp") == 0)//Angebot
            {
                // Type 0 is shown as "AN". Its deadline image is compared against the offer expiry
                // setting AblaufAngebotWE, and the order status does not matter here.
                lvi.SubItems[this.chTyp.Index].Text = Fenvito.Globalization.Sprachtools.Translate("AN");
                if (dr.GetFenvitoDate("dateLieferfrist") != null)
                {
                    // The current time comes from the database connection, not the local clock, so
                    // every client compares against the same time. A delivery deadline that has
                    // already passed gives image 1.
                    if (User.Current.Datenbankverbindung.GetDateTime() > dr.GetDateTime("dateLieferfrist"))
                    {
                        lvi.ImageIndex = 1;
                    }
                    else
                    {
                        // The setting is converted to unit 14 and its value is added as days to
                        // the current time. With a deadline 3 days away and a value of 5, now plus
                        // 5 days lies past the deadline, so image 0 is set. A deadline 10 days
                        // away leaves the image unchanged.
                        WertEinheit zeitraum = ppsEinrichtung.AblaufAngebotWE.ConvertTo(Einheiten.GetEinheitByID(14), true);
                        if (User.Current.Datenbankverbindung.GetDateTime().AddDays((double)zeitraum.Wert) > dr.GetDateTime("dateLieferfrist"))
                            lvi.ImageIndex = 0;
                    }

                }
            }
            else//Aufrag
            {
                // Every other type is shown as "AU". Here the deadline images use
                // AblaufWunschendeWE and are skipped entirely for orders whose status is
                // Abgeschlossen.
                lvi.SubItems[this.chTyp.Index].Text = Fenvito.Globalization.Sprachtools.Translate("AU");
				if (dr.GetFenvitoDate("dateLieferfrist") != null && Enum.FertigungsauftragStatus.GetByID(dr.GetInt32("eStatus")) != Enum.FertigungsauftragStatus.Abgeschlossen)
                {
                    if (User.Current.Datenbankverbindung.GetDateTime() > dr.GetDateTime("dateLieferfrist"))
                    {
                        lvi.ImageIndex = 1;
                    }
                    else
                    {
                        WertEinheit zeitraum = ppsEinrichtung.AblaufWunschendeWE.ConvertTo(Einheiten.GetEinheitByID(14), true);
                        if (User.Current.Datenbankverbindung.GetDateTime().AddDays((double)zeitraum.Wert) > dr.GetDateTime("dateLieferfrist"))
                            lvi.ImageIndex = 0;
                    }

                }
            }

            // The order ID in Tag is what vlvSearchResults_SelectedIndexChanged and
            // UpdateUnteraufträgeListView cast back to int, so it must stay an int.
            lvi.Tag = dr.GetInt32("AuftragID");

            // Custom columns are refreshed last, after all built-in columns of the row have been
            // filled.
            RefreshCustomColumns(lvi);
        }

        private void tbSuche_TextChanged(object sender, System.EventArgs e)
        {
            // These control handlers all forward to the shared OnBenutzereingabe handler, with the
            // original sender and event arguments.
            this.OnBenutzereingabe(sender, e);
        }

        private void cobSuchfelder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }

        private void cobArt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }

        private void cbAbgeschlossen_CheckedChanged(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }

        private void cbErstellt_CheckedChanged(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }

        private void cbDisponiert_CheckedChanged(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }

        private void cbEinstellungenSpeichern_CheckedChanged(object sender, System.EventArgs e)
        {
            // Ticking the box saves the current search settings at once; unticking it deletes the
            // saved settings.
            if (this.cbEinstellungenSpeichern.Checked)
            {
                this.speichereSuchEinstellungen();
            }
            else
            {
                this.löscheSucheinstellungen();
            }
        }

        private void cbTerminiert_CheckedChanged(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }

        private void cbEingesteuert_CheckedChanged(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }

        private void cbAusgesteuert_CheckedChanged(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }

        private void ucEinzusteuern_ContentChanged(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }

        private void ucLiefernBis_ContentChanged(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }

        private void ucFertig_ContentChanged(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }

        private void buErweitern_Click(object sender, System.EventArgs e)
        {
            // Passes the button itself to OnErweitern.
            this.OnErweitern(this.buErweitern);
        }

        private void tbFertiggestelltZu_ContentChanged(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }

        private void cbArchiviert_CheckedChanged(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }

        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // There is one results list, and it is moved into the group box of the selected tab.
            // Adding a WinForms control to another Controls collection takes it out of its
            // previous parent.
            if (this.tabControl1.SelectedTab == this.tabAlleAufträge)
            {
                this.gbAlleAufträge.Controls.Add(this.vlvSearchResults);
            }
            else if (this.tabControl1.SelectedTab == this.tabAngebote)
            {
                this.gbAngebote.Controls.Add(this.vlvSearchResults);
            }
            else if (this.tabControl1.SelectedTab == this.tabStruktur)
            {
                this.gbErgebnisse.Controls.Add(this.vlvSearchResults);
            }

            // After the list has been moved, a search is started if automatic search applies.
            this.SucheBeginnenBeiAutoSuche();
        }

		private void ucMaterial_AuswahlGeändert(object sender, System.EventArgs e)
		{
			// Material and customer selection start the automatic search directly instead of going
			// through OnBenutzereingabe.
			this.SucheBeginnenBeiAutoSuche();
		}

		private void ucKunde_AuswahlGeändert(object sender, System.EventArgs e)
		{
			this.SucheBeginnenBeiAutoSuche();
		}

        private void rbLEFalle_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for both the radio button losing the check and the one gaining
            // it. Testing Checked lets only the newly selected button start a search, so a switch
            // searches once, and isLoading suppresses searches while settings are being loaded.
            if (!isLoading && this.rbLEFalle.Checked)
            {
                SucheBeginnenBeiAutoSuche();
            }
        }

        private void rbLEFnichtVollständig_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading && this.rbLEFnichtVollständig.Checked)
            {
                SucheBeginnenBeiAutoSuche();
            }
        }

        private void rbLEFschon_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading && this.rbLEFschon.Checked)
            {
                SucheBeginnenBeiAutoSuche();
            }
        }

        private void rbLEFnochNicht_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading && this.rbLEFnochNicht.Checked)
            {
                SucheBeginnenBeiAutoSuche();
            }
        }

        #region Sonstiges
        private int FindRoot(int auftragID)
        {

            // Reads the root column of the given order; the condition also leaves out rows whose
            // root is the text 'NULL'.
            string strsql = @"SELECT fa.root 
                            FROM fertigungsauftrag fa
                            WHERE fa.AuftragID = " + auftragID + @" AND fa.root!='NULL'";
            // FindRoot follows root links recursively and returns the last ID for which no row
            // came back. If order 30 has root 20 and order 20 returns no row, FindRoot(30) calls
            // FindRoot(20), which returns 20.
            using (IDataReaderEx reader = dbConn.getResultReaderEx(strsql))
            {
                while (reader.Read())
                {
                    // Only the first row is used, because the return leaves the loop at once.
                    return FindRoot(reader.GetInt32("root"));
                }
            }
            return auftragID;
        }


        private void vlvSearchResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the first selected item is used, and nothing happens when the selection is
            // empty.
            if (this.vlvSearchResults.SelectedItems.Count != 0)
                this.UpdateUnteraufträgeListView((int)this.vlvSearchResults.SelectedItems[0].Tag);
        }


        private void UpdateUnteraufträgeListView(int auftragID)
        {
            // The root is determined before the list is cleared. The list is emptied even when no
            // result is selected, and BeginUpdate is only called after that check, so the early
            // return needs no EndUpdate.
            int oberauftragID = FindRoot(auftragID);
            lvUnterauftraege.Empty();
            if (this.vlvSearchResults.SelectedItems.Count == 0)
            {
                return;
            }
            this.lvUnterauftraege.BeginUpdate();


            // Reads the root order with only its top-level positions (OberPositionID null). Its
            // good quantity is computed as fpIstmenge plus fpMehrarbeit and carries the unit of
            // fpIstmenge.
            string sql = "SELECT fa.AuftragID, fa.eArt, fa.eStatus, fa.aAuftragnummer, fa.fpSollmenge, fa.fpSollmengeWE, fa.fpZusatzmenge, fa.fpZusatzmengeWE, fa.dateWunschfertig, fa.dateEingesteuert, fa.dateFertiggestellt, fa.bMaterialschein, fa.bLohnschein, fa.bKooperation, fa.bDurchlauf, t.aTechnologieNummer, t.aBezeichnung, (fap.fpIstmenge+fap.fpMehrarbeit) AS fpGutmenge, fap.fpIstmengeWE AS fpGutmengeWE, fap.fpNacharbeit, fap.fpNacharbeitWE, fap.fpAusschuss, fap.fpAusschussWE ";
            sql += "FROM fertigungsauftrag fa ";
            sql += "INNER JOIN Technologie t ON fa.TechnologieID = t.TechnologieID ";
            sql += "INNER JOIN FertigungsauftragsPosition fap ON fap.AuftragID = fa.AuftragID AND fap.OberPositionID is Null ";
            sql += "WHERE fa.AuftragID = " + oberauftragID;
            using (IDataReaderEx Sr2 = dbConn.getResultReaderEx(sql))
            {
                while (Sr2.Read())
                {
                    // The item is created with one empty string per column, so every SubItems
                    // index used below exists.
                    System.Windows.Forms.TreeListViewItem tlvi = new TreeListViewItem(new string[this.lvUnterauftraege.Columns.Count]);
                    WertEinheit gutMenge = null; 
                    WertEinheit NacharbeitsMenge =null;
                    WertEinheit AusschussMenge = null;

                    // The order-number cell is built the same way as in the result list, from the
                    // kind abbreviation followed by the number, with either part skipped when
                    // null.
                    tlvi.SubItems[this.chUAuftragsNr.Index].Text = "";
                    if (!Sr2.IsDBNull("eArt"))
                    {
                        tlvi.SubItems[this.chUAuftragsNr.Index].Text += Enum.FertigungsauftragArt.GetAuftragArtKürzel(Sr2.GetInt32("eArt"));
                    }
                    if (!Sr2.IsDBNull("aAuftragNummer"))
                    {
                        tlvi.SubItems[this.chUAuftragsNr.Index].Text += Sr2.GetString("aAuftragnummer");
                    }
                    if (!Sr2.IsDBNull("eStatus"))
                    {
                        Enum.FertigungsauftragStatus theActStatus = Enum.FertigungsauftragStatus.GetByID(Sr2.GetNullsafeInt("eStatus"));
                        tlvi.SubItems[this.chUStatus.Index].Text = theActStatus.Bezeichnung;
                    }
                    if (!Sr2.IsDBNull("aTechnologieNummer"))
                    {
                        tlvi.SubItems[this.chUTechNr.Index].Text = Sr2.GetString("aTechnologieNummer");
                    }
                    if (!Sr2.IsDBNull("aBezeichnung"))
                    {
                        tlvi.SubItems[this.chUTechBezeichnung.Index].Text = Sr2.GetString("aBezeichnung");
                    }
                    // gutMenge holds the target quantity, NacharbeitsMenge the additional
                    // quantity, and AusschussMenge the computed good quantity. All three stay null
                    // when their column is null, which turns off the colouring check below.
                    if (!Sr2.IsDBNull("fpSollmenge"))
                    {
                        gutMenge = WE.GetWertEinheit(Sr2, "fpSollmenge");
                        tlvi.SubItems[this.chUSoll.Index].Text = Fenvito.Format.NKSMinAnzeige(gutMenge.Wert);
                    }
                    if (!Sr2.IsDBNull("fpZusatzmenge"))
                    {
                        NacharbeitsMenge = WE.GetWertEinheit(Sr2, "fpZusatzmenge");
                        tlvi.SubItems[this.chUZusatz.Index].Text = Fenvito.Format.NKSMinAnzeige(NacharbeitsMenge.Wert);
                    }
                    if (!Sr2.IsDBNull("fpGutmenge"))
                    {
                        AusschussMenge = WE.GetWertEinheit(Sr2, "fpGutmenge");
                        tlvi.SubItems[this.chUGut.Index].Text = Fenvito.Format.NKSMinAnzeige(AusschussMenge.Wert);
                    }
                    if (!Sr2.IsDBNull("fpNacharbeit"))
                    {
                        tlvi.SubItems[this.chUNacharbeit.Index].Text = Fenvito.Format.NKSMinAnzeige(WE.GetWertEinheit(Sr2, "fpNacharbeit").Wert);
                    }
                    if (!Sr2.IsDBNull("fpAusschuss"))
                    {
                        tlvi.SubItems[this.chUAuschuss.Index].Text = Fenvito.Format.NKSMinAnzeige(WE.GetWertEinheit(Sr2, "fpAusschuss").Wert);
                    }
                    if (!Sr2.IsDBNull("dateWunschfertig"))
                    {
                        tlvi.SubItems[this.chUFertigZum.Index].Text = Sr2.GetFenvitoDate("dateWunschfertig").Date.ToShortDateString();
                    }
                    if (!Sr2.IsDBNull("dateEingesteuert"))
                    {
                        tlvi.SubItems[this.chUEingesteuertAm.Index].Text = Sr2.GetFenvitoDate("dateEingesteuert").Date.ToShortDateString();
                    }
                    if (!Sr2.IsDBNull("dateFertiggestellt"))
                    {
                        tlvi.SubItems[this.chUFertigAm.Index].Text = Sr2.GetFenvitoDate("dateFertiggestellt").Date.ToShortDateString();
                    }

                    // A null flag is shown as "Nein", the same as false.
                    if (!Sr2.IsDBNull("bMaterialschein"))
                    {
                        tlvi.SubItems[this.chUMaterialliste.Index].Text = Sr2.GetBoolean("bMaterialschein") ? "Ja" : "Nein";
                    }
                    else
                    {
                        tlvi.SubItems[this.chUMaterialliste.Index].Text = "Nein";
                    }

                    if (!Sr2.IsDBNull("bLohnschein"))
                    {
                        tlvi.SubItems[this.chULohnschein.Index].Text = Sr2.GetBoolean("bLohnschein") ? "Ja" : "Nein";
                    }
                    else
                    {
                        tlvi.SubItems[this.chULohnschein.Index].Text = "Nein";
                    }
                    if (!Sr2.IsDBNull("bKooperation"))
                    {
                        tlvi.SubItems[this.chUKooperation.Index].Text = Sr2.GetBoolean("bKooperation") ? "Ja" : "Nein";
                    }
                    else
                    {
                        tlvi.SubItems[this.chUKooperation.Index].Text = "Nein";
                    }
                    if (!Sr2.IsDBNull("bDurchlauf"))
                    {
                        tlvi.SubItems[this.chUDurchlaufschein.Index].Text = Sr2.GetBoolean("bDurchlauf") ? "Ja" : "Nein";
                    }
                    else
                    {
                        tlvi.SubItems[this.chUDurchlaufschein.Index].Text = "Nein";
                    }
                    // Target and additional quantity are added with the WertEinheit + operator.
                    // The sum is then compared with the good quantity.
                    if (gutMenge != null && NacharbeitsMenge != null)
                    {
                        gutMenge += NacharbeitsMenge;
                    }
                    if (gutMenge != null && AusschussMenge != null)
                    {
                        // When the good quantity reaches the target plus the additional quantity,
                        // the row gets the FarbeEntnommenesMaterial colour. With target 10,
                        // additional 2 and good 12, the test 12 <= 12 holds and the row is
                        // coloured.
                        if (gutMenge <= AusschussMenge)
                        {

                            PPSTreeListViewUtils.SetListViewItemColor(tlvi, ppsEinrichtung.FarbeEntnommenesMaterial);

                        }
                    }
                    // Image 0 marks the tree row that belongs to the order selected in the search
                    // results.
                    if (Sr2.GetInt32("AuftragID") == (int)this.vlvSearchResults.SelectedItems[0].Tag)
                    {
                        tlvi.ImageIndex = 0;
                    }
                    tlvi.Tag = Sr2.GetInt32("AuftragID");

                    // The root row is added only when the selected order is not itself the root.
                    // Selecting order 30 with root 20 shows 20 with its sub-orders beneath it,
                    // while selecting root 20 lists its sub-orders at top level without a row for
                    // 20.
                    if (oberauftragID != auftragID)
                        this.lvUnterauftraege.Items.Add(tlvi);



                    sql = "SELECT fa.AuftragID, fa.eArt, fa.eStatus, fa.aAuftragnummer, fa.fpSollmenge, fa.fpSollmengeWE, fa.fpZusatzmenge, fa.fpZusatzmengeWE, fa.dateWunschfertig, fa.dateEingesteuert, fa.dateFertiggestellt, fa.bMaterialschein, fa.bLohnschein, fa.bKooperation, fa.bDurchlauf, t.aTechnologieNummer, t.aBezeichnung, (fap.fpIstmenge+fap.fpMehrarbeit) AS fpGutmenge, fap.fpIstmengeWE AS fpGutmengeWE, fap.fpNacharbeit, fap.fpNacharbeitWE, fap.fpAusschuss, fap.fpAusschussWE ";
                    sql += "FROM fertigungsauftrag fa ";
                    sql += "INNER JOIN Technologie t ON fa.TechnologieID = t.TechnologieID ";
                    sql += "INNER JOIN FertigungsauftragsPosition fap ON fap.AuftragID = fa.AuftragID AND fap.OberPositionID is Null ";
                    // Sub-orders are matched by root equal to this order's ID, leaving out an order
                    // that is its own root, using the same columns as the root query above.
                    sql += "WHERE fa.root = " + Sr2.GetInt32("AuftragID") + " AND fa.AuftragID <> fa.root";

                    // The sub-order query goes either into the list itself or under the root row,
                    // matching whether the root row was added above.
                    if (oberauftragID == auftragID)
                        AppendUnterAufträge(sql, this.lvUnterauftraege);
                    else
                        AppendUnterAufträge(sql, tlvi);
                }
            }

            // Ends the batched update begun before the query and expands every node, so nested
            // sub-orders are visible at once.
            this.lvUnterauftraege.EndUpdate();
            this.lvUnterauftraege.ExpandAll();
        }

        #endregion
    }
}
