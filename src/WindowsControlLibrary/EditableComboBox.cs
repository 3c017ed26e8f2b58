using System;
using System.Windows.Forms;
using Fenvito.Globalization;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A combo box whose entries are the rows of a table (key and text); the selection is set and
	/// read by the row's key.
	/// </summary>
	public class EditableComboBox : FenvitoComboBox, IValidatableControl
	{
		/// <summary>The user typed a text that is no entry yet (see FragenObHinzufügen).</summary>
		public event NeuerEintragEventHandler NeuerEintrag;

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidating(e);
			ValidateAndAcceptChanges();
		}

		/// <summary>
		/// As the box is left and as a mask checks its fields: a typed text is selected as the entry
		/// of that text (Mono's box doesn't select it itself); one that is no entry yet is added
		/// (asked first with FragenObHinzufügen; No leaves the box empty) through NeuerEintrag where
		/// it is handled, else AddText, and then selected.
		/// </summary>
		public bool ValidateAndAcceptChanges()
		{
			string text = Text;
			if (SelectedIndex >= 0 || text == "" || !(HinzufügenOhneFrage || FragenObHinzufügen))
				return true;
			if (FindStringExact(text) < 0)
			{
				if (!HinzufügenOhneFrage && FenvitoEvents.Zeigen(Sprachtools.Translate("\"{0}\" ist noch nicht in der Liste.\nMöchten Sie den Eintrag hinzufügen?", text),
					description, MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
				{
					Text = "";
					return true;
				}
				if (NeuerEintrag != null)
				{
					NeuerEintrag(this, new NeuerEintragEventArgs(text));
					FillComboBox();
				}
				else
					AddText(text);
			}
			SelectedIndex = FindStringExact(text);
			return true;
		}

		/// <summary>No entry may be selected.</summary>
		public bool AllowEmpty { get; set; }

		/// <summary>Only the listed entries can be chosen (no text of one's own).</summary>
		public bool IsReadOnly
		{
			get { return DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDownList; }
			set { DropDownStyle = value ? System.Windows.Forms.ComboBoxStyle.DropDownList : System.Windows.Forms.ComboBoxStyle.DropDown; }
		}

		/// <summary>A typed text that is no entry yet is added after asking the user.</summary>
		public bool FragenObHinzufügen { get; set; }

		/// <summary>A typed text that is no entry yet is added without asking.</summary>
		public bool HinzufügenOhneFrage { get; set; }

		/// <summary>The entries are sorted as numbers.</summary>
		public bool SortInteger { get; set; }

		/// <summary>One row of the table the combo box shows.</summary>
		private class Eintrag
		{
			public readonly int Key;
			public readonly string Text;

			public Eintrag(int key, string text)
			{
				Key = key;
				Text = text;
			}

			public override string ToString()
			{
				return Text;
			}
		}

		public void SetContent(string name, DB_Connection db, string table, string keyColumn, string textColumn)
		{
			SetContent(name, db, table, keyColumn, textColumn, "");
		}

		/// <summary>Fills the entries from the table's rows that the condition (a WHERE clause) selects.</summary>
		public void SetContent(string name, DB_Connection db, string table, string keyColumn, string textColumn, string where)
		{
			description = name;
			dbConn = db;
			this.table = table;
			idCol = keyColumn;
			textCol = textColumn;
			appendix = where;
			FillComboBox();
		}

		/// <summary>The table of the entries, its key and text columns, the caption and the WHERE clause.</summary>
		protected string description;
		protected DB_Connection dbConn;
		protected string table;
		protected string idCol;
		protected string textCol;
		protected string appendix;
		protected bool initialized;
		protected bool isProtected;

		/// <summary>Reads the entries from the table again.</summary>
		public virtual void FillComboBox()
		{
			initialized = true;
			Items.Clear();
			using (DataReaderEx rd = dbConn.getResultReaderEx("SELECT " + idCol + "," + textCol + " FROM " + table + " " + appendix))
				while (rd.Read())
					Items.Add(new Eintrag(Convert.ToInt32(rd.GetValue(0)), Convert.ToString(rd.GetValue(1))));
		}

		/// <summary>Adds a text as a new row of the table (with the next key, as not every table generates it); true when it was added.</summary>
		public virtual bool AddText(string newText)
		{
			dbConn.InsertValues(table, new Parameter(idCol, dbConn.NextAvailableID(table, idCol)), new Parameter(textCol, newText));
			FillComboBox();
			return true;
		}

		/// <summary>Opens the dialog that edits the table's entries.</summary>
		public virtual void ShowEditDialog()
		{
			using (ComboContentEdit dlg = new ComboContentEdit(this))
				dlg.ShowDialog();
			FillComboBox();
		}

		internal string Tabelle { get { return table; } }

		internal string Schlüssel { get { return idCol; } }

		internal string Textspalte { get { return textCol; } }

		internal string Bedingung { get { return appendix; } }

		internal DB_Connection Verbindung { get { return dbConn; } }

		/// <summary>Selects the entry of the key; no such entry selects none.</summary>
		public void SetSelectedValueDBKey(int key)
		{
			SelectedIndex = -1;
			for (int i = 0; i < Items.Count; i++)
				if (((Eintrag)Items[i]).Key == key)
				{
					SelectedIndex = i;
					return;
				}
		}

		/// <summary>The key of the selected entry, -1 without one.</summary>
		public int GetSelectedValueDBKey()
		{
			Eintrag e = SelectedItem as Eintrag;
			return e == null ? -1 : e.Key;
		}
	}
}
