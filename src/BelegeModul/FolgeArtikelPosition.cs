using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>A position of a follow-up document (e.g. the goods receipt of an order position) with its quantity, unit price and document.</summary>
	public class FolgeArtikelPosition
	{
		private IBeleg beleg;

		public int BelegID { get; set; }
		public int PositionID { get; set; }
		public decimal Menge { get; set; }
		public decimal EinzelPreis { get; set; }

		/// <summary>The quantity of the line already called off (reported back as done).</summary>
		public decimal AbgerufeneMenge { get; set; }

		/// <summary>The unit of the line's quantity.</summary>
		public string Einheit { get; set; }

		/// <summary>Stores the called-off quantity of the line.</summary>
		public void Save()
		{
			Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(
				"UPDATE einkaufartikelpositionen SET fpAbgerufeneMenge=@menge WHERE EinkaufArtikelPositionenID=@id",
				new Parameter("menge", AbgerufeneMenge), new Parameter("id", PositionID));
		}

		/// <summary>Quantity times unit price, rounded to cents (as the document line's).</summary>
		public decimal GesamtPreisNetto { get { return FMath.Round(Menge * EinzelPreis); } }

		/// <summary>The follow-up document (loaded on first use).</summary>
		public IBeleg Beleg
		{
			get
			{
				if (beleg == null)
					beleg = new Beleg_aus_DB(BelegID);
				return beleg;
			}
		}
	}
}
