/*
 * Runs the asset search and shows its results. SucheBeginnen turns the search text into a LIKE
 * pattern and builds the SQL, which it keeps in query without ORDER BY so Query can hand it on. It
 * then fills the list, one row per asset, tagged with the AnlagegutID, and reports the row count
 * in lbResult. InitializeComponent builds the controls and hooks text changes to the inherited
 * OnBenutzereingabe handler.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace AnlagenBuchhaltung
{
	/// <summary>
	/// Searches the assets by inventory number, name or category (a pattern with * as wildcard)
	/// and lists them, each row tagged with its AnlagegutID. Query is the search's SQL (without
	/// ORDER BY), which the asset schedule reuses.
	/// </summary>
	public class AnlagenGutSuchPanel : SuchPanel
	{
		private TextBox tbSuchbegriff;
		private Label laSuchbegriff;
		private Label lbResult;
		public EditableListView AnlageGutListView;
		public ColumnHeader chInventarNr;
		public ColumnHeader chBezeichnung;
		public ColumnHeader chKategorie;
		public ColumnHeader chLieferant;
		public ColumnHeader chStandort;
		public ColumnHeader chNutzer;
		public ColumnHeader chNutzungsdauer;
		public ColumnHeader chKaufdatum;
		public ColumnHeader chEinkaufspreis;
		public ColumnHeader chAnschaffungskosten;
		/// <summary>
		/// Stays "" until a search runs with a connection.
		/// </summary>
		private string query = "";

		public AnlagenGutSuchPanel()
		{
			InitializeComponent();
		}

		/// <summary>The search text (* is the wildcard).</summary>
		public string Suchbegriff
		{
			get { return tbSuchbegriff.Text; }
			set { tbSuchbegriff.Text = value; }
		}

		/// <summary>The SQL of the last search, "SELECT … FROM anlagegut a … WHERE …".</summary>
		public string Query
		{
			get { return query; }
		}

		public override FenvitoListView ActiveListView
		{
			get { return AnlageGutListView; }
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchbegriff.Focus();
		}

		public override void SucheBeginnen()
		{
			// Without a connection, neither the list nor query changes.
			if (dbConn == null)
				return;
			// Example: "Lap*" becomes "Lap%". Blank input becomes "%", which matches every asset.
			string muster = tbSuchbegriff.Text.Trim().Replace("*", "%");
			if (muster == "")
				muster = "%";
			muster = DbTools.Escape(muster);
			// The columns are named as the asset list print reads them (supplier aFirm1, workplace
			// aBez; the workplaces come with PersonalModul, so the list leaves them empty).
			query = "SELECT a.AnlagegutID, a.aInventarNr, a.aBezeichnung, k.aKategorieName, l.aFirmBez1 AS aFirm1, '' AS aBez,"
				+ " a.aNutzer, a.Nutzungsdauer, a.dateKaufdatum, a.fpEinkaufspreis, a.fpAnschaffungskosten"
				+ " FROM anlagegut a LEFT JOIN anlagenkategorien k ON a.KategorieID=k.KategorieID"
				+ " LEFT JOIN sachkonto sk ON k.AnlageKontoID=sk.SachkontoID"
				+ " LEFT JOIN kunden l ON a.lieferantID=l.KundenID"
				+ " WHERE (a.aInventarNr LIKE '" + muster + "' OR a.aBezeichnung LIKE '" + muster + "' OR k.aKategorieName LIKE '" + muster + "')";
			AnlageGutListView.BeginUpdate();
			AnlageGutListView.Items.Clear();
			// ORDER BY is added only here, so the stored query stays free to extend.
			foreach (IList row in dbConn.getmore(query + " ORDER BY a.aInventarNr"))
			{
				// The array is sized to the column count so every subitem exists. Filling by
				// column Index keeps each value in its own column. Standort and row[5] are left
				// empty.
				ListViewItem item = new ListViewItem(new string[AnlageGutListView.Columns.Count]);
				item.Tag = Convert.ToInt32(row[0]);
				item.SubItems[chInventarNr.Index].Text = Convert.ToString(row[1]);
				item.SubItems[chBezeichnung.Index].Text = Convert.ToString(row[2]);
				item.SubItems[chKategorie.Index].Text = Convert.ToString(row[3]);
				item.SubItems[chLieferant.Index].Text = Convert.ToString(row[4]);
				item.SubItems[chNutzer.Index].Text = Convert.ToString(row[6]);
				item.SubItems[chNutzungsdauer.Index].Text = Convert.ToString(row[7]);
				// Anything that is not a date, such as NULL, shows as empty.
				item.SubItems[chKaufdatum.Index].Text = row[8] is DateTime ? ((DateTime)row[8]).ToShortDateString() : "";
				// "n2" gives two decimals with group separators, e.g. 1234.5 becomes "1,234.50" in
				// English cultures.
				item.SubItems[chEinkaufspreis.Index].Text = row[9] is DBNull ? "" : Convert.ToDecimal(row[9]).ToString("n2");
				item.SubItems[chAnschaffungskosten.Index].Text = row[10] is DBNull ? "" : Convert.ToDecimal(row[10]).ToString("n2");
				AnlageGutListView.Items.Add(item);
			}
			AnlageGutListView.EndUpdate();
			DisplayResultStatus(lbResult, AnlageGutListView.Items.Count);
		}

		/// <summary>
		/// Header texts are translated before they are shown.
		/// </summary>
		private static ColumnHeader Spalte(string text, int breite)
		{
			ColumnHeader ch = new ColumnHeader();
			ch.Text = Sprachtools.Translate(text);
			ch.Width = breite;
			return ch;
		}

		/// <summary>
		/// The Fill list is added before the top-docked panel, so it takes the space below the
		/// panel.
		/// </summary>
		private void InitializeComponent()
		{
			Panel paSuche = new Panel();
			laSuchbegriff = new Label();
			tbSuchbegriff = new TextBox();
			lbResult = new Label();
			AnlageGutListView = new EditableListView();
			chInventarNr = Spalte("Inventar-Nr.", 90);
			chBezeichnung = Spalte("Bezeichnung", 150);
			chKategorie = Spalte("Kategorie", 100);
			chLieferant = Spalte("Lieferant", 100);
			chStandort = Spalte("Standort", 80);
			chNutzer = Spalte("Nutzer", 80);
			chNutzungsdauer = Spalte("Nutzungsdauer", 60);
			chKaufdatum = Spalte("Kaufdatum", 80);
			chEinkaufspreis = Spalte("Einkaufspreis", 80);
			chAnschaffungskosten = Spalte("Anschaffungskosten", 80);
			SuspendLayout();
			laSuchbegriff.Text = Sprachtools.Translate("Suchbegriff");
			laSuchbegriff.Location = new System.Drawing.Point(8, 10);
			laSuchbegriff.Size = new System.Drawing.Size(70, 20);
			tbSuchbegriff.Text = "*";
			tbSuchbegriff.Location = new System.Drawing.Point(80, 8);
			tbSuchbegriff.Size = new System.Drawing.Size(160, 20);
			tbSuchbegriff.TextChanged += new EventHandler(OnBenutzereingabe);
			lbResult.Location = new System.Drawing.Point(248, 10);
			lbResult.Size = new System.Drawing.Size(120, 20);
			paSuche.Dock = DockStyle.Top;
			paSuche.Height = 36;
			paSuche.Controls.Add(laSuchbegriff);
			paSuche.Controls.Add(tbSuchbegriff);
			paSuche.Controls.Add(lbResult);
			AnlageGutListView.Columns.AddRange(new ColumnHeader[] { chInventarNr, chBezeichnung, chKategorie, chLieferant,
				chStandort, chNutzer, chNutzungsdauer, chKaufdatum, chEinkaufspreis, chAnschaffungskosten });
			AnlageGutListView.Dock = DockStyle.Fill;
			AnlageGutListView.FullRowSelect = true;
			AnlageGutListView.HideSelection = false;
			AnlageGutListView.MultiSelect = false;
			AnlageGutListView.View = View.Details;
			Controls.Add(AnlageGutListView);
			Controls.Add(paSuche);
			Name = "AnlagenGutSuchPanel";
			Size = new System.Drawing.Size(380, 400);
			ResumeLayout(false);
		}
	}
}
