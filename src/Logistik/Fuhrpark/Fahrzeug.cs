using System;
using Fenvito.Base;
using Fenvito.Dal;
using Benutzerverwaltung;
using Logistik.Tools;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Dal.Schema;
using Fenvito.Globalization;

namespace Logistik.Fuhrpark
{
	/// <summary>
	/// Fleet vehicle record. Load and save map every field to the Fahrzeug table; a value of -1 or
	/// 0 in a link field means "no link" and is stored as NULL.
	/// </summary>
	public class Fahrzeug : FenvitoLockableDatenklasse
	{
		/// <summary>
		/// Diese Klasse stellt ein Fahrzeug dar.
		/// </summary>
          private WindowsControlLibrary.DB_Connection dbConn;

		private string stdRouteVon = "";
		private string stdRoute = "";
		private string stdRouteNach = "";
		private string stdFahrerName = "";
		private string stdFahrerVorname = "";
          private string fahrzeugnr = "";
          private string marke = "";
          private string typ = "";
          private string kennzeichen = "";
          private string halterName = "";
          private string versicherungsnehmer = "";
          private string kfzBriefnummer = "";
          private string fahrgestellnummer = "";
          private string motornummer = "";
          private string reifengrösse = "";
		private string währung = "";

          private int leistungPs;
          private int hubraumCcm;
		private WindowsControlLibrary.Anschrift anschriftHalter;
		private decimal anfangsKm;
		private decimal listenpreis;
		private decimal anschaffungspreis;
		/// <summary>
		/// -1 means no internal driver. Together with fremdid, at most one of the two drivers may
		/// be set when saving.
		/// </summary>
		private int personalid = -1;
		private int fremdid = -1;
          private int stdNutzung;
          private int kategorieid;
          private int kraftstoff;
		private FahrzeugImage image;
		/// <summary>
		/// -1 means no supplier. A new vehicle starts at -1 here, and loading turns a stored 0 or
		/// NULL into -1.
		/// </summary>
		private int lieferantenid;
		private int anlagegutid;
		private string doctext = "";
		private decimal ust;
		private decimal ustvorabzug;
		private short isleasing;
		private WindowsControlLibrary.FenvitoDate beginnafa;
		private int dauerafa;

		private readonly FahrzeugTable table = Tables.Fahrzeug;

		#region Konstruktoren

          /// <summary>
          /// Diser Konstruktor wird benötigt bei einem neuen Fahrzeug.
          /// Das ganze macht hier keinerlei sinn, er taucht nur auf, damit
          /// der Dynamische Ladevorgang funktioniert.
          /// </summary>
          /// <param name="user"></param>
          public Fahrzeug(Benutzerverwaltung.User user)
			: base()
		{
			// A new vehicle gets an image with id 0 and an empty holder address, so GetSaveFields
			// and ValidateBeforeSave can use both without a null check.
			image = new FahrzeugImage();
			lieferantenid = -1;
			währung = FBToolkit.GetWährung();
               dbConn = User.Current.Datenbankverbindung;
               anschriftHalter = new Anschrift();
		}

          /// <summary>
          /// Dies ist der übliche Konstruktor einer Datenklasse in Fenvito
          /// </summary>
          /// <param name="id"></param>
		public Fahrzeug(Benutzerverwaltung.User user, int id)
			: base( id )
		{
			// anschriftHalter is not created here. It is set only by LoadFields, so
			// AnschriftHalter and any save stay null-unsafe until a load has run.
			währung = FBToolkit.GetWährung();
			image = new FahrzeugImage( id );

               dbConn = User.Current.Datenbankverbindung;
          }

		#endregion

		#region Instanzeigenschaften

          /// <summary>
          /// Diese Eigenschaft legt den Ausgangsort der Standardroute fest.
          /// </summary>
          public string StdRouteVon
		{
			get { return stdRouteVon; }
			set { stdRouteVon = value; }
		}

