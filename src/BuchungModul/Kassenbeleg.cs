/*
 * Holds one receipt of a cash sheet as fields that mirror a row of the Kassenbeleg table. The
 * constructor that takes a Kassenblatt inserts the row at once with sheet, editor, current date
 * and a running number. The constructor that takes an ID fills every field through Load. Setters
 * change only memory until Save writes all fields back in one update. Bestandausrechnen derives
 * running balances from the stored balance of the previous receipt, and the two
 * NummernAktualisieren overloads renumber the other receipts of the same sheet after a delete or a
 * move.
 */
using System;
using System.Data;
using System.Collections;
using WindowsControlLibrary;
using Benutzerverwaltung;
using FiBuModul;
using WindowsControlLibrary.Data;


namespace BuchungModul
{
	//--------------------------------------
	/// <summary>
	/// Diese Klasse stellt einen einzelnen Kassenbeleg
	/// dar.
	/// 
	/// Sie dient der Abstraktion der Datenbankrepsäsentation
	/// des Kassenbelegs.
	/// 
	/// Viele Attribute sind nichtöffentlich und können nur
	/// mittels Get- und Set-Methoden geändert bzw. abgefragt
	/// werden.
	/// 
	/// </summary>
	public class Kassenbeleg : WindowsControlLibrary.IDatensatz, WindowsControlLibrary.IDatabaseRow
	{
		/// <summary>
		/// Instanz der Datenbankverbindung.
		/// </summary>
		private WindowsControlLibrary.DB_Connection dbConn;

		/// <summary>
		/// Der aktive Benutzer im System.
		/// </summary>
		private User user;
		
		/// <summary>
		/// ID of the cash sheet this receipt belongs to; every numbering and balance query is
		/// limited to receipts with this sheet ID.
		/// </summary>
		private int kassenblattID;


		/// <summary>
		/// Die eindeutige ID des Kassenbelegs
		/// </summary>
		private int kassenbelegID;


		/// <summary>
		/// Die ID des Buchungseintrags, der für diesen Beleg steht
		/// </summary>
		private int buchungID;


		/// <summary>
		/// Das Datum des Belegs.
		/// </summary>
		private WindowsControlLibrary.FenvitoDate belegDatum;


		/// <summary>
		/// Die erste Belegnummer.
		/// </summary>
		private string belegNr1;

		/// <summary>
		/// Die zweite Belegnummer.
		/// </summary>
		private string belegNr2;

		/// <summary>
		/// Der Buchungstext
		/// </summary>
		private string buchungsText;

		/// <summary>
		/// ID des verwendeten Steuerschlüssels.
		/// </summary>
		private int stSchl;

		/// <summary>
		/// Instanz des verwendeten Steuerschlüssels.
		/// </summary>
		private Steuerschlüssel steuerschlüssel;

		/// <summary>
		/// Value of the DatevSteuerschluessel column, loaded and saved unchanged.
		/// </summary>
		private int datev;

		/// <summary>
		/// Value of the bDatevAusgelagert column, loaded and saved unchanged.
		/// </summary>
		private bool datevAusgelagert;

		/// <summary>
		/// Anfangsbestand des Kassenblatts vor diesem Eintrag.
		/// </summary>
		private decimal anfangsbestand;

		/// <summary>
		/// Ausgabe
		/// </summary>
		private decimal betragAusgabe;

		/// <summary>
		/// Einnahme.
		/// </summary>
		private decimal betragEinnahme;

		/// <summary>
		/// Aktueller Bestand nach diesem Eintrag.
		/// </summary>
		private decimal bestand;

		/// <summary>
		/// Tax rate set only by SteuerBerechnen and saved as fpSteuerSatz; it is zero whenever no
		/// tax was computed.
		/// </summary>
		private decimal steuerSatz;

		/// <summary>
		/// Tax amount from SteuerBerechnen or the Steuer setter, saved as fpSteuerBetrag.
		/// </summary>
		private decimal steuer;

		/// <summary>
		/// ID der Kostenstelle dieses Eintrags.
		/// </summary>
		private int kst;

