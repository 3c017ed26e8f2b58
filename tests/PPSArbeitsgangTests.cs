using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ArtikelModul;
using Benutzerverwaltung;
using PPS.Enumerations;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Ressourcen;
using StücklistenModul;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>The operations of 022's Planung (maintain an operation, find operations).</summary>
	public class PPSArbeitsgangTests
	{
		private static DB_Connection Db { get { return Datenbank.User.Datenbankverbindung; } }

		private static Einheit Minute()
		{
			return Einheiten.GetEinheitByID((int)EEinheitenID.Minuten);
		}

		/// <summary>A machine made in the machine window with the number, costing 1 per minute of run time.</summary>
		private static Maschine NeueMaschine(string nummer)
		{
			return PPSRessourcenTests.MaschineImFenster("Drehbank " + nummer, feld =>
			{
				((TextBox)feld("tbNummer")).Text = nummer;
				((DecimalTextBox)feld("tbKostenMinTS")).Value = 1M;
			});
		}

		/// <summary>A new master operation with in-house work, 10 min setup and the given machine time (0: none), saved.</summary>
		private static Arbeitsgang NeuerArbeitsgang(string nummer, decimal tsMasch)
		{
			Arbeitsgang ag = new Arbeitsgang();
			ag.Nummer = nummer;
			ag.Bezeichnung = "Drehen";
			ag.CanEigen = true;
			ag.Eigenleistung.Zeitobjekt.TA = new WertEinheit(10, Minute());
			if (tsMasch > 0)
				ag.Eigenleistung.Zeitobjekt.TSMasch = new WertEinheit(tsMasch, Minute());
			ag.Eigenleistung.Modified = true;
			ag.Save(true);
			return ag;
		}

		/// <summary>The resource as the operation's setting-up and processing resource, stored.</summary>
		internal static void RessourceZuordnen(Arbeitsgang ag, PPS.IRessourcenInterface m)
		{
			EigenleistungRessourcen elr = new EigenleistungRessourcen(ag, ag.Eigenleistung.EigenleistungID);
			elr.Ressource = m;
			elr.Einrichter = true;
			elr.Bearbeiter = true;
			elr.KostenTSminMasch = m.Kostenobjekt.KostenTSMasch;
			elr.Save();
			ag.Eigenleistung.AddEigenleistungRessource(elr);
		}

		private static Artikel NeuerArtikel(string nummer, string bezeichnung)
		{
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aMatchcode", bezeichnung), new Parameter("PPSEinheitID", 32));
			int variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", nummer), new Parameter("aBez", bezeichnung));
			return Artikel.Load(variante);
		}

		private static T Feld<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Times and resources: AG-210 with 10 min setup, 2 min machine time and a machine that sets up and
		/// processes saves without a hint; reloaded by its number it has the machine time and the machine, and
		/// the operation's resource list shows the machine's number.
		/// </summary>
		[Fact]
		public void ArbeitsgangMitMaschine()
		{
			User user = Datenbank.User;
			Maschine m = NeueMaschine("M-210");
			Arbeitsgang ag = NeuerArbeitsgang("AG-210", 2);
			RessourceZuordnen(ag, m);
			ag.AGHash = Arbeitsgang.GetHashCodeAG(ag); // as the form saves it (no waiting or transport time)

			Assert.Null(ag.Save(true));

			Arbeitsgang geladen = new Arbeitsgang("AG-210");
			Assert.Equal(2M, geladen.Eigenleistung.Zeitobjekt.TSMasch.Wert);
			EigenleistungRessourcen elr = (EigenleistungRessourcen)Assert.Single(geladen.Eigenleistung.Ressourcen);
			Assert.Equal(m.RessourcenHeaderID, elr.Ressource.RessourcenHeaderID);
			using (RessourcenControl control = new RessourcenControl())
			{
				control.Init(geladen);
				TreeListView liste = Feld<TreeListView>(control, "tlvRessourcen");
				TreeListViewItem zeile = Assert.Single(liste.Items.Cast<TreeListViewItem>(), i => i.Tag is EigenleistungRessourcen);
				Assert.Equal("M-210", zeile.SubItems[Feld<ColumnHeader>(control, "chNummer").Index].Text);
			}
		}

		/// <summary>
		/// Resources: the operation's resource list names each resource's kind as its
		/// class does, a machine Maschine, a team Ressource, a machine pool MaschinenPool (not one of
		/// their numbers' aliases, which the costing uses).
		/// </summary>
		[Fact]
		public void RessourcenlisteZeigtDenTyp()
		{
			User user = Datenbank.User;
			Arbeitsgang ag = NeuerArbeitsgang("AG-212", 2);
			ArbeitskraftGruppe team = new ArbeitskraftGruppe();
			team.LeaveEditmode();
			foreach (PPS.IRessourcenInterface r in new PPS.IRessourcenInterface[] { NeueMaschine("M-212"), team, new PPS.Ressourcen.Pool.Maschinenpool() })
				RessourceZuordnen(ag, r);
			using (RessourcenControl control = new RessourcenControl())
			{
				control.Init(ag);
				int typ = Feld<ColumnHeader>(control, "chTyp").Index;
				Assert.Equal("Maschine|Ressource|MaschinenPool", string.Join("|", Feld<TreeListView>(control, "tlvRessourcen").Items.Cast<TreeListViewItem>()
					.Where(i => i.Tag is EigenleistungRessourcen).Select(i => i.SubItems[typ].Text)));
			}
		}

		/// <summary>
		/// Resources: the drop-downs of resource kinds name each kind as its class
		/// does (a machine Maschine, a team Ressource, a worker pool LohnPool), not by one of its
		/// number's aliases: the operation's resource dialog, the work area's assignment dialog, the
		/// resources' run-card dialog and the operation search's resource filter.
		/// </summary>
		[Fact]
		public void RessourcenartenInDenAuswahllisten()
		{
			User user = Datenbank.User;
			Arbeitsgang ag = NeuerArbeitsgang("AG-213", 2);
			System.Func<Control, string, string> namen = (c, feld) => string.Join("|", Feld<ComboBox>(c, feld).Items.Cast<object>().Select(Feld<ComboBox>(c, feld).GetItemText));
			using (AGRessourcenDialog dlg = new AGRessourcenDialog(new EigenleistungRessourcen(ag, ag.Eigenleistung.EigenleistungID), ag, true))
				Assert.Equal("Maschine|Arbeitskraft|Werkzeug|Ressource|LohnPool|MaschinenPool", namen(dlg, "cobTyp"));
			using (PPS.Organisationseinheiten.RessourcenZuordnungDialog dlg = new PPS.Organisationseinheiten.RessourcenZuordnungDialog(new PPS.Stammdaten.Werkbereich()))
				Assert.Equal("Werkzeug|Arbeitskraft|Maschine", namen(dlg, "cobTyp"));
			using (PPS.Ressourcen.RessLaufkarten.RessLaufkartenDialog dlg = new PPS.Ressourcen.RessLaufkarten.RessLaufkartenDialog())
				Assert.Equal("Arbeitskraft|Maschine", namen(dlg, "cbRessArt"));
			using (ArbeitsgangSuchPanel suche = new ArbeitsgangSuchPanel())
				Assert.Equal("Maschine|Betriebsmittel|Arbeitsplatz|Arbeitskraft|Profil|Standort", namen(suche, "cobResTyp"));
		}

		/// <summary>
		/// The operation window: a stored operation with a machine picked in the list,
		/// Bearbeiten, the machine's row in the in-house tab's resource tree double-clicked with the mouse
		/// where it is drawn, its dialog answered OK: the dialog opened once, for that machine.
		/// </summary>
		[Fact]
		public void RessourceMitDerMausDoppelklickt()
		{
			User user = Datenbank.User;
			Arbeitsgang ag = NeuerArbeitsgang("AG-214", 2);
			RessourceZuordnen(ag, NeueMaschine("M-214"));
			// The lock the new operation took is left, so that the window's Bearbeiten can take it.
			ag.LeaveEditmode();
			using (ArbeitsgangFormular f = ArbeitsgangFenster())
			{
				ArbeitsgangSuchPanel suche = Feld<ArbeitsgangSuchPanel>(f, "arbeitsgangSuchPanel1");
				suche.SucheBeginnen();
				suche.ActiveListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == ag.ID).Selected = true;
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				List<string> geöffnet = new List<string>();
				FenvitoTests.MitAntwort(d => d is AGRessourcenDialog && d.DialogResult == DialogResult.None, d =>
				{
					geöffnet.Add(Feld<EigenleistungRessourcen>(d, "elr").Ressource.Nummer);
					Feld<Button>(d, "buOK").PerformClick();
				}, () => PPSRessourcenTests.MausDoppelklick(Feld<TreeListView>(Feld<RessourcenControl>(f, "ucRessourcen"), "tlvRessourcen"), 1));
				Assert.Equal(new[] { "M-214" }, geöffnet);
			}
		}

		/// <summary>
		/// The hint: a machine without machine time saves with the hint "machines without processing time":
		/// Flags = saved (1) | KEINETSMASCHINE; reloaded, the operation still has no machine time and saves with it again.
		/// </summary>
		[Fact]
		public void MaschineOhneMaschinenzeit()
		{
			User user = Datenbank.User;
			Arbeitsgang ag = NeuerArbeitsgang("AG-211", 0);
			RessourceZuordnen(ag, NeueMaschine("M-211"));

			ArbeitsgangNotValidException hinweis = ag.Save(true);

			Assert.Equal(1 | Arbeitsgang.KEINETSMASCHINE, hinweis.Flags);
			Arbeitsgang geladen = new Arbeitsgang("AG-211");
			Assert.Null(geladen.Eigenleistung.Zeitobjekt.TSMasch);
			Assert.Equal(1 | Arbeitsgang.KEINETSMASCHINE, geladen.Save(true).Flags);
		}

		/// <summary>
		/// Resources: AG-215's machine, removed while another user holds its assignment row (his
		/// transaction changed it), is refused with the program's message once the server's lock wait
		/// (1 s here) runs out; removed again after he is done, it is gone for him too.
		/// </summary>
		[Fact]
		public void RessourceEntfernenWährendEinAndererSieHält()
		{
			User user = Datenbank.User;
			Arbeitsgang ag = NeuerArbeitsgang("AG-215", 2);
			RessourceZuordnen(ag, NeueMaschine("M-215"));
			Arbeitsgang geladen = new Arbeitsgang("AG-215");
			EigenleistungRessourcen elr = (EigenleistungRessourcen)Assert.Single(geladen.Eigenleistung.Ressourcen);
			Parameter el = new Parameter("e", geladen.Eigenleistung.EigenleistungID);
			DB_Connection fremd = new DB_Connection("MySQL_Direct", Datenbank.Tenant, Datenbank.Server, Datenbank.Port, Datenbank.Login, Datenbank.Password);
			try
			{
				fremd.BeginTransaction();
				fremd.nonquery("UPDATE EigenLeistungRessZuO SET aKurztext='fremd' WHERE EigenleistungID=@e", el);
				Db.nonquery("SET SESSION innodb_lock_wait_timeout=1");

				Assert.StartsWith("Die Zuordnung konnte nicht gelöscht werden!", Assert.Throws<System.ApplicationException>(() => geladen.Eigenleistung.RemoveEigenleistungRessource(elr)).Message);
				fremd.Rollback();
				geladen.Eigenleistung.RemoveEigenleistungRessource(elr);
				Assert.Equal("0", fremd.gettext("SELECT COUNT(*) FROM EigenLeistungRessZuO WHERE EigenleistungID=@e", el));
			}
			finally
			{
				Db.nonquery("SET SESSION innodb_lock_wait_timeout=DEFAULT");
				fremd.Close();
			}
		}

		/// <summary>
		/// Materials from a bill of materials: a list holding 2 × article MAT-220 taken for 3 variable and 1
		/// fixed unit of the operation gives a material of 6 variable and 2 fixed pieces; stored, the reloaded
		/// operation has it.
		/// </summary>
		[Fact]
		public void MaterialAusStückliste()
		{
			User user = Datenbank.User;
			Artikel artikel = NeuerArtikel("MAT-220", "Schraube");
			int liste = Db.InsertValues_ID("stuecklisten", new Parameter("aNummer", "SL-220"), new Parameter("aBezeichnung", "Satz"));
			Db.InsertValues_ID("Stklst_Positionen", new Parameter("StuecklistenID", liste), new Parameter("iPosition", 1),
				new Parameter("ePositionsTyp", (int)BelegeModul.PositionsTyp.Artikel), new Parameter("ArtikelID", artikel.ID), new Parameter("fpMenge", 2M));
			Arbeitsgang ag = NeuerArbeitsgang("AG-220", 0);

			ArtikelMenge menge = Assert.Single(new Stückliste(user.Datenbankverbindung, liste).ZuStammartikelliste(3, 1, false, false));
			EigenleistungMaterial em = new EigenleistungMaterial();
			em.InitArtikel(menge.Artikel, MatBgBezug.BezugAufAusbringgröße, false);
			string meldung;
			Assert.True(em.AddiereArtikelMenge(menge, MatBgBezug.BezugAufAusbringgröße, 1, false, out meldung));
			em.EigenleistungID = ag.Eigenleistung.EigenleistungID;
			em.Save();

			EigenleistungMaterial geladen = (EigenleistungMaterial)Assert.Single(new Arbeitsgang("AG-220").Eigenleistung.Materialien);
			Assert.Equal(artikel.ID, geladen.Artikel.ID);
			Assert.Equal(6M, geladen.MengeVar.Wert);
			Assert.Equal(2M, geladen.MengeFix.Wert);
		}

		/// <summary>
		/// Sub-assemblies: technology T-235 as a sub-assembly of AG-230, 2 pieces per unit; the in-house part
		/// then knows the assignment (a second one is refused by the dialog) and the reloaded operation has it.
		/// </summary>
		[Fact]
		public void BaugruppeZuordnen()
		{
			User user = Datenbank.User;
			Technologie t = PPSPlanungTests.NeueTechnologie("T-235", 1, 10);
			Arbeitsgang ag = NeuerArbeitsgang("AG-230", 0);

			Assert.Empty(ag.Eigenleistung.Baugruppen);
			EigenleistungBaugruppe bg = new EigenleistungBaugruppe(new PPS.Stammdaten.Baugruppe(t), ag.Eigenleistung.EigenleistungID);
			bg.MengeVar = new WertEinheit(2, Einheiten.GetEinheitByID(32));
			bg.MengeFix = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			bg.BaugruppenBezug = MatBgBezug.BezugAufAusbringgröße;
			bg.Save();
			ag.Eigenleistung.AddEigenleistungBaugruppe(bg);

			Assert.True(ag.Eigenleistung.ExistBaugruppenZuordnug(t.ID));
			EigenleistungBaugruppe geladen = (EigenleistungBaugruppe)Assert.Single(new Arbeitsgang("AG-230").Eigenleistung.Baugruppen);
			Assert.Equal(t.ID, geladen.TechnologieID);
			Assert.Equal(2M, geladen.MengeVar.Wert);
		}

		/// <summary>
		/// Outsourcing: AG-240 done outside as article FL-240 with 3 pieces of BS-240 supplied from a storage
		/// place; reloaded, it has the outsourcing article and the supplied article with its quantity and place.
		/// </summary>
		[Fact]
		public void Fremdleistung()
		{
			User user = Datenbank.User;
			Artikel fremd = NeuerArtikel("FL-240", "Verzinken");
			Artikel beistell = NeuerArtikel("BS-240", "Blech");
			int bereich = Db.InsertValues_ID("lagerbereich", new Parameter("aBez", "Halle 1"));
			LagerModul.LagerPlatz platz = LagerModul.LagerManager.GetLagerPlatz(user, Db.InsertValues_ID("lagerplatz", new Parameter("LagerbereichID", bereich), new Parameter("aNummer", "A-01")));
			Arbeitsgang ag = new Arbeitsgang();
			ag.Nummer = "AG-240";
			ag.Bezeichnung = "Verzinken";
			ag.CanEigen = false;
			ag.CanFremd = true;
			ag.FremdleistungArtikel = fremd;
			BeistellartikelObjekt bs = new BeistellartikelObjekt();
			bs.Artikel = beistell;
			bs.Menge = 3;
			bs.Ausgangslagerplatz = platz;
			ag.Beistellungen = new ArrayList { bs };
			ag.Save(true);

			Arbeitsgang geladen = new Arbeitsgang("AG-240");
			Assert.Equal(fremd.ID, geladen.FremdleistungArtikel.ID);
			BeistellartikelObjekt b = (BeistellartikelObjekt)Assert.Single(geladen.Beistellungen);
			Assert.Equal(3M, b.Menge);
			Assert.Equal(platz.ID, b.Ausgangslagerplatz.ID);
		}

		/// <summary>
		/// Find operations: AG-250 uses machine M-250, AG-251 none; searching "AG-25*" finds both, and
		/// filtered by the machine only AG-250 (the resource filter joins its resource rows).
		/// </summary>
		[Fact]
		public void ArbeitsgängeSuchen()
		{
			User user = Datenbank.User;
			Maschine m = NeueMaschine("M-250");
			RessourceZuordnen(NeuerArbeitsgang("AG-250", 2), m);
			NeuerArbeitsgang("AG-251", 2);

			using (ArbeitsgangSuchPanel panel = new ArbeitsgangSuchPanel())
			{
				panel.VorauswahlSetzen("AG-25*");
				panel.SucheBeginnen();
				Assert.Equal(2, panel.LetzteSuchauswahl.Count);

				Feld<PPS.RessourcenPicker>(panel, "ucResPick").Ressource = m;
				panel.SucheBeginnen();
				Assert.Equal("AG-250", ((Arbeitsgang)Assert.Single(panel.LetzteSuchauswahl)).Nummer);
			}
		}

		/// <summary>
		/// As the operation picker searches: AG-290 released, AG-291 blocked as a new operation
		/// starts; the search restricted as the picker restricts it (ShowOnlyActivated) finds only AG-290.
		/// </summary>
		[Fact]
		public void PickerSuchtNurFreigeschaltete()
		{
			User user = Datenbank.User;
			Arbeitsgang frei = NeuerArbeitsgang("AG-290", 2);
			frei.Status = true;
			frei.Save(true);
			NeuerArbeitsgang("AG-291", 2);

			using (ArbeitsgangSuchPanel panel = new ArbeitsgangSuchPanel())
			{
				panel.ShowOnlyActivated(true);
				panel.VorauswahlSetzen("AG-29*");
				panel.SucheBeginnen();
				Assert.Equal("AG-290", ((Arbeitsgang)Assert.Single(panel.LetzteSuchauswahl)).Nummer);
			}
		}

		/// <summary>
		/// Resources: a worker pool with one worker, saved as the pool window saves it, is
		/// picked in the operation's resource dialog under the type it offers for worker pools by the
		/// pool's number; OK adds it with count 1, and the pool-size rule refuses 2 of it.
		/// </summary>
		[Fact]
		public void LohnpoolImRessourcenDialog()
		{
			User user = Datenbank.User;
			Db.nonquery("INSERT INTO personal (PersID, Nummer, aName, aVName) VALUES (3701, 3701, 'Muster', 'Eva')");
			Arbeitskraft.PPSArbeitskraftAnlegen(3701, 1);
			PPS.Ressourcen.Pool.Lohnpool pool = new PPS.Ressourcen.Pool.Lohnpool();
			pool.Bezeichnung = "Dreher";
			pool.StatusRessource = RessourcenStatus.Frei;
			// the window's defaults for a new pool (kinds internal to 022): average costs, fastest planning
			System.Type poolBase = typeof(PPS.Ressourcen.Pool.PoolBase);
			poolBase.GetProperty("KostenBerechnungsmethode", BindingFlags.NonPublic | BindingFlags.Instance)
				.SetValue(pool, poolBase.Assembly.GetType("PPS.Ressourcen.Pool.PoolKostenBerechnung").GetField("Durchschnitt").GetValue(null));
			poolBase.GetProperty("PlanungMethode", BindingFlags.NonPublic | BindingFlags.Instance)
				.SetValue(pool, poolBase.Assembly.GetType("PPS.Ressourcen.Pool.Planungsmethode").GetField("schnellst").GetValue(null));
			pool.Save();
			pool.PoolMemberHinzufügen(new Arbeitskraft(int.Parse(Db.gettext("SELECT ArbeitskraftID FROM Arbeitskraft WHERE PersID=3701"))));
			pool.LeaveEditmode();
			Arbeitsgang ag = NeuerArbeitsgang("AG-260", 2);
			EigenleistungRessourcen elr = new EigenleistungRessourcen(ag, ag.Eigenleistung.EigenleistungID);

			using (AGRessourcenDialog dlg = new AGRessourcenDialog(elr, ag, true))
			{
				dlg.Show();
				Feld<ComboBox>(dlg, "cobTyp").SelectedItem = WindowsControlLibrary.SpecialControls.StrukturTyp.PersonalPool;
				PPS.RessourcenPicker picker = Feld<PPS.RessourcenPicker>(dlg, "ucRessource");
				picker.RessourcenNummer = pool.Nummer;
				Assert.Equal(pool.RessourcenHeaderID, Assert.IsType<PPS.Ressourcen.Pool.Lohnpool>(picker.Ressource).RessourcenHeaderID);
				((Button)dlg.AcceptButton).PerformClick();
				Assert.Equal(DialogResult.OK, dlg.DialogResult);
			}
			Assert.Same(elr, Assert.Single(ag.Eigenleistung.Ressourcen));
			Assert.Equal(1, elr.AnzahlRessourcen);
			Assert.Throws<System.ApplicationException>(() => elr.AnzahlRessourcen = 2);
		}

		/// <summary>
		/// In the operation window (licensed, made as its constructor makes it): after an operation
		/// made with Neu and saved, the next Neu empties the mask without a message (the window's unit
		/// category handler takes the emptying for no change of the user's); given the first one's
		/// number, the new operation is refused on Speichern with the save's message (the number's
		/// key), and the number is stored once.
		/// </summary>
		[Fact]
		public void ArbeitsgängeNacheinanderImFensterAnlegen()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (ArbeitsgangFormular f = ArbeitsgangFenster())
			{
				PPSRessourcenTests.Knopf(f, "buNeu");
				TextBox nummer = Feld<TextBox>(f, "nummerBox");
				string erste = nummer.Text;
				FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern"));
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buNeu")));
				nummer.Text = erste;
				typeof(ArbeitsgangFormular).GetMethod("nummerBox_Validating", alle).Invoke(f, new object[] { nummer, new System.ComponentModel.CancelEventArgs() });
				Assert.Equal("Ein Datensatz mit der gleichen Nummer existiert bereits. Bitte prüfen Sie Ihre Eingabe",
					FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM Arbeitsgang WHERE aArbeitsgangnummer=@n", new Parameter("n", erste)));
			}
		}

		/// <summary>
		/// In the operation window: an operation made with Neu and saved, edited (Bearbeiten locks
		/// its number), renamed and saved with the Speichern button; the next Neu opens the number
		/// again, and the new operation is saved with the number typed there.
		/// </summary>
		[Fact]
		public void NeuNachBearbeitenNimmtGetippteNummer()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (ArbeitsgangFormular f = ArbeitsgangFenster())
			{
				System.Action<string, string> tippen = (feld, text) =>
				{
					Feld<TextBox>(f, feld).Text = text;
					typeof(ArbeitsgangFormular).GetMethod(feld + "_Validating", alle).Invoke(f, new object[] { Feld<TextBox>(f, feld), new System.ComponentModel.CancelEventArgs() });
				};
				PPSRessourcenTests.Knopf(f, "buNeu");
				FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern"));
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				tippen("bezeichnungBox", "Entgraten");
				FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern"));
				PPSRessourcenTests.Knopf(f, "buNeu");
				tippen("nummerBox", "AG-N20");
				FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern"));
			}
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM Arbeitsgang WHERE aArbeitsgangnummer='AG-N20'"));
		}

		/// <summary>
		/// In the operation window: an operation made with Neu and saved, Bearbeiten,
		/// "Neu" in its material list (AGMaterialDialog): a free-text material with the variable
		/// quantity "abc" is refused by OK (the Enter key's button), the dialog stays open and the
		/// field shows the note; with 3 OK adds the material and it is stored with the operation, in
		/// the unit the dialog preselects (the standard quantity unit, Stück), none being picked.
		/// </summary>
		[Fact]
		public void MaterialImFensterHinzufügen()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			int schritt = 0;
			string hinweis = null;
			using (ArbeitsgangFormular f = ArbeitsgangFenster())
			{
				PPSRessourcenTests.Knopf(f, "buNeu");
				FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern"));
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				Assert.Null(FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is AGMaterialDialog, d =>
				{
					TextBox menge = Feld<TextBox>(Feld<EinheitenControl>(d, "ucMengeV"), "tbWert");
					if (schritt++ == 1)
						hinweis = ((ErrorProvider)typeof(FenvitoTextBox).GetField("error", alle).GetValue(menge))?.GetError(menge);
					Feld<TextBox>(d, "tbBezeichnung").Text = "Dichtmasse";
					menge.Text = schritt == 1 ? "abc" : "3";
					((Button)d.AcceptButton).PerformClick();
				}, () => Feld<EditableListView>(f, "lvMaterial").MiNeu.PerformClick())));
			}
			Assert.Equal("Bitte geben Sie eine gültige Zahl ein.", hinweis);
			Assert.Equal("3.0000|32", Db.gettext("SELECT CONCAT(fpMengeVar,'|',fpMengeVarWE) FROM EigenLeistungBmZuO WHERE aArtikelBezeichnung='Dichtmasse'"));
		}

		/// <summary>
		/// In the operation window: a material added to a saved operation after
		/// Bearbeiten, double-clicked in the material list (Bearbeitungsform), opens in its dialog
		/// (AGMaterialDialog); its quantity changed to 5 and OK store it.
		/// </summary>
		[Fact]
		public void MaterialImFensterDoppelklicken()
		{
			using (ArbeitsgangFormular f = ArbeitsgangFenster())
			{
				PPSRessourcenTests.Knopf(f, "buNeu");
				FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern"));
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				EditableListView liste = Feld<EditableListView>(f, "lvMaterial");
				System.Action<string, System.Action> material = (menge, aktion) => Assert.Null(FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is AGMaterialDialog, d =>
				{
					Feld<TextBox>(d, "tbBezeichnung").Text = "Schmierfett";
					Feld<TextBox>(Feld<EinheitenControl>(d, "ucMengeV"), "tbWert").Text = menge;
					((Button)d.AcceptButton).PerformClick();
				}, aktion)));
				material("3", liste.MiNeu.PerformClick);
				material("5", () => PPSRessourcenTests.Doppelklick(liste, 0));
			}
			Assert.Equal("5.0000", Db.gettext("SELECT CONCAT(fpMengeVar) FROM EigenLeistungBmZuO WHERE aArtikelBezeichnung='Schmierfett'"));
		}

		/// <summary>
		/// In the operation window: a new operation done outside (Neu, Fremdleistung
		/// ticked), "Neu" in its supplied-article list on the outsourcing tab (BeistellDialog): the
		/// article BS-270 typed in the picker, 4 pieces, OK adds it to the list, which shows the
		/// standard storage place's area as its outgoing store; Speichern stores it with the
		/// operation, taken from that place. After Bearbeiten the list still shows it;
		/// double-clicked, it opens in the dialog, and 5 pieces are stored by OK and Speichern.
		/// </summary>
		[Fact]
		public void BeistellungImFensterHinzufügen()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Artikel artikel = NeuerArtikel("BS-270", "Blech");
			using (ArbeitsgangFormular f = ArbeitsgangFenster())
			{
				PPSRessourcenTests.Knopf(f, "buNeu");
				CheckBox fremd = Feld<CheckBox>(f, "checkFremd");
				fremd.Checked = true;
				typeof(ArbeitsgangFormular).GetMethod("checkFremd_Validating", alle).Invoke(f, new object[] { fremd, new System.ComponentModel.CancelEventArgs() });
				Feld<TabControl>(f, "tabControl").SelectedTab = Feld<TabPage>(f, "tabFremd");
				Assert.Null(FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is BelegeModul.BeistellDialog, d =>
				{
					ArtikelPicker picker = Feld<ArtikelPicker>(d, "ucArtikel");
					picker.Text = "BS-270";
					typeof(ArtikelPicker).GetMethod("OnValidating", alle).Invoke(picker, new object[] { new System.ComponentModel.CancelEventArgs() });
					Feld<TextBox>(d, "tbMenge").Text = "4";
					((Button)d.AcceptButton).PerformClick();
				}, () => Feld<EditableListView>(f, "lvBeistellungen").MiNeu.PerformClick())));
				BeistellListView liste = Feld<BeistellListView>(f, "lvBeistellungen");
				ListViewItem zeile = Assert.Single(liste.Items.Cast<ListViewItem>());
				Assert.Equal(LagerModul.LagerEinrichtung.GetEinrichtung().Standardlager.LagerBereich.Bezeichnung, zeile.SubItems[Feld<ColumnHeader>(liste, "chLagerplatz").Index].Text);
				FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern"));
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				FenvitoTests.MitAntwort(d => d is BelegeModul.BeistellDialog, d =>
				{
					Feld<TextBox>(d, "tbMenge").Text = "5";
					((Button)d.AcceptButton).PerformClick();
				}, () => PPSRessourcenTests.Doppelklick(liste, 0));
				FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern"));
			}
			Assert.Equal("5.0000|" + LagerModul.LagerEinrichtung.GetEinrichtung().Standardlager.ID, Db.gettext("SELECT CONCAT(fpMenge,'|',LagerplatzID) FROM beistellartikel WHERE VariantenID=" + artikel.ID));
		}

		/// <summary>
		/// In the operation window: supplied articles stay in the list until
		/// Speichern stores them, and each operation shows its own. An operation done outside (Neu,
		/// Fremdleistung ticked) saved, Bearbeiten, BS-281 and BS-282 added on the outsourcing tab, the
		/// main tab opened and the outsourcing tab again: both still listed, and Speichern stores both;
		/// BS-283 added after Bearbeiten is dropped by Verwerfen (the main tab shown), and after
		/// Bearbeiten the list shows the two stored.
		/// A new operation done in-house and outside, BS-283 added, then "Neu" in the in-house tab's
		/// material list: the window's question to save the operation first answered Yes, a material
		/// added: BS-283 is stored with it. The first operation picked in the list shows its two, an
		/// in-house-only operation picked next none.
		/// </summary>
		[Fact]
		public void BeistellungenBleibenBisZumSpeichern()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			NeuerArtikel("BS-281", "Winkel");
			NeuerArtikel("BS-282", "Lasche");
			Artikel bolzen = NeuerArtikel("BS-283", "Bolzen");
			Arbeitsgang eigen = NeuerArbeitsgang("AG-283", 0);
			using (ArbeitsgangFormular f = ArbeitsgangFenster())
			{
				TabControl reiter = Feld<TabControl>(f, "tabControl");
				BeistellListView liste = Feld<BeistellListView>(f, "lvBeistellungen");
				System.Action fremd = () =>
				{
					CheckBox feld = Feld<CheckBox>(f, "checkFremd");
					feld.Checked = true;
					typeof(ArbeitsgangFormular).GetMethod("checkFremd_Validating", alle).Invoke(f, new object[] { feld, new System.ComponentModel.CancelEventArgs() });
				};
				System.Action<string> beistellen = nummer => Assert.Null(FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is BelegeModul.BeistellDialog, d =>
				{
					ArtikelPicker picker = Feld<ArtikelPicker>(d, "ucArtikel");
					picker.Text = nummer;
					typeof(ArtikelPicker).GetMethod("OnValidating", alle).Invoke(picker, new object[] { new System.ComponentModel.CancelEventArgs() });
					Feld<TextBox>(d, "tbMenge").Text = "2";
					((Button)d.AcceptButton).PerformClick();
				}, liste.MiNeu.PerformClick)));
				System.Action<int> wählen = id =>
				{
					ListView lv = Feld<ArbeitsgangSuchPanel>(f, "arbeitsgangSuchPanel1").ActiveListView;
					lv.SelectedItems.Clear();
					lv.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == id).Selected = true;
				};
				PPSRessourcenTests.Knopf(f, "buNeu");
				fremd();
				FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern"));
				Arbeitsgang erster = f.AktArbeitsgang;
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				reiter.SelectedTab = Feld<TabPage>(f, "tabFremd");
				beistellen("BS-281");
				beistellen("BS-282");
				reiter.SelectedTab = Feld<TabPage>(f, "tabArbeitsgang");
				reiter.SelectedTab = Feld<TabPage>(f, "tabFremd");
				Assert.Equal(2, liste.Items.Count);
				FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern"));
				Assert.Equal("2", Db.gettext("SELECT COUNT(*) FROM beistellartikel WHERE ArbeitsgangID=@a", new Parameter("a", erster.ID)));
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				beistellen("BS-283");
				reiter.SelectedTab = Feld<TabPage>(f, "tabArbeitsgang");
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == DialogResult.None, m => m.DialogResult = DialogResult.Yes,
					() => PPSRessourcenTests.Knopf(f, "buVerwerfen"));
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				Assert.Equal(2, liste.Items.Count);

				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buNeu")));
				fremd();
				reiter.SelectedTab = Feld<TabPage>(f, "tabFremd");
				beistellen("BS-283");
				reiter.SelectedTab = Feld<TabPage>(f, "tabEigen");
				FenvitoTests.MitAntwort(d => d is AGMaterialDialog || d.GetType().Name == "MessageBoxForm" && d.DialogResult == DialogResult.None, d =>
				{
					if (d is AGMaterialDialog)
					{
						Feld<TextBox>(d, "tbBezeichnung").Text = "Kleber";
						Feld<TextBox>(Feld<EinheitenControl>(d, "ucMengeV"), "tbWert").Text = "1";
						((Button)d.AcceptButton).PerformClick();
					}
					else d.DialogResult = DialogResult.Yes;
				}, Feld<EditableListView>(f, "lvMaterial").MiNeu.PerformClick);
				Assert.Equal(f.AktArbeitsgang.ID.ToString(), Db.gettext("SELECT ArbeitsgangID FROM beistellartikel WHERE VariantenID=@v", new Parameter("v", bolzen.ID)));
				FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern"));

				reiter.SelectedTab = Feld<TabPage>(f, "tabFremd");
				Feld<ArbeitsgangSuchPanel>(f, "arbeitsgangSuchPanel1").SucheBeginnen();
				wählen(erster.ID);
				Assert.Equal(2, liste.Items.Count);
				wählen(eigen.ID);
				Assert.Empty(liste.Items);
			}
		}

		/// <summary>
		/// In the operation window: a new operation, "Neu" in the in-house tab's
		/// material list (a material added) and, for a second one, in its sub-assembly list (the
		/// dialog cancelled), the question to save the operation first answered Yes: the window is
		/// then as the Speichern button leaves it, out of edit mode with the operation's lock released,
		/// Bearbeiten open, Speichern and Verwerfen greyed; Bearbeiten, a new name and Speichern store it.
		/// </summary>
		[Fact]
		public void ErstSpeichernVorMaterialUndBaugruppe()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (ArbeitsgangFormular f = ArbeitsgangFenster())
			{
				// "Neu" in the material list's and in the sub-assembly list's context menu.
				MenuItem baugruppe = (MenuItem)typeof(TechnologieTreeView).GetField("menuNeu", alle).GetValue(Feld<EditableTechnologieTreeView>(f, "lvBaugruppen"));
				foreach (System.Action hinzufügen in new System.Action[] { Feld<EditableListView>(f, "lvMaterial").MiNeu.PerformClick, baugruppe.PerformClick })
				{
					PPSRessourcenTests.Knopf(f, "buNeu");
					Feld<TabControl>(f, "tabControl").SelectedTab = Feld<TabPage>(f, "tabEigen");
					FenvitoTests.MitAntwort(d => d is AGMaterialDialog || d is AGBaugruppenDialog || d.GetType().Name == "MessageBoxForm" && d.DialogResult == DialogResult.None, d =>
					{
						if (d is AGMaterialDialog)
						{
							Feld<TextBox>(d, "tbBezeichnung").Text = "Leim";
							Feld<TextBox>(Feld<EinheitenControl>(d, "ucMengeV"), "tbWert").Text = "1";
							((Button)d.AcceptButton).PerformClick();
						}
						else d.DialogResult = d is AGBaugruppenDialog ? DialogResult.Cancel : DialogResult.Yes;
					}, hinzufügen);
					Assert.False(Feld<bool>(f, "editiermodus"));
					Assert.False(f.AktArbeitsgang.Editiermodus);
					Assert.Equal(new[] { true, false, false }, new[] { "buBearbeiten", "buSpeichern", "buVerwerfen" }.Select(k => Feld<ToolBarButton>(f, k).Enabled));
					PPSRessourcenTests.Knopf(f, "buBearbeiten");
					TextBox name = Feld<TextBox>(f, "bezeichnungBox");
					name.Text = "Kleben " + f.AktArbeitsgang.ID;
					typeof(ArbeitsgangFormular).GetMethod("bezeichnungBox_Validating", alle).Invoke(f, new object[] { name, new System.ComponentModel.CancelEventArgs() });
					FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern"));
					Assert.Equal(name.Text, Db.gettext("SELECT aBezeichnung FROM Arbeitsgang WHERE ArbeitsgangID=@a", new Parameter("a", f.AktArbeitsgang.ID)));
				}
			}
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM EigenLeistungBmZuO WHERE aArtikelBezeichnung='Leim'"));
		}

		/// <summary>
		/// In the operation window: a saved operation, Bearbeiten, "Neu" in the
		/// in-house tab's sub-assembly list (AGBaugruppenDialog): technology 9641 typed, the quantity
		/// field clicked and 2 typed, Weiter clicked with the mouse (its button down takes the focus,
		/// its button up clicks): no note, and the dialog shows again for the next; the same
		/// with 9642 and 3. Both are stored with their quantities. Then the unknown number 9649 typed
		/// and Weiter clicked gets its note as the field is left, the dialog stays open, and nothing
		/// more is stored. Then the number emptied and the quantity field clicked:
		/// the note shows as its button goes down, and the button goes up while the box is open;
		/// Abbrechen clicked with the mouse then closes the dialog.
		/// </summary>
		[Fact]
		public void BaugruppenMitWeiterHinzufügen()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			User user = Datenbank.User;
			Technologie[] technologien = { PPSPlanungTests.NeueTechnologie("9641", 1), PPSPlanungTests.NeueTechnologie("9642", 1) };
			Arbeitsgang ag = null;
			List<string> hinweise = new List<string>();
			bool offen = false;
			string leer = null;
			bool abgebrochen = false;
			try
			{
				using (ArbeitsgangFormular f = ArbeitsgangFenster())
				{
					PPSRessourcenTests.Knopf(f, "buNeu");
					FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern"));
					PPSRessourcenTests.Knopf(f, "buBearbeiten");
					ag = f.AktArbeitsgang;
					Feld<TabControl>(f, "tabControl").SelectedTab = Feld<TabPage>(f, "tabEigen");
					// A click with the mouse in the control's middle: its button down, then up.
					System.Action<Control> klicken = c => PPSRessourcenTests.MausNachrichten(c, new System.Drawing.Point(c.Width / 2, c.Height / 2), false);
					// The control that holds the mouse, if one does: Mono gives it the mouse's messages wherever the pointer is.
					System.Func<Control, Control> fänger = null;
					fänger = c => c.Capture ? c : c.Controls.Cast<Control>().Select(fänger).FirstOrDefault(k => k != null);
					string[][] eingaben = { new[] { "9641", "2" }, new[] { "9642", "3" }, new[] { "9649" } };
					bool läuft = false;
					FenvitoTests.MitAntwort(d => d is AGBaugruppenDialog && !läuft && hinweise.Count < eingaben.Length, d =>
					{
						läuft = true;
						string[] eingabe = eingaben[hinweise.Count];
						hinweise.Add(FenvitoTests.Hinweis(() =>
						{
							TextBox nummer = Feld<TextBox>(Feld<TechnologiePicker>(d, "ucTechnologie"), "tbNummer");
							klicken(nummer);
							nummer.Text = eingabe[0];
							if (eingabe.Length > 1)
							{
								TextBox menge = Feld<TextBox>(Feld<EinheitenControl>(d, "ucMengeV"), "tbWert");
								klicken(menge);
								menge.Text = eingabe[1];
							}
							klicken(Feld<Button>(d, "buNächster"));
						}));
						if (hinweise.Count == eingaben.Length)
						{
							offen = d.Visible;
							TextBox nummer = Feld<TextBox>(Feld<TechnologiePicker>(d, "ucTechnologie"), "tbNummer");
							TextBox menge = Feld<TextBox>(Feld<EinheitenControl>(d, "ucMengeV"), "tbWert");
							klicken(nummer);
							nummer.Text = "";
							// The quantity field's button down alone: the note's box opens in it, and the button goes up
							// while the box is open, before the field takes the mouse.
							leer = FenvitoTests.Hinweis(() => typeof(Control).GetMethod("WndProc", alle).Invoke(menge, new object[] {
								Message.Create(menge.Handle, 0x201, (System.IntPtr)1, (System.IntPtr)((menge.Height / 2 << 16) | menge.Width / 2)) }));
							// The dialog runs what waits in its queue before the next click, which goes to Abbrechen's middle.
							Application.DoEvents();
							Button abbrechen = Feld<Button>(d, "buAbbrechen");
							Control maus = fänger(d) ?? abbrechen;
							PPSRessourcenTests.MausNachrichten(maus, maus.PointToClient(abbrechen.PointToScreen(new System.Drawing.Point(abbrechen.Width / 2, abbrechen.Height / 2))), false);
							abgebrochen = d.DialogResult == DialogResult.Cancel;
							d.DialogResult = DialogResult.Cancel;
						}
						läuft = false;
					}, ((MenuItem)typeof(TechnologieTreeView).GetField("menuNeu", alle).GetValue(Feld<EditableTechnologieTreeView>(f, "lvBaugruppen"))).PerformClick);
				}
				Assert.Equal(new string[] { null, null, "Bitte geben sie eine korrekte Technologienummer ein!" }, hinweise);
				Assert.True(offen);
				Assert.Equal("Bitte geben sie eine korrekte Technologienummer ein!", leer);
				Assert.True(abgebrochen);
				Assert.Equal(technologien[0].ID + ":2.0000," + technologien[1].ID + ":3.0000", Db.gettext("SELECT GROUP_CONCAT(CONCAT(technologieID,':',fpMengeVar) ORDER BY baugruppenZuOID) FROM EigenLeistungBgZuO WHERE EigenleistungID=@e",
					new Parameter("e", ag.Eigenleistung.EigenleistungID)));
			}
			finally
			{
				// The tenant holds at most 100 technologies (the other tests make nearly as many): both are
				// deleted again, after their assignments.
				if (ag != null)
					foreach (EigenleistungBaugruppe bg in ag.Eigenleistung.Baugruppen)
						bg.Delete();
				foreach (Technologie t in technologien)
					new Technologie(t.ID).Delete();
			}
		}

		/// <summary>
		/// The operation window: a stored operation, Bearbeiten, its name changed (the field's check
		/// writes it into the operation), Verwerfen answered Yes: out of edit mode, the stored name
		/// shown, and Speichern after Bearbeiten stores no discarded name.
		/// </summary>
		[Fact]
		public void VerwerfenZeigtGespeichertenArbeitsgang()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (ArbeitsgangFormular f = ArbeitsgangFenster())
			{
				TextBox name = Feld<TextBox>(f, "bezeichnungBox");
				System.Action<string> benennen = text =>
				{
					name.Text = text;
					typeof(ArbeitsgangFormular).GetMethod("bezeichnungBox_Validating", alle).Invoke(f, new object[] { name, new System.ComponentModel.CancelEventArgs() });
				};
				PPSRessourcenTests.Knopf(f, "buNeu");
				benennen("Entgraten");
				FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern"));
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				benennen("Verworfen");
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == DialogResult.None, m => m.DialogResult = DialogResult.Yes,
					() => PPSRessourcenTests.Knopf(f, "buVerwerfen"));
				Assert.False(Feld<bool>(f, "editiermodus"));
				Assert.Equal("Entgraten", Feld<TextBox>(f, "bezeichnungBox").Text);
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern"));
				Assert.Equal("Entgraten", Db.gettext("SELECT aBezeichnung FROM Arbeitsgang WHERE ArbeitsgangID=@a", new Parameter("a", f.AktArbeitsgang.ID)));
			}
		}

		/// <summary>
		/// The operation window: a stored operation with setup and machine time whose team processes it
		/// without a processing time (a finding that blocks the save), Bearbeiten, renamed, Speichern: the
		/// hint names the missing time, and the window stays in edit mode with the unsaved change.
		/// </summary>
		[Fact]
		public void GesperrtesSpeichernBleibtImEditiermodus()
		{
			User user = Datenbank.User;
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Arbeitsgang ag = NeuerArbeitsgang("AG-216", 2);
			ArbeitskraftGruppe team = new ArbeitskraftGruppe();
			team.LeaveEditmode();
			RessourceZuordnen(ag, team);
			ag.LeaveEditmode();
			using (ArbeitsgangFormular f = ArbeitsgangFenster())
			{
				ArbeitsgangSuchPanel suche = Feld<ArbeitsgangSuchPanel>(f, "arbeitsgangSuchPanel1");
				suche.SucheBeginnen();
				suche.ActiveListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == ag.ID).Selected = true;
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				TextBox name = Feld<TextBox>(f, "bezeichnungBox");
				name.Text = "Entgraten";
				typeof(ArbeitsgangFormular).GetMethod("bezeichnungBox_Validating", alle).Invoke(f, new object[] { name, new System.ComponentModel.CancelEventArgs() });
				Assert.StartsWith("Dem Arbeitsgang wurde eine bearbeitende Ressource zugewiesen aber keine Bearbeitungszeit",
					FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				Assert.True(Feld<bool>(f, "editiermodus"));
				Assert.True(f.AktArbeitsgang.Modified);
				Assert.Equal("Drehen", Db.gettext("SELECT aBezeichnung FROM Arbeitsgang WHERE ArbeitsgangID=@a", new Parameter("a", ag.ID)));
			}
		}

		/// <summary>
		/// The operation window, made as the menu makes it, closes (its close message) with no message
		/// and no error with nothing picked and after a new operation was discarded (Neu, Verwerfen),
		/// both times with the cursor in the locked processing quantity, whose check passes over a
		/// locked field and a missing operation as the name's check does; and so does the asset window
		/// (also after Neu, Verwerfen with the cursor in the purchase date, which Verwerfen disables):
		/// as on Windows only the focused field is checked, and one that was disabled holds the focus
		/// no more.
		/// </summary>
		[Fact]
		public void FensterOhneDatensatzSchließen()
		{
			System.Action<FenvitoBaseForm> schließen = f =>
			{
				List<System.Exception> fehler = null;
				Assert.Null(FenvitoTests.Hinweis(() => fehler = FenvitoTests.Schließen(f)));
				Assert.Empty(fehler);
				Assert.True(f.IsDisposed);
			};
			System.Action<FenvitoBaseForm, string> wählen = (f, feld) =>
			{
				PPSRessourcenTests.ReiterZeigen(Feld<Control>(f, feld));
				Feld<Control>(f, feld).Select();
			};
			using (ArbeitsgangFormular f = ArbeitsgangFenster())
			{
				wählen(f, "ucBearbeitungsmenge");
				schließen(f);
			}
			System.Action<FenvitoBaseForm, string> verwerfen = (f, feld) =>
			{
				PPSRessourcenTests.Knopf(f, "buNeu");
				wählen(f, feld);
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == DialogResult.None, m => m.DialogResult = DialogResult.Yes,
					() => PPSRessourcenTests.Knopf(f, "buVerwerfen"));
				schließen(f);
			};
			using (ArbeitsgangFormular f = ArbeitsgangFenster())
				verwerfen(f, "ucBearbeitungsmenge");
			using (AnlagenBuchhaltung.AnlagenGutForm f = AnlagenBuchhaltungTests.AnlagenFenster(0))
				schließen(f);
			AnlagenBuchhaltungTests.ErsteEinrichtung();
			using (AnlagenBuchhaltung.AnlagenGutForm f = AnlagenBuchhaltungTests.AnlagenFenster(0))
				verwerfen(f, "DateKaufdatum");
		}

		/// <summary>
		/// A technology's documents. Its edit window (made as the tests make it, on
		/// T-930 loaded, shown), the Dokumente tab, a file added (as the Hinzufügen button's dialog hands
		/// it over): it is copied into the tenant's folder of article documents (C:\Temp\… as the main
		/// window's first start writes it, here /Temp/…) under the key, and listed; Öffnen on it says that
		/// no program opens it (this machine has none). The technology window's Dokumente tab, the technology
		/// only shown (write-protected), lists it and opens it but offers neither Hinzufügen nor Löschen,
		/// and deleting the technology there (answered Yes) deletes the folder.
		/// </summary>
		[Fact]
		public void TechnologieDokumente()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			User user = Datenbank.User;
			Technologie t = PPSPlanungTests.NeueTechnologie("T-930", 10);
			string datei = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Zeichnung-" + Datenbank.Tenant + ".txt");
			System.IO.File.WriteAllText(datei, "T-930");
			string ordner = "/Temp/FENVITO_GmbH_Dok/WaWi/Artikel/" + t.ID;
			System.Func<FenvitoBaseForm, string[]> gezeigt = f =>
			{
				PPSRessourcenTests.ReiterZeigen(Feld<Control>(f, "docControl1"));
				return Feld<ListView>(Feld<Control>(f, "docControl1"), "lvDokumente").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
			};
			Technologie geladen = new Technologie(t.ID);
			geladen.IsNew = false;
			using (TechnologieEditForm f = PPSRessourcenTests.Fenster<TechnologieEditForm>())
			{
				typeof(TechnologieEditForm).GetMethod("InitBase", alle).Invoke(f, new object[] { geladen });
				f.Show();
				gezeigt(f);
				Control dokumente = Feld<Control>(f, "docControl1");
				dokumente.GetType().GetMethod("Hinzufügen", alle).Invoke(dokumente, new object[] { datei });
				Assert.Contains(System.IO.Path.GetFileName(datei), gezeigt(f));
				Assert.Equal("T-930", System.IO.File.ReadAllText(ordner + "/" + System.IO.Path.GetFileName(datei)));
				Feld<ListView>(dokumente, "lvDokumente").Items[0].Selected = true;
				Assert.Equal("Access denied", FenvitoTests.Hinweis(Feld<Button>(dokumente, "buÖffnen").PerformClick));
				Assert.Empty(FenvitoTests.Schließen(f));
			}
			using (TechnologieFormular f = PPSRessourcenTests.Fenster<TechnologieFormular>())
			{
				typeof(TechnologieFormular).GetMethod("Initialize", alle).Invoke(f, new object[] { false, null, false });
				f.Show();
				Feld<TechnologieSuchPanel>(f, "technologieSuchPanel").LvTechnologie.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == t.ID).Selected = true;
				Assert.Contains(System.IO.Path.GetFileName(datei), gezeigt(f));
				Control dokumente = Feld<Control>(f, "docControl1");
				Assert.False(Feld<Button>(dokumente, "buHinzufügen").Enabled || Feld<Button>(dokumente, "buLöschen").Enabled);
				Feld<ListView>(dokumente, "lvDokumente").Items[0].Selected = true;
				Assert.Equal("Access denied", FenvitoTests.Hinweis(Feld<Button>(dokumente, "buÖffnen").PerformClick));
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == DialogResult.None, m => m.DialogResult = DialogResult.Yes,
					() => PPSRessourcenTests.Knopf(f, "buLöschen"));
				Assert.False(System.IO.Directory.Exists(ordner));
				Assert.Empty(gezeigt(f));
			}
		}

		/// <summary>The operation window (licensed) made as its constructor makes it, shown.</summary>
		private static ArbeitsgangFormular ArbeitsgangFenster()
		{
			User u = Datenbank.User;
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			ArbeitsgangFormular f = PPSRessourcenTests.Fenster<ArbeitsgangFormular>();
			FieldInfo laden = typeof(FenvitoBaseForm).GetField("isLoading", alle);
			laden.SetValue(f, true);
			typeof(ArbeitsgangFormular).GetMethod("Initialize", alle).Invoke(f, new object[] { false, null, null, false });
			laden.SetValue(f, false);
			f.Show();
			return f;
		}
	}
}
