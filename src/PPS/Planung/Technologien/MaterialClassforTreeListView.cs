using System.Collections.Generic;
using ArtikelModul;
using LagerModul;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// The materials a stock view lists: one entry an article (variant) and stock location, with
	/// the summed need of its positions.
	/// </summary>
	public class MaterialClassforTreeListView
	{
		public class Eintrag
		{
			public Artikel Artikel;
			public string Nummer;
			public string Bezeichnung;
			public WertEinheit Bedarf;
			public Lager Lager;
			/// <summary>The material position (the first one of the entry).</summary>
			public int MatPosID;
			/// <summary>The earliest reservation date, or null.</summary>
			public object Reserviert;
		}

		private readonly List<Eintrag> einträge = new List<Eintrag>();

		public IList<Eintrag> Einträge
		{
			get { return einträge; }
		}

		/// <summary>Adds the need of a position to its article's entry (a new entry for a new article or location).</summary>
		public void Hinzufügen(Artikel artikel, string nummer, string bezeichnung, WertEinheit bedarf, Lager lager, int matPosID, object reserviert = null)
		{
			foreach (Eintrag e in einträge)
				if (artikel != null && e.Artikel != null && e.Artikel.VariantenID == artikel.VariantenID
					&& (e.Lager == null ? 0 : e.Lager.ID) == (lager == null ? 0 : lager.ID))
				{
					e.Bedarf = e.Bedarf == null ? bedarf : bedarf == null ? e.Bedarf : e.Bedarf + bedarf;
					if (e.Reserviert == null)
						e.Reserviert = reserviert;
					return;
				}
			einträge.Add(new Eintrag { Artikel = artikel, Nummer = nummer, Bezeichnung = bezeichnung, Bedarf = bedarf, Lager = lager, MatPosID = matPosID, Reserviert = reserviert });
		}
	}
}