		/// <summary>
		/// sID des Kostenträgers dieses Eintrags.
		/// </summary>
		private int ktr;

		/// <summary>
		/// Cost centre object built lazily from kst by the Kostenstelle getter.
		/// </summary>
		private Kostenstelle kostenstelle;

		/// <summary>
		/// Instanz des Kostenträgers dieses Eintrags.
		/// </summary>
		private Kostenstelle kostenträger;


		/// <summary>
		/// ID des Bearbeiters dieses Eintrags.
		/// </summary>
		private int bearbeiterID;

		/// <summary>
		/// Cache only; the EinnahmeAusgabeTyp getter overwrites it on every read.
		/// </summary>
		private EinnahmeAusgabeTyp einnahmeAusgabeTyp;

		/// <summary>
		/// Running number of the receipt within its sheet, held as a string by LaufendeNummer and
		/// parsed by the Nummer property.
		/// </summary>
		private LaufendeNummer nummer;

		/// <summary>
		/// ID des Gegenkontos für diesen Eintrag.
		/// </summary>
		private int kontoID;

		/// <summary>
		/// Counter account built lazily from kontoID and kontoArt by the Konto getter.
		/// </summary>
		private IKontoInterface konto;

		/// <summary>
		/// Nummer des Gegenkontos dieses Eintrags.
		/// </summary>
		private string gegenkontoNr;

		/// <summary>
		/// Kind of the counter account; the Konto getter needs it together with a valid kontoID.
		/// </summary>
		private KontoArt kontoArt;


		
		/// <summary>
		/// True only for receipts made by the inserting constructor, until Save succeeds; Reject
		/// deletes the row of such receipts.
		/// </summary>
		private bool isNew;


		/// <summary>
		/// Set by SetModified and cleared by Save and Reject.
		/// </summary>
		private bool modified;


		/// <summary>
		/// Set by Delete after the row is removed; a second Delete then throws.
		/// </summary>
		private bool deleted;


		/// <summary>
		/// Value of the bVerbucht column, loaded and saved.
		/// </summary>
		private bool verbucht;

	
		//--------------------------------------------
		//	Konstruktoren
		//--------------------------------------------
		
		//....................
		/// <summary>
		/// Erstellt einen neuen Kassentblatteintrag für das Kassenbuch.
		/// 
		/// </summary>
		/// <param name="user">Die aktive Instanz eines Benutzerdatenobjekts.</param>
		/// <param name="kassenblatt">Das Kassenblatt, für welches der Eintrag gilt.</param>
		/// 
		public Kassenbeleg(User user, Kassenblatt kassenblatt)
		{
			this.user = user;
			// Marks the receipt as new, so that Reject deletes the row that this constructor
			// inserts.
			isNew = true;

		dbConn = user.Datenbankverbindung;
		bearbeiterID			= user.UserID;
		kassenblattID			= kassenblatt.ID;


		//Datum und Nummer müssen erst erzeugt werden, weil sie für den INSERT gebraucht werden
		//Datum auf aktuelles Datum setzen
		DateBelegDatum = new FenvitoDate(user.Datenbankverbindung.GetDate());

		// The filter limits number generation to receipts of the same sheet. The row is inserted
		// right after this, so the receipt exists in the database from construction on, and
		// kassenbelegID holds the ID that InsertValues_ID returns.
		nummer = new LaufendeNummer(dbConn, false, "Kassenbeleg", "Nummer", " KassenblattID= " + kassenblattID);
	

		// Datenbankeintrag anlegen
 		kassenbelegID = dbConn.InsertValues_ID("Kassenbeleg",new Parameter[] 
 			{
				new Parameter("KassenblattID",kassenblattID),
				new Parameter("BearbeiterID",bearbeiterID),
				new Parameter("dateBelegDatum",DateBelegDatum),
				new Parameter("Nummer", nummer)
 			});
		}


