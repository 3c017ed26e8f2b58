/*
 * Runs a wizard in which the user first picks a forecasting method and then enters its parameters
 * on one of three pages: moving average, weighted moving average, or exponential smoothing. The
 * constructor reorders the tab pages so that step indices 0 to 3 match the indices used by
 * NextStep, ValidateStep and SetKopfText. The combo-box handler keeps progVerfAuswahl current, and
 * the validators read it to decide which checks apply. A validator copies its page's values into
 * the fields behind the public properties only when all of its checks pass. For the weighted page,
 * a change to the period count rebuilds faktorenList and binds it to the grid, and ValidStep3 sums
 * the factors from that list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace Disposition.Verbrauchsgesteuert
{
	/// <summary>
	/// Summary-Beschreibung für VerbrauchDispoWizardForm.
	/// </summary>
	public class VerbrauchDispoWizardForm : WindowsControlLibrary.WizardFormular
	{
		/// <summary>
		/// The four tab pages are the wizard steps: 0 is the method choice, 1 the moving average, 2
		/// the weighted moving average and 3 the exponential smoothing.
		/// </summary>
		private System.Windows.Forms.TabPage tabAuswahlProgVerfahren;
		private System.Windows.Forms.TabPage tabGleitMittelwert;
		private System.Windows.Forms.TabPage tabGewogGleitMittelwert;
		private WindowsControlLibrary.FenvitoLabel laHinweis1;
		private WindowsControlLibrary.FenvitoComboBox cobAuswahlProgVerfahren;
		private WindowsControlLibrary.FenvitoLabel laHinweis2;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private WindowsControlLibrary.FenvitoLabel laHinweis3;
		private WindowsControlLibrary.FenvitoLabel laHinweis4;
		private WindowsControlLibrary.FenvitoLabel laAnzPeriode1;
		private WindowsControlLibrary.FenvitoLabel laAnzPeriode2;
		private WindowsControlLibrary.IntegerTextBox tbAnzPeriode1;
		private WindowsControlLibrary.IntegerTextBox tbAnzPeriode2;
		private WindowsControlLibrary.IntegerTextBox tbAnzPeriode3;
		private WindowsControlLibrary.FenvitoLabel laAnzPeriode3;
		private System.Windows.Forms.TabPage tabExpGlaet;
		/// <summary>
		/// Shows faktorenList, one row per period, with a read-only Periode column and an editable
		/// FaktorGewog column.
		/// </summary>
		private WindowsControlLibrary.FenvitoDataGrid2 dgGewichtFaktor;
		private WindowsControlLibrary.FenvitoLabel laHinweisBox;
		private WindowsControlLibrary.FenvitoLabel laGlaetfakExp;
		private WindowsControlLibrary.DecimalTextBox tbGlaetfakExp;
		private WindowsControlLibrary.FenvitoLabel laMonat2;
		private WindowsControlLibrary.FenvitoLabel laMonat3;
		private WindowsControlLibrary.FenvitoLabel laMonat1;
		private System.Windows.Forms.DataGridTableStyle dgtsFaktorGewog;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcPeriode;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcFaktorGewog;

		/// <summary>
		/// Set by cobAuswahlProgVerfahren_SelectedIndexChanged and read by the step validators to
		/// decide whether their checks apply.
		/// </summary>
		private PrognoseVerfahrenAuswahl progVerfAuswahl;
		/// <summary>
		/// These period counts and faktorExp are written when a step validates successfully, and
		/// anzPerGewog is also written on every change to tbAnzPeriode2.
		/// </summary>
		private int anzPerGleit;
		private int anzPerGewog;
		private int anzPerExp;
		private decimal faktorExp;
		private WindowsControlLibrary.FenvitoLabel laHinweis5;

		public PrognoseVerfahrenAuswahl ProgVerfAuswahl
		{
			get { return progVerfAuswahl; }
			set { progVerfAuswahl = value; }
		}

		public int AnzPerGleit
		{
			get { return anzPerGleit; }
			set { anzPerGleit = value; }
		}

		public int AnzPerGewog
		{
			get { return anzPerGewog; }
			set { anzPerGewog = value; }
		}

		public int AnzPerExp
		{
			get { return anzPerExp; }
			set { anzPerExp = value; }
		}

		public decimal FaktorExp
		{
			get { return faktorExp; }
			set { faktorExp = value; }
		}

		/// <summary>
		/// Returns the live array, not a copy, and it stays null until tbAnzPeriode2 first raises
		/// ContentChanged.
		/// </summary>
		public FaktorWertZuordnung[] FaktorList
		{
			get { return faktorenList; }
		}


		public VerbrauchDispoWizardForm()
		{
			InitializeComponent();

			// The designer adds the pages in a different order, so they are cleared and re-added
			// to make tab index 1 the moving average, 2 the weighted average and 3 exponential
			// smoothing.
			tcWizard.SuspendLayout();
			tcWizard.Controls.Clear();
			tcWizard.Controls.Add(tabAuswahlProgVerfahren);
			tcWizard.Controls.Add(tabGleitMittelwert);
			tcWizard.Controls.Add(tabGewogGleitMittelwert);
			tcWizard.Controls.Add(tabExpGlaet);
			tcWizard.ResumeLayout(true);

			// Setting SelectedIndex to 0 raises SelectedIndexChanged, so progVerfAuswahl gets its
			// first value before any step is validated.
			cobAuswahlProgVerfahren.Items.AddRange(PrognoseVerfahrenAuswahl.GetValues());
			if(cobAuswahlProgVerfahren.Items.Count != 0)
			{
				cobAuswahlProgVerfahren.SelectedIndex = 0;
			}
			cobAuswahlProgVerfahren.Focus();

		}
		#region Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabAuswahlProgVerfahren = new System.Windows.Forms.TabPage();
			this.laHinweisBox = new WindowsControlLibrary.FenvitoLabel();
			this.cobAuswahlProgVerfahren = new WindowsControlLibrary.FenvitoComboBox();
			this.laHinweis1 = new WindowsControlLibrary.FenvitoLabel();
			this.tabGleitMittelwert = new System.Windows.Forms.TabPage();
			this.laMonat1 = new WindowsControlLibrary.FenvitoLabel();
			this.laAnzPeriode1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbAnzPeriode1 = new WindowsControlLibrary.IntegerTextBox();
			this.laHinweis2 = new WindowsControlLibrary.FenvitoLabel();
			this.tabGewogGleitMittelwert = new System.Windows.Forms.TabPage();
			this.laMonat2 = new WindowsControlLibrary.FenvitoLabel();
			this.dgGewichtFaktor = new WindowsControlLibrary.FenvitoDataGrid2();
			this.dgtsFaktorGewog = new System.Windows.Forms.DataGridTableStyle();
			this.dgtbcPeriode = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgtbcFaktorGewog = new System.Windows.Forms.DataGridTextBoxColumn();
			this.laAnzPeriode2 = new WindowsControlLibrary.FenvitoLabel();
			this.tbAnzPeriode2 = new WindowsControlLibrary.IntegerTextBox();
			this.laHinweis3 = new WindowsControlLibrary.FenvitoLabel();
			this.tabExpGlaet = new System.Windows.Forms.TabPage();
			this.laMonat3 = new WindowsControlLibrary.FenvitoLabel();
			this.laGlaetfakExp = new WindowsControlLibrary.FenvitoLabel();
			this.tbGlaetfakExp = new WindowsControlLibrary.DecimalTextBox();
			this.laAnzPeriode3 = new WindowsControlLibrary.FenvitoLabel();
			this.tbAnzPeriode3 = new WindowsControlLibrary.IntegerTextBox();
			this.laHinweis4 = new WindowsControlLibrary.FenvitoLabel();
			this.laHinweis5 = new WindowsControlLibrary.FenvitoLabel();
			this.tcWizard.SuspendLayout();
			this.tabAuswahlProgVerfahren.SuspendLayout();
			this.tabGleitMittelwert.SuspendLayout();
			this.tabGewogGleitMittelwert.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgGewichtFaktor)).BeginInit();
			this.tabExpGlaet.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcWizard
			// 
			this.tcWizard.Controls.Add(this.tabAuswahlProgVerfahren);
			this.tcWizard.Controls.Add(this.tabGewogGleitMittelwert);
			this.tcWizard.Controls.Add(this.tabExpGlaet);
			this.tcWizard.Controls.Add(this.tabGleitMittelwert);
			this.tcWizard.Name = "tcWizard";
			this.tcWizard.Size = new System.Drawing.Size(466, 295);
			// 
			// pnlTopReightBorder
			// 
			this.pnlTopReightBorder.Location = new System.Drawing.Point(393, 0);
			this.pnlTopReightBorder.Name = "pnlTopReightBorder";
			this.pnlTopReightBorder.Size = new System.Drawing.Size(73, 61);
			// 
			// lblÜberschrift
			// 
			this.lblÜberschrift.Name = "lblÜberschrift";
			this.lblÜberschrift.Size = new System.Drawing.Size(332, 61);
			this.lblÜberschrift.Text = "gewogener gleitender Mittelwert";
			// 
			// tabAuswahlProgVerfahren
			// 
			this.tabAuswahlProgVerfahren.Controls.Add(this.laHinweisBox);
			this.tabAuswahlProgVerfahren.Controls.Add(this.cobAuswahlProgVerfahren);
			this.tabAuswahlProgVerfahren.Controls.Add(this.laHinweis1);
			this.tabAuswahlProgVerfahren.Location = new System.Drawing.Point(4, 27);
			this.tabAuswahlProgVerfahren.Name = "tabAuswahlProgVerfahren";
			this.tabAuswahlProgVerfahren.Size = new System.Drawing.Size(458, 264);
			this.tabAuswahlProgVerfahren.TabIndex = 0;
			this.tabAuswahlProgVerfahren.Text = "Auswahl Prognoseverfahren";
			// 
			// laHinweisBox
			// 
			this.laHinweisBox.Location = new System.Drawing.Point(16, 184);
			this.laHinweisBox.Name = "laHinweisBox";
			this.laHinweisBox.Size = new System.Drawing.Size(432, 48);
			this.laHinweisBox.TabIndex = 2;
			this.laHinweisBox.Text = "Gleitende Durchschnitte                            --> konstantes Niveau des Bedarfes Exponentielle Glättung erster Ordnung   --> konstantes Niveau des Bedarfes Exponentielle Glättung zweiter Ordnung --> trendförmiger Bedarf";
			// 
			// cobAuswahlProgVerfahren
			// 
			this.cobAuswahlProgVerfahren.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAuswahlProgVerfahren.Location = new System.Drawing.Point(24, 104);
			this.cobAuswahlProgVerfahren.Name = "cobAuswahlProgVerfahren";
			this.cobAuswahlProgVerfahren.Protected = false;
			this.cobAuswahlProgVerfahren.Size = new System.Drawing.Size(328, 23);
			this.cobAuswahlProgVerfahren.TabIndex = 1;
			this.cobAuswahlProgVerfahren.SelectedIndexChanged += new System.EventHandler(this.cobAuswahlProgVerfahren_SelectedIndexChanged);
			// 
			// laHinweis1
			// 
			this.laHinweis1.Location = new System.Drawing.Point(16, 32);
			this.laHinweis1.Name = "laHinweis1";
			this.laHinweis1.Size = new System.Drawing.Size(416, 32);
			this.laHinweis1.TabIndex = 0;
			this.laHinweis1.Text = "Wählen Sie das gültige Prognoseverfahren für die Berechnung aus. In den nächsten " +
				"Schritten werden Sie dann zu genaueren Angaben aufgefordert.";
			this.laHinweis1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tabGleitMittelwert
			// 
			this.tabGleitMittelwert.Controls.Add(this.laMonat1);
			this.tabGleitMittelwert.Controls.Add(this.laAnzPeriode1);
			this.tabGleitMittelwert.Controls.Add(this.tbAnzPeriode1);
			this.tabGleitMittelwert.Controls.Add(this.laHinweis2);
			this.tabGleitMittelwert.Location = new System.Drawing.Point(4, 27);
			this.tabGleitMittelwert.Name = "tabGleitMittelwert";
			this.tabGleitMittelwert.Size = new System.Drawing.Size(546, 232);
			this.tabGleitMittelwert.TabIndex = 1;
			this.tabGleitMittelwert.Text = "gleitender Mittelwert";
			// 
			// laMonat1
			// 
			this.laMonat1.Location = new System.Drawing.Point(248, 80);
			this.laMonat1.Name = "laMonat1";
			this.laMonat1.Size = new System.Drawing.Size(56, 23);
			this.laMonat1.TabIndex = 3;
			this.laMonat1.Text = "Monat(e)";
			// 
			// laAnzPeriode1
			// 
			this.laAnzPeriode1.Location = new System.Drawing.Point(24, 80);
			this.laAnzPeriode1.Name = "laAnzPeriode1";
			this.laAnzPeriode1.Size = new System.Drawing.Size(120, 23);
			this.laAnzPeriode1.TabIndex = 2;
			this.laAnzPeriode1.Text = "Anzahl der Perioden";
			// 
			// tbAnzPeriode1
			// 
			this.tbAnzPeriode1.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnzPeriode1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnzPeriode1.Format = null;
			this.tbAnzPeriode1.Location = new System.Drawing.Point(144, 80);
			this.tbAnzPeriode1.MaxLength = 3;
			this.tbAnzPeriode1.MaxValue = 500;
			this.tbAnzPeriode1.MinValue = 0;
			this.tbAnzPeriode1.Name = "tbAnzPeriode1";
			this.tbAnzPeriode1.Protected = false;
			this.tbAnzPeriode1.TabForwardHandling = true;
			this.tbAnzPeriode1.TabIndex = 1;
			this.tbAnzPeriode1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// laHinweis2
			// 
			this.laHinweis2.Location = new System.Drawing.Point(24, 32);
			this.laHinweis2.Name = "laHinweis2";
			this.laHinweis2.Size = new System.Drawing.Size(360, 32);
			this.laHinweis2.TabIndex = 0;
			this.laHinweis2.Text = "Geben Sie die Anzahl der vergangenen  Perioden bzw. die zu betrachteten Monate ei" +
				"n.";
			// 
			// tabGewogGleitMittelwert
			// 
			this.tabGewogGleitMittelwert.Controls.Add(this.laMonat2);
			this.tabGewogGleitMittelwert.Controls.Add(this.dgGewichtFaktor);
			this.tabGewogGleitMittelwert.Controls.Add(this.laAnzPeriode2);
			this.tabGewogGleitMittelwert.Controls.Add(this.tbAnzPeriode2);
			this.tabGewogGleitMittelwert.Controls.Add(this.laHinweis3);
			this.tabGewogGleitMittelwert.Location = new System.Drawing.Point(4, 27);
			this.tabGewogGleitMittelwert.Name = "tabGewogGleitMittelwert";
			this.tabGewogGleitMittelwert.Size = new System.Drawing.Size(458, 264);
			this.tabGewogGleitMittelwert.TabIndex = 2;
			this.tabGewogGleitMittelwert.Text = "gewogener gleitender Mittelwert";
			// 
			// laMonat2
			// 
			this.laMonat2.Location = new System.Drawing.Point(250, 80);
			this.laMonat2.Name = "laMonat2";
			this.laMonat2.Size = new System.Drawing.Size(56, 23);
			this.laMonat2.TabIndex = 4;
			this.laMonat2.Text = "Monat(e)";
			// 
			// dgGewichtFaktor
			// 
			this.dgGewichtFaktor.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgGewichtFaktor.DataMember = "";
			this.dgGewichtFaktor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dgGewichtFaktor.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgGewichtFaktor.Location = new System.Drawing.Point(24, 120);
			this.dgGewichtFaktor.Name = "dgGewichtFaktor";
			this.dgGewichtFaktor.Protected = false;
			this.dgGewichtFaktor.Size = new System.Drawing.Size(224, 128);
			this.dgGewichtFaktor.TabIndex = 3;
			this.dgGewichtFaktor.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																										this.dgtsFaktorGewog});
			// 
			// dgtsFaktorGewog
			// 
			this.dgtsFaktorGewog.DataGrid = this.dgGewichtFaktor;
			this.dgtsFaktorGewog.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																											  this.dgtbcPeriode,
																											  this.dgtbcFaktorGewog});
			this.dgtsFaktorGewog.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgtsFaktorGewog.MappingName = "FaktorWertZuordnung[]";
			// 
			// dgtbcPeriode
			// 
			this.dgtbcPeriode.Format = "";
			this.dgtbcPeriode.FormatInfo = null;
			this.dgtbcPeriode.HeaderText = "Periode";
			this.dgtbcPeriode.MappingName = "Periode";
			this.dgtbcPeriode.ReadOnly = true;
			this.dgtbcPeriode.Width = 80;
			// 
			// dgtbcFaktorGewog
			// 
			this.dgtbcFaktorGewog.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.dgtbcFaktorGewog.Format = "";
			this.dgtbcFaktorGewog.FormatInfo = null;
			this.dgtbcFaktorGewog.HeaderText = "Faktor in %";
			this.dgtbcFaktorGewog.MappingName = "FaktorGewog";
			this.dgtbcFaktorGewog.Width = 80;
			// 
			// laAnzPeriode2
			// 
			this.laAnzPeriode2.Location = new System.Drawing.Point(24, 80);
			this.laAnzPeriode2.Name = "laAnzPeriode2";
			this.laAnzPeriode2.Size = new System.Drawing.Size(120, 23);
			this.laAnzPeriode2.TabIndex = 2;
			this.laAnzPeriode2.Text = "Anzahl der Perioden";
			// 
			// tbAnzPeriode2
			// 
			this.tbAnzPeriode2.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnzPeriode2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnzPeriode2.Format = null;
			this.tbAnzPeriode2.Location = new System.Drawing.Point(147, 80);
			this.tbAnzPeriode2.MaxLength = 3;
			this.tbAnzPeriode2.MaxValue = 500;
			this.tbAnzPeriode2.MinValue = 0;
			this.tbAnzPeriode2.Name = "tbAnzPeriode2";
			this.tbAnzPeriode2.Protected = false;
			this.tbAnzPeriode2.TabForwardHandling = true;
			this.tbAnzPeriode2.TabIndex = 1;
			this.tbAnzPeriode2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbAnzPeriode2.ContentChanged += new System.EventHandler(this.tbAnzPeriode2_ContentChanged);
			// 
			// laHinweis3
			// 
			this.laHinweis3.Location = new System.Drawing.Point(24, 32);
			this.laHinweis3.Name = "laHinweis3";
			this.laHinweis3.Size = new System.Drawing.Size(416, 40);
			this.laHinweis3.TabIndex = 0;
			this.laHinweis3.Text = "Geben Sie die Anzahl der vergangenen  Perioden bzw. die zu betrachteten Monate un" +
				"d die Gewichtungsfaktoren für jede Periode in Prozent ein.";
			// 
			// tabExpGlaet
			// 
			this.tabExpGlaet.Controls.Add(this.laHinweis5);
			this.tabExpGlaet.Controls.Add(this.laMonat3);
			this.tabExpGlaet.Controls.Add(this.laGlaetfakExp);
			this.tabExpGlaet.Controls.Add(this.tbGlaetfakExp);
			this.tabExpGlaet.Controls.Add(this.laAnzPeriode3);
			this.tabExpGlaet.Controls.Add(this.tbAnzPeriode3);
			this.tabExpGlaet.Controls.Add(this.laHinweis4);
			this.tabExpGlaet.Location = new System.Drawing.Point(4, 27);
			this.tabExpGlaet.Name = "tabExpGlaet";
			this.tabExpGlaet.Size = new System.Drawing.Size(458, 264);
			this.tabExpGlaet.TabIndex = 3;
			this.tabExpGlaet.Text = "exponentielle Glättung erster Ordnung";
			// 
			// laMonat3
			// 
			this.laMonat3.Location = new System.Drawing.Point(248, 80);
			this.laMonat3.Name = "laMonat3";
			this.laMonat3.Size = new System.Drawing.Size(56, 23);
			this.laMonat3.TabIndex = 6;
			this.laMonat3.Text = "Monat(e)";
			// 
			// laGlaetfakExp
			// 
			this.laGlaetfakExp.Location = new System.Drawing.Point(24, 120);
			this.laGlaetfakExp.Name = "laGlaetfakExp";
			this.laGlaetfakExp.Size = new System.Drawing.Size(104, 23);
			this.laGlaetfakExp.TabIndex = 5;
			this.laGlaetfakExp.Text = "Glättungsfaktor a";
			// 
			// tbGlaetfakExp
			// 
			this.tbGlaetfakExp.BackColor = System.Drawing.SystemColors.Window;
			this.tbGlaetfakExp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGlaetfakExp.Format = "n2";
			this.tbGlaetfakExp.Location = new System.Drawing.Point(144, 120);
			this.tbGlaetfakExp.MaxLength = 6;
			this.tbGlaetfakExp.MaxValue = new System.Decimal(new int[] {
																		   120,
																		   0,
																		   0,
																		   0});
			this.tbGlaetfakExp.MinValue = new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   0});
			this.tbGlaetfakExp.Name = "tbGlaetfakExp";
			this.tbGlaetfakExp.Protected = false;
			this.tbGlaetfakExp.TabForwardHandling = true;
			this.tbGlaetfakExp.TabIndex = 4;
			this.tbGlaetfakExp.Text = "0,00";
			this.tbGlaetfakExp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbGlaetfakExp.Value = new System.Decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			// 
			// laAnzPeriode3
			// 
			this.laAnzPeriode3.Location = new System.Drawing.Point(24, 80);
			this.laAnzPeriode3.Name = "laAnzPeriode3";
			this.laAnzPeriode3.Size = new System.Drawing.Size(120, 23);
			this.laAnzPeriode3.TabIndex = 2;
			this.laAnzPeriode3.Text = "Anzahl der Perioden";
			// 
			// tbAnzPeriode3
			// 
			this.tbAnzPeriode3.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnzPeriode3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnzPeriode3.Format = null;
			this.tbAnzPeriode3.Location = new System.Drawing.Point(144, 80);
			this.tbAnzPeriode3.MaxLength = 3;
			this.tbAnzPeriode3.MaxValue = 500;
			this.tbAnzPeriode3.MinValue = 0;
			this.tbAnzPeriode3.Name = "tbAnzPeriode3";
			this.tbAnzPeriode3.Protected = false;
			this.tbAnzPeriode3.TabForwardHandling = true;
			this.tbAnzPeriode3.TabIndex = 1;
			this.tbAnzPeriode3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// laHinweis4
			// 
			this.laHinweis4.Location = new System.Drawing.Point(24, 32);
			this.laHinweis4.Name = "laHinweis4";
			this.laHinweis4.Size = new System.Drawing.Size(360, 32);
			this.laHinweis4.TabIndex = 0;
			this.laHinweis4.Text = "Geben Sie die Anzahl der vergangenen  Perioden bzw. die zu betrachteten Monate un" +
				"d den Glättungsfaktor ein.";
			// 
			// laHinweis5
			// 
			this.laHinweis5.Location = new System.Drawing.Point(24, 176);
			this.laHinweis5.Name = "laHinweis5";
			this.laHinweis5.Size = new System.Drawing.Size(368, 23);
			this.laHinweis5.TabIndex = 7;
			this.laHinweis5.Text = "Sinnvolle Werte für Glättungsfaktor a liegen zwischen 0,1 und 0,5.";
			// 
			// VerbrauchDispoWizardForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(466, 423);
			this.Name = "VerbrauchDispoWizardForm";
			this.Text = "VerbrauchDispoWizardForm";
			this.tcWizard.ResumeLayout(false);
			this.tabAuswahlProgVerfahren.ResumeLayout(false);
			this.tabGleitMittelwert.ResumeLayout(false);
			this.tabGewogGleitMittelwert.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgGewichtFaktor)).EndInit();
			this.tabExpGlaet.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary> 
		/// Die verwendeten Ressourcen säubern.
		/// </summary>	
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// SelectedItem is typed as object, so == compares references and matches only when the
		/// combo items are the same instances as the PrognoseVerfahrenAuswahl static members.
		/// </summary>
		protected override int NextStep(int stepIndex)
		{

			switch(stepIndex)
			{
				// From the selection step, each method jumps straight to its own page. For
				// example, ExpGlaetZweitOrdnung goes to 3, the same page as first order.
				case 0:
				{
					if(cobAuswahlProgVerfahren.SelectedItem == PrognoseVerfahrenAuswahl.GleitMittelwert)
					{
						return 1;
					}
					else if(cobAuswahlProgVerfahren.SelectedItem == PrognoseVerfahrenAuswahl.GewogGleitMittelwert)
					{
						return 2;
					}
					else if(cobAuswahlProgVerfahren.SelectedItem == PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung)
					{
						return 3;
					}
					else if(cobAuswahlProgVerfahren.SelectedItem == PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung)
					{
						return 3;
					}
				}
					// Reached when nothing matches, for example with no selection, and then falls
					// through to the base class.
					break;
				// From a parameter page, 0 is returned only if that page belongs to the selected
				// method; otherwise the base class decides.
				case 1:
				{
					if(cobAuswahlProgVerfahren.SelectedItem == PrognoseVerfahrenAuswahl.GleitMittelwert)
					{
						return 0;
					}
				}
					break;				
				case 2:
				{
					if(cobAuswahlProgVerfahren.SelectedItem == PrognoseVerfahrenAuswahl.GewogGleitMittelwert)
					{
						return 0;
					}
				}
					break;
				case 3:
				{
					if(cobAuswahlProgVerfahren.SelectedItem == PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung
						|| cobAuswahlProgVerfahren.SelectedItem == PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung)
					{
						return 0;
					}	
				}
					break;
			}

			return base.NextStep(stepIndex);
		}


		/// <summary>
		/// The index is ignored, so every step gets 0.
		/// </summary>
		protected override int LastStep(int stepIndex)
		{
			return 0;
		}


		/// <summary>
		/// Any step index outside 0 to 3 passes without checks.
		/// </summary>
		protected override bool ValidateStep(int stepIndex)
		{
			switch(stepIndex)
			{
				case 0:
				{
					return ValidStep1();
				}
				case 1:
				{
					return ValidStep2();
				}
				case 2:
				{
					return ValidStep3();
				}
				case 3:
				{
					return ValidStep4();
				}
			}

			return true;
		}


		/// <summary>
		/// Only the header text, focus and forward-button caption change per step; no field values
		/// are reset here.
		/// </summary>
		protected override void InitStep(int stepIndex)
		{
			
			SetKopfText(stepIndex);
		}


		#region WizardMethoden
		private bool ValidStep1()
		{			
			//Validierung: Die ComboBox darf nicht leer sein
			if(cobAuswahlProgVerfahren.SelectedIndex == -1)
			{
				MessageBox.Show(Sprachtools.Translate("Bitte treffen Sie eine Auswahl!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				cobAuswahlProgVerfahren.Focus();
				return false;
			}
			else			
			{
				return true;
			}

		}

		/// <summary>
		/// Checks run only for GleitMittelwert, and the accepted range is 1 to 119. For example, 12
		/// passes and stores anzPerGleit = 12, while 0 or 120 shows a message, refocuses the box
		/// and returns false.
		/// </summary>
		private bool ValidStep2()
		{
			//Validierung: Die TextBox darf nicht leer sein
			if(progVerfAuswahl == PrognoseVerfahrenAuswahl.GleitMittelwert && tbAnzPeriode1.Value == 0)
			{
				MessageBox.Show(Sprachtools.Translate("Bitte geben Sie eine Anzahl an!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				tbAnzPeriode1.Focus();
				return false;
			}
			else			
			{   
				if(progVerfAuswahl == PrognoseVerfahrenAuswahl.GleitMittelwert && tbAnzPeriode1.Value >= 120)
				{
					MessageBox.Show(Sprachtools.Translate("Die Anzahl der Perioden darf nicht grösser als 120 sein!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					tbAnzPeriode1.Focus();
					return false;
				}
				else
				{
					anzPerGleit = tbAnzPeriode1.Value;
					return true;
				}
			}
		}

		private bool ValidStep3()
		{
			//Validierung: Die TextBox darf nicht leer sein
			if(progVerfAuswahl == PrognoseVerfahrenAuswahl.GewogGleitMittelwert && tbAnzPeriode2.Value == 0)
			{
				MessageBox.Show(Sprachtools.Translate("Bitte geben Sie eine Anzahl an!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				tbAnzPeriode2.Focus();
				return false;
			}
			else			
			{
				if(this.progVerfAuswahl == PrognoseVerfahrenAuswahl.GewogGleitMittelwert && tbAnzPeriode2.Value >= 120)
				{
					MessageBox.Show(Sprachtools.Translate("Die Anzahl der Perioden darf nicht grösser als 120 sein!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					tbAnzPeriode2.Focus();
					return false;
				}
				else
				{
					// Adds up the percentages from the grid, and the total must lie in 1 to 100
					// inclusive. For example, 50+30+20 = 100 passes, while 60+30+20 = 110 is
					// rejected without moving focus.
					decimal gesFaktor = 0.0m;
					foreach(FaktorWertZuordnung faktor in this.faktorenList)
					{
						gesFaktor += faktor.FaktorGewog;
					}
					if(gesFaktor < 1 || gesFaktor > 100)
					{
						MessageBox.Show(Sprachtools.Translate("Die Faktorsumme muss mind. 1 Prozent sein und darf nicht über 100 Prozent liegen!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
					anzPerGewog = tbAnzPeriode2.Value;
					return true;
				}
			}
		}

		/// <summary>
		/// Both smoothing orders share the same rules: periods 1 to 119 and a factor that is
		/// nonzero and not above 2. For example, a factor of 2 passes but 2.01 fails.
		/// </summary>
		private bool ValidStep4()
		{
			//Validierung: Die TextBox darf nicht leer sein
			if(this.progVerfAuswahl == PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung && tbAnzPeriode3.Value == 0 
				|| this.progVerfAuswahl == PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung && tbAnzPeriode3.Value == 0)
			{
				MessageBox.Show(Sprachtools.Translate("Bitte geben Sie eine Anzahl an!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				tbAnzPeriode3.Focus();
				return false;
			}
			else
			{   if(this.progVerfAuswahl == PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung && tbAnzPeriode3.Value >= 120
				|| this.progVerfAuswahl == PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung && tbAnzPeriode3.Value >= 120)
				{
					MessageBox.Show(Sprachtools.Translate("Die Anzahl der Perioden darf nicht grösser als 120 sein!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					tbAnzPeriode3.Focus();
					return false;
				}
				else
				{
					if(this.progVerfAuswahl == PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung && tbGlaetfakExp.Value == 0 
						|| this.progVerfAuswahl == PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung && tbGlaetfakExp.Value == 0)
					{
						MessageBox.Show(Sprachtools.Translate("Bitte geben Sie einen Glättungsfaktor an!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						tbGlaetfakExp.Focus();
						return false;
					}
					else
					{
						if(this.progVerfAuswahl == PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung && tbGlaetfakExp.Value > 2
							|| this.progVerfAuswahl == PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung && tbGlaetfakExp.Value > 2)
						{
							MessageBox.Show(Sprachtools.Translate("Der Glättungsfaktor muss kleiner als 2 sein!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							tbGlaetfakExp.Focus();
							return false;
						}
						else
						{
							// Both values are stored together only after every check above has
							// passed.
							anzPerExp = tbAnzPeriode3.Value;
							faktorExp = tbGlaetfakExp.Value;
							return true;
						}
					}
				}
			}
		}
		#endregion

		#region Hilfsmethoden
		/// <summary>
		/// Step 0 leaves the header untouched, so it keeps whatever text was set before. The button
		/// caption strings are passed to SetButtonWeiterText untranslated.
		/// </summary>
		public void SetKopfText(int stepIndex)
		{
			switch(stepIndex)
			{
				case 0:
				{
				
					SetButtonWeiterText("Weiter");
					break;
				}
				case 1:
				{
					lblÜberschrift.Text = Sprachtools.Translate("gleitender Mittelwert");
					tbAnzPeriode1.Focus();
					SetButtonWeiterText("Berechnen");
					break;
				}
				case 2:
				{
					lblÜberschrift.Text = Sprachtools.Translate("gewogener gleitender Mittelwert");
					tbAnzPeriode2.Focus();
					SetButtonWeiterText("Berechnen");
					break;
				}
				case 3:
				{
					// The single page 3 serves both smoothing orders, so only the header text
					// tells them apart.
					if(cobAuswahlProgVerfahren.SelectedItem == PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung)
					{
						lblÜberschrift.Text = Sprachtools.Translate("exponentielle Glättung zweiter Ordnung");
						tbAnzPeriode3.Focus();
						SetButtonWeiterText("Berechnen");
						break;
					}
					else
					{
						lblÜberschrift.Text = Sprachtools.Translate("exponentielle Glättung erster Ordnung");
						tbAnzPeriode3.Focus();
						SetButtonWeiterText("Berechnen");
						break;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// SelectedItem is null when no entry is selected, and the previous choice is kept in that
		/// case.
		/// </summary>
		private void cobAuswahlProgVerfahren_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cobAuswahlProgVerfahren.SelectedItem != null)
				progVerfAuswahl = (PrognoseVerfahrenAuswahl)cobAuswahlProgVerfahren.SelectedItem;
		}

		FaktorWertZuordnung[] faktorenList;
		/// <summary>
		/// Rebuilds the factor rows with Periode numbered 1 to n, which discards any factors
		/// entered earlier. For example, typing 3 gives rows 1, 2 and 3 with their default factor.
		/// </summary>
		private void tbAnzPeriode2_ContentChanged(object sender, System.EventArgs e)
		{
			try
			{
				anzPerGewog = tbAnzPeriode2.Value;
				// decimal.Parse throws on text it cannot parse, such as an empty box. The catch
				// then leaves the old array and binding in place, although anzPerGewog has already
				// been updated.
				decimal aValue = decimal.Parse(tbAnzPeriode2.Text);
				this.faktorenList = new Disposition.Verbrauchsgesteuert.FaktorWertZuordnung[this.anzPerGewog];
				for(int i = 0; i < this.anzPerGewog; i++)
				{
					faktorenList[i]	= new FaktorWertZuordnung();
					faktorenList[i].Periode = i + 1;
				}
				// The grid is rebound only for a positive count, so entering 0 creates an empty
				// array but the grid keeps showing the previous rows.
				if(aValue > 0)
					this.dgGewichtFaktor.SetDataBinding(faktorenList,"");
			}
			catch (Exception)
			{
			}
		}
	}
}
