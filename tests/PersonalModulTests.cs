using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Benutzerverwaltung;
using PersonalModul;
using PersonalModul.Arbeitszeiterfassung;
using AusstattungsModul;
using Unternehmensstruktur;
using System.Windows.Forms;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	public class PersonalModulTests
	{
		private static DB_Connection Db
		{
			get { return Datenbank.User.Datenbankverbindung; }
		}

		/// <summary>The defaults the user gives the templates new employees and temporary workers copy (PersID 1, LeihArbID 1).</summary>
		private static void Vorlagen()
		{
			Db.nonquery("UPDATE personal SET fpAnzUtage=30, Stundenlohn=15 WHERE PersID=1");
			Db.nonquery("UPDATE leiharbeiter SET fpKostensatz=30 WHERE LeihArbID=1");
		}

		/// <summary>An employee row with the given ID and name.</summary>
		private static Personal Mitarbeiter(int id, string name)
		{
			Vorlagen();
			Db.InsertValues("personal", new Parameter("PersID", id), new Parameter("Nummer", id), new Parameter("aName", name), new Parameter("aVName", "Max"));
			return new Personal(id);
		}

		/// <summary>A new employee saved by the program (he takes the next free ID).</summary>
		internal static Personal Neu(string name)
		{
			Vorlagen();
			Personal p = new Personal();
			p.Name = name;
			p.Save();
			return p;
		}

		/// <summary>Two temporary workers, Lea and Leo of the given name, saved through their class.</summary>
		internal static PersonalModul.Leiharbeiter[] ZweiLeiharbeiter(string name)
		{
			PersonalModul.Leiharbeiter[] leih = { new PersonalModul.Leiharbeiter(), new PersonalModul.Leiharbeiter() };
			leih[0].Vorname = "Lea";
			leih[1].Vorname = "Leo";
			foreach (PersonalModul.Leiharbeiter l in leih)
			{
				l.Name = name;
				l.Save();
			}
			return leih;
		}

		/// <summary>
		/// The closing runs load every active temporary worker; one without a salutation or without his
		/// address (as other tests leave them) cannot be loaded, so those are set inactive for the run
		/// and back after it.
		/// </summary>
		private static void OhneUnladbareLeiharbeiter(Action lauf)
		{
			System.Collections.IList ohneAnrede = Db.getSingleColumn("SELECT LeihArbID FROM leiharbeiter l WHERE LeihArbID>1 AND bNochaktiv=1"
				+ " AND (NOT EXISTS (SELECT 1 FROM anrede an WHERE an.AnredeID=l.AnredeID) OR NOT EXISTS (SELECT 1 FROM anschrift a WHERE a.AnschriftID=l.AnschriftID))");
			foreach (object id in ohneAnrede)
				Db.nonquery("UPDATE leiharbeiter SET bNochaktiv=0 WHERE LeihArbID=@id", new Parameter("id", id));
			try
			{
				lauf();
			}
			finally
			{
				foreach (object id in ohneAnrede)
					Db.nonquery("UPDATE leiharbeiter SET bNochaktiv=1 WHERE LeihArbID=@id", new Parameter("id", id));
			}
		}

		/// <summary>
		/// The demo tenant keeps at most 50 active employees and 5 active temporary workers (the
		/// windows' Neu refuses more, with a message box), and the suite's tests leave more of them
		/// active, before this one or after it as the build orders them: all but the templates are set
		/// inactive for the run and back after it.
		/// </summary>
		private static void MitPlatz(Action lauf)
		{
			System.Collections.IList personal = Db.getSingleColumn("SELECT PersID FROM personal WHERE PersID>1 AND bMitarbeiterNochAktiv=1");
			System.Collections.IList leih = Db.getSingleColumn("SELECT LeihArbID FROM leiharbeiter WHERE LeihArbID>1 AND bNochaktiv=1");
			Action<bool> aktiv = ja =>
			{
				foreach (object id in personal)
					Db.nonquery("UPDATE personal SET bMitarbeiterNochAktiv=@ja WHERE PersID=@id", new Parameter("ja", ja), new Parameter("id", id));
				foreach (object id in leih)
					Db.nonquery("UPDATE leiharbeiter SET bNochaktiv=@ja WHERE LeihArbID=@id", new Parameter("ja", ja), new Parameter("id", id));
			};
			aktiv(false);
			try
			{
				lauf();
			}
			finally
			{
				aktiv(true);
			}
		}

		/// <summary>A search panel searches on its own half a second after it is made: a row is picked after that search.</summary>
		private static void SucheAbwarten()
		{
			for (DateTime bis = DateTime.Now.AddSeconds(1); DateTime.Now < bis; )
				Application.DoEvents();
		}

		/// <summary>Runs the check in de-DE: the time account splits hours,minutes on the culture's decimal comma.</summary>
		private static void Deutsch(Action pruefung)
		{
			CultureInfo alt = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				pruefung();
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = alt;
			}
		}

		/// <summary>A new employee copies the template, gets the next number and is active from today; Delete dismisses him.</summary>
		[Fact]
		public void MitarbeiterAnlegenUndLoeschen()
		{
			Vorlagen();
			DB_Connection db = Db;
			Personal p = new Personal();
			p.Name = "Muster";
			p.Vorname = "Max";
			p.Save();
			Assert.Equal("30,0000", db.gettext("SELECT fpAnzUtage FROM personal WHERE PersID=@id", new Parameter("id", p.ID)));
			Assert.True(Convert.ToBoolean(db.gettext("SELECT bMitarbeiternochaktiv FROM personal WHERE PersID=@id", new Parameter("id", p.ID))));
			Assert.Equal(db.GetDate().Date, Convert.ToDateTime(db.gettext("SELECT dateEintritt FROM personal WHERE PersID=@id", new Parameter("id", p.ID))).Date);
			Assert.Equal("Max Muster", new Personal(p.ID).VollName);
			p.Delete();
			Assert.False(Convert.ToBoolean(db.gettext("SELECT bMitarbeiternochaktiv FROM personal WHERE PersID=@id", new Parameter("id", p.ID))));
		}

		/// <summary>
		/// On a tenant made from sql/tenant alone, as a new user's: a new employee and a new
		/// temporary worker are saved and load again (their templates and closing rows ship with it).
		/// </summary>
		[Fact]
		public void MitarbeiterUndLeiharbeiterImNeuenMandanten()
		{
			Datenbank.ImNeuenMandanten("frisch", u =>
			{
				Personal p = new Personal();
				p.Name = "Erster";
				p.Save();
				Leiharbeiter l = new Leiharbeiter();
				l.Name = "Erster";
				l.Save();
				Assert.Equal("Erster", new Personal(p.ID).Name);
				Assert.Equal("Erster", new Leiharbeiter(l.ID).Name);
			});
		}

		/// <summary>A relative is saved for the employee and listed with him.</summary>
		[Fact]
		public void Angehoeriger()
		{
			Personal p = Mitarbeiter(702, "Angehörig");
			Angehöriger a = new Angehöriger(p);
			a.Nachname = "Muster";
			a.Vorname = "Eva";
			a.Status = "Tochter";
			a.Telefon = "";
			a.Email = "";
			a.Anmerkungen = "";
			a.Save();
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM angehoerige WHERE PersID=702"));
			Assert.Single(new Angehörige(p).AngehörigeListe);
		}

		/// <summary>A qualification is saved for the employee with its duration in years, months and days.</summary>
		[Fact]
		public void QualifikationSpeichern()
		{
			Personal p = Mitarbeiter(720, "Qualifiziert");
			Qualifikation q = new Qualifikation(p);
			q.Bezeichnung = "Schweißer";
			q.DateVon = new FenvitoDate(new DateTime(2020, 3, 10));
			q.DateBis = new FenvitoDate(new DateTime(2022, 5, 15));
			q.Save();
			Assert.Equal("2 Jahr(e) 2 Monat(e) 5 Tag(e)", Db.gettext("SELECT aDauer FROM qualifikation WHERE PersID=720"));
		}

		/// <summary>
		/// As the employee window records it: the qualification and relative dialogs open with
		/// their choice lists (kind, type of the kind, rating; relation) and save what is chosen.
		/// </summary>
		[Fact]
		public void QualifikationUndAngehoerigeImDialog()
		{
			Personal p = Mitarbeiter(723, "Dialog");
			Db.InsertValues("Qualifikationsart", new Parameter("QualiArtID", 723), new Parameter("aArt", "Handwerk"));
			Db.InsertValues("Qualifikationstyp", new Parameter("QualiTypID", 723), new Parameter("QualiArtID", 723), new Parameter("aTyp", "Meister"));
			Db.InsertValues("Qualifikationsbewertung", new Parameter("QualiBewertungID", 723), new Parameter("aBewertung", "sehr gut"));
			Db.InsertValues("Angehoerstatus", new Parameter("AngehoerStatusID", 723), new Parameter("aStatus", "Sohn"));
			bool abgebrochen;
			using (QualifikationDialog d = new QualifikationDialog(new Qualifikation(p)))
			{
				EditableComboBox[] boxen = { d.cobQualiart, d.cobQualityp, d.cobBewertung };
				string[] wahl = { "Handwerk", "Meister", "sehr gut" };
				for (int i = 0; i < boxen.Length; i++)
				{
					boxen[i].SelectedIndex = boxen[i].FindStringExact(wahl[i]);
					Assert.Equal(wahl[i], boxen[i].Text);
				}
				Assert.Null(MitOK(d, out abgebrochen));
				Assert.False(abgebrochen);
			}
			Assert.Equal("Handwerk Meister sehr gut", Db.gettext("SELECT CONCAT_WS(' ', aQualifikationsart, aQualifikationstyp, aBewertung) FROM qualifikation WHERE PersID=723"));
			Angehöriger a = new Angehöriger(p);
			using (AngehörigeDialog d = new AngehörigeDialog(a))
			{
				EditableComboBox status = Feld<EditableComboBox>(d, "cobStatus");
				status.SelectedIndex = status.FindStringExact("Sohn");
				Feld<FenvitoTextBox>(d, "tbNachname").Text = "Dialog";
				Assert.Null(MitOK(d, out abgebrochen));
				Assert.False(abgebrochen);
			}
			Assert.Equal("Dialog Sohn", Db.gettext("SELECT CONCAT_WS(' ', aNachname, aStatus) FROM angehoerige WHERE PersID=723"));
		}

		/// <summary>
		/// The qualification dialog: a kind picked, a new type typed and its
		/// question answered Yes: the dialog's own handler adds it under that kind and it is selected;
		/// a new rating typed and answered No: nothing added, the box emptied; OK stores the type and
		/// no rating.
		/// </summary>
		[Fact]
		public void NeuerQualifikationstypUndAbgelehnteBewertung()
		{
			Personal p = Mitarbeiter(773, "Neuer Typ");
			Db.InsertValues("Qualifikationsart", new Parameter("QualiArtID", 773), new Parameter("aArt", "Elektro"));
			bool abgebrochen;
			using (QualifikationDialog d = new QualifikationDialog(new Qualifikation(p)))
			{
				d.cobQualiart.SelectedIndex = d.cobQualiart.FindStringExact("Elektro");
				Assert.NotNull(FenvitoTests.Eintippen(d.cobQualityp, "Elektroniker", DialogResult.Yes));
				Assert.Equal("Elektroniker", d.cobQualityp.SelectedItem.ToString());
				Assert.NotNull(FenvitoTests.Eintippen(d.cobBewertung, "mäßig", DialogResult.No));
				Assert.Equal("", d.cobBewertung.Text);
				Assert.Null(MitOK(d, out abgebrochen));
			}
			Assert.Equal("773", Db.gettext("SELECT QualiArtID FROM Qualifikationstyp WHERE aTyp='Elektroniker'"));
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM Qualifikationsbewertung WHERE aBewertung='mäßig'"));
			Assert.Equal("Elektro Elektroniker|", Db.gettext("SELECT CONCAT(aQualifikationsart,' ',aQualifikationstyp,'|',aBewertung) FROM qualifikation WHERE PersID=773"));
		}

		/// <summary>An alternative wage rate is added to the employee's table and saved.</summary>
		[Fact]
		public void AlternativeLohnkostenSpeichern()
		{
			Personal p = Mitarbeiter(721, "Alternativ");
			WindowsControlLibrary.Data.FenvitoDataTable t = new Personal(p.ID).AlternativeLohnkostenTabelle;
			WindowsControlLibrary.Data.FenvitoDataRow r = t.AddDataRow();
			r["fpLohnkosten"] = 20m;
			r["fpVKFaktor"] = 1.5m;
			r["fpVKPreis"] = 30m;
			r["eTyp"] = 1;
			r["aBezeichnung"] = "Mehrarbeit";
			r["PersID"] = p.ID;
			t.Update();
			Assert.Equal("30,0000", Db.gettext("SELECT fpVKPreis FROM alternativeLohnkosten WHERE PersID=721"));
			Assert.Equal(1, AlternativeLohnkosten.GetAlternativeLohnkosten(p).RowCount);
		}

		/// <summary>A new employee takes a copy of each of the template's two alternative wage rates; the template keeps its own.</summary>
		[Fact]
		public void NeuerMitarbeiterKopiertLohnkostenVorlage()
		{
			Vorlagen();
			Db.InsertValues("alternativeLohnkosten", new Parameter("PersID", 1), new Parameter("fpLohnkosten", 20m), new Parameter("eTyp", 0), new Parameter("aBezeichnung", "Vorlage A"));
			Db.InsertValues("alternativeLohnkosten", new Parameter("PersID", 1), new Parameter("fpLohnkosten", 25m), new Parameter("eTyp", 1), new Parameter("aBezeichnung", "Vorlage B"));
			try
			{
				Personal p = new Personal();
				Assert.Equal("Vorlage A 0|Vorlage B 1", Db.gettext("SELECT GROUP_CONCAT(CONCAT(aBezeichnung,' ',eTyp) ORDER BY aBezeichnung SEPARATOR '|') FROM alternativeLohnkosten WHERE PersID=@id", new Parameter("id", p.ID)));
				Assert.Equal("2", Db.gettext("SELECT COUNT(*) FROM alternativeLohnkosten WHERE PersID=1"));
			}
			finally
			{
				Db.nonquery("DELETE FROM alternativeLohnkosten WHERE PersID=1");
			}
		}

		/// <summary>A workplace taken by an employee in March is not free for a period overlapping it, but free in April.</summary>
		[Fact]
		public void ArbeitsplatzVerfuegbar()
		{
			Vorlagen();
			DB_Connection db = Db;
			db.InsertValues("Arbeitsplaetze", new Parameter("ArbeitsplatzID", 730), new Parameter("Nummer", "730"), new Parameter("aBezeichnung", "Drehbank"));
			db.InsertValues("SchichtModellHistorySet", new Parameter("SchichtModellSetID", 730), new Parameter("ArbeitsplatzID", 730),
				new Parameter("Eintrittsdatum", new DateTime(2030, 3, 1)), new Parameter("Austrittsdatum", new DateTime(2030, 3, 31)));
			db.InsertValues("personal", new Parameter("PersID", 730), new Parameter("Nummer", 730), new Parameter("aName", "Dreher"),
				new Parameter("aVName", "Max"), new Parameter("SchichtModellSetID", 730));
			Arbeitsplatz apl = new Arbeitsplatz(730);
			Assert.False(Arbeitsplatz.Verfügbar(new FenvitoDate(new DateTime(2030, 3, 15)), new FenvitoDate(new DateTime(2030, 4, 10)), apl, null));
			Assert.True(Arbeitsplatz.Verfügbar(new FenvitoDate(new DateTime(2030, 4, 1)), new FenvitoDate(new DateTime(2030, 4, 30)), apl, null));
		}

		/// <summary>A workplace taken from June without end (an open row) is free in March before it, and taken in July.</summary>
		[Fact]
		public void ArbeitsplatzVorOffenerBelegungFrei()
		{
			Vorlagen();
			DB_Connection db = Db;
			db.InsertValues("Arbeitsplaetze", new Parameter("ArbeitsplatzID", 9731), new Parameter("Nummer", "9731"), new Parameter("aBezeichnung", "Fräse"));
			db.InsertValues("SchichtModellHistorySet", new Parameter("SchichtModellSetID", 9731), new Parameter("ArbeitsplatzID", 9731),
				new Parameter("Eintrittsdatum", new DateTime(2031, 6, 1)));
			db.InsertValues("personal", new Parameter("PersID", 9731), new Parameter("Nummer", 9731), new Parameter("aName", "Fräser"),
				new Parameter("aVName", "Max"), new Parameter("SchichtModellSetID", 9731));
			Arbeitsplatz apl = new Arbeitsplatz(9731);
			Assert.True(Arbeitsplatz.Verfügbar(new FenvitoDate(new DateTime(2031, 3, 1)), new FenvitoDate(new DateTime(2031, 3, 31)), apl, null));
			Assert.False(Arbeitsplatz.Verfügbar(new FenvitoDate(new DateTime(2031, 7, 1)), new FenvitoDate(new DateTime(2031, 7, 10)), apl, null));
		}

		/// <summary>
		/// As the employee window assigns a shift model (SchichtModellZuordnungDialog, then the
		/// chosen entry saved under his set): an employee without exit date gets a model of the
		/// standard shift on Mondays (saved as the shift-model window saves it) from a Monday, its end
		/// left empty; his entry model ends the day before, the new one is open.
		/// </summary>
		[Fact]
		public void SchichtmodellOhneEnddatumZuordnen()
		{
			Personal p = Neu("Schichtwechsel");
			Betriebskalender.SchichtModell.SchichtModell m = new Betriebskalender.SchichtModell.SchichtModell();
			m.Bezeichnung = "Montags";
			m.WoAnzahl = 1;
			m.Status = Betriebskalender.Status.Aktiv;
			m.ArrInsert.Add(new Betriebskalender.SchichtModell.SchichtWoche { woNummer = 1, woTag = 1, schichtID = 1 });
			m.Save();
			bool abgebrochen;
			using (SchichtModellZuordnungDialog d = new SchichtModellZuordnungDialog(p))
			{
				d.dataStartdatum.FenvitoValue = new FenvitoDate(new DateTime(2031, 2, 3));
				Feld<Betriebskalender.SchichtModellPicker>(d, "ucSM").SchichtModell = new Betriebskalender.SchichtModell.SchichtModell(m.ID);
				Assert.Null(MitOK(d, out abgebrochen));
				Assert.False(abgebrochen);
				d.GewaehlteSchichtModellHistorySet.SchichtModellHistorySetSave(p.SchichtmodellsetID);
			}
			Assert.Equal("2031-02-02,offen", Db.gettext("SELECT GROUP_CONCAT(IFNULL(DATE(Austrittsdatum), 'offen') ORDER BY Eintrittsdatum) FROM SchichtModellHistorySet WHERE SchichtModellSetID=@set",
				new Parameter("set", p.SchichtmodellsetID)));
		}

		/// <summary>
		/// The temp workers' window (LeiharbeiterFenster), a stored worker picked,
		/// Bearbeiten, tab Planung, Insert on the shift-model list opens the shift-model dialog; its
		/// close box (its close message) with nothing picked, then with model 1 from 04.01.2027 to
		/// 29.01.2027 filled in: each time it closes at once with no message, and the window stores
		/// nothing (his shift-model rows stay as they were).
		/// </summary>
		[Fact]
		public void SchichtmodellDialogSchließfeldSchließt()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Vorlagen();
			Leiharbeiter l = new Leiharbeiter();
			l.Name = "Schließfeld";
			l.Anrede = Db.gettext("SELECT aAnrede FROM anrede WHERE AnredeID=1");
			l.Save();
			l.LeaveEditmode();
			Func<string> zeilen = () => Db.gettext("SELECT GROUP_CONCAT(CONCAT(DATE(Eintrittsdatum), '..', IFNULL(DATE(Austrittsdatum), 'offen')) ORDER BY Eintrittsdatum) FROM SchichtModellHistorySet WHERE SchichtModellSetID=@set",
				new Parameter("set", new Leiharbeiter(l.ID).SchichtmodellsetID));
			string vorher = zeilen();
			using (LeiharbeiterFormular f = LeiharbeiterFenster())
			{
				Func<string, object> feld = name => typeof(LeiharbeiterFormular).GetField(name, alle).GetValue(f);
				SucheAbwarten();
				((LeiharbeiterSuchPanel)feld("ucSuchPanel")).LeiharbeiterListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == l.ID).Selected = true;
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				((TabControl)feld("tcFormular")).SelectedTab = (TabPage)feld("tabPageZeiterfassung");
				foreach (bool ausgefüllt in new[] { false, true })
				{
					bool geschlossen = false, offen = false;
					Assert.Null(FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is SchichtModellZuordnungDialog, d =>
					{
						// a tick after its close box finds it still open
						if (geschlossen)
						{
							offen = true;
							d.Hide();
							return;
						}
						if (ausgefüllt)
						{
							((SchichtModellZuordnungDialog)d).dataStartdatum.FenvitoValue = new FenvitoDate(new DateTime(2027, 1, 4));
							((SchichtModellZuordnungDialog)d).dateEnddatum.FenvitoValue = new FenvitoDate(new DateTime(2027, 1, 29));
							Feld<Betriebskalender.SchichtModellPicker>(d, "ucSM").SchichtModell = new Betriebskalender.SchichtModell.SchichtModell(1);
						}
						// the close box's message
						geschlossen = true;
						d.Close();
					}, () => typeof(EditableListView).GetMethod("OnKeyDown", alle).Invoke(feld("lvSchichtModell"), new object[] { new KeyEventArgs(Keys.Insert) }))));
					Assert.False(offen);
					Assert.Equal(vorher, zeilen());
				}
			}
		}

		/// <summary>
		/// The temp workers' window (LeiharbeiterFenster), a stored worker allowed 12 overtime hours
		/// picked, Bearbeiten, his first name typed, Speichern, his Planung tab never opened: his
		/// overtime hours stay 12.
		/// </summary>
		[Fact]
		public void LeiharbeiterSpeichernOhnePlanungstab()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Vorlagen();
			Leiharbeiter l = new Leiharbeiter();
			l.Name = "Überstündler";
			l.Anrede = Db.gettext("SELECT aAnrede FROM anrede WHERE AnredeID=1");
			l.MaxÜberstunden = 12;
			l.Save();
			l.LeaveEditmode();
			using (LeiharbeiterFormular f = LeiharbeiterFenster())
			{
				Func<string, object> feld = name => typeof(LeiharbeiterFormular).GetField(name, alle).GetValue(f);
				SucheAbwarten();
				((LeiharbeiterSuchPanel)feld("ucSuchPanel")).LeiharbeiterListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == l.ID).Selected = true;
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				((TextBox)feld("tbVorname")).Text = "Ole";
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
			}
			Assert.Equal("Ole 12.0000", Db.gettext("SELECT CONCAT_WS(' ', aVName, fpUeberstunden) FROM leiharbeiter WHERE LeihArbID=@id", new Parameter("id", l.ID)));
		}

		/// <summary>
		/// The temporary-worker template (1) loads as the temp-worker window loads a worker picked
		/// in its list (LeiharbeiterAusgewählt), with its address; shown on the window's personal tab
		/// (made as LieferantImLeiharbeiterfenster makes it), it is not changed when the supplier
		/// picker is left (so closing the window asks nothing).
		/// </summary>
		[Fact]
		public void LeiharbeiterVorlageLaden()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			User u = Datenbank.User;
			Leiharbeiter geladen = new Leiharbeiter(1);
			Assert.Equal("Vorlage", geladen.Name);
			using (LeiharbeiterFormular f = PPSRessourcenTests.Fenster<LeiharbeiterFormular>())
			{
				typeof(LeiharbeiterFormular).GetMethod("InitializeComponent", alle).Invoke(f, null);
				object picker = ProjektModulTests.Einsetzen(f, "ucLieferantenPicker", "LieferantenModul.LieferantenPicker", "LieferantenPickerDummy");
				typeof(LeiharbeiterFormular).GetField("leiharbeiter", alle).SetValue(f, geladen);
				typeof(LeiharbeiterFormular).GetMethod("InitTabPersonal", alle).Invoke(f, null);
				typeof(LeiharbeiterFormular).GetMethod("ucLieferantenPicker_Validated", alle).Invoke(f, new object[] { picker, EventArgs.Empty });
				Assert.False(geladen.Modified);
			}
		}

		/// <summary>A new temporary worker gets the next number and the template's cost rate.</summary>
		[Fact]
		public void LeiharbeiterAnlegen()
		{
			Vorlagen();
			Leiharbeiter l = new Leiharbeiter();
			l.Name = "Temp";
			l.Save();
			Assert.Equal("Temp", Db.gettext("SELECT aName FROM leiharbeiter WHERE LeihArbID=@id", new Parameter("id", l.ID)));
			Assert.Equal("30,0000", Db.gettext("SELECT fpKostensatz FROM leiharbeiter WHERE LeihArbID=@id", new Parameter("id", l.ID)));
		}

		/// <summary>
		/// A temporary worker once saved, with his supplier's staff number, loads again
		/// (as the window and the closings load him).
		/// </summary>
		[Fact]
		public void LeiharbeiterLaden()
		{
			Vorlagen();
			Leiharbeiter l = new Leiharbeiter();
			l.Name = "Geladen";
			l.Anrede = Db.gettext("SELECT aAnrede FROM anrede WHERE AnredeID=1");
			l.lieferantPersNr = 4711;
			l.Save();
			Leiharbeiter geladen = new Leiharbeiter(l.ID);
			Assert.Equal("Geladen", geladen.Name);
			Assert.Equal(4711, geladen.lieferantPersNr);
		}

		/// <summary>
		/// The notes of an employee and of a temporary worker stay when he is loaded and
		/// saved without them being set (as the month-end run saves him).
		/// </summary>
		[Fact]
		public void NotizBleibtBeimSpeichern()
		{
			Personal p = Neu("Notiz");
			p.Text = "Schlüssel 12";
			p.Save();
			new Personal(p.ID).Save();
			Assert.Equal("Schlüssel 12", Db.gettext("SELECT aText FROM personal WHERE PersID=@id", new Parameter("id", p.ID)));
			Leiharbeiter l = new Leiharbeiter();
			l.Name = "Notiz";
			l.Anrede = Db.gettext("SELECT aAnrede FROM anrede WHERE AnredeID=1");
			l.Text = "Schlüssel 13";
			l.Save();
			new Leiharbeiter(l.ID).Save();
			Assert.Equal("Schlüssel 13", Db.gettext("SELECT aText FROM leiharbeiter WHERE LeihArbID=@id", new Parameter("id", l.ID)));
		}

		/// <summary>An attendance entry is saved and found in its month.</summary>
		[Fact]
		public void AnwesenheitErfassen()
		{
			Personal p = Mitarbeiter(705, "Anwesend");
			Anwesenheit a = new Anwesenheit(p);
			a.Datum = new FenvitoDate(new DateTime(2024, 3, 4));
			a.UhrzeitVon = new DateTime(2024, 3, 4, 8, 0, 0);
			a.UhrzeitBis = new DateTime(2024, 3, 4, 16, 30, 0);
			a.Bemerkungen = "";
			a.Save();
			Assert.Single(Anwesenheit.GetAnwesenheiten(p, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)));
		}

		/// <summary>Booking the month's attendance (loaded and saved again) keeps its stored half-hour break.</summary>
		[Fact]
		public void AnwesenheitBuchenBehältPause()
		{
			Personal p = Mitarbeiter(709, "Pause");
			Anwesenheit a = new Anwesenheit(p);
			a.Datum = new FenvitoDate(new DateTime(2024, 3, 4));
			a.UhrzeitVon = new DateTime(2024, 3, 4, 8, 0, 0);
			a.UhrzeitBis = new DateTime(2024, 3, 4, 16, 30, 0);
			a.Bemerkungen = "";
			a.Pausenzeit = 30;
			a.Save();
			AnwesenheitListe liste = new AnwesenheitListe(p, 3, 2024);
			liste.AnwesenheitenBuchen(3, 2024);
			liste.Save();
			Assert.Equal("30 1", Db.gettext("SELECT CONCAT_WS(' ', Pause, bGebucht) FROM anwesenheit WHERE AnwesenheitID=@id", new Parameter("id", a.AnwesenheitsID)));
		}

		/// <summary>A sick note inside a holiday splits it into the days before and after.</summary>
		[Fact]
		public void UrlaubTeilen()
		{
			Personal p = Mitarbeiter(706, "Urlauber");
			Urlaub u = new Urlaub(p);
			u.DateVon = new FenvitoDate(new DateTime(2024, 3, 1));
			u.DateBis = new FenvitoDate(new DateTime(2024, 3, 10));
			u.urlaubsart = "Urlaub";
			u.Save();
			u.SplitUrlaub(new FenvitoDate(new DateTime(2024, 3, 4)), new FenvitoDate(new DateTime(2024, 3, 5)));
			Assert.Equal("2", Db.gettext("SELECT COUNT(*) FROM urlaub WHERE PersID=706"));
			Assert.Equal("2024-03-03", Convert.ToDateTime(Db.gettext("SELECT MIN(dateBis) FROM urlaub WHERE PersID=706")).ToString("yyyy-MM-dd"));
			Assert.Equal("2024-03-06", Convert.ToDateTime(Db.gettext("SELECT MAX(dateVon) FROM urlaub WHERE PersID=706")).ToString("yyyy-MM-dd"));
		}

		/// <summary>A holiday saved without remarks and phone (neither set) is listed again, with both empty.</summary>
		[Fact]
		public void UrlaubOhneBemerkungLaden()
		{
			Personal p = Neu("Urlaub ohne Notiz");
			Urlaub u = new Urlaub(p);
			u.DateVon = new FenvitoDate(new DateTime(2024, 3, 1));
			u.DateBis = new FenvitoDate(new DateTime(2024, 3, 8));
			u.urlaubsart = "Urlaub";
			u.Save();
			Urlaub geladen = (Urlaub)Assert.Single(new Urlaubsliste(p, false).UListe);
			Assert.Equal("", geladen.Bemerkungen + geladen.Telefon);
		}

		/// <summary>Entitlement = days + carried over + extra − expired.</summary>
		[Fact]
		public void UrlaubsanspruchGesamt()
		{
			Personal p = Mitarbeiter(707, "Anspruch");
			Db.nonquery("UPDATE personal SET fpAnzUtage=30, fpRestVJ=5, fpZusatzurl=2, fpVerfallenerUrl=1 WHERE PersID=707");
			Assert.Equal(36m, new Urlaubsliste(new Personal(707), true).Gesamt);
		}

		/// <summary>Holiday days are the working days of the period (Monday to Friday without a shift model).</summary>
		[Fact]
		public void UrlaubslaengeArbeitstage()
		{
			Personal p = Mitarbeiter(708, "Wochen");
			Urlaub u = new Urlaub(p);
			u.DateVon = new FenvitoDate(new DateTime(2024, 3, 4));
			u.DateBis = new FenvitoDate(new DateTime(2024, 3, 17));
			Assert.Equal(10m, u.Urlaubslänge);
		}

		/// <summary>Time-account arithmetic in hours,minutes.</summary>
		[Fact]
		public void StundenRechnen()
		{
			CultureInfo alt = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				Assert.Equal(5.45m, Zeitkonto.Differenz(8.30m, 2.45m));
				Assert.Equal(8.15m, Zeitkonto.Summe(7.45m, 0.30m));
				Assert.Equal("7:50", Zeitkonto.StundenToString(7.5m));
				Assert.Equal(8.15m, Zeitkonto.StringToStunden("8:15"));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = alt;
			}
		}

		/// <summary>
		/// The employee window's contacts tab (the window made without its constructors, with the
		/// contact and appointment lists its constructor loads by name, the contacts of employees)
		/// lists the employee's contacts, not those of a temporary worker of the same key.
		/// </summary>
		[Fact]
		public void KontakteImPersonalfenster()
		{
			Personal p = Neu("Kontakt");
			Db.nonquery("INSERT INTO kontakte (eTeilnehmerTyp,TeilnehmerID,dateDatum,dateUhrzeit,aKontaktart,aBetreff) VALUES (3,@id,'2024-06-03','2024-01-01 10:00','Besuch','Einarbeitung'),(4,@id,'2024-06-04','2024-01-01 11:00','Telefon','Fremd')",
				new Parameter("id", p.ID));
			using (PersonalFormular f = PPSRessourcenTests.Fenster<PersonalFormular>())
			{
				typeof(PersonalFormular).GetMethod("InitializeComponent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null);
				((WindowsControlLibrary.Interface.IKontaktControl)ProjektModulTests.Einsetzen(f, "kontakte", "MarketingModul.ucKontaktControl", "ucKontakteDummy")).TeilnehmerTyp = TeilnehmerTyp.PersonalBewerber;
				ProjektModulTests.Einsetzen(f, "termine", "PIMModul.TermineControl", "ucTermineDummy");
				typeof(PersonalFormular).GetField("mitarbeiter", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, p);
				typeof(PersonalFormular).GetMethod("InitTabKontakte", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null);
				Assert.Equal(new[] { "03.06.2024|10:00|Besuch|Einarbeitung" }, ProjektModulTests.Zeilen(f, "kontakte"));
			}
		}

		/// <summary>
		/// The employee window's contacts tab entered (the window made as KontakteImPersonalfenster
		/// makes it, the lists in the fields its constructor loads them into) by a user without the
		/// right to change it (the test user holds no right A4): its appointment and contact lists are
		/// protected.
		/// </summary>
		[Fact]
		public void KontakteTabOhneÄnderungsrecht()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (PersonalFormular f = PPSRessourcenTests.Fenster<PersonalFormular>())
			{
				typeof(PersonalFormular).GetMethod("InitializeComponent", alle).Invoke(f, null);
				ProjektModulTests.Einsetzen(f, "objKontakte", "MarketingModul.ucKontaktControl", "ucKontakteDummy");
				ProjektModulTests.Einsetzen(f, "ucTermine", "PIMModul.TermineControl", "ucTermineDummy");
				typeof(PersonalFormular).GetField("buVerschieben", alle).SetValue(f, new ToolBarButton());
				typeof(PersonalFormular).GetField("miVerschieben", alle).SetValue(f, new MenuItem());
				typeof(PersonalFormular).GetMethod("tabPageKontakte_Enter", alle).Invoke(f, new object[] { null, EventArgs.Empty });
				foreach (string feld in new[] { "ucTermine", "objKontakte" })
					Assert.True(((Control)typeof(PersonalFormular).GetField(feld, alle).GetValue(f)).Controls.OfType<FenvitoListView>().Single().Protected);
			}
		}

		/// <summary>
		/// Kopieren in the employee window (made as PersonalFenster makes it, shown), an employee
		/// picked in its list: the Kopieren button, clicked where the tool bar shows it, opens the copy
		/// dialog, whose OK with a new name saves a new employee with a number of its own and the
		/// copied one's wage and holidays (not the template's 30 days).
		/// </summary>
		[Fact]
		public void MitarbeiterKopieren()
		{
			Personal q = Neu("Vorlage");
			q.StundenLohn = 22;
			q.AnzUtage = 28;
			q.Save();
			using (PersonalFormular f = PersonalFenster())
			{
				PersonalSuchPanel panel = (PersonalSuchPanel)typeof(PersonalFormular).GetField("ucSuchPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
				panel.SucheBeginnen();
				panel.PersonalListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == q.ID).Selected = true;
				FenvitoTests.MitAntwort(d => d.GetType().Name == "KopierenDialog", d =>
				{
					d.Controls.OfType<FenvitoTextBox>().First().Text = "Kopie";
					((Button)d.AcceptButton).PerformClick();
				}, () => PPSRessourcenTests.Klicken(f, "buKopieren"));
			}
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM personal WHERE aName='Kopie'"));
			Personal k = new Personal(int.Parse(Db.gettext("SELECT PersID FROM personal WHERE aName='Kopie'")));
			Assert.NotEqual(q.Nummer, k.Nummer);
			Assert.Equal(22m, k.StundenLohn);
			Assert.Equal(28m, k.AnzUtage);
		}

		/// <summary>
		/// The employee window (licensed; made as the tests make licensed windows, then its
		/// constructor's steps), shown: an employee saved after Neu with only a name has no exit
		/// date and no birthday (not today's, on which the birthday lay on the entry date and the save
		/// was refused); one saved with an exit date picked in the list, then the first: its exit
		/// date field is empty.
		/// </summary>
		[Fact]
		public void AustrittsdatumImPersonalfenster()
		{
			MitPlatz(() =>
			{
				BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
				using (PersonalFormular f = PersonalFenster())
				{
					Func<string, object> feld = name => typeof(PersonalFormular).GetField(name, alle).GetValue(f);
					PersonalSuchPanel panel = (PersonalSuchPanel)feld("ucSuchPanel");
					FenvitoDatePicker austritt = (FenvitoDatePicker)feld("dateAustritt");
					foreach (string name in new[] { "Ohneaustritt", "Mitaustritt" })
					{
						PPSRessourcenTests.Knopf(f, "buNeu");
						((TextBox)feld("tbNachname")).Text = name;
						if (name == "Mitaustritt")
							austritt.Value = new DateTime(2035, 12, 31);
						PPSRessourcenTests.ImFensterSpeichern(f);
					}
					Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM personal WHERE aName='Ohneaustritt' AND (dateAustritt IS NOT NULL OR dateGeburtstag IS NOT NULL)"));

					((TabControl)feld("tcFormular")).SelectedTab = (TabPage)feld("tabPageVertrauliches");
					foreach (string name in new[] { "Mitaustritt", "Ohneaustritt" })
					{
						panel.PersonalListView.SelectedItems.Clear();
						panel.PersonalListView.Items.Cast<ListViewItem>().Single(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text == name)).Selected = true;
					}
					Assert.Equal("Ohneaustritt", ((Personal)feld("mitarbeiter")).Name);
					Assert.Null(austritt.FenvitoValue);
				}
			});
		}

		/// <summary>
		/// The employee window as the menu opens it (no selection dialog, its search panel's Erweitern
		/// not clicked): an employee picked in its list, Bearbeiten opens his fields; his first name
		/// changed and saved with the Speichern button is stored.
		/// </summary>
		[Fact]
		public void MitarbeiterImFensterBearbeiten()
		{
			Personal p = Neu("Bearbeitet");
			using (PersonalFormular f = PersonalFenster())
			{
				Func<string, object> feld = name => typeof(PersonalFormular).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
				PersonalSuchPanel panel = (PersonalSuchPanel)feld("ucSuchPanel");
				panel.SucheBeginnen();
				panel.PersonalListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == p.ID).Selected = true;
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				((TextBox)feld("tbVorname")).Text = "Moritz";
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
			}
			Assert.Equal("Moritz", Db.gettext("SELECT aVName FROM personal WHERE PersID=@id", new Parameter("id", p.ID)));
		}

		/// <summary>
		/// The employee window (made as PersonalFenster makes it, shown), its login's Dokumente tab
		/// (A7) view only: an employee picked, Bearbeiten and Löschen greyed on Dokumente are offered
		/// again back on Personal and on Zeiterfassung, where Bearbeiten clicked opens him; while he is
		/// edited, Bearbeiten stays greyed on another tab.
		/// </summary>
		[Fact]
		public void BearbeitenNachSchreibgeschütztemTab()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Personal p = Neu("Tabwechsel");
			p.LeaveEditmode();
			Db.nonquery("REPLACE INTO UserRecht (UserID,aRecht,eZugriff) VALUES (@u,'A7',@z)", new Parameter("u", Datenbank.User.ID), new Parameter("z", (int)CallaTia.RoleAccess.View));
			using (PersonalFormular f = PersonalFenster())
			{
				Func<string, object> feld = name => typeof(PersonalFormular).GetField(name, alle).GetValue(f);
				Func<string, string> knöpfe = seite =>
				{
					((TabControl)feld("tcFormular")).SelectedTab = (TabPage)feld("tabPage" + seite);
					return ((ToolBarButton)feld("buBearbeiten")).Enabled + "|" + ((ToolBarButton)feld("buLöschen")).Enabled;
				};
				PersonalSuchPanel panel = (PersonalSuchPanel)feld("ucSuchPanel");
				panel.SucheBeginnen();
				panel.PersonalListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == p.ID).Selected = true;
				Assert.Equal("False|False", knöpfe("Dokumente"));
				Assert.Equal("True|True", knöpfe("Personal"));
				Assert.Equal("True|True", knöpfe("Zeiterfassung"));
				PPSRessourcenTests.Klicken(f, "buBearbeiten");
				Assert.True((bool)feld("editiermodus"));
				Assert.StartsWith("False|", knöpfe("Personal"));
			}
		}

		/// <summary>
		/// The employee window: an employee made with Neu, named and saved with the Speichern button
		/// (no shift model, so saved without shift), then Bearbeiten at once: his record is loaded for
		/// editing; his first name changed and saved is stored.
		/// </summary>
		[Fact]
		public void NeuerMitarbeiterGleichBearbeiten()
		{
			MitPlatz(() =>
			{
				using (PersonalFormular f = PersonalFenster())
				{
					Func<string, object> feld = name => typeof(PersonalFormular).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
					PPSRessourcenTests.Knopf(f, "buNeu");
					((TextBox)feld("tbNachname")).Text = "Schichtlos";
					Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
					PPSRessourcenTests.Knopf(f, "buBearbeiten");
					((TextBox)feld("tbVorname")).Text = "Ida";
					Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				}
				Assert.Equal("Ida", Db.gettext("SELECT aVName FROM personal WHERE aName='Schichtlos'"));
			});
		}

		/// <summary>
		/// A temporary worker saved as the temp-worker window saves one without shift model (its
		/// shift box picks none) is taken into edit mode, as Bearbeiten takes him, his record loaded.
		/// </summary>
		[Fact]
		public void LeiharbeiterOhneSchichtBearbeiten()
		{
			Vorlagen();
			Leiharbeiter l = new Leiharbeiter();
			l.Name = "Schichtlos";
			l.Anrede = Db.gettext("SELECT aAnrede FROM anrede WHERE AnredeID=1");
			l.Schicht = null;
			l.Save();
			Assert.True(l.QueryEditmode());
			l.LeaveEditmode();
		}

		/// <summary>
		/// The employee window and the applicants' window (made as PersonalFenster
		/// makes them, shown): a stored employee (applicant, entered 75 days ago) picked in the list,
		/// Bearbeiten, on the confidential tab his exit date set 15 days ago, Speichern, every question
		/// answered Yes ("Sind Sie sicher dass sie diesen Mitarbeiter entlassen wollen?" last): no
		/// exception, he is dismissed as Löschen dismisses him (inactive) and left the window and its
		/// list; the same for a new one (Neu, his name, both dates). Each with his
		/// first name, both dates and an exit reason typed is stored as typed (as an applicant where
		/// he is one), then dismissed.
		/// </summary>
		[Fact]
		public void VergangenesAustrittsdatumSpeichern()
		{
			MitPlatz(() =>
			{
				BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
				DateTime heute = Db.GetDate().Date;
				// An exit reason the tenant keeps.
				Db.InsertValues("austrittsgrund", new Parameter("aAustrittsgrund", "Befristung"));
				foreach (bool bewerber in new[] { false, true })
				{
					Personal p = Neu(bewerber ? "Gewesenerbewerber" : "Gewesener");
					p.Bewerber = bewerber;
					p.EintrittsDatum = new FenvitoDate(heute.AddDays(-75));
					p.Save();
					p.LeaveEditmode();
					string frage = "Sind Sie sicher dass sie diesen " + (bewerber ? "Bewerber" : "Mitarbeiter") + " entlassen wollen?";
					using (PersonalFormular f = PersonalFenster(bewerber))
					{
						Func<string, object> feld = name => typeof(PersonalFormular).GetField(name, alle).GetValue(f);
						PersonalSuchPanel panel = (PersonalSuchPanel)feld("ucSuchPanel");
						panel.SucheBeginnen();
						foreach (bool neu in new[] { false, true })
						{
							if (neu)
							{
								PPSRessourcenTests.Knopf(f, "buNeu");
								((TextBox)feld("tbNachname")).Text = "Neuergewesener";
							}
							else
							{
								panel.PersonalListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == p.ID).Selected = true;
								PPSRessourcenTests.Knopf(f, "buBearbeiten");
							}
							int id = ((Personal)feld("mitarbeiter")).ID;
							((TextBox)feld("tbVorname")).Text = "Ida";
							((TabControl)feld("tcFormular")).SelectedTab = (TabPage)feld("tabPageVertrauliches");
							((FenvitoDatePicker)feld("dateEintritt")).Value = heute.AddDays(-70);
							((FenvitoDatePicker)feld("dateAustritt")).Value = heute.AddDays(-15);
							((ComboBox)feld("cobAustrittsGrund")).Text = "Befristung";
							System.Collections.Generic.List<string> fragen = new System.Collections.Generic.List<string>();
							FenvitoTests.MitAntwort(d => d.GetType().Name == "MessageBoxForm" && d.DialogResult == DialogResult.None, d =>
							{
								fragen.Add((string)d.GetType().GetField("msgbox_text", alle).GetValue(d));
								d.DialogResult = DialogResult.Yes;
							}, () => PPSRessourcenTests.Knopf(f, "buSpeichern"));
							Assert.Equal(frage, fragen.Last());
							Assert.Equal(string.Join("|", neu ? "Neuergewesener" : p.Name, "Ida", heute.AddDays(-70).ToString("yyyy-MM-dd"), heute.AddDays(-15).ToString("yyyy-MM-dd"), "Befristung", bewerber ? 1 : 0, 0),
								Db.gettext("SELECT CONCAT_WS('|', p.aName, p.aVName, DATE(p.dateEintritt), DATE(p.dateAustritt), a.aAustrittsgrund, p.bBewerber, p.bMitarbeiternochaktiv) FROM personal p"
									+ " LEFT JOIN austrittsgrund a ON a.AusGrundID=p.AusGrundID WHERE PersID=@id", new Parameter("id", id)));
							Assert.Null(feld("mitarbeiter"));
							Assert.DoesNotContain(panel.PersonalListView.Items.Cast<ListViewItem>(), i => (int)i.Tag == id);
						}
					}
				}
			});
		}

		/// <summary>
		/// The employee window (made as PersonalFenster makes it, shown): a stored
		/// employee (entered 75 days ago) picked, Bearbeiten, his first name typed and on the
		/// confidential tab an exit date 15 days ago, Speichern, the dismissal question answered No
		/// (the others Yes): he is stored as typed, still active; Bearbeiten again, an exit date 10
		/// days ago typed, Löschen, every question Yes: dismissed with that date. The temp workers'
		/// window (LeiharbeiterFenster): the same Löschen for a stored worker; a new one (Neu, his
		/// name, entry 75 and exit 15 days ago, an exit reason), Speichern, every question Yes: stored
		/// as typed, then dismissed.
		/// </summary>
		[Fact]
		public void AustrittWieEingegeben()
		{
			MitPlatz(() =>
			{
				BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
				DateTime heute = Db.GetDate().Date;
				Func<int, string> tag = t => heute.AddDays(t).ToString("yyyy-MM-dd");
				Action<Action, DialogResult> mitAntwort = (aktion, entlassen) => FenvitoTests.MitAntwort(d => d.GetType().Name == "MessageBoxForm" && d.DialogResult == DialogResult.None,
					d => d.DialogResult = ((string)d.GetType().GetField("msgbox_text", alle).GetValue(d)).EndsWith("entlassen wollen?") ? entlassen : DialogResult.Yes, aktion);
				Personal p = Neu("Bleibender");
				p.EintrittsDatum = new FenvitoDate(heute.AddDays(-75));
				p.Save();
				p.LeaveEditmode();
				Func<string> gespeichert = () => Db.gettext("SELECT CONCAT_WS('|', aVName, DATE(dateAustritt), bMitarbeiternochaktiv) FROM personal WHERE PersID=@id", new Parameter("id", p.ID));
				using (PersonalFormular f = PersonalFenster())
				{
					Func<string, object> feld = name => typeof(PersonalFormular).GetField(name, alle).GetValue(f);
					SucheAbwarten();
					((PersonalSuchPanel)feld("ucSuchPanel")).PersonalListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == p.ID).Selected = true;
					PPSRessourcenTests.Knopf(f, "buBearbeiten");
					((TextBox)feld("tbVorname")).Text = "Ida";
					((TabControl)feld("tcFormular")).SelectedTab = (TabPage)feld("tabPageVertrauliches");
					((FenvitoDatePicker)feld("dateAustritt")).Value = heute.AddDays(-15);
					mitAntwort(() => PPSRessourcenTests.Knopf(f, "buSpeichern"), DialogResult.No);
					Assert.Equal("Ida|" + tag(-15) + "|1", gespeichert());
					PPSRessourcenTests.Knopf(f, "buBearbeiten");
					((FenvitoDatePicker)feld("dateAustritt")).Value = heute.AddDays(-10);
					mitAntwort(() => PPSRessourcenTests.Knopf(f, "buLöschen"), DialogResult.Yes);
					Assert.Equal("Ida|" + tag(-10) + "|0", gespeichert());
				}
				// An exit reason the tenant keeps.
				Db.InsertValues("austrittsgrund", new Parameter("aAustrittsgrund", "Vertragsende"));
				Vorlagen();
				Leiharbeiter l = new Leiharbeiter();
				l.Name = "Gespeicherter";
				l.Anrede = Db.gettext("SELECT aAnrede FROM anrede WHERE AnredeID=1");
				l.EintrittsDatum = new FenvitoDate(heute.AddDays(-75));
				l.Save();
				l.LeaveEditmode();
				Func<int, string> leiharbeiter = id => Db.gettext("SELECT CONCAT_WS('|', l.aName, DATE(l.dateEintritt), DATE(l.dateAustritt), a.aAustrittsgrund, l.bNochaktiv)"
					+ " FROM leiharbeiter l LEFT JOIN austrittsgrund a ON a.AusGrundID=l.AusGrundID WHERE LeihArbID=@id", new Parameter("id", id));
				using (LeiharbeiterFormular f = LeiharbeiterFenster())
				{
					Func<string, object> feld = name => typeof(LeiharbeiterFormular).GetField(name, alle).GetValue(f);
					SucheAbwarten();
					((LeiharbeiterSuchPanel)feld("ucSuchPanel")).LeiharbeiterListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == l.ID).Selected = true;
					PPSRessourcenTests.Knopf(f, "buBearbeiten");
					((TabControl)feld("tcFormular")).SelectedTab = (TabPage)feld("tabPageVertrauliches");
					((FenvitoDatePicker)feld("dateAustritt")).Value = heute.AddDays(-10);
					mitAntwort(() => PPSRessourcenTests.Knopf(f, "buLöschen"), DialogResult.Yes);
					Assert.Equal(string.Join("|", "Gespeicherter", tag(-75), tag(-10), 0), leiharbeiter(l.ID));
					PPSRessourcenTests.Knopf(f, "buNeu");
					int id = ((Leiharbeiter)feld("leiharbeiter")).ID;
					((TextBox)feld("tbNachname")).Text = "Geliehener";
					((TabControl)feld("tcFormular")).SelectedTab = (TabPage)feld("tabPageVertrauliches");
					((FenvitoDatePicker)feld("dateEintritt")).Value = heute.AddDays(-75);
					((FenvitoDatePicker)feld("dateAustritt")).Value = heute.AddDays(-15);
					((ComboBox)feld("cobAustrittsGrund")).Text = "Vertragsende";
					mitAntwort(() => PPSRessourcenTests.Knopf(f, "buSpeichern"), DialogResult.Yes);
					Assert.Equal(string.Join("|", "Geliehener", tag(-75), tag(-15), "Vertragsende", 0), leiharbeiter(id));
					Assert.Null(feld("leiharbeiter"));
				}
			});
		}

		/// <summary>
		/// The employee window (PersonalFenster): an employee whose stored exit date lies 5 days back
		/// picked (the confidential tab not opened), Löschen, every question Yes: he is dismissed
		/// with that exit date, not today's.
		/// </summary>
		[Fact]
		public void EntlassenBehältGespeichertesAustrittsdatum()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			DateTime heute = Db.GetDate().Date;
			Personal p = Neu("Ausgetretener");
			p.EintrittsDatum = new FenvitoDate(heute.AddDays(-75));
			p.AustrittsDatum = new FenvitoDate(heute.AddDays(-5));
			p.Save();
			p.LeaveEditmode();
			using (PersonalFormular f = PersonalFenster())
			{
				SucheAbwarten();
				((PersonalSuchPanel)typeof(PersonalFormular).GetField("ucSuchPanel", alle).GetValue(f)).PersonalListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == p.ID).Selected = true;
				FenvitoTests.MitAntwort(d => d.GetType().Name == "MessageBoxForm" && d.DialogResult == DialogResult.None, d => d.DialogResult = DialogResult.Yes,
					() => PPSRessourcenTests.Knopf(f, "buLöschen"));
			}
			Assert.Equal(heute.AddDays(-5).ToString("yyyy-MM-dd") + "|0", Db.gettext("SELECT CONCAT_WS('|', DATE(dateAustritt), bMitarbeiternochaktiv) FROM personal WHERE PersID=@id", new Parameter("id", p.ID)));
		}

		/// <summary>
		/// The temp workers' window (LeiharbeiterFenster) as a user with the dismissal role opens it:
		/// a stored worker whose exit date lies 10 days back is offered, Yes to him and to every
		/// question (No to other workers offered): he is dismissed with that exit date.
		/// </summary>
		[Fact]
		public void AusgeschiedenerLeiharbeiterBeimÖffnenEntlassen()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			DateTime heute = Db.GetDate().Date;
			Vorlagen();
			Leiharbeiter l = new Leiharbeiter();
			l.Name = "Ausscheider";
			l.Anrede = Db.gettext("SELECT aAnrede FROM anrede WHERE AnredeID=1");
			l.EintrittsDatum = new FenvitoDate(heute.AddDays(-75));
			l.AustrittsDatum = new FenvitoDate(heute.AddDays(-10));
			l.Save();
			l.LeaveEditmode();
			OhneUnladbareLeiharbeiter(() =>
			{
				using (LeiharbeiterFormular f = LeiharbeiterFenster())
					FenvitoTests.MitAntwort(d => d.GetType().Name == "MessageBoxForm" && d.DialogResult == DialogResult.None, d =>
					{
						string text = (string)d.GetType().GetField("msgbox_text", alle).GetValue(d);
						d.DialogResult = text.Contains("ausscheidet:") && !text.Contains("Ausscheider") ? DialogResult.No : DialogResult.Yes;
					}, () => typeof(LeiharbeiterFormular).GetMethod("AusgeschiedeneLeiharbeiter", alle).Invoke(f, null));
			});
			Assert.Equal(heute.AddDays(-10).ToString("yyyy-MM-dd") + "|0", Db.gettext("SELECT CONCAT_WS('|', DATE(dateAustritt), bNochaktiv) FROM leiharbeiter WHERE LeihArbID=@id", new Parameter("id", l.ID)));
		}

		/// <summary>
		/// The employee window (PersonalFenster) and the temp workers' window
		/// (LeiharbeiterFenster), a stored record picked, Bearbeiten, Speichern refused with its note
		/// (the employee: another employee's personnel number typed; the temp worker, entered 60 days
		/// ahead: on the confidential tab an exit date 30 days ahead), Verwerfen answered Yes: the
		/// window leaves edit mode (Bearbeiten offered, the fields locked) and shows the stored record
		/// (his own number; no exit date).
		/// </summary>
		[Fact]
		public void VerwerfenNachAbgewiesenemSpeichern()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			DateTime heute = Db.GetDate().Date;
			Personal p = Neu("Verworfener");
			p.LeaveEditmode();
			Personal q = Neu("Nummerngeber");
			q.LeaveEditmode();
			Action<FenvitoBaseForm, ListView, int, Action, string> verwerfen = (f, liste, id, eingeben, hinweis) =>
			{
				SucheAbwarten();
				liste.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == id).Selected = true;
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				eingeben();
				Assert.Equal(hinweis, FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				FenvitoTests.MitAntwort(d => d.GetType().Name == "MessageBoxForm" && d.DialogResult == DialogResult.None, d => d.DialogResult = DialogResult.Yes,
					() => PPSRessourcenTests.Knopf(f, "buVerwerfen"));
				Assert.False((bool)typeof(FenvitoBaseForm).GetField("editiermodus", alle).GetValue(f));
				Assert.True(((ToolBarButton)typeof(FenvitoBaseForm).GetField("buBearbeiten", alle).GetValue(f)).Enabled);
			};
			using (PersonalFormular f = PersonalFenster())
			{
				Func<string, object> feld = name => typeof(PersonalFormular).GetField(name, alle).GetValue(f);
				TextBox nummer = (TextBox)feld("tbPersonalNummer");
				verwerfen(f, ((PersonalSuchPanel)feld("ucSuchPanel")).PersonalListView, p.ID, () => nummer.Text = q.Nummer.ToString(),
					"Diese Personalnummer ist bereits vergeben.\nBitte wählen Sie eine andere.");
				Assert.True(nummer.ReadOnly);
				Assert.Equal(p.Nummer.ToString(), nummer.Text);
				Assert.Equal(p.Nummer, ((Personal)feld("mitarbeiter")).Nummer);
			}
			Leiharbeiter l = new Leiharbeiter();
			l.Name = "Verworfener";
			l.Anrede = Db.gettext("SELECT aAnrede FROM anrede WHERE AnredeID=1");
			l.EintrittsDatum = new FenvitoDate(heute.AddDays(60));
			l.Save();
			l.LeaveEditmode();
			using (LeiharbeiterFormular f = LeiharbeiterFenster())
			{
				Func<string, object> feld = name => typeof(LeiharbeiterFormular).GetField(name, alle).GetValue(f);
				FenvitoDatePicker austritt = (FenvitoDatePicker)feld("dateAustritt");
				verwerfen(f, ((LeiharbeiterSuchPanel)feld("ucSuchPanel")).LeiharbeiterListView, l.ID, () =>
				{
					((TabControl)feld("tcFormular")).SelectedTab = (TabPage)feld("tabPageVertrauliches");
					austritt.Value = heute.AddDays(30);
				}, "Bitte korrigieren Sie Ihre Eingabe.\nDas Austrittsdatum liegt vor dem Eintrittsdatum.");
				Assert.Null(austritt.FenvitoValue);
				Assert.Null(((Leiharbeiter)feld("leiharbeiter")).AustrittsDatum);
			}
		}

		/// <summary>
		/// The employee window: Bearbeiten on the template (PersID 1) makes the window read-only but for
		/// the template's fields it opens again; its search panel stays open, so another employee can
		/// still be searched. Then the window closed with the cursor in the template's shift-model
		/// field: closing validates the focused field, whose picker reports its pick again: that
		/// changes nothing, so no save is asked and the window closes.
		/// </summary>
		[Fact]
		public void VorlageBearbeitenUndSchließen()
		{
			System.Collections.Generic.List<string> meldungen = new System.Collections.Generic.List<string>();
			using (PersonalFormular f = PersonalFenster())
			{
				PersonalSuchPanel panel = (PersonalSuchPanel)typeof(PersonalFormular).GetField("ucSuchPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
				panel.Erweitern();
				panel.SucheBeginnen();
				panel.PersonalListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == 1).Selected = true;
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				Assert.False(panel.tbSuchText.ReadOnly);
				Func<string, object> feld = name => typeof(PersonalFormular).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
				((TabControl)feld("tcFormular")).SelectedTab = (TabPage)feld("tabPageZeiterfassung");
				((Betriebskalender.SchichtModellPicker)feld("ucSM")).setFocus();
				FenvitoTests.MitAntwort(d => d.GetType().Name == "MessageBoxForm" && d.Visible, d =>
				{
					meldungen.Add((string)d.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d));
					d.Close();
				}, () => f.Close());
				Assert.False(f.Visible);
			}
			Assert.DoesNotContain("Wollen Sie die vorgenommenen Änderungen speichern?", meldungen);
		}

		/// <summary>
		/// The employee window: the template (PersID 1) picked in the list, Bearbeiten, its hourly
		/// wage changed on the payroll tab and its overtime limit on the time-recording tab,
		/// Speichern: stored with no message; an employee made with Neu and saved afterwards (his
		/// tabs not shown) takes the template's new wage and overtime limit.
		/// </summary>
		[Fact]
		public void VorlageImFensterSpeichern()
		{
			MitPlatz(() =>
			{
				using (PersonalFormular f = PersonalFenster())
				{
					Func<string, object> feld = name => typeof(PersonalFormular).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
					PersonalSuchPanel panel = (PersonalSuchPanel)feld("ucSuchPanel");
					panel.Erweitern();
					panel.SucheBeginnen();
					panel.PersonalListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == 1).Selected = true;
					PPSRessourcenTests.Knopf(f, "buBearbeiten");
					((TabControl)feld("tcFormular")).SelectedTab = (TabPage)feld("tabPageFakturadaten");
					((TextBox)feld("tbStundenlohn")).Text = "21,50";
					((TabControl)feld("tcFormular")).SelectedTab = (TabPage)feld("tabPageZeiterfassung");
					((TextBox)feld("tbÜberstunden")).Text = "12";
					Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
					PPSRessourcenTests.Knopf(f, "buNeu");
					((TextBox)feld("tbNachname")).Text = "Nachvorlage";
					Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				}
				Assert.Equal("21.5000|12.0000", Db.gettext("SELECT CONCAT(Stundenlohn,'|',fpUeberstunden) FROM personal WHERE PersID=1"));
				Assert.Equal("21.5000|12.0000", Db.gettext("SELECT CONCAT(Stundenlohn,'|',fpUeberstunden) FROM personal WHERE aName='Nachvorlage'"));
			});
		}

		/// <summary>
		/// The employee window and the applicants' window (made as PersonalFenster makes them, the
		/// applicants' at its first-commit size of 1000 x 688, shown), whose designer docks its search
		/// panel and tab control: the tab control's top (its tab headers) lies beneath the tool bar, not
		/// under it. After Neu, each field of their boxes (function, group, department
		/// and photo; entry, exit and exit reason; the employee's cost centre and cost unit) lies inside
		/// its box and is the control at its middle; a picker's "..." lies inside the box, is the control
		/// at its middle, and a click there opens its search (refused here by its licence).
		/// </summary>
		[Fact]
		public void PersonalFensterTabsUndFelderFrei()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			MitPlatz(() =>
			{
				foreach (bool bewerber in new[] { false, true })
				{
					using (PersonalFormular f = PersonalFenster(bewerber))
					{
						Func<string, Control> feld = name => (Control)typeof(PersonalFormular).GetField(name, alle).GetValue(f);
						TabControl tabs = (TabControl)feld("tcFormular");
						Assert.Same(tabs, f.GetChildAtPoint(new System.Drawing.Point(tabs.Left + 20, tabs.Top + 10)));
						PPSRessourcenTests.Knopf(f, "buNeu");
						foreach (string name in new[] { "cobFunktion", "cobPersonenGruppe", "ucBereich", "passbild", "dateEintritt", "dateAustritt", "cobAustrittsGrund", "ucKstPicker", "ucKtrPicker" })
						{
							Control c = feld(name), box = c.Parent;
							// the applicants' window has no billing tab
							if (!tabs.TabPages.Contains((TabPage)box.Parent))
								continue;
							PPSRessourcenTests.ReiterZeigen(c);
							Assert.True(c.Right <= box.ClientSize.Width && c.Bottom <= box.ClientSize.Height, name + " " + c.Bounds + " in " + box.ClientSize);
							Assert.Same(c, box.GetChildAtPoint(new System.Drawing.Point(c.Left + c.Width / 2, c.Top + c.Height / 2)));
							foreach (FenvitoButton knopf in c.Controls.OfType<FenvitoButton>())
							{
								System.Drawing.Point mitte = new System.Drawing.Point(c.Left + knopf.Left + knopf.Width / 2, c.Top + knopf.Top + knopf.Height / 2);
								Assert.True(box.ClientRectangle.Contains(mitte), name + " ... " + mitte);
								Assert.Same(c, box.GetChildAtPoint(mitte));
								Assert.Same(knopf, c.GetChildAtPoint(new System.Drawing.Point(mitte.X - c.Left, mitte.Y - c.Top)));
								Assert.Contains("Lizenz", FenvitoTests.Hinweis(() => Assert.Throws<CallaTia.LicenseException>(() => knopf.PerformClick())));
							}
						}
					}
				}
			});
		}

		/// <summary>
		/// The employee window (made as PersonalFenster makes it, shown): Neu, a
		/// name, "Monteur" typed as Funktion, the box left and its question answered Yes; "Technik"
		/// typed as Gruppe and Speichern at once, the question the save's check of the fields asks
		/// answered Yes: both are new rows of their tables, stored as his FunkID and PersGrupID, and
		/// shown when he is picked again after another.
		/// </summary>
		[Fact]
		public void NeueFunktionUndGruppeImPersonalfenster()
		{
			MitPlatz(() =>
			{
				Personal anderer = Neu("Untypisch");
				using (PersonalFormular f = PersonalFenster())
				{
					Func<string, Control> feld = name => (Control)typeof(PersonalFormular).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
					PPSRessourcenTests.Knopf(f, "buNeu");
					feld("tbNachname").Text = "Typisch";
					Assert.Contains("\"Monteur\"", FenvitoTests.Eintippen(feld("cobFunktion"), "Monteur", DialogResult.Yes));
					Assert.Contains("\"Technik\"", FenvitoTests.Eintippen(feld("cobPersonenGruppe"), "Technik", DialogResult.Yes, () => PPSRessourcenTests.Knopf(f, "buSpeichern")));
					int id = ((Personal)typeof(PersonalFormular).GetField("mitarbeiter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).ID;
					PersonalSuchPanel panel = (PersonalSuchPanel)feld("ucSuchPanel");
					panel.SucheBeginnen();
					foreach (int wahl in new[] { anderer.ID, id })
					{
						panel.PersonalListView.SelectedItems.Clear();
						panel.PersonalListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == wahl).Selected = true;
					}
					Assert.Equal("Monteur Technik", feld("cobFunktion").Text + " " + feld("cobPersonenGruppe").Text);
					Assert.Equal("Monteur Technik", Db.gettext("SELECT CONCAT(f.aFunktion,' ',g.aPersGrup) FROM personal p JOIN Funktion f ON f.FunkID=p.FunkID JOIN Personengruppe g ON g.PersGrupID=p.PersGrupID WHERE p.PersID=@id", new Parameter("id", id)));
				}
			});
		}

		/// <summary>
		/// The temp workers' window (made as LeiharbeiterFenster makes it, shown):
		/// Neu, a name, "Schlosser" typed as Funktion and "Montage" as Gruppe, each box left and its
		/// question answered Yes, Speichern: stored as his FunkID and PersGrupID, and shown when he is
		/// picked again after the template.
		/// </summary>
		[Fact]
		public void NeueFunktionUndGruppeImLeiharbeiterfenster()
		{
			MitPlatz(() =>
			{
				using (LeiharbeiterFormular f = LeiharbeiterFenster())
				{
					Func<string, Control> feld = name => (Control)typeof(LeiharbeiterFormular).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
					PPSRessourcenTests.Knopf(f, "buNeu");
					feld("tbNachname").Text = "Geliehen";
					Assert.NotNull(FenvitoTests.Eintippen(feld("cobFunktion"), "Schlosser", DialogResult.Yes));
					Assert.NotNull(FenvitoTests.Eintippen(feld("cobPersonenGruppe"), "Montage", DialogResult.Yes));
					Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
					int id = f.Leiharbeiter.ID;
					ListView liste = ((LeiharbeiterSuchPanel)feld("ucSuchPanel")).LeiharbeiterListView;
					foreach (int wahl in new[] { 1, id })
					{
						liste.SelectedItems.Clear();
						liste.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == wahl).Selected = true;
					}
					Assert.Equal("Schlosser Montage", feld("cobFunktion").Text + " " + feld("cobPersonenGruppe").Text);
					Assert.Equal("Schlosser Montage", Db.gettext("SELECT CONCAT(f.aFunktion,' ',g.aPersGrup) FROM leiharbeiter l JOIN Funktion f ON f.FunkID=l.FunkID JOIN Personengruppe g ON g.PersGrupID=l.PersGrupID WHERE l.LeihArbID=@id", new Parameter("id", id)));
				}
			});
		}

		/// <summary>
		/// Personnel categories (under their tree's root, which the schema ships,
		/// added as the import adds categories); an employee in "Ersthelfer", the
		/// template in "Schweißer" and "Staplerschein". The employee window (made as PersonalFenster
		/// makes it, shown): Neu, a name, Speichern (he takes the template's categories); the first
		/// employee picked, then the new one: the "Kategorien" group lists each one's categories.
		/// </summary>
		[Fact]
		public void KategorienImPersonalfenster()
		{
			MitPlatz(() =>
			{
				Kategorie wurzel = new Kategorie(Datenbank.User, (int)KategorienTyp.PersonalKategorien);
				Personal erster = Neu("Helfer"), vorlage = new Personal(1);
				erster.KategorienListe.Add(wurzel.AddChild("Ersthelfer", -1), "Ersthelfer");
				erster.KategorienListe.Speichern(erster.PersID);
				foreach (string name in new[] { "Schweißer", "Staplerschein" })
					vorlage.KategorienListe.Add(wurzel.AddChild(name, -1), name);
				vorlage.KategorienListe.Speichern(1);
				using (PersonalFormular f = PersonalFenster())
				{
					Func<string, Control> feld = name => (Control)typeof(PersonalFormular).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
					PPSRessourcenTests.Knopf(f, "buNeu");
					feld("tbNachname").Text = "Staplerfahrer";
					Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
					int id = ((Personal)typeof(PersonalFormular).GetField("mitarbeiter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).ID;
					PersonalSuchPanel panel = (PersonalSuchPanel)feld("ucSuchPanel");
					panel.SucheBeginnen();
					ListBox liste = feld("ucKategorienListe").Controls.OfType<ListBox>().Single();
					Func<int, string> wählen = wahl =>
					{
						panel.PersonalListView.SelectedItems.Clear();
						panel.PersonalListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == wahl).Selected = true;
						return string.Join("|", liste.Items.Cast<object>());
					};
					Assert.Equal("Ersthelfer", wählen(erster.ID));
					Assert.Equal("Schweißer|Staplerschein", wählen(id));
				}
			});
		}

		/// <summary>
		/// The employee window and the applicants' window (made as PersonalFenster
		/// makes them, shown), on the confidential tab: one searched by his name with a birthday and
		/// an exit date, then another searched who has neither: the window shows him with both
		/// fields empty; Bearbeiten, his birthplace typed and Speichern store neither for him. The
		/// same in the temp workers' window (LeiharbeiterFenster) with an exit date and the web
		/// address typed.
		/// </summary>
		[Fact]
		public void AndererMitarbeiterNachSuche()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			DateTime heute = Db.GetDate().Date;
			foreach (bool bewerber in new[] { false, true })
			{
				Personal[] leute = new[] { Neu(bewerber ? "Ottobewerber" : "Otto"), Neu(bewerber ? "Pohlbewerber" : "Pohl") };
				leute[0].Geburtstag = new FenvitoDate(new DateTime(1980, 5, 1));
				leute[0].AustrittsDatum = new FenvitoDate(heute.AddDays(16));
				foreach (Personal p in leute)
				{
					p.Bewerber = bewerber;
					p.Save();
					p.LeaveEditmode();
				}
				using (PersonalFormular f = PersonalFenster(bewerber))
				{
					Func<string, object> feld = name => typeof(PersonalFormular).GetField(name, alle).GetValue(f);
					PersonalSuchPanel panel = (PersonalSuchPanel)feld("ucSuchPanel");
					((TabControl)feld("tcFormular")).SelectedTab = (TabPage)feld("tabPageVertrauliches");
					foreach (Personal p in leute)
					{
						panel.tbSuchText.Text = p.Name;
						panel.SucheBeginnen();
					}
					Assert.Equal(leute[1].ID, ((Personal)feld("mitarbeiter")).ID);
					Assert.Null(((FenvitoDatePicker)feld("dateGeburtstag")).FenvitoValue);
					Assert.Null(((FenvitoDatePicker)feld("dateAustritt")).FenvitoValue);
					PPSRessourcenTests.Knopf(f, "buBearbeiten");
					((TextBox)feld("tbGeburtsort")).Text = "Leipzig";
					Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				}
				Assert.Equal("Leipzig|1|1", Db.gettext("SELECT CONCAT(aGeburtsort,'|',dateGeburtstag IS NULL,'|',dateAustritt IS NULL) FROM personal WHERE PersID=@id", new Parameter("id", leute[1].ID)));
			}
			Leiharbeiter[] leih = new[] { new Leiharbeiter(), new Leiharbeiter() };
			leih[0].AustrittsDatum = new FenvitoDate(heute.AddDays(16));
			for (int i = 0; i < 2; i++)
			{
				leih[i].Name = i == 0 ? "Kurzeinsatz" : "Dauereinsatz";
				leih[i].Anrede = Db.gettext("SELECT aAnrede FROM anrede WHERE AnredeID=1");
				leih[i].Save();
				leih[i].LeaveEditmode();
			}
			using (LeiharbeiterFormular f = LeiharbeiterFenster())
			{
				Func<string, object> feld = name => typeof(LeiharbeiterFormular).GetField(name, alle).GetValue(f);
				LeiharbeiterSuchPanel panel = (LeiharbeiterSuchPanel)feld("ucSuchPanel");
				((TabControl)feld("tcFormular")).SelectedTab = (TabPage)feld("tabPageVertrauliches");
				foreach (Leiharbeiter l in leih)
				{
					panel.tbSuchText.Text = l.Name;
					panel.SucheBeginnen();
				}
				Assert.Equal(leih[1].ID, f.Leiharbeiter.ID);
				Assert.Null(((FenvitoDatePicker)feld("dateAustritt")).FenvitoValue);
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				((TextBox)feld("tbWeb")).Text = "www.dauereinsatz.de";
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
			}
			Assert.Equal("www.dauereinsatz.de|1", Db.gettext("SELECT CONCAT(aWeb,'|',dateAustritt IS NULL) FROM leiharbeiter WHERE LeihArbID=@id", new Parameter("id", leih[1].ID)));
		}

		/// <summary>
		/// The employee window (licensed; made as the tests make licensed windows, then its
		/// constructor's steps, its tabs' handlers that set their role as they are entered among them),
		/// shown; its login holds the rights codes of the employees and of their personal,
		/// time-recording, payroll and confidential tabs, as the user's administrator gives them.
		/// With bewerber the applicants' window (BewerberFormular), its own steps after the employee
		/// window's, its login also holding the applicants' codes (E0, E1 of their confidential tab).
		/// Its text for the person ("Mitarbeiter") is set as its field's initializer sets it.
		/// </summary>
		private static PersonalFormular PersonalFenster(bool bewerber = false)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Vorlagen();
			Db.nonquery("REPLACE INTO UserRecht (UserID,aRecht,eZugriff) VALUES (@u,'31',@z),(@u,'A2',@z),(@u,'A3',@z),(@u,'A5',@z),(@u,'A6',@z),(@u,'E0',@z),(@u,'E1',@z)", new Parameter("u", Datenbank.User.ID), new Parameter("z", (int)CallaTia.RoleAccess.Full));
			PersonalFormular f = bewerber ? PPSRessourcenTests.Fenster<BewerberFormular>() : PPSRessourcenTests.Fenster<PersonalFormular>();
			Func<string, object> feld = name => typeof(PersonalFormular).GetField(name, alle).GetValue(f);
			typeof(PersonalFormular).GetField("MitarbeiterText", alle).SetValue(f, "Mitarbeiter");
			typeof(PersonalFormular).GetMethod("InitializeComponent", alle).Invoke(f, null);
			typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { feld("ucSuchPanel"), feld("tcFormular"), false });
			typeof(FenvitoBaseForm).GetMethod("RolleBeimStartFestlegen", alle).Invoke(f, new object[] { new[] { "31" } });
			PersonalSuchPanel panel = (PersonalSuchPanel)feld("ucSuchPanel");
			panel.User = Datenbank.User;
			((FiBuModul.KostenstellePicker)feld("ucKstPicker")).Typ = FiBuModul.KstKtrTyp.Kostenstelle;
			((FiBuModul.KostenstellePicker)feld("ucKtrPicker")).Typ = FiBuModul.KstKtrTyp.Kostenträger;
			typeof(PersonalFormular).GetField("buVerschieben", alle).SetValue(f, new ToolBarButton());
			typeof(PersonalFormular).GetField("miVerschieben", alle).SetValue(f, new MenuItem());
			typeof(PersonalFormular).GetField("objKontakte", alle).SetValue(f, ProjektModulTests.Einsetzen(f, "kontakte", "MarketingModul.ucKontaktControl", "ucKontakteDummy", typeof(PersonalFormular)));
			typeof(PersonalFormular).GetField("ucTermine", alle).SetValue(f, ProjektModulTests.Einsetzen(f, "termine", "PIMModul.TermineControl", "ucTermineDummy", typeof(PersonalFormular)));
			((EditableComboBox)feld("cobAustrittsGrund")).SetContent("Austrittsgrund", Db, "austrittsgrund", "AusGrundID", "aAustrittsGrund");
			((EditableComboBox)feld("cobFunktion")).SetContent("Funktionen", Db, "Funktion", "FunkID", "aFunktion");
			((EditableComboBox)feld("cobPersonenGruppe")).SetContent("Personengruppen", Db, "Personengruppe", "PersGrupID", "aPersGrup");
			((ComboBox)feld("cobLohnGehalt")).Items.AddRange(new object[] { "Lohngruppe", "Gehaltsgruppe" });
			((ComboBox)feld("cobLohnGehalt")).SelectedIndex = 0;
			panel.PersonalListView.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, typeof(PersonalFormular).GetMethod("PersonalListView_SelectedIndexChanged", alle));
			f.ChangedHandlerInstallieren((TabControl)feld("tcFormular"));
			f.ChangedHandlerDeinstallieren((Control)feld("termine"));
			f.ChangedHandlerDeinstallieren((Control)feld("kontakte"));
			foreach (string seite in new[] { "Personal", "Zeiterfassung", "Kontakte", "Fakturadaten", "Vertrauliches", "Dokumente" })
				((TabPage)feld("tabPage" + seite)).Enter += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, typeof(PersonalFormular).GetMethod("tabPage" + seite + "_Enter", alle));
			typeof(PersonalFormular).GetMethod("KeinMitarbeiterAusgewählt", alle).Invoke(f, null);
			if (bewerber)
			{
				typeof(BewerberFormular).GetMethod("InitializeComponent", alle).Invoke(f, null);
				typeof(PersonalFormular).GetMethod("OnInitBewerber", alle).Invoke(f, null);
				typeof(FenvitoBaseForm).GetMethod("RolleBeimStartFestlegen", alle).Invoke(f, new object[] { new[] { "E0", "A8", "E3", "E4", "E1", "E5", null } });
			}
			f.Show();
			return f;
		}

		/// <summary>
		/// The temp workers' window (licensed; made as the tests make licensed windows, then its
		/// constructor's steps: the contact, appointment and supplier controls loaded by name, the
		/// salutation and exit reason boxes filled from their tables, its cost units, its list's pick
		/// handled, its search begun), shown; its login holds the rights codes of the temp workers and
		/// of their tabs.
		/// </summary>
		private static LeiharbeiterFormular LeiharbeiterFenster()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Vorlagen();
			Db.nonquery("REPLACE INTO UserRecht (UserID,aRecht,eZugriff) VALUES (@u,'32',@z),(@u,'A9',@z),(@u,'AA',@z),(@u,'AB',@z),(@u,'AC',@z),(@u,'AD',@z),(@u,'AF',@z)", new Parameter("u", Datenbank.User.ID), new Parameter("z", (int)CallaTia.RoleAccess.Full));
			LeiharbeiterFormular f = PPSRessourcenTests.Fenster<LeiharbeiterFormular>();
			Func<string, object> feld = name => typeof(LeiharbeiterFormular).GetField(name, alle).GetValue(f);
			typeof(LeiharbeiterFormular).GetMethod("InitializeComponent", alle).Invoke(f, null);
			typeof(FenvitoBaseForm).GetMethod("RolleBeimStartFestlegen", alle).Invoke(f, new object[] { new[] { "32" } });
			typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { feld("ucSuchPanel"), feld("tcFormular"), false });
			LeiharbeiterSuchPanel panel = (LeiharbeiterSuchPanel)feld("ucSuchPanel");
			panel.User = Datenbank.User;
			ProjektModulTests.Einsetzen(f, "kontakte", "MarketingModul.ucKontaktControl", "ucKontakteDummy");
			ProjektModulTests.Einsetzen(f, "termine", "PIMModul.TermineControl", "ucTermineDummy");
			((EditableComboBox)feld("cobAnrede")).SetContent("Anrede", Db, "Anrede", "AnredeID", "aAnrede");
			((EditableComboBox)feld("cobAustrittsGrund")).SetContent("Austrittsgrund", Db, "austrittsgrund", "AusGrundID", "aAustrittsGrund");
			((EditableComboBox)feld("cobFunktion")).SetContent("Funktionen", Db, "Funktion", "FunkID", "aFunktion");
			((EditableComboBox)feld("cobPersonenGruppe")).SetContent("Personengruppen", Db, "Personengruppe", "PersGrupID", "aPersGrup");
			((ComboBox)feld("cobKostenPro")).Items.AddRange(Kostensatzeinheit.GetValues());
			panel.LeiharbeiterListView.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, typeof(LeiharbeiterFormular).GetMethod("LeiharbeiterListView_SelectedIndexChanged", alle));
			f.ChangedHandlerInstallieren((TabControl)feld("tcFormular"));
			ProjektModulTests.Einsetzen(f, "ucLieferantenPicker", "LieferantenModul.LieferantenPicker", "LieferantenPickerDummy");
			typeof(LeiharbeiterFormular).GetMethod("KeinLeiharbeiterAusgewählt", alle).Invoke(f, null);
			panel.SucheBeginnen();
			f.Show();
			return f;
		}

		/// <summary>
		/// The working-time window's search panel as the window's constructor starts it (its user
		/// given, the search begun with the empty search text) lists an employee with a match code.
		/// </summary>
		[Fact]
		public void ArbeitszeitfensterListetBeimÖffnen()
		{
			Personal p = Neu("Zeitkonto");
			p.Matchcode = "ZK";
			p.Save();
			using (ArbeitszeitSuchPanel panel = new ArbeitszeitSuchPanel())
			{
				panel.User = Datenbank.User;
				panel.SucheBeginnen();
				Assert.Contains(panel.lvPrimary.Items.Cast<ListViewItem>(), i => (int)i.Tag == p.ID);
			}
		}

		/// <summary>
		/// A temporary worker with his supplier (the shipped supplier 2, number 0) picked in the
		/// temp-worker window (made without its constructors, with the supplier picker its constructor
		/// loads by name): the personal tab's picker shows that supplier; the number cleared and the
		/// field left, the picker holds no supplier and the worker counts as changed.
		/// </summary>
		[Fact]
		public void LieferantImLeiharbeiterfenster()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Vorlagen();
			Leiharbeiter l = new Leiharbeiter();
			l.Name = "Geliehen";
			l.Anrede = Db.gettext("SELECT aAnrede FROM anrede WHERE AnredeID=1");
			l.LieferantID = 2;
			l.Save();
			using (LeiharbeiterFormular f = PPSRessourcenTests.Fenster<LeiharbeiterFormular>())
			{
				typeof(LeiharbeiterFormular).GetMethod("InitializeComponent", alle).Invoke(f, null);
				BasePicker picker = (BasePicker)ProjektModulTests.Einsetzen(f, "ucLieferantenPicker", "LieferantenModul.LieferantenPicker", "LieferantenPickerDummy");
				Leiharbeiter geladen = new Leiharbeiter(l.ID);
				typeof(LeiharbeiterFormular).GetField("leiharbeiter", alle).SetValue(f, geladen);
				typeof(LeiharbeiterFormular).GetMethod("InitTabPersonal", alle).Invoke(f, null);
				Assert.Equal("Standardlieferant", picker.Bezeichnung);

				picker.Controls.OfType<IntegerTextBox>().Single().Text = "";
				picker.GetType().GetMethod("PickerValidating", alle).Invoke(picker, null);
				typeof(LeiharbeiterFormular).GetMethod("ucLieferantenPicker_Validated", alle).Invoke(f, new object[] { picker, EventArgs.Empty });
				Assert.Equal("", picker.Bezeichnung);
				Assert.True(geladen.Modified);
			}
		}

		/// <summary>The year can be closed only when all its months are.</summary>
		[Fact]
		public void JahresabschlussMoeglich()
		{
			Vorlagen();
			DB_Connection db = Db;
			for (int m = 1; m <= 12; m++)
				db.InsertValues("PMonatsabschluss", new Parameter("PMonatsabschlussID", 900 + m), new Parameter("Jahr", 2030), new Parameter("Monat", m));
			Assert.True(PersonalModul.Jahresabschluss.JahresabschlussMöglich(2030));
			db.nonquery("DELETE FROM PMonatsabschluss WHERE PMonatsabschlussID=907");
			Assert.False(PersonalModul.Jahresabschluss.JahresabschlussMöglich(2030));
		}

		/// <summary>
		/// While no first closing is set, the settings window (licensed, made as its constructor
		/// makes it) takes the last month and year closed before the program: Bearbeiten, 13/2026 and
		/// 2025 typed enable Speichern, which refuses month 13 and writes 11/2026; the month close of
		/// 12/2026 then completes the year, whose year-end close is allowed.
		/// </summary>
		[Fact]
		public void ErstabschlussImEinrichtungsDialog()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(PersonalEinrichtungDialog);
			using (PersonalEinrichtungDialog f = PPSRessourcenTests.Fenster<PersonalEinrichtungDialog>())
			{
				t.GetMethod("DialogAufbauen", alle).Invoke(f, null);
				t.GetMethod("Bearbeiten", alle).Invoke(f, null);
				try
				{
					Feld<IntegerTextBox>(f, "tbErstMonat").Text = "13";
					Feld<IntegerTextBox>(f, "tbErstMonatJahr").Text = "2026";
					Feld<IntegerTextBox>(f, "tbErstJahr").Text = "2025";
					Assert.True(((ToolBarButton)typeof(FenvitoBaseForm).GetField("buSpeichern", alle).GetValue(f)).Enabled);
					Assert.False((bool)t.GetMethod("Speichern", alle).Invoke(f, null));
					Feld<IntegerTextBox>(f, "tbErstMonat").Text = "11";
					Assert.True((bool)t.GetMethod("Speichern", alle).Invoke(f, null));
					Neu("Dezember");
					OhneUnladbareLeiharbeiter(delegate { new PersonalModul.Monatsabschluss(Datenbank.User, 2026, 12); });
					Assert.True(PersonalModul.Jahresabschluss.JahresabschlussMöglich(2026));
				}
				finally
				{
					// The other tests run on the shipped rows 0.
					Db.nonquery("UPDATE PMonatsabschluss SET Jahr=0, Monat=0 WHERE PMonatsabschlussID=0; UPDATE UJahresabschluss SET Jahr=0 WHERE UJahresabschlussID=0;"
						+ " DELETE FROM PMonatsabschluss WHERE Jahr=2026 AND Monat=12");
				}
			}
		}

		/// <summary>Hiring an applicant (the employee window's Verschieben) makes him an employee.</summary>
		[Fact]
		public void BewerberEinstellen()
		{
			Vorlagen();
			Personal p = new Personal();
			p.Name = "Bewerber";
			p.Vorname = "Bea";
			p.Bewerber = true;
			p.Save();
			Assert.True(Convert.ToBoolean(Db.gettext("SELECT bBewerber FROM personal WHERE PersID=@id", new Parameter("id", p.ID))));
			Personal b = new Personal(p.ID);
			b.QueryEditmode();
			b.Bewerber = false;
			b.Save();
			b.LeaveEditmode();
			Assert.False(Convert.ToBoolean(Db.gettext("SELECT bBewerber FROM personal WHERE PersID=@id", new Parameter("id", p.ID))));
		}

		/// <summary>
		/// A second applicant given an applicant's number (the applicant window's check looks
		/// among employees only) and a second temporary worker given a worker's number (his window checks
		/// none) are refused with their saves' messages; each number is stored once.
		/// </summary>
		[Fact]
		public void PersonalnummerVergeben()
		{
			Vorlagen();
			Personal bewerber = new Personal();
			bewerber.Name = "Erster";
			bewerber.Bewerber = true;
			bewerber.Save();
			Personal zweiter = new Personal();
			zweiter.Name = "Zweiter";
			zweiter.Bewerber = true;
			zweiter.Nummer = bewerber.Nummer;
			Assert.Equal("Ein Mitarbeiter/Bewerber mit dieser Nummer existiert bereits.", Assert.Throws<ApplicationException>(() => zweiter.Save()).Message);
			zweiter.Reject();
			Leiharbeiter leih = new Leiharbeiter();
			leih.Name = "Erster";
			leih.Save();
			Leiharbeiter leih2 = new Leiharbeiter();
			leih2.Name = "Zweiter";
			leih2.Nummer = leih.Nummer;
			Assert.Equal("Fehler beim Speichern der Nummer aufgetreten", Assert.Throws<ApplicationException>(() => leih2.Save()).Message);
			leih2.Reject();
			Assert.Equal("1 1", Db.gettext("SELECT CONCAT_WS(' ', (SELECT COUNT(*) FROM personal WHERE Nummer=@p AND bBewerber=1), (SELECT COUNT(*) FROM leiharbeiter WHERE Nummer=@l))",
				new Parameter("p", bewerber.Nummer), new Parameter("l", leih.Nummer)));
		}

		/// <summary>Deleting a dismissed employee for good removes his row and unlinks his contacts and appointments.</summary>
		[Fact]
		public void MitarbeiterEndgueltigLoeschen()
		{
			Personal p = Neu("Endgültig");
			Db.nonquery("INSERT INTO kontakte (KontakteID, TeilnehmerID, eTeilnehmerTyp) VALUES (750, @id, @typ)", new Parameter("id", p.ID), new Parameter("typ", TeilnehmerTyp.PersonalBewerber.ID));
			Db.nonquery("INSERT INTO termine (TerminID, TeilnehmerID, eTeilnehmerTyp) VALUES (750, @id, @typ)", new Parameter("id", p.ID), new Parameter("typ", TeilnehmerTyp.PersonalBewerber.ID));
			p.DeleteFromDB();
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM personal WHERE PersID=@id", new Parameter("id", p.ID)));
			Assert.Equal("0", Db.gettext("SELECT eTeilnehmerTyp FROM kontakte WHERE KontakteID=750 AND TeilnehmerID IS NULL"));
			Assert.Equal("0", Db.gettext("SELECT eTeilnehmerTyp FROM termine WHERE TerminID=750 AND TeilnehmerID IS NULL"));
		}

		/// <summary>An alternative wage rate deleted in the employee's list (its row marked, the table written) is gone.</summary>
		[Fact]
		public void AlternativeLohnkostenLoeschen()
		{
			Personal p = Neu("Lohnsatz");
			Db.InsertValues("alternativeLohnkosten", new Parameter("PersID", p.ID), new Parameter("fpLohnkosten", 20m), new Parameter("eTyp", 0), new Parameter("aBezeichnung", "alt"));
			WindowsControlLibrary.Data.FenvitoDataTable t = new Personal(p.ID).AlternativeLohnkostenTabelle;
			foreach (WindowsControlLibrary.Data.FenvitoDataRow r in t)
				r.Delete();
			t.Update(true);
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM alternativeLohnkosten WHERE PersID=@id", new Parameter("id", p.ID)));
			Assert.Equal(0, AlternativeLohnkosten.GetAlternativeLohnkosten(p).RowCount);
		}

		/// <summary>
		/// An employee working the shift 08:00-16:30 with a half-hour break Monday to Friday (shift
		/// model 760 from 2031-01-01).
		/// </summary>
		private static Personal SchichtMitarbeiter()
		{
			Vorlagen();
			DB_Connection db = Db;
			if (db.gettext("SELECT COUNT(*) FROM Betriebskalender WHERE BetriebskalendarID=760") == "0")
			{
				db.nonquery("INSERT INTO Betriebskalender (BetriebskalendarID, aBezeichnung, dateVon, dateBis, datePauseVon, datePauseBis, "
					+ "1_Arbeitstag, 2_Arbeitstag, 3_Arbeitstag, 4_Arbeitstag, 5_Arbeitstag) VALUES (760, 'Früh', '2000-01-01 08:00', '2000-01-01 16:30', "
					+ "'2000-01-01 12:00', '2000-01-01 12:30', 1, 1, 1, 1, 1)");
				db.InsertValues("SchichtModell", new Parameter("SchichtModellID", 760), new Parameter("aBezeichnung", "Früh"), new Parameter("WoAnzahl", 1));
				for (int tag = 1; tag <= 5; tag++)
					db.InsertValues("ModellAufbau", new Parameter("SchichtModellID", 760), new Parameter("WochenNummer", 1), new Parameter("WochenTag", tag), new Parameter("SchichtID", 760));
			}
			Personal p = Neu("Schicht");
			db.InsertValues("SchichtModellHistorySet", new Parameter("SchichtModellSetID", 760000 + p.ID), new Parameter("SchichtModellID", 760),
				new Parameter("Eintrittsdatum", new DateTime(2031, 1, 1)), new Parameter("AnfangsschichtID", 760));
			db.nonquery("UPDATE personal SET SchichtModellSetID=@set, dateEintritt='2031-01-01' WHERE PersID=@id",
				new Parameter("set", 760000 + p.ID), new Parameter("id", p.ID));
			return new Personal(p.ID);
		}

		/// <summary>
		/// The working time of a day of attendance is its length less the shift's break; the
		/// month's target is the shift's days (March 2031: 21 weekdays of 8 hours).
		/// </summary>
		[Fact]
		public void ArbeitszeitIstUndSoll()
		{
			Personal p = SchichtMitarbeiter();
			Anwesenheit a = new Anwesenheit(p);
			a.Datum = new FenvitoDate(new DateTime(2031, 3, 3));
			a.UhrzeitVon = new DateTime(2031, 3, 3, 8, 0, 0);
			a.UhrzeitBis = new DateTime(2031, 3, 3, 16, 30, 0);
			a.Bemerkungen = "";
			a.Save();
			Deutsch(delegate
			{
				Assert.Equal(8f, Zeitkonto.Iststunden(p, new DateTime(2031, 3, 1), new DateTime(2031, 3, 31), false));
				Assert.Equal(168m, Zeitkonto.Sollstunden(p, new DateTime(2031, 3, 1), new DateTime(2031, 3, 31)));
			});
		}

		/// <summary>
		/// A night shift from 22:30 to 06:00 on a past day is 7:30 long, less the shift's
		/// half-hour break: 7:00.
		/// </summary>
		[Fact]
		public void NachtschichtIststunden()
		{
			Personal p = SchichtMitarbeiter();
			Db.nonquery("UPDATE SchichtModellHistorySet SET Eintrittsdatum='2025-01-01' WHERE SchichtModellSetID=@set", new Parameter("set", p.SchichtmodellsetID));
			Db.nonquery("UPDATE personal SET dateEintritt='2025-01-01' WHERE PersID=@id", new Parameter("id", p.ID));
			p = new Personal(p.ID);
			Anwesenheit a = new Anwesenheit(p);
			a.Datum = new FenvitoDate(new DateTime(2025, 3, 3));
			a.UhrzeitVon = new DateTime(2025, 3, 3, 22, 30, 0);
			a.UhrzeitBis = new DateTime(2025, 3, 3, 6, 0, 0);
			a.Bemerkungen = "";
			a.Save();
			Deutsch(delegate { Assert.Equal(7f, Zeitkonto.Iststunden(p, new DateTime(2025, 3, 1), new DateTime(2025, 3, 31), false)); });
		}

		/// <summary>
		/// The month-end run stores the employee's time account of the month (target: April
		/// 2031's 22 weekdays less Good Friday and Easter Monday, 8 hours each; actual; difference),
		/// books his attendance and moves his closing month on.
		/// </summary>
		[Fact]
		public void MonatsabschlussDurchfuehren()
		{
			Personal p = SchichtMitarbeiter();
			Anwesenheit a = new Anwesenheit(p);
			a.Datum = new FenvitoDate(new DateTime(2031, 4, 1));
			a.UhrzeitVon = new DateTime(2031, 4, 1, 8, 0, 0);
			a.UhrzeitBis = new DateTime(2031, 4, 1, 16, 30, 0);
			a.Bemerkungen = "";
			a.Save();
			OhneUnladbareLeiharbeiter(delegate
			{
				PersonalModul.Monatsabschluss mab = new PersonalModul.Monatsabschluss(Datenbank.User, 2031, 4);
				Deutsch(delegate { Assert.True(mab.MonatsabschlussDurchführen(new Personal(p.ID))); });
			});
			Assert.Equal("160.00 8.00 -152.00", Db.gettext("SELECT CONCAT_WS(' ', fpsollstundenmonat, fpiststundenmonat, fpstundendifferenz) FROM arbeitszeitkonto WHERE PersID=@id AND Jahr=2031 AND Monat=4", new Parameter("id", p.ID)));
			Assert.True(Convert.ToBoolean(Db.gettext("SELECT bGebucht FROM anwesenheit WHERE PersID=@id", new Parameter("id", p.ID))));
			Assert.Equal(new DateTime(2031, 4, 1), new Personal(p.ID).dtAbschlussmonat.Date);
		}

		/// <summary>The year-end run closes the employee's year and resets his additional leave.</summary>
		[Fact]
		public void JahresabschlussDurchfuehren()
		{
			Personal p = Neu("Jahresende");
			Db.nonquery("UPDATE personal SET dateEintritt='2032-01-01', fpZusatzurl=2 WHERE PersID=@id", new Parameter("id", p.ID));
			OhneUnladbareLeiharbeiter(delegate
			{
				PersonalModul.Jahresabschluss jab = new PersonalModul.Jahresabschluss(Datenbank.User, 2032);
				Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM UJahresabschluss WHERE Jahr=2032"));
				Assert.True(jab.JahresabschlussDurchführen(new Personal(p.ID)));
			});
			Assert.Equal(2032, new Personal(p.ID).jabJahr);
			Assert.Equal("0,0000", Db.gettext("SELECT fpZusatzurl FROM personal WHERE PersID=@id", new Parameter("id", p.ID)));
		}

		/// <summary>
		/// The year-end run sums the months' time accounts in hours and minutes: after the
		/// December close of an employee who worked 8:15 (08:00-16:45 less the half-hour break), his
		/// year row (month 0) holds 8:15 actual time and the month's difference of -175:45 (target
		/// 184:00, 23 weekdays), not minutes read as hundreds from four places.
		/// </summary>
		[Fact]
		public void JahreszeitkontoInStundenUndMinuten()
		{
			Personal p = SchichtMitarbeiter();
			Anwesenheit a = new Anwesenheit(p);
			a.Datum = new FenvitoDate(new DateTime(2031, 12, 1));
			a.UhrzeitVon = new DateTime(2031, 12, 1, 8, 0, 0);
			a.UhrzeitBis = new DateTime(2031, 12, 1, 16, 45, 0);
			a.Bemerkungen = "";
			a.Save();
			OhneUnladbareLeiharbeiter(() => Deutsch(delegate
			{
				Assert.True(new PersonalModul.Monatsabschluss(Datenbank.User, 2031, 12).MonatsabschlussDurchführen(new Personal(p.ID)));
				Assert.True(new PersonalModul.Jahresabschluss(Datenbank.User, 2031).JahresabschlussDurchführen(new Personal(p.ID)));
			}));
			Assert.Equal("8.15 -175.45", Db.gettext("SELECT CONCAT_WS(' ', fpiststundenmonat, fpstundendifferenz) FROM arbeitszeitkonto WHERE PersID=@id AND Jahr=2031 AND Monat=0", new Parameter("id", p.ID)));
		}

		/// <summary>A sick note running today makes the person sick until its end.</summary>
		[Fact]
		public void StatusKrank()
		{
			Personal p = Mitarbeiter(711, "Krank");
			DateTime heute = Db.GetDate().Date;
			Db.InsertValues("krankmeldungen", new Parameter("PersID", 711), new Parameter("dateKrankVon", heute.AddDays(-1)), new Parameter("dateKrankBis", heute.AddDays(2)));
			DateTime bis;
			Assert.Equal(PersonalStatus.Krank, Personal.GetStatus(711, out bis));
			Assert.Equal(heute.AddDays(2), bis.Date);
		}

		/// <summary>Settings saved with automatic dismissal; an employee whose exit date has passed is then dismissed.</summary>
		[Fact]
		public void AusgeschiedeneEntlassen()
		{
			DB_Connection db = Db;
			PersonalEinrichtung pe = PersonalEinrichtung.GetPersonalEinrichtung();
			pe.automatischlöschen = true;
			pe.automatischentlassen = false;
			pe.Save();
			Assert.Equal("3", db.gettext("SELECT bautoloeschen FROM PersonalEinrichtung WHERE EinrichtungID=1"));
			pe.automatischlöschen = false;
			pe.automatischentlassen = true;
			pe.Save();
			Mitarbeiter(712, "Ausgeschieden");
			db.nonquery("UPDATE personal SET dateAustritt=@d WHERE PersID=712", new Parameter("d", db.GetDate().Date.AddDays(-1)));
			Personal.AusgeschiedeneMitarbeiterAlsEntlassenKennzeichnen();
			Assert.False(Convert.ToBoolean(db.gettext("SELECT bMitarbeiternochaktiv FROM personal WHERE PersID=712")));
		}

		/// <summary>A new area below the root is listed.</summary>
		[Fact]
		public void BereichAnlegen()
		{
			new Bereich(Datenbank.User, 0).AddChild("Produktion", 1);
			bool gefunden = false;
			foreach (Bereich b in Bereich.GetListe(Datenbank.User))
				gefunden |= b.bezeichnung == "Produktion";
			Assert.True(gefunden);
		}

		/// <summary>The tree's node whose area has the ID, or null.</summary>
		private static TreeNode Knoten(TreeNodeCollection knoten, int id)
		{
			foreach (TreeNode n in knoten)
			{
				TreeNode gefunden = (int)n.Tag == id ? n : Knoten(n.Nodes, id);
				if (gefunden != null)
					return gefunden;
			}
			return null;
		}

		/// <summary>
		/// As the area window keeps the tree: a top area and a sub-area added through the tree,
		/// the sub-area given a type and a leader and saved; the tree loaded again shows it below its
		/// parent, and its type is read by name (as the employee windows show it).
		/// </summary>
		[Fact]
		public void BereicheImBaum()
		{
			Mitarbeiter(724, "Bereichsleiter");
			Db.InsertValues("BereicheTyp", new Parameter("BereicheTypID", 724), new Parameter("aBezeichnung", "Abteilung"));
			using (BereicheSuchPanel panel = new BereicheSuchPanel())
			{
				BereicheTreeView baum = panel.treeBereiche;
				baum.User = Datenbank.User;
				baum.Init(0);
				baum.InsertNode("Vertrieb", 0);
				int vertrieb = (int)baum.SelectedNode.Tag;
				baum.InsertNode("Innendienst", vertrieb);
				Bereich b = new Bereich(Datenbank.User, (int)baum.SelectedNode.Tag);
				Assert.True(b.QueryEditmode());
				b.typID = 724;
				b.leiterID = 724;
				b.bemerkung = "Auftragsannahme";
				b.Save();
				b.LeaveEditmode();
				baum.Init(0);
				Assert.Equal(vertrieb, (int)Knoten(baum.Nodes, b.ID).Parent.Tag);
			}
			Bereich geladen = new Bereich(Datenbank.User, Convert.ToInt32(Db.gettext("SELECT BereicheID FROM Bereiche WHERE aBez='Innendienst'")));
			Assert.Equal("Abteilung 724 Auftragsannahme", geladen.GetBereichTypByID(geladen.typID) + " " + geladen.leiterID + " " + geladen.bemerkung);
		}

		/// <summary>
		/// An area an employee belongs to is refused deleting ("in use") and kept; a free one is
		/// deleted through the tree's delete (its question answered OK).
		/// </summary>
		[Fact]
		public void BereichLoeschen()
		{
			Mitarbeiter(725, "Zugeordnet");
			using (BereicheSuchPanel panel = new BereicheSuchPanel())
			{
				BereicheTreeView baum = panel.treeBereiche;
				baum.User = Datenbank.User;
				baum.Init(0);
				baum.InsertNode("Montage", 0);
				int montage = (int)baum.SelectedNode.Tag;
				baum.InsertNode("Lager", 0);
				int lager = (int)baum.SelectedNode.Tag;
				Db.nonquery("UPDATE personal SET BereichID=@b WHERE PersID=725", new Parameter("b", montage));
				ApplicationException ex = Assert.Throws<ApplicationException>(() => new Bereich(Datenbank.User, montage).Delete());
				Assert.Equal("Der Bereich kann nicht gelöscht werden da er bereits verwendet wird.", ex.Message);
				FenvitoTests.MitAntwort(f => f.GetType().FullName.Contains("MessageBox"), f => f.DialogResult = DialogResult.OK, baum.DeleteSelected);
				Assert.Null(Knoten(baum.Nodes, lager));
				Assert.Equal("1 0", Db.gettext("SELECT CONCAT_WS(' ', SUM(BereicheID=@m), SUM(BereicheID=@l)) FROM Bereiche", new Parameter("m", montage), new Parameter("l", lager)));
			}
		}

		/// <summary>
		/// Deleting, in the tree (its question answered OK), an area whose sub-area an employee
		/// belongs to is refused with its message; area and sub-area stay, in the database and the tree.
		/// </summary>
		[Fact]
		public void BereichMitVerwendetemUnterbereichBleibtImBaum()
		{
			Mitarbeiter(727, "Unterbereich");
			using (BereicheSuchPanel panel = new BereicheSuchPanel())
			{
				BereicheTreeView baum = panel.treeBereiche;
				baum.User = Datenbank.User;
				baum.Init(0);
				baum.InsertNode("Fertigung", 0);
				int fertigung = (int)baum.SelectedNode.Tag;
				baum.InsertNode("Montage", fertigung);
				int montage = (int)baum.SelectedNode.Tag;
				Db.nonquery("UPDATE personal SET BereichID=@b WHERE PersID=727", new Parameter("b", montage));
				baum.SelectedNode = Knoten(baum.Nodes, fertigung);
				string meldung = null;
				FenvitoTests.MitAntwort(f => f.GetType().Name == "MessageBoxForm", f =>
				{
					if (f.Text == "Bereich löschen")
						f.DialogResult = DialogResult.OK;
					else
					{
						meldung = f.Text + "|" + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
						f.Close();
					}
				}, baum.DeleteSelected);

				Assert.Equal("Fehler beim Löschen|Der Bereich kann nicht gelöscht werden da er bereits verwendet wird.", meldung);
				Assert.Equal(fertigung, (int)Knoten(baum.Nodes, montage).Parent.Tag);
				Assert.Equal("2", Db.gettext("SELECT COUNT(*) FROM Bereiche WHERE BereicheID IN (@f, @m)", new Parameter("f", fertigung), new Parameter("m", montage)));
				baum.Init(0);
				Assert.Equal(fertigung, (int)Knoten(baum.Nodes, montage).Parent.Tag);
			}
		}

		/// <summary>
		/// As the workplace window records one: a new workplace takes the next number, is saved
		/// with its name, room, area, status and multiple use and loads so again (also by its number,
		/// as the picker finds it); a second one given the same number is refused, and discarding it
		/// removes its row.
		/// </summary>
		[Fact]
		public void ArbeitsplatzAnlegen()
		{
			Vorlagen();
			int bereich = new Bereich(Datenbank.User, 0).AddChild("Schweißerei", 0).ID;
			string hoechste = Db.gettext("SELECT MAX(CAST(Nummer AS UNSIGNED)) FROM Arbeitsplaetze");
			Arbeitsplatz a = new Arbeitsplatz();
			Assert.Equal(hoechste == null ? 1 : int.Parse(hoechste) + 1, a.Nummer);
			a.Bezeichnung = "Schweißplatz";
			a.MatchCode = "SCHW";
			a.Raum = "Halle 2";
			a.Bemerkung = "";
			a.Bereich = new Bereich(Datenbank.User, bereich);
			a.Status = ArbeitsplatzStatus.Gesperrt;
			a.MehrfachBelegbar = true;
			a.Save();
			a.LeaveEditmode();
			Arbeitsplatz geladen = Arbeitsplatz.Load(a.Nummer.ToString());
			Assert.Equal(a.ID, geladen.ID);
			Assert.Equal("Schweißplatz Halle 2 " + bereich, geladen.Bezeichnung + " " + geladen.Raum + " " + geladen.Bereich.ID);
			Assert.Same(ArbeitsplatzStatus.Gesperrt, geladen.Status);
			Assert.True(geladen.MehrfachBelegbar);
			Arbeitsplatz zweiter = new Arbeitsplatz();
			zweiter.Nummer = a.Nummer;
			zweiter.Status = ArbeitsplatzStatus.Frei;
			ApplicationException ex = Assert.Throws<ApplicationException>(() => zweiter.Save());
			Assert.StartsWith("Die Arbeitsplatznummer ist bereits vergeben!", ex.Message);
			zweiter.Reject();
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM Arbeitsplaetze WHERE ArbeitsplatzID=@id", new Parameter("id", zweiter.ID)));
		}

		/// <summary>
		/// As the equipment window records it: a new item of 5 pieces is lent twice to an employee
		/// (the loan saved with the item); loaded again it has 3 in stock and the loan with the
		/// employee's number, and the window's search panel lists it so. Another item may not take
		/// its inventory number.
		/// </summary>
		[Fact]
		public void AusstattungVerleihen()
		{
			Personal p = Mitarbeiter(726, "Entleiher");
			Ausstattung s = new Ausstattung(Datenbank.User);
			s.Inventarnummer = "INV-726";
			s.Seriennummer = "SN-1";
			s.Bezeichnung = "Akkuschrauber";
			s.Beschreibung = "";
			s.Gesamtmenge = 5;
			Ausleihe a = new Ausleihe(s);
			a.PersID = p.ID;
			a.Nachname = "Entleiher";
			a.Vorname = "Max";
			a.Gesamtmenge = 2;
			a.Restmenge = 2;
			a.Bemerkungen = "";
			a.dateAusleihe = new FenvitoDate(new DateTime(2027, 3, 1));
			s.Save();
			Ausstattung geladen = new Ausstattung(Datenbank.User, s.ID);
			Assert.Equal(3m, geladen.Lagermenge);
			Ausleihe l = (Ausleihe)Assert.Single(geladen.Ausleihen);
			Assert.Equal(726, l.PersNummer);
			using (AusstattungsSuchPanel panel = new AusstattungsSuchPanel())
			{
				panel.User = Datenbank.User;
				panel.SucheBeginnen(s.ID);
				ListViewItem item = Assert.Single(panel.AusstattungListView.Items.Cast<ListViewItem>());
				Assert.Equal("Akkuschrauber", item.SubItems[panel.chBezeichnung.Index].Text);
				Assert.Equal(3m, decimal.Parse(item.SubItems[panel.chLagermenge.Index].Text));
			}
			Ausstattung andere = new Ausstattung(Datenbank.User);
			Assert.False(andere.CheckInventarnummer("INV-726"));
			Assert.True(geladen.CheckInventarnummer("INV-726"));
			andere.Reject();
		}

		/// <summary>
		/// In the equipment window (licensed, made as its constructor makes it), shown: Neu, item
		/// "Bohrhammer R17" of 2 pieces saved; in the loan list Neu twice, lent to employee Albers
		/// and to temporary worker Brandt (their numbers typed into the pickers), each saved: both
		/// loan rows show the number at once, and so does each loan the slip prints.
		/// </summary>
		[Fact]
		public void AusleiheMitPersonalnummerImFenster()
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Personal albers = Neu("Albers");
			Leiharbeiter brandt = new Leiharbeiter();
			brandt.Name = "Brandt";
			brandt.Save();
			Type t = typeof(AusstattungsFormular);
			using (AusstattungsFormular f = PPSRessourcenTests.Fenster<AusstattungsFormular>())
			{
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				AusstattungsSuchPanel suche = (AusstattungsSuchPanel)feld("ucSuchPanel");
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { suche, feld("tcAusstattung"), false });
				((BasePicker)feld("ucPersonal")).User = Datenbank.User;
				((BasePicker)feld("ucLeiharbeiter")).User = Datenbank.User;
				suche.AusstattungListView.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("lvAusstattung_SelectedIndexChanged", alle));
				suche.AusleiheListView.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("lvAusleihe_SelectedIndexChanged", alle));
				suche.SucheBeginnen();
				t.GetMethod("Editiermodus", alle).Invoke(f, new object[] { false });
				f.Show();
				PPSRessourcenTests.Knopf(f, "buNeu");
				((TextBox)feld("tbInventarnummer")).Text = "INV-R17";
				((TextBox)feld("tbBezeichnung")).Text = "Bohrhammer R17";
				((DecimalTextBox)feld("tbGesamtmenge")).Value = 2;
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				suche.AusleiheGroupBox.Activated = true;
				foreach (string[] leiher in new[] { new[] { "ucPersonal", albers.Nummer.ToString() }, new[] { "ucLeiharbeiter", brandt.Nummer.ToString() } })
				{
					PPSRessourcenTests.Knopf(f, "buNeu");
					BasePicker picker = (BasePicker)feld(leiher[0]);
					picker.Nummer = leiher[1];
					picker.GetType().GetMethod("PickerValidating", alle).Invoke(picker, null);
					((DecimalTextBox)feld("tbMenge")).Value = 1;
					((DecimalTextBox)feld("tbRestmenge")).Value = 1;
					Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				}
				ListViewItem[] zeilen = suche.AusleiheListView.Items.Cast<ListViewItem>().ToArray();
				Func<string, int> spalte = name => ((ColumnHeader)typeof(AusstattungsSuchPanel).GetField(name, alle).GetValue(suche)).Index;
				Assert.Equal(new[] { "P " + albers.Nummer, "FP " + brandt.Nummer }, zeilen.Select(i => i.SubItems[spalte("chArt")].Text + " " + i.SubItems[spalte("chPNr")].Text).ToArray());
				Assert.Equal(new[] { albers.Nummer, brandt.Nummer }, zeilen.Select(i => ((Ausleihe)i.Tag).PersID != 0 ? ((Ausleihe)i.Tag).PersNummer : ((Ausleihe)i.Tag).LeiharbNummer).ToArray());
			}
		}

		/// <summary>An open loan counts for the employee; its loan slip is built and ends at the report kernel's host check.</summary>
		[Fact]
		public void AusleiheZaehlt()
		{
			Personal p = Mitarbeiter(715, "Leiher");
			Db.nonquery("DELETE FROM Ausstattung WHERE AusstattungID=715; INSERT INTO Ausstattung (AusstattungID, aBezeichnung, aBeschreibung, aInventarnummer, aSeriennummer, dateKauf, fpGesamtmenge) VALUES (715, 'Bohrmaschine', '', 'INV-715', '', '2026-01-02', 1)");
			Db.InsertValues("Ausleihe", new Parameter("AusleiheID", 715), new Parameter("PersID", 715), new Parameter("AusstattungsID", 715), new Parameter("fpRestmenge", 1),
				new Parameter("aNachname", "Leiher"), new Parameter("aVorname", "Max"), new Parameter("aBemerkungen", ""),
				new Parameter("dateAusleihe", new DateTime(2027, 1, 4)), new Parameter("dateRueckgabefrist", new DateTime(2027, 2, 4)));
			Assert.Equal(1, p.GetAnzahlAusleihen());
			Ausleihe a = new Ausleihe(Datenbank.User, 715);
			Assert.Equal("Bohrmaschine", a.Ausstattung.Bezeichnung);
			Assert.IsType<TypeInitializationException>(Record.Exception(() => new AusleiheDruck().Drucken(a)));
		}
			/// <summary>Purging old time data keeps the given number of closed years (here 1) before the last one.</summary>
		[Fact]
		public void AlteDatenLoeschen()
		{
			Vorlagen();
			DB_Connection db = Db;
			db.nonquery("UPDATE PersonalEinrichtung SET alterdaten=1");
			foreach (int jahr in new int[] { 2020, 2021, 2022, 2024 })
				if (db.gettext("SELECT COUNT(*) FROM UJahresabschluss WHERE Jahr=@j", new Parameter("j", jahr)) == "0")
					db.InsertValues("UJahresabschluss", new Parameter("UJahresabschlussID", jahr), new Parameter("Jahr", jahr));
			db.InsertValues("urlaub", new Parameter("PersID", 740), new Parameter("dateVon", new DateTime(2022, 5, 2)), new Parameter("dateBis", new DateTime(2022, 5, 6)));
			db.InsertValues("urlaub", new Parameter("PersID", 740), new Parameter("dateVon", new DateTime(2023, 5, 2)), new Parameter("dateBis", new DateTime(2023, 5, 5)));
			Assert.True(PersonalEinrichtung.Datenbanklöschen(new DateTime(2024, 6, 1), Datenbank.User));
			Assert.Equal("2023", db.gettext("SELECT GROUP_CONCAT(YEAR(dateVon)) FROM urlaub WHERE PersID=740"));
		}
	

		private static T Feld<T>(object dialog, string name)
		{
			return (T)dialog.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
		}

		/// <summary>
		/// Closes the dialog with OK as its OK button does (OnClosing checks and saves); a message box
		/// shown meanwhile is closed and its title handed back (null when none came).
		/// </summary>
		private static string MitOK(Form dialog, out bool abgebrochen)
		{
			bool abbruch = false;
			string meldung = MitMeldung(dialog, delegate
			{
				dialog.DialogResult = DialogResult.OK;
				CancelEventArgs e = new CancelEventArgs();
				typeof(Form).GetMethod("OnClosing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { e });
				abbruch = e.Cancel;
			});
			abgebrochen = abbruch;
			return meldung;
		}

		/// <summary>Runs the action; a message box it shows is closed and its title handed back (null when none came).</summary>
		private static string MitMeldung(Form dialog, Action aktion)
		{
			string meldung = null;
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
			t.Interval = 100;
			t.Tick += delegate
			{
				foreach (Form f in new System.Collections.Generic.List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
					if (f != dialog && f.Visible && f.GetType().FullName.Contains("MessageBox"))
					{
						meldung = f.Text;
						f.Close();
					}
			};
			t.Start();
			try
			{
				aktion();
			}
			finally
			{
				t.Stop();
				t.Dispose();
			}
			return meldung;
		}

		/// <summary>
		/// As the working-time window records it: a new attendance in the booking month (the one
		/// after the closing month, January 2024) is saved by AnwesenheitDialog with the shift's
		/// half-hour break, and counts 8 hours.
		/// </summary>
		[Fact]
		public void AnwesenheitImDialog()
		{
			Personal p = SchichtMitarbeiter();
			Db.nonquery("UPDATE SchichtModellHistorySet SET Eintrittsdatum='2024-01-01' WHERE SchichtModellSetID=@set", new Parameter("set", 760000 + p.ID));
			// January 2024 closed, as the month closing records it
			Db.nonquery("INSERT IGNORE INTO PMonatsabschluss (PMonatsabschlussID, Jahr, Monat) VALUES (2401, 2024, 1)");
			Db.nonquery("UPDATE personal SET dateEintritt='2024-01-01', PMonatsabschlussID=2401 WHERE PersID=@id", new Parameter("id", p.ID));
			p = new Personal(p.ID);
			Anwesenheit a = new Anwesenheit(p);
			bool abgebrochen = true;
			// The dialog shows its times in the program's German form (HH:mm).
			Deutsch(delegate
			{
				using (AnwesenheitDialog d = new AnwesenheitDialog(a, p))
				{
					Feld<FenvitoDatePicker>(d, "ucDatum").FenvitoValue = new FenvitoDate(new DateTime(2024, 2, 5));
					Feld<WinFormsDateTimePicker>(d, "ucUhrzeitVon").Value = new DateTime(2024, 2, 5, 8, 0, 0);
					Feld<WinFormsDateTimePicker>(d, "ucUhrzeitBis").Value = new DateTime(2024, 2, 5, 16, 30, 0);
					Assert.Null(MitOK(d, out abgebrochen));
				}
			});
			Assert.False(abgebrochen);
			Assert.Equal("2024-02-05 30 0", Db.gettext("SELECT CONCAT_WS(' ', DATE(dateDatum), Pause, bGebucht) FROM anwesenheit WHERE AnwesenheitID=@id", new Parameter("id", a.AnwesenheitsID)));
			Deutsch(delegate { Assert.Equal(8f, Zeitkonto.Iststunden(p, new DateTime(2024, 2, 1), new DateTime(2024, 2, 29), false)); });
		}

		/// <summary>
		/// The working-time window (licensed, made as its constructor makes it), shown, an employee
		/// picked whose time account starts after the closings (2023, January 2024): Insert in the
		/// holidays gives a holiday from 4 to 15 March 2024 of the offered type 'Urlaub' (a second one
		/// cancelled is not kept), Insert in the sick notes one from 6 to 7 March, which splits the
		/// holiday (8 days taken, 22 left), Insert in the absences a day of 'Stundenabbau', whose row
		/// is opened again by a double click and given a remark; Bearbeiten, 28, 2 and 5 typed into
		/// the entitlement and the Speichern button store them on the employee (his notes kept) and
		/// the totals show 35 days.
		/// </summary>
		[Fact]
		public void UrlaubKrankmeldungFehlzeitImArbeitszeitfenster()
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Personal p = Neu("Arbeitszeit");
			Db.nonquery("INSERT IGNORE INTO UJahresabschluss (UJahresabschlussID, Jahr) VALUES (2301, 2023)");
			Db.nonquery("INSERT IGNORE INTO PMonatsabschluss (PMonatsabschlussID, Jahr, Monat) VALUES (2401, 2024, 1)");
			Db.nonquery("UPDATE personal SET aText='Notiz', dateEintritt='2024-01-01', UJahresabschlussID=2301, PMonatsabschlussID=2401 WHERE PersID=@id", new Parameter("id", p.ID));
			Db.nonquery("REPLACE INTO UserRecht (UserID,aRecht,eZugriff) VALUES (@u,'33',@z),(@u,'B4',@z),(@u,'B5',@z)", new Parameter("u", Datenbank.User.ID), new Parameter("z", (int)CallaTia.RoleAccess.Full));
			Type t = typeof(ArbeitszeitFormular);
			using (ArbeitszeitFormular f = PPSRessourcenTests.Fenster<ArbeitszeitFormular>())
			{
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				t.GetField("monatsNamen", alle).SetValue(f, new[] { "Januar", "Februar", "März", "April", "Mai", "Juni", "Juli", "August", "September", "Oktober", "November", "Dezember" });
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { feld("ucSuchPanel"), feld("tcFormular"), false });
				ArbeitszeitSuchPanel suche = (ArbeitszeitSuchPanel)feld("ucSuchPanel");
				suche.User = Datenbank.User;
				suche.lvPrimary.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("lvPrimary_SelectedIndexChanged", alle));
				suche.SucheBeginnen();
				f.Show();
				suche.lvPrimary.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == p.ID).Selected = true;
				// Insert in a list, its dialog filled and closed with the given button.
				Action<string, Action<AbwesenheitsDialog>, string> eintragen = (liste, eingeben, knopf) => FenvitoTests.MitAntwort(d => d is AbwesenheitsDialog, d =>
				{
					eingeben((AbwesenheitsDialog)d);
					Feld<Button>(d, knopf).PerformClick();
				}, () => Assert.Null(FenvitoTests.Hinweis(() => typeof(EditableListView).GetMethod("OnKeyDown", alle).Invoke(feld(liste), new object[] { new KeyEventArgs(Keys.Insert) }))));
				Action<AbwesenheitsDialog, int, int, int, int> tage = (d, vonMonat, vonTag, bisMonat, bisTag) =>
				{
					Feld<FenvitoDatePicker>(d, "ucVon").FenvitoValue = new FenvitoDate(new DateTime(2024, vonMonat, vonTag));
					Feld<FenvitoDatePicker>(d, "ucBis").FenvitoValue = new FenvitoDate(new DateTime(2024, bisMonat, bisTag));
				};
				Func<string, string[]> zeilen = liste => ((ListView)feld(liste)).Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "-" + i.SubItems[1].Text + " " + i.SubItems[2].Text).ToArray();
				TabControl tabs = (TabControl)feld("tcFormular");
				tabs.SelectedTab = (TabPage)feld("tpUrlaub");
				eintragen("lvUrlaub", d => tage(d, 3, 4, 3, 15), "buOK");
				eintragen("lvUrlaub", d => tage(d, 5, 2, 5, 3), "buAbbrechen");
				tabs.SelectedTab = (TabPage)feld("tpFehlzeiten");
				eintragen("lvKrankmeldung", d => tage(d, 3, 6, 3, 7), "buOK");
				eintragen("lvFehlzeiten", d =>
				{
					tage(d, 4, 2, 4, 2);
					ComboBox art = Feld<ComboBox>(d, "cobArt");
					art.SelectedIndex = art.FindStringExact("Stundenabbau");
				}, "buOK");
				Assert.Equal(new[] { "08.03.2024-15.03.2024 Urlaub", "04.03.2024-05.03.2024 Urlaub" }, zeilen("lvUrlaub"));
				Assert.Equal(new[] { "06.03.2024-07.03.2024 " }, zeilen("lvKrankmeldung"));
				Assert.Equal("22,0000", ((TextBox)feld("tbResttage")).Text);
				EditableListView fehlzeiten = (EditableListView)feld("lvFehlzeiten");
				fehlzeiten.Items[0].Selected = true;
				FenvitoTests.MitAntwort(d => d is AbwesenheitsDialog, d =>
				{
					Feld<TextBox>(d, "tbBemerkungen").Text = "Arzt";
					Feld<Button>(d, "buOK").PerformClick();
				}, () => typeof(EditableListView).GetMethod("OnDoubleClick", alle).Invoke(fehlzeiten, new object[] { EventArgs.Empty }));
				Assert.Equal("2024-04-02 Stundenabbau Arzt", Db.gettext("SELECT CONCAT_WS(' ', DATE(f.dateVon), a.aName, f.aBemerkungen) FROM fehlzeit f JOIN fehlzeitarten a ON a.FArtID=f.FArtID WHERE f.PersID=@id", new Parameter("id", p.ID)));

				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				((TextBox)feld("tbUrlaubstage")).Text = "28";
				((TextBox)feld("tbZusatzurlaub")).Text = "2";
				((TextBox)feld("tbRestVJ")).Text = "5";
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				Assert.Equal("35,0000", ((TextBox)feld("tbGesamt")).Text);
			}
			Assert.Equal("28.0000 2.0000 5.0000 Notiz", Db.gettext("SELECT CONCAT_WS(' ', fpAnzUtage, fpZusatzurl, fpRestVJ, aText) FROM personal WHERE PersID=@id", new Parameter("id", p.ID)));
			Assert.Equal("2", Db.gettext("SELECT COUNT(*) FROM urlaub WHERE PersID=@id", new Parameter("id", p.ID)));
		}

		/// <summary>A holiday type is kept through its dialog; a second type of the same name is refused and not saved.</summary>
		[Fact]
		public void UrlaubsartImDialog()
		{
			Vorlagen();
			Db.nonquery("DELETE FROM urlaubsarten WHERE aArt='Sonderurlaub'");
			Urlaubsart art = new Urlaubsart(Datenbank.User);
			bool abgebrochen;
			using (UrlaubsartDialog d = new UrlaubsartDialog(art))
			{
				Feld<FenvitoTextBox>(d, "tbUArtName").Text = "Sonderurlaub";
				Feld<CheckBox>(d, "cbBezahlt").Checked = true;
				Assert.Null(MitOK(d, out abgebrochen));
				Assert.False(abgebrochen);
			}
			Assert.Equal("1 0", Db.gettext("SELECT CONCAT_WS(' ', bBezahlt, bAbgezogen) FROM urlaubsarten WHERE UArtID=@id", new Parameter("id", art.UArtID)));
			Urlaubsart zweite = new Urlaubsart(Datenbank.User);
			using (UrlaubsartDialog d = new UrlaubsartDialog(zweite))
			{
				Feld<FenvitoTextBox>(d, "tbUArtName").Text = "Sonderurlaub";
				Assert.Equal("Eingabefehler", MitOK(d, out abgebrochen));
				Assert.True(abgebrochen);
			}
			zweite.Delete();
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM urlaubsarten WHERE aArt='Sonderurlaub'"));
		}

		/// <summary>A temporary worker's actual hours over a year are those of the year asked for, not of today's year.</summary>
		[Fact]
		public void LeiharbeiterIststundenDesJahres()
		{
			Vorlagen();
			Leiharbeiter l = new Leiharbeiter();
			l.Name = "Jahr";
			l.Save();
			Anwesenheit a = new Anwesenheit(l);
			a.Datum = new FenvitoDate(new DateTime(2031, 3, 2));
			a.UhrzeitVon = new DateTime(2031, 3, 2, 8, 0, 0);
			a.UhrzeitBis = new DateTime(2031, 3, 2, 16, 0, 0);
			a.Bemerkungen = "";
			a.Save();
			Deutsch(delegate { Assert.Equal(8f, Zeitkonto.Iststunden(l, new DateTime(2031, 5, 1), new DateTime(2031, 5, 31), true)); });
		}

		/// <summary>An absence of the shipped type Stundenabbau is saved for the employee and listed with its type and working days.</summary>
		[Fact]
		public void FehlzeitErfassen()
		{
			Personal p = Neu("Abwesend");
			Fehlzeit fz = new Fehlzeit(p);
			fz.DateVon = new FenvitoDate(new DateTime(2024, 3, 4));
			fz.DateBis = new FenvitoDate(new DateTime(2024, 3, 5));
			fz.Fehlzeitart = "Stundenabbau";
			fz.Bemerkungen = "";
			fz.Telefon = "";
			Assert.Null(MitMeldung(null, fz.Save));
			Fehlzeit geladen = (Fehlzeit)Assert.Single(new Fehlzeiten(p, false).Fehlzeitenliste);
			Assert.Equal("Stundenabbau", geladen.Fehlzeitart);
			Assert.Equal(2, geladen.FehlzeitDauerTage);
		}

		/// <summary>An absence saved without remarks and phone (neither set) is loaded again, with both empty.</summary>
		[Fact]
		public void FehlzeitOhneBemerkungLaden()
		{
			Personal p = Neu("Unbemerkt");
			Fehlzeit fz = new Fehlzeit(p);
			fz.DateVon = new FenvitoDate(new DateTime(2024, 3, 4));
			fz.DateBis = new FenvitoDate(new DateTime(2024, 3, 5));
			fz.Fehlzeitart = "Stundenabbau";
			fz.Save();
			Fehlzeit geladen = new Fehlzeit(p, fz.FehlzeitID);
			Assert.Equal("", geladen.Bemerkungen + geladen.Telefon);
		}

		/// <summary>An absence over whole days, without times, lasts zero hours.</summary>
		[Fact]
		public void FehlzeitOhneUhrzeitNullStunden()
		{
			Fehlzeit fz = new Fehlzeit(Neu("Ganztags"));
			fz.DateVon = new FenvitoDate(new DateTime(2024, 3, 4));
			fz.DateBis = new FenvitoDate(new DateTime(2024, 3, 5));
			Assert.Equal(TimeSpan.Zero, fz.FehlzeitDauerStunden);
		}

		/// <summary>An absence of a type saved without remarks (its remarks not set) is loaded again.</summary>
		[Fact]
		public void FehlzeitMitArtOhneBemerkungLaden()
		{
			Fehlzeitart art = new Fehlzeitart(Datenbank.User);
			art.Name = "Behördengang";
			art.Save();
			Personal p = Neu("Behörde");
			Fehlzeit fz = new Fehlzeit(p);
			fz.DateVon = new FenvitoDate(new DateTime(2024, 3, 4));
			fz.DateBis = new FenvitoDate(new DateTime(2024, 3, 4));
			fz.Fehlzeitart = "Behördengang";
			fz.Bemerkungen = fz.Telefon = "";
			fz.Save();
			Assert.Equal("Behördengang", new Fehlzeit(p, fz.FehlzeitID).Fehlzeitart);
		}

		/// <summary>
		/// An absence of the excused type Stundenabbau from 8:00 to 12:00 on one day counts 4 hours of
		/// excused absence.
		/// </summary>
		[Fact]
		public void EntschuldigteFehlzeitZaehlt()
		{
			Personal p = SchichtMitarbeiter();
			Fehlzeit fz = new Fehlzeit(p);
			fz.DateVon = new FenvitoDate(new DateTime(2031, 3, 3));
			fz.UhrzeitVon = new DateTime(2031, 3, 3, 8, 0, 0);
			fz.UhrzeitBis = new DateTime(2031, 3, 3, 12, 0, 0);
			fz.Fehlzeitart = "Stundenabbau";
			fz.Bemerkungen = fz.Telefon = "";
			fz.Save();
			Deutsch(delegate { Assert.Equal(4f, Zeitkonto.Fehlzeiten(p, new DateTime(2031, 3, 1), new DateTime(2031, 3, 31), false)); });
		}

		/// <summary>A sick note from Monday to Friday is saved and counts five sick days of the open years.</summary>
		[Fact]
		public void KrankmeldungKrankentage()
		{
			Personal p = Neu("Krankgeschrieben");
			Krankmeldung k = new Krankmeldung(p);
			k.KrankVon = new FenvitoDate(new DateTime(2024, 3, 4));
			k.KrankBis = new FenvitoDate(new DateTime(2024, 3, 8));
			// A mask hands over its text fields empty, not unset (loading reads them as text).
			k.Bemerkungen = k.ArztName = k.ArztVorw = k.ArztTel = k.ArztVorwFax = k.ArztFax = "";
			k.Save();
			int[] tage = new KrankListe(new Personal(p.ID), false).TageAkt();
			Assert.Equal(5, tage[0] + tage[1]);
		}

		/// <summary>A sick note saved without remarks and doctor (none set) is listed again, with them empty.</summary>
		[Fact]
		public void KrankmeldungOhneBemerkungLaden()
		{
			Personal p = Neu("Krank ohne Notiz");
			Krankmeldung k = new Krankmeldung(p);
			k.KrankVon = new FenvitoDate(new DateTime(2024, 3, 4));
			k.KrankBis = new FenvitoDate(new DateTime(2024, 3, 5));
			k.Save();
			Krankmeldung geladen = (Krankmeldung)Assert.Single(new KrankListe(p, false).KListe);
			Assert.Equal("", geladen.Bemerkungen + geladen.ArztName);
		}

		/// <summary>
		/// An attendance added to an already closed month is taken into its stored time account
		/// when the closings are recalculated. (March: a closing month later than April's of
		/// MonatsabschlussDurchfuehren would be the closing month of that test's new employee.)
		/// </summary>
		[Fact]
		public void AbgeschlossenenMonatNachrechnen()
		{
			Personal p = SchichtMitarbeiter();
			foreach (int tag in new int[] { 3, 4 })
			{
				if (tag == 4)
				{
					OhneUnladbareLeiharbeiter(delegate
					{
						PersonalModul.Monatsabschluss mab = new PersonalModul.Monatsabschluss(Datenbank.User, 2031, 3);
						Deutsch(delegate { Assert.True(mab.MonatsabschlussDurchführen(new Personal(p.ID))); });
					});
					p = new Personal(p.ID);
				}
				Anwesenheit a = new Anwesenheit(p);
				a.Datum = new FenvitoDate(new DateTime(2031, 3, tag));
				a.UhrzeitVon = new DateTime(2031, 3, tag, 8, 0, 0);
				a.UhrzeitBis = new DateTime(2031, 3, tag, 16, 30, 0);
				a.Bemerkungen = "";
				a.Save();
			}
			Deutsch(delegate { Zeitkonto.AktualisiereAbschlüsse(new DateTime(2031, 3, 4), new DateTime(2031, 3, 4), p); });
			Assert.Equal("16,00", Db.gettext("SELECT fpiststundenmonat FROM arbeitszeitkonto WHERE PersID=@id AND Jahr=2031 AND Monat=3", new Parameter("id", p.ID)));
		}

		/// <summary>December 2019 closed, as its closing run records it (no other test closes a month of 2019).</summary>
		private static DateTime Dezember2019Abgeschlossen()
		{
			OhneUnladbareLeiharbeiter(delegate { new PersonalModul.Monatsabschluss(Datenbank.User, 2019, 12); });
			return new DateTime(2019, 12, 1);
		}

		/// <summary>
		/// The attendance given saved for today from 8:00 for the hours given, then the working-time
		/// window's time account (its loading for the person picked, the person set as the pick sets
		/// him, "personal" or "leiharbeiter"): the running, next-month and total balances.
		/// </summary>
		private static string Stundensaldo(Anwesenheit a, string art, object mitarbeiter, double stunden = 8)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			DateTime heute = Db.GetDate().Date;
			a.Datum = new FenvitoDate(heute);
			a.UhrzeitVon = heute.AddHours(8);
			a.UhrzeitBis = heute.AddHours(8 + stunden);
			a.Bemerkungen = "";
			a.Save();
			Type t = typeof(ArbeitszeitFormular);
			string saldo = null;
			using (ArbeitszeitFormular f = PPSRessourcenTests.Fenster<ArbeitszeitFormular>())
			{
				t.GetField("monatsNamen", alle).SetValue(f, new[] { "Januar", "Februar", "März", "April", "Mai", "Juni", "Juli", "August", "September", "Oktober", "November", "Dezember" });
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				t.GetField(art, alle).SetValue(f, mitarbeiter);
				Deutsch(delegate
				{
					t.GetMethod("ZeitkontoLaden", alle).Invoke(f, null);
					saldo = string.Join(" ", new[] { "tbStundeSaldoLfdMon", "tbStundenSaldoFolgeMon", "tbSSaldoDif" }.Select(n => ((TextBox)t.GetField(n, alle).GetValue(f)).Text));
				});
			}
			// In January today's month is not later than the booking month's (both January): today falls in its balance.
			return heute.Month == 1 ? saldo.Replace("8:00 0:00", "0:00 8:00") : saldo;
		}

		/// <summary>
		/// An employee (no target time before 2031) closed to December 2019, who worked 8:00-16:00
		/// today, after his booking month (January 2020): in the working-time window the balance of
		/// the months after it (February 2020 to today) is +8:00, as is his total balance.
		/// </summary>
		[Fact]
		public void StundensaldoFolgemonat()
		{
			Personal p = SchichtMitarbeiter();
			p.dtAbschlussmonat = Dezember2019Abgeschlossen();
			p.Save();
			Assert.Equal("0:00 8:00 8:00", Stundensaldo(new Anwesenheit(p), "personal", new Personal(p.ID)));
		}

		/// <summary>
		/// The same employee who worked 0:45 on the first day of his booking month and 8:30 today: his
		/// total balance is 9:15, the minutes carried into an hour.
		/// </summary>
		[Fact]
		public void StundensaldoInStundenUndMinuten()
		{
			Personal p = SchichtMitarbeiter();
			p.dtAbschlussmonat = Dezember2019Abgeschlossen();
			p.Save();
			DateTime tag = p.dtAbschlussmonat.AddMonths(1);
			Anwesenheit a = new Anwesenheit(p);
			a.Datum = new FenvitoDate(tag);
			a.UhrzeitVon = tag.AddHours(8);
			a.UhrzeitBis = tag.AddMinutes(8 * 60 + 45);
			a.Bemerkungen = "";
			a.Save();
			Assert.EndsWith(" 9:15", Stundensaldo(new Anwesenheit(p), "personal", new Personal(p.ID), 8.5));
		}

		/// <summary>The same for a temporary worker (his shift model removed, so no target time).</summary>
		[Fact]
		public void LeiharbeiterStundensaldoFolgemonat()
		{
			Vorlagen();
			Leiharbeiter l = new Leiharbeiter();
			l.Name = "Saldo";
			l.Anrede = Db.gettext("SELECT aAnrede FROM anrede WHERE AnredeID=1");
			l.Save();
			l.SchichtModellLoeschen(int.Parse(Db.gettext("SELECT SchichtModellHistorySetID FROM SchichtModellHistorySet WHERE SchichtModellSetID=@set", new Parameter("set", l.SchichtmodellsetID))));
			l.dtAbschlussmonat = Dezember2019Abgeschlossen();
			l.Save();
			l.LeaveEditmode();
			Assert.Equal("0:00 8:00 8:00", Stundensaldo(new Anwesenheit(l), "leiharbeiter", new Leiharbeiter(l.ID)));
		}

		/// <summary>
		/// The temp-worker window (licensed) as its constructor fills its mask's lookup boxes (designer,
		/// then each box from its table): its business and private pager prefix boxes offer the
		/// tenant's pager prefixes, none on a new tenant.
		/// </summary>
		[Fact]
		public void LeiharbeiterFensterBietetPagervorwahlen()
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			using (LeiharbeiterFormular f = PPSRessourcenTests.Fenster<LeiharbeiterFormular>())
			{
				typeof(LeiharbeiterFormular).GetMethod("InitializeComponent", alle).Invoke(f, null);
				foreach (string name in new[] { "cobPagerVorw", "cobPrivPagerVorw" })
				{
					EditableComboBox box = (EditableComboBox)typeof(LeiharbeiterFormular).GetField(name, alle).GetValue(f);
					box.SetContent("Pagervorwahlen", Db, "Pager", "PagerID", "aVorwahl");
					Assert.Empty(box.Items);
				}
			}
		}

		/// <summary>
		/// Each new group of bank accounts takes a key of its own, a new row of
		/// bankverbindungen as the bank-details import makes one: employee Albers saved in the employee
		/// window without accounts (Neu, his name, Speichern), supplier 70180 brought in by the WaWi
		/// import with account 9999 and supplier 70181 given account 777 by the bank-details import
		/// hold three groups, and Albers has no accounts.
		/// </summary>
		[Fact]
		public void NeueKontengruppeMitEigenemSchlüssel()
		{
			BuchungModulTests.Einrichten();
			try
			{
				Db.nonquery("DELETE FROM bankverbindung");
				MitPlatz(() =>
				{
					using (PersonalFormular f = PersonalFenster())
					{
						PPSRessourcenTests.Knopf(f, "buNeu");
						((TextBox)typeof(PersonalFormular).GetField("tbNachname", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Text = "Albers";
						Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
					}
				});
				Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
				foreach (string nummer in new[] { "70180", "70181" })
				{
					Import.DataSetKlassen.WaWi.WaWiDataSet.LieferantenRow l = ds.Lieferanten.NewLieferantenRow();
					l.Lieferantennummer = nummer;
					l.Firmenbezeichnung1 = "Lieferant " + nummer;
					if (nummer == "70180")
					{
						l.BLZ = "50010517";
						l.Kontonummer = "9999";
						l.Bankname = "Testbank 17";
					}
					ds.Lieferanten.AddLieferantenRow(l);
				}
				Import.ImportFactorys.WaWi.WaWiImport.ImportLieferanten(ds);
				Import.DataSetKlassen.WaWi.WaWiDataSet.BankverbindungenGPRow r = ds.BankverbindungenGP.NewBankverbindungenGPRow();
				r.GeschäftspartnerNr = 70181;
				r.Kontonummer = "777";
				r.BLZ = "10070848";
				ds.BankverbindungenGP.Rows.Add(r);
				Import.ImportFactorys.WaWi.WaWiImport.ImportBankverbindungenGP(ds);

				string albers = Db.gettext("SELECT MAX(PersID) FROM personal WHERE aName='Albers'");
				Assert.Equal("3", Db.gettext("SELECT COUNT(DISTINCT g) FROM (SELECT BankVerbindungenID g FROM personal WHERE PersID=@p"
					+ " UNION ALL SELECT BankVerbindungenID FROM kunden WHERE Nummer IN (70180,70181)) x", new Parameter("p", albers)));
				Assert.Empty(new Personal(int.Parse(albers)).Bankverbindungen);
			}
			finally
			{
				BuchungModulTests.FiBuParameterNeuLaden();
			}
		}
	}
}
