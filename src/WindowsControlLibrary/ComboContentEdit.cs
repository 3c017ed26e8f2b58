/*
 * Lists the rows of an editable combo box's table and deletes the selected ones from that table.
 * Each item shows the text column and is tagged with the row's integer key. The close button ends
 * the dialog with OK.
 */
using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Lists the entries of an editable combo box's table; the selected ones can be deleted.
	/// </summary>
	public class ComboContentEdit : Form
	{
		/// <summary>
		/// The combo box whose connection, table, key column, text column and condition are used;
		/// only the second constructor sets it.
		/// </summary>
		protected EditableComboBox ecob;
		protected ListView listView = new ListView();
		protected Button buLöschen = new Button();
		protected Button buSchließen = new Button();

		public ComboContentEdit()
		{
			listView.View = View.List;
			listView.SetBounds(0, 0, 300, 200);
			listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			buLöschen.Text = Fenvito.Globalization.Sprachtools.Translate("Löschen");
			buLöschen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			buLöschen.SetBounds(8, 210, 90, 25);
			buLöschen.Click += delegate(object sender, EventArgs e) { buLöschen_Click(sender, e); };
			buSchließen.Text = Fenvito.Globalization.Sprachtools.Translate("Schließen");
			buSchließen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buSchließen.SetBounds(200, 210, 90, 25);
			buSchließen.DialogResult = DialogResult.OK;
			Controls.Add(listView);
			Controls.Add(buLöschen);
			Controls.Add(buSchließen);
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>The entries of the combo box's table, each tagged with its key.</summary>
		public ComboContentEdit(EditableComboBox ecob) : this()
		{
			this.ecob = ecob;
			Text = ecob.Tabelle;
			// The condition is appended as it stands, so it carries its own keyword such as WHERE,
			// or is empty.
			using (DataReaderEx rd = ecob.Verbindung.getResultReaderEx("SELECT " + ecob.Schlüssel + "," + ecob.Textspalte + " FROM " + ecob.Tabelle + " " + ecob.Bedingung))
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(Convert.ToString(rd.GetValue(1)));
					// Column 0 is the key, kept as the tag the delete uses; column 1 is the text
					// shown.
					item.Tag = Convert.ToInt32(rd.GetValue(0));
					listView.Items.Add(item);
				}
		}

		/// <summary>Deletes the selected entries from the table.</summary>
		protected virtual void buLöschen_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem item in listView.SelectedItems)
			{
				// Each row is deleted by its key as a parameter, then its item leaves the list.
				ecob.Verbindung.nonquery("DELETE FROM " + ecob.Tabelle + " WHERE " + ecob.Schlüssel + "=@id", new Parameter("id", item.Tag));
				listView.Items.Remove(item);
			}
		}
	}
}
