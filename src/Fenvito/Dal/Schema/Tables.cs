/*
 * Holds one shared instance of each table listed here, created by static field initializers in the
 * order written when Tables is first used. Each TableColumn keeps a reference to the table that
 * made it, so columns read through these fields qualify themselves with that table's name. A
 * condition built from two of them pairs two of these instances. A table constructor that threw
 * would make every later use of Tables fail with a TypeInitializationException.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// The tables of the tenant database.
	/// </summary>
	public static class Tables
	{
		/// <summary>
		/// StringKey's base key is "StringKeyID", which matches its StringKeyID column;
		/// SprachString and MandantenSprache keep the base keys "SprachStringID" and
		/// "MandantenSpracheID".
		/// </summary>
		public static readonly StringkeyTable Stringkey = new StringkeyTable();
		public static readonly SprachstringTable Sprachstring = new SprachstringTable();
		public static readonly MandantenspracheTable Mandantensprache = new MandantenspracheTable();
		/// <summary>
		/// UStPositionen names only its Jahr column, as a TableColumn, so it can be compared with
		/// an int in a Where condition.
		/// </summary>
		public static readonly UstpositionenTable Ustpositionen = new UstpositionenTable();
		/// <summary>
		/// Ort and Land both have a LandID column, but both are plain Column objects, so the pair
		/// can't be compared with the TableColumn operators.
		/// </summary>
		public static readonly OrtTable Ort = new OrtTable();
		public static readonly LandTable Land = new LandTable();
		public static readonly BundeslandTable Bundesland = new BundeslandTable();
		/// <summary>
		/// Kontaktadressen and Kontaktadressenbild both override the key to "KontakteID", while
		/// KontakteTable keeps the base "kontakteID".
		/// </summary>
		public static readonly KontaktadressenTable Kontaktadressen = new KontaktadressenTable();
		public static readonly KontaktadressenbildTable Kontaktadressenbild = new KontaktadressenbildTable();
		public static readonly AnredeTable Anrede = new AnredeTable();
		/// <summary>
		/// Projekte keys on "ProjektID", the name that Projekthistoriezuordnung and
		/// Projektressourcen use for their TableColumn ProjektID.
		/// </summary>
		public static readonly ProjekteTable Projekte = new ProjekteTable();
		public static readonly ProjekthistoriezuordnungTable Projekthistoriezuordnung = new ProjekthistoriezuordnungTable();
		public static readonly AufgabenTable Aufgaben = new AufgabenTable();
		public static readonly AufgabenhistoryzuordnungTable Aufgabenhistoryzuordnung = new AufgabenhistoryzuordnungTable();
		/// <summary>
		/// Skripte's ProfilID column carries the name of Profile's key, "ProfilID".
		/// </summary>
		public static readonly ProfileTable Profile = new ProfileTable();
		public static readonly SkripteTable Skripte = new SkripteTable();
		public static readonly FeldzuordnungTable Feldzuordnung = new FeldzuordnungTable();
		/// <summary>
		/// Kunden and Kundenkategorienzuordnung each have a KundenID column; Kunden keeps the base
		/// key "kundenID".
		/// </summary>
		public static readonly KundenTable Kunden = new KundenTable();
		public static readonly LieferantenartikelstammTable Lieferantenartikelstamm = new LieferantenartikelstammTable();
		public static readonly BestellungartikelpositionenTable Bestellungartikelpositionen = new BestellungartikelpositionenTable();
		public static readonly BasisartikelTable Basisartikel = new BasisartikelTable();
		public static readonly FertigungsauftragTable Fertigungsauftrag = new FertigungsauftragTable();
		public static readonly FertigungsauftragpositionzeiterfassungTable Fertigungsauftragpositionzeiterfassung = new FertigungsauftragpositionzeiterfassungTable();
		public static readonly LagereinzelobjekteTable Lagereinzelobjekte = new LagereinzelobjekteTable();
		public static readonly ArtikeldokumenteTable Artikeldokumente = new ArtikeldokumenteTable();
		public static readonly RabatteTable Rabatte = new RabatteTable();
		/// <summary>
		/// Varianten's VariantenID name also appears in Lieferantenartikelstamm, Lagereinzelobjekte
		/// and Rabatte, each time as a plain Column.
		/// </summary>
		public static readonly VariantenTable Varianten = new VariantenTable();
		public static readonly ArtikeloptionTable Artikeloption = new ArtikeloptionTable();
		public static readonly KundenkategorienzuordnungTable Kundenkategorienzuordnung = new KundenkategorienzuordnungTable();
		/// <summary>
		/// Termine's key is its own TableColumn TerminID, so every read gives the same instance;
		/// its TeilnehmerID is a plain Column, like Kontakte's.
		/// </summary>
		public static readonly TermineTable Termine = new TermineTable();
		/// <summary>
		/// Projektstunden.ProjektRessourcenID == Projektressourcen.ProjektRessourcenID qualifies
		/// each side by its own instance here: "projektstunden.…" and "projektressourcen.…".
		/// </summary>
		public static readonly ProjektressourcenTable Projektressourcen = new ProjektressourcenTable();
		public static readonly ProjektstundenTable Projektstunden = new ProjektstundenTable();
		public static readonly KontakteTable Kontakte = new KontakteTable();
		public static readonly KundendokumenteTable Kundendokumente = new KundendokumenteTable();
		public static readonly AnsprechpartnerTable Ansprechpartner = new AnsprechpartnerTable();
		public static readonly EinkaufbelegTable Einkaufbeleg = new EinkaufbelegTable();
		public static readonly BuchungTable Buchung = new BuchungTable();
		public static readonly AnschriftTable Anschrift = new AnschriftTable();
		public static readonly FahrtenbuchTable Fahrtenbuch = new FahrtenbuchTable();
		public static readonly FahrtenbuchreiseTable Fahrtenbuchreise = new FahrtenbuchreiseTable();
		public static readonly FahrtenbuchreisezuordnungTable Fahrtenbuchreisezuordnung = new FahrtenbuchreisezuordnungTable();
		public static readonly FahrzeugTable Fahrzeug = new FahrzeugTable();
		public static readonly FahrzeugdokumenteTable Fahrzeugdokumente = new FahrzeugdokumenteTable();
		public static readonly FahrzeugereignisseTable Fahrzeugereignisse = new FahrzeugereignisseTable();
		public static readonly FahrzeugerinnerungTable Fahrzeugerinnerung = new FahrzeugerinnerungTable();
		public static readonly FahrzeugrouteTable Fahrzeugroute = new FahrzeugrouteTable();
		/// <summary>
		/// Leiharbeiter and Personal key on "LeihArbID" and "PersID", the names of
		/// Projektressourcen's LeihArbID and PersID TableColumns; their own columns are plain
		/// Column objects.
		/// </summary>
		public static readonly LeiharbeiterTable Leiharbeiter = new LeiharbeiterTable();
		public static readonly PersonalTable Personal = new PersonalTable();
		/// <summary>
		/// Transportdienste keys on "glTransportdienstID", a column name Transportarten also has;
		/// Transportarten keys on "glTransportartenID".
		/// </summary>
		public static readonly TransportdiensteTable Transportdienste = new TransportdiensteTable();
		public static readonly TransportartenTable Transportarten = new TransportartenTable();
		/// <summary>
		/// Mandant and Waehrung declare no columns and keep the base keys "MandantID" and
		/// "WaehrungID".
		/// </summary>
		public static readonly MandantTable Mandant = new MandantTable();
		public static readonly WaehrungTable Waehrung = new WaehrungTable();
		public static readonly EdifactmessageTable Edifactmessage = new EdifactmessageTable();
		public static readonly EdifactsegmentTable Edifactsegment = new EdifactsegmentTable();
		public static readonly EdifactqualifierTable Edifactqualifier = new EdifactqualifierTable();
		public static readonly EdifactprofilTable Edifactprofil = new EdifactprofilTable();
		public static readonly EdifactschnittstelleTable Edifactschnittstelle = new EdifactschnittstelleTable();
		public static readonly SchnittstellendefinitionTable Schnittstellendefinition = new SchnittstellendefinitionTable();
		public static readonly EdifacttransaktionenTable Edifacttransaktionen = new EdifacttransaktionenTable();
		public static readonly EdifactnachrichtenTable Edifactnachrichten = new EdifactnachrichtenTable();
		public static readonly EdifactgruppenTable Edifactgruppen = new EdifactgruppenTable();
		public static readonly EinkaufartikelpositionenTable Einkaufartikelpositionen = new EinkaufartikelpositionenTable();
		/// <summary>
		/// Kassenblatt declares only TableColumns and keeps the base key "kassenblattID".
		/// </summary>
		public static readonly KassenblattTable Kassenblatt = new KassenblattTable();
		public static readonly KalkaggrundlagenTable Kalkaggrundlagen = new KalkaggrundlagenTable();
		public static readonly KalkresgrundlagenTable Kalkresgrundlagen = new KalkresgrundlagenTable();
		public static readonly KalkbggrundlagenTable Kalkbggrundlagen = new KalkbggrundlagenTable();
		public static readonly KalkmatgrundlagenTable Kalkmatgrundlagen = new KalkmatgrundlagenTable();
		public static readonly KalkflgrundlagenTable Kalkflgrundlagen = new KalkflgrundlagenTable();
		public static readonly KalkekpTable Kalkekp = new KalkekpTable();
		public static readonly KalkulationTable Kalkulation = new KalkulationTable();
		/// <summary>
		/// Techposition declares no columns and keys on "PositionID".
		/// </summary>
		public static readonly TechpositionTable Techposition = new TechpositionTable();
		public static readonly FremdleistungtechposzuoTable Fremdleistungtechposzuo = new FremdleistungtechposzuoTable();
		public static readonly FremdleistungTable Fremdleistung = new FremdleistungTable();
		public static readonly FertigungsauftragspositionsrueckmeldungTable Fertigungsauftragspositionsrueckmeldung = new FertigungsauftragspositionsrueckmeldungTable();
	}
}
