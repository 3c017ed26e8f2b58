using System.Windows.Forms;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>The order search (022 Fertigungsaufträge): the panel the order list window shows, unlicensed.</summary>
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

		/// <summary>
		/// An order with a tool position (KomponentenID the ID of the tool its operation's resource
		/// list creates from the tool's header): loaded, the position shows the tool's number and
		/// name; the search by that tool finds the order.
		/// </summary>
		[Fact]
		public void AuftragMitWerkzeugNachWerkzeugFinden()
		{
			DB_Connection db = Datenbank.User.Datenbankverbindung;
			PPS.Ressourcen.Werkzeug wz = new PPS.Ressourcen.Werkzeug();
			wz.Nummer = "WZ-2801";
			wz.Bezeichnung = "Biegestempel";
			wz.Save();
			int id = PPSFertigungsauftragTests.NeuerAuftrag(9310, FertigungsauftragStatus.Erstellt.ID);
			int technologie = db.InsertValues_ID("Technologie", new Parameter("aTechnologieNummer", "T-9310"), new Parameter("aBezeichnung", "Winkel"), new Parameter("KopieNummer", 1));
			db.nonquery("UPDATE fertigungsauftrag SET TechnologieID = @t, bFertigungsauftragTyp = @typ WHERE AuftragID = @id", new Parameter("t", technologie), new Parameter("typ", (int)FertigungsauftragTyp.Auftrag), new Parameter("id", id));
			int haupt = System.Convert.ToInt32(db.gettext("SELECT PositionID FROM Fertigungsauftragsposition WHERE AuftragID = @id AND OberPositionID IS NULL", new Parameter("id", id)));
			PPSFertigungsauftragTests.Position(id, haupt, PPS.Planung.Technologien.PositionsTyp.Werkzeuge.ID, "1.2", PPS.Ressourcen.RessourcenFactory.CreateRessource(wz.RessourcenHeaderID).ID, 1m);

			FertigungsauftragPosition werkzeug = null;
			foreach (FertigungsauftragPosition fap in new Fertigungsauftrag(id).HauptPosition.UnterPositionen)
				if (fap.Typ == PPS.Planung.Technologien.PositionsTyp.Werkzeuge)
					werkzeug = fap;
			Assert.Equal("WZ-2801|Biegestempel", werkzeug.KomponentenNummer + "|" + werkzeug.Bezeichnung);

			using (FertigungsauftragSuchPanel panel = new FertigungsauftragSuchPanel())
			{
				System.Reflection.BindingFlags privat = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				ListView liste = (ListView)typeof(FertigungsauftragSuchPanel).GetField("vlvSearchResults", privat).GetValue(panel);
				PPS.RessourcenPicker ressource = (PPS.RessourcenPicker)typeof(FertigungsauftragSuchPanel).GetField("ucRessource", privat).GetValue(panel);
				ressource.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Werkzeug;
				ressource.Ressource = wz;
				panel.SuchStatiAuswählen(new int[] { FertigungsauftragStatus.Erstellt.ID });
				panel.SucheBeginnen();
				Assert.Single(liste.Items);
				Assert.Equal(id, System.Convert.ToInt32(liste.Items[0].Tag));
			}
		}

		/// <summary>
		/// The search by material: an order whose technology takes M-9311 as a
		/// position's material and an order without it; M-9311 typed in the panel's article field (no
		/// user set on it, as its designer leaves it) and left: the search finds the first order only.
		/// </summary>
		[Fact]
		public void AuftragNachMaterialFinden()
		{
			DB_Connection db = Datenbank.User.Datenbankverbindung;
			int mit = PPSFertigungsauftragTests.NeuerAuftrag(9311, FertigungsauftragStatus.Erstellt.ID);
			int ohne = PPSFertigungsauftragTests.NeuerAuftrag(9312, FertigungsauftragStatus.Erstellt.ID);
			int variante = db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "M-9311"), new Parameter("aBez", "Rundstahl"));
			foreach (int id in new int[] { mit, ohne })
			{
				int technologie = db.InsertValues_ID("Technologie", new Parameter("aTechnologieNummer", "T-" + id), new Parameter("aBezeichnung", "Welle"), new Parameter("KopieNummer", 1));
				int pos = db.InsertValues_ID("TechPosition", new Parameter("TechnologieID", technologie), new Parameter("PosNummer", 10));
				if (id == mit)
					db.InsertValues_ID("TechPosMatZuordnung", new Parameter("TechPosID", pos), new Parameter("VariantenID", variante), new Parameter("ObertechnologieID", technologie));
				db.nonquery("UPDATE fertigungsauftrag SET TechnologieID = @t, bFertigungsauftragTyp = @typ WHERE AuftragID = @id", new Parameter("t", technologie), new Parameter("typ", (int)FertigungsauftragTyp.Auftrag), new Parameter("id", id));
			}

			using (FertigungsauftragSuchPanel panel = new FertigungsauftragSuchPanel())
			{
				System.Reflection.BindingFlags privat = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				ListView liste = (ListView)typeof(FertigungsauftragSuchPanel).GetField("vlvSearchResults", privat).GetValue(panel);
				ArtikelModul.ArtikelPicker material = (ArtikelModul.ArtikelPicker)typeof(FertigungsauftragSuchPanel).GetField("ucMaterial", privat).GetValue(panel);
				material.Text = "M-9311";
				typeof(ArtikelModul.ArtikelPicker).GetMethod("OnValidating", privat).Invoke(material, new object[] { new System.ComponentModel.CancelEventArgs() });
				panel.SuchStatiAuswählen(new int[] { FertigungsauftragStatus.Erstellt.ID });
				panel.SucheBeginnen();
				Assert.Single(liste.Items);
				Assert.Equal(mit, System.Convert.ToInt32(liste.Items[0].Tag));
			}
		}

		/// <summary>
		/// The order search's kept settings: the panel set up as the order window does without a preset
		/// (no kept search yet: archived orders unchecked); the user checks "archiviert" and then
		/// "Einstellungen speichern"; the panel of the next order window starts with archived orders
		/// checked and the settings kept; unchecked there, they are dropped.
		/// </summary>
		[Fact]
		public void SucheinstellungenBleibenErhalten()
		{
			DB_Connection db = Datenbank.User.Datenbankverbindung;
			System.Reflection.BindingFlags privat = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			System.Func<FertigungsauftragSuchPanel, string, CheckBox> feld = (p, name) => (CheckBox)typeof(FertigungsauftragSuchPanel).GetField(name, privat).GetValue(p);
			using (FertigungsauftragSuchPanel panel = new FertigungsauftragSuchPanel())
			{
				panel.SuchStatiAuswählen(null);
				Assert.False(feld(panel, "cbArchiviert").Checked);
				feld(panel, "cbArchiviert").Checked = true;
				feld(panel, "cbEinstellungenSpeichern").Checked = true;
			}
			using (FertigungsauftragSuchPanel panel = new FertigungsauftragSuchPanel())
			{
				panel.SuchStatiAuswählen(null);
				Assert.True(feld(panel, "cbArchiviert").Checked);
				Assert.True(feld(panel, "cbEinstellungenSpeichern").Checked);
				// Unchecked again, nothing is kept for the next window.
				feld(panel, "cbEinstellungenSpeichern").Checked = false;
			}
			Assert.Equal("0", db.gettext("SELECT COUNT(*) FROM fertigungsauftragsucheinstellungen"));
		}
	}
}
