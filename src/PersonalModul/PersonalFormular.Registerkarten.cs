/*
 * Loads one employee record (`mitarbeiter`) into the tab pages of the personnel form and handles
 * editing of its shift-model history and alternative wage rates. Each InitTab method fills its
 * page only once, guarded by a per-tab loaded flag, until ResetTabPageFlags clears all six flags.
 * LadenSchichtModell rebuilds the shift-model list and stores a SchichtModellHistorySet in each
 * row's Tag, which the edit and delete methods read back. The group-box focus handlers switch
 * which box is Activated and then call UpdateButtons. Each tab's Enter handler sets `aktRolle` and
 * then protects that page's controls when the current user lacks write permission for that role.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Fenvito.Globalization;
using CallaTia;
using Betriebskalender.SchichtModell;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using PersonalModul;
namespace PersonalModul {
	public partial class PersonalFormular : WindowsControlLibrary.FenvitoBaseForm {
		#region EreignisMethoden Schichtmodell
		/// <summary>
		/// Returns silently when nothing is selected or the selected row has no Tag, since the Tag
		/// set by LadenSchichtModell is the only source of the history set.
		/// </summary>
		private void SchichtmodellBearbeiten() {
			if(lvSchichtModell.SelectedItems.Count==0) 
				return;
			if(lvSchichtModell.SelectedItems[0].Tag==null) 
				return;
			// The history ID is captured before the dialog opens so that it can be written back
			// onto whatever set the dialog returns.
			int ID = 0;
			SchichtModellHistorySet schma = (SchichtModellHistorySet)lvSchichtModell.SelectedItems[0].Tag;
			ID= schma.SchichtModellHistorySetID;
			SchichtModellZuordnungDialog schmodzuoDlg = new SchichtModellZuordnungDialog(schma, mitarbeiter.PersID, true); 
			if(schmodzuoDlg.ShowDialog()==DialogResult.OK) {
				if(schmodzuoDlg.GewaehlteSchichtModellHistorySet!=null) {
					SchichtModellHistorySet schichtModellHistorySet = schmodzuoDlg.GewaehlteSchichtModellHistorySet;
					// Forcing the original ID onto the returned set makes the update refer to the
					// row the user selected; the list is then reloaded from the employee rather
					// than patched in place.
					schichtModellHistorySet.SchichtModellHistorySetID=ID;
					schichtModellHistorySet.SchichtModellHistorySetUpdate(); 
					LadenSchichtModell();
				}
			}
		}
		/// <summary>
		/// Needs a selected row whose Tag holds a SchichtModellHistorySet.
		/// </summary>
		private void SchichtmodellLöschen() {
			if(lvSchichtModell.SelectedItems.Count==0 || 
				lvSchichtModell.SelectedItems[0].Tag==null) 
				return;
			// With exactly two items in the list the delete is refused with a warning; with any
			// other count the method goes on to the confirmation step.
			if(lvSchichtModell.Items.Count==2) {
				MessageBox.Show(this, Sprachtools.Translate("Die Schichtmodellvoreinstellung darf nicht gelöscht werden."), Sprachtools.Translate("Achtung"), 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			int ID = 0;
			// Deletion is offered only when all three hold: the form is in edit mode, the delete
			// button is enabled and the list has focus; otherwise the method returns without
			// asking.
			if(editiermodus&&buLöschen.Enabled&&lvSchichtModell.Focused) {
				// The default button is No (Button2), so pressing Enter does not delete.
				DialogResult dr = MessageBox.Show(this, Sprachtools.Translate("Dieses Schichtmodell wirklich löschen?"), Sprachtools.Translate("Achtung"), 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if(dr == DialogResult.Yes) {
					ID = ((SchichtModellHistorySet)lvSchichtModell.SelectedItems[0].Tag).SchichtModellHistorySetID;
					mitarbeiter.SchichtModellLoeschen(ID);
					LadenSchichtModell();
				}
			}
		}
		#endregion

		#region EreignisMethoden tabPageZeiterfassung
		/// <summary>
		/// Reacts only in edit mode. A missing entry date is raised as an ApplicationException and
		/// shown as an input-error notification by the catch, so the shift-type combo is not
		/// refilled in that case.
		/// </summary>
		private void ucSM_ContentChanged(object sender, System.EventArgs e) {
			if(editiermodus) {
				try {
					laKeinAufbau.Visible=false;
					if (mitarbeiter.EintrittsDatum == null) {
						throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein Eintrittsdatum ein!"));
					}
					if (ucSM.SchichtModell != null){
						cobSchichtArtAusfuellung(ucSM.SchichtModell.ID, mitarbeiter.EintrittsDatum.Date);
					}					
				}
				catch (ApplicationException ae){
					FenvitoEvents.Notification(ae, Sprachtools.Translate("Eingabefehler"));
				}
			}
		}

		/// <summary>
		/// Unlike ucSM_ContentChanged, this uses the date typed into the control rather than the
		/// employee's stored entry date, and it does nothing while the date control is protected.
		/// </summary>
		private void dateEintritt_ContentChanged(object sender, System.EventArgs e) {
			if (!dateEintritt.Protected) {
				laKeinAufbau.Visible=false;
				if (ucSM.SchichtModell != null){
					cobSchichtArtAusfuellung(ucSM.SchichtModell.ID, dateEintritt.FenvitoValue.Date);
				}
			}
		}

		/// <summary>
		/// Clears the list and adds one row per data row of the employee's shift-model table, so
		/// the list mirrors that table after every call. Each row carries a rebuilt history set and
		/// model in its Tag; the model-set ID comes from the employee, not from the row.
		/// </summary>
		protected void LadenSchichtModell() {
			lvSchichtModell.Empty();
			FenvitoDataTable dt = mitarbeiter.DataTableLvSchichtModell();	
			// Positions are numbered from 1 in table order; three rows get "1", "2" and "3".
			int position = 1;
			foreach(FenvitoDataRow item in dt) {
				// The string array is sized to the column count so that every SubItems index used
				// below exists.
				ListViewItem zeile = new ListViewItem(new string[lvSchichtModell.Columns.Count]);
				SchichtModellHistorySet schmh = new SchichtModellHistorySet();
				SchichtModell schMo = new SchichtModell(true);
				schMo.Nummer = item.GetString("aModellNummer");
				schMo.Bezeichnung = item.GetString("aBezeichnung");
				schMo.ID = item.GetInt32("SchichtModellID");
				schmh.SchichtModellHistorySetID = item.GetInt32("SchichtModellHistorySetID");
				schmh.SchichtModellSetID = mitarbeiter.SchichtmodellsetID;
				schmh.Eintrittsdatum = item.GetFenvitoDate("Eintrittsdatum");
				schmh.Austrittsdatum = item.GetFenvitoDate("Austrittsdatum");
				schmh.Anfangsschicht = item.GetString("Anfangsschicht");
				schmh.ArbeitsplatzID = item.GetNullsafeInt("ArbeitsplatzID");
				schmh.AktSchichtModell = schMo;
				zeile.Tag = schmh;
				zeile.SubItems[this.chPos.Index].Text = position.ToString();
				zeile.SubItems[this.chName.Index].Text = item.GetString("aBezeichnung");
				zeile.SubItems[this.chDVon.Index].Text = item.GetFenvitoDate("Eintrittsdatum").Date.ToShortDateString(); ;
				// The "bis" column is left empty when the row has no exit date.
				if (item.GetFenvitoDate("Austrittsdatum") != null) { 
						zeile.SubItems[this.chDBis.Index].Text = Sprachtools.Translate("{0}", item.GetFenvitoDate("Austrittsdatum").Date.ToShortDateString()); ;
					}
				zeile.SubItems[this.chSchichtmodellNr.Index].Text = item.GetString("aModellNummer");
				zeile.SubItems[this.chAnfangsschicht.Index].Text = item.GetString("Anfangsschicht");
				zeile.SubItems[this.chArbeitsplatz.Index].Text = item.GetString("Arbeitsplatz");
				lvSchichtModell.Items.Add(zeile);
				position++;
			}
		}
		#endregion

		#region EreignisMethoden tabPagePersonal
		/// <summary>
		/// Only the planning box ends up activated and every other box listed here is deactivated;
		/// nothing happens when no employee is loaded.
		/// </summary>
		private void PlanungGroupBox_GotFocus(object sender, System.EventArgs e) {
			if(mitarbeiter==null) 
				return;
			ucSuchPanel.PersonalGroupBox.Activated = false;
			this.AusleiheGroupBox.Activated = false;
			this.QualiGroupBox.Activated = false;
			this.AngehörigeGroupBox.Activated = false;
			PlanungGroupBox.Activated = true;
			this.AlternativeLohnGroupBox.Activated = false;
			UpdateButtons();
		}
		/// <summary>
		/// On leaving, activation returns to the search panel's personnel box.
		/// </summary>
		private void PlanungGroupBox_LostFocus(object sender, System.EventArgs e) {
			if(mitarbeiter==null) 
				return;
			ucSuchPanel.PersonalGroupBox.Activated = true;
			this.AusleiheGroupBox.Activated = false;
			this.QualiGroupBox.Activated = false;
			this.AngehörigeGroupBox.Activated = false;
			PlanungGroupBox.Activated = false;
			this.AlternativeLohnGroupBox.Activated = false;
			UpdateButtons();
		}
		private void lvSchichtModell_SelectedIndexChanged(object sender, System.EventArgs e) {
			UpdateButtons();
		}
		private void lvSchichtModell_ItemHinzufügen(object sender, ListViewEditEventArgs e) {
			SchichtmodellNeu();
		}

		/// <summary>
		/// Editing is blocked outside edit mode here; the add handler has no such check, and for
		/// delete the edit-mode check sits inside SchichtmodellLöschen.
		/// </summary>
		private void lvSchichtModell_ItemBearbeiten(object sender, ListViewEditEventArgs e) {
			if(editiermodus==false)
				return;
			SchichtmodellBearbeiten();
		}

		private void lvSchichtModell_ItemLöschen(object sender, ListViewEditEventArgs e) {
			SchichtmodellLöschen();
		}

		#endregion

		#region EreignisMethoden tabPageFakturadaten
		private void cbPPS_CheckedChanged(object sender, System.EventArgs e) {
		}

		/// <summary>
		/// All controls must validate and the employee must already be saved, because the dialog is
		/// built on the stored record.
		/// </summary>
		private void AlternativeLohnsätzeNeu() {
			if(ValidateAllControls(this) != true) 
				return;
			if(mitarbeiter.IsNew==true) {
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte speichern Sie den aktuellen Datensatz bevor sie alternative Lohnsätze hinzufügen!"));
				return;
			}
			AlternativeLohnDialog alternativeLohnDia = new AlternativeLohnDialog(mitarbeiter);
			// Bearbeiten is called after the dialog is created but before it is shown.
			Bearbeiten();
			if(alternativeLohnDia.ShowDialog()==DialogResult.OK) {
				alternativeLohnDia.DatenZuweisen();
				alternativeLohnDia.Close();	
			}
			// The list is reloaded whether the dialog was confirmed or cancelled.
			MaskeLadenAlternativeLohnsätze();
		}

		/// <summary>
		/// The Tag of each alternative-wage row is a FenvitoDataRow; its aLohnkostenID tells the
		/// dialog which rate to edit.
		/// </summary>
		private void AlternativeLohnsätzeBearbeiten() {
			if(lvAlternativeLohn.SelectedItems.Count==0)
				return;
			if(lvAlternativeLohn.SelectedItems[0].Tag==null)
				return;
			FenvitoDataRow item = (FenvitoDataRow)(lvAlternativeLohn.Items[lvAlternativeLohn.SelectedIndices[0]].Tag);
			AlternativeLohnDialog alternativeLohnDia = new AlternativeLohnDialog(mitarbeiter, item.GetInt32("aLohnkostenID"));
			if(alternativeLohnDia.ShowDialog()==DialogResult.OK) {
				alternativeLohnDia.DatenUpdate();
				alternativeLohnDia.Close();
			}
			MaskeLadenAlternativeLohnsätze();
		}

		private void AlternativeLohnsätzeLöschen() {
			if(lvAlternativeLohn.SelectedItems.Count==0 || lvAlternativeLohn.SelectedItems[0].Tag==null) 
				return;
			// The array is sized to the selection before the prompt so that the selected items can
			// be copied out later.
			ListViewItem[] TempListViewItemArray = new ListViewItem[lvAlternativeLohn.SelectedItems.Count];
			DialogResult dr = MessageBox.Show(Sprachtools.Translate("Möchten Sie diese/n Datensatz/-sätze wirklich löschen?"), Sprachtools.Translate("Achtung"), 
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			if(dr == DialogResult.Yes) {
				// The rows are deleted only when the list itself has focus.
				if(lvAlternativeLohn.SelectedItems.Count>0&&lvAlternativeLohn.Focused) {// only the list has the focus
					// First marks each selected data row as deleted, without yet writing to the
					// database.
					for(int i=0;i<lvAlternativeLohn.SelectedItems.Count;i++) {
						FenvitoDataRow item = (FenvitoDataRow)(lvAlternativeLohn.SelectedItems[i].Tag);
						item.Delete();
					}
					// The selection is copied into the temporary array before any item is removed,
					// because removing an item also removes it from SelectedItems, which would
					// skip entries if that collection were looped over directly.
					int anzahl = lvAlternativeLohn.SelectedItems.Count;
					lvAlternativeLohn.SelectedItems.CopyTo(TempListViewItemArray,0);
					for(int i=0;i<anzahl;i++) {
						ListViewItem aListviewitem = TempListViewItemArray[i];
						aListviewitem.Remove();					
					}
					// Writes the deletions of the alternative wage table, then rebuilds the list.
					mitarbeiter.AlternativeLohnkostenTabelle.Update(true);
					MaskeLadenAlternativeLohnsätze();
				}
			}
		}
		#endregion

		#region EreignisMethoden AlternativeLohnGroup
		/// <summary>
		/// Same switching pattern as the planning box: only the alternative-wage box is activated
		/// while it has focus.
		/// </summary>
		private void AlternativeLohnGroupBox_GotFocus(object sender, System.EventArgs e) {
			if(mitarbeiter==null) 
				return;
			ucSuchPanel.PersonalGroupBox.Activated = false;
			this.AusleiheGroupBox.Activated = false;
			this.QualiGroupBox.Activated = false;
			this.AngehörigeGroupBox.Activated = false;
			this.PlanungGroupBox.Activated = false;
			AlternativeLohnGroupBox.Activated = true;
			UpdateButtons();
		}
		#endregion

		#region EreignisMethoden AlternativeLohnGroup
		/// <summary>
		/// On leaving, activation returns to the personnel box of the search panel.
		/// </summary>
		private void AlternativeLohnGroupBox_LostFocus(object sender, System.EventArgs e) {
			if(mitarbeiter==null) 
				return;
			ucSuchPanel.PersonalGroupBox.Activated = true;
			this.AusleiheGroupBox.Activated = false;
			this.QualiGroupBox.Activated = false;
			this.AngehörigeGroupBox.Activated = false;
			this.PlanungGroupBox.Activated = false;
			AlternativeLohnGroupBox.Activated = false;
			UpdateButtons();
		}
		#endregion

		#region EreignisMethoden lvAlternativeLohn
		private void lvAlternativeLohn_SelectedIndexChanged(object sender, System.EventArgs e) {
			UpdateButtons();
		}
		#endregion

		#region EreignisMethoden lvAlternativeLohn
		private void lvAlternativeLohn_ItemHinzufügen(object sender, ListViewEditEventArgs e) {
			this.AlternativeLohnsätzeNeu();
		}
		#endregion

		#region EreignisMethoden lvAlternativeLohn
		/// <summary>
		/// Editing an alternative rate requires edit mode; adding and deleting go straight through.
		/// </summary>
		private void lvAlternativeLohn_ItemBearbeiten(object sender, ListViewEditEventArgs e) {
			if(editiermodus==false)
				return;
			AlternativeLohnsätzeBearbeiten();
		}
		#endregion

		#region EreignisMethoden lvAlternativeLohn
		private void lvAlternativeLohn_ItemLöschen(object sender, ListViewEditEventArgs e) {
			AlternativeLohnsätzeLöschen();
		}
		#endregion

		#region EreignisMethoden cobLohnGehalt
		/// <summary>
		/// Index 0 shows the wage-group combo and index 1 the salary-group combo; any other index,
		/// including -1, leaves visibility unchanged.
		/// </summary>
		private void cobLohnGehalt_SelectedIndexChanged(object sender, System.EventArgs e) {
			if(cobLohnGehalt.SelectedIndex==0) {
				cobLohngruppe.Visible = true;
				cobGehaltsgruppe.Visible = false;
			}
			else if(cobLohnGehalt.SelectedIndex==1) {
				cobLohngruppe.Visible = false;
				cobGehaltsgruppe.Visible = true;
			}
		}
		#endregion
		#region Methoden TabPage 3
		/// <summary>
		/// Runs once until the flags are reset. The shift-type combo is filled from the current
		/// model and entry date before the employee's shift name is written into it.
		/// </summary>
		private void InitTabZeiterfassung() {
			if(tabZeiterfassungLoaded==true) 
				return;
			ucSM.SchichtModell= mitarbeiter.AktSchichtModell;
			laKeinAufbau.Visible = false;
			if(mitarbeiter.AktSchichtModell !=null ) {
				cobSchichtArtAusfuellung(ucSM.SchichtModell.ID, mitarbeiter.EintrittsDatum.Date);
				if (mitarbeiter.Schicht!=null){
					cobSchichtArt.Text=mitarbeiter.Schicht.Bezeichnung;		
				}
			}
			// In edit mode with no current model, stale shift types are cleared from the combo.
			if(mitarbeiter.AktSchichtModell ==null && this.editiermodus==true)
			{
				cobSchichtArt.Items.Clear();				
			}
			LadenSchichtModell();
			tbÜberstunden.Value = mitarbeiter.MaxÜberstunden;
			QualifikationLaden();
			tabZeiterfassungLoaded=true;
		}
		#endregion

		#region Methoden TabPage 2
		/// <summary>
		/// Copies the employee's general fields into the controls once per reset.
		/// </summary>
		private void InitTabPersonal() {
			if(tabPersonalLoaded==true) 
				return;
			tbNachname.Text = mitarbeiter.Name;
			tbVorname.Text = mitarbeiter.Vorname;
			tbMatchcode.Text = mitarbeiter.Matchcode;
			tbPersonalNummer.Text = mitarbeiter.Nummer.ToString();
			cobAnrede.Text = mitarbeiter.Anrede;
			cobTitel.Text = mitarbeiter.Titel;
			cobFunktion.Text = mitarbeiter.Funktion;
			cobPersonenGruppe.Text = mitarbeiter.Personengruppe;
			cbPPS.Checked = mitarbeiter.ArbeitskraftPPS;
			cobVorw.Text = mitarbeiter.Vorw;
			tbTel.Text = mitarbeiter.Tel;
			cobFaxVorw.Text = mitarbeiter.FaxVorw;
			tbFax.Text = mitarbeiter.Fax;
			cobPagerVorw.Text = mitarbeiter.PagerVorw;
			tbPager.Text = mitarbeiter.Pager;
			cobHandyVorw.Text = mitarbeiter.HandyVorw;
			tbHandy.Text = mitarbeiter.Handy;
			tbEmail.Text = mitarbeiter.Email;
			linkEmailPriv.Datensatz = mitarbeiter;
			linkEmail.Datensatz = mitarbeiter;
			ucKategorienListe.KategorienListe = mitarbeiter.KategorienListe;			
			passbild.ImageData = mitarbeiter.ImageData;
			ucBereich.Bereich = mitarbeiter.Bereich;
			// Once the employee is marked as a PPS worker, the checkbox is protected so it cannot
			// be changed here.
			if(mitarbeiter.ArbeitskraftPPS) { 
				cbPPS.Protected = true;
			}
			tabPersonalLoaded=true;
		}
		#endregion
		#region Methoden TabPage 5
		/// <summary>
		/// Loads relatives and private contact data once per reset.
		/// </summary>
		private void InitTabVertrauliches() {
			if(tabVertraulichesLoaded==true) 
				return;
			AngehörigeLaden();
			cobPrivVorw.Text = mitarbeiter.PrivVorw;
			tbPrivTel.Text = mitarbeiter.PrivTel;
			cobPrivFaxVorw.Text = mitarbeiter.PrivFaxVorw;
			tbPrivFax.Text = mitarbeiter.PrivFax;
			cobPrivPagerVorw.Text = mitarbeiter.PrivPagerVorw;
			tbPrivPager.Text = mitarbeiter.PrivPager;
			tbPrivHandy.Text = mitarbeiter.PrivHandy;
			tbPrivEmail.Text = mitarbeiter.PrivEmail;
			tbWeb.Text = mitarbeiter.Web;
			cobPrivHandyVorw.Text = mitarbeiter.PrivHandyVorw;
			// A date is copied only when it is non-null and not DateTime.MinValue; otherwise the
			// control keeps whatever value it already had.
			if(mitarbeiter.EintrittsDatum !=null) {
				if(mitarbeiter.EintrittsDatum != DateTime.MinValue) {
					dateEintritt.FenvitoValue = mitarbeiter.EintrittsDatum;
				}
			}
			if(mitarbeiter.Geburtstag !=null) {
				if(mitarbeiter.Geburtstag!= DateTime.MinValue) {
					dateGeburtstag.FenvitoValue = mitarbeiter.Geburtstag;
				}
			}
			if(mitarbeiter.AustrittsDatum !=null) {
				if(mitarbeiter.AustrittsDatum != DateTime.MinValue) {
					dateAustritt.FenvitoValue = mitarbeiter.AustrittsDatum;
				}
			}
			cobFamilienstand.Text = mitarbeiter.Familienstand;
			cobAustrittsGrund.Text = mitarbeiter.AustrittsGrund;
			ucAnschrift.Anschrift = mitarbeiter.Anschrift;
			tbGeburtsort.Text = mitarbeiter.Geburtsort;
			tabVertraulichesLoaded=true;
		}
		#endregion

		#region Methoden TabPage 7
		private void InitTabKontakte() {
			if(tabKontakteLoaded==true) 
				return;
			termine.TeilnehmerID = mitarbeiter.ID;
			kontakte.TeilnehmerID = mitarbeiter.ID;
			tabKontakteLoaded=true;
		}
		#endregion

		#region Methoden TabPage 8
		/// <summary>
		/// Fills the billing page once per reset.
		/// </summary>
		private void InitTabFakturadaten() {
			if(tabFakturadatenLoaded==true) 
				return;
			ucBankverbindungen.Bankverbindungen = mitarbeiter.Bankverbindungen;
			ucKstPicker.Kostenstelle = mitarbeiter.AktKostenstelle;
			ucKtrPicker.Kostenstelle = mitarbeiter.AktKostenträger;
			cobSteuerklasse.Text = mitarbeiter.SteuerKlasse;
			//Wichtig!! mitarbeiter.GehaltsGruppe zuerst den Combo füllen, denn dort wird jegliche Eingabe abgefangen, 
			//Da mitarbeiter.LohnGruppe und .GehaltsGruppe null sind, wird -1 gesetzt, damit im else-Teil des ersten if das erste cobGehaltsgruppe 
			// gewählt wird, und deren Bedinungen erfüllt werden.
			if(mitarbeiter.GehaltsGruppe != null && mitarbeiter.GehaltsGruppe.Length !=0) {
				cobGehaltsgruppe.Visible = true;
				cobLohngruppe.Visible = false;
				// Setting -1 first makes the following assignment a real index change, so
				// SelectedIndexChanged fires and sets combo visibility even when the combo already
				// held that index.
				cobLohnGehalt.SelectedIndex = -1;
				cobLohnGehalt.SelectedIndex = 1;
				cobGehaltsgruppe.Text = mitarbeiter.GehaltsGruppe;
			}
			else if(mitarbeiter.LohnGruppe != null && mitarbeiter.LohnGruppe.Length !=0) {
				cobGehaltsgruppe.Visible = false;
				cobLohngruppe.Visible = true;
				cobLohnGehalt.SelectedIndex = -1;
				cobLohnGehalt.SelectedIndex = 0;
				cobLohngruppe.Text = mitarbeiter.LohnGruppe;
			}
			else {
				// With neither group set, salary mode (index 1) is chosen.
				cobLohnGehalt.SelectedIndex = -1;
				cobLohnGehalt.SelectedIndex = 1;
			}
			cobKrankenkasse.Text = mitarbeiter.Krankenkasse;
			tbRentenversicherungsnummer.Text = mitarbeiter.RentenversNr;
			tbSozialversicherungsnummer.Text = mitarbeiter.SozialversNr;
			tbStundenlohn.Value = mitarbeiter.StundenLohn;
			tbLohnkosten_min.Value = mitarbeiter.Lohnkosten_min;
			tbFaktorVKKalk.Value = mitarbeiter.FaktorVKalk;
			tbVWL_Monat.Value = mitarbeiter.Vwl_monat;
			tbVWL_Monat2.Value = mitarbeiter.Vwl_monat2;
			tbKinderfreibetrag.Value = mitarbeiter.Kinderfreibetrag;
			tbVerrechnung.Value=mitarbeiter.Verrechnung;
			tbGefahrtarifstelle.Text = mitarbeiter.Gefahrtarifstelle;
			cbKinderVorhanden.Checked = mitarbeiter.KinderVorhanden;
			// The list is emptied even when the employee has no alternative wage table; it is
			// reloaded only when that table exists.
			lvAlternativeLohn.Empty();
			if(mitarbeiter.AlternativeLohnkostenTabelle != null)
				MaskeLadenAlternativeLohnsätze();
			AusstattungsListeFüllen();
			tabFakturadatenLoaded = true;
		}
		#endregion

		#region Methoden TabPage 9
		/// <summary>
		/// Activates the document control with the employee's PersID and number, and loads the free
		/// text.
		/// </summary>
		private void InitTabDokumente() {
			if(tabDokumenteLoaded==true) 
				return;
			docControl1.Activate(mitarbeiter.PersID, mitarbeiter.Nummer.ToString());
			tbText.Text = mitarbeiter.Text;
			tabDokumenteLoaded=true;
		}
		#endregion

		/// <summary>
		/// Clears every tab's loaded flag so that each InitTab method fills its page again on its
		/// next call.
		/// </summary>
		private void ResetTabPageFlags() {
			tabDokumenteLoaded=false;
			tabFakturadatenLoaded=false;
			tabKontakteLoaded=false;
			tabVertraulichesLoaded=false;
			tabPersonalLoaded=false;
			tabZeiterfassungLoaded=false;
		}

		#region EreignisMethoden cmEinstellen
		/// <summary>
		/// Does nothing when no employee is loaded.
		/// </summary>
		private void Bewerber_Einstellen(object sender, System.EventArgs e) {
			if(mitarbeiter==null) 
				return;
			Verschieben();
		}
		#endregion
		#region EreignisMethoden tabPageZeiterfassung

		/// <summary>
		/// Each Enter handler sets the role code before calling the protection method, because that
		/// method checks write permission for the current `aktRolle`.
		/// </summary>
		private void tabPagePersonal_Enter(object sender, System.EventArgs e) {
			aktRolle="A2";
			tabPagePersonalSchreibgeschützt();
		}

		private void tabPageZeiterfassung_Enter(object sender, System.EventArgs e) {
			aktRolle="A3";
			tabPageZeiterfassungSchreibgeschützt();
		}
		#endregion

		#region EreignisMethoden tabPageKontakte


		private void tabPageKontakte_Enter(object sender, System.EventArgs e) {
			aktRolle="A4";
			tabPageKontakteSchreibgeschützt();
		}
		#endregion

		#region EreignisMethoden tabPageFakturadaten

		/// <summary>
		/// Unlike the other tabs, the billing page's protection is done inline. Controls are only
		/// switched to protected here and never switched back.
		/// </summary>
		private void tabPageFakturadaten_Enter(object sender, System.EventArgs e) {
			aktRolle="A5";
			ButtonsAnpassen(ucSuchPanel.ActiveListView, buBearbeiten);
			if(Benutzerverwaltung.User.Current.RolePermission(this.aktRolle, RoleAccess.Write) != true) {//prüfen ob der Benutzer in dieser Rolle Schreibrecht hat
				lvAusleihe.Protected=true;
				ucKtrPicker.Protected=true;
				ucKstPicker.Protected=true;
				ucBankverbindungen.Protected=true;
				cbKinderVorhanden.Protected=true;
				tbKinderfreibetrag.Protected=true;
				tbVWL_Monat2.Protected=true;
				tbGefahrtarifstelle.Protected=true;
				lvAlternativeLohn.Protected=true;
				cobSteuerklasse.Protected=true; 
				cobLohnGehalt.Protected = true;
				tbVWL_Monat.Protected=true; 
				tbFaktorVKKalk.Protected=true; 
				tbStundenlohn.Protected=true;
				tbLohnkosten_min.Protected=true;
				tbVerrechnung.Protected=true;
				cobKrankenkasse.Protected=true; 
				cobLohngruppe.Protected=true; 
				cobGehaltsgruppe.Protected=true; 
				tbSozialversicherungsnummer.Protected=true; 
				tbRentenversicherungsnummer.Protected = true;
			}
		}
		#endregion

		#region EreignisMethoden tabPageDokumente

		private void tabPageDokumente_Enter(object sender, System.EventArgs e) {
			aktRolle="A7";
			tabPageDokumenteSchreibgeschützt();
		}
		#endregion

		#region EreignisMethoden tabPageVertrauliches

		private void tabPageVertrauliches_Enter(object sender, System.EventArgs e) {
			aktRolle="A6";
			tabPageVertraulichesSchreibgeschützt();
		}

		#endregion
		#region MethodenZuEreignisMethoden tabPageVertrauliches
		/// <summary>
		/// Adjusts the buttons, then protects every field of the confidential page when the user
		/// has no write permission for `aktRolle`. It never removes protection. It depends on
		/// tabPageVertrauliches_Enter having set the role code first.
		/// </summary>
		protected void tabPageVertraulichesSchreibgeschützt() {
			ButtonsAnpassen(ucSuchPanel.ActiveListView, buBearbeiten);
			if(Benutzerverwaltung.User.Current.RolePermission(this.aktRolle, RoleAccess.Write) != true) {//prüfen ob der Benutzer in dieser Rolle Schreibrecht hat
				tbPrivHandy.Protected=true;
				cobPrivVorw.Protected=true;
				tbPrivFax.Protected=true;
				tbWeb.Protected = true;
				tbPrivEmail.Protected=true;
				tbPrivTel.Protected=true;
				cobPrivPagerVorw.Protected=true;
				linkEmailPriv.Protected = true;
				linkWeb.Protected=true;
				tbPrivPager.Protected=true;
				cobPrivFaxVorw.Protected=true;
				cobPrivHandyVorw.Protected=true;
				ucAnschrift.Protected=true;
				textBox10.Protected=true;
				comboBox5.Protected=true;
				tbGeburtsort.Protected=true;
				cobFamilienstand.Protected=true;
				dateAustritt.Protected=true;
				dateEintritt.Protected=true;
				dateGeburtstag.Protected=true;
				cobAustrittsGrund.Protected=true;
				lvAngehörige.Protected=true;
			}
		}
		#endregion
	}
}
