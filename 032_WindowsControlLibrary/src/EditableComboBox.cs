using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A combo box whose entries are the rows of a table (key and text); the selection is set and
	/// read by the row's key.
	/// </summary>
	public class EditableComboBox : FenvitoComboBox
	{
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
			Items.Clear();
			using (DataReaderEx rd = db.getResultReaderEx("SELECT " + keyColumn + "," + textColumn + " FROM " + table + " " + where))
				while (rd.Read())
					Items.Add(new Eintrag(Convert.ToInt32(rd.GetValue(0)), Convert.ToString(rd.GetValue(1))));
		}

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
