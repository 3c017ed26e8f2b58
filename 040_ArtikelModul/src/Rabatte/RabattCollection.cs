using System.Collections;

namespace ArtikelModul.Rabatte
{
	/// <summary>The price breaks and discounts of an article, one Rabatt a row of rabatte.</summary>
	public class RabattCollection
	{
		private readonly ArrayList rabatte = new ArrayList();

		public RabattCollection()
		{
		}

		/// <summary>Purchasing or sales: the area new discounts of the collection start in.</summary>
		internal WindowsControlLibrary.WaWiBereich WaWiBereich = WindowsControlLibrary.WaWiBereich.Verkauf;

		/// <summary>Takes a new discount into the collection (its constructor calls this).</summary>
		internal void Hinzufügen(Rabatt rabatt)
		{
			rabatte.Add(rabatt);
		}

		/// <summary>The purchase price breaks of a supplier's catalogue article, read at once.</summary>
		public static RabattCollection EinkaufKatalogartikelStaffelpreiseQuickLoad(LieferantenkatalogModul.Lieferantenkatalog katalogartikel)
		{
			RabattCollection c = new RabattCollection();
			c.WaWiBereich = WindowsControlLibrary.WaWiBereich.Einkauf;
			using (WindowsControlLibrary.IDataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM rabatte WHERE LieferantenartikelID=@k AND eWaWiBereich=@b ORDER BY fpAbMenge",
				new WindowsControlLibrary.Parameter("k", katalogartikel.ID), new WindowsControlLibrary.Parameter("b", WindowsControlLibrary.WaWiBereich.Einkauf.ID)))
				while (rd.Read())
					new Rabatt(c, rd);
			return c;
		}

		public Rabatt[] Rabatte
		{
			get { return (Rabatt[])rabatte.ToArray(typeof(Rabatt)); }
		}
	}
}
