/*
 * Lets the user pick a tool, worker or machine and assigns it to a stored Werkbereich. Both
 * parameterised constructors fill the type combo with the three StrukturTyp values, wire the combo
 * events and keep the target Werkbereich, taken either from a given resource or passed directly.
 * Changing the type switches the picker to that type and clears its choice, and validation keeps
 * focus in the combo while nothing is selected. On OK the chosen resource enters edit mode, gets
 * the Werkbereich, is saved and leaves edit mode, and the dialog closes with OK; GewählteRessource
 * then returns that resource.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;
using PPS.Ressourcen;

namespace PPS.Organisationseinheiten 
{
  public class RessourcenZuordnungDialog : FenvitoBaseDialog 
  {
	private System.Windows.Forms.GroupBox groupBox1;
	private WindowsControlLibrary.FenvitoLabel label1;
	private System.Windows.Forms.Button buOK;
	private System.Windows.Forms.Button buAbbrechen;
	private WindowsControlLibrary.FenvitoLabel label3;
	private WindowsControlLibrary.FenvitoComboBox cobTyp;
	private RessourcenPicker ucRessPicker;
	private PPS.Stammdaten.Werkbereich werkbereich;
	/// <summary>
	/// Erforderliche Designervariable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	/// <summary>
	/// Parameterless form: the combo gets no items or handlers from here and werkbereich stays
	/// null.
	/// </summary>
	public RessourcenZuordnungDialog()
	{
	  InitializeComponent();
	}

	/// <summary>
	/// Initialisiert ein neue RessourcenZuordnungsDialog anhand der übergebenen Parameter
	/// </summary>
	public RessourcenZuordnungDialog(IRessourcenInterface iri)
	{
	  InitializeComponent();

	  // Items are StrukturTyp values, so the handlers can cast SelectedItem straight back to
	  // StrukturTyp.
	  cobTyp.Items.Add(StrukturTyp.Werkzeug);
	  cobTyp.Items.Add(StrukturTyp.Arbeitskraft);
	  cobTyp.Items.Add(StrukturTyp.Maschine);

	  cobTyp.Focus();
	
	  // Adding items does not change the selection, so the picker keeps its designer type Werkzeug
	  // until the user chooses a type.
	  cobTyp.SelectedIndexChanged +=new EventHandler(cobTyp_SelectedIndexChanged);
	  cobTyp.Validating +=new CancelEventHandler(cobTyp_Validating);

	  // The chosen resource is put into the Werkbereich of the given resource.
	  this.werkbereich = iri.Werkbereich;
	}
	/// <summary>
	/// Initialisiert ein neue RessourcenZuordnungsDialog anhand der übergebenen Parameter
	/// </summary>
	/// <param name="werkbereich">Werkbereich für die zu holenden Ressourcen</param>
	public RessourcenZuordnungDialog(PPS.Stammdaten.Werkbereich werkbereich)
	{
	  InitializeComponent();

	  cobTyp.Items.Add(StrukturTyp.Werkzeug);
	  cobTyp.Items.Add(StrukturTyp.Arbeitskraft);
	  cobTyp.Items.Add(StrukturTyp.Maschine);
	
	  cobTyp.Focus();
	
	  cobTyp.SelectedIndexChanged +=new EventHandler(cobTyp_SelectedIndexChanged);
	  cobTyp.Validating +=new CancelEventHandler(cobTyp_Validating);

	  this.werkbereich = werkbereich;
	}

	/// <summary>
	/// Die verwendeten Ressourcen bereinigen.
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

	#region Vom Komponenten-Designer generierter Code
	/// <summary>
	/// Erforderliche Methode für die Designerunterstützung.
	/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
	/// </summary>
	private void InitializeComponent() {
	  this.groupBox1 = new System.Windows.Forms.GroupBox();
	  this.cobTyp = new WindowsControlLibrary.FenvitoComboBox();
	  this.label3 = new WindowsControlLibrary.FenvitoLabel();
	  this.ucRessPicker = new RessourcenPicker();
	  this.buAbbrechen = new System.Windows.Forms.Button();
	  this.buOK = new System.Windows.Forms.Button();
	  this.label1 = new WindowsControlLibrary.FenvitoLabel();
	  this.groupBox1.SuspendLayout();
	  this.SuspendLayout();
	  // 
	  // groupBox1
	  // 
	  this.groupBox1.Controls.Add(this.cobTyp);
	  this.groupBox1.Controls.Add(this.label3);
	  this.groupBox1.Controls.Add(this.ucRessPicker);
	  this.groupBox1.Controls.Add(this.label1);
	  this.groupBox1.Location = new System.Drawing.Point(0, 0);
	  this.groupBox1.Name = "groupBox1";
	  this.groupBox1.Size = new System.Drawing.Size(605, 88);
	  this.groupBox1.TabIndex = 0;
	  this.groupBox1.TabStop = false;
	  // 
	  // cobTyp
	  // 
	  this.cobTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	  this.cobTyp.Location = new System.Drawing.Point(136, 17);
	  this.cobTyp.Name = "cobTyp";
	  this.cobTyp.Protected = false;
	  this.cobTyp.Size = new System.Drawing.Size(115, 23);
	  this.cobTyp.TabIndex = 0;
	  Strukturen.TypNamenAnzeigen(this.cobTyp);
	  // 
	  // label3
	  // 
	  this.label3.Location = new System.Drawing.Point(8, 17);
	  this.label3.Name = "label3";
	  this.label3.Size = new System.Drawing.Size(117, 25);
	  this.label3.TabIndex = 8;
	  this.label3.Text = "StrukturTyp";
	  // 
	  // ucRessPicker
	  // 
	  this.ucRessPicker.AllowEmpty = true;
	  this.ucRessPicker.BezeichnungVisible = true;
	  this.ucRessPicker.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
	  this.ucRessPicker.Location = new System.Drawing.Point(136, 52);
	  this.ucRessPicker.Name = "ucRessPicker";
	  this.ucRessPicker.Nummer = "";
	  this.ucRessPicker.Protected = false;
	  this.ucRessPicker.Ressource = null;
	  this.ucRessPicker.RessourcenNummer = "";
	  this.ucRessPicker.Size = new System.Drawing.Size(456, 23);
	  this.ucRessPicker.TabIndex = 1;
	  this.ucRessPicker.Typ = StrukturTyp.Werkzeug;
	  // 
	  // buAbbrechen
	  // 
	  this.buAbbrechen.CausesValidation = false;
	  this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
	  this.buAbbrechen.Location = new System.Drawing.Point(504, 96);
	  this.buAbbrechen.Name = "buAbbrechen";
	  this.buAbbrechen.Size = new System.Drawing.Size(90, 25);
	  this.buAbbrechen.TabIndex = 5;
	  this.buAbbrechen.Text = "Abbrechen";
	  // 
	  // buOK
	  // 
	  this.buOK.Location = new System.Drawing.Point(408, 96);
	  this.buOK.Name = "buOK";
	  this.buOK.Size = new System.Drawing.Size(90, 25);
	  this.buOK.TabIndex = 4;
	  this.buOK.Text = "OK";
	  this.buOK.Click += new System.EventHandler(this.buOK_Click);
	  // 
	  // label1
	  // 
	  this.label1.Location = new System.Drawing.Point(8, 52);
	  this.label1.Name = "label1";
	  this.label1.Size = new System.Drawing.Size(117, 24);
	  this.label1.TabIndex = 1;
	  this.label1.Text = "Ressource";
	  // 
	  // RessourcenZuordnungDialog
	  // 
	  this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
	  this.ClientSize = new System.Drawing.Size(604, 127);
	  this.Controls.Add(this.groupBox1);
	  this.Controls.Add(this.buOK);
	  this.Controls.Add(this.buAbbrechen);
	  this.Name = "RessourcenZuordnungDialog";
	  this.Text = "Zuordnung von Ressourcen zu einer bestimmten Maschine";
	  this.groupBox1.ResumeLayout(false);
	  this.ResumeLayout(false);

	}
	#endregion

	private void cobTyp_SelectedIndexChanged(object sender, EventArgs e)
	{
	  // Clearing Ressource drops a pick made for the previous type.
	  ucRessPicker.Typ = (StrukturTyp)cobTyp.SelectedItem;
	  ucRessPicker.Ressource = null;
	}

	private void cobTyp_Validating(object sender, CancelEventArgs e)
	{
	  // Nothing selected: focus goes back to the combo and Cancel blocks leaving it; the cancel
	  // button has CausesValidation off, so it can still close the dialog.
	  if (cobTyp.SelectedIndex == -1)
	  {
		cobTyp.Focus();
		e.Cancel = true;
		return;
	  }
	  ucRessPicker.Typ = (StrukturTyp)cobTyp.SelectedItem;
	}

	public IRessourcenInterface GewählteRessource
	{
	  // Read after the dialog closes; null when nothing was picked or a type change cleared the
	  // pick.
	  get { return ucRessPicker.Ressource; }
	}

	private void buOK_Click(object sender, EventArgs e)
	{
	  // Without a chosen resource only a hint is shown and the dialog stays open, since
	  // DialogResult is not set.
	  if (ucRessPicker.Ressource != null)
	  {
		try
		{
		  // Each branch puts LeaveEditmode in finally, so edit mode is left even when setting the
		  // Werkbereich or Save throws.
		  if (ucRessPicker.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft)
		  {
			((Arbeitskraft)ucRessPicker.Ressource).QueryEditmode();
			try
			{
			  ((Arbeitskraft)ucRessPicker.Ressource).Werkbereich = werkbereich;
			  ((Arbeitskraft)ucRessPicker.Ressource).Save();
			}
			finally
			{
			  ((Arbeitskraft)ucRessPicker.Ressource).LeaveEditmode();
			}
		  }
		  else if (ucRessPicker.Ressource.StrukturTyp == StrukturTyp.Maschine)
		  {
			((PPS.Ressourcen.Maschine)ucRessPicker.Ressource).QueryEditmode();
			try
			{
			  ((PPS.Ressourcen.Maschine)ucRessPicker.Ressource).Werkbereich = werkbereich;
			  ((PPS.Ressourcen.Maschine)ucRessPicker.Ressource).Save();
			}
			finally
			{
			  ((PPS.Ressourcen.Maschine)ucRessPicker.Ressource).LeaveEditmode();
			}
		  }
		  else if (ucRessPicker.Ressource.StrukturTyp == StrukturTyp.Werkzeug)
		  {
			((PPS.Ressourcen.Werkzeug)ucRessPicker.Ressource).QueryEditmode();
			try
			{
			  ((PPS.Ressourcen.Werkzeug)ucRessPicker.Ressource).Werkbereich = werkbereich;
			  ((PPS.Ressourcen.Werkzeug)ucRessPicker.Ressource).Save();
			}
			finally
			{
			  ((PPS.Ressourcen.Werkzeug)ucRessPicker.Ressource).LeaveEditmode();
			}
		  }
		  // Reached only when no branch threw; setting DialogResult closes the modal dialog with
		  // OK.
		  this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
		catch (Exception ex)
		{
		  // An exception from QueryEditmode, the assignment or Save ends here: its message is
		  // shown and the dialog stays open for another attempt.
		  System.Windows.Forms.MessageBox.Show(ex.Message, Sprachtools.Translate("Fehler!"));
		}
	  }
	  else
		FenvitoEvents.Notification(Sprachtools.Translate("Bitte Ressource auswählen!"));
	}
  }
}
