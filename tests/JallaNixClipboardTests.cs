using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using JallaNix.Clipboard;
using Xunit;

namespace Fenvito.Tests
{
	public class JallaNixClipboardTests
	{
		private static int AndererBenutzer()
		{
			Datenbank.Sql("INSERT IGNORE INTO User (aUsername) VALUES ('anderer');", Datenbank.Tenant);
			return Convert.ToInt32(Datenbank.User.Datenbankverbindung.gettext("SELECT UserID FROM User WHERE aUsername='anderer'"));
		}

		/// <summary>
		/// The notebook window (licensed, made as the tests make licensed windows) builds its controls
		/// (its designer, the first step of its constructor) and shows: its date field takes the
		/// designer's latest date, 9999-01-01, which Mono's picker can't show.
		/// </summary>
		[Fact]
		public void NotizbuchFensterÖffnet()
		{
			User u = Datenbank.User;
			using (ClipboardFormular f = PPSRessourcenTests.Fenster<ClipboardFormular>())
			{
				typeof(ClipboardFormular).GetMethod("InitializeComponent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, null);
				f.Show();
				Assert.True(f.Visible);
			}
		}

		[Fact]
		public void NotizSpeichernFindenUndLöschen()
		{
			User u = Datenbank.User;
			int anderer = AndererBenutzer();
			Datenbank.Sql("DELETE FROM clipboard; INSERT INTO clipboard (Nummer,dateDatum,BearbeiterID,aBetreff,aNotiz,bPrivat) VALUES "
				+ "(7,NOW()," + anderer + ",'Test fremd privat','x',1),(8,NOW()," + anderer + ",'Test fremd öffentlich','y',0);", Datenbank.Tenant);

			MyClipboard c = new MyClipboard();
			c.User = u;
			c.Set_New(true);
			c.Betreff = "Test";
			c.Notiz = "Hallo";
			c.Private = true;
			c.Save();

			IList row = u.Datenbankverbindung.getSingleRow("SELECT Nummer, BearbeiterID, bPrivat, aNotiz FROM clipboard WHERE ClipboardID=" + c.newid);
			Assert.Equal(9, Convert.ToInt32(row[0]));
			Assert.Equal(u.ID, Convert.ToInt32(row[1]));
			Assert.True(Convert.ToBoolean(row[2]));
			Assert.StartsWith(@"{\rtf", row[3].ToString());

			// By subject: my private note and the other user's public one, never his private one.
			ArrayList found = c.Load(u, "Test");
			Assert.Equal(2, found.Count);
			Assert.Equal("Test fremd öffentlich", ((MyClipboard)found[0]).Betreff);
			MyClipboard mine = (MyClipboard)found[1];
			Assert.Equal(9, mine.Nummer);
			Assert.True(mine.Private);
			Assert.Contains("Hallo", mine.Notiz);
			// Private ones: mine alone.
			Assert.Equal(9, ((MyClipboard)Assert.Single(c.Load(u, true))).Nummer);

			c.delid = c.newid;
			c.Delete();
			Assert.Equal("0", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM clipboard WHERE ClipboardID=" + c.newid));
		}

		[Fact]
		public void SuchpanelZeigtFremdePrivateNotizenNicht()
		{
			User u = Datenbank.User;
			int anderer = AndererBenutzer();
			Datenbank.Sql("DELETE FROM clipboard; INSERT INTO clipboard (Nummer,dateDatum,BearbeiterID,aBetreff,aNotiz,bPrivat) VALUES "
				+ "(1,NOW()," + anderer + ",'Urlaub fremd','x',1),(2,NOW()," + anderer + ",'Urlaub alle','y',0),(3,NOW()," + u.ID + ",'Urlaub meins','z',1);", Datenbank.Tenant);

			using (ClipboardSuchPanel p = new ClipboardSuchPanel())
			{
				p.CreateControl();
				p.tbSuchbegriff.Text = "Urlaub*";
				Assert.Equal(2, p.lvNotizen.Items.Count);
				Assert.NotNull(p.lvNotizen.FindByTag(Convert.ToInt32(u.Datenbankverbindung.gettext("SELECT ClipboardID FROM clipboard WHERE Nummer=3"))));
				Assert.Null(p.lvNotizen.FindByTag(Convert.ToInt32(u.Datenbankverbindung.gettext("SELECT ClipboardID FROM clipboard WHERE Nummer=1"))));
				// Both rows picked: the first one's note is read.
				foreach (ListViewItem i in p.lvNotizen.Items)
					i.Selected = true;
				Assert.Equal(Convert.ToInt32(p.lvNotizen.SelectedItems[0].Tag), p.newid);
			}
		}
	
		[Fact]
		public void GewählteNotizÄndern()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM clipboard; INSERT INTO clipboard (Nummer,dateDatum,BearbeiterID,aBetreff,aNotiz,bPrivat) VALUES "
				+ "(4,'2026-03-01'," + u.ID + ",'alt','x',1);", Datenbank.Tenant);

			// As the notebook does when a note is picked in the list: loaded by its number.
			MyClipboard c = new MyClipboard("4");
			c.Betreff = "Chef's Notiz";
			c.Notiz = @"C:\Ablage";
			c.Private = false;
			c.Save();

			IList row = u.Datenbankverbindung.getSingleRow("SELECT aBetreff, bPrivat, dateDatum, aNotiz FROM clipboard WHERE Nummer=4");
			Assert.Equal("Chef's Notiz", row[0]);
			Assert.False(Convert.ToBoolean(row[1]));
			Assert.Equal(new DateTime(2026, 3, 1), Convert.ToDateTime(row[2]));
			Assert.Contains(@"C:\\Ablage", row[3].ToString());

			// Loaded by its date (another user's private note of that day is not among them) and changed again.
			Datenbank.Sql("INSERT INTO clipboard (Nummer,dateDatum,BearbeiterID,aBetreff,aNotiz,bPrivat) VALUES (5,'2026-03-01'," + AndererBenutzer() + ",'fremd','y',1);", Datenbank.Tenant);
			MyClipboard amTag = (MyClipboard)Assert.Single(c.Load(u, new DateTime(2026, 3, 1)));
			amTag.Betreff = "neu";
			amTag.Save();
			Assert.Equal("neu", u.Datenbankverbindung.gettext("SELECT aBetreff FROM clipboard WHERE Nummer=4"));
		}
	}
}
