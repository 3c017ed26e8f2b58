/*
 * Holds the single FiBuParameter settings row of a FiBu database, together with everything that is
 * set up or reset with it: account assignments, default tax keys, dunning values, the current
 * GeschaeftsJahr and its booking periods. One shared instance lives in staticParameter.
 * GetFibuParameter either loads the stored row or, on first setup, wipes the FiBu data, inserts a
 * fresh row and calls UmstellungSKR to assign default accounts and tax keys. Callers change
 * properties and then call Save, which writes every setting in one transaction, saves the year and
 * Mahnwesen, and maintains the booking periods. Editing is guarded by a DataRowLocker through
 * QueryEditmode and LeaveEditmode, and VorlJahresAbschluss closes the year and replaces the shared
 * instance.
 */
namespace FiBuModul
{
	using System ;
	using System.Data ;

	using Fenvito.Globalization ;
	using WindowsControlLibrary ;
	using Benutzerverwaltung ;

	/// <summary>
	/// Instances come only from the private constructor, reached through GetFibuParameter and
	/// VorlJahresAbschluss. Property setters change fields only and never set Modified, so nothing
	/// reaches the database until Save runs.
	/// </summary>
	public class FiBuParameter : ILockableDatensatz
	{
		private const int DEFAULT_KUNDEN_ID = 1 ;
		private const int DEFAULT_LIFERANT_ID = 2 ;

		/// <summary>
		/// Numbers passed to Steuerschlüssel.SteuerschlüsselLaden for the default Einkauf and
		/// Verkauf keys. The same values, 519 and 19, appear as nummer rows whose account columns
		/// UmstellungSKR fills before it loads these keys.
		/// </summary>
		private const int STEUERSCHLUESSEL_EINKAUF = 519 ;
	    private const int STEUERSCHLUESSEL_VERKAUF = 19 ;

		/// <summary>
		/// Process-wide shared instance. GetFibuParameter hands it out, Save sets it to the object
		/// just saved, and VorlJahresAbschluss replaces it with a fresh load. The booking-period
		/// upkeep in Save runs only while this is non-null.
		/// </summary>
		private static FiBuParameter staticParameter ;

		private DB_Connection dbConn ;
		private User user ;
		/// <summary>
		/// Row lock on the FiBuParameter row. CreateRowVersionInfo builds it only once
		/// fibuParameterID is known, which happens in Load or after the insert in
		/// ErsteFiBuEinrichtung. QueryEditmode, LeaveEditmode and Editiermodus depend on one of
		/// those having run.
		/// </summary>
		private DataRowLocker rowVersionInfo ;
		
		private bool isNew ;
		private bool modified;
		/// <summary>
		/// Set by callers through DateBeginnJahrGeändert. Save reads it to decide whether the first
		/// booking period must be rebuilt, then clears it after the commit.
		/// </summary>
		private bool dateBeginnGeändert;
		private bool sollBesteuerung;
		private bool belegeEinzelnVerbuchen ;
		private bool eingerichtet;
		private bool kstRechnung ;
		private bool ktrRechnung;
		private bool nullBelegeVerbuchen;
		private int kreditlimitJahre;

		/// <summary>
		/// Key of the settings row. Save uses it in its where clause, and the row lock is bound to
		/// it.
		/// </summary>
		private int fibuParameterID ;
		private int nachkomma;
		private FenvitoDate startFibu;

		private AufteilungsTyp aufteilung ;
		private Kontonummern kontoNr ;
		private Maske maske ;
		private SachKontoRahmen sKR ;
		private UStVoranmeldungArt ustVoranmeldung ;
		private KennzeichenEinstellung kennzeichenEinstellung;
		private DatevSchnittstelle datev ;
		
		/// <summary>
		/// Tax keys are kept twice: the ID that Load reads and Save writes, and a cached
		/// Steuerschlüssel object that the getters refill from that ID.
		/// </summary>
		private Steuerschlüssel steuerschlüsselVerkauf ;
		private int stSchlVerkaufID ;

		private Steuerschlüssel steuerschlüsselEinkauf ;
		private int stSchlEinkaufID;
		
		/// <summary>
		/// Filled from GeschaeftsJahrID by Load, or from the new year during first setup. Load
		/// builds jahr from it once the reader is closed.
		/// </summary>
		private int jahrID ;
		private GeschaeftsJahr jahr;

		private decimal minBetrag ;
		private decimal zinssatz ;
		private int maxMahnStufe;
		private int zinsenMahnStufe ;
		private int mahnRhythmus ;
		private int zahlungsfrist ;

		/// <summary>
		/// Each of these is created lazily by its property on first read and then kept for the
		/// lifetime of this instance, so changes made to it stay on the same object.
		/// </summary>
		private MahnStufe mahnStufe0 ;
		private MahnStufe mahnStufe1 ;
		private MahnStufe mahnStufe2 ;
		private MahnStufe mahnStufe3 ;
		private MahnStufe mahnStufeZinsen ;
		private MahnwesenEinrichtung mahnwesen ;

		/// <summary>
		/// Account settings come in object/ID pairs. Load fills only the IDs. A getter rebuilds a
		/// SachKonto from the ID on every read that DatensatzToolkit.IsValidID accepts, and
		/// otherwise returns the cached object. A setter stores both parts, using 0 for null.
		/// </summary>
		private IKontoInterface erlöskonto ;
		private int erlöskontoID ;
		private IKontoInterface forderungenkonto ;
		private int forderungenkontoID ;
		private IKontoInterface hauptkassekonto ;
		private int hauptkassekontoID ;
		private IKontoInterface kassekonto ;
		private int kassekontoID ;
		private IKontoInterface kostenkonto ;
		private int kostenkontoID ;
		private IKontoInterface kuSkontikonto ;
		private int kuSkontikontoID ;
		private IKontoInterface liSkontikonto ;
		private int liSkontikontoID ;
		private IKontoInterface mwStkonto ;
		private int mwStkontoID ;
		private IKontoInterface postenkonto ;
		private int postenkontoID ;
		private IKontoInterface verbindlichkeitenkonto ;
		private int verbindlichkeitenkontoID ;
		private IKontoInterface vorsteuerkonto ;
		private int vorsteuerkontoID ;
		private IKontoInterface saldenvortragKukonto ;
		private int saldenvortragKukontoID ;
		private IKontoInterface saldenvortragLikonto ;
		private int saldenvortragLikontoID ;
		private IKontoInterface saldenvortragSKkonto ;
		private int saldenvortragSKkontoID ;
		private IKontoInterface aufwendungenKurskonto ;
		private int aufwendungenKurskontoID ;
		private IKontoInterface erträgeKurskonto ;
		private int erträgeKurskontoID ;

		#region Konstruktoren
		/// <summary>
		/// With ersteEinrichtung true, ErsteFiBuEinrichtung wipes and rebuilds the stored FiBu
		/// data. Otherwise Load reads the existing row and throws a translated ApplicationException
		/// when there is none.
		/// </summary>
		private FiBuParameter (User user, bool ersteEinrichtung)
		{
			this.user = user ;
			
			// Must be set before either branch, because both query through dbConn.
			this.dbConn = user.Datenbankverbindung ;
			if ( ersteEinrichtung )
			{
				this.ErsteFiBuEinrichtung () ;
			}
			else
			{
				this.Load () ;
			}
		}
		#endregion
		#region Properties
		public int ID
		{
			get
			{
				return fibuParameterID ;
			}
		}

		public KennzeichenEinstellung KennzeichenEinstellung
		{
			get{return kennzeichenEinstellung;}
			set{kennzeichenEinstellung=value;}
		}
		public bool SollBesteuerung
		{
			get{return sollBesteuerung;}
			set{sollBesteuerung=value;}
		}

		public bool BelegeEinzelnVerbuchen
		{
			get{return belegeEinzelnVerbuchen;}
			set{belegeEinzelnVerbuchen=value;}
		}

		public decimal MinBetrag
		{
			get{return minBetrag;}
			set{minBetrag=value;}
		}

		public decimal Zinssatz
		{
			get{return zinssatz;}
			set{zinssatz=value;}
		}

		public int MaxMahnStufe
		{
			get{return maxMahnStufe;}
			set{maxMahnStufe=value;}
		}

		public int ZinsenMahnStufe
		{
			get{return zinsenMahnStufe;}
			set{zinsenMahnStufe=value;}
		}

		public int MahnRhythmus
		{
			get{return mahnRhythmus;}
			set{mahnRhythmus=value;}
		}

		public int Zahlungsfrist
		{
			get{return zahlungsfrist;}
			set{zahlungsfrist=value;}
		}

		public bool KSTRechnung
		{
			get{return kstRechnung;}
			set{kstRechnung=value;}
		}

		public bool KTRRechnung
		{
			get{return ktrRechnung;}
			set{ktrRechnung=value;}
		}

		public bool NullBelegeVerbuchen
		{
			get{return nullBelegeVerbuchen;}
			set{nullBelegeVerbuchen=value;}
		}
	
