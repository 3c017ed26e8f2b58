using System.Collections.Generic;
using BelegeModul;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>
	/// Outsourcing's dialog (022 Fertigungsauftr_ge/Fremdleistung, issue 15): the documents it lists
	/// for the chosen supplier, through the search it runs.
	/// </summary>
	public class PPSFremdleistungTests
	{
		private static DB_Connection Db
		{
			get { return Datenbank.User.Datenbankverbindung; }
		}

		private static List<int> Belege(string sql)
		{
			List<int> ids = new List<int>();
			foreach (object id in Db.getSingleColumn(sql + " ORDER BY BelegID"))
				ids.Add(System.Convert.ToInt32(id));
			return ids;
		}

		/// <summary>
		/// The supplier's unprinted order is offered to add the outsourced work to; its printed order,
		/// another supplier's order and its price request are not. Its price requests are those
		/// with a line of the variant.
		/// </summary>
		[Fact]
		public void OffeneBelegeDesLieferanten()
		{
			DB_Connection db = Db; // the fresh tenant first (its creation drops the database)
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer=70115; INSERT INTO kunden (Nummer,eTyp,aFirm1) VALUES (70115,2,'Fremd GmbH');", Datenbank.Tenant);
			int lieferant = System.Convert.ToInt32(Db.gettext("SELECT KundenID FROM kunden WHERE Nummer=70115"));
			int offen = Db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BelegTyp.Bestellung), new Parameter("GeschaeftspartnerID", lieferant));
			Db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BelegTyp.Bestellung), new Parameter("GeschaeftspartnerID", lieferant), new Parameter("bAusgedruckt", true));
			Db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BelegTyp.Bestellung), new Parameter("GeschaeftspartnerID", lieferant + 1000));
			int anfrage = Db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BelegTyp.Lieferantenanfrage), new Parameter("GeschaeftspartnerID", lieferant));
			Db.InsertValues("einkaufartikelpositionen", new Parameter("BelegID", anfrage), new Parameter("VariantenID", 70115));
			Db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BelegTyp.Lieferantenanfrage), new Parameter("GeschaeftspartnerID", lieferant));
			GeschäftspartnerModul.Geschäftspartner gp = GeschäftspartnerModul.Geschäftspartner.GeschäftspartnerLaden(lieferant);

			string sql = BelegSuche.BelegeLaden("*", null, gp, null, 0, null, null, WaWiBereich.Einkauf, false, false, false, Suchart.AlleFelder,
				BelegTyp.Bestellungen | BelegTyp.Aufträge | BelegTyp.Lieferungen | BelegTyp.Lieferanten_Rechnungen, null, 0) + " and druckstatus=0 ";
			string anfragen = BelegSuche.BelegeLaden("*", null, gp, null, 0, null, null, WaWiBereich.Einkauf, true, true, false, Suchart.AlleFelder,
				BelegTyp.Preisanfragen, null, 70115, true, 0);

			Assert.Equal(new List<int> { offen }, Belege(sql));
			Assert.Equal(new List<int> { anfrage }, Belege(anfragen));
		}
	}
}
