namespace WindowsControlLibrary
{
	/// <summary>A unit of measure: its kind and its size in the kind's base unit.</summary>
	[System.Serializable]
	public class Einheit : IDatabaseRow
	{
		private readonly string bezeichnung;
		private readonly EinheitKategorie kategorie;
		private readonly decimal faktor;
		private readonly int id;
		private readonly string kurzzeichen = "";

		public Einheit(string bezeichnung, EinheitKategorie kategorie, decimal faktor)
		{
			this.bezeichnung = bezeichnung;
			this.kategorie = kategorie;
			this.faktor = faktor;
		}

		/// <summary>A unit as stored in table einheit.</summary>
		public Einheit(int id, string kurzzeichen, string bezeichnung)
		{
			this.id = id;
			this.kurzzeichen = kurzzeichen;
			this.bezeichnung = bezeichnung;
			this.faktor = 1;
		}

		/// <summary>A unit as stored in table einheit, with its kind and its size in the kind's base unit.</summary>
		public Einheit(int id, string kurzzeichen, string bezeichnung, EinheitKategorie kategorie, decimal faktor) : this(id, kurzzeichen, bezeichnung)
		{
			this.kategorie = kategorie;
			this.faktor = faktor;
		}

		public int ID
		{
			get { return id; }
		}

		public string Kurzzeichen
		{
			get { return kurzzeichen; }
		}

		/// <summary>The unit's short sign, under the name some windows use.</summary>
		public string MatchCode
		{
			get { return kurzzeichen; }
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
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