		//--------------------------------------
 		public Kassenbeleg(User user, int kassenbelegID)
		{
			// Sets only the user, the connection and the ID before Load reads the remaining
			// fields; isNew stays false, so Reject never deletes a receipt loaded this way.
			this.user					= user;
			dbConn						= user.Datenbankverbindung;

			// Gewinnung der übergebenen Daten
 			this.kassenbelegID			= kassenbelegID;

			// Verbindung zur Datenbank herstellen.
			// Daten vom DBMS laden.
			Load();
 		}


		//----------------    Properties    ---------------

		//--------------------------------------
		public int ID{
			get{
				return kassenbelegID;
			}
		}

		//--------------------------------------
		public int KassenblattID{
			get{
				return kassenblattID;
			}
		}

		//--------------------------------------
		public int BuchungID{
			get{
				return buchungID;
			}

      // Changes only the field; Save writes it through DB_Connection.NullsafeInt.
      set { buchungID = value; }
		}

		//--------------------------------------
		public int Nummer
		{
			get
			{
				// Parses the string kept by LaufendeNummer, so a non-numeric value throws
				// FormatException here.
				return int.Parse(nummer.Nummer);
			}
			set
			{
      			// Changes only memory; Save or the renumbering methods write the number to the
      			// row.
      			nummer.Nummer = value.ToString();
			}
		}

		//--------------------------------------
		public bool Verbucht
		{
			get{
				return verbucht;
			}
			set{
				verbucht = value;
			}
		}


		//------------------------------
		/// <summary>
		/// Property für das Gegenkonto.
		/// 
		/// </summary>
		public IKontoInterface Konto
		{
			get{
				// Creates the account through KontoFactory only when kontoID is valid and kontoArt
				// is known; otherwise it returns null and tries again on the next read.
				if(konto == null){
					if((DatensatzToolkit.IsValidID(kontoID))&&(kontoArt != null)){
						konto = KontoFactory.CreateKonto(kontoID, kontoArt);
					}
				}
				return this.konto;
			}
			set{
				konto = value;
				// Keeps kontoID, kontoArt and gegenkontoNr in step with the assigned account;
				// gegenkontoNr is the kind's Bezeichnung, a space and the account number, e.g. "X"
				// and "4711" give "X 4711".
				if(value != null){
					kontoID = konto.ID;
					gegenkontoNr = konto.KontoArt.Bezeichnung + " " + konto.KontoNr;
					kontoArt = konto.KontoArt;
				}
				else{
					// Clearing the account resets all three derived fields, so Save writes ID 0,
					// an empty number and no kind.
					kontoID = 0;
					gegenkontoNr = "";
					kontoArt = null;
				}
			}
		}

		//--------------------------------------
		public string BuchungsText{
			get{
				return buchungsText;
			}
			set{
				buchungsText = value;
			}
		}

		//--------------------------------------
		/// <summary>
		/// Property für das Datum des Belegs.
		/// 
		/// </summary>
		public FenvitoDate DateBelegDatum
		{
			get
			{
				return belegDatum;
			}
			set
			{
				belegDatum = value;
			}
		}

		//--------------------------------------
		/// <summary>
		/// Interne Property für Anfangsbestand. Zum Umrechnen des neuen Bestand.
		/// </summary>
		private decimal Anfangsbestand
		{
			get{
				// Returns the start balance that Bestandausrechnen last read from the sheet;
				// before that call it is zero.
				return anfangsbestand;
			}
		}


		//--------------------------------------
		/// <summary>
		/// Property für den Einnahmebetrag
		/// </summary>
		public decimal BetragEinnahme
		{
			get
			{
				return betragEinnahme;
			}
			set
			{
				betragEinnahme = value;
			}
		}

		//--------------------------------------
		/// <summary>
		/// Property für den Ausgabebetrag
		/// </summary>
		public decimal BetragAusgabe
		{
			get
			{
				return betragAusgabe;
			}
			set
			{
				betragAusgabe = value;
			}
		}

		//--------------------------------------
		/// <summary>
		/// Property um den Bestand nach diesem Buchungsvorgang zu holen
		/// </summary>
		public decimal Bestand
		{
			get{
				return bestand;
			}
		}


