using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// The window that edits the BWA structure (licence RW); in search mode it returns the chosen
	/// position.
	/// </summary>
	/// <remarks>
	/// Its search panel's tree holds the structure: New adds a position under the selected one (a
	/// top position when none is selected), Edit renames the selected one, Delete deletes it with its
	/// sub-positions. The tree stores each change at once (as its own context menu does), so there
	/// is nothing to save or discard.
	/// </remarks>
	public class BWAaufbauFormular : FenvitoBaseForm
	{
		private BWAaufbauSuchPanel ucSuchPanel;

		/// <summary>The window opened from the menu, not as a search.</summary>
		public BWAaufbauFormular(User user) : this(user, false)
		{
		}

		public BWAaufbauFormular(User user, bool suche)
			: base(user, CallaTia.LizenzTyp.RW)
		{
			InitializeComponent();
			ucSuchPanel.TreeViewBWA.AfterSelect += new TreeViewEventHandler(TreeViewBWA_AfterSelect);
			// With suche the panel searches at once; else here.
			InitFenvitoBaseClass(ucSuchPanel, null, suche);
			if (!suche)
				ucSuchPanel.SucheBeginnen();
			PrepareButtons(suche);
			foreach (ToolBarButton b in new ToolBarButton[] { buSpeichern, buVerwerfen, buKopieren, buDrucken, buSchnelldrucken, buÄnderungen })
				toolBar.Buttons.Remove(b);
			if (suche)
				ucSuchPanel.TreeViewBWA.DoubleClick += delegate
				{
					if (AusgewähltePosition != null)
					{
						DialogResult = DialogResult.OK;
						Close();
					}
				};
			UpdateButtons();
		}

		public BWAposition AusgewähltePosition { get; private set; }

		private void TreeViewBWA_AfterSelect(object sender, TreeViewEventArgs e)
		{
			AusgewähltePosition = e.Node == null ? null : new BWAposition(user, (int)e.Node.Tag);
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
			BWATreeView tree = ucSuchPanel.TreeViewBWA;
			if (tree.SelectedNode == null)
				tree.InsertNode(Fenvito.Globalization.Sprachtools.Translate("Neuer Stamm"), 0);
			else
				tree.InsertNode(Fenvito.Globalization.Sprachtools.Translate("Neue Position"), (int)tree.SelectedNode.Tag);
		}

		protected override void Bearbeiten()
		{
			if (ucSuchPanel.TreeViewBWA.SelectedNode != null)
				ucSuchPanel.TreeViewBWA.SelectedNode.BeginEdit();
		}

		protected override void Löschen()
		{
			ucSuchPanel.TreeViewBWA.DeleteSelected();
			TreeNode node = ucSuchPanel.TreeViewBWA.SelectedNode;
			AusgewähltePosition = node == null ? null : new BWAposition(user, (int)node.Tag);
			UpdateButtons();
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new BWAaufbauSuchPanel();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 432, 400);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			ClientSize = new System.Drawing.Size(432, 496);
			Controls.Add(ucSuchPanel);
			UpdateButtonLocation();
			Name = "BWAaufbauFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("BWA-Aufbau");
			ResumeLayout(false);
		}
	}
}
