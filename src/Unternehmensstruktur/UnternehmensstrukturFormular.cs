/*
 * Edits the organisation areas of a tree. Selecting a node builds a Bereich from the node's int
 * tag, and MaskenLaden fills name, remark, type and leader from it; Speichern writes them back,
 * saves and renames the selected node. aktBereich is the record that every action reads and
 * replaces, and it is public so a caller in pick mode can read it after OK. New areas are inserted
 * through the tree and opened for editing at once, and Editiermodus disables the tree panel while
 * the tab is editable.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace Unternehmensstruktur
{
	/// <summary>
	/// The window of the organisation-area tree: the search panel shows the tree (its context menu
	/// adds top areas and sub-areas, deletes, moves by drag and drop), the tab shows the selected
	/// area (name, type, leader, remark). Opened to pick (suche) it hands back the chosen area
	/// (aktBereich) on OK, and none on "Kein Bereich" (Abort).
	/// </summary>
	public class UnternehmensstrukturFormular : FenvitoBaseForm
	{
		/// <summary>
		/// The area shown in the tab. It is null until a node is selected, and again when a delete
		/// leaves no node selected.
		/// </summary>
		public Bereich aktBereich;

		private BereicheSuchPanel ucSuchPanel;
		private FenvitoTabControl tcBereich;
		private TabPage tabBereich;
		private FenvitoTextBox tbBezeichnung;
		private EditableComboBox cobTyp;
		private PersonalModul.PersonalPicker ucLeiter;
		private FenvitoTextBox tbBemerkung;
		private Button buKeinBereich;

		public UnternehmensstrukturFormular(User user) : this(user, false)
		{
		}

		public UnternehmensstrukturFormular(User user, bool suche) : base(user, LizenzTyp.WaWi_Personal)
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcBereich, suche);
			PrepareButtons(suche);
			// The "Kein Bereich" button carries DialogResult.Abort and is visible only in pick
			// mode.
			buKeinBereich.Visible = suche;
			UpdateButtonLocation();
			ucLeiter.User = user;
			// Area types come from BereicheTyp, limited to IDs above 0; MaskenLaden passes 0 when
			// no area is loaded.
			cobTyp.SetContent("Bereichstypen", dbConn, "BereicheTyp", "BereicheTypID", "aBezeichnung", "WHERE BereicheTypID>0");
			BereicheTreeView tree = ucSuchPanel.treeBereiche;
			tree.User = user;
			tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);
			tree.NeuerHauptbereich += delegate { BereichAnlegen(0); };
			// A sub-area goes under the selected node, or becomes a top area (parent 0) when no
			// node is selected.
			tree.NeuerUnterbereich += delegate { BereichAnlegen(tree.SelectedNode == null ? 0 : (int)tree.SelectedNode.Tag); };
			tree.DoubleClick += delegate
			{
				if (SuchDialogModus)
					DialogResult = DialogResult.OK;
				else
					Bearbeiten();
			};
			tree.Init(0);
			// The tab starts read-only until Bearbeiten or a new area turns on edit mode.
			SetEditable(tcBereich, false);
		}

		protected override IDatensatz Datensatz { get { return aktBereich; } }

		private void tree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// If Speicherabfrage returns false, aktBereich keeps the area that was loaded before.
			if (e.Node == null || !Speicherabfrage())
				return;
			aktBereich = new Bereich(user, (int)e.Node.Tag);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			isLoading = true;
			tbBezeichnung.Text = aktBereich == null ? "" : aktBereich.bezeichnung;
			tbBemerkung.Text = aktBereich == null ? "" : aktBereich.bemerkung;
			cobTyp.SetSelectedValueDBKey(aktBereich == null ? 0 : aktBereich.typID);
			ucLeiter.PersID = aktBereich == null ? 0 : aktBereich.leiterID;
			isLoading = false;
		}

		/// <summary>
		/// Adds an area under the given one (0: a top area), selects it in the tree and opens it
		/// for editing its name.
		/// </summary>
		private void BereichAnlegen(int parentID)
		{
			if (!Speicherabfrage())
				return;
			ucSuchPanel.treeBereiche.InsertNode(Sprachtools.Translate("Neuer Bereich"), parentID);
			// Bearbeiten opens whatever aktBereich holds after the insert; the tree's AfterSelect
			// handler replaces it when the new node is selected.
			Bearbeiten();
			tbBezeichnung.Focus();
		}

		protected override void Neu()
		{
			TreeNode node = ucSuchPanel.treeBereiche.SelectedNode;
			// Unlike the "new top area" menu entry, Neu adds the area under the selected node when
			// there is one.
			BereichAnlegen(node == null ? 0 : (int)node.Tag);
		}

		protected override void Bearbeiten()
		{
			if (aktBereich == null)
				return;
			try
			{
				if (!aktBereich.QueryEditmode())
					return;
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			aktBereich.SetModified();
			MaskenLaden();
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			if (aktBereich == null)
				return true;
			aktBereich.bezeichnung = tbBezeichnung.Text;
			aktBereich.bemerkung = tbBemerkung.Text;
			aktBereich.typID = cobTyp.GetSelectedValueDBKey();
			aktBereich.leiterID = ucLeiter.PersID;
			try
			{
				aktBereich.Save();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			aktBereich.LeaveEditmode();
			// The node text is updated only when a node is selected, and then to the saved name.
			if (ucSuchPanel.treeBereiche.SelectedNode != null)
				ucSuchPanel.treeBereiche.SelectedNode.Text = aktBereich.bezeichnung;
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (aktBereich != null)
			{
				aktBereich.Reject();
				// After Reject, the area is rebuilt from its ID, so the fields show the stored
				// values again.
				aktBereich = new Bereich(user, aktBereich.ID);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Löschen()
		{
			if (aktBereich == null)
				return;
			// Deletion goes through the tree. Afterwards, the node the tree has selected becomes
			// aktBereich, or null when none is selected.
			ucSuchPanel.treeBereiche.DeleteSelected();
			TreeNode node = ucSuchPanel.treeBereiche.SelectedNode;
			aktBereich = node == null ? null : new Bereich(user, (int)node.Tag);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			SetEditable(tcBereich, an);
			// The tree is disabled while the tab is editable, so no other area can be selected
			// during an edit.
			ucSuchPanel.Enabled = !an;
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new BereicheSuchPanel();
			tcBereich = new FenvitoTabControl();
			tabBereich = new TabPage(Sprachtools.Translate("Bereich"));
			tbBezeichnung = new FenvitoTextBox();
			cobTyp = new EditableComboBox();
			ucLeiter = new PersonalModul.PersonalPicker();
			tbBemerkung = new FenvitoTextBox();
			buKeinBereich = new Button();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 300, 360);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcBereich.SetBounds(300, 56, 492, 360);
			tcBereich.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcBereich.Controls.Add(tabBereich);
			cobTyp.IsReadOnly = true;
			tbBemerkung.Multiline = true;
			string[] beschriftungen = { "Bezeichnung", "Typ", "Leiter", "Bemerkung" };
			Control[] felder = { tbBezeichnung, cobTyp, ucLeiter, tbBemerkung };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 110, 21);
				felder[i].SetBounds(120, 16 + i * 32, 340, i == felder.Length - 1 ? 120 : 21);
				tabBereich.Controls.Add(label);
				tabBereich.Controls.Add(felder[i]);
			}
			buKeinBereich.Text = Sprachtools.Translate("Kein Bereich");
			buKeinBereich.DialogResult = DialogResult.Abort;
			buKeinBereich.SetBounds(96, 424, 100, 23);
			buKeinBereich.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			ClientSize = new System.Drawing.Size(792, 456);
			Controls.Add(tcBereich);
			Controls.Add(ucSuchPanel);
			Controls.Add(buKeinBereich);
			Name = "UnternehmensstrukturFormular";
			Text = Sprachtools.Translate("Unternehmensstruktur");
			ResumeLayout(false);
		}
	}
}