          /// <summary>
          /// Diese Eigenschaft legt den Knotenpunkt der Standardroute fest
          /// </summary>
          public string StdRoute
		{
			get { return stdRoute; }
			set { stdRoute = value; }
		}

          /// <summary>
          /// Diese Eigenschaft legt das Ziel der Standardroute fest
          /// </summary>
          public string StdRouteNach
		{
			get { return stdRouteNach; }
			set { stdRouteNach = value; }
		}

          /// <summary>
          /// Stellt den Namen des Standardfahrers bereit oder ermöglicht dessen Veränderung.
          /// </summary>
          public string StdFahrerName
		{
			get { return stdFahrerName; }
               set { stdFahrerName = value; }
          }

          /// <summary>
          /// Stellt den Vornamen des Standardfahrers bereit oder ermöglicht dessen Veränderung.
          /// </summary>
          public string StdFahrerVorname
		{
			get { return stdFahrerVorname; }
               set { stdFahrerVorname = value; }
          }

          public int LeistungPs
          {
               get { return leistungPs; }
               set { leistungPs = value; }
          }


          /// <summary>
          /// Lower bound for HubraumCcm. 0 is allowed and only negative values are rejected.
          /// </summary>
          public static int MinHubraum
          {
               get { return 0; }
          }

          /// <summary>
          /// Diese Eigenschaft steht für den Hubraum in ccm.
          /// Der Wert darf nicht negativ sein.
          /// </summary>
          public int HubraumCcm
          {
               get { return hubraumCcm; }
               set
               {
                    if (value >= MinHubraum)
                         hubraumCcm = value;
                    else
                         throw new ArgumentException(
                              Sprachtools.Translate("Der Hubraum darf nicht negativ sein"));
               }
          }

          /// <summary>
          /// Diese Eigenschaft steht für die Fahrzeugnummer.
          /// </summary>
          public string Fahrzeugnr
		{
			get { return fahrzeugnr; }
               set { fahrzeugnr = value; }
          }

          /// <summary>
          /// Diese Eigenschaft steht für die Fahrzeugmarke.
          /// </summary>
          public string Marke
		{
			get { return marke; }
               set { marke = value; }
          }

          /// <summary>
          /// Diese Eigenschaft steht für den Fahrzeugtyp.
          /// </summary>
          public string Typ
		{
			get { return typ; }
               set { typ = value; }
          }

          /// <summary>
          /// Diese Eigenschaft steht für das Kennzeichen.
          /// </summary>
          public string Kennzeichen
		{
			get { return kennzeichen; }
               set { kennzeichen = value; }
          }

          /// <summary>
          /// Diese Eigenschaft steht für den Halternamen.
          /// </summary>
          public string HalterName
		{
			get { return halterName; }
               set { halterName = value; }
          }

          /// <summary>
          /// Diese Eigenschaft steht für die Anschrift des Halters.
          /// </summary>
          public Anschrift AnschriftHalter
		{
			get { return anschriftHalter; }
          }

          /// <summary>
          /// Diese Eigenschaft steht für den Versicherungsnehmer.
          /// </summary>
          public string Versicherungsnehmer
		{
			get { return versicherungsnehmer; }
               set { versicherungsnehmer = value; }
          }

          /// <summary>
          /// Diese Eigenschaft steht für die KFZ-Briefnummer.
          /// </summary>
          public string KfzBriefnummer
		{
			get { return kfzBriefnummer; }
               set { kfzBriefnummer = value; }
          }

          /// <summary>
          /// Diese Eigenschaft steht für die Fahrgestellnummer.
          /// </summary>
          public string Fahrgestellnummer
		{
			get { return fahrgestellnummer; }
               set { fahrgestellnummer = value; }
          }

          /// <summary>
          /// Diese Eigenschaft steht für die Motornummer.
          /// </summary>
          public string Motornummer
		{
			get { return motornummer; }
               set { motornummer = value; }
          }