		/// <summary>
		/// Built on first read as new MahnStufe(user, 0); later reads return the same object.
		/// MahnStufe1 to MahnStufe3 below follow the same pattern with levels 1 to 3.
		/// </summary>
		public MahnStufe MahnStufe0
		{
			get
			{
				if (mahnStufe0 == null)
				{
					mahnStufe0 = new MahnStufe (user, 0) ;
				}

				return mahnStufe0 ;
			}
		}

		public MahnStufe MahnStufe1
		{
			get
			{
				if (mahnStufe1 == null)
				{
					mahnStufe1 = new MahnStufe (user, 1) ;
				}

				return mahnStufe1 ;
			}
		}

		public MahnStufe MahnStufe2
		{
			get
			{
				if (mahnStufe2 == null)
				{
					mahnStufe2 = new MahnStufe (user, 2) ;
				}

				return mahnStufe2 ;
			}
		}

		/// <summary>
		/// UpdateMahnStufe reads this level during every Save, so the object is created there at
		/// the latest.
		/// </summary>
		public MahnStufe MahnStufe3
		{
			get
			{
				if (mahnStufe3 == null)
				{
					mahnStufe3 = new MahnStufe (user, 3) ;
				}

				return mahnStufe3 ;
			}
		}

		public int JahrID
		{
			get{return jahrID;}
		}

		/// <summary>
		/// The getter builds the object from ZinsenMahnStufe on first read only; a later change to
		/// ZinsenMahnStufe does not rebuild it. The setter stores a new MahnStufe built from
		/// value.MahnStufeNr rather than the passed object, leaves ZinsenMahnStufe unchanged, and
		/// throws NullReferenceException for null.
		/// </summary>
		public MahnStufe MahnStufeZinsen
		{
			get
			{
				if (mahnStufeZinsen == null)
				{
					mahnStufeZinsen = new MahnStufe (user, this.ZinsenMahnStufe) ;
				}

				return mahnStufeZinsen ;
			}
			set
			{
				mahnStufeZinsen = new MahnStufe (user, value.MahnStufeNr) ;
			}
		}

		/// <summary>
		/// Written as dateStartFibu by Save and read back by Load through GetFenvitoDate.
		/// </summary>
		public FenvitoDate StartFibu
		{
			get
			{
				return startFibu;
			}
			set
			{
				startFibu=value;
			}
		}

		/// <summary>
		/// Set by Load and ErsteFiBuEinrichtung from MahnwesenEinrichtung.GetMahnwesenEinrichtung.
		/// Save calls its Save, so it has to be set before any Save.
		/// </summary>
		public MahnwesenEinrichtung Mahnwesen
		{
			get
			{
				return mahnwesen;
			}
		}

		/// <summary>
		/// UmstellungSKR sets this to true before its final Save. Save writes it as bEingerichtet.
		/// </summary>
		public bool Eingerichtet
		{
			get
			{
				return eingerichtet ;
			}
			set
			{
				eingerichtet = value ;
			}
		}

		
		/// <summary>
		/// Runs a query for at most one buchungID on every read and treats any non-null text as
		/// proof that bookings exist. ErsteBuchungsperiodeSetzen refuses to run while this is true.
		/// </summary>
		public bool MandantBebucht
		{
			get
			{
				string s=null;
				s=dbConn.gettext ("select buchungID from Buchung limit 1" );

				if( s!=null)
				{
					return (true);
				}				
				return false;

			}
		}

	
		/// <summary>
		/// Works the same way as MandantBebucht, but against einkaufbeleg.
		/// </summary>
		public bool BelegeVorhanden
		{
			get
			{
				string s=null;
				s=dbConn.gettext ("select belegID from einkaufbeleg limit 1");

				if( s!=null)
				{
					return(true);
				}				
				return false;
			}
		}

		public int NachkommaStelle
		{
			get{return nachkomma;}
			set{nachkomma=value;}
		}

		/// <summary>
		/// A null field falls back to allesAufteilen, and the getter stores that default into the
		/// field. Load sets the field from eAufteilung.
		/// </summary>
		public AufteilungsTyp AufteilungBuchung
		{
			get
			{
				if (aufteilung == null)
				{
					aufteilung = AufteilungsTyp.allesAufteilen ;
				}
			
				return aufteilung ;
			}
			set
			{
				aufteilung = value ;
			}
		}

		
		/// <summary>
		/// Falls back to Monatliche when unset and stores that default. Save writes it through this
		/// getter.
		/// </summary>
		public UStVoranmeldungArt UStVoranmeldung
		{
			get
			{
				if (ustVoranmeldung == null)
				{
					ustVoranmeldung = UStVoranmeldungArt.Monatliche ;
				}

				return ustVoranmeldung ;
			}
			set
			{
				ustVoranmeldung = value ;
			}

		}

		/// <summary>
		/// Falls back to keineAuslagerung when unset and stores that default. Save writes it
		/// through this getter.
		/// </summary>
		public DatevSchnittstelle DatevSchnittstelle
		{
			get
			{
				if (datev == null)
				{
					datev = DatevSchnittstelle.keineAuslagerung ;
				}

				return datev ;
			}
			set
			{
				datev = value ;
			}
		}
		public Maske Maske
		{
			get
			{
				return maske;
			}
			set
			{
				maske = value;
			}
		}
		
		/// <summary>
		/// Falls back to SKR03 when unset. Load sets the field from eSKR. UmstellungSKR sets this
		/// property and then rewrites accounts and tax keys to match.
		/// </summary>
		public SachKontoRahmen SKR
		{
			get
			{
				if (sKR == null)
				{
					sKR = SachKontoRahmen.SKR03 ;
				}

				return sKR ;
			}
			set
			{
				sKR = value ;
			}
		}

		/// <summary>
		/// Falls back to S4P5 when unset. NummernkreisErweiterung steps it to the next ID after it
		/// has lengthened every stored number.
		/// </summary>
		public Kontonummern Kontonummern
		{
			get
			{
				if (kontoNr == null)
				{
					kontoNr = Kontonummern.S4P5 ;
				}
			
				return kontoNr ;
			}
			set
			{
				kontoNr = value ;
			}
		}

		/// <summary>
		/// These three delegate to jahr, so they need Load or ErsteFiBuEinrichtung to have created
		/// it. Their values reach the database only through jahr.Save inside Save. Changing
		/// DateBeginnJahr does not set DateBeginnJahrGeändert; callers set that flag themselves.
		/// </summary>
		public DateTime DateBeginnJahr
		{
			get{return jahr.DateBeginn;}
			set{jahr.DateBeginn=value;}
		}

		public DateTime DateEndeJahr
		{
			get{return jahr.DateEnde;}
			set{jahr.DateEnde=value;}
		}

		public bool RumpfJahr
		{
			get{return jahr.RumpfJahr;}
			set{jahr.RumpfJahr=value;}
		}

		public bool DateBeginnJahrGeändert
		{
			get{return dateBeginnGeändert;}
			set{dateBeginnGeändert=value;}
		}

		/// <summary>
		/// Column KontoKosten, defaulted by UmstellungSKR to 3400 under SKR03 or 5400 under SKR04.
		/// The setter casts the value to IDatabaseRow, so an object without that interface throws
		/// InvalidCastException. While the ID is valid, each read returns a new SachKonto, so two
		/// reads never give the same reference.
		/// </summary>
		public IKontoInterface Kostenkonto
		{
			get
			{
				if (DatensatzToolkit.IsValidID (kostenkontoID))
				{
					kostenkonto = new SachKonto (user, kostenkontoID) ;
				}

				return kostenkonto ;
			}
			set
			{
				if (value == null)
				{
					kostenkontoID = 0 ;
				}
				else
				{
					kostenkontoID = ((IDatabaseRow) value).ID ;
				}
				kostenkonto = value ;
			}
		}

		/// <summary>
		/// Column KontoErloese, defaulted by UmstellungSKR to 8400 under SKR03 or 4400 under SKR04.
		/// </summary>
		public IKontoInterface Erlöskonto
		{
			get
			{
				if (DatensatzToolkit.IsValidID (erlöskontoID))
				{
					erlöskonto = new SachKonto (user, erlöskontoID) ;
				}

				return erlöskonto ;
			}
			set
			{
				if (value == null)
				{
					erlöskontoID = 0 ;
				}
				else
				{
					erlöskontoID = ((IDatabaseRow) value).ID ;
				}
				erlöskonto = value ;
			}
		}

		/// <summary>
		/// Column KontoForderungen, defaulted to 1400 under SKR03 or 1200 under SKR04.
		/// </summary>
		public IKontoInterface Forderungenkonto
		{
			get
			{
				if (DatensatzToolkit.IsValidID (forderungenkontoID))
				{
					forderungenkonto = new SachKonto (user, forderungenkontoID) ;
				}

				return forderungenkonto ;
			}
			set
			{
				if (value == null)
				{
					forderungenkontoID = 0 ;
				}
				else
				{
					forderungenkontoID = ((IDatabaseRow) value).ID ;
				}
				forderungenkonto = value ;
			}
		}

