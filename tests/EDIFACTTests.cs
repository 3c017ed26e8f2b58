using System.Text;
using System.Windows.Forms;
using Benutzerverwaltung;
using EDIFACT;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	public class EDIFACTTests
	{
		/// <summary>J19: a transaction is stored with its interchange and read back whole.</summary>
		[Fact]
		public void TransaktionSpeichernUndLaden()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM edifacttransaktionen;", Datenbank.Tenant);
			byte[] interchange = Encoding.UTF8.GetBytes("<profil><name>R1</name></profil>");
			Transaktion t = new Transaktion();
			t.Nummer = "T-1";
			t.Bezeichnung = "Bestellungen März";
			t.ErstellDatum = new FenvitoDate(new System.DateTime(2024, 3, 20));
			t.Status = 'D';
			t.ProfilID = 3;
			t.KundenID = "10001";
			t.DateiName = "orders.edi";
			t.Interchange = interchange;
			t.Log = "";
			t.Save();

			Transaktion geladen = new Transaktion(t.ID);
			Assert.Equal("T-1", geladen.Nummer);
			Assert.Equal('D', geladen.Status);
			Assert.Equal(3, geladen.ProfilID);
			Assert.Equal("10001", geladen.KundenID);
			// The whole blob comes back, its closing '>' included, so it loads as XML again.
			Assert.Equal(interchange, geladen.Interchange);
		}

		/// <summary>J18: the interface paths linked to a message type, grouped by their first path part.</summary>
		[Fact]
		public void SchnittstellenEinesNachrichtentyps()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM schnittstellendefinition; DELETE FROM edifactschnittstelle; DELETE FROM edifactmessage;"
				+ "INSERT INTO edifactmessage (aTyp,aVersion) VALUES ('ORDERS','D96A'),('INVOIC','D96A');"
				+ "INSERT INTO schnittstellendefinition (SchnittstellendefinitionID,aBezeichner,aInternebezeichnung,aBeschreibung) VALUES"
				+ " (1,'Nummer','EinkaufsBeleg\\\\BelegNummer','Belegnummer'),(2,'Datum','EinkaufsBeleg\\\\BelegDatum','Belegdatum'),(3,'Firma','Kunde\\\\Firma','');"
				+ "INSERT INTO edifactschnittstelle (SchnittstellenID,aNachrichtentyp,aNachrichtenversion) VALUES (1,'ORDERS','D96A'),(2,'ORDERS','D96A'),(3,'INVOIC','D96A');",
				Datenbank.Tenant);

			TreeListViewItem root = new EdifactSchnittstelle("ORDERS", "D96A").Elemente;

			Assert.Equal(1, root.Items.Count);
			TreeListViewItem gruppe = root.Items[0];
			Assert.Equal("EinkaufsBeleg", gruppe.SubItems[0].Text);
			Assert.Equal(2, gruppe.Items.Count);
			Assert.Equal("Nummer", gruppe.Items[0].SubItems[0].Text);
			Assert.Equal("1", gruppe.Items[0].SubItems[1].Text);
			Assert.Equal("Belegdatum", gruppe.Items[1].Tag);
		}

		/// <summary>J19: a date element is written in the format its qualifier code names.</summary>
		[Fact]
		public void DatumNachQualifierFormatieren()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM edifactqualifier;"
				+ "INSERT INTO edifactqualifier (aCode,aVersion,bLobqualifier) VALUES ('2379','D96A',"
				+ "'<qualifier><values><value id=\"102\">CCYYMMDD</value><value id=\"203\">CCYYMMDDHHMM</value></values></qualifier>');",
				Datenbank.Tenant);
			EdifactFunktionen f = new EdifactFunktionen();

			Assert.Equal("202403051407", f.DatumFormatieren("2024-03-05 14:07:09", "203", "2379", "D96A"));
			// A code the qualifier does not list falls back to CCYYMMDD.
			Assert.Equal("20240305", f.DatumFormatieren("2024-03-05 14:07:09", "999", "2379", "D96A"));
		}
	}
}
