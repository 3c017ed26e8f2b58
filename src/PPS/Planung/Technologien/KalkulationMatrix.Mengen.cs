using ArtikelModul;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// The quantity rules the calculation and the orders share: the PPS unit of an article, and
	/// a material's quantity from its variable and fixed share.
	/// </summary>
	public partial class KalkulationMatrix
	{
		/// <summary>The ID of the article's PPS unit, or -1 when it has none.</summary>
		public static int GetPPSEinheitID(int variantenID)
		{
			Artikel artikel = Artikel.Load(variantenID);
			if (artikel.BasisArtikel == null || artikel.BasisArtikel.PPSEinheit == null)
			{
				return -1;
			}
			return artikel.BasisArtikel.PPSEinheit.ID;
		}

		/// <summary>
		/// bezugsmenge times the variable share plus the fixed share; with a factor (the size of
		/// one piece of the article) the variable share is multiplied by it and given in its unit.
		/// A factor of 0 is the callers' placeholder for none (no PPS unit, sub-assemblies).
		/// </summary>
		public static WertEinheit BerechneMaterialMenge(decimal bezugsmenge, WertEinheit mengeVar, WertEinheit mengeFix, WertEinheit faktor)
		{
			WertEinheit variabel = mengeVar * bezugsmenge;
			if (faktor != null && faktor.Wert != 0)
			{
				variabel = new WertEinheit(variabel.Wert * faktor.Wert, faktor.AktEinheit);
			}
			if (mengeFix == null)
			{
				return variabel;
			}
			return variabel + mengeFix;
		}
	}
}
