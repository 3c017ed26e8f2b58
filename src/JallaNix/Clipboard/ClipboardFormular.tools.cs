/*
 * Runs the notebook form. The search panel supplies the current entry (`aktClipboard`), and this
 * form shows it, edits it, saves it, deletes it or discards changes to it. The methods share a few
 * flags: `editiermodus` (edit mode), `IsNew`, `modified` and `riNotePanelModified`.
 * `UpdateButtons` turns these flags into the enabled state of the toolbar buttons.
 * `Set_Protect_Mode` flips `editiermodus` on every call, so most callers set `editiermodus`
 * explicitly right after it. After each save or delete, the search panel's list is reloaded and
 * the affected entry is selected again.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Interface;
using CallaTia;
using Fenvito.Globalization;
using JallaNix.Clipboard;
using Benutzerverwaltung;

namespace JallaNix.Clipboard
{
    public partial class ClipboardFormular : FenvitoBaseForm
    {
        protected override void MaskenLaden()
        {
            // Reloads only when the entry is new, in edit mode or modified. An untouched entry in
            // view mode keeps what is already on screen.
            if (this.IsNew ==false)
            { if (this.editiermodus==false)
                { if (this.modified == false)
                     { return; }
                }
            }
            
                this.Load_Data();
           
        }

        protected override void Bearbeiten()
        {
            // Does nothing if edit mode is already active or no entry is loaded. `UpdateButtons`
            // still runs in either case.
            if (!this.editiermodus && this.aktClipboard != null)
            {
                SetEventHandler();
                this.IsNew = false;
                this.aktClipboard.Set_New(false);
                this.Set_Protect_Mode(this.tabPage1, false);
                // `Set_Protect_Mode` just toggled `editiermodus`, so it is set here explicitly to
                // make sure the form ends in edit mode.
                this.editiermodus = true;
                this.riNotePanel.Focus();
                this.riNotePanel.MarkerEinfügen();
                this.riNotePanel.Select(this.riNotePanel.TextLength, this.riNotePanel.TextLength);

                // The flags are reset after `MarkerEinfügen`, so the inserted marker does not
                // count as a user change and the save and discard buttons stay off.
                this.riNotePanelModified = false;
                this.modified = false;
                this.aktClipboard.modified = false;
                // A note that belongs to someone else can be edited, but its visibility radio
                // buttons stay locked.
                if (this.aktClipboard.Bearbeiter != User.Current.ID)
                {
                    this.rbPrivat.Protected = true;
                    this.rbPublic.Protected = true;

                }
            }
            UpdateButtons();
        }

        /// <summary>
        /// Neuen Eintrag anlegen
        /// </summary>
        protected override void Neu()
        {
            // `Speicherabfrage` decides whether to continue. If it returns false, nothing changes.
            if (this.Speicherabfrage())
            {
                if (this.editiermodus)
                {
                    this.Editiermodus(false);
                }
                if (this.riNotePanel.Protected)
                {
                    this.Set_Protect_Mode(this.tabPage1, false);
                }
                this.aktClipboard = new MyClipboard();
                this.aktClipboard.Set_New(true);
                this.aktClipboard.User = User.Current;
                this.IsNew = true;
                this.aktClipboard.IsNew = true;
                this.dateDatum.Value = System.DateTime.Now;
                this.upUser.DatensatzID = User.Current.ID;
                this.tbBetreff.Clear();
                this.riNotePanel.Clear();
                this.rbPrivat.Checked = true;
                riNotePanel.MarkerEinfügen();
                // The new entry is saved at once, so it gets an id and a row in the list. The row
                // is then found by `newid` and selected.
                this.Speichern();

                this.clipboardSuchPanel1.lvNotizen_restart();
                this.clipboardSuchPanel1.lvNotizen.SelectItem(this.clipboardSuchPanel1.lvNotizen.FindByTag(this.aktClipboard.newid).Index, true);
                // `Speichern` cleared `IsNew`, so it is set again here. This way `Verwerfen` on a
                // fresh entry goes through `Löschen` and removes the record that was just stored.
                // `Löschen` also skips its confirmation in edit mode when the entry is new.
                this.IsNew = true;
                this.Set_Protect_Mode(this.tabPage1, false);
                this.editiermodus = true;
                this.tbBetreff.Focus();

                this.modified = true;

                this.riNotePanel.Modified = false;
                this.aktClipboard.modified = false;
                this.riNotePanel.Select(this.riNotePanel.TextLength, this.riNotePanel.TextLength);
                
                SetEventHandler();

                this.UpdateButtons();
            }
        }

        protected override void Löschen()
        {
            // Handlers are detached for the whole delete. The early returns attach them again
            // before leaving.
            RemoveEventHandler();
            if (this.editiermodus)
            {
                // Only the note's owner may delete it. Ownership is judged by the user shown in
                // `upUser`.
                if (this.upUser.UserID == User.Current.ID)
                {
                    if ((this.aktClipboard != null && this.aktClipboard.IsNew) || MessageBox.Show("Sind Sie sicher das Sie die Notiz löschen wollen?", "Datensatz löschen", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // The id to delete comes from the search panel, not from `aktClipboard`
                        // itself.
                        this.aktClipboard.delid = this.clipboardSuchPanel1.newid;
                        this.aktClipboard.Delete();

                        this.modified = false;
                        this.aktClipboard.modified = false;
                        this.tbBetreff.Clear();
                        this.rbPrivat.Checked = true;
                        this.riNotePanel.Clear();
                        this.dateDatum.Value = System.DateTime.Now;
                        this.upUser.DatensatzID = 0;
                        this.Set_Protect_Mode(this.tabPage1, true);
                    }
                    else
                    {
                        this.riNotePanel.Focus();
                        SetEventHandler();
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Sie sind nicht berechtigt fremde Notizen zu löschen!");
                    SetEventHandler();
                    return;
                }
            }
            else
            {
                if (this.upUser.UserID == User.Current.ID)
                {
                    if (MessageBox.Show("Sind Sie sicher das Sie die Notiz löschen wollen?", "Datensatz löschen", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Outside edit mode, a delete happens only when exactly one list row is
                        // selected. Its index is remembered so a neighbouring row can be selected
                        // after the reload.
                        if (this.clipboardSuchPanel1.lvNotizen.SelectedItems.Count == 1)
                        {

                            this.SelectedLvItem = this.clipboardSuchPanel1.lvNotizen.SelectedItems[0].Index;
                            this.aktClipboard.delid = this.clipboardSuchPanel1.newid;
                            this.aktClipboard.Delete();

                            this.modified = false;
                            this.aktClipboard.modified = false;
                            this.tbBetreff.Clear();
                            this.rbPrivat.Checked = true;
                            this.riNotePanel.Clear();
                            this.dateDatum.Value = System.DateTime.Now;
                            this.upUser.DatensatzID = 0;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Sie sind nicht berechtigt fremde Notizen zu löschen!");
                }
            }
            this.clipboardSuchPanel1.lvNotizen_restart();
            this.buVerwerfen.Enabled = false;
            this.buSpeichern.Enabled = false;
            if (this.clipboardSuchPanel1.lvNotizen.Items.Count > 0)
            {
                // After the reload, the same index is selected again if it still exists; otherwise
                // the last row is. Example: with five rows, deleting index 4 leaves four rows, and
                // 3 >= 4 is false, so index 3 is selected.
                if (this.clipboardSuchPanel1.lvNotizen.Items.Count - 1 >= this.SelectedLvItem)
                {

                    this.clipboardSuchPanel1.lvNotizen.SelectItem(SelectedLvItem, true);
                }
                else
                {
                    this.clipboardSuchPanel1.lvNotizen.SelectItem(this.clipboardSuchPanel1.lvNotizen.Items.Count - 1, true);
                }
                this.clipboardSuchPanel1.lvNotizen.Focus();
                this.Load_Data();
            }
            else
            {
                // If the list is now empty, focus goes to the search field and no entry is loaded.
                this.clipboardSuchPanel1.tbSuchbegriff.Focus();
            }
            this.UpdateButtons();
        }

        protected override bool Speichern()
        {
            // Rejects RTF longer than 0x200000 (2,097,152) characters. This size check is the only
            // path that returns false, and nothing is saved in that case.
            if (this.riNotePanel.Rtf.Length > 0x200000)
            {
                MessageBox.Show(this, Sprachtools.Translate("Die maximale zulässige Größe für Notizen beträgt 2 Megabyte."), Sprachtools.Translate("Notiz zu groß"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            this.aktClipboard.Betreff = this.tbBetreff.Text;

            // The note body is written only if the text changed or the entry is new. Otherwise the
            // stored `Notiz` is left as it is.
            if (this.riNotePanelModified || this.IsNew)
            {
                this.aktClipboard.Notiz = this.riNotePanel.Rtf;
            }

            // The private flag is honoured only when the current user owns the note. Notes owned
            // by others are always saved as public.
            if (this.upUser.UserID == User.Current.ID)
            {
                if (this.rbPrivat.Checked)
                {
                    this.aktClipboard.Private = true;
                }
                else
                {
                    this.aktClipboard.Private = false;
                }
            }
            else
            {
                this.aktClipboard.Private = false;
            }
            this.aktClipboard.newid = this.clipboardSuchPanel1.newid;
            this.aktClipboard.Datum = (FenvitoDate)this.dateDatum.Value;
            this.aktClipboard.Save();
            this.IsNew = false;

            this.modified = false;
            this.aktClipboard.modified = false;

            // Reloads the list so it reflects the save, then selects the saved row by its id,
            // unless the entry still reports itself as new.
            this.clipboardSuchPanel1.lvNotizen_restart();
            if (!(this.aktClipboard.IsNew))
            {
                this.clipboardSuchPanel1.lvNotizen.SelectItem(this.clipboardSuchPanel1.lvNotizen.FindByTag(this.aktClipboard.newid).Index, true);
            }

            this.aktClipboard.Set_New(false);            
            // `Set_Protect_Mode` toggles edit mode, so the next line forces edit mode on. The form
            // stays editable after a save.
            this.Set_Protect_Mode(this.tabPage1, false);
            this.editiermodus = true;
            this.riNotePanel.Select(this.riNotePanel.TextLength, this.riNotePanel.TextLength);
            this.tbBetreff.Focus();
            // `tbBetreff` gets focus first and `riNotePanel` last, so the caret ends at the end of
            // the note text.
            this.riNotePanel.Focus();
            this.SetEventHandler();
            return true;
        }

        protected override void Verwerfenabfrage()
        {
            // The second button (No) is the default, so pressing Enter keeps the changes.
            if (MessageBox.Show(Sprachtools.Translate("Wollen Sie Ihre Änderungen wirklich verwerfen?"), Sprachtools.Translate(" Verwerfen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                this.Verwerfen();
                if (this.Datensatz != null && ActiveListView != null)
                {
                    ActiveListView.Focus();
                }
            }
        }

        protected override void Verwerfen()
        {
            // A new entry has already been saved by `Neu`, so discarding it means deleting that
            // record.
            if (this.IsNew)
            {
                this.Löschen();
            }
            else
            {
                this.rbPrivat.Checked = true;
                this.dateDatum.Value = System.DateTime.Now;
                // Protection is switched on only if it is off, so `editiermodus` is toggled at
                // most once here. The stored entry is then reloaded over the edits.
                if (!this.riNotePanel.Protected)
                { this.Set_Protect_Mode(this.tabPage1, true); }
                this.Load_Data();
                this.IsNew = false;
                this.aktClipboard.Set_New(false);

                this.modified = false;
                this.aktClipboard.modified = false;

            }
        }

        /// <summary>
        /// Both print commands are overridden with empty bodies, so printing from this form has no
        /// effect.
        /// </summary>
        protected override void Drucken()
        {}

        protected override void Schnelldrucken()
        {}

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape is always consumed. In edit mode, after `Speicherabfrage` returns true, the
            // fields are cleared and protected and focus moves to the search field.
            if (keyData == Keys.Escape)
            {
                if (this.editiermodus)
                {
                    if (Speicherabfrage())
                    {
                        if (!this.riNotePanel.Protected)
                        {
                            this.Set_Protect_Mode(this.tabPage1, true);
                        }
                        this.riNotePanel.Clear();
                        this.tbBetreff.Clear();
                        this.upUser.DatensatzID = 0;
                        this.dateDatum.Value = System.DateTime.Now;
                        this.rbPrivat.Checked = true;
                        this.clipboardSuchPanel1.SuchfeldFokussieren();
                        return true;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            // In editable mode, Tab from a radio button jumps into the note text. Other controls
            // get normal Tab handling.
            if (keyData == Keys.Tab)
            {                
                if (!this.riNotePanel.Protected)
                {
                    if (this.rbPrivat.Focused || this.rbPublic.Focused)
                    {
                        this.riNotePanel.Focus();
                        return true;
                    }
                    else
                    {
                        return base.ProcessCmdKey(ref msg, keyData);
                    }
                }
                else
                {
                    // In protected mode, Tab from the radio buttons, from the search panel's
                    // `buErweitern` or from the note list goes back to the search field. This
                    // keeps navigation inside the search panel.
                    if (this.rbPrivat.Focused || this.rbPublic.Focused)
                    {
                        this.clipboardSuchPanel1.tbSuchbegriff.Focus();
                        return true;
                    }
                    else
                    {
                        if (this.clipboardSuchPanel1.ActiveControl.Name == "buErweitern")
                        {
                            this.clipboardSuchPanel1.tbSuchbegriff.Focus();
                            return true;
                        }
                        else
                        {
                            if (this.clipboardSuchPanel1.lvNotizen.Focused)
                            {
                                this.clipboardSuchPanel1.tbSuchbegriff.Focus();
                                return true;
                            }
                            else
                            {
                                return base.ProcessCmdKey(ref msg, keyData);
                            }
                        }
                    }
                }
            }
            // The note box accepts Tab as text (`AcceptsTab`), so Ctrl+Tab is the way to move from
            // the note to the search field.
            if (keyData == (Keys.Control | Keys.Tab))
            {
                if (this.riNotePanel.Focused)
                {
                    this.clipboardSuchPanel1.SuchfeldFokussieren();
                    return true;
                }
                else
                {
                    return base.ProcessCmdKey(ref msg, keyData);
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void UpdateButtons()
        {
            // A pending change needs a loaded entry, the form's `modified` flag and the entry's
            // own `Modified` flag. If any one is false, nothing counts as changed.
            bool hastModifications = this.aktClipboard != null && this.modified && this.aktClipboard.Modified;

            this.buSpeichern.Enabled = hastModifications;
            // Discard is also offered for a new entry with no edits, because discarding one
            // deletes it.
            this.buVerwerfen.Enabled = (hastModifications || (this.aktClipboard != null && this.aktClipboard.IsNew));
            this.buBearbeiten.Enabled = !this.editiermodus;
            // Printing is allowed only when an entry is loaded and has no unsaved changes.
            this.buDrucken.Enabled = this.aktClipboard != null && !hastModifications;
        }

        public void Set_Modified()
        {
            // Changes are tracked only in edit mode. The buttons are enabled directly here,
            // without `UpdateButtons`.
            if (this.editiermodus)
            {
                this.modified = true;
                this.aktClipboard.modified = true;
                this.buVerwerfen.Enabled = true;
                this.buSpeichern.Enabled = true;
            }
        }

        public void Set_Protect_Mode(TabPage tabpage1, bool Protected)
        {
            // Walks the tab page's controls and, one level down, the controls inside each group
            // box. Controls nested deeper are not reached.
            if (tabpage1.HasChildren)
            {
                foreach (Control cont in tabpage1.Controls)
                {
                    if (cont is WindowsControlLibrary.IProtectableControl)
                    {
                        (cont as WindowsControlLibrary.IProtectableControl).Protected = Protected;
                    }
                    else
                        if (cont is GroupBox)
                        {
                            if ((cont as GroupBox).HasChildren)
                            {
                                foreach (Control cont2 in (cont as GroupBox).Controls)
                                {
                                    // The user picker is skipped, so it stays in whatever
                                    // protected state it already has.
                                    if (cont2 is WindowsControlLibrary.IProtectableControl && cont2.Name != upUser.Name)
                                    {
                                        (cont2 as WindowsControlLibrary.IProtectableControl).Protected = Protected;
                                    }
                                }
                            }
                        }
                }

            }
            // Edit mode is flipped whatever the `Protected` argument is. Example:
            // `Set_Protect_Mode(page, false)` while `editiermodus` is true turns it false, so
            // callers correct it afterwards.
            if (this.editiermodus)
            {
                this.editiermodus = false;
            }
            else
            {
                this.editiermodus = true;
            }
        }

        public void Palette_aufrufen()
        {
            // The palette works directly on the note box. It is opened non-modal as a form owned
            // by the note's form, so it stays tied to that window.
            RtfPalette rp = new RtfPalette(this.riNotePanel);
            this.riNotePanel.FindForm().AddOwnedForm(rp);
            rp.Show();
        }

        public void TextBausteine_aufrufen()
        {
            // The text-module dialog is loaded by type name through `ObjectLoader` and receives
            // the current user and `true`.
            ITextbausteinSuchDialog baustein = (ITextbausteinSuchDialog)WindowsControlLibrary.Interface.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interface.Dlls.TextModul, "Textmodul.TextModulFormular", new object[] { Benutzerverwaltung.User.Current, true });
            if (((Form)baustein).ShowDialog() == DialogResult.OK)
            {
                // The inserted RTF replaces nothing because the selection length is set to 0. The
                // caret then goes back to where the insertion began.
                int temp = this.riNotePanel.SelectionStart;
                this.riNotePanel.SelectionLength = 0;
                this.riNotePanel.SelectedRtf = baustein.SelectedRtf;
                this.riNotePanel.SelectionStart = temp;
                this.riNotePanel.ScrollToCaret();

            }
            ((Form)baustein).Dispose();
        }

        private void Load_Data()
        {
            // Takes the entry currently selected in the search panel and copies its subject,
            // visibility, user and date into the fields.
            this.aktClipboard = this.clipboardSuchPanel1.aktClipboard;

            // Uses `aktClipboard` without a null check, so the search panel must hold an entry
            // when this runs.
            this.riNotePanel.Rtf = aktClipboard.Notiz;

            this.tbBetreff.Text = aktClipboard.Betreff;
            if (aktClipboard.Private)
            {
                this.rbPrivat.Checked = true;
            }
            else
            {
                this.rbPublic.Checked = true;
            }
            this.upUser.DatensatzID = aktClipboard.Bearbeiter;
            this.dateDatum.FenvitoValue = aktClipboard.Datum;
        }

        /// <summary>
        /// Clears every field. The date is left empty rather than set to today.
        /// </summary>
        private void Load_Leer()
        {
            this.riNotePanel.Clear();
            this.tbBetreff.Clear();
            this.rbPrivat.Checked = true;
            this.upUser.DatensatzID = 0;
            this.dateDatum.FenvitoValue = null;
        }

        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
        {
            // Only the palette and text-module buttons are handled here. All other toolbar buttons
            // are passed to the base form.
            if (e.Button == this.buPalette)
            {
                Palette_aufrufen();
            }
            else
                if (e.Button == this.buTextBausteine)
                {
                    TextBausteine_aufrufen();
                }
                else
                {
                    base.OnToolbarButtonClick(e);
                }
        }

        /// <summary>
        /// This override does not call the base method, so the base closing logic does not run
        /// here. The designer wires `FormClosing` separately.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
        }

    }
}