		/// <summary>
		/// Column KontoHauptkasse, defaulted to 1000 under SKR03 or 1600 under SKR04.
		/// </summary>
		public IKontoInterface Hauptkassekonto
		{
			get
			{
				if (DatensatzToolkit.IsValidID (hauptkassekontoID))
				{
					hauptkassekonto = new SachKonto (user, hauptkassekontoID) ;
				}

				return hauptkassekonto ;
			}
			set
			{
				if (value == null)
				{
					hauptkassekontoID = 0 ;
				}
				else
				{
					hauptkassekontoID = ((IDatabaseRow) value).ID ;
				}
				hauptkassekonto = value ;
			}
		}

		/// <summary>
		/// Column KontoKasse, defaulted to 1001 under SKR03 or 1601 under SKR04.
		/// </summary>
		public IKontoInterface Kassekonto
		{
			get
			{
				if (DatensatzToolkit.IsValidID (kassekontoID))
				{
					kassekonto = new SachKonto (user, kassekontoID) ;
				}

				return kassekonto ;
			}
			set
			{
				if (value == null)
				{
					kassekontoID = 0 ;
				}
				else
				{
					kassekontoID = ((IDatabaseRow) value).ID ;
				}
				kassekonto = value ;
			}
		}

		/// <summary>
		/// Column KontoKuSkonti, defaulted to 8735 under SKR03 or 4735 under SKR04.
		/// </summary>
		public IKontoInterface KuSkontikonto
		{
			get
			{
				if (DatensatzToolkit.IsValidID (kuSkontikontoID))
				{
					kuSkontikonto = new SachKonto (user, kuSkontikontoID) ;
				}

				return kuSkontikonto ;
			}
			set
			{
				if (value == null)
				{
					kuSkontikontoID = 0 ;
				}
				else
				{
					kuSkontikontoID = ((IDatabaseRow) value).ID ;
				}
				kuSkontikonto = value ;
			}
		}

		/// <summary>
		/// Column KontoLiSkonti, defaulted to 3735 under SKR03 or 5735 under SKR04.
		/// </summary>
		public IKontoInterface LiSkontikonto
		{
			get
			{
				if (DatensatzToolkit.IsValidID (liSkontikontoID))
				{
					liSkontikonto = new SachKonto (user, liSkontikontoID) ;
				}

				return liSkontikonto ;
			}
			set
			{
				if (value == null)
				{
					liSkontikontoID = 0 ;
				}
				else
				{
					liSkontikontoID = ((IDatabaseRow) value).ID ;
				}
				liSkontikonto = value ;
			}
		}

		/// <summary>
		/// Column KontoMwSt, defaulted to 1776 under SKR03 or 3805 under SKR04.
		/// </summary>
		public IKontoInterface MwStkonto
		{
			get
			{
				if (DatensatzToolkit.IsValidID (mwStkontoID))
				{
					mwStkonto = new SachKonto (user, mwStkontoID) ;
				}

				return mwStkonto ;
			}
			set
			{
				if (value == null)
				{
					mwStkontoID = 0 ;
				}
				else
				{
					mwStkontoID = ((IDatabaseRow) value).ID ;
				}
				mwStkonto = value ;
			}
		}

		/// <summary>
		/// Column KontoPosten, defaulted to 1250 under SKR03 or 1850 under SKR04.
		/// </summary>
		public IKontoInterface Postenkonto
		{
			get
			{
				if (DatensatzToolkit.IsValidID (postenkontoID))
				{
					postenkonto = new SachKonto (user, postenkontoID) ;
				}

				return postenkonto ;
			}
			set
			{
				if (value == null)
				{
					postenkontoID = 0 ;
				}
				else
				{
					postenkontoID = ((IDatabaseRow) value).ID ;
				}
				postenkonto = value ;
			}
		}

		/// <summary>
		/// Column KontoVerbindlichkeiten, defaulted to 1600 under SKR03 or 3300 under SKR04.
		/// </summary>
		public IKontoInterface Verbindlichkeitenkonto
		{
			get
			{
				if (DatensatzToolkit.IsValidID (verbindlichkeitenkontoID))
				{
					verbindlichkeitenkonto = new SachKonto (user, verbindlichkeitenkontoID) ;
				}

				return verbindlichkeitenkonto ;
			}
			set
			{
				if (value == null)
				{
					verbindlichkeitenkontoID = 0 ;
				}
				else
				{
					verbindlichkeitenkontoID = ((IDatabaseRow) value).ID ;
				}
				verbindlichkeitenkonto = value ;
			}
		}

		/// <summary>
		/// Column KontoVorsteuer, defaulted to 1576 under SKR03 or 1405 under SKR04.
		/// </summary>
		public IKontoInterface Vorsteuerkonto
		{
			get
			{
				if (DatensatzToolkit.IsValidID (vorsteuerkontoID))
				{
					vorsteuerkonto = new SachKonto (user, vorsteuerkontoID) ;
				}

				return vorsteuerkonto ;
			}
			set
			{
				if (value == null)
				{
					vorsteuerkontoID = 0 ;
				}
				else
				{
					vorsteuerkontoID = ((IDatabaseRow) value).ID ;
				}
				vorsteuerkonto = value ;
			}
		}

		/// <summary>
		/// Column KontoSaldenvortragKu. UmstellungSKR uses 9008 for both SKR03 and SKR04; the other
		/// two Saldenvortrag accounts likewise use 9009 and 9000 for both.
		/// </summary>
		public IKontoInterface SaldenvortragKukonto
		{
			get
			{
				if (DatensatzToolkit.IsValidID (saldenvortragKukontoID))
				{
					saldenvortragKukonto = new SachKonto (user, saldenvortragKukontoID) ;
				}

				return saldenvortragKukonto ;
			}
			set
			{
				if (value == null)
				{
					saldenvortragKukontoID = 0 ;
				}
				else
				{
					saldenvortragKukontoID = ((IDatabaseRow) value).ID ;
				}
				saldenvortragKukonto = value ;
			}
		}

		public IKontoInterface SaldenvortragLikonto
		{
			get
			{
				if (DatensatzToolkit.IsValidID (saldenvortragLikontoID))
				{
					saldenvortragLikonto = new SachKonto (user, saldenvortragLikontoID) ;
				}

				return saldenvortragLikonto ;
			}
			set
			{
				if (value == null)
				{
					saldenvortragLikontoID = 0 ;
				}
				else
				{
					saldenvortragLikontoID = ((IDatabaseRow) value).ID ;
				}
				saldenvortragLikonto = value ;
			}
		}

		public IKontoInterface SaldenvortragSKkonto
		{
			get
			{
				if (DatensatzToolkit.IsValidID (saldenvortragSKkontoID))
				{
					saldenvortragSKkonto = new SachKonto (user, saldenvortragSKkontoID) ;
				}

				return saldenvortragSKkonto ;
			}
			set
			{
				if (value == null)
				{
					saldenvortragSKkontoID = 0 ;
				}
				else
				{
					saldenvortragSKkontoID = ((IDatabaseRow) value).ID ;
				}
				saldenvortragSKkonto = value ;
			}
		}

		/// <summary>
		/// Column KontoAufwendungenKursdiff. This account and ErträgeKurskonto are the only ones
		/// UmstellungSKR does not touch, so both keep their values across a change of SKR.
		/// </summary>
		public IKontoInterface AufwendungenKurskonto
		{
			get
			{
				if (DatensatzToolkit.IsValidID (aufwendungenKurskontoID))
				{
					aufwendungenKurskonto = new SachKonto (user, aufwendungenKurskontoID) ;
				}

				return aufwendungenKurskonto ;
			}
			set
			{
				if (value == null)
				{
					aufwendungenKurskontoID = 0 ;
				}
				else
				{
					aufwendungenKurskontoID = ((IDatabaseRow) value).ID ;
				}
				aufwendungenKurskonto = value ;
			}
		}

		public IKontoInterface ErträgeKurskonto
		{
			get
			{
				if (DatensatzToolkit.IsValidID (erträgeKurskontoID))
				{
					erträgeKurskonto = new SachKonto (user, erträgeKurskontoID) ;
				}

				return erträgeKurskonto ;
			}
			set
			{
				if (value == null)
				{
					erträgeKurskontoID = 0 ;
				}
				else
				{
					erträgeKurskontoID = ((IDatabaseRow) value).ID ;
				}
				erträgeKurskonto = value ;
			}
		}

		/// <summary>
		/// Reloads through Steuerschlüssel.LoadSpeicherobjekt on every read when the ID is valid or
		/// exactly 0; the cached field is returned only for other IDs. The setter records value.ID,
		/// or 0 for null.
		/// </summary>
		public Steuerschlüssel SteuerschlüsselEinkauf
		{
			get
			{
				if (DatensatzToolkit.IsValidID (stSchlEinkaufID) || stSchlEinkaufID == 0 )
				{
					steuerschlüsselEinkauf = Steuerschlüssel.LoadSpeicherobjekt (stSchlEinkaufID) ;
				}

				return steuerschlüsselEinkauf ;
			}
			set
			{
				if (value == null)
				{
					stSchlEinkaufID = 0 ;
				}
				else
				{
					stSchlEinkaufID = value.ID ;
				}
				steuerschlüsselEinkauf = value ;
			}
		}

