/*
 * Drives a notes form: a search panel lists notes, and the tab page shows the selected note's
 * date, author, subject, visibility and rich text. Selecting a row loads that record into
 * aktClipboard and the fields. Activating a row starts editing. Edits made while editiermodus is
 * set go through Set_Modified, which sets modified and enables Save and Discard. The field
 * handlers are attached by SetEventHandler and detached by RemoveEventHandler around every load,
 * so only user input marks the note as changed. The flags editiermodus, modified and IsNew are
 * shared with the second part of the class, and UpdateButtons derives the toolbar state from them.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using Benutzerverwaltung;
using JallaNix.Clipboard;
using Fenvito.Customizing.Controls;
using Fenvito.Globalization;
using WindowsControlLibrary.Interface;
using CallaTia;

namespace JallaNix.Clipboard
{
    public partial class ClipboardFormular : FenvitoBaseForm
    {
        // Fields
        public bool modified;
        /// <summary>
        /// Set directly by several methods and also flipped by each Set_Protect_Mode call. It gates
        /// Set_Modified, the field handlers and the formatting buttons.
        /// </summary>
        public bool editiermodus;
        public bool IsNew;
        /// <summary>
        /// Backs Datensatz. Load_Data replaces it with the search panel's record, and it becomes
        /// null when the list has no selection.
        /// </summary>
        private MyClipboard aktClipboard;
        /// <summary>
        /// Set only by note text changes in edit mode and reset in Bearbeiten. Speichern writes the
        /// RTF back only when this flag or IsNew is set.
        /// </summary>
        private bool riNotePanelModified;
        /// <summary>
        /// Row index that Löschen reselects after a deletion. Example: deleting row 2 of 5 leaves 4
        /// rows, so row 2 is selected again.
        /// </summary>
        public int SelectedLvItem;

        // Methods
        public ClipboardFormular()
            : base(LizenzTyp.Null, "00")
        {
            this.InitializeComponent();
            this.buPalette = new ToolBarButton();
            this.buPalette.Visible = true;
            this.buPalette.ToolTipText = "Formatierung des Textes Strg + P";
            // Copies the image into the base form's image list and uses the index it returns.
            this.buPalette.ImageIndex = base.AddImageToImageList(this.imageList1.Images[0]);
            this.buPalette.Text = "Palette";
            // Both buttons are inserted at index 8, so Textbausteine, inserted second, ends up
            // before Palette.
            base.toolBar.Buttons.Insert(8, this.buPalette);
            base.buDrucken.Visible = true;
            this.buPalette.Enabled = false;
            this.buTextBausteine = new ToolBarButton();
            this.buTextBausteine.Visible = true;
            this.buTextBausteine.ToolTipText = "Bietet eine Auswahl verschiedener Textelemente Strg + T";
            this.buTextBausteine.ImageIndex = base.AddImageToImageList(this.imageList1.Images[1]);
            this.buTextBausteine.Text = "Textbausteine";
            base.toolBar.Buttons.Insert(8, this.buTextBausteine);
            base.buDrucken.Enabled = false;
            base.buLöschen.Enabled = false;
            base.buSpeichern.Enabled = false;
            base.buVerwerfen.Enabled = false;
            base.buBearbeiten.Enabled = false;
            this.buTextBausteine.Enabled = false;
            // Starts with an empty record so that UpdateButtons and Datensatz have an object
            // before anything is selected.
            this.aktClipboard = new MyClipboard(base.user, 1);
            this.rbPrivat.Checked = true;
            base.InitFenvitoBaseClass(this.clipboardSuchPanel1, this.fenvitoTabControl1, false);
            // The list events are wired after InitFenvitoBaseClass, which sets up the search
            // panel.
            this.clipboardSuchPanel1.ActiveListView.SelectedIndexChanged += new EventHandler(this.lvNotiz_SelectedIndexChanged);
            this.clipboardSuchPanel1.ActiveListView.ItemActivate += new EventHandler(this.lvNotiz_ItemActivate);
            this.clipboardSuchPanel1.ActiveControl = this.clipboardSuchPanel1.tbSuchbegriff;
            this.clipboardSuchPanel1.SuchfeldFokussieren();
            this.SelectedLvItem = 0;
        }

        // Events
        private void ClipboardFormular_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is blocked only in edit mode with unsaved changes where the save prompt
            // returns false.
            if (this.editiermodus)
            {
                // In edit mode without changes, e.Cancel keeps whatever value it already had.
                if (this.modified)
                {
                    if (this.Speicherabfrage())
                    {
                        // Locking the fields flips editiermodus, so the form leaves edit mode
                        // before it closes.
                        this.Set_Protect_Mode(this.tabPage1, true);
                        this.aktClipboard.modified = false;
                        this.modified = false;
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            }
            else
            {
                e.Cancel = false;
            }
            // Runs whether or not the close is cancelled.
            this.UpdateButtons();
        }

        /// <summary>
        /// Shared by the date picker, the author picker and both radio buttons. Outside edit mode
        /// it only refreshes the buttons.
        /// </summary>
        private void ContentChanged(object sender, EventArgs e)
        {
            if (this.editiermodus)
            {
                this.Set_Modified();
            }
            this.UpdateButtons();
        }

        /// <summary>
        /// Bearbeiten does nothing when already editing or when no record is loaded, but the
        /// buttons are refreshed either way.
        /// </summary>
        private void lvNotiz_ItemActivate(object sender, EventArgs e)
        {
            this.Bearbeiten();
            this.UpdateButtons();
        }

        private void lvNotiz_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Handlers are detached while another note loads, so filling the fields does not mark
            // the form as modified.
            this.RemoveEventHandler();
            if (!this.editiermodus)
            {
                if (this.clipboardSuchPanel1.lvNotizen.SelectedItems.Count != 0)
                {
                    this.Load_Data();
                }
                else
                {
                    // With nothing selected the form is emptied and aktClipboard becomes null.
                    // Code that follows must allow for a null record.
                    this.Speicherabfrage();
                    this.Load_Leer();
                    this.aktClipboard = null;
                }
            }
            else if (this.modified)
            {
                // If the prompt returns false, the old fields stay, yet the two lines after this
                // block still switch Save and Discard off.
                if (this.Speicherabfrage())
                {
                    this.modified = false;
                    this.aktClipboard.modified = false;
                    this.Load_Data();
                    if (!this.riNotePanel.Protected)
                    {
                        // In edit mode this flips editiermodus back to false, so the newly loaded
                        // note opens read-only.
                        this.Set_Protect_Mode(this.tabPage1, true);
                    }
                    if (this.clipboardSuchPanel1.lvNotizen.SelectedItems.Count == 0)
                    {
                        this.Load_Leer();
                    }
                }
                this.buVerwerfen.Enabled = false;
                this.buSpeichern.Enabled = false;
            }
            else if (!this.modified && this.Speicherabfrage())
            {
                // This branch handles edit mode with no changes. When the prompt returns false,
                // nothing is reloaded and the form stays in edit mode.
                this.modified = false;
                this.aktClipboard.modified = false;
                this.Load_Data();
                if (!this.riNotePanel.Protected)
                {
                    this.Set_Protect_Mode(this.tabPage1, true);
                }
                if (this.clipboardSuchPanel1.lvNotizen.SelectedItems.Count == 0)
                {
                    this.Load_Leer();
                }
            }
            // Delete is offered only when the shown note's author is the current user.
            if (this.upUser.UserID == User.Current.ID)
            {
                base.buLöschen.Enabled = true;
            }
            else
            {
                base.buLöschen.Enabled = false;
            }
            this.UpdateButtons();
            // Without a focused item, SelectedLvItem keeps its previous value.
            if (this.clipboardSuchPanel1.lvNotizen.FocusedItem != null)
            {
                this.SelectedLvItem = this.clipboardSuchPanel1.lvNotizen.FocusedItem.Index;
            }
        }

        private void riNotePanel_Enter(object sender, EventArgs e)
        {
            // Entering the text box outside edit mode leaves the formatting buttons disabled.
            if (this.editiermodus)
            {
                this.buPalette.Enabled = true;
                this.buTextBausteine.Enabled = true;
                this.UpdateButtons();
            }
        }

        private void riNotePanel_Leave(object sender, EventArgs e)
        {
            // The formatting buttons are turned off whenever the text box loses focus, so they act
            // only on the note text.
            this.buPalette.Enabled = false;
            this.buTextBausteine.Enabled = false;
        }

        private void riNotePanel_TextChanged(object sender, EventArgs e)
        {
            if (this.editiermodus)
            {
                // Loads do not set this flag, because the handler is detached while a note is
                // loaded.
                this.riNotePanelModified = true;
                this.Set_Modified();
            }
        }

        /// <summary>
        /// Each call adds the handlers once more. RemoveEventHandler detaches one subscription of
        /// each, since delegates match by target and method.
        /// </summary>
        private void SetEventHandler()
        {
            this.dateDatum.ContentChanged += new EventHandler(this.ContentChanged);
            this.upUser.ContentChanged += new EventHandler(this.ContentChanged);
            this.tbBetreff.TextChanged += new EventHandler(this.tbBetreff_TextChanged);
            this.rbPrivat.CheckedChanged += new EventHandler(this.ContentChanged);
            this.rbPublic.CheckedChanged += new EventHandler(this.ContentChanged);
            this.riNotePanel.TextChanged += new EventHandler(this.riNotePanel_TextChanged);
        }

        private void tbBetreff_TextChanged(object sender, EventArgs e)
        {
            if (this.editiermodus)
            {
                this.Set_Modified();
            }
            // 0x40 equals the box's MaxLength of 64, so the hint appears exactly when the limit is
            // reached.
            if (this.tbBetreff.Text.Length == 0x40)
            {
                this.errorProvider1.SetError(this.tbBetreff, "Es sind nur 64 Zeichen erlaubt!");
            }
            else
            {
                // ErrorProvider.Clear removes the errors of every control on this provider, not
                // only those of the subject box.
                this.errorProvider1.Clear();
            }
            this.UpdateButtons();
        }

        // Properties
        protected override IDatensatz Datensatz
        {
            get
            {
                // Can be null after the list selection is cleared, which is why Verwerfenabfrage
                // checks it before focusing the list.
                return this.aktClipboard;
            }
        }

        // Methods
        private void RemoveEventHandler()
        {
            // Each -= removes one matching subscription and has no effect if none is attached.
            // Detaching the handlers twice does not throw.
            this.dateDatum.ContentChanged -= new EventHandler(this.ContentChanged);
            this.upUser.ContentChanged -= new EventHandler(this.ContentChanged);
            this.tbBetreff.TextChanged -= new EventHandler(this.tbBetreff_TextChanged);
            this.rbPrivat.CheckedChanged -= new EventHandler(this.ContentChanged);
            this.rbPublic.CheckedChanged -= new EventHandler(this.ContentChanged);
            this.riNotePanel.TextChanged -= new EventHandler(this.riNotePanel_TextChanged);
        }
    }
}
