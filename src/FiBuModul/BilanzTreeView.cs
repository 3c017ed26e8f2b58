/*
 * Shows a hierarchy of balance sheet positions as a tree where users add, rename, delete and move
 * positions. Each node's Tag holds its position's database ID as an int, and each handler casts it
 * back to load a Bilanzposition for the current user. New positions are created with the side set
 * through Seite. Renames are stored when a label edit ends in AfterEdit. Deletes and moves change
 * the tree only after the database call reports success.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using Benutzerverwaltung;
using Drawing=System.Drawing;

namespace FiBuModul
{



	#region BilanzTreeView

	public class BilanzTreeView : WindowsControlLibrary.FenvitoTreeView
	{
		/// <summary>
		/// Position most recently created or loaded; Löschen and AfterEdit reuse this field and
		/// call LeaveEditmode on it in their finally blocks.
		/// </summary>
		private Bilanzposition aktPosition;
		/// <summary>
		/// Side handed to every position created in InsertNode; it can only be set through the
		/// write-only Seite property.
		/// </summary>
		private WindowsControlLibrary.BilanzSeite seite;
		private ContextMenu context;
		private MenuItem menuNeuerBereich;
		private MenuItem menuNeu;
		private MenuItem menuLöschen;
		private MenuItem menuUmbenennen;
		private MenuItem menuAufklappen;
		private MenuItem menuZuklappen;
		DB_Connection dbConn;
		Benutzerverwaltung.User user;
		int[,] gb1;

		/// <summary>
		/// Setting a user also takes over that user's database connection; a null value leaves
		/// dbConn as it was.
		/// </summary>
		public Benutzerverwaltung.User User
		{
			get
			{
				return user;
			}
			set
			{
				user = value;
				if (user != null)
					dbConn = user.Datenbankverbindung;
			}
		}

		#region Constructor
		/// <summary>
		/// Menu labels go through Sprachtools.Translate; the "-" item is a separator between the
		/// editing commands and the expand and collapse commands.
		/// </summary>
		public BilanzTreeView()
		{

			InitializeComponent();
			context = new ContextMenu();
			context.MenuItems.Add(menuNeuerBereich = new MenuItem(Sprachtools.Translate("Neuer Stamm"), new EventHandler(TreeItemContext_NewRoot)));
			context.MenuItems.Add(menuNeu = new MenuItem(Sprachtools.Translate("Neu"), new EventHandler(TreeItemContext_New)));
			context.MenuItems.Add(menuLöschen = new MenuItem(Sprachtools.Translate("Löschen"), new EventHandler(TreeItemContext_Löschen)));
			context.MenuItems.Add(menuUmbenennen = new MenuItem(Sprachtools.Translate("Umbennen"), new EventHandler(TreeItemContext_Umbenennen)));
			context.MenuItems.Add("-");
			context.MenuItems.Add(menuAufklappen = new MenuItem(Sprachtools.Translate("Alles Aufklappen"), new EventHandler(TreeItemContext_Aufklappen)));
			context.MenuItems.Add(menuZuklappen = new MenuItem(Sprachtools.Translate("Alles Zuklappen"), new EventHandler(TreeItemContext_Zuklappen)));
			this.ContextMenu = context;
			this.AfterLabelEdit += new NodeLabelEditEventHandler(AfterEdit);
			DragDrop += new DragEventHandler(BilanzTreeView_DragDrop);
			ItemDrag +=new ItemDragEventHandler(BilanzTreeView_ItemDrag);
			DragOver +=new DragEventHandler(BilanzTreeView_DragOver);
			base.Protected = false;
		}
		#endregion

		#region neuer Bereich
		private void TreeItemContext_NewRoot(object sender, EventArgs e)
		{
			// With no selection InsertNode adds the node at the top level, and parent ID 0 is the
			// value used for root entries.
			this.SelectedNode = null;
			InsertNode("Neuer Stamm", 0);
		}
		#endregion

		#region neu
		private void TreeItemContext_New(object sender, EventArgs e)
		{
			New();
		}
		#endregion

		#region löschen
		private void TreeItemContext_Löschen(object sender, EventArgs e)
		{
			DeleteSelected();
		}
		#endregion

		#region umbenennen
		private void TreeItemContext_Umbenennen(object sender, EventArgs e)
		{
			RenameSelected();
		}
		#endregion

		#region aufklappen
		private void TreeItemContext_Aufklappen(object sender, EventArgs e)
		{
			this.ExpandAll();
		}
		#endregion

		#region zuklappen
		private void TreeItemContext_Zuklappen(object sender, EventArgs e)
		{
			this.CollapseAll();
		}
		#endregion




		#region Einen Knoten einfügen
		/// <summary>
		/// Creates the position in the database first so its ID can go into the new node's Tag,
		/// then places the node. With no selection it goes to the top level. If the selected node
		/// is at least three levels deep, it goes beside that node; otherwise it goes under it.
		/// Example: in A &gt; B &gt; C, selecting C adds the node under B, and selecting B also
		/// adds it under B. The new node is selected and opened for editing, so AfterEdit stores
		/// the typed name.
		/// </summary>
		public void InsertNode(string bez, int parentID)
		{
			try
			{
				TreeNode tn = new TreeNode(bez);

				aktPosition = new Bilanzposition(parentID, bez, seite);
				tn.Tag = aktPosition.ID;

				if (this.SelectedNode == null)
				{
					this.Nodes.Add(tn);
				}
				else if (this.SelectedNode != null && this.SelectedNode.Parent != null && this.SelectedNode.Parent.Parent != null )
				{
					this.SelectedNode.Parent.Nodes.Add(tn);
				}
				else
				{
					this.SelectedNode.Nodes.Add(tn);
				}
				this.SelectedNode = tn;
				tn.BeginEdit();
			}
			catch (Exception exc)
			{
				// Errors are reported to the user instead of being thrown; if creating the
				// position fails, no node is added.
				FenvitoEvents.Notification(exc);
			}
		}
		#endregion

		#region Den aktuellen Knoten und seine Unterknoten aus der DB löschen
		public void DeleteSelected()
		{
			if (this.SelectedNode == null )
				return;

			// Nodes tagged with ID 0 are never deleted.
			if ( (int) this.SelectedNode.Tag == 0 )
				return;

			// Cancel leaves both the database and the tree unchanged.
			if (MessageBox.Show(
					Sprachtools.Translate("Wollen Sie die Bilanzposition wirklich löschen?"),
					Sprachtools.Translate("Position löschen"),
					MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				try
				{
					 // The node leaves the tree only when the database row was deleted; a position
					 // still in use stays visible.
					 if (this.DeleteNode(this.SelectedNode))
						 this.SelectedNode.Remove();
				}
				catch (Exception exc)
				{
					FenvitoEvents.Notification(exc);
				}
			}
		}
		#endregion




		#region Der Treeview wird aus einem Dataset gefüllt

		  private void Füllen (FenvitoDataTable bilanz)
		  {
			  int Anzahl = bilanz.RowCount;

			  if (Anzahl != 0)
			  {
				  gb1 =new int [Anzahl,2];
				  Anzahl = 0;
				  bilanz.First();
			  while (!bilanz.EOF)
			  {
				  gb1 [Anzahl,0] = bilanz.GetInt32(0);
				  gb1 [Anzahl,1] = bilanz.GetInt32(1);

				  Anzahl = Anzahl+1;
				  bilanz.Next();
				  }
			  }
		  }
		#endregion




		#region neue Bilanzposition eintragen

		/// <summary>
		/// Fügt eine neue Position an der aktuellen Stelle ein.
		/// </summary>
		private void New()
		{
			// With a selected node, the selected node's ID becomes the parent of the new position;
			// without a selection a root entry is created, as with the "Neuer Stamm" command.
			if (this.SelectedNode != null)
			{
				InsertNode("Neue Position", (int) this.SelectedNode.Tag);
			}
			else if (this.SelectedNode != null && this.SelectedNode.Parent != null && this.SelectedNode.Parent.Parent != null )
			{
				this.InsertNode("Neue Position", (int) this.SelectedNode.Parent.Tag);
			}
			else
			{
				InsertNode("Neuer Stamm", 0);
			}
		}

		#endregion

		#region Einzelnen Knoten löschen
		/// <summary>
		/// Reports an error once and returns false, so DeleteSelected does not remove the node from
		/// the tree.
		/// </summary>
		private bool DeleteNode(TreeNode node)
		{
			try
			{
				 // Löschen des Knotens in der DB
				return Löschen((int) node.Tag);
			}
			catch (Exception  exc)
			{
				FenvitoEvents.Notification(exc);
				return false;
			}
		}
		#endregion




		#region Seite setzen
		public BilanzSeite Seite
		{
			set
			{
				this.seite = value;
			}
		}
		#endregion




		#region Code für Löschen

		/// <summary>
		/// Only FenvitoConstraintException becomes a false result with a message; other exceptions
		/// reach DeleteNode, which reports them and also returns false.
		/// </summary>
		private bool Löschen(int pk)
		{
			try
			{
				aktPosition = new Bilanzposition(user, pk);
				aktPosition.Delete();
			}
			catch ( FenvitoConstraintException)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Diese Position kann nicht gelöscht werden da sie bereits verwendet wird."));				
				return false;
			}
			finally
			{
				// Edit mode is ended whether the delete went through or was refused.
				if (aktPosition != null)
					aktPosition.LeaveEditmode();
			}
			return true;
		}
		/// <summary>
		/// Only opens the label editor; the name is saved later by AfterEdit.
		/// </summary>
		private void RenameSelected()
		{
			if (this.SelectedNode == null)
				return;
			this.SelectedNode.BeginEdit();
		}

		private void AfterEdit(object sender, NodeLabelEditEventArgs e)
		{

			// A cancelled edit, for example with Escape, stores nothing.
			if (e.CancelEdit)
				return;

			try
			{
				// e.Label is null when the text was left unchanged, so the node's current text is
				// stored in that case.
				if ( e != null && DatensatzToolkit.IsValidID((int) e.Node.Tag) )
				{
					aktPosition = new Bilanzposition(user, (int) e.Node.Tag);
					aktPosition.Rename((e.Label == null) ? e.Node.Text : e.Label);
				}
			}
			catch (ApplicationException appExc)
			{
				// On a rejected name the label is kept as stored and the edit is reopened so the
				// user can correct it in place.
				FenvitoEvents.Notification(appExc);
				e.CancelEdit = true;
				e.Node.BeginEdit();
			}
			finally
			{
				if (aktPosition != null)
					aktPosition.LeaveEditmode();
			}
		}


		#endregion

		/// <summary>
		/// Label editing must be on, or the BeginEdit calls in InsertNode, RenameSelected and
		/// AfterEdit would fail.
		/// </summary>
		private void InitializeComponent()
		{
			LabelEdit = true;
		}

	
		/// <summary>
		/// The event gives screen coordinates, so they are converted to client coordinates before
		/// the target node is found. A drop on the dragged node itself or on one of its direct
		/// children is ignored. The move runs in the database first. Only when Verschieben returns
		/// true does a clone of the dragged subtree, Tags included, go under the target before the
		/// original is removed.
		/// </summary>
		protected void BilanzTreeView_DragDrop(object sender , DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(TreeNode).FullName,false))
			{
				Drawing.Point dropPoint = this.PointToClient(new Drawing.Point(e.X,e.Y));
				TreeNode hitNode = this.GetNodeAt(dropPoint);
				TreeNode dragNode = (TreeNode) e.Data.GetData(typeof(TreeNode));
				if(hitNode != null && !hitNode.Equals(dragNode) && !dragNode.Nodes.Contains(this.GetNodeAt(dropPoint)))
				{
					Bilanzposition vonPos = new Bilanzposition(user, (int) dragNode.Tag);
					Bilanzposition zuPos = new Bilanzposition(user, (int) hitNode.Tag);

					if(Bilanzposition.Verschieben(user, vonPos, zuPos))
					{
						hitNode.Nodes.Add((TreeNode) dragNode.Clone());
						this.ExpandAll();
						dragNode.Remove();
					}
				}
			}
		}

		/// <summary>
		/// Every spot accepts a move here; invalid targets are only rejected in the drop handler.
		/// </summary>
		protected void BilanzTreeView_DragOver(object sender , DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;
		}

		protected void BilanzTreeView_ItemDrag(object sender , ItemDragEventArgs e)
		{		
			// The dragged TreeNode itself is the payload, which the drop handler reads back by its
			// type.
			DoDragDrop(e.Item , DragDropEffects.Move);
		}
	}
	#endregion
}
