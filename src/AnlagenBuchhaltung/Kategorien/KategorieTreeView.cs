/*
 * Shows the category hierarchy as a tree and keeps it in step with the database through Kategorie
 * objects. User must be set first, because its setter also supplies the connection used for
 * deletes; Init then rebuilds the nodes from Kategorie.GetListe. Each node's Tag holds its
 * category ID as an int. Inserts, deletes and moves change the database first and touch the tree
 * only once that has succeeded. Category 1 acts as the root and gets no node, so its children
 * become the top-level nodes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace AnlagenBuchhaltung.Kategorien
{
	public class KategorieTreeView : TreeView
	{
		private System.Windows.Forms.ImageList imageList;
		private System.ComponentModel.IContainer components;

		private ContextMenu context;
		private MenuItem menuNeueKategorie;
		private MenuItem menuNeu;
		private MenuItem menuLöschen;
		private MenuItem menuBearbeiten;
		private MenuItem menuAufklappen;
		private MenuItem menuZuklappen;

		/// <summary>
		/// Set only by the User setter, and DeleteSelected uses it, so a delete before User is
		/// assigned has no connection.
		/// </summary>
		private DB_Connection dbConn; 

		private User user;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public User User
		{
			get 
			{
				return user;
			}
			set 
			{
				user = value;

				dbConn = User.Datenbankverbindung;
			}
		}

		private Kategorie aktKategorie;

		public KategorieTreeView()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			#region Flyover Menü erstellen
			context = new ContextMenu();
                 
			context.MenuItems.Add(this.menuNeueKategorie = new MenuItem(Sprachtools.Translate("Neue Kategorie"),new EventHandler(this.TreeItemContext_NewRoot)));	   
			
			context.MenuItems.Add(this.menuNeu = new MenuItem(Sprachtools.Translate("Neu"),new EventHandler(this.TreeItemContext_New)));	   
			
			context.MenuItems.Add(this.menuLöschen = new MenuItem(Sprachtools.Translate("Löschen"),new EventHandler(this.TreeItemContext_Löschen)));

			context.MenuItems.Add(this.menuBearbeiten = new MenuItem(Sprachtools.Translate("Bearbeiten"),new EventHandler(this.TreeItemContext_Bearbeiten)));	   

			context.MenuItems.Add("-");

			context.MenuItems.Add(this.menuAufklappen = new MenuItem(Sprachtools.Translate("Alles Aufklappen"),new EventHandler(this.TreeItemContext_Aufklappen)));

			context.MenuItems.Add(this.menuZuklappen = new MenuItem(Sprachtools.Translate("Alles Zuklappen"),new EventHandler(this.TreeItemContext_Zuklappen)));
			
			this.ContextMenu = context;
			#endregion

			this.ItemDrag +=new ItemDragEventHandler(KategorieTreeView_ItemDrag);
			this.DragOver +=new DragEventHandler(KategorieTreeView_DragOver);

			this.DragDrop +=new DragEventHandler(KategorieTreeView_DragDrop);

		}

		#region Event Behandler des Kontextmenü

		private void TreeItemContext_NewRoot(Object sender, EventArgs e)
		{  
			InsertNode("Neue Kategorie",1);
		}

		private void TreeItemContext_New(Object sender, EventArgs e)
		{
			New();
		}
		private void TreeItemContext_Löschen(Object sender, EventArgs e)
		{
			DeleteSelected();
		}
		private void TreeItemContext_Bearbeiten(Object sender, EventArgs e)
		{
			BearbeitenSelected();
		}
		private void TreeItemContext_Aufklappen(Object sender, EventArgs e)
		{
			ExpandAll();
		}

		private void TreeItemContext_Zuklappen(Object sender, EventArgs e)
		{
			CollapseAll();
		}

		#endregion

		#region Operationen

		public void Init()
		{
			if(User==null)
				return;

			this.aktKategorie = new Kategorie(user, 1);
			Nodes.Clear();
			// Starts at index 1 and level 2; level-1 entries are never turned into nodes, so
			// level-2 categories appear at the top of the tree.
			Füllen(Kategorie.GetListe(user),Nodes,1,2);
			this.ExpandAll();		
		}

		public void InsertNode(string bez, int parentID)
		{					
			try
			{
				Kategorie parentKat = new Kategorie(user, parentID);				
				// The depth is checked before the category is stored, so a rejected fourth level
				// leaves nothing in the database.
				if(parentID!=1 && this.Current()!=null)
				{
					// Counts the ancestors of the current node. For example, a node under a child
					// of a top-level node has two ancestors, so level reaches 2 and its new child
					// would sit on a fourth level.
					TreeNode curNode = this.Current();
					int level = 0;
					while(curNode.Parent!=null)
					{
						curNode = curNode.Parent;
						level++;
					}
					if(level>=2)
						throw new ApplicationException(Sprachtools.Translate("Kategorien dürfen nicht mehr als 3 Ebenen tief geschachtelt werden."));
				}
				Kategorie child = parentKat.AddChild(bez);

				TreeNode node = new TreeNode(bez);
				// For any parent other than 1, the new node goes under Current() rather than under
				// the node holding parentID, so callers must pass Current's Tag, as New does.
				if(parentID==1)
				{
					Nodes.Add(node);
				}
				else
				{
					Current().Nodes.Add(node);
					Current().Expand();
				}
				// This ID is what delete, insert and drag-and-drop later read back with an int
				// cast.
				node.Tag = child.ID;
				this.SelectedNode = node;
				this.Select();
			}
			catch(Exception ex)
			{
				// Every failure, the depth limit included, is reported here instead of
				// propagating; if the check or AddChild threw, the tree stays unchanged.
				FenvitoEvents.Notification(ex);
			}
      
		}
		
		public void DeleteSelected()
		{
			// Without a selection nothing happens, and a node tagged 0 is never deleted.
			if(this.SelectedNode==null || (int)SelectedNode.Tag==0) 
				return;

			if(MessageBox.Show(Sprachtools.Translate("Möchten Sie diese Kategorie wirklich löschen?"),Sprachtools.Translate("Kategorie löschen"), MessageBoxButtons.OKCancel)==DialogResult.OK)
			{
				try
				{
					// The database delete runs first, in one transaction for the node and all below
					// it; the node is removed from the tree only if no exception was thrown, else
					// every row deleted so far is rolled back.
					dbConn.BeginTransaction();
					DeleteNode(Current());
					dbConn.Commit();
					Current().Remove();
				}
				catch(Exception e)
				{
					dbConn.Rollback();
					FenvitoEvents.Notification(e, Sprachtools.Translate("Fehler beim Löschen"));
				}
			}
		}

		/// <summary>
		/// Builds nodes from a flat list in which every category comes right after its parent and
		/// before its parent's next sibling. It reads from index id and adds entries of the given
		/// level to tnc, then returns the index of the last entry it consumed. Example: [root L1, A
		/// L2, A1 L3, B L2] from index 1 at level 2 adds A, recurses for A1 into A's nodes and
		/// returns 2 on reaching B, then adds B and returns 3.
		/// </summary>
		protected int Füllen(IList kategorien, TreeNodeCollection tnc, int id, int level)
		{
			TreeNodeCollection currTnc = tnc;

			int i = id;
			for(; i < kategorien.Count; i++)
			{
				Kategorie kat = (Kategorie) kategorien[i];
				if(kat.Level>level)
				{
					// A deeper entry goes under the node added most recently, whose child
					// collection currTnc now holds; if none has been added yet, it goes into tnc
					// itself.
					i = Füllen(kategorien, currTnc, i, level+1);
				}
				else if(kat.Level<level & kat.Level>1)
				{
					// A shallower entry ends this level, and returning i - 1 lets the caller's i++
					// visit it again. Level-1 entries never end a level; they are skipped.
					return i - 1;
				}
				else if(kat.Level!=1)
				{
					TreeNode n = new TreeNode(kat.KategorieName);
					n.Tag = kat.ID;
					currTnc = n.Nodes;
					tnc.Add(n);                        
				}
			}

			return i - 1;
		}

		private void New()
		{
			if(this.SelectedNode==null) return;
			int parentID = (int)Current().Tag;

			InsertNode("Neue Kategorie",parentID);


		}
		private void DeleteNode(TreeNode node)
		{
			// The parent is deleted before its children; if one fails, the exception stops the
			// recursion and DeleteSelected rolls back what was deleted before it.
			if(!Löschen((int)node.Tag))
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Kategorie {0}",Kategorie.FullPath(User.Current,(int)node.Tag)));

			foreach(TreeNode n in node.Nodes)
			{
				DeleteNode(n);
			}
			

		}

		private bool Löschen(int pk)
		{

			try
			{
				Kategorie del = new Kategorie(user, pk);
				del.Delete();
			}
			catch(FenvitoConstraintException)
			{
				// A category that is still in use raises FenvitoConstraintException; this is
				// reported and turned into false.
				FenvitoEvents.Notification(Sprachtools.Translate("Diese Kategorie kann nicht gelöscht werden da sie bereits verwendet wird."));
				return false;
			}
			return true;
		}

		private void BearbeitenSelected()
		{
			if(this.SelectedNode==null) 
				return;
			
			// Editing is left to whatever handles DoubleClick, and those handlers receive null
			// event arguments.
			this.OnDoubleClick(null);
		}

		private TreeNode Current()
		{
			if(this.SelectedNode!=null) return this.SelectedNode;
			// With no selection the first top-level node is used; on an empty tree this indexer
			// throws.
			return Nodes[0];
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Click is raised only when the button is released over empty space, not over a node.
			if(this.GetNodeAt(e.X,e.Y)==null)
				OnClick(e);
		}
		#endregion

		#region Drag And Drop

		private void KategorieTreeView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			DoDragDrop(e.Item, DragDropEffects.Move);
		}

		private void KategorieTreeView_DragOver(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;
		}

		private void KategorieTreeView_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false)) 
			{
				Point pt = this.PointToClient(new Point(e.X, e.Y));
				TreeNode destination = this.GetNodeAt(pt);
				TreeNode node = (TreeNode) e.Data.GetData("System.Windows.Forms.TreeNode");
				// A drop is refused onto empty space, onto the dragged node itself or onto one of
				// its direct children.
				if (destination != null && !destination.Equals(node) && !node.Nodes.Contains(this.GetNodeAt(pt))) 
				{
					Kategorie thenode = new Kategorie(user,(int)node.Tag);
					Kategorie dest = new Kategorie(user,(int)destination.Tag);
					
					// Only when Verschieben reports success is a clone of the dragged subtree,
					// Tags included, added under the destination and the original removed.
					if(Kategorie.Verschieben(user,thenode, dest))
					{
						destination.Nodes.Add((TreeNode) node.Clone());
						this.ExpandAll();
						node.Remove();
					}


				}                            
			}
		}
		#endregion

		#region Vom Designer bearbeiteter Code
		/// <summary>
		/// Loads the 16×16 image list from the resources; every node shows image 0, whether it is
		/// selected or not.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KategorieTreeView));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.ImageIndex = 0;
			this.ImageList = this.imageList;
			this.SelectedImageIndex = 0;

		}
		#endregion
	
		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


	}
}
