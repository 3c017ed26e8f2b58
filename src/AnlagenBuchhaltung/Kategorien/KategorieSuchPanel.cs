/*
 * Shows the asset category tree with a search box that finds nodes whose text contains the entered
 * term, ignoring case. Init flattens the tree into a pre-order node list. Typing restarts a 500 ms
 * timer, and only when the timer fires is the term taken over, the tree collapsed and the search
 * run from the top. The Next button and SucheBeginnen continue from the node after the current
 * selection and wrap around once to the start. Init must run before any search, because the node
 * list is created only there.
 */
using System.Collections;
using System.Windows.Forms;

using WindowsControlLibrary;

using Fenvito;

namespace AnlagenBuchhaltung.Kategorien
{
	/// <summary>
	/// Zusammenfassung für KategorieSuchPanel.
	/// </summary>
  public class KategorieSuchPanel : SuchPanel
  {
    /// <summary>
    /// Holds every tree node in pre-order, parent before its children. Nodes added to the tree
    /// later are not searched until Init runs again.
    /// </summary>
    private IList nodeList;
    /// <summary>
    /// Trimmed, lower-case search term, updated only in Init and on the timer tick, not on each
    /// keystroke.
    /// </summary>
    private string suchText;
    private Timer timerSearch;
    private System.ComponentModel.IContainer components;
    private Panel panel1;
    private GroupBox gbKategoriestruktur;
    private Panel panel2;
    private FenvitoTextBox tbSuchbegriff;
    private KategorieTreeView kategorieTreeView1;
    private FenvitoButton buNext;

    public KategorieSuchPanel()
    {
      InitializeComponent();

      // Tree-Knoten können verschoben werden
      try
      {
        // A failure while enabling drag and drop is only logged, so construction still completes.
        kategorieTreeView1.AllowDrop = true;
      }
      catch(System.Exception ex)
      {
        Logger.Log(ex);
      }
    }
        
    public override Benutzerverwaltung.User User
    {
      set
      {
        // The tree always receives the new user, even null. The database connection is taken over
        // only for a non-null user and otherwise keeps its previous value.
        user = value;

        // Baumstruktur des TreeView-Control zuweisen
        kategorieTreeView1.User = user;
				
				if(value != null) 
				{
					// Datenbankverbindung koppeln
					dbConn = user.Datenbankverbindung;
				}
			}
    }

		public KategorieTreeView treeKategorien
		{
			get
			{
				return kategorieTreeView1;
			}
			set
			{
				kategorieTreeView1 = value;
			}
		}

		public override WindowsControlLibrary.FenvitoListView ActiveListView
		{
			get
			{
				return null;
			}
		}

		public TreeNode SelectedNode
		{
			get
			{
				return treeKategorien.SelectedNode;
			}
			set
			{
				treeKategorien.SelectedNode = value;
			}
		}