		public Steuerschlüssel SteuerschlüsselVerkauf
		{
			get
			{
				if (DatensatzToolkit.IsValidID (stSchlVerkaufID)|| stSchlVerkaufID == 0 )
				{
					steuerschlüsselVerkauf = Steuerschlüssel.LoadSpeicherobjekt (stSchlVerkaufID) ;
				}

				return steuerschlüsselVerkauf ;
			}
			set
			{
				if (value == null)
				{
					stSchlVerkaufID = 0 ;
				}
				else
				{
					stSchlVerkaufID = value.ID ;
				}
				steuerschlüsselVerkauf = value ;
			}
		}

		/// <summary>
		/// Raw stored ID, returned without loading the Steuerschlüssel object.
		/// </summary>
		public int StSchlVerkaufID
		{
			get{return stSchlVerkaufID;}
		}

		public int StSchlEinkaufID
		{
			get{return stSchlEinkaufID;}
		}

		/// <summary>
		/// Read by Load with GetInt16 and written back by Save as kreditlimitJahre.
		/// </summary>
		public int KreditlimitJahre
		{
			get{return kreditlimitJahre;}
			set{kreditlimitJahre=value;}
		}

		#endregion

		#region IDatensatz Member
		
		/// <summary>
		/// Only this method, the Modified setter and the end of ErsteFiBuEinrichtung set the flag;
		/// Save clears it after a successful commit.
		/// </summary>
		public void SetModified()
		{
			modified = true ;
		}

		public bool Modified
		{
			get
			{
				return modified;
			}
			set
			{
				modified=value;
			}
		}

		/// <summary>
		/// True from the start of first setup; Save sets it to false, and ErsteFiBuEinrichtung sets
		/// it back to true after its internal Saves.
		/// </summary>
		public bool IsNew
		{
			get
			{
				return isNew;
			}
		}

		public void Reject()
		{
		}

		/// <summary>
		/// Resets the balance and turnover columns of all accounts and deletes bookings, payments,
		/// cash books, open items, closings and ustva data in one transaction.
		/// </summary>
		public void Delete()
		{
			try
			{
				// Every reset and delete shares this transaction. Any failure rolls all of it back
				// and throws a translated generic message; the original exception is not kept.
				dbConn.BeginTransaction();
			
				//Saldozurücksetzung
				dbConn.UpdateValues("kostenstelle ", "",
					new Parameter ("fpSaldo2Vorjahr", 0), 
					new Parameter ("fpUmsatzHabenAktPeriode", 0), 
					new Parameter ("fpUmsatzHabenFolgePeriode", 0),
					new Parameter ("fpUmsatzHabenJahr", 0), 
					new Parameter ("fpUmsatzHabenGesamt", 0), 
					new Parameter ("fpUmsatzHabenLMVorjahr", 0),
					new Parameter ("fpUmsatzHabenVorjahr", 0), 
					new Parameter ("fpUmsatzSollAktPeriode", 0),
					new Parameter ("fpUmsatzSollFolgePeriode", 0),
					new Parameter ("fpUmsatzSollJahr", 0), 
					new Parameter ("fpUmsatzSollGesamt", 0),
					new Parameter ("fpUmsatzSollLMVorjahr", 0), 
					new Parameter ("fpUmsatzSollVorjahr", 0));

				// personenkonto and sachkonto also reset fpVortrag and the Vorperiode columns,
				// which the kostenstelle update does not list. The sachkonto update does not list
				// the Gesamt columns, so those keep their values.
				dbConn.UpdateValues("personenkonto ", "",
					new Parameter ("fpSaldo2Vorjahr", 0), 
					new Parameter ("fpUmsatzHabenAktPeriode", 0), 
					new Parameter ("fpUmsatzHabenFolgePeriode", 0),
					new Parameter ("fpUmsatzHabenJahr", 0), 
					new Parameter ("fpUmsatzHabenLMVorjahr", 0),
					new Parameter ("fpUmsatzHabenVorjahr", 0), 
					new Parameter ("fpUmsatzHabenVorperiode", 0), 
					new Parameter ("fpUmsatzHabenGesamt", 0), 
					new Parameter ("fpUmsatzSollAktPeriode", 0),
					new Parameter ("fpUmsatzSollFolgePeriode", 0),
					new Parameter ("fpUmsatzSollJahr", 0), 
					new Parameter ("fpUmsatzSollLMVorjahr", 0),
					new Parameter ("fpUmsatzSollVorjahr", 0),
					new Parameter ("fpUmsatzSollVorperiode", 0), 
					new Parameter ("fpUmsatzSollGesamt", 0),
					new Parameter ("fpVortrag", 0),
					new Parameter ("fpVortrag2Vorjahr", 0), 
					new Parameter ("fpVortragVorjahr", 0));

				dbConn.UpdateValues("sachkonto ", "",
					new Parameter ("fpSaldo2Vorjahr", 0), 
					new Parameter ("fpUmsatzHabenAktPeriode", 0), 
					new Parameter ("fpUmsatzHabenFolgePeriode", 0),
					new Parameter ("fpUmsatzHabenJahr", 0), 
					new Parameter ("fpUmsatzHabenLMVorjahr", 0),
					new Parameter ("fpUmsatzHabenVorjahr", 0), 
					new Parameter ("fpUmsatzHabenVorperiode", 0), 
					new Parameter ("fpUmsatzSollAktPeriode", 0),
					new Parameter ("fpUmsatzSollFolgePeriode", 0), 
					new Parameter ("fpUmsatzSollJahr", 0),
					new Parameter ("fpUmsatzSollLMVorjahr", 0), 
					new Parameter ("fpUmsatzSollVorjahr", 0), 
					new Parameter ("fpUmsatzSollVorperiode", 0),
					new Parameter ("fpVortrag", 0),
					new Parameter ("fpVortrag2Vorjahr", 0), 
					new Parameter ("fpVortragVorjahr", 0)) ;

				// Only einkaufbeleg rows with bGeschuetzt = 0 are reopened, as unbooked, unpaid
				// and with fpBezahlt 0; rows with other bGeschuetzt values keep their state.
				dbConn.UpdateValues("einkaufbeleg ", "bGeschuetzt = 0",
					new Parameter ("bVerbucht", false),
					new Parameter ("fpBezahlt", 0),
					new Parameter ("bBezahlt", false)) ;

				//Aufräumen
				dbConn.nonquery ("delete from kstkontozuordnung") ;
				dbConn.nonquery ("delete from opmahnungzuordnung") ;
				dbConn.nonquery ("delete from gedrucktemahn") ;

				// Within each group the assignment and position tables are emptied before the
				// table the group ends with: zahlung here, then kassenbuch, buchung and ustva
				// below.
				dbConn.nonquery ("delete from opzahlungzuordnung") ;
				dbConn.nonquery ("delete from zahlungsposition") ;
				dbConn.nonquery ("delete from zahlung") ;

				dbConn.nonquery ("delete from opmeldedatensatz") ;

				dbConn.nonquery ("delete from opauslandszv") ;

				dbConn.nonquery ("delete from offene_posten") ;

				dbConn.nonquery ("delete from kassenbeleg") ;
				dbConn.nonquery ("delete from kassenblatt") ;
				dbConn.nonquery ("delete from kassenbuchuser") ;
				dbConn.nonquery ("delete from kassenbuch") ;

				//die Daten über die FiBustruktur müssen bleiben
				//Ebenso die Kreditoren/Debitoren und Sachkonten

				//Wiederkehrende Buchungen
				dbConn.nonquery ("delete from wksachkonto") ;
				dbConn.nonquery ("delete from wiederkehrendebuchung") ;
				
				//Aufräumen was die Buchungen nun angeht
				dbConn.nonquery ("delete from buchungsvorgang") ;
				dbConn.nonquery ("delete from buchung") ;
				
				dbConn.nonquery ("delete from monatsabschluss") ;
				dbConn.nonquery ("delete from jahresabschluss") ;
				dbConn.nonquery ("delete from ustvapositionen") ;
				dbConn.nonquery ("delete from ustva") ;

				dbConn.Commit() ;
				
			}
			catch (Exception)
			{
				dbConn.Rollback() ;

				throw new Exception(Sprachtools.Translate("Das Rücksetzen der Finanzbuchhaltung ist fehlgeschlagen")) ;
			}
		}

		/// <summary>
		/// Writes the in-memory state in one transaction: first jahr and mahnwesen, then every
		/// column of the row selected by fibuParameterID, then UpdateMahnStufe, and for the shared
		/// instance the booking-period upkeep. On success the change flags are cleared and this
		/// object becomes the shared instance. On failure the transaction is rolled back and the
		/// exception is thrown again.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction() ;

