/*
 * A modal dialog that lets the user choose which resource types (Arbeitskraft, Maschine, Werkzeug)
 * a filter includes. The constructor sets the three check boxes from the StrukturTyp entries in
 * the list it is given and skips entries of any other type. OK rebuilds the Ressourcen list from
 * the checked boxes. The dialog closes with DialogResult.OK only when at least one box is checked;
 * otherwise it shows a notification and stays open. Callers should read Ressourcen only after an
 * OK result.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls {
/// <summary>
/// Zusammenfassung für Ressourcenfilter.
/// </summary>
public class Ressourcenfilter : System.Windows.Forms.Form {
	private System.Windows.Forms.GroupBox gbFilter;
	private System.Windows.Forms.CheckBox cbAK;
	private System.Windows.Forms.CheckBox cbMa;
	private System.Windows.Forms.Button buOK;
	private System.Windows.Forms.Button buAbort;

	/// <summary>
	/// Erforderliche Designervariable.
	/// </summary>
	private System.ComponentModel.Container components = null;
	private System.Windows.Forms.CheckBox cbWz;
	/// <summary>
	/// Filled only by the OK handler, so it stays empty until OK succeeds; it is a new list,
	/// separate from the one passed to the constructor.
	/// </summary>
	private System.Collections.ArrayList ressourcen = new ArrayList();

	public ArrayList Ressourcen { 
		get {
			return ressourcen; 
		}
	}

	#region Konstruktion & Destruktion

	public Ressourcenfilter(ArrayList res) {
		InitializeComponent();
		// The designer code checks all three boxes, so this reset must run after
		// InitializeComponent; with an empty input list every box then stays unchecked.
		cbAK.Checked = cbMa.Checked = cbWz.Checked = false;
		foreach (object o in res) {
			if (o is StrukturTyp) {
				// The OR with the current state keeps a box checked once any matching entry is
				// seen, so duplicates do no harm; for example, [Maschine, Werkzeug] checks cbMa
				// and cbWz and leaves cbAK unchecked.
				cbAK.Checked = ((StrukturTyp)o == StrukturTyp.Arbeitskraft) || cbAK.Checked;
				cbMa.Checked = ((StrukturTyp)o == StrukturTyp.Maschine)     || cbMa.Checked;
				cbWz.Checked = ((StrukturTyp)o == StrukturTyp.Werkzeug)     || cbWz.Checked;
			}
		}
	}

	/// <summary>
	/// Bereinigung aller verwendeten Ressourcen.
	/// </summary>
	protected override void Dispose( bool disposing ) {
		if( disposing )	{
			if (components != null)	{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
	#endregion

	#region Ereignishandler

	private void buOK_Click(object sender, System.EventArgs e) {
		// Cleared first so that pressing OK again after a failed attempt does not add duplicate
		// entries.
		ressourcen.Clear();
		if (cbAK.Checked)
			ressourcen.Add(StrukturTyp.Arbeitskraft);
		if (cbMa.Checked)
			ressourcen.Add(StrukturTyp.Maschine);
		if (cbWz.Checked)
			ressourcen.Add(StrukturTyp.Werkzeug);	
		// DialogResult is left unset here, so the modal dialog stays open for another choice.
		if (ressourcen.Count == 0) {
			FenvitoEvents.Notification(Sprachtools.Translate("Es muss ein Ressourcentyp ausgewählt werden!"));
		} else {
			this.DialogResult = DialogResult.OK;
		}
	}

	private void buAbort_Click(object sender, System.EventArgs e) {
		this.DialogResult = DialogResult.Abort;
	}
	#endregion

	#region Vom Windows Form-Designer generierter Code
	/// <summary>
	/// Erforderliche Methode für die Designerunterstützung.
	/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
	/// </summary>
	private void InitializeComponent() {
		gbFilter = new System.Windows.Forms.GroupBox();
		buAbort = new System.Windows.Forms.Button();
		buOK = new System.Windows.Forms.Button();
		cbWz = new System.Windows.Forms.CheckBox();
		cbMa = new System.Windows.Forms.CheckBox();
		cbAK = new System.Windows.Forms.CheckBox();
		gbFilter.SuspendLayout();
		this.SuspendLayout();
		// 
		// gbFilter
		// 
		gbFilter.Controls.AddRange(new System.Windows.Forms.Control[] {
																												buAbort,
																												buOK,
																												cbWz,
																												cbMa,
																												cbAK});
		gbFilter.Dock = System.Windows.Forms.DockStyle.Fill;
		gbFilter.Location = new System.Drawing.Point(0, 0);
		gbFilter.Name = "gbFilter";
		gbFilter.Size = new System.Drawing.Size(178, 135);
		gbFilter.TabIndex = 0;
		gbFilter.TabStop = false;
		gbFilter.Text = "Ressourcentypen";
		// 
		// buAbort
		// 
		buAbort.Location = new System.Drawing.Point(96, 104);
		buAbort.Name = "buAbort";
		buAbort.TabIndex = 7;
		buAbort.Text = "&Abbrechen";
		buAbort.Click += new System.EventHandler(this.buAbort_Click);
		// 
		// buOK
		// 
		buOK.Location = new System.Drawing.Point(16, 104);
		buOK.Name = "buOK";
		buOK.TabIndex = 6;
		buOK.Text = "&OK";
		buOK.Click += new System.EventHandler(this.buOK_Click);
		// 
		// cbWz
		// 
		cbWz.Checked = true;
		cbWz.CheckState = System.Windows.Forms.CheckState.Checked;
		cbWz.Location = new System.Drawing.Point(48, 72);
		cbWz.Name = "cbWz";
		cbWz.Size = new System.Drawing.Size(88, 16);
		cbWz.TabIndex = 5;
		cbWz.Text = "Werkzeug";
		// 
		// cbMa
		// 
		cbMa.Checked = true;
		cbMa.CheckState = System.Windows.Forms.CheckState.Checked;
		cbMa.Location = new System.Drawing.Point(48, 48);
		cbMa.Name = "cbMa";
		cbMa.Size = new System.Drawing.Size(80, 16);
		cbMa.TabIndex = 3;
		cbMa.Text = "Maschine";
		// 
		// cbAK
		// 
		cbAK.Checked = true;
		cbAK.CheckState = System.Windows.Forms.CheckState.Checked;
		cbAK.Location = new System.Drawing.Point(48, 24);
		cbAK.Name = "cbAK";
		cbAK.Size = new System.Drawing.Size(96, 16);
		cbAK.TabIndex = 0;
		cbAK.Text = "Arbeitskraft";
		// 
		// Ressourcenfilter
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(178, 135);
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
																													gbFilter});
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Name = "Ressourcenfilter";
		this.Text = "Ressourcenfilter";
		gbFilter.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion
}
}
