/*
 * A search panel that fills a category tree from KontenKategorie values. Each category whose
 * parent differs from the previous one starts a new root node. SucheBeginnen rebuilds the tree,
 * selects and focuses its top node, then collapses all nodes. Setting User passes the user to the
 * tree and takes over the user's database connection.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace FiBuModul
{
	public class KategorienSuchPanel : SuchPanel
	{
		private FocusableGroupBox gbKategorien;
		private KategorienTreeView tvKategorie;

		public KategorienSuchPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Eigenschaften

		public override Benutzerverwaltung.User User
		{
			set
			{
				this.user = value;
				this.tvKategorie.User = value;
			
				// With a null user the previous connection is kept.
				if(user != null)
				{
					dbConn = user.Datenbankverbindung;
				}
			}
		}

		/// <summary>
		/// Property zum Abfragen der aktivierten TreeView
		/// </summary>
		public KategorienTreeView AktiveTreeView
		{
			get
			{
				return tvKategorie;
			}
		}

		public KategorienTreeView TreeViewKategorie
		{
			get 
			{
				return tvKategorie;
			}
		}
		#endregion

		#region private Methoden

		private void Suchen()
		{
			if(AktiveTreeView.Nodes != null)
			{
				// Selects the top node before giving the tree focus.
				AktiveTreeView.SelectedNode = AktiveTreeView.TopNode;
				AktiveTreeView.Select();
			}
			
			AktiveTreeView.Focus();
		}
		#endregion
		#region public Methoden

		public override void SuchfeldFokussieren()
		{
			if(DesignMode)
			{
				return;
			}
		}

		public override void SucheBeginnen()
		{
			Init(TreeViewKategorie);
		}

		private void Init(FenvitoTreeView treeView)
		{
			try
			{
				treeView.BeginUpdate();
				treeView.Nodes.Clear();
       
				// Holds the previous category's ParentID, starting at 0.
				int iLookUp=0;

				TreeNode RootNode = new TreeNode();
				TreeNode ChildNode = new TreeNode();

				foreach(KontenKategorie kat in KontenKategorie.GetValues())
				{
					// With ParentIDs 5, 5, 5, 7 in that order, the first category becomes a root
					// because 5 differs from 0. The next two become its children, and the one with
					// ParentID 7 starts a new root.
					if(iLookUp != kat.ParentID)
					{
						RootNode = new TreeNode(kat.Bezeichnung);
						RootNode.Tag=kat.ID;
						treeView.Nodes.Add(RootNode);
					}
					else
					{
						ChildNode = new TreeNode(kat.Bezeichnung);
						ChildNode.Tag=kat.ID;
						RootNode.Nodes.Add(ChildNode);
					}

					iLookUp=kat.ParentID;
				}
				Suchen();
				treeView.CollapseAll();
			}
			catch(Exception ex)
			{
				// Exceptions are reported through FenvitoEvents.Notification; the finally block
				// always ends the update begun above.
				FenvitoEvents.Notification(ex);
			}
			finally
			{
				treeView.EndUpdate();
			}
		}

		#endregion

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbKategorien = new WindowsControlLibrary.FocusableGroupBox();
			this.tvKategorie = new FiBuModul.KategorienTreeView();
			this.gbKategorien.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbKategorien
			// 
			this.gbKategorien.Activated = false;
			this.gbKategorien.Controls.Add(this.tvKategorie);
			this.gbKategorien.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbKategorien.ForeColor = System.Drawing.Color.Black;
			this.gbKategorien.Location = new System.Drawing.Point(0, 0);
			this.gbKategorien.Name = "gbKategorien";
			this.gbKategorien.Size = new System.Drawing.Size(432, 400);
			this.gbKategorien.TabIndex = 1;
			this.gbKategorien.TabStop = false;
			// 
			// tvKategorie
			// 
			this.tvKategorie.BackColor = System.Drawing.SystemColors.Window;
			this.tvKategorie.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvKategorie.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tvKategorie.HideSelection = false;
			this.tvKategorie.ImageIndex = -1;
			this.tvKategorie.LabelEdit = true;
			this.tvKategorie.Location = new System.Drawing.Point(3, 17);
			this.tvKategorie.Name = "tvKategorie";
			this.tvKategorie.Protected = false;
			this.tvKategorie.SelectedImageIndex = -1;
			this.tvKategorie.Size = new System.Drawing.Size(426, 380);
			this.tvKategorie.TabIndex = 1;
			this.tvKategorie.User = null;
			// 
			// KategorienSuchPanel
			// 
			this.Controls.Add(this.gbKategorien);
			this.Extended = true;
			this.Name = "KategorienSuchPanel";
			this.Size = new System.Drawing.Size(432, 400);
			this.gbKategorien.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion	

	}
}
