/*
 * Runs the two-stage year-end close of the bookkeeping year: a provisional close that books the
 * balance carry-forward, then a final close of that year. The constructor loads the current
 * booking period, and MaskenLaden loads the fiscal year and fills the single tab page. MaskenLaden
 * also decides which of the two close buttons is enabled. A click on either button first runs
 * Speichern, which only checks preconditions and asks for confirmations; only if it passes does
 * VorlJahresabschluss or Jahresabschluss run. After a successful close both methods rebuild
 * aktPeriode and reload the mask, because the current period has moved on. Since UpdateButtons
 * does nothing, the Enabled flags of the two buttons are the form's only record of which stage is
 * possible.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul;
using Fenvito.Globalization;

namespace PeriodenAbschluss
{
	/// <summary>
	/// Toolbar form that drives the year-end close through its two close buttons. It passes no
	/// search grid to the base class, and its print, new, copy and delete actions are empty.
	/// </summary>
	public class JahresabschlussFormular : FenvitoBaseForm
	{
		private WindowsControlLibrary.FenvitoTabControl tcFormular;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TabPage tpJahr;
		private WindowsControlLibrary.IntegerTextBox tbBuchJahrBis;
		private WindowsControlLibrary.IntegerTextBox tbBuchMonatBis;
		private WindowsControlLibrary.IntegerTextBox tbBuchJahrVon;
		private WindowsControlLibrary.IntegerTextBox tbBuchMonatVon;
		private WindowsControlLibrary.FenvitoLabel label46;
		private WindowsControlLibrary.FenvitoLabel label45;
		private WindowsControlLibrary.FenvitoLabel label44;
		private WindowsControlLibrary.FenvitoDatePicker dateEnde;
		private WindowsControlLibrary.FenvitoDatePicker dateBeginn;
		private WindowsControlLibrary.FenvitoLabel label5;
		private System.Windows.Forms.GroupBox gbKonto;
		private BuchungModul.SachKontoPicker ucSaldenvortragKu;
		private WindowsControlLibrary.FenvitoLabel label22;
		private BuchungModul.SachKontoPicker ucSaldenvortragSK;
		private BuchungModul.SachKontoPicker ucSaldenvortragLi;
		private WindowsControlLibrary.FenvitoLabel label21;
		private WindowsControlLibrary.FenvitoLabel label15;
		private System.Windows.Forms.GroupBox gbJahr;
		private System.Windows.Forms.GroupBox gbTest;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoLabel label6;
		private WindowsControlLibrary.IntegerTextBox tbSitzUsr;
		private WindowsControlLibrary.IntegerTextBox tbSitzAll;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.IntegerTextBox tbBelegeUsr;
		private WindowsControlLibrary.IntegerTextBox tbBelegeAll;
		private WindowsControlLibrary.FenvitoLabel label1;
		private FiBuModul.BuchPeriodePicker ucAktPeriode;
		private WindowsControlLibrary.FenvitoLabel label20;
		/// <summary>
		/// The Enabled flags of these two buttons record which close stage is possible. MaskenLaden
		/// sets them, and Speicherabfrage, VorlJahresabschluss and Jahresabschluss read them to
		/// choose or refuse a stage.
		/// </summary>
		private System.Windows.Forms.ToolBarButton buVorläufig;
		private System.Windows.Forms.ToolBarButton buEndgültig;
		/// <summary>
		/// Holds the current booking period. It stays null if the constructor's load throws, and
		/// MaskenLaden then does nothing. It is also the record the base class sees through
		/// Datensatz.
		/// </summary>
		private BuchungPeriode aktPeriode=null;
		private System.Windows.Forms.GroupBox gbDrucken;
		private WindowsControlLibrary.FenvitoCheckBox cbSoll;
		private WindowsControlLibrary.FenvitoLabel label36;
		private WindowsControlLibrary.FenvitoLabel label11;
		private WindowsControlLibrary.FenvitoLabel label10;
		private WindowsControlLibrary.FenvitoLabel label9;
		private WindowsControlLibrary.FenvitoCheckBox cbBilanz;
		private WindowsControlLibrary.FenvitoCheckBox cbBWA;
		private WindowsControlLibrary.FenvitoCheckBox cbGuV;
		private WindowsControlLibrary.FenvitoLabel label38;
		private WindowsControlLibrary.FenvitoLabel label37;
		private WindowsControlLibrary.IntegerTextBox tbAnzahlPerioden;
		private WindowsControlLibrary.FenvitoLabel label8;
		private WindowsControlLibrary.FenvitoCheckBox cbKTR;
		private WindowsControlLibrary.FenvitoCheckBox cbKST;
		private WindowsControlLibrary.FenvitoCheckBox cbIst;
		private IntegerTextBox tbKassenbücherAll;
		private FenvitoLabel label7;
		/// <summary>
		/// Holds the fiscal year shown in the mask: the provisionally closed year if one can be
		/// loaded, otherwise the year whose ID is in the parameters. It is assigned only in
		/// MaskenLaden, and Speichern, Jahresabschluss and Test read its counts, so they rely on a
		/// prior successful MaskenLaden.
		/// </summary>
		private GeschaeftsJahr jahr;

		/// <summary>
		/// Opens the form with the search flag set to false.
		/// </summary>
		public JahresabschlussFormular(User user)
			: this(user,false)
		{
		}
		
		/// <summary>
		/// InitializeComponent must run first, because every later step uses the designer controls.
		/// The pickers receive the user and their account function before MaskenLaden assigns
		/// accounts to them.
		/// </summary>
		public JahresabschlussFormular(User user, bool suche)
			: base(user, CallaTia.LizenzTyp.FenvitoPlus, "28")
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();


            // The base class gets no search grid but the tab control, so its change tracking and
            // editable state cover every page of the form.
            InitFenvitoBaseClass(null, tcFormular, suche);

			ucAktPeriode.User = user;
			ucSaldenvortragKu.User = user;
			ucSaldenvortragLi.User = user;
			ucSaldenvortragSK.User = user;
			ucSaldenvortragKu.Funktion = KontoFunktion.KeineUmsatzbuchung;
			ucSaldenvortragLi.Funktion = KontoFunktion.KeineUmsatzbuchung;
			ucSaldenvortragSK.Funktion = KontoFunktion.KeineUmsatzbuchung;

			// Every page gets change handlers and starts read-only.
			foreach(TabPage tpSeite in tcFormular.TabPages)
			{
				ChangedHandlerInstallieren(tpSeite);
				SetEditable(tpSeite, false);
			}

			// Builds the toolbar before the first load, so MaskenLaden's Enabled settings apply to
			// buttons already on it.
			LoadDefaultButtons();
			try
			{
				
				// Loads the current booking period; if this throws, the catch shows an empty mask
				// and disables both close buttons.
				aktPeriode = new BuchungPeriode(user, BPStatus.Aktuell);

				// MaskenLaden sets both close buttons itself; the following UpdateButtons call
				// returns at once.
				MaskenLaden();
				UpdateButtons();

				// Both buttons are disabled when neither close is allowed: no provisional close
				// exists yet and the current period is not the last month of the fiscal year.
				if (!buVorläufig.Enabled && !buEndgültig.Enabled)
				{
					MessageBox.Show(Sprachtools.Translate("Der vorläufige Jahresabschluss kann erst \n"+
                        "vorgenommen werden wenn Sie sich \n"+
                        "im letzten Monat des Geschäftsjahres befinden "
                        ), Sprachtools.Translate("Achtung"),
					                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception e)
			{
				LeereMaskeLaden(tcFormular);
				buVorläufig.Enabled = false;
				buEndgültig.Enabled = false;
				MessageBox.Show(e.Message, Sprachtools.Translate("Achtung"),
				                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Buttons

		/// <summary>
		/// Clears every toolbar button, including the two close buttons InitializeComponent added,
		/// then adds them back together with print, help and exit in this order.
		/// </summary>
		private void LoadDefaultButtons()
		{

			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(new ToolBarButton[]{
			                                            	buVorläufig,
			                                            	buEndgültig,
                                                        buDrucken,
			                                            	buHilfe,
			                                            	buBeenden});
		}


		protected override void UpdateButtons()
		{
			// Returns at once so the base class never re-enables buttons; MaskenLaden decides
			// which close button is offered (none when the period cannot be loaded).
			return;
		}
		#endregion

		#region Properties
		/// <summary>
		/// The current period serves as the record, so its Modified flag decides whether
		/// Speicherabfrage asks anything.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return aktPeriode;
			}
		}
		#endregion

		#region Methoden
		/// <summary>
		/// Returns true when the form may be left. With no record or no change it returns true
		/// without asking. Yes runs the full check chain in Speichern and then the enabled close
		/// stage, returning that stage's result. No leaves without closing, and Cancel keeps the
		/// form open.
		/// </summary>
		protected override bool Speicherabfrage()
		{
			if (Datensatz != null)
			{
				if (Datensatz.Modified)
				{
					DialogResult dr=MessageBox.Show(Sprachtools.Translate("Der Jahresabschluss ist nicht widerrufbar\nMöchten Sie den Jahresabschluss starten?"),
					                                Sprachtools.Translate("Jahreswechsel"),
					                                MessageBoxButtons.YesNoCancel);
					switch (dr)
					{
						case DialogResult.Yes:
							if (!Speichern())
								return false;
							// The provisional stage is preferred. If neither button is enabled,
							// Jahresabschluss returns true, so the answer counts as done.
							return buVorläufig.Enabled ? VorlJahresabschluss() : Jahresabschluss();
						case DialogResult.No:
							return true;
						case DialogResult.Cancel:
							return false;
					}
				}
			}
			return true;
		}


		/// <summary>
		/// Skips everything when the parameters are missing or aktPeriode is null, so after a
		/// failed period load the mask stays as LeereMaskeLaden left it.
		/// </summary>
		protected override void MaskenLaden()
		{
			if (FiBuParameter.GetFibuParameter() != null && aktPeriode!=null)
			{
				// Loading the year with Jahresabschluss.Vorläufig throws when no provisionally
				// closed year exists. That exception is what switches to loading the current year
				// by ID. Example, for a year ending in month 12 of year Y: period 12/Y with no
				// provisional close enables only Vorläufig; period 11/Y enables neither button.
				isLoading = true;
				
				//Versuch die letzte bestehende Periode zu öffnen
				try
				{
					//letzte bestehende Periode
					jahr = new GeschaeftsJahr(user, WindowsControlLibrary.Jahresabschluss.Vorläufig);

					//endgültiger button wird angeboten
					buEndgültig.Enabled = jahr.Jahresabschluss == WindowsControlLibrary.Jahresabschluss.Vorläufig;
					//vorl. button wird zurückgesetzt
					buVorläufig.Enabled = false;
				}
				catch
				{
					//aktuelles Geschäftsjahr wird geladen
					jahr = new GeschaeftsJahr(user, FiBuParameter.GetFibuParameter().JahrID);

					//vorläufiger button wird angeboten wenn man sich im ENDMonat des aktuellen GJ befinden
					buVorläufig.Enabled = aktPeriode.Monat ==
					                      FiBuParameter.GetFibuParameter().DateEndeJahr.Month &&
					                      aktPeriode.Jahr ==
					                      FiBuParameter.GetFibuParameter().DateEndeJahr.Year &&
					                      jahr.Jahresabschluss != WindowsControlLibrary.Jahresabschluss.Vorläufig;
						
					//endgültiger button
					buEndgültig.Enabled = false;
				}
						
					
				// The date pickers are filled first because the period fields below are taken from
				// their values, not from jahr directly.
				dateBeginn.Value = jahr.DateBeginn;
				dateEnde.Value = jahr.DateEnde;

				// These boxes are for display only; Speichern reads the counts from jahr again,
				// not from the boxes.
				tbBelegeAll.Value = jahr.BelegeAll;
				tbBelegeUsr.Value = jahr.BelegeUsr;
				tbSitzAll.Value = jahr.SitzungenAll;
				tbSitzUsr.Value = jahr.SitzungenUsr;
				// Counts the unlocked periods of the current period, which is the same figure that
				// blocks Speichern.
				tbAnzahlPerioden.Value = aktPeriode.EntsperrtePerioden.Count;
				tbKassenbücherAll.Value = jahr.Kassenblätter;

				ucAktPeriode.BuchPeriode = aktPeriode;

				//Buchungsperiode (nicht ändern)
				tbBuchMonatBis.Value = dateEnde.Value.Month;
				tbBuchJahrBis.Value = dateEnde.Value.Year;
				tbBuchMonatVon.Value = dateBeginn.Value.Month;
				tbBuchJahrVon.Value = dateBeginn.Value.Year;

				//Übernahmekonten
				ucSaldenvortragKu.Konto = FiBuParameter.GetFibuParameter().SaldenvortragKukonto;
				// The three carry-forward accounts come from the shared parameters on every load,
				// not from jahr.
				ucSaldenvortragLi.Konto = FiBuParameter.GetFibuParameter().SaldenvortragLikonto;
				ucSaldenvortragSK.Konto = FiBuParameter.GetFibuParameter().SaldenvortragSKkonto;

				isLoading = false;
			}

		}


		/// <summary>
		/// The guard prevents a second entry into edit mode. The year group and the voucher and
		/// session counts stay read-only while editing.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (!buBearbeiten.Enabled)
				return;

			buBearbeiten.Enabled = false;
			Editiermodus(true);
			SetEditable(gbJahr, false);
			tbBelegeAll.Protected = true;
			tbBelegeUsr.Protected = true;
			tbSitzAll.Protected = true;
			tbSitzUsr.Protected = true;

			UpdateButtons();
		}

		/// <summary>
		/// Checks run in a fixed order and stop at the first failure: single user, closed periods,
		/// unposted vouchers (a warning only), open sessions, open cash sheets, payments, then two
		/// confirmations. Nothing is written here.
		/// </summary>
		protected override bool Speichern()
		{
            // Jahresabschluss darf nur von einem Nutzer ausgeführt werden
            if (UserTest() > 1)
            {
                // UserTest falls back to 1 when the licence list is empty, so that case never
                // blocks here.
                MessageBox.Show(Sprachtools.Translate("Während des Jahresabschlusses "+
                    "müssen ALLE anderen Nutzer das Programm verlassen."), 
                    Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, 
                    MessageBoxIcon.Exclamation);
                return false;
            }
            
            // Open periods must be closed first; even after the period dialog closes this returns
            // false, so the user has to start the close again and all checks rerun.
            if (aktPeriode.PeriodeStatus == BPStatus.Aktuell && 
				aktPeriode.EntsperrtePerioden.Count > 0 )
			{
					DialogResult dr =
						MessageBox.Show(Sprachtools.Translate("Um den Jahresabschluss durchzuführen\n"+
                            "müssen Sie zuerst die Buchungsperioden des Vorjahres abschließen.\n"+
                            "Möchten Sie das nun tun?"),
					                Sprachtools.Translate("Achtung"),
					                MessageBoxButtons.YesNo,
					                MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button2);
					if (dr == DialogResult.Yes)
					{
						// The period dialog is modal and is disposed when it closes.
						using (PeriodenabschlussFormular p = new PeriodenabschlussFormular(user, false))
							p.ShowDialog();
						return false;
					}
					return false;
			}

			
			// Unposted vouchers only warn; the close may go on if the user answers yes.
			if (jahr.BelegeAll > 0)
			{
				DialogResult dr = MessageBox.Show(Sprachtools.Translate("Sie haben noch unverbuchte Belege!\n"+
					"Möchten Sie fortfahren?"),
					Sprachtools.Translate("Achtung"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2);
				if (dr == DialogResult.No)
					return false;
			}

			// Open sessions, cash sheets and payments always stop the close; the offered dialogs
			// only let the user clear them before retrying.
			if (jahr.SitzungenAll > 0)
			{
				DialogResult dr = MessageBox.Show(Sprachtools.Translate("Um den Jahresabschluss durchzuführen\n"+
                    "müssen Sie zuerst alle offenen Sitzungen beenden.\n"+
                    "Möchten Sie das nun tun?"), 
                    Sprachtools.Translate("Achtung"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2);
				if (dr == DialogResult.Yes)
				{
					// The session dialog is modal, so this method waits until it is closed and
					// then still returns false.
					using (BuchungModul.SitzungDialog sd = new BuchungModul.SitzungDialog(user, false))
						sd.ShowDialog();
					return false;
				}
				return false;
			}

		    // Follows the same pattern as the sessions check: the cash sheet form is shown
		    // modally, and false is returned either way.
		    if (jahr.Kassenblätter > 0)
				{
					DialogResult dr = MessageBox.Show(Sprachtools.Translate("Um den Jahresabschluss durchzuführen\n" +
						"müssen Sie zuerst alle offenen Kassenblätter abschließen.\n" +
						"Möchten Sie das nun tun?"),
					                                  Sprachtools.Translate("Achtung"),
					                                  MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                                      MessageBoxDefaultButton.Button2);
					if (dr == DialogResult.Yes)
					{
						using (BuchungModul.KassenblattFormular sd = new BuchungModul.KassenblattFormular(user, false))
							sd.ShowDialog();
						return false;
					}
					return false;
				}

			// Payments only produce a message, with no offer to open another form. The count is
			// passed along with the text for its {0} placeholder.
			if (jahr.ZahlungenAll > 0)
			{
				MessageBox.Show(Sprachtools.Translate("Sie haben noch {0} Zahlung(en) im Zahlungsverkehr. Diese müssen erst verbucht werden bevor der vorl. Jahreswechsel erfolgen kann.", jahr.ZahlungenAll));
				return false;
			}

			// Both questions default to No, so pressing Enter cancels the irreversible close.
			if (MessageBox.Show(Sprachtools.Translate("Haben Sie alle Auswertungen (Buchungsjournal, OP-Liste, Kontenblätter, Summen- und Saldenlisten) ausgedruckt?"), 
                Sprachtools.Translate("Achtung"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.No)
			{
				return false;
			}

			if (MessageBox.Show(Sprachtools.Translate("Haben Sie eine Datensicherung durchgeführt?"), 
                Sprachtools.Translate("Achtung"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.No)
			{
				return false;
			}
			
            
            // True here means only that all preconditions are met; the close itself runs in
            // VorlJahresabschluss or Jahresabschluss.
            return true;
		}


		/// <summary>
		/// Runs the provisional close: validate the controls, confirm once more, then book the
		/// carry-forward while a wait window is shown. If the user answers No, it returns false.
		/// </summary>
		private bool VorlJahresabschluss()
		{
			// A disabled button returns true so a call with no provisional close possible counts
			// as nothing to do rather than a failure.
			if (!buVorläufig.Enabled)
				return true;

            // A validation failure returns false before any question is asked.
            if (!ValidateAllControls(tcFormular))
				return false;

			// Wird kein Datensatz geladen, dann Rückkehr
			if (aktPeriode == null)
				return false;

            // Declared outside the try, so finally can close the window and restore the cursor
            // even when an exception occurs.
            Mandanten.warteWin w = null;
            Cursor prevCurs = Cursor;
			DialogResult dr = MessageBox.Show(Sprachtools.Translate("Der Jahresabschluss ist nicht widerrufbar\nMöchten Sie den Jahresabschluss jetzt starten?"), 
                Sprachtools.Translate("Achtung"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2);
			
            if (dr == DialogResult.Yes)
			{
				try
				{
					Cursor = Cursors.WaitCursor;

					// The wait window is shown and DoEvents pumps messages once so it paints
					// before the long carry-forward booking blocks the UI thread.
					w = new Mandanten.warteWin("Der Jahresabschluss läuft  ...");
					w.timer1.Interval = 33;
					w.timer1.Start();
					w.Show();
                    Application.DoEvents();


					// Books the balance carry-forward into the new year; on success the current
					// period has moved on, so it is reloaded before the mask.
					if (BuchungModul.Standardbuchung.VortragsBuchung(user, aktPeriode, FiBuParameter.GetFibuParameter()))
					{
						aktPeriode = new BuchungPeriode(user, BPStatus.Aktuell);
						MaskenLaden();
						UpdateButtons();
						if (w != null)
						{
							// bDenyClosing is cleared first because the wait window otherwise
							// refuses Close; the finally block repeats this for the failure and
							// exception paths.
							w.bDenyClosing = false;
							w.Close();
						}
						Cursor = prevCurs;
						MessageBox.Show(this,
                            Sprachtools.Translate("Das Geschäftsjahr wurde abgeschlossen!\n\n"+
                            "Bitte beachten Sie dass nachträgliche Buchungen im Vorjahr die einen Saldovortrag auslösen \n"+
                            "nicht gelöscht werden können!\n"+
                            "Bitte erstellen Sie gegebenenfalls eine Stornobuchung."),
                            Sprachtools.Translate("Jahresabschluss"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return true;
					}
					else
					{
						// If the booking fails, the mask and buttons are reloaded from the data
						// and false is returned without a message of its own.
						MaskenLaden();
						UpdateButtons();
						return false;
					}
				}

				catch (Exception ex)
				{
					// Exceptions go to the notification handler and count as failure; finally
					// still closes the wait window and restores the cursor.
					FenvitoEvents.Notification(ex);
					return false;
				}
				finally
				{
					if (w != null)
					{
						w.bDenyClosing = false;
						w.Close();
					}
					Cursor = prevCurs;
				}
			}
			
            return false;
		}

		/// <summary>
		/// Runs the final close of the provisionally closed year loaded in jahr; disabled means
		/// nothing to do and counts as success.
		/// </summary>
		private bool Jahresabschluss()
		{
			// Unlike the provisional close, this stage shows no wait window. Its confirmation is
			// inside the try, so an exception there is reported through the notification handler
			// as well.
			if (!buEndgültig.Enabled)
				return true;

            if (!ValidateAllControls(tcFormular))
				return false;

			// Wird kein Datensatz geladen, dann Rückkehr
			if (jahr == null)
				return false;

			try
			{
				DialogResult dr = MessageBox.Show(Sprachtools.Translate("Der Jahresabschluss ist nicht widerrufbar\nMöchten Sie den Jahresabschluss jetzt starten?"), 
                    Sprachtools.Translate("Achtung"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2);
				if (dr == DialogResult.Yes)
				{
					// The loaded year performs the final close, and its result decides success or
					// failure.
					if (jahr.JahresAbschluss())
					{
						// The final close changes the current period, so the period object is
						// rebuilt before the mask is reloaded.
						aktPeriode = new BuchungPeriode(user, BPStatus.Aktuell);
						MaskenLaden();
						UpdateButtons();
						return true;
					}
					else
					{
						MaskenLaden();
						UpdateButtons();
						return false;
					}
				}
				
                return false;
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
		}

		/// <summary>
		/// Requires every check box in the checklist group, including the hidden ones, to be ticked
		/// and no open sessions or vouchers to remain.
		/// </summary>
		private bool Test()
		{
			foreach (Control c in gbTest.Controls)
			{
				if (c != null)
				{
					if (c is CheckBox)
					{
						CheckBox cb = (CheckBox)c;
						if (!cb.Checked)
							return false;
					}
				}
			}

			// The open-voucher count here comes from aktPeriode, whereas Speichern checks jahr's
			// count.
			if (jahr.SitzungenAll > 0 || aktPeriode.BelegeAll > 0)
				return false;

			return true;
		}


		
		/// <summary>
		/// Clears the record's Modified flag before reloading, so Speicherabfrage no longer asks.
		/// Without parameters nothing is discarded.
		/// </summary>
		protected override void Verwerfen()
		{
			if (FiBuParameter.GetFibuParameter() == null)
				return;
			
			Editiermodus(false);

			aktPeriode.Modified = false;
			MaskenLaden();
			UpdateButtons();
		}

		/// <summary>
		/// This override and the Drucken, Neu, Kopieren and Löschen overrides below are empty, so
		/// these actions do nothing on this form.
		/// </summary>
		protected override void Schnelldrucken()
		{
		}

		protected override void Drucken()
		{
		}
		protected override void Neu()
		{
		}
		protected override void Kopieren()
		{
		}
		protected override void Löschen()
		{
		}
        /// <summary>
        /// Returns how many distinct users in the user table have a connection listed in the
        /// licence user list for this client's database.
        /// </summary>
        private int UserTest()
        {
            // Each row of the licence user list holds a connection ID in column 2, which becomes
            // one entry of the SQL IN list.
            IList users = CallaTia.Lizenzen.GetUserList(user.Mandant.Datenbank);

            string part = "";
            // Each list entry is cast to ArrayList; the connection ID is taken from its third
            // element.
            foreach (ArrayList row in users)
            {
                // Backslashes are doubled and single quotes doubled so each ID stays a single
                // MySQL string literal.
                part += "'" + row[2].ToString().Replace("\\", "\\\\").Replace("'", "''") + "',";
            }
            if (part.Length > 0)
            {
                // Drops the trailing comma from the last entry, e.g. 'a','b', becomes 'a','b'.
                part = part.Substring(0, part.Length - 1);
    			// All selected columns come from the user table, so DISTINCT folds several
    			// connections of one user into one row. For example, IDs 'a','b' that both belong
    			// to one user give a count of 1, which passes the single-user check.
    			WindowsControlLibrary.Data.FenvitoDataTable tab= new WindowsControlLibrary.Data.FenvitoDataTable(dbConn, "SELECT DISTINCT u.aUsername,"+
                    "CONCAT(u.aVName,' ',u.aName),u.dateEingeloggt,"+
                    "u.UserID,u.CurrentPort FROM User u, DbVerbindungen v WHERE "+
                    "v.ConnID in ("+part+") AND u.UserID=v.UserID");
                // Counts logged-in users, not connections, only when their connection ID is in the
                // licence list.
                return tab.RowCount;
            }
            // With no connections listed the caller is taken as the only user, so the close is
            // allowed.
            return 1;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. Der Inhalt der 
        /// Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(JahresabschlussFormular));
            this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
            this.tpJahr = new System.Windows.Forms.TabPage();
            this.gbDrucken = new System.Windows.Forms.GroupBox();
            this.cbSoll = new WindowsControlLibrary.FenvitoCheckBox();
            this.label36 = new WindowsControlLibrary.FenvitoLabel();
            this.label11 = new WindowsControlLibrary.FenvitoLabel();
            this.label10 = new WindowsControlLibrary.FenvitoLabel();
            this.label9 = new WindowsControlLibrary.FenvitoLabel();
            this.cbBilanz = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbBWA = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbGuV = new WindowsControlLibrary.FenvitoCheckBox();
            this.gbTest = new System.Windows.Forms.GroupBox();
            this.tbKassenbücherAll = new WindowsControlLibrary.IntegerTextBox();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.cbKTR = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbKST = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbIst = new WindowsControlLibrary.FenvitoCheckBox();
            this.tbAnzahlPerioden = new WindowsControlLibrary.IntegerTextBox();
            this.label8 = new WindowsControlLibrary.FenvitoLabel();
            this.label38 = new WindowsControlLibrary.FenvitoLabel();
            this.label37 = new WindowsControlLibrary.FenvitoLabel();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.tbSitzUsr = new WindowsControlLibrary.IntegerTextBox();
            this.tbSitzAll = new WindowsControlLibrary.IntegerTextBox();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.tbBelegeUsr = new WindowsControlLibrary.IntegerTextBox();
            this.tbBelegeAll = new WindowsControlLibrary.IntegerTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.gbKonto = new System.Windows.Forms.GroupBox();
            this.ucSaldenvortragKu = new BuchungModul.SachKontoPicker();
            this.label22 = new WindowsControlLibrary.FenvitoLabel();
            this.ucSaldenvortragSK = new BuchungModul.SachKontoPicker();
            this.ucSaldenvortragLi = new BuchungModul.SachKontoPicker();
            this.label21 = new WindowsControlLibrary.FenvitoLabel();
            this.label15 = new WindowsControlLibrary.FenvitoLabel();
            this.gbJahr = new System.Windows.Forms.GroupBox();
            this.ucAktPeriode = new FiBuModul.BuchPeriodePicker();
            this.label20 = new WindowsControlLibrary.FenvitoLabel();
            this.tbBuchJahrBis = new WindowsControlLibrary.IntegerTextBox();
            this.tbBuchMonatBis = new WindowsControlLibrary.IntegerTextBox();
            this.tbBuchJahrVon = new WindowsControlLibrary.IntegerTextBox();
            this.tbBuchMonatVon = new WindowsControlLibrary.IntegerTextBox();
            this.label46 = new WindowsControlLibrary.FenvitoLabel();
            this.label45 = new WindowsControlLibrary.FenvitoLabel();
            this.label44 = new WindowsControlLibrary.FenvitoLabel();
            this.dateEnde = new WindowsControlLibrary.FenvitoDatePicker();
            this.dateBeginn = new WindowsControlLibrary.FenvitoDatePicker();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.buVorläufig = new System.Windows.Forms.ToolBarButton();
            this.buEndgültig = new System.Windows.Forms.ToolBarButton();
            this.tcFormular.SuspendLayout();
            this.tpJahr.SuspendLayout();
            this.gbDrucken.SuspendLayout();
            this.gbTest.SuspendLayout();
            this.gbKonto.SuspendLayout();
            this.gbJahr.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream =
                ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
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
            // toolBar
            // 
            this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[]
            {
		    this.buVorläufig,
		    this.buEndgültig});
            this.toolBar.Size = new System.Drawing.Size(720, 42);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(221, 303);
            this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(125, 303);
            this.buOK.Size = new System.Drawing.Size(86, 25);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(682, 389);
            this.buErweitern.Size = new System.Drawing.Size(38, 25);
            this.buErweitern.Visible = false;
            // 
            // tcFormular
            // 
            this.tcFormular.ControlGuid = new System.Guid("e98a0fce-3cdc-486e-ab8c-f74bccce1f30");
            this.tcFormular.Controls.Add(this.tpJahr);
            this.tcFormular.Location = new System.Drawing.Point(0, 56);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(720, 320);
            this.tcFormular.TabIndex = 0;
            // 
            // tpJahr
            // 
            this.tpJahr.Controls.Add(this.gbDrucken);
            this.tpJahr.Controls.Add(this.gbTest);
            this.tpJahr.Controls.Add(this.gbKonto);
            this.tpJahr.Controls.Add(this.gbJahr);
            this.tpJahr.Location = new System.Drawing.Point(4, 24);
            this.tpJahr.Name = "tpJahr";
            this.tpJahr.Size = new System.Drawing.Size(712, 292);
            this.tpJahr.TabIndex = 3;
            this.tpJahr.Text = "Geschäftsjahr";
            // 
            // gbDrucken
            // 
            this.gbDrucken.Controls.Add(this.cbSoll);
            this.gbDrucken.Controls.Add(this.label36);
            this.gbDrucken.Controls.Add(this.label11);
            this.gbDrucken.Controls.Add(this.label10);
            this.gbDrucken.Controls.Add(this.label9);
            this.gbDrucken.Controls.Add(this.cbBilanz);
            this.gbDrucken.Controls.Add(this.cbBWA);
            this.gbDrucken.Controls.Add(this.cbGuV);
            this.gbDrucken.Location = new System.Drawing.Point(368, 296);
            this.gbDrucken.Name = "gbDrucken";
            this.gbDrucken.Size = new System.Drawing.Size(336, 160);
            this.gbDrucken.TabIndex = 93;
            this.gbDrucken.TabStop = false;
            this.gbDrucken.Text = "Druckauswahl";
            this.gbDrucken.Visible = false;
            // 
            // cbSoll
            // 
            this.cbSoll.Location = new System.Drawing.Point(16, 128);
            this.cbSoll.Name = "cbSoll";
            this.cbSoll.Size = new System.Drawing.Size(16, 21);
            this.cbSoll.TabIndex = 88;
            // 
            // label36
            // 
            this.label36.Location = new System.Drawing.Point(40, 128);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(220, 21);
            this.label36.TabIndex = 87;
            this.label36.Text = "Jahresumsatzsteuervoranmeldung";
            this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(40, 96);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(216, 21);
            this.label11.TabIndex = 86;
            this.label11.Text = "Bilanz";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(40, 64);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(216, 21);
            this.label10.TabIndex = 85;
            this.label10.Text = "Betriebswirtschaftliche Auswertung";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(40, 32);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(216, 21);
            this.label9.TabIndex = 84;
            this.label9.Text = "Gewinn- und Verlustrechnung";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbBilanz
            // 
            this.cbBilanz.Location = new System.Drawing.Point(16, 96);
            this.cbBilanz.Name = "cbBilanz";
            this.cbBilanz.Size = new System.Drawing.Size(19, 16);
            this.cbBilanz.TabIndex = 83;
            // 
            // cbBWA
            // 
            this.cbBWA.Location = new System.Drawing.Point(16, 64);
            this.cbBWA.Name = "cbBWA";
            this.cbBWA.Size = new System.Drawing.Size(19, 16);
            this.cbBWA.TabIndex = 82;
            // 
            // cbGuV
            // 
            this.cbGuV.Location = new System.Drawing.Point(16, 32);
            this.cbGuV.Name = "cbGuV";
            this.cbGuV.Size = new System.Drawing.Size(19, 16);
            this.cbGuV.TabIndex = 81;
            // 
            // gbTest
            // 
            this.gbTest.Controls.Add(this.tbKassenbücherAll);
            this.gbTest.Controls.Add(this.label7);
            this.gbTest.Controls.Add(this.cbKTR);
            this.gbTest.Controls.Add(this.cbKST);
            this.gbTest.Controls.Add(this.cbIst);
            this.gbTest.Controls.Add(this.tbAnzahlPerioden);
            this.gbTest.Controls.Add(this.label8);
            this.gbTest.Controls.Add(this.label38);
            this.gbTest.Controls.Add(this.label37);
            this.gbTest.Controls.Add(this.label3);
            this.gbTest.Controls.Add(this.label2);
            this.gbTest.Controls.Add(this.label6);
            this.gbTest.Controls.Add(this.tbSitzUsr);
            this.gbTest.Controls.Add(this.tbSitzAll);
            this.gbTest.Controls.Add(this.label4);
            this.gbTest.Controls.Add(this.tbBelegeUsr);
            this.gbTest.Controls.Add(this.tbBelegeAll);
            this.gbTest.Controls.Add(this.label1);
            this.gbTest.Location = new System.Drawing.Point(368, 128);
            this.gbTest.Name = "gbTest";
            this.gbTest.Size = new System.Drawing.Size(344, 160);
            this.gbTest.TabIndex = 91;
            this.gbTest.TabStop = false;
            this.gbTest.Text = "Checkliste";
            // 
            // tbKassenbücherAll
            // 
            this.tbKassenbücherAll.BackColor = System.Drawing.SystemColors.Window;
            this.tbKassenbücherAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKassenbücherAll.Location = new System.Drawing.Point(240, 64);
            this.tbKassenbücherAll.MaxLength = 11;
            this.tbKassenbücherAll.Name = "tbKassenbücherAll";
            this.tbKassenbücherAll.Size = new System.Drawing.Size(66, 21);
            this.tbKassenbücherAll.TabIndex = 91;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 64);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(130, 21);
            this.label7.TabIndex = 90;
            this.label7.Text = "Offene Kassenblätter";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbKTR
            // 
            this.cbKTR.Location = new System.Drawing.Point(384, 80);
            this.cbKTR.Name = "cbKTR";
            this.cbKTR.Size = new System.Drawing.Size(16, 26);
            this.cbKTR.TabIndex = 89;
            this.cbKTR.Visible = false;
            // 
            // cbKST
            // 
            this.cbKST.Location = new System.Drawing.Point(384, 56);
            this.cbKST.Name = "cbKST";
            this.cbKST.Size = new System.Drawing.Size(19, 25);
            this.cbKST.TabIndex = 88;
            this.cbKST.Visible = false;
            // 
            // cbIst
            // 
            this.cbIst.Location = new System.Drawing.Point(384, 32);
            this.cbIst.Name = "cbIst";
            this.cbIst.Size = new System.Drawing.Size(16, 21);
            this.cbIst.TabIndex = 87;
            this.cbIst.Visible = false;
            // 
            // tbAnzahlPerioden
            // 
            this.tbAnzahlPerioden.BackColor = System.Drawing.SystemColors.Window;
            this.tbAnzahlPerioden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAnzahlPerioden.Location = new System.Drawing.Point(240, 32);
            this.tbAnzahlPerioden.MaxLength = 11;
            this.tbAnzahlPerioden.Name = "tbAnzahlPerioden";
            this.tbAnzahlPerioden.Size = new System.Drawing.Size(66, 21);
            this.tbAnzahlPerioden.TabIndex = 86;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 32);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(200, 21);
            this.label8.TabIndex = 85;
            this.label8.Text = "Offene Buchungsperioden";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label38
            // 
            this.label38.Location = new System.Drawing.Point(416, 80);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(232, 21);
            this.label38.TabIndex = 84;
            this.label38.Text = "Arbeitszeiterfassung für Mitarbeiter";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label38.Visible = false;
            // 
            // label37
            // 
            this.label37.Location = new System.Drawing.Point(416, 56);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(160, 21);
            this.label37.TabIndex = 83;
            this.label37.Text = "Datensicherung";
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label37.Visible = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(416, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(256, 21);
            this.label3.TabIndex = 77;
            this.label3.Text = "Buchung der automatischen Zahlungen ";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label3.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(416, 144);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 21);
            this.label2.TabIndex = 76;
            this.label2.Text = "von anderen Benutzer";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(416, 112);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(130, 21);
            this.label6.TabIndex = 75;
            this.label6.Text = "von anderen Benutzer";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSitzUsr
            // 
            this.tbSitzUsr.BackColor = System.Drawing.SystemColors.Window;
            this.tbSitzUsr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSitzUsr.Location = new System.Drawing.Point(624, 144);
            this.tbSitzUsr.MaxLength = 11;
            this.tbSitzUsr.Name = "tbSitzUsr";
            this.tbSitzUsr.Size = new System.Drawing.Size(66, 21);
            this.tbSitzUsr.TabIndex = 74;
            // 
            // tbSitzAll
            // 
            this.tbSitzAll.BackColor = System.Drawing.SystemColors.Window;
            this.tbSitzAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSitzAll.Location = new System.Drawing.Point(240, 128);
            this.tbSitzAll.MaxLength = 11;
            this.tbSitzAll.Name = "tbSitzAll";
            this.tbSitzAll.Size = new System.Drawing.Size(66, 21);
            this.tbSitzAll.TabIndex = 73;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 128);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(130, 21);
            this.label4.TabIndex = 72;
            this.label4.Text = "Offene Sitzungen";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBelegeUsr
            // 
            this.tbBelegeUsr.BackColor = System.Drawing.SystemColors.Window;
            this.tbBelegeUsr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegeUsr.Location = new System.Drawing.Point(624, 112);
            this.tbBelegeUsr.MaxLength = 11;
            this.tbBelegeUsr.Name = "tbBelegeUsr";
            this.tbBelegeUsr.Size = new System.Drawing.Size(66, 21);
            this.tbBelegeUsr.TabIndex = 71;
            // 
            // tbBelegeAll
            // 
            this.tbBelegeAll.BackColor = System.Drawing.SystemColors.Window;
            this.tbBelegeAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegeAll.Location = new System.Drawing.Point(240, 96);
            this.tbBelegeAll.MaxLength = 11;
            this.tbBelegeAll.Name = "tbBelegeAll";
            this.tbBelegeAll.Size = new System.Drawing.Size(66, 21);
            this.tbBelegeAll.TabIndex = 70;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 96);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(130, 21);
            this.label1.TabIndex = 69;
            this.label1.Text = "Ungebuchte Belege";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbKonto
            // 
            this.gbKonto.Controls.Add(this.ucSaldenvortragKu);
            this.gbKonto.Controls.Add(this.label22);
            this.gbKonto.Controls.Add(this.ucSaldenvortragSK);
            this.gbKonto.Controls.Add(this.ucSaldenvortragLi);
            this.gbKonto.Controls.Add(this.label21);
            this.gbKonto.Controls.Add(this.label15);
            this.gbKonto.Location = new System.Drawing.Point(0, 128);
            this.gbKonto.Name = "gbKonto";
            this.gbKonto.Size = new System.Drawing.Size(360, 160);
            this.gbKonto.TabIndex = 90;
            this.gbKonto.TabStop = false;
            this.gbKonto.Text = "Saldenvortragskonten";
            // 
            // ucSaldenvortragKu
            // 
            this.ucSaldenvortragKu.Location = new System.Drawing.Point(240, 96);
            this.ucSaldenvortragKu.Name = "ucSaldenvortragKu";
            this.ucSaldenvortragKu.Size = new System.Drawing.Size(88, 21);
            this.ucSaldenvortragKu.TabIndex = 91;
            this.ucSaldenvortragKu.TextBoxVisible = false;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(8, 96);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(208, 21);
            this.label22.TabIndex = 92;
            this.label22.Text = "Kundenkonto";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucSaldenvortragSK
            // 
            this.ucSaldenvortragSK.Location = new System.Drawing.Point(240, 32);
            this.ucSaldenvortragSK.Name = "ucSaldenvortragSK";
            this.ucSaldenvortragSK.Size = new System.Drawing.Size(88, 21);
            this.ucSaldenvortragSK.TabIndex = 87;
            this.ucSaldenvortragSK.TextBoxVisible = false;
            // 
            // ucSaldenvortragLi
            // 
            this.ucSaldenvortragLi.Location = new System.Drawing.Point(240, 64);
            this.ucSaldenvortragLi.Name = "ucSaldenvortragLi";
            this.ucSaldenvortragLi.Size = new System.Drawing.Size(88, 21);
            this.ucSaldenvortragLi.TabIndex = 88;
            this.ucSaldenvortragLi.TextBoxVisible = false;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(8, 64);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(208, 21);
            this.label21.TabIndex = 90;
            this.label21.Text = "Lieferantenkonto";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 32);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(208, 21);
            this.label15.TabIndex = 89;
            this.label15.Text = "Sachkonto";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbJahr
            // 
            this.gbJahr.Controls.Add(this.ucAktPeriode);
            this.gbJahr.Controls.Add(this.label20);
            this.gbJahr.Controls.Add(this.tbBuchJahrBis);
            this.gbJahr.Controls.Add(this.tbBuchMonatBis);
            this.gbJahr.Controls.Add(this.tbBuchJahrVon);
            this.gbJahr.Controls.Add(this.tbBuchMonatVon);
            this.gbJahr.Controls.Add(this.label46);
            this.gbJahr.Controls.Add(this.label45);
            this.gbJahr.Controls.Add(this.label44);
            this.gbJahr.Controls.Add(this.dateEnde);
            this.gbJahr.Controls.Add(this.dateBeginn);
            this.gbJahr.Controls.Add(this.label5);
            this.gbJahr.Location = new System.Drawing.Point(0, 0);
            this.gbJahr.Name = "gbJahr";
            this.gbJahr.Size = new System.Drawing.Size(712, 128);
            this.gbJahr.TabIndex = 0;
            this.gbJahr.TabStop = false;
            // 
            // ucAktPeriode
            // 
            this.ucAktPeriode.BuchPeriode = null;
            this.ucAktPeriode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular,
                                                             System.Drawing.GraphicsUnit.Pixel);
            this.ucAktPeriode.Location = new System.Drawing.Point(240, 32);
            this.ucAktPeriode.Name = "ucAktPeriode";
            this.ucAktPeriode.PeriodeID = 0;
            this.ucAktPeriode.Protected = false;
            this.ucAktPeriode.Size = new System.Drawing.Size(312, 24);
            this.ucAktPeriode.TabIndex = 90;
            // 
            // label20
            // 
            this.label20.Font =
                new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular,
                                        System.Drawing.GraphicsUnit.Pixel);
            this.label20.Location = new System.Drawing.Point(8, 32);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(152, 22);
            this.label20.TabIndex = 89;
            this.label20.Text = "Aktuelle Buchungsperiode";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbBuchJahrBis
            // 
            this.tbBuchJahrBis.BackColor = System.Drawing.SystemColors.Window;
            this.tbBuchJahrBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchJahrBis.Location = new System.Drawing.Point(624, 96);
            this.tbBuchJahrBis.MaxLength = 11;
            this.tbBuchJahrBis.Name = "tbBuchJahrBis";
            this.tbBuchJahrBis.Size = new System.Drawing.Size(48, 21);
            this.tbBuchJahrBis.TabIndex = 74;
            this.tbBuchJahrBis.Value = 2003;
            // 
            // tbBuchMonatBis
            // 
            this.tbBuchMonatBis.BackColor = System.Drawing.SystemColors.Window;
            this.tbBuchMonatBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchMonatBis.Location = new System.Drawing.Point(594, 96);
            this.tbBuchMonatBis.MaxLength = 11;
            this.tbBuchMonatBis.Name = "tbBuchMonatBis";
            this.tbBuchMonatBis.Size = new System.Drawing.Size(29, 21);
            this.tbBuchMonatBis.TabIndex = 73;
            this.tbBuchMonatBis.Value = 12;
            // 
            // tbBuchJahrVon
            // 
            this.tbBuchJahrVon.BackColor = System.Drawing.SystemColors.Window;
            this.tbBuchJahrVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchJahrVon.Location = new System.Drawing.Point(624, 64);
            this.tbBuchJahrVon.MaxLength = 11;
            this.tbBuchJahrVon.Name = "tbBuchJahrVon";
            this.tbBuchJahrVon.Size = new System.Drawing.Size(48, 21);
            this.tbBuchJahrVon.TabIndex = 72;
            this.tbBuchJahrVon.Value = 2003;
            // 
            // tbBuchMonatVon
            // 
            this.tbBuchMonatVon.BackColor = System.Drawing.SystemColors.Window;
            this.tbBuchMonatVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchMonatVon.Location = new System.Drawing.Point(594, 64);
            this.tbBuchMonatVon.MaxLength = 11;
            this.tbBuchMonatVon.Name = "tbBuchMonatVon";
            this.tbBuchMonatVon.Size = new System.Drawing.Size(29, 21);
            this.tbBuchMonatVon.TabIndex = 71;
            this.tbBuchMonatVon.Value = 12;
            // 
            // label46
            // 
            this.label46.Location = new System.Drawing.Point(542, 96);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(40, 21);
            this.label46.TabIndex = 70;
            this.label46.Text = " bis ";
            this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label45
            // 
            this.label45.Location = new System.Drawing.Point(445, 64);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(137, 21);
            this.label45.TabIndex = 69;
            this.label45.Text = "Buchungsperiode  von";
            this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(12, 96);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(220, 21);
            this.label44.TabIndex = 68;
            this.label44.Text = "Ende des Geschäftsjahres";
            this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateEnde
            // 
            this.dateEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular,
                                                         System.Drawing.GraphicsUnit.Pixel,
                                                         ((System.Byte) (0)));
            this.dateEnde.Location = new System.Drawing.Point(240, 96);
            this.dateEnde.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateEnde.MinDate = new System.DateTime(1, 12, 1, 0, 0, 0, 0);
            this.dateEnde.Name = "dateEnde";
            this.dateEnde.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.dateEnde.Size = new System.Drawing.Size(88, 24);
            this.dateEnde.TabIndex = 67;
            // 
            // dateBeginn
            // 
            this.dateBeginn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular,
                                                           System.Drawing.GraphicsUnit.Pixel,
                                                           ((System.Byte) (0)));
            this.dateBeginn.Location = new System.Drawing.Point(240, 64);
            this.dateBeginn.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBeginn.MinDate = new System.DateTime(1, 12, 1, 0, 0, 0, 0);
            this.dateBeginn.Name = "dateBeginn";
            this.dateBeginn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.dateBeginn.Size = new System.Drawing.Size(88, 24);
            this.dateBeginn.TabIndex = 65;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 64);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(220, 21);
            this.label5.TabIndex = 66;
            this.label5.Text = "Beginn des Geschäftsjahres";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buVorläufig
            // 
            this.buVorläufig.ImageIndex = 1;
            this.buVorläufig.Name = "buVorläufig";
            this.buVorläufig.Text = "Vorläufig";
            this.buVorläufig.ToolTipText = "F2 - Vorläufiger Jahresabschluss";
            // 
            // buEndgültig
            // 
            this.buEndgültig.ImageIndex = 5;
            this.buEndgültig.Name = "buEndgültig";
            this.buEndgültig.Text = "Endgültig";
            this.buEndgültig.ToolTipText = "F2 - Endgültiger Jahresabschluss";
            // 
            // JahresabschlussFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(720, 381);
            this.Controls.Add(this.tcFormular);
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.Name = "JahresabschlussFormular";
            this.Text = "Jahresabschluss";
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tcFormular.ResumeLayout(false);
            this.tpJahr.ResumeLayout(false);
            this.gbDrucken.ResumeLayout(false);
            this.gbTest.ResumeLayout(false);
            this.gbTest.PerformLayout();
            this.gbKonto.ResumeLayout(false);
            this.gbJahr.ResumeLayout(false);
            this.gbJahr.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Ereignisbehandlung
        /// <summary>
        /// The base class handles the click first. For the two close buttons, Speichern gates the
        /// stage, and the stage's own result is not used here.
        /// </summary>
        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			base.OnToolbarButtonClick(e);

			// Clicks on any other button are left to the base handling above.
			if (e.Button == buVorläufig)
			{
				// Speichern runs all precondition checks and confirmations; the close runs only
				// when it returns true.
				if (Speichern())
				{
					VorlJahresabschluss();
				}
			}
			else
			{
				if (e.Button == buEndgültig)
				{
					if (Speichern())
					{
						Jahresabschluss();
					}
				}
			}
                
                
        }

        #endregion #Ereignisbehandlung

		#endregion #Methoden
	
	}
}
