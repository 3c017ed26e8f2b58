using System;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace ArtikelModul.Rabatte
{
	/// <summary>The price agreements (table rabatte) that apply to a case: of a document line, an article, a catalogue article or a technology position.</summary>
	public class RabattCollection
	{
		private readonly ArrayList liste = new ArrayList();

		public Rabatt[] Rabatte
		{
			get { return (Rabatt[])liste.ToArray(typeof(Rabatt)); }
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
					Rabatt r = new Rabatt(c);
					for (int i = 0; i < 6; i++)
						r.Preisliste[i] = rd.GetDecimal("fpPL" + (i + 1));
					c.liste.Add(r);
				}
			return c;
		}

		private static RabattCollection Laden(string bedingung, params Parameter[] param)
		{
			RabattCollection rc = new RabattCollection();
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM rabatte WHERE eWaWiBereich = " + WaWiBereich.Einkauf.ID + " AND " + bedingung + " ORDER BY fpAbMenge", param))
			{
				while (rd.Read())
				{
					Rabatt r = new Rabatt(rc);
					r.ID = rd.GetInt32("RabatteID");
					r.ArtikelID = rd.GetNullsafeInt("VariantenID");
					r.TechPosID = rd.GetNullsafeInt("TechPosID");
					r.LieferantID = rd.GetNullsafeInt("KundenID");
					r.lieferantenartikelID = rd.GetNullsafeInt("LieferantenartikelID");
					r.KatalogartikelID = rd.GetNullsafeInt("KatalogartikelID");
					r.RabattTyp = (RabattTyp)rd.GetInt32("eRabattTyp");
					r.Menge = rd.IsDBNull("fpAbMenge") ? 0 : rd.GetDecimal("fpAbMenge");
					r.Wert = rd.GetDecimal("fpWert");
					r.PreisPro = rd.GetDecimal("fpPreisPro");
					r.KatalogartikelFaktorEkZuVK = rd.GetDecimal("fpFaktorEkZuVK");
					r.Lieferzeit = WE.GetWertEinheit(rd, "Lieferzeit");
					r.GültigAb = rd.IsDBNull("dateVon") ? (DateTime?)null : rd.GetDateTime("dateVon");
					r.GültigBis = rd.IsDBNull("dateBis") ? (DateTime?)null : rd.GetDateTime("dateBis");
					for (int i = 0; i < 6; i++)
						r.Preisliste[i] = rd.GetDecimal("fpPL" + (i + 1));
					rc.liste.Add(r);
				}
			}
			return rc;
		}

		/// <summary>Keeps the breaks that hold for the quantity (0: all).</summary>
		private RabattCollection FürMenge(decimal menge)
		{
			if (menge == 0)
				return this;
			RabattCollection rc = new RabattCollection();
			foreach (Rabatt r in liste)
				if (r.RabattTypMengeAb ? r.Menge <= menge : r.Menge >= menge)
					rc.liste.Add(r);
			return rc;
		}

		/// <summary>The purchase breaks of the article (not those of a technology position).</summary>
		public static RabattCollection EinkaufArtikelStaffelpreise(Artikel artikel)
		{
			return Laden("VariantenID = @v AND IFNULL(TechPosID, 0) = 0", new Parameter("v", artikel == null ? 0 : artikel.ID));
		}

		public static RabattCollection EinkaufArtikelStaffelpreise(Artikel artikel, decimal menge, bool nurGültige)
		{
			return EinkaufArtikelStaffelpreise(artikel).FürMenge(menge);
		}

		/// <summary>The outsourcing price breaks of a technology position for the quantity.</summary>
		public static RabattCollection EinkaufArtikelStaffelpreise(int techPosID, decimal menge)
		{
			return TechnologiePositionStaffelpreise(techPosID).FürMenge(menge);
		}

		/// <summary>As (techPosID, menge), only of this supplier (0: of all).</summary>
		public static RabattCollection EinkaufArtikelStaffelpreise(int techPosID, decimal menge, bool nurGültige, int lieferantenID)
		{
			if (lieferantenID == 0)
				return EinkaufArtikelStaffelpreise(techPosID, menge);
			return Laden("TechPosID = @t AND KundenID = @l", new Parameter("t", techPosID), new Parameter("l", lieferantenID)).FürMenge(menge);
		}

		/// <summary>The purchase breaks of the article that name a supplier.</summary>
		public static RabattCollection EinkaufArtikelMitLieferantenStaffelpreise(Artikel artikel)
		{
			return Laden("VariantenID = @v AND IFNULL(TechPosID, 0) = 0 AND IFNULL(KundenID, 0) > 0", new Parameter("v", artikel.ID));
		}

		/// <summary>The purchase breaks of the article that come from supplier catalogue articles.</summary>
		public static RabattCollection EinkaufKatalogartikelStaffelpreise(Artikel artikel, bool nurGültige)
		{
			return Laden("VariantenID = @v AND IFNULL(KatalogartikelID, 0) > 0", new Parameter("v", artikel.ID));
		}

		/// <summary>The purchase breaks of the catalogue article.</summary>
		public static RabattCollection EinkaufKatalogartikelStaffelpreise(LieferantenkatalogModul.Lieferantenkatalog katalogartikel, bool nurGültige)
		{
			return Laden("KatalogartikelID = @k", new Parameter("k", katalogartikel.ID));
		}

		/// <summary>The purchase breaks of one catalogue article of the article, for the quantity.</summary>
		public static RabattCollection EinkaufArtikelStaffelpreiseByKatalogartikel(Artikel artikel, decimal menge, bool nurGültige, int katalogartikelID)
		{
			return Laden("VariantenID = @v AND KatalogartikelID = @k", new Parameter("v", artikel.ID), new Parameter("k", katalogartikelID)).FürMenge(menge);
		}

		/// <summary>The break with this ID of the article.</summary>
		public static RabattCollection EinkaufArtikelAnhandVonRabattID(Artikel artikel, int rabattID)
		{
			return Laden("RabatteID = @r", new Parameter("r", rabattID));
		}

		/// <summary>The break with this ID of the technology position.</summary>
		public static RabattCollection EinkaufArtikelAnhandVonRabattID(int rabattID, int techPosID)
		{
			return Laden("RabatteID = @r AND TechPosID = @t", new Parameter("r", rabattID), new Parameter("t", techPosID));
		}

		/// <summary>The outsourcing price breaks of a technology position.</summary>
		public static RabattCollection TechnologiePositionStaffelpreise(int techPosID)
		{
			return Laden("TechPosID = @t", new Parameter("t", techPosID));
		}

		/// <summary>Copies the breaks of one technology position to another.</summary>
		public static void TechnologiePositionsRabatteKopieren(int alteTechPosID, int neueTechPosID)
		{
			User.Current.Datenbankverbindung.nonquery(
				"INSERT INTO rabatte (VariantenID, TechPosID, KundenID, LieferantenartikelID, KatalogartikelID, eRabattTyp, fpAbMenge, fpWert, fpPreisPro, fpFaktorEkZuVK, Lieferzeit, LieferzeitWE, dateVon, dateBis, eWaWiBereich, fpPL1, fpPL2, fpPL3, fpPL4, fpPL5, fpPL6) " +
				"SELECT VariantenID, @neu, KundenID, LieferantenartikelID, KatalogartikelID, eRabattTyp, fpAbMenge, fpWert, fpPreisPro, fpFaktorEkZuVK, Lieferzeit, LieferzeitWE, dateVon, dateBis, eWaWiBereich, fpPL1, fpPL2, fpPL3, fpPL4, fpPL5, fpPL6 FROM rabatte WHERE TechPosID = @alt",
				new Parameter("neu", neueTechPosID), new Parameter("alt", alteTechPosID));
		}
	}
}
