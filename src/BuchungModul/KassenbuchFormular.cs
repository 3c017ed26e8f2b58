/*
 * Runs a Windows Forms window for creating, editing, closing, deleting and printing cash books: a
 * search panel lists the books, and a tab page shows the selected one. Selecting a list row puts a
 * Kassenbuch into aktKassenbuch, and every toolbar handler reads that book. MaskeLaden copies the
 * book into the controls, Speichern copies the controls back into the book, and UpdateListView
 * copies the controls into the book's list row. Editiermodus switches which fields can be edited,
 * and UpdateButtons derives the toolbar state from the book's flags and the edit mode. Several
 * handlers return early while their button is disabled, so UpdateButtons has to run after each
 * state change. The lower list shows the users attached to the book; each one is saved or deleted
 * as soon as it is added or removed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using Fenvito;
using WindowsControlLibrary;
using System.Collections.Generic;
using Globalization = Fenvito.Globalization;

namespace BuchungModul
{	
	/// <summary>
	/// Benutzungsoberflächenklasse für die Erstellung und Bearbeitung von Kassenbuchbelegen.
	/// </summary>
	public class KassenbuchFormular : FenvitoBaseForm
	{
		//Datenfelder
		private Kassenbuch aktKassenbuch = null;
		/// <summary>
		/// While true, selection changes in the book list are ignored. It is set only around list
		/// insertions.
		/// </summary>
		private bool inserting = false;
        /// <summary>
        /// Text used at the start of the confirmation shown when saving would give a negative or
        /// out-of-range balance.
        /// </summary>
        private string warnung = "Bitte beachten Sie, dass der Kassenbuchbestand durch diesen Vorgang negativ wird!";

		/// <summary>
		/// Shows the balance warnings next to the closing-balance field.
		/// </summary>
		protected ErrorProvider error = new ErrorProvider();

		/// <summary>
		/// Designer container for the image list.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Tab control whose pages are made editable or read-only together in Editiermodus.
		/// </summary>
		private WindowsControlLibrary.FenvitoTabControl tcFormular;
		/// <summary>
		/// Search panel holding the book list and the cash-sheet list that belongs to the selected
		/// book.
		/// </summary>
		private WindowsControlLibrary.KassenbuchSuchPanel ucSuchPanel;
		/// <summary>
		/// Image source for the close button's icon, which ButtonStart copies over.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// Toolbar button that closes a book; OnToolbarButtonClick handles it rather than the base
		/// form.
		/// </summary>
		private System.Windows.Forms.ToolBarButton buAbschliessen;
		private System.Windows.Forms.GroupBox gbKassenbuch;
		private WindowsControlLibrary.FenvitoLabel label13;
		/// <summary>
		/// Picker for the book's account; SachKontoPrüfen accepts only accounts whose Funktion is
		/// Geldkonto.
		/// </summary>
		private BuchungModul.SachKontoPicker ucSachkonto;
		private WindowsControlLibrary.FenvitoLabel label2;
		/// <summary>
		/// Shows the book's status as text; MaskeLaden sets its Text directly.
		/// </summary>
		private WindowsControlLibrary.FenvitoComboBox cobStatus;
		private WindowsControlLibrary.FenvitoLabel label10;
		/// <summary>
		/// Read-only expense total, filled from the book and used in the derived closing balance.
		/// </summary>
		private WindowsControlLibrary.DecimalTextBox tbAusgaben;
		private WindowsControlLibrary.FenvitoLabel label12;
		/// <summary>
		/// Read-only closing balance; MaskeLaden checks it against the min and max limits.
		/// </summary>
		private WindowsControlLibrary.DecimalTextBox tbEndbestand;
		private WindowsControlLibrary.FenvitoLabel label1;
		/// <summary>
		/// Read-only income total, filled from the book and used in the derived closing balance.
		/// </summary>
		private WindowsControlLibrary.DecimalTextBox tbEinnahmen;
		private WindowsControlLibrary.FenvitoLabel label9;
		/// <summary>
		/// Opening balance; it can be edited and is filled from the cash account for new books.
		/// </summary>
		private WindowsControlLibrary.DecimalTextBox tbAnfangsbestand;
		private WindowsControlLibrary.FenvitoLabel label11;
		private WindowsControlLibrary.FenvitoLabel label6;
		/// <summary>
		/// Book number; it stays protected in both modes, but Speichern still copies it back.
		/// </summary>
		private WindowsControlLibrary.IntegerTextBox tbKassenbuch;
		private WindowsControlLibrary.FenvitoTextBox tbKassenbuchZeitA;
		private WindowsControlLibrary.FenvitoTextBox tbDatumKassenbuchA;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoTextBox tbBearbeiterA;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoTextBox tbKassenbuchZeitE;
		private WindowsControlLibrary.FenvitoTextBox tbDatumKassenbuchE;
		private WindowsControlLibrary.FenvitoLabel label30;
		private WindowsControlLibrary.FenvitoTextBox tbKassenbuchBez;
		private WindowsControlLibrary.FenvitoLabel label8;
		private WindowsControlLibrary.FenvitoTextBox tbBearbeiterE;
		private WindowsControlLibrary.FenvitoLabel label3;
		private System.Windows.Forms.TabPage tabKassenbuch;
		private WindowsControlLibrary.FocusableGroupBox gbZugang;
		/// <summary>
		/// Access list of Kassenbuchuser records; each row's Tag holds its record.
		/// </summary>
		private WindowsControlLibrary.EditableListView lvUser;
		private System.Windows.Forms.ColumnHeader chUser;
		private System.Windows.Forms.ColumnHeader chRechte;
		private WindowsControlLibrary.FenvitoComboBox cobEinnahmeAusgabe;
		private WindowsControlLibrary.FenvitoLabel label18;
		/// <summary>
		/// Counter account picker; its user is the static current user.
		/// </summary>
		private FiBuModul.KontoPicker ucGegenkonto;
		private WindowsControlLibrary.FenvitoLabel laGegenKonto;
		private WindowsControlLibrary.FenvitoLabel label7;
		private WindowsControlLibrary.FenvitoLabel label14;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Lower limit used for the warning next to the closing balance.
		/// </summary>
		private WindowsControlLibrary.DecimalTextBox tbMinBestand;
		/// <summary>
		/// Upper limit used for the warning next to the closing balance.
		/// </summary>
		private WindowsControlLibrary.DecimalTextBox tbMaxBestand;
		/// <summary>
		/// Year picker; its list holds only years without a final year-end closing.
		/// </summary>
		private WindowsControlLibrary.EditableComboBox cobJahr;

		#region Konstruktoren
		/// <summary>
		/// Plain constructor; it never fills the search list right away.
		/// </summary>
		public KassenbuchFormular(Benutzerverwaltung.User user)
			: this(user, false)
		{
		}


		/// <summary>
		/// With suche set, the search list is filled at once. Otherwise the form only takes focus.
		/// </summary>
		public KassenbuchFormular(Benutzerverwaltung.User user, bool suche)
			:base(user, CallaTia.LizenzTyp.RW, "2A")
		{
			// Runs before the user check, so the designer controls exist even on the early return.
			InitializeComponent();

			// Without a logged-in user the form is left with only its designer layout. No search
			// panel, handlers or combo content are set up.
			if(Benutzerverwaltung.User.Current == null)
				return;

			// Registers the search panel and tab control with the base form and passes the search
			// flag along.
			InitFenvitoBaseClass(ucSuchPanel, tcFormular, suche);

			ucSuchPanel.User = user;
			// Preselects the raOffeneBücher option before any search can run.
			ucSuchPanel.raOffeneBücher.Checked = true;
			// The account picker takes the constructor's user, while the counter account picker
			// below takes the static current user.
			ucSachkonto.User = this.user;

			ucGegenkonto.user = Benutzerverwaltung.User.Current;
			// Called once the picker's user has been assigned.
			ucGegenkonto.SetKontoArt();

			// Only business years whose year-end closing is not final can be chosen.
			cobJahr.SetContent("Jahr", dbConn, "Geschaeftsjahr", "JahrID", "ConCat(dateBeginn,' - ',dateEnde)", "where eJahresabschluss <>" + Jahresabschluss.Endgültig.ID);

			//Formular-Combos mit Werten füllen
			cobEinnahmeAusgabe.Items.AddRange(EinnahmeAusgabeTyp.GetValues());

			//ChangedHandler auf die einzelnen Tab-Einträge installieren
			ChangedHandlerInstallieren(tabKassenbuch);

			//Editiermodus ausschalten
			Editiermodus(false);

			//Buttons modifizieren und Eventhandlers installieren
			ButtonStart();

			// The list handlers are attached only after edit mode and the buttons are set up, so
			// those earlier steps cannot reach them.
			ucSuchPanel.KassenbuchListView.SelectedIndexChanged += new EventHandler(KassenbuchListView_SelectedIndexChanged);
			// Activating a row goes straight to Bearbeiten.
			ucSuchPanel.KassenbuchListView.ItemActivate += new EventHandler(KassenbuchListView_ItemActivated);
			// Checks each new account selection while in edit mode.
			ucSachkonto.AuswahlGeändert += new EventHandler(ucSachkonto_AuswahlGeändert);

			// Starts with an empty mask, because no book is current yet.
			LeereMaskeLaden(tcFormular);

			//Suchmodus Initialisieren (Evtl. schon suchen)
			if(suche)
				ucSuchPanel.Listenwechsel();
			else
				Focus();
		}
		#endregion

		#region Datenmethoden
		/// <summary>
		/// Gives the base form access to the current book, or null when none is selected.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				// Null whenever no book is selected; callers of the base form have to handle that.
				return aktKassenbuch;
			}
		}

		///<summary>
		///liefert die aktuell gewählten Kassenbuch zurück.
		///</summary>
		///<value>Kassenbuch</value>
		public Kassenbuch GewählteKassenbuch
		{
			get
			{
				// Returns the same field as Datensatz, so it is null when no book is selected.
				return aktKassenbuch;
			}
		}
		#endregion
		
		#region Interfacemethoden
		/// <summary>
		/// aktualisieren der Buttons
		/// </summary>
		protected override void UpdateButtons()
		{
			// With a book present, buNeu keeps its earlier state; only the branch without a book
			// sets it.
			if(aktKassenbuch != null)
			{
				// Edit needs an open book that is not already in edit mode.
				buBearbeiten.Enabled		= !aktKassenbuch.Abgeschlossen && !editiermodus;
				// Discard and Save share one condition: there are unsaved changes, or the book has
				// never been saved.
				buVerwerfen.Enabled			= aktKassenbuch.Modified || aktKassenbuch.IsNew;
				buSpeichern.Enabled			= aktKassenbuch.Modified || aktKassenbuch.IsNew;
				// A new book cannot be deleted, only discarded; a closed book cannot be deleted at
				// all.
				buLöschen.Enabled			= !aktKassenbuch.IsNew && !(aktKassenbuch.Abgeschlossen);
				// Closing is only offered for a saved, open book that is not being edited and has
				// at least one cash sheet.
				buAbschliessen.Enabled		= !aktKassenbuch.Abgeschlossen && !editiermodus && !(aktKassenbuch.IsNew) && aktKassenbuch.Kassenblätter().Count > 0;
				// OK depends only on the closed flag, not on edit mode.
				buOK.Enabled				= !(aktKassenbuch.Abgeschlossen);
				buDrucken.Enabled			= true;
			}
			else
			{
				// With no book, New is the only action left enabled.
				buNeu.Enabled				= true;
				buBearbeiten.Enabled		= false;
				buVerwerfen.Enabled			= false;
				buSpeichern.Enabled			= false;
				buLöschen.Enabled			= false;
				buAbschliessen.Enabled		= false;
				buDrucken.Enabled			= false;
				buOK.Enabled				= false;
			}
		}


		/// <summary>
		/// Editiermodus setzen
		/// </summary>
		/// <param name="editable">TRUE = akt. Kassenbuch editierbar, FALSE = akt. Kassenbuch nicht editierbar</param>
		protected override void Editiermodus(bool editable)
		{
			// Stored before UpdateButtons runs below, which reads it; the account and year
			// handlers also check it.
			editiermodus = editable;

			// Every tab page gets the requested state first, and the group override follows.
			foreach(TabPage tab in tcFormular.TabPages)
				SetEditable(tab, editable);

			// The whole group is made read-only first, then only the editable fields are
			// re-enabled. Totals, status, dates and editors stay read-only in both modes.
			SetEditable(gbKassenbuch, false);
			tbKassenbuch.Protected = true; // manuelles frei geben der Nummer verboten
			// Each field unprotected here is one that Speichern copies back into the book.
			tbKassenbuchBez.Protected			= ! editable;
			ucSachkonto.Protected				= ! editable;
			tbAnfangsbestand.Protected			= ! editable;
			cobJahr.Protected					= ! editable;
			cobEinnahmeAusgabe.Protected		= ! editable;
			tbMinBestand.Protected				= ! editable;
			tbMaxBestand.Protected				= ! editable;

			ucGegenkonto.Protected				= ! editable;

			// Runs last because the Edit and Close buttons depend on the mode just stored.
			UpdateButtons();
		}


		/// <summary>
		/// Schaltet die Maske frei wenn kein Kassenbuch ausgewählt ist.
		/// </summary>
		private void KeinKassenbuchAusgewählt()
		{
			// aktKassenbuch is cleared last, after edit mode is left and the mask and sheet list
			// are emptied.
			BearbeitenVerlassen(true);

			// With pageflag set, the fields keep their contents.
			if(!pageflag)
				LeereMaskeLaden(tcFormular);

			// Passing 0 empties the cash-sheet list of the search panel.
			ucSuchPanel.KassenblätterFüllen(0);
			// From here on, UpdateButtons and the other handlers treat the form as having no book.
			aktKassenbuch = null;
		}


		/// <summary>
		/// Lädt die Maske und schaltet sie anschließend frei.
		/// </summary>
		/// <param name="id">ID des Kassenbuches</param>
		private void KassenbuchAusgewählt(int id)
		{
			// A failure anywhere below ends up in the catch block.
			try
			{
				// With a book already loaded, the mask is cleared first. Otherwise only edit mode
				// is left.
				if(aktKassenbuch != null)
					KeinKassenbuchAusgewählt();
				else
					BearbeitenVerlassen(false);

				// Creates the book for the ID taken from the list row's Tag; the sheet list and
				// the mask use it next.
				aktKassenbuch = new Kassenbuch(user, id);
				//Kassenbuchblätter füllen
				ucSuchPanel.KassenblätterFüllen(aktKassenbuch.ID);

				//Maske laden
				MaskeLaden(aktKassenbuch);

				//Da durch klicken den Editiermodus umschalten.
				if(pageflag)
					aktKassenbuch.QueryEditmode();
			}
			catch(ApplicationException Ex)
			{
				// If the constructor throws, aktKassenbuch ends up null, because any earlier book
				// was cleared above; a later failure leaves the new book current.
				Editiermodus(false);
				// The message is shown after read-only mode is restored.
				FenvitoEvents.Notification(Ex);
			}
		}


        private void KassenbuchListView_ItemActivated(object sender, EventArgs e)
        {
            // Works on the current book, which the selection handler loaded.
            Bearbeiten();
        }


        /// <summary>
        /// Lädt die Maske des Formulares.
        /// </summary>
        /// <param name="aktKassenbuch">Dateninformationen der Datenbank</param>
        private void MaskeLaden(Kassenbuch aktKassenbuch)
		{
			//Controls sollen nicht mehr geändert werden
			if (aktKassenbuch == null)
				return;

			//Flag damit nicht alle Felder als geändert erkannt werden
			isLoading = true;

			//Aktuelles Kassenbuch anzeigen
			this.tbKassenbuch.Value = aktKassenbuch.Nummer;
			this.tbKassenbuchBez.Text = aktKassenbuch.Bezeichnung;

			//Geldkonto anzeigen
			ucSachkonto.Konto = aktKassenbuch.Sachkonto;

			// Selects the entry whose database key matches the book's JahrID.
			cobJahr.SetSelectedValueDBKey(aktKassenbuch.JahrID);
			this.tbDatumKassenbuchA.Text = aktKassenbuch.DateEroeffnet.Date.ToShortDateString();
			this.tbKassenbuchZeitA.Text = aktKassenbuch.DateEroeffnet.Date.ToShortTimeString();

			// The opening balance and the totals come straight from the book, not recalculated
			// here.
			this.tbAnfangsbestand.Value = aktKassenbuch.Anfangsbestand;
			this.tbEinnahmen.Value = aktKassenbuch.EinnahmenBetrag;
			this.tbAusgaben.Value = aktKassenbuch.AusgabenBetrag;
			// The limit checks below compare against this value.
			this.tbEndbestand.Value = aktKassenbuch.Endbestand;

			tbMinBestand.Value = aktKassenbuch.MinBestand;
			tbMaxBestand.Value = aktKassenbuch.MaxBestand;

			// A null counter account is passed to the picker unchanged.
			ucGegenkonto.Konto = aktKassenbuch.GegenKonto;

			//Infofelder
			cobEinnahmeAusgabe.SelectedItem		= aktKassenbuch.EinnahmeAusgabeTyp;
			// A missing closing date, or one equal to DateTime.MinValue, is shown as an empty
			// field.
			this.tbDatumKassenbuchE.Text		= aktKassenbuch.DateAbgeschlossen == null || aktKassenbuch.DateAbgeschlossen.Date == DateTime.MinValue ? "" : aktKassenbuch.DateAbgeschlossen.Date.ToShortDateString();
			this.tbKassenbuchZeitE.Text			= aktKassenbuch.DateAbgeschlossen == null || aktKassenbuch.DateAbgeschlossen.Date == DateTime.MinValue ? "" : aktKassenbuch.DateAbgeschlossen.Date.ToShortTimeString();
			// First and last name are joined with two spaces; the field stays empty when no
			// opening editor is recorded.
			this.tbBearbeiterA.Text				= aktKassenbuch.GeoeffnetBearbeiter != null ? aktKassenbuch.GeoeffnetBearbeiter.Vorname + "  " + aktKassenbuch.GeoeffnetBearbeiter.Nachname : "";
			this.tbBearbeiterE.Text				= aktKassenbuch.AbgeschlossenBearbeiter != null ? aktKassenbuch.AbgeschlossenBearbeiter.Vorname + "  " + aktKassenbuch.AbgeschlossenBearbeiter.Nachname : "";
			// Sets the display text directly instead of selecting one of the combo's designer
			// items.
			this.cobStatus.Text					= aktKassenbuch.Abgeschlossen ? "Abgeschlossen" : "Offen";

			// Order decides which message appears. With min 100.00 and a closing balance of
			// −20.00, the minimum message is shown, not the negative one. The negative check is
			// only reached when the balance lies between min and max.
			if (this.tbEndbestand.Value < this.aktKassenbuch.MinBestand)
				error.SetError(this.tbEndbestand, Globalization.Sprachtools.Translate("Der Minimalbestand wurde unterschritten!"));

			else if(this.tbEndbestand.Value > this.aktKassenbuch.MaxBestand)
				error.SetError(this.tbEndbestand, Globalization.Sprachtools.Translate("Der Maximalbestand wurde überschritten!"));

			else if (this.tbEndbestand.Value < 0)
				error.SetError(this.tbEndbestand, Globalization.Sprachtools.Translate("DerBestand ist negativ!"));

			else
				error.SetError(this.tbEndbestand, Globalization.Sprachtools.Translate(""));

			// Reloads the access list from the book each time the mask is loaded.
			UpdateUser();

			//Flag zurücksetzen
			isLoading = false;
		}
		#endregion
		#region Button-Methoden

		/// <summary>
		/// Modifiziert die Toolbar für dieses Formular
		/// </summary>
		private void ButtonStart()
		{
			// Clears the toolbar, including the designer's buttons, so only the list below
			// remains.
			toolBar.Buttons.Clear();
			// The print button is not part of this list.
			toolBar.Buttons.AddRange(
				new System.Windows.Forms.ToolBarButton[] 
				{
					buNeu,
					buBearbeiten,
					buSpeichern,
					buVerwerfen,
					buLöschen,
					buAbschliessen,
					buHilfe,
					buBeenden
				}
			);

			// The close icon is copied from imageList1 into the toolbar's image list, and its new
			// index replaces the designer value.
			buAbschliessen.ImageIndex = AddImageToImageList(imageList1.Images[10]);

			// Initial state before any book is selected; UpdateButtons takes over later.
			buNeu.Enabled				= true;
			buBearbeiten.Enabled		= false;
			buBeenden.Enabled			= true;
			buDrucken.Enabled			= false;
			buVerwerfen.Enabled			= false;
			buAbschliessen.Enabled		= false;
			buSpeichern.Enabled			= false;
			buLöschen.Enabled			= false;
		}
			

        /// <summary>
        /// Creates a book, adds it to the list, loads it and opens it for editing.
        /// </summary>
        protected override void Neu()
		{
			//**** Test auf Zugriffsberechtigung

			Benutzerverwaltung.User.Current.RolePermissionEx("49", CallaTia.RoleAccess.Create);
			// The permission check comes before the button state, so it also applies when the
			// button is disabled.
			if(!buNeu.Enabled) return;
			// A false result from Speicherabfrage stops creation and leaves the current book in
			// place.
			if (!Speicherabfrage()) return;

			try
			{
				// This notice appears every time before a new book is created.
				FenvitoEvents.Notification(Globalization.Sprachtools.Translate("Bitte beachten Sie, dass Sie grundsätzlich alle Kassenbuchungen \nim Menüpunkt <Kassenbuchung> vornehmen müssen!"), Globalization.Sprachtools.Translate("Achtung"));

				// Leaves edit mode on the old book before aktKassenbuch is replaced.
				BearbeitenVerlassen(true);

				//neues Kassenbuch erzeugen
				aktKassenbuch = new Kassenbuch(user);

				// Guards KassenbuchListView_SelectedIndexChanged while the new item is inserted,
				// so the insert does not trigger a save prompt or reload a book.
				inserting = true;
				// The new row is keyed by the unsaved book's ID, and Verwerfen removes it by that
				// same ID.
				ucSuchPanel.KassenbuchListView.InsertNewItem(aktKassenbuch.ID);
				inserting = false;

				//neues Kassenbuch in Formular laden
				MaskeLaden(aktKassenbuch);

				//ListView updaten
				UpdateListView();

				//TextBox zur Bearbeitung freigeben
				Bearbeiten();

				// Marks the new record as modified, so Save and Discard become enabled.
				DatensatzWurdeVerändert();
			}
			catch(ApplicationException Ex)
			{
				// The book object created above stays current even if a later step fails.
				FenvitoEvents.Notification(Ex);
			}
		}


		/// <summary>
		/// für das aktuell gewählte Kassenbuch den Bearbeitungsmodus freischalten.
		/// </summary>
		protected override void Bearbeiten()
		{
			//**** Test auf Zugriffsberechtigung
			Benutzerverwaltung.User.Current.RolePermissionEx("49", CallaTia.RoleAccess.Write);

			// Editing is only possible while the form is in extended mode.
			if (!Extended) return;
			// Checked after the permission check, so the rights are tested even when no book is
			// selected.
			if(aktKassenbuch == null)
				return;

			try
			{	// Lock neu setzen und DB aktualisieren 
				// When QueryEditmode returns true the mask is reloaded so that the closed check
				// below sees current data.
				if(aktKassenbuch.QueryEditmode())
					//Maske aktualisieren 
					MaskeLaden(aktKassenbuch);

				// Checked after the reload, so a book closed by someone else in the meantime is
				// refused.
				if(aktKassenbuch.Abgeschlossen)
					throw new ApplicationException(Globalization.Sprachtools.Translate("Dieses Kassenbuch kann nicht bearbeitet werden da es bereits von {0} abgeschlossen wurde.", aktKassenbuch.AbgeschlossenBearbeiter.Username));

				//Editiermodus einschalten
				Editiermodus(true);

				// Puts the cursor in the first editable field.
				tbKassenbuchBez.Focus();
			}
			catch(ApplicationException Ex)
			{
				// Edit mode stays off when the book was closed, because the exception skips
				// Editiermodus(true).
				FenvitoEvents.Notification(Ex);
			}
		}


		/// <summary>
		/// Änderungen am Kassenbuch verwerfen
		/// </summary>
		protected override void Verwerfen()
		{
            // Disabled Discard means there is nothing modified and nothing new to drop.
            if (!buVerwerfen.Enabled || aktKassenbuch == null)
                return;

			try
			{
				// Edit mode is left before the data is reset, so the mask does not stay editable.
				BearbeitenVerlassen(true);
				// A new book is removed from the list after rejecting. An existing one is reloaded
				// into the mask with its stored values.
				aktKassenbuch.Reject();

				// IsNew is read after Reject; a book that was never saved still counts as new.
				if(aktKassenbuch.IsNew)
					ucSuchPanel.KassenbuchListView.DeleteItem(aktKassenbuch.ID);
				else
					MaskeLaden(aktKassenbuch);

				// Hands focus back to the book list.
				ucSuchPanel.KassenbuchListView.Focus();
			}
			catch(ApplicationException Ex)
			{
				FenvitoEvents.Notification(Ex);
			}
		}


		/// <summary>
		/// Kassenbuch speichern
		/// </summary>
		protected override bool Speichern()
		{
			// Disabled Save means nothing is modified and there is nothing new to store.
			if(!buSpeichern.Enabled)
				return false;

			// Checked after the button state; a disabled button returns first.
			if(aktKassenbuch == null)
				return false;

			//Controls validieren und fehlerhafte markieren
			if (!ValidateAllControls(gbKassenbuch))
				return false;

			//Prüfen auf Sachkonto
			if (!SachKontoPrüfen())
				return false;

			// The year must be chosen. Other required fields are covered by ValidateAllControls
			// and SachKontoPrüfen.
			if (string.IsNullOrEmpty(cobJahr.Text))
			{
				// Shown only after all controls passed validation and the account was accepted.
				FenvitoEvents.Notification(Globalization.Sprachtools.Translate("Wählen Sie bitte ein Geschäftsjahr aus!"), Globalization.Sprachtools.Translate("Achtung"));
				cobJahr.Focus();
				return false;
			}

			// Only a notice. The save continues, and cash sheets keep their old carried-forward
			// opening balance.
			if(!aktKassenbuch.IsNew)
				if(aktKassenbuch.Anfangsbestand != tbAnfangsbestand.Value)
					FenvitoEvents.Notification(Globalization.Sprachtools.Translate("Bitte beachten Sie dass der Vortrag des Anfangsbestandes\nfür evtl. enthaltene Kassenblätter nicht automatisch erfolgt."), Globalization.Sprachtools.Translate("Achtung"));

			// Each failure below returns false, so callers such as the user-add handler stop.
			try
			{
				// Ändungen in akt. Kassenbuch übernehmen
				aktKassenbuch.Nummer					= tbKassenbuch.Value;
				aktKassenbuch.Bezeichnung				= this.tbKassenbuchBez.Text;
				aktKassenbuch.Sachkonto					= ucSachkonto.Konto;
				// The database key of the selected year, not its display text.
				aktKassenbuch.JahrID					= cobJahr.GetSelectedValueDBKey();
				aktKassenbuch.Anfangsbestand			= this.tbAnfangsbestand.Value;
				aktKassenbuch.MinBestand				= tbMinBestand.Value;
				aktKassenbuch.MaxBestand				= tbMaxBestand.Value;

				aktKassenbuch.GegenKonto				= ucGegenkonto.Konto;

				//Auswahl-Felder auslesen
				aktKassenbuch.EinnahmeAusgabeTyp		= (EinnahmeAusgabeTyp) cobEinnahmeAusgabe.SelectedItem;
				// Derived closing balance = opening + income − expenses, e.g. 500.00 + 200.00 −
				// 800.00 = −100.00, which leads to the confirmation prompt below. It uses the
				// displayed income and expense totals rather than values the user can edit.
				aktKassenbuch.Endbestand				= this.tbAnfangsbestand.Value + this.tbEinnahmen.Value - this.tbAusgaben.Value;

				// A negative result, or BeständePrüfen returning false, needs explicit
				// confirmation. On "No" nothing is saved, but the field values above are already
				// copied into aktKassenbuch.
				if(aktKassenbuch.Endbestand < 0 || !aktKassenbuch.BeständePrüfen())
				{
					// The prompt starts with the warnung text, followed by the question whether to
					// save anyway.
					if(MessageBox.Show(Globalization.Sprachtools.Translate("{0}\nWollen Sie Ihre Änderungen trotzdem speichern?", this.warnung), Globalization.Sprachtools.Translate("Speichern"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
						aktKassenbuch.Save();
					else
					{
						// The opening balance gets focus because it is the editable input that
						// feeds the derived balance.
						this.tbAnfangsbestand.Focus();
						return false;
					}
				}
				else
					aktKassenbuch.Save();

				// Maske neu laden
				MaskeLaden(aktKassenbuch);

				//Updaten des ListViews
				UpdateListView();

				// Erfolgsmeldung
				return true;
			}
			catch(FormatException Ex)
			{
				// Covers format failures while copying the fields; the book may already hold some
				// of the new values.
				FenvitoEvents.Notification(Ex);
				return false;
			}
			catch(ApplicationException Ex)
			{
				FenvitoEvents.Notification(Ex);
				return false;
			}
		}


		/// <summary>
		/// Kassenbuch löschen
		/// </summary>
		protected override void Löschen()
		{
			//**** Test auf Zugriffsberechtigung
			Benutzerverwaltung.User.Current.RolePermissionEx("49", CallaTia.RoleAccess.Delete);

			// The permission check above runs even when the button is disabled.
			if (!buLöschen.Enabled) return;
			if (aktKassenbuch == null)
				return;

			// Choosing No skips the delete, but the list is still renumbered.
			try
			{
				// messagebox anzeigen
				if(MessageBox.Show(Globalization.Sprachtools.Translate("Sind Sie sicher dass Sie dieses Kassenbuch löschen wollen?"), Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Kassenbuch löschen 
					aktKassenbuch.Delete();

					// The list item is removed only if Delete actually marked the book as deleted.
					if(aktKassenbuch.Deleted)
						// aktKassenbuch aus der ListView löschen 
						ucSuchPanel.KassenbuchListView.DeleteItem(aktKassenbuch.ID);
				}

				//Updaten der Nummern
				UpdateKassenbuchNummer();
			}
			catch(ApplicationException Ex)
			{
				// Shown with an explicit caption, unlike most other handlers here.
				FenvitoEvents.Notification(Ex, Globalization.Sprachtools.Translate("Achtung"));
			}
		}


		/// <summary>
		/// Drucken des Kassenbuches
		/// </summary>
        protected override void Drucken()
        {
            // Catches every exception, while the other handlers catch only ApplicationException.
            try
            {
				if (aktKassenbuch != null)
				{
					// allgemeine Parameter 
					ArrayList parameter = new ArrayList();
            
					// The two company name fields are joined with a single space.
					parameter.Add(new FormularModul.FormParam("Mandant",		user.Mandant.Firma1 + " " + user.Mandant.Firma2));
					parameter.Add(new FormularModul.FormParam("KassenbuchID",	aktKassenbuch.ID));
					// The date and time parameters are passed as true flags.
					parameter.Add(new FormularModul.FormParam("Druckdatum",		true));
					parameter.Add(new FormularModul.FormParam("Druckzeit",		true));

					// PreviewForm vorbereiten und ausführen
					// PreviewForm Formular
					FormularModul.PreviewForm pf = new FormularModul.PreviewForm(user, 101, 1, 16, 0, parameter);
                
					// Caption setzen 
					pf.Caption = "Kassenbuch Nr. : " + aktKassenbuch.Nummer.ToString();

					// PreviewForm aufrufen 
					MdiHelper.AddChild(pf, this);
				}
				else
					FenvitoEvents.Notification(Globalization.Sprachtools.Translate("Bitte wählen Sie ein Kassenbuch aus!"), Globalization.Sprachtools.Translate("Achtung"));
            }
            catch(Exception Ex)
            {
                FenvitoEvents.Notification(Ex);
            }
        }


        /// <summary>
        /// Does nothing for this form.
        /// </summary>
        protected override void Schnelldrucken()
        {
        }


        /// <summary>
        /// Does nothing for this form.
        /// </summary>
        protected override void Kopieren()
        {
        }


        #endregion


        /// <summary>
        /// Recalculates the totals from the book's entries, then refreshes the fields and the list
        /// row.
        /// </summary>
        private void Ausrechnen_Kassenbuch()
        {
            if (aktKassenbuch == null)
                return;

            // The book recalculates first, so the three fields below read the updated totals.
            aktKassenbuch.Ausrechnen_Kassenbuch();

            tbEinnahmen.Value = aktKassenbuch.EinnahmenBetrag;
            tbAusgaben.Value = aktKassenbuch.AusgabenBetrag;
            tbEndbestand.Value = aktKassenbuch.Endbestand;

            // Copies the refreshed fields into the book's list row.
            UpdateListView();
        }


        private void UpdateKassenbuchNummer()
        {
            // Renumbers the first column 1..n in list order and reselects the item whose Tag
            // matches the previous selection. After deleting the second of three books, the
            // remaining two show 1 and 2.
            int count = 0;
            // With no selection this stays 0, so only a row whose Tag is 0 would be reselected.
            int select = 0;

            if (ucSuchPanel.KassenbuchListView.SelectedItems.Count > 0)
                select = (int)ucSuchPanel.KassenbuchListView.SelectedItems[0].Tag;

            // Row order decides the numbers, not the books' own Nummer values.
            foreach (ListViewItem li in ucSuchPanel.KassenbuchListView.Items)
            {
                count++;
                // This replaces the column 0 text that UpdateListView fills from the book number.
                li.SubItems[0].Text = count.ToString();

                // The cast assumes every row's Tag holds an int book ID.
                if ((int)li.Tag == select)
                    li.Selected = true;
            }
        }


        #region Abschluss


        /// <summary>
        /// Kassenbuch abschließen und eventuell auch ein neues Kassenbuch anlegen.
        /// </summary>
        void KassenbuchAbschließen()
        {
            //**** Test auf Zugriffsberechtigung
            Benutzerverwaltung.User.Current.RolePermissionEx("49", CallaTia.RoleAccess.Delete);
            // Closing requires the same Delete permission as Löschen, and it is checked before the
            // button state.
            if (!buAbschliessen.Enabled)
                return;

            if (aktKassenbuch == null)
                return;

            // Reported explicitly, although UpdateButtons already disables the button for closed
            // books.
            if (aktKassenbuch.Abgeschlossen)
            {
                FenvitoEvents.Notification(Globalization.Sprachtools.Translate("Das Kassenbuch ist bereits abgeschlossen!"), Globalization.Sprachtools.Translate("Achtung"));
                return;
            }

			// Preconditions are checked in order: entries posted, cash sheets closed, posting
			// sessions finished. Only the first failing one is reported.
			if(!aktKassenbuch.EinträgeVerbucht)
			{
				FenvitoEvents.Notification(Globalization.Sprachtools.Translate("Buchen Sie bitte zuerst alle Kassenbucheinträge."), Globalization.Sprachtools.Translate("Achtung"));
				return;
			}

			if(!aktKassenbuch.KassenblätterAbgeschlossen)
			{
				FenvitoEvents.Notification(Globalization.Sprachtools.Translate("Schließen Sie bitte zuerst alle Kassenblätter ab."), Globalization.Sprachtools.Translate("Achtung"));	
				return;
			}

			if(!aktKassenbuch.SitzungenAbgeschlossen)
			{
				FenvitoEvents.Notification(Globalization.Sprachtools.Translate("Die Buchungen befinden sich im Stapel.\nBeenden Sie bitte die Sitzung(en)."), Globalization.Sprachtools.Translate("Achtung"));	
				return;
			}

			// AnfangsbestandSoll is placed in front of the question in the confirmation text.
			DialogResult result = MessageBox.Show(this, Globalization.Sprachtools.Translate("{0}Wollen Sie das Kassenbuch abschließen?", aktKassenbuch.AnfangsbestandSoll), Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			// Choosing No leaves the book open and unchanged.
			if (result == DialogResult.Yes)
                {
                    try
                    {
                        // The static call receives the user and the book; the reload after it
                        // shows the closed state and the editor.
                        Kassenbuch.Abschließen(user, aktKassenbuch);			

                        //Maske auffrischen
                        MaskeLaden(aktKassenbuch);
                        //ListView aktualisieren
                        UpdateListView();
        
                        // Buttons aktualisieren
                        UpdateButtons();
                    }
                    catch (ApplicationException Ex)
                    {
                        // The book stays open in the mask if closing fails.
                        FenvitoEvents.Notification(Ex);
                    }
                }
					}


        #endregion
        #region Block: private - Methoden
        /// <summary>
        /// Shows the current book, or an empty mask when none is selected.
        /// </summary>
        protected override void MaskenLaden()
        {
            // Called by the base form; it picks the full or the empty mask depending on the
            // selection.
            if (aktKassenbuch != null)
                MaskeLaden(aktKassenbuch);
            else
                LeereMaskeLaden(tcFormular);
        }


        /// <summary>
        /// Reads the values from the controls, so it has to run after MaskeLaden or an edit, never
        /// before.
        /// </summary>
        private void UpdateListView()
        {
            try
            {
                // The row is found by its Tag matching the book ID.
                ListViewItem li = ucSuchPanel.KassenbuchListView.FindByTag(aktKassenbuch.ID);

                // Without a matching row nothing is updated.
                if (li != null)
                {
                    // Pads the item with empty subitems up to the column count, so that indexes 0
                    // to 11 below exist.
                    while (li.SubItems.Count < ucSuchPanel.KassenbuchListView.Columns.Count)
                        li.SubItems.Add("");

                    // Column 0 takes the number text, which UpdateKassenbuchNummer may later
                    // replace with the row position.
                    li.SubItems[0].Text = this.tbKassenbuch.Text;
                    li.SubItems[1].Text = this.tbKassenbuchBez.Text;
                    // Account type label and account number are joined with no separator. The
                    // column is empty when no account is chosen.
                    li.SubItems[2].Text = ucSachkonto.Konto != null ? ucSachkonto.Konto.KontoArt.Bezeichnung + ucSachkonto.Konto.KontoNr.ToString() : "";
                    // "n2" gives two decimals with group separators, e.g. 1234.5 becomes
                    // "1,234.50" in an English culture and "1.234,50" in a German one.
                    li.SubItems[3].Text = this.tbAnfangsbestand.Value.ToString("n2");
                    li.SubItems[4].Text = this.tbEinnahmen.Value.ToString("n2");
                    li.SubItems[5].Text = this.tbAusgaben.Value.ToString("n2");
                    li.SubItems[6].Text = this.tbEndbestand.Value.ToString("n2");
                    // Copies the status text set by MaskeLaden.
                    li.SubItems[7].Text = this.cobStatus.Text;
                    li.SubItems[8].Text = this.tbDatumKassenbuchA.Text;
                    li.SubItems[9].Text = this.tbBearbeiterA.Text;
                    li.SubItems[10].Text = this.tbDatumKassenbuchE.Text;
                    li.SubItems[11].Text = this.tbBearbeiterE.Text;
                }
            }
            catch (ApplicationException Ex)
            {
                FenvitoEvents.Notification(Ex);
            }
        }


        /// <summary>
        /// Rebuilds the access list from the book's stored user records.
        /// </summary>
        private void UpdateUser()
        {
            if (aktKassenbuch == null)
                return;

            IList kbusers = aktKassenbuch.GetKBUser();

            // The list is cleared first, so a reload never shows a user twice.
            lvUser.Empty();

            // Each entry is cast to Kassenbuchuser; any other type would throw.
            foreach (Kassenbuchuser kbUser in kbusers)
                AddUserItem(kbUser);
        }


        /// <summary>
        /// Adds one access row whose Tag holds the record, for lvUser_ItemLöschen to read.
        /// </summary>
        private void AddUserItem(Kassenbuchuser kbUser)
        {
            // Sets the same flag that the book list's selection handler checks.
            inserting = true;

            // Creates one empty subitem per column, so subitems can be addressed by each column
            // header's Index.
            ListViewItem li = new ListViewItem(new string[lvUser.Columns.Count]);
            li.Tag = kbUser;

            li.SubItems[chUser.Index].Text = kbUser.KBUser.VollName;
            // The rights text is built from the user's rights under the form's key "2A".
            li.SubItems[chRechte.Index].Text = Kassenbuch.Rechte2String("2A", kbUser.KBUser);

            lvUser.Items.Add(li);

            // Reset without a finally block, right after the add.
            inserting = false;
        }

        #endregion

        #region Eventshandler

        /// <summary>
        /// Loads the newly selected book, or clears the form when nothing is selected.
        /// </summary>
        private void KassenbuchListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the changes caused by InsertNewItem in Neu.
            if (inserting)
                return;

            // If the user cancels the save prompt, the new selection is not loaded.
            if (!Speicherabfrage())
                return;

            if (ucSuchPanel.KassenbuchListView.SelectedItems.Count != 0)
            {
                // Outside pageflag mode, selecting another book always leaves edit mode before
                // loading.
                if (!pageflag)
                    Editiermodus(false);


                // The row's Tag holds the book ID as an int.
                KassenbuchAusgewählt((int)ucSuchPanel.KassenbuchListView.SelectedItems[0].Tag);
            }
            else
                KeinKassenbuchAusgewählt();

            // Runs after either branch, so the toolbar matches the new selection.
            UpdateButtons();
        }
        
        
        /// <summary>
        /// Checks the account right after it is picked, so errors show before saving.
        /// </summary>
        private void ucSachkonto_AuswahlGeändert(object sender, EventArgs e)
        {
            if (aktKassenbuch == null)
                return;

            // Outside edit mode a programmatic change, for example from MaskeLaden, is not
            // checked.
            if (!editiermodus)
                return;

            // An empty account selection is not reported here. Speichern reports it through
            // SachKontoPrüfen.
            if (ucSachkonto.Konto == null)
                return;

            // On failure the picker gets focus, and the account is not cleared.
            if (!SachKontoPrüfen())
            {
                ucSachkonto.Focus();
                return;
            }
        }


        /// <summary>
        /// Used by Speichern and by the picker handler; besides checking, it can fill the opening
        /// balance.
        /// </summary>
        private bool SachKontoPrüfen()
        {
            // Reports the same message as a wrong account type.
            if (ucSachkonto.Konto == null)
            {
                FenvitoEvents.Notification(Globalization.Sprachtools.Translate("Wählen Sie bitte ein Geldkonto aus!"), Globalization.Sprachtools.Translate("Achtung"));
                ucSachkonto.Focus();
                return false;
            }

            // Accepts only accounts whose Funktion is Geldkonto.
            if (ucSachkonto.Konto.Funktion == KontoFunktion.Geldkonto)
            {
                // A new book whose opening balance is still exactly 0 takes the negated current
                // balance of the cash account, e.g. SaldoAktuell −1500.00 gives 1500.00. Any
                // non-zero value the user typed is kept.
                if (aktKassenbuch.IsNew && tbAnfangsbestand.Value == 0)
                    tbAnfangsbestand.Value = -ucSachkonto.Konto.SaldoAktuell;

                // For saved books the opening balance is never touched here.
                return true;
            }
            else
            {
                FenvitoEvents.Notification(Globalization.Sprachtools.Translate("Wählen Sie bitte ein Geldkonto aus!"), Globalization.Sprachtools.Translate("Achtung"));
                ucSachkonto.Focus();
                return false;
            }
        }

        #endregion Eventhandlers

        /// <summary>
        /// Überprüft welcher ToolbarButton angeklickt wurde.
        /// </summary>
		/// <param name="e"></param>
        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
        {
            // The base class handles the standard buttons. Only the close button is handled here.
            base.OnToolbarButtonClick(e);

            // The base class runs first; only then is the close button checked.
            if (e.Button == buAbschliessen)
                KassenbuchAbschließen();
        }
        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KassenbuchFormular));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
			this.tabKassenbuch = new System.Windows.Forms.TabPage();
			this.gbZugang = new WindowsControlLibrary.FocusableGroupBox();
			this.lvUser = new WindowsControlLibrary.EditableListView();
			this.chUser = new System.Windows.Forms.ColumnHeader();
			this.chRechte = new System.Windows.Forms.ColumnHeader();
			this.gbKassenbuch = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label14 = new WindowsControlLibrary.FenvitoLabel();
			this.tbMaxBestand = new WindowsControlLibrary.DecimalTextBox();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.tbMinBestand = new WindowsControlLibrary.DecimalTextBox();
			this.ucGegenkonto = new FiBuModul.KontoPicker();
			this.laGegenKonto = new WindowsControlLibrary.FenvitoLabel();
			this.cobEinnahmeAusgabe = new WindowsControlLibrary.FenvitoComboBox();
			this.label18 = new WindowsControlLibrary.FenvitoLabel();
			this.cobJahr = new WindowsControlLibrary.EditableComboBox();
			this.label13 = new WindowsControlLibrary.FenvitoLabel();
			this.ucSachkonto = new BuchungModul.SachKontoPicker();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
			this.label10 = new WindowsControlLibrary.FenvitoLabel();
			this.tbAusgaben = new WindowsControlLibrary.DecimalTextBox();
			this.label12 = new WindowsControlLibrary.FenvitoLabel();
			this.tbEndbestand = new WindowsControlLibrary.DecimalTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbEinnahmen = new WindowsControlLibrary.DecimalTextBox();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.tbAnfangsbestand = new WindowsControlLibrary.DecimalTextBox();
			this.label11 = new WindowsControlLibrary.FenvitoLabel();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.tbKassenbuch = new WindowsControlLibrary.IntegerTextBox();
			this.tbKassenbuchZeitA = new WindowsControlLibrary.FenvitoTextBox();
			this.tbDatumKassenbuchA = new WindowsControlLibrary.FenvitoTextBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBearbeiterA = new WindowsControlLibrary.FenvitoTextBox();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.tbKassenbuchZeitE = new WindowsControlLibrary.FenvitoTextBox();
			this.tbDatumKassenbuchE = new WindowsControlLibrary.FenvitoTextBox();
			this.label30 = new WindowsControlLibrary.FenvitoLabel();
			this.tbKassenbuchBez = new WindowsControlLibrary.FenvitoTextBox();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBearbeiterE = new WindowsControlLibrary.FenvitoTextBox();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.ucSuchPanel = new WindowsControlLibrary.KassenbuchSuchPanel();
			this.buAbschliessen = new System.Windows.Forms.ToolBarButton();
			this.tcFormular.SuspendLayout();
			this.tabKassenbuch.SuspendLayout();
			this.gbZugang.SuspendLayout();
			this.gbKassenbuch.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "Info2.gif");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "Historie.gif");
			this.imageList.Images.SetKeyName(19, "reload.gif");
			this.imageList.Images.SetKeyName(20, "lkw2.gif");
			// 
			// buNeu
			// 
			this.buNeu.ToolTipText = "Erstellen eines neuen Kassenbuchs";
			// 
			// buBearbeiten
			// 
			this.buBearbeiten.ToolTipText = "Bearbeiten der  ausgewählten Kassenbuch";
			// 
			// buSpeichern
			// 
			this.buSpeichern.ToolTipText = "Speichern des ausgewählten Kassenbuches";
			// 
			// buVerwerfen
			// 
			this.buVerwerfen.ToolTipText = "Verwerfen aller Änderungen seit dem letzten Speichern";
			// 
			// buLöschen
			// 
			this.buLöschen.ToolTipText = "Löschen des ausgewählten Kassenbuchs";
			// 
			// buDrucken
			// 
			this.buDrucken.ToolTipText = "Ausdrucken des ausgewählten Kassenbuches";
			this.buDrucken.Visible = true;
			// 
			// buHilfe
			// 
			this.buHilfe.ToolTipText = "F1 - Ruft die Hilfe zu diesem Modul auf";
			// 
			// toolBar
			// 
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.buAbschliessen});
			this.toolBar.Size = new System.Drawing.Size(976, 42);
			this.toolBar.TabIndex = 2;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(240, 632);
			this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(136, 632);
			this.buOK.Size = new System.Drawing.Size(96, 25);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(344, 632);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			this.imageList1.Images.SetKeyName(5, "");
			this.imageList1.Images.SetKeyName(6, "");
			this.imageList1.Images.SetKeyName(7, "");
			this.imageList1.Images.SetKeyName(8, "");
			this.imageList1.Images.SetKeyName(9, "");
			this.imageList1.Images.SetKeyName(10, "");
			this.imageList1.Images.SetKeyName(11, "");
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tcFormular.ControlGuid = new System.Guid("f3f7792c-3ca6-4e6e-9190-371bffa6229e");
			this.tcFormular.Controls.Add(this.tabKassenbuch);
			this.tcFormular.Location = new System.Drawing.Point(424, 48);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(552, 610);
			this.tcFormular.TabIndex = 1;
			// 
			// tabKassenbuch
			// 
			this.tabKassenbuch.Controls.Add(this.gbZugang);
			this.tabKassenbuch.Controls.Add(this.gbKassenbuch);
			this.tabKassenbuch.Location = new System.Drawing.Point(4, 24);
			this.tabKassenbuch.Name = "tabKassenbuch";
			this.tabKassenbuch.Size = new System.Drawing.Size(544, 582);
			this.tabKassenbuch.TabIndex = 1;
			this.tabKassenbuch.Text = "Kassenbuch";
			// 
			// gbZugang
			// 
			this.gbZugang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.gbZugang.Controls.Add(this.lvUser);
			this.gbZugang.ForeColor = System.Drawing.Color.Black;
			this.gbZugang.Location = new System.Drawing.Point(0, 312);
			this.gbZugang.Name = "gbZugang";
			this.gbZugang.Size = new System.Drawing.Size(544, 266);
			this.gbZugang.TabIndex = 1;
			this.gbZugang.TabStop = false;
			this.gbZugang.Text = "Zugang";
			// 
			// lvUser
			// 
			this.lvUser.AllowColumnReorder = true;
			this.lvUser.BackColor = System.Drawing.SystemColors.Window;
			this.lvUser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.chUser,
																					 this.chRechte});
			this.lvUser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvUser.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvUser.FullRowSelect = true;
			this.lvUser.GridLines = true;
			this.lvUser.HideSelection = false;
			this.lvUser.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeiten;
			this.lvUser.Location = new System.Drawing.Point(3, 17);
			this.lvUser.Name = "lvUser";
			this.lvUser.Protected = false;
			this.lvUser.Size = new System.Drawing.Size(538, 246);
			this.lvUser.TabIndex = 0;
			this.lvUser.UseCompatibleStateImageBehavior = false;
			this.lvUser.View = System.Windows.Forms.View.Details;
			this.lvUser.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvUser_ItemHinzufügen);
			this.lvUser.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvUser_ItemLöschen);
			// 
			// chUser
			// 
			this.chUser.Text = "User";
			this.chUser.Width = 374;
			// 
			// chRechte
			// 
			this.chRechte.Text = "Rechte";
			this.chRechte.Width = 153;
			// 
			// gbKassenbuch
			// 
			this.gbKassenbuch.Controls.Add(this.groupBox1);
			this.gbKassenbuch.Controls.Add(this.label14);
			this.gbKassenbuch.Controls.Add(this.tbMaxBestand);
			this.gbKassenbuch.Controls.Add(this.label7);
			this.gbKassenbuch.Controls.Add(this.tbMinBestand);
			this.gbKassenbuch.Controls.Add(this.ucGegenkonto);
			this.gbKassenbuch.Controls.Add(this.laGegenKonto);
			this.gbKassenbuch.Controls.Add(this.cobEinnahmeAusgabe);
			this.gbKassenbuch.Controls.Add(this.label18);
			this.gbKassenbuch.Controls.Add(this.cobJahr);
			this.gbKassenbuch.Controls.Add(this.label13);
			this.gbKassenbuch.Controls.Add(this.ucSachkonto);
			this.gbKassenbuch.Controls.Add(this.label2);
			this.gbKassenbuch.Controls.Add(this.cobStatus);
			this.gbKassenbuch.Controls.Add(this.label10);
			this.gbKassenbuch.Controls.Add(this.tbAusgaben);
			this.gbKassenbuch.Controls.Add(this.label12);
			this.gbKassenbuch.Controls.Add(this.tbEndbestand);
			this.gbKassenbuch.Controls.Add(this.label1);
			this.gbKassenbuch.Controls.Add(this.tbEinnahmen);
			this.gbKassenbuch.Controls.Add(this.label9);
			this.gbKassenbuch.Controls.Add(this.tbAnfangsbestand);
			this.gbKassenbuch.Controls.Add(this.label11);
			this.gbKassenbuch.Controls.Add(this.label6);
			this.gbKassenbuch.Controls.Add(this.tbKassenbuch);
			this.gbKassenbuch.Controls.Add(this.tbKassenbuchZeitA);
			this.gbKassenbuch.Controls.Add(this.tbDatumKassenbuchA);
			this.gbKassenbuch.Controls.Add(this.label4);
			this.gbKassenbuch.Controls.Add(this.tbBearbeiterA);
			this.gbKassenbuch.Controls.Add(this.label5);
			this.gbKassenbuch.Controls.Add(this.tbKassenbuchZeitE);
			this.gbKassenbuch.Controls.Add(this.tbDatumKassenbuchE);
			this.gbKassenbuch.Controls.Add(this.label30);
			this.gbKassenbuch.Controls.Add(this.tbKassenbuchBez);
			this.gbKassenbuch.Controls.Add(this.label8);
			this.gbKassenbuch.Controls.Add(this.tbBearbeiterE);
			this.gbKassenbuch.Controls.Add(this.label3);
			this.gbKassenbuch.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbKassenbuch.Location = new System.Drawing.Point(0, 0);
			this.gbKassenbuch.Name = "gbKassenbuch";
			this.gbKassenbuch.Size = new System.Drawing.Size(544, 312);
			this.gbKassenbuch.TabIndex = 0;
			this.gbKassenbuch.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.groupBox1.Location = new System.Drawing.Point(8, 172);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(528, 8);
			this.groupBox1.TabIndex = 57;
			this.groupBox1.TabStop = false;
			// 
			// label14
			// 
			this.label14.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label14.Location = new System.Drawing.Point(232, 112);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(80, 21);
			this.label14.TabIndex = 56;
			this.label14.Text = "max. Bestand";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMaxBestand
			// 
			this.tbMaxBestand.BackColor = System.Drawing.SystemColors.Window;
			this.tbMaxBestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMaxBestand.Location = new System.Drawing.Point(312, 112);
			this.tbMaxBestand.MaxValue = new System.Decimal(new int[] {
																		  1316134902,
																		  2328,
																		  0,
																		  65536});
			this.tbMaxBestand.MinValue = new System.Decimal(new int[] {
																		  1316134902,
																		  2328,
																		  0,
																		  -2147418112});
			this.tbMaxBestand.Name = "tbMaxBestand";
			this.tbMaxBestand.Size = new System.Drawing.Size(120, 21);
			this.tbMaxBestand.SucheBeginnenBeiEnter = false;
			this.tbMaxBestand.TabIndex = 7;
			this.tbMaxBestand.Value = new System.Decimal(new int[] {
																	   0,
																	   0,
																	   0,
																	   131072});
			// 
			// label7
			// 
			this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label7.Location = new System.Drawing.Point(8, 112);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(96, 21);
			this.label7.TabIndex = 54;
			this.label7.Text = "min. Bestand";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMinBestand
			// 
			this.tbMinBestand.BackColor = System.Drawing.SystemColors.Window;
			this.tbMinBestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMinBestand.Location = new System.Drawing.Point(104, 112);
			this.tbMinBestand.MaxValue = new System.Decimal(new int[] {
																		  1316134902,
																		  2328,
																		  0,
																		  65536});
			this.tbMinBestand.MinValue = new System.Decimal(new int[] {
																		  1316134902,
																		  2328,
																		  0,
																		  -2147418112});
			this.tbMinBestand.Name = "tbMinBestand";
			this.tbMinBestand.Size = new System.Drawing.Size(120, 21);
			this.tbMinBestand.SucheBeginnenBeiEnter = false;
			this.tbMinBestand.TabIndex = 6;
			this.tbMinBestand.Value = new System.Decimal(new int[] {
																	   0,
																	   0,
																	   0,
																	   131072});
			// 
			// ucGegenkonto
			// 
			this.ucGegenkonto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucGegenkonto.Konto = null;
			this.ucGegenkonto.Location = new System.Drawing.Point(104, 80);
			this.ucGegenkonto.Name = "ucGegenkonto";
			this.ucGegenkonto.Nummer = "";
			this.ucGegenkonto.ShowComboBox = false;
			this.ucGegenkonto.Sichtbar = true;
			this.ucGegenkonto.Size = new System.Drawing.Size(120, 24);
			this.ucGegenkonto.TabIndex = 4;
			// 
			// laGegenKonto
			// 
			this.laGegenKonto.Location = new System.Drawing.Point(8, 80);
			this.laGegenKonto.Name = "laGegenKonto";
			this.laGegenKonto.Size = new System.Drawing.Size(88, 21);
			this.laGegenKonto.TabIndex = 52;
			this.laGegenKonto.Text = "Gegenkonto";
			this.laGegenKonto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobEinnahmeAusgabe
			// 
			this.cobEinnahmeAusgabe.BackColor = System.Drawing.SystemColors.Window;
			this.cobEinnahmeAusgabe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobEinnahmeAusgabe.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobEinnahmeAusgabe.Location = new System.Drawing.Point(312, 80);
			this.cobEinnahmeAusgabe.Name = "cobEinnahmeAusgabe";
			this.cobEinnahmeAusgabe.Size = new System.Drawing.Size(216, 23);
			this.cobEinnahmeAusgabe.Sorted = true;
			this.cobEinnahmeAusgabe.TabIndex = 5;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(232, 80);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(64, 21);
			this.label18.TabIndex = 46;
			this.label18.Text = "Typ";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobJahr
			// 
			this.cobJahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobJahr.IsReadOnly = false;
			this.cobJahr.Location = new System.Drawing.Point(312, 48);
			this.cobJahr.Name = "cobJahr";
			this.cobJahr.Size = new System.Drawing.Size(216, 23);
			this.cobJahr.Sorted = true;
			this.cobJahr.TabIndex = 3;
			this.cobJahr.SelectedIndexChanged += new System.EventHandler(this.cobJahr_SelectedIndexChanged);
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(232, 48);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(84, 21);
			this.label13.TabIndex = 28;
			this.label13.Text = "Jahr";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSachkonto
			// 
			this.ucSachkonto.Location = new System.Drawing.Point(104, 48);
			this.ucSachkonto.Name = "ucSachkonto";
			this.ucSachkonto.Size = new System.Drawing.Size(88, 20);
			this.ucSachkonto.TabIndex = 2;
			this.ucSachkonto.TextBoxVisible = false;
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point(232, 216);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 21);
			this.label2.TabIndex = 6;
			this.label2.Text = "Status";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobStatus
			// 
			this.cobStatus.BackColor = System.Drawing.SystemColors.Window;
			this.cobStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.cobStatus.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobStatus.ItemHeight = 15;
			this.cobStatus.Items.AddRange(new object[] {
														   "Gebucht",
														   "Abgeschlossen"});
			this.cobStatus.Location = new System.Drawing.Point(312, 216);
			this.cobStatus.Name = "cobStatus";
			this.cobStatus.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cobStatus.Size = new System.Drawing.Size(120, 23);
			this.cobStatus.TabIndex = 12;
			// 
			// label10
			// 
			this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label10.Location = new System.Drawing.Point(232, 184);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(72, 21);
			this.label10.TabIndex = 14;
			this.label10.Text = "Ausgaben";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAusgaben
			// 
			this.tbAusgaben.BackColor = System.Drawing.SystemColors.Window;
			this.tbAusgaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAusgaben.Location = new System.Drawing.Point(312, 184);
			this.tbAusgaben.MaxValue = new System.Decimal(new int[] {
																		1316134902,
																		2328,
																		0,
																		65536});
			this.tbAusgaben.MinValue = new System.Decimal(new int[] {
																		1316134902,
																		2328,
																		0,
																		-2147418112});
			this.tbAusgaben.Name = "tbAusgaben";
			this.tbAusgaben.Size = new System.Drawing.Size(120, 21);
			this.tbAusgaben.SucheBeginnenBeiEnter = false;
			this.tbAusgaben.TabIndex = 10;
			this.tbAusgaben.Value = new System.Decimal(new int[] {
																	 0,
																	 0,
																	 0,
																	 131072});
			// 
			// label12
			// 
			this.label12.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label12.Location = new System.Drawing.Point(8, 216);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(88, 21);
			this.label12.TabIndex = 10;
			this.label12.Text = "akt. Bestand";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEndbestand
			// 
			this.tbEndbestand.BackColor = System.Drawing.SystemColors.Window;
			this.tbEndbestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEndbestand.Location = new System.Drawing.Point(104, 216);
			this.tbEndbestand.MaxValue = new System.Decimal(new int[] {
																		  1316134902,
																		  2328,
																		  0,
																		  65536});
			this.tbEndbestand.MinValue = new System.Decimal(new int[] {
																		  1316134902,
																		  2328,
																		  0,
																		  -2147418112});
			this.tbEndbestand.Name = "tbEndbestand";
			this.tbEndbestand.Size = new System.Drawing.Size(120, 21);
			this.tbEndbestand.SucheBeginnenBeiEnter = false;
			this.tbEndbestand.TabIndex = 11;
			this.tbEndbestand.Value = new System.Decimal(new int[] {
																	   0,
																	   0,
																	   0,
																	   131072});
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(8, 184);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 21);
			this.label1.TabIndex = 12;
			this.label1.Text = "Einnahmen";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEinnahmen
			// 
			this.tbEinnahmen.BackColor = System.Drawing.SystemColors.Window;
			this.tbEinnahmen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEinnahmen.Location = new System.Drawing.Point(104, 184);
			this.tbEinnahmen.MaxValue = new System.Decimal(new int[] {
																		 1316134902,
																		 2328,
																		 0,
																		 65536});
			this.tbEinnahmen.MinValue = new System.Decimal(new int[] {
																		 1316134902,
																		 2328,
																		 0,
																		 -2147418112});
			this.tbEinnahmen.Name = "tbEinnahmen";
			this.tbEinnahmen.Size = new System.Drawing.Size(120, 21);
			this.tbEinnahmen.SucheBeginnenBeiEnter = false;
			this.tbEinnahmen.TabIndex = 9;
			this.tbEinnahmen.Value = new System.Decimal(new int[] {
																	  0,
																	  0,
																	  0,
																	  131072});
			// 
			// label9
			// 
			this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label9.Location = new System.Drawing.Point(8, 144);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(96, 21);
			this.label9.TabIndex = 8;
			this.label9.Text = "Anfangsbestand";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAnfangsbestand
			// 
			this.tbAnfangsbestand.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnfangsbestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnfangsbestand.Location = new System.Drawing.Point(104, 144);
			this.tbAnfangsbestand.MaxValue = new System.Decimal(new int[] {
																			  1316134902,
																			  2328,
																			  0,
																			  65536});
			this.tbAnfangsbestand.MinValue = new System.Decimal(new int[] {
																			  1316134902,
																			  2328,
																			  0,
																			  -2147418112});
			this.tbAnfangsbestand.Name = "tbAnfangsbestand";
			this.tbAnfangsbestand.Size = new System.Drawing.Size(120, 21);
			this.tbAnfangsbestand.SucheBeginnenBeiEnter = false;
			this.tbAnfangsbestand.TabIndex = 8;
			this.tbAnfangsbestand.Value = new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   131072});
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 48);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(84, 21);
			this.label11.TabIndex = 4;
			this.label11.Text = "Sachkonto";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(232, 280);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 21);
			this.label6.TabIndex = 24;
			this.label6.Text = "Bearbeiter";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKassenbuch
			// 
			this.tbKassenbuch.BackColor = System.Drawing.SystemColors.Window;
			this.tbKassenbuch.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKassenbuch.Location = new System.Drawing.Point(104, 16);
			this.tbKassenbuch.MaxLength = 11;
			this.tbKassenbuch.Name = "tbKassenbuch";
			this.tbKassenbuch.Size = new System.Drawing.Size(120, 21);
			this.tbKassenbuch.SucheBeginnenBeiEnter = false;
			this.tbKassenbuch.TabIndex = 0;
			// 
			// tbKassenbuchZeitA
			// 
			this.tbKassenbuchZeitA.BackColor = System.Drawing.SystemColors.Window;
			this.tbKassenbuchZeitA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKassenbuchZeitA.Location = new System.Drawing.Point(176, 248);
			this.tbKassenbuchZeitA.Name = "tbKassenbuchZeitA";
			this.tbKassenbuchZeitA.Size = new System.Drawing.Size(48, 21);
			this.tbKassenbuchZeitA.SucheBeginnenBeiEnter = false;
			this.tbKassenbuchZeitA.TabIndex = 14;
			// 
			// tbDatumKassenbuchA
			// 
			this.tbDatumKassenbuchA.BackColor = System.Drawing.SystemColors.Window;
			this.tbDatumKassenbuchA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDatumKassenbuchA.Location = new System.Drawing.Point(104, 248);
			this.tbDatumKassenbuchA.Name = "tbDatumKassenbuchA";
			this.tbDatumKassenbuchA.Size = new System.Drawing.Size(77, 21);
			this.tbDatumKassenbuchA.SucheBeginnenBeiEnter = false;
			this.tbDatumKassenbuchA.TabIndex = 13;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(232, 248);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 21);
			this.label4.TabIndex = 19;
			this.label4.Text = "Bearbeiter";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBearbeiterA
			// 
			this.tbBearbeiterA.BackColor = System.Drawing.SystemColors.Window;
			this.tbBearbeiterA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeiterA.Location = new System.Drawing.Point(312, 248);
			this.tbBearbeiterA.Name = "tbBearbeiterA";
			this.tbBearbeiterA.Size = new System.Drawing.Size(216, 21);
			this.tbBearbeiterA.SucheBeginnenBeiEnter = false;
			this.tbBearbeiterA.TabIndex = 15;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 248);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(84, 21);
			this.label5.TabIndex = 16;
			this.label5.Text = "Geöffnet am";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKassenbuchZeitE
			// 
			this.tbKassenbuchZeitE.BackColor = System.Drawing.SystemColors.Window;
			this.tbKassenbuchZeitE.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKassenbuchZeitE.Location = new System.Drawing.Point(176, 280);
			this.tbKassenbuchZeitE.Name = "tbKassenbuchZeitE";
			this.tbKassenbuchZeitE.Size = new System.Drawing.Size(48, 21);
			this.tbKassenbuchZeitE.SucheBeginnenBeiEnter = false;
			this.tbKassenbuchZeitE.TabIndex = 17;
			// 
			// tbDatumKassenbuchE
			// 
			this.tbDatumKassenbuchE.BackColor = System.Drawing.SystemColors.Window;
			this.tbDatumKassenbuchE.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDatumKassenbuchE.Location = new System.Drawing.Point(104, 280);
			this.tbDatumKassenbuchE.Name = "tbDatumKassenbuchE";
			this.tbDatumKassenbuchE.Size = new System.Drawing.Size(77, 21);
			this.tbDatumKassenbuchE.SucheBeginnenBeiEnter = false;
			this.tbDatumKassenbuchE.TabIndex = 16;
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(232, 16);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(80, 21);
			this.label30.TabIndex = 2;
			this.label30.Text = "Bezeichnung";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKassenbuchBez
			// 
			this.tbKassenbuchBez.BackColor = System.Drawing.SystemColors.Window;
			this.tbKassenbuchBez.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKassenbuchBez.Location = new System.Drawing.Point(312, 16);
			this.tbKassenbuchBez.Name = "tbKassenbuchBez";
			this.tbKassenbuchBez.Size = new System.Drawing.Size(216, 21);
			this.tbKassenbuchBez.SucheBeginnenBeiEnter = false;
			this.tbKassenbuchBez.TabIndex = 1;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(84, 21);
			this.label8.TabIndex = 0;
			this.label8.Text = "Nummer";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBearbeiterE
			// 
			this.tbBearbeiterE.BackColor = System.Drawing.SystemColors.Window;
			this.tbBearbeiterE.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeiterE.Location = new System.Drawing.Point(312, 280);
			this.tbBearbeiterE.Name = "tbBearbeiterE";
			this.tbBearbeiterE.Size = new System.Drawing.Size(216, 21);
			this.tbBearbeiterE.SucheBeginnenBeiEnter = false;
			this.tbBearbeiterE.TabIndex = 18;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 280);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(84, 21);
			this.label3.TabIndex = 21;
			this.label3.Text = "Beendet am";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.DisplayMax = 5000;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(416, 576);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 0;
			// 
			// buAbschliessen
			// 
			this.buAbschliessen.ImageIndex = 13;
			this.buAbschliessen.Name = "buAbschliessen";
			this.buAbschliessen.Text = "Abschließen";
			this.buAbschliessen.ToolTipText = "Abschließen des Kassenbuches - F12";
			// 
			// KassenbuchFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(976, 662);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "KassenbuchFormular";
			this.Text = "Kassenbücher";
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabKassenbuch.ResumeLayout(false);
			this.gbZugang.ResumeLayout(false);
			this.gbKassenbuch.ResumeLayout(false);
			this.gbKassenbuch.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion



        #region Rolling methods

        /// <summary>
        /// Attaches a user picked in the user-management dialog to the current book and saves that
        /// link at once.
        /// </summary>
        private void lvUser_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            // Users can only be attached to a saved book. Declining, or a failed save, cancels
            // adding the user.
            if (aktKassenbuch.IsNew)
            {
                DialogResult dr = MessageBox.Show(Globalization.Sprachtools.Translate("Um Benutzer für dieses Kassenbuch anlegen zu können muss zuerst das Kassenbuch gespeichert werden. Soll dies jetzt getan werden?"), Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo);
                // Short-circuit: Speichern runs only after Yes, and a false result from it stops
                // the add.
                if (dr != DialogResult.Yes || !Speichern())
                    return;
            }

            // The dialog is disposed when the using block ends, whatever it returns.
            using (Benutzerverwaltung.BenutzerverwaltungsFormular buv = new Benutzerverwaltung.BenutzerverwaltungsFormular(user, true))
            if (buv.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Benutzerverwaltung.User newUser = buv.AusgewählterUser;

                    // A dialog closed with OK but without a selection adds nothing.
                    if (newUser == null)
                        return;

                    // A user without the needed rights is still added. The message only warns that
                    // they will not be able to view the book.
                    if (!(aktKassenbuch.IsKBUser(newUser)))
                        MessageBox.Show(Globalization.Sprachtools.Translate("Der User {0} hat nicht die benötigten Rechte oder Rolle um das Kassenbuch später einsehen zu können. Um das zu Ändern geben Sie Ihm zumindest die Rolle Fibu_Kassenbuch in der Benutzerverwaltung.", newUser.Username), Globalization.Sprachtools.Translate("Achtung"));

                    // The link record is saved right away, independent of the book's Save.
                    Kassenbuchuser kbUser = new Kassenbuchuser(user, aktKassenbuch, newUser);
                    kbUser.Save();

                    // Adds the row only after the save succeeded.
                    this.AddUserItem(kbUser);
                }
                catch (ApplicationException Ex)
                {
                    // If saving the link fails, no row is added.
                    FenvitoEvents.Notification(Ex, Globalization.Sprachtools.Translate("Achtung"));
                }
            }
        }


        /// <summary>
        /// Removes a user link from the book after confirmation, deleting it at once.
        /// </summary>
        private void lvUser_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            // The selected item's Tag provides the record to delete. The row removed from the list
            // is e.Item.
            if (lvUser.SelectedItems.Count > 0 && lvUser.SelectedItems[0].Tag != null)
            {
                // The cast relies on AddUserItem having stored a Kassenbuchuser in the Tag.
                Kassenbuchuser kbUser = (Kassenbuchuser)lvUser.SelectedItems[0].Tag;

                // The default button is No, so pressing Enter keeps the user.
                DialogResult result = MessageBox.Show(Globalization.Sprachtools.Translate("Möchten Sie den User {0} wirklich aus dem Kassenbuch {1} ausschließen?", kbUser.KBUser.Username, aktKassenbuch.Bezeichnung),
                                                      Globalization.Sprachtools.Translate("Achtung"),
                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    // The record is deleted before the row is removed, so a failed delete leaves
                    // the row in place.
                    kbUser.Delete();
                    lvUser.Items.Remove(e.Item);
                }
            }
        }

        #endregion Rolling methods


        /// <summary>
        /// Warns when the chosen year already has a preliminary closing.
        /// </summary>
        private void cobJahr_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Reacts only in edit mode, so loading a book into the mask does not raise the notice.
            if (!editiermodus)
                return;

            try
            {
                // The database key of the selected year; IsValidID is checked before the status
                // lookup.
                int jahr = cobJahr.GetSelectedValueDBKey();

                // A year with a preliminary closing gets a notice about a corrected tax return.
                if (DatensatzToolkit.IsValidID(jahr) && FiBuModul.GeschaeftsJahr.GetJahrStatus(jahr) == Jahresabschluss.Vorläufig)
                    FenvitoEvents.Notification(Globalization.Sprachtools.Translate("Wenn Sie bereits eine UStVA abgegeben haben müssen Sie eine 'Berichtigte Anmeldung' nachreichen!"), Globalization.Sprachtools.Translate("Achtung"));
            }
            catch (ApplicationException Ex)
            {
                
                // Focus returns to the year combo before the error is shown.
                cobJahr.Focus();
                FenvitoEvents.Notification(Ex);
            }

        }
	}
}