		//--------------------------------------
		/// <summary>
		/// Property der Art der Buchung, also Einnahme oder Ausgabe
		/// </summary>
		public EinnahmeAusgabeTyp EinnahmeAusgabeTyp{
			get{
				// Any positive income makes the receipt an Einnahme; otherwise it counts as
				// Ausgabe, including when both amounts are zero.
				if(betragEinnahme > Decimal.Zero)
				{
					einnahmeAusgabeTyp = EinnahmeAusgabeTyp.Einnahme;
				}
				else{
					einnahmeAusgabeTyp = EinnahmeAusgabeTyp.Ausgabe;	
				}
				return einnahmeAusgabeTyp;
			}
		}



		//--------------------------------------
		/// <summary>
		/// Property um die erste Belegnummer zu holen
		/// </summary>
		public string BelegNr1
		{
			get{
				return belegNr1;
			}
			set
			{
				belegNr1 = value;
			}
		}

		//--------------------------------------
		/// <summary>
		/// Property um die zweite Belegnummer zu holen
		/// </summary>
		public string BelegNr2
		{
			get{
				return belegNr2;
			}
			set
			{
				belegNr2 = value;
			}
		}


		//--------------------------------------
		public int StSchl
		{
			get{
				return stSchl;
			}
			set{
				stSchl = value;
				// Replaces the tax key object with a fresh one for a valid ID, or with null; the
				// Steuerschlüssel setter then writes stSchl back from that object.
				if(DatensatzToolkit.IsValidID(stSchl))
				{
					this.Steuerschlüssel = new Steuerschlüssel(User.Current, stSchl);
				}else{
					this.Steuerschlüssel = null;
				}
			}
		}
		

		//--------------------------------------
		public Steuerschlüssel Steuerschlüssel{
			get{
				// Loads the tax key on first read when only its ID is known, for example after
				// Load.
				if((steuerschlüssel == null)&&(DatensatzToolkit.IsValidID(stSchl)))
				{
					steuerschlüssel = new Steuerschlüssel(user, stSchl);
				}
				return this.steuerschlüssel;
			}
			set{
				// Keeps stSchl in step with the object; null gives ID 0.
				steuerschlüssel = value;
				if(steuerschlüssel != null)
				{
					stSchl = steuerschlüssel.ID;
				}else{
					stSchl= 0;
				}
			}
			
		}


		//--------------------------------------
		public int DATEV{
			get{
				return datev;
			}
			set{
				datev = value;
			}
		}

		//--------------------------------------
		public bool DatevAusgelagert{
			get{
				return datevAusgelagert;
			}
			set{
				datevAusgelagert = value;
			}
		}

		//--------------------------------------
		/// <summary>
		/// Property um die Steuer zu holen
		/// </summary>
		public decimal Steuer
		{
			get{
				return steuer;
			}
			set
			{
				steuer = value;
			}
		}

		//--------------------------------------
		public Kostenstelle Kostenstelle{
			get{
				// Built on first read from kst when the ID is valid; the setter keeps kst in step,
				// with null giving 0.
				if((kostenstelle == null)&&(DatensatzToolkit.IsValidID(kst))){
					kostenstelle = new Kostenstelle(user, kst);
				}
				return kostenstelle;
			}
			set{
				kostenstelle = value;
				if(kostenstelle != null)
				{
					kst = kostenstelle.ID;
				}else{
					kst = 0;
				}
			}
		}

		//--------------------------------------
		public Kostenstelle Kostenträger{
			get{
				// Same lazy pattern as Kostenstelle, based on ktr.
				if((kostenträger == null)&&(DatensatzToolkit.IsValidID(ktr))){
					kostenträger = new Kostenstelle(user, ktr);
				}
				return kostenträger;
			}
			set{
				kostenträger = value;
				if(kostenträger != null)
				{
					ktr = kostenträger.ID;
				}else{
					ktr = 0;
				}
			}
		}

		//------------------------------
		public User Bearbeiter{
			get{
				// Builds a new User object on every read; it returns null when no valid editor ID
				// is stored.
				if(DatensatzToolkit.IsValidID(bearbeiterID)){
					return new User(user, bearbeiterID);
				}
				return null;
			}
		}


