using System;
using PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung;
using Xunit;

namespace Fenvito.Tests
{
	public class PPSRessourcenTests
	{
		/// <summary>
		/// J23: machine hour rate, composed in the order of the form's TextboxZuweisung:
		/// 220 days × (1.5 h setup + 6 h processing) = 1650 h; imputed fixed cost 11.80 €/h
		/// plus 5 kWh × 0.25 € energy → 13.05 €/h processing rate, 0.2175 €/min.
		/// </summary>
		[Fact]
		public void MaschinenstundensatzBearbeitung()
		{
			decimal rüsten = MaschinenstundensatzrechnungFormeln.GetRüstzeit(220, 1.5M);
			decimal bearbeiten = MaschinenstundensatzrechnungFormeln.GetBearbeitungszeit(220, 6);
			decimal nutzung = MaschinenstundensatzrechnungFormeln.GetNutzungszeit(rüsten, bearbeiten);
			decimal fix = MaschinenstundensatzrechnungFormeln.GetSummeKalkulatorisch(
				MaschinenstundensatzrechnungFormeln.GetAbschreibungKalkulatorisch(100000, 10000, 8, nutzung),
				MaschinenstundensatzrechnungFormeln.GetZinskostenKalkulatorisch(100000, 6, nutzung),
				MaschinenstundensatzrechnungFormeln.GetInstandhaltungskosten(3300, nutzung),
				MaschinenstundensatzrechnungFormeln.GetRaumkosten(20, 8, nutzung),
				MaschinenstundensatzrechnungFormeln.GetSonstigeKostenFixeKosten(0, nutzung));
			decimal variabel = MaschinenstundensatzrechnungFormeln.GetVariableKostenBearbeitungszeit(
				MaschinenstundensatzrechnungFormeln.GetEnergiekostenBearbeitungszeit(5, 0.25M), 0);
			decimal stundensatz = MaschinenstundensatzrechnungFormeln.GetMaschinenstundensatzBearbeitungszeitKalkulatorisch(fix, variabel);

			Assert.Equal(1650M, nutzung);
			Assert.Equal(13.05M, Math.Round(stundensatz, 4));
			Assert.Equal(0.2175M, Math.Round(MaschinenstundensatzrechnungFormeln.GetMaschinenminutensatzBearbeitungszeitKalkulatorisch(stundensatz), 4));
		}

		[Fact]
		public void MaschinenstundensatzSchrottwertÜberWiederbeschaffungWirdAbgewiesen()
		{
			Assert.Throws<ArgumentException>(() => MaschinenstundensatzrechnungFormeln.GetAbschreibungKalkulatorisch(1000, 2000, 8, 1650));
		}

		[Fact]
		public void MaschinenstundensatzOhneNutzungszeitWirdAbgewiesen()
		{
			Assert.Throws<ArgumentException>(() => MaschinenstundensatzrechnungFormeln.GetNutzungszeit(0, 0));
		}
	}
}
