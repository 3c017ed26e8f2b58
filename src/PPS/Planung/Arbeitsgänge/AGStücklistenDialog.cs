/*
 * A dialog for attaching a parts list to a work step: the user picks a list, sees its name and
 * remark read-only, enters variable and fixed quantities with units, and sets the reference mode,
 * an optional flag and a sub-lists flag. Picking a list unlocks the inputs and the OK and Weiter
 * buttons. Changing the variable quantity or the reference mode recomputes a read-only preview
 * scaled by the step's output quantity. OnClosing refuses OK and Weiter without a list, and the
 * caller reads the results through the properties after the dialog closes. The isLoading flag
 * keeps handlers silent until the constructor has set the start values.
 */
#region Using

using System;
using System.Drawing;

using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;

using PPS.Enumerations;
using StücklistenModul;

#endregion

namespace PPS.Planung.Arbeitsgänge {
	/// <summary>
	/// OK returns DialogResult.OK and Weiter returns DialogResult.Yes, and both accept the entries,
	/// so callers must treat both results as success.
	/// </summary>
	public class AGStücklistenDialog : FenvitoBaseDialog {
		private System.Windows.Forms.GroupBox gbCollapseGroupBox;
		private FenvitoLabel fenvitoLabel8;
		private FenvitoLabel labelProAusbringmenge;
		private WindowsControlLibrary.EinheitenControl ucMengeVproAG;
		private FenvitoLabel fenvitoLabel1;
		private FenvitoTextBox tbBezeichnung2;
		private FenvitoRadioButton cbBezugAufDurchführungen;
		private FenvitoLabel label2;
		private FenvitoCheckBox cbOptional;
		private FenvitoLabel label3;
		private FenvitoLabel label4;
		private WindowsControlLibrary.EinheitenControl ucMengeV;
		private WindowsControlLibrary.EinheitenControl ucMengeF;
		private FenvitoLabel label1;
		private System.Windows.Forms.Button buNächster;
		private System.Windows.Forms.Button buAbbrechen;
		private FenvitoRadioButton cbBezugAufAusbringgröße;
		private System.Windows.Forms.Button buOK;
		private FenvitoLabel fenvitoLabel9;
		private FenvitoTextBox tbBezeichnung1;
		/// <summary>
		/// The selection in this picker drives the locked state of the inputs; it starts as null.
		/// </summary>
		private ArtikelModul.StücklistenPicker ucStückliste;

		/// <summary>
		///  components: Nicht benutzt, wird aber von VS gebraucht
		///  
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Unlike the other inputs, this box starts checked and is not locked by the selection
		/// handler, so it stays editable before a list is picked.
		/// </summary>
		private FenvitoCheckBox cbUnterstücklisten;
		

		// Attribute
		private bool isLoading = true;
		/// <summary>
		/// The step's output quantity, used only to scale the preview. It stays 1 when the step or
		/// its quantity is null.
		/// </summary>
		private decimal ausbringmengeAG = 1;
		#region Konstruktor

