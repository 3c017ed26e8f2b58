/*
 * A Windows Forms tree editor for BWA positions. The constructor builds a context menu whose
 * entries route to insert, delete, rename and expand/collapse actions. Finished label edits are
 * written back through BWAposition objects. Each node's Tag holds the integer position ID, which
 * every database action casts and passes on. User should be set before deleting or renaming,
 * because those paths build BWAposition from the stored user. Errors are reported through
 * FenvitoEvents.Notification instead of being thrown to the caller.
 */
#region

using System;
using System.Windows.Forms;

using Benutzerverwaltung;

using WindowsControlLibrary;

using Fenvito.Globalization;

#endregion

namespace FiBuModul
    {
    /// <summary>
    /// Für die Verwaltung des BWA-Positionsverzeichnisses.
    /// </summary>
    public class BWATreeView : FenvitoTreeView
        {
        /// <summary>
        /// The position most recently created or loaded; insert, delete and rename each overwrite
        /// it, and delete and rename end its edit mode afterwards.
        /// </summary>
        private BWAposition aktPosition;
        private ContextMenu context;
        private MenuItem menuNeuerBereich, menuNeu, menuLöschen, menuUmbenennen, menuAufklappen, menuZuklappen;
        private DB_Connection dbConn;

        private User user;

        /// <summary>
        /// Übergibt den Benutzer.
        /// </summary>
        /// <value>The user.</value>
        public User User
            {
            get
                {
                return user;
                }
            set
                {
                user = value;
                // A null user is still stored, but the earlier connection is kept in that case.
                if (user != null)
                    dbConn = user.Datenbankverbindung;
                }
            }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public BWATreeView()
            {
            // This turns on LabelEdit, which the BeginEdit calls in inserting and renaming depend
            // on.
            InitializeComponent();

            // Kontextmenü
            context = new ContextMenu();
            context.MenuItems.Add(
                menuNeuerBereich = new MenuItem(Sprachtools.Translate("Neuer Stamm"),
                                                new EventHandler(TreeItemContext_NewRoot)));
            context.MenuItems.Add(
                menuNeu =
                new MenuItem(Sprachtools.Translate("Neu"), new EventHandler(TreeItemContext_New)));
            context.MenuItems.Add(
                menuLöschen =
                new MenuItem(Sprachtools.Translate("Löschen"), new EventHandler(TreeItemContext_Löschen)));
            context.MenuItems.Add(
                menuUmbenennen =
                new MenuItem(Sprachtools.Translate("Umbennen"), new EventHandler(TreeItemContext_Umbenennen)));
            // "-" adds a separator between the editing entries and the expand/collapse entries.
            context.MenuItems.Add("-");
            context.MenuItems.Add(
                menuAufklappen =
                new MenuItem(Sprachtools.Translate("Alles Aufklappen"), new EventHandler(TreeItemContext_Aufklappen)));
            context.MenuItems.Add(
                menuZuklappen = new MenuItem(Sprachtools.Translate("Alles Zuklappen"),
                                             new EventHandler(TreeItemContext_Zuklappen)));
            ContextMenu = context;
            // Every finished label edit, whether of a new or a renamed node, is saved through
            // AfterEdit.
            AfterLabelEdit += new NodeLabelEditEventHandler(AfterEdit);

            Protected = false;
            }

        #region TreeItemContext

        private void TreeItemContext_NewRoot(object sender, EventArgs e)
            {
            // Parent ID 0 marks a root, so InsertNode places the node at top level whatever is
            // selected.
            InsertNode("Neuer Stamm", 0);
            }

        private void TreeItemContext_New(object sender, EventArgs e)
            {
            New();
            }

        private void TreeItemContext_Löschen(object sender, EventArgs e)
            {
            DeleteSelected();
            }

        private void TreeItemContext_Umbenennen(object sender, EventArgs e)
            {
            RenameSelected();
            }

        private void TreeItemContext_Aufklappen(object sender, EventArgs e)
            {
            ExpandAll();
            }

        private void TreeItemContext_Zuklappen(object sender, EventArgs e)
            {
            CollapseAll();
            }

        #endregion

        /// <summary>
        /// Fügt eine identifierte BWA-Position dem Positionsverzeichnis als neuen Knoten hinzu.
        /// </summary>
        /// <param name="bez">Positionsbezeichnung.</param>
        /// <param name="parentID">Identifier des Vaters.</param>
        public void InsertNode(string bez, int parentID)
            {
            try
                {
                var newNode = new TreeNode(bez);
                // The new position's ID goes into the Tag, so later deletes and renames can reload
                // it by that ID.
                aktPosition = new BWAposition(parentID, bez);
                newNode.Tag = aktPosition.ID;

                // For example, with a selected node whose Tag is 5, New passes parentID 5 and the
                // node becomes its child. Without a selection, a nonzero parent still lands at top
                // level.
                if (parentID == 0)
                    Nodes.Add(newNode);
                    // Hinzufügen zu aktuellem TreeNode
                else if (SelectedNode == null)
                    Nodes.Add(newNode);
                else
                    SelectedNode.Nodes.Add(newNode);

                SelectedNode = newNode;

                // This opens the label editor so the default text can be replaced; ending the edit
                // triggers AfterEdit, which saves the name.
                newNode.BeginEdit();
                }
            catch (Exception ex)
                {
                FenvitoEvents.Notification(ex);
                }
            }

        /// <summary>
        /// Löscht den ausgewählten BWATreeViewNode.
        /// </summary>
        public void DeleteSelected()
            {
            // Nodes tagged 0 are ignored, as is the case where nothing is selected.
            if (SelectedNode == null || (int) SelectedNode.Tag == 0)
                return;

            if (MessageBox.Show(Sprachtools.Translate(
                "Wollen Sie die BWA - Position wirklich löschen?"), Sprachtools.Translate("Position löschen"),
                                MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                try
                    {
                    // The node leaves the tree only when the database delete reported success, so
                    // a refused delete keeps it visible.
                    if (DeleteNode(SelectedNode))
                        SelectedNode.Remove();
                    }
                catch (Exception ex)
                    {
                    FenvitoEvents.Notification(ex);
                    }
                }
            }

        private void New()
            {
            if (SelectedNode == null)
                InsertNode("Neuer Stamm", 0);
            else
                InsertNode("Neue Position", (int) SelectedNode.Tag);
            }

        private bool DeleteNode(TreeNode node)
            {
            try
                {
                return Löschen((int) node.Tag);
                }
            catch (Exception ex)
                {
                // Returning false keeps the node in the tree after the message has been shown.
                FenvitoEvents.Notification(ex);
                // The exception is shown here once, and the node stays in the tree.
                return false;
                }
            }

        private bool Löschen(int pk)
            {
            try
                {
                // A constraint violation means the position is still in use; it yields a message
                // and false. Other exceptions go up to DeleteNode. The finally block runs on every
                // path.
                aktPosition = new BWAposition(user, pk);
                aktPosition.Delete();
                }
            catch (FenvitoConstraintException)
                {
                FenvitoEvents.Notification(
                    Sprachtools.Translate("Diese Position kann nicht gelöscht werden da sie bereits verwendet wird."));
                return false;
                }
            finally
                {
                if (aktPosition != null)
                    aktPosition.LeaveEditmode();
                }
            return true;
            }

        private void RenameSelected()
            {
            if (SelectedNode == null)
                return;

            SelectedNode.BeginEdit();
            }

        private void AfterEdit(object source, NodeLabelEditEventArgs e)
            {
            // A cancelled edit is not saved.
            if (e.CancelEdit)
                return;

            try
                {
                // Only tags that pass IsValidID are renamed. A null Label means the text was left
                // unchanged, so the node's current text is saved.
                if (e != null && ((int) e.Node.Tag).IsValidID())
                    {
                    aktPosition = new BWAposition(user, (int) e.Node.Tag);
                    aktPosition.Rename(e.Label == null ? e.Node.Text : e.Label);
                    }
                }
            catch (ApplicationException ex)
                {
                FenvitoEvents.Notification(ex);
                // Cancelling restores the old label, and reopening the editor lets the user try
                // another name at once.
                e.CancelEdit = true;
                e.Node.BeginEdit();
                }
            finally
                {
                if (aktPosition != null)
                    aktPosition.LeaveEditmode();
                }
            }

        /// <summary>
        /// LabelEdit must be true for BeginEdit to open the editor.
        /// </summary>
        private void InitializeComponent()
            {
            // 
            // BWATreeView
            // 
            LabelEdit = true;
            Name = "BWATreeView";
            }
        }
    }
