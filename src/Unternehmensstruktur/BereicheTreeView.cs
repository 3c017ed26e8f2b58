/*
 * A TreeView that shows the Bereich hierarchy from a flat list ordered by level and keeps each
 * node's BereichID in its Tag. The context menu raises NeuerHauptbereich and NeuerUnterbereich for
 * the host to handle, deletes the selected subtree inside one database transaction, starts editing
 * through the double-click path, and expands or collapses the tree. Drag and drop moves a Bereich
 * under another one through Bereich.Verschieben and then moves the node. User must be set before
 * Init or any database action, because its setter also supplies the connection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Fenvito;
using Fenvito.Globalization;
using WindowsControlLibrary;
using Benutzerverwaltung;

namespace Unternehmensstruktur
{
	public class BereicheTreeView : TreeView
	{
		#region Events

		public event System.EventHandler NeuerUnterbereich;
		public event System.EventHandler NeuerHauptbereich;

		#endregion
		#region Properties

		/// <summary>
		/// Hidden keeps the designer from serializing the value; the setter also takes the database
		/// connection from the user.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public User User {
			get {
				return user;
			}
			set {
				user = value;
				dbConn = user.Datenbankverbindung;
			}
		}

		#endregion
		public BereicheTreeView()
		{
			InitializeComponent();

			context = new ContextMenu();
			context.MenuItems.Add(menuNeuerBereich = new MenuItem(Sprachtools.Translate("Neuer Bereich"), new EventHandler(TreeItemContext_NewRoot)));
			context.MenuItems.Add(menuNeu = new MenuItem(Sprachtools.Translate("Neu"), new EventHandler(this.TreeItemContext_New)));
			context.MenuItems.Add(menuLöschen = new MenuItem(Sprachtools.Translate("Löschen"), new EventHandler(this.TreeItemContext_Löschen)));
			context.MenuItems.Add(menuBearbeiten = new MenuItem(Sprachtools.Translate("Bearbeiten"), new EventHandler(this.TreeItemContext_Bearbeiten)));
			context.MenuItems.Add("-");
			context.MenuItems.Add(menuAufklappen = new MenuItem(Sprachtools.Translate("Alles Aufklappen"), new EventHandler(this.TreeItemContext_Aufklappen)));
			context.MenuItems.Add(menuZuklappen = new MenuItem(Sprachtools.Translate("Alles Zuklappen"), new EventHandler(this.TreeItemContext_Zuklappen)));
			this.ContextMenu = context;
			// A failure to enable dropping is only logged, so construction still finishes.
			try {this.AllowDrop = true;} catch (Exception e) {Logger.Log(e);}
			this.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.BereicheTreeView_ItemDrag);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.BereicheTreeView_DragOver);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.BereicheTreeView_DragDrop);
		}

		#region Events

		private void TreeItemContext_NewRoot(object sender, EventArgs e) {
			if (NeuerHauptbereich != null) NeuerHauptbereich(this, EventArgs.Empty);
		}

		private void TreeItemContext_New(object sender, EventArgs e) {
			if (NeuerUnterbereich != null) NeuerUnterbereich(this, EventArgs.Empty);
		}

		private void TreeItemContext_Löschen(object sender, EventArgs e) {
			DeleteSelected();
		}

		private void TreeItemContext_Bearbeiten(object sender, EventArgs e) {
			BearbeitenSelected();
		}

		private void TreeItemContext_Aufklappen(object sender, EventArgs e) {
			ExpandAll();
		}

		private void TreeItemContext_Zuklappen(object sender, EventArgs e) {
			CollapseAll();
		}

		#endregion

		public void Init(int bereichTyp) {
			// aktBereich is a placeholder Bereich with ID 0 that only carries the type ID
			// InsertNode gives to new children. Füllen starts at list position 0 with level 2.
			aktBereich = new Bereich(user, 0);
			aktBereich.typID = bereichTyp;
			Nodes.Clear();
			Füllen(Bereich.GetListe(user), Nodes, 0, 2);
			ExpandAll();
		}

		/// <summary>
		/// The Bereich is created under parentID, but a non-root node is added under Current(), so
		/// parentID is expected to be the selected node's ID.
		/// </summary>
		public void InsertNode(string bez, int parentID) {
			try {
				Bereich p = new Bereich(user, parentID);
				Bereich neu;
				if (aktBereich == null) {
					neu = p.AddChild(bez, 0);
				}
				else {
					neu = p.AddChild(bez, this.aktBereich.typID);
				}
				TreeNode tn = new TreeNode(bez);
				if (parentID == 0) {
					Nodes.Add(tn);
				}
				else {
					Current().Nodes.Add(tn);
					Current().Expand();
				}
				// Tag must hold the new ID, because deleting, dragging and Füllen all read node
				// IDs from Tag.
				tn.Tag = neu.BereichID;
				SelectedNode = tn;
				this.Select();
			}
			catch (Exception ex) {
				FenvitoEvents.Notification(ex);
			}
		}

		#region Delete

		public void DeleteSelected() {
			// Nothing happens without a selection or for a node whose Tag is 0.
			if (SelectedNode == null || ((int)SelectedNode.Tag == 0)) return;
			if (MessageBox.Show(Sprachtools.Translate("Möchten Sie diesen Bereich wirklich löschen?"), Sprachtools.Translate("Bereich löschen"), MessageBoxButtons.OKCancel) == DialogResult.OK) {
				try {
					// The database delete runs first, in one transaction for the node and all below
					// it. If it throws, every row deleted so far is rolled back, the node stays in
					// the tree and a message is shown.
					dbConn.BeginTransaction();
					DeleteNode(Current());
					dbConn.Commit();
					// The tree node is removed only after the commit succeeded.
					Current().Remove();
				}
				catch (Exception e) {
					dbConn.Rollback();
					FenvitoEvents.Notification(e, Sprachtools.Translate("Fehler beim Löschen"));
				}
			}
		}

		/// <summary>
		/// Rekursiv Füllt den Baum mit der Liste
		/// Returns pos in Liste
		/// </summary>
		private int Füllen(System.Collections.IList bereiche, TreeNodeCollection tnc, int id, int level) {
			TreeNodeCollection aktNodes = tnc;
			int pos = id;
			for (; pos<bereiche.Count; pos++) {
				Bereich b = (Bereich)bereiche[pos];
                // wenn Level groesser als aktuelles Level
				if (b.Level > level) {
					pos = Füllen(bereiche, aktNodes, pos, level+1);
                // wenn Level kleiner als das aktuelle Level ist
				} else {
					// Returning pos-1 makes the caller's pos++ visit this shallower entry again at
					// its own level.
					if ( b.Level < level & b.Level > 1) return pos-1;
					if( b.Level != 1) {
						TreeNode newnode = new TreeNode(b.bezeichnung);
						newnode.Tag = b.BereichID;
						aktNodes = newnode.Nodes;
						tnc.Add(newnode);
					}
				}
			}
			return pos-1;
		}

		private void DeleteNode(TreeNode node) {
			// A false result from Löschen is turned into an exception carrying the full Bereich
			// path, which makes DeleteSelected roll back.
			if (!Löschen((int) node.Tag)) throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen des Bereiches {0}", Bereich.FullPath(User.Current, (int)(node.Tag))));
			// The parent row is deleted before its children, one level at a time. A constraint
			// failure stops the walk with an exception, and DeleteSelected rolls back what was
			// deleted before it.
			foreach (TreeNode tn in node.Nodes) DeleteNode(tn);
		}

		/// <summary>
		/// Only a constraint violation is handled here, with a notice and false; other exceptions
		/// propagate to DeleteSelected.
		/// </summary>
		private bool Löschen(int pk) {
			try {
				new Bereich(user, pk).Delete();
			}
			catch (FenvitoConstraintException) {
				// constraint! aber da ist noch nichts passiert also nur beenden
				FenvitoEvents.Notification(Sprachtools.Translate("Dieser Bereich kann nicht gelöscht werden da er bereits verwendet wird."));
				return false;
			}
			return true;
		}
		#endregion

		private void BearbeitenSelected() {
			if (SelectedNode == null) return;
			// Editing runs through the same double-click handling the host attaches to the
			// control.
			this.OnDoubleClick(null);
		}
		#region Utils

		private TreeNode Current() {
			if (SelectedNode != null) return SelectedNode;
			// With no selection it falls back to the first root; an empty tree has no Nodes[0] and
			// throws.
			return Nodes[0];
		}
		#endregion

		protected override void OnMouseUp(MouseEventArgs e) {
			// A click is raised only when the mouse is released over empty space. base.OnMouseUp
			// is not called, so this control raises no MouseUp event.
			if (GetNodeAt(e.X, e.Y) == null) this.OnClick(e);
		}

		#region Drag Drop

		private void BereicheTreeView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e) {
			DoDragDrop(e.Item, DragDropEffects.Move);
		}

		private void BereicheTreeView_DragOver(object sender, System.Windows.Forms.DragEventArgs e) {
			e.Effect = DragDropEffects.Move;
		}

		private void BereicheTreeView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
			if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false)) {
				System.Drawing.Point p = PointToClient(new System.Drawing.Point(e.X, e.Y)); 
				TreeNode target = this.GetNodeAt(p);
				TreeNode source = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");         
				// The drop target must be a node other than the source and must not be one of the
				// source's direct child nodes.
				if (target != null && (!target.Equals(source)) && !(source.Nodes.Contains(GetNodeAt(p)))) {
					Bereich von = new Bereich(user, (int)source.Tag);
					Bereich nach = new Bereich(user, (int)target.Tag);
					// The database move comes first, and the tree changes only when it reports
					// success. Clone copies the subtree, which is added under the target before
					// the source is removed.
					if (Bereich.Verschieben(user, von, nach)) {
						target.Nodes.Add((TreeNode)(source.Clone())); 
						ExpandAll();
						source.Remove();
					}
				}
			}
		}

		#endregion

		#region Designer-Code

		/// <summary>
		/// Every node uses image 0 from the embedded image list, both when unselected and when
		/// selected.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			ResourceManager resources = new System.Resources.ResourceManager(typeof(BereicheTreeView));
			imageList = new System.Windows.Forms.ImageList(components);
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			ImageIndex = 0;
			ImageList = imageList;
			LabelEdit = false;
			SelectedImageIndex = 0;
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region fields

		private ImageList imageList;
		private System.ComponentModel.IContainer components;
		private ContextMenu context;
		private MenuItem menuNeuerBereich;
		private MenuItem menuNeu;
		private MenuItem menuLöschen;
		private MenuItem menuBearbeiten;
		private MenuItem menuAufklappen;
		private MenuItem menuZuklappen;

		private DB_Connection dbConn;
		private User user;
		/// <summary>
		/// Null until Init runs; in that state InsertNode creates children with type 0.
		/// </summary>
		private Bereich aktBereich;

		#endregion
	}
}
