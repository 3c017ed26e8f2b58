using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// The window that edits the balance-sheet structure of one side (licence RW); in search mode
	/// it returns the chosen position.
	/// </summary>
	/// <remarks>
	/// Its search panel shows one tree per side, opened on the given side: New adds a position under
	/// the selected one (a top position when none is selected), Edit renames the selected one,
	/// Delete deletes it with its sub-positions. The trees store each change at once (as their own
	/// context menus do), so there is nothing to save or discard.
	/// </remarks>
	public class BilanzaufbauFormular : FenvitoBaseForm
	{
		private BilanzaufbauSuchPanel ucSuchPanel;

		/// <summary>The window opened from the menu, not as a search.</summary>
		public BilanzaufbauFormular(User user) : this(user, false, BilanzSeite.Aktiva)
		{
		}

		public BilanzaufbauFormular(User user, bool suche, BilanzSeite seite)
			: base(user, CallaTia.LizenzTyp.RW)
		{
			InitializeComponent();
			ucSuchPanel.TreeViewAktiva.AfterSelect += new TreeViewEventHandler(TreeView_AfterSelect);
			ucSuchPanel.TreeViewPassiva.AfterSelect += new TreeViewEventHandler(TreeView_AfterSelect);
			InitFenvitoBaseClass(ucSuchPanel, null, false);
			ucSuchPanel.Seite = seite;
			ucSuchPanel.SucheBeginnen();
			PrepareButtons(suche);
			foreach (ToolBarButton b in new ToolBarButton[] { buSpeichern, buVerwerfen, buKopieren, buDrucken, buSchnelldrucken, buÄnderungen })
				toolBar.Buttons.Remove(b);
			if (suche)
				foreach (TreeView tree in new TreeView[] { ucSuchPanel.TreeViewAktiva, ucSuchPanel.TreeViewPassiva })
					tree.DoubleClick += delegate
					{
						if (AusgewähltePosition != null)
						{
							DialogResult = DialogResult.OK;
							Close();
						}
					};
			UpdateButtons();
		}

		public Bilanzposition AusgewähltePosition { get; private set; }

		private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (sender == ucSuchPanel.AktiveTreeView)
				PositionÜbernehmen();
		}

		/// <summary>The position selected in the tree of the shown side.</summary>
		private void PositionÜbernehmen()
		{
			TreeNode node = ucSuchPanel.AktiveTreeView.SelectedNode;
			AusgewähltePosition = node == null ? null : new Bilanzposition(user, (int)node.Tag);
			UpdateButtons();
		}

		protected override void UpdateButtons()
		{
			buBearbeiten.Enabled = AusgewähltePosition != null;
			buLöschen.Enabled = AusgewähltePosition != null;
			buOK.Enabled = AusgewähltePosition != null;
		}

		protected override void Neu()
		{
			BilanzTreeView tree = ucSuchPanel.AktiveTreeView;
			if (tree.SelectedNode == null)
				tree.InsertNode(Fenvito.Globalization.Sprachtools.Translate("Neuer Stamm"), 0);
			else
				tree.InsertNode(Fenvito.Globalization.Sprachtools.Translate("Neue Position"), (int)tree.SelectedNode.Tag);
		}

		protected override void Bearbeiten()
		{
			if (ucSuchPanel.AktiveTreeView.SelectedNode != null)
				ucSuchPanel.AktiveTreeView.SelectedNode.BeginEdit();
		}

		protected override void Löschen()
		{
			ucSuchPanel.AktiveTreeView.DeleteSelected();
			PositionÜbernehmen();
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new BilanzaufbauSuchPanel();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 432, 400);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			ClientSize = new System.Drawing.Size(432, 496);
			Controls.Add(ucSuchPanel);
			UpdateButtonLocation();
			Name = "BilanzaufbauFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("Bilanzaufbau");
			ResumeLayout(false);
		}
	}
}
