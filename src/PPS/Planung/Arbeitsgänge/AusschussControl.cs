/*
 * Edits the two values of an AusschussObjekt, a fixed quantity with unit in ucAusschussFix and a
 * percentage quote in tbAusschussQuote. Init loads the object's values into the fields while
 * isLoading is set, so the Validating handlers ignore those programmatic changes. On a real edit,
 * each handler writes the changed value back into the object and raises MyValidating with null
 * arguments. OnLeave keeps the two values mutually exclusive: a positive value in one field zeroes
 * the other and pushes that change through the other field's handler. EditMode and Protected
 * switch field protection, and setting Protected to false reapplies the stored EditMode.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PPS.Planung.Arbeitsgänge
{
	public class AusschussControl : System.Windows.Forms.UserControl
	{
    private WindowsControlLibrary.FenvitoLabel label1;
    private WindowsControlLibrary.DecimalTextBox tbAusschussQuote;
    private WindowsControlLibrary.EinheitenControl ucAusschussFix;
    private WindowsControlLibrary.FenvitoLabel label11;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// The edited object, set by Init or created empty by the AusschussObjekt getter, so the
    /// handlers never see null.
    /// </summary>
    private AusschussObjekt ausschussObjekt;
    /// <summary>
    /// True while the constructor or Init fill the fields, so the Validating handlers do not treat
    /// those assignments as user edits.
    /// </summary>
    private bool isLoading;
    private WindowsControlLibrary.FenvitoLabel label2;
    /// <summary>
    /// Stored so that setting Protected to false can restore the protection state that matches the
    /// edit mode.
    /// </summary>
    private bool editMode;

    #region MyEvents
    /// <summary>
    /// Raised only after a changed value has been copied into the object; the sender is this
    /// control and the event arguments are null, so subscribers must not read them.
    /// </summary>
    public event CancelEventHandler MyValidating;
    #endregion

    public AusschussControl()
    {
      this.isLoading = true;

      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      WindowsControlLibrary.FenvitoEinrichtung ze = WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung();
      
      this.ucAusschussFix.MaxLength = 14;
      this.ucAusschussFix.MaxNachkommaStellen = ze.MengenAngabenNKS_PPS;
      this.ucAusschussFix.MaxValue = 999999999999;
      this.ucAusschussFix.MinValue = 0;

      this.tbAusschussQuote.MaxLength = 8;
      this.tbAusschussQuote.MaxValue = 99.9999M;
      this.tbAusschussQuote.MinValue = 0M;
      // Builds a standard numeric format from the installation's decimal setting, e.g. 3 gives
      // "n3"; this replaces the designer's "n6".
      this.tbAusschussQuote.Format = "n" + ze.MengenAngabenNKS_PPS;

      this.isLoading = false;
    }

    /// <summary>
    /// Fügt dem Steuerelement einen AusschussObjekt hinzu.
    /// </summary>
    /// <param name="ausschussObjekt">Das Objekt, das dem Steuerelement hinzugefügt werden soll.</param>
    public void Init(AusschussObjekt ausschussObjekt)
    {
      if (ausschussObjekt == null)
      {
        throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Das AusschussObjekt ist nicht initialisiert!"));
      }
      this.ausschussObjekt = ausschussObjekt;
      
      this.isLoading = true;
      // The quote is clamped only in the field, e.g. 120 shows as 99.9999 and -5 as 0, while the
      // object keeps its stored value until the field validates.
      this.ucAusschussFix.WertEinheit = this.ausschussObjekt.AusschussFix;

      this.tbAusschussQuote.Value = 
        Math.Max(Math.Min(99.9999M, this.ausschussObjekt.AusschussQuote), 0.0M);
      this.isLoading = false;
    }

    /// <summary>
    /// Schaltet das Steurelement in und aus dem Bearbeitungsmodus.
    /// </summary>
    public bool EditMode
    {
      set
      {
        this.editMode = value;
        this.ucAusschussFix.TextboxProtected = !this.editMode;
        // The unit combobox is protected in both modes, so only the number can be changed.
        this.ucAusschussFix.ComboboxProtected = true;
        this.tbAusschussQuote.Protected = !this.editMode;
      }
    }

    private bool Protected_;
    /// <summary>
    /// De-Aktiviert die Eingabefelder des Steuerelements
    /// </summary>
    public bool Protected
    {
      get
      {
        return Protected_;
      }
      set
      {
        // Protecting sets only the two text inputs; unprotecting goes through EditMode, so the
        // fields open only if edit mode is on.
        if (value)
        {
          this.ucAusschussFix.TextboxProtected = true;
          this.tbAusschussQuote.Protected = true;
        }
        else
        {
          this.EditMode = this.editMode;
        }
        Protected_ = value;
      }
    }

    /// <summary>
    /// Gibt ggf. das hinzugefügte AusschussObjekt zurück.
    /// </summary>
    public AusschussObjekt AusschussObjekt
    {
      get
      {
        if (this.ausschussObjekt == null)
        {
          return this.ausschussObjekt = new AusschussObjekt();
        }
        return this.ausschussObjekt;
      }
    }

    #region MyEvents_Handling
    private void ucAusschussFix_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (this.isLoading)
      {
        return;
      }
      else
      {
        // Copies the value and raises MyValidating only when it differs from the object, so
        // leaving a field unchanged raises nothing.
        if (this.ucAusschussFix.WertEinheit != this.AusschussObjekt.AusschussFix)
        {
          this.AusschussObjekt.AusschussFix = this.ucAusschussFix.WertEinheit;
          if (this.MyValidating != null)
          {
            this.MyValidating(this, null);
          }
        }
      }
    }

    private void tbAusschussQuote_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (this.isLoading)
      {
        return;
      }
      else
      {
        if (this.tbAusschussQuote.Value != this.AusschussObjekt.AusschussQuote)
        {
          this.AusschussObjekt.AusschussQuote = this.tbAusschussQuote.Value;
          if (this.MyValidating != null)
          {
            this.MyValidating(this, null);
          }
        }
      }
    }
    #endregion

    /// <summary> 
    /// Clean up any resources being used.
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
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.label1 = new WindowsControlLibrary.FenvitoLabel();
      this.tbAusschussQuote = new WindowsControlLibrary.DecimalTextBox();
      this.ucAusschussFix = new WindowsControlLibrary.EinheitenControl();
      this.label11 = new WindowsControlLibrary.FenvitoLabel();
      this.label2 = new WindowsControlLibrary.FenvitoLabel();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.label1.Location = new System.Drawing.Point(312, 0);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(40, 24);
      this.label1.TabIndex = 27;
      this.label1.Text = "Quote";
      // 
      // tbAusschussQuote
      // 
      this.tbAusschussQuote.BackColor = System.Drawing.SystemColors.Window;
      this.tbAusschussQuote.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbAusschussQuote.Format = "n6";
      this.tbAusschussQuote.Location = new System.Drawing.Point(360, 0);
      this.tbAusschussQuote.MaxValue = new System.Decimal(new int[] {
																		 1316134902,
																		 2328,
																		 0,
																		 65536});
      this.tbAusschussQuote.MinValue = new System.Decimal(new int[] {
																		 1316134902,
																		 2328,
																		 0,
																		 -2147418112});
      this.tbAusschussQuote.Name = "tbAusschussQuote";
      this.tbAusschussQuote.Size = new System.Drawing.Size(80, 20);
      this.tbAusschussQuote.TabIndex = 25;
      this.tbAusschussQuote.Value = new System.Decimal(new int[] {
																   0,
																   0,
																   0,
																   393216});
      this.tbAusschussQuote.Leave += new System.EventHandler(this.OnLeave);
      this.tbAusschussQuote.Validating += new System.ComponentModel.CancelEventHandler(this.tbAusschussQuote_Validating);
      // 
      // ucAusschussFix
      // 
      this.ucAusschussFix.ComboboxProtected = false;
      this.ucAusschussFix.EinheitenListe = null;
      this.ucAusschussFix.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
      this.ucAusschussFix.Location = new System.Drawing.Point(120, 0);
      this.ucAusschussFix.Name = "ucAusschussFix";
      this.ucAusschussFix.Protected = false;
      this.ucAusschussFix.Size = new System.Drawing.Size(184, 24);
      this.ucAusschussFix.TabIndex = 24;
      this.ucAusschussFix.TextboxProtected = false;
      this.ucAusschussFix.Validating += new System.ComponentModel.CancelEventHandler(this.ucAusschussFix_Validating);
      this.ucAusschussFix.Leave += new System.EventHandler(this.OnLeave);
      // 
      // label11
      // 
      this.label11.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
      this.label11.Location = new System.Drawing.Point(0, 0);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(96, 24);
      this.label11.TabIndex = 26;
      this.label11.Text = "Fixer Ausschuss";
      // 
      // label2
      // 
      this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
      this.label2.Location = new System.Drawing.Point(456, 0);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(136, 24);
      this.label2.TabIndex = 28;
      this.label2.Text = "% der Durchführungen";
      // 
      // AusschussControl
      // 
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.tbAusschussQuote);
      this.Controls.Add(this.ucAusschussFix);
      this.Controls.Add(this.label11);
      this.Name = "AusschussControl";
      this.Size = new System.Drawing.Size(584, 24);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// Shared Leave handler for both fields; the sender's type tells which one was left. The calls
    /// below pass null event arguments, which the handlers do not use.
    /// </summary>
    private void OnLeave(object sender, System.EventArgs e)
    {
      // existenzprüfung von ausschussQuote bzw. fixAusschuss

      if (sender is WindowsControlLibrary.DecimalTextBox)
      {
        // Clamps the quote to 0 through 99.9999, the same range the constructor sets.
        if (tbAusschussQuote.Value < 0.0M)
        {
          tbAusschussQuote.Value = 0.0000M;
        }
        else if (tbAusschussQuote.Value > 99.9999M)
        {
          tbAusschussQuote.Value = 99.9999M;
        }

        // A positive quote clears the fixed quantity, and the direct handler call writes the zero
        // into the object and raises MyValidating.
        if (tbAusschussQuote.Value > 0.0M)
        {
          ucAusschussFix.Wert = 0.0M;
          ucAusschussFix_Validating(this, null);
        }
      }
      else
      {
        // The fixed quantity is only raised to zero here; its upper limit comes from MaxValue set
        // in the constructor.
        if (ucAusschussFix.Wert < 0.0M)
        {
          ucAusschussFix.Wert = 0.0000M;
        }

        // A positive fixed quantity clears the quote the same way, so at most one of the two stays
        // non-zero after leaving a field.
        if (ucAusschussFix.Wert > 0.0M)
        {
          tbAusschussQuote.Value = 0.0M;
          tbAusschussQuote_Validating(this, null);
        }
      }
    }
	}
}
