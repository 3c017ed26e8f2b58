using Benutzerverwaltung;
using PPS.Planung.Arbeitsgänge;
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
	}
}
