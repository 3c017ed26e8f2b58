/*
 * Lists stored profiles in a virtual list view and exposes the chosen row's number, name and type
 * through three properties. SucheBeginnen queries the profile table, optionally limited by a
 * filter type, loads the rows and takes over the first one. Selecting another row later overwrites
 * the same three values. The filter and the selected type are kept apart, so after a search
 * ProfilTyp returns the row's type while the next search still uses the filter.
 */
namespace EDIFACT
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Resources;
  using System.Windows.Forms;
  using Fenvito.Dal;
  using static Fenvito.Dal.Schema.Tables;
  using Fenvito.Globalization;
  using WindowsControlLibrary;

  /// <summary>
  /// Search panel listing stored profiles, optionally limited to one message type, and exposing the
  /// chosen row's number, name and type to the caller.
  /// </summary>
  public class EdifactProfilSuchPanel: SuchPanel
  {
    #region Fields

    private GroupBox grpSearch;
    private FenvitoLabel lblInfo;
    private ComboBox cobFilter;
    private TextBox tbSearch;
    private FenvitoLabel label1;
    private ColumnHeader lviNummer;
    private ColumnHeader lviName;
    private ColumnHeader lviNachrichtenTyp;
    private GroupBox grpProfil;
    private FenvitoVirtualListView lvProfil;
    private IContainer components;
    /// <summary>
    /// Holds the type of the last selected row; only filterTyp decides what SucheBeginnen queries.
    /// </summary>
    private string profilTyp = null;
    private string filterTyp = null;
    private string profilName = null;
    private int profilID = 0;
    #endregion

    #region Properties
    public string ProfilName
    {
      get { return profilName; }
      set { this.profilName = value; }
    }

    public string ProfilTyp
    {
      get { return profilTyp; }
      // Setting the type also replaces the filter, so the next search is limited to this value.
      set { this.profilTyp = value; this.filterTyp = value; }
    }
    
    public int ProfilID
    {
      get { return profilID; }
      set { this.profilID = value; }
    }
    #endregion

    #region Constructor
    /// <summary>
    /// Without a type the filter stays null, and the search lists all profiles.
    /// </summary>
    public EdifactProfilSuchPanel()
    {
      InitializeComponent();
    }
    
    /// <summary>
    /// A non-null type limits every search to profiles of that message type.
    /// </summary>
    public EdifactProfilSuchPanel(string profilTyp)
    {
      this.profilTyp = profilTyp;
      this.filterTyp = profilTyp;
      InitializeComponent();
    }

    #endregion

    #region Overrides
    public override void SuchfeldFokussieren()
    {
      ActiveControl = tbSearch;
    }
    
    public override FenvitoListView ActiveListView
    {
      get { return lvProfil; }
    }
    
    public override void SucheBeginnen()
    {
      // The connection is read again on every search.
      dbConn = User.Datenbankverbindung;
      string sql = "SELECT " + Edifactprofil.EdifactprofilID.ColumnName + ", " + Edifactprofil.aName.ColumnName + ", " + Edifactprofil.aTyp.ColumnName + " FROM " + Edifactprofil.TableName;
      if (filterTyp != null)
      {
        // Doubling single quotes keeps the value inside the SQL literal, so O'X becomes 'O''X'.
        sql += " WHERE " + Edifactprofil.aTyp + " = '" + filterTyp.Replace("'", "''") + "'";
      }
      string sortFeld = Edifactprofil.EdifactprofilID.ColumnName;
      this.lvProfil.Init(dbConn, sql, sortFeld, 100);

      // With no rows found the three properties keep their earlier values, initially 0 and null.
      if (this.lvProfil.SelectNextItem())
      {
        // int.Parse throws if the number column does not hold an integer.
        profilID = int.Parse(this.lvProfil.FocusedItem.SubItems[lviNummer.Index].Text);
        profilName = this.lvProfil.FocusedItem.SubItems[lviName.Index].Text;
        // The filter type is kept separately, so later searches are not limited to this row's type.
        profilTyp = this.lvProfil.FocusedItem.SubItems[lviNachrichtenTyp.Index].Text;
      }
      // The count is taken after Init so it reflects the rows just loaded.
      lblInfo.Text = Sprachtools.Translate("{0} Profile gefunden.", this.lvProfil.Items.Count);
    }
    #endregion
    #region Dispose

    protected override void Dispose(bool disposing)
    {
      // The container is disposed only when disposing is true and a container exists.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// The header order added to lvProfil (number, name, type) fixes the subitem positions that the
    /// search, the selection handler and the fixed index 1 in tbSearch_TextChanged rely on.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EdifactProfilSuchPanel));
      this.grpSearch = new System.Windows.Forms.GroupBox();
      this.lblInfo = new WindowsControlLibrary.FenvitoLabel();
      this.cobFilter = new System.Windows.Forms.ComboBox();
      this.tbSearch = new System.Windows.Forms.TextBox();
      this.label1 = new WindowsControlLibrary.FenvitoLabel();
      this.grpProfil = new System.Windows.Forms.GroupBox();
      this.lvProfil = new WindowsControlLibrary.FenvitoVirtualListView();
      this.lviNummer = new System.Windows.Forms.ColumnHeader();
      this.lviName = new System.Windows.Forms.ColumnHeader();
      this.lviNachrichtenTyp = new System.Windows.Forms.ColumnHeader();
      this.grpSearch.SuspendLayout();
      this.grpProfil.SuspendLayout();
      this.SuspendLayout();
      // 
      // grpSearch
      // 
      resources.ApplyResources(this.grpSearch, "grpSearch");
      this.grpSearch.Controls.Add(this.lblInfo);
      this.grpSearch.Controls.Add(this.cobFilter);
      this.grpSearch.Controls.Add(this.tbSearch);
      this.grpSearch.Controls.Add(this.label1);
      this.grpSearch.Name = "grpSearch";
      this.grpSearch.TabStop = false;
      this.toolTip.SetToolTip(this.grpSearch, resources.GetString("grpSearch.ToolTip"));
      // 
      // lblInfo
      // 
      resources.ApplyResources(this.lblInfo, "lblInfo");
      this.lblInfo.BackColor = System.Drawing.SystemColors.Control;
      this.lblInfo.Name = "lblInfo";
      this.toolTip.SetToolTip(this.lblInfo, resources.GetString("lblInfo.ToolTip"));
      // 
      // cobFilter
      // 
      resources.ApplyResources(this.cobFilter, "cobFilter");
      this.cobFilter.Items.AddRange(new object[] {
            resources.GetString("cobFilter.Items"),
            resources.GetString("cobFilter.Items1"),
            resources.GetString("cobFilter.Items2"),
            resources.GetString("cobFilter.Items3")});
      this.cobFilter.Name = "cobFilter";
      this.toolTip.SetToolTip(this.cobFilter, resources.GetString("cobFilter.ToolTip"));
      this.cobFilter.SelectedIndexChanged += new System.EventHandler(this.cobFilter_SelectedIndexChanged);
      // 
      // tbSearch
      // 
      resources.ApplyResources(this.tbSearch, "tbSearch");
      this.tbSearch.Name = "tbSearch";
      this.toolTip.SetToolTip(this.tbSearch, resources.GetString("tbSearch.ToolTip"));
      this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      this.toolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
      // 
      // grpProfil
      // 
      resources.ApplyResources(this.grpProfil, "grpProfil");
      this.grpProfil.Controls.Add(this.lvProfil);
      this.grpProfil.Name = "grpProfil";
      this.grpProfil.TabStop = false;
      this.toolTip.SetToolTip(this.grpProfil, resources.GetString("grpProfil.ToolTip"));
      // 
      // lvProfil
      // 
      resources.ApplyResources(this.lvProfil, "lvProfil");
      this.lvProfil.AllowColumnReorder = true;
      this.lvProfil.BackColor = System.Drawing.SystemColors.Window;
      this.lvProfil.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lviNummer,
            this.lviName,
            this.lviNachrichtenTyp});
      this.lvProfil.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvProfil.FullRowSelect = true;
      this.lvProfil.GridLines = true;
      this.lvProfil.HideSelection = false;
      this.lvProfil.Name = "lvProfil";
      this.lvProfil.Protected = false;
      this.lvProfil.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.toolTip.SetToolTip(this.lvProfil, resources.GetString("lvProfil.ToolTip"));
      this.lvProfil.View = System.Windows.Forms.View.Details;
      this.lvProfil.SelectedIndexChanged += new System.EventHandler(this.lvProfil_SelectedIndexChanged);
      // 
      // lviNummer
      // 
      resources.ApplyResources(this.lviNummer, "lviNummer");
      // 
      // lviName
      // 
      resources.ApplyResources(this.lviName, "lviName");
      // 
      // lviNachrichtenTyp
      // 
      resources.ApplyResources(this.lviNachrichtenTyp, "lviNachrichtenTyp");
      // 
      // EdifactProfilSuchPanel
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.grpProfil);
      this.Controls.Add(this.grpSearch);
      this.Name = "EdifactProfilSuchPanel";
      this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
      this.Load += new System.EventHandler(this.EdifactProfilSuchPanel_Load);
      this.grpSearch.ResumeLayout(false);
      this.grpProfil.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    #region Event handling
    private void tbSearch_TextChanged(
      object sender, 
      EventArgs e
      )
    {
      // Shows the selected row's name, read from subitem 1, in the info label and leaves the list
      // unchanged.
      if (lvProfil.SelectedItems.Count > 0)
        lblInfo.Text = Sprachtools.Translate("Profil {0} gewählt.", lvProfil.SelectedItems[0].SubItems[1].Text);
    }

    private void cobFilter_SelectedIndexChanged(
      object sender, 
      EventArgs e
      )
    {
    }

    /// <summary>
    /// ColumnHeader.Index is the position in the Columns collection, not the display position, so
    /// columns reordered by the user do not change which subitem is read.
    /// </summary>
    private void lvProfil_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Keeps the properties in step with the focused row, using the same column order as the
      // search.
      profilID = int.Parse(this.lvProfil.FocusedItem.SubItems[lviNummer.Index].Text);
      profilName = this.lvProfil.FocusedItem.SubItems[lviName.Index].Text;
      profilTyp = this.lvProfil.FocusedItem.SubItems[lviNachrichtenTyp.Index].Text;
    }

    private void EdifactProfilSuchPanel_Load(
      object sender, 
      System.EventArgs e
      )
    {
    }
    #endregion
  }
}
