/*
 * Runs the toolbar actions of the personnel form (new, save, edit, delete, discard, copy, print)
 * on the record held in mitarbeiter, and keeps the toolbar buttons in step with them. In edit
 * mode, Neu, Bearbeiten and Löschen first check whether a sub-list group box (qualifications,
 * relatives, loans, alternative wage rates, shift models) is active and, if so, hand the action to
 * that list's handler instead of the whole record. Speichern copies every mask field into
 * mitarbeiter, validates, and stores it; Kopieren depends on its result. The fields mitarbeiter,
 * editiermodus and inserting are shared by all methods, and each action ends by calling
 * UpdateButtons, which derives the enabled state from them.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Interface;
using Benutzerverwaltung;
using FormularModul;
using Fenvito.Globalization;
using CallaTia;
using System.Diagnostics;

namespace PersonalModul
{
	public partial class PersonalFormular : FenvitoBaseForm {

		/// <summary>
		/// Does nothing while the button is disabled or while a new list item is being inserted;
		/// otherwise creates a sub-list entry or a whole new personnel record.
		/// </summary>
		protected override void Neu() {
			if( !buNeu.Enabled || inserting )
				return;
			// In der Qualiliste
			if( editiermodus && QualiGroupBox.Activated ) {
				if( mitarbeiter != null )
					QualifikationNeu();
				UpdateButtons();
				return;
			}
			// In der Angehörigeliste
			if( editiermodus && AngehörigeGroupBox.Activated ) {
				if( mitarbeiter != null ) {
					AngehörigeNeu();
				}
				UpdateButtons();
				return;
			}
			// In alternativen Ausleihsätzen
			if( editiermodus && AusleiheGroupBox.Activated ) {
				if( mitarbeiter != null ) {
					AusleiheNeu();
				}
				UpdateButtons();
				return;
			}
			if( editiermodus && AlternativeLohnGroupBox.Activated ) {
				if( mitarbeiter != null ) {
					AlternativeLohnsätzeNeu();
				}
				UpdateButtons();
				return;
			}
			if( editiermodus && PlanungGroupBox.Activated ) {
				if( mitarbeiter != null ) {
					SchichtmodellNeu();
				}
				UpdateButtons();
				return;
			}
			// Wenn nicht, dann neues Personal anlegen
			if( !Speicherabfrage() )
				return;

			try {
				// The form leaves edit mode and drops its selection before the count check below,
				// so when the limit stops creation the window is left with no record selected.
				BearbeitenVerlassen(true);
				KeinMitarbeiterAusgewählt();

				tcFormular.SelectedTab = tabPagePersonal;

				//Demo Bedingung prüfen
				string keineMitarbeiter = dbConn.gettext("SELECT COUNT(*) FROM personal WHERE bMitarbeiterNochAktiv=1");
				// The count comes back as text; a null result skips the limit check entirely.
				Trace.WriteLine( keineMitarbeiter, "Neues Personal");
				// Counts only active staff: with 50 active rows the text "50" converts to 50, 50
				// >= 50 holds, the warning shows and no record is created; with 49 creation goes
				// on.
				if( keineMitarbeiter != null && Convert.ToInt32( keineMitarbeiter ) >= 50 ) {
					MessageBox.Show( Sprachtools.Translate( "Sie können in der Demo-Version nur 50 Personal verwalten." ),
						Sprachtools.Translate( " Fenvito Avenue Demo" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				// The new object's ID is the key under which the list view gets its new row.
				mitarbeiter = new Personal();
				if( bewerberFormular ) {
					mitarbeiter.Bewerber = true;
				}
				// Set only around the insertion so that any call to Neu during it returns at the
				// first guard.
				inserting = true;
				ucSuchPanel.PersonalListView.InsertNewItem( mitarbeiter.ID );
				UpdateListViewItem();
				inserting = false;
				ResetTabPageFlags();
				Editiermodus( true );
				// SetProtected locks the mask by the usual rules, then the PPS checkbox is
				// unlocked for new records only; Speichern locks it again after a successful save.
				SetProtected();
				cbPPS.Protected = false;
				MaskenLaden();
				tbPersonalNummer.Focus();
				UpdateButtons();
			} catch( ApplicationException e ) {
				// Only ApplicationException is caught here; other exceptions leave the method.
				FenvitoEvents.Notification( e, Sprachtools.Translate( "Fehler beim Erstellen" ) );
			}
		}

		/// <summary>
		/// Returns true when the record was stored or there is no record to store, false when
		/// validation fails, the user refuses a question, or an input error is reported.
		/// </summary>
		protected override bool Speichern() {
			if ( !buSpeichern.Enabled || !PermSet.Edit ) {
				return false;
			}

			// With no record there is nothing to store, and the true result lets callers such as
			// Kopieren continue.
			if (Datensatz == null) {//Nicht gültiger Datensatz
				return true;
			}

			// Controls initialisieren um all contents in db zu sichern
			if( !tabZeiterfassungLoaded && User.Current.RolePermission( "A3", CallaTia.RoleAccess.Edit ) ) {
				InitTabZeiterfassung();
			}
			if( !tabFakturadatenLoaded && User.Current.RolePermission( "A5", CallaTia.RoleAccess.Edit ) ) {
				InitTabFakturadaten();
			}
			if( !tabKontakteLoaded && User.Current.RolePermission( "A4", CallaTia.RoleAccess.Edit ) ) {
				InitTabKontakte();
			}
			if( !tabVertraulichesLoaded && User.Current.RolePermission( "A6", CallaTia.RoleAccess.Edit ) ) {
				InitTabVertrauliches();
			}
			if( !tabPersonalLoaded && User.Current.RolePermission( "A2", CallaTia.RoleAccess.Edit ) ) {
				InitTabPersonal();
			}
			if( !tabDokumenteLoaded && User.Current.RolePermission( "A7", CallaTia.RoleAccess.Edit ) ) {
				InitTabDokumente();
			}
			// Any failing control aborts before a single field is copied into the record.
			if (!ValidateAllControls(this)) {
				return false;
			}
			
			try {
				if( tbPersonalNummer.Text.Length == 0 ) {
					throw new ApplicationException( Sprachtools.Translate( "Bitte geben sie eine Personalnummer ein." ) );
				}
				
				mitarbeiter.Name = tbNachname.Text;
				mitarbeiter.Vorname = tbVorname.Text;

				// Name and first name are already set on mitarbeiter when the duplicate question
				// appears; the default button is No, which puts the cursor back into the surname.
				if( !mitarbeiter.CheckPersonalNamen( mitarbeiter.Name, mitarbeiter.Vorname ) ) {
					DialogResult result = MessageBox.Show( Sprachtools.Translate( "Dieser Name existiert bereits.\nMöchten Sie den {0} trotzdem anlegen?", MitarbeiterText ),
						Sprachtools.Translate( "Achtung" ), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 );
				

					if( result == DialogResult.No ) {
						tbNachname.Focus();
						tbNachname.SelectAll();
						return false;
					}
				}
				mitarbeiter.Anrede = cobAnrede.Text;
				mitarbeiter.Matchcode = tbMatchcode.Text;
				// Text that is not a whole number makes int.Parse raise a FormatException, which
				// is not an ApplicationException and so is not handled by the catch below.
				mitarbeiter.Nummer = int.Parse( tbPersonalNummer.Text );

				// The number is checked as text, e.g. 1234 becomes "1234".
				if( !mitarbeiter.CheckPersonalNummer( "" + mitarbeiter.Nummer ) ) {
					throw new ApplicationException( Sprachtools.Translate( "Diese Personalnummer ist bereits vergeben.\nBitte wählen Sie eine andere." ) );
				}
				mitarbeiter.Titel = cobTitel.Text;
				mitarbeiter.Bereich = ucBereich.Bereich;

				mitarbeiter.Funktion = cobFunktion.Text;
				mitarbeiter.Personengruppe = cobPersonenGruppe.Text;
				mitarbeiter.Familienstand = cobFamilienstand.Text;
				mitarbeiter.ArbeitskraftPPS = cbPPS.Checked;
				mitarbeiter.PPSArbeitskraftAnlegen = cbPPS.Checked;

				mitarbeiter.Krankenkasse = cobKrankenkasse.Text;
				// Index 0 keeps a wage group and clears the salary group to null; index 1 keeps a
				// salary group and clears the wage group to an empty string; any other index, such
				// as -1 with nothing selected, leaves both as they were.
				if( cobLohnGehalt.SelectedIndex == 0 ) {
					mitarbeiter.LohnGruppe = cobLohngruppe.Text;
					mitarbeiter.GehaltsGruppe = null;
				} else if( cobLohnGehalt.SelectedIndex == 1 ) {
					mitarbeiter.GehaltsGruppe = cobGehaltsgruppe.Text;
					mitarbeiter.LohnGruppe = "";
				}

				mitarbeiter.SteuerKlasse = cobSteuerklasse.Text;
				mitarbeiter.AktKostenstelle = ucKstPicker.Kostenstelle;
				mitarbeiter.AktKostenträger = ucKtrPicker.Kostenstelle;
				mitarbeiter.FaktorVKalk = tbFaktorVKKalk.Value;
				mitarbeiter.StundenLohn = tbStundenlohn.Value;
				mitarbeiter.Vwl_monat = tbVWL_Monat.Value;
				mitarbeiter.Vwl_monat2 = tbVWL_Monat2.Value;
				mitarbeiter.Kinderfreibetrag = tbKinderfreibetrag.Value;
				mitarbeiter.KinderVorhanden = cbKinderVorhanden.Checked;
				mitarbeiter.RentenversNr = tbRentenversicherungsnummer.Text;
				mitarbeiter.SozialversNr = tbSozialversicherungsnummer.Text;
				mitarbeiter.Lohnkosten_min = tbLohnkosten_min.Value;
				mitarbeiter.Verrechnung = tbVerrechnung.Value;
				mitarbeiter.Gefahrtarifstelle = tbGefahrtarifstelle.Text;
				mitarbeiter.Geburtstag = dateGeburtstag.FenvitoValue;
				// When both the new and the stored entry date exist, the period close is reset
				// only if month or year differ: stored 15.03. and new 28.03. of the same year
				// cause no call, new 01.04. does. If either is missing, the else branch runs.
				if( dateEintritt.FenvitoValue != null && mitarbeiter.EintrittsDatum!=null ) {
					if( dateEintritt.FenvitoValue.Date.Month != mitarbeiter.EintrittsDatum.Date.Month || dateEintritt.FenvitoValue.Date.Year != mitarbeiter.EintrittsDatum.Date.Year ) {
						mitarbeiter.SetPeriodenabschluss( dateEintritt.FenvitoValue );
					}
				} else {
					// An empty entry date is filled with the date from the database connection
					// before the period close is set from it.
					dateEintritt.Value = dateEintritt.FenvitoValue == null ? user.Datenbankverbindung.GetDate() : dateEintritt.Value;
					mitarbeiter.SetPeriodenabschluss( dateEintritt.FenvitoValue );
				}
				// Assigned only after the comparison above, which needs the previously stored
				// entry date.
				mitarbeiter.EintrittsDatum = dateEintritt.FenvitoValue;

				mitarbeiter.AustrittsDatum = dateAustritt.FenvitoValue;
				mitarbeiter.AustrittsGrund = cobAustrittsGrund.Text;
				mitarbeiter.Geburtsort = tbGeburtsort.Text;
				mitarbeiter.Text = tbText.Text;

				// These checks run after the fields were written to mitarbeiter, so a throw leaves
				// the object changed but unsaved. Equal entry and exit dates pass; a birth date
				// equal to the entry date fails.
				if ( dateEintritt.FenvitoValue != null && dateAustritt.FenvitoValue != null && dateEintritt.FenvitoValue.Date > dateAustritt.FenvitoValue.Date )
					throw new ApplicationException( Sprachtools.Translate( "Bitte korrigieren Sie Ihre Eingabe.\nDas Austrittsdatum liegt vor dem Eintrittsdatum." ) );
				if ( dateGeburtstag.FenvitoValue != null && dateEintritt.FenvitoValue != null && dateGeburtstag.FenvitoValue >= dateEintritt.FenvitoValue )
					throw new ApplicationException( Sprachtools.Translate( "Bitte korrigieren Sie Ihre Eingabe.\nDas Geburtsdatum darf nicht auf oder nach dem Eintrittsdatum liegen." ) );

				// For an inactive record with no exit date or one after today, the user must
				// confirm re-hiring; Yes marks it active, No aborts the save. An exit date of
				// today or earlier keeps it inactive without asking.
				if ( ! mitarbeiter.NochAktiv ) {
					if( dateAustritt.FenvitoValue == null
						|| dateAustritt.FenvitoValue > dbConn.GetDate().Date ) {
						DialogResult result = MessageBox.Show( Sprachtools.Translate( "Sind Sie sicher dass Sie diesen {0} wieder einstellen wollen?", MitarbeiterText ),
							Sprachtools.Translate( "Achtung" ), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 );
						if( result == DialogResult.Yes ) {
							mitarbeiter.NochAktiv = true;
						} else {
							throw new ApplicationException( Sprachtools.Translate( "Bitte geben Sie ein anderes Austrittsdatum ein." ) );
						}
					}
				}

				mitarbeiter.FaxVorw = cobFaxVorw.Text;
				mitarbeiter.Fax = tbFax.Text;

				mitarbeiter.Tel = tbTel.Text;
				mitarbeiter.Vorw = cobVorw.Text;

				mitarbeiter.HandyVorw = cobHandyVorw.Text;
				mitarbeiter.Handy = tbHandy.Text;
				mitarbeiter.PagerVorw = cobPagerVorw.Text;
				mitarbeiter.Pager = tbPager.Text;

				mitarbeiter.PrivFaxVorw = cobPrivFaxVorw.Text;
				mitarbeiter.PrivFax = tbPrivFax.Text;
				mitarbeiter.PrivTel = tbPrivTel.Text;
				mitarbeiter.PrivVorw = cobPrivVorw.Text;
				mitarbeiter.PrivHandyVorw = cobPrivHandyVorw.Text;
				mitarbeiter.PrivHandy = tbPrivHandy.Text;
				mitarbeiter.PrivPagerVorw = cobPrivPagerVorw.Text;
				mitarbeiter.PrivPager = tbPrivPager.Text;

				mitarbeiter.Email = tbEmail.Text;
				mitarbeiter.PrivEmail = tbPrivEmail.Text;
				mitarbeiter.Web = tbWeb.Text;
				mitarbeiter.ImageData = passbild.ImageData;

				mitarbeiter.AktSchichtModell = ucSM.SchichtModell;
				mitarbeiter.EintrittsDatum = dateEintritt.FenvitoValue;
				mitarbeiter.AustrittsDatum = dateAustritt.FenvitoValue;

				// SelectedItem is null when no shift is chosen.
				mitarbeiter.Schicht = ( Betriebskalender.Betriebskalender.Betriebskalendar ) cobSchichtArt.SelectedItem;
				mitarbeiter.MaxÜberstunden = tbÜberstunden.Value;
				shichtWurdeGewaehlt = true;
				// A shift model without a starting shift blocks saving: the user is sent to the
				// time-recording tab and false is returned before Save runs.
				if( mitarbeiter.Schicht == null && mitarbeiter.AktSchichtModell != null ) {
					MessageBox.Show( Sprachtools.Translate( "Bitte wählen Sie vor dem Speichern eine Schicht mit der die Einsatzplanung angefangen wird." ), Sprachtools.Translate( "Hinweis" ), MessageBoxButtons.OK, MessageBoxIcon.Information );
					tcFormular.SelectedTab = tabPageZeiterfassung;
					shichtWurdeGewaehlt = false;
				}
				if( shichtWurdeGewaehlt ) {
					mitarbeiter.Save();
					// Locks the PPS checkbox again once the record exists in the database.
					cbPPS.Protected = true;
				} else {
					return false;
				}				
				// Setting an exit date in the past on an active record runs the same exit handling
				// as Löschen does for active staff, once the record is stored as typed (its lock
				// reloads the record).
				if( mitarbeiter.NochAktiv == true && dateAustritt.FenvitoValue != null && dateAustritt.FenvitoValue.Date < dbConn.GetDate() ) {
					MitarbeiterLöschen();
					// Dismissed, the record is gone from the window: Speichern ends, as Löschen does.
					if( mitarbeiter == null )
						return true;
				}
				// Refreshes the list row and buttons only after a completed save.
				UpdateListViewItem();
				UpdateButtons( );
			} catch( ApplicationException e ) {
				// Reports any ApplicationException thrown above, including the validation
				// messages, and reports failure.
				FenvitoEvents.Notification( e, Sprachtools.Translate( "Eingabefehler" ) );
				return false;
			} 

			return true;
		}

		protected override void Bearbeiten() {
			// Needs an extended form and a current record, then the enabled button and edit
			// permission.
			if ( !Extended || mitarbeiter == null )
				return;
			
			if( !buBearbeiten.Enabled || !PermSet.Edit ) {
				return;
			}

			try {
				// Um ein Überschneiden von Soldatenformular und Personalformular zu verhindern
				if( !bewerberFormular && mitarbeiter.Bewerber ) {
					MessageBox.Show( Sprachtools.Translate( "Verwalten Sie bitte Bewerber unter dem Menüpunkt Personal -> Bewerber" ),
						Sprachtools.Translate( "Achtung" ), MessageBoxButtons.OK, MessageBoxIcon.Information );
					return;
				}

				// Unlike Neu, a sub-list handler runs only when its list has a selected item, in
				// the order loans, qualifications, relatives, alternative wages, shift models;
				// otherwise the whole record is put into edit mode.
				if( editiermodus && AusleiheGroupBox.Activated && lvAusleihe.SelectedItems.Count != 0 ) {
					AusleiheBearbeiten();
					return;
				}
				if( editiermodus && QualiGroupBox.Activated && lvQualifikation.SelectedItems.Count != 0 ) {
					QualifikationBearbeiten();
					return;
				}
				if( editiermodus && AngehörigeGroupBox.Activated && lvAngehörige.SelectedItems.Count != 0 ) {
					AngehörigeBearbeiten();
					return;
				}
				if ( editiermodus && AlternativeLohnGroupBox.Activated && lvAlternativeLohn.SelectedItems.Count != 0 ) {
					AlternativeLohnsätzeBearbeiten();
					return;
				}
				if( editiermodus && PlanungGroupBox.Activated && lvSchichtModell.SelectedItems.Count != 0 ) {
					SchichtmodellBearbeiten();
					return;
				}
				// A record already in edit mode is left as it is.
				if ( mitarbeiter.Editiermodus == true )
					return;
				// When QueryEditmode returns true the mask is reloaded before edit mode is
				// switched on.
				if ( mitarbeiter.QueryEditmode() == true )
					MaskenLaden();
				Editiermodus( true );
				SetProtected();
				// For a dismissed employee the confidential tab is opened with focus on the exit
				// date; otherwise focus goes to the surname.
				if ( mitarbeiter.NochAktiv == false ) {
					MessageBox.Show( this, Sprachtools.Translate( "Bitte beachten Sie, dass der Mitarbeiter bereits entlassen wurde." ),
						Sprachtools.Translate( "Achtung" ), MessageBoxButtons.OK, MessageBoxIcon.Information );
					tcFormular.SelectedTab = tabPageVertrauliches;
					dateAustritt.Focus();
				} else {
					tbNachname.Focus();
				}
				// The record with PersID 1 gets a read-only mask with only the listed controls
				// unlocked; UpdateButtons also never enables deleting it.
				if ( mitarbeiter.PersID == 1 ) {
					SetEditable( this, false );
					cobFunktion.Protected = false;
					cobPersonenGruppe.Protected = false;
					cobKrankenkasse.Protected = false;
					ucKategorienListe.Protected = false;
					ucSM.Protected = false;
					cobSchichtArt.Protected = false;
					lvSchichtModell.Protected = false;
					cobAnrede.Protected = false;
					cobTitel.Protected = false;
					cobGehaltsgruppe.Protected = false;
					cobLohngruppe.Protected = false;
					cobLohnGehalt.Protected = false;
					tbStundenlohn.Protected = false;
					tbVWL_Monat.Protected = false;
					lvAlternativeLohn.Protected = false;
					tbÜberstunden.Protected = false;
					docControl1.HalfProtected = true;
				}
				UpdateButtons();
			} catch( ApplicationException e ) {
				FenvitoEvents.Notification( e, Sprachtools.Translate( "Bearbeiten" ) );
			}
		}

		protected override void Löschen() {
			// UpdateButtons disables this button whenever mitarbeiter is null, which is what lets
			// the code below use mitarbeiter without a null check.
			if ( !buLöschen.Enabled || !PermSet.Delete ) {
				return;
			}
			// Im editiermodus und in qualiliste etc. löschen
			if( editiermodus && AngehörigeGroupBox.Activated && lvAngehörige.SelectedItems.Count != 0 ) {
				AngehörigeLöschen();
				return;
			}
			if( editiermodus && QualiGroupBox.Activated && lvQualifikation.SelectedItems.Count != 0 ) {
				QualifikationLöschen();
				return;
			}
			if ( editiermodus && AlternativeLohnGroupBox.Activated && lvAlternativeLohn.SelectedItems.Count != 0 ) {
				AlternativeLohnsätzeLöschen();
				return;
			}
			if( editiermodus && PlanungGroupBox.Activated && lvSchichtModell.SelectedItems.Count != 0 ) {
				SchichtmodellLöschen();
				return;
			}
			// Um ein Überschneiden von Soldatenformular und Personalformular zu verhindern
			if( !bewerberFormular && mitarbeiter.Bewerber ) {
				MessageBox.Show( Sprachtools.Translate( "Verwalten Sie bitte Bewerber unter dem Menüpunkt Personal -> Bewerber" ),
					Sprachtools.Translate( "Achtung" ), MessageBoxButtons.OK, MessageBoxIcon.Information );
				return;
			}
			// Falls Arbeitskraft noch aktiv ist, Austrittsdatum und Grund eingeben
			if( mitarbeiter.NochAktiv ) {
				MitarbeiterLöschen();
				return;
			}

			// Personal komplett löschen?
			try {
				string Anfrage = "Wollen Sie den " + MitarbeiterText + " \"" + mitarbeiter.VollName + "\" wirklich unwiderruflich löschen?";
				// Open loans block the delete; the exception is caught below and reported.
				int Anz = mitarbeiter.GetAnzahlAusleihen();
				if( Anz > 0 ) {
					throw new ApplicationException( Sprachtools.Translate( "Dieser {0} kann nicht gelöscht werden es sind noch Ausleihen offen.\nBitte buchen Sie diese ggfs. aus.", MitarbeiterText ) );
				}
				

				// Appointments and contacts do not block the delete, they only add a line each to
				// the confirmation text.
				int Termine = mitarbeiter.GetAnzahlTermine();
				int Kontakte = mitarbeiter.GetAnzahlKontakte();

				if( Termine > 0 ) {
					Anfrage = Anfrage + "\nEs sind " + Termine.ToString() + " Termin(e) vorhanden!";
				}
				if( Kontakte > 0 ) {
					Anfrage = Anfrage + "\nEs sind " + Kontakte.ToString() + " Kontakte(e) vorhanden!";
				}

				if(
					MessageBox.Show( Anfrage, Sprachtools.Translate( "Achtung" ),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2
					) == DialogResult.Yes ) {
					// The ID is captured before the record is removed and mitarbeiter is cleared,
					// because the document control and the list view still need it afterwards.
					mitarbeiter.QueryEditmode();
					BearbeitenVerlassen( true );
					int persID = mitarbeiter.ID;
					mitarbeiter.DeleteFromDB();
					docControl1.Activate( persID, "" );
					docControl1.KillColumn( persID );
					mitarbeiter = null;
					ucSuchPanel.PersonalListView.DeleteItem( persID );

				}
			} catch( Exception e ) {
				// Catches every exception type, not only ApplicationException.
				FenvitoEvents.Notification( e, Sprachtools.Translate( "Löschen" ) );
			}
		}

		protected override void Verwerfen() {
			if ( !buVerwerfen.Enabled || mitarbeiter == null )
				return;
			// A record that Reject marks as deleted is one that only existed in the form, so only
			// its list row is removed.
			mitarbeiter.Reject();
			if( mitarbeiter.Deleted ) {
				ucSuchPanel.PersonalListView.DeleteItem( mitarbeiter.PersID );
			} else {
				// Reject leaves a stored record as the mask (or a refused Speichern) changed it: it
				// leaves edit mode and its lock and is read again, as picking it in the list shows it.
				MitarbeiterAusgewählt( mitarbeiter.PersID );
			}
			// Reloads the mask in both cases so it shows the state after Reject.
			MaskenLaden();
		}

		protected override void Kopieren() {
			if( !PermSet.New ) {
				return;
			}
			// Outside edit mode the dialog opens at once; in edit mode the record must save first,
			// and a false result from Speichern cancels the copy.
			if( !editiermodus || Speichern() ) {
				object[] args = new object[] { this, Datensatz };
				// The copy dialog is created by type name from another library and receives this
				// form and the current record.
				Form kopierForm = (Form) ObjectSupport.ObjectLoader( Dlls.WaWi, "Fenvito.DatensatzKopieren.KopierenDialog", args );
				kopierForm.ShowDialog();
			}
		}

		protected override void Drucken() {
			if( !PermSet.Read ) {
				return;
			}
			// Only shows a notice that no matching print form was found.
			MessageBox.Show( Sprachtools.Translate( "Es wurde leider kein passendes Formular gefunden.\nBitte wenden Sie sich an Ihren Fachhändler."), Sprachtools.Translate( "Hilfe"), MessageBoxButtons.OK );
		}

		protected override void Schnelldrucken() {
			if( !PermSet.Read ) {
			}
		}

		protected override void UpdateButtons( ) {
			// Save and Discard are offered only for a record that is new or changed.
			bool hasMitarbeiter = mitarbeiter != null && ( mitarbeiter.Modified || mitarbeiter.IsNew );
			buVerwerfen.Enabled = hasMitarbeiter;
			buSpeichern.Enabled = hasMitarbeiter;
			buNeu.Enabled = true;
			buBearbeiten.Enabled = mitarbeiter != null && !editiermodus;
			// Deletion is never offered for PersID 1, matching the read-only mask Bearbeiten gives
			// that record.
			buLöschen.Enabled = mitarbeiter != null && !(mitarbeiter.PersID == 1);
			buKopieren.Enabled = !(mitarbeiter == null);
			buVerschieben.Enabled = !(mitarbeiter == null);
			miVerschieben.Enabled = !(mitarbeiter == null);

			if ( mitarbeiter != null ) {
				// While only former staff are listed, Neu is disabled; otherwise in edit mode the
				// active group box decides the buttons.
				if ( ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked) {
					buNeu.Enabled = false;
				} else if ( editiermodus && QualiGroupBox.Activated ) {
					buNeu.Enabled = true;
					buLöschen.Enabled = false;
					if ( lvQualifikation.SelectedItems.Count > 0)  {
						// Delete and edit of a sub-list entry need a selected row with a Tag.
						buLöschen.Enabled = lvQualifikation.SelectedItems[0].Tag!=null;
						buBearbeiten.Enabled = lvQualifikation.SelectedItems[0].Tag != null;
					}
				} else if ( editiermodus && AngehörigeGroupBox.Activated ) {
					buNeu.Enabled = true;
					buLöschen.Enabled = false;
					if ( lvAngehörige.SelectedItems.Count > 0 ) {
						buLöschen.Enabled = lvAngehörige.SelectedItems[0].Tag != null;
						buBearbeiten.Enabled = lvAngehörige.SelectedItems[0].Tag != null;
					}
				} else if (  editiermodus && AusleiheGroupBox.Activated ) {
					buNeu.Enabled = true;
					buLöschen.Enabled = false;
					if ( lvAusleihe.SelectedItems.Count > 0 ) {
						// For loans, delete stays disabled even with a selection; only edit
						// follows the row's Tag.
						buBearbeiten.Enabled = lvAusleihe.SelectedItems[0].Tag != null;
					}
				} else if ( editiermodus && AlternativeLohnGroupBox.Activated ) {
					buNeu.Enabled = true;
					buLöschen.Enabled = false;
					if ( lvAlternativeLohn.SelectedItems.Count > 0 ) {
						buLöschen.Enabled = lvAlternativeLohn.SelectedItems[0].Tag != null;
						buBearbeiten.Enabled = lvAlternativeLohn.SelectedItems[0].Tag != null;
					}
				}else if ( editiermodus && PlanungGroupBox.Activated ) {
					buNeu.Enabled = true;
					buLöschen.Enabled = false;
					if( lvSchichtModell.SelectedItems.Count > 0 ) {
						buLöschen.Enabled = lvSchichtModell.SelectedItems[0].Tag != null;
						buBearbeiten.Enabled = lvSchichtModell.SelectedItems[0].Tag != null;
					}
				}
			}
			// Run last, so they work on the enabled states set above.
			PrepareButtons( suche );
			ButtonsAnpassen( ucSuchPanel.ActiveListView, buBearbeiten );
		}
	}
}
