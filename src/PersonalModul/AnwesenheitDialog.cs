/*
 * Edits one attendance record (Anwesenheit) for either an employee (Personal) or a temporary
 * worker (Leiharbeiter), and can copy it to following days. Each constructor stores the record and
 * the person. SetProtected then decides what is editable from the booked flag and the admin role,
 * and MaskenLaden fills the controls, using LadeNächstesDatum when the record has no date. Leaving
 * the date picker runs ucDatum_Validated, which checks the shift assignment and holidays and then
 * calls VorgabenLaden to prefill times from the shift model and existing entries. On OK, OnClosing
 * checks the input against the booking month and the person's dates, saves the record, can create
 * copies for the rest of the week, the month or up to an end date, and refreshes time-account
 * closings whenever a booked record is involved.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PersonalModul.Arbeitszeiterfassung;
using Betriebskalender;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// State is split between the edited record, the owning person and the month bounds that
	/// MaskenLaden computes. OnClosing reads all of them, so MaskenLaden must have run before the
	/// user can press OK.
	/// </summary>
	public class AnwesenheitDialog : FenvitoBaseDialog
	{
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoCheckBox cbStatus;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label2;
		/// <summary>
		/// Record being edited. OnClosing assigns its properties from the controls before calling
		/// Save.
		/// </summary>
		private Anwesenheit anwesenheit;
		/// <summary>
		/// Exactly one of personal and leiharbeiter is set, by whichever constructor ran. Every
		/// method branches on which one is non-null, and the employee branch is always tested
		/// first.
		/// </summary>
		private Personal personal;
		private Leiharbeiter leiharbeiter;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private WindowsControlLibrary.FenvitoTextBox tbBemerkungen;
		private WindowsControlLibrary.FenvitoDatePicker ucDatum;
		private WindowsControlLibrary.WinFormsDateTimePicker ucUhrzeitVon;
		private WindowsControlLibrary.WinFormsDateTimePicker ucUhrzeitBis;
		/// <summary>
		/// Progress window for the copy loops. It is kept as a field so that the catch block in
		/// OnClosing can close it when a loop throws.
		/// </summary>
		private StatusDialog statdialog = null;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// The three copy-mode radio buttons share panel1, so at most one can be selected. With
		/// none selected, only the edited record is saved.
		/// </summary>
		private WindowsControlLibrary.FenvitoRadioButton raMonat;
		private WindowsControlLibrary.FenvitoRadioButton raWoche;
		private WindowsControlLibrary.FenvitoRadioButton raDatum;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoTextBox tbBuchungsmonat;
		private System.Windows.Forms.DomainUpDown dummyUhrzeitVon;
		private System.Windows.Forms.DomainUpDown dummyUhrzeitBis;
		/// <summary>
		/// First month of the booking window, set in MaskenLaden; dtFolgemonat is one month later.
		/// Unless an admin confirms, OnClosing accepts only dates that fall in one of these two
		/// months.
		/// </summary>
		private System.DateTime dtBuchungsmonat;
		private System.DateTime dtFolgemonat;
		private WindowsControlLibrary.FenvitoDatePicker ucdatebiszum;
		/// <summary>
		/// When checked, the copy loops use each day's shift-model times instead of the times
		/// entered for the edited record.
		/// </summary>
		private WindowsControlLibrary.FenvitoCheckBox cbLautSchichtmodell;
		private WindowsControlLibrary.FenvitoLabel lbWarnung;
        /// <summary>
        /// Set by VorgabenLaden when the shift model gives a start later than its end, for example
        /// 22:00 to 06:00. OnClosing then allows a start time after the end time instead of
        /// rejecting it.
        /// </summary>
        private bool korrekteschichtmodellwerte = false;

		/// <summary>
		/// Public flag set to true as soon as OnClosing enters one of the copy modes.
		/// </summary>
		public bool wertelautschichtmodellübernommen = false;
	
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Layout of the dialog. The dummy time boxes share location and size with ucUhrzeitVon and
		/// ucUhrzeitBis and are added to the group box before them, so they cover the pickers when
		/// shown. lbWarnung sits at y 304, inside the area of the remarks box. The Validated event
		/// of ucDatum drives the prefill, and buAbbrechen is the form's CancelButton.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbBemerkungen = new WindowsControlLibrary.FenvitoTextBox();
			this.lbWarnung = new WindowsControlLibrary.FenvitoLabel();
			this.dummyUhrzeitBis = new System.Windows.Forms.DomainUpDown();
			this.dummyUhrzeitVon = new System.Windows.Forms.DomainUpDown();
			this.tbBuchungsmonat = new WindowsControlLibrary.FenvitoTextBox();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cbLautSchichtmodell = new WindowsControlLibrary.FenvitoCheckBox();
			this.ucdatebiszum = new WindowsControlLibrary.FenvitoDatePicker();
			this.raDatum = new WindowsControlLibrary.FenvitoRadioButton();
			this.raMonat = new WindowsControlLibrary.FenvitoRadioButton();
			this.raWoche = new WindowsControlLibrary.FenvitoRadioButton();
			this.cbStatus = new WindowsControlLibrary.FenvitoCheckBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.ucDatum = new WindowsControlLibrary.FenvitoDatePicker();
			this.ucUhrzeitVon = new WindowsControlLibrary.WinFormsDateTimePicker();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.ucUhrzeitBis = new WindowsControlLibrary.WinFormsDateTimePicker();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.tbBemerkungen);
			this.groupBox1.Controls.Add(this.lbWarnung);
			this.groupBox1.Controls.Add(this.dummyUhrzeitBis);
			this.groupBox1.Controls.Add(this.dummyUhrzeitVon);
			this.groupBox1.Controls.Add(this.tbBuchungsmonat);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.panel1);
			this.groupBox1.Controls.Add(this.cbStatus);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.ucDatum);
			this.groupBox1.Controls.Add(this.ucUhrzeitVon);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.ucUhrzeitBis);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(416, 328);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// tbBemerkungen
			// 
			this.tbBemerkungen.AcceptsReturn = true;
			this.tbBemerkungen.AcceptsTab = true;
			this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
			this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBemerkungen.Location = new System.Drawing.Point(112, 200);
			this.tbBemerkungen.MaxLength = 65000;
			this.tbBemerkungen.Multiline = true;
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbBemerkungen.Size = new System.Drawing.Size(296, 120);
			this.tbBemerkungen.TabForwardHandling = false;
			this.tbBemerkungen.TabIndex = 5;
			// 
			// lbWarnung
			// 
			this.lbWarnung.AutoSize = true;
			this.lbWarnung.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.lbWarnung.ForeColor = System.Drawing.Color.Red;
			this.lbWarnung.Location = new System.Drawing.Point(112, 304);
			this.lbWarnung.Name = "lbWarnung";
			this.lbWarnung.Size = new System.Drawing.Size(144, 15);
			this.lbWarnung.TabIndex = 16;
			this.lbWarnung.Text = "Nachträgliche Korrektur";
			this.lbWarnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbWarnung.Visible = false;
			// 
			// dummyUhrzeitBis
			// 
			this.dummyUhrzeitBis.Location = new System.Drawing.Point(112, 128);
			this.dummyUhrzeitBis.Name = "dummyUhrzeitBis";
			this.dummyUhrzeitBis.Size = new System.Drawing.Size(88, 21);
			this.dummyUhrzeitBis.TabIndex = 15;
			this.dummyUhrzeitBis.Visible = false;
			// 
			// dummyUhrzeitVon
			// 
			this.dummyUhrzeitVon.Location = new System.Drawing.Point(112, 96);
			this.dummyUhrzeitVon.Name = "dummyUhrzeitVon";
			this.dummyUhrzeitVon.Size = new System.Drawing.Size(88, 21);
			this.dummyUhrzeitVon.TabIndex = 14;
			this.dummyUhrzeitVon.Visible = false;
			// 
			// tbBuchungsmonat
			// 
			this.tbBuchungsmonat.BackColor = System.Drawing.SystemColors.Window;
			this.tbBuchungsmonat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBuchungsmonat.Location = new System.Drawing.Point(112, 32);
			this.tbBuchungsmonat.Name = "tbBuchungsmonat";
			this.tbBuchungsmonat.Size = new System.Drawing.Size(72, 21);
			this.tbBuchungsmonat.TabIndex = 13;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8, 32);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(98, 15);
			this.label5.TabIndex = 11;
			this.label5.Text = "Buchungsmonat";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.cbLautSchichtmodell);
			this.panel1.Controls.Add(this.ucdatebiszum);
			this.panel1.Controls.Add(this.raDatum);
			this.panel1.Controls.Add(this.raMonat);
			this.panel1.Controls.Add(this.raWoche);
			this.panel1.Location = new System.Drawing.Point(208, 24);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(200, 160);
			this.panel1.TabIndex = 10;
			// 
			// cbLautSchichtmodell
			// 
			this.cbLautSchichtmodell.Location = new System.Drawing.Point(7, 128);
			this.cbLautSchichtmodell.Name = "cbLautSchichtmodell";
			this.cbLautSchichtmodell.Size = new System.Drawing.Size(184, 32);
			this.cbLautSchichtmodell.TabIndex = 18;
			this.cbLautSchichtmodell.Text = "Werte laut Schichtmodell";
			// 
			// ucdatebiszum
			// 
			this.ucdatebiszum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.ucdatebiszum.Location = new System.Drawing.Point(104, 96);
			this.ucdatebiszum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucdatebiszum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucdatebiszum.Name = "ucdatebiszum";
			this.ucdatebiszum.Size = new System.Drawing.Size(86, 24);
			this.ucdatebiszum.TabIndex = 9;
			// 
			// raDatum
			// 
			this.raDatum.Location = new System.Drawing.Point(8, 88);
			this.raDatum.Name = "raDatum";
			this.raDatum.Size = new System.Drawing.Size(96, 32);
			this.raDatum.TabIndex = 8;
			this.raDatum.Text = "übernehmen bis zum";
			// 
			// raMonat
			// 
			this.raMonat.BackColor = System.Drawing.SystemColors.Control;
			this.raMonat.Location = new System.Drawing.Point(8, 48);
			this.raMonat.Name = "raMonat";
			this.raMonat.Size = new System.Drawing.Size(192, 32);
			this.raMonat.TabIndex = 7;
			this.raMonat.Text = "für den restlichen Monat übernehmen";
			this.raMonat.UseVisualStyleBackColor = false;
			// 
			// raWoche
			// 
			this.raWoche.BackColor = System.Drawing.SystemColors.Control;
			this.raWoche.Location = new System.Drawing.Point(8, 8);
			this.raWoche.Name = "raWoche";
			this.raWoche.Size = new System.Drawing.Size(176, 32);
			this.raWoche.TabIndex = 6;
			this.raWoche.Text = "für die restliche Woche übernehmen";
			this.raWoche.UseVisualStyleBackColor = false;
			// 
			// cbStatus
			// 
			this.cbStatus.Location = new System.Drawing.Point(112, 160);
			this.cbStatus.Name = "cbStatus";
			this.cbStatus.Size = new System.Drawing.Size(88, 24);
			this.cbStatus.TabIndex = 4;
			this.cbStatus.Text = "außer Haus";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 200);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Bemerkungen";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 15);
			this.label1.TabIndex = 1;
			this.label1.Text = "Datum";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucDatum
			// 
			this.ucDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.ucDatum.Location = new System.Drawing.Point(112, 64);
			this.ucDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucDatum.Name = "ucDatum";
			this.ucDatum.Size = new System.Drawing.Size(88, 24);
			this.ucDatum.TabIndex = 0;
			this.ucDatum.Validated += new System.EventHandler(this.ucDatum_Validated);
			// 
			// ucUhrzeitVon
			// 
			this.ucUhrzeitVon.CustomFormat = "HH:mm \'Uhr\'";
			this.ucUhrzeitVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.ucUhrzeitVon.Location = new System.Drawing.Point(112, 96);
			this.ucUhrzeitVon.Name = "ucUhrzeitVon";
			this.ucUhrzeitVon.ShowUpDown = true;
			this.ucUhrzeitVon.Size = new System.Drawing.Size(88, 21);
			this.ucUhrzeitVon.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(67, 15);
			this.label2.TabIndex = 6;
			this.label2.Text = "Uhrzeit von";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 128);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(65, 15);
			this.label3.TabIndex = 7;
			this.label3.Text = "Uhrzeit bis";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucUhrzeitBis
			// 
			this.ucUhrzeitBis.CustomFormat = "HH:mm \'Uhr\'";
			this.ucUhrzeitBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.ucUhrzeitBis.Location = new System.Drawing.Point(112, 128);
			this.ucUhrzeitBis.Name = "ucUhrzeitBis";
			this.ucUhrzeitBis.ShowUpDown = true;
			this.ucUhrzeitBis.Size = new System.Drawing.Size(88, 21);
			this.ucUhrzeitBis.TabIndex = 3;
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.Location = new System.Drawing.Point(248, 336);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(72, 24);
			this.buOK.TabIndex = 8;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(328, 336);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
			this.buAbbrechen.TabIndex = 9;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// AnwesenheitDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(418, 367);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.groupBox1);
			this.Name = "AnwesenheitDialog";
			this.Text = "Anwesenheit";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Constructor for an employee. InitializeComponent must run first because SetProtected and
		/// MaskenLaden write to the controls.
		/// </summary>
		public AnwesenheitDialog(Anwesenheit anw, Personal pers)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			this.InitializeComponent();
			// Without a logged-in user only the controls are built and nothing is loaded. isAdmin
			// reads User.Current, so the later steps depend on this check.
			if (Benutzerverwaltung.User.Current == null) return;

			personal = pers;
			anwesenheit = anw;

			SetProtected(); 
			MaskenLaden();
		}

		/// <summary>
		/// Same sequence as the employee constructor, but the temporary worker is stored instead,
		/// which sends every later method into its leiharbeiter branches.
		/// </summary>
		public AnwesenheitDialog(Anwesenheit anw, Leiharbeiter leih)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			this.InitializeComponent();
			if (Benutzerverwaltung.User.Current == null) return;

			leiharbeiter = leih;
			anwesenheit = anw;

			SetProtected(); 
			MaskenLaden();
		}

		/// <summary>
		/// True when the current user holds role "1D". Only such users may edit booked records, and
		/// only they may, after confirming, use dates outside the booking month and the following
		/// month.
		/// </summary>
		private bool isAdmin
		{
			get
			{
				return User.Current.IsInRole("1D");
			}
		}

		/// <summary>
		/// Booked and admin: everything stays editable, the booking month is locked and the warning
		/// label appears. Booked and not admin: Editiermodus(false) makes the mask read-only and
		/// the dummy time boxes replace the pickers. Not booked: only the booking month is locked.
		/// </summary>
		private void SetProtected()
		{
			if (anwesenheit.Gebucht)
			{
				if (this.isAdmin)
				{
					ucDatum.Focus();
					tbBuchungsmonat.Protected = true;
					// Shrinks the remarks box from 120 to 100 pixels. Starting at y 200, it then
					// ends at 300 and no longer covers lbWarnung at y 304.
					tbBemerkungen.Height = 100;
					lbWarnung.Visible = true;
				}
				else
				{
					// The read-only DomainUpDown boxes are shown over the pickers with the
					// protected colours, and their tab stops are removed so keyboard navigation
					// skips them.
					this.Editiermodus(false);
					dummyUhrzeitVon.Visible = true;
					dummyUhrzeitBis.Visible = true;
					dummyUhrzeitVon.ReadOnly = true;
					dummyUhrzeitVon.TabStop = false;
					dummyUhrzeitBis.ReadOnly = true;
					dummyUhrzeitBis.TabStop = false;
					dummyUhrzeitVon.BackColor = FenvitoColors.ProtectedBackColor;
					dummyUhrzeitBis.BackColor = FenvitoColors.ProtectedBackColor;
					dummyUhrzeitVon.ForeColor = FenvitoColors.ProtectedFontColor;
					dummyUhrzeitBis.ForeColor = FenvitoColors.ProtectedFontColor;
				}
			}
			else
			{
				ucDatum.Focus();
				tbBuchungsmonat.Protected = true;
			}
		}

		/// <summary>
		/// For a record without a date, the booking month is the person's closing month plus one.
		/// Otherwise it is the first day of the record's month; a record dated the 17th of month 5
		/// gives month 5 as booking month and month 6 as following month.
		/// </summary>
		private void MaskenLaden()
		{
			if (anwesenheit.Datum == null)
			{
				if (leiharbeiter != null)
					dtBuchungsmonat = leiharbeiter.dtAbschlussmonat.AddMonths(1);
				else if (personal != null)
					dtBuchungsmonat = personal.dtAbschlussmonat.AddMonths(1);
				else
					dtBuchungsmonat = new DateTime(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month, 1);
			}
			else
				dtBuchungsmonat = new DateTime(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month, 1);
			
			tbBuchungsmonat.Text = Sprachtools.Translate("{0}/{1}", dtBuchungsmonat.Month, dtBuchungsmonat.Year);
			dtFolgemonat = dtBuchungsmonat.AddMonths(1);

			// Editable case. A stored time of exactly 00:00 is shown as the short time of
			// DateTime.MinValue, which is also midnight. OnClosing treats midnight as a missing
			// time.
			if (!anwesenheit.Gebucht || this.isAdmin)
			{
				if (anwesenheit.UhrzeitVon.TimeOfDay != TimeSpan.Zero)
					ucUhrzeitVon.Text = anwesenheit.UhrzeitVon.ToShortTimeString();
				else
					ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
				if (anwesenheit.UhrzeitBis.TimeOfDay != TimeSpan.Zero)
					ucUhrzeitBis.Text = anwesenheit.UhrzeitBis.ToShortTimeString();
				else
					ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
			}
			else
			{
				// Read-only case: the times go into the dummy boxes covering the pickers, as text
				// with the " Uhr" suffix.
				dummyUhrzeitVon.Text = Sprachtools.Translate("{0} Uhr", anwesenheit.UhrzeitVon.ToShortTimeString());
				dummyUhrzeitBis.Text = Sprachtools.Translate("{0} Uhr", anwesenheit.UhrzeitBis.ToShortTimeString());
			}
			cbStatus.Checked = anwesenheit.AußerHaus;
			tbBemerkungen.Text = anwesenheit.Bemerkungen;
			// A record without a date gets a proposed date from LadeNächstesDatum.
			if (anwesenheit.Datum != null)
				ucDatum.FenvitoValue = anwesenheit.Datum;
			else
				LadeNächstesDatum();
		}

		/// <summary>
		/// Proposes a date for a new record. For an employee it starts at the database server's
		/// date. While that date falls in a sick period or a vacation, it jumps past the date that
		/// KStatus or UStatus returns, then past days with zero working hours, and checks again.
		/// The loop ends only through the break, when neither status applies. A temporary worker
		/// simply gets the server date.
		/// </summary>
		private void LadeNächstesDatum()
		{
			// Value kept when neither person is set.
			FenvitoDate datum = new FenvitoDate(DateTime.MinValue);
			if (personal != null)
			{
				datum = new FenvitoDate(personal.dbConn.GetDate());
				while (datum != null)
				{
					DateTime date = PersonalModul.KrankListe.KStatus(personal, datum.Date);
					if (date != DateTime.MinValue) // Krankmeldung zu diesem Datum gefunden
					{
						// Example: KStatus returns a Friday and the employee has zero hours at
						// weekends. The date then moves to Saturday, to Sunday, and stops at
						// Monday, which the outer loop checks again for sickness and vacation.
						date = date.AddDays(1);
						while (personal.Arbeitsstunden(date) == TimeSpan.Zero)
							date = date.AddDays(1);
						datum = new FenvitoDate(date);
					}
					else
					{
						date = PersonalModul.Urlaubsliste.UStatus(personal, datum.Date);
						// No sickness and no vacation on this date, so it is used.
						if (date == DateTime.MinValue) break;
						date = date.AddDays(1);
						while (personal.Arbeitsstunden(date) == TimeSpan.Zero)
							date = date.AddDays(1);
						datum = new FenvitoDate(date);
					}
				}
			}
			else if (leiharbeiter != null)
			{
				datum = new FenvitoDate(leiharbeiter.dbConn.GetDate());
			}
			ucDatum.FenvitoValue = datum;
		}

		/* Bei Eingabe des Datums überprüfen, ob eine Krankheit oder ganztägige Fehlzeit vorliegt,
		 oder eine andere Anwesenheit eingetragen ist. Es wird dann die jeweilige Beschreibung ausgegeben. 
		 Bei einer stundenweisen Fehlzeit steht die Anwesenheit auf 00:00 */
		private void VorgabenLaden()
		{
			// ucDatum_Validated calls this only with a non-null date.
			FenvitoDate datum = ucDatum.FenvitoValue;
			DateTime zeitVon = DateTime.MinValue;
			DateTime zeitBis = DateTime.MinValue;
			// Filled by PersonalToSchicht together with zeitVon and zeitBis; its value is not read
			// here.
			int lfdTag = 0;
			if (personal != null)
			{
				// A sick day clears the date and throws. ucDatum_Validated catches the
				// ApplicationException and shows it, so the user has to pick another date.
				if (PersonalModul.KrankListe.KStatus(personal, datum.Date) != DateTime.MinValue)
				{
					ucDatum.FenvitoValue = null;
					throw new ApplicationException(Sprachtools.Translate("Sie können für diesen Tag keine Anwesenheit eintragen.\n" + 
						"Es besteht bereits eine Krankmeldung für dieses Datum.\nLöschen Sie diese bitte gegebenenfalls."));
				}
				else
				{
					// First prefill from the shift model. It also records whether the shift runs
					// past midnight. The branches below may overwrite these times.
					if (Betriebskalender.Betriebskalender.Betriebskalendar.PersonalToSchicht(datum.Date, personal.ID, ref lfdTag, ref zeitVon, ref zeitBis, true))
					{
						ucUhrzeitVon.Text = zeitVon.ToShortTimeString();
						ucUhrzeitBis.Text = zeitBis.ToShortTimeString();

						if (zeitVon > zeitBis)
							korrekteschichtmodellwerte = true;
						else
							korrekteschichtmodellwerte = false;
					}
					// Vacation only produces an information message; the entry is still possible.
					if (PersonalModul.Urlaubsliste.UStatus(personal, datum.Date) != DateTime.MinValue)
					{
						MessageBox.Show(Sprachtools.Translate("Für diesen Tag wurde bereits Urlaub eingetragen."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}

					// For each existing absence, a full-day one (DateBis set) shows a notice and
					// keeps the shift times or 00:00. An hourly one shows its range and resets
					// both times to 00:00, so the user has to enter them. With several absences,
					// the last one processed decides the times.
					IList fzIDListe = Fehlzeiten.FehlzeitVorhanden(personal, datum.Date);
					if (fzIDListe.Count != 0)
					{
						foreach (string id in fzIDListe)
						{
							Fehlzeit fz = new Fehlzeit(personal, int.Parse(id));
							if (fz.DateBis != null)
							{
								MessageBox.Show(Sprachtools.Translate("An diesem Tag existiert bereits eine ganztägige Fehlzeit."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
								if (Betriebskalender.Betriebskalender.Betriebskalendar.PersonalToSchicht(datum.Date, personal.ID, ref lfdTag, ref zeitVon, ref zeitBis, true))
								{
									ucUhrzeitVon.Text = zeitVon.ToShortTimeString();
									ucUhrzeitBis.Text = zeitBis.ToShortTimeString();
								}
								else
								{
									ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
									ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
								}
							}
							else
							{
								MessageBox.Show(Sprachtools.Translate("An diesem Tag existiert bereits eine stundenweise Fehlzeit von {0}" +
									"Uhr bis {1} Uhr.", fz.UhrzeitVon.Date.ToShortTimeString(), fz.UhrzeitBis.Date.ToShortTimeString()), 
									Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
								ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
								ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
							}
						}
					}
					else
					{
						// No absences. An empty day gets the shift times, or 00:00 when there is
						// no shift. A day that already has attendance gets 00:00, unless one of
						// those records is the one being edited, whose own times are restored.
						IList listeID = AnwesenheitListe.AnwesenheitVorhanden(ucDatum.FenvitoValue.Date, personal);
						if (listeID.Count == 0)
						{
							if (Betriebskalender.Betriebskalender.Betriebskalendar.PersonalToSchicht(datum.Date, personal.ID, ref lfdTag, ref zeitVon, ref zeitBis, true))
							{
								ucUhrzeitVon.Text = zeitVon.ToShortTimeString();
								ucUhrzeitBis.Text = zeitBis.ToShortTimeString();
							}
							else
							{
								ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
								ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
							}
						}
						else
						{
							ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
							ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
							foreach(string s in listeID)
							{
								if (int.Parse(s) == anwesenheit.AnwesenheitsID)
								{
									ucUhrzeitVon.Text = anwesenheit.UhrzeitVon.ToShortTimeString();
									ucUhrzeitBis.Text = anwesenheit.UhrzeitBis.ToShortTimeString();
								}
							}
						}
					}
				}
			}
			else if (leiharbeiter != null)
			{
				// Temporary workers skip the sickness, vacation and absence checks and look only
				// at existing attendance. PersonalToSchicht gets false here, where the employee
				// branches pass true.
				IList listeID = AnwesenheitListe.AnwesenheitVorhanden(ucDatum.FenvitoValue.Date, leiharbeiter);
				if (listeID.Count == 0)
				{
					if (Betriebskalender.Betriebskalender.Betriebskalendar.PersonalToSchicht(datum.Date, leiharbeiter.ID, ref lfdTag, ref zeitVon, ref zeitBis, false))
					{
						ucUhrzeitVon.Text = zeitVon.ToShortTimeString();
						ucUhrzeitBis.Text = zeitBis.ToShortTimeString();
					}
					else
					{
						ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
						ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
					}
				}
				else
				{
					ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
					ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
					foreach(string s in listeID)
					{
						if (int.Parse(s) == anwesenheit.AnwesenheitsID)
						{
							ucUhrzeitVon.Text = anwesenheit.UhrzeitVon.ToShortTimeString();
							ucUhrzeitBis.Text = anwesenheit.UhrzeitBis.ToShortTimeString();
						}
					}
				}
			}
		}

		/// <summary>
		/// Throws when the entered span overlaps an existing entry. Two spans overlap when each
		/// starts at or before the other's end, so touching spans count. An hourly absence from
		/// 10:00 to 12:00 and new attendance from 12:00 to 14:00 give 10:00 &lt;= 14:00 and 12:00
		/// &gt;= 12:00, which throws.
		/// </summary>
		private void CheckÜberschneidung()
		{
			if (personal != null)
			{
				// Employees are checked only against hourly absences, those with DateBis null.
				foreach(string fzid in Fehlzeiten.FehlzeitVorhanden(personal, ucDatum.FenvitoValue.Date))
				{
					Fehlzeit fz = new Fehlzeit(personal, int.Parse(fzid));
					// Compares full DateTime values, date parts included. OnClosing moves both
					// pickers onto the chosen day before calling this.
					if (fz.DateBis == null && fz.UhrzeitVon <= ucUhrzeitBis.Value && fz.UhrzeitBis >= ucUhrzeitVon.Value)
						throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\n" +
							"Die neue Anwesenheit würde sich mit einer vorhandenen stundenweisen Fehlzeit überschneiden."));
				}
			}
			else if (leiharbeiter != null)
			{
				// Temporary workers are checked against their other attendance records on that
				// day; the record being edited is excluded by its ID.
				foreach(string anwid in AnwesenheitListe.AnwesenheitVorhanden(ucDatum.FenvitoValue.Date, leiharbeiter))
				{
					Anwesenheit anw = new Anwesenheit(leiharbeiter, int.Parse(anwid));
					if (anw.UhrzeitVon <= ucUhrzeitBis.Value && anw.UhrzeitBis >= ucUhrzeitVon.Value &&
						anw.AnwesenheitsID != this.anwesenheit.AnwesenheitsID)
						throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\n" +
							"Die neue Anwesenheit würde sich mit einer bereits vorhandenen Anwesenheit überschneiden."));
				}
			}
		}

		/// <summary>
		/// Only sets the result. The checks and saving happen in OnClosing, which can still cancel
		/// the close.
		/// </summary>
		private void buOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Cancel skips all checks, because OnClosing acts only on OK.
		/// </summary>
		private void buAbbrechen_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Runs when focus leaves the date picker. It does nothing for an empty date or while the
		/// form is being disposed.
		/// </summary>
		private void ucDatum_Validated(object sender, System.EventArgs e)
		{
			if (ucDatum.FenvitoValue == null || this.Disposing) return;

			// Skips dates whose year has fewer than four digits, for example 202 while the user is
			// still typing, so the checks don't run on partial input.
			if (("" + ucDatum.FenvitoValue.Date.Year).Length < 4) return;

			try
			{
				// Rejects days without an assigned shift. For public holidays under the Mandant's
				// DefaultBundID it asks for confirmation, with No as the default. Any
				// ApplicationException, including those from VorgabenLaden, ends in a notification
				// instead of propagating.
				if (personal != null && !personal.SchichtZugeordnet(ucDatum.FenvitoValue.Date, ucDatum.FenvitoValue.Date))
					throw new ApplicationException(Sprachtools.Translate("Für diesen Tag existiert kein Schichtmodell."));
				else if (leiharbeiter != null && !leiharbeiter.SchichtZugeordnet(ucDatum.FenvitoValue.Date, ucDatum.FenvitoValue.Date))
					throw new ApplicationException(Sprachtools.Translate("Für diesen Tag existiert kein Schichtmodell."));
				else if (Feiertage.IsFeiertag(ucDatum.Value, Benutzerverwaltung.User.Current.Mandant.DefaultBundID))
					if (MessageBox.Show(Sprachtools.Translate("Am angegebenen Tag befindet sich ein Feiertag.\n" + 
						"Diese Anwesenheit würde als Überstunden gewertet werden.\nMöchten Sie fortfahren?"), Sprachtools.Translate("Achtung"),
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
						throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie das Datum."));
				
				// Reached only when all checks pass. It prefills the times for the new date.
				VorgabenLaden();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));

			}
		}

		/// <summary>
		/// All checking and saving happens here when the dialog closes with OK. Any exception
		/// inside the try sets e.Cancel, so the dialog stays open with the user's input. Booked
		/// records opened by non-admin users close without a save.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
			if (DialogResult == DialogResult.OK)
			{
				if (!anwesenheit.Gebucht || this.isAdmin)
				{
					// Failed control validation keeps the dialog open, with no message from this
					// method.
					if (!ValidateAllControls(this))
					{
						e.Cancel = true; 
					}
					else
					{
						try 
						{				
							if (ucDatum.FenvitoValue == null)
								throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein Datum ein."));
							
							// Midnight counts as not entered, matching how MaskenLaden and
							// VorgabenLaden show missing times as 00:00. An attendance that starts
							// or ends exactly at 00:00 is therefore rejected.
							if (ucUhrzeitVon.Value.TimeOfDay == TimeSpan.Zero || ucUhrzeitBis.Value.TimeOfDay == TimeSpan.Zero)
								throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie Anfangs- und Endzeit der Anwesenheit ein."));
			
							// Moves both times onto the chosen day, keeping hour, minute and
							// second, so the saved values and the overlap check carry the record's
							// date.
							ucUhrzeitVon.Value = new DateTime(ucDatum.FenvitoValue.Date.Year, ucDatum.FenvitoValue.Date.Month, ucDatum.FenvitoValue.Date.Day,
								ucUhrzeitVon.Value.Hour, ucUhrzeitVon.Value.Minute, ucUhrzeitVon.Value.Second);
							ucUhrzeitBis.Value = new DateTime(ucDatum.FenvitoValue.Date.Year, ucDatum.FenvitoValue.Date.Month, ucDatum.FenvitoValue.Date.Day,
								ucUhrzeitBis.Value.Hour, ucUhrzeitBis.Value.Minute, ucUhrzeitBis.Value.Second);

							// A start after the end is allowed only when the last shift prefill
							// was an overnight shift; 22:00 to 06:00 passes only with
							// korrekteschichtmodellwerte set.
							if (ucUhrzeitVon.Value.TimeOfDay > ucUhrzeitBis.Value.TimeOfDay && !korrekteschichtmodellwerte)
								throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDie Anfangszeit ist größer als die Endzeit."));

							// bm and fm are recomputed from the person's current closing month: bm
							// is one month after it and fm two months after it. A date before bm
							// counts as booked. If the closing month value is the first of month
							// 3, dates in month 3 and earlier become booked and dates in month 4
							// do not.
							DateTime bm = this.dtBuchungsmonat;
							DateTime fm = this.dtFolgemonat;

							if (personal != null)
							{
								bm = personal.dtAbschlussmonat.AddMonths(1);
								fm = personal.dtAbschlussmonat.AddMonths(2);
							}
							else if (leiharbeiter != null)
							{
								bm = leiharbeiter.dtAbschlussmonat.AddMonths(1);
								fm = leiharbeiter.dtAbschlussmonat.AddMonths(2);
							}							
							
							bool gebucht = ucDatum.FenvitoValue.Date < bm.Date;

							// Dates outside both dtBuchungsmonat and dtFolgemonat are refused for
							// non-admins and for any date after fm. Admins may use such dates
							// after confirming, and the message says whether the record will be
							// booked. Answering No throws an empty message, which the catch uses
							// to cancel without a notification.
							if (ucDatum.FenvitoValue.Date.Month != this.dtBuchungsmonat.Month ||
								ucDatum.FenvitoValue.Date.Year != this.dtBuchungsmonat.Year)
								if (ucDatum.FenvitoValue.Date.Month != this.dtFolgemonat.Month ||
									ucDatum.FenvitoValue.Date.Year != this.dtFolgemonat.Year)
									
									if (!this.isAdmin || ucDatum.FenvitoValue.Date > fm.Date)
										throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie das Datum.\n" + "" +
											"Sie können nur Anwesenheiten für den Buchungsmonat bzw. den Folgemonat anlegen."));

									else if (MessageBox.Show(Sprachtools.Translate(
										"Das Datum der Anwesenheit liegt weder im Buchungsmonat, noch im Folgemonat.\r\n\r\n" +
										"Möchten Sie fortfahren?\r\n" +
										(gebucht ? "Die Anwesenheit wird dann als gebucht geführt." : "Die Anwesenheit wird dann als noch nicht gebucht geführt.")),
										Sprachtools.Translate("Achtung"),
										MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
										throw new ApplicationException("");
							

							// Dates before entry or after exit are rejected. A day with no regular
							// working hours needs confirmation, default No, because it would count
							// as overtime.
							if (personal != null)
							{
								if (personal.EintrittsDatum != null && ucDatum.FenvitoValue.Date < personal.EintrittsDatum)
									throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\n" +
										"Das angegebene Datum liegt vor dem Eintrittsdatum des Mitarbeiters."));
								if (personal.AustrittsDatum != null && ucDatum.FenvitoValue.Date > personal.AustrittsDatum)
									throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\n" +
										"Das angegebene Datum liegt nach dem Austrittsdatum des Mitarbeiters."));
								if (personal.Arbeitsstunden(ucDatum.FenvitoValue.Date) == TimeSpan.Zero)
									if (MessageBox.Show(Sprachtools.Translate("Am angegebenen Tag arbeitet der Mitarbeiter nicht regulär.\n" + 
										"Diese Anwesenheit würde als Überstunden gewertet werden.\nMöchten Sie fortfahren?"), Sprachtools.Translate("Achtung"),
										MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
										throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie das Datum."));
							}
							else if (leiharbeiter != null)
							{
								if (leiharbeiter.EintrittsDatum != null && ucDatum.FenvitoValue.Date < leiharbeiter.EintrittsDatum)
									throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\n" +
										"Das angegebene Datum liegt vor dem Eintrittsdatum des Fremdmitarbeiters."));
								if (leiharbeiter.AustrittsDatum != null && ucDatum.FenvitoValue.Date > leiharbeiter.AustrittsDatum)
									throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\n" +
										"Das angegebene Datum liegt nach dem Austrittsdatum des Fremdmitarbeiters."));
								if (leiharbeiter.Arbeitsstunden(ucDatum.FenvitoValue.Date) == TimeSpan.Zero)
									if (MessageBox.Show(Sprachtools.Translate("Am angegebenen Tag arbeitet der Fremdmitarbeiter nicht regulär.\n" +
										"Diese Anwesenheit würde als Überstunden gewertet werden.\nMöchten Sie fortfahren?"), Sprachtools.Translate("Achtung"),
										MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
										throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie das Datum."));
							}
								
							/* bei Änderung zu bereits gespeichertem Datensatz: Falls nur Teile des gespeicherten Datums im Range der Abschlüsse auftauchen,
							 * die Änderung jedoch permanent zu Buche schlagen wird, von und bis in den Zeitkonten bis und von überschreiben. */
							DateTime von = ucUhrzeitVon.Value;
							// Widens the range passed to the time-account update so that it covers
							// both the old and the new times. Old 08:00–16:00 edited to
							// 09:00–15:00 gives von 08:00 and bis 16:00. The year check ignores a
							// stored start of year 1900 or earlier, such as DateTime.MinValue. The
							// end needs no such check because MinValue is never later than the new
							// end.
							if (anwesenheit.UhrzeitVon < ucUhrzeitVon.Value && anwesenheit.UhrzeitVon.Year > 1900)
								von = anwesenheit.UhrzeitVon;
							DateTime bis = ucUhrzeitBis.Value;
							if (anwesenheit.UhrzeitBis > ucUhrzeitBis.Value)
								bis = anwesenheit.UhrzeitBis;

							// The old booked flag is kept so that closings are also refreshed when
							// a booked record is moved to an unbooked date.
							bool warGebucht = anwesenheit.Gebucht;
							anwesenheit.Gebucht = gebucht;
							anwesenheit.Datum = ucDatum.FenvitoValue;
							anwesenheit.UhrzeitVon = ucUhrzeitVon.Value;
							anwesenheit.UhrzeitBis = ucUhrzeitBis.Value;
							anwesenheit.AußerHaus = cbStatus.Checked;
							anwesenheit.Bemerkungen = tbBemerkungen.Text;	
							// Break time comes from the calendar's capacity for this single day;
							// element 1 of the returned array is used.
							if (personal != null)
								anwesenheit.Pausenzeit = Betriebskalender.Betriebskalender.Betriebskalendar.KapazitaetZeitraum(ucDatum.FenvitoValue.Date, ucDatum.FenvitoValue.Date, personal.ID, true)[1];
							else
								anwesenheit.Pausenzeit = Betriebskalender.Betriebskalender.Betriebskalendar.KapazitaetZeitraum(ucDatum.FenvitoValue.Date, ucDatum.FenvitoValue.Date, leiharbeiter.ID, false)[1];
							anwesenheit.Feiertag = Betriebskalender.Feiertage.IsFeiertag(ucDatum.Value, Benutzerverwaltung.User.Current.Mandant.DefaultBundID);
							// The overlap check runs after the fields are assigned but before
							// Save, so a conflict leaves the record object changed but not saved.
							CheckÜberschneidung();
							// From here on the edited record is stored. An exception in the copy
							// loops below still cancels the close, but this save and any copies
							// already made remain.
							anwesenheit.Save();

							if (personal != null)
							{
								int lfdTag = 0;
								DateTime von2 = DateTime.MinValue;
								DateTime bis2 = DateTime.MinValue;

								// Copy modes for employees. Each loop visits the following days
								// and creates a new record only on days with no vacation, sickness
								// or absence, not after the exit date, with an assigned shift,
								// working hours and shift times. A day that already has attendance
								// asks first (default No), and on Yes all of its records are
								// deleted.
								if (raWoche.Checked)
								{
									// Week mode does nothing when the chosen day is a Sunday
									// (DayOfWeek 0).
									if ((int)ucDatum.FenvitoValue.Date.DayOfWeek > 0)
									{
										wertelautschichtmodellübernommen = true;

										FenvitoDate datum = new FenvitoDate(DateTime.MinValue);
										FenvitoDate enddatum = new FenvitoDate(DateTime.MinValue);
										datum = new FenvitoDate(ucDatum.FenvitoValue.Date.AddDays(1));
										enddatum = datum;
										int woTag = (int)enddatum.Date.DayOfWeek;
										// Runs to the coming Sunday. If the next day is a Thursday
										// (4), (7 - 4) % 7 = 3 adds three days. If the next day is
										// already Sunday (0), the modulo gives 0 and only that day
										// is processed.
										enddatum = new FenvitoDate(enddatum.Date.AddDays((7 - woTag) % 7));
										TimeSpan ifrTag = enddatum.Date - datum.Date;
										int diff = ifrTag.Days;
										statdialog = new StatusDialog();
										// The progress maximum is ten times the day span, and each
										// day passes that same span to Schritt.
										statdialog.MaximalWert(Math.Abs(diff) * 10);
										statdialog.Show();
										while (datum.Date <= enddatum.Date)
										{					
											IList bestands_fztn = Fehlzeiten.FehlzeitVorhanden(personal, datum.Date);
											IList anwesenheiten = AnwesenheitListe.AnwesenheitVorhanden(datum.Date, personal);
											if (Urlaubsliste.UStatus(personal, datum.Date) == DateTime.MinValue && 
												KrankListe.KStatus(personal, datum.Date) == DateTime.MinValue && bestands_fztn.Count == 0)
												if (personal.AustrittsDatum == null || datum.Date <= personal.AustrittsDatum)
													if (personal.SchichtZugeordnet(datum.Date, datum.Date) && personal.Arbeitsstunden(datum.Date) != TimeSpan.Zero)
														if (Betriebskalender.Betriebskalender.Betriebskalendar.PersonalToSchicht(datum.Date, personal.ID, ref lfdTag, ref von2, ref bis2, true))
															if (anwesenheiten.Count == 0 || (anwesenheiten.Count > 0 &&
																MessageBox.Show(Sprachtools.Translate("Für diesen Tag wurde bereits Anwesenheit eingetragen.\nMöchten Sie die Daten überschreiben?"), 
																Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
															{
																foreach (string alteid in anwesenheiten)
																{
																	Anwesenheit a = new Anwesenheit(personal, int.Parse(alteid));
																	a.Delete();
																}
															Anwesenheit anw = new Anwesenheit(personal);
															// Each copy is a new record for that day; the loops
															// never change the edited record itself.
															anw.Datum = new FenvitoDate(datum.Date);
															anw.UhrzeitVon = (cbLautSchichtmodell.Checked ? von2 : ucUhrzeitVon.Value);
															anw.UhrzeitBis = (cbLautSchichtmodell.Checked ? bis2 : ucUhrzeitBis.Value);
															anw.AußerHaus = cbStatus.Checked;
															anw.Bemerkungen = tbBemerkungen.Text;
															anw.Pausenzeit = Betriebskalender.Betriebskalender.Betriebskalendar.KapazitaetZeitraum(datum.Date, datum.Date, this.personal.ID, true)[1];
															anw.Save();
														}

										// The date advances after the checks whether or not a
										// record was created, so skipped days still move the loop
										// and the progress display.
										datum = new FenvitoDate(datum.Date.AddDays(1));
										statdialog.UpdateTextBox("Datum: " + datum.Date.ToShortDateString());
										statdialog.Schritt(diff);
										}
									statdialog.Close();
									}
								}


								else if (raMonat.Checked)
								{
									// Month mode runs from the day after the chosen date to the
									// last day of its month. Choosing the 29th of a 30-day month
									// processes only the 30th. Choosing the last day processes
									// nothing, because the month check fails at once.
									wertelautschichtmodellübernommen = true;

									int month = ucDatum.FenvitoValue.Date.Month;
									int year = ucDatum.FenvitoValue.Date.Year;
									FenvitoDate datum = new FenvitoDate(DateTime.MinValue);
									datum = new FenvitoDate(ucDatum.FenvitoValue.Date.AddDays(1));
									int dummyDay = ucDatum.FenvitoValue.Date.Day;
									int tageimmonat = DateTime.DaysInMonth(year, month);
									int bisTagEnde = tageimmonat - dummyDay;
									statdialog = new StatusDialog();
									statdialog.MaximalWert(Math.Abs(bisTagEnde) * 10);
									statdialog.Show();
									// The month comparison stops the loop at the month boundary;
									// the day check alone would not, since day numbers start again
									// at 1.
									while (datum.Date.Day <= tageimmonat && month == datum.Date.Month)
									{					
										IList bestands_fztn = Fehlzeiten.FehlzeitVorhanden(personal, datum.Date);
										IList anwesenheiten = AnwesenheitListe.AnwesenheitVorhanden(datum.Date, personal);
										if (Urlaubsliste.UStatus(personal, datum.Date) == DateTime.MinValue && 
											KrankListe.KStatus(personal, datum.Date) == DateTime.MinValue && bestands_fztn.Count == 0)
											if (personal.AustrittsDatum == null || datum.Date <= personal.AustrittsDatum)
												if (personal.SchichtZugeordnet(datum.Date, datum.Date) && personal.Arbeitsstunden(datum.Date) != TimeSpan.Zero)
													if (Betriebskalender.Betriebskalender.Betriebskalendar.PersonalToSchicht(datum.Date, personal.ID, ref lfdTag, ref von2, ref bis2, true))
														if (anwesenheiten.Count == 0 || (anwesenheiten.Count > 0 &&
															MessageBox.Show(Sprachtools.Translate("Für diesen Tag wurde bereits Anwesenheit eingetragen.\nMöchten Sie die Daten überschreiben?"), 
															Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
														{
															foreach (string alteid in anwesenheiten)
															{
																Anwesenheit a = new Anwesenheit(personal, int.Parse(alteid));
																a.Delete();
															}
															Anwesenheit anw = new Anwesenheit(personal);
															anw.Datum = new FenvitoDate(datum.Date);
															anw.UhrzeitVon = (cbLautSchichtmodell.Checked ? von2 : ucUhrzeitVon.Value);
															anw.UhrzeitBis = (cbLautSchichtmodell.Checked ? bis2 : ucUhrzeitBis.Value);
															anw.AußerHaus = cbStatus.Checked;
															anw.Bemerkungen = tbBemerkungen.Text;
															anw.Pausenzeit = Betriebskalender.Betriebskalender.Betriebskalendar.KapazitaetZeitraum(datum.Date, datum.Date, this.personal.ID, true)[1];
															anw.Save();
														}

										datum = new FenvitoDate(datum.Date.AddDays(1));
										statdialog.UpdateTextBox("Datum: " + datum.Date.ToShortDateString());
										statdialog.Schritt(bisTagEnde);
									}
									statdialog.Close();
								}
								else if (raDatum.Checked)
								{
									// Date mode needs an end date. It covers the day after the
									// chosen date through the end date, inclusive, so an end date
									// on or before the chosen date creates nothing.
									if (ucdatebiszum.FenvitoValue == null)
										throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie das Enddatum ein"));
									wertelautschichtmodellübernommen = true;

									FenvitoDate datum = new FenvitoDate(DateTime.MinValue);
									datum = new FenvitoDate(ucDatum.FenvitoValue.Date.AddDays(1));
									// diff is negative when the end date is earlier than the next
									// day; Math.Abs keeps the progress maximum non-negative.
									TimeSpan ifrTag = ucdatebiszum.FenvitoValue.Date - datum.Date;
									int diff = ifrTag.Days;
									statdialog = new StatusDialog();
									statdialog.MaximalWert(Math.Abs(diff) * 10);
									statdialog.Show();
									while (datum.Date <= ucdatebiszum.FenvitoValue.Date)
									{					
										IList bestands_fztn = Fehlzeiten.FehlzeitVorhanden(personal, datum.Date);
										IList anwesenheiten = AnwesenheitListe.AnwesenheitVorhanden(datum.Date, personal);
										if (Urlaubsliste.UStatus(personal, datum.Date) == DateTime.MinValue && 
											KrankListe.KStatus(personal, datum.Date) == DateTime.MinValue && bestands_fztn.Count == 0)
											if (personal.AustrittsDatum == null || datum.Date <= personal.AustrittsDatum)
												if (personal.SchichtZugeordnet(datum.Date, datum.Date) && personal.Arbeitsstunden(datum.Date) != TimeSpan.Zero)
													if (Betriebskalender.Betriebskalender.Betriebskalendar.PersonalToSchicht(datum.Date, personal.ID, ref lfdTag, ref von2, ref bis2, true))
														if (anwesenheiten.Count == 0 || (anwesenheiten.Count > 0 &&
															MessageBox.Show(Sprachtools.Translate("Für diesen Tag wurde bereits Anwesenheit eingetragen.\nMöchten Sie die Daten überschreiben?"), 
															Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
														{
															foreach (string alteid in anwesenheiten)
															{
																Anwesenheit a = new Anwesenheit(personal, int.Parse(alteid));
																a.Delete();
															}
															Anwesenheit anw = new Anwesenheit(personal);
															anw.Datum = new FenvitoDate(datum.Date);
															anw.UhrzeitVon = (cbLautSchichtmodell.Checked ? von2 : ucUhrzeitVon.Value);
															anw.UhrzeitBis = (cbLautSchichtmodell.Checked ? bis2 : ucUhrzeitBis.Value);
															anw.AußerHaus = cbStatus.Checked;
															anw.Bemerkungen = tbBemerkungen.Text;
															anw.Pausenzeit = Betriebskalender.Betriebskalender.Betriebskalendar.KapazitaetZeitraum(datum.Date, datum.Date, this.personal.ID, true)[1];
															anw.Save();
														}

										datum = new FenvitoDate(datum.Date.AddDays(1));
										statdialog.UpdateTextBox("Datum: " + datum.Date.ToShortDateString());
										statdialog.Schritt(diff);
									}
									statdialog.Close();
								}
							}
							else if (leiharbeiter != null)
							{
								// Copy modes for temporary workers follow the employee ones but
								// skip the vacation, sickness and absence checks and call the
								// calendar with false.
								int lfdTag = 0;
								DateTime von2 = DateTime.MinValue;
								DateTime bis2 = DateTime.MinValue;

								if (raWoche.Checked)
								{
									if ((int)ucDatum.FenvitoValue.Date.DayOfWeek > 0)
									{
										wertelautschichtmodellübernommen = true;
								
										FenvitoDate datum = new FenvitoDate(DateTime.MinValue);
										FenvitoDate enddatum = new FenvitoDate(DateTime.MinValue);
										datum = new FenvitoDate(ucDatum.FenvitoValue.Date.AddDays(1));
										enddatum = datum;
										int woTag = (int)enddatum.Date.DayOfWeek;
										// Same Sunday-bounded range as for employees: (7 - weekday
										// of next day) % 7 days are added.
										enddatum = new FenvitoDate(enddatum.Date.AddDays((7 - woTag) % 7));
										TimeSpan ifrTag = enddatum.Date - datum.Date;
										int diff = ifrTag.Days;
										statdialog = new StatusDialog();
										statdialog.MaximalWert(Math.Abs(diff) * 10);
										statdialog.Show();
										while (datum.Date <= enddatum.Date)
										{					
											IList anwesenheiten = AnwesenheitListe.AnwesenheitVorhanden(datum.Date, leiharbeiter);
											if (leiharbeiter.AustrittsDatum == null || datum.Date <= leiharbeiter.AustrittsDatum)
												if (leiharbeiter.SchichtZugeordnet(datum.Date, datum.Date) && leiharbeiter.Arbeitsstunden(datum.Date) != TimeSpan.Zero)
													if (Betriebskalender.Betriebskalender.Betriebskalendar.PersonalToSchicht(datum.Date, leiharbeiter.ID, ref lfdTag, ref von2, ref bis2, false))
														if (anwesenheiten.Count == 0 || (anwesenheiten.Count > 0 && 
															MessageBox.Show(Sprachtools.Translate("Für diesen Tag wurde bereits Anwesenheit eingetragen.\nMöchten Sie die Daten überschreiben?"), 
															Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
														{
															foreach (string alteid in anwesenheiten)
															{
																Anwesenheit a = new Anwesenheit(leiharbeiter, int.Parse(alteid));
																a.Delete();
															}
															Anwesenheit anw = new Anwesenheit(leiharbeiter);
															anw.Datum = new FenvitoDate(datum.Date);
															anw.UhrzeitVon = (cbLautSchichtmodell.Checked ? von2 : ucUhrzeitVon.Value);
															anw.UhrzeitBis = (cbLautSchichtmodell.Checked ? bis2 : ucUhrzeitBis.Value);
															anw.AußerHaus = cbStatus.Checked;
															anw.Bemerkungen = tbBemerkungen.Text;
															anw.Pausenzeit = Betriebskalender.Betriebskalender.Betriebskalendar.KapazitaetZeitraum(datum.Date, datum.Date, this.leiharbeiter.ID, false)[1];
															anw.Save();
														}

											datum = new FenvitoDate(datum.Date.AddDays(1));
											statdialog.UpdateTextBox("Datum: " + datum.Date.ToShortDateString());
											statdialog.Schritt(diff);
										}
										statdialog.Close();
									}
								}


								else if (raMonat.Checked)
								{
									wertelautschichtmodellübernommen = true;

									int month = ucDatum.FenvitoValue.Date.Month;
									int year = ucDatum.FenvitoValue.Date.Year;
									FenvitoDate datum = new FenvitoDate(DateTime.MinValue);
									datum = new FenvitoDate(ucDatum.FenvitoValue.Date.AddDays(1));
									int dummyDay = ucDatum.FenvitoValue.Date.Day;
									int tageimmonat = DateTime.DaysInMonth(year, month);
									int bisTagEnde = tageimmonat - dummyDay;
									statdialog = new StatusDialog();
									statdialog.MaximalWert(Math.Abs(bisTagEnde) * 10);
									statdialog.Show();
									// Stops at the end of the chosen month; choosing the month's
									// last day creates no copies.
									while (datum.Date.Day <= tageimmonat && month == datum.Date.Month)
									{					
										IList anwesenheiten = AnwesenheitListe.AnwesenheitVorhanden(datum.Date, leiharbeiter);
										if (leiharbeiter.AustrittsDatum == null || datum.Date <= leiharbeiter.AustrittsDatum)
											if (leiharbeiter.SchichtZugeordnet(datum.Date, datum.Date) && leiharbeiter.Arbeitsstunden(datum.Date) != TimeSpan.Zero)
												if (Betriebskalender.Betriebskalender.Betriebskalendar.PersonalToSchicht(datum.Date, leiharbeiter.ID, ref lfdTag, ref von2, ref bis2, false))
													if (anwesenheiten.Count == 0 || (anwesenheiten.Count > 0 && 
													 MessageBox.Show(Sprachtools.Translate("Für diesen Tag wurde bereits Anwesenheit eingetragen.\nMöchten Sie die Daten überschreiben?"), 
													 Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
													{
														foreach (string alteid in anwesenheiten)
														{
															Anwesenheit a = new Anwesenheit(leiharbeiter, int.Parse(alteid));
															a.Delete();
														}
														Anwesenheit anw = new Anwesenheit(leiharbeiter);
														anw.Datum = new FenvitoDate(datum.Date);
														anw.UhrzeitVon = (cbLautSchichtmodell.Checked ? von2 : ucUhrzeitVon.Value);
														anw.UhrzeitBis = (cbLautSchichtmodell.Checked ? bis2 : ucUhrzeitBis.Value);
														anw.AußerHaus = cbStatus.Checked;
														anw.Bemerkungen = tbBemerkungen.Text;
														anw.Pausenzeit = Betriebskalender.Betriebskalender.Betriebskalendar.KapazitaetZeitraum(datum.Date, datum.Date, this.leiharbeiter.ID, false)[1];
														anw.Save();
													}

										datum = new FenvitoDate(datum.Date.AddDays(1));
										statdialog.UpdateTextBox("Datum: " + datum.Date.ToShortDateString());
										statdialog.Schritt(bisTagEnde);
									}
									statdialog.Close();
								}
								else if (raDatum.Checked)
								{
									// Throwing here cancels the close, but the edited record has
									// already been saved above.
									if (ucdatebiszum.FenvitoValue == null)
										throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie das Enddatum ein"));
									wertelautschichtmodellübernommen = true;

									FenvitoDate datum = new FenvitoDate(DateTime.MinValue);
									datum = new FenvitoDate(ucDatum.FenvitoValue.Date.AddDays(1));
									TimeSpan ifrTag = ucdatebiszum.FenvitoValue.Date - datum.Date;
									int diff = ifrTag.Days;
									statdialog = new StatusDialog();
									statdialog.MaximalWert(Math.Abs(diff) * 10);
									statdialog.Show();
									// Inclusive end date; each day passes diff to Schritt for the
									// progress display.
									while (datum.Date <= ucdatebiszum.FenvitoValue.Date)
									{					
										IList anwesenheiten = AnwesenheitListe.AnwesenheitVorhanden(datum.Date, leiharbeiter);
										if (leiharbeiter.AustrittsDatum == null || datum.Date <= leiharbeiter.AustrittsDatum)
											if (leiharbeiter.SchichtZugeordnet(datum.Date, datum.Date) && leiharbeiter.Arbeitsstunden(datum.Date) != TimeSpan.Zero)
												if (Betriebskalender.Betriebskalender.Betriebskalendar.PersonalToSchicht(datum.Date, leiharbeiter.ID, ref lfdTag, ref von2, ref bis2, false))
													if (anwesenheiten.Count == 0 || (anwesenheiten.Count > 0 && 
														MessageBox.Show(Sprachtools.Translate("Für diesen Tag wurde bereits Anwesenheit eingetragen.\nMöchten Sie die Daten überschreiben?"), 
														Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
													{
														foreach (string alteid in anwesenheiten)
														{
															Anwesenheit a = new Anwesenheit(leiharbeiter, int.Parse(alteid));
															a.Delete();
														}
														Anwesenheit anw = new Anwesenheit(leiharbeiter);
														anw.Datum = new FenvitoDate(datum.Date);
														anw.UhrzeitVon = (cbLautSchichtmodell.Checked ? von2 : ucUhrzeitVon.Value);
														anw.UhrzeitBis = (cbLautSchichtmodell.Checked ? bis2 : ucUhrzeitBis.Value);
														anw.AußerHaus = cbStatus.Checked;
														anw.Bemerkungen = tbBemerkungen.Text;
														anw.Pausenzeit = Betriebskalender.Betriebskalender.Betriebskalendar.KapazitaetZeitraum(datum.Date, datum.Date, this.leiharbeiter.ID, false)[1];
														anw.Save();
													}

										datum = new FenvitoDate(datum.Date.AddDays(1));
										statdialog.UpdateTextBox("Datum: " + datum.Date.ToShortDateString());
										statdialog.Schritt(diff);
									}
									statdialog.Close();
								}
							}
							
							// Closings are refreshed over the widened von–bis range when the
							// record is booked now or was booked before.
							if (gebucht || warGebucht)
							{
								if (personal != null)
									Zeitkonto.AktualisiereAbschlüsse(von, bis, personal);
								else if (leiharbeiter != null)
									Zeitkonto.AktualisiereAbschlüsse(von, bis, leiharbeiter);
							}
						} 
						catch (Exception ex)
						{
							// Any exception lands here, not only ApplicationException. The
							// progress window is closed, a message is shown unless it is empty
							// (the silent cancel from the admin confirmation), and the close is
							// cancelled.
							if (statdialog!=null) statdialog.Close();
							if (ex.Message!="") 
							{
								FenvitoEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
							}
							e.Cancel=true;
						}
					}	
				}
			}
		}

		/// <summary>
		/// Releases the components container, when one exists, before the base form disposes
		/// itself.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}		
	}
}
