using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// The search panel of the ledger's small master tables (tax keys, payment terms, cost areas):
	/// a search text and the rows of the table whose listed columns begin with it, ordered by the
	/// first; the rows' Tags hold their IDs.
	/// </summary>
	public class TabellenSuchPanel : SuchPanel
	{
		private readonly FenvitoTextBox tbSuche = new FenvitoTextBox();
		private readonly FenvitoListView lvErgebnis = new FenvitoListView();
		private readonly string tabelle;
		private readonly string schlüssel;
		private readonly List<string> spalten = new List<string>();

		/// <param name="spaltenUndTitel">The listed columns, each followed by its heading.</param>
		public TabellenSuchPanel(string tabelle, string schlüssel, params string[] spaltenUndTitel)
		{
			this.tabelle = tabelle;
			this.schlüssel = schlüssel;
			lvErgebnis.View = View.Details;
			lvErgebnis.FullRowSelect = true;
			lvErgebnis.MultiSelect = false;
			lvErgebnis.HideSelection = false;
			lvErgebnis.Dock = DockStyle.Fill;
			for (int i = 0; i < spaltenUndTitel.Length; i += 2)
			{
				spalten.Add(spaltenUndTitel[i]);
				lvErgebnis.Columns.Add(Fenvito.Globalization.Sprachtools.Translate(spaltenUndTitel[i + 1]), 120);
			}
			tbSuche.Dock = DockStyle.Top;
			tbSuche.TextChanged += new System.EventHandler(OnBenutzereingabe);
			Controls.Add(lvErgebnis);
			Controls.Add(tbSuche);
		}

		/// <summary>A further condition on the rows listed (SQL naming its values as @b), or null.</summary>
		public string Bedingung { get; set; }

		/// <summary>The value of @b in the condition.</summary>
		public object BedingungWert { get; set; }

		public override FenvitoListView ActiveListView
		{
			get { return lvErgebnis; }
		}

		public void VorauswahlSetzen(string suchtext)
		{
			tbSuche.Text = suchtext;
		}

		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
		}

		public override void SucheBeginnen()
		{
			lvErgebnis.Items.Clear();
			if (dbConn == null)
				return;
			string sql = "SELECT " + schlüssel + ", " + string.Join(", ", spalten) + " FROM " + tabelle + " WHERE (";
			for (int i = 0; i < spalten.Count; i++)
				sql += (i == 0 ? "" : " OR ") + spalten[i] + " LIKE @s";
			sql += ")" + (Bedingung == null ? "" : " AND " + Bedingung) + " ORDER BY " + spalten[0];
			using (IDataReaderEx rd = dbConn.getResultReaderEx(sql, new Parameter("s", tbSuche.Text + "%"), new Parameter("b", BedingungWert)))
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem();
					for (int i = 0; i < spalten.Count; i++)
					{
						string text = rd[i + 1] is decimal ? ((decimal)rd[i + 1]).ToString("n2") : rd[i + 1].ToString();
						if (i == 0)
							item.Text = text;
						else
							item.SubItems.Add(text);
					}
					item.Tag = rd.GetInt32(schlüssel);
					lvErgebnis.Items.Add(item);
				}
		}
	}
}
