namespace ArtikelModul
{
	/// <summary>The stock figures of an article variant in one store.</summary>
	public class LagerVariante
	{
		public LagerVariante()
		{
		}

		/// <summary>The variant's stock on one storage place (table lagerplatz).</summary>
		public LagerVariante(Artikel artikel, LagerModul.LagerPlatz lagerPlatz)
		{
			Artikel = artikel;
			LagerPlatz = lagerPlatz;
			Bestand = System.Convert.ToDecimal(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
				"SELECT IFNULL(SUM(fpMenge),0) FROM lagerplatz WHERE ArtikelID=@a AND LagerplatzID=@p",
				new WindowsControlLibrary.Parameter("a", artikel.VariantenID), new WindowsControlLibrary.Parameter("p", lagerPlatz.ID)));
			Reserviert = Geplant(artikel, lagerPlatz, LagerModul.LagerplanungsTyp.Reserviert);
			InProduktion = Geplant(artikel, lagerPlatz, LagerModul.LagerplanungsTyp.Produziert);
		}

		/// <summary>The planned quantity of the kind (table lagerplanung) on the place.</summary>
		private static decimal Geplant(Artikel artikel, LagerModul.LagerPlatz lagerPlatz, LagerModul.LagerplanungsTyp typ)
		{
			return System.Convert.ToDecimal(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
				"SELECT IFNULL(SUM(fpMenge),0) FROM lagerplanung WHERE VariantenID=@a AND LagerplatzID=@p AND ePlanungstyp=@t",
				new WindowsControlLibrary.Parameter("a", artikel.VariantenID), new WindowsControlLibrary.Parameter("p", lagerPlatz.ID),
				new WindowsControlLibrary.Parameter("t", (int)typ)));
		}

		public decimal Bestand { get; set; }
		/// <summary>The article and the storage place the figures are of.</summary>
		public Artikel Artikel { get; set; }
		public LagerModul.LagerPlatz LagerPlatz { get; set; }
		/// <summary>The storage area the figures belong to.</summary>
		public LagerModul.LagerBereich LagerBereich { get; set; }
		public decimal Norm { get; set; }
		public decimal Min { get; set; }
		public decimal Max { get; set; }
		public decimal Bestellt { get; set; }
		public decimal Verfügt { get; set; }
		/// <summary>Reserved for production orders.</summary>
		public decimal Reserviert { get; set; }
		/// <summary>Still to come from production orders.</summary>
		public decimal InProduktion { get; set; }
	
		/// <summary>The place is one of the variant's places in a store of this kind.</summary>
		public static bool LagerEingerichtet(int variantenID, int lagerplatzID, LagerModul.LagerTyp typ)
		{
			return Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
				"SELECT COUNT(*) FROM lagerplatz p JOIN lagerbereich b ON b.LagerbereichID=p.LagerbereichID WHERE p.LagerplatzID=@p AND p.ArtikelID=@v AND b.eTyp=@t",
				new WindowsControlLibrary.Parameter("p", lagerplatzID), new WindowsControlLibrary.Parameter("v", variantenID),
				new WindowsControlLibrary.Parameter("t", typ.ID)) != "0";
		}
}
}
