using WindowsControlLibrary;

namespace StücklistenModul
{
	/// <summary>One article with its quantities out of a bill of materials, in PPS units.</summary>
	public class ArtikelMenge
	{
		public ArtikelModul.Artikel Artikel { get; set; }
		/// <summary>The position's text, taken into the material as its remark.</summary>
		public string Bemerkung { get; set; } = "";
		public bool IstKundenbeistellung { get; set; }
		/// <summary>The quantities in sales units.</summary>
		public decimal MengeVarVKE { get; set; }
		public decimal MengeFixVKE { get; set; }
		/// <summary>Text put before every message about this article.</summary>
		public string Meldungspräfix { get; set; }
		public WertEinheit MengeVarPPS { get; set; }
		public WertEinheit MengeFixPPS { get; set; }
	}
}
