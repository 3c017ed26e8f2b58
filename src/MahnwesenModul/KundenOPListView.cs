/*
 * Lists open items for customers or suppliers with their dunning data. The constructor registers a
 * value type for each column, keyed by the column's index. FillListView replaces every row with
 * the rows a query returns and stores each open item's ID in the row's Tag. UpdateKundenOPListView
 * later finds one row by that ID and rewrites most of its cells from an OffenePosten object.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using BuchungModul;
using Fenvito.Globalization;
using WindowsControlLibrary.Data;

namespace MahnwesenModul
{
	/// <summary>
	/// Summary description for KundenOPListView.
	/// </summary>
	public class KundenOPListView : FenvitoListView
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip;

		private bool isVerkauf;
		/// <summary>
		/// Setting this switches the customer/supplier number header between "KundenNr" and
		/// "Lief.Nr". Until it is set, the header keeps the designer text "KundenNr.".
		/// </summary>
		public bool IsVerkauf
		{
			get{ return isVerkauf;}
			set
			{
				isVerkauf = value;
				chEKuNr.Text = (isVerkauf ? "KundenNr" : "Lief.Nr");
			}
		}

		private System.Windows.Forms.ImageList imageList;
		public System.Windows.Forms.ColumnHeader chEBelegNr;
		public System.Windows.Forms.ColumnHeader chEBelegDatum;
		public System.Windows.Forms.ColumnHeader chEOPBetrag;
		public System.Windows.Forms.ColumnHeader chEBText;
		public System.Windows.Forms.ColumnHeader chEFällig;
		public System.Windows.Forms.ColumnHeader chEMahnStufe;
		public System.Windows.Forms.ColumnHeader chELMOP;
		public System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chZinsen;
		private System.Windows.Forms.ColumnHeader chEKuNr;

		public KundenOPListView()
		{
			InitializeComponent();

			FenvitoColumnTypes[] ct = new FenvitoColumnTypes[this.Columns.Count];
			ct = new FenvitoColumnTypes[this.Columns.Count];
			// Each slot is addressed by the header's Index, so the types follow the AddRange order
			// in InitializeComponent, where Zinsen comes before LztMahn.
			ct[chEKuNr.Index] = FenvitoColumnTypes.Integer;
			ct[chEBelegNr.Index] = FenvitoColumnTypes.String;
			ct[chEBelegDatum.Index] = FenvitoColumnTypes.Date;
			ct[chEOPBetrag.Index] = FenvitoColumnTypes.Decimal;
			ct[chZinsen.Index] = FenvitoColumnTypes.Decimal;
			ct[chEMahnStufe.Index] = FenvitoColumnTypes.Integer;
			ct[chEFällig.Index] = FenvitoColumnTypes.Date;
			ct[chEBText.Index] = FenvitoColumnTypes.String;
			ct[chELMOP.Index] = FenvitoColumnTypes.Date;
			ct[chStatus.Index] = FenvitoColumnTypes.String;
			this.SetColumnTypes(ct);
		}

		/// <summary>
		/// Disposes the designer container with its image list and tooltip, then the tooltip
		/// itself, before the base list view.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
				toolTip.Dispose();
				toolTip = null;
			}
			base.Dispose(disposing);
		}

		#region Vom Comp. Designer generierter Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.chEKuNr = new System.Windows.Forms.ColumnHeader();
            this.chEBelegNr = new System.Windows.Forms.ColumnHeader();
            this.chEBelegDatum = new System.Windows.Forms.ColumnHeader();
            this.chEOPBetrag = new System.Windows.Forms.ColumnHeader();
            this.chEBText = new System.Windows.Forms.ColumnHeader();
            this.chEFällig = new System.Windows.Forms.ColumnHeader();
            this.chEMahnStufe = new System.Windows.Forms.ColumnHeader();
            this.chELMOP = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chZinsen = new System.Windows.Forms.ColumnHeader();
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KundenOPListView));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chEKuNr,
            this.chEBelegNr,
            this.chEBelegDatum,
            this.chEOPBetrag,
            this.chEBText,
            this.chEFällig,
            this.chEMahnStufe,
            this.chZinsen,
            this.chELMOP,
            this.chStatus});
            // 
            // chEKuNr
            // 
            this.chEKuNr.Text = "KundenNr.";
            // 
            // chEBelegNr
            // 
            this.chEBelegNr.Text = "Belegnummer";
            // 
            // chEBelegDatum
            // 
            this.chEBelegDatum.Text = "BelegDatum";
            this.chEBelegDatum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEBelegDatum.Width = 70;
            // 
            // chEOPBetrag
            // 
            this.chEOPBetrag.Text = "OP-Betrag";
            this.chEOPBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chEBText
            // 
            this.chEBText.Text = "OPTyp";
            this.chEBText.Width = 108;
            // 
            // chEFällig
            // 
            this.chEFällig.Text = "Fällig";
            this.chEFällig.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chEMahnStufe
            // 
            this.chEMahnStufe.Text = "MahnStufe";
            this.chEMahnStufe.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chZinsen
            // 
            this.chZinsen.Text = "Zinsen";
            this.chZinsen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chELMOP
            // 
            this.chELMOP.Text = "LztMahn";
            this.chELMOP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Mahnen";
            this.chStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // imageList
            // 
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.SmallImageList = this.imageList;

		}
		#endregion
		#region controller
		public void FillListView(User user, string query)
		{
			// Rows are collected first and added in one batch below; 1000 is only the starting
			// capacity.
			ArrayList items = new ArrayList(1000);
			using(IDataReaderEx reader = user.Datenbankverbindung.getResultReaderEx(query)){
				while(reader.Read()){
					// The string array gives the new item one subitem per column, so every cell
					// can be written by its column index.
					string[] str = new String[Columns.Count];
					ListViewItem item = new ListViewItem(str);
					item.SubItems[chEKuNr.Index].Text = reader.GetInt32("Nummer").ToString();
					item.SubItems[chEMahnStufe.Index].Text = reader.GetInt32("MahnStufe").ToString();
					item.SubItems[chEBelegDatum.Index].Text = reader.GetDateTime("dateBelegDatum").ToShortDateString();
					item.SubItems[chEBelegNr.Index].Text = reader.GetString("aBelegNr1");
					item.SubItems[chEOPBetrag.Index].Text = reader.GetDecimal("fpBetragOP").ToString("n2");
					item.SubItems[chZinsen.Index].Text = reader.GetDecimal("fpZinsenOP").ToString("n2");
					item.SubItems[chEFällig.Index].Text = reader.GetDateTime("dateFaelligOhneSK").ToShortDateString();
					item.SubItems[chEBText.Index].Text = OPTyp.GetByID(reader.GetInt32("eOPTyp")).Bezeichnung;
					item.SubItems[chStatus.Index].Text = reader.GetBoolean("bMahnStatus") ? "ja" : "nein";
					// A missing last dunning date leaves the cell empty.
					item.SubItems[chELMOP.Index].Text = (reader.GetFenvitoDate("dateLtzMahn") != null 
						? reader.GetFenvitoDate("dateLtzMahn").Date.ToShortDateString() : "");
					// UpdateKundenOPListView finds rows through this OPID tag.
					item.Tag = reader.GetInt32("OPID");
					items.Add(item);
					// Credit or settled items are shown in blue, e.g. an amount of -12.50 or 0.00.
					if(reader.GetDecimal("fpBetragOP") <= 0)
					{
						item.ForeColor = Color.Blue;
					}
				}
			}
			this.Items.Clear();
			// The old rows are cleared before BeginUpdate, and the whole new set is added inside
			// one BeginUpdate/EndUpdate pair.
			this.BeginUpdate();
			this.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
			this.EndUpdate();
		}

		public void UpdateKundenOPListView(OffenePosten aktOP)
		{
			ListViewItem item = FindByTag(aktOP.ID);
			// If no row carries this ID, nothing changes. A found row is first padded with empty
			// subitems so that every column index can be written. The number and interest cells
			// are not refreshed here.
			if(item != null)
			{
				while(item.SubItems.Count < this.Columns.Count) item.SubItems.Add("");
				item.SubItems[chEBelegNr.Index].Text = aktOP.BelegNr1;
				item.SubItems[chEBelegDatum.Index].Text = (aktOP.DatumBeleg != null 
					? aktOP.DatumBeleg.Date.ToShortDateString() : "");
				// The amount is the negated remaining amount times the rate, rounded. For example,
				// Restbetrag -100 with Kurs 1.5 gives 150.00.
				item.SubItems[chEOPBetrag.Index].Text = FMath.Round(-aktOP.Restbetrag*aktOP.Kurs).ToString("n2");
				item.SubItems[chEBText.Index].Text = aktOP.OffenerPostenTyp.ToString();
				item.SubItems[chEFällig.Index].Text = (aktOP.DatumOhneSkonto != null ? 
					aktOP.DatumOhneSkonto.Date.ToShortDateString() : "");
				item.SubItems[chEMahnStufe.Index].Text = aktOP.MahnStufe.ToString();
				item.SubItems[chELMOP.Index].Text = (aktOP.DatumLtzMahn != null 
					? aktOP.DatumLtzMahn.Date.ToShortDateString() : "");
				item.SubItems[chStatus.Index].Text = aktOP.Mahnen ? "ja" : "nein";
			}
		}
		#endregion
	}
}