				// jahr and mahnwesen must already exist; Load and ErsteFiBuEinrichtung create both
				// before any Save can run.
				this.jahr.Save();
				this.mahnwesen.Save();

				// Account and tax-key columns receive the objects returned by their getters, not
				// the raw ID fields, so each Save rebuilds those objects from the stored IDs. Most
				// enum-like settings also go through getters that apply their defaults, while eSKR
				// reads sKR.ID directly.
				dbConn.UpdateValues("FiBuParameter", "FiBuParameterID = " + fibuParameterID,
					new Parameter ("eDatevSchnittstelle", this.DatevSchnittstelle),
					new Parameter ("eSKR", this.sKR.ID),
					new Parameter ("eAufteilung", this.aufteilung),
					new Parameter ("eMaske", this.maske),
					new Parameter ("eUSTVoranmeldung", this.UStVoranmeldung),
					new Parameter ("bKSTRechnung", this.KSTRechnung),
					new Parameter ("bKTRRechnung", this.KTRRechnung),
					new Parameter ("Nachkomma", this.nachkomma),
					new Parameter ("StSchlEinkaufID", this.SteuerschlüsselEinkauf),
					new Parameter ("StSchlVerkaufID", this.SteuerschlüsselVerkauf),
					new Parameter ("GeschaeftsJahrID", this.jahr.ID),
					new Parameter ("KontoErloese", this.Erlöskonto),
					new Parameter ("KontoForderungen", this.Forderungenkonto),
					new Parameter ("KontoHauptkasse", this.Hauptkassekonto), 
					new Parameter ("KontoKasse", this.Kassekonto),
					new Parameter ("KontoKosten", this.Kostenkonto),
					new Parameter ("KontoKuSkonti", this.KuSkontikonto),
					new Parameter ("KontoLiSkonti", this.LiSkontikonto), 
					new Parameter ("KontoMwSt", this.MwStkonto),
					new Parameter ("KontoPosten", this.Postenkonto),
					new Parameter ("KontoVerbindlichkeiten", this.Verbindlichkeitenkonto),
					new Parameter ("KontoVorsteuer", this.Vorsteuerkonto),
					new Parameter ("KontoSaldenvortragKu", this.SaldenvortragKukonto),
					new Parameter ("KontoSaldenvortragLi", this.SaldenvortragLikonto),
					new Parameter ("KontoSaldenvortragSK", this.SaldenvortragSKkonto),
					new Parameter ("KontoAufwendungenKursdiff", this.AufwendungenKurskonto),
					new Parameter ("KontoErtraegeKursdiff", this.ErträgeKurskonto),
					new Parameter ("eKontonummern", this.Kontonummern),
					new Parameter ("fpMinBetrag", this.MinBetrag),
					new Parameter ("MaxMahnStufe", this.MaxMahnStufe),
					new Parameter ("ZinsenMahnStufe", this.ZinsenMahnStufe),
					new Parameter ("MahnRhythmus", this.MahnRhythmus),
					new Parameter ("Zahlungsfrist", this.Zahlungsfrist),
					new Parameter ("bBelegeEinzeln", this.BelegeEinzelnVerbuchen),
					new Parameter ("bSollBesteuerung", this.SollBesteuerung),
					new Parameter ("bNullBelegeVerbuchen", this.NullBelegeVerbuchen),
					new Parameter ("bEingerichtet", this.eingerichtet),
					new Parameter ("eKennzeichen", this.KennzeichenEinstellung),
					new Parameter ("kreditlimitJahre", this.kreditlimitJahre),
					new Parameter ("dateStartFibu",this.startFibu));

				// Runs after the row update inside the same transaction, so the copied fee is
				// committed or rolled back with the settings.
				this.UpdateMahnStufe();

				// When the constructor runs first setup before any shared instance exists, the
				// first Save inside UmstellungSKR skips this block and publishes this object at
				// its end. The second Save in UmstellungSKR therefore runs the block.
				if (staticParameter != null)
				{
					// The ustva tables are emptied and the first booking period is rebuilt only
					// when the year start was moved and the current booking period no longer
					// matches its month and year. ErsteBuchungsperiodeSetzen throws when bookings
					// exist, which rolls back the whole Save.
					if (this.DateBeginnJahrGeändert)
					{
						BuchungPeriode bp=BuchungPeriode.GetAktBuchungsPeriode();
						if(bp.Monat!=this.DateBeginnJahr.Month || bp.Jahr!=this.DateBeginnJahr.Year)
						{
							dbConn.nonquery("delete from ustvapositionen");
							dbConn.nonquery("delete from ustva");
							this.ErsteBuchungsperiodeSetzen();

						}
					}

					// A Folgeperiode is saved on every Save that reaches this point. It is
					// Gesperrt when the year's end month and year equal the current period. For
					// example, a year ending in month 12 with the current period in month 12 of
					// that year gives a locked following period; any other current period gives an
					// open one.
					BuchungPeriode aktBP=BuchungPeriode.GetAktBuchungsPeriode();
					if (this.DateEndeJahr.Month == aktBP.Monat && this.DateEndeJahr.Year == aktBP.Jahr)
					{
						BuchungPeriode neueBuchungsPeriode = new BuchungPeriode (Benutzerverwaltung.User.Current, BPStatus.Folgeperiode) ;
						neueBuchungsPeriode.Gesperrt = true ;
						neueBuchungsPeriode.Save() ;
					}
					else
					{
						BuchungPeriode neueBuchungsPeriode = new BuchungPeriode (Benutzerverwaltung.User.Current, BPStatus.Folgeperiode) ;
						neueBuchungsPeriode.Gesperrt = false ;
						neueBuchungsPeriode.Save() ;
					}
				}
						
				dbConn.Commit() ;
            
				// Cleared only after the commit, so a failed Save leaves the flags as they were.
				modified = false ;
				isNew = false ;
				dateBeginnGeändert = false ;


