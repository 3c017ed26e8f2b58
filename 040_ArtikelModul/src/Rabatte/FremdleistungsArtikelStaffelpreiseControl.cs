using System.Windows.Forms;
using GeschäftspartnerModul;
using WindowsControlLibrary;

namespace ArtikelModul.Rabatte
{
	/// <summary>
	/// The list of an outsourcing article's suppliers with their quantity-break prices, as stored
	/// for a technology position (table rabatte, TechPosID): one row a supplier and break.
	/// </summary>
	public class FremdleistungsArtikelStaffelpreiseControl : UserControl, IProtectableControl
	{
		private readonly FenvitoListView lvPreise = new FenvitoListView();
		private readonly ColumnHeader chLieferant = new ColumnHeader();
		private readonly ColumnHeader chMenge = new ColumnHeader();
		private readonly ColumnHeader chPreis = new ColumnHeader();
		private int technologiePositionsID;
		private RabattCollection rabatte;
		private bool changedByUser;

		public FremdleistungsArtikelStaffelpreiseControl()
		{
			chLieferant.Text = Fenvito.Globalization.Sprachtools.Translate("Lieferant");
			chMenge.Text = Fenvito.Globalization.Sprachtools.Translate("ab Menge");
			chPreis.Text = Fenvito.Globalization.Sprachtools.Translate("Preis");
			lvPreise.Columns.AddRange(new ColumnHeader[] { chLieferant, chMenge, chPreis });
			lvPreise.View = View.Details;
			lvPreise.FullRowSelect = true;
			lvPreise.Dock = DockStyle.Fill;
			Controls.Add(lvPreise);
		}

		/// <summary>The technology position whose prices are shown; setting it loads them.</summary>
		public int TechnologiePositionsID
		{
			get { return technologiePositionsID; }
			set
			{
				technologiePositionsID = value;
				rabatte = RabattCollection.TechnologiePositionStaffelpreise(value);
				lvPreise.Items.Clear();
				foreach (Rabatt r in rabatte.Rabatte)
					CreateAndAddItem(r);
			}
		}

		/// <summary>The position's prices (null before a position is set).</summary>
		public RabattCollection Rabatte
		{
			get { return rabatte; }
			set { rabatte = value; }
		}

		/// <summary>The unit the break quantities are given in (the article's sales unit).</summary>
		public string DefaultEinheit { get; set; } = "";

		/// <summary>The price proposed for a new break (the article's purchase price).</summary>
		public decimal EmpfohlenerWert { get; set; }

		/// <summary>The supplier proposed for a new break (the article's supplier), or null.</summary>
		public Geschäftspartner EmpfohlenerLieferant { get; set; }

		/// <summary>Shows a price as a row of the list.</summary>
		public ListViewItem CreateAndAddItem(Rabatt rabatt)
		{
			ListViewItem item = new ListViewItem(new string[lvPreise.Columns.Count]);
			item.SubItems[chLieferant.Index].Text = rabatt.Lieferant == null ? "" : rabatt.Lieferant.ToString();
			item.SubItems[chMenge.Index].Text = Rabatt.MengeFormat(rabatt.Menge, rabatt.RabattTyp) + (DefaultEinheit == "" ? "" : " " + DefaultEinheit);
			item.SubItems[chPreis.Index].Text = rabatt.Wert.ToString("N2");
			item.Tag = rabatt;
			lvPreise.Items.Add(item);
			return item;
		}

		/// <summary>Whether the user changed the prices (or the article) since SetChangedByUser(false).</summary>
		public bool IsChangedByUser()
		{
			return changedByUser;
		}

		public void SetChangedByUser(bool geändert)
		{
			changedByUser = geändert;
		}

		public bool Protected
		{
			get { return lvPreise.Protected; }
			set { lvPreise.Protected = value; }
		}
	}
}
