using Benutzerverwaltung;
using GeschäftspartnerModul;
using LieferantenkatalogModul;
using WindowsControlLibrary;

namespace ArtikelModul.Rabatte
{
	/// <summary>A price break or discount of an article in purchasing or sales (table rabatte).</summary>
	public class Rabatt
	{
		private int id;
		private readonly decimal[] preisliste = new decimal[6];

		/// <summary>A new discount of the collection; Save gives it its row.</summary>
		public Rabatt(RabattCollection rabatte)
		{
			rabatte.Hinzufügen(this);
			RabattTyp = RabattTyp.RabattAbMenge;
			WaWiBereich = WaWiBereich.Verkauf;
			Lieferzeit = new WertEinheit(0, null);
		}

		public int ID { get { return id; } }

		public RabattTyp RabattTyp { get; set; }

		public WaWiBereich WaWiBereich { get; set; }

		/// <summary>The article variant the discount is for.</summary>
		public Artikel Artikel { get; set; }

		/// <summary>The supplier (purchasing) the discount is given by, or null.</summary>
		public Geschäftspartner Lieferant { get; set; }

		/// <summary>The supplier's catalogue article the discount belongs to, or null.</summary>
		public Lieferantenkatalog Katalogartikel { get; set; }

		/// <summary>The quantity from (or up to) which the discount holds.</summary>
		public decimal Menge { get; set; }

		/// <summary>The price or discount value.</summary>
		public decimal Wert { get; set; }

		/// <summary>The six prices of the price lists (sales).</summary>
		public decimal[] Preisliste { get { return preisliste; } }

		public WertEinheit Lieferzeit { get; set; }

		/// <summary>An article not stored yet is stored first, so the discount can name it.</summary>
		public void Save()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			if (Artikel != null && Artikel.ID == 0 && Artikel.BasisArtikel != null)
				Artikel.BasisArtikel.Save();
			Parameter[] werte = new Parameter[] {
				new Parameter("VariantenID", Artikel == null ? null : (object)Artikel.ID),
				new Parameter("LieferantID", Lieferant == null ? null : (object)Lieferant.ID),
				new Parameter("LieferantenArtikelID", Katalogartikel == null ? null : (object)Katalogartikel.ID),
				new Parameter("Rabatttyp", RabattTyp.ID), new Parameter("eWaWiBereich", WaWiBereich.ID),
				new Parameter("fpMenge", Menge), new Parameter("fpWert", Wert),
				new Parameter("fpPreis1", preisliste[0]), new Parameter("fpPreis2", preisliste[1]), new Parameter("fpPreis3", preisliste[2]),
				new Parameter("fpPreis4", preisliste[3]), new Parameter("fpPreis5", preisliste[4]), new Parameter("fpPreis6", preisliste[5]),
				new Parameter("fpLieferzeit", Lieferzeit == null ? 0 : Lieferzeit.Wert),
				new Parameter("LieferzeitEinheitID", Lieferzeit == null ? null : DB_Connection.NullsafeInt(Lieferzeit.AktEinheit != null ? Lieferzeit.AktEinheit.ID : Lieferzeit.EinheitID)) };
			if (id == 0)
				id = db.InsertValues_ID("rabatte", werte);
			else
				db.UpdateValues("rabatte", "RabatteID=" + id, werte);
		}

		/// <summary>Saves the discount without asking about other discounts of the same quantity.</summary>
		public void SaveNoMultiWarning()
		{
			Save();
		}
	}
}
