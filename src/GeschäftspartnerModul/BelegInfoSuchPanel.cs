using System.Windows.Forms;
using Benutzerverwaltung;
using BelegeModul;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Interface;

namespace GeschäftspartnerModul
{
	/// <summary>
	/// The documents of a project (BelegSuche.ProjektBelegeLaden, as the project file lists them),
	/// as the project mask shows them on its document tab: one row a document.
	/// </summary>
	public class BelegInfoSuchPanel : UserControl, IBelegInfoPanel
	{
		private readonly FenvitoListView lvBelege = new FenvitoListView();

		public BelegInfoSuchPanel()
		{
			lvBelege.Dock = DockStyle.Fill;
			lvBelege.View = View.Details;
			lvBelege.FullRowSelect = true;
			foreach (string spalte in new[] { "Typ", "Belegnummer", "Objekt", "Positionen", "Datum", "Fällig", "Gesamtwert" })
				lvBelege.Columns.Add(Sprachtools.Translate(spalte), 90);
			Controls.Add(lvBelege);
		}

		/// <summary>Lists the project's documents, their total gross (a net document's as it is).</summary>
		public void FillProjektBelege(int projektID)
		{
			lvBelege.Items.Clear();
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(BelegSuche.ProjektBelegeLaden(projektID, null, null)))
				while (rd.Read())
				{
					decimal gesamt = rd.GetDecimal("fpGesamtwert");
					if (BruttoNetto.GetByID(rd.GetInt32("eBruttoNetto")) != BruttoNetto.Netto)
						gesamt += rd.GetDecimal("fpSteuerBetrag");
					ListViewItem item = new ListViewItem(new[] { BelegeToolkit.BelegTypKurzzeichen((BelegTyp)rd.GetInt32("BelegTyp")),
						rd.GetString("belegnummer"), rd.GetString("aObjektBez"), rd.GetString("positionen"),
						rd.GetDateTime("dateAusgang").ToShortDateString(), rd.GetDateTime("dateFaellig").ToShortDateString(), gesamt.ToString("n2") });
					item.Tag = rd.GetInt32("BelegID");
					lvBelege.Items.Add(item);
				}
		}
	}
}
