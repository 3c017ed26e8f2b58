/*
 * Tests the appointment, delivery and reminder parts of the PIM module against the database shared
 * by the test user from Datenbank.User. Each test builds its own rows, acts through the data
 * classes or through private dialog members reached by reflection, and then checks the result by
 * SQL or by reloading objects by ID. Dialogs are never shown modally: the test sets DialogResult
 * and invokes OnClosing directly, so the dialog's closing logic runs and its CancelEventArgs
 * reports whether it refused. Global state that a test changes, such as the main window or a user
 * setting, is put back at the end.
 */
using System;
using System.Linq;
using Benutzerverwaltung;
using PIMModul;
using PIMModul.Erinnerung;
using Xunit;

namespace Fenvito.Tests
{
	public class PIMModulTests
	{
		[Fact]
		public void TerminWirdMitUhrzeitGespeichert()
		{
			User u = Datenbank.User;
			Termin t = new Termin(u);
			t.Betreff = "Besprechung";
			t.TerminBeginn = new DateTime(2024, 5, 2, 10, 0, 0);
			t.TerminEnde = new DateTime(2024, 5, 2, 11, 0, 0);
			t.OhneUhrzeit = false;
			t.Save();

			// DATE_FORMAT turns the stored value into a fixed string, so the check does not depend
			// on the client's culture; 10:00 must survive because OhneUhrzeit is false.
			Assert.Equal("2024-05-02 10:00:00", u.Datenbankverbindung.gettext("SELECT DATE_FORMAT(dateUhrzeit,'%Y-%m-%d %H:%i:%s') FROM termine WHERE TerminID=" + t.ID));
			// Loading by ID reads the row back from the database, so the asserts check the stored
			// values rather than the object in memory.
			Termin geladen = new Termin(u, t.ID);
			Assert.Equal("Besprechung", geladen.Betreff);
			Assert.Equal(new DateTime(2024, 5, 2, 11, 0, 0), geladen.TerminEnde);
		}

