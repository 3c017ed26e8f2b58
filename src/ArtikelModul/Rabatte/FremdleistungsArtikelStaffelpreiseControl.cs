using System.Windows.Forms;
using Benutzerverwaltung;
using GeschäftspartnerModul;
using LieferantenModul;
using WindowsControlLibrary;

namespace ArtikelModul.Rabatte
{
	/// <summary>
	/// The list of an outsourcing article's suppliers with their quantity-break prices, as stored
	/// for a technology position (table rabatte, TechPosID): one row a supplier and break. A row
	/// picked shows its break in the fields below the list; Übernehmen stores the fields on it (none
	/// picked, or after Neu: as a new fixed-price break from that quantity), Löschen deletes it.
	/// </summary>
	public class FremdleistungsArtikelStaffelpreiseControl : UserControl, IProtectableControl
	{
		private readonly EditableListView lvPreise = new EditableListView();
		private readonly ColumnHeader chLieferant = new ColumnHeader();
		private readonly ColumnHeader chMenge = new ColumnHeader();
		private readonly ColumnHeader chPreis = new ColumnHeader();
		private readonly Panel paEingabe = new Panel();
		private readonly LieferantenPicker ucLieferant = new LieferantenPicker();
		private readonly DecimalTextBox tbMenge = new DecimalTextBox();
		private readonly DecimalTextBox tbPreis = new DecimalTextBox();
		private readonly FenvitoButton buNeu = new FenvitoButton();
		private readonly FenvitoButton buÜbernehmen = new FenvitoButton();
		private readonly FenvitoButton buLöschen = new FenvitoButton();
		private int technologiePositionsID;
		private RabattCollection rabatte;
		private bool changedByUser;

		public FremdleistungsArtikelStaffelpreiseControl()
		{
			chLieferant.Text = Fenvito.Globalization.Sprachtools.Translate("Lieferant");
			chMenge.Text = Fenvito.Globalization.Sprachtools.Translate("ab Menge");
			chPreis.Text = Fenvito.Globalization.Sprachtools.Translate("Preis");
			chLieferant.Width = 250;
			chMenge.Width = chPreis.Width = 100;
			lvPreise.Columns.AddRange(new ColumnHeader[] { chLieferant, chMenge, chPreis });
			lvPreise.View = View.Details;
			lvPreise.FullRowSelect = true;
			lvPreise.Dock = DockStyle.Fill;
			lvPreise.SelectedIndexChanged += delegate
			{
				if (lvPreise.SelectedItems.Count > 0)
					Zeigen((Rabatt)lvPreise.SelectedItems[0].Tag);
			};
			lvPreise.ItemHinzufügen += delegate { Neu(); };
			lvPreise.ItemLöschen += delegate { Löschen(); };
			paEingabe.Dock = DockStyle.Bottom;
			paEingabe.Height = 54;
			tbMenge.Format = "0.####";
			tbPreis.Format = "n2";
			int x = 0;
			foreach (Control c in new Control[] { Beschriftung("Lieferant", 55), ucLieferant, Beschriftung("ab Menge", 58), tbMenge, Beschriftung("Preis", 40), tbPreis })
			{
				c.SetBounds(x, 4, c is Label ? c.Width : c == ucLieferant ? 230 : 75, 21);
				x = c.Right + 3;
				paEingabe.Controls.Add(c);
			}
			x = ucLieferant.Left;
			foreach (FenvitoButton b in new[] { buNeu, buÜbernehmen, buLöschen })
			{
				b.SetBounds(x, 29, 90, 23);
				x = b.Right + 3;
				paEingabe.Controls.Add(b);
			}
			buNeu.Text = Fenvito.Globalization.Sprachtools.Translate("Neu");
			buÜbernehmen.Text = Fenvito.Globalization.Sprachtools.Translate("Übernehmen");
			buLöschen.Text = Fenvito.Globalization.Sprachtools.Translate("Löschen");
			buNeu.Click += delegate { Neu(); };
			buÜbernehmen.Click += delegate { Übernehmen(); };
			buLöschen.Click += delegate { Löschen(); };
			Controls.Add(lvPreise);
			Controls.Add(paEingabe);
		}

		private static Label Beschriftung(string text, int breite)
		{
			return new Label { Text = Fenvito.Globalization.Sprachtools.Translate(text), Width = breite, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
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

		/// <summary>Shows a break's supplier, quantity and price in the fields.</summary>
		private void Zeigen(Rabatt rabatt)
		{
			ucLieferant.LieferantID = rabatt.LieferantID > 0 ? rabatt.LieferantID : -1;
			tbMenge.Value = rabatt.Menge;
			tbPreis.Value = rabatt.Wert;
		}

		/// <summary>No row picked, the fields propose a new break: the proposed supplier, from 1, at the proposed price.</summary>
		private void Neu()
		{
			lvPreise.SelectedItems.Clear();
			ucLieferant.LieferantID = EmpfohlenerLieferant == null ? -1 : EmpfohlenerLieferant.ID;
			tbMenge.Value = 1;
			tbPreis.Value = EmpfohlenerWert;
			ucLieferant.Focus();
		}

		/// <summary>Stores the fields on the picked break, or with none picked as a new purchase fixed price from that quantity, and lists the breaks anew.</summary>
		private void Übernehmen()
		{
			if (Protected || rabatte == null)
				return;
			Rabatt rabatt = lvPreise.SelectedItems.Count > 0 ? (Rabatt)lvPreise.SelectedItems[0].Tag
				: new Rabatt(rabatte) { RabattTyp = RabattTyp.FestpreisAbMenge, WaWiBereich = WaWiBereich.Einkauf };
			rabatt.Lieferant = ucLieferant.Lieferant;
			rabatt.Menge = tbMenge.Value;
			rabatt.Wert = tbPreis.Value;
			rabatt.Save();
			changedByUser = true;
			TechnologiePositionsID = technologiePositionsID;
			foreach (ListViewItem item in lvPreise.Items)
				item.Selected = ((Rabatt)item.Tag).ID == rabatt.ID;
		}

		/// <summary>Deletes the picked break and lists the breaks anew.</summary>
		private void Löschen()
		{
			if (Protected || lvPreise.SelectedItems.Count == 0)
				return;
			User.Current.Datenbankverbindung.nonquery("DELETE FROM rabatte WHERE RabatteID=@r", new Parameter("r", ((Rabatt)lvPreise.SelectedItems[0].Tag).ID));
			changedByUser = true;
			TechnologiePositionsID = technologiePositionsID;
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
			item.SubItems[chLieferant.Index].Text = rabatt.Lieferantenbezeichnung;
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
			set
			{
				lvPreise.Protected = value;
				foreach (Control c in paEingabe.Controls)
					if (c is IProtectableControl)
						((IProtectableControl)c).Protected = value;
			}
		}
	}
}
