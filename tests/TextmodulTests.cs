using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Benutzerverwaltung;
using Textmodul;
using WindowsControlLibrary;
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

		/// <summary>
		/// The text-block window (licensed, made as its constructor makes it), shown: a block picked,
		/// Bearbeiten, its name changed, another row picked and the save question answered Yes: the
		/// change is stored and the picked block shown.
		/// </summary>
		[Fact]
		public void TextbausteinÄndernUndAnderenWählen()
		{
			User u = Datenbank.User;
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			TextBaustein[] bausteine = { new TextBaustein(u) { TextNr = "T7", Bezeichnung = "Gruß" }, new TextBaustein(u) { TextNr = "T8", Bezeichnung = "Dank" } };
			foreach (TextBaustein b in bausteine)
				b.Save();
			Type t = typeof(TextModulFormular);
			using (TextModulFormular f = TextModulFenster())
			{
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				TextModulSuchPanel suche = (TextModulSuchPanel)feld("suchPanel");
				Action<TextBaustein> wählen = b =>
				{
					suche.TextModuleListView.SelectedItems.Clear();
					suche.TextModuleListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == b.ID).Selected = true;
				};
				wählen(bausteine[0]);
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				((TextBox)feld("tbBezeichnung")).Text = "Grußformel";
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == DialogResult.None, m => m.DialogResult = DialogResult.Yes, () => wählen(bausteine[1]));
				Assert.Equal("Dank", ((TextBox)feld("tbBezeichnung")).Text);
			}
			Assert.Equal("Grußformel", new TextBaustein(u, bausteine[0].ID).Bezeichnung);
		}

		/// <summary>
		/// The text-block window made as its constructor makes it and shown: the text
		/// field lies inside its page beneath the three fields, and keeps its margins in the page as
		/// the window grows.
		/// </summary>
		[Fact]
		public void TextfeldInSeinerSeite()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (TextModulFormular f = TextModulFenster())
			{
				Control text = (Control)typeof(TextModulFormular).GetField("riText", alle).GetValue(f);
				Control bezeichnung = (Control)typeof(TextModulFormular).GetField("tbBezeichnung", alle).GetValue(f);
				Func<System.Drawing.Size> rand = () => new System.Drawing.Size(text.Parent.ClientSize.Width - text.Right, text.Parent.ClientSize.Height - text.Bottom);
				System.Drawing.Size vorher = rand();
				Assert.True(text.Parent.ClientRectangle.Contains(text.Bounds) && text.Top >= bezeichnung.Bottom, text.Bounds + " in " + text.Parent.ClientSize);
				f.ClientSize += new System.Drawing.Size(200, 100);
				Assert.Equal(vorher, rand());
			}
		}

		/// <summary>The text-block window (licensed), made as its constructor makes it, shown.</summary>
		private static TextModulFormular TextModulFenster()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(TextModulFormular);
			TextModulFormular f = PPSRessourcenTests.Fenster<TextModulFormular>();
			Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
			t.GetMethod("InitializeComponent", alle).Invoke(f, null);
			TextModulSuchPanel suche = (TextModulSuchPanel)feld("suchPanel");
			t.GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { suche, feld("tcTextModul"), true });
			suche.TextModuleListView.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("lvTextModule_SelectedIndexChanged", alle));
			suche.TextModuleListView.ItemActivate += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("lvTextModule_ItemActivate", alle));
			t.GetMethod("Schützen", alle).Invoke(f, new object[] { true });
			typeof(FenvitoBaseForm).GetMethod("PrepareButtons", alle).Invoke(f, new object[] { false });
			f.Show();
			return f;
		}
	}
}