				staticParameter = this ;
			}
			catch (Exception ex)
			{
				dbConn.Rollback() ;
				throw ex ;
			}
			
		}

		/// <summary>
		/// Asks the row lock for edit mode. On success it reloads everything with Load, so editing
		/// starts from the stored row and unsaved in-memory changes are discarded. A false result
		/// from the lock is passed through. An EditmodeFailedException becomes a translated
		/// ApplicationException naming the VollName of the user who holds the lock.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (rowVersionInfo.QueryEditmode())
				{
					this.Load();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Die FiBu - Einrichtung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}

		public void LeaveEditmode()
		{
			// Releases the lock taken by QueryEditmode through the same DataRowLocker.
			rowVersionInfo.LeaveEditmode();
		}

		public bool Editiermodus
		{
			get
			{
				return rowVersionInfo.Editiermodus;
			}
		}

		#endregion

		#region private Methoden

		/// <summary>
		/// Binds the lock to table FiBuParameter, key column FiBuParameterID and the current ID, so
		/// it must be called only after the ID is known.
		/// </summary>
		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(user, "FiBuParameter", "FiBuParameterID", this.ID);
		}	

		public void UmstellungSKR (SachKontoRahmen skr, bool ersteEinrichtung)
		{
			// Switches the SKR, reassigns the default accounts and rewrites the account columns of
			// the steuerschluessel rows, all in one transaction. Because it calls Save, jahr and
			// mahnwesen must already exist.
			try
			{
				dbConn.BeginTransaction() ;

				this.SKR = skr ;

				// The first Save writes the new SKR before any account is looked up. The final
				// Save below writes the reassigned accounts, tax keys and eingerichtet.
				this.Save() ;

				// On first setup, Delete has already emptied kstkontozuordnung.
				if (!ersteEinrichtung)
				{
					dbConn.nonquery ("delete from kstkontozuordnung") ;
				}

				// Each default account is loaded on its own. If SachKontoLaden fails for one
				// number, only that account becomes null and the rest are still assigned. The
				// conditional picks the SKR03 number first and the SKR04 number second.
				if (skr == SachKontoRahmen.SKR03 || skr == SachKontoRahmen.SKR04)
				{
					try
					{
						this.Erlöskonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden (user, 8400) : SachKonto.SachKontoLaden (user, 4400) ;
					}
					catch
					{
						this.Erlöskonto = null ;
					}
					try
					{
						this.Forderungenkonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden (user, 1400) : SachKonto.SachKontoLaden (user, 1200) ;
					}
					catch
					{
						this.Forderungenkonto = null ;
					}
					try
					{
						this.Hauptkassekonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden (user, 1000) : SachKonto.SachKontoLaden (user, 1600) ;
					}
					catch
					{
						this.Hauptkassekonto = null ;
					}
					try
					{
						this.Kassekonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden (user, 1001) : SachKonto.SachKontoLaden (user, 1601) ;
					}
					catch
					{
						this.Kassekonto = null ;
					}
					try
					{
						this.Kostenkonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden (user, 3400) : SachKonto.SachKontoLaden (user, 5400) ;
					}
					catch
					{
						this.Kostenkonto = null ;
					}
					try
					{
						this.KuSkontikonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden (user, 8735) : SachKonto.SachKontoLaden (user, 4735) ;
					}
					catch
					{
						this.KuSkontikonto = null ;
					}
					try
					{
						this.LiSkontikonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden (user, 3735) : SachKonto.SachKontoLaden (user, 5735) ;
					}
					catch
					{
						this.LiSkontikonto = null ;
					}
					try
					{
						this.MwStkonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden (user, 1776) : SachKonto.SachKontoLaden (user, 3805) ;
					}
					catch
					{
						this.MwStkonto = null ;
					}
					try
					{
						this.Postenkonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden (user, 1250) : SachKonto.SachKontoLaden (user, 1850) ;
					}
					catch
					{
						this.Postenkonto = null ;
					}
					try
					{
						this.Verbindlichkeitenkonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden (user, 1600) : SachKonto.SachKontoLaden (user, 3300) ;
					}
					catch
					{
						this.Verbindlichkeitenkonto = null ;
					}
					try
					{
						this.Vorsteuerkonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden (user, 1576) : SachKonto.SachKontoLaden (user, 1405) ;
					}
					catch
					{
						this.Vorsteuerkonto = null ;
					}
					try
					{
						this.SaldenvortragKukonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden (user, 9008) : SachKonto.SachKontoLaden (user, 9008) ;
					}
					catch
					{
						this.SaldenvortragKukonto = null ;
					}
					try
					{
						this.SaldenvortragLikonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden (user, 9009) : SachKonto.SachKontoLaden (user, 9009) ;
					}
					catch
					{
						this.SaldenvortragLikonto = null ;
					}
					try
					{
						this.SaldenvortragSKkonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden (user, 9000) : SachKonto.SachKontoLaden (user, 9000) ;
					}
					catch
					{
						this.SaldenvortragSKkonto = null ;
					}
					
				}
				else
				{
					// Any other SKR clears these 14 accounts; the two Kursdiff accounts keep their
					// values.
					this.Erlöskonto = null;
					this.Forderungenkonto = null;
					this.Hauptkassekonto = null;
					this.Kassekonto = null;
					this.Kostenkonto = null;
					this.KuSkontikonto = null;
					this.LiSkontikonto = null;
					this.MwStkonto = null;
					this.Postenkonto = null;
					this.Verbindlichkeitenkonto = null;
					this.Vorsteuerkonto = null;
					this.SaldenvortragKukonto = null;
					this.SaldenvortragLikonto = null;
					this.SaldenvortragSKkonto = null;
				}

				//Einrichtung der Steuerschlüssel
				dbConn.nonquery ("update steuerschluessel set " +
					" erloeskonto = null,  Kostenkonto = null , Mwstkonto = null,  VstKonto = null, " +
					" SkontoKonto = null,  MwstNFKonto = null") ;

				// Every steuerschluessel row has just had its six account columns cleared; this
				// branch refills ten rows by nummer from SKR03 accounts. For example, key 1 gets
				// erloeskonto set to the sachkontoid of account 8400 with skrnummer 3. A subquery
				// that finds no matching account yields NULL, and the column stays empty.
				if (skr == SachKontoRahmen.SKR03)
				{
					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 8400 and skrnummer=3), " + 
						" Kostenkonto = null , " +
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 1775 and skrnummer=3), " + 
						" VstKonto = null, " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 8735 and skrnummer=3), " +
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 1765 and skrnummer=3) " +
						" where nummer =1") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 8300 and skrnummer=3), " + 
						" Kostenkonto = null , " +
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 1771 and skrnummer=3), " + 
						" VstKonto = null, " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 8731 and skrnummer=3), " +
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 1761 and skrnummer=3) " +
						" where nummer =2") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 8340 and skrnummer=3), " + 
						" Kostenkonto = null , " +
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 1776 and skrnummer=3), " + 
						" VstKonto = null, " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 8735 and skrnummer=3), " +
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 1766 and skrnummer=3) " +
						" where nummer =3") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 8400 and skrnummer=3), " + 
						" Kostenkonto = null , " +
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 1776 and skrnummer=3), " + 
						" VstKonto = null, " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 8735 and skrnummer=3), " +
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 1766 and skrnummer=3) " +
						" where nummer =19") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 8000 and skrnummer=3), " + 
						" Kostenkonto = null , " +
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 1771 and skrnummer=3), " + 
						" VstKonto = null, " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 8730 and skrnummer=3), " +
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 1761 and skrnummer=3) " +
						" where nummer =499") ;

					// Keys 500, 501, 502, 519 and 999 receive Kostenkonto, VstKonto and
					// SkontoKonto and leave erloeskonto, Mwstkonto and MwstNFKonto null. Keys 1,
					// 2, 3, 19 and 499 above do the opposite.
					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 3400 and skrnummer=3), " +
						" Mwstkonto = null, " + 
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1575 and skrnummer=3), " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 3735 and skrnummer=3), " +
						" MwstNFKonto = null " +
						" where nummer =500") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 3300 and skrnummer=3), " +
						" Mwstkonto = null, " + 
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1571 and skrnummer=3), " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 3731 and skrnummer=3), " +
						" MwstNFKonto = null " +
						" where nummer =501") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 3340 and skrnummer=3), " +
						" Mwstkonto = null, " + 
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1576 and skrnummer=3), " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 3735 and skrnummer=3), " +
						" MwstNFKonto = null " +
						" where nummer =502") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 3400 and skrnummer=3), " +
						" Mwstkonto = null, " + 
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1576 and skrnummer=3), " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 3735 and skrnummer=3), " +
						" MwstNFKonto = null " +
						" where nummer =519") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 3200 and skrnummer=3), " +
						" Mwstkonto = null, " + 
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1571 and skrnummer=3), " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 3730 and skrnummer=3), " +
						" MwstNFKonto = null " +
						" where nummer =999") ;
				}
				else if (skr == SachKontoRahmen.SKR04)
				{
					// SKR04 fills the same ten keys with skrnummer 4 accounts. Any other SKR
					// leaves every row with the cleared columns.
					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 4400 and skrnummer=4), " + 
						" Kostenkonto = null , " +
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 3805 and skrnummer=4), " + 
						" VstKonto = null, " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 4735 and skrnummer=4), " +
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 3815 and skrnummer=4) " +
						" where nummer =1") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 4300 and skrnummer=4), " + 
						" Kostenkonto = null , " +
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 3801 and skrnummer=4), " + 
						" VstKonto = null, " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 4731 and skrnummer=4), " +
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 3811 and skrnummer=4) " +
						" where nummer =2") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 4340 and skrnummer=4), " + 
						" Kostenkonto = null , " +
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 3806 and skrnummer=4), " + 
						" VstKonto = null, " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 4736 and skrnummer=4), " +
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 3815 and skrnummer=4) " +
						" where nummer =3") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 4400 and skrnummer=4), " + 
						" Kostenkonto = null , " +
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 3806 and skrnummer=4), " + 
						" VstKonto = null, " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 4735 and skrnummer=4), " +
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 3816 and skrnummer=4) " +
						" where nummer =19") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 4000 and skrnummer=4), " + 
						" Kostenkonto = null , " +
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 3801 and skrnummer=4), " + 
						" VstKonto = null, " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 4730 and skrnummer=4), " +
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 3811 and skrnummer=4) " +
						" where nummer =499") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 5400 and skrnummer=4), " +
						" Mwstkonto = null, " + 
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1405 and skrnummer=4), " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 5735 and skrnummer=4), " +
						" MwstNFKonto = null " +
						" where nummer =500") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 5300 and skrnummer=4), " +
						" Mwstkonto = null, " + 
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1401 and skrnummer=4), " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 5731 and skrnummer=4), " +
						" MwstNFKonto = null " +
						" where nummer =501") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 5400 and skrnummer=4), " +
						" Mwstkonto = null, " + 
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1406 and skrnummer=4), " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 5735 and skrnummer=4), " +
						" MwstNFKonto = null " +
						" where nummer =502") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 5400 and skrnummer=4), " +
						" Mwstkonto = null, " + 
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1405 and skrnummer=4), " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 5735 and skrnummer=4), " +
						" MwstNFKonto = null " +
						" where nummer =519") ;

					dbConn.nonquery ("update steuerschluessel set " +
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 5200 and skrnummer=4), " +
						" Mwstkonto = null, " + 
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1401 and skrnummer=4), " +
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 5730 and skrnummer=4), " +
						" MwstNFKonto = null " +
						" where nummer =999") ;
				}

				// The default tax keys are loaded after the updates, so the objects carry the new
				// account columns. They are then written by the final Save together with
				// eingerichtet.
				this.SteuerschlüsselEinkauf = Steuerschlüssel.SteuerschlüsselLaden (Benutzerverwaltung.User.Current, STEUERSCHLUESSEL_EINKAUF) ;
				this.SteuerschlüsselVerkauf = Steuerschlüssel.SteuerschlüsselLaden (Benutzerverwaltung.User.Current, STEUERSCHLUESSEL_VERKAUF) ;

				eingerichtet = true ;
				this.Save() ;
				dbConn.Commit() ;
			}
			catch (FenvitoConstraintException)
			{
				// A constraint violation anywhere in the switch rolls back the whole transaction
				// and becomes a translated message saying the Sachkonten and Steuerschlüssel are
				// still in use.
				dbConn.Rollback() ;
				throw new ApplicationException (Sprachtools.Translate ("Die Kontenrahmenumstellung wurde nicht erfolgreich\n da Sachkonten und Steuerschlüssel noch verwendet werden.")) ;
			}
			catch (Exception ex)
			{
				dbConn.Rollback() ;
				throw ex ;
			}
		}

        /// <summary>
        /// Prozedur Erweiterung der Kontennummern
        /// </summary>
		public void NummernkreisErweiterung()
		{
			// Lengthens every stored account number by one digit by appending '0' in each table
			// that holds one, and steps Kontonummern to the next ID. For example, Sachkonto 8400
			// becomes 84000, and a buchung with KontoSoll 1200 gets 12000.
			try
			{
                //Länge der Nummern

				if (dbConn == null)
				{
					return ;
				}

			    // Moves to the Kontonummern whose ID is one above the current one. The new value
			    // reaches the database through the Save near the end of this method.
			    if (this.Kontonummern != null) 
				{
					this.Kontonummern = Kontonummern.GetByID (this.Kontonummern.ID + 1) ;
				} 
				else 
				{
					this.Kontonummern = Kontonummern.S5P6;
				}

				// MySQL-style write locks on the seven tables being rewritten. The finally block
				// always issues UNLOCK TABLES, whether the change succeeded or not.
				dbConn.nonquery ("LOCK TABLES " +
					" sachkonto WRITE," +
					" kunden WRITE," +
					" buchung WRITE," +
					" buchungsvorgang WRITE," +
					" kassenblatt WRITE," +
					" kassenbeleg WRITE," +
					" zahlungsposition WRITE") ;
				//Änderung der Tabellen

				//Sachkonten
				dbConn.BeginTransaction() ;


				// The unique index is dropped before the update and recreated afterwards, so
				// uniqueness is only checked on the final lengthened numbers.
				dbConn.nonquery ("drop index Index_Nummer on Sachkonto") ;
				dbConn.nonquery ("update sachkonto set nummer = ConCat(nummer,'0')") ;
				// Recreated as unique on (Nummer, SKRNummer). A duplicate is handled by the
				// FenvitoDuplicateEntryException branch below, which rolls back and reports a
				// translated message.
				dbConn.nonquery ("create unique index Index_Nummer on Sachkonto (Nummer, SKRNummer)") ;

				//Kunden
				dbConn.nonquery ("update kunden set nummer = ConCat(nummer,'0')") ;

				//Buchungen
				dbConn.nonquery ("update buchung set KontoSoll = ConCat(KontoSoll,'0'), KontoHaben = ConCat(KontoHaben,'0')") ;

				//Buchungsvorgänge
				dbConn.nonquery ("update buchungsvorgang set Konto = ConCat(Konto,'0'), GegenKonto = ConCat(GegenKonto,'0')") ;

				//Kassenbücher
				dbConn.nonquery ("update kassenblatt set aKontoNr = ConCat(aKontoNr,'0')") ;
				dbConn.nonquery ("update kassenbeleg set aGegenKontoNr = ConCat(aGegenKontoNr,'0')") ;

				//Zahlungsposition
				dbConn.nonquery ("update zahlungsposition set aKundenNummer = ConCat(aKundenNummer,'0')") ;
				
				// Writes the stepped Kontonummern inside the same transaction as the renumbering.
				this.Save() ;

				dbConn.Commit() ;
			}
			catch (FenvitoDuplicateEntryException)
			{
				dbConn.Rollback() ;
				throw new ApplicationException (Sprachtools.Translate ("Fehler beim Speichern der Nummer aufgetreten!")) ;
			}
			catch (Exception ex)
			{
				dbConn.Rollback() ;
				throw ex ;
			}
			finally
			{
				dbConn.nonquery ("UNLOCK TABLES") ;
			}
		}

		/// <summary>
		/// Copies MahnStufe3's Gebühr into fpGebuehr of every MahnStufe row whose Nummer is above
		/// MahnStufe3.MahnStufeNr. With level 3 that covers rows 4 and upward. Reading MahnStufe3
		/// creates it on first use.
		/// </summary>
		private void UpdateMahnStufe()
		{
            dbConn.UpdateValues("MahnStufe", "Nummer > " + this.MahnStufe3.MahnStufeNr,
                new Parameter("fpGebuehr", this.MahnStufe3.Gebühr));

        }

		private void Load() 
		{
			// Reads only the first row of FiBuParameter. When the table is empty, it throws a
			// translated ApplicationException that asks the user to set up the FiBu.
			using (IDataReaderEx dr = dbConn.getResultReaderEx ( " select * from FiBuParameter " )) 
			{
				if ( ! dr.Read() )
				{
					throw new ApplicationException (Sprachtools.Translate ("Richten Sie bitte die Finanzbuchhaltung unter Rechnungswesen->Einrichtung->Finanzbuchhaltung ein!")) ;
				}

				// Reference columns are read only as IDs here; the property getters build the
				// objects later.
				this.isNew = false ;

				fibuParameterID = dr.GetInt32 ("FiBuParameterID") ;

				datev = DatevSchnittstelle.GetByID (dr.GetInt32 ("eDatevSchnittstelle")) ;
				aufteilung = AufteilungsTyp.GetByID (dr.GetInt32 ("eAufteilung")) ;
				maske = (Maske) dr.GetInt32 ("eMaske") ;
				this.UStVoranmeldung = UStVoranmeldungArt.GetByID (dr.GetInt32 ("eUSTVoranmeldung")) ;
				this.KSTRechnung = dr.GetBoolean ("bKSTRechnung") ;
				this.KTRRechnung = dr.GetBoolean ("bKTRRechnung") ;
				// Int32.Parse on the column text, so a non-numeric value throws FormatException.
				// MahnRhythmus, Zahlungsfrist, MaxMahnStufe, fpMinBetrag and ZinsenMahnStufe are
				// read the same way below.
				this.nachkomma= Int32.Parse(dr["Nachkomma"].ToString());

				this.stSchlVerkaufID = dr.GetNullsafeInt ("StSchlVerkaufID") ;
				this.stSchlEinkaufID = dr.GetNullsafeInt ("StSchlEinkaufID") ;
				this.jahrID = dr.GetNullsafeInt ("GeschaeftsJahrID") ;

				sKR = SachKontoRahmen.GetByID (dr.GetInt32 ("eSKR")) ;

				erlöskontoID = dr.GetNullsafeInt ("KontoErloese") ;
				forderungenkontoID = dr.GetNullsafeInt ("KontoForderungen") ;
				hauptkassekontoID = dr.GetNullsafeInt ("KontoHauptkasse") ;
				kassekontoID = dr.GetNullsafeInt ("KontoKasse") ;
				kostenkontoID = dr.GetNullsafeInt ("KontoKosten") ;
				kuSkontikontoID = dr.GetNullsafeInt ("KontoKuSkonti") ;
				liSkontikontoID = dr.GetNullsafeInt ("KontoLiSkonti") ;
				mwStkontoID = dr.GetNullsafeInt ("KontoMwSt") ;
				postenkontoID = dr.GetNullsafeInt ("KontoPosten") ;
				verbindlichkeitenkontoID = dr.GetNullsafeInt ("KontoVerbindlichkeiten") ;
				vorsteuerkontoID = dr.GetNullsafeInt ("KontoVorsteuer") ;
				saldenvortragKukontoID = dr.GetNullsafeInt ("KontoSaldenvortragKu") ;
				saldenvortragLikontoID = dr.GetNullsafeInt ("KontoSaldenvortragLi") ;
				saldenvortragSKkontoID = dr.GetNullsafeInt ("KontoSaldenvortragSK") ;
				aufwendungenKurskontoID =  dr.GetNullsafeInt ("KontoAufwendungenKursdiff") ;
				erträgeKurskontoID = dr.GetNullsafeInt ("KontoErtraegeKursdiff") ;

				kontoNr = Kontonummern.GetByID (dr.GetInt32 ("eKontonummern")) ;
				MahnRhythmus = Int32.Parse (dr["MahnRhythmus"].ToString()) ;
				Zahlungsfrist = Int32.Parse (dr["Zahlungsfrist"].ToString()) ;
				MaxMahnStufe = Int32.Parse (dr["MaxMahnStufe"].ToString()) ; 
				MinBetrag = Decimal.Parse (dr["fpMinBetrag"].ToString()) ; 
				ZinsenMahnStufe = Int32.Parse (dr["ZinsenMahnStufe"].ToString()) ;
				SollBesteuerung=dr.GetBoolean("bSollBesteuerung");
				BelegeEinzelnVerbuchen = dr.GetBoolean ("bBelegeEinzeln") ;
				NullBelegeVerbuchen = dr.GetBoolean("bNullBelegeVerbuchen");
				eingerichtet = dr.GetBoolean ("bEingerichtet") ;
				KennzeichenEinstellung = KennzeichenEinstellung.GetByID(dr.GetInt32 ("eKennzeichen"));
				kreditlimitJahre=dr.GetInt16("kreditlimitJahre");
				startFibu=dr.GetFenvitoDate("dateStartFibu");

			}

			// Built after the reader is disposed, so these follow-up loads do not run while it is
			// still open. jahr comes from GeschaeftsJahrID, and the lock needs the ID read above.
			jahr = new GeschaeftsJahr(user, this.JahrID);
			mahnwesen = MahnwesenEinrichtung.GetMahnwesenEinrichtung();
			rowVersionInfo = CreateRowVersionInfo();
        
		}

		private void ErsteBuchungsperiodeSetzen()
		{
			// Refuses as soon as any buchung row exists; the ApplicationException then rolls back
			// the caller's transaction.
			if (this.MandantBebucht)
			{
				throw new ApplicationException (Sprachtools.Translate ("Der Mandant ist bebucht!"));
			}
					
			// Removes sessions, cash sheets and documents, and all booking periods before the
			// single new first period is created.
			dbConn.nonquery ("Delete from sitzung") ;
			dbConn.nonquery ("Delete from kassenbeleg") ;
			dbConn.nonquery ("Delete from kassenblatt") ;
			dbConn.nonquery ("Delete from buchungsperiode") ;

			// The BuchungPeriode constructor is called only for its effect; the object is not
			// kept. Year and month come from DateBeginnJahr, and the year ID comes from jahr.
			new BuchungPeriode (user, DateBeginnJahr.Year, DateBeginnJahr.Month, jahr.ID) ;
			
		}
			
		public void FiBuRücksetzen()
		{
			// Runs the complete first setup on this instance. Delete wipes bookings and balances,
			// the settings row and every Geschaeftsjahr row are removed, and the settings are
			// rebuilt with defaults.
			this.ErsteFiBuEinrichtung();
		}

		private void ErsteFiBuEinrichtung ()
		{
			try
			{
				// Rebuilds the FiBu from scratch: reset, new year, minimal settings row, first
				// booking period, then UmstellungSKR for SKR03. Any failure rolls back and becomes
				// a translated generic message; the original exception is not kept.
				isNew = true;

				// Delete starts and commits its own transaction before the one below begins.
				this.Delete();

				dbConn.BeginTransaction();

				// sitzung and buchungsperiode are emptied before the settings row and every
				// Geschaeftsjahr row are deleted.
				dbConn.nonquery ("DELETE FROM sitzung");
				dbConn.nonquery ("DELETE FROM buchungsperiode");
				dbConn.nonquery ("DELETE FROM fibuparameter");
				dbConn.nonquery ("DELETE FROM Geschaeftsjahr");

				DateTime dateBeginn;
			    // The new year starts on January 1 of the year given by the database server's
			    // GetDate, so any server date within a year gives the first of January of that
			    // year.
			    DateTime aktDate =user.Datenbankverbindung.GetDate() ;

				dateBeginn = new DateTime (aktDate.Year, 1, 1) ;			

				jahr = new GeschaeftsJahr( user, dateBeginn );
				this.jahrID = jahr.ID;

				this.BelegeEinzelnVerbuchen = true ;
				this.SollBesteuerung=true;

				this.SteuerschlüsselEinkauf = Steuerschlüssel.SteuerschlüsselLaden ( Benutzerverwaltung.User.Current, STEUERSCHLUESSEL_EINKAUF ) ;
				this.SteuerschlüsselVerkauf = Steuerschlüssel.SteuerschlüsselLaden ( Benutzerverwaltung.User.Current, STEUERSCHLUESSEL_VERKAUF ) ;

				this.NachkommaStelle = 2;

				belegeEinzelnVerbuchen = false ;
				sKR = SachKontoRahmen.SKR03 ;

				// The year is saved before the insert, and the insert stores its ID as
				// GeschaeftsJahrID.
				jahr.Save();

				// Only a minimal row is inserted: both tax keys, SKR03, Kontonummern (S4P5 through
				// its getter default) and the year. The Saves inside UmstellungSKR write the
				// remaining columns.
				this.fibuParameterID = dbConn.InsertValues_ID("FiBuParameter",
					new Parameter ("StSchlEinkaufID", this.SteuerschlüsselEinkauf),
					new Parameter ("StSchlVerkaufID", this.SteuerschlüsselVerkauf),
					new Parameter ("eSKR", this.SKR),
					new Parameter ("eKontonummern", this.Kontonummern),
					new Parameter ("GeschaeftsJahrID", this.jahr.ID));

				// Needs the ID just returned by the insert.
				rowVersionInfo = CreateRowVersionInfo();

				// Runs after Delete has removed every buchung row, so the MandantBebucht check
				// inside passes unless bookings arrive in between.
				ErsteBuchungsperiodeSetzen();

				// Must be set before UmstellungSKR, because the Save calls inside it call
				// mahnwesen.Save.
				mahnwesen = MahnwesenEinrichtung.GetMahnwesenEinrichtung();

				// Passing true skips deleting kstkontozuordnung, which Delete has already emptied.
				this.UmstellungSKR (this.sKR, true) ;

	            // Set again after the Saves inside UmstellungSKR have cleared them, so callers see
	            // the record as new and modified.
	            isNew = true ;
				modified = true ;

				dbConn.Commit();

			}
			catch (Exception)
			{
				dbConn.Rollback() ;
				throw new Exception(Sprachtools.Translate("Das Rücksetzen der Finanzbuchhaltung ist fehlgeschlagen")) ;
			}
		}
		#endregion
		#region Factory
		public static FiBuParameter GetFibuParameter(User user)
		{
			// Uses the given user and never runs first setup; the shared instance is returned if
			// one exists.
			return GetFibuParameter (user,false);
		}

		public static FiBuParameter GetFibuParameter()
		{
			// Uses Benutzerverwaltung.User.Current as the user.
			return GetFibuParameter (Benutzerverwaltung.User.Current,false);
		}

		public static FiBuParameter GetFibuParameter(User user, bool ersteEinrichtung)
		{
			// Creates the shared instance only when none exists. Once it does, user and
			// ersteEinrichtung are ignored, so a later call with ersteEinrichtung true does not
			// rerun the setup; FiBuRücksetzen does that.
			if (staticParameter==null)
			{
				staticParameter = new FiBuParameter (user, ersteEinrichtung) ;
			}

			return staticParameter;
		}
		#endregion
		public static void VorlJahresAbschluss(User user, DateTime dateBeginn)
		{
			//Vorjahresabschluss
			if (staticParameter.jahr.Jahresabschluss!=Jahresabschluss.Vorläufig)
			{
				// The year before the current one, as returned by
				// GeschaeftsJahr.VorGeschaeftsJahrID; the older years are only updated when this
				// ID is valid.
				int jjid = GeschaeftsJahr.VorGeschaeftsJahrID(user);

				if (DatensatzToolkit.IsValidID (jjid))
				{
                    // The previous year becomes Endgültig with JahrTyp Vorvorjahr.
                    user.Datenbankverbindung.UpdateValues("GeschaeftsJahr",
                        "JahrID = " + jjid,
                        new Parameter ("eJahresabschluss", Jahresabschluss.Endgültig),
                        new Parameter ("eJahrTyp", JahrTyp.Vorvorjahr));

                    // Every year with a lower JahrID becomes Endgültig with JahrTyp Kein.
                    user.Datenbankverbindung.UpdateValues("GeschaeftsJahr",
                        "JahrID < " + jjid,
                        new Parameter ("eJahresabschluss", Jahresabschluss.Endgültig),
                        new Parameter ("eJahrTyp", JahrTyp.Kein));
				}

				// The current year is marked Vorläufig and becomes the Vorjahr. It records the
				// closing date from the server, the closing user and the highest buchung ID at
				// this moment.
				staticParameter.jahr.Jahresabschluss = Jahresabschluss.Vorläufig;
				staticParameter.jahr.JahrTyp = JahrTyp.Vorjahr;
				staticParameter.jahr.DateAbschluss = new FenvitoDate (user.Datenbankverbindung.GetDate ());
				staticParameter.jahr.AbschlussBearbeiterID = user.UserID;
				staticParameter.jahr.LtzBuchungID = GeschaeftsJahr.MaxBuchungID(user);
				staticParameter.jahr.Save();

				// The new year starts at dateBeginn.
				GeschaeftsJahr gj = new GeschaeftsJahr(user, dateBeginn);

                // The condition 1=1 points every FiBuParameter row at the new year.
                user.Datenbankverbindung.UpdateValues("FiBuParameter",
                    "1=1",
                    new Parameter("GeschaeftsJahrID", gj.ID));

				// Replaces the shared instance with a fresh Load, so any reference still held to
				// the old instance keeps the closed year.
				staticParameter = new FiBuParameter (user, false) ;
				
			}
			
		}

		
		
	}

}
