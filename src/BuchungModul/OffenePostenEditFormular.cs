/*
 * Shows one open item in an edit dialog and writes the edited document numbers, discount amounts
 * and due dates back to it. The constructor builds the controls, puts the item into edit mode and
 * fills the fields with MaskenLaden. OK runs Speichern, which copies the fields into the item,
 * calls Save and closes the dialog with OK. Abbrechen closes with Cancel and copies nothing.
 * OnClosed ends edit mode on every close path, so the item field is shared from construction to
 * close.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Stammdaten;
using Fenvito.Data;
using Fenvito.Globalization;
using FiBuModul;
using WaWi;
using Benutzerverwaltung;
using FormularModul;
using BuchungModul;



namespace BuchungModul
{
	/// <summary>
	/// Zusammenfassung für OffenePostenEditFormular.
	/// </summary>
	public class OffenePostenEditFormular : FenvitoBaseDialog
	{
		/// <summary>
		/// Designer controls: InitializeComponent creates them, MaskenLaden fills them, and
		/// Speichern reads back only the document-number, discount and date fields.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buBuchen;
		private WindowsControlLibrary.FenvitoLabel label23;
		private WindowsControlLibrary.FenvitoDatePicker dateBelegdatum;
		private FiBuModul.BetragAnzeigePicker ucUrOP;
		private WindowsControlLibrary.FenvitoLabel label22;
		private WindowsControlLibrary.FenvitoTextBox tbNameKunde;
		private WindowsControlLibrary.FenvitoLabel label8;
		private WindowsControlLibrary.FenvitoTextBox tbKundenNr;
		private WindowsControlLibrary.FenvitoLabel label24;
		private WindowsControlLibrary.FenvitoDatePicker dateSkonto2;
		private WindowsControlLibrary.FenvitoDatePicker dateSkonto1;
		private WindowsControlLibrary.DecimalTextBox tbSkonto2;
		private FiBuModul.BetragAnzeigePicker ucBetrag;
		private WindowsControlLibrary.FenvitoTextBox tbBeleg2;
		private WindowsControlLibrary.FenvitoLabel label17;
		private WindowsControlLibrary.FenvitoLabel label15;
		private WindowsControlLibrary.FenvitoDatePicker dateOhneSkonto;
		private WindowsControlLibrary.FenvitoLabel label14;
		private WindowsControlLibrary.FenvitoLabel label13;
		private WindowsControlLibrary.DecimalTextBox tbSkonto1;
		private WindowsControlLibrary.FenvitoLabel label12;
		private WindowsControlLibrary.FenvitoLabel label11;
		private WindowsControlLibrary.FenvitoTextBox tbBeleg1;
		private WindowsControlLibrary.FenvitoLabel label16;
		private System.Windows.Forms.Button buAbbrechen;
		
		
		
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		OffenePosten aktOP;
		User user;


		/// <summary>
		/// Dialog for editing one open item. The caller hands over the item; it is read here and
		/// written back only when saving succeeds.
		/// </summary>
		public OffenePostenEditFormular(User user,OffenePosten aktOP)
		{
			
			// This must come first, because MaskenLaden writes into controls that do not exist
			// until InitializeComponent creates them.
			InitializeComponent();
			this.user=user;
			this.aktOP=aktOP;
			// Editiermodus must run before the fields are filled. OnClosed always calls
			// LeaveEditmode, so every close path ends edit mode, including cancel and close
			// without saving.
			Editiermodus(true);
			MaskenLaden();


		}
		void MaskenLaden()
		{
			// Geschäftspartner and its Firmenname are dereferenced here, so an item without a
			// partner makes the constructor throw.
			tbKundenNr.Text=aktOP.Geschäftspartner.KontoNr.ToString();
			tbNameKunde.Text=aktOP.Geschäftspartner.Firmenname.ToString();
			// Partner number and name are only shown, never written back by Speichern.
			tbKundenNr.Protected=true;
			tbNameKunde.Protected=true;
			// The original item amount is shown as credit turnover minus debit turnover. For
			// example, 500 credit and 1,200 debit display as -700.
			ucUrOP.Betrag=aktOP.UmsatzHaben-aktOP.UmsatzSoll;
			// The remaining amount is display only: ucBetrag has no tab stop, and Speichern never
			// writes it back.
			ucBetrag.Betrag=aktOP.Restbetrag;
			
			
			tbBeleg1.Text=aktOP.BelegNr1;
			tbBeleg2.Text=aktOP.BelegNr2;
			dateOhneSkonto.FenvitoValue=aktOP.DatumOhneSkonto;
			dateSkonto1.FenvitoValue=aktOP.DatumMitSkonto1;
			dateSkonto2.FenvitoValue=aktOP.DatumMitSkonto2;
			// The date pickers allow empty values (AllowEmpty), so an empty item date can be shown
			// and later saved as empty.
			dateBelegdatum.FenvitoValue=aktOP.DatumBeleg;
			
			tbSkonto1.Value=aktOP.SkontoBetrag1;
			tbSkonto2.Value=aktOP.SkontoBetrag2;
			//Focussetzung auf den Beleg1
			tbBeleg1.Focus();



		}

		/// <summary>
		/// Bereinigung nach Verwendung.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are released only on explicit disposal, not when called from a finalizer.
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label23 = new WindowsControlLibrary.FenvitoLabel();
			this.dateBelegdatum = new WindowsControlLibrary.FenvitoDatePicker();
			this.ucUrOP = new FiBuModul.BetragAnzeigePicker();
			this.label22 = new WindowsControlLibrary.FenvitoLabel();
			this.tbNameKunde = new WindowsControlLibrary.FenvitoTextBox();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.tbKundenNr = new WindowsControlLibrary.FenvitoTextBox();
			this.label24 = new WindowsControlLibrary.FenvitoLabel();
			this.dateSkonto2 = new WindowsControlLibrary.FenvitoDatePicker();
			this.dateSkonto1 = new WindowsControlLibrary.FenvitoDatePicker();
			this.tbSkonto2 = new WindowsControlLibrary.DecimalTextBox();
			this.ucBetrag = new FiBuModul.BetragAnzeigePicker();
			this.tbBeleg2 = new WindowsControlLibrary.FenvitoTextBox();
			this.label17 = new WindowsControlLibrary.FenvitoLabel();
			this.label15 = new WindowsControlLibrary.FenvitoLabel();
			this.dateOhneSkonto = new WindowsControlLibrary.FenvitoDatePicker();
			this.label14 = new WindowsControlLibrary.FenvitoLabel();
			this.label13 = new WindowsControlLibrary.FenvitoLabel();
			this.tbSkonto1 = new WindowsControlLibrary.DecimalTextBox();
			this.label12 = new WindowsControlLibrary.FenvitoLabel();
			this.label11 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBeleg1 = new WindowsControlLibrary.FenvitoTextBox();
			this.label16 = new WindowsControlLibrary.FenvitoLabel();
			this.buBuchen = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label23);
			this.groupBox1.Controls.Add(this.dateBelegdatum);
			this.groupBox1.Controls.Add(this.ucUrOP);
			this.groupBox1.Controls.Add(this.label22);
			this.groupBox1.Controls.Add(this.tbNameKunde);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.tbKundenNr);
			this.groupBox1.Controls.Add(this.label24);
			this.groupBox1.Controls.Add(this.dateSkonto2);
			this.groupBox1.Controls.Add(this.dateSkonto1);
			this.groupBox1.Controls.Add(this.tbSkonto2);
			this.groupBox1.Controls.Add(this.ucBetrag);
			this.groupBox1.Controls.Add(this.tbBeleg2);
			this.groupBox1.Controls.Add(this.label17);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.dateOhneSkonto);
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.tbSkonto1);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.tbBeleg1);
			this.groupBox1.Controls.Add(this.label16);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(576, 208);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(304, 80);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(112, 21);
			this.label23.TabIndex = 84;
			this.label23.Text = "Belegdatum";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateBelegdatum
			// 
			this.dateBelegdatum.AllowEmpty = true;
			this.dateBelegdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateBelegdatum.LeftAllign = false;
			this.dateBelegdatum.Location = new System.Drawing.Point(432, 80);
			this.dateBelegdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBelegdatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateBelegdatum.Name = "dateBelegdatum";
			this.dateBelegdatum.Protected = false;
			this.dateBelegdatum.Size = new System.Drawing.Size(88, 24);
			this.dateBelegdatum.TabIndex = 4;
			// 
			// ucUrOP
			// 
			this.ucUrOP.Betrag = 0;
			this.ucUrOP.Location = new System.Drawing.Point(120, 80);
			this.ucUrOP.Name = "ucUrOP";
			this.ucUrOP.Protected = false;
			this.ucUrOP.Size = new System.Drawing.Size(160, 24);
			this.ucUrOP.TabIndex = 84;
			this.ucUrOP.TabStop = false;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(8, 80);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(64, 21);
			this.label22.TabIndex = 83;
			this.label22.Text = "Urspr.OP";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbNameKunde
			// 
			this.tbNameKunde.BackColor = System.Drawing.SystemColors.Window;
			this.tbNameKunde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tbNameKunde.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNameKunde.Location = new System.Drawing.Point(200, 18);
			this.tbNameKunde.Name = "tbNameKunde";
			this.tbNameKunde.Protected = false;
			this.tbNameKunde.Size = new System.Drawing.Size(320, 21);
			this.tbNameKunde.TabForwardHandling = true;
			this.tbNameKunde.TabIndex = 1;
			this.tbNameKunde.Text = "";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 18);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(112, 21);
			this.label8.TabIndex = 82;
			this.label8.Text = "Geschäftspartner";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKundenNr
			// 
			this.tbKundenNr.BackColor = System.Drawing.SystemColors.Window;
			this.tbKundenNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKundenNr.Location = new System.Drawing.Point(120, 18);
			this.tbKundenNr.Name = "tbKundenNr";
			this.tbKundenNr.Protected = false;
			this.tbKundenNr.Size = new System.Drawing.Size(80, 21);
			this.tbKundenNr.TabForwardHandling = true;
			this.tbKundenNr.TabIndex = 0;
			this.tbKundenNr.Text = "";
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(304, 176);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(112, 21);
			this.label24.TabIndex = 78;
			this.label24.Text = "Fällig mit Skonto2";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateSkonto2
			// 
			this.dateSkonto2.AllowEmpty = true;
			this.dateSkonto2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateSkonto2.LeftAllign = false;
			this.dateSkonto2.Location = new System.Drawing.Point(432, 176);
			this.dateSkonto2.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateSkonto2.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateSkonto2.Name = "dateSkonto2";
			this.dateSkonto2.Protected = false;
			this.dateSkonto2.Size = new System.Drawing.Size(88, 26);
			this.dateSkonto2.TabIndex = 9;
			// 
			// dateSkonto1
			// 
			this.dateSkonto1.AllowEmpty = true;
			this.dateSkonto1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateSkonto1.LeftAllign = false;
			this.dateSkonto1.Location = new System.Drawing.Point(432, 144);
			this.dateSkonto1.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateSkonto1.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateSkonto1.Name = "dateSkonto1";
			this.dateSkonto1.Protected = false;
			this.dateSkonto1.Size = new System.Drawing.Size(86, 24);
			this.dateSkonto1.TabIndex = 7;
			// 
			// tbSkonto2
			// 
			this.tbSkonto2.BackColor = System.Drawing.SystemColors.Window;
			this.tbSkonto2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSkonto2.Format = "n2";
			this.tbSkonto2.Location = new System.Drawing.Point(120, 176);
			this.tbSkonto2.MaxValue = new System.Decimal(new int[] {
																																 1316134902,
																																 2328,
																																 0,
																																 65536});
			this.tbSkonto2.MinValue = new System.Decimal(new int[] {
																																 0,
																																 0,
																																 0,
																																 0});
			this.tbSkonto2.Name = "tbSkonto2";
			this.tbSkonto2.Protected = false;
			this.tbSkonto2.Size = new System.Drawing.Size(120, 21);
			this.tbSkonto2.TabForwardHandling = true;
			this.tbSkonto2.TabIndex = 8;
			this.tbSkonto2.Text = "0,00";
			this.tbSkonto2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbSkonto2.Value = new System.Decimal(new int[] {
																														0,
																														0,
																														0,
																														0});
			// 
			// ucBetrag
			// 
			this.ucBetrag.Betrag = 0;
			this.ucBetrag.Location = new System.Drawing.Point(120, 112);
			this.ucBetrag.Name = "ucBetrag";
			this.ucBetrag.Protected = false;
			this.ucBetrag.Size = new System.Drawing.Size(160, 24);
			this.ucBetrag.TabIndex = 85;
			this.ucBetrag.TabStop = false;
			// 
			// tbBeleg2
			// 
			this.tbBeleg2.BackColor = System.Drawing.SystemColors.Window;
			this.tbBeleg2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBeleg2.Location = new System.Drawing.Point(368, 48);
			this.tbBeleg2.Name = "tbBeleg2";
			this.tbBeleg2.Protected = false;
			this.tbBeleg2.Size = new System.Drawing.Size(152, 21);
			this.tbBeleg2.TabForwardHandling = true;
			this.tbBeleg2.TabIndex = 3;
			this.tbBeleg2.Text = "";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(304, 48);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(112, 21);
			this.label17.TabIndex = 77;
			this.label17.Text = "Belegnr. 2";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(304, 112);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(112, 21);
			this.label15.TabIndex = 76;
			this.label15.Text = "Fällig ohne Skonto";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateOhneSkonto
			// 
			this.dateOhneSkonto.AllowEmpty = true;
			this.dateOhneSkonto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateOhneSkonto.LeftAllign = false;
			this.dateOhneSkonto.Location = new System.Drawing.Point(432, 112);
			this.dateOhneSkonto.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateOhneSkonto.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateOhneSkonto.Name = "dateOhneSkonto";
			this.dateOhneSkonto.Protected = false;
			this.dateOhneSkonto.Size = new System.Drawing.Size(88, 24);
			this.dateOhneSkonto.TabIndex = 5;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 176);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(112, 21);
			this.label14.TabIndex = 75;
			this.label14.Text = "Skonto2";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 144);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(112, 21);
			this.label13.TabIndex = 74;
			this.label13.Text = "Skonto1";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSkonto1
			// 
			this.tbSkonto1.BackColor = System.Drawing.SystemColors.Window;
			this.tbSkonto1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSkonto1.Format = "n2";
			this.tbSkonto1.Location = new System.Drawing.Point(120, 144);
			this.tbSkonto1.MaxValue = new System.Decimal(new int[] {
																																 1316134902,
																																 2328,
																																 0,
																																 65536});
			this.tbSkonto1.MinValue = new System.Decimal(new int[] {
																																 0,
																																 0,
																																 0,
																																 0});
			this.tbSkonto1.Name = "tbSkonto1";
			this.tbSkonto1.Protected = false;
			this.tbSkonto1.Size = new System.Drawing.Size(120, 21);
			this.tbSkonto1.TabForwardHandling = true;
			this.tbSkonto1.TabIndex = 6;
			this.tbSkonto1.Text = "0,00";
			this.tbSkonto1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbSkonto1.Value = new System.Decimal(new int[] {
																														0,
																														0,
																														0,
																														0});
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(304, 144);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(112, 21);
			this.label12.TabIndex = 73;
			this.label12.Text = "Fällig mit Skonto1";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 112);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(112, 21);
			this.label11.TabIndex = 71;
			this.label11.Text = "OP - Betrag";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBeleg1
			// 
			this.tbBeleg1.BackColor = System.Drawing.SystemColors.Window;
			this.tbBeleg1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBeleg1.Location = new System.Drawing.Point(120, 48);
			this.tbBeleg1.Name = "tbBeleg1";
			this.tbBeleg1.Protected = false;
			this.tbBeleg1.Size = new System.Drawing.Size(160, 21);
			this.tbBeleg1.TabForwardHandling = true;
			this.tbBeleg1.TabIndex = 2;
			this.tbBeleg1.Text = "";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 48);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(112, 21);
			this.label16.TabIndex = 72;
			this.label16.Text = "Belegnr. 1";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buBuchen
			// 
			this.buBuchen.DialogResult = System.Windows.Forms.DialogResult.None;
			this.buBuchen.Location = new System.Drawing.Point(376, 216);
			this.buBuchen.Name = "buBuchen";
			this.buBuchen.Size = new System.Drawing.Size(77, 24);
			this.buBuchen.TabIndex = 1;
			this.buBuchen.Text = "OK";
			this.buBuchen.Click += new System.EventHandler(this.buBuchen_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(470, 216);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// OffenePostenEditFormular
			// 
			this.AcceptButton = this.buBuchen;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(576, 247);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buBuchen);
			this.Controls.Add(this.groupBox1);
			this.Name = "OffenePostenEditFormular";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Offene Posten bearbeiten";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// The only path that copies form values into the item. Copying and Save happen inside one
		/// try block.
		/// </summary>
		private void Speichern() 
		{
			try
			{
				
				// These fields are copied one after another, so an ApplicationException raised
				// partway through leaves the earlier properties already changed.
				aktOP.SkontoBetrag1=tbSkonto1.Value;
				aktOP.SkontoBetrag2=tbSkonto2.Value;
				aktOP.DatumOhneSkonto=dateOhneSkonto.FenvitoValue;
				aktOP.DatumMitSkonto1=dateSkonto1.FenvitoValue;
				aktOP.DatumMitSkonto2=dateSkonto2.FenvitoValue;
				aktOP.DatumBeleg=dateBelegdatum.FenvitoValue;;
				aktOP.BelegNr1=tbBeleg1.Text;
				aktOP.BelegNr2=tbBeleg2.Text;

				// If Save throws an ApplicationException, the message is shown and the dialog
				// stays open. The item's properties still hold the values already copied from the
				// form. Other exception types are not caught here.
				aktOP.Save();
				// DialogResult is set explicitly, so the caller sees OK only after Save has
				// returned.
				DialogResult=DialogResult.OK;	
				// Close raises OnClosed, which ends edit mode after a successful save.
				Close();
			}
			catch(ApplicationException e)
			{
				// The dialog remains open, so the user can correct the fields and press OK again.
				MessageBox.Show(e.Message,Sprachtools.Translate("Achtung"),MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}
		/// <summary>
		/// Runs for OK, Abbrechen and closing the window alike.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			// Edit mode ends before base.OnClosed notifies any Closed subscribers.
			aktOP.LeaveEditmode();
			base.OnClosed(e);
		}

		/// <summary>
		/// The designer gives this button DialogResult.None, so a click never closes the form by
		/// itself; only a successful Speichern closes it.
		/// </summary>
		private void buBuchen_Click(object sender, System.EventArgs e)
		{
			Speichern();
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			// No field is copied here, so the item keeps the values it had when the dialog opened.
			DialogResult=DialogResult.Cancel;
			Close();
		}
	}
}
