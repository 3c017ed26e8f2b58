/*
 * Shows the distinct text values of a lookup table as combo box entries, and lets the user add
 * entries or open an edit dialog. One SetContent overload ties the box to a dynamic field, so that
 * filling first checks that the text column exists. The other overload records a group key value
 * and a second id column, which AddText and DynEditableComboBoxEdit use to insert and delete rows.
 * SetContent must run before FillComboBox, AddText or ShowEditDialog, because those methods read
 * the table and column names stored by the base class. The list is refilled from the database
 * after an entry is added and after the edit dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using WindowsControlLibrary;
using Fenvito.Globalization;
using Benutzerverwaltung;

namespace Fenvito.Customizing.Controls
{
    /// <summary>
    /// DynEditableComboBox ist eine EditableComboBox, die für dynamische Felder geeignet ist.
    /// </summary>
    public class DynEditableComboBox : WindowsControlLibrary.EditableComboBox
    {
        #region Felder
        /// <summary>
        /// When not null, FillComboBox checks that the text column exists for this field before it
        /// queries the table.
        /// </summary>
        private DynamischesFeld dynField = null;
        /// <summary>
        /// Value written into idCol for every row AddText inserts, so new entries join the same
        /// group of the lookup table.
        /// </summary>
        protected internal string idColValue = null;
        /// <summary>
        /// Column holding each entry's own id; AddText numbers new rows in it, and the edit dialog
        /// loads and deletes by it, falling back to IdCol when it is null.
        /// </summary>
        protected internal string secondIdCol = null;
        #endregion
                
        #region Konstruktor
        /// <summary>
        /// Initialisiert eine neue Instanz von DynComboBox mit Verweis auf Dynfeld
        /// </summary>
        public DynEditableComboBox()
        {
            
        }

        /// <summary>
        /// Binds the box to a dynamic field, with no group key and no second id column.
        /// </summary>
        public void SetContent(DynamischesFeld dynField, string description, DB_Connection dbConn, string table, string idCol, string textCol)
        {
            this.dynField = dynField;
            base.SetContent(description, dbConn, table, idCol, textCol);
        }
       
        /// <summary>
        /// Clears any dynamic field, so FillComboBox skips the column check, and stores the group
        /// key and second id column before the base class stores the table, the columns and the
        /// appendix placed after the FROM clause.
        /// </summary>
        public void SetContent(string description, DB_Connection dbConn, string table, string idCol, string idColValue, string secondIdCol, string textCol, string appendix)
        {
            this.dynField = null;
            this.secondIdCol = secondIdCol;
            this.idColValue = idColValue;
            base.SetContent(description, dbConn, table, idCol, textCol, appendix);
        }
        
        #endregion

        #region Methoden

        /// <summary>
        /// Fügt der LookupTable ein neuen Eintrag hinzu
        /// </summary>
        public override bool AddText(string newText)
        {
            // Asks the current user's connection for the next free id in secondIdCol, then inserts
            // a row with that id, the stored group key and the new text; the method always returns
            // true.
            Int32 newSecondId = User.Current.Datenbankverbindung.NextAvailableID(this.table, this.secondIdCol);

            User.Current.Datenbankverbindung.InsertValues(this.table,
                new Parameter(this.secondIdCol, newSecondId),
                new Parameter(this.idCol, this.idColValue),
                new Parameter(this.textCol, newText));

            // Refills the list so the new text appears in it.
            this.FillComboBox();
            return true;
        }

        /// <summary>
        /// Füllt die ComboBox mit Elementen, die in der LookupTable vorkommen
        /// </summary>
        public override void FillComboBox()
        {
            try
            {
                // A missing text column is reported as a message box through the catch below, and
                // the box is left unfilled.
                if (dynField != null && !dynField.ColumnExists(this.textCol))
                {
                    string col = this.textCol;
                    throw new NullReferenceException(Sprachtools.Translate("Die Spalte \"{0}\" ist in der Tabelle \"{1}\" nicht vorhanden!", col, this.table));
                }

                initialized = true;
                this.Items.Clear();
                // DISTINCT returns each text once even if several rows share it; null values are
                // skipped below.
                IList l = this.dbConn.getSingleColumn("SELECT DISTINCT " + this.textCol + " FROM " + this.table + " " + this.appendix);

                if (l.Count == 0)
                    return;

                for (int i = 0; i < l.Count; i++)
                    if (l[i] != null)
                        this.Items.Add(l[i]);
            }
            catch (NullReferenceException ex)
            {
                // The caption shows the control's DynSynapseID, so Tag must hold a DynControlTag
                // whenever this message is shown.
                MessageBox.Show(ex.Message, Sprachtools.Translate("Steuerelement {0}", ((DynControlTag)this.Tag).DynSynapseID.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        public override void ShowEditDialog()
        {
            // The dialog is modal; refilling after it closes shows any deletions made in it.
            DynEditableComboBoxEdit dynEdit = new DynEditableComboBoxEdit(this);
            dynEdit.ShowDialog();
            this.FillComboBox();
        }
        #endregion

        #region Properties

        /// <summary>
        /// These read-only properties expose the stored lookup settings so that
        /// DynEditableComboBoxEdit can build its queries.
        /// </summary>
        public string Table
        {
            get { return this.table; }
        }

        public string IdCol
        {
            get { return this.idCol; }
        }

        public string TextCol
        {
            get { return this.textCol; }
        }

        public string Description
        {
            get { return this.description; }
        }

        public string Appendix
        {
            get { return this.appendix; }
        }

        /// <summary>
        /// Only a real change restyles the box: protected removes it from the tab order and uses
        /// the protected colors, unprotected restores both, and the selection is cleared either
        /// way.
        /// </summary>
        [DefaultValue(false)]
        public override Boolean Protected
        {
            get { return this.isProtected; }
            set
            {
                if (this.isProtected != value)
                {
                    this.isProtected = value;

                    if (this.isProtected)
                    {
                        this.TabStop = false;
                        this.BackColor = FenvitoColors.ProtectedBackColor;
                        this.ForeColor = FenvitoColors.ProtectedFontColor;
                        this.SelectionLength = 0;
                    }
                    else
                    {
                        this.TabStop = true;
                        this.BackColor = FenvitoColors.DefaultBackColor;
                        this.ForeColor = FenvitoColors.DefaultFontColor;
                        this.SelectionLength = 0;
                    }
                }
            }
        }

        #endregion
    }
}
