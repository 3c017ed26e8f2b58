namespace LagerModul
{
	/// <summary>Stock figures of a variant: in stock, ordered, committed.</summary>
	public class LagerInfo
	{
		public decimal Bestand;
		public decimal Bestellt;
		public decimal Verfügt;
		/// <summary>Reserved for production orders.</summary>
		public decimal Reserviert;
		/// <summary>Minimum, maximum and normal stock over the variant's places.</summary>
		public decimal Min;
		public decimal Max;
		public decimal Norm;
		/// <summary>Free slot for the caller (capacity planning caches the article's open orders here).</summary>
		public object Tag;

		/// <summary>
		/// Stock of the variant over all locations (bestand) and the part of it not reserved
		/// (kbs: stock less the reserved quantity of the stock planning), with the unit's short
		/// sign (the article's PPS unit when ppsEinheit is set and the article has one).
		/// </summary>
		public static void GetBestandUndKBS(int variantenID, bool ppsEinheit, ref decimal bestand, ref decimal kbs, ref string einheit)
		{
			ArtikelModul.Artikel artikel = ArtikelModul.Artikel.Load(variantenID);
			LagerInfo info = artikel == null ? Lagerverwaltung.GetLagerInfo(variantenID, null) : Lagerverwaltung.GetLagerInfo(artikel, null);
			bestand = info.Bestand;
			kbs = info.Bestand - info.Verfügt;
			einheit = "";
			if (ppsEinheit && artikel != null && artikel.BasisArtikel != null && artikel.BasisArtikel.PPSEinheit != null)
				einheit = artikel.BasisArtikel.PPSEinheit.Kurzzeichen;
		}
	}
}
