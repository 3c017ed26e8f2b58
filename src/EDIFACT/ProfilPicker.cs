/*
 * A form control for picking a profile through a modal dialog, showing the chosen ID and name in
 * the number and description text boxes. Suchen opens the dialog and, on OK, copies name, ID and
 * type into the fields and boxes. The ID field is shared: DatensatzID sets it together with the
 * number box, and PickerValidating reparses it from that box.
 */
using EDIFACT.Dialoge;
using System;
using System.Windows.Forms;
using Xml = System.Xml;

namespace EDIFACT
{
  public class ProfilPicker : WindowsControlLibrary.BasePicker
  {
    private int profilID;
    private string profilTyp = "";
    private string profilName = "";
    private Xml.XmlDocument xDoc;

    #region Public Properties

    public string ProfilName
    {
      get
      {
        return profilName;
      }
      set
      {
        profilName = value;
      }
    }

    public string ProfilTyp
    {
      get
      {
        return profilTyp;
      }
      set
      {
        profilTyp = value;
      }
    }

    public int ProfilID
    {
      get
      {
        return profilID;
      }
      set
      {
        profilID = value;
      }
    }
    public Xml.XmlDocument XDoc
    {
      get
      {
        return xDoc;
      }
      set
      {
        xDoc = value;
      }
    }

    /// <summary>
    /// The setter writes the text box directly, while the getter reads the base class's value.
    /// </summary>
    public string Bezeichnung
    {
      set
      {
        tbBezeichnung.Text = value;
      }
      get
      {
        return base.Bezeichnung;
      }
    }
    #endregion

    public ProfilPicker() : base(true)
    {
    }

    public void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProfilPicker));
      this.SuspendLayout();

      this.tbNummer.Enabled = ((bool)(resources.GetObject("tbNummer.Enabled")));
      this.tbNummer.Name = "tbNummer";
      this.buSuchen.Name = "buSuchen";
      this.tbBezeichnung.Name = "tbBezeichnung";
      //
      // ProfilPicker
      //
      this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
      this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.error.SetError(this, resources.GetString("$this.Error"));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.error.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
      this.error.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "ProfilPicker";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));

      this.ResumeLayout(false);

    }

    #region BasePicker
    protected override bool Suchen()
    {
      EdifactProfilDialog fc;
      // ProfilTyp starts as an empty string, so the typed dialog overload is used unless null is
      // assigned.
      if(ProfilTyp != null)
        fc = new EdifactProfilDialog(User,ProfilTyp);
      else
        fc = new EdifactProfilDialog(User);
      if (fc.ShowDialog() == DialogResult.OK)
      {
        profilName = fc.ProfilName;
        profilID = fc.ProfilID;
        ProfilTyp = fc.ProfilTyp;
        tbBezeichnung.Text = ProfilName;
        this.tbNummer.Text = ProfilID.ToString();
      }
      // Returns true even when the dialog is cancelled.
      return true;
    }

    public override string Nummer
    {
      set
      {
        this.tbNummer.Text = value;
      }
      get
      {
        if (this.tbNummer == null)
          return "";
        return this.tbNummer.Text;
      }
    }

    public override int DatensatzID
    {
      set
      {
        this.profilID = value;
        // Keeps the number box in step with the field, so validation reparses the same value.
        this.Nummer = value.ToString();
      }
      get
      {
        return profilID;
      }
    }

    protected override void PickerValidating()
    {
      try
      {
        this.profilID = int.Parse(tbNummer.Text);
      }
      catch (Exception)
      {
        // Text that does not parse, such as "12a" or an empty box, leaves the ID at -1 before the
        // exception propagates.
        this.profilID = -1;
        throw;
      }
    }
    #endregion

    /// <summary>
    /// Only the boxes are cleared; the ID, name and type fields keep their values.
    /// </summary>
    public void EintragLöschen()
    {
      this.tbNummer.Clear();
      this.tbBezeichnung.Clear();
    }
    public WindowsControlLibrary.FenvitoTextBox TbNummer
    {
      get
      {
        return tbNummer;
      }
    }
  }
}
