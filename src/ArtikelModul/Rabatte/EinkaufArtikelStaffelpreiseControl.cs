using System.Windows.Forms;
using WindowsControlLibrary;

namespace ArtikelModul.Rabatte
{
	/// <summary>
	/// The purchase quantity-break prices of an article (its suppliers' breaks), shown as a list.
	/// </summary>
	public class EinkaufArtikelStaffelpreiseControl : UserControl, IProtectableControl
	{
		private readonly FenvitoListView liste = new FenvitoListView();
		private Artikel artikel;

		public EinkaufArtikelStaffelpreiseControl()
		{
			liste.Dock = DockStyle.Fill;
			liste.View = View.Details;
			liste.Columns.Add("Lieferant");
			liste.Columns.Add("ab Menge");
			liste.Columns.Add("Preis");
			Controls.Add(liste);
		}

		/// <summary>Whether a new break can be added.</summary>
		public bool AllowNew { get; set; }

		public bool Protected { get; set; }

		/// <summary>The breaks shown.</summary>
		public RabattCollection Rabatte { get; set; }

		/// <summary>The article whose purchase breaks are shown; setting it loads them.</summary>
		public Artikel Artikel
		{
			get { return artikel; }
			set
			{
				artikel = value;
				Rabatte = value == null ? null : RabattCollection.EinkaufArtikelStaffelpreise(value);
				liste.Items.Clear();
				if (Rabatte == null)
					return;
				foreach (Rabatt r in Rabatte.Rabatte)
					liste.Items.Add(new ListViewItem(new string[] { r.Lieferantenbezeichnung, r.Menge.ToString(), r.Wert.ToString() }));
			}
		}
	}
}
