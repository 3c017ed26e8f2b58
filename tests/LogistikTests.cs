/*
 * Exercises the logistics modules against the database: fleet vehicles with their events and
 * reminders, the trip log's mileage chain, booking and overlap checks, evaluations, routes,
 * journeys, Intrastat reports, delivery terms, transport services and the logistics setup. The
 * helpers Fahrzeug and Fahrt save the records most tests start from through Datenbank.User, so
 * each test builds its own vehicle and trips. Window tests get licensed forms from
 * PPSRessourcenTests.Fenster and replay their set-up steps by reflection (FuhrparkFenster,
 * FahrtenbuchFenster, ReiseFenster). They then drive the forms through toolbar buttons, list
 * selection and key events, and answer dialogs through FenvitoTests.MitAntwort. Results are
 * checked on reloaded objects and by SQL read back through the connection's gettext.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Benutzerverwaltung;
using LieferbedingungsModul;
using Logistik;
using Logistik.Fahrtenbücher;
using Logistik.Fuhrpark;
using Logistik.Intrastat;
using Logistik.Reisen;
using Logistik.Tools;
using Transportdienste;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>
	/// Several tests clear the LogistikEinrichtung table, or delete and re-insert staff rows with
	/// fixed IDs, before they start, so their expectations do not depend on rows an earlier test
	/// left there.
	/// </summary>
	public class LogistikTests
	{
		/// <summary>A saved vehicle with a complete holder address and this initial mileage.</summary>
		private static Fahrzeug Fahrzeug(string kennzeichen, decimal anfangsKm)
		{
			// Street, postcode and place are all filled because the vehicle window refuses an
			// incomplete holder address (see FahrzeugImFensterAnlegen), and make and type are set
			// because Save rejects a vehicle without them (see Fuhrpark_OhneMarkeAbgelehnt).
			User u = Datenbank.User;
			Fahrzeug fz = new Fahrzeug(u);
			fz.Marke = "VW";
			fz.Typ = "Passat";
			fz.Kennzeichen = kennzeichen;
			fz.HalterName = "Muster GmbH";
			fz.AnschriftHalter.Straße = "Hauptstr. 1";
			fz.AnschriftHalter.Plz = "10115";
			fz.AnschriftHalter.Ort = "Berlin";
			fz.AnfangsKm = anfangsKm;
			fz.Save();
			// The vehicle is reloaded by its new ID, so callers get the stored values rather than
			// the in-memory ones; for example, a vehicle without trips reads back with KmStandAkt
			// equal to AnfangsKm.
			return new Fahrzeug(u, fz.ID);
		}

		/// <summary>A trip of the vehicle, saved through the log-book record.</summary>
		private static Fahrtenbuch Fahrt(Fahrzeug fz, DateTime abfahrt, decimal km, NutzungsArt nutzung, DateTime? ankunft = null)
		{
			// The log-book record is written directly with Save, without the trip window. Start
			// and end mileage are left empty; FBToolkit.UpdateAllEntries fills them later.
			Fahrtenbuch fb = new Fahrtenbuch(Datenbank.User);
			fb.Fahrzeugid = fz.ID;
			fb.Nutzungsid = nutzung.ID;
			fb.Fahrername = "Muster";
			fb.Fahrervorname = "Max";
			fb.VonOrt = "Berlin";
			fb.AnschriftVon.Ort = "Berlin";
			fb.AnschriftVon.Plz = "10115";
			fb.AnschriftNach.Ort = "Leipzig";
			fb.AnschriftNach.Plz = "04109";
			fb.NachOrt = "Leipzig";
			fb.ReiseID = -1;
			fb.Abfahrt = abfahrt;
			// Without an explicit arrival the trip lasts exactly one hour, for example 08:00 to
			// 09:00; the overlap test depends on that span.
			fb.Ankunft = ankunft ?? abfahrt.AddHours(1);
			fb.Entfernung = km;
			// Save performs the trip-time checks, so a zero-length trip or a trip overlapping a
			// stored one throws FenvitoIllegalOperationException from here, before the helper
			// returns.
			fb.Save();
			return fb;
		}

		/// <summary>
		/// With no trips recorded, the current mileage equals the initial 5000 km. The event and
		/// the reminder are each saved and then reloaded through the vehicle and their new ID,
		/// which proves that the fields round-trip.
		/// </summary>
		[Fact]
		public void Fuhrpark_FahrzeugMitKostenUndErinnerung()
		{
			Fahrzeug fz = Fahrzeug("B-L 1", 5000);
			Assert.Equal("Berlin", fz.AnschriftHalter.Ort);
			Assert.Equal(5000m, fz.KmStandAkt);

			Ereigniss e = new Ereigniss(fz);
			e.Fahrzeugid = fz.ID;
			e.Datum = new FenvitoDate(new DateTime(2024, 3, 1));
			e.Bezeichnung = "Inspektion";
			e.Kosten = 119m;
			e.UST = 19m;
			e.BelegNr = "R-7";
			e.Save();
			Ereigniss geladen = new Ereigniss(fz, e.ID);
			Assert.Equal(119m, geladen.Kosten);
			Assert.Equal("R-7", geladen.BelegNr);

			Erinnerung er = new Erinnerung(fz);
			er.fahrzeugID = fz.ID;
			er.erinnerung = "TÜV";
			er.datum = new FenvitoDate(new DateTime(2030, 1, 1));
			// This reminder carries a date and art 0, while the mileage reminders in
			// Erinnerung_NachKmStandFällig use art 1 with a km value instead.
			er.art = 0;
			er.anzeigen = 1;
			er.Save();
			Assert.Equal("TÜV", new Erinnerung(fz, er.ID).erinnerung);
		}

		[Fact]
		public void Fuhrpark_OhneMarkeAbgelehnt()
		{
			// Only type, plate and holder are set, so make is missing; the message is expected to
			// list the missing fields, starting with make and type, and only its prefix is
			// compared.
			Fahrzeug fz = new Fahrzeug(Datenbank.User);
			fz.Typ = "Passat";
			fz.Kennzeichen = "B-L 2";
			fz.HalterName = "Muster GmbH";
			FenvitoIllegalOperationException ex = Assert.Throws<FenvitoIllegalOperationException>(() => fz.Save());
			Assert.StartsWith("Die Felder : Marke Typ", ex.Message);
		}

		/// <summary>A vehicle saved with supplier 2, then with its supplier set to 0 (no supplier), is saved without one.</summary>
		[Fact]
		public void Fuhrpark_LieferantNullIstKeiner()
		{
			Fahrzeug fz = Fahrzeug("B-L 3", 0);
			fz.Lieferantenid = 2;
			fz.Save();
			// The earlier save with supplier 2 ensures that a stored supplier is actually cleared,
			// rather than never having been set.
			fz.Lieferantenid = 0;
			fz.Save();
			Assert.Equal(-1, new Fahrzeug(Datenbank.User, fz.ID).Lieferantenid);
		}

		/// <summary>
		/// Mileage chain worked through: the vehicle starts at 12000 km, with trips of 85, 15 and
		/// 10 km in date order. Each trip starts where the previous one ended: 12000 to 12085,
		/// 12085 to 12100, and 12100 to 12110. GetAktuellenKmStand returns the last end, 12110.
		/// Private and business trips both count in the chain.
		/// </summary>
		[Fact]
		public void Fahrtenbuch_KmKetteUndMonatsbuchung()
		{
			Fahrzeug fz = Fahrzeug("B-L 3", 12000);
			Fahrtenbuch f1 = Fahrt(fz, new DateTime(2024, 3, 5, 8, 0, 0), 85, NutzungsArt.Geschäftlich);
			Fahrtenbuch f2 = Fahrt(fz, new DateTime(2024, 3, 6, 8, 0, 0), 15, NutzungsArt.Privat);
			Fahrtenbuch f3 = Fahrt(fz, new DateTime(2024, 4, 2, 8, 0, 0), 10, NutzungsArt.Privat);

			// The trips were saved without start or end mileage. UpdateAllEntries computes them,
			// so every mileage assertion has to come after this call.
			FBToolkit.UpdateAllEntries(fz.ID);
			Assert.Equal(12085m, new Fahrtenbuch(Datenbank.User, f1.ID).KmStandEnde);
			Assert.Equal(12085m, new Fahrtenbuch(Datenbank.User, f2.ID).KmStandAnfang);
			Assert.Equal(12100m, new Fahrtenbuch(Datenbank.User, f2.ID).KmStandEnde);
			Assert.Equal(12110m, FBToolkit.GetAktuellenKmStand(fz.ID));

			// The booking cut-off lies after the first two trips and before the third, which falls
			// in the next month; only the first two are marked Verbucht.
			FBToolkit.Buchen(fz.ID, new DateTime(2024, 3, 10));
			Assert.True(new Fahrtenbuch(Datenbank.User, f1.ID).Verbucht);
			Assert.True(new Fahrtenbuch(Datenbank.User, f2.ID).Verbucht);
			Assert.False(new Fahrtenbuch(Datenbank.User, f3.ID).Verbucht);
		}

		/// <summary>
		/// A cancelled trip drops out of the chain. The third trip starts at 1000 + 50 = 1050,
		/// skipping the cancelled 20 km, and the current mileage is 1050 + 30 = 1080.
		/// </summary>
		[Fact]
		public void Fahrtenbuch_StornoAusKetteUndRückfahrtroute()
		{
			Fahrzeug fz = Fahrzeug("B-L 4", 1000);
			Fahrtenbuch f1 = Fahrt(fz, new DateTime(2024, 5, 1, 8, 0, 0), 50, NutzungsArt.Geschäftlich);
			Fahrtenbuch f2 = Fahrt(fz, new DateTime(2024, 5, 2, 8, 0, 0), 20, NutzungsArt.Geschäftlich);
			Fahrtenbuch f3 = Fahrt(fz, new DateTime(2024, 5, 3, 8, 0, 0), 30, NutzungsArt.Geschäftlich);

			// The cancellation is made on a freshly loaded copy and saved first. UpdateAllEntries
			// then has to run again before the chain reflects it.
			Fahrtenbuch storno = new Fahrtenbuch(Datenbank.User, f2.ID);
			storno.Storniert = true;
			storno.Save();
			FBToolkit.UpdateAllEntries(fz.ID);
			Assert.Equal(1050m, new Fahrtenbuch(Datenbank.User, f3.ID).KmStandAnfang);
			Assert.Equal(1080m, FBToolkit.GetAktuellenKmStand(fz.ID));

			// RouteUmdrehen reverses the stops separated by " - " for the return trip; with three
			// stops, the middle one stays in the middle.
			Assert.Equal("München - Leipzig - Berlin", FBToolkit.RouteUmdrehen("Berlin - Leipzig - München"));
		}

		/// <summary>
		/// CheckFahrtzeit returns true when the given span overlaps a stored trip of the vehicle.
		/// The stored trip runs from 08:00 to 09:00. A span from 08:30 to 10:00 overlaps; 09:00 to
		/// 10:00 only touches its end and is not counted; 07:00 to 10:00 encloses the whole trip.
		/// </summary>
		[Fact]
		public void Fahrtenbuch_ÜberschneidendeFahrtErkannt()
		{
			Fahrzeug fz = Fahrzeug("B-L 5", 0);
			Fahrt(fz, new DateTime(2024, 6, 1, 8, 0, 0), 40, NutzungsArt.Geschäftlich);
			Assert.True(FBToolkit.CheckFahrtzeit(fz.ID, new DateTime(2024, 6, 1, 8, 30, 0), new DateTime(2024, 6, 1, 10, 0, 0)));
			Assert.False(FBToolkit.CheckFahrtzeit(fz.ID, new DateTime(2024, 6, 1, 9, 0, 0), new DateTime(2024, 6, 1, 10, 0, 0)));
			Assert.True(FBToolkit.CheckFahrtzeit(fz.ID, new DateTime(2024, 6, 1, 7, 0, 0), new DateTime(2024, 6, 1, 10, 0, 0)));
		}

		/// <summary>A trip of 07:00-09:00 takes 07:00-10:00 (same start, around it) and itself: a second one like it is refused.</summary>
		[Fact]
		public void Fahrtenbuch_GleicheFahrtWirdAbgewiesen()
		{
			Fahrzeug fz = Fahrzeug("B-L 8", 0);
			DateTime ab = new DateTime(2024, 6, 3, 7, 0, 0);
			Fahrt(fz, ab, 40, NutzungsArt.Geschäftlich, ab.AddHours(2));
			// A span of 07:00 to 10:00 shares its start with the stored 07:00 to 09:00 trip and is
			// reported as an overlap.
			Assert.True(FBToolkit.CheckFahrtzeit(fz.ID, ab, ab.AddHours(3)));

			// Saving the identical trip a second time is refused by Save with the overlap message,
			// and the count query confirms that only the first row exists for the vehicle.
			FenvitoIllegalOperationException ex = Assert.Throws<FenvitoIllegalOperationException>(() => Fahrt(fz, ab, 40, NutzungsArt.Geschäftlich, ab.AddHours(2)));
			Assert.Equal("Die Fahrtzeit überschneidet sich mit einer anderen Fahrt.", ex.Message);
			Assert.Equal("1", Datenbank.User.Datenbankverbindung.gettext("SELECT COUNT(*) FROM Fahrtenbuch WHERE FahrzeugID=" + fz.ID));
		}

		[Fact]
		public void Fahrtenbuch_FahrtOhneDauerWirdNichtGespeichert()
		{
			Fahrzeug fz = Fahrzeug("B-L 7", 0);
			DateTime ab = new DateTime(2024, 8, 1, 8, 0, 0);
			// An arrival equal to the departure gives a duration of zero; Save throws and the
			// count query shows that no row was written for the vehicle.
			FenvitoIllegalOperationException ex = Assert.Throws<FenvitoIllegalOperationException>(() => Fahrt(fz, ab, 10, NutzungsArt.Geschäftlich, ab));
			Assert.StartsWith("Die Fahrt hat keine Dauer.", ex.Message);
			Assert.Equal("0", Datenbank.User.Datenbankverbindung.gettext("SELECT COUNT(*) FROM Fahrtenbuch WHERE FahrzeugID=" + fz.ID));
		}

		[Fact]
		public void Fahrtenbuch_FahrerAusDemPersonalPicker()
		{
			// Staff member 801 is created by SQL in the tenant database, with any earlier row of
			// that ID deleted first. The staff number comes from Datenbank.FreiePersonalnummer.
			Datenbank.Sql("DELETE FROM personal WHERE PersID=801; INSERT INTO personal (PersID,Nummer,aName,aVName) SELECT 801," + Datenbank.FreiePersonalnummer + ",'Fahrer','Fritz' FROM personal;", Datenbank.Tenant);
			Fahrzeug fz = Fahrzeug("B-L 8", 0);
			// the fleet form stores the vehicle's standard driver from its staff picker
			using (PersonalModul.PersonalPicker p = new PersonalModul.PersonalPicker())
			{
				p.User = Datenbank.User;
				p.PersID = 801;
				// The picker's DatensatzID, read after PersID is set, is what gets stored as the
				// vehicle's standard driver.
				fz.Personalid = p.DatensatzID;
				fz.Save();
			}
			// the log book presets the driver of a trip from the chosen vehicle and saves him with it
			Fahrtenbuch fb = new Fahrtenbuch(Datenbank.User);
			using (PersonalModul.PersonalPicker p = new PersonalModul.PersonalPicker())
			using (PersonalModul.LeiharbeiterPicker fremd = new PersonalModul.LeiharbeiterPicker())
			{
				p.User = Datenbank.User;
				// The driver is taken from the vehicle reloaded by ID, so this step checks the
				// value saved above rather than the in-memory one.
				p.PersID = new Fahrzeug(Datenbank.User, fz.ID).Personalid;
				fb.Fahrername = p.Nachname;
				fb.Fahrervorname = p.Vorname;
				fb.Personalid = p.PersID;
				// The temporary-worker picker is never given a worker, and its LeihArbID is stored
				// as it stands; the assertions check only the staff driver.
				fb.Fremdid = fremd.LeihArbID;
			}
			fb.Fahrzeugid = fz.ID;
			fb.Nutzungsid = NutzungsArt.Geschäftlich.ID;
			fb.VonOrt = "Berlin";
			fb.AnschriftVon.Ort = "Berlin";
			fb.AnschriftVon.Plz = "10115";
			fb.NachOrt = "Potsdam";
			fb.AnschriftNach.Ort = "Potsdam";
			fb.AnschriftNach.Plz = "14467";
			fb.ReiseID = -1;
			fb.Abfahrt = new DateTime(2024, 9, 2, 8, 0, 0);
			fb.Ankunft = new DateTime(2024, 9, 2, 9, 0, 0);
			fb.Entfernung = 35;
			fb.Save();

			// After reloading by ID, both staff ID 801 and the name copied from the picker must be
			// stored with the trip.
			Fahrtenbuch geladen = new Fahrtenbuch(Datenbank.User, fb.ID);
			Assert.Equal(801, geladen.Personalid);
			Assert.Equal("Fritz Fahrer", geladen.Fahrervorname + " " + geladen.Fahrername);
		}

		/// <summary>
		/// With 12000 initial km and one 100 km trip, the current mileage after UpdateAllEntries is
		/// 12100. The reminder at 12050 km is due (12050 ≤ 12100) and the one at 20000 km is not,
		/// so CheckErinnerung returns only the first ID.
		/// </summary>
		[Fact]
		public void Erinnerung_NachKmStandFällig()
		{
			Fahrzeug fz = Fahrzeug("B-L 6", 12000);
			Fahrt(fz, new DateTime(2024, 7, 1, 8, 0, 0), 100, NutzungsArt.Geschäftlich);
			// This call must run before the reminders are checked, because the due check compares
			// against the recomputed mileage.
			FBToolkit.UpdateAllEntries(fz.ID);

			Erinnerung fällig = new Erinnerung(fz);
			fällig.fahrzeugID = fz.ID;
			fällig.erinnerung = "Ölwechsel";
			fällig.kmStand = 12050;
			fällig.art = 1;
			fällig.anzeigen = 1;
			fällig.Save();
			Erinnerung später = new Erinnerung(fz);
			später.fahrzeugID = fz.ID;
			später.erinnerung = "Reifen";
			später.kmStand = 20000;
			später.art = 1;
			später.anzeigen = 1;
			später.Save();

			ArrayList ids = FBToolkit.CheckErinnerung(fz.ID);
			Assert.Equal(new object[] { fällig.ID }, ids.ToArray());

			// The due reminder's ID is passed in the second list, with the first list empty;
			// afterwards CheckErinnerung must return nothing for the vehicle.
			FBToolkit.ErinnerungenUpdaten(new ArrayList(), new ArrayList { fällig.ID });
			Assert.Empty(FBToolkit.CheckErinnerung(fz.ID));
		}

		/// <summary>
		/// The event stores a gross cost of 119 at 19 % tax. The Kosten table splits it as 119 /
		/// 1.19 = 100 net and 119 − 100 = 19 tax. The report covers the whole year, so the single
		/// event yields the single row.
		/// </summary>
		[Fact]
		public void Auswertung_KostenNettoUndSteuer()
		{
			Fahrzeug fz = Fahrzeug("B-L 7", 0);
			Ereigniss e = new Ereigniss(fz);
			e.Fahrzeugid = fz.ID;
			e.Datum = new FenvitoDate(new DateTime(2024, 2, 10));
			e.Bezeichnung = "Tanken";
			e.Kosten = 119m;
			e.UST = 19m;
			e.Save();

			Auswertung a = new Auswertung(Auswertungstyp.Kosten);
			a.FahrzeugID = fz.ID;
			a.Von = new DateTime(2024, 1, 1);
			a.Bis = new DateTime(2024, 12, 31);
			// FillDataSet runs after vehicle and period are set, and fills a.Daten; the assertions
			// read its tables by the names "Kosten" and "Kopf".
			a.FillDataSet();
			DataTable kosten = a.Daten.Tables["Kosten"];
			Assert.Single(kosten.Rows);
			Assert.Equal(119m, kosten.Rows[0]["BruttoBetrag"]);
			Assert.Equal(19.00m, kosten.Rows[0]["USTAbs"]);
			Assert.Equal(100.00m, kosten.Rows[0]["NettoBetrag"]);
		}

		/// <summary>
		/// Shares by distance: 300 km business, 100 km private and 100 km home-to-work out of 500
		/// km give 60, 20 and 20 percent in the header row.
		/// </summary>
		[Fact]
		public void Auswertung_FahrtenbuchNutzungsanteile()
		{
			Fahrzeug fz = Fahrzeug("B-L 8", 0);
			Fahrt(fz, new DateTime(2024, 8, 1, 8, 0, 0), 300, NutzungsArt.Geschäftlich);
			Fahrt(fz, new DateTime(2024, 8, 2, 8, 0, 0), 100, NutzungsArt.Privat);
			Fahrt(fz, new DateTime(2024, 8, 3, 8, 0, 0), 100, NutzungsArt.Wohnung);
			// The three trips are booked before the evaluation runs, and all of them fall within
			// the month the report covers.
			FBToolkit.Buchen(fz.ID, new DateTime(2024, 8, 31));

			Auswertung a = new Auswertung(Auswertungstyp.Fahrtenbuch);
			a.FahrzeugID = fz.ID;
			a.Von = new DateTime(2024, 8, 1);
			a.Bis = new DateTime(2024, 8, 31);
			a.ShowGeschäft = true;
			a.ShowPrivat = true;
			a.ShowWA = true;
			a.FillDataSet();
			DataRow kopf = a.Daten.Tables["Kopf"].Rows[0];
			Assert.Equal(60m, kopf["G AnteilPro"]);
			Assert.Equal(20m, kopf["P AnteilPro"]);
			Assert.Equal(20m, kopf["WA AnteilPro"]);
		}

		/// <summary>
		/// Depreciation worked through: a price of 11900 at 19 % tax is 10000 net, spread over 36
		/// months. The report runs from November to February, 4 months across the year change, so
		/// 10000 × 4 / 36 = 1111.11 after rounding to cents.
		/// </summary>
		[Fact]
		public void Auswertung_SteuerbetrachtungÜberJahreswechsel()
		{
			Fahrzeug neu = Fahrzeug("B-L 9", 0);
			// A second instance loaded by ID is the one edited, so the purchase data are added to
			// a vehicle that is already stored.
			Fahrzeug fz = new Fahrzeug(Datenbank.User, neu.ID);
			fz.Anschaffungspreis = 11900m;
			fz.UST = 19m;
			fz.USTVorabzug = 2;
			fz.BeginnAfA = new FenvitoDate(new DateTime(2023, 1, 1));
			fz.DauerAfA = 36;
			fz.Save();

			Auswertung a = new Auswertung(Auswertungstyp.Steuerbetrachtung);
			a.FahrzeugID = fz.ID;
			a.Von = new DateTime(2023, 11, 1);
			a.Bis = new DateTime(2024, 2, 28);
			a.FillDataSet();
			DataRow kopf = a.Daten.Tables["Kopf"].Rows[0];
			// November to February: 4 months of 10,000 net over 36 months
			Assert.Equal("4", kopf["MonateImBericht"]);
			Assert.Equal(10000m, kopf["Abschreibungsbetrag"]);
			// The raw amount is not a round number, so only its value rounded to two places is
			// compared.
			Assert.Equal(1111.11m, Math.Round((decimal)kopf["Abschreibungsbetragimbericht"], 2));
			Assert.Equal(19m, kopf["USTsatz"]);
		}

		/// <summary>
		/// The route is saved under German culture, where the decimal separator is a comma, and
		/// read back under the thread's original culture; its distance must still be 132.5. The
		/// culture is restored in finally so that the culture change does not leak into the rest of
		/// the run.
		/// </summary>
		[Fact]
		public void Route_GespeichertUndGefunden()
		{
			System.Globalization.CultureInfo vorher = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				Route r = new Route(Datenbank.User);
				r.VonOrt = "Potsdam";
				r.NachOrt = "Cottbus";
				r.aRoute = "Potsdam - Lübben - Cottbus";
				r.Entfernung = 132.5m;
				r.Save();
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = vorher;
			}
			// GetRouten, queried by start and destination, must find exactly this one route, and
			// reversing its text must give the return route.
			Route gefunden = Assert.Single(FBToolkit.GetRouten("Potsdam", "Cottbus"));
			Assert.Equal(132.5m, gefunden.Entfernung);
			Assert.Equal("Cottbus - Lübben - Potsdam", FBToolkit.RouteUmdrehen(gefunden.aRoute));
		}

		// A route whose places and route text lie within those of a stored route is a route of its own.
		[Fact]
		public void Route_TeilDerGespeichertenRouteWirdGespeichert()
		{
			Route lang = new Route(Datenbank.User);
			lang.VonOrt = "Bad Homburg";
			lang.NachOrt = "Mainz-Kastel";
			lang.aRoute = "Bad Homburg - Mainz-Kastel";
			lang.Entfernung = 40m;
			lang.Save();
			Route kurz = new Route(Datenbank.User);
			kurz.VonOrt = "Homburg";
			kurz.NachOrt = "Mainz";
			kurz.aRoute = "Homburg - Mainz";
			kurz.Entfernung = 120m;
			kurz.Save();
			// Both routes are expected for the query Homburg to Mainz, the longer-named one first.
			// This shows the shorter route was stored as its own record and not merged into the
			// one whose names contain it.
			Assert.Equal(new[] { "Bad Homburg - Mainz-Kastel", "Homburg - Mainz" }, FBToolkit.GetRouten("Homburg", "Mainz").Select(r => r.aRoute));
		}

		/// <summary>
		/// Durations of 01:30 and 00:45 add up to 02:15 in GetFahrtzeit. The second journey saved
		/// gets the next sequence number. MoveSequenceDown on the first journey puts it after the
		/// second, and the trip's own name must be unchanged by the reordering.
		/// </summary>
		[Fact]
		public void Reise_FahrtenInReihenfolge()
		{
			Reise r = new Reise(Datenbank.User);
			r.Nummer = "R1";
			r.ReiseName = "Kundenrunde";
			r.Save();
			ReiseFahrt a = new ReiseFahrt(r);
			a.ReiseID = r.ID;
			a.Fahrtzeit = new FenvitoDate(new DateTime(2024, 6, 1, 1, 30, 0));
			a.Save();
			ReiseFahrt b = new ReiseFahrt(r);
			b.ReiseID = r.ID;
			b.Fahrtzeit = new FenvitoDate(new DateTime(2024, 6, 1, 0, 45, 0));
			b.Save();
			Assert.Equal(a.Sequence + 1, b.Sequence);
			Assert.Equal("02:15:00", FBToolkit.GetFahrtzeit(r.ID).ToString());

			FBToolkit.MoveSequenceDown(r, a.ID);
			Assert.True(new ReiseFahrt(r, a.ID).Sequence > new ReiseFahrt(r, b.ID).Sequence);
			Assert.Equal("Kundenrunde", new Reise(Datenbank.User, r.ID).ReiseName);
		}

		/// <summary>
		/// A minimal purchase chain is built by direct inserts: an EU country with its Intrastat
		/// code, an address there, a base article with a goods number, and a variant weighing 0.5.
		/// Then come a purchase invoice and a position of 4 units for 1200. The May report finds it
		/// as one position. Once the report is saved as closed, the stored weight is 4 × 0.5 = 2,
		/// the purchase position is flagged as reported, and a second May report finds nothing
		/// left.
		/// </summary>
		[Fact]
		public void Intrastat_EinkaufAusEULandWirdGemeldet()
		{
			DB_Connection db = Datenbank.User.Datenbankverbindung;
			// InsertValues_ID returns the key of the new row; each key feeds the next insert as
			// its foreign key.
			int land = db.InsertValues_ID("land", new Parameter("aLandname", "Österreich"), new Parameter("aIntrastatKrzZeichen", "AT"),
				new Parameter("LandArtID", 1));
			int anschrift = db.InsertValues_ID("anschrift", new Parameter("aOrt", "Wien"), new Parameter("LandID", land));
			int ba = db.InsertValues_ID("basisartikel", new Parameter("aWarenNr", "84713000"));
			int art = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("aBez", "Notebook"),
				new Parameter("fpGewicht", 0.5m));
			// The invoice type is stored as the enum's number, and its outgoing date lies inside
			// the May period queried below.
			int beleg = db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BuchhaltungBelegTyp.EINKAUF_RECHNUNG),
				new Parameter("AnschriftID", anschrift), new Parameter("dateAusgang", new DateTime(2023, 5, 10)));
			int bap = db.InsertValues_ID("BestellungArtikelPositionen", new Parameter("ArtikelID", art), new Parameter("fpMenge", 4));
			int eap = db.InsertValues_ID("EinkaufArtikelPositionen", new Parameter("BelegID", beleg), new Parameter("BestellungArtikelPositionenID", bap),
				new Parameter("fpMenge", 4), new Parameter("fpGesamtpreis", 1200m));

			// The same period is given to the constructor and to GetMeldungsPositionen.
			Intrastat meldung = new Intrastat("Mai", new FenvitoDate(new DateTime(2023, 5, 1)), new FenvitoDate(new DateTime(2023, 5, 31)));
			ArrayList positionen = meldung.GetMeldungsPositionen(new FenvitoDate(new DateTime(2023, 5, 1)), new FenvitoDate(new DateTime(2023, 5, 31)));
			IntraMeldPos pos = Assert.IsType<IntraMeldPos>(Assert.Single(positionen));
			Assert.Equal("AT", pos.VersendungsBestimmungsLand);
			Assert.Equal(4m, pos.Menge);
			// The report is saved as closed and taken out of edit mode before the database is
			// checked.
			meldung.Abgeschlossen = true;
			meldung.Save();
			meldung.LeaveEditmode();

			// The unit weight of 0.5 times the quantity of 4 must be stored as 2 for the report
			// position.
			Assert.Equal(2m, Convert.ToDecimal(db.gettext("SELECT fpGewicht FROM IntrastatMeldungsPositionen WHERE IntraMeldungsID=" + meldung.ID)));
			Assert.Equal("1", db.gettext("SELECT COUNT(*) FROM EinkaufArtikelPositionen WHERE bIntraGemeldet=1 AND EinkaufArtikelPositionenID=" + eap));
			// Because the purchase position is now flagged as reported, a new report over the same
			// month has no positions.
			Assert.Empty(new Intrastat("Mai 2", new FenvitoDate(new DateTime(2023, 5, 1)), new FenvitoDate(new DateTime(2023, 5, 31)))
				.GetMeldungsPositionen(new FenvitoDate(new DateTime(2023, 5, 1)), new FenvitoDate(new DateTime(2023, 5, 31))));
		}

		/// <summary>The Intrastat window's list (its search panel, over all fields and by date) shows a saved report.</summary>
		[Fact]
		public void Intrastat_GespeicherteMeldungInDerSuche()
		{
			User u = Datenbank.User;
			Intrastat meldung = new Intrastat("Juli", new FenvitoDate(new DateTime(2023, 7, 1)), new FenvitoDate(new DateTime(2023, 7, 31)));
			meldung.Save();
			meldung.LeaveEditmode();

			using (IntrastatMeldungenSuchPanel panel = new IntrastatMeldungenSuchPanel())
			{
				panel.User = u;
				// The panel searches first with its default search field, then again with the
				// field switched to "Datum"; both times the saved report's ID must be among the
				// list items' tags.
				panel.SucheBeginnen();
				Assert.NotNull(panel.IntrastatListView.FindByTag(meldung.ID));
				// The combo box is found by name, searching child controls recursively.
				panel.Controls.Find("cobIntraSuchFeld", true)[0].Text = "Datum";
				panel.SucheBeginnen();
				Assert.NotNull(panel.IntrastatListView.FindByTag(meldung.ID));
			}
		}

		/// <summary>The Intrastat window's list limited by its "bis" date to yesterday leaves out a report made today.</summary>
		[Fact]
		public void Intrastat_SucheNachZeitraum()
		{
			Intrastat meldung = new Intrastat("August", new FenvitoDate(new DateTime(2023, 8, 1)), new FenvitoDate(new DateTime(2023, 8, 31)));
			meldung.Save();
			meldung.LeaveEditmode();

			using (IntrastatMeldungenSuchPanel panel = new IntrastatMeldungenSuchPanel())
			{
				panel.User = Datenbank.User;
				((DateTimePicker)panel.Controls.Find("dateBis", true)[0]).Value = DateTime.Today.AddDays(-1);
				// The upper bound is yesterday and the report was created today, so the search
				// must leave it out and FindByTag returns null.
				panel.SucheBeginnen();
				Assert.Null(panel.IntrastatListView.FindByTag(meldung.ID));
			}
		}

		/// <summary>
		/// The goods number is stored by Save and then loaded once by number and once by ID, which
		/// covers both constructors.
		/// </summary>
		[Fact]
		public void IntrastatWarennummer_SpeichernUndLaden()
		{
			IntraWarenNr nr = new IntraWarenNr();
			nr.IntraWarenNummer = "84713000";
			nr.IntraWarenNrBeschreibung = "Tragbare Rechner";
			nr.GewichtAngeben = true;
			nr.Save();
			nr.LeaveEditmode();

			IntraWarenNr geladen = new IntraWarenNr("84713000");
			Assert.Equal("Tragbare Rechner", geladen.IntraWarenNrBeschreibung);
			Assert.True(new IntraWarenNr(geladen.ID).GewichtAngeben);
		}

		/// <summary>
		/// Two calls with the same description must return the same record instead of creating a
		/// second one.
		/// </summary>
		[Fact]
		public void Lieferbedingung_LadenOderErstellen()
		{
			Lieferbedingung eins = Lieferbedingung.LadenOderErstellen(Datenbank.User, "frei Haus");
			Lieferbedingung zwei = Lieferbedingung.LadenOderErstellen(Datenbank.User, "frei Haus");
			Assert.Equal(eins.LieferbedingungID, zwei.LieferbedingungID);
			Assert.Equal("frei Haus", zwei.Beschreibung);
		}

		/// <summary>
		/// Saving a new transport service is expected to create exactly one transport kind, named
		/// "Standard"; GetByID on that kind must lead back to the service.
		/// </summary>
		[Fact]
		public void Transportdienst_MitTransportarten()
		{
			Transportdienst td = new Transportdienst();
			td.MatchCode = "DHL";
			td.Bezeichnung = "Paketdienst";
			td.Save();

			Transportdienst geladen = Transportdienst.LadenFromMatchcode(Datenbank.User, "DHL");
			Assert.Equal("Paketdienst", geladen.Bezeichnung);
			Transportart art = Assert.IsType<Transportart>(Assert.Single(geladen.Transportarten));
			Assert.Equal("Standard", art.Bezeichnung);
			Assert.Equal(td.ID, Transportart.GetByID(art.ID).Transportdienst.ID);
		}

		/// <summary>
		/// The setup row is written straight into the emptied table, so every static reader sees
		/// just that row: the service, the data path, Direktversand 1 read as true, and the same
		/// kind ID as both the standard kind and the return kind.
		/// </summary>
		[Fact]
		public void LogistikEinrichtung_Standards()
		{
			Transportdienst td = new Transportdienst();
			td.MatchCode = "UPS";
			td.Bezeichnung = "Versand";
			td.Save();
			// This is the ID of the first transport kind of the just-saved service, read from a
			// freshly loaded instance.
			int art = ((Transportart)new Transportdienst(td.ID).Transportarten[0]).ID;
			Datenbank.User.Datenbankverbindung.nonquery("DELETE FROM LogistikEinrichtung");
			Datenbank.User.Datenbankverbindung.InsertValues("LogistikEinrichtung", new Parameter("TransportdienstID", td.ID),
				new Parameter("TransportArtID", art), new Parameter("aDatenbank", "C:\\Versand"), new Parameter("Direktversand", 1),
				new Parameter("WrTransportArtID", art));

			LogistikEinrichtung le = new LogistikEinrichtung();
			Assert.Equal(td.ID, le.TransportDienst.ID);
			Assert.Equal("C:\\Versand", LogistikEinrichtung.DatenPfad());
			Assert.True(LogistikEinrichtung.GetDirektversand());
			Assert.Equal(art, LogistikEinrichtung.StandardTransportArt().ID);
			Assert.Equal(art, LogistikEinrichtung.StandardRückgabeArt().ID);
		}

		/// <summary>
		/// Staff member 802 is created the same way as 801. The packer is taken from the picker's
		/// Mitarbeiter, as the settings form takes it. After Save the setup counts as Eingerichtet,
		/// and a fresh load reads the packer back. No return kind was set, so RückgabeArt and
		/// StandardRückgabeArt are both null.
		/// </summary>
		[Fact]
		public void LogistikEinrichtung_MitPackerSpeichern()
		{
			Datenbank.Sql("DELETE FROM personal WHERE PersID=802; INSERT INTO personal (PersID,Nummer,aName,aVName) SELECT 802," + Datenbank.FreiePersonalnummer + ",'Packer','Paul' FROM personal;", Datenbank.Tenant);
			Transportdienst td = new Transportdienst();
			td.MatchCode = "GLS";
			td.Bezeichnung = "Paket";
			td.Save();
			// Clearing the table means the LogistikEinrichtung built next starts without a stored
			// setup.
			Datenbank.User.Datenbankverbindung.nonquery("DELETE FROM LogistikEinrichtung");

			// as the settings form saves it: the packer comes from its staff picker
			LogistikEinrichtung le = new LogistikEinrichtung();
			le.TransportDienst = new Transportdienst(td.ID);
			le.TransportArt = (Transportart)le.TransportDienst.Transportarten[0];
			le.DatenbankPfad = "C:\\Paket";
			using (PersonalModul.PersonalPicker p = new PersonalModul.PersonalPicker())
			{
				p.User = Datenbank.User;
				p.PersID = 802;
				le.Packer = p.Mitarbeiter;
			}
			le.Save();
			Assert.True(le.Eingerichtet);

			LogistikEinrichtung geladen = new LogistikEinrichtung();
			Assert.True(geladen.Eingerichtet);
			Assert.Equal(802, geladen.Packer.ID);
			Assert.Equal("Packer", LogistikEinrichtung.StandardPacker().Name);
			Assert.Null(geladen.RückgabeArt);
			Assert.Null(LogistikEinrichtung.StandardRückgabeArt());
		}

		// A save that fails (here: no transport method chosen) keeps the stored setup.
		[Fact]
		public void LogistikEinrichtung_FehlgeschlagenesSpeichernBehältEinrichtung()
		{
			// A complete first save stores path and service. Then TransportArt is cleared and the
			// second Save throws. The static readers must still return the values of the first
			// save.
			Datenbank.User.Datenbankverbindung.nonquery("DELETE FROM LogistikEinrichtung");
			Transportdienst td = new Transportdienst();
			td.MatchCode = "TNT";
			td.Bezeichnung = "Express";
			td.Save();
			PersonalModul.Personal packer = new PersonalModul.Personal();
			packer.Vorname = "Pia";
			packer.Name = "Pack";
			packer.Save();
			LogistikEinrichtung le = new LogistikEinrichtung();
			le.TransportDienst = new Transportdienst(td.ID);
			le.TransportArt = (Transportart)le.TransportDienst.Transportarten[0];
			le.Packer = packer;
			le.DatenbankPfad = "C:\\Express";
			le.Save();

			le.TransportArt = null;
			// The test checks only that some exception is thrown, not its type.
			Assert.ThrowsAny<Exception>(() => le.Save());
			Assert.Equal("C:\\Express", LogistikEinrichtung.DatenPfad());
			Assert.Equal(td.ID, new LogistikEinrichtung().TransportDienst.ID);
		}

		/// <summary>
		/// The vehicle window (licensed) made as its constructor makes it: its tables, designer, layout
		/// fix, base set-up and Init; with a vehicle's ID, then the steps of the constructor the log
		/// book calls (FuhrparkFormular(int)).
		/// </summary>
		private static FuhrparkFormular FuhrparkFenster(int fahrzeugID = 0)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(FuhrparkFormular);
			FuhrparkFormular f = PPSRessourcenTests.Fenster<FuhrparkFormular>();
			// Each private field whose type lies in the schema namespace is filled from the one
			// public static field of Tables with the same type. Single throws if none or several
			// match, which stops the window from being built.
			foreach (FieldInfo tabelle in t.GetFields(alle).Where(x => x.FieldType.Namespace == "Fenvito.Dal.Schema"))
				tabelle.SetValue(f, typeof(Fenvito.Dal.Schema.Tables).GetFields().Single(x => x.FieldType == tabelle.FieldType).GetValue(null));
			// The order matters: controls exist only after InitializeComponent, and the search
			// panel and tab control passed to InitFenvitoBaseClass are read from their fields
			// afterwards.
			t.GetMethod("InitializeComponent", alle).Invoke(f, null);
			t.GetMethod("MicrosoftDesignerBugFix", alle).Invoke(f, null);
			t.GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { t.GetField("fahrzeugSuchPanel1", alle).GetValue(f), t.GetField("tcfuhrpark", alle).GetValue(f), false });
			// Init runs last, once the controls and the base set-up are in place.
			t.GetMethod("Init", alle).Invoke(f, null);
			// Without a vehicle ID the plain window is returned; the remaining steps are those of
			// the constructor that takes an ID.
			if (fahrzeugID == 0)
				return f;
			// The helper searches and then selects the list item tagged with the vehicle ID;
			// GewähltesFahrzeug, used by the edit-mode steps below, is read after this selection.
			SuchPanel suche = (SuchPanel)t.GetField("fahrzeugSuchPanel1", alle).GetValue(f);
			suche.SucheBeginnen();
			foreach (ListViewItem item in suche.ActiveListView.Items)
				if ((int)item.Tag == fahrzeugID)
					item.Selected = true;
			// QueryEditmode on the vehicle comes before Editiermodus(true), which is found on
			// FenvitoBaseForm by its single bool parameter. Then the events tab is selected and
			// the reminder list focused.
			f.GewähltesFahrzeug.QueryEditmode();
			typeof(FenvitoBaseForm).GetMethod("Editiermodus", alle, null, new[] { typeof(bool) }, null).Invoke(f, new object[] { true });
			((TabControl)t.GetField("tcfuhrpark", alle).GetValue(f)).SelectedTab = (TabPage)t.GetField("tpereignisse", alle).GetValue(f);
			((Control)t.GetField("lvErinnerung", alle).GetValue(f)).Focus();
			return f;
		}

		/// <summary>The vehicle window: a vehicle picked in its list is loaded into the mask.</summary>
		[Fact]
		public void FahrzeugImFensterWählen()
		{
			// The first vehicle makes the list hold more than one row, so the selection has to
			// pick the right vehicle. The selection alone must fill the plate box.
			Fahrzeug("K-FP 1", 0);
			Fahrzeug zweites = Fahrzeug("K-FP 2", 0);
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (FuhrparkFormular f = FuhrparkFenster())
			{
				Func<string, object> feld = name => typeof(FuhrparkFormular).GetField(name, alle).GetValue(f);
				f.Show();
				SuchPanel suche = (SuchPanel)feld("fahrzeugSuchPanel1");
				suche.SucheBeginnen();
				// The existing selection is cleared first, so selecting the second vehicle is a
				// real change of selection.
				suche.ActiveListView.SelectedItems.Clear();
				suche.ActiveListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == zweites.ID).Selected = true;
				Assert.Equal("K-FP 2", ((TextBox)feld("tbKennzeichen")).Text);
			}
		}

		/// <summary>
		/// The vehicle window as a new tenant's user makes the first vehicle, no vehicle picked in its
		/// list: Neu, plate, make, type, holder and the holder's address typed, "Fahrer ist
		/// Fremdpersonal" ticked and a number no temporary worker has typed as the driver: leaving the
		/// field is refused with the worker's note, the number kept; the second of two temporary
		/// workers typed is taken. Speichern before the place is typed is refused with the vehicle's
		/// note, then Speichern (the data tab not looked at) stores the vehicle with that address, the
		/// new vehicle's 72 months and that driver, who shows again when the vehicle is picked in the
		/// list; the session's own tenant address, which Neu shows as the holder's, stays as it was.
		/// </summary>
		[Fact]
		public void FahrzeugImFensterAnlegen()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			// Street, postcode and place are joined into one string, so the tenant address can be
			// compared before and after in a single assertion.
			Func<Anschrift, string> text = a => a.Straße + "|" + a.PLZ + "|" + a.Ort;
			string mandant = text(Datenbank.User.Mandant.Anschrift);
			PersonalModul.Leiharbeiter[] leih = PersonalModulTests.ZweiLeiharbeiter("Leih");
			using (FuhrparkFormular f = FuhrparkFenster())
			{
				Func<string, object> feld = name => typeof(FuhrparkFormular).GetField(name, alle).GetValue(f);
				PersonalModul.LeiharbeiterPicker fahrer = (PersonalModul.LeiharbeiterPicker)feld("pickerFremd");
				TextBox nummer = (TextBox)typeof(BasePicker).GetField("tbNummer", alle).GetValue(fahrer);
				// verlassen types a number into the picker's number box and raises Validating
				// through the protected OnValidating. It returns e.Cancel, so true means that
				// leaving the field was refused.
				Func<string, bool> verlassen = eingabe =>
				{
					nummer.Text = eingabe;
					System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
					typeof(Control).GetMethod("OnValidating", alle).Invoke(nummer, new object[] { e });
					return e.Cancel;
				};
				f.Show();
				SuchPanel suche = (SuchPanel)feld("fahrzeugSuchPanel1");
				suche.ActiveListView.SelectedItems.Clear();
				PPSRessourcenTests.Knopf(f, "buNeu");
				((Control)feld("tbKennzeichen")).Text = "K-FP 9";
				((Control)feld("tbMarke")).Text = "Opel";
				((Control)feld("tbTyp")).Text = "Astra";
				((Control)feld("tbHalter")).Text = "Muster GmbH";
				AnschriftsFeld halter = (AnschriftsFeld)feld("ucHalterAnschrift");
				halter.tbStraße.Text = "Hauptstr. 1";
				halter.tbPLZ.Text = "10115";
				((RadioButton)feld("rbLeiharbeiter")).Checked = true;
				// A number 1000 above the second worker's is typed. The assertion reads the typed
				// text back from fahrer.Nummer and the note from the picker's error provider,
				// combined in one string.
				Assert.True(verlassen((leih[1].Nummer + 1000).ToString()));
				Assert.Equal((leih[1].Nummer + 1000) + "|Die Leiharbeiter ID war ungültig.", fahrer.Nummer + "|" + ((ErrorProvider)typeof(BasePicker).GetField("error", alle).GetValue(fahrer)).GetError(fahrer));
				// The second worker's real number validates, and the picker then shows that
				// worker's full name.
				Assert.False(verlassen(leih[1].Nummer.ToString()));
				Assert.Equal("Leo Leih", fahrer.Bezeichnung);
				// Hinweis returns the message shown while the action ran. With the place still
				// empty, Speichern is refused with the note about the holder's address.
				Assert.Equal("Die Anschrift des Halters ist unvollständig.\nStraße PLZ und Ort müssen gesetzt sein.", FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				halter.tbOrt.Text = "Berlin";
				// Null means Speichern showed no message at all.
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				suche.SucheBeginnen();
				suche.ActiveListView.SelectedItems.Clear();
				// The new vehicle's ID is read by its plate, and the vehicle is then picked in the
				// refreshed list to check that the driver is loaded again.
				int fz = int.Parse(Datenbank.User.Datenbankverbindung.gettext("SELECT FahrzeugID FROM fahrzeug WHERE aKennzeichen='K-FP 9'"));
				suche.ActiveListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == fz).Selected = true;
				Assert.Equal(leih[1].Nummer + "|Leo Leih", fahrer.Nummer + "|" + fahrer.Leiharbeiter.VollName);
			}
			// One SQL row combines the type, the holder's street through the address join, the 72
			// depreciation months and the temporary worker's ID.
			Assert.Equal("Astra|Hauptstr. 1|72|" + leih[1].ID, Datenbank.User.Datenbankverbindung.gettext("SELECT CONCAT(f.aTyp,'|',a.aStrasse,'|',f.DauerAfA,'|',f.LeihArbID) FROM fahrzeug f JOIN anschrift a ON a.AnschriftID=f.HalterAnschriftID WHERE f.aKennzeichen='K-FP 9'"));
			// The tenant address must be unchanged, even though Neu showed it as the holder's
			// address and the holder fields were typed into.
			Assert.Equal(mandant, text(Datenbank.User.Mandant.Anschrift));
		}

		/// <summary>
		/// The trip log (licensed) made as the tests make licensed windows, then its constructor's
		/// steps in their order.
		/// </summary>
		private static FahrtenbuchFormular FahrtenbuchFenster()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(FahrtenbuchFormular);
			FahrtenbuchFormular f = PPSRessourcenTests.Fenster<FahrtenbuchFormular>();
			// feld looks on the window's own type first and falls back to FenvitoBaseForm for
			// inherited fields such as the toolbar and its buttons. methode binds handlers the
			// same way, falling back to FenvitoFormular.
			Func<string, object> feld = name => (t.GetField(name, alle) ?? typeof(FenvitoBaseForm).GetField(name, alle)).GetValue(f);
			Func<Type, string, Delegate> methode = (typ, name) => Delegate.CreateDelegate(typ, f, t.GetMethod(name, alle) ?? typeof(WindowsControlLibrary.Base.FenvitoFormular).GetMethod(name, alle));
			// FenvitoFormular's itemMenu gets a fresh context menu first, before any component
			// exists.
			typeof(WindowsControlLibrary.Base.FenvitoFormular).GetField("itemMenu", alle).SetValue(f, new ContextMenu());
			foreach (FieldInfo tabelle in t.GetFields(alle).Where(x => x.FieldType.Namespace == "Fenvito.Dal.Schema"))
				tabelle.SetValue(f, typeof(Fenvito.Dal.Schema.Tables).GetFields().Single(x => x.FieldType == tabelle.FieldType).GetValue(null));
			t.GetMethod("InitializeComponent", alle).Invoke(f, null);
			t.GetMethod("MicrosoftDesignerBugFix", alle).Invoke(f, null);
			FahrtenbuchSuchPanel suche = (FahrtenbuchSuchPanel)feld("ucsuchPanel");
			typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { suche, feld("tabControlFahrtenbuch"), false });
			// Both selection handlers go onto the search panel's list and activation onto
			// ItemActivate. The trip tab is filled on demand through the TabLoader with
			// TabFahrtLaden.
			foreach (string name in new[] { "ActiveListView_SelectedIndexChanged", "fahrtenbuchsuchpanel_ListView_SelectedIndexChanged" })
				suche.ActiveListView.SelectedIndexChanged += (EventHandler)methode(typeof(EventHandler), name);
			suche.ActiveListView.ItemActivate += (EventHandler)methode(typeof(EventHandler), "ActiveListView_ItemActivate");
			((WindowsControlLibrary.Base.TabLoader)typeof(WindowsControlLibrary.Base.FenvitoFormular).GetProperty("TabLoader", alle).GetValue(f))
				.Add((TabPage)feld("tpFahrt"), (MethodInvoker)methode(typeof(MethodInvoker), "TabFahrtLaden"));
			((ToolBarButton)feld("buNeu")).Enabled = ((ToolBarButton)feld("buBuchen")).Enabled = false;
			// Each listed button is removed and inserted again at a fixed index (6, 8, 9, 10).
			// buDrucken is then removed entirely, which leaves buPrint as the only print button,
			// and buPrint itself starts disabled.
			ToolBar leiste = (ToolBar)feld("toolBar");
			foreach (Tuple<string, int> knopf in new[] { Tuple.Create("buBuchen", 6), Tuple.Create("buErinnerung", 8), Tuple.Create("buEreignis", 9), Tuple.Create("buPrint", 10) })
			{
				leiste.Buttons.Remove((ToolBarButton)feld(knopf.Item1));
				leiste.Buttons.Insert(knopf.Item2, (ToolBarButton)feld(knopf.Item1));
			}
			leiste.Buttons.Remove((ToolBarButton)feld("buDrucken"));
			((ToolBarButton)feld("buPrint")).Enabled = false;
			// Toolbar clicks and the search panel's vehicle-chosen event are routed to the
			// window's own handlers.
			leiste.ButtonClick += (ToolBarButtonClickEventHandler)methode(typeof(ToolBarButtonClickEventHandler), "toolBar_ButtonClick");
			suche.fzGewählt += (FahrtenbuchSuchPanel.ehFzgewählt)methode(typeof(FahrtenbuchSuchPanel.ehFzgewählt), "ucsuchPanel_fzgewählt");
			// Place and postcode of both the departure and the destination address share one
			// TextChanged handler.
			AnschriftsFeld[] anschriften = { (AnschriftsFeld)feld("ucAnschVon"), (AnschriftsFeld)feld("ucAnschNach") };
			foreach (TextBox feldText in anschriften.Select(a => (TextBox)a.tbOrt).Concat(anschriften.Select(a => (TextBox)a.tbPLZ)))
				feldText.TextChanged += (EventHandler)methode(typeof(EventHandler), "tbOrt_TextChanged");
			((ComboBox)feld("cobNutzung")).Items.AddRange(NutzungsArt.GetValues());
			// The category picker is limited to fleet categories and given the user; the duration
			// fields start at zero hours and minutes.
			WindowsControlLibrary.SpecialControls.StrukturenPicker kategorie = (WindowsControlLibrary.SpecialControls.StrukturenPicker)feld("pickKategorie");
			kategorie.StrukturTyp = WindowsControlLibrary.SpecialControls.StrukturTyp.FuhrparkKategorie;
			kategorie.User = Datenbank.User;
			((NumericUpDown)feld("numDauerMin")).Value = ((NumericUpDown)feld("numDauerStd")).Value = 0;
			foreach (AnschriftsFeld anschrift in anschriften)
				anschrift.User = Datenbank.User;
			((Control)feld("gbRoute")).ContextMenu = new ContextMenu(new[] { new MenuItem("Routenliste Bearbeiten", (EventHandler)methode(typeof(EventHandler), "RoutenBearbeiten")) });
			((ToolBarButton)feld("buNeu")).DropDownMenu = new ContextMenu(new[] { new MenuItem("Reise eintragen", (EventHandler)methode(typeof(EventHandler), "ReiseEintragen")) });
			// The route group's context menu opens route editing, and Neu's drop-down menu offers
			// entering a journey.
			return f;
		}

		/// <summary>
		/// The trip log opened (its Load) for a vehicle whose driver is a temporary worker, two trips
		/// made with Neu, which presets that worker with "Fremdpersonal" ticked: the first with the box
		/// unticked and an employee typed as the driver, the second with the other of two temporary
		/// workers typed; places, times and distance entered, Speichern stores each with its driver.
		/// The window closed and opened again shows the vehicle it was closed with; the employee's trip
		/// picked in its list, then the temporary worker's trip shows him with "Fremdpersonal" ticked,
		/// and Bearbeiten and Speichern keep him as its driver.
		/// </summary>
		[Fact]
		public void FahrtenMitLeiharbeiterImFahrtenbuch()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			// The vehicle's standard driver is the first of two temporary workers, set through
			// Fremdid.
			Fahrzeug fz = Fahrzeug("K-FB 1", 1000);
			PersonalModul.Personal angestellt = new PersonalModul.Personal();
			angestellt.Vorname = "Ida";
			angestellt.Name = "Fahr";
			angestellt.Save();
			PersonalModul.Leiharbeiter[] leih = PersonalModulTests.ZweiLeiharbeiter("Fahr");
			fz.Fremdid = leih[0].ID;
			fz.Save();
			// One query lists every trip of the vehicle in departure order as staff ID, worker ID
			// and name, with empty text for a null ID; the final assertion compares the whole
			// list.
			string fahrer = "SELECT GROUP_CONCAT(CONCAT(IFNULL(PersID,''),'|',IFNULL(LeihArbID,''),'|',aFahrerVorname,' ',aFahrerName) ORDER BY DatetimeAbfahrt) FROM fahrtenbuch WHERE FahrzeugID=" + fz.ID;
			// Exceptions raised inside UI event handlers go to Application.ThreadException instead
			// of reaching the test. Collecting them lets the test fail on them at the end, and the
			// handler is removed again in finally.
			System.Collections.Generic.List<Exception> fehler = new System.Collections.Generic.List<Exception>();
			System.Threading.ThreadExceptionEventHandler melden = (s, e) => fehler.Add(e.Exception);
			Application.ThreadException += melden;
			try
			{
				// Two windows are opened in turn. The first (fenster 0) enters the trips and is
				// closed; the second checks what the reopened window shows.
				for (int fenster = 0; fenster < 2; fenster++)
					using (FahrtenbuchFormular f = FahrtenbuchFenster())
					{
						Func<string, object> feld = name => typeof(FahrtenbuchFormular).GetField(name, alle).GetValue(f);
						CheckBox fremdpersonal = (CheckBox)feld("chFremdpersonal");
						BasePicker fremd = (BasePicker)feld("pickerFremd");
						// gezeigt packs the check box state, the worker picker's visibility and
						// its shown name into one string, for compact assertions.
						Func<string> gezeigt = () => fremdpersonal.Checked + "|" + fremd.Visible + "|" + fremd.Bezeichnung;
						FahrtenbuchSuchPanel suche = (FahrtenbuchSuchPanel)feld("ucsuchPanel");
						f.Show();
						if (fenster == 1)
						{
							// The reopened window must already have the last vehicle selected,
							// without being told which one.
							Assert.Equal(fz.ID, suche.GewähltesFahrzeug?.ID);
							// The employee's trip is picked first and the worker's trip second, so
							// the final display shows that the check box is set again when
							// switching from an employee's trip.
							foreach (string spalte in new[] { "PersID", "LeihArbID" })
							{
								int fahrt = int.Parse(Datenbank.User.Datenbankverbindung.gettext("SELECT FahrtenbuchID FROM fahrtenbuch WHERE " + spalte + " IS NOT NULL AND FahrzeugID=" + fz.ID));
								suche.ActiveListView.SelectedItems.Clear();
								suche.ActiveListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == fahrt).Selected = true;
							}
							Assert.Equal("True|True|Leo Fahr", gezeigt());
							PPSRessourcenTests.Knopf(f, "buBearbeiten");
							((TextBox)feld("tbBemerkungen")).Text = "Messe";
							PPSRessourcenTests.ImFensterSpeichern(f);
							continue;
						}
						// The vehicle is chosen through the search panel's picker before the first
						// Neu. Days 2 and 3 give the two trips separate dates, so they cannot
						// overlap.
						suche.picker.Fahrzeug = fz;
						foreach (int tag in new[] { 2, 3 })
						{
							PPSRessourcenTests.Knopf(f, "buNeu");
							// Each Neu presets the vehicle's temporary worker with the box ticked.
							Assert.Equal("True|True|Lea Fahr", gezeigt());
							if (tag == 2)
								fremdpersonal.Checked = false;
							// On day 2 the box is cleared and the employee's number is typed into
							// the staff picker; on day 3 the second worker's number goes into the
							// worker picker. Validating is raised so that the picker looks the
							// number up.
							BasePicker picker = tag == 2 ? (BasePicker)feld("pickerPersonal") : fremd;
							TextBox nummer = (TextBox)typeof(BasePicker).GetField("tbNummer", alle).GetValue(picker);
							nummer.Text = (tag == 2 ? angestellt.Nummer : leih[1].Nummer).ToString();
							typeof(Control).GetMethod("OnValidating", alle).Invoke(nummer, new object[] { new System.ComponentModel.CancelEventArgs() });
							foreach (Tuple<string, string, string> a in new[] { Tuple.Create("ucAnschVon", "50667", "Köln"), Tuple.Create("ucAnschNach", "53111", "Bonn") })
							{
								((AnschriftsFeld)feld(a.Item1)).tbPLZ.Text = a.Item2;
								((AnschriftsFeld)feld(a.Item1)).tbOrt.Text = a.Item3;
							}
							((FenvitoDatePicker)feld("pickDateAbfahrt")).Value = ((FenvitoDatePicker)feld("pickDateAnkunft")).Value = new DateTime(2024, 9, tag);
							((FenvitoTimePicker)feld("pickZeitAbfahrt")).TimeSpan = new TimeSpan(8, 0, 0);
							((FenvitoTimePicker)feld("pickZeitAnkunft")).TimeSpan = new TimeSpan(9, 0, 0);
							((DecimalTextBox)feld("tbEntfernung")).Value = 30;
							((DecimalTextBox)feld("tbKmStand")).Value = 970 + 30 * tag;
							// The mileage typed is the end of each trip: 970 + 30 × 2 = 1030 and
							// 970 + 30 × 3 = 1060, that is 1000 plus 30 km per trip.
							PPSRessourcenTests.ImFensterSpeichern(f);
						}
						// The window is closed, so the second window opens after a close, and it
						// must remember the vehicle from that close.
						f.Close();
					}
			}
			finally
			{
				Application.ThreadException -= melden;
			}
			// No handler exception may have occurred. The trips must hold the employee with no
			// worker ID and then the second worker with no staff ID, in departure order.
			Assert.Empty(fehler);
			Assert.Equal(angestellt.ID + "||Ida Fahr,|" + leih[1].ID + "|Leo Fahr", Datenbank.User.Datenbankverbindung.gettext(fahrer));
		}

		/// <summary>
		/// The trip log, a vehicle picked, Drucken clicked: the report kind Fahrtenbuch taken with OK,
		/// its settings left with Abbrechen: no report window is shown and nothing is thrown.
		/// </summary>
		[Fact]
		public void FahrtenbuchberichtAbbrechen()
		{
			Fahrzeug fz = Fahrzeug("K-FB 5", 1000);
			System.Collections.Generic.List<string> gezeigt = new System.Collections.Generic.List<string>();
			using (FahrtenbuchFormular f = FahrtenbuchFenster())
			{
				f.Show();
				((FahrtenbuchSuchPanel)typeof(FahrtenbuchFormular).GetField("ucsuchPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).picker.Fahrzeug = fz;
				// Every FenvitoDialog shown without a result yet is answered: the report-kind
				// dialog with OK, any other with Abbrechen, and each type name is recorded.
				// Hinweis returning null means no message was shown while buPrint was clicked.
				Assert.Null(FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is FenvitoDialog && d.DialogResult == DialogResult.None, d =>
				{
					gezeigt.Add(d.GetType().Name);
					((Button)typeof(FenvitoDialog).GetField(d is AuswertungDlg ? "buOK" : "buAbbrechen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d)).PerformClick();
				}, () => PPSRessourcenTests.Klicken(f, "buPrint"))));
			}
			// Exactly these two dialogs appear, in this order; no report window follows the
			// cancelled settings.
			Assert.Equal(new[] { "AuswertungDlg", "AuswertungsConfigDlg" }, gezeigt);
		}

		/// <summary>
		/// The trip log's tool bar holds one Drucken, the window's own (its reports, buPrint), not the
		/// base's beside it, which prints nothing in this window.
		/// </summary>
		[Fact]
		public void FahrtenbuchHatEinenDruckenKnopf()
		{
			using (FahrtenbuchFormular f = FahrtenbuchFenster())
			{
				ToolBar leiste = (ToolBar)typeof(FenvitoBaseForm).GetField("toolBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
				// Single with a predicate fails if no button or several buttons are labelled
				// Drucken; Same checks that the one found is the window's buPrint.
				Assert.Same(typeof(FahrtenbuchFormular).GetField("buPrint", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f),
					Assert.Single(leiste.Buttons.Cast<ToolBarButton>(), b => b.Text == "Drucken"));
			}
		}

		/// <summary>
		/// The log book's Erinnerung and Ereignis open the vehicle window on the log book's vehicle
		/// (FuhrparkFormular(int), made as the tests make licensed windows, then its constructor's
		/// steps), shown: that vehicle in the mask and in edit mode, its events tab open with its
		/// event and reminder listed.
		/// </summary>
		[Fact]
		public void FuhrparkAufFahrzeugDesFahrtenbuchs()
		{
			// The extra vehicle makes sure the window picks the requested vehicle rather than the
			// only one in the list.
			Fahrzeug("K-FP 6", 0);
			Fahrzeug fz = Fahrzeug("HRO-W 17", 0);
			Ereigniss e = new Ereigniss(fz);
			e.Fahrzeugid = fz.ID;
			e.Datum = new FenvitoDate(new DateTime(2024, 3, 1));
			e.Bezeichnung = "Ölwechsel";
			e.Save();
			Erinnerung er = new Erinnerung(fz);
			er.fahrzeugID = fz.ID;
			er.erinnerung = "HU";
			er.datum = new FenvitoDate(new DateTime(2030, 1, 1));
			er.Save();
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (FuhrparkFormular f = FuhrparkFenster(fz.ID))
			{
				Func<string, object> feld = name => typeof(FuhrparkFormular).GetField(name, alle).GetValue(f);
				f.Show();
				Func<string, string> liste = name => string.Join(",", ((ListView)feld(name)).Items.Cast<ListViewItem>().Select(i => i.Text));
				// One string compares the plate, the base form's edit flag, the selected tab's
				// name and the texts of both lists.
				Assert.Equal("HRO-W 17|True|tpereignisse|Ölwechsel|HU", ((TextBox)feld("tbKennzeichen")).Text + "|" + typeof(FenvitoBaseForm).GetField("editiermodus", alle).GetValue(f)
					+ "|" + ((TabControl)feld("tcfuhrpark")).SelectedTab.Name + "|" + liste("lvEreigniss") + "|" + liste("lvErinnerung"));
			}
		}

		/// <summary>
		/// The vehicle window: a vehicle with an event picked in its list, Bearbeiten, its make
		/// changed, a search term typed in the list's search field (the list searched anew),
		/// Verwerfen answered Yes: the vehicle shows again as stored, with its event.
		/// </summary>
		[Fact]
		public void VerwerfenNachNeuerSuche()
		{
			Fahrzeug fz = Fahrzeug("K-FP 12", 0);
			Ereigniss e = new Ereigniss(fz);
			e.Fahrzeugid = fz.ID;
			e.Bezeichnung = "Reifenwechsel";
			e.Save();
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (FuhrparkFormular f = FuhrparkFenster())
			{
				Func<string, object> feld = name => typeof(FuhrparkFormular).GetField(name, alle).GetValue(f);
				f.Show();
				SuchPanel suche = (SuchPanel)feld("fahrzeugSuchPanel1");
				suche.SucheBeginnen();
				suche.ActiveListView.SelectedItems.Clear();
				suche.ActiveListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == fz.ID).Selected = true;
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				((Control)feld("tbMarke")).Text = "Opel";
				((TextBox)typeof(FahrzeugSuchPanel).GetField("tbSuchbegriff", alle).GetValue(suche)).Text = "K-FP";
				// Typing a search term makes the panel search again while the vehicle is being
				// edited. Verwerfen then asks for confirmation, which is answered Yes in the
				// message box.
				FenvitoTests.MitAntwort(d => d.GetType().Name == "MessageBoxForm" && d.DialogResult == DialogResult.None, d => d.DialogResult = DialogResult.Yes,
					() => PPSRessourcenTests.Knopf(f, "buVerwerfen"));
				// The make must be back to the stored value and the event list filled again.
				Assert.Equal("VW|Reifenwechsel", ((Control)feld("tbMarke")).Text + "|" + string.Join(",", ((ListView)feld("lvEreigniss")).Items.Cast<ListViewItem>().Select(i => i.Text)));
			}
		}

		/// <summary>
		/// The vehicle window: a vehicle picked in its list, Bearbeiten, a cost event added through the
		/// event list's "Neu" (EreignissDlg): OK with the cost typed as "abc" is refused, the dialog stays
		/// open and the field shows the note; with 119 OK closes it and the event is stored with it.
		/// </summary>
		[Fact]
		public void EreignisImFensterErfassen()
		{
			Fahrzeug fz = Fahrzeug("K-FP 5", 0);
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			// schritt counts how often the dialog handler runs. The first pass types an invalid
			// cost and clicks OK; OK is refused and the dialog stays shown, so the handler runs a
			// second time, reads the note and types 119.
			int schritt = 0;
			string hinweis = null;
			using (FuhrparkFormular f = FuhrparkFenster())
			{
				Func<string, object> feld = name => typeof(FuhrparkFormular).GetField(name, alle).GetValue(f);
				f.Show();
				SuchPanel suche = (SuchPanel)feld("fahrzeugSuchPanel1");
				suche.SucheBeginnen();
				suche.ActiveListView.SelectedItems.Clear();
				suche.ActiveListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == fz.ID).Selected = true;
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				Assert.Null(FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is EreignissDlg, d =>
				{
					Func<string, Control> dfeld = name => (Control)typeof(EreignissDlg).GetField(name, alle).GetValue(d);
					Button ok = (Button)typeof(FenvitoDialog).GetField("buOK", alle).GetValue(d);
					if (schritt++ == 0)
					{
						((FenvitoDatePicker)dfeld("pickDatum")).FenvitoValue = new FenvitoDate(new DateTime(2024, 3, 1));
						dfeld("tbBezeichnung").Text = "Inspektion";
						dfeld("tbKosten").Text = "abc";
						ok.PerformClick();
						return;
					}
					// The error provider field may be null, hence the ?. operator; the note is
					// read before the text is corrected.
					hinweis = ((ErrorProvider)typeof(FenvitoTextBox).GetField("error", alle).GetValue(dfeld("tbKosten")))?.GetError(dfeld("tbKosten"));
					dfeld("tbKosten").Text = "119";
					ok.PerformClick();
				}, () => ((EditableListView)feld("lvEreigniss")).MiNeu.PerformClick())));
			}
			// The stored cost shows four decimal places, as the column returns it.
			Assert.Equal("Inspektion|119.0000", Datenbank.User.Datenbankverbindung.gettext("SELECT GROUP_CONCAT(CONCAT(aBezeichnung,'|',fpKosten)) FROM Fahrzeugereignisse WHERE FahrzeugID=" + fz.ID));
			Assert.Equal("Bitte geben Sie eine gültige Zahl ein.", hinweis);
		}

		/// <summary>
		/// The vehicle window: a vehicle picked in its list, Bearbeiten, Insert in the reminders list:
		/// the reminder dialog (ErinnerungsDlg), a reminder at 15000 km entered, OK stores it; Speichern,
		/// and the vehicle picked again lists it (its reminders read again, a mileage reminder has no date).
		/// </summary>
		[Fact]
		public void ErinnerungImFensterErfassen()
		{
			Fahrzeug fz = Fahrzeug("K-FP 7", 0);
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (FuhrparkFormular f = FuhrparkFenster())
			{
				Func<string, object> feld = name => typeof(FuhrparkFormular).GetField(name, alle).GetValue(f);
				f.Show();
				SuchPanel suche = (SuchPanel)feld("fahrzeugSuchPanel1");
				suche.SucheBeginnen();
				// wählen clears the selection and picks the vehicle again; after Speichern it
				// makes the window read the reminders anew.
				Action wählen = () =>
				{
					suche.ActiveListView.SelectedItems.Clear();
					suche.ActiveListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == fz.ID).Selected = true;
				};
				wählen();
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				EditableListView liste = (EditableListView)feld("lvErinnerung");
				// The Insert key is sent to the reminder list through the protected OnKeyDown,
				// which opens the reminder dialog.
				Assert.Null(FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is ErinnerungsDlg, d =>
				{
					Func<string, Control> dfeld = name => (Control)typeof(ErinnerungsDlg).GetField(name, alle).GetValue(d);
					dfeld("tbKmStand").Text = "15000";
					dfeld("tbErinnerung").Text = "Inspektion";
					((Button)typeof(FenvitoDialog).GetField("buOK", alle).GetValue(d)).PerformClick();
				}, () => typeof(Control).GetMethod("OnKeyDown", alle).Invoke(liste, new object[] { new KeyEventArgs(Keys.Insert) }))));
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				wählen();
				Assert.Equal("Inspektion", Assert.Single(liste.Items.Cast<ListViewItem>()).Text);
			}
			// No date is stored (shown as "-" through IFNULL); the row holds 15000 km and kind 1,
			// the kind the mileage reminders use.
			Assert.Equal("Inspektion|-|15000.0000|1", Datenbank.User.Datenbankverbindung.gettext("SELECT CONCAT_WS('|',aErinnerung,IFNULL(dateErinnerungsdatum,'-'),fpKmStand,eArt) FROM Fahrzeugerinnerung WHERE FahrzeugID=" + fz.ID));
		}

		/// <summary>
		/// The vehicle window, a vehicle picked, Bearbeiten, Insert in the reminders list:
		/// the reminder dialog (ErinnerungsDlg) shown, "HU" with no km, OK: its check throws; the program's
		/// error handler, hooked as Main hooks it, shows "Sie müssen einen Km Stand eingeben." once and the
		/// dialog is still shown with "HU"; 50000 km, OK: it closes and the reminder is stored.
		/// </summary>
		[Fact]
		public void AbgelehnteErinnerungLässtDialogOffen()
		{
			Fahrzeug fz = Fahrzeug("K-FP 8", 0);
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			var meldungen = new System.Collections.Generic.List<string>();
			string offen = null;
			int schritt = 0;
			Form dialog = null;
			// The program's own static ThreadException handler is bound from MainWindow, so the
			// exception from the dialog's check is shown as a message box, the same way Main's
			// hooked handler shows it.
			System.Threading.ThreadExceptionEventHandler programm = (System.Threading.ThreadExceptionEventHandler)Delegate.CreateDelegate(
				typeof(System.Threading.ThreadExceptionEventHandler), typeof(MainWindow).GetMethod("Application_ThreadException", BindingFlags.NonPublic | BindingFlags.Static));
			Application.ThreadException += programm;
			try
			{
				using (FuhrparkFormular f = FuhrparkFenster())
				{
					Func<string, object> feld = name => typeof(FuhrparkFormular).GetField(name, alle).GetValue(f);
					f.Show();
					SuchPanel suche = (SuchPanel)feld("fahrzeugSuchPanel1");
					suche.SucheBeginnen();
					suche.ActiveListView.SelectedItems.Clear();
					suche.ActiveListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == fz.ID).Selected = true;
					PPSRessourcenTests.Knopf(f, "buBearbeiten");
					EditableListView liste = (EditableListView)feld("lvErinnerung");
					// one step a tick of the shown dialog: the second comes only while it is still shown
					FenvitoTests.MitAntwort(d => d is ErinnerungsDlg, d =>
					{
						Func<string, Control> dfeld = name => (Control)typeof(ErinnerungsDlg).GetField(name, alle).GetValue(d);
						Button ok = (Button)typeof(FenvitoDialog).GetField("buOK", alle).GetValue(d);
						dialog = d;
						// okKlicken clicks OK while a nested MitAntwort catches message boxes,
						// stores their text from msgbox_text and closes them.
						Action okKlicken = () => FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm",
							m => { meldungen.Add((string)m.GetType().GetField("msgbox_text", alle).GetValue(m)); m.Close(); }, ok.PerformClick);
						// Pass 1 types only the description, so OK fails for lack of km. Pass 2
						// records the description still shown and adds 50000 km. A third pass
						// would mean the dialog stayed open, and hiding it ends the wait; the
						// assertion on schritt rules that case out.
						if (++schritt == 1)
						{
							dfeld("tbErinnerung").Text = "HU";
							okKlicken();
						}
						else if (schritt == 2)
						{
							offen = dfeld("tbErinnerung").Text;
							dfeld("tbKmStand").Text = "50000";
							okKlicken();
						}
						else
							d.Hide();
					}, () => typeof(Control).GetMethod("OnKeyDown", alle).Invoke(liste, new object[] { new KeyEventArgs(Keys.Insert) }));
				}
			}
			finally
			{
				Application.ThreadException -= programm;
				// the window leaves the dialog to the collector: Mono's finalizer would lay it out again, its
				// fonts gone, for the message box it owns, and fail the run's end
				dialog?.Dispose();
			}
			// Exactly one message must have appeared, and it must be the note about the missing km
			// value.
			Assert.Equal("Sie müssen einen Km Stand eingeben.", Assert.Single(meldungen));
			Assert.Equal("HU", offen);
			Assert.Equal(2, schritt);
			Assert.Equal("HU|-|50000.0000|1", Datenbank.User.Datenbankverbindung.gettext("SELECT CONCAT_WS('|',aErinnerung,IFNULL(dateErinnerungsdatum,'-'),fpKmStand,eArt) FROM Fahrzeugerinnerung WHERE FahrzeugID=" + fz.ID));
		}

		/// <summary>
		/// Saving the settings window without a packer (the licensed window made without its
		/// constructors, on its fields; the edit mode taken): nothing is saved and it stays in edit mode.
		/// </summary>
		[Fact]
		public void LogistikEinrichtung_OhnePackerNichtGespeichert()
		{
			Datenbank.User.Datenbankverbindung.nonquery("DELETE FROM LogistikEinrichtung");
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			Type t = typeof(LogistikEinrichtungFromular);
			// The window is created without running any constructor. Its finalizer is suppressed
			// because the object is only partly built, and Form's parameterless constructor is
			// then run on the instance so the base control state exists before
			// InitializeComponent.
			LogistikEinrichtungFromular f = (LogistikEinrichtungFromular)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
			GC.SuppressFinalize(f);
			typeof(System.Windows.Forms.Form).GetConstructor(Type.EmptyTypes).Invoke(f, null);
			t.GetMethod("InitializeComponent", alle).Invoke(f, null);
			LogistikEinrichtung le = new LogistikEinrichtung();
			// SetModified marks the setup as changed; the setup is then placed in the window's
			// einrichtung field, where Speichern reads it.
			le.SetModified();
			t.GetField("einrichtung", alle).SetValue(f, le);

			// The flag starts as true, so the assertion below shows that Speichern itself returned
			// false.
			bool gespeichert = true;
			Assert.Equal("Ohne Packer kann die Einrichtung nicht gespeichert werden.", FenvitoTests.Hinweis(() => gespeichert = (bool)t.GetMethod("Speichern", alle).Invoke(f, null)));
			Assert.False(gespeichert);
			// The table was cleared at the start, so a count of 0 proves that nothing was written.
			Assert.Equal("0", Datenbank.User.Datenbankverbindung.gettext("SELECT COUNT(*) FROM LogistikEinrichtung"));
		}

		/// <summary>The trip window (licensed) made as the tests make licensed windows, then its constructor's steps.</summary>
		private static ReiseFormular ReiseFenster()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(ReiseFormular);
			ReiseFormular f = PPSRessourcenTests.Fenster<ReiseFormular>();
			Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
			// The two schema tables are set by field name here, not by the type-matching loop used
			// in the other window helpers.
			t.GetField("reitab", alle).SetValue(f, Fenvito.Dal.Schema.Tables.Fahrtenbuchreise);
			t.GetField("reizutab", alle).SetValue(f, Fenvito.Dal.Schema.Tables.Fahrtenbuchreisezuordnung);
			t.GetMethod("InitializeComponent", alle).Invoke(f, null);
			// The move-up and move-down menu items get their click handlers and are added to the
			// journey list's context menu once the components exist.
			foreach (string menü in new[] { "miHoch", "miRunter" })
			{
				((MenuItem)feld(menü)).Click += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod(menü + "_Click", alle));
				((EditableListView)feld("lvFahrten")).ContextMenu.MenuItems.Add((MenuItem)feld(menü));
			}
			t.GetMethod("MicrosoftDesignerBugFix", alle).Invoke(f, null);
			// The base set-up runs first. The journey tab is then filled on demand through
			// tpReiseLaden, and list selection and activation are wired last.
			typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { feld("ucSuchPanel"), feld("TabControl"), false });
			((WindowsControlLibrary.Base.TabLoader)typeof(WindowsControlLibrary.Base.FenvitoFormular).GetProperty("TabLoader", alle).GetValue(f))
				.Add((TabPage)feld("tpReise"), (MethodInvoker)Delegate.CreateDelegate(typeof(MethodInvoker), f, t.GetMethod("tpReiseLaden", alle)));
			ListView liste = ((ReiseSuchPanel)feld("ucSuchPanel")).ActiveListView;
			liste.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, typeof(WindowsControlLibrary.Base.FenvitoFormular).GetMethod("ActiveListView_SelectedIndexChanged", alle));
			liste.ItemActivate += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("ActiveListView_ItemActivate", alle));
			return f;
		}

		/// <summary>
		/// A trip made in the trip window as its user makes it: Neu shows an empty trip without
		/// extra time, the number and name entered, saved by Speichern.
		/// </summary>
		[Fact]
		public void ReiseImFensterAnlegen()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (ReiseFormular f = ReiseFenster())
			{
				Func<string, object> feld = name => typeof(ReiseFormular).GetField(name, alle).GetValue(f);
				// Neu and Speichern are called directly by reflection instead of through toolbar
				// buttons; Speichern returns true when it has stored the trip.
				typeof(ReiseFormular).GetMethod("Neu", alle).Invoke(f, null);
				((TextBox)feld("tbNummer")).Text = "R-17";
				((TextBox)feld("tbName")).Text = "Messe Hannover";
				Assert.True((bool)typeof(ReiseFormular).GetMethod("Speichern", alle).Invoke(f, null));
			}
			// TIME_FORMAT shows the stored extra time as hours and minutes, and 00:00 is expected.
			Assert.Equal("Messe Hannover|00:00", Datenbank.User.Datenbankverbindung.gettext("SELECT CONCAT(aReiseName,'|',TIME_FORMAT(DatetimeAufschlag,'%H:%i')) FROM Fahrtenbuchreise WHERE aNummer='R-17'"));
		}

		/// <summary>
		/// Journeys added to a saved trip in edit mode in the trip window, shown: the Insert key in
		/// its journey list adds one (a new journey in the dialogs, Hamburg to Bremen, 120 km), and
		/// so does a double click on that journey's row (the list's action Neu); each is stored.
		/// </summary>
		[Fact]
		public void FahrtenImReisefensterHinzufügen()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (ReiseFormular f = ReiseFenster())
			{
				// This feld also takes the object it reads from, so it serves both the window and
				// the dialogs; public fields are found as well.
				Func<object, string, object> feld = (o, name) => o.GetType().GetField(name, alle | BindingFlags.Public).GetValue(o);
				EditableListView fahrten = (EditableListView)feld(f, "lvFahrten");
				// neueFahrt answers both dialogs. In AltOderNeuDlg it chooses a new journey; in
				// the journey dialog it sets 120 km, the third usage entry and both addresses.
				// Either way it closes with OK.
				Action<Form> neueFahrt = d =>
				{
					if (d is AltOderNeuDlg)
						((RadioButton)feld(d, "rbNeu")).Checked = true;
					else
					{
						((DecimalTextBox)feld(d, "tbEntfernung")).Value = 120;
						((ComboBox)feld(d, "cobNutzung")).SelectedIndex = 2;
						foreach (string[] a in new[] { new[] { "ucAnschriftVon", "20095", "Hamburg" }, new[] { "ucAnschriftNach", "28195", "Bremen" } })
						{
							((AnschriftsFeld)feld(d, a[0])).tbPLZ.Text = a[1];
							((AnschriftsFeld)feld(d, a[0])).tbOrt.Text = a[2];
						}
					}
					d.DialogResult = DialogResult.OK;
				};
				f.Show();
				// The trip is created and saved first, and Bearbeiten then enters edit mode, so
				// the journeys are added to a stored trip.
				PPSRessourcenTests.Knopf(f, "buNeu");
				((TextBox)feld(f, "tbNummer")).Text = "R-53";
				((TextBox)feld(f, "tbName")).Text = "Hafenrunde";
				PPSRessourcenTests.Knopf(f, "buSpeichern");
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				FenvitoTests.MitAntwort(d => d is AltOderNeuDlg || d is NeueFahrtBearbeitenDlg, neueFahrt,
					() => typeof(Control).GetMethod("OnKeyDown", alle).Invoke(fahrten, new object[] { new KeyEventArgs(Keys.Insert) }));
				// Before the double click exactly one row carries a Tag, the journey just added;
				// double-clicking that row runs the list's Neu action.
				FenvitoTests.MitAntwort(d => d is AltOderNeuDlg || d is NeueFahrtBearbeitenDlg, neueFahrt,
					() => PPSRessourcenTests.Doppelklick(fahrten, fahrten.Items.Cast<ListViewItem>().Single(i => i.Tag != null).Index));
				Assert.Equal(3, fahrten.Items.Count);
			}
			// Both journeys must be stored for trip R-53, each with 120 km.
			Assert.Equal("2", Datenbank.User.Datenbankverbindung.gettext("SELECT COUNT(*) FROM Fahrtenbuchreisezuordnung z JOIN Fahrtenbuchreise r ON r.ReiseID=z.ReiseID WHERE r.aNummer='R-53' AND z.fpEntfernung=120"));
		}

		/// <summary>
		/// A delivery term made in its window (licensed; made as the tests make licensed windows, then
		/// its constructor's steps) as its user makes it: after Neu and the code and description
		/// entered, Speichern is offered and stores the term.
		/// </summary>
		[Fact]
		public void LieferbedingungImFensterAnlegen()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (LieferbedingungsFormular f = PPSRessourcenTests.Fenster<LieferbedingungsFormular>())
			{
				Func<string, object> feld = name => typeof(LieferbedingungsFormular).GetField(name, alle).GetValue(f);
				// Only InitializeComponent and the base set-up are replayed before Neu.
				typeof(LieferbedingungsFormular).GetMethod("InitializeComponent", alle).Invoke(f, null);
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { feld("ucSuchPanel"), feld("tcLieferbedingung"), false });
				typeof(LieferbedingungsFormular).GetMethod("Neu", alle).Invoke(f, null);
				((TextBox)feld("tbCode")).Text = "DAP";
				((TextBox)feld("tbBeschreibung")).Text = "Geliefert benannter Ort";
				// The Speichern button must be enabled after typing, which shows that the window
				// registered the change.
				Assert.True(((ToolBarButton)typeof(FenvitoBaseForm).GetField("buSpeichern", alle).GetValue(f)).Enabled);
				Assert.True((bool)typeof(LieferbedingungsFormular).GetMethod("Speichern", alle).Invoke(f, null));
			}
			Assert.Equal("Geliefert benannter Ort", Datenbank.User.Datenbankverbindung.gettext("SELECT aBeschreibung FROM Lieferbedingung WHERE aCode='DAP'"));
		}

		/// <summary>
		/// The delivery terms', Intrastat reports' and Intrastat goods numbers'
		/// windows (licensed; made as the tests make licensed windows, then their constructors'
		/// steps), shown, each with two records made with Neu and Speichern: the first picked,
		/// Bearbeiten, a field changed, the second picked and the save question answered Yes: the
		/// change is stored and the second record shown (Speichern searches anew, which empties the list).
		/// </summary>
		[Fact]
		public void HandelsfensterÄndernUndAndereZeileWählen()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			// Feld reads a private field by name. Auf calls the first private method with that
			// name and that number of arguments, so overloads are distinguished only by their
			// count.
			object Feld(object f, string name) => f.GetType().GetField(name, alle).GetValue(f);
			void Auf(object f, string name, params object[] a) => f.GetType().GetMethods(alle).First(m => m.Name == name && m.GetParameters().Length == a.Length).Invoke(f, a);
			// the window's constructor steps, shown; Neu, the field typed, Speichern, twice; the first
			// changed, the second picked with Yes: the change stored (in the table's column), the second shown
			void Prüfen(FenvitoBaseForm f, string reiter, bool suche, string feld, string tabelle, string spalte)
			{
				Auf(f, "InitializeComponent");
				SuchPanel p = (SuchPanel)Feld(f, "ucSuchPanel");
				// The suche flag is passed as the third argument of InitFenvitoBaseClass;
				// selection and activation handlers are wired, and SetEditable is called with
				// false before the window is shown.
				Auf(f, "InitFenvitoBaseClass", p, Feld(f, reiter), suche);
				p.ActiveListView.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, f.GetType().GetMethod("ListView_SelectedIndexChanged", alle));
				p.ActiveListView.ItemActivate += delegate { Auf(f, "Bearbeiten"); };
				Auf(f, "SetEditable", Feld(f, reiter), false);
				f.Show();
				Control text = (Control)Feld(f, feld);
				// Two records are made with Neu, typing and Speichern, and none of these steps may
				// show a message.
				foreach (string name in new[] { "Z57-1", "Z57-2" })
				{
					PPSRessourcenTests.Knopf(f, "buNeu");
					text.Text = name;
					Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				}
				// zeile finds the single row that has any sub-item equal to the given text.
				Func<string, ListViewItem> zeile = name => p.ActiveListView.Items.Cast<ListViewItem>().Single(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text == name));
				p.ActiveListView.SelectedItems.Clear();
				zeile("Z57-1").Selected = true;
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				text.Text = "Z57-G";
				p.ActiveListView.SelectedItems.Clear();
				// With an unsaved change, selecting another row raises the save question;
				// answering Yes saves the change and shows the second row.
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == DialogResult.None, m => m.DialogResult = DialogResult.Yes, () => zeile("Z57-2").Selected = true);
				Assert.Equal("Z57-2", text.Text);
				// Exactly one row must hold the changed value in the given table and column.
				Assert.Equal("1", Datenbank.User.Datenbankverbindung.gettext("SELECT COUNT(*) FROM " + tabelle + " WHERE " + spalte + "='Z57-G'"));
			}
			// The three windows differ in their tab control, the suche flag, the field typed and
			// the table and column checked; only the goods-numbers window passes true.
			using (LieferbedingungsFormular f = PPSRessourcenTests.Fenster<LieferbedingungsFormular>())
				Prüfen(f, "tcLieferbedingung", false, "tbCode", "Lieferbedingung", "aCode");
			using (IntrastatFormular f = PPSRessourcenTests.Fenster<IntrastatFormular>())
				Prüfen(f, "tcMeldung", false, "tbBemerkungen", "IntrastatMeldungen", "aBemerkungen");
			using (IntrastatWarenNrFormular f = PPSRessourcenTests.Fenster<IntrastatWarenNrFormular>())
				Prüfen(f, "tcWarenNr", true, "tbWarenNummer", "IntrastatWarenNummern", "aWarenNummer");
		}
	}
}
