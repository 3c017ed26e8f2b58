/*
 * Lets the user pick either an employee or a temporary worker. A combo box chooses the type, and
 * two pickers docked in the same area are shown or hidden to match it. The Mitarbeiter property
 * reads from and writes to whichever picker fits the selected type, so the setter selects the type
 * before passing the value on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Fenvito;
using WindowsControlLibrary;
using Benutzerverwaltung;

namespace PersonalModul.Mitarbeiter
{
  /// <summary>
  /// Dient zum auswählen eines Personal- oder Fremdmitarbeiters.
  /// </summary>
  /// <remarks>
  /// Anhand des gewählten Mitarbeitertyps erkennt dieses Control um was für
  /// einen Mitarbeiter es sich handelt, ein Personal oder Leiharbeiter
  /// Die dazugehörigen Felder werden daraufhin ausgeblendet bzw angezeigt.
  /// </remarks>
  public class MitarbeiterPicker : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Holds the MitarbeiterTyp values; items are compared by reference against
    /// MitarbeiterTyp.Personal and Fremdpersonal.
    /// </summary>
    private WindowsControlLibrary.FenvitoComboBox cobMitarbeiterTyp;
    private PersonalModul.PersonalPicker ucPersonal;
    private PersonalModul.LeiharbeiterPicker ucFremdPersonal;
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Holt und liefert den gewählten Mitarbeiter.
    /// </summary>
    public IMitarbeiter Mitarbeiter
    {
      get
      {
        // The (object) casts make == compare references rather than use any overloaded equality.
        if (cobMitarbeiterTyp.SelectedItem == (object)MitarbeiterTyp.Personal)
          return ucPersonal.Mitarbeiter;
        else if (cobMitarbeiterTyp.SelectedItem == (object)MitarbeiterTyp.Fremdpersonal)
          return ucFremdPersonal.Leiharbeiter;
        // Reached only if the combo box holds some other item or none.
        throw new NotImplementedException();
      }
      set
      {
        // Null selects Personal; if the index changes, SelectedIndexChanged shows the matching
        // picker before the value is handed over.
        cobMitarbeiterTyp.SelectedItem = value == null ? MitarbeiterTyp.Personal : value.MitarbeiterTyp;
        // The as casts yield null when the value is not of the class its MitarbeiterTyp implies,
        // which clears that picker.
        if (cobMitarbeiterTyp.SelectedItem == (object)MitarbeiterTyp.Personal)
          ucPersonal.Mitarbeiter = value as Personal;
        else if (cobMitarbeiterTyp.SelectedItem == (object)MitarbeiterTyp.Fremdpersonal)
          ucFremdPersonal.Leiharbeiter = value as Leiharbeiter;
        else
          throw new NotImplementedException();
      }
    }

    public MitarbeiterPicker()
    {
      InitializeComponent();

      this.cobMitarbeiterTyp.Items.AddRange(MitarbeiterTyp.GetValues());
      // Selecting Personal here shows the employee picker and hides the other one through the
      // event handler.
      this.cobMitarbeiterTyp.SelectedItem = MitarbeiterTyp.Personal;
    }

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

    #region Komponenten-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent() {
            this.cobMitarbeiterTyp = new WindowsControlLibrary.FenvitoComboBox();
            this.ucPersonal = new PersonalModul.PersonalPicker();
            this.ucFremdPersonal = new PersonalModul.LeiharbeiterPicker();
            this.SuspendLayout();
            //
            // cobMitarbeiterTyp
            //
            this.cobMitarbeiterTyp.Dock = System.Windows.Forms.DockStyle.Left;
            this.cobMitarbeiterTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobMitarbeiterTyp.Location = new System.Drawing.Point(0, 0);
            this.cobMitarbeiterTyp.Name = "cobMitarbeiterTyp";
            this.cobMitarbeiterTyp.Size = new System.Drawing.Size(96, 21);
            this.cobMitarbeiterTyp.TabIndex = 2;
            this.cobMitarbeiterTyp.SelectedIndexChanged += new System.EventHandler(this.cobMitarbeiterTyp_SelectedIndexChanged);
            //
            // ucPersonal
            //
            this.ucPersonal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucPersonal.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.ucPersonal.Location = new System.Drawing.Point(96, 0);
            this.ucPersonal.Mitarbeiter = null;
            this.ucPersonal.Name = "ucPersonal";
            this.ucPersonal.Nummer = "";
            this.ucPersonal.Protected = false;
            this.ucPersonal.Size = new System.Drawing.Size(320, 24);
            this.ucPersonal.TabIndex = 3;
            //
            // ucFremdPersonal
            //
            this.ucFremdPersonal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucFremdPersonal.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.ucFremdPersonal.Leiharbeiter = null;
            this.ucFremdPersonal.Location = new System.Drawing.Point(96, 0);
            this.ucFremdPersonal.Name = "ucFremdPersonal";
            this.ucFremdPersonal.Nummer = "";
            this.ucFremdPersonal.Protected = false;
            this.ucFremdPersonal.Size = new System.Drawing.Size(320, 24);
            this.ucFremdPersonal.TabIndex = 4;
            //
            // MitarbeiterPicker
            //
            this.Controls.Add(this.ucFremdPersonal);
            this.Controls.Add(this.ucPersonal);
            this.Controls.Add(this.cobMitarbeiterTyp);
            this.Name = "MitarbeiterPicker";
            this.Size = new System.Drawing.Size(416, 24);
            this.ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// Both pickers fill the same area to the right of the combo box, so hiding one is what lets
    /// the other be seen.
    /// </summary>
    private void cobMitarbeiterTyp_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (cobMitarbeiterTyp.SelectedItem == (object)MitarbeiterTyp.Personal)
      {
        ucPersonal.Show();
        ucFremdPersonal.Hide();
      }
      else if (cobMitarbeiterTyp.SelectedItem == (object)MitarbeiterTyp.Fremdpersonal)
      {
        ucPersonal.Hide();
        ucFremdPersonal.Show();
      }
      else
        throw new NotImplementedException();
    }
  }
}
