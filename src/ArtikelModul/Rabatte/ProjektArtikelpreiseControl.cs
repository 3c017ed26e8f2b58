using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Interface;

namespace ArtikelModul.Rabatte
{
	/// <summary>
	/// The article prices and discounts agreed for a project in purchasing or sales (table rabatte,
	/// ProjektID), as the project mask shows them on its conditions tab: one row a price.
	/// </summary>
	public class ProjektArtikelpreiseControl : UserControl, IProjektRabatteControl
	{
		private readonly FenvitoListView lvPreise = new FenvitoListView();
		private readonly WaWiBereich bereich;
		private int projektID;

		protected ProjektArtikelpreiseControl(WaWiBereich bereich)
		{
			this.bereich = bereich;
			lvPreise.Dock = DockStyle.Fill;
			lvPreise.View = View.Details;
			lvPreise.FullRowSelect = true;
			foreach (string spalte in new[] { "Artikelnummer", "Bezeichnung", "Menge", "Wert" })
				lvPreise.Columns.Add(Sprachtools.Translate(spalte), 100);
			Controls.Add(lvPreise);
		}

		/// <summary>The project whose prices are shown; setting it loads them.</summary>
		public int ProjektID
		{
			get { return projektID; }
			set
			{
				projektID = value;
				lvPreise.Items.Clear();
				foreach (Rabatt r in RabattCollection.ProjektArtikelpreise(value, bereich).Rabatte)
				{
					Artikel a = r.Artikel;
					ListViewItem item = new ListViewItem(new[] { a == null ? "" : a.Artikelnummer, a == null ? "" : a.Bezeichnung,
						Rabatt.MengeFormat(r.Menge, r.RabattTyp), Rabatt.WertFormat(r.Wert, r.RabattTyp) });
					item.Tag = r;
					lvPreise.Items.Add(item);
				}
			}
		}
	}

	/// <summary>The purchase prices of a project's articles.</summary>
	public class EinkaufProjektArtikelpreiseControl : ProjektArtikelpreiseControl
	{
		public EinkaufProjektArtikelpreiseControl() : base(WaWiBereich.Einkauf)
		{
		}
	}

	/// <summary>The sales prices of a project's articles.</summary>
	public class VerkaufProjektArtikelpreiseControl : ProjektArtikelpreiseControl
	{
		public VerkaufProjektArtikelpreiseControl() : base(WaWiBereich.Verkauf)
		{
		}
	}
}