		/// <summary>
		///  Konstruktor
		///  
		/// </summary>
		public AGStücklistenDialog(Arbeitsgang arbeitsgang) {
			// Either null leaves the default of 1 in place.
			if (arbeitsgang != null && arbeitsgang.Bearbeitungsmenge != null) {
				this.ausbringmengeAG = arbeitsgang.Bearbeitungsmenge.Wert;
			}

			// A zero output quantity is replaced by 1, so the per-unit preview never shows zero
			// and AusbringmengeAG is never 0 for callers.
			if (this.ausbringmengeAG == 0) {
				this.ausbringmengeAG = 1;
			}

			// This runs while isLoading is still true, so the designer's Checked assignments raise
			// CheckedChanged into handlers that return at once.
			InitializeComponent();

			// Initialize Content
			if (this.DesignMode) return;

			// Unit 32 is the default for all three quantity fields and the unit the Menge
			// properties convert to; keep them the same.
			Einheit stk = Einheiten.GetEinheitByID(32); 
			// Start values: variable 1, fixed 0, preview 0; the preview is overwritten by the
			// handler call below.
			this.ucMengeV.WertEinheit = new WertEinheit(1, stk);
			this.ucMengeF.WertEinheit = new WertEinheit(0, stk);
			this.ucMengeVproAG.WertEinheit = new WertEinheit(0, stk);

			this.isLoading = false;
			// The flag is cleared before this call so the handler does not return early; it fills
			// the preview once from the start values.
			this.ucMengeV_ContentChanged(null, null);
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Benutzte Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// components is never assigned in this class, so the null check skips it and only the
			// base disposal runs.
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Event - ucStückliste_AuswahlGeändert
		/// <summary>
		/// Eine andere Stückliste wurde ausgewählt
		/// </summary>
		private void ucStückliste_AuswahlGeändert(object sender, System.EventArgs e) {
			// While isLoading is true, designer setup and constructor assignments must not unlock
			// fields or fill the description boxes.
			if(this.isLoading) return;

			// With no list chosen, quantity, reference and optional inputs stay locked and OK and
			// Next stay disabled; the description boxes are cleared.
			bool protect = this.ucStückliste.Stückliste == null;
			// ucMengeVproAG and cbUnterstücklisten are not touched here, so the preview stays
			// read-only and the sub-lists box keeps its own state.
			this.ucMengeV.Protected = protect;
			this.ucMengeF.Protected = protect;
			this.cbBezugAufAusbringgröße.Protected = protect;
			this.cbBezugAufDurchführungen.Protected = protect;
			this.cbOptional.Protected = protect;
			this.buNächster.Enabled = !protect;
			this.buOK.Enabled = !protect;

			if(protect) {
				this.tbBezeichnung1.Text = "";
				this.tbBezeichnung2.Text = "";
				return;
			}
			// Only reached with a non-null list, so both property reads are safe from null.
			this.tbBezeichnung1.Text = this.ucStückliste.Stückliste.SL_Bezeichnung;
			this.tbBezeichnung2.Text = this.ucStückliste.Stückliste.SL_Bemerkung;
		}
		#endregion

		#region Event - cbBezugAufAusbringgröße_CheckedChanged
		/// <summary>
		/// Der Radiobutton Ausbringmenge wird umgeschaltet
		/// </summary>
		private void cbBezugAufAusbringgröße_CheckedChanged(object sender, System.EventArgs e) {
			// Both radio buttons raise this event when the choice moves, so the preview is
			// refreshed twice; this does no harm.
			this.ucMengeV_ContentChanged(sender, e);
		}
		#endregion

		#region Event - cbBezugAufDurchführungen_CheckedChanged
		/// <summary>
		/// Der Radiobutton Durchführungen wird umgeschaltet
		/// </summary>
		private void cbBezugAufDurchführungen_CheckedChanged(object sender, System.EventArgs e) {
			this.ucMengeV_ContentChanged(sender, e);
		}
		#endregion

		#region Eventhandler - ucMengeV_ContentChanged
		/// <summary>
		/// Die Menge wird verändert
		/// </summary>
		private void ucMengeV_ContentChanged(object sender, System.EventArgs e) {
			// Also reached from both radio buttons and from the constructor's direct call.
			if(this.isLoading) return;

			// The preview and its labels are enabled only in per-unit mode.
			this.labelProAusbringmenge.Enabled = this.cbBezugAufAusbringgröße.Checked;
			this.label2.Enabled = this.cbBezugAufAusbringgröße.Checked;
			this.ucMengeVproAG.Enabled = this.cbBezugAufAusbringgröße.Checked;

			// In runs mode the preview equals the variable quantity, unscaled.
			if(this.cbBezugAufDurchführungen.Checked) {
				// The same WertEinheit is assigned, so the preview also takes over the user's
				// chosen unit.
				this.ucMengeVproAG.WertEinheit = this.ucMengeV.WertEinheit;
			} else {
				// Per-unit mode: the preview shows the variable quantity scaled by the step's
				// output quantity. Example: 2 pieces per unit with an output quantity of 50 shows
				// 100.
				this.ucMengeVproAG.WertEinheit = this.ucMengeV.WertEinheit * this.ausbringmengeAG;
			}
		}
		#endregion
		
		#region Schließen verhindern
		/// <summary>
		/// Verhindet dass der Dialog geschlossen werden kann wenn noch keine
		/// Stückliste gewählt worden ist.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e) {
			base.OnClosing (e);
			// OK and Next (Yes) both need a chosen list, so either one is cancelled when none is
			// picked. Cancel always closes.
			if(this.DialogResult == DialogResult.OK || this.DialogResult == DialogResult.Yes) {
				// Setting Cancel keeps the form open, which backs up the disabled buttons for any
				// other close that carries OK or Yes.
				if(this.ucStückliste.Stückliste == null) {
					e.Cancel = true;
					return;
				}
			}
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// Non-null after an OK or Yes close, because OnClosing cancels those closes while no list
		/// is chosen.
		/// </summary>
		public StücklistenModul.Stückliste Stückliste {
			get {return this.ucStückliste.Stückliste;}
		}

		/// <summary>
		/// Die variable Menge bei 1 Ausbringeinheit des Arbeitsganges.
		/// </summary>
		public decimal MengeVarPPSundVKE {
			// The value is always returned in unit 32, whatever unit the user picked.
			get {
				Einheit expectedUnit = Einheiten.GetEinheitByID(32);
				return this.ucMengeV.WertEinheit.ConvertTo(expectedUnit, false).Wert;
			}
		}

		/// <summary>
		/// Die fixe Menge bei 1 Ausbringeinheit des Arbeitsganges.
		/// </summary>
		public decimal MengeFixPPSundVKE {
			get {
				Einheit expectedUnit = Einheiten.GetEinheitByID(32);
				// The fixed quantity is converted the same way but is never scaled by the output
				// quantity, and it has no ContentChanged handler, so it does not affect the
				// preview.
				return this.ucMengeF.WertEinheit.ConvertTo(expectedUnit, false).Wert;
			}
		}
		
		public Enumerations.MatBgBezug Bezug {
			get {
				// Anything other than a checked runs button counts as per-unit, matching the
				// designer default.
				if(this.cbBezugAufDurchführungen.Checked == false) {
					return MatBgBezug.BezugAufAusbringgröße;
				} else {
					return MatBgBezug.BezugAufDurchführungen;
				}
			}
		}

		public bool IstOptional {
			get {return cbOptional.Checked;}
		}

		public bool Unterstücklisten {
			get { return cbUnterstücklisten.Checked; }
		}

		public decimal AusbringmengeAG {
			get { return this.ausbringmengeAG; }
		}
		#endregion

		#region InitializeComponent

		/// <summary>
		/// Designer layout. Per-unit is the default mode, and OK and Weiter start disabled. The
		/// quantity inputs, radio buttons and optional box start locked until a list is chosen. The
		/// picker, both radio buttons and ucMengeV are wired to their handlers here.
		/// </summary>
		private void InitializeComponent() {
			this.gbCollapseGroupBox = new System.Windows.Forms.GroupBox();
			this.ucStückliste = new ArtikelModul.StücklistenPicker();
			this.buOK = new System.Windows.Forms.Button();
			this.fenvitoLabel9 = new FenvitoLabel();
			this.tbBezeichnung1 = new FenvitoTextBox();
			this.fenvitoLabel8 = new FenvitoLabel();
			this.labelProAusbringmenge = new FenvitoLabel();
			this.ucMengeVproAG = new WindowsControlLibrary.EinheitenControl();
			this.fenvitoLabel1 = new FenvitoLabel();
			this.tbBezeichnung2 = new FenvitoTextBox();
			this.cbBezugAufDurchführungen = new FenvitoRadioButton();
			this.label2 = new FenvitoLabel();
			this.cbOptional = new FenvitoCheckBox();
			this.label3 = new FenvitoLabel();
			this.label4 = new FenvitoLabel();
			this.ucMengeV = new WindowsControlLibrary.EinheitenControl();
			this.ucMengeF = new WindowsControlLibrary.EinheitenControl();
			this.label1 = new FenvitoLabel();
			this.buNächster = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.cbBezugAufAusbringgröße = new FenvitoRadioButton();
			this.cbUnterstücklisten = new FenvitoCheckBox();
			this.gbCollapseGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbCollapseGroupBox
			// 
			this.gbCollapseGroupBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.gbCollapseGroupBox.Controls.Add(this.cbUnterstücklisten);
			this.gbCollapseGroupBox.Controls.Add(this.ucStückliste);
			this.gbCollapseGroupBox.Controls.Add(this.buOK);
			this.gbCollapseGroupBox.Controls.Add(this.fenvitoLabel9);
			this.gbCollapseGroupBox.Controls.Add(this.tbBezeichnung1);
			this.gbCollapseGroupBox.Controls.Add(this.fenvitoLabel8);
			this.gbCollapseGroupBox.Controls.Add(this.labelProAusbringmenge);
			this.gbCollapseGroupBox.Controls.Add(this.ucMengeVproAG);
			this.gbCollapseGroupBox.Controls.Add(this.fenvitoLabel1);
			this.gbCollapseGroupBox.Controls.Add(this.tbBezeichnung2);
			this.gbCollapseGroupBox.Controls.Add(this.cbBezugAufDurchführungen);
			this.gbCollapseGroupBox.Controls.Add(this.label2);
			this.gbCollapseGroupBox.Controls.Add(this.cbOptional);
			this.gbCollapseGroupBox.Controls.Add(this.label3);
			this.gbCollapseGroupBox.Controls.Add(this.label4);
			this.gbCollapseGroupBox.Controls.Add(this.ucMengeV);
			this.gbCollapseGroupBox.Controls.Add(this.ucMengeF);
			this.gbCollapseGroupBox.Controls.Add(this.label1);
			this.gbCollapseGroupBox.Controls.Add(this.buNächster);
			this.gbCollapseGroupBox.Controls.Add(this.buAbbrechen);
			this.gbCollapseGroupBox.Controls.Add(this.cbBezugAufAusbringgröße);
			this.gbCollapseGroupBox.Location = new System.Drawing.Point(2, 0);
			this.gbCollapseGroupBox.Name = "gbCollapseGroupBox";
			this.gbCollapseGroupBox.Size = new System.Drawing.Size(594, 189);
			this.gbCollapseGroupBox.TabIndex = 18;
			this.gbCollapseGroupBox.TabStop = false;
			// 
			// ucStückliste
			// 
			this.ucStückliste.BezeichnungVisible = false;
			this.ucStückliste.Location = new System.Drawing.Point(104, 16);
			this.ucStückliste.Name = "ucStückliste";
			this.ucStückliste.StklstValidieren = true;
			this.ucStückliste.Stückliste = null;
			this.ucStückliste.Size = new System.Drawing.Size(104, 21);
			this.ucStückliste.TabIndex = 0;
			this.ucStückliste.AuswahlGeändert += new System.EventHandler(this.ucStückliste_AuswahlGeändert);
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Enabled = false;
			this.buOK.Location = new System.Drawing.Point(402, 156);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(88, 24);
			this.buOK.TabIndex = 21;
			this.buOK.Text = "OK";
			// 
			// fenvitoLabel9
			// 
			this.fenvitoLabel9.AutoSize = true;
			this.fenvitoLabel9.Location = new System.Drawing.Point(224, 17);
			this.fenvitoLabel9.Name = "fenvitoLabel9";
			this.fenvitoLabel9.Size = new System.Drawing.Size(78, 15);
			this.fenvitoLabel9.TabIndex = 46;
			this.fenvitoLabel9.Text = "Bezeichnung";
			this.fenvitoLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung1
			// 
			this.tbBezeichnung1.BackColor = System.Drawing.Color.Beige;
			this.tbBezeichnung1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung1.Location = new System.Drawing.Point(308, 16);
			this.tbBezeichnung1.Name = "tbBezeichnung1";
			this.tbBezeichnung1.Protected = true;
			this.tbBezeichnung1.ProtectedSperre = true;
			this.tbBezeichnung1.ReadOnly = true;
			this.tbBezeichnung1.Size = new System.Drawing.Size(276, 21);
			this.tbBezeichnung1.TabIndex = 1;
			this.tbBezeichnung1.TabStop = false;
			// 
			// fenvitoLabel8
			// 
			this.fenvitoLabel8.AutoSize = true;
			this.fenvitoLabel8.Location = new System.Drawing.Point(8, 126);
			this.fenvitoLabel8.Name = "fenvitoLabel8";
			this.fenvitoLabel8.Size = new System.Drawing.Size(81, 15);
			this.fenvitoLabel8.TabIndex = 44;
			this.fenvitoLabel8.Text = "Bezug Menge";
			this.fenvitoLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelProAusbringmenge
			// 
			this.labelProAusbringmenge.AutoSize = true;
			this.labelProAusbringmenge.Location = new System.Drawing.Point(469, 73);
			this.labelProAusbringmenge.Name = "labelProAusbringmenge";
			this.labelProAusbringmenge.Size = new System.Drawing.Size(116, 15);
			this.labelProAusbringmenge.TabIndex = 38;
			this.labelProAusbringmenge.Text = "pro Ausbringmenge";
			this.labelProAusbringmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucMengeVproAG
			// 
			this.ucMengeVproAG.ComboboxProtected = true;
			this.ucMengeVproAG.EinheitenListe = null;
			this.ucMengeVproAG.Location = new System.Drawing.Point(308, 71);
			this.ucMengeVproAG.Name = "ucMengeVproAG";
			this.ucMengeVproAG.Protected = true;
			this.ucMengeVproAG.Size = new System.Drawing.Size(152, 24);
			this.ucMengeVproAG.TabIndex = 37;
			this.ucMengeVproAG.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMengeVproAG.TextboxProtected = true;
			this.ucMengeVproAG.TextboxProtectedSperre = false;
			// 
			// fenvitoLabel1
			// 
			this.fenvitoLabel1.AutoSize = true;
			this.fenvitoLabel1.Location = new System.Drawing.Point(224, 41);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(71, 15);
			this.fenvitoLabel1.TabIndex = 35;
			this.fenvitoLabel1.Text = "Bemerkung";
			this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung2
			// 
			this.tbBezeichnung2.BackColor = System.Drawing.Color.Beige;
			this.tbBezeichnung2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung2.Location = new System.Drawing.Point(308, 40);
			this.tbBezeichnung2.Name = "tbBezeichnung2";
			this.tbBezeichnung2.Protected = true;
			this.tbBezeichnung2.ProtectedSperre = true;
			this.tbBezeichnung2.ReadOnly = true;
			this.tbBezeichnung2.Size = new System.Drawing.Size(276, 21);
			this.tbBezeichnung2.TabIndex = 2;
			this.tbBezeichnung2.TabStop = false;
			// 
			// cbBezugAufDurchführungen
			// 
			this.cbBezugAufDurchführungen.AutoSize = true;
			this.cbBezugAufDurchführungen.Location = new System.Drawing.Point(328, 126);
			this.cbBezugAufDurchführungen.Name = "cbBezugAufDurchführungen";
			this.cbBezugAufDurchführungen.Protected = true;
			this.cbBezugAufDurchführungen.Size = new System.Drawing.Size(221, 19);
			this.cbBezugAufDurchführungen.TabIndex = 10;
			this.cbBezugAufDurchführungen.Text = "Durchführungen des Arbeitsganges";
			this.cbBezugAufDurchführungen.CheckedChanged += new System.EventHandler(this.cbBezugAufDurchführungen_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(279, 73);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(14, 15);
			this.label2.TabIndex = 16;
			this.label2.Text = "=";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbOptional
			// 
			this.cbOptional.AutoSize = true;
			this.cbOptional.Location = new System.Drawing.Point(104, 156);
			this.cbOptional.Name = "cbOptional";
			this.cbOptional.Protected = true;
			this.cbOptional.Size = new System.Drawing.Size(132, 19);
			this.cbOptional.TabIndex = 11;
			this.cbOptional.TabStop = false;
			this.cbOptional.Text = "Optionales Material";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 98);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(69, 15);
			this.label3.TabIndex = 13;
			this.label3.Text = "Fixe Menge";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 73);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(92, 15);
			this.label4.TabIndex = 12;
			this.label4.Text = "Variable Menge";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucMengeV
			// 
			this.ucMengeV.ComboboxProtected = true;
			this.ucMengeV.EinheitenListe = null;
			this.ucMengeV.Location = new System.Drawing.Point(104, 71);
			this.ucMengeV.Name = "ucMengeV";
			this.ucMengeV.Protected = true;
			this.ucMengeV.Size = new System.Drawing.Size(152, 24);
			this.ucMengeV.TabIndex = 4;
			this.ucMengeV.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMengeV.TextboxProtected = true;
			this.ucMengeV.TextboxProtectedSperre = false;
			this.ucMengeV.ContentChanged += new System.EventHandler(this.ucMengeV_ContentChanged);
			// 
			// ucMengeF
			// 
			this.ucMengeF.ComboboxProtected = true;
			this.ucMengeF.EinheitenListe = null;
			this.ucMengeF.Location = new System.Drawing.Point(104, 96);
			this.ucMengeF.Name = "ucMengeF";
			this.ucMengeF.Protected = true;
			this.ucMengeF.Size = new System.Drawing.Size(152, 24);
			this.ucMengeF.TabIndex = 6;
			this.ucMengeF.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMengeF.TextboxProtected = true;
			this.ucMengeF.TextboxProtectedSperre = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 24);
			this.label1.TabIndex = 6;
			this.label1.Text = "Stückliste";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buNächster
			// 
			this.buNächster.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.buNächster.Enabled = false;
			this.buNächster.Location = new System.Drawing.Point(308, 156);
			this.buNächster.Name = "buNächster";
			this.buNächster.Size = new System.Drawing.Size(88, 24);
			this.buNächster.TabIndex = 20;
			this.buNächster.Text = "Weiter";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.CausesValidation = false;
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(496, 156);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(88, 24);
			this.buAbbrechen.TabIndex = 22;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// cbBezugAufAusbringgröße
			// 
			this.cbBezugAufAusbringgröße.AutoSize = true;
			this.cbBezugAufAusbringgröße.Checked = true;
			this.cbBezugAufAusbringgröße.Location = new System.Drawing.Point(104, 126);
			this.cbBezugAufAusbringgröße.Name = "cbBezugAufAusbringgröße";
			this.cbBezugAufAusbringgröße.Protected = true;
			this.cbBezugAufAusbringgröße.Size = new System.Drawing.Size(218, 19);
			this.cbBezugAufAusbringgröße.TabIndex = 9;
			this.cbBezugAufAusbringgröße.TabStop = true;
			this.cbBezugAufAusbringgröße.Text = "Ausbringeinheit des Arbeitsganges";
			this.cbBezugAufAusbringgröße.CheckedChanged += new System.EventHandler(this.cbBezugAufAusbringgröße_CheckedChanged);
			// 
			// cbUnterstücklisten
			// 
			this.cbUnterstücklisten.AutoSize = true;
			this.cbUnterstücklisten.Checked = true;
			this.cbUnterstücklisten.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbUnterstücklisten.Location = new System.Drawing.Point(327, 101);
			this.cbUnterstücklisten.Name = "cbUnterstücklisten";
			this.cbUnterstücklisten.Size = new System.Drawing.Size(115, 19);
			this.cbUnterstücklisten.TabIndex = 8;
			this.cbUnterstücklisten.TabStop = false;
			this.cbUnterstücklisten.Text = "Unterstücklisten";
			// 
			// AGStücklistenDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(598, 194);
			this.Controls.Add(this.gbCollapseGroupBox);
			this.Name = "AGStücklistenDialog";
			this.Text = "Stückliste hinzufügen";
			this.gbCollapseGroupBox.ResumeLayout(false);
			this.gbCollapseGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

	}
}
