using System;
using System.Reflection;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using Terminal;
using Terminal.BaseForm;
using Terminal.Steuerelemente;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Xunit;

namespace Fenvito.Tests
{
	public class TerminalTests
	{
		private static object Feld(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static object Rufe(Type t, object o, string methode, params object[] args)
		{
			return t.GetMethod(methode, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		/// <summary>Presses a key of the on-screen keyboard.</summary>
		private static void Drücke(TastaturPanel panel, string taste)
		{
			Rufe(typeof(Control), Feld(panel, taste), "OnClick", EventArgs.Empty);
		}

		private static void Lizenzen_(string rows)
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM Lizenzen WHERE LizenzCode<>0; DELETE FROM Aktive_Lizenzen;" + rows, "mandanten");
			Assert.True(Lizenzen.Init(new User2(u.Datenbankverbindung, u.Username, u.ID, u.VerbindungsID, u.LoginTime, u.Mandant)));
			((FenvitoDataTable)typeof(Lizenzen).GetField("zdt", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Resync();
		}

		[Fact]
		public void StartmenüGibtLeitstandNurMitAllenLizenzenFrei()
		{
			// Terminal bought, capacity planning not: both planning buttons stay off.
			Lizenzen_("INSERT INTO Lizenzen (LizenzCode,Programm,Lizenzen,aBezeichnung) VALUES (" + (int)LizenzTyp.Terminal + ",1,2,'Terminal');");
			using (TerminalOptionenForm f = new TerminalOptionenForm(true))
			{
				Assert.True(f.Hauptmenüaufruf);
				Assert.True(((Button)Feld(f, "buBDE")).Enabled);
				Assert.False(((Button)Feld(f, "buManLeit")).Enabled);
				Assert.False(((Button)Feld(f, "buAutLeit")).Enabled);

				// Operating-data capture opens the terminal's BDE screen.
				Rufe(typeof(TerminalOptionenForm), f, "buBDE_Click", f, EventArgs.Empty);
				TerminalForm bde = null;
				foreach (Form offen in Application.OpenForms)
					bde = offen as TerminalForm ?? bde;
				Assert.NotNull(bde);
				bde.Close();
			}

			Lizenzen_("INSERT INTO Lizenzen (LizenzCode,Programm,Lizenzen,aBezeichnung) VALUES (" + (int)LizenzTyp.Terminal + ",1,2,'Terminal'),("
				+ (int)LizenzTyp.PPS_KpzPlanung + ",1,1,'PPS / Kapaz.planung');");
			using (TerminalOptionenForm f = new TerminalOptionenForm())
			{
				Assert.False(f.Hauptmenüaufruf);
				Assert.True(((Button)Feld(f, "buManLeit")).Enabled);
				Assert.True(((Button)Feld(f, "buAutLeit")).Enabled);
			}
		}

		[Fact]
		public void TastaturFügtAmCursorEinUndLöscht()
		{
			using (TastaturPanel panel = new TastaturPanel())
			using (TextBox tb = new TextBox())
			{
				// The first key after handover types at the end, not over the selected text.
				tb.Text = "AB";
				panel.TextBox = tb;
				Drücke(panel, "wertButton1");
				Assert.Equal("AB1", tb.Text);

				tb.Text = "ABCDE";
				tb.SelectionStart = 1;
				tb.SelectionLength = 2;
				Drücke(panel, "wertButton40");
				Assert.Equal("AXDE", tb.Text);
				Assert.Equal(2, tb.SelectionStart);

				// Backspace removes the character before the caret; at the start it removes nothing.
				Drücke(panel, "wertButton13");
				Assert.Equal("ADE", tb.Text);
				Assert.Equal(1, tb.SelectionStart);
				Drücke(panel, "wertButton13");
				Drücke(panel, "wertButton13");
				Assert.Equal("DE", tb.Text);
				Assert.Equal(0, tb.SelectionStart);
			}
		}

		[Fact]
		public void ArbeitsgängeNachFührenderNummerSortiert()
		{
			using (TerminalArbeitsgangPicker picker = new TerminalArbeitsgangPicker())
			{
				Func<string, string, bool> kleiner = (a, b) => (bool)Rufe(typeof(TerminalArbeitsgangPicker), picker, "istKleinerAls", a, b);
				// 10 < 20a < 100: only the leading digits count.
				Assert.True(kleiner("10", "20a"));
				Assert.True(kleiner("20a", "100"));
				Assert.False(kleiner("100", "20a"));
				Assert.False(kleiner("20a", "20"));
				// No leading digit counts as 0; a number too long for int compares as not smaller.
				Assert.True(kleiner("X", "5"));
				Assert.False(kleiner("1", "99999999999"));
			}
		}

		[Fact]
		public void EingetretenesEinheitenfeldWirdAktiv()
		{
			using (ErfassenEinheitenControl a = new ErfassenEinheitenControl { Name = "ucA" })
			using (ErfassenEinheitenControl b = new ErfassenEinheitenControl { Name = "ucB" })
			{
				Rufe(typeof(ErfassenEinheitenControl), a, "OnEnter", EventArgs.Empty);
				Assert.True(a.IsAktiv);
				Rufe(typeof(ErfassenEinheitenControl), b, "OnEnter", EventArgs.Empty);
				Assert.True(b.IsAktiv);
				Assert.False(a.IsAktiv);
				Assert.True(a.WurdeVerlassen);
				Assert.Equal(System.Drawing.Color.White, a.BackColor);
				Assert.Equal(System.Drawing.Color.LightYellow, b.BackColor);
			}
		}

		private class Satz : IDatensatz
		{
			public int Markiert;
			public int ID { get { return 0; } }
			public bool Modified { get { return Markiert > 0; } }
			public bool IsNew { get { return false; } }
			public void SetModified() { Markiert++; }
			public void Save() { }
		}

		private class Maske : TerminalBaseForm
		{
			public readonly Satz Satz = new Satz();
			public readonly TextBox Feld = new TextBox { Text = "alt" };
			public readonly CheckBox Haken = new CheckBox { Checked = true };
			public readonly Control Änderbar = new Änderbares();

			public Maske() : base(LizenzTyp.Terminal, "80")
			{
				Panel p = new Panel();
				p.Controls.Add(Feld);
				p.Controls.Add(Haken);
				Controls.Add(p);
				Controls.Add(Änderbar);
				ChangedHandlerInstallieren(this);
			}

			protected override IDatensatz Datensatz { get { return Satz; } }

			public void Leeren() { LeereMaskeLaden(this); }

			public bool Editiermodus { set { editiermodus = value; } }
		}

		private class Änderbares : Control, IContentchangeableControl
		{
			public event EventHandler ContentChanged;
			public void Ändern() { ContentChanged(this, EventArgs.Empty); }
		}

		[Fact]
		public void TerminalmaskeLeertFelderUndMerktÄnderungen()
		{
			Assert.NotNull(Datenbank.User);
			using (Maske m = new Maske())
			{
				m.Leeren();
				Assert.Equal("", m.Feld.Text);
				Assert.False(m.Haken.Checked);

				// Outside edit mode a change is not a change of the record; inside, it marks it once.
				((Änderbares)m.Änderbar).Ändern();
				Assert.Equal(0, m.Satz.Markiert);
				m.Editiermodus = true;
				((Änderbares)m.Änderbar).Ändern();
				((Änderbares)m.Änderbar).Ändern();
				Assert.Equal(1, m.Satz.Markiert);
			}
		}
	}
}