          /// <summary>
          /// Diese Eigenschaft steht für die Reifengröße.
          /// </summary>
          public string Reifengrösse
		{
			get { return reifengrösse; }
			set { reifengrösse = value; }
		}

          /// <summary>
          /// Diese Eigenschaft steht für den Kilometerstand bei Anschaffung.
          /// </summary>
          public decimal AnfangsKm
		{
			get { return anfangsKm; }
               set { anfangsKm = value; }
          }

          /// <summary>
          /// Diese Eigenschaft liefert den aktuellen km-Stand.
          /// </summary>
          public decimal KmStandAkt
		{
			// Queried through FBToolkit on every read rather than cached, so each call may hit the
			// database.
			get { return FBToolkit.GetAktuellenKmStand(ID); }
          }

          /// <summary>
          /// Diese Eigenschaft steht für den Listenpreis bei Anschaffung.
          /// </summary>
          public decimal Listenpreis
		{
			get { return listenpreis; }
               set { listenpreis = value; }
          }

          /// <summary>
          /// Diese Eigenschaft steht für den bezahlten Anschaffungspreis.
          /// </summary>
          public decimal Anschaffungspreis
		{
			get { return anschaffungspreis; }
               set { anschaffungspreis = value; }
		}

          /// <summary>
          /// Diese Eigenschaft steht für die standardmässige Nutzung des Fahrzeugs.
          /// </summary>
          public int StdNutzung
		{
			get { return stdNutzung; }
               set { stdNutzung = value; }
          }


          /// <summary>
          /// Diese Eigenschaft liefert die ID der mit dem Fahrzeug verknüpften Dienstwagen
          /// Kategorie.
          /// </summary>
          public int KategorieID
		{
			get { return kategorieid; }
               set { kategorieid = value; }
          }

          /// <summary>
          /// Diese Eigenschaft steht für den standardmässigen Kraftstoff, den das Fahrzeug
          /// verwendet.
          /// </summary>
          public int Kraftstoff
		{
			get
			{
				return kraftstoff;
			}
			set { kraftstoff = value; }
		}

          /// <summary>
          /// Diese Eigenschaft steht für die aktuelle Währung.
          /// </summary>
          public string Währung
		{
			get { return währung; }
               set { währung = value; }
          }

          /// <summary>
          /// Diese Eigenschaft ist die Lieferanten-ID.
          /// </summary>
          public int Lieferantenid
		{
			get { return lieferantenid; }
               set { lieferantenid = value; }
          }

          /// <summary>
          /// Diese Eigenschaft steht für die Anlagegut ID.
          /// </summary>
          public int Anlagegutid
		{
			get { return anlagegutid; }
               set { anlagegutid = value; }
          }

          /// <summary>
          /// Mit dieser Eigenschaft kann man auf die Fahrzeugbilder zugreifen.
          /// </summary>
          public FahrzeugImage Image
		{
			get { return image; }
               set { image = value; }
          }

          /// <summary>
          /// Diese Eigenschaft beinhaltet die ID eines alternativen Fahrers.
          /// </summary>
          public int Fremdid
		{
			get { return fremdid; }
               set { fremdid = value; }
          }

          /// <summary>
          /// Dies ist die ID ein evtl. vorhandenen internen Fahrers.
          /// </summary>
          public int Personalid
		{
			get { return personalid; }
               set { personalid = value; }
          }

          /// <summary>
          /// Eine zusätzliche Dokumentation
          /// </summary>
          public string Doctext
		{
			get { return doctext; }
			set { doctext = value; }
		}

          /// <summary>
          /// Umsatzsteuerbetrag bezahlt
          /// </summary>
          public decimal UST
		{
			get { return ust;}
			set { ust = value;}
		}

          /// <summary>
          /// Umsatzsteuerbetrag vorabzugsberechtigt
          /// </summary>
          public decimal USTVorabzug
		{
			get { return ustvorabzug; }
			set { ustvorabzug = value; }
		}

