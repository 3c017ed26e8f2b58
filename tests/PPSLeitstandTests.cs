using System;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>The manual control centre (022_PPS/src/Planung/Kapazit_tsplanung/LeitstandEinzelfertigung), survey pps-planung.md J20–J23.</summary>
	public class PPSLeitstandTests
	{
		private static DB_Connection Db
		{
			get { return Datenbank.User.Datenbankverbindung; }
		}

		/// <summary>An assignment on machine 1 with all day rates 1, from Monday 2027-01-04 08:00 local for 480 net minutes, stored.</summary>
		private static LEFzuordnung ZuordnungMontag(Benutzerverwaltung.User u)
		{
			LEFzuordnung lefz = new LEFzuordnung(null, LeitstandEFNutzereinstellungen.GetNutzereinstellungen(u.ID));
			lefz.LefMaschineID = 1;
			lefz.Bezeichnung = "Drehen";
			lefz.SetStartZeitUTC(new DateTime(2027, 1, 4, 8, 0, 0, DateTimeKind.Local).ToUniversalTime(), LEFzeitberechnung.ÄNDERE_ENDEZEIT);
			lefz.SetRaten(1m, 1m, 1m, 1m, 480, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
			lefz.Save();
			return lefz;
		}

		/// <summary>
		/// J20 (split and join): an assignment Monday 08:00–16:00 (480 net minutes) split at 12:00
		/// gives two stored parts of 240 minutes each, the second from 12:00; joined again, one row
		/// of 480 minutes 08:00–16:00 stays.
		/// </summary>
		[Fact]
		public void ZuordnungTeilenUndVerbinden()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Db.nonquery("DELETE FROM lefzuordnung");
			LEFzuordnung lefz = ZuordnungMontag(u);
			DateTime start = lefz.StartZeitUTC;
			Assert.Equal(start.AddHours(8), lefz.EndeZeitUTC);

			LEFzuordnung zweiter = lefz.TeilenUndSpeichern(start, start.AddHours(4), start.AddHours(8));
			Assert.Equal(240, lefz.NettoMinuten);
			Assert.Equal(240, zweiter.NettoMinuten);
			Assert.Equal(start.AddHours(4), zweiter.StartZeitUTC);
			Assert.Equal("2", Db.gettext("SELECT COUNT(*) FROM lefzuordnung"));

			Assert.True(lefz.VerbindenUndSpeichern(zweiter, Bearbeitungstyp.Durchlauf));
			Assert.Equal(480, lefz.NettoMinuten);
			Assert.Equal(start.AddHours(8), lefz.EndeZeitUTC);
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM lefzuordnung"));
		}

		/// <summary>
		/// J21 (workers): every worker gets an entry; a worker who has left is archived and, on
		/// automatic visibility, not counted; one set to "never" is not counted either; the settings
		/// list holds them all.
		/// </summary>
		[Fact]
		public void ArbeitskräfteEintragenUndSichtbarkeit()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Db.nonquery("DELETE FROM lefarbeitskraft");
			int p1 = Db.InsertValues_ID("personal", new Parameter("aName", "Meier"), new Parameter("dateEintritt", new DateTime(2020, 1, 1)));
			int p2 = Db.InsertValues_ID("personal", new Parameter("aName", "Huber"), new Parameter("dateEintritt", new DateTime(2020, 1, 1)), new Parameter("dateAustritt", new DateTime(2021, 1, 1)));
			int rh1 = Db.InsertValues_ID("ressourcenheader", new Parameter("aNummer", "AK-1"), new Parameter("aBezeichnung", "Meier"));
			int rh2 = Db.InsertValues_ID("ressourcenheader", new Parameter("aNummer", "AK-2"), new Parameter("aBezeichnung", "Huber"));
			int ak1 = Db.InsertValues_ID("arbeitskraft", new Parameter("PersID", p1), new Parameter("RessourcenHeaderID", rh1));
			int ak2 = Db.InsertValues_ID("arbeitskraft", new Parameter("PersID", p2), new Parameter("RessourcenHeaderID", rh2));

			LEFarbeitskraftCollection.NeueArbeitskräfteEintragen();
			LEFarbeitskraftCollection.NeueArbeitskräfteEintragen();
			LEFarbeitskraftCollection sichtbar = new LEFarbeitskraftCollection();
			sichtbar.LadeEinträge(false);
			LEFarbeitskraft meier = sichtbar.Find(a => a.ArbeitskraftID == ak1);
			Assert.Equal("AK-1", meier.ArbeitskraftNr);
			Assert.Equal(p1, sichtbar.Arbeitskräfte.Find(a => a.ID == ak1).PersonalID);
			Assert.DoesNotContain(sichtbar, a => a.ArbeitskraftID == ak2);

			meier.Sichtbarkeit = LEFsichtbarkeit.NIE;
			meier.Save();
			sichtbar.LadeEinträge(false);
			Assert.DoesNotContain(sichtbar, a => a.ArbeitskraftID == ak1);

			LEFarbeitskraftCollection alle = new LEFarbeitskraftCollection();
			alle.LadeEinträge(true);
			Assert.Equal(1, alle.FindAll(a => a.ArbeitskraftID == ak1).Count);
			Assert.True(alle.Find(a => a.ArbeitskraftID == ak2).Archiv);
		}
	}
}
