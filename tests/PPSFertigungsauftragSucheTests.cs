using System.Windows.Forms;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>The order search (022 Fertigungsauftr_ge, issue 15): the panel the order list window shows, unlicensed.</summary>
	public class PPSFertigungsauftragSucheTests
	{
		/// <summary>An order of a technology copy, searched by its number: found under its status Erstellt, not under Eingesteuert.</summary>
		[Fact]
		public void AuftragNachNummerUndStatusFinden()
		{
			DB_Connection db = Datenbank.User.Datenbankverbindung;
			int id = PPSFertigungsauftragTests.NeuerAuftrag(9309, FertigungsauftragStatus.Erstellt.ID);
			int technologie = db.InsertValues_ID("Technologie", new Parameter("aTechnologieNummer", "T-9309"), new Parameter("aBezeichnung", "Blechteil"), new Parameter("KopieNummer", 1));
			db.nonquery("UPDATE fertigungsauftrag SET TechnologieID = @t, bFertigungsauftragTyp = @typ WHERE AuftragID = @id", new Parameter("t", technologie), new Parameter("typ", (int)FertigungsauftragTyp.Auftrag), new Parameter("id", id));

			using (FertigungsauftragSuchPanel panel = new FertigungsauftragSuchPanel())
			{
				ListView liste = (ListView)typeof(FertigungsauftragSuchPanel).GetField("vlvSearchResults", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(panel);
				panel.VorauswahlSetzen(false, "9309");
				panel.SuchStatiAuswählen(new int[] { FertigungsauftragStatus.Erstellt.ID });
				panel.SucheBeginnen();
				Assert.Single(liste.Items);
				Assert.Equal(id, System.Convert.ToInt32(liste.Items[0].Tag));

				panel.SuchStatiAuswählen(new int[] { FertigungsauftragStatus.Eingesteuert.ID });
				panel.SucheBeginnen();
				Assert.Empty(liste.Items);
			}
		}
	}
}