          /// <summary>
          /// Ist es geleaset ?
          /// </summary>
          public bool IsLeasing
		{
			get
			{
				// The column is stored as a short. Any non-zero value counts as leasing, and the
				// setter only ever writes 0 or 1.
				if (isleasing != 0)
					return true;
				return false;
			}
			set
			{
				if (value == true)
					isleasing = 1;
				else
					isleasing = 0;
			}
		}

          /// <summary>
          /// Datum des Beginns der Afa
          /// </summary>
          public FenvitoDate BeginnAfA
		{
			get { return beginnafa; }
			set { beginnafa = value; }
		}

          /// <summary>
          /// Dauer der afa in Monaten
          /// </summary>
          public int DauerAfA
		{
			get { return dauerafa; }
			set { dauerafa = value; }
		}

          #endregion

          /// <summary>
		/// Meldet die Metadaten an die Klasse zurück.
		/// Dies ist notwendig, da die Metadaten
		/// abgeleiteter Klassen überschrieben werden müssen.
		/// </summary>
          protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Tables.Fahrzeug;
			parms.EntityBezeichnung = "Fahrzeug";
               parms.EntityGeschlecht = Geschlecht.Plural;
		}

		/// <summary>
		/// Holt die zu schreibenden Felder ab
		/// </summary>
		/// <returns></returns>
		protected override Parameter[] GetSaveFields()
		{
               Parameter parFirma = null;
               Parameter parAnlag = null;
               Parameter parPers = null;
               Parameter parFremdpers = null;
			Parameter parKategorie = null;

               #region Sonderregeln fuer Satzbuildung

               // 0 and -1 both mean "no supplier" and are written as NULL. With any other negative
               // value parFirma stays null, and the array then holds a null entry for the supplier.
               if (lieferantenid == -1 || lieferantenid == 0)
                    parFirma = new Parameter(table.KundenID, null);
               else if (lieferantenid > 0)
                    parFirma = new Parameter(table.KundenID, lieferantenid);

			// Here 0 and -1 both mean "no asset" and are written as NULL. Other negative values
			// leave parAnlag null.
			if (anlagegutid == 0 || anlagegutid == -1)
				parAnlag = new Parameter(table.AnlagegutID, null);
			else if (anlagegutid > 0)
				parAnlag = new Parameter(table.AnlagegutID, anlagegutid);

               // An internal driver and an external (leased) driver are mutually exclusive. Only
               // one may be non-empty, and 0 and -1 both count as empty.
               if (personalid == 0 || personalid == -1)
               {
                    parPers = new Parameter(table.PersID, null);
                    if (fremdid == 0 || fremdid == -1)
                         parFremdpers = new Parameter(table.LeihArbID, null);
                    else
                         parFremdpers = new Parameter(table.LeihArbID, fremdid);
               }
               else
               {
                    parPers = new Parameter(table.PersID, personalid);
                    if (fremdid == 0 || fremdid == -1)
                         parFremdpers = new Parameter(table.LeihArbID, null);
                    else
                         throw new ArgumentException(
                              Sprachtools.Translate("Es dürfen nicht Personalid und Fremdpersonalid gesetzt sein"));
               }

               // 0 is replaced by category 12, the same default LoadFields uses. -1 clears the
               // link, and values below -1 leave parKategorie null.
               if (kategorieid == -1)
                    parKategorie = new Parameter(table.KategorieID, null);
               else if (kategorieid > 0)
                    parKategorie = new Parameter(table.KategorieID, kategorieid);
               else if (kategorieid == 0)
               {
                    // Standardkategorie anheften
                    parKategorie = new Parameter(table.KategorieID, 12);
               }
               #endregion

               // The address is saved first so that its AnschriftID, which may be new, is
               // available for the HalterAnschriftID parameter below.
               anschriftHalter.Save();

               // The five link parameters at the end can be null depending on the rules above.
               Parameter[] parameter = {
				new Parameter(table.aFahrgestellnummer,fahrgestellnummer),
				new Parameter(table.aHalterName,halterName),
				new Parameter(table.HalterAnschriftID,anschriftHalter.AnschriftID),
				new Parameter(table.aKennzeichen,kennzeichen),
				new Parameter(table.aKFZBriefnummer,kfzBriefnummer),
				new Parameter(table.aMarke,marke),
				new Parameter(table.aMotornummer,motornummer),
				new Parameter(table.aReifengroesse,reifengrösse),
				new Parameter(table.aTyp,typ),
				new Parameter(table.aVersicherungsnehmer,versicherungsnehmer),
				new Parameter(table.eKraftstoff,kraftstoff),
				new Parameter(table.StdNutzung,stdNutzung),
				new Parameter(table.FahrzeugNr,fahrzeugnr),
				new Parameter(table.fpAnfangsKm,anfangsKm),
				new Parameter(table.fpAnschaffungspreis,anschaffungspreis),
				new Parameter(table.fpListenpreis,listenpreis),
				new Parameter(table.HubraumCcm,hubraumCcm),
				new Parameter(table.LeistungPs,leistungPs),
                    new Parameter(table.BlobBild,image.ImageData),
				new Parameter(table.aDocText,doctext),
				new Parameter(table.fpUST,ust),
				new Parameter(table.fpUSTVorabzug,ustvorabzug),
				new Parameter(table.bIsLeasing,isleasing),
				new Parameter(table.dateBeginnAfA,beginnafa),
				new Parameter(table.DauerAfA,dauerafa),
				// Assoziationsfelder aendern 
				parFirma,
				parAnlag,
				parPers,
				parFremdpers,
				parKategorie
                    };
		
               return parameter;
          }

