/*
 * Lists booking periods from the table buchungsperiode in a list view that fills the panel below a
 * group of two radio buttons. Checking either button runs SucheBeginnen, which clears and refills
 * the list. Nothing is listed while dbConn is null.
 */
using System;
using System.Windows.Forms;
using Fenvito.Globalization;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The list of booking periods of the month-close window: all periods, or only the open
	/// (unlocked) ones. Each row's Tag holds the period's ID.
	/// </summary>
	public class PeriodenabschlussSuchPanel : SuchPanel
	{
		public RadioButton raallePerioden;
		public RadioButton raOffenPerioden;
		private GroupBox gbAuswahl;
		private FenvitoListView lvPeriodeListView;
		/// <summary>
		/// Upper bound on rows, passed to the query's LIMIT clause.
		/// </summary>
		private int displayMax = 5000;

		public PeriodenabschlussSuchPanel()
		{
			InitializeComponent();
			// Gives one type per column, in the same order as the eight headers that
			// InitializeComponent adds.
			lvPeriodeListView.SetColumnTypes(FenvitoColumnTypes.Integer, FenvitoColumnTypes.String,
				FenvitoColumnTypes.Integer, FenvitoColumnTypes.Integer, FenvitoColumnTypes.String,
				FenvitoColumnTypes.String, FenvitoColumnTypes.String, FenvitoColumnTypes.Date);
			// CheckedChanged fires on the newly checked button and on the one it unchecks. Testing
			// Checked makes each switch run a single search.
			raallePerioden.CheckedChanged += delegate { if (raallePerioden.Checked) SucheBeginnen(); };
			raOffenPerioden.CheckedChanged += delegate { if (raOffenPerioden.Checked) SucheBeginnen(); };
		}

		private void InitializeComponent()
		{
			gbAuswahl = new GroupBox();
			raOffenPerioden = new RadioButton();
			raallePerioden = new RadioButton();
			lvPeriodeListView = new FenvitoListView();
			gbAuswahl.SuspendLayout();
			SuspendLayout();
			raOffenPerioden.Text = "offene Perioden";
			raOffenPerioden.Location = new System.Drawing.Point(8, 16);
			raOffenPerioden.Width = 140;
			raallePerioden.Text = "alle Perioden";
			raallePerioden.Location = new System.Drawing.Point(160, 16);
			raallePerioden.Width = 140;
			gbAuswahl.Controls.Add(raOffenPerioden);
			gbAuswahl.Controls.Add(raallePerioden);
			gbAuswahl.Dock = DockStyle.Top;
			gbAuswahl.Height = 44;
			gbAuswahl.Text = "Auswahl";
			lvPeriodeListView.Dock = DockStyle.Fill;
			lvPeriodeListView.View = View.Details;
			lvPeriodeListView.FullRowSelect = true;
			lvPeriodeListView.HideSelection = false;
			lvPeriodeListView.MultiSelect = false;
			foreach (string spalte in new[] { "Nr.", "Bezeichnung", "Monat", "Jahr", "Status", "Gesperrt", "Jahresabschluss", "Abschluss" })
				lvPeriodeListView.Columns.Add(spalte, 80);
			Controls.Add(lvPeriodeListView);
			Controls.Add(gbAuswahl);
			Name = "PeriodenabschlussSuchPanel";
			gbAuswahl.ResumeLayout(false);
			ResumeLayout(false);
		}

		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		public FenvitoListView PeriodeListView
		{
			get { return lvPeriodeListView; }
		}

		public override FenvitoListView ActiveListView
		{
			get { return lvPeriodeListView; }
		}

		/// <summary>
		/// Lists the periods in date order, the open ones only unless "all periods" is chosen.
		/// </summary>
		public override void SucheBeginnen()
		{
			if (dbConn == null)
				return;
			// With "offene Perioden" checked this reads "... FROM buchungsperiode WHERE bGesperrt
			// = 0 ORDER BY Jahr, Monat LIMIT 5000". The filter applies whenever "alle Perioden" is
			// not checked, including when neither button is checked.
			string sql = "SELECT PeriodeID, Nummer, aBezeichnung, Monat, Jahr, eStatus, bGesperrt, eJahresabschluss, dateAbschluss FROM buchungsperiode"
				+ (raallePerioden.Checked ? "" : " WHERE bGesperrt = 0")
				+ " ORDER BY Jahr, Monat LIMIT " + displayMax;
			// BeginUpdate holds back repainting while the rows are added, and EndUpdate releases
			// it.
			lvPeriodeListView.BeginUpdate();
			lvPeriodeListView.Items.Clear();
			using (var rdr = dbConn.getResultReaderEx(sql))
			{
				while (rdr.Read())
				{
					ListViewItem item = new ListViewItem(new[] {
						rdr.GetInt32("Nummer").ToString(),
						rdr.GetString("aBezeichnung"),
						rdr.GetInt32("Monat").ToString(),
						rdr.GetInt32("Jahr").ToString(),
						BPStatus.GetByID(rdr.GetInt32("eStatus")).Bezeichnung,
						rdr.GetBoolean("bGesperrt") ? "ja" : "-",
						Jahresabschluss.GetByID(rdr.GetInt32("eJahresabschluss")).Bezeichnung,
						rdr.IsDBNull("dateAbschluss") ? "" : rdr.GetDateTime("dateAbschluss").ToShortDateString() });
					// Tag keeps PeriodeID, the key, while the first column shows the period's
					// Nummer.
					item.Tag = rdr.GetInt32("PeriodeID");
					lvPeriodeListView.Items.Add(item);
				}
			}
			lvPeriodeListView.EndUpdate();
		}
	}
}
