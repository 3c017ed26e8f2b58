/*
 * Shows the balance sheet positions of the Aktiva and Passiva sides as two trees on tabs.
 * SucheBeginnen, called directly or by a tab change, passes the selected tab's tree and side to
 * Init. Init loads that side's rows through Bilanzposition.Bilanz into zdtBilanz, rebuilds the
 * tree and then calls Suchen to select and focus its top node. The User setter must run before a
 * search, since it hands the user to both trees and takes the database connection from it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace FiBuModul {
	/// <summary>
	/// Search panel with one tree per balance sheet side; switching tabs rebuilds the tree of the
	/// selected side.
	/// </summary>
	public class BilanzaufbauSuchPanel : SuchPanel {
		/// <summary>
		/// Holds the table from the most recent Init; each rebuild replaces it.
		/// </summary>
		WindowsControlLibrary.Data.FenvitoDataTable zdtBilanz = null;
		private TabPage tabAktiva;
		private FocusableGroupBox gbAktivaPos;
		private BilanzTreeView tvAktiva;
		private TabPage tabPassiva;
		private FocusableGroupBox gbPassivaPos;
		private BilanzTreeView tvPassiva;
		private FenvitoTabControl tabControl;

		public BilanzaufbauSuchPanel() {
			InitializeComponent();
			// Each tree is told its side once, after the designer code has created it.
			this.tvAktiva.Seite = BilanzSeite.Aktiva;
			this.tvPassiva.Seite = BilanzSeite.Passiva;
		}

		public override Benutzerverwaltung.User User {
			set {
				this.user = value;
				this.tvAktiva.User = value;
				this.tvPassiva.User = value;
				// A null user leaves dbConn as it was.
				if (value != null) {
					this.dbConn = this.user.Datenbankverbindung;
				}
			}
		}

		/// <summary>
		/// The selected tab decides; any tab other than tabAktiva counts as Passiva.
		/// </summary>
		public BilanzTreeView AktiveTreeView {
			get {
				if (this.tabControl.SelectedTab == this.tabAktiva) {
					return this.tvAktiva;
				}
				return this.tvPassiva;
			}
		}

		public BilanzTreeView TreeViewAktiva {
			get {
				return this.tvAktiva;
			}
		}
		public BilanzTreeView TreeViewPassiva {
			get {
				return this.tvPassiva;
			}
		}

		private void Suchen() {
			if (this.AktiveTreeView.Nodes != null) {
				// TopNode is the first visible node, so after a rebuild the first top-level
				// position is selected.
				this.AktiveTreeView.SelectedNode = this.AktiveTreeView.TopNode;
				this.AktiveTreeView.Select();
			}
			this.AktiveTreeView.Focus();
		}

		public override void SuchfeldFokussieren() {
			if (this.DesignMode) {
				return;
			}
		}

		public override void SucheBeginnen() {
			// The tree and the side are both read from the selected tab, so the rows loaded always
			// belong to the tree shown.
			this.Init(this.AktiveTreeView, this.Seite);
		}

		public WindowsControlLibrary.BilanzSeite Seite {
			get {
				if (this.tabControl.SelectedTab == this.tabAktiva) {
					return WindowsControlLibrary.BilanzSeite.Aktiva;
				}
				return WindowsControlLibrary.BilanzSeite.Passiva;
			}
			// Any value other than Aktiva selects the Passiva tab. A tab change raises
			// SelectedIndexChanged, which reloads that tree.
			set {
				switch (value) {
					case WindowsControlLibrary.BilanzSeite.Aktiva:
						this.tabControl.SelectedTab = this.tabAktiva;
						break;
					default:
						this.tabControl.SelectedTab = this.tabPassiva;
						break;
				}
			}
		}

		/// <summary>
		/// Rows must arrive sorted by GruppeID1, then GruppeID2. A new GruppeID1 starts a top node,
		/// a new GruppeID2 a child of the current top node, anything else a leaf under the current
		/// child. Example: rows (1,0), (1,5), (1,5) give a top node, a child and a grandchild.
		/// </summary>
		private void Init(FenvitoTreeView treeView, WindowsControlLibrary.BilanzSeite seite) {
			try {
				this.zdtBilanz = Bilanzposition.Bilanz(seite);

				treeView.BeginUpdate();
				treeView.Nodes.Clear();

				this.zdtBilanz.First();
				// Starting at 0 means the first row opens a top node whenever its GruppeID1 is not
				// 0.
				int gruppeID1 = 0;
				int gruppeID2 = 0;

				TreeNode gruppe1Node = new TreeNode();
				TreeNode gruppe2Node = new TreeNode();
				while (!this.zdtBilanz.EOF) {
					if (gruppeID1 != this.zdtBilanz.GetInt32("GruppeID1")) {
						gruppe1Node = new TreeNode(this.zdtBilanz.GetString("aBezeichnung"));
						gruppe1Node.Tag = this.zdtBilanz.GetInt32("BilanzpositionID");
						treeView.Nodes.Add(gruppe1Node);
						// A fresh top node also serves as the current child, so following rows
						// with the same GruppeID2 hang directly under it. Example: rows (2,5),
						// (2,5) give a top node with one child, not a grandchild.
						gruppe2Node = gruppe1Node;
					}
					else if (gruppeID2 != this.zdtBilanz.GetInt32("GruppeID2")) {
						gruppe2Node = new TreeNode(this.zdtBilanz.GetString("aBezeichnung"));
						gruppe2Node.Tag = this.zdtBilanz.GetInt32("BilanzpositionID");
						gruppe1Node.Nodes.Add(gruppe2Node);
					}
					else {
						TreeNode node = new TreeNode(this.zdtBilanz.GetString("aBezeichnung"));
						node.Tag = this.zdtBilanz.GetInt32("BilanzpositionID");
						gruppe2Node.Nodes.Add(node);
					}

					// Both IDs are taken from every row, so the next row is compared with this
					// one.
					gruppeID1 = this.zdtBilanz.GetInt32("GruppeID1");
					gruppeID2 = this.zdtBilanz.GetInt32("GruppeID2");

					this.zdtBilanz.Next();
				}

				// Suchen works on AktiveTreeView, which is the tree passed in when called from
				// SucheBeginnen.
				this.Suchen();

				// Expanding after the rebuild shows every level at once.
				treeView.ExpandAll();
			}
			catch (Exception ex) {
				FenvitoEvents.Notification(ex);
			}
			finally {
				// In finally, so the tree leaves update mode even when loading or building throws.
				treeView.EndUpdate();
			}
		}

		/// <summary>
		/// SelectedIndex is set before SelectedIndexChanged is hooked up, so building the panel
		/// does not start a load.
		/// </summary>
		private void InitializeComponent() {
			this.tabControl = new WindowsControlLibrary.FenvitoTabControl();
			this.tabAktiva = new System.Windows.Forms.TabPage();
			this.gbAktivaPos = new WindowsControlLibrary.FocusableGroupBox();
			this.tvAktiva = new BilanzTreeView();
			this.tabPassiva = new System.Windows.Forms.TabPage();
			this.gbPassivaPos = new WindowsControlLibrary.FocusableGroupBox();
			this.tvPassiva = new FiBuModul.BilanzTreeView();
			this.tabControl.SuspendLayout();
			this.tabAktiva.SuspendLayout();
			this.gbAktivaPos.SuspendLayout();
			this.tabPassiva.SuspendLayout();
			this.gbPassivaPos.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabAktiva);
			this.tabControl.Controls.Add(this.tabPassiva);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(432, 400);
			this.tabControl.TabIndex = 1;
			this.tabControl.SelectedIndexChanged += new EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tabAktiva
			// 
			this.tabAktiva.Controls.Add(this.gbAktivaPos);
			this.tabAktiva.Location = new System.Drawing.Point(4, 24);
			this.tabAktiva.Name = "tabAktiva";
			this.tabAktiva.Size = new System.Drawing.Size(424, 372);
			this.tabAktiva.TabIndex = 0;
			this.tabAktiva.Text = "Aktiva";
			// 
			// gbAktivaPos
			// 
			this.gbAktivaPos.Activated = false;
			this.gbAktivaPos.Controls.Add(this.tvAktiva);
			this.gbAktivaPos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbAktivaPos.ForeColor = System.Drawing.Color.Black;
			this.gbAktivaPos.Location = new System.Drawing.Point(0, 0);
			this.gbAktivaPos.Name = "gbAktivaPos";
			this.gbAktivaPos.Size = new System.Drawing.Size(424, 372);
			this.gbAktivaPos.TabIndex = 0;
			this.gbAktivaPos.TabStop = false;
			this.gbAktivaPos.Text = "Positionen";
			// 
			// tvAktiva
			// 
			this.tvAktiva.BackColor = System.Drawing.SystemColors.Window;
			this.tvAktiva.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvAktiva.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tvAktiva.HideSelection = false;
			this.tvAktiva.ImageIndex = -1;
			this.tvAktiva.LabelEdit = true;
			this.tvAktiva.Location = new System.Drawing.Point(3, 17);
			this.tvAktiva.Name = "tvAktiva";
			this.tvAktiva.Protected = false;
			this.tvAktiva.SelectedImageIndex = -1;
			this.tvAktiva.Size = new System.Drawing.Size(418, 352);
			this.tvAktiva.TabIndex = 1;
			this.tvAktiva.User = null;
			// 
			// tabPassiva
			// 
			this.tabPassiva.Controls.Add(this.gbPassivaPos);
			this.tabPassiva.Location = new System.Drawing.Point(4, 24);
			this.tabPassiva.Name = "tabPassiva";
			this.tabPassiva.Size = new System.Drawing.Size(424, 372);
			this.tabPassiva.TabIndex = 1;
			this.tabPassiva.Text = "Passiva";
			this.tabPassiva.Visible = false;
			// 
			// gbPassivaPos
			// 
			this.gbPassivaPos.Activated = false;
			this.gbPassivaPos.Controls.Add(this.tvPassiva);
			this.gbPassivaPos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbPassivaPos.ForeColor = System.Drawing.Color.Black;
			this.gbPassivaPos.Location = new System.Drawing.Point(0, 0);
			this.gbPassivaPos.Name = "gbPassivaPos";
			this.gbPassivaPos.Size = new System.Drawing.Size(424, 372);
			this.gbPassivaPos.TabIndex = 0;
			this.gbPassivaPos.TabStop = false;
			this.gbPassivaPos.Text = "Positionen";
			// 
			// tvPassiva
			// 
			this.tvPassiva.BackColor = System.Drawing.SystemColors.Window;
			this.tvPassiva.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvPassiva.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tvPassiva.ImageIndex = -1;
			this.tvPassiva.LabelEdit = true;
			this.tvPassiva.Location = new System.Drawing.Point(3, 17);
			this.tvPassiva.Name = "tvPassiva";
			this.tvPassiva.Protected = false;
			this.tvPassiva.SelectedImageIndex = -1;
			this.tvPassiva.Size = new System.Drawing.Size(418, 352);
			this.tvPassiva.TabIndex = 1;
			this.tvPassiva.User = null;
			// 
			// BilanzaufbauSuchPanel
			// 
			this.Controls.Add(this.tabControl);
			this.Extended = true;
			this.Name = "BilanzaufbauSuchPanel";
			this.Size = new System.Drawing.Size(432, 400);
			this.tabControl.ResumeLayout(false);
			this.tabAktiva.ResumeLayout(false);
			this.gbAktivaPos.ResumeLayout(false);
			this.tabPassiva.ResumeLayout(false);
			this.gbPassivaPos.ResumeLayout(false);
			this.ResumeLayout(false);

		}




		/// <summary>
		/// Every tab switch queries the database again and rebuilds the tree from scratch.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, EventArgs e) {
			this.SucheBeginnen();
		}
	}
}
