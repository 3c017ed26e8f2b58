/*
 * Lists every entry of the lookup table behind a DynEditableComboBox and deletes the chosen
 * entries from the database. The constructor loads text and id pairs, keeps each id in the list
 * item's Tag, and preselects the entry that matches the combo box's current text. The delete
 * handler removes rows by that id, using the second id column when the combo box has one. Entries
 * the database refuses to delete stay in the list.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using Fenvito.Globalization;
using Benutzerverwaltung;
#endregion

namespace Fenvito.Customizing.Controls
{
    /// <summary>
    /// Dialog für das Editieren / Hinzufügen / Entfernen von Einträgen in der komplementären Lookuptabelle
    /// </summary>
    public class DynEditableComboBoxEdit : WindowsControlLibrary.ComboContentEdit
    {
        #region Felder

        /// <summary>
        /// The combo box being edited; the constructor also stores it in the base class's ecob.
        /// </summary>
        public DynEditableComboBox decob = null;

        #endregion          

        #region Konstruktor

        public DynEditableComboBoxEdit(DynEditableComboBox decob) : base()
        {
            this.decob = decob;
            this.ecob = decob;
            IList rd;
            InitializeComponent();

            // Without a second id column the lookup ids come from IdCol; otherwise they come
            // from the second id column.
            if (this.decob.secondIdCol == null)
            {
                rd = User.Current.Datenbankverbindung.getmore("select "+this.decob.TextCol+", "+this.decob.IdCol+" from "+this.decob.Table+" "+this.decob.Appendix);
            }
            else
            {
                rd = User.Current.Datenbankverbindung.getmore("select " + this.decob.TextCol + ", " + this.decob.secondIdCol + " from " + this.decob.Table + " "+this.decob.Appendix);
            }
            
            this.listView.Items.Clear();
            
            // Each row must have the text first and an id that parses as an int; the id becomes
            // the Tag used for deleting.
            foreach (IList l in rd)
            {
                ListViewItem item = new ListViewItem(l[0].ToString());
                item.Tag = int.Parse(l[1].ToString());
                this.listView.Items.Add(item);
                // Marks the entry the combo box currently shows.
                if (item.Text == this.decob.Text)
                    item.Selected = true;
            }
            this.Text = Sprachtools.Translate("{0} bearbeiten", this.decob.Description);
            this.CenterToScreen();
        }

        #endregion

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Sets the sizes of the inherited list view and of the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Size = new System.Drawing.Size(305, 204);
            // 
            // ComboContentEdit
            // 
            this.ClientSize = new System.Drawing.Size(305, 276);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.MinimumSize = new System.Drawing.Size(248, 144);
            this.Name = "DynEditableComboBoxEdit";
            this.Text = "DynEditableComboBoxEdit";
            this.ResumeLayout(false);

        }
        #endregion

        #region EventHandler

        protected override void buLöschen_Click(object sender, System.EventArgs e)
        {
            // With nothing selected, no confirmation is asked.
            if (listView.SelectedItems.Count == 0) return;

            if (MessageBox.Show(Sprachtools.Translate("Eintrag wirklich löschen?"), Sprachtools.Translate("Bestätigen"), MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                foreach (ListViewItem item in listView.SelectedItems)
                {
                    try
                    {
                        // An item without an id is only removed from the list.
                        if (item.Tag != null)
                        {
                            Int32 tag = (Int32)item.Tag;
                            // Deletes by the same id column the constructor loaded the id from.
                            User.Current.Datenbankverbindung.nonquery("delete from " + this.decob.Table + " where " + (this.decob.secondIdCol == null ? this.decob.IdCol : this.decob.secondIdCol) + "=" + tag);
                        }

                        listView.Items.Remove(item);
                    }
                    catch (FenvitoConstraintException)
                    {
                        // A constraint violation means the entry is still referenced; the item
                        // stays in the list and the loop goes on with the next one.
                        FenvitoEvents.Notification(Sprachtools.Translate("Der Eintrag kann nicht gelöscht werden da er bereits verwendet wird."));
                    }
                }
            }
        }

        #endregion
    }
}