		//--------------------------------------------
		//	Methoden
		//--------------------------------------------

		//..............................
		
		//--------------------------------------
		private void Load()
		{
      // Throws FenvitoRecordNotFoundException when no row has this ID.
      using(IDataReaderEx dr = dbConn.getResultReaderEx("select * from Kassenbeleg where KassenbelegID=" + this.ID))
			{
				if(!dr.Read()){
					throw new FenvitoRecordNotFoundException(Fenvito.Globalization.Sprachtools.Translate("Kein Kassenbeleg gefunden!"));
      }
				// Only IDs are read for account, tax key, cost centre and cost unit; their objects
				// are created lazily by the properties.
				nummer            = new LaufendeNummer(dr["Nummer"].ToString());
				kassenblattID  	  = dr.GetNullsafeInt("KassenblattID");
				buchungsText      = dr.GetString("aBuchungstext");
				belegDatum    	  = dr.GetFenvitoDate("dateBelegDatum");
				belegNr1          = dr.GetString("aBelegNr1");
				belegNr2		  = dr.GetString("aBelegNr2");
				gegenkontoNr      = dr.GetString("aGegenkontoNr");
				stSchl			  = dr.GetNullsafeInt("SteuerschluesselID");
				datev			  = dr.GetInt32("DatevSteuerschluessel");
				datevAusgelagert  = dr.GetBoolean("bDatevAusgelagert");
				kst				  = dr.GetNullsafeInt("KostenstelleID");
				ktr				  = dr.GetNullsafeInt("KostentraegerID");
				betragEinnahme	  = dr.GetDecimal("fpEinnahmen");
				betragAusgabe	  = dr.GetDecimal("fpAusgaben");
				kontoID			  = dr.GetNullsafeInt("gegenkontoID");
				// The account kind is resolved from the stored integer through KontoArt.GetByID.
				kontoArt		  = KontoArt.GetByID((dr.GetInt32("eGegenkontoTyp")));
				steuer			  = dr.GetDecimal("fpSteuerBetrag");
				bearbeiterID	  = dr.GetNullsafeInt("BearbeiterID");
				buchungID		  = dr.GetNullsafeInt("BuchungID");
				verbucht		  = dr.GetBoolean("bVerbucht");
				bestand			  = dr.GetDecimal("fpBestand");
				steuerSatz		  = dr.GetDecimal("fpSteuerSatz");
				dr.Close();
			}
		}


		//..............................

		//--------------------------------------
		public void Save()
		{
			// Only one of income and expense may be nonzero, and neither may be negative: income
			// 10 with expense 5 is rejected, and 0 with 0 passes.
			if ((this.BetragEinnahme != Decimal.Zero) && (this.BetragAusgabe != Decimal.Zero))
			{
				throw new FenvitoIllegalOperationException(Fenvito.Globalization.Sprachtools.Translate("BetragEinnahme und BetragAusgabe dürfen nicht gleichzeitig gesetzt sein."));
			}
			if (this.BetragEinnahme < Decimal.Zero || this.BetragAusgabe < Decimal.Zero)
			{
				throw new FenvitoIllegalOperationException(Fenvito.Globalization.Sprachtools.Translate("BetragEinnahme und BetragAusgabe dürfen nicht negativ sein."));
			}

			try{
				// Writes every field in one update. Kostenstelle and Kostenträger are passed as
				// objects through their properties, which loads them first if needed. BearbeiterID
				// takes the ID of the user this object holds.
				dbConn.UpdateValues("Kassenbeleg","KassenbelegID = " + ID,new Parameter[] 
 				{
					new Parameter("KassenblattID",kassenblattID),
					new Parameter("Nummer", this.Nummer),
					new Parameter("dateBelegDatum",belegDatum),
					new Parameter("fpEinnahmen",betragEinnahme),
					new Parameter("fpAusgaben",betragAusgabe),
					
					new Parameter("aBuchungstext",buchungsText),
					new Parameter("aBelegNr1",belegNr1),
					new Parameter("aBelegNr2",belegNr2),
					new Parameter("GegenkontoID",kontoID),
					new Parameter("aGegenkontoNr",gegenkontoNr),
					new Parameter("eGegenkontoTyp",kontoArt),

					new Parameter("KostenstelleID",this.Kostenstelle),

					new Parameter("KostentraegerID",this.Kostenträger),

					new Parameter("SteuerschluesselID",this.stSchl),
					new Parameter("fpSteuerSatz",steuerSatz),
					new Parameter("fpSteuerBetrag",steuer),
					new Parameter("bDatevAusgelagert",datevAusgelagert),
					new Parameter("DatevSteuerschluessel",datev),

					  new Parameter("BearbeiterID",user.UserID),
					  new Parameter("fpBestand",bestand),
					  new Parameter("bVerbucht",Verbucht),
					  new Parameter("BuchungID",DB_Connection.NullsafeInt(buchungID))
				});

			// Only after a successful update is the receipt no longer new or modified.
			isNew = false;
			this.modified = false;
			}catch(FenvitoDuplicateEntryException)
			{
				// A duplicate entry on update is reported as a number conflict.
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
			}catch(Exception ex)
			{
				throw ex;
			}

  		}

