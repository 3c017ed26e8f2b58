/*
 * Lets the user add a custom column to a database table or change an existing one, and keeps the
 * matching row in the "Datenbankfelder" table in step. The edit constructor reads a column
 * definition (type text, null flag, key text) into the controls. The insert constructor starts
 * from defaults. On OK, the click handler cleans up the name and checks it against the table's
 * existing columns. It then builds a type clause from the selected combo index, runs ALTER TABLE,
 * and writes the registry row; on request it also resets the column's values and adds or drops a
 * unique key. Combo item positions, the ColumnType enum and index2FeldTyp share one order from 0
 * to 6. Every physical column name carries Base.CustomColumnPrefix, while the text box holds the
 * name without it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Berichtsgenerator;
using Fenvito.Globalization;

namespace Fenvito.Customizing.Controls
{
	/// <summary>
	/// Dialog for creating or editing a custom table column.
	/// </summary>
	public class DynControlContentEditDialog : FenvitoBaseDialog
	{
		private IBaseForm baseForm;
		private DynamischesFeld dynamicField;
		/// <summary>
		/// True only when the three-argument constructor built the dialog. It chooses ADD COLUMN
		/// over CHANGE COLUMN and inserting over updating the registry row.
		/// </summary>
		private bool insertNew = false;
		/// <summary>
		/// Records whether the column already had a UNI or MUL key when the dialog opened. On OK it
		/// is compared with the Unique check box to decide whether a key is added, dropped or left
		/// alone.
		/// </summary>
		private bool uniqueKey = false;
		FenvitoButton fenvitoButtonOK;
		FenvitoButton fenvitoButtonCancel;
		FenvitoLabel fenvitoLabelName;
		FenvitoLabel fenvitoLabelType;
		FenvitoTextBox fenvitoTextBoxName;
		FenvitoComboBox fenvitoComboBoxType;
		Panel panelDec;
		IntegerTextBox fenvitoTextBoxDec1;
		IntegerTextBox fenvitoTextBoxDec2;
		FenvitoLabel fenvitoLabelDec1;
		FenvitoLabel fenvitoLabelDec2;
		FenvitoLabel fenvitoLabelDec3;
		FenvitoLabel fenvitoLabelChar1;
		FenvitoLabel fenvitoLabelChar2;
		Panel panelChar;
		IntegerTextBox fenvitoTextBoxChar;
		FenvitoCheckBox fenvitoCheckBoxAllowNull;
		private FenvitoCheckBox fenvitoCheckBoxSetDefaultValueOnSave;
		private FenvitoLabel fenvitoLabelProperties;
		private FenvitoCheckBox fenvitoCheckBoxUnique;
		private ErrorProvider errorProvider;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Maps a combo index to the FeldTyp stored in the registry. Text and String both give
		/// FeldTyp.String, and Date and Time both give FeldTyp.Datum. Any index outside 0 to 6,
		/// such as -1 when nothing is selected, returns null.
		/// </summary>
		private FeldTyp index2FeldTyp(int index)
		{
			FeldTyp fd = null;
			switch (index)
			{
				case 0:
					fd = FeldTyp.TrueOrFalse;
					break;
				case 1:
					fd = FeldTyp.Datum;
					break;
				case 2:
					fd = FeldTyp.Decimal;
					break;
				case 3:
					fd = FeldTyp.Integer;
					break;
				case 4:
					fd = FeldTyp.String;
					break;
				case 5:
					fd = FeldTyp.String;
					break;
				case 6:
					fd = FeldTyp.Datum;
					break;
			}
			return fd;
		}
		/// <summary>
		/// Each value equals the position of its item in the type combo box, so the switch
		/// statements can cast these values and compare them with SelectedIndex.
		/// </summary>
		private enum ColumnType { Boolean=0, Date=1, Decimal=2, Integer=3, Text=4, String=5, Time=6 };
		private string tableName = "";
		/// <summary>
		/// Unprefixed name of the column being edited. It stays empty in insert mode, and the
		/// AllowNull handler uses that to tell the two modes apart.
		/// </summary>
		private string columnName = "";

		#region constructors

		/// <summary>
		/// constructor for editing existing column
		/// </summary>
		/// <param name="baseForm">IBaseForm Interface</param>
		/// <param name="dynamicField">Panel with controls which were written from database</param>
		/// <param name="tableName">database table name</param>
		/// <param name="columnName">column name</param>
		/// <param name="columnType">column type</param>
		/// <param name="allowNull">allow null values</param>
		/// <param name="uniqueKey">is unique key</param>
		public DynControlContentEditDialog(IBaseForm baseForm, DynamischesFeld dynamicField, string tableName, string columnName, string columnType, string allowNull, string uniqueKey)
		{
			this.InitializeComponent();

			// Stays Cancel unless the OK handler gets to its end, so closing by any other route
			// reports Cancel.
			this.DialogResult = DialogResult.Cancel;
			// Keeps prefix plus name within 60 characters and replaces the designer's limit of 20.
			// For example, a prefix of 4 characters leaves 56 for the name.
			this.fenvitoTextBoxName.MaxLength = 60 - Base.CustomColumnPrefix.Length;

			this.baseForm = baseForm;
			this.dynamicField = dynamicField;
			this.tableName = tableName;
			// columnName must be set before the AllowNull box is checked below: the CheckedChanged
			// handler returns early while columnName is empty, and only a set name lets it enable
			// the reset box.
			this.columnName = columnName;
			this.fenvitoTextBoxName.Text = this.columnName;
			if (allowNull == "YES")
				this.fenvitoCheckBoxAllowNull.Checked = true;
			// Lowercased so that all the pattern tests below also match upper-case input such as
			// "DECIMAL(10,2)".
			columnType = columnType.ToLower();
			// The pattern is unanchored, so any key text that contains UNI or MUL checks the box.
			if (Regex.IsMatch(uniqueKey, @"(UNI|MUL)"))
			{
				this.fenvitoCheckBoxUnique.Checked = true;
				this.uniqueKey = true;
			}

			// The tests run in order and only the first match counts, so "datetime" lands on Date
			// and "timestamp" on Time. Setting SelectedIndex fires SelectedIndexChanged, which
			// shows the matching sub-panel.
			if (Regex.IsMatch(columnType, @"^(bool|tinyint\(1\))"))
				this.fenvitoComboBoxType.SelectedIndex = 0;
			else if (Regex.IsMatch(columnType, @"^date"))
				this.fenvitoComboBoxType.SelectedIndex = 1;
			else if (Regex.IsMatch(columnType, @"^decimal"))
			{
				// For "decimal(10,2)" the match is "(10,2)". Dec1 gets "10", the text between "("
				// and the first comma. Dec2 gets the text between the last comma and ")", "2".
				Match res = Regex.Match(columnType, @"\(.+,.+\)$");
				// A plain "decimal" without a "(p,s)" suffix skips this block, so the combo box
				// keeps its index of -1. OK then reaches the default branch and asks for a format.
				if (res.Success && res.Value.Length > 3/*(#,#)*/)
				{
					try
					{
						this.fenvitoComboBoxType.SelectedIndex = 2;
						// The combo index is set before the digits are parsed, so a failure here
						// still leaves Decimal selected. The exception goes to the notification
						// call instead of aborting the constructor.
						this.fenvitoTextBoxDec1.Text = res.Value.Substring(1, res.Value.IndexOf(",") - 1);
						this.fenvitoTextBoxDec2.Text = res.Value.Substring(res.Value.LastIndexOf(",") + 1, res.Value.Length - res.Value.LastIndexOf(",") - 2);
					}
					catch (Exception Exc)
					{
						FenvitoEvents.Notification(Exc);
					}
				}

			}
			else if (Regex.IsMatch(columnType, @"^int"))
				this.fenvitoComboBoxType.SelectedIndex = 3;
			else if (Regex.IsMatch(columnType, @"^varchar"))
			{
				// For "varchar(50)" the match is "(50)"; dropping its first and last characters
				// gives "50" for the length box.
				Match res = Regex.Match(columnType, @"\(.+\)$");
				if (res.Success && res.Value.Length > 2/*()*/)
				{
					try
					{
						this.fenvitoComboBoxType.SelectedIndex = 5;
						this.fenvitoTextBoxChar.Text = res.Value.Substring(1, res.Value.Length - 2);
					}
					catch (Exception Exc)
					{
						FenvitoEvents.Notification(Exc);
					}
				}
			}
			else if (Regex.IsMatch(columnType, @"^time"))
				this.fenvitoComboBoxType.SelectedIndex = 6;
			else if (Regex.IsMatch(columnType, @"^text"))
				this.fenvitoComboBoxType.SelectedIndex = 4;
			else
			{
				// Unknown types are reported and fall back to Boolean, so the dialog still opens.
				MessageBox.Show(Sprachtools.Translate("Das Datenformat \"{0}\" ist nicht implementiert.", columnType), Sprachtools.Translate("Tabellenspalte bearbeiten"),
					MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				this.fenvitoComboBoxType.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Constructor for adding a new column: columnName stays empty and insertNew is set.
		/// </summary>
		public DynControlContentEditDialog(IBaseForm baseForm, DynamischesFeld dynamicField, string tableName)
		{
			this.InitializeComponent();

			this.DialogResult = DialogResult.Cancel;
			this.fenvitoTextBoxName.MaxLength = 60 - Base.CustomColumnPrefix.Length;

			this.baseForm = baseForm;

			// The reset box stays disabled in this mode, because the AllowNull handler returns
			// early while columnName is empty.
			this.fenvitoCheckBoxSetDefaultValueOnSave.Enabled = false;
			this.insertNew = true;

			// Checking this box fires CheckedChanged, which does nothing here for the same reason.
			this.fenvitoCheckBoxAllowNull.Checked = true;

			this.dynamicField = dynamicField;
			this.tableName = tableName;
			this.fenvitoComboBoxType.SelectedIndex = 0;
		}
		#endregion

		#region properties
		/// <summary>
		/// gets Name of the edited column
		/// </summary>
		public string ColumnName
		{
			// After a successful OK this is the cleaned name without the prefix: trimmed,
			// lowercased, filtered, with whitespace turned into underscores.
			get { return this.fenvitoTextBoxName.Text; }
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DynControlContentEditDialog));
			this.fenvitoLabelName = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabelType = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoTextBoxName = new WindowsControlLibrary.FenvitoTextBox();
			this.fenvitoButtonOK = new WindowsControlLibrary.FenvitoButton();
			this.fenvitoButtonCancel = new WindowsControlLibrary.FenvitoButton();
			this.fenvitoComboBoxType = new WindowsControlLibrary.FenvitoComboBox();
			this.panelDec = new System.Windows.Forms.Panel();
			this.fenvitoLabelDec3 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabelDec2 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabelDec1 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoTextBoxDec2 = new WindowsControlLibrary.IntegerTextBox();
			this.fenvitoTextBoxDec1 = new WindowsControlLibrary.IntegerTextBox();
			this.panelChar = new System.Windows.Forms.Panel();
			this.fenvitoLabelChar2 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabelChar1 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoTextBoxChar = new WindowsControlLibrary.IntegerTextBox();
			this.fenvitoCheckBoxAllowNull = new WindowsControlLibrary.FenvitoCheckBox();
			this.fenvitoCheckBoxSetDefaultValueOnSave = new WindowsControlLibrary.FenvitoCheckBox();
			this.fenvitoLabelProperties = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoCheckBoxUnique = new WindowsControlLibrary.FenvitoCheckBox();
			this.errorProvider = new System.Windows.Forms.ErrorProvider();
			this.panelDec.SuspendLayout();
			this.panelChar.SuspendLayout();
			this.SuspendLayout();
			// 
			// fenvitoLabelName
			// 
			this.fenvitoLabelName.Location = new System.Drawing.Point(10, 9);
			this.fenvitoLabelName.Name = "fenvitoLabelName";
			this.fenvitoLabelName.Size = new System.Drawing.Size(94, 24);
			this.fenvitoLabelName.TabIndex = 0;
			this.fenvitoLabelName.Text = "Bezeichnung";
			// 
			// fenvitoLabelType
			// 
			this.fenvitoLabelType.Location = new System.Drawing.Point(10, 43);
			this.fenvitoLabelType.Name = "fenvitoLabelType";
			this.fenvitoLabelType.Size = new System.Drawing.Size(94, 25);
			this.fenvitoLabelType.TabIndex = 1;
			this.fenvitoLabelType.Text = "Typ";
			// 
			// fenvitoTextBoxName
			// 
			this.fenvitoTextBoxName.Location = new System.Drawing.Point(112, 9);
			this.fenvitoTextBoxName.MaxLength = 20;
			this.fenvitoTextBoxName.Name = "fenvitoTextBoxName";
			this.fenvitoTextBoxName.Size = new System.Drawing.Size(168, 21);
			this.fenvitoTextBoxName.TabIndex = 0;
			this.fenvitoTextBoxName.Text = "";
			this.fenvitoTextBoxName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.fenvitoTextBoxName_KeyPress);
			// 
			// fenvitoButtonOK
			// 
			this.fenvitoButtonOK.Image = ((System.Drawing.Image)(resources.GetObject("fenvitoButtonOK.Image")));
			this.fenvitoButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.fenvitoButtonOK.Location = new System.Drawing.Point(104, 272);
			this.fenvitoButtonOK.Name = "fenvitoButtonOK";
			this.fenvitoButtonOK.Size = new System.Drawing.Size(80, 23);
			this.fenvitoButtonOK.TabIndex = 7;
			this.fenvitoButtonOK.Text = "OK";
			this.fenvitoButtonOK.Click += new System.EventHandler(this.fenvitoButtonOK_Click);
			// 
			// fenvitoButtonCancel
			// 
			this.fenvitoButtonCancel.Location = new System.Drawing.Point(200, 272);
			this.fenvitoButtonCancel.Name = "fenvitoButtonCancel";
			this.fenvitoButtonCancel.Size = new System.Drawing.Size(80, 23);
			this.fenvitoButtonCancel.TabIndex = 8;
			this.fenvitoButtonCancel.Text = "Abbrechen";
			this.fenvitoButtonCancel.Click += new System.EventHandler(this.fenvitoButtonCancel_Click);
			// 
			// fenvitoComboBoxType
			// 
			this.fenvitoComboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fenvitoComboBoxType.Items.AddRange(new object[] {
																"Boolean",
																"Datum",
																"Dezimal",
																"Integer",
																"Text",
																"Zeichen",
																"Zeit"});
			this.fenvitoComboBoxType.Location = new System.Drawing.Point(112, 40);
			this.fenvitoComboBoxType.Name = "fenvitoComboBoxType";
			this.fenvitoComboBoxType.Size = new System.Drawing.Size(168, 23);
			this.fenvitoComboBoxType.TabIndex = 1;
			this.fenvitoComboBoxType.SelectedIndexChanged += new System.EventHandler(this.fenvitoComboBoxType_SelectedIndexChanged);
			// 
			// panelDec
			// 
			this.panelDec.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelDec.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.fenvitoLabelDec3,
																				   this.fenvitoLabelDec2,
																				   this.fenvitoLabelDec1,
																				   this.fenvitoTextBoxDec2,
																				   this.fenvitoTextBoxDec1});
			this.panelDec.Location = new System.Drawing.Point(80, 72);
			this.panelDec.Name = "panelDec";
			this.panelDec.Size = new System.Drawing.Size(200, 80);
			this.panelDec.TabIndex = 3;
			this.panelDec.Visible = false;
			// 
			// fenvitoLabelDec3
			// 
			this.fenvitoLabelDec3.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.fenvitoLabelDec3.Location = new System.Drawing.Point(8, 56);
			this.fenvitoLabelDec3.Name = "fenvitoLabelDec3";
			this.fenvitoLabelDec3.Size = new System.Drawing.Size(176, 23);
			this.fenvitoLabelDec3.TabIndex = 4;
			this.fenvitoLabelDec3.Text = "(max. 18 Gesamtstellen)";
			// 
			// fenvitoLabelDec2
			// 
			this.fenvitoLabelDec2.Location = new System.Drawing.Point(8, 32);
			this.fenvitoLabelDec2.Name = "fenvitoLabelDec2";
			this.fenvitoLabelDec2.Size = new System.Drawing.Size(128, 23);
			this.fenvitoLabelDec2.TabIndex = 3;
			this.fenvitoLabelDec2.Text = "Nachkommastellen";
			// 
			// fenvitoLabelDec1
			// 
			this.fenvitoLabelDec1.Location = new System.Drawing.Point(8, 8);
			this.fenvitoLabelDec1.Name = "fenvitoLabelDec1";
			this.fenvitoLabelDec1.Size = new System.Drawing.Size(128, 23);
			this.fenvitoLabelDec1.TabIndex = 2;
			this.fenvitoLabelDec1.Text = "Gesamtstellen";
			// 
			// fenvitoTextBoxDec2
			// 
			this.fenvitoTextBoxDec2.Location = new System.Drawing.Point(144, 32);
			this.fenvitoTextBoxDec2.MaxLength = 2;
			this.fenvitoTextBoxDec2.MaxValue = 17;
			this.fenvitoTextBoxDec2.MinValue = 1;
			this.fenvitoTextBoxDec2.Name = "fenvitoTextBoxDec2";
			this.fenvitoTextBoxDec2.Size = new System.Drawing.Size(32, 21);
			this.fenvitoTextBoxDec2.TabIndex = 1;
			this.fenvitoTextBoxDec2.Value = 2;
			// 
			// fenvitoTextBoxDec1
			// 
			this.fenvitoTextBoxDec1.Location = new System.Drawing.Point(144, 8);
			this.fenvitoTextBoxDec1.MaxLength = 2;
			this.fenvitoTextBoxDec1.MaxValue = 18;
			this.fenvitoTextBoxDec1.MinValue = 1;
			this.fenvitoTextBoxDec1.Name = "fenvitoTextBoxDec1";
			this.fenvitoTextBoxDec1.Size = new System.Drawing.Size(32, 21);
			this.fenvitoTextBoxDec1.TabIndex = 0;
			this.fenvitoTextBoxDec1.Value = 16;
			// 
			// panelChar
			// 
			this.panelChar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelChar.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.fenvitoLabelChar2,
																					this.fenvitoLabelChar1,
																					this.fenvitoTextBoxChar});
			this.panelChar.Location = new System.Drawing.Point(80, 72);
			this.panelChar.Name = "panelChar";
			this.panelChar.Size = new System.Drawing.Size(200, 80);
			this.panelChar.TabIndex = 2;
			this.panelChar.Visible = false;
			// 
			// fenvitoLabelChar2
			// 
			this.fenvitoLabelChar2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.fenvitoLabelChar2.Location = new System.Drawing.Point(8, 32);
			this.fenvitoLabelChar2.Name = "fenvitoLabelChar2";
			this.fenvitoLabelChar2.Size = new System.Drawing.Size(128, 23);
			this.fenvitoLabelChar2.TabIndex = 2;
			this.fenvitoLabelChar2.Text = "(max. 255)";
			// 
			// fenvitoLabelChar1
			// 
			this.fenvitoLabelChar1.Location = new System.Drawing.Point(8, 8);
			this.fenvitoLabelChar1.Name = "fenvitoLabelChar1";
			this.fenvitoLabelChar1.Size = new System.Drawing.Size(128, 23);
			this.fenvitoLabelChar1.TabIndex = 1;
			this.fenvitoLabelChar1.Text = "Anzahl Zeichen";
			// 
			// fenvitoTextBoxChar
			// 
			this.fenvitoTextBoxChar.Location = new System.Drawing.Point(144, 8);
			this.fenvitoTextBoxChar.MaxLength = 3;
			this.fenvitoTextBoxChar.MaxValue = 255;
			this.fenvitoTextBoxChar.MinValue = 1;
			this.fenvitoTextBoxChar.Name = "fenvitoTextBoxChar";
			this.fenvitoTextBoxChar.Size = new System.Drawing.Size(32, 21);
			this.fenvitoTextBoxChar.TabIndex = 0;
			this.fenvitoTextBoxChar.Value = 50;
			// 
			// fenvitoCheckBoxAllowNull
			// 
			this.fenvitoCheckBoxAllowNull.Location = new System.Drawing.Point(112, 168);
			this.fenvitoCheckBoxAllowNull.Name = "fenvitoCheckBoxAllowNull";
			this.fenvitoCheckBoxAllowNull.Size = new System.Drawing.Size(168, 24);
			this.fenvitoCheckBoxAllowNull.TabIndex = 4;
			this.fenvitoCheckBoxAllowNull.Text = "Null erlauben";
			this.fenvitoCheckBoxAllowNull.CheckedChanged += new System.EventHandler(this.fenvitoCheckBoxAllowNull_CheckedChanged);
			// 
			// fenvitoCheckBoxSetDefaultValueOnSave
			// 
			this.fenvitoCheckBoxSetDefaultValueOnSave.Enabled = false;
			this.fenvitoCheckBoxSetDefaultValueOnSave.Location = new System.Drawing.Point(112, 232);
			this.fenvitoCheckBoxSetDefaultValueOnSave.Name = "fenvitoCheckBoxSetDefaultValueOnSave";
			this.fenvitoCheckBoxSetDefaultValueOnSave.Size = new System.Drawing.Size(176, 24);
			this.fenvitoCheckBoxSetDefaultValueOnSave.TabIndex = 6;
			this.fenvitoCheckBoxSetDefaultValueOnSave.Text = "Spaltenwerte zurücksetzen";
			// 
			// fenvitoLabelProperties
			// 
			this.fenvitoLabelProperties.Location = new System.Drawing.Point(16, 168);
			this.fenvitoLabelProperties.Name = "fenvitoLabelProperties";
			this.fenvitoLabelProperties.Size = new System.Drawing.Size(88, 23);
			this.fenvitoLabelProperties.TabIndex = 15;
			this.fenvitoLabelProperties.Text = "Properties";
			// 
			// fenvitoCheckBoxUnique
			// 
			this.fenvitoCheckBoxUnique.Location = new System.Drawing.Point(112, 192);
			this.fenvitoCheckBoxUnique.Name = "fenvitoCheckBoxUnique";
			this.fenvitoCheckBoxUnique.Size = new System.Drawing.Size(168, 24);
			this.fenvitoCheckBoxUnique.TabIndex = 5;
			this.fenvitoCheckBoxUnique.Text = "Unique";
			// 
			// errorProvider
			// 
			this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider.ContainerControl = this;
			this.errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
			// 
			// DynControlContentEditDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(298, 303);
			this.Controls.Add(this.fenvitoCheckBoxUnique);
			this.Controls.Add(this.fenvitoLabelProperties);
			this.Controls.Add(this.fenvitoCheckBoxSetDefaultValueOnSave);
			this.Controls.Add(this.fenvitoCheckBoxAllowNull);
			this.Controls.Add(this.panelChar);
			this.Controls.Add(this.panelDec);
			this.Controls.Add(this.fenvitoComboBoxType);
			this.Controls.Add(this.fenvitoButtonCancel);
			this.Controls.Add(this.fenvitoButtonOK);
			this.Controls.Add(this.fenvitoTextBoxName);
			this.Controls.Add(this.fenvitoLabelType);
			this.Controls.Add(this.fenvitoLabelName);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "DynControlContentEditDialog";
			this.Text = "Tabellenspalte bearbeiten";
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DynControlContentEditDialog_KeyPress);
			this.panelDec.ResumeLayout(false);
			this.panelChar.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region events

		/// <summary>
		/// Validates the input, then runs the ALTER, the registry write, the optional reset and the
		/// key change in that order. Any validation failure shows a message and returns with the
		/// dialog still open.
		/// </summary>
		private void fenvitoButtonOK_Click(object sender, EventArgs e)
		{
			try
			{

				// prepare column name before inserting into sql statement
				this.fenvitoTextBoxName.Text = this.fenvitoTextBoxName.Text.Trim().ToLower();
				this.fenvitoTextBoxChar.Text = this.fenvitoTextBoxChar.Text.Trim();
				this.fenvitoTextBoxDec1.Text = this.fenvitoTextBoxDec1.Text.Trim();
				this.fenvitoTextBoxDec2.Text = this.fenvitoTextBoxDec2.Text.Trim();

				// Keeps only ASCII letters, digits, whitespace and underscore, which also catches
				// text that was pasted past the KeyPress filter. For example, "Preis-Netto"
				// becomes "preisnetto" here.
				this.fenvitoTextBoxName.Text = Regex.Replace(this.fenvitoTextBoxName.Text, @"[^a-zA-Z0-9\s_]", ""); 

				User.Current.Datenbankverbindung.EnableExceptions();
				// Check if column name already exists
				using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SHOW COLUMNS FROM " + this.tableName, new Parameter[]{}))
				{
					ArrayList colNames = new ArrayList();
					while (reader.Read())
						colNames.Add(reader.GetString("Field").ToLower());

					// Names are compared case-insensitively with the prefix added. A match with
					// the column being edited is allowed, so saving under the same name only
					// changes its definition.
					if (colNames.Contains((Base.CustomColumnPrefix + this.fenvitoTextBoxName.Text).ToLower()) &&
						this.fenvitoTextBoxName.Text.ToLower() != this.columnName.ToLower())
					{
						MessageBox.Show(Sprachtools.Translate("Die Spalte \"{0}\" existiert bereits.",this.fenvitoTextBoxName.Text), Sprachtools.Translate("Spalte bereits vorhanden"),
							MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return;
					}
				}

				// Check if column name is empty
				if (this.fenvitoTextBoxName.Text.Length == 0)
				{
					MessageBox.Show(Sprachtools.Translate("Sie müssen eine Bezeichnung eingeben."), Sprachtools.Translate("Bezeichnung fehlt"),
						MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					return;
				}

				// Becomes true only when the user answers Yes to the reset question below.
				bool setDefaultValue = false;
				string sqlAlter = "";
				string sqlAlter2 = "";
				string type = "";
				switch (this.fenvitoComboBoxType.SelectedIndex)
				{
					case (int)ColumnType.Boolean:
						type = "bool";
						break;
					case (int)ColumnType.Date:
						type = "date";
						break;
					case (int)ColumnType.Decimal:
						if (this.fenvitoTextBoxDec1.Text.Length == 0 || this.fenvitoTextBoxDec2.Text.Length == 0)
						{
							MessageBox.Show(Sprachtools.Translate("Gesamt- und Nachkommastellen dürfen nicht leer sein."), Sprachtools.Translate("Falsche Eingabe"),
								MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							return;
						}
						// Value is read from the IntegerTextBox, whose designer range is 1 to 18
						// for total digits and 1 to 17 for decimals.
						int dec1 = this.fenvitoTextBoxDec1.Value;
						int dec2 = this.fenvitoTextBoxDec2.Value;
						// Traced example: 10 and 2 pass every check and give "numeric(10,2)". 5
						// and 5 fail the total-greater-than-decimals check. 18 fails the check
						// below, so 17 is the largest total accepted.
						if (dec1 <= 0 || dec2 <= 0)
						{
							MessageBox.Show(Sprachtools.Translate("Gesamt- und Nachkommastellen müssen größer als 0 sein."), Sprachtools.Translate("Falsche Eingabe"),
								MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							return;
						}
						else if (dec1 <= dec2)
						{
							MessageBox.Show(Sprachtools.Translate("Es müssen mehr Gesamtstellen als Nachkommastellen sein."), Sprachtools.Translate("Falsche Eingabe"),
								MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							return;
						}
						else if (dec1 > 17)
						{
							MessageBox.Show(Sprachtools.Translate("Es müssen mehr Nachkommastellen als 17 sein."), Sprachtools.Translate("Falsche Eingabe"),
								MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							return;
						}
						type = "numeric(" + dec1.ToString() + "," + dec2.ToString() + ")";
						break;
					case (int)ColumnType.Integer:
						type = "int";
						break;
					case (int)ColumnType.Text:
						type = "text";
						break;
					case (int)ColumnType.String:
						if (this.fenvitoTextBoxChar.Text.Length == 0)
						{
							MessageBox.Show(Sprachtools.Translate("Die Zeichenanzahl darf nicht leer sein."), Sprachtools.Translate("Falsche Eingabe"),
								MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							return;
						}
						// Parsed from the text rather than Value, then bounded to 1 to 255, so 50
						// gives "varchar(50)".
						int chars = Convert.ToInt32(this.fenvitoTextBoxChar.Text);
						if (chars <= 0)
						{
							MessageBox.Show(Sprachtools.Translate("Es müssen mehr als 0 Zeichen sein."), Sprachtools.Translate("Falsche Eingabe"),
								MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							return;
						}
						else if (chars > 255)
						{
							MessageBox.Show(Sprachtools.Translate("Es dürfen nicht mehr als 255 Zeichen sein."), Sprachtools.Translate("Falsche Eingabe"),
								MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							return;
						}
						type = "varchar(" + chars.ToString() + ")";
						break;
					case (int)ColumnType.Time:
						type = "time";
						break;
					// Reached when SelectedIndex is -1, that is when no format is selected.
					default:
						MessageBox.Show(Sprachtools.Translate("Bitte wählen Sie ein Datenformat."), Sprachtools.Translate("Datenformat auswählen"),
							MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
						return;
				}
				// Ask for resetting the column values
				if (this.fenvitoCheckBoxSetDefaultValueOnSave.Visible &&
					this.fenvitoCheckBoxSetDefaultValueOnSave.Checked)
				{
					// The third button, Cancel, is the default. Yes marks the column for reset, No
					// saves without a reset, and Cancel or closing the box returns with the dialog
					// still open.
					DialogResult dlgRes = MessageBox.Show(Sprachtools.Translate("Möchten Sie den Inhalt dieser Spalte auf NULL zurücksetzen?"),
						Sprachtools.Translate("Spaltenwerte zurücksetzen"),
						MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3);
					if (dlgRes == DialogResult.Yes)
						setDefaultValue = true;
					else if (dlgRes != DialogResult.No)
						return;
				}
				// Runs after validation: each run of whitespace becomes one underscore, so "net
				// price" becomes "net_price". All SQL below uses this form.
				this.fenvitoTextBoxName.Text = Regex.Replace(this.fenvitoTextBoxName.Text, @"\s+", "_"); 

				// Stays -1 if the table lookup fails.
				int tabID = -1;
				Parameter[] feldParameter = new Parameter[4];
				DB_Connection dbCon = User.Current.Datenbankverbindung;
				try
				{
					// Doubles backslashes and single quotes so the table name fits inside the
					// quoted literal; for example O'Neil becomes O''Neil.
					string sqlGetTableID = "SELECT tabelleID from tabelle where aTabellenName = '" + this.tableName.Replace("\\", "\\\\").Replace("'", "''") + "'";
					string strTabelleID = dbCon.getSingleRow(sqlGetTableID, null)[0].ToString();
					tabID = int.Parse(strTabelleID);

					feldParameter[0] = new Parameter("TabelleID", tabID);
					feldParameter[1] = new Parameter("eTyp", this.index2FeldTyp(this.fenvitoComboBoxType.SelectedIndex));
					// aFeld stores the prefixed physical name, and aBezeichnung stores the bare
					// name.
					feldParameter[2] = new Parameter("aFeld", Base.CustomColumnPrefix + this.fenvitoTextBoxName.Text);
					feldParameter[3] = new Parameter("aBezeichnung", this.fenvitoTextBoxName.Text);
				}
				catch (Exception Exc)
				{
					// Shows the stack trace, then execution goes on to the ALTER statement.
					MessageBox.Show(this.ParentForm, Sprachtools.Translate("Fehler in SQL - Anweisung oder ungültiger Datensatz." + 
						"Tabellen-ID konnte nicht ermittelt werden.\n\n{0}", Exc.StackTrace.ToString()), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				// Add new column to the given table
				if (this.insertNew)
				{
					// With null allowed, a Decimal column of 10,2 named net_price gives "ALTER
					// TABLE t ADD COLUMN <prefix>net_price numeric(10,2) DEFAULT NULL". Without it
					// the clause is "DEFAULT '' NOT NULL".
					sqlAlter = "ALTER TABLE " + this.tableName + " ADD COLUMN " + Base.CustomColumnPrefix + this.fenvitoTextBoxName.Text +
						" " + type +
						" " + ((this.fenvitoCheckBoxAllowNull.Checked) ? "DEFAULT NULL" : "DEFAULT '' NOT NULL");
					// The registry entry is written only after the ALTER has run.
				}
					// Modify an existing column of the given table
				else
				{
					// CHANGE COLUMN renames the old prefixed column and restates its full
					// definition, so a rename and a type change happen in one statement.
					sqlAlter = "ALTER TABLE " + this.tableName + " CHANGE COLUMN " + Base.CustomColumnPrefix + this.columnName +
						" " + Base.CustomColumnPrefix + this.fenvitoTextBoxName.Text +
						" " + type +
						" " + ((this.fenvitoCheckBoxAllowNull.Checked) ? "DEFAULT NULL" : "DEFAULT '' NOT NULL");
				}
				
				User.Current.Datenbankverbindung.EnableExceptions();
				// If the ALTER throws, the generic catch shows the message and the registry is not
				// touched.
				User.Current.Datenbankverbindung.nonquery(sqlAlter, new Parameter[]{});
				if (this.insertNew)
					dbCon.InsertValues_ID("Datenbankfelder", feldParameter);
				else
				{
					// The registry row is found by its old prefixed field name.
					string clause = "aFeld = '" + (Base.CustomColumnPrefix + this.columnName).Replace("\\", "\\\\").Replace("'", "''") + "'";
					// Matches on the old name, because columnName still holds the name from before
					// the edit.
					dbCon.UpdateValues("Datenbankfelder", clause, feldParameter);
				}
				if (sqlAlter2.Length > 0)
				{
					User.Current.Datenbankverbindung.EnableExceptions();
					User.Current.Datenbankverbindung.nonquery(sqlAlter2, new Parameter[]{});
					// rename entry in Tab-Page menu
					foreach (Control c in this.dynamicField.Controls)
					{
						if (c.Tag.GetType() == typeof(DynControlTag))
						{
							DynControlTag tag = (DynControlTag)c.Tag;
							if (tag.DynContentDestination == Base.CustomColumnPrefix + this.columnName)
								tag.DynContentDestination = Base.CustomColumnPrefix + this.fenvitoTextBoxName.Text;
						}
					}
				}
				// Reset all column values if requested
				if (setDefaultValue && this.fenvitoCheckBoxSetDefaultValueOnSave.Enabled && this.fenvitoCheckBoxSetDefaultValueOnSave.Checked)
				{
					// Sets every row of the column to NULL, or to '' when nulls are not allowed.
					// It runs only if the user said Yes and the box is still enabled and checked.
					string resetDefaultValue = "UPDATE " + this.tableName + " SET " + Base.CustomColumnPrefix + this.fenvitoTextBoxName.Text + "=" +
						((fenvitoCheckBoxAllowNull.Checked)?"NULL":"''");
					User.Current.Datenbankverbindung.EnableExceptions();
					User.Current.Datenbankverbindung.nonquery(resetDefaultValue, new Parameter[]{});
				}
				// Create unique key if checked
				if (!this.uniqueKey && this.fenvitoCheckBoxUnique.Checked)
				{
					// Added only when the column had no key before. Duplicate values raise
					// FenvitoDuplicateEntryException, which is caught below.
					string newUnique = "ALTER TABLE " + this.tableName +
						" ADD UNIQUE KEY (" + Base.CustomColumnPrefix + this.fenvitoTextBoxName.Text + ")";
					User.Current.Datenbankverbindung.EnableExceptions();
					User.Current.Datenbankverbindung.nonquery(newUnique, new Parameter[]{});
				}
				// Delete unique key if unchecked
				else if (this.uniqueKey && !this.fenvitoCheckBoxUnique.Checked)
				{
					// Drops the index named after the old prefixed column name.
					string delUnique = "ALTER TABLE " + this.tableName +
						" DROP INDEX " + Base.CustomColumnPrefix + this.columnName;
					User.Current.Datenbankverbindung.EnableExceptions();
					User.Current.Datenbankverbindung.nonquery(delUnique, new Parameter[]{});
				}
			}
			catch (FenvitoDuplicateEntryException)
			{
				// No return here: after unchecking the box the handler falls through to OK and
				// Close, and the column changes that already ran stay in place.
				MessageBox.Show(Sprachtools.Translate("UNIQUE kann nicht gesetzt werden da Werte in dieser Spalte mehrmals vorkommen."), Sprachtools.Translate("UNIQUE nicht möglich"),
					MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				this.fenvitoCheckBoxUnique.Checked = false;
			}
			catch (Exception ex)
			{
				// Returns with DialogResult still Cancel. Statements that ran before the error are
				// not undone.
				MessageBox.Show(ex.Message, Sprachtools.Translate("Fehler"),
					MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void fenvitoButtonCancel_Click(object sender, EventArgs e)
		{
			// Closes with the Cancel result set in the constructor.
			this.Close();
		}

		/// <summary>
		/// Both panels sit at the same location, so at most one is visible at a time: precision and
		/// scale for Decimal, length for String.
		/// </summary>
		private void fenvitoComboBoxType_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (this.fenvitoComboBoxType.SelectedIndex)
			{
				case (int)ColumnType.Decimal:
					panelDec.Visible = true;
					panelChar.Visible = false;
					break;
				case (int)ColumnType.String:
					panelDec.Visible = false;
					panelChar.Visible = true;
					break;
				default:
					panelChar.Visible = false;
					panelDec.Visible = false;
					break;
			}
		}

		private void fenvitoCheckBoxAllowNull_CheckedChanged(object sender, EventArgs e)
		{
			// In insert mode the reset box is never enabled. In edit mode it is enabled only while
			// nulls are allowed, and unchecking Null also clears it.
			if (this.columnName.Length == 0)
				return;
			if (this.fenvitoCheckBoxAllowNull.Checked)
				this.fenvitoCheckBoxSetDefaultValueOnSave.Enabled = true;
			else
			{
				this.fenvitoCheckBoxSetDefaultValueOnSave.Enabled = false;
				this.fenvitoCheckBoxSetDefaultValueOnSave.Checked = false;
			}
		}

		private void fenvitoTextBoxName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Parallel arrays: chars[i] is replaced by repl[i], so 'ä' becomes "ae" and a space
			// becomes "_".
			char[] chars = new char[] {'ä','ö','ü','Ä','Ö','Ü','ß',' '};
			string[] repl = new string[] {"ae","oe","ue","Ae","Oe","Ue","ss","_"};
			for (int i=0; i<repl.Length; ++i)
			{
				if (e.KeyChar == chars[i])
				{
					// Types the replacement into the focused box and suppresses the original key.
					// The replacement characters come through this handler again and pass as
					// ASCII.
					SendKeys.Send(repl[i]);
					e.Handled = true;
					this.errorProvider.SetError(this.fenvitoTextBoxName, "");
					return;
				}
			}
			// Allows ASCII letters, digits, whitespace, underscore, backspace (\b inside a class),
			// and the Ctrl+X, Ctrl+C and Ctrl+V control characters, so cut, copy and paste still
			// work. Any other key is blocked and flagged.
			if (System.Text.RegularExpressions.Regex.IsMatch(e.KeyChar.ToString(), @"[^a-zA-Z0-9\s_\b\cX\cC\cV]"))
			{
				this.errorProvider.SetError(this.fenvitoTextBoxName, Sprachtools.Translate("Gültige Zeichen sind: A-Z 0-9 _"));
				e.Handled = true;
				return;
			}
			this.errorProvider.SetError(this.fenvitoTextBoxName, "");
		}

		private void DynControlContentEditDialog_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// KeyPreview is on, so the form sees Escape before the focused control and sends it to
			// the Cancel button.
			if (e.KeyChar == (char)(int)Keys.Escape)
				this.fenvitoButtonCancel.PerformClick();
		}

		#endregion
	}
}