		/// <summary>
		/// Liest die gespeicherten Daten aus dem
		/// IDatareader aus.
		/// </summary>
		/// <param name="rd"></param>
		protected override void LoadFields(IDataReaderEx rd)
		{
			leistungPs = rd.GetInt32(table.LeistungPs.ColumnName);
			hubraumCcm = rd.GetInt32(table.HubraumCcm.ColumnName);
			fahrzeugnr = rd.GetString(table.FahrzeugNr.ColumnName);
               marke = rd.GetString(table.aMarke.ColumnName);
               typ = rd.GetString(table.aTyp.ColumnName);
               kennzeichen = rd.GetString(table.aKennzeichen.ColumnName);
               halterName = rd.GetString(table.aHalterName.ColumnName);

			// Anschrift wird nicht voll geladen aus Performancegründen.
			if (rd.GetNullsafeInt(table.HalterAnschriftID.ColumnName) == 0)
                    anschriftHalter = new Anschrift();
			else
				anschriftHalter = new Anschrift(rd.GetInt32(table.HalterAnschriftID.ColumnName));

               versicherungsnehmer = rd.GetString(table.aVersicherungsnehmer.ColumnName);
               kfzBriefnummer = rd.GetString(table.aKFZBriefnummer.ColumnName);
               fahrgestellnummer = rd.GetString(table.aFahrgestellnummer.ColumnName);
               motornummer = rd.GetString(table.aMotornummer.ColumnName);
               reifengrösse = rd.GetString(table.aReifengroesse.ColumnName);

			anfangsKm = rd.GetDecimal(table.fpAnfangsKm.ColumnName);
			listenpreis = rd.GetDecimal(table.fpListenpreis.ColumnName);
			anschaffungspreis = rd.GetDecimal(table.fpAnschaffungspreis.ColumnName);
			stdNutzung = rd.GetInt32(table.StdNutzung.ColumnName);
			kategorieid = rd.GetNullsafeInt(table.KategorieID.ColumnName);
			// Read as a 16-bit value and widened to int. The save writes the int back.
			kraftstoff = rd.GetInt16(table.eKraftstoff.ColumnName);

			lieferantenid = rd.GetNullsafeInt(table.KundenID.ColumnName);
			anlagegutid = rd.GetNullsafeInt(table.AnlagegutID.ColumnName);
			personalid = rd.GetNullsafeInt(table.PersID.ColumnName);
			fremdid = rd.GetNullsafeInt(table.LeihArbID.ColumnName);
			doctext = rd.GetString(table.aDocText.ColumnName);
			ust = rd.GetDecimal(table.fpUST.ColumnName);
			ustvorabzug = rd.GetDecimal(table.fpUSTVorabzug.ColumnName);
			isleasing = rd.GetInt16(table.bIsLeasing.ColumnName);
			beginnafa = rd.GetFenvitoDate(table.dateBeginnAfA.ColumnName);
			dauerafa = rd.GetInt32(table.DauerAfA.ColumnName);

			#region Sonderregeln fuer Satzbuildung

               // Normalises NULL and 0 to -1 so that in memory, "no link" always has one form,
               // matching what GetSaveFields writes as NULL.
               if (lieferantenid == 0)
                    lieferantenid = -1;

			if (anlagegutid == 0)
				anlagegutid = -1;

			if (personalid == 0)
				personalid = -1;

			if (fremdid == 0)
				fremdid = -1;

			// Category 0 or NULL is shown as default category 12 after loading.
			if (kategorieid == 0)
				// Standardkategorie anheften
				kategorieid = 12;

               // Values equal to or above the number of usage types fall back to 0. Negative
               // values are not caught. Example: with the 4 types (IDs 0 to 3), 3 stays and 4
               // becomes 0.
               if (StdNutzung >= NutzungsArt.GetValues().Length)
                    // Wenn nutzungsart ungueltig ist, alte Nutzungsart zuweisen
                    StdNutzung = 0;

               #endregion

          }

