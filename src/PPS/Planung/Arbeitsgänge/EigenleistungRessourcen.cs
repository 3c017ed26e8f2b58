/*
 * Holds one assignment of a resource to an Eigenleistung inside an Arbeitsgang, with its cost
 * rates per minute, role flags and attribute bits, and reads and writes it in the table
 * eigenleistungresszuo. Objects come either from the constructor for a new assignment, which marks
 * it as new, or from Load, which fills one given instance or builds one object per row. Save
 * inserts a new row and keeps the returned key, after which later Save, Delete and UpdateKosten
 * address that row through zuordnungID. Each of these database writes runs in its own transaction
 * on the stored connection and is rolled back on failure.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using GUIControls=WindowsControlLibrary;
using Ressourcencontrols=WindowsControlLibrary.SpecialControls;
using PPS.Ressourcen;
using WindowsControlLibrary;
using Fenvito.Globalization;


namespace PPS.Planung.Arbeitsgänge
{
	#region EigenleistungRessourcen
	[Serializable]
	public class EigenleistungRessourcen
	{
		/// <summary>
		/// Fields marked NonSerialized, like this resource, the connection, the role and the
		/// Arbeitsgang below, are left out of serialization and must be assigned again on a
		/// deserialized copy before it touches the database or the resource.
		/// </summary>
		[NonSerialized]
		private IRessourcenInterface ressource=null;
		/// <summary>
		/// Bit in eattrib that, when set, excludes the assignment from scheduling; it is read and
		/// written through BeimTerminierenBerücksichtigen.
		/// </summary>
		private const int NICHT_TERMINIEREN=1;      
		/// <summary>
		/// Key of the stored row; it stays at its default of zero on a new object until Save
		/// inserts it.
		/// </summary>
		private int zuordnungID;
		private int eigenleistungID;   
		private int ressourcenHeaderID; 
		[NonSerialized]
		private GUIControls.DB_Connection dbConn=null;
		private int anzahlRessourcen=1;
		public short eattrib=0; // Flags für die Zuordnung
		
		
		/// <summary>
		/// Save uses this flag to choose between insert and update; it is true only for objects
		/// built by the constructor for a new assignment or by Copy, until their first successful
		/// Save.
		/// </summary>
		private bool isnew=false;
		[NonSerialized]
		public RessourcenRolle? ArbeitskraftRolle=null; 
		public bool IsTeam=false; 
		private string kurztext="";
		[NonSerialized]
		private Arbeitsgang aktArbeitsgang; //Das Arbeitsgnag in dem das Euipment ist



		#region Properties
		/// <summary>
		/// Pools need between one and their member count of resources, and any other resource type
		/// always stores 1 whatever is assigned. For a pool with 3 members, 2 is kept, while 0 or 4
		/// raises an ApplicationException. The resource must be assigned first, as its StrukturTyp
		/// is read.
		/// </summary>
		public int AnzahlRessourcen
        {
            get {return anzahlRessourcen;}
            set {
                if (ressource.StrukturTyp == Ressourcencontrols.StrukturTyp.PersonalPool || ressource.StrukturTyp == Ressourcencontrols.StrukturTyp.MaschinenPool)
                {
                    if (value > 0)
                        if (value <= ((PPS.Ressourcen.Pool.PoolBase)this.ressource).AnzahlMember)
                            anzahlRessourcen = value;
                        else
                            throw new ApplicationException(Sprachtools.Translate( "Die Anzahl der benötigten Ressourcen des Pools übersteigt die Menge seiner Mitglieder."));
                    else
						throw new ApplicationException(Sprachtools.Translate("Mindestens eine Ressource des Pools muss verwendet werden."));
                }
                else
                    anzahlRessourcen = 1;
            }
        }

        /// <summary>
        /// Flag, das angibt ob die Ressource für Einrichtung aktiv ist 
        /// </summary>
		private bool einrichter=false;
        public bool Einrichter
        {
            get {return einrichter;}
            set {einrichter=value;}
        }

		/// <summary>
		/// Flag, das angibt ob die Ressource für Bearbeitung aktiv ist 
		/// </summary>
		private bool bearbeiter=false;
		public bool Bearbeiter
		{
			get {return bearbeiter;}
			set {bearbeiter=value;}
		}

		// Kosten an den Zeitstempeln
		private decimal kostenTSminLohn=0; //Kosten eines TS Lohn in der Zeit von Start bis Start+durchlaufzeit
		public decimal KostenTSminLohn
		{
			get {return kostenTSminLohn;}
			set {kostenTSminLohn=value;}
		}
		private decimal kostenTSminMasch=0; // Kosten der TS Maschine
		public decimal KostenTSminMasch
		{
			get {return kostenTSminMasch;}
			set {kostenTSminMasch=value;}
		}
		private decimal kostenTAmin=0; //Kosten der TA in dieser Zeit "
		public decimal KostenTAmin
		{
			get {return kostenTAmin;}
			set {kostenTAmin=value;}
		}
		private decimal kostenFix=0; // fixe Kosten durchlaufzeit
		public decimal KostenFix
		{
			get {return kostenFix;}
			set {kostenFix=value;}
		}

        /// <summary>
        /// Copied by Copy, but not among the columns that Save writes or Load reads.
        /// </summary>
        public decimal FaktorVKP = 0;
		#endregion

        public IRessourcenInterface Ressource
        {
            get { return ressource; }
            set { ressource = value; }
        }

		
		public string KurzText
		{
			get {return this.kurztext;}
			set {this.kurztext=value;}
		}

		/// <summary>
		/// Reads and writes only the NICHT_TERMINIEREN bit of eattrib and leaves the other bits as
		/// they are: with eattrib 3 the getter returns false, and setting true clears the bit,
		/// giving 2.
		/// </summary>
		public bool BeimTerminierenBerücksichtigen
		{
			get
			{
				return (this.eattrib & NICHT_TERMINIEREN)!=NICHT_TERMINIEREN;
			}
			set
			{
				if (!value)
				{
					this.eattrib |= NICHT_TERMINIEREN;
				}
				else
				{
					this.eattrib &= ~NICHT_TERMINIEREN;
				}
			}

		}

		public int EigenleistungID
		{
			get {return this.eigenleistungID;}
			set {this.eigenleistungID=value;}
		}
		#region Konstruktoren
		//Konstruktor für ein neues EigenleistungRessZuordnung
		public EigenleistungRessourcen(Arbeitsgang aktArbeitsgang,int eigenleistungID)
		{
			// Takes the connection of the current user, which Save, Delete and UpdateKosten use
			// later; isnew makes the first Save an insert.
			this.dbConn=Benutzerverwaltung.User.Current.Datenbankverbindung;
			this.eigenleistungID=eigenleistungID;
			this.isnew=true;
			this.aktArbeitsgang=aktArbeitsgang;

		}
		//Konstruktor für eine vorhandene
		public EigenleistungRessourcen(int eigenleisungsZuoID, Arbeitsgang aktArbeitsgang)
		{
			this.dbConn=Benutzerverwaltung.User.Current.Datenbankverbindung;
			// Load fills this very instance from the first matching row, or throws if no row
			// matches.
			Load("SELECT * FROM eigenleistungresszuo WHERE EigenLeistZuOID="+eigenleisungsZuoID,
				aktArbeitsgang, this);
		}

		/// <summary>
		/// Used by Load to create one object per row when no instance is passed in.
		/// </summary>
		private EigenleistungRessourcen()
		{
			this.dbConn=Benutzerverwaltung.User.Current.Datenbankverbindung;
		}

		/// <summary>
		/// Runs the query on the current user's connection and maps each row's columns to the
		/// fields, building the resource through RessourcenFactory from its header ID. With ctor
		/// set, only the first row is read into that instance and a list of one is returned, and an
		/// empty result raises an ApplicationException. With ctor null, every row becomes a new
		/// object and no match gives an empty list.
		/// </summary>
		private static List<EigenleistungRessourcen> Load(string query, Arbeitsgang ag, EigenleistungRessourcen ctor)
		{
			List<EigenleistungRessourcen> ret=new List<EigenleistungRessourcen>();
			using (IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				while (r.Read())
				{
					EigenleistungRessourcen Eq=ctor==null? new EigenleistungRessourcen():ctor;

					ret.Add(Eq);
					Eq.eigenleistungID = r.GetInt32("eigenleistungID");
					Eq.zuordnungID = r.GetInt32("EigenLeistZuoID");
					Eq.kurztext=r.GetString("akurzText");
					
					Eq.ressourcenHeaderID = r.GetInt32("RessourcenHeaderID");
					Eq.kostenTSminLohn = r.GetDecimal("fpKostenTSLohn");
					Eq.kostenTSminMasch = r.GetDecimal("fpKostenTSMasch");
					Eq.kostenTAmin = r.GetDecimal("fpKostenTA");
					Eq.kostenFix = r.GetDecimal("fpKostenFix");
					Eq.einrichter = r.GetBoolean("bEinrichter");
					Eq.bearbeiter = r.GetBoolean("bBearbeiter");
					Eq.eattrib = r.GetInt16("eAttrib");
					Eq.ressource = Ressourcen.RessourcenFactory.CreateRessource(r.GetInt32("RessourcenHeaderID"));
					// Set on the field directly, so the pool checks of the AnzahlRessourcen setter
					// do not apply to loaded values.
					Eq.anzahlRessourcen = r.GetInt32("AnzahlRessourcen");
					Eq.aktArbeitsgang=ag;
					Eq.isnew = false;
					if (ctor!=null)
					{
						return ret;
					}
				
				}
			
				if (ctor!=null)
					throw new ApplicationException(Sprachtools.Translate("Zuordnung nicht gefunden!"));
			} // using (IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
			return ret;
		}

		/// <summary>
		/// Returns all assignments of one Eigenleistung, each tied to the given Arbeitsgang, or an
		/// empty list if none exist.
		/// </summary>
		public static List<EigenleistungRessourcen> LadeNachArbeitsgang(Arbeitsgang ag, int eigenleistungID)
		{
			return Load("SELECT * FROM eigenleistungresszuo WHERE eigenleistungID="+eigenleistungID,
				ag ,null);
		}
		#endregion

		#region Datenbank
		/// <summary>
		/// Every failure rolls back and surfaces as an ApplicationException.
		/// </summary>
		public void Delete()
		{//Löscht die Ressourcenzuordnung
			if (this.dbConn==null)
				throw new ApplicationException(Sprachtools.Translate("Keine DB_Verbindung!"));

			try
			{
				dbConn.BeginTransaction();
				// Removes the row keyed by zuordnungID; the object itself keeps its fields and its
				// isnew flag.
				dbConn.nonquery("delete from EigenLeistungRessZuO where EigenLeistZuoID ="+this.zuordnungID);
				dbConn.Commit();
			}
			catch(Exception exp)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Zuordnung konnte nicht gelöscht werden!{0}",exp.Message));
			}
		}


		/// <summary>
		/// Writes all persisted fields as named parameters, so ressource must be set. A new object
		/// is inserted and receives the generated key, an existing one updates its row by
		/// zuordnungID. isnew is cleared only after the commit, so after a failed insert the next
		/// Save tries an insert again. A duplicate entry and any other failure each roll back and
		/// surface as an ApplicationException with their own message.
		/// </summary>
		public void Save()
		{//Speichert die Ressourcenzuordnung
			try
			{
				dbConn.BeginTransaction();

				ArrayList p=new ArrayList();
				p.Add(new GUIControls.Parameter("EigenleistungID",this.eigenleistungID));
				p.Add(new GUIControls.Parameter("RessourcenheaderID",this.ressource.RessourcenHeaderID));
				p.Add(new GUIControls.Parameter("fpKostenTSLohn",this.kostenTSminLohn));
				p.Add(new GUIControls.Parameter("fpKostenTSMasch",this.kostenTSminMasch));
				p.Add(new GUIControls.Parameter("fpKostenTA",this.kostenTAmin));
				p.Add(new GUIControls.Parameter("fpKostenFix",this.kostenFix));
				p.Add(new GUIControls.Parameter("bEinrichter",this.Einrichter));
				p.Add(new GUIControls.Parameter("bBearbeiter",this.Bearbeiter));
				p.Add(new GUIControls.Parameter("AnzahlRessourcen",this.anzahlRessourcen));
				p.Add(new GUIControls.Parameter("aKurztext",this.kurztext));
				p.Add(new GUIControls.Parameter("eAttrib",this.eattrib));

				GUIControls.Parameter[] pm=new GUIControls.Parameter[p.Count];
				p.CopyTo(pm);

				if (this.isnew)
				{
					this.zuordnungID = dbConn.InsertValues_ID("EigenleistungRessZUO", pm);
				}
				else
				{
					dbConn.UpdateValues("EigenleistungRessZUO","EigenleistZuoID = "+this.zuordnungID, pm);
				}
				dbConn.Commit();
				this.isnew=false;
			}
			catch (FenvitoDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Ressource konnte nicht hinzugefügt werden sie existiert bereits!"));
			}
			catch(System.Exception)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Ressource konnte nicht hinzugefügt werden!"));
			}
		}
		#endregion

		/// <summary>
		/// Builds a new assignment for the given Eigenleistung from oldValue, taking its
		/// Arbeitsgang, costs, resource, flags, count and attribute bits, and saves it at once as a
		/// new row with its own key. The instance it is called on is not read.
		/// </summary>
		public EigenleistungRessourcen Copy(EigenleistungRessourcen oldValue, int eigenleistungID)
		{
			EigenleistungRessourcen ER=new EigenleistungRessourcen(oldValue.aktArbeitsgang,eigenleistungID);
			ER.kostenTSminMasch = oldValue.kostenTSminMasch;
			ER.kostenTSminLohn = oldValue.kostenTSminLohn;
			ER.kostenTAmin = oldValue.kostenTAmin;
			ER.kostenFix = oldValue.kostenFix;
            ER.FaktorVKP = oldValue.FaktorVKP;
            ER.KurzText = oldValue.KurzText;
			ER.ressourcenHeaderID=oldValue.ressourcenHeaderID;
			ER.ressource=oldValue.ressource;
			ER.bearbeiter=oldValue.bearbeiter;
			ER.einrichter=oldValue.einrichter;
			ER.anzahlRessourcen=oldValue.anzahlRessourcen;
			ER.eattrib=oldValue.eattrib;
			ER.isnew=true;
			ER.Save();
			return ER;
		}

		/// <summary>
		/// Reloads the cost rates from the resource's master data, copies the four values from its
		/// Kostenobjekt into the fields and writes only these four columns of the row keyed by
		/// zuordnungID. Any failure rolls back and is rethrown as an ApplicationException that
		/// carries the original message.
		/// </summary>
		public void UpdateKosten()
		{
			try
			{
				dbConn.BeginTransaction();
				this.ressource.GetNeueKostenAusStamm();

				kostenTSminLohn=this.Ressource.Kostenobjekt.KostenTSLohn;
				kostenTSminMasch = this.Ressource.Kostenobjekt.KostenTSMasch;
				kostenTAmin = this.Ressource.Kostenobjekt.KostenTA;
				kostenFix = this.Ressource.Kostenobjekt.KostenFix;


				// Each decimal is turned into SQL text through DecimalToDBDecimal.
				string qry = "update EigenleistungressZuo set fpKostenTSLohn =" +
					GUIControls.DB_Connection.DecimalToDBDecimal(kostenTSminLohn)+
					",fpKostenTSMasch=" +
					GUIControls.DB_Connection.DecimalToDBDecimal(kostenTSminMasch)+
					",fpKostenTA=" +
					GUIControls.DB_Connection.DecimalToDBDecimal(this.Ressource.Kostenobjekt.KostenTA)+
					",fpKostenFix=" +
					GUIControls.DB_Connection.DecimalToDBDecimal(this.Ressource.Kostenobjekt.KostenFix)+
					" where EigenLeistZuOID ="+this.zuordnungID;
				dbConn.nonquery(qry);
				dbConn.Commit();
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}		
		}

		/// <summary>
		/// Builds a multi-line summary: first a role line, which is left out when neither
		/// Einrichter nor Bearbeiter is set, then TA, TS and fix costs followed by the mandant's
		/// currency code. Amounts use the format n plus the configured decimal places, so with 2
		/// places 1234.5 becomes 1,234.50 in an English culture. The TS value is the wage rate when
		/// PPSEinrichtung.IsLohnTS holds for the resource, else the machine rate.
		/// </summary>
		public override string ToString()
		{
			string s="";
			if (this.Einrichter && this.Bearbeiter)
			{
				s+="Einrichter & Bearbeiter\n";
			}
			else
			{
				if (this.Einrichter && !this.Bearbeiter)
				{
					s+="Einrichter\n";
					
				}
				else if (!this.Einrichter && this.Bearbeiter)
				{
					s+="Bearbeiter\n"; 
				}
			}

            string WKZ = Benutzerverwaltung.User.Current.Mandant.Währung.WKZ;
			s+="Kosten TA: "+this.kostenTAmin.ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS)
				+" "+WKZ+" / min; ";
			
			s+="Kosten TS: "+(PPSEinrichtung.IsLohnTS(this.Ressource) ? this.kostenTSminLohn.ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) : this.kostenTSminMasch.ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS))
				+" "+WKZ+" / min; ";
			s+="fixe Kosten: "+this.kostenFix.ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS)
				+" "+WKZ+" / min";



			return s;
		}

	}
	#endregion

	#region EigenleistungSubRessources
	/// <summary>
	/// Plain holder for the same four cost values as EigenleistungRessourcen, without database
	/// access.
	/// </summary>
	public class EigenleistungSubRessourcen
	{
		public decimal KostenTSminLohn=0; //Kosten eines TS Lohn in der Zeit von Start bis Start+durchlaufzeit
		public decimal KostenTSminMasch=0; // Kosten der TS Maschine
		public decimal KostenTAmin=0; //Kosten der TA in dieser Zeit "
		public decimal KostenFix=0; // fixe Kosten durchlaufzeit
	}
	#endregion

}
