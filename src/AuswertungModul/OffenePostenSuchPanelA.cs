/*
 * Lists open items for one business-partner type whose document date is on or before a key date,
 * optionally limited to an account-number range. SucheBeginnen builds the SQL from a fixed select
 * head, a filter and a sort order chosen from the evaluation settings. It reads every row with a
 * non-zero remaining amount into list items and then swaps them into the list view in one step.
 * Callers set DatumBis, GeschäftspartnerTyp and, optionally, KontoVon/KontoBis before starting the
 * search.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using _FiBuModul = FiBuModul;

namespace AuswertungModul
{
	public class OffenePostenSuchPanelA : SuchPanel
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private System.Windows.Forms.Panel panel1;
		private WindowsControlLibrary.FocusableGroupBox gbOP;
		private WindowsControlLibrary.FenvitoListView lvOPListView;
		private System.Windows.Forms.ColumnHeader chBelegNR;
		private System.Windows.Forms.ColumnHeader chBelDatum;
		private System.Windows.Forms.ColumnHeader chFmSkonto1;
		private System.Windows.Forms.ColumnHeader chFmSkonto2;
		private System.Windows.Forms.ColumnHeader chBuchText;
		private System.Windows.Forms.ColumnHeader chSkonto2;
		private System.Windows.Forms.ColumnHeader chMStatus;
		private System.Windows.Forms.ColumnHeader chMahnstufe;
		private System.Windows.Forms.ColumnHeader chKtoNr;
		public GeschäftspartnerTyp GeschäftspartnerTyp;
		private System.Windows.Forms.ColumnHeader chOP;
		private System.Windows.Forms.ColumnHeader chSkonto1;
		private System.Windows.Forms.ColumnHeader chUrSoll;
		private System.Windows.Forms.ColumnHeader chUrHaben;
		private System.Windows.Forms.ColumnHeader chFoSkonto;
		private System.Windows.Forms.ColumnHeader chLtzMahn;
		private FenvitoDate datumVon;
		private FenvitoDate datumBis;
		private _FiBuModul.IKontoInterface kontoVon;
		private _FiBuModul.IKontoInterface kontoBis;
		private string query;
		private string head;
		private System.Windows.Forms.ColumnHeader chName;
		private string order;
		private int displayMax = 5000;

		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		public DB_Connection DataBase
		{
			set { dbConn = value; }
		}

		public FenvitoListView OPListView
		{
			get { return lvOPListView; }
		}

		public FenvitoDate DatumVon
		{
			get { return datumVon; }
			set { datumVon = value; }
		}

		public FenvitoDate DatumBis
		{
			get { return datumBis; }
			set { datumBis = value; }
		}

		public _FiBuModul.IKontoInterface KontoVon
		{
			get { return kontoVon; }
			set { kontoVon = value; }
		}

		public _FiBuModul.IKontoInterface KontoBis
		{
			get { return kontoBis; }
			set { kontoBis = value; }
		}
		public OffenePostenSuchPanelA()
		{
			InitializeComponent();

			// These 16 types follow the column order of Columns.AddRange in InitializeComponent,
			// not the field order. Adding or moving a column means changing this list to match.
			lvOPListView.SetColumnTypes(
				FenvitoColumnTypes.String, FenvitoColumnTypes.Default, FenvitoColumnTypes.Default, FenvitoColumnTypes.Date,
				FenvitoColumnTypes.Date, FenvitoColumnTypes.Numeric, FenvitoColumnTypes.Default, FenvitoColumnTypes.Numeric,
				FenvitoColumnTypes.Numeric, FenvitoColumnTypes.Date, FenvitoColumnTypes.Date, FenvitoColumnTypes.Numeric,
				FenvitoColumnTypes.Numeric, FenvitoColumnTypes.String, FenvitoColumnTypes.String, FenvitoColumnTypes.Date
				);
		}


		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// panel1 holds gbOP, which holds the list view, all docked Fill. The AddRange order sets
		/// each ColumnHeader.Index used when filling SubItems.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbOP = new WindowsControlLibrary.FocusableGroupBox();
			this.lvOPListView = new WindowsControlLibrary.FenvitoListView();
			this.chKtoNr = new System.Windows.Forms.ColumnHeader();
			this.chBelegNR = new System.Windows.Forms.ColumnHeader();
			this.chBelDatum = new System.Windows.Forms.ColumnHeader();
			this.chFoSkonto = new System.Windows.Forms.ColumnHeader();
			this.chOP = new System.Windows.Forms.ColumnHeader();
			this.chBuchText = new System.Windows.Forms.ColumnHeader();
			this.chUrSoll = new System.Windows.Forms.ColumnHeader();
			this.chUrHaben = new System.Windows.Forms.ColumnHeader();
			this.chFmSkonto1 = new System.Windows.Forms.ColumnHeader();
			this.chFmSkonto2 = new System.Windows.Forms.ColumnHeader();
			this.chSkonto1 = new System.Windows.Forms.ColumnHeader();
			this.chSkonto2 = new System.Windows.Forms.ColumnHeader();
			this.chMStatus = new System.Windows.Forms.ColumnHeader();
			this.chMahnstufe = new System.Windows.Forms.ColumnHeader();
			this.chLtzMahn = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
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
			this.panel1.TabIndex = 19;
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
			this.lvOPListView.BackColor = System.Drawing.Color.Beige;
			this.lvOPListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																			this.chKtoNr,
																			this.chName,
																			this.chBelegNR,
																			this.chBelDatum,
																			this.chFoSkonto,
																			this.chOP,
																			this.chBuchText,
																			this.chUrSoll,
																			this.chUrHaben,
																			this.chFmSkonto1,
																			this.chFmSkonto2,
																			this.chSkonto1,
																			this.chSkonto2,
																			this.chMStatus,
																			this.chMahnstufe,
																			this.chLtzMahn});
			this.lvOPListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvOPListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvOPListView.FullRowSelect = true;
			this.lvOPListView.GridLines = true;
			this.lvOPListView.HideSelection = false;
			this.lvOPListView.Location = new System.Drawing.Point(3, 17);
			this.lvOPListView.MultiSelect = false;
			this.lvOPListView.Name = "lvOPListView";
			this.lvOPListView.Protected = true;
			this.lvOPListView.Scrolled = false;
			this.lvOPListView.Size = new System.Drawing.Size(546, 140);
			this.lvOPListView.TabIndex = 16;
			this.lvOPListView.View = System.Windows.Forms.View.Details;
			// 
			// chKtoNr
			// 
			this.chKtoNr.Text = "Kontonr.";
			this.chKtoNr.Width = 75;
			// 
			// chBelegNR
			// 
			this.chBelegNR.Text = "Belegnr.";
			this.chBelegNR.Width = 75;
			// 
			// chBelDatum
			// 
			this.chBelDatum.Text = "Belegdatum";
			this.chBelDatum.Width = 75;
			// 
			// chFoSkonto
			// 
			this.chFoSkonto.Text = "Fällig o.SK";
			this.chFoSkonto.Width = 75;
			// 
			// chOP
			// 
			this.chOP.Text = "OP-Betrag";
			this.chOP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chOP.Width = 75;
			// 
			// chBuchText
			// 
			this.chBuchText.Text = "Buchungstext";
			this.chBuchText.Width = 75;
			// 
			// chUrSoll
			// 
			this.chUrSoll.Text = "Urspr.Soll";
			this.chUrSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chUrSoll.Width = 75;
			// 
			// chUrHaben
			// 
			this.chUrHaben.Text = "Urspr.Haben";
			this.chUrHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chUrHaben.Width = 75;
			// 
			// chFmSkonto1
			// 
			this.chFmSkonto1.Text = "Fällig SK1";
			this.chFmSkonto1.Width = 75;
			// 
			// chFmSkonto2
			// 
			this.chFmSkonto2.Text = "Fällig SK2";
			this.chFmSkonto2.Width = 75;
			// 
			// chSkonto1
			// 
			this.chSkonto1.Text = "Skonto1";
			this.chSkonto1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSkonto1.Width = 75;
			// 
			// chSkonto2
			// 
			this.chSkonto2.Text = "Skonto2 ";
			this.chSkonto2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSkonto2.Width = 75;
			// 
			// chMStatus
			// 
			this.chMStatus.Text = "Mahnstatus";
			this.chMStatus.Width = 75;
			// 
			// chMahnstufe
			// 
			this.chMahnstufe.Text = "Mahnstufe";
			this.chMahnstufe.Width = 75;
			// 
			// chLtzMahn
			// 
			this.chLtzMahn.Text = "Ltz.Mahn";
			this.chLtzMahn.Width = 75;
			// 
			// chName
			// 
			this.chName.Text = "Name, Vorname (Firma)";
			this.chName.Width = 140;
			// 
			// OffenePostenSuchPanelA
			// 
			this.Controls.Add(this.panel1);
			this.Extended = true;
			this.Name = "OffenePostenSuchPanelA";
			this.Size = new System.Drawing.Size(552, 160);
			this.panel1.ResumeLayout(false);
			this.gbOP.ResumeLayout(false);
			this.ResumeLayout(false);

		}



		/// <summary>
		/// Runs the open-items search. It does nothing until both an end date and a user are set;
		/// it lists the items dated up to that key date.
		/// The result replaces the list contents in full.
		/// </summary>
		public override void SucheBeginnen()
		{
			// Both guards return silently and leave the current list contents untouched.
			if (datumBis == null)
				return;
			if ( user == null )
				return;

			AuswertungEinrichtung einrichtung = AuswertungEinrichtung.GetEinrichtung(user);

			// restbetrag is Haben remainder minus Soll remainder. For example, 100.00 - 40.00
			// gives 60.00, and equal remainders give 0.
			head = "select k.Nummer as Nummer,k.aFirm1, k.aFirm2, op.*, b.aBuchungText as text,  " +
				"op.fpUmsatzHaben as UmsatzHaben, op.fpUmsatzSoll as UmsatzSoll,  (op.fpRestbetragHaben - op.fpRestbetragSoll) as restbetrag";


			// DATE() compares only the day, so items booked later on the key date still match.
			query= " from offene_Posten op left join Kunden k on op.KundenID = k.KundenID  " +
					"left join Buchung b on op.BuchungID = b.BuchungID where k.eTyp = " +((EnumWrapper)GeschäftspartnerTyp).ID +
					" and DATE(op.dateBelegDatum) <= @datumBis";

			// Both Belegdatum and Kontonummer give Nummer, date. Name with Belegdatum gives
			// aFirm1, date. Name without it gives aFirm1, aBelegNr1. Every other combination, such
			// as Belegdatum alone, falls through to Nummer, aBelegNr1.
			if (einrichtung.SortiertBelegdatumOP && einrichtung.SortiertKontenNrOP)
				order = " order by k.Nummer, op.dateBelegDatum";
			else
				if (einrichtung.SortiertKontenBezOP && einrichtung.SortiertBelegdatumOP)
				order = " order by k.aFirm1, op.dateBelegDatum";
			else
				if (einrichtung.SortiertKontenBezOP && !einrichtung.SortiertBelegdatumOP)
				order = " order by k.aFirm1, op.aBelegNr1";
			else
				order = " order by k.Nummer, op.aBelegNr1";

			// The range applies only when both bounds are set, and both ends are inclusive.
			// Account numbers are concatenated into the SQL unquoted.
			if (KontoVon != null && KontoBis != null)
				query+= " and k.Nummer >=" + KontoVon.KontoNr + " and k.Nummer <=" + KontoBis.KontoNr;

			ArrayList aList = new ArrayList(1000);

			decimal restbetrag;
			ListViewItem item;

			using(var reader = dbConn.getResultReaderEx(head + query + order, new Parameter("datumBis", datumBis.Date)))
			{
				while( reader.Read() )
				{
					restbetrag = reader.GetDecimal("restbetrag");
					// A zero remainder means the item is settled, so it is skipped even though it
					// lies within the date range.
					if ( restbetrag != 0 )
					{
						// The string array is sized to the column count so that every SubItems
						// index used below exists.
						item = new ListViewItem(new string[lvOPListView.Columns.Count]);
						// The account appears as the KontoArt text followed directly by the
						// number.
						item.SubItems[chKtoNr.Index].Text = Sprachtools.Translate("{0}{1}", KontoArt.GetByID(reader.GetInt32("eKontoArt")), reader.GetInt32("Nummer").ToString());
						item.SubItems[chName.Index].Text = Sprachtools.Translate("{0} {1}", reader.GetString("aFirm1"), reader.GetString("aFirm2"));
						item.SubItems[chBelegNR.Index].Text = reader.GetString("aBelegNr1");
						// A null or DateTime.MinValue reminder date is shown as blank.
						item.SubItems[chLtzMahn.Index].Text = (reader.GetFenvitoDate("dateLtzMahn") == null || reader.GetFenvitoDate("dateLtzMahn") == DateTime.MinValue) ? "" : reader.GetDateTime("dateLtzMahn").ToShortDateString();
						item.SubItems[chUrSoll.Index].Text = reader.GetDecimal("UmsatzSoll").ToString("n2");
						item.SubItems[chUrHaben.Index].Text = reader.GetDecimal("UmsatzHaben").ToString("n2");
						item.SubItems[chBuchText.Index].Text = reader.GetString("text");
						item.SubItems[chBelDatum.Index].Text = reader.GetDateTime("dateBelegDatum").ToShortDateString();
						item.SubItems[chFmSkonto1.Index].Text = reader.GetDateTime("datefaelligmitsk1").ToShortDateString();
						item.SubItems[chFmSkonto2.Index].Text = reader.GetDateTime("datefaelligmitsk2").ToShortDateString();
						item.SubItems[chFoSkonto.Index].Text = reader.GetDateTime("datefaelligohnesk").ToShortDateString();
						item.SubItems[chMahnstufe.Index].Text = reader.GetString("Mahnstufe");
						// A true bMahnstatus shows nothing, and a false one shows "Mahnsperre".
						item.SubItems[chMStatus.Index].Text = reader.GetBoolean("bMahnstatus") ? "" : "Mahnsperre";
						item.SubItems[chOP.Index].Text = restbetrag.ToString("n2");
						item.SubItems[chSkonto1.Index].Text = reader.GetDecimal("fpSkontoBetrag1").ToString("n2");
						item.SubItems[chSkonto2.Index].Text = reader.GetDecimal("fpSkontoBetrag2").ToString("n2");
						// Tag carries the OPID so a selected row can be traced back to its open
						// item.
						item.Tag = reader.GetInt32("OPID");
						aList.Add(item);
					}
				
				}
			}
			// All rows are built before the list is touched, so it is cleared and refilled in a
			// single update.
			lvOPListView.Items.Clear();
			lvOPListView.BeginUpdate();
			lvOPListView.Items.AddRange((ListViewItem[])aList.ToArray(typeof(ListViewItem)));
			lvOPListView.EndUpdate();

		}

		private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
		{
			// Stopping first makes each timer start trigger exactly one search.
			this.suchVerzögerungsTimer.Stop();
			this.SucheBeginnen();
		}

		/// <summary>
		/// This panel has no search field, so there is nothing to focus.
		/// </summary>
		public override void SuchfeldFokussieren()
		{

		}
	}
}
