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
		/// <summary>
		/// Looks the field up on the runtime type of o. If no such field exists, GetField returns
		/// null and the GetValue call throws NullReferenceException.
		/// </summary>
		private static object Feld(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// The type is passed in separately, so protected methods declared on a base class, such as
		/// Control.OnClick, can also be called.
		/// </summary>
		private static object Rufe(Type t, object o, string methode, params object[] args)
		{
			return t.GetMethod(methode, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		/// <summary>Presses a key of the on-screen keyboard.</summary>
		private static void Drücke(TastaturPanel panel, string taste)
		{
			// The key is a private button field of the panel. Its OnClick raises Click as a real
			// press would.
			Rufe(typeof(Control), Feld(panel, taste), "OnClick", EventArgs.Empty);
		}

		/// <summary>
		/// Deletes every licence except code 0 and all active licences in the "mandanten" database,
		/// then runs the given INSERT. Lizenzen.Init is then run again with a User2 built from the
		/// current user, and the static table zdt is resynced, so forms made afterwards see only
		/// these licences.
		/// </summary>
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
			// The constructor argument true is read back as Hauptmenüaufruf.
			using (TerminalOptionenForm f = new TerminalOptionenForm(true))
			{
				Assert.True(f.Hauptmenüaufruf);
				Assert.True(((Button)Feld(f, "buBDE")).Enabled);
				Assert.False(((Button)Feld(f, "buManLeit")).Enabled);
				Assert.False(((Button)Feld(f, "buAutLeit")).Enabled);
			}

			// Both licences are inserted in one statement with two value rows.
			Lizenzen_("INSERT INTO Lizenzen (LizenzCode,Programm,Lizenzen,aBezeichnung) VALUES (" + (int)LizenzTyp.Terminal + ",1,2,'Terminal'),("
				+ (int)LizenzTyp.PPS_KpzPlanung + ",1,1,'PPS / Kapaz.planung');");
			// The parameterless constructor leaves Hauptmenüaufruf false.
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
				// wertButton1 types "1", so "AB" becomes "AB1".
				Drücke(panel, "wertButton1");
				Assert.Equal("AB1", tb.Text);

				tb.Text = "ABCDE";
				tb.SelectionStart = 1;
				tb.SelectionLength = 2;
				// wertButton40 types "X" over the selection "BC" (start 1, length 2), which gives
				// "A" + "X" + "DE" = "AXDE" with the caret after X, at 2.
				Drücke(panel, "wertButton40");
				Assert.Equal("AXDE", tb.Text);
				Assert.Equal(2, tb.SelectionStart);

				// Backspace removes the character before the caret; at the start it removes nothing.
				Drücke(panel, "wertButton13");
				Assert.Equal("ADE", tb.Text);
				Assert.Equal(1, tb.SelectionStart);
				// The first press removes "A" (caret 1 to 0); the second, at the start, changes
				// nothing.
				Drücke(panel, "wertButton13");
				Drücke(panel, "wertButton13");
				Assert.Equal("DE", tb.Text);
				Assert.Equal(0, tb.SelectionStart);
			}
		}

		[Fact]
		public void TastaturSchreibtImNeuenFeldAmEnde()
		{
			using (TastaturPanel panel = new TastaturPanel())
			using (TextBox erstes = new TextBox())
			using (TextBox zweites = new TextBox())
			{
				panel.TextBox = erstes;
				// Types into the first field, so the panel has already used up its first key
				// before the second field is handed over.
				Drücke(panel, "wertButton1");
				// The next field handed over gets its first key at the end too.
				zweites.Text = "AB";
				panel.TextBox = zweites;
				Drücke(panel, "wertButton40");
				Assert.Equal("ABX", zweites.Text);
			}
		}

		/// <summary>
		/// The picker without any handler attached: an order with one operation (chosen by
		/// itself), then one with two lists only these two; emptied and given the same order
		/// again it lists them again; the operation chosen stays after validating.
		/// </summary>
		[Fact]
		public void ArbeitsgangpickerNachAuftragswechselOhneBehandler()
		{
			// The second order is made with an extra operation "3", so it lists two numbers where
			// the first lists one.
			PPS.Fertigungsaufträge.FertigungsauftragPosition eins = PPSFertigungsauftragTests.AuftragMitArbeitsgang(6272, 10m, 0m);
			PPS.Fertigungsaufträge.FertigungsauftragPosition zwei = PPSFertigungsauftragTests.AuftragMitArbeitsgang(6273, 10m, 0m, "3");
			// Sets fpMengeEF and fpMengeEFWE on the sub-positions of both orders, as the BDE test
			// below does for the operations it expects listed.
			Datenbank.User.Datenbankverbindung.nonquery("UPDATE Fertigungsauftragsposition SET fpMengeEF=10, fpMengeEFWE=fpSollMengeWE WHERE AuftragID IN (@a, @b) AND OberPositionID IS NOT NULL",
				new Parameter("a", eins.FEAuftrag.ID), new Parameter("b", zwei.FEAuftrag.ID));
			// The same instance is handed to the picker twice below.
			PPS.Fertigungsaufträge.Fertigungsauftrag zweiter = new PPS.Fertigungsaufträge.Fertigungsauftrag(6273, false);
			using (TerminalArbeitsgangPicker picker = new TerminalArbeitsgangPicker())
			{
				ComboBox nummern = (ComboBox)Feld(picker, "cobNummer");
				picker.FertAuftr = new PPS.Fertigungsaufträge.Fertigungsauftrag(6272, false);
				// The order has one operation only, and the picker chose it by itself.
				Assert.Equal("2", picker.Nummer);
				picker.FertAuftr = zweiter;
				Assert.Equal(new object[] { "2", "3" }, new System.Collections.ArrayList(nummern.Items).ToArray());
				// Clearing the position first means the same order handed over again must still
				// fill the list.
				picker.FertAuftrPos = null;
				picker.FertAuftr = zweiter;
				Assert.Equal(new object[] { "2", "3" }, new System.Collections.ArrayList(nummern.Items).ToArray());

				picker.SelectPosition("3");
				// The Validating handler is called directly with the picker as sender; the chosen
				// position must stay "3".
				Rufe(typeof(TerminalArbeitsgangPicker), picker, "TerminalArbeitsgangPicker_Validating", picker, new System.ComponentModel.CancelEventArgs());
				Assert.Equal("3", picker.FertAuftrPos.PositionsNummer);
			}
		}

		[Fact]
		public void ArbeitsgängeNachFührenderNummerSortiert()
		{
			using (TerminalArbeitsgangPicker picker = new TerminalArbeitsgangPicker())
			{
				// Calls the picker's private comparison of two operation numbers.
				Func<string, string, bool> kleiner = (a, b) => (bool)Rufe(typeof(TerminalArbeitsgangPicker), picker, "istKleinerAls", a, b);
				// 10 < 20a < 100: only the leading digits count.
				Assert.True(kleiner("10", "20a"));
				Assert.True(kleiner("20a", "100"));
				Assert.False(kleiner("100", "20a"));
				// Equal leading numbers: "20a" is not smaller than "20".
				Assert.False(kleiner("20a", "20"));
				// No leading digit counts as 0; a number too long for int compares as not smaller.
				Assert.True(kleiner("X", "5"));
				Assert.False(kleiner("1", "99999999999"));
			}
		}

		/// <summary>
		/// The BDE screen's job (TerminalForm): the loaded order's in-house operations are offered
		/// by their leading number (20a before 100, the bought-in 15 not at all); the one chosen
		/// gets 12 reported with 2 scrap and 15 minutes of setup time of the worker typed in, as
		/// "Melden" books them.
		/// </summary>
		[Fact]
		public void BDEAufGewähltemArbeitsgangGemeldet()
		{
			PPS.Fertigungsaufträge.FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(6271, 10m, 0m);
			// Switched off on the shared settings object before anything is reported.
			PPS.PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE = false;
			DB_Connection db = Datenbank.User.Datenbankverbindung;
			// The parent position of the operation, under which the operations "100" and "15" are
			// added.
			int haupt = int.Parse(db.gettext("SELECT OberPositionID FROM Fertigungsauftragsposition WHERE PositionID=@f", new Parameter("f", ag.ID)));
			int hundert = PPSFertigungsauftragTests.Position(ag.FEAuftrag.ID, haupt, PPS.Planung.Technologien.PositionsTyp.Arbeitsgang.ID, "100", 0, 10m);
			int fünfzehn = PPSFertigungsauftragTests.Position(ag.FEAuftrag.ID, haupt, PPS.Planung.Technologien.PositionsTyp.Arbeitsgang.ID, "15", 0, 10m);
			// The two new operations take over the first operation's TechPosID and KomponentenID.
			db.nonquery("UPDATE Fertigungsauftragsposition p JOIN Fertigungsauftragsposition a ON a.PositionID=@f SET p.TechPosID=a.TechPosID, p.KomponentenID=a.KomponentenID WHERE p.PositionID IN (@a, @b)",
				new Parameter("f", ag.ID), new Parameter("a", hundert), new Parameter("b", fünfzehn));
			db.nonquery("UPDATE Fertigungsauftragsposition SET aPositionsNummer='20a' WHERE PositionID=@f", new Parameter("f", ag.ID));
			// Only "20a" and "100" get these values, not "15"; the picker then lists exactly "20a"
			// and "100".
			db.nonquery("UPDATE Fertigungsauftragsposition SET fpMengeEF=10, fpMengeEFWE=fpSollMengeWE WHERE PositionID IN (@a, @b)",
				new Parameter("a", ag.ID), new Parameter("b", hundert));
			// Person 926 with number 4926; the worker is later loaded as "P4926", built from that
			// number.
			db.nonquery("INSERT INTO personal (PersID, Nummer, aName, aVName) VALUES (926, 4926, 'Terminal', 'Tom')");
			PPS.Ressourcen.Arbeitskraft.PPSArbeitskraftAnlegen(926, 1);

			using (TerminalArbeitsgangPicker picker = new TerminalArbeitsgangPicker())
			{
				int auswahl = 0;
				// Counts AuswahlGeändert events, so the test can check that picking a position
				// raised at least one.
				picker.AuswahlGeändert += delegate { auswahl++; };
				picker.FertAuftr = new PPS.Fertigungsaufträge.Fertigungsauftrag(6271, false);
				ComboBox nummern = (ComboBox)Feld(picker, "cobNummer");
				Assert.Equal(new object[] { "20a", "100" }, new System.Collections.ArrayList(nummern.Items).ToArray());
				picker.SelectPosition("20a");
				Assert.True(auswahl > 0);
				Assert.Equal("20a", picker.Nummer);

				PPS.Fertigungsaufträge.FertigungsauftragPosition fap = null;
				// Looks up the position whose operation number matches the one the picker shows,
				// for booking on it.
				foreach (PPS.Fertigungsaufträge.FertigungsauftragPosition p in picker.FertAuftr.GetAllePositionen())
				{
					if (p.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang && p.PositionsNummer == picker.Nummer)
						fap = p;
				}
				using (ErfassenEinheitenControl menge = new ErfassenEinheitenControl())
				using (ErfassenEinheitenControl ausschuss = new ErfassenEinheitenControl())
				using (ErfassenEinheitenControl zeit = new ErfassenEinheitenControl())
				{
					// The values take the units of the position's own actual quantity and time.
					menge.WertEinheit = new WertEinheit(12m, fap.IstMenge.AktEinheit);
					ausschuss.WertEinheit = new WertEinheit(2m, fap.IstMenge.AktEinheit);
					zeit.WertEinheit = new WertEinheit(15m, fap.IstZeit.AktEinheit);
					WertEinheit null0 = new WertEinheit(0m, ausschuss.WertEinheit.AktEinheit);
					PPS.Ressourcen.Arbeitskraft ak = new PPS.Ressourcen.Arbeitskraft("P4926");
					fap.MengenMelden(menge.WertEinheit, ausschuss.WertEinheit, null0, null0, ak, null, true);
					fap.ZeitErfassen(zeit.WertEinheit, ak, null, true);
					fap.SaveMengen();
				}
			}
			// The four columns joined with spaces, each with four decimals: actual quantity,
			// scrap, actual setup time and actual time.
			Assert.Equal("10.0000 2.0000 15.0000 0.0000", db.gettext("SELECT CONCAT_WS(' ', fpIstMenge, fpAusschuss, fpRuestzeitIst, fpIstZeit) FROM Fertigungsauftragsposition WHERE PositionID=@f",
				new Parameter("f", ag.ID)));
		}

		[Fact]
		public void EingetretenesEinheitenfeldWirdAktiv()
		{
			using (ErfassenEinheitenControl a = new ErfassenEinheitenControl { Name = "ucA" })
			using (ErfassenEinheitenControl b = new ErfassenEinheitenControl { Name = "ucB" })
			{
				// OnEnter is protected, so it is called by reflection; entering a field marks it
				// active.
				Rufe(typeof(ErfassenEinheitenControl), a, "OnEnter", EventArgs.Empty);
				Assert.True(a.IsAktiv);
				Rufe(typeof(ErfassenEinheitenControl), b, "OnEnter", EventArgs.Empty);
				Assert.True(b.IsAktiv);
				Assert.False(a.IsAktiv);
				Assert.True(a.WurdeVerlassen);
				// The field that was left turns white and the active one light yellow.
				Assert.Equal(System.Drawing.Color.White, a.BackColor);
				Assert.Equal(System.Drawing.Color.LightYellow, b.BackColor);
			}
		}

		/// <summary>
		/// Two fields without a name: entering the second leaves the first, and closed they leave
		/// the list of fields. A unit chosen converts the limit and keeps the value within it:
		/// at most 120 min, 150 typed, hours chosen gives 2.
		/// </summary>
		[Fact]
		public void EinheitenfelderOhneNamenUndEinheitenwechsel()
		{
			ErfassenEinheitenControl a = new ErfassenEinheitenControl();
			// a is kept outside the using statement so it can be checked after it has been
			// disposed.
			using (a)
			using (ErfassenEinheitenControl b = new ErfassenEinheitenControl())
			{
				Rufe(typeof(ErfassenEinheitenControl), a, "OnEnter", EventArgs.Empty);
				Rufe(typeof(ErfassenEinheitenControl), b, "OnEnter", EventArgs.Empty);
				Assert.False(a.IsAktiv);
				Assert.True(b.IsAktiv);

				Einheit minuten = Einheiten.GetEinheitByID((int)EEinheitenID.Minuten);
				// The limit is 120 minutes, that is 2 hours. The 150 minutes typed are more, so
				// switching to hours gives the limit of 2 instead of 2.5.
				b.MaxWertEinheit = new WertEinheit(120m, minuten);
				b.WertEinheit = new WertEinheit(150m, minuten);
				b.Einheit = Einheiten.GetEinheitByID((int)EEinheitenID.Stunden);
				Assert.Equal(2m, b.Wert);
			}
			// A disposed field must leave the static list of fields.
			Assert.False(ErfassenEinheitenControl.TextBoxElemente.Contains(a));
		}

		/// <summary>
		/// Counts SetModified calls in Markiert, and counts as modified once it has been marked at
		/// least once.
		/// </summary>
		private class Satz : IDatensatz
		{
			public int Markiert;
			public int ID { get { return 0; } }
			public bool Modified { get { return Markiert > 0; } }
			public bool IsNew { get { return false; } }
			public void SetModified() { Markiert++; }
			public void Save() { }
		}

		/// <summary>
		/// The fields sit inside a Panel, so clearing and change wiring must go down into child
		/// controls. ChangedHandlerInstallieren runs only after all controls have been added, so it
		/// can reach each of them.
		/// </summary>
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

			/// <summary>
			/// Changes in the mask are reported to Satz, so the test can count them.
			/// </summary>
			protected override IDatensatz Datensatz { get { return Satz; } }

			public void Leeren() { LeereMaskeLaden(this); }

			/// <summary>
			/// Sets the base class's editiermodus field, which decides whether a change marks the
			/// record.
			/// </summary>
			public bool Editiermodus { set { editiermodus = value; } }
		}

		private class Änderbares : Control, IContentchangeableControl
		{
			public event EventHandler ContentChanged;
			/// <summary>
			/// Raises ContentChanged as an edit of the control's content would.
			/// </summary>
			public void Ändern() { ContentChanged(this, EventArgs.Empty); }
		}

		[Fact]
		public void TerminalmaskeLeertFelderUndMerktÄnderungen()
		{
			Assert.NotNull(Datenbank.User);
			using (Maske m = new Maske())
			{
				// Clearing must empty the text box and clear the check box.
				m.Leeren();
				Assert.Equal("", m.Feld.Text);
				Assert.False(m.Haken.Checked);

				// Outside edit mode a change is not a change of the record; inside, it marks it once.
				((Änderbares)m.Änderbar).Ändern();
				Assert.Equal(0, m.Satz.Markiert);
				m.Editiermodus = true;
				((Änderbares)m.Änderbar).Ändern();
				((Änderbares)m.Änderbar).Ändern();
				// Markiert counts SetModified calls, so 1 after two changes shows the second
				// change did not call it again.
				Assert.Equal(1, m.Satz.Markiert);
			}
		}
	}
}
