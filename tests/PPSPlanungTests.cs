using Benutzerverwaltung;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	public class PPSPlanungTests
	{
		/// <summary>
		/// J1: a new operation with 10 min setup and no resource saves with the hint
		/// "times but no resources": Flags = saved (1) | KEINERESSOURCEN (64); reloaded by its number it has the same setup time.
		/// </summary>
		[Fact]
		public void ArbeitsgangSpeichernMitHinweis()
		{
			User user = Datenbank.User;
			Arbeitsgang ag = new Arbeitsgang();
			ag.Nummer = "AG-10";
			ag.Bezeichnung = "Drehen";
			ag.CanEigen = true;
			ag.Eigenleistung.Zeitobjekt.TA = new WertEinheit(10, new Einheit("Minute", EinheitKategorie.Zeit, 1));
			ag.Eigenleistung.Modified = true;

			ArbeitsgangNotValidException hinweis = ag.Save(true);

			Assert.NotNull(hinweis);
			Assert.Equal(1 | Arbeitsgang.KEINERESSOURCEN, hinweis.Flags);
			Arbeitsgang geladen = new Arbeitsgang("AG-10");
			Assert.Equal(10M, geladen.Eigenleistung.Zeitobjekt.TA.Wert);
		}

		/// <summary>
		/// J10: scrap added (10 + 2, +5 % → 12.6, up to 13) and taken off ((10 - 2) × 0.95 = 7.6, down to 7; never
		/// below 0); an operation's target for lot 100, quantity 200, 3 needed per 2 processed plus 1 fixed: 2 × 1.5 + 1 = 4.
		/// </summary>
		[Fact]
		public void Mengenverrechnung()
		{
			Assert.Equal(13M, MengenVerrechner.CalcSollMenge(10, 2, 5));
			Assert.Equal(7M, MengenVerrechner.CalcRestMenge(10, 2, 5));
			Assert.Equal(0M, MengenVerrechner.CalcRestMenge(10, 12, 0));
			Einheit stück = new Einheit("Stück", EinheitKategorie.Menge, 1);
			Assert.Equal(4M, MengenVerrechner.ArbeitsgangSollMengeBerechnen(new WertEinheit(100, stück), new WertEinheit(200, stück),
				new WertEinheit(2, stück), new WertEinheit(3, stück), 1, new WertEinheit(0, stück), 0, true));
		}
	}
}
