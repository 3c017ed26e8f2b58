/*
 * Lists text blocks in a search panel on the left and shows the selected block's number, code,
 * name and RTF text on a tab to the right. Selecting a row loads a TextBaustein into aktBaustein,
 * and MaskenLaden copies it into the controls. Schützen switches all four editors between
 * read-only and editing. Speichern copies the controls back, saves, and searches again. In
 * selection mode the toolbar is hidden, OK and Cancel act as the dialog buttons, and SelectedRtf
 * hands the chosen text to the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Interface;

namespace Textmodul
{
	/// <summary>
	/// The text blocks: search them, edit them, or (as a selection dialog) pick one whose text the
	/// caller inserts (ITextbausteinSuchDialog).
	/// </summary>
	public class TextModulFormular : FenvitoBaseForm, ITextbausteinSuchDialog
	{
		/// <summary>
		/// Fixed at construction; decides whether activating a row closes the dialog with OK or
		/// starts editing.
		/// </summary>
		private readonly bool auswahl;
		/// <summary>
		/// Null when nothing is loaded; a block created by Neu has ID 0 until it is saved.
		/// </summary>
		private TextBaustein aktBaustein;
		/// <summary>
		/// True only while MaskenLaden fills the controls, so their TextChanged events do not mark
		/// the block as modified.
		/// </summary>
		private bool laden;
		private TextModulSuchPanel suchPanel;
		private TabControl tcTextModul;
		private FenvitoTextBox tbNummer;
		private FenvitoTextBox tbCode;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoRichTextBox riText;

		public TextModulFormular(User user) : this(user, false)
		{
		}

		/// <summary>With <paramref name="auswahl"/> the form is a dialog to pick a text block.</summary>
		public TextModulFormular(User user, bool auswahl) : base(user, LizenzTyp.WaWi)
		{
			this.auswahl = auswahl;
			// Must come before the lines below, because suchPanel and the editors are only created
			// here.
			InitializeComponent();
			InitFenvitoBaseClass(suchPanel, tcTextModul, true);
			suchPanel.TextModuleListView.SelectedIndexChanged += new EventHandler(lvTextModule_SelectedIndexChanged);
			suchPanel.TextModuleListView.ItemActivate += new EventHandler(lvTextModule_ItemActivate);
			// The mask starts read-only until Neu or Bearbeiten unlocks it.
			Schützen(true);
			PrepareButtons(auswahl);
			if (auswahl)
			{
				AcceptButton = buOK;
				CancelButton = buAbbrechen;
				toolBar.Visible = false;
			}
		}

		private void InitializeComponent()
		{
			suchPanel = new TextModulSuchPanel();
			tcTextModul = new TabControl();
			TabPage tp = new TabPage(Sprachtools.Translate("Textbaustein"));
			tbNummer = new FenvitoTextBox();
			tbCode = new FenvitoTextBox();
			tbBezeichnung = new FenvitoTextBox();
			riText = new FenvitoRichTextBox();
			suchPanel.Dock = DockStyle.Left;
			suchPanel.Width = 380;
			tcTextModul.Dock = DockStyle.Fill;
			int y = 12;
			foreach (Control[] feld in new Control[][] {
				new Control[] { new FenvitoLabel(), tbNummer }, new Control[] { new FenvitoLabel(), tbCode }, new Control[] { new FenvitoLabel(), tbBezeichnung } })
			{
				feld[0].Text = Sprachtools.Translate(feld[1] == tbNummer ? "Nummer" : feld[1] == tbCode ? "Code" : "Bezeichnung");
				feld[0].Bounds = new Rectangle(8, y + 3, 90, 20);
				feld[1].Bounds = new Rectangle(100, y, 300, 21);
				feld[1].TextChanged += new EventHandler(Inhalt_Changed);
				tp.Controls.AddRange(feld);
				y += 28;
			}
			// The text fills the page beneath the fields (anchors would be taken from the page's first size).
			tp.Padding = new Padding(8, y, 8, 8);
			riText.Dock = DockStyle.Fill;
			riText.TextChanged += new EventHandler(Inhalt_Changed);
			tp.Controls.Add(riText);
			tcTextModul.TabPages.Add(tp);
			Controls.Add(tcTextModul);
			Controls.Add(suchPanel);
			toolBar.SendToBack();
			buOK.Bounds = new Rectangle(8, 8, 84, 27);
			buAbbrechen.Bounds = new Rectangle(100, 8, 84, 27);
			buOK.BringToFront();
			buAbbrechen.BringToFront();
			ClientSize = new Size(920, 480);
			Text = Sprachtools.Translate("Textbausteine");
		}

		/// <summary>The text of the chosen text block (RTF).</summary>
		public string SelectedRtf
		{
			// Gives an empty string when no block is loaded, so callers never get null.
			get { return aktBaustein == null ? "" : Converter.ConvertToRtfIfNot(aktBaustein.Text); }
		}

		protected override IDatensatz Datensatz { get { return aktBaustein; } }

		private void Schützen(bool geschützt)
		{
			tbNummer.Protected = geschützt;
			tbCode.Protected = geschützt;
			tbBezeichnung.Protected = geschützt;
			riText.Protected = geschützt;
			Editiermodus(!geschützt);
		}

		private void lvTextModule_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = suchPanel.TextModuleListView;
			if (lv.SelectedItems.Count == 0)
				return;
			// Saving searches again, which empties the list: the row picked is taken first.
			int id = (int)lv.SelectedItems[0].Tag;
			if (!Speicherabfrage())
				return;
			aktBaustein = new TextBaustein(user, id);
			MaskenLaden();
			Schützen(true);
		}

		private void lvTextModule_ItemActivate(object sender, EventArgs e)
		{
			if (auswahl && aktBaustein != null)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
			else
				Bearbeiten();
		}

		private void Inhalt_Changed(object sender, EventArgs e)
		{
			// Schützen sets all four editors together, so riText.Protected stands for the whole
			// mask being read-only.
			if (!laden && aktBaustein != null && !riText.Protected)
			{
				aktBaustein.SetModified();
				UpdateButtons();
			}
		}

		protected override void MaskenLaden()
		{
			laden = true;
			tbNummer.Text = aktBaustein == null ? "" : aktBaustein.TextNr;
			tbCode.Text = aktBaustein == null ? "" : aktBaustein.Code;
			tbBezeichnung.Text = aktBaustein == null ? "" : aktBaustein.Bezeichnung;
			// Any TextChanged raised by these assignments is ignored while laden is true.
			riText.Rtf = Converter.ConvertToRtfIfNot(aktBaustein == null ? "" : aktBaustein.Text);
			laden = false;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			aktBaustein = new TextBaustein(user);
			MaskenLaden();
			Schützen(false);
			tbNummer.Focus();
		}

		protected override void Bearbeiten()
		{
			if (aktBaustein != null)
				Schützen(false);
		}

		protected override bool Speichern()
		{
			// With nothing loaded there is nothing to write, and saving still counts as
			// successful.
			if (aktBaustein == null)
				return true;
			aktBaustein.TextNr = tbNummer.Text;
			aktBaustein.Code = tbCode.Text;
			aktBaustein.Bezeichnung = tbBezeichnung.Text;
			aktBaustein.Text = riText.Rtf;
			aktBaustein.Save();
			Schützen(true);
			suchPanel.SucheBeginnen();
			return true;
		}

		protected override void Verwerfen()
		{
			// An unsaved new block is dropped, and an existing one is reloaded from the database,
			// so its unsaved edits are lost.
			aktBaustein = aktBaustein == null || aktBaustein.IsNew ? null : new TextBaustein(user, aktBaustein.ID);
			MaskenLaden();
			Schützen(true);
		}

		protected override void Löschen()
		{
			// A block that is not yet saved has no row to delete.
			if (aktBaustein == null || aktBaustein.IsNew)
				return;
			if (MessageBox.Show(this, Sprachtools.Translate("Wollen Sie den Textbaustein wirklich löschen?"), Sprachtools.Translate("Löschen"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			aktBaustein.Delete();
			aktBaustein = null;
			MaskenLaden();
			Schützen(true);
			suchPanel.SucheBeginnen();
		}
	}
}