		/// <summary>
		/// Diese Methode muss überschrieben werden, falls 
		/// der Datensatz bestimmte Anforderungen erfüllen 
		/// muss, bevor er gespeichert werden kann.
		/// 
		/// Im Falle der Fahrzeuge werden die Felder
		/// Marke, Typ, Kz und Halter gecheckt.
		/// </summary>
		protected override void ValidateBeforeSave()
		{
			// Exact comparison with "", so a null field does not trigger this check.
			if( marke == "" || typ == "" || kennzeichen == "" || halterName == "" )
                    throw new FenvitoIllegalOperationException(
                         Sprachtools.Translate("Die Felder : Marke Typ\nKennzeichen und Halter dürfen nicht leer sein"));

			// Needs anschriftHalter to be non-null, which is true after either constructor path
			// only once LoadFields has run for loaded vehicles.
			if (anschriftHalter.Straße == "" ||
				anschriftHalter.Plz == "" ||
				anschriftHalter.Ort == "")
				throw new ArgumentException(
                         Sprachtools.Translate("Die Anschrift des Halters ist unvollständig.\nStraße PLZ und Ort müssen gesetzt sein."));
          }

		/// <summary>
		/// Diese Methode wird für die dynamische Zuweisung an das EntityView gebraucht
		/// </summary>
		/// <param name="user"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public static FenvitoLockableDatenklasse FahrzeugLaden(User user, int id)
		{
			// Factory used for dynamic loading. The user argument is passed on, but the
			// constructor uses User.Current for the connection.
			return new Fahrzeug(user, id);
		}
     }

	/// <summary>
	/// Diese Klasse stellt die Fahrzeugbilder der Fahrzeuge dar.
	/// </summary>
	public class FahrzeugImage : FenvitoImage
	{
          public FahrzeugImage()
               : this( 0 )
          { }

          /// <summary>
          /// Binds the image to table "fahrzeug", key column "FahrzeugID" and blob column
          /// "blobBild" for the given vehicle id. An id of 0 is used for a vehicle that has not
          /// been saved.
          /// </summary>
          public FahrzeugImage(int id)
               : base( "fahrzeug", "FahrzeugID", "blobBild", id )
          { }
     }
}