		public bool IsNew{
			get{
				return isNew;
			}
		}

		public void SetModified()
		{
			modified = true;
		}

		public bool Modified{
			get{
				return modified;
			}
		}

		public bool Deleted{
			get{
				return deleted;
			}
		}

		public void Reject()
		{
			// A new receipt loses its inserted row. An existing one only loses the modified flag,
			// and its fields are not reloaded.
			if (isNew)
			{
				Delete();
				modified = false;
			} else {
				modified = false;
			}
		}

		public void Delete(){
			// A receipt can be deleted only once; the flag is set after the row is removed and the
			// following receipts are renumbered.
			if(this.Deleted){
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Eintrag ist bereits gelöscht!"));
			}

			dbConn.nonquery("delete from Kassenbeleg where KassenbelegID= " + ID);

			// Must run after the delete, because the renumbering counts the receipts still below
			// the old number.
			NummernAktualisieren();
			deleted = true;
		}



		//--------------------------------------
		public int SteuerschlüsselPrüfen(IKontoInterface Gegenkonto)
		{

			// Without a counter account the tax key is cleared and 0 is returned.
			if(Gegenkonto == null)
			{
				StSchl = 0;
				return StSchl;
			}

			// Assigns the field instead of the Konto property, so kontoID, kontoArt and
			// gegenkontoNr keep their earlier values.
			konto = Gegenkonto;

			// Only a Sachkonto carries a tax key, looked up through the ledger account with the
			// same number; every other kind gets key 0.
			if(this.Konto.KontoArt == KontoArt.Sachkonto)
			{
				dbConn = user.Datenbankverbindung;

        using(IDataReaderEx dr = dbConn.getResultReaderEx("select * from Steuerschluessel left join sachkonto on stSchl = steuerschluesselID where sachkonto.Nummer = " + Konto.KontoNr))	
				{
				  // Throws when the join returns no row for the account number.
				  if(!dr.Read()){
					  throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Steuerschlüssel existiert nicht!"));
          }
					// Going through the StSchl property also rebuilds the Steuerschlüssel object.
					StSchl = dr.GetNullsafeInt("steuerschluesselID");
				}
			}else{
				StSchl = 0;
			}
			return StSchl;
		}


		public decimal SteuerBerechnen(decimal betrag, Steuerschlüssel stSchl)
		{

			// Takes out the tax contained in a gross amount and stores both tax and rate in the
			// fields. A zero amount, a missing key or a zero rate gives 0. The parameter hides the
			// stSchl field.
			if(betrag == 0.00m || (stSchl == null))
			{
				steuer = decimal.Zero;
				steuerSatz = decimal.Zero;
			}else if(stSchl.Steuersatz != 0.00m){
				// E.g. 119 at rate 19: 119/119*100 = 100, so the tax is 119 − 100 = 19, rounded to
				// two decimals.
				steuer = Math.Round(betrag-(betrag/(100+stSchl.Steuersatz)*100),2);
				steuerSatz = stSchl.Steuersatz;
			}else{
				steuer = decimal.Zero;
				steuerSatz = decimal.Zero;
			}	


			return steuer;
		}




