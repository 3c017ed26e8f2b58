using System;
using System.Collections.Generic;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace ArtikelModul.Rabatte
{
	/// <summary>The price agreements, price breaks and discounts (table rabatte) that apply to a case, one Rabatt a row.</summary>
	public class RabattCollection
	{
		private readonly List<Rabatt> rabatte = new List<Rabatt>();

		public RabattCollection()
		{
		}

		/// <summary>Purchasing or sales: the area new discounts of the collection start in.</summary>
		internal WaWiBereich WaWiBereich = WaWiBereich.Verkauf;

		/// <summary>The technology position whose prices the collection holds (0: none); new prices of the collection belong to it.</summary>
		internal int TechPosID;

		/// <summary>Takes a new discount into the collection (its constructor calls this).</summary>
		internal void Hinzufügen(Rabatt rabatt)
		{
			rabatte.Add(rabatt);
		}

		public Rabatt[] Rabatte
		{
			get { return rabatte.ToArray(); }
		}

		/// <summary>The purchase price breaks of a supplier's catalogue article, read at once.</summary>
		public static RabattCollection EinkaufKatalogartikelStaffelpreiseQuickLoad(LieferantenkatalogModul.Lieferantenkatalog katalogartikel)
		{
			RabattCollection c = new RabattCollection();
			c.WaWiBereich = WaWiBereich.Einkauf;
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM rabatte WHERE LieferantenartikelID=@k AND eWaWiBereich=@b ORDER BY fpAbMenge",
				new Parameter("k", katalogartikel.ID), new Parameter("b", WaWiBereich.Einkauf.ID)))
				while (rd.Read())
					new Rabatt(c, rd);
			return c;
		}

		/// <summary>
		/// The sales price agreements for a document line's article at this quantity and date: the
		/// partner's own first, then the general ones (no partner); of each the one from the
		/// highest quantity reached first.
		/// </summary>
		public static RabattCollection BelegPositionsrabatte(BelegeModul.IArtikelPosition position, decimal menge, GeschäftspartnerModul.Geschäftspartner gp, DateTime datum)
		{
			RabattCollection c = new RabattCollection();
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM rabatte WHERE variantenID=@a AND eWaWiBereich=@b AND (KundenID=@k OR KundenID IS NULL) " +
				"AND IFNULL(fpAbMenge,0)<=@m AND (dateVon IS NULL OR dateVon<=@d) AND (dateBis IS NULL OR dateBis>=@d) " +
				"ORDER BY KundenID IS NULL, fpAbMenge DESC",
				new Parameter("a", position.ArtikelID), new Parameter("b", WaWiBereich.Verkauf.ID),
				new Parameter("k", gp == null ? 0 : gp.ID), new Parameter("m", menge), new Parameter("d", datum.Date)))
				while (rd.Read())
				{
					// The constructor takes the agreement into the collection.
					Rabatt r = new Rabatt(c);
					for (int i = 0; i < 6; i++)
						r.Preisliste[i] = rd.GetDecimal("fpPL" + (i + 1));
				}
			return c;
		}

		/// <summary>The graduated prices stored for a technology position (an outsourced operation's prices).</summary>
		public static RabattCollection TechnologiePositionStaffelpreise(int techPosID)
		{
			RabattCollection c = new RabattCollection();
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM rabatte WHERE TechPosID=@t ORDER BY fpAbMenge", new Parameter("t", techPosID)))
				while (rd.Read())
					new Rabatt(c, rd);
			c.TechPosID = techPosID;
			return c;
		}

		/// <summary>The prices and discounts agreed for a project (rabatte.ProjektID) in purchasing or sales, by article and quantity.</summary>
		public static RabattCollection ProjektArtikelpreise(int projektID, WaWiBereich bereich)
		{
			RabattCollection c = new RabattCollection();
			c.WaWiBereich = bereich;
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM rabatte WHERE ProjektID=@p AND eWaWiBereich=@b ORDER BY VariantenID, fpAbMenge",
				new Parameter("p", projektID), new Parameter("b", bereich.ID)))
				while (rd.Read())
					new Rabatt(c, rd);
			return c;
		}

		/// <summary>The purchase prices of the variant whose from-quantity is reached by menge, of every supplier.</summary>
		public static RabattCollection EinkaufArtikelStaffelpreise(Artikel artikel, decimal menge, bool nurHauptlieferant)
		{
			return EinkaufArtikelStaffelpreise(artikel, menge, nurHauptlieferant, 0);
		}

		/// <summary>The same of one supplier (0: every supplier).</summary>
		public static RabattCollection EinkaufArtikelStaffelpreise(Artikel artikel, decimal menge, bool nurHauptlieferant, int lieferantID)
		{
			RabattCollection c = new RabattCollection();
			string sql = "SELECT * FROM rabatte WHERE variantenID=@v AND eWaWiBereich=@b AND IFNULL(fpAbMenge,0)<=@m";
			if (lieferantID != 0)
				sql += " AND LieferantID=@l";
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sql + " ORDER BY fpAbMenge",
				new Parameter("v", artikel.VariantenID), new Parameter("b", WaWiBereich.Einkauf.ID), new Parameter("m", menge), new Parameter("l", lieferantID)))
				while (rd.Read())
					new Rabatt(c, rd);
			return c;
		}
	
		/// <summary>The purchase breaks of the rows this condition selects, lowest quantity first.</summary>
		private static RabattCollection EinkaufLaden(string bedingung, params Parameter[] param)
		{
			RabattCollection c = new RabattCollection();
			c.WaWiBereich = WaWiBereich.Einkauf;
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM rabatte WHERE eWaWiBereich=" + WaWiBereich.Einkauf.ID + " AND " + bedingung + " ORDER BY fpAbMenge", param))
				while (rd.Read())
					new Rabatt(c, rd);
			return c;
		}

		/// <summary>The purchase breaks of the variant (not those of a technology position).</summary>
		public static RabattCollection EinkaufArtikelStaffelpreise(Artikel artikel)
		{
			return EinkaufLaden("variantenID=@v AND IFNULL(techPosID,0)=0", new Parameter("v", artikel == null ? 0 : artikel.VariantenID));
		}

		/// <summary>The outsourcing price breaks of a technology position whose from-quantity is reached by menge (0: all).</summary>
		public static RabattCollection EinkaufArtikelStaffelpreise(int techPosID, decimal menge)
		{
			return EinkaufArtikelStaffelpreise(techPosID, menge, false, 0);
		}

		/// <summary>The same of one supplier (0: every supplier).</summary>
		public static RabattCollection EinkaufArtikelStaffelpreise(int techPosID, decimal menge, bool nurHauptlieferant, int lieferantID)
		{
			return EinkaufLaden("techPosID=@t AND (@m=0 OR IFNULL(fpAbMenge,0)<=@m) AND (@l=0 OR LieferantID=@l)",
				new Parameter("t", techPosID), new Parameter("m", menge), new Parameter("l", lieferantID));
		}

		/// <summary>The purchase breaks of the variant that name a supplier.</summary>
		public static RabattCollection EinkaufArtikelMitLieferantenStaffelpreise(Artikel artikel)
		{
			return EinkaufLaden("variantenID=@v AND IFNULL(techPosID,0)=0 AND IFNULL(LieferantID,0)>0", new Parameter("v", artikel.VariantenID));
		}

		/// <summary>The purchase breaks of the variant that come from supplier catalogue articles.</summary>
		public static RabattCollection EinkaufKatalogartikelStaffelpreise(Artikel artikel, bool nurGültige)
		{
			return EinkaufLaden("variantenID=@v AND IFNULL(LieferantenartikelID,0)>0", new Parameter("v", artikel.VariantenID));
		}

		/// <summary>The purchase breaks of the catalogue article.</summary>
		public static RabattCollection EinkaufKatalogartikelStaffelpreise(LieferantenkatalogModul.Lieferantenkatalog katalogartikel, bool nurGültige)
		{
			return EinkaufKatalogartikelStaffelpreiseQuickLoad(katalogartikel);
		}

		/// <summary>The purchase breaks of one catalogue article of the variant whose from-quantity is reached by menge (0: all).</summary>
		public static RabattCollection EinkaufArtikelStaffelpreiseByKatalogartikel(Artikel artikel, decimal menge, bool nurGültige, int katalogartikelID)
		{
			return EinkaufLaden("variantenID=@v AND LieferantenartikelID=@k AND (@m=0 OR IFNULL(fpAbMenge,0)<=@m)",
				new Parameter("v", artikel.VariantenID), new Parameter("k", katalogartikelID), new Parameter("m", menge));
		}

		/// <summary>The break with this ID (of the article).</summary>
		public static RabattCollection EinkaufArtikelAnhandVonRabattID(Artikel artikel, int rabattID)
		{
			return EinkaufLaden("RabatteID=@r", new Parameter("r", rabattID));
		}

		/// <summary>The break with this ID of the technology position.</summary>
		public static RabattCollection EinkaufArtikelAnhandVonRabattID(int rabattID, int techPosID)
		{
			return EinkaufLaden("RabatteID=@r AND techPosID=@t", new Parameter("r", rabattID), new Parameter("t", techPosID));
		}


		/// <summary>Deletes the prices stored for a technology position.</summary>
		public static void TechnologiePositionsRabatteLöschen(int techPosID)
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM rabatte WHERE techPosID = @t", new Parameter("t", techPosID));
		}

		/// <summary>Copies the purchase prices of an article (its rows without a position) to a technology position.</summary>
		public static void ArtikelRabatteZuTechnologiePositionsRabattenKopieren(int variantenID, int techPosID)
		{
			User.Current.Datenbankverbindung.nonquery(
				"INSERT INTO rabatte (VariantenID, techPosID, LieferantID, LieferantenartikelID, eRabattTyp, fpAbMenge, fpWert, lieferzeit, lieferzeitWE, dateVon, dateBis, eWaWiBereich, fpPL1, fpPL2, fpPL3, fpPL4, fpPL5, fpPL6) " +
				"SELECT VariantenID, @t, LieferantID, LieferantenartikelID, eRabattTyp, fpAbMenge, fpWert, lieferzeit, lieferzeitWE, dateVon, dateBis, eWaWiBereich, fpPL1, fpPL2, fpPL3, fpPL4, fpPL5, fpPL6 " +
				"FROM rabatte WHERE VariantenID = @v AND IFNULL(techPosID, 0) = 0 AND eWaWiBereich = @einkauf",
				new Parameter("t", techPosID), new Parameter("v", variantenID), new Parameter("einkauf", WaWiBereich.Einkauf.ID));
		}

		/// <summary>Copies the breaks of one technology position to another.</summary>
		public static void TechnologiePositionsRabatteKopieren(int alteTechPosID, int neueTechPosID)
		{
			User.Current.Datenbankverbindung.nonquery(
				"INSERT INTO rabatte (VariantenID, techPosID, LieferantID, LieferantenartikelID, eRabattTyp, fpAbMenge, fpWert, lieferzeit, lieferzeitWE, dateVon, dateBis, eWaWiBereich, fpPL1, fpPL2, fpPL3, fpPL4, fpPL5, fpPL6) " +
				"SELECT VariantenID, @neu, LieferantID, LieferantenartikelID, eRabattTyp, fpAbMenge, fpWert, lieferzeit, lieferzeitWE, dateVon, dateBis, eWaWiBereich, fpPL1, fpPL2, fpPL3, fpPL4, fpPL5, fpPL6 FROM rabatte WHERE techPosID = @alt",
				new Parameter("neu", neueTechPosID), new Parameter("alt", alteTechPosID));
		}
}
}
