using System;
using LieferantenkatalogModul;
using LieferantenModul;
using WindowsControlLibrary;

namespace ArtikelModul.Rabatte
{
	/// <summary>
	/// A price agreement (row of table rabatte): its prices of the six price lists; as a purchase
	/// price break of an article variant or of a technology position, from a supplier (optionally
	/// through its catalogue article), with its kind, quantity and value.
	/// </summary>
	public class Rabatt
	{
		private readonly RabattCollection collection;

		public Rabatt(RabattCollection collection)
		{
			this.collection = collection;
		}

		/// <summary>The agreed unit prices, one a price list (fpPL1 … fpPL6).</summary>
		public decimal[] Preisliste { get; } = new decimal[6];

		public int ID { get; set; }
		public int ArtikelID { get; set; }
		public int TechPosID { get; set; }
		public int LieferantID { get; set; }
		public int lieferantenartikelID { get; set; }
		public int KatalogartikelID { get; set; }
		public RabattTyp RabattTyp { get; set; }
		/// <summary>The quantity the break starts at (kinds "ab Menge") or ends at.</summary>
		public decimal Menge { get; set; }
		/// <summary>The price, percentage or amount, as the kind says.</summary>
		public decimal Wert { get; set; }
		public WertEinheit Lieferzeit { get; set; }
		public DateTime? GültigAb { get; set; }
		public DateTime? GültigBis { get; set; }
		/// <summary>The catalogue article's price unit (1 without one).</summary>
		public decimal PreisPro { get; set; } = 1;
		/// <summary>The catalogue article's factor purchase to sales unit (1 without one).</summary>
		public decimal KatalogartikelFaktorEkZuVK { get; set; } = 1;

		/// <summary>The break counts from its quantity on (else up to it).</summary>
		public bool RabattTypMengeAb
		{
			get { return RabattTyp == RabattTyp.FestpreisAbMenge || RabattTyp == RabattTyp.RabattAbMenge || RabattTyp == RabattTyp.NachlassFestAbMenge; }
		}

		public Lieferant Lieferant
		{
			get { return LieferantID > 0 ? Lieferant.GetLieferant(LieferantID) : null; }
		}

		public string Lieferantenbezeichnung
		{
			get { Lieferant l = Lieferant; return l == null ? "" : l.FirmBez1; }
		}

		public Lieferantenkatalog Katalogartikel
		{
			get { return KatalogartikelID > 0 ? new Lieferantenkatalog(KatalogartikelID) : null; }
		}

		/// <summary>Valid today (no dates: always).</summary>
		public bool IsGültig()
		{
			DateTime heute = DateTime.Today;
			return (GültigAb == null || GültigAb.Value.Date <= heute) && (GültigBis == null || GültigBis.Value.Date >= heute);
		}
	}
}
