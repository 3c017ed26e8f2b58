using System;
using System.Collections.Generic;
using Benutzerverwaltung;
using BelegeModul;
using GeschäftspartnerModul;
using ProjektModul;
using StücklistenModul;
using WindowsControlLibrary;

namespace ArtikelModul
{
	/// <summary>
	/// The query of the evaluation mask: the purchase order lines (bestellungartikelpositionen with
	/// their document in einkaufbeleg) that match the mask's filters. For the outsourced-work
	/// history it also reads the production order each line was ordered for (fremdleistung →
	/// fertigungsauftragsposition → fertigungsauftrag: AuftragID, eArt, aAuftragNummer).
	/// </summary>
	public class BelegPositionGenerator
	{
		private readonly string sql;
		private readonly List<Parameter> parameter = new List<Parameter>();

		/// <param name="bereich">Purchase or sales side (the lines read are those of purchase orders).</param>
		/// <param name="belegTyp">Only documents of this kind; Undefiniert: every kind.</param>
		/// <param name="von">Documents created on or after this day (MinValue: no bound).</param>
		/// <param name="bis">Documents created on or before this day (MinValue: no bound).</param>
		/// <param name="geschäftspartnerGruppe">Category (kundenkategorienzuordnung) of the document's partner, 0: any.</param>
		/// <param name="artikelGruppe">Category (artikelkategorienzuordnung) of the line's article, 0: any.</param>
		/// <param name="artikel">The article evaluated: the line's article; for outsourced work the
		/// production article, whose orders (and, with technologien, technology price requests) count.</param>
		/// <param name="flArtikel">Outsourced work: only lines of this service article (null: any).</param>
		/// <param name="stückliste">The bill of materials evaluated when isArtikel is false.</param>
		/// <param name="nurOffene">Only lines not yet fully received.</param>
		/// <param name="mitStückliste">The mask shows the bill-of-materials columns (StuecklisteID is read either way).</param>
		/// <param name="nurStücklisten">Only lines of bills of materials.</param>
		/// <param name="isArtikel">An article is evaluated (else the bill of materials).</param>
		/// <param name="fremdleistung">Only outsourced-work lines, with their production order.</param>
		/// <param name="faID">Only lines of this production order (0: any).</param>
		/// <param name="faStatus">Order statuses (FertigungsauftragStatus IDs) whose lines count; empty: all.</param>
		/// <param name="technologien">Lines of price requests of the production article's technology count too.</param>
		public BelegPositionGenerator(EinkaufVerkauf bereich, Projekt projekt, BelegTyp belegTyp, DateTime von, DateTime bis,
			int geschäftspartnerGruppe, int artikelGruppe, Artikel artikel, Artikel flArtikel, Stückliste stückliste,
			Geschäftspartner geschäftspartner, bool nurOffene, bool mitStückliste, bool nurStücklisten, bool isArtikel,
			bool fremdleistung, int faID, int[] faStatus, bool technologien)
		{
			string s = "SELECT b.BelegID, b.BelegTyp, b.BelegNummer, b.dateErstellt, b.aLieferantenBez, bap.BestellungArtikelPositionenID, "
				+ "bap.aBelegPositionsnummer, bap.aArtikelNummer, bap.aBez1, bap.StuecklisteID, bap.fpMenge, bap.fpEinzelpreis, bap.fpGesamtpreis";
			if (fremdleistung)
				s += ", f.AuftragID, f.eArt, f.aAuftragNummer";
			s += " FROM einkaufbeleg b JOIN bestellungartikelpositionen bap ON bap.BestellungID = b.BelegID";
			if (fremdleistung)
				s += " LEFT JOIN fremdleistung fl ON fl.BAPID = bap.BestellungArtikelPositionenID"
					+ " LEFT JOIN fertigungsauftragsposition fap ON fap.PositionID = fl.FAPID"
					+ " LEFT JOIN fertigungsauftrag f ON f.AuftragID = fap.AuftragID";
			s += " WHERE 1=1";
			if (belegTyp != BelegTyp.Undefiniert)
				s += Bedingung(" AND b.BelegTyp = @typ", "typ", (int)belegTyp);
			if (von != DateTime.MinValue)
				s += Bedingung(" AND b.dateErstellt >= @von", "von", von.Date);
			if (bis != DateTime.MinValue)
				s += Bedingung(" AND b.dateErstellt < @bis", "bis", bis.Date.AddDays(1));
			if (projekt != null)
				s += Bedingung(" AND bap.ProjektID = @projekt", "projekt", projekt.ID);
			if (geschäftspartner != null)
				s += Bedingung(" AND b.GeschaeftspartnerID = @gp", "gp", geschäftspartner.ID);
			if (geschäftspartnerGruppe > 0)
				s += Bedingung(" AND b.GeschaeftspartnerID IN (SELECT KundenID FROM kundenkategorienzuordnung WHERE KategorienID = @gpk)", "gpk", geschäftspartnerGruppe);
			if (artikelGruppe > 0)
				s += Bedingung(" AND bap.ArtikelID IN (SELECT v.VariantenID FROM varianten v JOIN artikelkategorienzuordnung z ON z.BasisArtikelID = v.BasisArtikelID WHERE z.KategorienID = @ak)", "ak", artikelGruppe);
			if (nurOffene)
				s += " AND bap.fpMenge > bap.fpAbgerufeneMenge";
			if (nurStücklisten)
				s += " AND bap.StuecklisteID IS NOT NULL";
			if (!isArtikel && stückliste != null)
				s += Bedingung(" AND bap.StuecklisteID = @stl", "stl", stückliste.ID);

			if (fremdleistung)
			{
				if (flArtikel != null)
					s += Bedingung(" AND bap.ArtikelID = @fl", "fl", flArtikel.ID);
				// The article's technology as stored with the variant.
				string technologie = "(SELECT TechnologieID FROM varianten WHERE VariantenID = @art)";
				if (isArtikel && artikel != null)
					parameter.Add(new Parameter("art", artikel.ID));
				// The lines ordered for a production order (of the article, the chosen order and
				// statuses) ...
				string fa = "f.AuftragID IS NOT NULL";
				if (isArtikel && artikel != null)
					fa += " AND f.OriginalTechnologieID = " + technologie;
				if (faID > 0)
					fa += Bedingung(" AND f.AuftragID = @fa", "fa", faID);
				if (faStatus != null && faStatus.Length > 0)
					fa += " AND f.eStatus IN (" + string.Join(",", Array.ConvertAll(faStatus, x => x.ToString())) + ")";
				// ... and, asked for and no order chosen, those of price requests of the article's
				// technology.
				if (technologien && faID <= 0)
					fa = "(" + fa + ") OR bap.BestellungArtikelPositionenID IN (SELECT pa.bapid FROM fremdleistungpreisanfrage pa"
						+ " JOIN techposition tp ON tp.PositionID = pa.techposid"
						+ (isArtikel && artikel != null ? " WHERE tp.TechnologieID = " + technologie : "") + ")";
				s += " AND (" + fa + ")";
			}
			else if (isArtikel && artikel != null)
				s += Bedingung(" AND bap.ArtikelID = @art", "art", artikel.ID);

			sql = s + " ORDER BY b.dateErstellt DESC, b.BelegNummer DESC, bap.aBelegPositionsnummer";
		}

		private string Bedingung(string bedingung, string name, object wert)
		{
			parameter.Add(new Parameter(name, wert));
			return bedingung;
		}

		/// <summary>Reads the lines, newest document first.</summary>
		public DataReaderEx Lesen(User user)
		{
			return user.Datenbankverbindung.getResultReaderEx(sql, parameter.ToArray());
		}
	}
}
