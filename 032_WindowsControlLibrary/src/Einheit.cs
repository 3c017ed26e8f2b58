namespace WindowsControlLibrary
{
	/// <summary>A unit of measure: its kind and its size in the kind's base unit.</summary>
	public class Einheit
	{
		private readonly string bezeichnung;
		private readonly EinheitKategorie kategorie;
		private readonly decimal faktor;

		public Einheit(string bezeichnung, EinheitKategorie kategorie, decimal faktor)
		{
			this.bezeichnung = bezeichnung;
			this.kategorie = kategorie;
			this.faktor = faktor;
		}

		public EinheitKategorie Kategorie
		{
			get { return kategorie; }
		}

		/// <summary>How many base units one of this unit is (m = 1, cm = 0.01).</summary>
		public decimal Faktor
		{
			get { return faktor; }
		}

		public override string ToString()
		{
			return bezeichnung;
		}
	}
}
