/*
 * Handles the user events of the fixed-asset form. These handlers validate the depreciation
 * inputs, switch which user picker and date fields are shown, load the asset chosen in the search
 * list, and edit its components, acquisition-cost changes and write-downs or write-ups through
 * modal dialogs. They share the aktAnlagengut record and the editiermodus flag, and most return
 * early when no asset is loaded. The linear rate and the useful life are kept in step:
 * AfaSatz_Bestimmen derives the rate from the life, and Nutzungsdauer_Berechnen derives the life
 * from the rate. After a list dialog closes with OK, the matching Update_ method rebuilds that
 * list from the asset's collection and tbAK is recomputed, while UpdateButtons re-derives button
 * states and field protection from the record and the method radio buttons.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data.Common;



using Fenvito.Globalization;
using GeschäftspartnerModul;
using PersonalModul;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using AnlagenBuchhaltung.AnlageTeile;
using AnlagenBuchhaltung.AnlagenGüter;
using AnlagenBuchhaltung.Kategorien;
using AnlagenBuchhaltung.Abschreibungsplan;
using AnlagenBuchhaltung.AbuEinrichtung;
using AnlagenBuchhaltung;
using Fenvito.Data;
using Benutzerverwaltung;
using Kategorie = AnlagenBuchhaltung.Kategorien.Kategorie;

namespace AnlagenBuchhaltung
{
	public partial class AnlagenGutForm : FenvitoBaseForm
	{
		#region "tbAfaSatz_Validated"
		
		/// <summary>
		/// Ereignisroutine tbAfaSatz_Validated
		/// </summary>
		private void tbAfaSatz_Validated(object sender, System.EventArgs e) 
		{
			// Runs on leaving the linear rate field and recomputes the useful life from the rate
			// so both fields agree; it does nothing without a loaded asset.
			if( aktAnlagengut != null )
				this.Nutzungsdauer_Berechnen();
		}
        
		#endregion
		#region "tbNutzungsd_Validated"
		
		/// <summary>
		/// Ereignisroutine tbNutzungsd_Validated
		/// </summary>
		private void tbNutzungsd_Validated(object sender, System.EventArgs e) 
		{
			// The typed useful life is written back to the asset only in edit mode, and the linear
			// rate is then derived from it; outside edit mode the change is ignored.
			if (aktAnlagengut != null && this.editiermodus)
			{
				aktAnlagengut.Nutzungsdauer = tbNutzungsd.Value;
				AfaSatz_Bestimmen();
			}
		}

		#endregion
		


		#region "tbGesamtleistung_Validated"

		/// <summary>
		/// Ereignisroutine tbGesamtleistung_Validated
		/// </summary>
		private void tbGesamtleistung_Validated(object sender, System.EventArgs e) 
		{
			// Unlike the useful-life handler, this writes the total performance back whether or
			// not edit mode is on, then recalculates the linear rate from the asset's current
			// useful life.
			if( aktAnlagengut != null )
			{
				aktAnlagengut.Gesamtleistung = tbGesamtleistung.Value;
				AfaSatz_Bestimmen();
			}
		}

		#endregion

		#region "DateKaufdatum_Validated"
		
		/// <summary>
		/// Ereignisroutine DateKaufdatum_Validated
		/// </summary>
		private void DateKaufdatum_Validated(object sender, System.EventArgs e) 
		{
			// The purchase date goes to the record and is copied into the depreciation start date.
			// A set purchase date hides the construction start and completion fields, and clearing
			// it shows them again.
			aktAnlagengut.DateKaufdatum = DateKaufdatum.FenvitoValue;
			dateAbschrDatum.FenvitoValue = DateKaufdatum.FenvitoValue;
			if (DateKaufdatum.FenvitoValue != null)
			{
				this.laBegonnen.Visible = false;
				this.dateBegonnen.Visible = false;
				this.laFertiggestellt.Visible = false;
				this.dateFertiggestellt.Visible = false;
			}
			else
			{
				this.laBegonnen.Visible = true;
				this.dateBegonnen.Visible = true;
				this.laFertiggestellt.Visible = true;
				this.dateFertiggestellt.Visible = true;
			}		
		}
        
		#endregion
		#region "dateFertiggestellt_Validated"
		
		/// <summary>
		/// Ereignisroutine dateFertiggestellt_Validated
		/// </summary>
		private void dateFertiggestellt_Validated(object sender, System.EventArgs e) 
		{
			if( aktAnlagengut == null )
				return;
			// A completion date clears the purchase date on the record, so only one of the two is
			// stored; the purchase date control itself is left as it is, and the depreciation
			// start date follows the completion date.
			aktAnlagengut.DateKaufdatum = null;
			aktAnlagengut.DateBauende = dateFertiggestellt.FenvitoValue;
			dateAbschrDatum.FenvitoValue = dateFertiggestellt.FenvitoValue;
		}
        
		#endregion

		#region "cobNutzer_SelectedIndexChanged"
		
		/// <summary>
		/// Ereignisroutine cobNutzer_SelectedIndexChanged
		/// </summary>
		private void cobNutzer_SelectedIndexChanged(object sender, System.EventArgs e) 
		{
			// Exactly one picker matching the selected user type is shown: business partner,
			// system user, own staff or temp staff. Any other value hides all four. The cast
			// requires the combo box items to be NutzerTyp values.
			if ((NutzerTyp)cobNutzer.SelectedItem == NutzerTyp.Geschäftspartner)
			{
				ucGeschäftspartner.Visible = true;
				ucBenutzer.Visible = false;
				ucPersonal.Visible = false;
				ucLeiharbeiter.Visible = false;
			}
			else if ((NutzerTyp)cobNutzer.SelectedItem == NutzerTyp.Benutzer)
			{
				ucGeschäftspartner.Visible = false;
				ucBenutzer.Visible = true;
				ucPersonal.Visible = false;
				ucLeiharbeiter.Visible = false;
			}
			else if ((NutzerTyp)cobNutzer.SelectedItem == NutzerTyp.Personal)
			{
				ucGeschäftspartner.Visible = false;
				ucBenutzer.Visible = false;
				ucPersonal.Visible = true;
				ucLeiharbeiter.Visible = false;
			}
			else if ((NutzerTyp)cobNutzer.SelectedItem == NutzerTyp.Fremdpersonal)
			{
				ucGeschäftspartner.Visible = false;
				ucBenutzer.Visible = false;
				ucPersonal.Visible = false;
				ucLeiharbeiter.Visible = true;
			}
			else
			{
				ucGeschäftspartner.Visible = false;
				ucBenutzer.Visible = false;
				ucPersonal.Visible = false;
				ucLeiharbeiter.Visible = false;
			}
		}

		#endregion
		

		#region "cobKategorie_SelectedIndexChanged"

		/// <summary>
		/// Ereignisroutine cobKategorie_SelectedIndexChanged
		/// </summary>
		private void cobKategorie_SelectedIndexChanged(object sender, System.EventArgs e) 
		{
			// Nothing happens without a loaded asset and a valid category key.
			if( aktAnlagengut == null ) 
				return;
			if (!DatensatzToolkit.IsValidID(this.cobKategorie.GetSelectedValueDBKey()))
				return;
			//Kategorie ist ausgewählt
		
			Kategorie kat = new Kategorie(User.Current, cobKategorie.GetSelectedValueDBKey());
			// The category supplies the depreciation and asset accounts, and these overwrite both
			// account pickers on every category change.
			ucAbschreibungskonto.DatensatzID = kat.AbschreibKontoID;
			ucAnlagenkonto.DatensatzID = kat.AnlagenkontoID;
			// For a new asset, the inventory number is regenerated from the new category only if
			// the field is empty or still holds the number generated from the previous category,
			// so a hand-typed number is kept. The comparison reads aktAnlagengut.Kategorie, so the
			// new category must be assigned after this block.
			if (aktAnlagengut.IsNew)
			{
				//soll die Laufnummer angepasst werden
				if (tbInventarNr.Text == "" || (aktAnlagengut.Kategorie != null && tbInventarNr.Text == aktAnlagengut.InventarNr_Bestimmen(aktAnlagengut.Kategorie)))
				{
					tbInventarNr.Text = aktAnlagengut.InventarNr_Bestimmen(kat);
				}     
			}
			aktAnlagengut.Kategorie = kat;	
		}

		#endregion

		#region UpdateButtons

		/// <summary>
		/// Re-derives the button states for the current record. Copy and delete need a saved
		/// record, and save and discard need a new or modified one.
		/// </summary>
		protected override void UpdateButtons()
		{
			if (aktAnlagengut != null) 
			{
				this.buBearbeiten.Enabled = !editiermodus;
				this.buKopieren.Enabled = !aktAnlagengut.IsNew;
				this.buSpeichern.Enabled = aktAnlagengut.IsNew || aktAnlagengut.Modified;
				this.buVerwerfen.Enabled = aktAnlagengut.IsNew || aktAnlagengut.Modified;
				this.buLöschen.Enabled = !aktAnlagengut.IsNew;
                // A non-zero WechseljahrDegNachLin locks the choice of depreciation method, even
                // in edit mode.
                SetEditable(this.paAbschreibungsmethode, editiermodus && aktAnlagengut.WechseljahrDegNachLin == 0);
			} 
			else 
			{
				this.buBearbeiten.Enabled = false;
				this.buLöschen.Enabled = false;
				this.buKopieren.Enabled = false;
				this.buSpeichern.Enabled = false;
				this.buVerwerfen.Enabled = false;
			}
			// The yearly and monthly depreciation plan menu items need a loaded asset.
			this.miAbschreibungsplanJ.Enabled = (this.AktAnlagengut != null);
			this.miAbschreibungsplanM.Enabled = (this.AktAnlagengut != null);

			// diese Steuerelemente sind nur für bestimmte Methoden relevant

			paLeistung.Visible = raLeistung.Checked;
			// The performance panel is shown for performance-based depreciation. The rate panel is
			// shown for every method except that one and no depreciation.
			paAfaSätze.Visible = !raLeistung.Checked && !raKeineAbschreibung.Checked;

            // Useful life is read-only outside edit mode and for the two low-value-asset methods.
            // Each rate field is writable only when its own method is selected.
            this.tbNutzungsd.Protected = !editiermodus || this.raSofortabschreibungGWG.Checked || this.raGWGseit2008.Checked;
            this.tbAfaSatzLinear.Protected = !editiermodus || !this.raLinear.Checked;
            this.tbAfaSatzDegressiv.Protected = !editiermodus || !this.raDegressiv.Checked;
            // Immediate low-value write-off stays selectable only while the computed acquisition
            // cost does not exceed BetragGwG from the global parameters. For example, with a
            // threshold of 800, a cost of 799 leaves it selectable and a cost of 801 protects it.
            this.raSofortabschreibungGWG.Protected = !editiermodus || AktAnlagengut.AnschaffungskostenBerechnen() > AbuParameter.GetAbuParameter().BetragGwG;
        }

		#endregion

		#region "AnlageGutListView_SelectedIndexChanged"
		
		/// <summary>
		/// Ereignisroutine AnlageGutListView_SelectedIndexChanged
		/// </summary>
		public void AnlageGutListView_SelectedIndexChanged(object sender, System.EventArgs e) 
		{
			// Ignored while inserting, so creating a record does not reload the form from the
			// list.
			if( this.inserting )
				return;
			// Speicherabfrage deals with unsaved changes first. If it returns false, the current
			// record stays and only the buttons are refreshed.
			if( Speicherabfrage() ) 
			{
				if( this.ucSuchPanel.AnlageGutListView.SelectedItems.Count > 0  ) 
				{
					// Unless pageflag is set, edit mode ends and geladen is cleared, and
					// tcFormular_SelectedIndexChanged checks that flag to reload the form.
					if ( !this.pageflag)
					{
						this.Editiermodus(false);	
						geladen = false;
					}
					//Ist der Datensatz gelöscht worden?
					if (this.ucSuchPanel.AnlageGutListView.SelectedItems.Count == 0) 
						return;
					// The row's Tag holds the asset's database ID, and a new Anlagengut is built
					// from it before the form is filled.
					int paid = (int)this.ucSuchPanel.AnlageGutListView.SelectedItems[0].Tag;
					aktAnlagengut = new AnlagenBuchhaltung.AnlagenGüter.Anlagengut (paid);
					MaskenLaden();
				} 
				else 
				{
					// With no selection, the form is cleared: edit mode ends, the current asset is
					// dropped, and the plan table and chart are reset.
					BearbeitenVerlassen(true);
					aktAnlagengut = null;
					LeereMaskeLaden(this.tcFormular);
                    this.ucAbschreibungsplan.Reset();
                    this.grafikAbschreibung.Init(null);
				}
			}
			// Reached in every path past the inserting check, including when the save prompt
			// returns false.
			UpdateButtons();
		}

		#endregion



		#region "AnlageGutListView_ItemActivate"
		
		/// <summary>
		/// Ereignisroutine AnlageGutListView_ItemActivate
		/// </summary>
		private void AnlageGutListView_ItemActivate(object sender, System.EventArgs e) 
		{
			// Activating a list entry starts editing through Bearbeiten.
			this.Bearbeiten();
		}
        
		#endregion

		#region "lvBestandteile_ItemHinzufügen"
		
		/// <summary>
		/// Ereignisroutine lvBestandteile_ItemHinzufügen
		/// </summary>
		private void lvBestandteile_ItemHinzufügen(object sender, ListViewEditEventArgs e) 
		{
			// Components can be added only after the save prompt returns true.
			if( Speicherabfrage() ) 
			{
				// The new part is inserted into the list view before its dialog opens, so it is
				// removed again on cancel.
				AnlagenBuchhaltung.AnlageTeile.AnlageTeil bstdteil = new AnlagenBuchhaltung.AnlageTeile.AnlageTeil(aktAnlagengut);
				lvBestandteile.InsertNewItem(bstdteil);
				BestandTeileForm bsf = new BestandTeileForm(bstdteil);
				// On OK the part joins Bestandteile, the list is rebuilt, and tbAK is recomputed
				// from the components.
				if( bsf.ShowDialog() == DialogResult.OK) 
				{
					this.AktAnlagengut.Bestandteile.Add(bstdteil);
					
					Update_lvAnlageTeile();
					this.tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen();
				}
				else
					this.lvBestandteile.DeleteItem(bstdteil);
			}
		}
        
		#endregion
		#region "lvBestandteile_ItemLöschen"
		
		/// <summary>
		/// Ereignisroutine lvBestandteile_ItemLöschen
		/// </summary>
		private void lvBestandteile_ItemLöschen(object sender, ListViewEditEventArgs e) 
		{
			// Requires a selected row whose Tag carries a component.
			if( lvBestandteile.SelectedItems.Count == 0 )
				return;
			if(  lvBestandteile.SelectedItems[0].Tag == null)
				return;
			// The component is deleted only after confirmation. Its row is removed and the cost
			// recomputed only if Delete throws no ApplicationException; if it does, the exception
			// is reported instead.
			DialogResult dlr = MessageBox.Show( Sprachtools.Translate("Möchten Sie dieses Bestandteil wirklich aus dem Anlagegut löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo);
			if( dlr ==DialogResult.Yes) 
			{
				AnlagenBuchhaltung.AnlageTeile.AnlageTeil bestandteil = (AnlagenBuchhaltung.AnlageTeile.AnlageTeil)lvBestandteile.SelectedItems[0].Tag;
				
				try 
				{
					bestandteil.Delete();
					lvBestandteile.DeleteItem(bestandteil);
					this.tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen();            
				}
				catch(ApplicationException ex) 
				{
					FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Löschen"));
				}
			}
		}

		#endregion

		
		
		#region "Update_lvAnlageTeile"
		
		/// <summary>
		/// Ereignisroutine Update_lvAnlageTeile
		/// </summary>
		public void Update_lvAnlageTeile()
		{
			// Rebuilds the component list from scratch. Each row starts with one empty cell per
			// column, cells are filled by column index, and the row carries the component in its
			// Tag for the delete handler. Missing dates and a missing supplier show as empty text.
			this.lvBestandteile.Items.Clear();
			foreach (AnlagenBuchhaltung.AnlageTeile.AnlageTeil bstdteil in AktAnlagengut.Bestandteile) 
			{
				System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new String[lvBestandteile.Columns.Count]);
				lvi.Tag = bstdteil;
				lvi.SubItems[this.chBezeichnung2.Index].Text = bstdteil.Bezeichnung;
				lvi.SubItems[this.chKaufdatum2.Index].Text = bstdteil.DateKaufdatum != null ? bstdteil.DateKaufdatum.Date.ToShortDateString() : "";
				lvi.SubItems[this.chVerkaufsdatum2.Index].Text =  bstdteil.DateVerkaufsdatum != null ? bstdteil.DateVerkaufsdatum.Date.ToShortDateString() : "";
				lvi.SubItems[this.chEinkaufspreis2.Index].Text = bstdteil.Einkaufspreis.ToString();
				lvi.SubItems[this.chVerkaufspreis2.Index].Text = bstdteil.Verkaufspreis.ToString();
				lvi.SubItems[this.chHersteller2.Index].Text = bstdteil.Lieferant == null ? "" :bstdteil.Lieferant.Firmenname;            
				lvBestandteile.Items.Add(lvi);
			}	
			// Components are sorted by column 2, and the change list is also re-sorted by its
			// first column.
			lvBestandteile.SortBy(2, true);
			lvAKVeränderungen.SortBy(0, true);
		}
		#endregion

		#region "Update_lvAKVeränderungen"
		
		/// <summary>
		/// Ereignisroutine Update_lvAKVeränderungen
		/// </summary>
		public void Update_lvAKVeränderungen()
		{
			// Rebuilds the list of acquisition-cost changes from Veränderungen. A yearly plan list
			// is built and pending notifications are shown before the rows are filled.
			this.lvAKVeränderungen.Empty();
			AbschreibungsplanListe Abschrplanliste = new AbschreibungsplanListe(AktAnlagengut,AnlagenBuchhaltung.Abschreibungsplan.PeriodenTyp.Jährlich);
			ShowNotifications();
			foreach (AnlagenBuchhaltung.AnlageTeile.AnlageTeil veränderung in AktAnlagengut.Veränderungen) 
			{
				System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new String[lvAKVeränderungen.Columns.Count]);
				lvi.Tag = veränderung;
				lvi.SubItems[this.chDatum.Index].Text = veränderung.DateKaufdatum != null ? veränderung.DateKaufdatum.Date.ToShortDateString() : "";
				lvi.SubItems[this.chBezeichnNAK.Index].Text = veränderung.Bezeichnung;            
                // A change whose type has ID 0 is labelled with the Zugang type.
                if (veränderung.AkVeränderung.ID != 0)
                    lvi.SubItems[this.chArtAkVeraenderung.Index].Text = veränderung.AkVeränderung.Bezeichnung;
                else 
                    lvi.SubItems[this.chArtAkVeraenderung.Index].Text = AkVeränderung.Zugang.Bezeichnung;
                lvi.SubItems[this.chEinkaufspreisHK.Index].Text = veränderung.Einkaufspreis.ToString();
				lvi.SubItems[this.chBelegNr.Index].Text = veränderung.BelegNr;            
				lvAKVeränderungen.Items.Add(lvi);
			}
		}
		#endregion

		#region "lvAKVeränderungen_ItemHinzufügen"
		
		/// <summary>
		/// Ereignisroutine lvAKVeränderungen_ItemHinzufügen
		/// </summary>
		private void lvAKVeränderungen_ItemHinzufügen(object sender, ListViewEditEventArgs e) 
		{
			// Cost changes need a saved asset. For a new one, the user is asked to save first and
			// nothing is added.
			if( aktAnlagengut.IsNew) 
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte speichern Sie zuerst das Anlagegut."));
				return;
			}
			// Uses the same insert-then-dialog pattern as components, and the row is removed on
			// cancel.
			AnlagenBuchhaltung.AnlageTeile.AnlageTeil zug = new AnlagenBuchhaltung.AnlageTeile.AnlageTeil(aktAnlagengut);
			this.lvAKVeränderungen.InsertNewItem(zug);
			AkVeränderungenForm akzg = new AkVeränderungenForm(zug);
			if( akzg.ShowDialog() == DialogResult.OK) 
			{
				this.AktAnlagengut.Veränderungen.Add(zug);
				
				this.Update_lvAKVeränderungen();
				// The displayed cost is the components' cost plus AHKÄnderungBerechnen; for
				// example, 10,000 and 2,500 show 12,500.
				this.tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen() + this.AHKÄnderungBerechnen();

			}
			else
				this.lvAKVeränderungen.DeleteItem(zug);
			// The component list is rebuilt whatever the dialog returned.
			Update_lvAnlageTeile();
		}
        
		#endregion

		#region "lvAKVeränderungen_ItemBearbeiten"
		
		/// <summary>
		/// Ereignisroutine lvAKVeränderungenItemBearbeiten
		/// </summary>
		private void lvAKVeränderungen_ItemBearbeiten(object sender, ListViewEditEventArgs e) 
		{
			// Requires a selected row carrying a change in its Tag.
			if( this.lvAKVeränderungen.SelectedItems.Count == 0 )
				return;
			if(  this.lvAKVeränderungen.SelectedItems[0].Tag == null)
				return;

			if( this.lvAKVeränderungen.SelectedItems.Count > 0 && this.lvAKVeränderungen.SelectedItems[0].Tag != null ) 
			{
				AnlagenBuchhaltung.AnlageTeile.AnlageTeil ak = (AnlagenBuchhaltung.AnlageTeile.AnlageTeil)this.lvAKVeränderungen.SelectedItems[0].Tag;
				// An entry typed Bestandteil is retyped as Zugang before the dialog opens, and
				// this happens whatever the dialog later returns.
				if (ak.AkVeränderung == AkVeränderung.Bestandteil)
				{
					ak.AkVeränderung = AkVeränderung.Zugang;
				}
				AkVeränderungenForm akf = new AkVeränderungenForm(ak);
				if( akf.ShowDialog() == DialogResult.OK) 
				{
					this.Update_lvAKVeränderungen();            
					this.tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen() + this.AHKÄnderungBerechnen();
				}
			}
			Update_lvAnlageTeile();
		}
        
		#endregion

		#region "lvAKVeränderungen_ItemLöschen"
		
		/// <summary>
		/// Ereignisroutine lvAKVräderungen_ItemLöschen
		/// </summary>
		private void lvAKVeränderungen_ItemLöschen(object sender, ListViewEditEventArgs e) 
		{
			// After confirmation, the change is deleted in the store, its row and collection entry
			// are removed, and tbAK is recomputed. An ApplicationException from Delete is reported
			// and leaves list and collection untouched.
			DialogResult dlr = MessageBox.Show( Sprachtools.Translate("Möchten Sie diese Veränderungen der Anschaffungskosten wirklich aus dem Anlagegut löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo);
			if( dlr ==DialogResult.Yes) 
			{
				AnlagenBuchhaltung.AnlageTeile.AnlageTeil veränderung = (AnlagenBuchhaltung.AnlageTeile.AnlageTeil)this.lvAKVeränderungen.SelectedItems[0].Tag;				
				try 
				{
					veränderung.Delete();
					this.lvAKVeränderungen.DeleteItem(veränderung);
					aktAnlagengut.Veränderungen.Remove(veränderung);
					this.tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen() + this.AHKÄnderungBerechnen();
				}
				catch(ApplicationException ex) 
				{
					FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Löschen"));
				}
			}
			// Rebuilt even when the user answers No.
			Update_lvAnlageTeile();
		}
      
		#endregion
        
		#region "Update_lvAbZuschreibungen"
		
		/// <summary>
		/// Ereignisroutine Update_lvAbZuschreibungen
		/// </summary>
		public void Update_lvAbZuschreibungen()
		{
			// Rebuilds the write-down and write-up list and keeps the sale fields in line with it.
			// supressNotifyWin is cleared first so ShowNotifications may show messages again.
			this.lvAbZuschreibung.Empty();
			AbschreibungsplanListe Abschrplanliste = new AbschreibungsplanListe(AktAnlagengut,AnlagenBuchhaltung.Abschreibungsplan.PeriodenTyp.Jährlich);
			this.supressNotifyWin = false;
			ShowNotifications();
            bool verkaufsdatumvorhanden = false;
			foreach (AbZuschreibungen.AbZuschreibung abzu in AktAnlagengut.AbZuschreibung) 
			{
				System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new String[lvAbZuschreibung.Columns.Count]);
				lvi.Tag = abzu;
				lvi.SubItems[this.chDatumAbZu.Index].Text = abzu.dateAbZuschr != null ? abzu.dateAbZuschr.Date.ToShortDateString() : "";
				lvi.SubItems[this.chArtAbZu.Index].Text = abzu.AbZuschrArt.Bezeichnung;
				lvi.SubItems[this.chBetragAbZu.Index].Text = abzu.AbZuschrBetrag.ToString("N2");
				lvi.SubItems[this.chGrund.Index].Text = abzu.AbZuschrGrund;
				lvAbZuschreibung.Items.Add(lvi);
                // A sale entry copies its date and amount into the sale date and sale price
                // fields. With several sale entries, the last one in the collection wins.
                if (abzu.AbZuschrArt == AbZuschreibungsArt.Verkauf)
                {
                    //das Verkaufsdatum des Anlagengutes soll auch aktualisiert werden
                    this.DateVerkaufsdatum.FenvitoValue = (FenvitoDate)abzu.dateAbZuschr.Date;
                    this.tbVerkaufspreis.Value = abzu.AbZuschrBetrag;
                    verkaufsdatumvorhanden = true;
                }
			}	
            //Die vorhanden Verkaufsdaten und der Verkaufsbetrag aus dem Anlagegut-Satz wieder löschen, falls AbZuschreibung mit dem Verkauf gelöscht wird
            if (!verkaufsdatumvorhanden && AktAnlagengut.DateVerkaufsdatum != null)
            {
                // When no sale entry remains but the asset still has a sale date, both the
                // controls and the record are reset, so deleting the sale entry undoes the sale.
                DateVerkaufsdatum.FenvitoValue = null;
                tbVerkaufspreis.Value = 0;
                AktAnlagengut.DateVerkaufsdatum = null;
                AktAnlagengut.Verkaufspreis = 0;
            }
			// Sorted by the date in the first column.
			lvAbZuschreibung.SortBy(0, true);
		}
		#endregion

		#region "lvAbZuschreibung_ItemHinzufügen"
		
		/// <summary>
		/// Ereignisroutine lvAbZuschreibung_ItemHinzufügen
		/// </summary>
		private void lvAbZuschreibung_ItemHinzufügen(object sender, ListViewEditEventArgs e) 
		{
			// The new entry is shown in the list before its dialog opens and removed again if the
			// dialog is cancelled.
			AbZuschreibungen.AbZuschreibung abz = new AbZuschreibungen.AbZuschreibung(aktAnlagengut) ;
			this.lvAbZuschreibung.InsertNewItem(abz);
			//Form zur Eingabe der AZ/AZ mit Datensatz übergeben
			AbZuschreibungForm abf = new AbZuschreibungForm(aktAnlagengut,abz);

			if( abf.ShowDialog() == DialogResult.OK) 
			{
				// Partial-value and special write-downs are moved to 31 December of their year; an
				// entry made in March is stored as 31 December of that same year.
				if (abz.AbZuschrArt == AbZuschreibungsArt.Teilwert || abz.AbZuschrArt == AbZuschreibungsArt.Sonderabschreibung)
				{
					//Teilwert ist immer zum Jahresende
					abz.dateAbZuschr = (FenvitoDate)new DateTime(abz.dateAbZuschr.Date.Year,12,31);
				}
				// Only accepted entries join the asset's collection. The rebuild that follows also
				// refreshes the sale fields.
				this.AktAnlagengut.AbZuschreibung.Add(abz);
				//Liste der Ab- / Zuschreibungen aktualisieren
				this.Update_lvAbZuschreibungen();
				
			}
			else
				this.lvAbZuschreibung.DeleteItem(abz);
			
		}
		
		#endregion	
    
		#region "lvAbZuschreibung_ItemBearbeiten"
		
		/// <summary>
		/// Ereignisroutine lvAbZuschreibung_ItemBearbeiten
		/// </summary>
		private void lvAbZuschreibung_ItemBearbeiten(object sender, ListViewEditEventArgs e) 
		{
			// Requires a selected row with an entry in its Tag, and then a save prompt that
			// returns true. On OK the list is rebuilt from the collection.
			if (this.lvAbZuschreibung.SelectedItems == null || this.lvAbZuschreibung.SelectedItems.Count == 0 || this.lvAbZuschreibung.SelectedItems[0].Tag == null)
				return;
			if( Speicherabfrage() ) 
			{
				AbZuschreibungen.AbZuschreibung abz = (AbZuschreibungen.AbZuschreibung)this.lvAbZuschreibung.SelectedItems[0].Tag ;
				AbZuschreibungForm abf = new AbZuschreibungForm(aktAnlagengut,abz); // Form zur Eingabe mit Übergabe des Datensatzes
				if( abf.ShowDialog() == DialogResult.OK) 
				{
					this.Update_lvAbZuschreibungen();            
				}
								
			}
		}
        
		#endregion

		#region "lvAbZuschreibung_ItemLöschen"
		
		/// <summary>
		/// Ereignisroutine lvAbZuschreibung_ItemLöschen
		/// </summary>
		private void lvAbZuschreibung_ItemLöschen(object sender, ListViewEditEventArgs e) 
		{
			// After confirmation, the entry is deleted, removed from the list and the collection,
			// and the plan control is reloaded for the asset. An ApplicationException from Delete
			// is reported and leaves all three as they were.
			DialogResult dlr = MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Ab- oder Zuschreibung wirklich aus dem Anlagegut löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if( dlr == DialogResult.Yes) 
			{
				AbZuschreibungen.AbZuschreibung abz = (AbZuschreibungen.AbZuschreibung)this.lvAbZuschreibung.SelectedItems[0].Tag ;				

				try 
				{
					abz.Delete();
					this.lvAbZuschreibung.DeleteItem(abz);
					this.aktAnlagengut.AbZuschreibung.Remove(abz);
					this.ucAbschreibungsplan.Laden(AktAnlagengut);
				}
				catch(ApplicationException ex) 
				{
					FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Löschen"));
				}
			}
		}
        
		#endregion
        

		#region "AfaSatz_Bestimmen"

		/// <summary>
		/// Sets the linear rate to 100 divided by the useful life; for example, 8 years give 12.5.
		/// A life of 0 leaves the rate untouched, the declining-balance method sets nothing, and
		/// any other non-linear method also resets the declining factor to 0.
		/// </summary>
		private void AfaSatz_Bestimmen() 
		{
			if (aktAnlagengut.Nutzungsdauer == 0) return;
			decimal afasatz = 100 / (decimal)(aktAnlagengut.Nutzungsdauer);

			if (!raLinear.Checked)
			{
				if (raDegressiv.Checked)
					return; //an dieser Stelle wird der Abschreibungswert nicht berechnet
				aktAnlagengut.AfaSatzFaktorDegressiv = 0;
			}

			this.tbAfaSatzLinear.Value = afasatz;
		}

		#endregion
        
		#region "Nutzungsdauer_Berechnen"
		
		/// <summary>
		/// Ereignisroutine Nutzungsdauer_Berechnen
		/// </summary>
		private void Nutzungsdauer_Berechnen() 
		{
			// Skipped while the form is loading, and for declining balance, which has no linear
			// rate to derive a life from.
			if (isLoading) return;
			if (raDegressiv.Checked) return;//einen Wert und somit auch eine NUtzungsdauer gibt es nicht
			
			// The life is 100 divided by the rate, rounded by Convert.ToInt32 to the nearest
			// integer with ties to even: 12.5 gives 8, 30 gives 3.33 and so 3, and 40 gives 2.5
			// and so 2. A rate of 0 gives a life of 0.
			if(this.tbAfaSatzLinear.Value != 0)
				aktAnlagengut.Nutzungsdauer = Convert.ToInt32(100 / this.tbAfaSatzLinear.Value);
			else 
				aktAnlagengut.Nutzungsdauer = 0;
			
			
			// The rounded life is written back to its field, so a later AfaSatz_Bestimmen can
			// yield a rate different from the one typed.
			tbNutzungsd.Value = aktAnlagengut.Nutzungsdauer;
		}

		#endregion
        
		#region "tcFormular_SelectedIndexChanged"
		
		/// <summary>
		/// Ereignisroutine tcFormular_SelectedIndexChanged
		/// </summary>
		private void tcFormular_SelectedIndexChanged(object sender, System.EventArgs e) 
		{
			//um die Meldung beim ersten Aufruf nicht nochmal zu erhalten, wird diese Variable benutzt
			supressNotifyWin = false;
			// Opening the documents tab for an unsaved asset runs the save prompt and reloads the
			// form.
			if( this.tcFormular.SelectedTab == tabDokumente  )
			{
				if (this.aktAnlagengut != null && this.aktAnlagengut.IsNew) 
				{
					this.Speicherabfrage();
					this.MaskenLaden();
				}
			}
			// Fills the form once after a list selection has cleared geladen.
			if( !this.geladen )  
			{
				this.MaskenLaden();
				geladen = true;
			}
            // The depreciation tab is reloaded on each visit and made editable.
            if (this.tcFormular.SelectedTab == this.tabAbschreibung && this.aktAnlagengut != null)
            {
                this.TabAbschreibungLaden();
                SetEditable(tabAbschreibung, true);
            }
			UpdateButtons();
		}
        
		#endregion

		#region "Pflichtfelder_prüfen"

		/// <summary>
		/// folgende Pflichtfelder werden überprüft: Nutzertyp, Kategorie, Inventar-Nr., Datum, Bezeichnung, Nutzungsdauer
		/// </summary>
		public void Pflichtfelder_prüfen()
		{
			// Checks run in this order and stop at the first failure, throwing an
			// ApplicationException with a translated message that callers must catch. The date and
			// useful-life checks also focus the control, and the useful-life check first switches
			// to tabFaktura.
			if (this.cobNutzer.SelectedIndex == -1)
			{
				throw new ApplicationException(Sprachtools.Translate("Bitte Nutzertyp auswählen"));
			}	
			if (this.cobKategorie.SelectedIndex == -1)
			{
				throw new ApplicationException(Sprachtools.Translate("Bitte Kategorie auswählen"));
			}			
			if (this.tbInventarNr.Text == "")
			{
				throw new ApplicationException(Sprachtools.Translate("Bitte Inventar-Nr. eingeben"));
			}   
			if (this.tbBezeichnung.Text == "")
			{
				throw new ApplicationException(Sprachtools.Translate("Bitte Bezeichnung eingeben"));
			}
			// Either a purchase date or a completion date is enough.
			if (DateKaufdatum.FenvitoValue == null && dateFertiggestellt.FenvitoValue == null)
			{
				DateKaufdatum.Focus();
				throw new ApplicationException(Sprachtools.Translate("Bitte das Kaufdatum oder das Bauende auswählen"));
			}
			if (tbNutzungsd.Value == 0)
			{
				this.tcFormular.SelectedTab = tabFaktura;
				this.tbNutzungsd.Focus();
				throw new ApplicationException(Sprachtools.Translate("Bitte Nutzungsdauer eingeben"));
            }
		}

		#endregion
		
		
		#region "raTabellarisch_CheckedChanged"
		
		/// <summary>
		/// Ereignisroutine raTabellarisch_CheckedChanged
		/// </summary>
		private void raTabellarisch_CheckedChanged(object sender, System.EventArgs e) 
		{
			// Switches between the tabular plan and the chart, and the chart is refreshed each
			// time it is shown.
			if (raTabellarisch.Checked == true) 
			{
				this.ucAbschreibungsplan.Visible = true;
				this.grafikAbschreibung.Visible = false;
			} 
			else 
			{
				this.grafikAbschreibung.Visible = true;
				this.ucAbschreibungsplan.Visible = false;
				this.AfAGrafikAktualisieren();
			}
		}
        
		#endregion		
	}
}