    public void Init()
    {
      treeKategorien.Init();
      treeKategorien.HideSelection = false;
      // Such-Liste erstellen
      nodeList = new ArrayList();
      NodeListeErstellen(treeKategorien.Nodes);

      // Suchen
      suchText = tbSuchbegriff.Text.Trim().ToLower();
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KategorieSuchPanel));
      this.panel1 = new System.Windows.Forms.Panel();
      this.gbKategoriestruktur = new System.Windows.Forms.GroupBox();
      this.kategorieTreeView1 = new AnlagenBuchhaltung.Kategorien.KategorieTreeView();
      this.panel2 = new System.Windows.Forms.Panel();
      this.buNext = new WindowsControlLibrary.FenvitoButton();
      this.tbSuchbegriff = new WindowsControlLibrary.FenvitoTextBox();
      this.timerSearch = new System.Windows.Forms.Timer(this.components);
      this.gbKategoriestruktur.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(3, 16);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(282, 40);
      this.panel1.TabIndex = 9;
      // 
      // gbKategoriestruktur
      // 
      this.gbKategoriestruktur.Controls.Add(this.kategorieTreeView1);
      this.gbKategoriestruktur.Controls.Add(this.panel2);
      this.gbKategoriestruktur.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gbKategoriestruktur.Location = new System.Drawing.Point(0, 0);
      this.gbKategoriestruktur.Name = "gbKategoriestruktur";
      this.gbKategoriestruktur.Size = new System.Drawing.Size(376, 368);
      this.gbKategoriestruktur.TabIndex = 0;
      this.gbKategoriestruktur.TabStop = false;
      this.gbKategoriestruktur.Text = "Kategoriestruktur";
      // 
      // kategorieTreeView1
      // 
      this.kategorieTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.kategorieTreeView1.LabelEdit = true;
      this.kategorieTreeView1.Location = new System.Drawing.Point(3, 57);
      this.kategorieTreeView1.Name = "kategorieTreeView1";
      this.kategorieTreeView1.Size = new System.Drawing.Size(370, 308);
      this.kategorieTreeView1.TabIndex = 1;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.buNext);
      this.panel2.Controls.Add(this.tbSuchbegriff);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel2.Location = new System.Drawing.Point(3, 17);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(370, 40);
      this.panel2.TabIndex = 0;
      // 
      // buNext
      // 
      this.buNext.Image = ((System.Drawing.Image)(resources.GetObject("buNext.Image")));
      this.buNext.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.buNext.Location = new System.Drawing.Point(293, 8);
      this.buNext.Name = "buNext";
      this.buNext.Size = new System.Drawing.Size(69, 24);
      this.buNext.TabIndex = 2;
      this.buNext.Text = "Nächste";
      this.buNext.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.buNext.Click += new System.EventHandler(this.buNext_Click);
      // 
      // tbSuchbegriff
      // 
      this.tbSuchbegriff.BackColor = System.Drawing.SystemColors.Window;
      this.tbSuchbegriff.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbSuchbegriff.Location = new System.Drawing.Point(16, 8);
      this.tbSuchbegriff.Name = "tbSuchbegriff";
      this.tbSuchbegriff.Size = new System.Drawing.Size(264, 21);
      this.tbSuchbegriff.TabIndex = 1;
      this.tbSuchbegriff.Text = "";
      this.tbSuchbegriff.TextChanged += new System.EventHandler(this.tbSuchbegriff_TextChanged);
      // 
      // timerSearch
      // 
      this.timerSearch.Interval = 500;
      this.timerSearch.Tick += new System.EventHandler(this.timerSearch_Tick);
      // 
      // KategorieSuchPanel
      // 
      this.Controls.Add(this.gbKategoriestruktur);
      this.Name = "KategorieSuchPanel";
      this.Size = new System.Drawing.Size(376, 368);
      this.gbKategoriestruktur.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    private void tbSuchbegriff_TextChanged(object sender, System.EventArgs e)
    {
      // Stopping and restarting the timer moves the search to 500 ms after the last keystroke, so
      // fast typing triggers only one search.
      timerSearch.Stop();
      timerSearch.Start();
    }

    #region Verlauf bilden
    /// <summary>
    /// Erstellt die Verlaufsliste des Knotens.
    /// </summary>
    /// <param name="tnc">Rekursive Liste mit Knoten.</param>
    private void NodeListeErstellen(TreeNodeCollection tnc)
    {
			foreach(TreeNode tn in tnc)
      {
        nodeList.Add(tn);
        NodeListeErstellen(tn.Nodes);
      }
    }

    public override void SuchfeldFokussieren()
    {
			if(this.treeKategorien.Nodes != null)
			{
				// TopNode is the first visible node, so the selection starts at the top of the
				// visible tree.
				treeKategorien.SelectedNode = treeKategorien.TopNode;
				treeKategorien.Select();
			}
			this.kategorieTreeView1.Focus();
    }

    #endregion

    #region SuchBeginnen, Suchen
    public override void SucheBeginnen()
    {
			// IndexOf returns -1 when nothing is selected, which makes Suchen scan from the first
			// node.
			Suchen(nodeList.IndexOf(treeKategorien.SelectedNode));
    }

    /// <summary>
    /// Returns whether a match was found. With five nodes and startindex 2, indices 3 and 4 are
    /// tested first; if neither matches, the call repeats with -1 and tests 0 to 4, so the selected
    /// node itself can be found again.
    /// </summary>
    private bool Suchen(int startindex)
    {
      int index=0;
      foreach(TreeNode tn in nodeList)
      {
        if(index++>startindex)
        {
          if(tn.Text.ToLower().IndexOf(suchText)!=-1)
          {
            // knoten expanden
            TreeNode tnparent=tn;
            while((tnparent=tnparent.Parent)!=null) tnparent.Expand();
						// Every ancestor of the match is expanded first, so the selected node is
						// visible.
						treeKategorien.SelectedNode=tn;
            return true;
          }
        }
      }
      // nicht gefunden
      if(startindex!=-1)
      {
        return Suchen(-1);
      }
      else
      {
        return false;
      }
    }
		#endregion

    #region Event-Handler

    private void buNext_Click(object sender, System.EventArgs e)
    {
			Suchen(nodeList.IndexOf(treeKategorien.SelectedNode));
    }

    private void timerSearch_Tick(object sender, System.EventArgs e)
    {
      timerSearch.Stop();
      // With an empty box the Next button is hidden, and Suchen(-1) selects the first node, since
      // IndexOf of an empty string is 0 and every text matches.
      buNext.Visible=tbSuchbegriff.Text!="";
      suchText=tbSuchbegriff.Text.Trim().ToLower();
      // Collapsing first means only the path to the new match ends up expanded.
      treeKategorien.CollapseAll();
      Suchen(-1);
    }
    #endregion
  }
}
