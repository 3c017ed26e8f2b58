using System;
using System.Windows.Forms;
using FiBuModul;
using WindowsControlLibrary;

namespace AuswertungModul
{
	/// <summary>
	/// The lists of the key-figure window: the groups of key figures (kennzahlen.aBezeichnung)
	/// and, below, the key figures of the chosen group (aDetailliert); each row's Tag holds a
	/// KZID. Above them the period range the values are computed for.
	/// </summary>
	public class KennzahlenSuchPanel : SuchPanel
	{
		private FenvitoListView lvKennzahlen;
		private FenvitoListView lvKennzahlenDetailliert;
		private BuchPeriodePicker ucPeriodeVon;
		private BuchPeriodePicker ucPeriodeBis;
		private int displayMax = 5000;

		public KennzahlenSuchPanel()
		{
			ucPeriodeVon = new BuchPeriodePicker();
			ucPeriodeBis = new BuchPeriodePicker();
			lvKennzahlen = new FenvitoListView();
			lvKennzahlenDetailliert = new FenvitoListView();
			Panel zeitraum = new Panel();
			zeitraum.Dock = DockStyle.Top;
			zeitraum.Height = 28;
			ucPeriodeVon.Location = new System.Drawing.Point(0, 2);
			ucPeriodeBis.Location = new System.Drawing.Point(200, 2);
			zeitraum.Controls.Add(ucPeriodeVon);
			zeitraum.Controls.Add(ucPeriodeBis);
			foreach (FenvitoListView lv in new[] { lvKennzahlen, lvKennzahlenDetailliert })
			{
				lv.View = View.Details;
				lv.FullRowSelect = true;
				lv.HideSelection = false;
				lv.MultiSelect = false;
				lv.Columns.Add("Kennzahl", 300);
			}
			lvKennzahlenDetailliert.Dock = DockStyle.Fill;
			lvKennzahlen.Dock = DockStyle.Top;
			lvKennzahlen.Height = 200;
			Controls.Add(lvKennzahlenDetailliert);
			Controls.Add(lvKennzahlen);
			Controls.Add(zeitraum);
		}

		public override Benutzerverwaltung.User User
		{
			get { return base.User; }
			set
			{
				base.User = value;
				ucPeriodeVon.User = value;
				ucPeriodeBis.User = value;
			}
		}

		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		public FenvitoListView KennzahlenListView { get { return lvKennzahlen; } }
		public FenvitoListView KennzahlenDetailliertListView { get { return lvKennzahlenDetailliert; } }
		public BuchPeriodePicker PeriodeVon { get { return ucPeriodeVon; } }
		public BuchPeriodePicker PeriodeBis { get { return ucPeriodeBis; } }

		public override FenvitoListView ActiveListView
		{
			get { return lvKennzahlenDetailliert.Focused ? lvKennzahlenDetailliert : lvKennzahlen; }
		}

		/// <summary>Lists the groups of key figures, each with the first KZID of its group.</summary>
		public override void SucheBeginnen()
		{
			if (dbConn == null)
				return;
			lvKennzahlen.Items.Clear();
			using (var rdr = dbConn.getResultReaderEx("SELECT MIN(KZID) AS KZID, aBezeichnung FROM kennzahlen GROUP BY aBezeichnung ORDER BY MIN(KZID) LIMIT " + displayMax))
			{
				while (rdr.Read())
					lvKennzahlen.Items.Add(new ListViewItem(rdr.GetString("aBezeichnung")) { Tag = rdr.GetInt32("KZID") });
			}
		}

		/// <summary>Lists the key figures of the group that the key figure KZID belongs to.</summary>
		public void DetaillierteListeLaden(int KZID)
		{
			lvKennzahlenDetailliert.Items.Clear();
			using (var rdr = dbConn.getResultReaderEx(
				"SELECT KZID, aDetailliert FROM kennzahlen WHERE aBezeichnung = (SELECT aBezeichnung FROM kennzahlen WHERE KZID=@id) ORDER BY KZID",
				new Parameter("id", KZID)))
			{
				while (rdr.Read())
					lvKennzahlenDetailliert.Items.Add(new ListViewItem(rdr.GetString("aDetailliert")) { Tag = rdr.GetInt32("KZID") });
			}
		}
	}
}
