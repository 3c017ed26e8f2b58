using System.Windows.Forms;
using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>
	/// Search panel of the documents: a partner picker over tabs for documents, purchase orders
	/// and price requests. The documents tab lists the purchase documents of the chosen type.
	/// </summary>
	public class BelegeSuchPanelBase : SuchPanel
	{
		protected FenvitoTabControl tabControl = new FenvitoTabControl();
		protected TabPage tabPageBelege = new TabPage("Belege");
		protected TabPage tabPageBestellungen = new TabPage("Bestellungen");
		protected TabPage tabPagePreisanfragen = new TabPage("Preisanfragen");
		protected GeschäftspartnerModul.GeschäftspartnerPicker ucGeschäftspartner = new GeschäftspartnerModul.GeschäftspartnerPicker();
		protected Label lbFirma = new Label();
		protected Label lbSearchresult = new Label();
		protected FenvitoListView lvBelege = new FenvitoVirtualListView();
		protected FenvitoListView lvBestellungen = new FenvitoListView();
		protected FenvitoListView lvPreisanfragen = new FenvitoListView();
		protected FenvitoListView lvFolgeBelege = new FenvitoListView();
		protected BelegTyp belegTyp = BelegTyp.Bestellung;
		private IBeleg currentBeleg;

		public BelegeSuchPanelBase()
		{
			lvBelege.View = View.Details;
			lvBelege.FullRowSelect = true;
			lvBelege.Columns.Add("Typ", 40);
			lvBelege.Columns.Add("Nummer", 100);
			lvBelege.Dock = DockStyle.Fill;
			tabPageBelege.Controls.Add(lvBelege);
			tabPageBestellungen.Controls.Add(lvBestellungen);
			tabPagePreisanfragen.Controls.Add(lvPreisanfragen);
			tabControl.TabPages.AddRange(new TabPage[] { tabPageBelege, tabPageBestellungen, tabPagePreisanfragen });
			tabControl.Dock = DockStyle.Fill;
			ucGeschäftspartner.Dock = DockStyle.Top;
			lbFirma.Dock = DockStyle.Top;
			lbSearchresult.Dock = DockStyle.Bottom;
			Controls.Add(tabControl);
			Controls.Add(ucGeschäftspartner);
			Controls.Add(lbFirma);
			Controls.Add(lbSearchresult);
		}

		/// <summary>The document picked in the list.</summary>
		public IBeleg CurrentBeleg
		{
			get { return currentBeleg; }
			set { currentBeleg = value; }
		}

		public FenvitoListView BelegeListView
		{
			get { return lvBelege; }
		}

		public override FenvitoListView ActiveListView
		{
			get { return lvBelege; }
		}

		/// <summary>Lists the documents of the chosen type: its short code (as the EDIFACT assignment codes a document) and their numbers, their key in the Tag.</summary>
		public override void SucheBeginnen()
		{
			lvBelege.Items.Clear();
			if (dbConn == null)
				return;
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT BelegID, aBelegNummer FROM einkaufbeleg WHERE BelegTyp=@t ORDER BY BelegID",
				new Parameter("t", (int)belegTyp)))
			{
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(new[] { BelegeToolkit.BelegTypKurzzeichen(belegTyp), rd.GetString("aBelegNummer") });
					item.Tag = rd.GetInt32("BelegID");
					lvBelege.Items.Add(item);
				}
			}
			DisplayResultStatus(lbSearchresult, lvBelege.Items.Count);
		}
	}
}
