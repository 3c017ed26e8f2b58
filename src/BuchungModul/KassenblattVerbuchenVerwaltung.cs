/*
 * Posts a petty-cash sheet by having the user pick a booking session for it. The constructor
 * stores the user, the session and the sheet, hooks the account and session pickers, and fills the
 * form from the sheet. Selection handlers keep aktSitzung and konto in step with the pickers and
 * clear a session that is inactive or belongs to another period. The Validated handler of the
 * session picker reacts to the period's booking state. On an OK close, Speichern reruns the checks
 * through SitzungPrüfen and cancels the close on failure, and callers then read the chosen session
 * from the Sitzung property.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Stammdaten;
using Benutzerverwaltung;
using FiBuModul;
using Fenvito.Globalization;

namespace BuchungModul
{
	/// <summary>
	/// Dialog that posts a petty-cash sheet. It shows the sheet's values and lets the user pick a
	/// booking session, and it closes with OK only when that session is active and in the sheet's
	/// period.
	/// </summary>
	public class KassenblattVerbuchenVerwaltung : WindowsControlLibrary.FenvitoBaseDialog
	{

		/// <summary>
		/// InitializeComponent does not assign this container, so Dispose skips it while it stays
		/// null.
		/// </summary>
		private System.ComponentModel.Container components;

		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.GroupBox gbSitzung1;

		private SitzungPicker ucSitzung1;
		/// <summary>
		/// Current session: it starts as the constructor argument, is overwritten by
		/// SitzungAusgewählt from the picker, and is what Speichern, SitzungPrüfen and the Sitzung
		/// property read.
		/// </summary>
		private Sitzung aktSitzung;
		/// <summary>
		/// Mirror of ucKonto.Konto, refreshed each time that picker reports a selection change.
		/// </summary>
		private IKontoInterface konto;
		Kassenblatt aktKassenblatt;
		DB_Connection dbConn;
		User user;
		private WindowsControlLibrary.FenvitoTextBox tbkontoBez;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel label2;
		private BetragAnzeigePicker ucSaldokonto;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label7;
		private WindowsControlLibrary.FenvitoTextBox tbKommentar;
		private WindowsControlLibrary.FenvitoLabel label10;
		private WindowsControlLibrary.DecimalTextBox tbAusgaben;
		private WindowsControlLibrary.FenvitoLabel label12;
		private WindowsControlLibrary.DecimalTextBox tbEndbestand;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.DecimalTextBox tbEinnahmen;
		private WindowsControlLibrary.FenvitoLabel label9;
		private WindowsControlLibrary.DecimalTextBox tbAnfangsbestand;
		private WindowsControlLibrary.IntegerTextBox tbKassenblatt;
		private WindowsControlLibrary.FenvitoLabel label30;
		private WindowsControlLibrary.FenvitoTextBox tbKassenblattBez;
		private WindowsControlLibrary.FenvitoLabel label8;
		private System.Windows.Forms.GroupBox gbKassenblatt;
		private SachKontoPicker ucKonto;
		private FiBuModul.BuchPeriodePicker ucBuchPeriode;
		private WindowsControlLibrary.FenvitoLabel label13;
		/// <summary>
		/// Marks tbAnfangsbestand when the sheet's opening balance differs from the shown account
		/// balance; only MaskenLaden sets or replaces that mark.
		/// </summary>
		protected ErrorProvider error = new ErrorProvider();
		/// <summary>
		/// user and Kassenblatt must not be null, because both are dereferenced before any check;
		/// sitzung may be null.
		/// </summary>
		public KassenblattVerbuchenVerwaltung(User user, Sitzung sitzung, Kassenblatt Kassenblatt)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.user = user;
			dbConn = user.Datenbankverbindung;
			ucSitzung1.User = this.user;
			ucKonto.User = this.user;
			// The account picker gets its user and the Geldkonto function before MaskenLaden
			// assigns the sheet's account to it.
			ucKonto.Funktion = WindowsControlLibrary.KontoFunktion.Geldkonto;
			aktSitzung = sitzung;
			aktKassenblatt = Kassenblatt;

			// Both handlers are attached before MaskenLaden fills the pickers, so any selection
			// change raised during loading reaches them.
			ucKonto.AuswahlGeändert += new System.EventHandler(kontoAusgewählt);

			ucSitzung1.AuswahlGeändert+=new EventHandler(SitzungAusgewählt);
		
			MaskenLaden();
			
		}

		public void MaskenLaden()
		{
			Editiermodus(false);
			
			

			// The session picker is left editable, since choosing the session is the input this
			// dialog asks for.
			ucSitzung1.Protected = false;

			// Only ApplicationException is caught, so any other exception escapes the constructor.
			try
			{
				ucSitzung1.Sitzung = aktSitzung;		
				ucBuchPeriode.BuchPeriode = aktKassenblatt.BuchPeriode;
				tbKassenblatt.Value = aktKassenblatt.Nummer;
				
				tbKassenblattBez.Text = aktKassenblatt.Bezeichnung;
				ucKonto.Konto = aktKassenblatt.Sachkonto;
				// The period picker gets the sheet's PeriodeID in addition to the BuchPeriode
				// object assigned above.
				ucBuchPeriode.PeriodeID = aktKassenblatt.PeriodeID;
				tbAnfangsbestand.Value = aktKassenblatt.Anfangsbestand;
				tbEinnahmen.Value = aktKassenblatt.EinnahmenBetrag;
				tbAusgaben.Value = aktKassenblatt.AusgabenBetrag;
				tbEndbestand.Value = aktKassenblatt.Endbestand;
				// ucSaldokonto is written only by kontoAusgewählt, and it starts at 0, so this
				// compares against whatever balance it holds at this point.
				if(tbAnfangsbestand.Value==ucSaldokonto.Betrag)
				{
					error.SetError(tbAnfangsbestand,Sprachtools.Translate(""));
				}
				else
				{
					// The test is an exact decimal comparison: an opening balance of 150,00
					// against a shown balance of 150,00 takes the branch above, while 150,00
					// against 120,00 attaches this message to tbAnfangsbestand.
					error.SetError(tbAnfangsbestand,Sprachtools.Translate("Der Saldo und der Anfangsbestand stimmen nicht überein!"));
				}

				ucSitzung1.Focus();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			
		}
		
		public bool Speichern()
		{
			// Only the controls in the session group are validated; the sheet fields are display
			// values.
			if(!FenvitoDialogHelper.ValidateAllControls(this.gbSitzung1))
				return false;

			// konto is set only through kontoAusgewählt, so a sheet whose account never raised
			// that event is rejected here.
			if(aktSitzung==null || konto == null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Es sind nicht alle benötigten Felder richtig ausgefüllt!"));
				return false;
			}

			// The handlers below can leave a session selected that must not be posted, such as a
			// preliminary period that only gets a warning, so the rules are checked again here.
			if (!SitzungPrüfen())
			{
				return false;
			}

			
				return true;
		}

		private void kontoAusgewählt(object sender, System.EventArgs e)
		{
			// konto is copied before the null test, so clearing the picker also clears konto, and
			// Speichern then refuses the OK close.
			konto = ucKonto.Konto;
			
			if (ucKonto.Konto != null)
			{
				tbkontoBez.Text = konto.Bezeichnung;
				 ucSaldokonto.Betrag = konto.SaldoAktuell;
			}
			else
			{
				
				tbkontoBez.Text = Sprachtools.Translate("");
				 // With no account selected, both the name field and the balance display are
				 // reset.
				 ucSaldokonto.Betrag = 0;
			}
		}

		private void SitzungAusgewählt(object sender, System.EventArgs e)
		{
			// The picker's session, or null, becomes the current session before the checks below
			// run.
			aktSitzung=ucSitzung1.Sitzung;

			if(aktSitzung!=null)
			{
				if(!aktSitzung.Aktiv)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Die Sitzung ist abgeschlossen bitte wählen Sie eine andere Sitzung"));
					ucSitzung1.Sitzung=null;
					ucSitzung1.Focus();
					return;
				}
				// For example, a sheet with PeriodeID 12 accepts only a session whose current
				// period has ID 12. A session in period 13 is removed from the picker after the
				// message.
				if(aktSitzung.AktPeriode.ID!=aktKassenblatt.PeriodeID)
				{
					
					// A session is accepted only if its current period is the sheet's period,
					// which is shown to the user as month/year.
					MessageBox.Show(Sprachtools.Translate("Bitte wählen Sie eine Sitzung in der Buchungsperiode {0}/{1}",aktKassenblatt.BuchPeriode.Monat,aktKassenblatt.BuchPeriode.Jahr));
					ucSitzung1.Sitzung=null;
					ucSitzung1.Focus();
					return;
				}

			}
			else
			{
				ucSitzung1.setFocus();
			}

			
		}


		private void ucSitzung1_Validated(object sender, System.EventArgs e)
		{
			// This reads the picker's session directly rather than aktSitzung; nothing is done
			// here for an empty or inactive session.
			if (ucSitzung1.Sitzung!=null)
			{
				if(ucSitzung1.Sitzung.Aktiv)
				{
					try
					{
						// Only these three booking types are handled; any other value passes
						// through without a message.
						switch (ucSitzung1.Sitzung.AktPeriode.BuchungsArt)
						{
							case BuchungsArt.Abgeschlossen:
							{
								FenvitoEvents.Notification(Sprachtools.Translate("Die Buchungsperiode ist endgültig abgeschlossen bitte wählen Sie eine andere Sitzung!"));
								// Clearing the picker's session makes the user choose another one.
								ucSitzung1.Sitzung = null;
							
								ucSitzung1.setFocus();
								break;
							}
							// This only warns and keeps the session; Speichern still refuses it.
							case BuchungsArt.Vorlaufig:
							{
								FenvitoEvents.Notification(Sprachtools.Translate("Die Buchungsperiode darf nicht bebucht werden bitte führen Sie einen vorläufigen Jahreswechsel durch!"));
								break;
							}
							case BuchungsArt.Buchbar:
							{
								// A locked bookable period can be unlocked once the user confirms.
								// Answering No leaves it locked and still selected.
								if(ucSitzung1.Sitzung.AktPeriode.Gesperrt)
								{
									if (MessageBox.Show(Sprachtools.Translate("In einer abgeschlossenen Buchungsperiode kann nicht mehr gebucht werden.\nAusnahme sind Kostenrechnungsbuchungen.\nMöchten Sie die Periode entsperren?"),Sprachtools.Translate("Achtung"),
										MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
									{
										ucSitzung1.Sitzung.AktPeriode.PeriodeEntsperren();
										ucSitzung1.Sitzung.AktPeriode = ucSitzung1.Sitzung.AktPeriode; //Aktualisierung der Controls im Picker
									}
								}
								else
								{
									// An unlocked bookable period passes with this reminder only.
									FenvitoEvents.Notification(Sprachtools.Translate("Wenn Sie bereits eine UStVA abgegeben haben müssen Sie eine 'Berichtigte Anmeldung' nachreichen!"));
								
								}
							break;
							}
						}
						

					}
					catch(Exception ex)
					{
						FenvitoEvents.Notification(ex);
						ucSitzung1.setFocus();
					}
				}
			}


		}
		/// <summary>
		/// Returns false without showing a message, so OK then just keeps the dialog open.
		/// </summary>
		private bool SitzungPrüfen()
		{

			// For example, an active session whose period is Buchbar and not Gesperrt passes every
			// test and yields true, while the same session with Gesperrt set yields false.
			if(aktSitzung == null)
			{
				
				return false;
			}

			if(!aktSitzung.Aktiv)
			{
				
				return false;
			}

			// A locked period is refused too, unless the user unlocked it on picking the session.
			// Any other BuchungsArt passes.
			if(aktSitzung.AktPeriode.BuchungsArt == BuchungsArt.Abgeschlossen || aktSitzung.AktPeriode.BuchungsArt == BuchungsArt.Vorlaufig || aktSitzung.AktPeriode.Gesperrt)
			{
				
				return false;
			}
			return true ;
			
		}

		/// <summary>
		/// The check runs before base.OnClosing, so a close that gets cancelled never raises
		/// Closing. Cancel closes without any checks.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK && !Speichern())
			{
				e.Cancel = true;
				return;
			}
			base.OnClosing (e);
		}

		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose call, not when the
			// finalizer runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region alter Code
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.buOK = new System.Windows.Forms.Button();
			this.gbKassenblatt = new System.Windows.Forms.GroupBox();
			this.tbKassenblatt = new WindowsControlLibrary.IntegerTextBox();
			this.label30 = new WindowsControlLibrary.FenvitoLabel();
			this.tbKassenblattBez = new WindowsControlLibrary.FenvitoTextBox();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.tbKommentar = new WindowsControlLibrary.FenvitoTextBox();
			this.label10 = new WindowsControlLibrary.FenvitoLabel();
			this.tbAusgaben = new WindowsControlLibrary.DecimalTextBox();
			this.label12 = new WindowsControlLibrary.FenvitoLabel();
			this.tbEndbestand = new WindowsControlLibrary.DecimalTextBox();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.tbEinnahmen = new WindowsControlLibrary.DecimalTextBox();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.tbAnfangsbestand = new WindowsControlLibrary.DecimalTextBox();
			this.tbkontoBez = new WindowsControlLibrary.FenvitoTextBox();
			this.ucKonto = new BuchungModul.SachKontoPicker();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.ucSaldokonto = new FiBuModul.BetragAnzeigePicker();
			this.gbSitzung1 = new System.Windows.Forms.GroupBox();
			this.ucBuchPeriode = new FiBuModul.BuchPeriodePicker();
			this.label13 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.ucSitzung1 = new BuchungModul.SitzungPicker();
			this.gbKassenblatt.SuspendLayout();
			this.gbSitzung1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(488, 288);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(96, 26);
			this.buAbbrechen.TabIndex = 3;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(376, 288);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(96, 26);
			this.buOK.TabIndex = 2;
			this.buOK.Text = "OK";
			// 
			// gbKassenblatt
			// 
			this.gbKassenblatt.BackColor = System.Drawing.SystemColors.Control;
			this.gbKassenblatt.Controls.Add(this.tbKassenblatt);
			this.gbKassenblatt.Controls.Add(this.label30);
			this.gbKassenblatt.Controls.Add(this.tbKassenblattBez);
			this.gbKassenblatt.Controls.Add(this.label8);
			this.gbKassenblatt.Controls.Add(this.label7);
			this.gbKassenblatt.Controls.Add(this.tbKommentar);
			this.gbKassenblatt.Controls.Add(this.label10);
			this.gbKassenblatt.Controls.Add(this.tbAusgaben);
			this.gbKassenblatt.Controls.Add(this.label12);
			this.gbKassenblatt.Controls.Add(this.tbEndbestand);
			this.gbKassenblatt.Controls.Add(this.label5);
			this.gbKassenblatt.Controls.Add(this.tbEinnahmen);
			this.gbKassenblatt.Controls.Add(this.label9);
			this.gbKassenblatt.Controls.Add(this.tbAnfangsbestand);
			this.gbKassenblatt.Controls.Add(this.tbkontoBez);
			this.gbKassenblatt.Controls.Add(this.ucKonto);
			this.gbKassenblatt.Controls.Add(this.label1);
			this.gbKassenblatt.Controls.Add(this.label2);
			this.gbKassenblatt.Controls.Add(this.ucSaldokonto);
			this.gbKassenblatt.Location = new System.Drawing.Point(0, 80);
			this.gbKassenblatt.Name = "gbKassenblatt";
			this.gbKassenblatt.Size = new System.Drawing.Size(594, 200);
			this.gbKassenblatt.TabIndex = 1;
			this.gbKassenblatt.TabStop = false;
			this.gbKassenblatt.Text = "Kassenblatt";
			// 
			// tbKassenblatt
			// 
			this.tbKassenblatt.BackColor = System.Drawing.SystemColors.Window;
			this.tbKassenblatt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKassenblatt.Format = null;
			this.tbKassenblatt.Location = new System.Drawing.Point(104, 24);
			this.tbKassenblatt.MaxLength = 11;
			this.tbKassenblatt.MaxValue = int.MaxValue;
			this.tbKassenblatt.MinValue = -2147483647;
			this.tbKassenblatt.Name = "tbKassenblatt";
			this.tbKassenblatt.Protected = false;
			this.tbKassenblatt.Size = new System.Drawing.Size(120, 21);
			this.tbKassenblatt.TabForwardHandling = true;
			this.tbKassenblatt.TabIndex = 0;
			this.tbKassenblatt.Text = "0";
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(248, 24);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(80, 21);
			this.label30.TabIndex = 50;
			this.label30.Text = "Bezeichnung";
			// 
			// tbKassenblattBez
			// 
			this.tbKassenblattBez.BackColor = System.Drawing.SystemColors.Window;
			this.tbKassenblattBez.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKassenblattBez.Location = new System.Drawing.Point(336, 24);
			this.tbKassenblattBez.Name = "tbKassenblattBez";
			this.tbKassenblattBez.Protected = false;
			this.tbKassenblattBez.Size = new System.Drawing.Size(232, 21);
			this.tbKassenblattBez.TabForwardHandling = true;
			this.tbKassenblattBez.TabIndex = 1;
			this.tbKassenblattBez.Text = "";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(84, 21);
			this.label8.TabIndex = 47;
			this.label8.Text = "Nummer";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(248, 120);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 21);
			this.label7.TabIndex = 46;
			this.label7.Text = "Kommentar";
			// 
			// tbKommentar
			// 
			this.tbKommentar.BackColor = System.Drawing.SystemColors.Window;
			this.tbKommentar.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKommentar.Location = new System.Drawing.Point(344, 120);
			this.tbKommentar.Name = "tbKommentar";
			this.tbKommentar.Protected = false;
			this.tbKommentar.Size = new System.Drawing.Size(216, 21);
			this.tbKommentar.TabForwardHandling = true;
			this.tbKommentar.TabIndex = 6;
			this.tbKommentar.Text = "";
			// 
			// label10
			// 
			this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label10.Location = new System.Drawing.Point(248, 144);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(72, 21);
			this.label10.TabIndex = 45;
			this.label10.Text = "Ausgaben";
			// 
			// tbAusgaben
			// 
			this.tbAusgaben.BackColor = System.Drawing.SystemColors.Window;
			this.tbAusgaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAusgaben.Format = "n2";
			this.tbAusgaben.Location = new System.Drawing.Point(344, 144);
			this.tbAusgaben.MaxLength = 19;
			this.tbAusgaben.MaxValue = new decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 65536});
			this.tbAusgaben.MinValue = new decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 -2147418112});
			this.tbAusgaben.Name = "tbAusgaben";
			this.tbAusgaben.Protected = false;
			this.tbAusgaben.Size = new System.Drawing.Size(120, 21);
			this.tbAusgaben.TabForwardHandling = true;
			this.tbAusgaben.TabIndex = 8;
			this.tbAusgaben.Text = "0,00";
			this.tbAusgaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbAusgaben.Value = new decimal(new int[] {
															  0,
															  0,
															  0,
															  0});
			// 
			// label12
			// 
			this.label12.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label12.Location = new System.Drawing.Point(8, 168);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(72, 21);
			this.label12.TabIndex = 43;
			this.label12.Text = "Endbestand";
			// 
			// tbEndbestand
			// 
			this.tbEndbestand.BackColor = System.Drawing.SystemColors.Window;
			this.tbEndbestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEndbestand.Format = "n2";
			this.tbEndbestand.Location = new System.Drawing.Point(104, 168);
			this.tbEndbestand.MaxLength = 19;
			this.tbEndbestand.MaxValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   65536});
			this.tbEndbestand.MinValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   -2147418112});
			this.tbEndbestand.Name = "tbEndbestand";
			this.tbEndbestand.Protected = false;
			this.tbEndbestand.Size = new System.Drawing.Size(120, 21);
			this.tbEndbestand.TabForwardHandling = true;
			this.tbEndbestand.TabIndex = 9;
			this.tbEndbestand.Text = "0,00";
			this.tbEndbestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbEndbestand.Value = new decimal(new int[] {
																0,
																0,
																0,
																0});
			// 
			// label5
			// 
			this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label5.Location = new System.Drawing.Point(8, 144);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(96, 21);
			this.label5.TabIndex = 44;
			this.label5.Text = "Einnahmen";
			// 
			// tbEinnahmen
			// 
			this.tbEinnahmen.BackColor = System.Drawing.SystemColors.Window;
			this.tbEinnahmen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEinnahmen.Format = "n2";
			this.tbEinnahmen.Location = new System.Drawing.Point(104, 144);
			this.tbEinnahmen.MaxLength = 19;
			this.tbEinnahmen.MaxValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  65536});
			this.tbEinnahmen.MinValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  -2147418112});
			this.tbEinnahmen.Name = "tbEinnahmen";
			this.tbEinnahmen.Protected = false;
			this.tbEinnahmen.Size = new System.Drawing.Size(120, 21);
			this.tbEinnahmen.TabForwardHandling = true;
			this.tbEinnahmen.TabIndex = 7;
			this.tbEinnahmen.Text = "0,00";
			this.tbEinnahmen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbEinnahmen.Value = new decimal(new int[] {
															   0,
															   0,
															   0,
															   0});
			// 
			// label9
			// 
			this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label9.Location = new System.Drawing.Point(8, 120);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(96, 21);
			this.label9.TabIndex = 41;
			this.label9.Text = "Anfangsbestand";
			// 
			// tbAnfangsbestand
			// 
			this.tbAnfangsbestand.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnfangsbestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnfangsbestand.Format = "n2";
			this.tbAnfangsbestand.Location = new System.Drawing.Point(104, 120);
			this.tbAnfangsbestand.MaxLength = 19;
			this.tbAnfangsbestand.MaxValue = new decimal(new int[] {
																	   1316134902,
																	   2328,
																	   0,
																	   65536});
			this.tbAnfangsbestand.MinValue = new decimal(new int[] {
																	   1316134902,
																	   2328,
																	   0,
																	   -2147418112});
			this.tbAnfangsbestand.Name = "tbAnfangsbestand";
			this.tbAnfangsbestand.Protected = false;
			this.tbAnfangsbestand.Size = new System.Drawing.Size(120, 21);
			this.tbAnfangsbestand.TabForwardHandling = true;
			this.tbAnfangsbestand.TabIndex = 5;
			this.tbAnfangsbestand.Text = "0,00";
			this.tbAnfangsbestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbAnfangsbestand.Value = new decimal(new int[] {
																	0,
																	0,
																	0,
																	0});
			// 
			// tbkontoBez
			// 
			this.tbkontoBez.BackColor = System.Drawing.SystemColors.Window;
			this.tbkontoBez.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbkontoBez.Location = new System.Drawing.Point(192, 56);
			this.tbkontoBez.Name = "tbkontoBez";
			this.tbkontoBez.Protected = false;
			this.tbkontoBez.Size = new System.Drawing.Size(376, 21);
			this.tbkontoBez.TabForwardHandling = true;
			this.tbkontoBez.TabIndex = 3;
			this.tbkontoBez.TabStop = false;
			this.tbkontoBez.Text = "";
			// 
			// ucKonto
			// 
			this.ucKonto.AllowEmpty = true;
			this.ucKonto.BezeichnungVisible = true;
			this.ucKonto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucKonto.Funktion = null;
			this.ucKonto.Konto = null;
			this.ucKonto.KontoID = -1;
			this.ucKonto.Location = new System.Drawing.Point(104, 56);
			this.ucKonto.Name = "ucKonto";
			this.ucKonto.Nummer = "";
			this.ucKonto.Protected = false;
			this.ucKonto.Size = new System.Drawing.Size(88, 24);
			this.ucKonto.TabIndex = 2;
			this.ucKonto.TabStop = false;
			this.ucKonto.TextBoxVisible = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 32);
			this.label1.TabIndex = 34;
			this.label1.Text = "Sachkonto";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 88);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 21);
			this.label2.TabIndex = 32;
			this.label2.Text = "Saldo";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSaldokonto
			// 
			this.ucSaldokonto.Betrag = 0m;
			this.ucSaldokonto.Location = new System.Drawing.Point(104, 88);
			this.ucSaldokonto.Name = "ucSaldokonto";
			this.ucSaldokonto.Protected = false;
			this.ucSaldokonto.Size = new System.Drawing.Size(136, 24);
			this.ucSaldokonto.TabIndex = 4;
			this.ucSaldokonto.TabStop = false;
			// 
			// gbSitzung1
			// 
			this.gbSitzung1.Controls.Add(this.ucBuchPeriode);
			this.gbSitzung1.Controls.Add(this.label13);
			this.gbSitzung1.Controls.Add(this.label3);
			this.gbSitzung1.Controls.Add(this.ucSitzung1);
			this.gbSitzung1.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSitzung1.Location = new System.Drawing.Point(0, 0);
			this.gbSitzung1.Name = "gbSitzung1";
			this.gbSitzung1.Size = new System.Drawing.Size(594, 80);
			this.gbSitzung1.TabIndex = 0;
			this.gbSitzung1.TabStop = false;
			// 
			// ucBuchPeriode
			// 
			this.ucBuchPeriode.BuchPeriode = null;
			this.ucBuchPeriode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucBuchPeriode.Location = new System.Drawing.Point(112, 48);
			this.ucBuchPeriode.Name = "ucBuchPeriode";
			this.ucBuchPeriode.PeriodeID = 0;
			this.ucBuchPeriode.Protected = false;
			this.ucBuchPeriode.Size = new System.Drawing.Size(456, 24);
			this.ucBuchPeriode.TabIndex = 1;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 48);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(84, 21);
			this.label13.TabIndex = 39;
			this.label13.Text = "Periode";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 21);
			this.label3.TabIndex = 37;
			this.label3.Text = "Sitzung";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSitzung1
			// 
			this.ucSitzung1.AllowEmpty = true;
			this.ucSitzung1.BezeichnungVisible = true;
			this.ucSitzung1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucSitzung1.Location = new System.Drawing.Point(112, 16);
			this.ucSitzung1.Name = "ucSitzung1";
			this.ucSitzung1.Nummer = "";
			this.ucSitzung1.Protected = false;
			this.ucSitzung1.Sitzung = null;
			this.ucSitzung1.SitzungID = -1;
			this.ucSitzung1.Size = new System.Drawing.Size(456, 24);
			this.ucSitzung1.TabIndex = 0;
			this.ucSitzung1.Validated += new System.EventHandler(this.ucSitzung1_Validated);
			// 
			// KassenblattVerbuchenVerwaltung
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(594, 319);
			this.Controls.Add(this.gbSitzung1);
			this.Controls.Add(this.gbKassenblatt);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Name = "KassenblattVerbuchenVerwaltung";
			this.Text = "Kassenblatt buchen";
			this.gbKassenblatt.ResumeLayout(false);
			this.gbSitzung1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void tbBelegdatum_Validated(object sender, System.EventArgs e)
		{
			
		
		}

		#endregion



		/// <summary>
		/// This is the session chosen in the dialog, and it is meant to be read after an OK close.
		/// </summary>
		public Sitzung Sitzung
		{
			get
			{
				return aktSitzung;
			}
		}
	}
}