		[Fact]
		public void PeriodischerTerminBekommtFolgetermin()
		{
			User u = Datenbank.User;
			Termin t = new Termin(u);
			t.Betreff = "Jour fixe";
			t.TerminBeginn = new DateTime(2031, 3, 3, 9, 30, 0);
			t.TerminEnde = new DateTime(2031, 3, 3, 10, 0, 0);
			t.OhneUhrzeit = false;
			t.Save();

			// As the appointment dialog saves on OK: periodic, follow-up a week later.
			System.Reflection.BindingFlags privat = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			// The dialog gets a freshly loaded copy of the appointment, as it would when opened
			// from the program.
			using (TerminDialog d = new TerminDialog(new Termin(u, t.ID)))
			{
				((System.Windows.Forms.CheckBox)typeof(TerminDialog).GetField("cbPeriodisch", privat).GetValue(d)).Checked = true;
				((WindowsControlLibrary.FenvitoDatePicker)typeof(TerminDialog).GetField("datePeriodisch", privat).GetValue(d)).FenvitoValue = new WindowsControlLibrary.FenvitoDate(new DateTime(2031, 3, 10));
				d.DialogResult = System.Windows.Forms.DialogResult.OK;
				System.ComponentModel.CancelEventArgs schließen = new System.ComponentModel.CancelEventArgs();
				// Invoking OnClosing runs the dialog's closing logic without a message loop;
				// Cancel staying false means the input was accepted.
				typeof(TerminDialog).GetMethod("OnClosing", privat).Invoke(d, new object[] { schließen });
				Assert.False(schließen.Cancel);
			}

			// 2031-03-03 to 2031-03-10 is 7 days, the interval the dialog derives from the
			// follow-up date.
			Assert.Equal(7, new Termin(u, t.ID).Anzahltage);
			// The follow-up takes the original start time, 09:30, on the new date, and the count
			// of exactly 1 shows that no duplicate was written.
			Assert.Equal("1", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM termine WHERE aBetreff='Jour fixe' AND dateUhrzeit='2031-03-10 09:30:00'"));
		}

		/// <summary>
		/// In the appointment dialog the user picks the participant's kind, types a
		/// customer's number and picks its contact person; saved, the dialog opened again shows them.
		/// </summary>
		[Fact]
		public void TeilnehmerMitAnsprechpartnerImTerminDialog()
		{
			User u = Datenbank.User;
			// Removes any customer 10094 left from an earlier run before it is created again.
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer=10094;", Datenbank.Tenant);
			KundenModul.Kunden kunde = new KundenModul.Kunden();
			kunde.Nummer = 10094;
			kunde.FirmBez1 = "Besuch GmbH";
			kunde.SpeichernOhneHistorie();
			GeschäftspartnerModul.Ansprechpartner ap = new GeschäftspartnerModul.Ansprechpartner(kunde.ID);
			ap.Vorname = "Erika";
			ap.Nachname = "Muster";
			ap.Save();
			Termin t = new Termin(u);
			t.Betreff = "Kundenbesuch";
			t.Save();

			System.Reflection.BindingFlags privat = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			// The helper reads a private instance field of the control's runtime type, so the same
			// helper works for the dialog and for the nested participant picker.
			System.Windows.Forms.Control Feld(System.Windows.Forms.Control c, string name) => (System.Windows.Forms.Control)c.GetType().GetField(name, privat).GetValue(c);
			using (TerminDialog d = new TerminDialog(new Termin(u, t.ID)))
			{
				d.Show();
				System.Windows.Forms.Control picker = Feld(d, "ucTeilnehmer");
				((System.Windows.Forms.ComboBox)Feld(picker, "cobTyp")).SelectedItem = WindowsControlLibrary.TeilnehmerTyp.KundeInteressent;
				FenvitoTests.Eintippen(Feld(picker, "tbNummer"), "10094", System.Windows.Forms.DialogResult.None);
				((System.Windows.Forms.ComboBox)Feld(picker, "cobAnsprechpartner")).SelectedIndex = 1;
				// Picking the contact in the picker also fills the dialog's own contact field.
				Assert.Equal("Erika Muster", Feld(d, "tbAnsprechpartner").Text);
				d.DialogResult = System.Windows.Forms.DialogResult.OK;
				System.ComponentModel.CancelEventArgs schließen = new System.ComponentModel.CancelEventArgs();
				typeof(TerminDialog).GetMethod("OnClosing", privat).Invoke(d, new object[] { schließen });
				Assert.False(schließen.Cancel);
			}

			// This second dialog is built from a new load, so every value it shows comes from what
			// the first dialog saved.
			using (TerminDialog d = new TerminDialog(new Termin(u, t.ID)))
			{
				System.Windows.Forms.Control picker = Feld(d, "ucTeilnehmer");
				// The type combo shows the display text "Kunde/Interessent" for the enum value
				// KundeInteressent.
				Assert.Equal(new[] { "Kunde/Interessent", "10094", "Erika Muster", "Erika Muster" },
					new[] { Feld(picker, "cobTyp").Text, Feld(picker, "tbNummer").Text, Feld(picker, "cobAnsprechpartner").Text, Feld(d, "tbAnsprechpartner").Text });
			}
		}

		[Fact]
		public void ZugesandterTerminErscheintBeimEmpfänger()
		{
			User u = Datenbank.User;
			Termin t = new Termin(u);
			t.Betreff = "Weitergeleitet";
			t.Save();
			// u.ID + 1000 gives a user ID that differs from the test user's.
			SendenAn s = new SendenAn(t.ID, u.ID + 1000, u.ID);

			SendenAn.ZusendungsTermin[] liste = SendenAn.GetTerminzusendungen();
			// The delivery is listed while it is still unseen.
			Assert.Contains(liste, z => z.ID == t.ID && z.Betreff == "Weitergeleitet");

			// Once the recipient has seen it, it goes back to the sender, not to the recipient.
			s.angeschaut = true;
			// Saving angeschaut = true is what drops the delivery from the next query.
			s.Save();
			Assert.DoesNotContain(SendenAn.GetTerminzusendungen(), z => z.ID == t.ID);
		}
	
		/// <summary>
		/// A task sent to the user, accepted in the message window, then declined through the data
		/// classes with the steps of the window's Ablehnen (which asks for the reason in a modal
		/// dialog).
		/// </summary>
		[Fact]
		public void ZugesandteAufgabeAnnehmenUndAblehnen()
		{
			User u = Datenbank.User;
			Datenbank.Sql("INSERT IGNORE INTO personal (PersID,Nummer,aName,aVName) VALUES (9005,9005,'Bearbeiter','Bea');", Datenbank.Tenant);
			ProjektModul.Aufgaben.Aufgabe a = new ProjektModul.Aufgaben.Aufgabe();
			a.Save();
			a.Bearbeiter = new PersonalModul.Personal(9005);
			a.Save();
			Termin t = new Termin(u);
			t.Betreff = "Aufgabe zugesandt";
			t.AufgabenID = a.ID;
			t.Save();
			SendenAn s = new SendenAn(t.ID, u.ID + 1000, u.ID);
			// The list can hold deliveries from other tests, so this one is picked by its own
			// sendenanID.
			SendenAn.ZusendungsTermin zus = SendenAn.GetTerminzusendungen().Single(z => z.SendenAn.sendenanID == s.sendenanID);
			Assert.Equal(a.ID, zus.AufgabenID);

			// Annehmen in the message window: the task is confirmed, the delivery marked seen and
			// confirmed, and the recipient gets a copy of the appointment.
			// (The window belongs to the main window, which it selects when it hides.)
			System.Windows.Forms.Form main = WindowsControlLibrary.FenvitoBaseForm.MainWindow;
			// A throwaway main window replaces the real one for the message window; finally
			// disposes it and restores the previous window even if an assert fails.
			WindowsControlLibrary.FenvitoBaseForm.MainWindow = new System.Windows.Forms.Form();
			try
			{
				using (PIMModul.Nachrichten.NachrichtenWindow w = new PIMModul.Nachrichten.NachrichtenWindow())
				{
					w.TermineHinzufügen(new System.Collections.ArrayList { zus });
					// The click handler is invoked by reflection with the window as sender, as a
					// button click would call it.
					typeof(PIMModul.Nachrichten.NachrichtenWindow).GetMethod("buAnnehmen_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(w, new object[] { w, EventArgs.Empty });
					// After Annehmen the delivery no longer counts among the window's
					// appointments.
					Assert.Equal(0, w.AnzahlTermine);
				}
			}
			finally
			{
				WindowsControlLibrary.FenvitoBaseForm.MainWindow.Dispose();
				WindowsControlLibrary.FenvitoBaseForm.MainWindow = main;
			}
			Assert.NotNull(new ProjektModul.Aufgaben.Aufgabe(a.ID).Bestätigt);
			// "1|1" means both bbestatigt and bangeschaut were set on this delivery.
			Assert.Equal("1|1", u.Datenbankverbindung.gettext("SELECT CONCAT(bbestatigt,'|',bangeschaut) FROM termineversendung WHERE SendeID=" + s.sendenanID));
			// Two rows mean the original appointment plus the copy that Annehmen adds, both stored
			// under this user's ID.
			Assert.Equal("2", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM termine WHERE AufgabenID=" + a.ID + " AND UserID=" + u.ID));
			Assert.DoesNotContain(SendenAn.GetTerminzusendungen(), z => z.SendenAn.sendenanID == s.sendenanID);

			// Ablehnen: the reason goes into the task's history.
			ProjektModul.Aufgaben.Aufgabe abgelehnt = new ProjektModul.Aufgaben.Aufgabe(a.ID);
			// Ablehnen runs between QueryEditmode and LeaveEditmode, the same steps the window's
			// Ablehnen uses.
			abgelehnt.QueryEditmode();
			abgelehnt.Ablehnen("Keine Zeit");
			abgelehnt.LeaveEditmode();
			// The task is reloaded so that the history entry is read from storage.
			Assert.Contains(new ProjektModul.Aufgaben.Aufgabe(a.ID).History.Einträge, e => e.Feld == "Ablehnungsgrund" && (string)e.NeuerWert == "Keine Zeit");
		}

		[Fact]
		public void VerpassterTerminKommtInDieErinnerung()
		{
			User u = Datenbank.User;
			Termin t = new Termin(u);
			t.Betreff = "Gestern";
			// Taking the date from the database server keeps "yesterday" consistent with the date
			// the reminder query compares against; AddHours(9) then gives 09:00 yesterday.
			DateTime gestern = u.Datenbankverbindung.GetDate().AddDays(-1);
			t.TerminBeginn = gestern.AddHours(9);
			t.TerminEnde = gestern.AddHours(10);
			t.OhneUhrzeit = false;
			t.Save();
			Termin erledigt = new Termin(u);
			erledigt.Betreff = "Erledigt";
			erledigt.TerminBeginn = gestern.AddHours(9);
			erledigt.TerminEnde = gestern.AddHours(10);
			// The second appointment differs only in being done, so it alone shows whether done
			// appointments are left out of the missed list.
			erledigt.Erledigt = true;
			erledigt.Save();

			PIMModul.Erinnerung.Erinnerung e = new PIMModul.Erinnerung.Erinnerung(u);
			e.ErinnerungsTermineLaden();

			Assert.Contains(e.VerpassteErinnerungsliste.Cast<Termin>(), x => x.ID == t.ID);
			Assert.DoesNotContain(e.VerpassteErinnerungsliste.Cast<Termin>(), x => x.ID == erledigt.ID);
			// A missed appointment goes only into the missed list, not into the regular reminder
			// list.
			Assert.DoesNotContain(e.Erinnerungsliste.Cast<Termin>(), x => x.ID == t.ID);
		}

		/// <summary>A reminder set for earlier today is due today, not only tomorrow.</summary>
		[Fact]
		public void ErinnerungVonHeuteIstFällig()
		{
			User u = Datenbank.User;
			DateTime jetzt = u.Datenbankverbindung.GetDateTime();
			Termin t = new Termin(u);
			t.Betreff = "Rückruf";
			t.TerminBeginn = jetzt.Date.AddDays(1).AddHours(10);
			t.TerminEnde = jetzt.Date.AddDays(1).AddHours(11);
			t.OhneUhrzeit = false;
			t.Erinnerung = true;
			// halfway between midnight and now: today, with a time already past
			t.TerminErinnerung = new WindowsControlLibrary.FenvitoDate(jetzt.Date.AddSeconds((int)jetzt.TimeOfDay.TotalSeconds / 2));
			t.Save();

			PIMModul.Erinnerung.Erinnerung e = new PIMModul.Erinnerung.Erinnerung(u);
			e.ErinnerungsTermineLaden();

			Assert.Contains(e.Erinnerungsliste.Cast<Termin>(), x => x.ID == t.ID);
		}

		[Fact]
		public void FälligerWiederkehrenderVertragWirdErinnert()
		{
			User u = Datenbank.User;
			// Emptying vertrag leaves exactly three contracts: active and due yesterday, active
			// and due tomorrow, and inactive but due yesterday. Only the first should count as
			// due.
			Datenbank.Sql("DELETE FROM vertrag; INSERT INTO vertrag (aBezeichnung,eWaWiBereich,bAktiv,dateNaechsteAusfuehrung) VALUES "
				+ "('Wartung fällig',1,1,CURDATE() - INTERVAL 1 DAY),('Wartung später',1,1,CURDATE() + INTERVAL 1 DAY),('Wartung ruht',1,0,CURDATE() - INTERVAL 1 DAY);", Datenbank.Tenant);

			BelegeModul.Verträge.Vertrag[] fällig = BelegeModul.Verträge.Vertrag.GetOffeneWiederkehrendeBelege(WindowsControlLibrary.WaWiBereich.Verkauf, u, false);
			Assert.Equal("Wartung fällig", Assert.Single(fällig).Bezeichnung);
			// None of the three rows belongs to the purchasing area, so that query returns
			// nothing.
			Assert.Empty(BelegeModul.Verträge.Vertrag.GetOffeneWiederkehrendeBelege(WindowsControlLibrary.WaWiBereich.Einkauf, u, false));
		}

		[Fact]
		public void GeburtstagHeuteWirdGezählt()
		{
			User u = Datenbank.User;
			u.SetIntValue(typeof(TermineSuchDialog), "GeburtstageCobErinnern", 0);
			// The birthday is set to today's date forty years back, so it falls on today.
			Datenbank.Sql("DELETE FROM personal WHERE PersID=9003; INSERT INTO personal (PersID,Nummer,aName,dateGeburtstag) SELECT 9003," + Datenbank.FreiePersonalnummer + ",'Jubilar',DATE_SUB(CURDATE(), INTERVAL 40 YEAR) FROM personal;", Datenbank.Tenant);

			int anzahl = new PIMModul.Erinnerung.Erinnerung(u).GeburtstagslisteLaden();
			// ">= 1" allows for other staff rows that also have a birthday today.
			Assert.True(anzahl >= 1);

			// With the reminder switched off nothing is counted.
			u.SetIntValue(typeof(TermineSuchDialog), "GeburtstageCbErinnern", 0);
			Assert.Equal(0, new PIMModul.Erinnerung.Erinnerung(u).GeburtstagslisteLaden());
			// The reminder is switched back on for later runs.
			u.SetIntValue(typeof(TermineSuchDialog), "GeburtstageCbErinnern", 1);
		}
	}
}
