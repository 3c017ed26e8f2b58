/*
 * A print dialog that takes a page range, current page, page count, printer name, collation and
 * copy count, clamps them to valid ranges and shows them in its controls. The caller reads the
 * results back from the public fields once the dialog returns OK. btOK_Click turns the control
 * states back into those fields and closes the form; the configurable apply key runs the same
 * path. ShowFaxnummer can reveal an extra fax number box, whose text the Faxnummer property reads
 * and writes. Escape, or the cancel button through its DialogResult, ends the dialog with Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace FormularModul
{
	public class FormularDruck : System.Windows.Forms.Form
	{
		/// <summary>
		/// These fields start from the constructor arguments after clamping and are overwritten by
		/// btOK_Click when the user confirms.
		/// </summary>
		public int currPage;
		public int firstPageSel;
		public int lastPageSel;
		public bool allPages;
		public bool collate;
		public short copies;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.RadioButton rbAlles;
		private System.Windows.Forms.RadioButton rbCurrPage;
		private System.Windows.Forms.RadioButton rbVonBis;
		private System.Windows.Forms.Label lbDruckerName;
		private WindowsControlLibrary.DecimalTextBox dtbLastPage;
		private WindowsControlLibrary.DecimalTextBox dtbFirstPage;
		private WindowsControlLibrary.FenvitoCheckBox ckbSortieren;
		internal System.Windows.Forms.NumericUpDown nudExemplare;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox gbFax;
		private WindowsControlLibrary.FenvitoLabel laFaxnummer;
		private WindowsControlLibrary.FenvitoTextBox tbFaxnummer;
		private System.ComponentModel.Container components = null;

		public FormularDruck(int FirstPage, int LastPage, int CurrPage, int Pages, string PrinterName, bool Collate, short Copies)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The fax group starts hidden, so its height is taken off the form; ShowFaxnummer adds
			// it back. The maximum keeps this height and allows up to twice the width.
			this.Size = new Size(Size.Width, Size.Height - gbFax.Size.Height);
			this.MaximumSize = new Size(Size.Width * 2, Size.Height);

			firstPageSel = FirstPage;
			lastPageSel = LastPage;
			this.currPage = CurrPage;
			this.collate = Collate;
			this.copies = Copies;
			// True only when the first and last page are equal and at most 1, for example 0/0 or
			// 1/1.
			this.allPages = ((FirstPage <= 1) && (FirstPage == LastPage));

			// The page boxes get the page count as their upper limit, while InitializeComponent
			// sets their lower limit to 1.
			dtbFirstPage.MaxValue = Pages;
			dtbLastPage.MaxValue = Pages;

			// Only the lower end is corrected here, so the first page is not compared with Pages.
			if (firstPageSel < 1)
				firstPageSel = 1;
			dtbFirstPage.Value = firstPageSel;

			// A last page that is missing or out of range falls back to the full count, for
			// example 0 with 12 pages gives 12.
			if (lastPageSel < 1 || lastPageSel > Pages)
				lastPageSel = Pages;
			dtbLastPage.Value = lastPageSel;

			// Kept within 1..Pages, and the radio label shows the clamped value.
			if (currPage < 1)
				currPage = 1;
			else if (currPage > Pages)
				currPage = Pages;

			rbCurrPage.Text = Sprachtools.Translate("Aktuelle Seite ({0})", currPage);
			// With one page there is no range to choose, so only "all pages" stays usable.
			if (Pages <= 1)
			{
				rbVonBis.Enabled = false;
				rbCurrPage.Enabled = false;
				dtbFirstPage.Protected = true;
				dtbLastPage.Protected = true;
			}
			// All pages is selected at the start whatever the allPages argument was.
			rbAlles.Checked = true;
			rbAlles.Text = Sprachtools.Translate("Alle Seiten (1 - {0})", Pages);
			lbDruckerName.Text = PrinterName;
			ckbSortieren.Checked = collate;

			// Clamped before it goes to nudExemplare, because NumericUpDown throws on values
			// outside Minimum 1 and the default Maximum of 100.
			if (copies < 1)
				copies = 1;
			else if (copies > 100)
				copies = 100;
			nudExemplare.Value = copies;
			btOK.Select();
			this.ActiveControl = btOK;
			// Attached only after the page boxes are filled, so setting their initial values does
			// not switch the selection to the page range.
			dtbFirstPage.TextChanged += new EventHandler(dtbFirstPage_TextChanged);
			dtbLastPage.TextChanged += new EventHandler(dtbLastPage_TextChanged);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ckbSortieren = new WindowsControlLibrary.FenvitoCheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.nudExemplare = new System.Windows.Forms.NumericUpDown();
			this.btOK = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.dtbLastPage = new WindowsControlLibrary.DecimalTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.dtbFirstPage = new WindowsControlLibrary.DecimalTextBox();
			this.rbCurrPage = new System.Windows.Forms.RadioButton();
			this.rbAlles = new System.Windows.Forms.RadioButton();
			this.rbVonBis = new System.Windows.Forms.RadioButton();
			this.lbDruckerName = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.gbFax = new System.Windows.Forms.GroupBox();
			this.laFaxnummer = new WindowsControlLibrary.FenvitoLabel();
			this.tbFaxnummer = new WindowsControlLibrary.FenvitoTextBox();
			((System.ComponentModel.ISupportInitialize)(this.nudExemplare)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.gbFax.SuspendLayout();
			this.SuspendLayout();
			// 
			// ckbSortieren
			// 
			this.ckbSortieren.Checked = true;
			this.ckbSortieren.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckbSortieren.Location = new System.Drawing.Point(149, 17);
			this.ckbSortieren.Name = "ckbSortieren";
			this.ckbSortieren.Size = new System.Drawing.Size(77, 21);
			this.ckbSortieren.TabIndex = 1;
			this.ckbSortieren.Text = "Sortieren";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(13, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(55, 21);
			this.label1.TabIndex = 1;
			this.label1.Text = "Anzahl";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudExemplare
			// 
			this.nudExemplare.Location = new System.Drawing.Point(74, 15);
			this.nudExemplare.Minimum = new decimal(new int[] {
																 1,
																 0,
																 0,
																 0});
			this.nudExemplare.Name = "nudExemplare";
			this.nudExemplare.Size = new System.Drawing.Size(52, 21);
			this.nudExemplare.TabIndex = 0;
			this.nudExemplare.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.nudExemplare.Value = new decimal(new int[] {
																1,
																0,
																0,
																0});
			// 
			// btOK
			// 
			this.btOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btOK.Location = new System.Drawing.Point(46, 225);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(75, 24);
			this.btOK.TabIndex = 3;
			this.btOK.Text = "Drucken";
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			// 
			// btCancel
			// 
			this.btCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(134, 225);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(75, 24);
			this.btCancel.TabIndex = 4;
			this.btCancel.Text = "Abbrechen";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.groupBox1.Controls.Add(this.dtbLastPage);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.dtbFirstPage);
			this.groupBox1.Controls.Add(this.rbCurrPage);
			this.groupBox1.Controls.Add(this.rbAlles);
			this.groupBox1.Controls.Add(this.rbVonBis);
			this.groupBox1.Location = new System.Drawing.Point(8, 84);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(237, 82);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Druckbereich";
			// 
			// dtbLastPage
			// 
			this.dtbLastPage.BackColor = System.Drawing.SystemColors.Window;
			this.dtbLastPage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbLastPage.Format = "F0";
			this.dtbLastPage.Location = new System.Drawing.Point(179, 54);
			this.dtbLastPage.MaxValue = new decimal(new int[] {
																  999,
																  0,
																  0,
																  0});
			this.dtbLastPage.MinValue = new decimal(new int[] {
																  1,
																  0,
																  0,
																  0});
			this.dtbLastPage.Name = "dtbLastPage";
			this.dtbLastPage.Size = new System.Drawing.Size(40, 21);
			this.dtbLastPage.TabIndex = 3;
			this.dtbLastPage.Value = new decimal(new int[] {
															   1,
															   0,
															   0,
															   0});
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(154, 57);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(28, 18);
			this.label2.TabIndex = 3;
			this.label2.Text = "bis";
			// 
			// dtbFirstPage
			// 
			this.dtbFirstPage.BackColor = System.Drawing.SystemColors.Window;
			this.dtbFirstPage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbFirstPage.Format = "F0";
			this.dtbFirstPage.Location = new System.Drawing.Point(108, 54);
			this.dtbFirstPage.MaxValue = new decimal(new int[] {
																   999,
																   0,
																   0,
																   0});
			this.dtbFirstPage.MinValue = new decimal(new int[] {
																   1,
																   0,
																   0,
																   0});
			this.dtbFirstPage.Name = "dtbFirstPage";
			this.dtbFirstPage.Size = new System.Drawing.Size(40, 21);
			this.dtbFirstPage.TabIndex = 2;
			this.dtbFirstPage.Value = new decimal(new int[] {
																1,
																0,
																0,
																0});
			// 
			// rbCurrPage
			// 
			this.rbCurrPage.AutoSize = true;
			this.rbCurrPage.Location = new System.Drawing.Point(16, 35);
			this.rbCurrPage.Name = "rbCurrPage";
			this.rbCurrPage.Size = new System.Drawing.Size(99, 19);
			this.rbCurrPage.TabIndex = 4;
			this.rbCurrPage.Text = "Aktuelle Seite";
			// 
			// rbAlles
			// 
			this.rbAlles.AutoSize = true;
			this.rbAlles.Checked = true;
			this.rbAlles.Location = new System.Drawing.Point(16, 15);
			this.rbAlles.Name = "rbAlles";
			this.rbAlles.Size = new System.Drawing.Size(83, 19);
			this.rbAlles.TabIndex = 0;
			this.rbAlles.TabStop = true;
			this.rbAlles.Text = "Alle Seiten";
			// 
			// rbVonBis
			// 
			this.rbVonBis.AutoSize = true;
			this.rbVonBis.Location = new System.Drawing.Point(16, 55);
			this.rbVonBis.Name = "rbVonBis";
			this.rbVonBis.Size = new System.Drawing.Size(82, 19);
			this.rbVonBis.TabIndex = 1;
			this.rbVonBis.Text = "Seiten von";
			// 
			// lbDruckerName
			// 
			this.lbDruckerName.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.lbDruckerName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbDruckerName.Location = new System.Drawing.Point(8, 8);
			this.lbDruckerName.Name = "lbDruckerName";
			this.lbDruckerName.Size = new System.Drawing.Size(237, 25);
			this.lbDruckerName.TabIndex = 0;
			this.lbDruckerName.Text = "Druckername";
			this.lbDruckerName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.nudExemplare);
			this.groupBox2.Controls.Add(this.ckbSortieren);
			this.groupBox2.Location = new System.Drawing.Point(8, 36);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(237, 46);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " Exemplare";
			// 
			// gbFax
			// 
			this.gbFax.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.gbFax.Controls.Add(this.laFaxnummer);
			this.gbFax.Controls.Add(this.tbFaxnummer);
			this.gbFax.Location = new System.Drawing.Point(8, 168);
			this.gbFax.Name = "gbFax";
			this.gbFax.Size = new System.Drawing.Size(237, 51);
			this.gbFax.TabIndex = 6;
			this.gbFax.TabStop = false;
			this.gbFax.Visible = false;
			// 
			// laFaxnummer
			// 
			this.laFaxnummer.AutoSize = true;
			this.laFaxnummer.Location = new System.Drawing.Point(7, 22);
			this.laFaxnummer.Name = "laFaxnummer";
			this.laFaxnummer.Size = new System.Drawing.Size(73, 15);
			this.laFaxnummer.TabIndex = 1;
			this.laFaxnummer.Text = "Faxnummer";
			this.laFaxnummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbFaxnummer
			// 
			this.tbFaxnummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbFaxnummer.Location = new System.Drawing.Point(86, 20);
			this.tbFaxnummer.Name = "tbFaxnummer";
			this.tbFaxnummer.Size = new System.Drawing.Size(145, 21);
			this.tbFaxnummer.TabIndex = 0;
			// 
			// FormularDruck
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(255, 256);
			this.Controls.Add(this.gbFax);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.lbDruckerName);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btOK);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(512, 290);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(263, 240);
			this.Name = "FormularDruck";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Drucken";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormularDruck_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.nudExemplare)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.gbFax.ResumeLayout(false);
			this.gbFax.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each call adds the fax group height again, so this is meant to run once. The minimum
		/// size also locks the height.
		/// </summary>
		public void ShowFaxnummer()
		{
			// Height grows by the fax group while width stays the same, for example 240 + 51 gives
			// 291.
			gbFax.Visible = true;
			int height = this.Size.Height + gbFax.Size.Height;
			this.Size = new Size(Size.Width, height);
			this.MaximumSize = new Size(Size.Width * 2, height);
			this.MinimumSize = new Size(Size.Width, height);
		}

		/// <summary>
		/// Passes straight through to the text box, so it can be set or read whether or not the fax
		/// group is shown.
		/// </summary>
		public string Faxnummer
		{
			get{ return tbFaxnummer.Text; }
			set{tbFaxnummer.Text = value;}
		}
		private void btOK_Click(object sender, System.EventArgs e)
		{
			// The check compares the raw text, so it catches only a literal "0". It disables the
			// print button, leaves the dialog open and keeps every field unchanged.
			if (this.dtbLastPage.Text == "0")
			{
				this.btOK.Enabled = false;
				return;
			}
			// Current page collapses the range onto the clamped page, for example page 4 gives
			// 4..4.
			if (rbCurrPage.Checked)
			{
				firstPageSel = currPage;
				lastPageSel = currPage;
			}
			else
			{
				// This branch also runs for all pages, so firstPageSel and lastPageSel then hold
				// whatever the page boxes show.
				firstPageSel = Convert.ToInt32(dtbFirstPage.Value);
				lastPageSel = Convert.ToInt32(dtbLastPage.Value);

			// A reversed range is reduced to one page, for example 7..3 becomes 3..3.
			if (firstPageSel > lastPageSel)
				firstPageSel = lastPageSel;

			// Collation is read only in this branch, so printing the current page keeps the value
			// that was passed in.
			collate = ckbSortieren.Checked;
			}

			// The spinner is read again and clamped to the same 1..100 range the constructor uses.
			this.copies = Convert.ToInt16(nudExemplare.Value);
			if (this.copies< 1)
				this.copies = 1;
			else if (this.copies > 100)
				this.copies = 100;

			// Callers should check allPages before the range fields, because the range fields are
			// filled even when all pages is chosen.
			allPages = rbAlles.Checked;
			// On a modal form, setting OK first makes ShowDialog return OK.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// KeyPreview is set in InitializeComponent, so this handler sees keys before the focused
		/// control does.
		/// </summary>
		private void FormularDruck_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Return moves focus to the next control, except while a page box has focus.
			if (e.KeyData == Keys.Escape)
				DialogResult = DialogResult.Cancel;
			else if (e.KeyData == Keys.Return && !dtbFirstPage.Focused && !dtbLastPage.Focused)
				this.SelectNextControl(this.ActiveControl, true, true, true, true);

			// The apply key is configurable and confirms the dialog like the OK button.
			if (e.KeyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.ApplyData))
				btOK_Click(this, EventArgs.Empty);
		}

		/// <summary>
		/// Any text change after the constructor attaches this handler, whether it comes from
		/// typing or from code, switches the selection to the page range.
		/// </summary>
		private void dtbFirstPage_TextChanged(object sender, EventArgs e)
		{
			rbVonBis.Checked = true;
		}

		private void dtbLastPage_TextChanged(object sender, EventArgs e)
		{
			rbVonBis.Checked = true;
		}
	}
}