		public void Bestandausrechnen()
		{
			// The count serves as the highest number, which holds only while numbers run without
			// gaps from 1.
			int anzahlBelege = int.Parse(dbConn.gettext("select count(*) from Kassenbeleg where KassenblattID = " + kassenblattID));
			

			//Anfangsbestand holen
      using(IDataReaderEx dr = dbConn.getResultReaderEx("SELECT fpAnfangsbestand from  Kassenblatt  where KassenblattID = " + kassenblattID))
			{
        if(!dr.Read()){
					  throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Kein Kassenblatt gefunden!"));
        }
				// Throws when the sheet row is missing.
				anfangsbestand = dr.GetDecimal("fpAnfangsbestand");
				dr.Close();
			}


			// The first receipt starts from the sheet's start balance, e.g. 100 + 20 − 0 = 120;
			// the result stays in memory until Save.
			if(this.Nummer == 1)
			{
				bestand = anfangsbestand + betragEinnahme - betragAusgabe ;
			}else if((this.Nummer > 1) && (anzahlBelege>1))
			{
				// Recomputes and writes the balance of this receipt and every following one, each
				// from the freshly stored balance of its predecessor; this receipt keeps its own
				// amounts and balance.
				decimal einnahme;
				decimal ausgabe;
				decimal laufenderBestand;
				for(int i = this.Nummer; i <= anzahlBelege; i++)
				{
					// Reads the predecessor's balance from the database, so each pass sees the
					// value the previous pass just wrote.
					laufenderBestand = decimal.Parse(dbConn.gettext("select fpBestand from Kassenbeleg where KassenblattID = " + kassenblattID + " and Nummer = " + (i-1)));
		
          // Income and expense come from the stored row, not from this object's unsaved fields.
          using(IDataReaderEx dr = dbConn.getResultReaderEx("SELECT fpEinnahmen, fpAusgaben from Kassenbeleg  where KassenblattID = "  + kassenblattID + " and Nummer = " + i))
					{
            if(!dr.Read()){
					    throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Keine Kassenblatt gefunden!"));
            }
							einnahme = dr.GetDecimal("fpEinnahmen");
							ausgabe = dr.GetDecimal("fpAusgaben");
							dr.Close();
					}


					// E.g. predecessor 120 and stored expense 30 give 90 for this receipt, then
					// stored income 10 gives 100 for the next one.
					laufenderBestand += einnahme - ausgabe ;
					if(i == this.Nummer)
					{
						bestand = laufenderBestand;
					}
					dbConn.UpdateValues("Kassenbeleg","KassenblattID = " + kassenblattID + " and Nummer = " + i, new Parameter[] 
 					{
						new Parameter("fpBestand",laufenderBestand),
				
 					});
				}

			}else{
				
        // Covers any other number, such as a count of one: it adds this object's own amounts to
        // the predecessor's stored balance and writes nothing.
        using(IDataReaderEx dr = dbConn.getResultReaderEx("SELECT fpBestand from Kassenbeleg  where KassenblattID = "  + kassenblattID + " and Nummer = " + (this.Nummer - 1)))
				{
          if(!dr.Read()){
					  throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Keine Kassenblatt gefunden!"));
          }
					bestand = dr.GetDecimal("fpBestand");
					dr.Close();
				}	
		
      
				bestand += betragEinnahme - betragAusgabe ;
				
			}

		}


		//--------------------------------------
		private void NummernAktualisieren()
		{
			// Closes the gap left by a deleted receipt. Each later receipt, in order, gets the
			// count of receipts numbered below the running value plus one. E.g. deleting 2 of 1..4
			// turns 3 into 2, because one receipt lies below 2, and then 4 into 3, because two lie
			// below 3.
			int nummer = this.Nummer;
			IList eintrag;

			eintrag = User.Current.Datenbankverbindung.getSingleColumn("select KassenbelegID from Kassenbeleg where KassenblattID = " + kassenblattID + " and Nummer >" + this.Nummer + " order by Nummer");
			foreach(string kassenbelegID in eintrag){
				User.Current.Datenbankverbindung.UpdateValues("Kassenbeleg", "KassenbelegID = " + kassenbelegID, new Parameter[]
				{
					new Parameter("Nummer",User.Current.Datenbankverbindung.gettext("select count(*)+1 from Kassenbeleg where KassenblattID = " + kassenblattID + " and  Nummer < " + nummer))
				});
				
				nummer = nummer + 1;
			}
		}


