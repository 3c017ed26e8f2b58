/*
 * Shows the open items of one business-partner account in a multi-select list view. Assigning
 * Konto runs the search right away, so the connection has to be set through DataBase before that;
 * otherwise the search returns without doing anything. The search joins offene_Posten with Kunden
 * and Buchung, leaves out settled items and fills at most DisplayMax rows. Each row carries its
 * OPID in Tag. UpdateListView later finds a row by that tag and refreshes it from an OffenePosten
 * object without querying again. The timer tick stops the timer and repeats the search for the
 * current account.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using System.ComponentModel;
using System.Data;
using FiBuModul;
namespace BuchungModul
{
	public class OffenePostenSuchPanel : System.Windows.Forms.UserControl
	{
		#region properties
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private System.Windows.Forms.Panel panel1;
		private WindowsControlLibrary.FocusableGroupBox gbOP;
		private System.Windows.Forms.ColumnHeader chBelegNR;
		private System.Windows.Forms.ColumnHeader chBelDatum;
		private System.Windows.Forms.ColumnHeader chFmSkonto1;
		private System.Windows.Forms.ColumnHeader chFmSkonto2;
		private System.Windows.Forms.ColumnHeader chSoll;
		private System.Windows.Forms.ColumnHeader chHaben;
		private System.Windows.Forms.ColumnHeader chBuchText;
		private System.Windows.Forms.ColumnHeader chfoSkonto;
		private System.Windows.Forms.ColumnHeader chSkonto;
		private System.Windows.Forms.ColumnHeader chSkonto2;
		private System.Windows.Forms.ColumnHeader chRGNr2;
		private System.Windows.Forms.ColumnHeader chMStatus;
		private System.Windows.Forms.ColumnHeader chMahnstufe;
		private WindowsControlLibrary.FenvitoListView lvOPListView;
		private System.Windows.Forms.ColumnHeader chzahlArt;
		private System.Windows.Forms.ColumnHeader chKtoNr;

		public WindowsControlLibrary.DB_Connection dbConn;
		private FiBuModul.IKontoInterface konto;
		private System.Windows.Forms.ColumnHeader chOPBetrag;
		private int displayMax = 5000;

		#endregion
		public OffenePostenSuchPanel()
		{
			// This call is required by the Windows.Forms Designer.

			InitializeComponent();
			// This has to come after InitializeComponent, because the designer code sets
			// MultiSelect to false and would otherwise overwrite it.
			lvOPListView.MultiSelect = true;
			// Gives one type per column, 16 in all, in the same order as the Columns.AddRange list
			// in InitializeComponent. A column added or moved there needs a matching change here.
			lvOPListView.SetColumnTypes(
				WindowsControlLibrary.FenvitoColumnTypes.STRING,
				WindowsControlLibrary.FenvitoColumnTypes.DATE,
				WindowsControlLibrary.FenvitoColumnTypes.DATE,
				WindowsControlLibrary.FenvitoColumnTypes.DATE,
				WindowsControlLibrary.FenvitoColumnTypes.DECIMAL,
				WindowsControlLibrary.FenvitoColumnTypes.DECIMAL,
				WindowsControlLibrary.FenvitoColumnTypes.STRING,
				WindowsControlLibrary.FenvitoColumnTypes.DATE,
				WindowsControlLibrary.FenvitoColumnTypes.DECIMAL,
				WindowsControlLibrary.FenvitoColumnTypes.DECIMAL,
				WindowsControlLibrary.FenvitoColumnTypes.STRING,
				WindowsControlLibrary.FenvitoColumnTypes.STRING,
				WindowsControlLibrary.FenvitoColumnTypes.STRING,
				WindowsControlLibrary.FenvitoColumnTypes.STRING,
				WindowsControlLibrary.FenvitoColumnTypes.STRING,
				WindowsControlLibrary.FenvitoColumnTypes.DECIMAL);

			this.AutoScroll = true;
		}


		public FiBuModul.IKontoInterface Konto
		{
			get { return konto; }
			// Every assignment starts a search immediately, even when the same account is assigned
			// again.
			set
			{
				konto = value;
				SucheBeginnen(this.Konto);
			}
		}

		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		/// <summary>
		/// Write-only. It must be set before Konto or SucheBeginnen, because the search silently
		/// does nothing while dbConn is null.
		/// </summary>
		public WindowsControlLibrary.DB_Connection DataBase
		{
			set
			{
				dbConn = value;
			}
		}

		public WindowsControlLibrary.FenvitoListView OPListView
		{
			get
			{
				return lvOPListView;
			}
		}


		/// <summary> 
		/// Clean up any resources being used.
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

		#region Designercode
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbOP = new WindowsControlLibrary.FocusableGroupBox();
			this.lvOPListView = new WindowsControlLibrary.FenvitoListView();
			this.chBelegNR = new System.Windows.Forms.ColumnHeader();
			this.chBelDatum = new System.Windows.Forms.ColumnHeader();
			this.chFmSkonto1 = new System.Windows.Forms.ColumnHeader();
			this.chFmSkonto2 = new System.Windows.Forms.ColumnHeader();
			this.chSoll = new System.Windows.Forms.ColumnHeader();
			this.chHaben = new System.Windows.Forms.ColumnHeader();
			this.chBuchText = new System.Windows.Forms.ColumnHeader();
			this.chfoSkonto = new System.Windows.Forms.ColumnHeader();
			this.chSkonto = new System.Windows.Forms.ColumnHeader();
			this.chSkonto2 = new System.Windows.Forms.ColumnHeader();
			this.chRGNr2 = new System.Windows.Forms.ColumnHeader();
			this.chMStatus = new System.Windows.Forms.ColumnHeader();
			this.chMahnstufe = new System.Windows.Forms.ColumnHeader();
			this.chzahlArt = new System.Windows.Forms.ColumnHeader();
			this.chKtoNr = new System.Windows.Forms.ColumnHeader();
			this.chOPBetrag = new System.Windows.Forms.ColumnHeader();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.gbOP.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gbOP);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(552, 160);
			this.panel1.TabIndex = 18;
			// 
			// gbOP
			// 
			this.gbOP.Activated = false;
			this.gbOP.Controls.Add(this.lvOPListView);
			this.gbOP.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbOP.ForeColor = System.Drawing.Color.Black;
			this.gbOP.Location = new System.Drawing.Point(0, 0);
			this.gbOP.Name = "gbOP";
			this.gbOP.Size = new System.Drawing.Size(552, 160);
			this.gbOP.TabIndex = 58;
			this.gbOP.TabStop = false;
			this.gbOP.Text = "Offene Posten";
			// 
			// lvOPListView
			// 
			this.lvOPListView.AllowColumnReorder = true;
			this.lvOPListView.AllowSorting = true;
			this.lvOPListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvOPListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.chBelegNR,
																							this.chBelDatum,
																							this.chFmSkonto1,
																							this.chFmSkonto2,
																							this.chSoll,
																							this.chHaben,
																							this.chBuchText,
																							this.chfoSkonto,
																							this.chSkonto,
																							this.chSkonto2,
																							this.chRGNr2,
																							this.chMStatus,
																							this.chMahnstufe,
																							this.chzahlArt,
																							this.chKtoNr,
																							this.chOPBetrag});
			this.lvOPListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvOPListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvOPListView.FullRowSelect = true;
			this.lvOPListView.GridLines = true;
			this.lvOPListView.HideSelection = false;
			this.lvOPListView.Location = new System.Drawing.Point(3, 16);
			this.lvOPListView.MultiSelect = false;
			this.lvOPListView.Name = "lvOPListView";
			this.lvOPListView.Protected = false;
			this.lvOPListView.Scrolled = false;
			this.lvOPListView.Size = new System.Drawing.Size(546, 141);
			this.lvOPListView.TabIndex = 15;
			this.lvOPListView.View = System.Windows.Forms.View.Details;
			// 
			// chBelegNR
			// 
			this.chBelegNR.Text = "Bel.Nr1";
			this.chBelegNR.Width = 50;
			// 
			// chBelDatum
			// 
			this.chBelDatum.Text = "Bel.Dat.";
			this.chBelDatum.Width = 50;
			// 
			// chFmSkonto1
			// 
			this.chFmSkonto1.Text = "Fällig m. Skonto1";
			this.chFmSkonto1.Width = 94;
			// 
			// chFmSkonto2
			// 
			this.chFmSkonto2.Text = "Fällig m.Skonto2";
			this.chFmSkonto2.Width = 91;
			// 
			// chSoll
			// 
			this.chSoll.Text = "RestSoll";
			this.chSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSoll.Width = 50;
			// 
			// chHaben
			// 
			this.chHaben.Text = "RestHaben";
			this.chHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chHaben.Width = 50;
			// 
			// chBuchText
			// 
			this.chBuchText.Text = "Buchungstext";
			this.chBuchText.Width = 80;
			// 
			// chfoSkonto
			// 
			this.chfoSkonto.Text = "ohne Skonto";
			this.chfoSkonto.Width = 80;
			// 
			// chSkonto
			// 
			this.chSkonto.Text = "Skonto1";
			this.chSkonto.Width = 50;
			// 
			// chSkonto2
			// 
			this.chSkonto2.Text = "Skonto2";
			// 
			// chRGNr2
			// 
			this.chRGNr2.Text = "Bel.Nr 2";
			this.chRGNr2.Width = 50;
			// 
			// chMStatus
			// 
			this.chMStatus.Text = "Mahnstatus";
			this.chMStatus.Width = 70;
			// 
			// chMahnstufe
			// 
			this.chMahnstufe.Text = "M.Stufe";
			this.chMahnstufe.Width = 55;
			// 
			// chzahlArt
			// 
			this.chzahlArt.Text = "Zahl.Art";
			this.chzahlArt.Width = 55;
			// 
			// chKtoNr
			// 
			this.chKtoNr.Text = "Konto";
			this.chKtoNr.Width = 50;
			// 
			// chOPBetrag
			// 
			this.chOPBetrag.Text = "Urspr.OP";
			this.chOPBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// OffenePostenSuchPanel
			//
			this.Controls.Add(this.panel1);
			this.Name = "OffenePostenSuchPanel";
			this.Size = new System.Drawing.Size(552, 160);
			this.panel1.ResumeLayout(false);
			this.gbOP.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		public void SucheBeginnen()
		{
			this.SucheBeginnen(this.Konto);
		}

		private void SucheBeginnen(IKontoInterface konto)
		{
			// With no connection or no account, the existing rows are left unchanged rather than
			// cleared.
			if(dbConn == null || konto == null)
				return;

			// Keeps only items whose status is not ausgeglichen and whose customer number and
			// account type match the given account. The op column is UmsatzHaben minus UmsatzSoll,
			// the original amount of the item.
			string sQuery =
			" select OPID,  op.dateBelegDatum as BelDatum,op.aBelegNr1 as BelegNR, fpRestbetragSoll, "+
				" fpRestbetragHaben, fpSkontoBetrag1, fpSkontoBetrag2, datefaelligmitsk1, datefaelligmitsk2,"+
			"op.datefaelligohneSk, op.eZahlungsart as Zahlungsart, op.Mahnstufe as Mahnstufe, "+
			"b.aBuchungText as BuchungText, b.aBelegnr2 as Belegnr2, op.bMahnstatus as Mahnstatus, "+
			"op.fpUmsatzHaben-op.fpUmsatzSoll as op from offene_Posten op left join "+
			" Kunden k on k.KundenID = op.KundenID "+
			" left join  Buchung b on op.BuchungID=b.BuchungID "+
			" where op.estatus <> "+(int)OPStatus.ausgeglichen+
			" and k.Nummer = "+konto.KontoNr+" and eKontoArt = "+konto.KontoArt.ID;

			ArrayList opData = new ArrayList(100);
			using (IDataReaderEx reader = dbConn.getResultReaderEx(sQuery))
			{
				// The count is checked before Read, so no extra row is fetched once the limit is
				// reached. With DisplayMax 5000, at most 5000 items are shown; with 0 or less, the
				// list ends up empty.
				while(opData.Count < displayMax && reader.Read())
				{
					// The array is sized to the column count so that every SubItems index used
					// below already exists.
					ListViewItem item = new ListViewItem(new string[lvOPListView.Columns.Count]);
					item.SubItems[chBelegNR.Index].Text = reader.GetString("BelegNR");
					item.SubItems[chBelDatum.Index].Text = reader.GetDateTime("BelDatum").ToShortDateString();
					item.SubItems[chFmSkonto1.Index].Text = reader.GetDateTime("datefaelligmitsk1").ToShortDateString();
					item.SubItems[chFmSkonto2.Index].Text = reader.GetDateTime("datefaelligmitsk2").ToShortDateString();
					item.SubItems[chKtoNr.Index].Text = konto.KontoArt + konto.KontoNr.ToString();
					item.SubItems[chfoSkonto.Index].Text = reader.GetDateTime("datefaelligohneSk").ToShortDateString();
					item.SubItems[chHaben.Index].Text = reader.GetDecimal("fpRestbetragHaben").ToString("n2");
					item.SubItems[chSoll.Index].Text = reader.GetDecimal("fpRestbetragSoll").ToString("n2");
					item.SubItems[chBuchText.Index].Text = reader.GetString("BuchungText");
					item.SubItems[chMahnstufe.Index].Text = reader.GetInt32("Mahnstufe").ToString();
					// A false Mahnstatus is shown as "Mahnsperre"; true leaves the cell empty.
					item.SubItems[chMStatus.Index].Text = (!reader.GetBoolean("Mahnstatus") ? "Mahnsperre" : "");
					// For example, UmsatzHaben 0 and UmsatzSoll 200 gives "-200.00".
					item.SubItems[chOPBetrag.Index].Text = reader.GetDecimal("op").ToString("n2");
					item.SubItems[chRGNr2.Index].Text = reader.GetString("Belegnr2");
					item.SubItems[chSkonto.Index].Text = reader.GetDecimal("fpSkontoBetrag1").ToString("n2");
					item.SubItems[chSkonto2.Index].Text = reader.GetDecimal("fpSkontoBetrag2").ToString("n2");
					item.SubItems[chzahlArt.Index].Text = reader.GetString("Zahlungsart");
					// The OPID in Tag is the key that UpdateListView uses in FindByTag to locate
					// this row again.
					item.Tag = reader.GetInt32("OPID");

					opData.Add(item);
				}
			}
			// The new rows are built completely before the old ones are removed, so a failing read
			// leaves the previous contents in place.
			lvOPListView.Items.Clear();
			lvOPListView.BeginUpdate();
			lvOPListView.Items.AddRange((ListViewItem[])opData.ToArray(typeof(ListViewItem)));
			lvOPListView.EndUpdate();
		}
		
		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopping first makes each tick run a single search instead of repeating on every
			// interval.
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}

		/// <summary>
		/// Updated das Listview für die Anzeige von OffenePostenSuchPanel. Die
		/// Klasse leitet die Methode bei einer Mitteilung von der Klasse 
		/// OffenePostenListView aus UpdateListView(OffenePosten aktOP) weiter.
		/// </summary>
		/// <param name="aktOP"></param>
		public void UpdateListView(OffenePosten aktOP){
			// Items that are not currently listed, for example beyond DisplayMax or on another
			// account, are ignored.
			ListViewItem li = this.OPListView.FindByTag(aktOP.ID);
			if(li != null)
			{
				// Pads rows that have fewer sub-items than columns, so the index assignments below
				// cannot go out of range.
				while(li.SubItems.Count < OPListView.Columns.Count){
					li.SubItems.Add("");
				}
				li.SubItems[chBelegNR.Index].Text = aktOP.BelegNr1;
				li.SubItems[chBelDatum.Index].Text = (aktOP.DatumBeleg != null ? aktOP.DatumBeleg.Date.ToShortDateString() : "");
				li.SubItems[chFmSkonto1.Index].Text = (aktOP.DatumMitSkonto1 != null ? aktOP.DatumMitSkonto1.Date.ToShortDateString() : "");
				li.SubItems[chFmSkonto2.Index].Text = (aktOP.DatumMitSkonto2 != null ? aktOP.DatumMitSkonto2.Date.ToShortDateString() : "");
				li.SubItems[chKtoNr.Index].Text = aktOP.Geschäftspartner.KontoArt + aktOP.Geschäftspartner.Nummer.ToString();
				li.SubItems[chfoSkonto.Index].Text = (aktOP.DatumOhneSkonto != null ? aktOP.DatumOhneSkonto.Date.ToShortDateString() : "");
                // The sign of Restbetrag picks the column. For -120.5, Soll shows "120.50" and
                // Haben stays empty; 0 leaves both empty. The search instead fills both columns
                // from the separate stored remainders.
                li.SubItems[chHaben.Index].Text = aktOP.Restbetrag > 0 ? Math.Abs(aktOP.Restbetrag).ToString("n2") : "";
                li.SubItems[chSoll.Index].Text = aktOP.Restbetrag < 0 ? Math.Abs(aktOP.Restbetrag).ToString("n2") : "";
				li.SubItems[chBuchText.Index].Text = aktOP.BuchungText;
				li.SubItems[chMahnstufe.Index].Text = aktOP.MahnStufe.ToString();
				li.SubItems[chMStatus.Index].Text = (!aktOP.Mahnen ? "Mahnsperre" : "");
				// Uses the same Haben minus Soll difference as the op column of the query, so
				// refreshed and searched rows agree.
				li.SubItems[chOPBetrag.Index].Text = (aktOP.UmsatzHaben-aktOP.UmsatzSoll).ToString("n2");
				li.SubItems[chRGNr2.Index].Text = aktOP.BelegNr2;
				li.SubItems[chSkonto.Index].Text = aktOP.SkontoBetrag1.ToString("n2");
				li.SubItems[chSkonto2.Index].Text = aktOP.SkontoBetrag2.ToString("n2");
				li.SubItems[chzahlArt.Index].Text = aktOP.ZahlungsArt.Bezeichnung;
			}
		}
		#endregion
	}
}
