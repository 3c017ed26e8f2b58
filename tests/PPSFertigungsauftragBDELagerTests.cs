using System;
using System.Collections;
using Benutzerverwaltung;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.BDE;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>
	/// Production orders' operating data, stock movements and post-calculation (022
	/// Fertigungsauftr_ge: BDE, Lagerverwaltung, Kalkulation; issue 15), driven through the data
	/// classes the dialogs use.
	/// </summary>
	public class PPSFertigungsauftragBDELagerTests
	{
		private static DB_Connection Db
		{
			get { return Datenbank.User.Datenbankverbindung; }
		}

		/// <summary>
		/// J17 (automatic): a released order of 10 pieces whose product goes to place A-02:
		/// AutoEinlagern stores the 10 pieces there; once the order is saved the main position counts
		/// 10 stored and no further storing is needed.
		/// </summary>
		[Fact]
		public void AuftragAutomatischEinlagern()
		{
			int id = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9101, 10m, 10m).FEAuftrag.ID;
			int platz = Db.InsertValues_ID("lagerplatz", new Parameter("aNummer", "A-02"), new Parameter("fpMenge", 0m));
			Db.nonquery("UPDATE Fertigungsauftragsposition SET LagerplatzID=@p WHERE AuftragID=@a AND OberPositionID IS NULL",
				new Parameter("p", platz), new Parameter("a", id));
			Fertigungsauftrag fa = new Fertigungsauftrag(id);

			PPS.Fertigungsaufträge.Lagerverwaltung.AutoEinlagern.Einlagern(fa);
			// The completion saves the order afterwards.
			fa.Save(true);

			Assert.Equal("10.0000", Db.gettext("SELECT fpMenge FROM lagerplatz WHERE LagerplatzID=@p", new Parameter("p", platz)));
			Fertigungsauftrag neu = new Fertigungsauftrag(id);
			Assert.Equal(10m, neu.HauptPosition.Eingelagert.Wert);
			Assert.False(PPS.Fertigungsaufträge.Lagerverwaltung.AutoEinlagern.EinlagerungNotwendig(neu));
		}

		/// <summary>
		/// J14: a worker's processing clock on an operation is started and, 60 seconds later,
		/// stopped: 60 seconds are added up, the clock is stopped, and the record is stored once.
		/// </summary>
		[Fact]
		public void ZeiterfassungStartenUndStoppen()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9102, 10m, 0m);
			Fenvito.Dal.Schema.FertigungsauftragpositionzeiterfassungTable tab = Fenvito.Dal.Schema.Tables.Fertigungsauftragpositionzeiterfassung;
			Zeiterfassung z = new Zeiterfassung(ag, 7, 0);

			z.StarteTSLohn();
			// The clock was started a minute ago.
			Db.nonquery("UPDATE " + tab.TableName + " SET " + tab.DatetimeStartTSLohn.ColumnName + "=" + tab.DatetimeStartTSLohn.ColumnName + " - INTERVAL 60 SECOND WHERE " + tab.FapzID.ColumnName + "=" + z.ID);
			z = new Zeiterfassung(z.ID);
			Assert.True(z.TSLohnRunning);
			z.StoppeTSLohn();

			Zeiterfassung gelesen = new Zeiterfassung(Zeiterfassung.GetID(ag.ID, 7, 0));
			Assert.False(gelesen.TSLohnRunning);
			Assert.InRange(gelesen.TSLohnNichtAbgeschlossen, 60, 61);
		}

		/// <summary>
		/// J20: 30 minutes of setup on a machine the operation doesn't list, without asking: the
		/// machine's own setup rate of 72 per hour gives 36.00.
		/// </summary>
		[Fact]
		public void NachkalkulationRüstkosten()
		{
			Db.nonquery("INSERT IGNORE INTO einheit (EinheitID, aKurzzeichen, aBezeichnung, eKategorie) VALUES (11, 'min', 'Minuten', 2)");
			PPS.Planung.Technologien.TechnologiePosition tp = PPSPlanungTests.NeueTechnologie("T-9104", 1, 10).Positioncollection[0];
			PPS.Ressourcen.Maschine m = new PPS.Ressourcen.Maschine();
			m.Kostenobjekt.KostenTA = 72m;

			decimal kosten = PPS.Fertigungsaufträge.Kalkulation.NachKalkulation.GetRüstKostenForRessource(
				new WertEinheit(30m, Einheiten.GetEinheitByID(11)), tp, m, true);

			Assert.Equal(36m, kosten);
		}

		/// <summary>Post-calculation is for single resources: a team is refused.</summary>
		[Fact]
		public void NachkalkulationNurAtomareRessourcen()
		{
			User u = Datenbank.User;
			PPS.Planung.Technologien.TechnologiePosition tp = PPSPlanungTests.NeueTechnologie("T-9105", 1, 10).Positioncollection[0];
			PPS.Ressourcen.ArbeitskraftGruppe team = new PPS.Ressourcen.ArbeitskraftGruppe();

			Assert.Throws<ApplicationException>(() => PPS.Fertigungsaufträge.Kalkulation.NachKalkulation.GetFixeKostenForRessource(tp, team, true));
		}
	}
}
