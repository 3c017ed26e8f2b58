/*
 * Lists the columns of a table whose names start with Base.CustomColumnPrefix, lets the user add,
 * edit or drop such columns, and (with the second constructor) assign one of them to a control as
 * its data source or target. Both constructors call loadColumns, which refills the list from SHOW
 * COLUMNS and preselects the row named by compareValue. The add and edit handlers set compareValue
 * to the new name and reload, so that column stays selected. Assigning writes the choice into the
 * DynSynapse row keyed by the control's DynControlTag and into the tag itself. Any column change
 * sets reloadSearchPanel, which makes the Closed handler call ReloadSearchPanel on the owning
 * form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace Fenvito.Customizing.Controls
{
	/// <summary>
	/// Zeigt die Spalten an, aus denen die Daten stammen (Property Datenquelle) bzw. in welche das Ergebniss geschrieben werden soll (Property Datenziel).
	/// </summary>
	public class DynControlContentSelectDialog : FenvitoBaseDialog
	{
		// *** Private Members ***
		private bool type; // True => Datenquelle; False => Datenziel
		private Control control;
		private DynControlTag controlTag;
		private string compareValue;
		/// <summary>
		/// Cells of the extra first row, shown only in source mode; its name starts with "*", which
		/// the OK handler reads as clearing the assignment, and the add and edit handlers do
		/// nothing while it is selected.
		/// </summary>
		private string[] comboboxTable = {"*** Eigene Tabelle ***", "varchar(250)", ""};
		private DynamischesFeld dynamicField;
		private string tableName = "";
		private IBaseForm baseForm;
		// Indiziert, ob bereits beim Editieren einer Spalte SearchPanel neu geladen wurde. Es wird nur einmal neu geladen.
		private bool reloadSearchPanel = false; 

		// designer controls
		private FenvitoButton fenvitoButtonOK;   // Spalte zuweisen
		private FenvitoButton fenvitoButtonCancel;  // Schließen
		private System.Windows.Forms.ColumnHeader columnHeaderColumn;
		private System.Windows.Forms.ColumnHeader columnHeaderType;
		private System.Windows.Forms.ColumnHeader columnHeaderAllowNull;
		private System.Windows.Forms.ColumnHeader columnHeaderKey;
		private EditableListView fenvitoListView;
		private System.Windows.Forms.Panel panelBottom;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Column maintenance only: the OK button is hidden, type stays false so no own-table row
		/// is added, and control, controlTag and compareValue stay null, so no row is preselected.
		/// </summary>
		public DynControlContentSelectDialog(IBaseForm baseForm, string tableName, DynamischesFeld dynamicField)
		{
			//
			// Erforderlich für die Unterstützung des Windows Forms-Designers
			//
			InitializeComponent();
			Text = Sprachtools.Translate("Spalten konfigurieren");
			fenvitoButtonOK.Visible = false;
			fenvitoButtonCancel.Text = Sprachtools.Translate("Schließen");
			this.baseForm = baseForm;
			this.dynamicField = dynamicField;
			this.tableName = tableName;
			loadColumns();
		}

		public DynControlContentSelectDialog(bool type, IBaseForm baseForm, DynamischesFeld dynamicField, Control control, string tableName)
		{
			//
			// Erforderlich für die Unterstützung des Windows Forms-Designers
			//
			InitializeComponent();
			this.type = type; // true => Datenquelle (Source); false => Datenziel (Destination)
			this.baseForm = baseForm;
			this.dynamicField = dynamicField;
			this.control = control; // Control, welches die gewählte Datenquelle/-ziel zugewiesen bekommt.
			// control.Tag must hold a DynControlTag; its stored source or target column becomes
			// compareValue, the row that loadColumns preselects.
			controlTag = (DynControlTag)control.Tag;
			compareValue = (!type) ? controlTag.DynContentDestination : controlTag.DynContentSource; // Enthält die gewählte Datenquelle/-ziel
			Text = ((!type) ? "Datenziel" : "Datenquelle") + " wählen";
			this.tableName = tableName;
			Text += Sprachtools.Translate(" (Control-ID: " + controlTag.DynSynapseID.ToString() + ")");
			loadColumns();
		}

		/// <summary>
		/// Bereinigt alle verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DynControlContentSelectDialog));
			this.fenvitoListView = new WindowsControlLibrary.EditableListView();
			this.columnHeaderColumn = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderAllowNull = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderKey = new System.Windows.Forms.ColumnHeader();
			this.fenvitoButtonOK = new WindowsControlLibrary.FenvitoButton();
			this.fenvitoButtonCancel = new WindowsControlLibrary.FenvitoButton();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// fenvitoListView
			// 
			this.fenvitoListView.AllowColumnReorder = true;
			this.fenvitoListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.fenvitoListView.BackColor = System.Drawing.SystemColors.Window;
			this.fenvitoListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																															 this.columnHeaderColumn,
																															 this.columnHeaderType,
																															 this.columnHeaderAllowNull,
																															 this.columnHeaderKey});
			this.fenvitoListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fenvitoListView.FullRowSelect = true;
			this.fenvitoListView.GridLines = true;
			this.fenvitoListView.HideSelection = false;
			this.fenvitoListView.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeiten;
			this.fenvitoListView.Location = new System.Drawing.Point(8, 8);
			this.fenvitoListView.Name = "fenvitoListView";
			this.fenvitoListView.Protected = false;
			this.fenvitoListView.Size = new System.Drawing.Size(408, 184);
			this.fenvitoListView.TabIndex = 0;
			this.fenvitoListView.View = System.Windows.Forms.View.Details;
			this.fenvitoListView.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.fenvitoListView_ItemLöschen);
			this.fenvitoListView.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.fenvitoListView_ItemBearbeiten);
			this.fenvitoListView.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.fenvitoListView_ItemHinzufügen);
			this.fenvitoListView.SelectedIndexChanged += new System.EventHandler(this.fenvitoListView_SelectedIndexChanged);
			// 
			// columnHeaderColumn
			// 
			this.columnHeaderColumn.Text = "Spalte";
			this.columnHeaderColumn.Width = 183;
			// 
			// columnHeaderType
			// 
			this.columnHeaderType.Text = "Typ";
			this.columnHeaderType.Width = 109;
			// 
			// columnHeaderAllowNull
			// 
			this.columnHeaderAllowNull.Text = "Null";
			this.columnHeaderAllowNull.Width = 45;
			// 
			// columnHeaderKey
			// 
			this.columnHeaderKey.Text = "Schlüssel";
			this.columnHeaderKey.Width = 67;
			// 
			// fenvitoButtonOK
			// 
			this.fenvitoButtonOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.fenvitoButtonOK.Image = ((System.Drawing.Image)(resources.GetObject("fenvitoButtonOK.Image")));
			this.fenvitoButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.fenvitoButtonOK.Location = new System.Drawing.Point(208, 8);
			this.fenvitoButtonOK.Name = "fenvitoButtonOK";
			this.fenvitoButtonOK.Protected = true;
			this.fenvitoButtonOK.Size = new System.Drawing.Size(120, 23);
			this.fenvitoButtonOK.TabIndex = 1;
			this.fenvitoButtonOK.Text = "Spalte zuweisen";
			this.fenvitoButtonOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.fenvitoButtonOK.Click += new System.EventHandler(this.fenvitoButtonOK_Click);
			// 
			// fenvitoButtonCancel
			// 
			this.fenvitoButtonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.fenvitoButtonCancel.Location = new System.Drawing.Point(344, 8);
			this.fenvitoButtonCancel.Name = "fenvitoButtonCancel";
			this.fenvitoButtonCancel.Size = new System.Drawing.Size(72, 23);
			this.fenvitoButtonCancel.TabIndex = 2;
			this.fenvitoButtonCancel.Text = "Abbrechen";
			this.fenvitoButtonCancel.Click += new System.EventHandler(this.fenvitoButtonCancel_Click);
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.fenvitoButtonCancel);
			this.panelBottom.Controls.Add(this.fenvitoButtonOK);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 197);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(424, 40);
			this.panelBottom.TabIndex = 3;
			// 
			// DynControlContentSelectDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(424, 237);
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.fenvitoListView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(256, 152);
			this.Name = "DynControlContentSelectDialog";
			this.Text = "Datenquelle/-ziel wählen";
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DynControlContentSelectDialog_KeyPress);
			this.Closed += new System.EventHandler(this.DynControlContentSelectDialog_Closed);
			this.panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Lädt alle verfügbaren Spalten in eine ListView, durchsucht ob eine die Spalte bereits schon einmal ausgewählt worden (compareValue) 
		/// und zeigt sie zusätzlich an. Beachte: Nur Spalten mit vorangestellten "custom_" werden ausgelesen.
		/// </summary>
		private void loadColumns()
		{
			// Clears the list and locks the OK button until a row is selected again through
			// SelectedIndexChanged.
			fenvitoListView.Empty();
			fenvitoButtonOK.Protected = true;
			if(tableName == null)
				throw new NullReferenceException(Sprachtools.Translate("{0}: TableName ist nicht initialisiert.", Name));

			Benutzerverwaltung.User.Current.Datenbankverbindung.EnableExceptions();
			using(DataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SHOW COLUMNS FROM " + tableName))
			{
				if(type) // Nur Datenquelle hat ComboBox als erste Element
				{
					ListViewItem lvi = new ListViewItem(comboboxTable[0]);
					lvi.SubItems.Add(comboboxTable[1]);
					lvi.SubItems.Add(comboboxTable[2]);
					fenvitoListView.Items.Add(lvi);
					// An empty stored value means no column is assigned, so the own-table row is
					// preselected instead.
					if (compareValue == "")
						lvi.Selected = true;
				}
				while(dr.Read())
				{
					string aktSpalte = dr.GetString("Field");
					// Only columns whose name begins with the prefix are listed; the row shows the
					// name without it (prefix plus "Farbe" is shown as "Farbe"), while Tag keeps
					// the full name for comparison.
					if (Regex.IsMatch(aktSpalte, "^" + Base.CustomColumnPrefix))
					{
						// temporäres Item
						ListViewItem tempItem = new ListViewItem(aktSpalte.Substring(Base.CustomColumnPrefix.Length));
						tempItem.SubItems.Add(dr.GetString("Type"));
						tempItem.SubItems.Add(dr.GetString("Null"));
						tempItem.SubItems.Add(dr.GetString("Key"));
						tempItem.Tag = aktSpalte;
						fenvitoListView.Items.Add(tempItem);
						if(compareValue == aktSpalte)
							tempItem.Selected = true;
					}
				}
				fenvitoListView.SortBy(0, true);
			}
		}

		private void fenvitoListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Any selected row can be assigned. In source mode the own-table entry clears the
			// assignment.
			if (fenvitoListView.SelectedItems.Count > 0)
				fenvitoButtonOK.Protected = false;
			else
				fenvitoButtonOK.Protected = true;
		}

		private void fenvitoButtonOK_Click(object sender, System.EventArgs e)
		{
			// Reads the shown name, which lacks the prefix; the button is only enabled while a row
			// is selected, so index 0 exists.
			string columnName = fenvitoListView.SelectedItems[0].SubItems[0].Text;
			if(columnName.Substring(0,1) == "*")
				columnName = "";
			else		// nur beim Nicht-Combobox-Wert, wird der Spaltenwert gesetzt	
			{
				// A real column: restores the full name and removes the DynSynapseComboBox records
				// stored under this control's synapse ID.
				columnName = Base.CustomColumnPrefix + columnName;
				// Lösche Datensatz bezüglich ComboBox.
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM DynSynapseComboBox WHERE ComboBoxID=" + controlTag.DynSynapseID);
			}

			string Sql = "UPDATE DynSynapse ";
			// type picks the column written, aDynControlSource for a source and
			// aDynControlDestination for a target; the own-table row writes an empty string.
			Sql += " SET aDynControlModul='" + DbTools.Escape(tableName) + "',aDynControlPK='AnredeID',"+(!type ? "aDynControlDestination" : "aDynControlSource") +
				"='" + DbTools.Escape(columnName) + "' WHERE dynSynapseID=" + controlTag.DynSynapseID;
			try
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(Sql);
			}
			catch(Exception ex)
			{
				// A failed update is only reported; the tag below is still changed and the dialog
				// closes.
				FenvitoEvents.Notification(ex);
			}

			// Keeps the tag in step with the database, so a new dialog on the same control
			// preselects this column.
			if(!type) // Datenziel
				controlTag.DynContentDestination = columnName;
			else
				controlTag.DynContentSource = columnName; 
			Close();
		}

		private void fenvitoButtonCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Opens the edit dialog with the selected row's shown name, type, null and key cells;
		/// after OK the list is reloaded with the edited column preselected and the search panel is
		/// marked for reload.
		/// </summary>
		private void fenvitoListView_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			// The own-table row is no column of the table: it has no key to edit.
			if(fenvitoListView.SelectedItems[0].SubItems[0].Text == comboboxTable[0])
				return;
			fenvitoButtonCancel.Text = Sprachtools.Translate("Schließen");
			using(DynControlContentEditDialog dynCCEdit = new DynControlContentEditDialog(baseForm, dynamicField, tableName, 
																						  fenvitoListView.SelectedItems[0].SubItems[0].Text, 
																						  fenvitoListView.SelectedItems[0].SubItems[1].Text, 
																						  fenvitoListView.SelectedItems[0].SubItems[2].Text, 
																						  fenvitoListView.SelectedItems[0].SubItems[3].Text))
			{
				if(dynCCEdit.ShowDialog() == DialogResult.OK)
				{
					compareValue = Base.CustomColumnPrefix + dynCCEdit.ColumnName;
					reloadSearchPanel = true;
					loadColumns();
				}
			}
		}

		private void fenvitoListView_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			// damit darf ein Item der ListView nicht bearbeitet werden
			if(fenvitoListView.SelectedItems.Count > 0 && fenvitoListView.SelectedItems[0].SubItems[0].Text == comboboxTable[0])
				return;
			// On OK the new column, whose ColumnName comes back without the prefix, is preselected
			// after the reload.
			using(DynControlContentEditDialog dynCCEdit = new DynControlContentEditDialog(baseForm, dynamicField, tableName))
			{
				fenvitoButtonCancel.Text = Sprachtools.Translate("Schließen");
				if(dynCCEdit.ShowDialog() == DialogResult.OK)
				{
					compareValue = Base.CustomColumnPrefix + dynCCEdit.ColumnName;
					loadColumns();
					reloadSearchPanel = true;
				}
			}
		}

		/// <summary>
		/// After confirmation, deletes the field's entry in Datenbankfelder (found by the table's
		/// tabelleID and the full column name) and then drops the column with ALTER TABLE; the list
		/// row is removed only when the lookup and both statements succeed.
		/// </summary>
		private void fenvitoListView_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			try
			{
				if(MessageBox.Show(Sprachtools.Translate("Beim Löschen einer Spalte geht der gesamte Inhalt verloren.\r\n\r\nMöchten Sie diese Spalte wirklich löschen?"), 
					Sprachtools.Translate("Spalte löschen"), 
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					string spaltenName;
					spaltenName = Base.CustomColumnPrefix + fenvitoListView.SelectedItems[0].SubItems[0].Text;
					string Sql = "ALTER TABLE " + tableName + " DROP " + spaltenName;
					int tabelleID = -1;
					dbConn.EnableExceptions();
					
					try
					{
						string sql = "SELECT tabelleID from tabelle where aTabellenName = '" + DbTools.Escape(tableName) + "'";
						// Throws when no tabelle row names this table, and the catch below reports
						// that.
						string ID = dbConn.getSingleRow(sql, null)[0].ToString();
						tabelleID = int.Parse(ID);
						string deleteString = "tabelleID = " + tabelleID + " and aFeld = '" + DbTools.Escape(spaltenName) + "'";
						dbConn.DeleteRow("Datenbankfelder", deleteString);
						dbConn.nonquery(Sql);
						fenvitoListView.SelectedItems[0].Remove();
					}
					catch(Exception ex)
					{
						MessageBox.Show(ParentForm, 
							Sprachtools.Translate("Spalten können nicht gelöscht werden sie werden noch in einem Artikelbericht verwendet.\n\n{0}", ex.StackTrace.ToString()), 
							Sprachtools.Translate("Fehler in SQL-Anweisung"), 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					// Set after any confirmed attempt, even a failed one, so closing refreshes the
					// search panel.
					reloadSearchPanel = true;
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message, 
					Sprachtools.Translate("Fehler"), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error, 
					MessageBoxDefaultButton.Button1);
			}
		}

		private void DynControlContentSelectDialog_KeyPress(object sender, KeyPressEventArgs e)
		{
			// 27 is the Escape character, so Escape closes the dialog just like the Cancel button.
			if(e.KeyChar == 27)
				fenvitoButtonCancel.PerformClick();
		}

		private void DynControlContentSelectDialog_Closed(object sender, System.EventArgs e)
		{
			// Runs once on close, so several column changes in one dialog cause a single reload.
			if(reloadSearchPanel)
				baseForm.ReloadSearchPanel();
		}
	}
}
