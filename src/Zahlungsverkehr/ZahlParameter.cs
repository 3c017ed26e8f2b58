/*
 * Holds the single payment-transaction setup record and applies it to open items. The constructor
 * runs Load, which reads the first row of ZahlVerkehrEinrichtung or inserts one with defaults, and
 * then points the static aktParameter at the instance. Save writes the properties back and calls
 * UpdateOP, which recomputes discount, payment amount, default bank connection and remittance
 * lines for each matching open item. UpdateOP reads its switches from aktParameter, so Save sets
 * that field first. Editing is guarded by a DataRowLocker on key 1, and a granted edit mode
 * reloads the values before they are changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using BuchungModul;
using WährungsModul;


namespace Zahlungsverkehr
{
    /// <summary>
    /// ZahlParameter - Zusammenfassungsbeschreibung.
    /// </summary>
    public partial class ZahlParameter : ILockableDatensatz {

        // Mustervariable für die Methoden
        public static ZahlParameter aktParameter;
        /// <summary>
        /// Shared by all instances and written as fpZahlungsKurs into every open item UpdateOP
        /// updates; as a static decimal it starts at 0.
        /// </summary>
        public static decimal Kurs;
        
        #region Membervariable

        /// <summary>
        /// Benutzervariablen
        /// </summary>			
        User user;
        /// <summary>
        /// Taken from the user in the constructor and used by Load and Save; UpdateOP also goes
        /// through user.Datenbankverbindung and User.Current.
        /// </summary>
        DB_Connection dbConn;
        /// <summary>
        /// Lock handle for the setup row, created at the end of Load.
        /// </summary>
        private DataRowLocker rowVersionInfo;
        /// <summary>
        /// Set only by SetModified and cleared only by Reject; Save leaves it unchanged.
        /// </summary>
        private bool modified;

        // Das Vorlaufdatum
        private int vorlaufTage;

        // Der Zahlrhythmus in Tagen
        private int zahlrhythmus;
        
        // Soll immer der Skontoabzug vorgeenommen werden (auch ohne Termin)
        private bool		immerSkontoAbzug;

        // Offene Posten Kunde zusammenfassen
        private bool		opZusammenfassen;

        // soll der Verwendungszweck automatisch angelegt werden?
        private bool vZweckAutomatisch;

        // Welche Angaben sollen im Verwendungszweck vorausgefüllt werden?
        private bool vZwKundenNr;
        private bool vZwBelegNr;
        private bool vZwBelegdatum;
        private bool vZwBetrag;
        private bool vZwSkonto;
        private Zahlungsverkehr.Zahlvorschlag zahlvorschlag;

        // Die Währung mit der die Zahlung gemacht werden soll
        private WährungsModul.Währung währung;
        /// <summary>
        /// Backing ID for the lazily loaded Währung; Load fills it from the row, or from the
        /// current mandant when it inserts defaults.
        /// </summary>
        private int	währungID=0;

        //AWV
        private int bundeslandnummer;
        /// <summary>
        /// The AWV fields are read only from an existing row; when Load inserts defaults they stay
        /// at zero or false and are not written to the new row.
        /// </summary>
        private int firmennummer;
        private bool bAWVMeldung;
        private decimal awvMeldegrenze;

        /// <summary>
        /// Membervaiablen
        /// </summary>			
        private String VerwZweck1 = "";
        /// <summary>
        /// Scratch values for the open item that UpdateOP is processing; after the loop they hold
        /// the last item's values.
        /// </summary>
        private String VerwZweck2 = "";
        private String VerwZweck3 = "";
        private String VerwZweck4 = "";
        private Decimal ZahlungsBetrag = 0;
        private Decimal SkontoAbzug = 0;
        private int BankverbindungID = 0;
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Loading happens immediately, so constructing an instance reads or creates the setup row
        /// and replaces the static aktParameter.
        /// </summary>
        public ZahlParameter(User user)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            
            Load();
        }

        #endregion Konstruktoren
                
        #region Öffentliche Eigenschaften

        /// <summary>
        /// Fixed at 1 because the setup is treated as a single record; it is the key passed to the
        /// DataRowLocker.
        /// </summary>
        public int ID
        {
            get {return 1;}
        }

        // Die zu bearbeitende Währung
        public Währung Währung
        {
            // Fetches the currency on first access when the stored ID is valid; with an invalid ID
            // it returns null and tries again on the next call.
            get
            {
                if(währung == null && WindowsControlLibrary.DatensatzToolkit.IsValidID(this.währungID))
                    währung = WährungsModul.Währung.GetByID(this.währungID);
                
                return währung;
            }
            set
            {
                this.währungID = WindowsControlLibrary.DatensatzToolkit.GetNullSafeID(value);
                währung = value;
            }
        }
    
        // Das Vorlaufdatum

        public int VorlaufTage
        {
            get	{return vorlaufTage;}
            set {vorlaufTage = value;}
        }

        public int Zahlrhythmus
        {
            get	{return zahlrhythmus;}
            set {zahlrhythmus = value;}
        }

        //AWV
        public int Bundeslandnummer
        {
            get	{return bundeslandnummer;}
            set {bundeslandnummer = value;}
        }

        //AWV
        public int Firmennummer
        {
            get	{return firmennummer;}
            set {firmennummer = value;}
        }


        // Soll immer der Skontoabzug vorgeenommen werden (auch ohne Termin)
        public bool ImmerSkontoAbzug
        {
            get	{return immerSkontoAbzug;}
            set	{immerSkontoAbzug = value;}
        }

        		// Offene Posten Kunde zusammenfassen
		public bool			OPzusammenfassen
		{
			get	{return opZusammenfassen;}
			set	{opZusammenfassen = value;}
		}

        public bool VZweckAutomatisch
        {
            get	{return vZweckAutomatisch;}
            set {vZweckAutomatisch = value;}
        }

        public bool VZwKundenNr
        {
            get	{return vZwKundenNr;}
            set {vZwKundenNr = value;}
        }

        public bool VZwBelegNr
        {
            get	{return vZwBelegNr;}
            set {vZwBelegNr = value;}
        }

        public bool VZwBelegdatum
        {
            get	{return vZwBelegdatum;}
            set {vZwBelegdatum = value;}
        }

        public bool VZwBetrag
        {
            get	{return vZwBetrag;}
            set {vZwBetrag = value;}
        }

        public bool VZwSkonto
        {
            get	{return vZwSkonto;}
            set {vZwSkonto = value;}
        }

        public Zahlungsverkehr.Zahlvorschlag Zahlvorschlag
        {
            get { return zahlvorschlag; }
            set { zahlvorschlag = value; }
        }

        //AWV
        public bool AWVMeldung
        {
            get { return bAWVMeldung; }
            set { bAWVMeldung = value; }
        }

        //AWV
        public decimal AWVMeldegrenze
        {
            get { return awvMeldegrenze; }
            set { awvMeldegrenze = value; }
        }


        #endregion
        #region ILockable-Implementation

        /// <summary>
        /// Always false, because Load inserts the row when none exists, so the record always counts
        /// as stored.
        /// </summary>
        public bool IsNew
        {
            get { return false; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public void SetModified()
        {
            modified = true;
        }

        public bool Deleted
        {
            get { return false; }
        }

        /// <summary>
        /// The setup record cannot be deleted; the call always throws.
        /// </summary>
        public void Delete()
        {
            throw new FenvitoIllegalOperationException();
        }

        /// <summary>
        /// Only clears the flag; property values already changed in memory are not restored.
        /// </summary>
        public void Reject()
        {
            modified = false;
        }

        /// <summary>
        /// Writes every setup property with the where clause 1=1, which updates all rows of the
        /// table, then publishes this instance and recomputes the open items. Any exception from
        /// the update or from UpdateOP is rethrown as ApplicationException carrying only the
        /// message.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.UpdateValues("zahlverkehreinrichtung"  //Tabelle
                    ,"1=1" //WhereClause
                    ,new Parameter("VorlaufTage",VorlaufTage)
                    ,new Parameter("Zahlrhythmus",Zahlrhythmus)
                    ,new Parameter("bSkontoAbzug",ImmerSkontoAbzug)
                    ,new Parameter("bOPzusammenfassen",OPzusammenfassen)
                    ,new Parameter("eZahlvorschlag",Zahlvorschlag)
                    ,new Parameter("bVZweckAutomatisch",VZweckAutomatisch)
                    ,new Parameter("bVZwKundenNr",VZwKundenNr)
                    ,new Parameter("bVZwBelegNr",VZwBelegNr)
                    ,new Parameter("bVZwBelegdatum",VZwBelegdatum)
                    ,new Parameter("bVZwBetrag",VZwBetrag)
                    ,new Parameter("bVZwSkonto",VZwSkonto)
                    ,new Parameter("waehrungID",Währung)
                    ,new Parameter("fpAWVMeldegrenze",AWVMeldegrenze)
                    ,new Parameter("bAWVMeldung",AWVMeldung)
                    ,new Parameter("Bundeslandnummer",Bundeslandnummer)
                    ,new Parameter("Firmennummer",Firmennummer)
                    );// Values
                // Must come before UpdateOP, which reads OPzusammenfassen, ImmerSkontoAbzug and
                // the VZw switches from aktParameter rather than from this instance.
                aktParameter=this;
                UpdateOP();
            }
            catch(Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Reads the first row of the setup table; an empty table gets defaults in memory and a new
        /// row. In the default branch the currency comes from User.Current's mandant rather than
        /// this.user, and passing Währung to the insert triggers its lazy lookup. Setting
        /// properties here does not touch modified.
        /// </summary>
        private void Load()
        {
            using(IDataReaderEx rd = dbConn.getResultReaderEx("select * from ZahlVerkehrEinrichtung"))
            {
                if(!rd.Read())
                {
                    VorlaufTage = 0;
                    Zahlrhythmus = 0;
                    ImmerSkontoAbzug=false;
                    OPzusammenfassen=false;
                    this.Zahlvorschlag = Zahlungsverkehr.Zahlvorschlag.Skonto;
                    VZweckAutomatisch = true;
                    VZwKundenNr = true;
                    VZwBelegNr = true;
                    VZwBelegdatum = true;
                    VZwBetrag = true;
                    VZwSkonto = true;
                    this.währungID = User.Current.Mandant.WährungID;
                    dbConn.InsertValues("ZahlVerkehrEinrichtung"
                        ,new Parameter("VorlaufTage",VorlaufTage)
                        ,new Parameter("Zahlrhythmus",Zahlrhythmus)
                        ,new Parameter("bSkontoAbzug",ImmerSkontoAbzug)
                        ,new Parameter("bOPzusammenfassen",OPzusammenfassen)
                        ,new Parameter("eZahlvorschlag",Zahlvorschlag)
                        ,new Parameter("bVZweckAutomatisch",VZweckAutomatisch)
                        ,new Parameter("bVZwKundenNr",VZwKundenNr)
                        ,new Parameter("bVZwBelegNr",VZwBelegNr)
                        ,new Parameter("bVZwBelegdatum",VZwBelegdatum)
                        ,new Parameter("bVZwBetrag",VZwBetrag)
                        ,new Parameter("bVZwSkonto",VZwSkonto)
                        ,new Parameter("waehrungID",Währung)
                        );
                }
                else
                {
                    VorlaufTage = (int)rd["VorlaufTage"];
                    Zahlrhythmus = (int)rd["Zahlrhythmus"];
                    ImmerSkontoAbzug = rd.GetBoolean("bSkontoAbzug");
                    OPzusammenfassen = rd.GetBoolean("bOPzusammenfassen");
                    // The stored integer is cast to the enum without a range check, so an unknown
                    // number becomes an undefined Zahlvorschlag value.
                    Zahlvorschlag = (Zahlungsverkehr.Zahlvorschlag)rd.GetInt32("eZahlvorschlag");
                    VZweckAutomatisch = rd.GetBoolean("bVZweckAutomatisch");
                    VZwKundenNr = rd.GetBoolean("bVZwKundenNr");
                    VZwBelegNr = rd.GetBoolean("bVZwBelegNr");
                    VZwBelegdatum = rd.GetBoolean("bVZwBelegdatum");
                    VZwBetrag = rd.GetBoolean("bVZwBetrag");
                    VZwSkonto = rd.GetBoolean("bVZwSkonto");
                    this.währungID = rd.GetInt32("waehrungID");
                    AWVMeldegrenze = rd.GetDecimal("fpAWVMeldegrenze");
                    AWVMeldung = rd.GetBoolean("bAWVMeldung");
                    Firmennummer = rd.GetInt32("Firmennummer");
                    Bundeslandnummer = rd.GetInt32("Bundeslandnummer");
                }
            }
            rowVersionInfo = CreateRowVersionInfo();
            // Set only after loading succeeds, so an exception during Load leaves the previous
            // aktParameter in place.
            aktParameter=this;
        }

        #region private Methoden
        /// <summary>
        /// Walks the open items in the setup currency that have a nonzero eStatus and bZVSammel 0.
        /// For each one it writes discount, signed payment amount, default bank connection, payment
        /// rate and flags, and, when enabled, up to four remittance lines.
        /// </summary>
        private void UpdateOP()
        {
            try
            {
                VerwZweck1 = "";
                VerwZweck2 = "";
                VerwZweck3 = "";
                VerwZweck4 = "";
                SkontoAbzug = 0;
                ZahlungsBetrag = 0;
                BankverbindungID = 0;

                // The payment date comes from the database connection and is compared with the
                // discount due dates below.
                DateTime datZahltag = user.Datenbankverbindung.GetDate();

                    // Runs before the selection so that items stored with currency 0 get the
                    // mandant currency and rate 1 and can then match the filter on this.währungID.
                    Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE offene_posten SET WaehrungID=(SELECT mandant.WaehrungID FROM mandant LIMIT 1), fpKurs=1 WHERE WaehrungID=0");

                    // Anlegen der StatusPunkte für die Offenen POsten
                    string queryStr = "SELECT OPID,k.Nummer,k.eTyp,aEigeneNummer,op.dateBelegDatum,dateFaelligmitSK1"
                        +",dateFaelligmitSK2,fpSkontoBetrag1,fpSkontoBetrag2,fpRestbetragHaben,fpRestbetragSoll,fpKurs,dateFaelligOhneSK"
                        +",aBelegNr1,aBelegNr2"
                        +" FROM offene_posten op"
                        +" LEFT JOIN kunden k ON k.kundenID=op.kundenID"
                        +" WHERE op.eStatus<>"+0+" AND bZVSammel=0"
                        +" AND op.WaehrungID="+this.währungID;



                    FenvitoDataTable op_items = new FenvitoDataTable(user.Datenbankverbindung, queryStr);


                    if(op_items.RowCount==0)
                        return; // Hier darf überhaupt nix gemacht werden, weil man sonst zu weit über die Grenzen rausschreiben würde!

                    // Und abhängig von den Posten wird jetzt der Zahlungsbetrag berechnet
                    op_items.First();
                    while(!op_items.EOF)
                    {
                        // Positive when Haben exceeds Soll; the sign is carried into
                        // ZahlungsBetrag below.
                        Decimal fpRestbetr = op_items.GetDecimal("fpRestbetragHaben")-op_items.GetDecimal("fpRestbetragSoll");
                        // Tier 1 is taken if the payment date is within its due date and its
                        // amount is positive; otherwise tier 2 under the same test. With
                        // ImmerSkontoAbzug an expired discount is still taken, with tier 2
                        // preferred over tier 1; otherwise no discount applies. Example: payment
                        // after both dates, ImmerSkontoAbzug on, tier 1 = 20, tier 2 = 10 gives
                        // 10. Only positive amounts are chosen, so SkontoAbzug is never negative.
                        if( datZahltag <= op_items.GetDateTime("dateFaelligmitSK1") && op_items.GetDecimal("fpSkontoBetrag1") > 0)
                            SkontoAbzug = op_items.GetDecimal("fpSkontoBetrag1");
                        else if( datZahltag <= op_items.GetDateTime("dateFaelligmitSK2") && op_items.GetDecimal("fpSkontoBetrag2") > 0 )
                            SkontoAbzug = op_items.GetDecimal("fpSkontoBetrag2");
                        else if (ZahlParameter.aktParameter.ImmerSkontoAbzug && op_items.GetDecimal("fpSkontoBetrag2")>0)
                            SkontoAbzug = op_items.GetDecimal("fpSkontoBetrag2");
                        else if (ZahlParameter.aktParameter.ImmerSkontoAbzug && op_items.GetDecimal("fpSkontoBetrag1")>0)
                            SkontoAbzug = op_items.GetDecimal("fpSkontoBetrag1");
                        else
                            SkontoAbzug = 0;

                        // Takes the discount off the absolute remainder and restores the sign.
                        // Example: Haben 100, Soll 0, discount 2 gives 98; Haben 0, Soll 100,
                        // discount 2 gives -98.
                        ZahlungsBetrag = fpRestbetr<0 ? (-1)*(Math.Abs(fpRestbetr)-SkontoAbzug) : Math.Abs(fpRestbetr)-SkontoAbzug;

                        // Zwischengespeicherte Standard Bankverbindung ermitteln
                        BankverbindungID = DB_Connection.DBToInt(dbConn.gettext("SELECT bv.bankverbindungid FROM bankverbindung bv"
                            + " LEFT JOIN kunden k ON k.BankVerbindungenID=bv.BankverbindungenID"
                            + " LEFT JOIN offene_posten op ON op.KundenID=k.KundenID"
                            + " WHERE bStandard=1 and OPID=" + op_items.GetInt32("OPID")));


                        // Cleared per item. When VZweckAutomatisch is off they stay empty and are
                        // left out of the update below, so the item keeps its stored lines.
                        VerwZweck1 = "";
                        VerwZweck2 = "";
                        VerwZweck3 = "";
                        VerwZweck4 = "";

                        if(ZahlParameter.aktParameter.VZweckAutomatisch)
                        {
                            List<string> arInfo = new List<string>();

                            // -- Nach Einrichtung prüfen ob Kunden- Rechnungsnummer reingeschrieben werden soll
                            if(aktParameter.VZwKundenNr)
                            {
                                // Customers get their number; other partner types get
                                // aEigeneNummer, or an empty entry when they have none.
                                if(GeschäftspartnerTyp.GetByID(op_items.GetInt32("eTyp"))==GeschäftspartnerTyp.Kunde)
                                    arInfo.Add("KNr."+op_items.GetString("Nummer"));
                                else
                                    arInfo.Add((op_items.GetString("aEigeneNummer")!="")?"KNr."+op_items.GetString("aEigeneNummer"):"");
                            }

                            if(aktParameter.VZwBelegNr)
                            {
                                // Customers use aBelegNr1, other partner types aBelegNr2.
                                if(GeschäftspartnerTyp.GetByID(op_items.GetInt32("eTyp"))==GeschäftspartnerTyp.Kunde)
                                    arInfo.Add("RNr."+op_items.GetString("aBelegNr1"));
                                else
                                    arInfo.Add("RNr."+op_items.GetString("aBelegNr2"));
                            }

                            if(aktParameter.VZwBelegdatum)
                                arInfo.Add("v."+op_items.GetDateTime("dateBelegDatum").ToShortDateString());

                            if (aktParameter.VZwBetrag)
                                arInfo.Add("ZB "+FMath.Round(Math.Abs(this.ZahlungsBetrag*op_items.GetDecimal("fpKurs"))).ToString("F2"));

                            // No Math.Abs is needed here because the discount is already
                            // non-negative from the selection above.
                            if (aktParameter.VZwSkonto)
                                arInfo.Add("SK "+FMath.Round((this.SkontoAbzug*op_items.GetDecimal("fpKurs"))).ToString("F2"));

                            // Die einzelnen Rechnungsdaten an die VerwZweck-Felder übergeben. Evtl Sonderzeichen ersetzen!
                            string[] arZweck = Formatiere_Verwendungszweck(arInfo, 27);
                            VerwZweck1 = arZweck[0];
                            VerwZweck2 = arZweck[1];
                            VerwZweck3 = arZweck[2];
                            VerwZweck4 = arZweck[3];

                        }


                        // Written for every item regardless of settings: the payment lock is reset
                        // to false and the payment rate comes from the static Kurs.
                        List<Parameter> arParams = new List<Parameter>
                            (new Parameter[] {  new Parameter("bZusammenfassen",ZahlParameter.aktParameter.OPzusammenfassen)
                                                 , new Parameter("bZahlungGesperrt",false)
                                                 , new Parameter("fpSkontoAbzug",this.SkontoAbzug)
                                                 ,new Parameter("fpZahlungsBetrag",this.ZahlungsBetrag)
                                                  , new Parameter("fpZahlungsKurs",ZahlParameter.Kurs)
                                                 , new Parameter("BankverbindungID",DB_Connection.NullsafeInt(BankverbindungID)) }   );
                        
                        // Only non-empty lines are written, so a blank line never overwrites a
                        // stored one.
                        if(!string.IsNullOrEmpty(this.VerwZweck1)) arParams.Add(new Parameter("aVerwZweck1",this.VerwZweck1));
                        if(!string.IsNullOrEmpty(this.VerwZweck2)) arParams.Add(new Parameter("aVerwZweck2",this.VerwZweck2));
                        if(!string.IsNullOrEmpty(this.VerwZweck3)) arParams.Add(new Parameter("aVerwZweck3",this.VerwZweck3));
                        if(!string.IsNullOrEmpty(this.VerwZweck4)) arParams.Add(new Parameter("aVerwZweck4",this.VerwZweck4));
                        

                        user.Datenbankverbindung.UpdateValues("offene_posten",
                            "OPID="+op_items.GetInt32("OPID"),
                            arParams.ToArray());
                        
                        op_items.Next();
                    }
            }
            catch(Exception ex)
            {
                // Save catches this ApplicationException and wraps it again with the same message.
                throw new ApplicationException(ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// The constructor's Load already sets aktParameter; the assignment here repeats it before
        /// returning the new instance.
        /// </summary>
        public static ZahlParameter GetZahlungsParameter(Benutzerverwaltung.User user)
        {
            aktParameter = new ZahlParameter(user);

            return aktParameter;
        }

        /// <summary>
        /// Builds the same remittance entries from an OffenePosten object instead of a database row
        /// and stores four lines on it. Unlike UpdateOP, it ignores VZweckAutomatisch, does not
        /// convert the amount by a rate or round it, and takes the receipt number from
        /// BelegnummerFürVerwendungszweck. The parameter named aktParameter hides the static field
        /// inside this method.
        /// </summary>
        public static void VerwZweckVorlage(ZahlParameter aktParameter, BuchungModul.OffenePosten op)
        {
            List<string> arInfo = new List<string>();

            if(aktParameter.VZwKundenNr)
            {
                if(op.Geschäftspartner.Typ == GeschäftspartnerTyp.Kunde)
                    arInfo.Add("KNr."+op.Geschäftspartner.Nummer.ToString());
                else
                    arInfo.Add((op.Geschäftspartner.EigeneNummer!="")?"KNr."+op.Geschäftspartner.EigeneNummer:"");

            }

            if(aktParameter.VZwBelegNr)
            {
                arInfo.Add("RNr."+op.BelegnummerFürVerwendungszweck);
            }

            if( aktParameter.VZwBelegdatum)
                arInfo.Add("v."+op.DatumBeleg.Date.ToShortDateString());

            if( aktParameter.VZwBetrag)
                arInfo.Add("ZB "+Math.Abs(op.ZahlungsBetrag).ToString("F2"));

            if( aktParameter.VZwSkonto)
                arInfo.Add("SK "+op.SkontoAbzug.ToString("F2"));


            string[] arZweck = Formatiere_Verwendungszweck(arInfo, 27);
            op.VerwZweck1 = arZweck[0];
            op.VerwZweck2 = arZweck[1];
            op.VerwZweck3 = arZweck[2];
            op.VerwZweck4 = arZweck[3];
        }

        #region Locking
        /// <summary>
        /// A granted lock triggers Load, so editing starts from the values currently stored rather
        /// than those read when the instance was created; a refused lock returns false and keeps
        /// the old values.
        /// </summary>
        public bool QueryEditmode()
        {
            try {
                if (rowVersionInfo.QueryEditmode())
                {
                    Load();
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException fe){
                throw fe;
            }
        }
		
        public void LeaveEditmode()
        {
            rowVersionInfo.LeaveEditmode();
        }
        public bool Editiermodus
        {
            get {return rowVersionInfo.Editiermodus;}
        }
	
        /// <summary>
        /// Locks ZahlVerkehrEinrichtung by column ZVEinrichtungID with the fixed ID 1, on behalf of
        /// this.user.
        /// </summary>
        private DataRowLocker CreateRowVersionInfo()
        {
            return new DataRowLocker(this.user, "ZahlVerkehrEinrichtung", "ZVEinrichtungID", this.ID);
        }
        #endregion
    }
}
