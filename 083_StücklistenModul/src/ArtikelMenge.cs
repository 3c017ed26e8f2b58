using WindowsControlLibrary;

namespace StücklistenModul
{
	/// <summary>One article with its quantities out of a bill of materials, in PPS units.</summary>
	public class ArtikelMenge
	{
		public bool IstKundenbeistellung { get; set; }
		/// <summary>Text put before every message about this article.</summary>
		public string Meldungspräfix { get; set; }
		public WertEinheit MengeVarPPS { get; set; }
		public WertEinheit MengeFixPPS { get; set; }
	}
}
