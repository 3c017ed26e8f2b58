using System;
using Benutzerverwaltung;
using PIMModul;
using Xunit;

namespace Fenvito.Tests
{
	public class PIMModulTests
	{
		[Fact]
		public void TerminWirdMitUhrzeitGespeichert()
		{
			User u = Datenbank.User;
			Termin t = new Termin(u);
			t.Betreff = "Besprechung";
			t.TerminBeginn = new DateTime(2024, 5, 2, 10, 0, 0);
			t.TerminEnde = new DateTime(2024, 5, 2, 11, 0, 0);
			t.OhneUhrzeit = false;
			t.Save();

			Assert.Equal("2024-05-02 10:00:00", u.Datenbankverbindung.gettext("SELECT DATE_FORMAT(dateUhrzeit,'%Y-%m-%d %H:%i:%s') FROM termine WHERE TerminID=" + t.ID));
			Termin geladen = new Termin(u, t.ID);
			Assert.Equal("Besprechung", geladen.Betreff);
			Assert.Equal(new DateTime(2024, 5, 2, 11, 0, 0), geladen.TerminEnde);
		}

		[Fact]
		public void ZugesandterTerminErscheintBeimEmpfänger()
		{
			User u = Datenbank.User;
			Termin t = new Termin(u);
			t.Betreff = "Weitergeleitet";
			t.Save();
			SendenAn s = new SendenAn(t.ID, u.ID + 1000, u.ID);

			SendenAn.ZusendungsTermin[] liste = SendenAn.GetTerminzusendungen();
			Assert.Contains(liste, z => z.ID == t.ID && z.Betreff == "Weitergeleitet");

			// Once the recipient has seen it, it goes back to the sender, not to the recipient.
			s.angeschaut = true;
			s.Save();
			Assert.DoesNotContain(SendenAn.GetTerminzusendungen(), z => z.ID == t.ID);
		}
	}
}
