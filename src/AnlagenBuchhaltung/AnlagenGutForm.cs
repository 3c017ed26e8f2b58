/*
 * Saves, discards, deletes and prints a fixed-asset record edited in a tabbed form, and keeps its
 * row in the search panel's list view in step. Speichern copies each control's value into the
 * current asset object, takes the user ID from the picker that matches the chosen user type,
 * saves, and then refreshes the list row through UpdateListView. Verwerfen and Löschen act only
 * when their toolbar buttons are enabled and a current asset exists. For a record that was never
 * stored, the list entry is removed instead of being reloaded. Toolbar clicks open the
 * asset-register print dialog or a reports menu.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using AnlagenBuchhaltung.AnlagenGüter;
using AnlagenBuchhaltung.Abschreibungsplan;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Benutzerverwaltung;
using Unternehmensstruktur;
using GeschäftspartnerModul;
using LieferantenModul;
using PersonalModul;
using Fenvito.Globalization;

namespace AnlagenBuchhaltung
{
	public partial class AnlagenGutForm : FenvitoBaseForm
	{
		#region Speichern Löschen Drucken
		/// <summary>
		/// Speichert den aktuell ausgewählten Datensatz.
		/// </summary>
		protected override bool Speichern()
		{
			// Without a current asset there is nothing to write, so false tells the base form that
			// no save took place.
			if(aktAnlagengut == null)
				return false;

            // Validation runs before any field is copied, so an invalid form leaves the asset
            // object untouched.
            if (!ValidateAllControls(tcFormular))
                return false;
			try
			{
				// A category object is built only for a valid key. Otherwise the category is
				// cleared.
				if(cobKategorie.GetSelectedValueDBKey().IsValidID())
					aktAnlagengut.Kategorie = new AnlagenBuchhaltung.Kategorien.Kategorie(User.Current,cobKategorie.GetSelectedValueDBKey());
				else
					aktAnlagengut.Kategorie = null;

				aktAnlagengut.InventarNr = tbInventarNr.Text;
				aktAnlagengut.Bezeichnung = tbBezeichnung.Text;
				aktAnlagengut.Seriennummer = tbSeriennummer.Text;

				aktAnlagengut.ArbeitsplatzID = ucArbeitsplatz.DatensatzID;
				aktAnlagengut.StandortID = bereichePicker1.BereichsID;
				aktAnlagengut.Standort = bereichePicker1.Bezeichnung;
				aktAnlagengut.Raum = cobRaum.Text;

				// The selected user type decides which picker supplies NutzerID and Nutzer. For
				// Personal, for example, the ID comes from ucPersonal.PersID. Any type not listed
				// stores ID 0 and an empty name.
				aktAnlagengut.NutzerTyp = (NutzerTyp) cobNutzer.SelectedItem;
				if(aktAnlagengut.NutzerTyp == NutzerTyp.Geschäftspartner)
				{
					aktAnlagengut.NutzerID = ucGeschäftspartner.DatensatzID;
					aktAnlagengut.Nutzer = ucGeschäftspartner.Bezeichnung;
				}
				else if(aktAnlagengut.NutzerTyp == NutzerTyp.Benutzer)
				{
					aktAnlagengut.NutzerID = ucBenutzer.UserID;
					aktAnlagengut.Nutzer = ucBenutzer.Bezeichnung;
				}
				else if(aktAnlagengut.NutzerTyp == NutzerTyp.Personal)
				{
					aktAnlagengut.NutzerID = ucPersonal.PersID;
					aktAnlagengut.Nutzer = ucPersonal.Bezeichnung;
				}
				else if(aktAnlagengut.NutzerTyp == NutzerTyp.Fremdpersonal)
				{
					aktAnlagengut.NutzerID = ucLeiharbeiter.LeihArbID;
					aktAnlagengut.Nutzer = ucLeiharbeiter.Bezeichnung;
				}
				else
				{
					aktAnlagengut.NutzerID = 0;
					aktAnlagengut.Nutzer = "";
				}

				aktAnlagengut.Bemerkung = tbBemerkung.Text;
				aktAnlagengut.Einkaufspreis = tbEinkaufspreis.Value;
				aktAnlagengut.Anschaffungsnebenkosten = tbANK.Value;
				aktAnlagengut.Preisnachlass = tbPreisnachlassBetrag.Value;
				aktAnlagengut.Verkaufspreis = tbVerkaufspreis.Value;
				
				aktAnlagengut.Lieferant = ucLieferant.Lieferant;
				// The purchase date is written only when no completion date is set. When a
				// completion date exists, it goes to DateBauende instead.
				if(DateKaufdatum.FenvitoValue != null && dateFertiggestellt.FenvitoValue == null)
					aktAnlagengut.DateKaufdatum = DateKaufdatum.FenvitoValue;
				else if(dateFertiggestellt.FenvitoValue != null)
					aktAnlagengut.DateBauende = dateFertiggestellt.FenvitoValue;
				aktAnlagengut.DateVerkaufsdatum = DateVerkaufsdatum.FenvitoValue;
				aktAnlagengut.DateBaubeginn = dateBegonnen.FenvitoValue;
				aktAnlagengut.DateBauende = dateFertiggestellt.FenvitoValue;

				aktAnlagengut.Nutzungsdauer = tbNutzungsd.Value;
				aktAnlagengut.Erinnerungswert = cbRWRedBemessung.Checked;
				aktAnlagengut.BelegNr = tbBelegNr.Text;
				aktAnlagengut.AfaSatzDegressiv = tbAfaSatzDegressiv.Value;

				// The checked radio button sets the depreciation method. If none of the six is
				// checked, a NotImplementedException is thrown, and the ApplicationException
				// handler below does not catch it.
				if(raLinear.Checked)
					aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.linear;
				else if(raDegressiv.Checked)
					aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.degressiv;
				else if(raLeistung.Checked)
					aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.nachLeistung;
				else if(raKeineAbschreibung.Checked)
					aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.keineAbschreibung;
				else if(raSofortabschreibungGWG.Checked)
					aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.SofortabschreibungGWG;
                else if (raGWGseit2008.Checked)
                    AktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.AbschreibungGWGseit2008;
				else throw new NotImplementedException(Sprachtools.Translate("unbekannte Abschreibungsart"));
				
					
				aktAnlagengut.WechseljahrDegNachLin = tbWechselJahr.Value;
				aktAnlagengut.Restwert = tbErinnerungsRestwert.Value;


				aktAnlagengut.Gesamtleistung = tbGesamtleistung.Value;
				aktAnlagengut.LeistungImJahr = tbLeistungJahr.Value;

				aktAnlagengut.ImageData = foto.ImageData;

				aktAnlagengut.Wiederbeschaffungswert = tbWBW.Value;
				aktAnlagengut.Schrottwert = tbSchrottwert.Value;
				aktAnlagengut.NutzungsdauerKalkulatorisch = tbNutzungsdauerKalkul.Value;
				AktAnlagengut.Notizen = tbNotizen.Text;

				// A new record is still listed under tag 0. After saving, that row is retagged
				// with the asset's ID so that UpdateListView can find it.
				if(aktAnlagengut.IsNew)
				{
					Pflichtfelder_prüfen();
					aktAnlagengut.Save();
					inserting = true;//Da wird in der UpdateList der ListViewItem selektiert
					ListViewItem tmp = this.ucSuchPanel.AnlageGutListView.FindByTag(0);
					if(tmp!=null)
						tmp.Tag = aktAnlagengut.ID;
					inserting = false;					
				}
				else
				{
                    Pflichtfelder_prüfen();
					aktAnlagengut.Save();
				}
				UpdateListView();
			}
			catch(ApplicationException ex)
			{
				// An ApplicationException from the required-field check or from Save is shown to
				// the user, and the method reports failure.
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Achtung"));
				return false;
			}
			return true;
		}


		/// <summary>
		/// Lädt die Daten des aktuell ausgewählten Datensatz neu und bringt die Maske in Ordnung.
		/// </summary>
		protected override void Verwerfen()
		{
			if(!this.buVerwerfen.Enabled || aktAnlagengut == null)
				return;
			// Edit mode is left before Reject restores the object's values. A new record has no
			// stored row to reload, so only its list entry is deleted.
			BearbeitenVerlassen(true);
			aktAnlagengut.Reject();
			if(aktAnlagengut.IsNew)
				ucSuchPanel.AnlageGutListView.DeleteItem(aktAnlagengut.ID);
			else
				MaskenLaden();
			UpdateButtons();
			bearbeiten = false;
		}

		/// <summary>
		/// Löscht den aktuell ausgewählten Datensatz.
		/// </summary>
		protected override void Löschen()
		{
			if(!buLöschen.Enabled)
				return;
			if(aktAnlagengut == null)
				return;
			// Button2 makes No the default, so pressing Enter does not delete the record.
			DialogResult res = MessageBox.Show(this,
				Sprachtools.Translate("Dieses Anlagegut wirklich löschen?"),
				Sprachtools.Translate("Achtung"),
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2);
			if(res == DialogResult.Yes)
			{
				aktAnlagengut.Delete();
				// Deleted is checked because Delete may leave the record in place. Only a real
				// deletion removes the document column and the list entry. An empty mask is then
				// loaded if no row remains selected.
				if(aktAnlagengut.Deleted)
					{
					// The record's document column is removed once the record itself is deleted.
					docControl1.Activate(aktAnlagengut.ID,"");
					docControl1.KillColumn(aktAnlagengut.ID);
					ucSuchPanel.AnlageGutListView.DeleteItem(aktAnlagengut.ID);
					if(ucSuchPanel.AnlageGutListView.SelectedIndices.Count == 0)
						LeereMaskeLaden(tcFormular);
				}
				else
					FenvitoEvents.Notification(Sprachtools.Translate("Dieses Anlagegut kann nicht gelöscht werden"));
			}
		}

		protected override void Drucken()
		{
			// The print menu opens directly below the print button, at the bottom edge of the
			// toolbar.
			cmDrucken.Show(this.toolBar,new Point(buDrucken.Rectangle.X, toolBar.Height));
		}
		#endregion


		#region Hilfsmethoden

		/// <summary>
		/// Aktualisiert den ListView-Eintrag mit den neuen Detailinformationen.
		/// </summary>
		private void UpdateListView()
		{
			// The row is found by the asset's ID tag. If no row carries that tag, nothing changes.
			ListViewItem item = ucSuchPanel.AnlageGutListView.FindByTag(aktAnlagengut.ID);

			if(item != null)
			{
				item.SubItems[ucSuchPanel.chInventarNr.Index].Text = aktAnlagengut.InventarNr;
				item.SubItems[ucSuchPanel.chBezeichnung.Index].Text = aktAnlagengut.Bezeichnung;
				item.SubItems[ucSuchPanel.chKategorie.Index].Text = aktAnlagengut.Kategorie.KategorieName;
				// The supplier is cast to Geschäftspartner to read the company name. A missing
				// supplier shows an empty cell.
				item.SubItems[ucSuchPanel.chLieferant.Index].Text = aktAnlagengut.Lieferant == null ? "" : (aktAnlagengut.Lieferant as Geschäftspartner).Firmenname;
				item.SubItems[ucSuchPanel.chStandort.Index].Text = aktAnlagengut.Standort;
				item.SubItems[ucSuchPanel.chNutzer.Index].Text = aktAnlagengut.Nutzer;
				item.SubItems[ucSuchPanel.chNutzungsdauer.Index].Text = aktAnlagengut.Nutzungsdauer.ToString();
				// Without a purchase date, the cell keeps its previous text.
				if(aktAnlagengut.DateKaufdatum != null)
					item.SubItems[ucSuchPanel.chKaufdatum.Index].Text = aktAnlagengut.DateKaufdatum.Date.ToShortDateString();
				// Prices use the "n2" format, so 1234.5 is shown as 1,234.50 under an English
				// culture.
				item.SubItems[ucSuchPanel.chEinkaufspreis.Index].Text = aktAnlagengut.Einkaufspreis.ToString("n2");
				item.SubItems[ucSuchPanel.chAnschaffungskosten.Index].Text = aktAnlagengut.Anschaffungskosten.ToString("n2");
			}
		}
		#endregion

		/// <summary>
		/// Gibt das aktuell ausgewählte Datenobjekt zurück.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get { return aktAnlagengut; }
		}

        protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Base handling runs first. The two buttons below add the asset-register dialog and
            // the reports menu.
            base.OnToolbarButtonClick(e);
            if (e.Button == buAnlagespiegel)
            {
                try
                {
                    // The dialog receives the search panel's query and is disposed when it closes.
                    // Any exception is shown in an error box instead of propagating.
                    using (AnlagespiegeldruckDialog rd = new AnlagespiegeldruckDialog(this.ucSuchPanel.Query))
                    {
                        rd.ShowDialog(this);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            else if (e.Button == buBerichte)
            {
                cmBerichte.Show(this.toolBar, new Point(buBerichte.Rectangle.X, toolBar.Height));
            }
        }

		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose, not from a finalizer call.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
	}
}
