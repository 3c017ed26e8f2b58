using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using Textmodul;
using Xunit;

namespace Fenvito.Tests
{
	public class TextmodulTests
	{
		[Fact]
		public void TextbausteinSuchenUndWählen()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM Textmodul; DELETE FROM SprachText;"
				+ "INSERT INTO Textmodul (glTextModulID,aTextNr,aCode,aBezeichnung,TexteID) VALUES (1,'T1','GRUSS','Grußformel',5),(2,'T2','ANREDE','Anrede',6);"
				+ "INSERT INTO SprachText (TexteID,SprachID,aText) VALUES (5," + u.Mandant.SprachID + ",'MfG'),(5," + (u.Mandant.SprachID + 1) + ",'Regards');", Datenbank.Tenant);

			using (TextModulSuchPanel p = new TextModulSuchPanel())
			{
				p.User = u;
				p.tbSuche.Text = "GRUSS";
				ListView lv = p.TextModuleListView;
				Assert.Equal(1, lv.Items.Count);
				Assert.Equal(1, lv.Items[0].Tag);
				Assert.Equal(new[] { "T1", "GRUSS", "Grußformel", "MfG" }, new[] { lv.Items[0].SubItems[0].Text, lv.Items[0].SubItems[1].Text, lv.Items[0].SubItems[2].Text, lv.Items[0].SubItems[3].Text });

				// The chosen block hands on its text in the tenant's language.
				Assert.Equal("MfG", new TextBaustein(u, (int)lv.Items[0].Tag).Text);

				// An empty search lists every block, also one without a text.
				p.tbSuche.Text = "";
				Assert.Equal(2, lv.Items.Count);
			}
		}
	}
}
