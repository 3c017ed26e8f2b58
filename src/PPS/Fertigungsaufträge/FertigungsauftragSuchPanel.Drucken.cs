/*
 * Prints the production orders that match the panel's current search, and handles the panel's
 * filter controls. FADrucken builds a DataSet of string columns and rebuilds the rows by running
 * the SucheNach query with the current search text, search field and order kind. It adds one
 * customer lookup per row and asks for confirmation on an empty or very large result. It then
 * hands the set to Drucken, which opens a PreviewForm as an MDI child. The filter handlers call
 * SucheBeginnenBeiAutoSuche and store checkbox states per user; the Validated handlers only do so
 * after a ContentChanged event has set their flag.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;
using PPS.Fertigungsaufträge.Enum;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Panel zur Suche nach Fertigungsaufträgen
	/// </summary>
	public partial class FertigungsauftragSuchPanel : WindowsControlLibrary.SuchPanel
	{
		#region konstruktoren/destruktoren/overrides
		
		/// <summary>
		/// Resets the layout once the results panel has shrunk below 100 px: results at the top at
		/// 100 px, the splitter at y=100, and the group box below it filling the rest. For example,
		/// a tab height of 500 and a splitter height of 4 give a group box 396 high at y=104.
		/// </summary>
		private void tabStruktur_Resize(object sender, System.EventArgs e)
		{
			if(this.panelErgebnisse.Height < 100)
			{
				this.gbAngeschlosseneAuftraege.Height = this.tabStruktur.Height - this.fenvitoSplitter1.Height - 100;
				this.fenvitoSplitter1.Location = new Point(0, 100);
				this.gbAngeschlosseneAuftraege.Location = new Point(0, 100 + this.fenvitoSplitter1.Height);
				this.panelErgebnisse.Height = 100;
				this.panelErgebnisse.Location = new Point(0,0);
			}
		}


		#endregion
		
		#region eventhandling

		private void vlvSearchResults_RequestToolTip(object sender, RequestToolTipEventArgs e)
		{
		}

		/// <summary>
		/// The menu entry only delegates, so FADrucken can also be called from outside the panel.
		/// </summary>
		private void miFADrucken_Click(object sender, EventArgs e)
		{
			FADrucken();
		}

		/// <summary>
		/// Reads the result again from the database through SucheNach instead of copying the list
		/// view items. Any exception during building or querying is caught below and only its
		/// message is reported.
		/// </summary>
		public void FADrucken()
		{
			try
			{
				using(DataSet dsAktuelleSelektion = new DataSet("FAListViewDruck"))
				{
				DataTable dtSelektion = new DataTable("FAListViewDruck");
				// Every column is typed String, so all values are formatted here and the print
				// form receives display text rather than raw numbers or dates.
				DataColumn dcTyp = new DataColumn("Typ", typeof(String));
				DataColumn dcStatus = new DataColumn("Status", typeof(String));
				DataColumn dcAuftragNr  = new DataColumn("AuftragsNr", typeof(String));
				DataColumn dcTechnNr = new DataColumn("TechnologieNr", typeof(String));
				DataColumn dcBez = new DataColumn("Bezeichnung", typeof(String));
				DataColumn dcBez2 = new DataColumn("Bezeichnung2", typeof(String));
				DataColumn dcArtikelNr2 = new DataColumn("ArtikelNr2", typeof(String));
				DataColumn dcZeichnNr = new DataColumn("ZeichnungsNr", typeof(String));
				DataColumn dcPositionen = new DataColumn("Positionen", typeof(String));
				DataColumn dcMengeSoll = new DataColumn("Sollmenge", typeof(String));
				DataColumn dcMengeIst = new DataColumn("Istmenge", typeof(String));
				DataColumn dcMengeZus = new DataColumn("Zusatzmenge", typeof(String));
				DataColumn dcMengenNA = new DataColumn("Nacharbeit", typeof(String));
				DataColumn dcArchv = new DataColumn("Archiviert", typeof(String));
				DataColumn dcFmin = new DataColumn("Fertig zum", typeof(String));
				DataColumn dcFmax = new DataColumn("Fertig am", typeof(String));
				DataColumn dcMengenAusschuss = new DataColumn("Ausschuss", typeof(String));
				DataColumn dcProzentFertig = new DataColumn("Fertig Prozent", typeof(String));
				DataColumn dcEingestBuch = new DataColumn("Eingesteuert am", typeof(String));

				DataColumn dcMaterialscheine = new DataColumn("Materialscheine", typeof(String));
				DataColumn dcLohnscheine = new DataColumn("Lohnscheine", typeof(String));
				DataColumn dcKooperationsauftrag = new DataColumn("Kooperationsauftrag", typeof(String));
				DataColumn dcProduktionsdurchlaufschein = new DataColumn("Produktionsdurchlaufschein", typeof(String));
				DataColumn dcWunschStart = new DataColumn("Wunschstart", typeof(String));
				DataColumn dcWunschEnde = new DataColumn("Wunschende", typeof(String));
				DataColumn dcLiefertermin = new DataColumn("Liefertermin", typeof(String));
				DataColumn dcKunde = new DataColumn("Kunden", typeof(String));
				DataColumn dcBenutzer = new DataColumn("Benutzer", typeof(String));
				DataColumn dcKunden = new DataColumn("KundenNummer", typeof(String));

				dtSelektion.Columns.Add(dcTyp);
				dtSelektion.Columns.Add(dcStatus);
				dtSelektion.Columns.Add(dcAuftragNr);
				dtSelektion.Columns.Add(dcTechnNr);
				dtSelektion.Columns.Add(dcBez);
				dtSelektion.Columns.Add(dcBez2);
				dtSelektion.Columns.Add(dcArtikelNr2);
				dtSelektion.Columns.Add(dcZeichnNr);
				dtSelektion.Columns.Add(dcPositionen);
				dtSelektion.Columns.Add(dcMengeSoll);
				dtSelektion.Columns.Add(dcMengeIst);
				dtSelektion.Columns.Add(dcMengeZus);
				dtSelektion.Columns.Add(dcMengenNA);
				dtSelektion.Columns.Add(dcArchv);
				dtSelektion.Columns.Add(dcFmin);
				dtSelektion.Columns.Add(dcFmax);
				dtSelektion.Columns.Add(dcMengenAusschuss);
				dtSelektion.Columns.Add(dcProzentFertig);
				dtSelektion.Columns.Add(dcEingestBuch);
				dtSelektion.Columns.Add(dcMaterialscheine);
				dtSelektion.Columns.Add(dcLohnscheine);
				dtSelektion.Columns.Add(dcKooperationsauftrag);
				dtSelektion.Columns.Add(dcProduktionsdurchlaufschein);
				dtSelektion.Columns.Add(dcWunschStart);
				dtSelektion.Columns.Add(dcWunschEnde);
				dtSelektion.Columns.Add(dcLiefertermin);
				dtSelektion.Columns.Add(dcKunde);
				// KundenNummer is added before Benutzer, so the table's column order differs from
				// the order of the declarations above.
				dtSelektion.Columns.Add(dcKunden);
				dtSelektion.Columns.Add(dcBenutzer);

				dsAktuelleSelektion.Tables.Add(dtSelektion);

				//Indexfilterung
				int iAuftragArtIndex = -1;
				// iAuftragArtIndex stays -1 whenever the selected item is not a
				// FertigungsauftragArt, including when nothing is selected.
				if(this.cobArt.SelectedItem is FertigungsauftragArt)
				{
					iAuftragArtIndex = ((FertigungsauftragArt)this.cobArt.SelectedItem).ID;
				}

				// The text of both controls is passed as typed or shown, without validation, into
				// SucheNach.
				string stSucheSql = this.tbSuche.Text;
				string stSuchfelderSql = this.cobSuchfelder.Text;

				string sSql = 
					SucheNach(stSucheSql, stSuchfelderSql, iAuftragArtIndex, true);

				// The reader is disposed once the loop ends, and it stays open while the per-row
				// customer queries below run.
				using(IDataReaderEx dreader = User.Current.Datenbankverbindung.getResultReaderEx(sSql))
				{
					while(dreader.Read())
					{
						DataRow dr = dtSelektion.NewRow();
						// Every row carries the same value, the current user's full name.
						dr[dcBenutzer] = User.Current.VollName;
						// Type 0 becomes the translated "AN" and type 1 the translated "AU"; any
						// other value leaves the Typ cell as DBNull.
						if(dreader.GetInt32("bFertigungsauftragtyp") == 0)
						{
							dr[dcTyp] = Sprachtools.Translate("AN");
						}
						else if(dreader.GetInt32("bFertigungsauftragtyp") == 1)
						{
							dr[dcTyp] = Sprachtools.Translate("AU");
						}
                        // The status ID is mapped to the Bezeichnung of the matching
                        // FertigungsauftragStatus.
                        if (!dreader.IsDBNull("eStatus"))
							dr[dcStatus] = 
								FertigungsauftragStatus.GetByID(dreader.GetInt32("eStatus")).Bezeichnung;

                        // The order number is the kind's prefix followed by aAuftragnummer, joined
                        // through a "{0}{1}" template; a null eArt leaves the column empty even
                        // when aAuftragnummer is set.
                        if (!dreader.IsDBNull("eArt"))
							dr[dcAuftragNr] = Sprachtools.Translate("{0}{1}", 
								FertigungsauftragArt.GetAuftragArtKürzel(dreader.GetInt32("eArt")),
                                dreader.GetString("aAuftragnummer"));

                        if (!dreader.IsDBNull("aTechnologienummer"))
                            dr[dcTechnNr] = dreader.GetString("aTechnologienummer");

                        if (!dreader.IsDBNull("aBezeichnung"))
                            dr[dcBez] = dreader.GetString("aBezeichnung");

                        if (!dreader.IsDBNull("aBez2"))
                            dr[dcBez2] = dreader.GetString("aBez2");

                        if (!dreader.IsDBNull("aArtikelNummer2"))
                            dr[dcArtikelNr2] = dreader.GetString("aArtikelNummer2");

                        if (!dreader.IsDBNull("aZeichnungsNummer"))
                            dr[dcZeichnNr] = dreader.GetString("aZeichnungsNummer");

                        // Positionen is read as an integer and stored as its plain string.
                        if (!dreader.IsDBNull("Positionen"))
                            dr[dcPositionen] = dreader.GetInt32("Positionen").ToString();

                        // The flags are written as the literal "Ja"/"Nein" and are not passed
                        // through Sprachtools.Translate, unlike the Typ values.
                        if (!dreader.IsDBNull("bArchiv"))
                            dr[dcArchv] = dreader.GetBoolean("bArchiv") ? "Ja" : "Nein";
                        
						// "n0" rounds to a whole number, so a FertigProzent of 66.7 prints as
						// "67%".
						if(!dreader.IsDBNull("FertigProzent"))
                            dr[dcProzentFertig] = Sprachtools.Translate("{0}%", dreader.GetDecimal("FertigProzent").ToString("n0"));

                        // The format string is "n" followed by the configured decimal count, for
                        // example "n2" for a setting of 2; all five quantity columns use the same
                        // setting.
                        if (!dreader.IsDBNull("fpGutMenge"))
							dr[dcMengeIst] = 
								WE.GetWertEinheit(dreader, "fpGutMenge").ToString("n" + 
								FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);

                        if (!dreader.IsDBNull("fpSollmenge"))
							dr[dcMengeSoll] = 
								WE.GetWertEinheit(dreader, "fpSollmenge").ToString("n" + 
								FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);

                        if (!dreader.IsDBNull("fpZusatzmenge"))
							dr[dcMengeZus] = 
								WE.GetWertEinheit(dreader, "fpZusatzmenge").ToString("n" + 
								FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);

                        if (!dreader.IsDBNull("fpNacharbeit"))
							dr[dcMengenNA] = 
								WE.GetWertEinheit(dreader, "fpNacharbeit").ToString("n" + 
								FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);

                        if (!dreader.IsDBNull("fpAusschuss"))
							dr[dcMengenAusschuss] = 
								WE.GetWertEinheit(dreader, "fpAusschuss").ToString("n" + 
								FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);


                        if (!dreader.IsDBNull("bMaterialschein"))
							dr[dcMaterialscheine] = 
								dreader.GetBoolean("bMaterialschein") ? "Ja" : "Nein";

                        if (!dreader.IsDBNull("bLohnschein"))
							dr[dcLohnscheine] = 
								dreader.GetBoolean("bLohnschein") ? "Ja" : "Nein";

                        if (!dreader.IsDBNull("bKooperation"))
							dr[dcKooperationsauftrag] = 
								dreader.GetBoolean("bKooperation") ? "Ja" : "Nein";

                        if (!dreader.IsDBNull("bDurchlauf"))
							dr[dcProduktionsdurchlaufschein] = 
								dreader.GetBoolean("bDurchlauf") ? "Ja" : "Nein";

                        //kunden mit denen der FA in Verbindung steht
						string sSqlKunde = "";
						// Finds the customers linked to this order: assignment rows lead to order
						// positions, those lead to a purchase document, and its business partner
						// leads to a customer; the integer AuftragID is concatenated into the
						// query.
						sSqlKunde += "SELECT kd.aFirm1,kd.Nummer ";
						sSqlKunde += "FROM feauftragbelegzuordnung fabz ";
						sSqlKunde += "JOIN bestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = fabz.BestellungArtikelPositionenID ";
						sSqlKunde += "JOIN einkaufbeleg eb ON bap.bestellungID = eb.belegID ";
						sSqlKunde += "JOIN kunden kd ON eb.geschaeftspartnerID = kd.kundenID ";
						sSqlKunde += "WHERE fabz.FEAUftragID = " + dreader.GetInt32("AuftragID");

						// Both customer columns start as empty strings, so rows without a linked
						// customer print blank, and each match is appended to the existing text.
						dr[dcKunde] = "";
						dr[dcKunden] = "";

						using(IDataReaderEx dreaderKunden = User.Current.Datenbankverbindung.getResultReaderEx(sSqlKunde))
						{
							// iZeilen counts down from the row count, so "\r\n" follows every
							// entry except the last: with 3 customers the separators are added at
							// 3 and 2 but not at 1, giving "A\r\nB\r\nC". It is decremented even
							// when aFirm1 or Nummer is null.
							int iZeilen = dreaderKunden.Rows;

							while(dreaderKunden.Read())
							{
								if(!dreaderKunden.IsDBNull("aFirm1"))
									dr[dcKunde] = dr[dcKunde] + dreaderKunden.GetString("aFirm1") + (iZeilen>1 ? "\r\n":"");

								if(!dreaderKunden.IsDBNull("Nummer"))
									dr[dcKunden] = dr[dcKunden] + dreaderKunden.GetString("Nummer") + (iZeilen>1 ? "\r\n":"");
								iZeilen--;
							}
						}
						// The three target dates are tested through GetFenvitoDate returning null,
						// while the three dates below are tested with IsDBNull before they are
						// read.
						if(dreader.GetFenvitoDate("dateWunschFertig")!=null)
							dr[dcWunschEnde] = dreader.GetFenvitoDate("dateWunschFertig").Date.ToShortDateString();
						if(dreader.GetFenvitoDate("dateLieferfrist")!=null)
							dr[dcLiefertermin] = dreader.GetFenvitoDate("dateLieferfrist").Date.ToShortDateString();
						if(dreader.GetFenvitoDate("dateWunschStart")!=null)
							dr[dcWunschStart] = dreader.GetFenvitoDate("dateWunschStart").Date.ToShortDateString();
						// Every date is cut to its day part and shown in the current culture's
						// short date format.
						if(!dreader.IsDBNull("dateEingesteuert"))
							dr[dcEingestBuch] = dreader.GetFenvitoDate("dateEingesteuert").Date.ToShortDateString();
						if(!dreader.IsDBNull("dateFruehester"))
							dr[dcFmin] = dreader.GetFenvitoDate("dateFruehester").Date.ToShortDateString();
						if(!dreader.IsDBNull("dateFertiggestellt"))
							dr[dcFmax] = dreader.GetFenvitoDate("dateFertiggestellt").Date.ToShortDateString();
						
						// The row is added only after every cell has been filled.
						dtSelektion.Rows.Add(dr);
					}
				}

				// With no rows, the user is asked whether to print an empty list; answering No
				// returns before any preview opens.
				if(dtSelektion.Rows.Count == 0)
				{
					if(System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Die aktuelle Suchauswahl liefert eine leere Liste.\r\n" + "Trotzdem drucken?"), Sprachtools.Translate("Fertigungsaufträge drucken"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
						return;
				}
				else if(dtSelektion.Rows.Count >= 1000)
				{
					// At 1000 rows or more, the count is shown and confirmation is required; 1 to
					// 999 rows print without a prompt.
					if(System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Die aktuelle Suchauswahl liefert {0} Einträge. " +"Das Erstellen des Druckformulars kann deshalb lange dauern.\r\nTrotzdem drucken?", dtSelektion.Rows.Count.ToString() ), Sprachtools.Translate("Fertigungsaufträge drucken"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
						return;
				}

				// The four IDs are passed unchanged to Drucken, which forwards them to
				// PreviewForm.
				Drucken(ds: dsAktuelleSelektion, 
					modulID: 13, 
					maskeID: 2, 
					submaskeID: 6, 
					varianteID: 0);
				}
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex.Message);
			}
		}

		/// <summary>
		/// Opens the preview for the given DataSet, with the current user, the IDs and a true flag,
		/// as an MDI child. Unlike FADrucken, it reports the whole exception object rather than
		/// only its message.
		/// </summary>
		static void Drucken(DataSet ds, int modulID, int maskeID, int submaskeID, int varianteID)
		{
			try
			{
				FormularModul.PreviewForm dlg = new FormularModul.PreviewForm(Benutzerverwaltung.User.Current, modulID, maskeID, submaskeID, varianteID, true, ds);
				MdiHelper.AddChild(dlg);
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

        private void OnUnterauftrag_DoubleClick(object sender, System.EventArgs e)
		{
			// Acts only when exactly one sub-order is selected and a main order is selected; the
			// Tag of each item must hold an int ID.
			if(this.lvUnterauftraege.SelectedIndices.Count == 1 && this.vlvSearchResults.SelectedItems.Count > 0)
			{
				// selektierten hauptauftrag
				int auftrag = (int)this.vlvSearchResults.SelectedItems[0].Tag;
				try
				{
					int iFEAuftragID= (int)((System.Windows.Forms.ListViewItem)this.lvUnterauftraege.SelectedItems[0]).Tag;
					// Both IDs must pass IsValidID before the record is loaded.
					if(DatensatzToolkit.IsValidID(auftrag) && DatensatzToolkit.IsValidID(iFEAuftragID))
					{
						Fertigungsauftrag objFertigungsauftrag = new Fertigungsauftrag(iFEAuftragID);

						// Datensatz für editieren sperren
						objFertigungsauftrag.QueryEditmode();

						// The dialog is modal, so the list is refreshed only after it closes,
						// which shows any edits made under the main order.
						using(FertigungsauftragEditForm objDlg = new FertigungsauftragEditForm(objFertigungsauftrag))
						{
							objDlg.ShowDialog();
						}

						UpdateUnteraufträgeListView(auftrag);
					}
				}
				catch(Exception ex)
				{
					// The message shows the exception's stack trace text rather than its message.
					System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Fehler beim Öffnen des Fertigungsauftrages. {0}", ex.StackTrace));
				}
			}
		}

		/// <summary>
		/// Each filter checkbox triggers SucheBeginnenBeiAutoSuche and then stores its state for
		/// the current user under a key scoped to this type.
		/// </summary>
		private void cbMaterial_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Suche neu starten
			SucheBeginnenBeiAutoSuche();
			User.Current.SetBoolValue(GetType(), "FASuchMat", cbMaterial.Checked);
		}

		private void cbBaugruppen_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Suche neu starten
			SucheBeginnenBeiAutoSuche();
			User.Current.SetBoolValue(GetType(), "FASuchBG", cbBaugruppen.Checked);
			// Rekursiv can only be changed while Baugruppen is checked; disabling it keeps its
			// checked state.
			cbRekursiv.Enabled = cbBaugruppen.Checked;
		}

		private void cbRekursiv_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Suche neu starten
			SucheBeginnenBeiAutoSuche();
			User.Current.SetBoolValue(GetType(), "FASuchBGrek", cbRekursiv.Checked);
		}

		private void cbFremdleistungen_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Suche neu starten
			SucheBeginnenBeiAutoSuche();
			User.Current.SetBoolValue(GetType(), "FASuchFL", cbFremdleistungen.Checked);
		}

		private void cobResTyp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index -1 means no selection, and ucRessource is left untouched.
			if (cobResTyp.SelectedIndex == -1)
				return;

			ucRessource.Typ = (WindowsControlLibrary.SpecialControls.StrukturTyp)cobResTyp.SelectedItem;
			// The resource is cleared after the type changes, so a resource chosen under the
			// previous type is not kept.
			ucRessource.Ressource = null;
		}

		private void ucRessource_AuswahlGeändert(object sender, System.EventArgs e)
		{
			// Suche neu starten wenn in autom. Suche
			SucheBeginnenBeiAutoSuche();
		}

		/// <summary>
		/// Marks the content as changed; ucErsteller_Validated restarts the search only when this
		/// flag is set.
		/// </summary>
		private void ucErsteller_ContentChanged(object sender, System.EventArgs e)
		{
			this.ucErstellerFireOnValidated = true;
		}

		private void ucBearbeiter_ContentChanged(object sender, System.EventArgs e)
		{
			this.ucBearbeiterFireOnValidated = true;
		}

		private void ucBearbeiter_Validated(object sender, System.EventArgs e)
		{
			// Leaving the control without editing it does nothing. Clearing the flag first means
			// each edit triggers at most one search.
			if (!this.ucBearbeiterFireOnValidated)
				return;
			
			this.ucBearbeiterFireOnValidated = false;
			// Suche neu starten
			SucheBeginnenBeiAutoSuche();
		}

		private void ucErsteller_Validated(object sender, System.EventArgs e)
		{
			if (!this.ucErstellerFireOnValidated)
				return;

			this.ucErstellerFireOnValidated = false;
			// Suche neu starten
			SucheBeginnenBeiAutoSuche();
		}

		#endregion	
		
		#region überschriebene funktionen

		/// <summary>
		/// Both properties use the fields that buErwSuchEinst_Click also reads and writes.
		/// </summary>
		public override bool SucheBeimStart
		{
			get { return sucheBeimStart; }
			set { sucheBeimStart = value; }
		}

		public override bool AutomatischeSuche
		{
			get { return automatischeSuche; }
			set { automatischeSuche = value; }
		}

		/// <summary>
		/// Maps the radio buttons to codes: 2 is not complete, 3 is already, 4 is not yet, and 0
		/// covers every other case. The setter checks rbLEFalle for any other value, so setting 7
		/// reads back as 0. The getter tests in order, so the first checked button wins.
		/// </summary>
		public int LefModusRadioButton
		{
			get 
			{ 
				if (rbLEFnichtVollständig.Checked)
					return 2;
				if (rbLEFschon.Checked)
					return 3;
				if (rbLEFnochNicht.Checked)
					return 4;
				
				return 0;
			}
			set
			{  
				switch (value)
				{
					case 2:
						this.rbLEFnichtVollständig.Checked = true;
						break;
					case 3:
						this.rbLEFschon.Checked = true;
						break;
					case 4:
						this.rbLEFnochNicht.Checked = true;
						break;
					default:
						this.rbLEFalle.Checked = true;
						break;
				}
			}
		}

		internal bool AngebotPageSelected
		{
			// True only while the first tab is selected.
			get { return this.tabControl1.SelectedIndex == 0; }
		}

		internal void SwitchToLeitstandEinzelfertigung()
		{
			SucheBeginnenBeiAutoSuche();
		}

		private void buErwSuchEinst_Click(object sender, System.EventArgs e)
		{
			// The dialog is seeded from the current fields, and its values are read back after it
			// closes regardless of how it was closed.
			using(FertigungsauftragErwEinstDlg dlg = new FertigungsauftragErwEinstDlg())
			{
				dlg.SucheBeimStart = this.sucheBeimStart;
				dlg.AutomatischeSuche = this.automatischeSuche;
				dlg.FilterSpeichern = this.cbEinstellungenSpeichern.Checked;
				// The parent becomes the owner only when it has a parent itself; otherwise no
				// owner is passed.
				dlg.ShowDialog((this.Parent != null && this.Parent.Parent != null) ? this.Parent : null); 
				this.sucheBeimStart = dlg.SucheBeimStart;
				this.automatischeSuche = dlg.AutomatischeSuche;
				// The filter-saving choice is copied back to the checkbox only when
				// suchfilterSpeichern is true; otherwise the checkbox keeps its state.
				if(suchfilterSpeichern)
				{
					cbEinstellungenSpeichern.Checked = dlg.FilterSpeichern;
				}
			}
		}

		#endregion
	}
}
