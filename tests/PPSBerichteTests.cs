using System;
using Benutzerverwaltung;
using System.Linq;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Fenvito.Tests
{
	public class PPSBerichteTests
	{
		/// <summary>
		/// Operation report: an order (no. 7, kind 0) finished on 10.03.2026 with wish start 01.03.
		/// and one position of operation "AG-77" (actual quantity 5) is found for that operation in
		/// March as order "FA" 7 from 01.03. to 10.03.; an order finished in April is not.
		/// </summary>
		[Fact]
		public void ArbeitsgangBerichtFindetFertigeAuftraege()
		{
			User user = Datenbank.User;
			Technologie t = PPSPlanungTests.NeueTechnologie("T-770", 10, 10);
			Arbeitsgang ag = new Arbeitsgang();
			ag.Nummer = "AG-77";
			ag.Bezeichnung = "Schleifen";
			ag.CanEigen = true;
			ag.Eigenleistung.Zeitobjekt.TA = new WertEinheit(10, new Einheit("Minute", EinheitKategorie.Zeit, 1));
			ag.Eigenleistung.Modified = true;
			ag.Save(true);
			foreach (string fertig in new[] { "2026-03-10", "2026-04-02" })
			{
				Datenbank.Sql("INSERT INTO fertigungsauftrag (TechnologieID, aAuftragNummer, eArt, dateWunschStart, dateFertiggestellt) VALUES ("
					+ t.ID + ", 7, 0, '2026-03-01', '" + fertig + "')", Datenbank.Tenant);
				Datenbank.Sql("INSERT INTO fertigungsauftragsposition (AuftragID, KomponentenID, eTyp, fpIstMenge, aPositionsNummer) VALUES ((SELECT MAX(AuftragID) FROM fertigungsauftrag), "
					+ ag.ID + ", 1, 5, '10')", Datenbank.Tenant);
			}

			// The report and its light order classes are internal to the program.
			Type typ = typeof(Arbeitsgang).Assembly.GetType("PPS.Berichte.BerichtArbeitsgang");
			object bericht = Activator.CreateInstance(typ, ag, null, null, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31));

			Array fas = (Array)typ.GetProperty("LightWeightFertigungsaufträge").GetValue(bericht);
			object fa = Assert.Single(fas.Cast<object>());
			Func<object, string, object> feld = (o, name) => o.GetType().GetField(name).GetValue(o);
			Assert.Equal("FA", feld(fa, "Kürzel"));
			Assert.Equal("7", feld(fa, "Nummer"));
			Assert.Equal(new DateTime(2026, 3, 1), feld(fa, "Von"));
			Assert.Equal(new DateTime(2026, 3, 10), feld(fa, "Bis"));
			Assert.Equal(5M, ((WertEinheit)feld(feld(fa, "AGFap"), "IstMenge")).Wert);
		}
	}
}