		//--------------------------------------
		public void NummernAktualisieren(Kassenbeleg zielEintrag)
		{
			// Moves this receipt to the number of zielEintrag and shifts the receipts in between
			// by one position.
			int quellNummer = this.Nummer;
			int zielNummer = zielEintrag.Nummer;
			int count = 0;
			IList eintrag = new ArrayList();

			// Moving down the list, e.g. 2 to 4 among 1..5: receipts 3 and 4 become 2 and 3.
			if(quellNummer < zielNummer)
			{
				count = this.Nummer;
				eintrag = User.Current.Datenbankverbindung.getSingleColumn("select KassenbelegID from Kassenbeleg where KassenblattID = " + kassenblattID + " and Nummer >" + quellNummer + " and Nummer <= " + zielNummer + " order by Nummer");

				foreach(string kassenbelegID in eintrag){
					User.Current.Datenbankverbindung.UpdateValues("Kassenbeleg", "KassenbelegID = " + kassenbelegID, new Parameter[]
					{
						new Parameter("Nummer",count)
					});
					count = count + 1;
				}

				// Receipts numbered from the target onward are renumbered from target + 1; after
				// the first loop only those past the target remain, e.g. receipt 5 stays 5.
				count = zielNummer + 1;
				eintrag = User.Current.Datenbankverbindung.getSingleColumn("select KassenbelegID from Kassenbeleg where KassenblattID = " + kassenblattID + " and Nummer >= " + zielNummer + " order by Nummer");

				foreach(string kassenbelegID in eintrag){
					User.Current.Datenbankverbindung.UpdateValues("Kassenbeleg", "KassenbelegID = " + kassenbelegID, new Parameter[]
					{
						new Parameter("Nummer",count)
					});
					count = count + 1;
				}
				// Uses the target's number as it was in memory; the database updates above do not
				// change the zielEintrag object.
				this.Nummer = zielEintrag.Nummer;
				User.Current.Datenbankverbindung.UpdateValues("Kassenbeleg", "KassenbelegID = " + ID, new Parameter[]
				{
					new Parameter("Nummer",this.Nummer)
				});
			}else{

				// Moving up the list or staying put, e.g. 4 to 2: receipts 2 and 3 become 3 and 4,
				// and this receipt then takes 2; with equal numbers no row is selected.
				count = zielNummer + 1;
				eintrag = User.Current.Datenbankverbindung.getSingleColumn("select KassenbelegID from Kassenbeleg where KassenblattID = " + kassenblattID + " and Nummer >= " + zielNummer + " and Nummer < " + quellNummer + " order by Nummer");
                
                foreach(string kassenbelegID in eintrag){
					User.Current.Datenbankverbindung.UpdateValues("Kassenbeleg", "KassenbelegID = " + kassenbelegID, new Parameter[]
					{
						new Parameter("Nummer",count)
					});
					count = count + 1;
				}

				this.Nummer = zielEintrag.Nummer;
				User.Current.Datenbankverbindung.UpdateValues("Kassenbeleg", "KassenbelegID = " + ID, new Parameter[]
				{
				new Parameter("Nummer",this.Nummer)
				});


			}
		}
//---------------------------------------------------
		public static IList AlleOffenenKassenblätterIDs(User user)
		{
			// Returns the IDs of sheets not yet booked (bVerbucht = 0) that were opened by this
			// user.
			return user.Datenbankverbindung.getSingleColumn("select KassenblattID from Kassenblatt where bVerbucht = 0 and GeoeffnetBearbeiterID = " + user.UserID); 
		}

	}

}
