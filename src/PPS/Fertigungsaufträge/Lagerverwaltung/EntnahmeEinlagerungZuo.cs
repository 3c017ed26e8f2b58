/*
 * Maps one row of the EntnahmeEinlagerungZuo table, which ties a quantity to an order position, a
 * storage place and optionally a withdrawal slip, and records whether it is a withdrawal or a
 * put-away and whether it has been carried out. Property setters raise a shared dirty flag. Save
 * and SaveLazy use it to choose between insert, update or nothing, while the deleted flag makes
 * SaveLazy delete the row instead. The static loaders and GetEntnommenesMaterial build instances
 * from queries on the current user's connection and clear the flag afterwards. Create spawns a
 * finished withdrawal for one stock object from an existing assignment.
 */
using System;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using PPS.Planung.Technologien;
using LagerModul;
using LieferantenModul;
using ArtikelModul;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using Fenvito.Globalization;


namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Summary description for EntnahmeEinlagerungZuo.
	/// </summary>
	public class EntnahmeEinlagerungZuo:LagerModul.ILagerObjekt, WindowsControlLibrary.PPSLagerverwaltung.IEntnahmeEinlagerungZuo
	{
		#region Member
		
		/// <summary>
		/// Set only by the public constructor from User.Current. It stays null for loaded
		/// instances, and Create passes it to LagerEinzelobjekt.
		/// </summary>
		private User user;
		private DB_Connection dbConn;
		/// <summary>
		/// When true, SaveLazy inserts a new row and takes the generated key. When false, it
		/// updates by ZuoID. Only the public constructor sets it to true.
		/// </summary>
		private bool neu;
		/// <summary>
		/// When true, SaveLazy deletes the row and writes nothing else.
		/// </summary>
		private bool deleted;
		
		/// <summary>
		/// Primary key. It stays 0 until SaveLazy inserts the row.
		/// </summary>
		private int zuoID;
		private int materialentnahmescheinID;
		private int auftragID;
		private int positionID;
		private int lagerPlatzID;
		
		private bool 				bEntnahme;						
		private bool 				bDurchgeführt;						
		private	string				aSeriennummer="";					
		private	string				aChargennummer="";					
		private	string				aZeichnungsNummer="";				
		private string 				aReststückNummer="";					
		private string				aVersion="";						
		private WertEinheit 		fpMenge;						
		private FenvitoDate			dateEintrag;					
		private FenvitoDate			dateHerstellung;					
		
		private int entnahmeVorschlagID;

		/// <summary>
		/// Cached slip object. Its ID is copied into materialentnahmescheinID on save when that ID
		/// is still 0.
		/// </summary>
		private Materialentnahmeschein materialschein;
		private LagerPlatz lagerPlatz;
		/// <summary>
		/// Kept only when set through Auftragsposition or Load(fap). The other loaders leave it
		/// null, so Bezeichnung then returns "".
		/// </summary>
		private FertigungsauftragPosition fap;

		#region ILagerobjekt-Members

		private string bezeichnung;
		private string positionsnummer;
		/// <summary>
		/// Decimal quantity of the ILagerObjekt interface. It is separate from fpMenge and is not
		/// written by SaveLazy.
		/// </summary>
		private decimal menge;
		private decimal ekp;
		private string bearbeiter;
		#endregion

		/// <summary>
		/// Dirty flag raised by setters on a real change. SaveLazy clears it only after a
		/// successful write.
		/// </summary>
		private bool isModified;
		private int leoID;

		#endregion

		public int ID {
			get {
				return zuoID;
			}
		}

		public int EntnahmeVorschlagID {
			get {
				return entnahmeVorschlagID;
			}
			set {
				if(entnahmeVorschlagID == value) return;
				this.isModified = true;
				this.entnahmeVorschlagID = value;
			}
		}

		public int PositionID {
			get {
				return positionID;
			}
		}

		public int AuftragID {
			get {
				return auftragID;
			}
		}

		public int LagerPlatzID {
			get {
				return lagerPlatzID;
			}
			set {
				if(lagerPlatzID == value) return;
				this.isModified = true;
				this.lagerPlatzID = value;
			}
		}

		/// <summary>
		/// Loaded once through LagerManager on first read and then cached. Later changes to
		/// LagerPlatzID do not reload it.
		/// </summary>
		public LagerModul.LagerPlatz Lagerplatz {
			get {
				if(lagerPlatz == null) {
					lagerPlatz = LagerModul.LagerManager.GetLagerPlatz(User.Current, lagerPlatzID);
				}
				return lagerPlatz;
			}
		}

		public Materialentnahmeschein Materialschein {
			get {
				// Only tries to load when an ID is known. With ID 0 it returns whatever was
				// assigned, possibly null.
				if(materialschein == null && materialentnahmescheinID!=0) {
					materialschein = new Materialentnahmeschein(materialentnahmescheinID);
				}
				return materialschein;
			}
			set {
				if(materialschein == value) return;
				this.isModified = true;
				this.materialschein = value;
			}
		}

		public string LagerPlatzBezeichnungKomplett
		{
			get
			{
				// Builds "store / area / place" from the storage place hierarchy, or returns ""
				// when no place is found.
				return (Lagerplatz != null) ? 
					Lagerplatz.LagerBereich.Lager.Bezeichnung + " / " + Lagerplatz.LagerBereich.Bezeichnung + " / " + Lagerplatz.Bezeichnung : 
					"";
			}
		}


		public bool IstEntnahme {
			get { return bEntnahme; }
			set {
				if(bEntnahme == value) return;
				this.isModified = true;
				this.bEntnahme = value;
			}
		}
		public bool WurdeDurchgeführt {
			get { return bDurchgeführt; }
			set {
				if(bDurchgeführt == value) return;
				this.isModified = true;
				this.bDurchgeführt = value;
			}
		}

		public string Serial {
			get { return aSeriennummer;	}
			set {
				if(aSeriennummer ==value) return;
				this.isModified = true;

				this.aSeriennummer = value;
			}
		}
		public string Zeichnungsnummer {
			get	{	return aZeichnungsNummer;}
			set {
				if(aZeichnungsNummer ==value) return;
				this.isModified = true;

				this.aZeichnungsNummer = value;
			}
		}
		public string Version {
			get	{	return aVersion;}
			set {
				if(aVersion ==value) return;
				this.isModified = true;

				this.aVersion = value;
			}
		}
		public string Charge {
			get	{ return aChargennummer;}
			set {
				if(aChargennummer ==value) return;
				this.isModified = true;

				this.aChargennummer = value;
			}
		}
		public string Reststücknummer {
			get	{	return aReststückNummer;}
			set {
				if(aReststückNummer ==value) return;
				this.isModified = true;

				this.aReststückNummer = value;
			}
		}
		public WertEinheit	Menge {
			get { return fpMenge; }
			set {
				if(fpMenge == value) return;
				this.isModified = true;

				this.fpMenge = value;
			}
		}
		/// <summary>
		/// A new date on the same calendar day counts as no change. For example, replacing 08:00
		/// with 15:30 on the same day leaves the flag and the stored value untouched.
		/// </summary>
		public FenvitoDate Eintrag {
			get { return dateEintrag; }
			set {
				if(dateEintrag == value) return;
				if(dateEintrag != null && value != null && value.Date == dateEintrag.Date) return;
				this.isModified = true;

				this.dateEintrag = value;
			}
		}

		/// <summary>
		/// The value must not be null because its ID is read directly. The object is always
		/// replaced, but the record is only marked modified when the position ID differs.
		/// </summary>
		public FertigungsauftragPosition Auftragsposition {
			get { return fap; }
			set {
				if(this.positionID != value.ID)
					this.isModified = true;
				this.fap = value;
				this.positionID = value.ID;
			}
		}

		public bool IstNeu {
			get { return neu; }
			set {
				if(neu == value) return;
				this.isModified = true;
				this.neu = value;
			}
		}

		#region ILagerobjekt-Members

		public string Bezeichnung{
			get {
				// Derived from the order position's work step when the whole chain is present.
				// Otherwise it is "".
				return (fap!=null && fap.TechPosition != null && fap.TechPosition.Arbeitsgang != null) ? fap.TechPosition.Arbeitsgang.Bezeichnung : "";
			}
			set {
				if(bezeichnung == value) return;
				this.isModified = true;
				this.bezeichnung = value;
			}
		}

		public string Positionsnummer{
			get { return positionsnummer; }
			set {
				if(positionsnummer == value) return;
				this.isModified = true;
				this.positionsnummer = value;
			}
		}

		/// <summary>
		/// Like Eintrag, a value on the same calendar day is ignored.
		/// </summary>
		public FenvitoDate HerstellungsDatum{
			get { return dateHerstellung; }
			set {
				if(dateHerstellung == value) return;
				if(dateHerstellung != null && value != null && dateHerstellung.Date == value.Date) return;
				this.isModified = true;
				this.dateHerstellung = value;
			}
		}

		#endregion
		#region ILagerObjekt Members

		public bool IstDeleted {
			get { return deleted; }
			set {
				if(deleted == value) return;
				this.isModified = true;
				this.deleted = value;
			}
		}
	
		/// <summary>
		/// The following ILagerObjekt members return fixed values and ignore assignments. This is
		/// why Create can copy them without effect.
		/// </summary>
		public string Bemerkungen {
			get { return ""; }
			set { }
		}

		public LieferantenModul.Lieferant Lieferant {
			get { return null;}
			set {}
		}

		public LieferantenModul.Lieferant Hersteller {
			get { return null;}
			set {}
		}

		/// <summary>
		/// Kept in memory only. It does not mark the record modified, and SaveLazy writes no price
		/// column.
		/// </summary>
		public decimal EKP {
			get { return ekp; }
			set { ekp = value; }
		}

		public decimal VKP {
			// The decimal constructor with scale 1 and zero mantissa gives zero.
			get { return new decimal(0, 0, 0, false, 1); }
			set { }
		}

		public FenvitoDate VerfallsDatum {
			get { return null; }
			set { }
		}

		public FenvitoDate EinkaufsDatum {
			get { return null; }
			set { }
		}

		/// <summary>
		/// Explicit interface implementation, so code holding the class type reaches the
		/// WertEinheit Menge instead.
		/// </summary>
		decimal LagerModul.ILagerObjekt.Menge {
			get {
				return menge;
			}
			set {
				if(menge == value) return;
				this.isModified = true;
				this.menge = value;
			}
		}

		public string Bearbeiter {
			get {
				return bearbeiter;
			}
			set {
				if(bearbeiter == value) return;
				this.isModified = true;
				this.bearbeiter = value;
			}
		}

		private ArrayList entnahmeEinzelobjekte = new ArrayList();
	
		public ArrayList EntnahmeEinzelobjekte {
			// Callers get a read-only wrapper over the internal list. The setter replaces the list
			// itself.
			get { return ArrayList.ReadOnly(entnahmeEinzelobjekte); }
			set { entnahmeEinzelobjekte = value; }
		}

		#endregion

		/// <summary>
		/// Used by the loaders. It leaves neu false, so a later save updates the existing row
		/// instead of inserting.
		/// </summary>
		private EntnahmeEinlagerungZuo()
		{
		}

		/// <summary>
		/// Eine Instanz von EntnahmeEinlagerungZuo erstellen
		/// </summary>
		public EntnahmeEinlagerungZuo(FertigungsauftragPosition fap, int auftragID, int lagerPlatzID, WertEinheit menge)
		{
            // Without a current user, dbConn and bearbeiter stay null.
            user = User.Current;
            if (user != null)
            {
                this.dbConn = user.Datenbankverbindung;
                this.bearbeiter = user.ToString();
            }
			neu = true;
			this.auftragID = auftragID;
			// Uses the setter so positionID is taken from the order position when one is given.
			if(fap != null)
				this.Auftragsposition = fap;
			// Assigned to the field directly, because the LagerPlatzID setter would skip an equal
			// value and nothing needs marking yet.
			this.lagerPlatzID = lagerPlatzID;
			// Goes through the setter. Starting from null, any non-null quantity marks the record
			// modified.
			this.Menge = menge;
			this.materialentnahmescheinID = 0;
			this.aSeriennummer = "";
			this.aChargennummer = "";
			// Ensures a new instance is always written on the first SaveLazy.
			this.isModified = true;
		}

		/// <summary>
		/// Chains to the main constructor, then overwrites the slip ID that constructor reset to 0.
		/// </summary>
		public EntnahmeEinlagerungZuo(FertigungsauftragPosition fap, int auftragID, int lagerPlatzID, WertEinheit menge, int materialscheinID):this(fap, auftragID, lagerPlatzID, menge)
		{
			this.materialentnahmescheinID = materialscheinID;
		}

		/// <summary>
		/// Load EntnahmeEinlagerungZuo from DB
		/// </summary>
		/// <returns>Array of EntnahmeEinlagerungZuo</returns>
		public static ArrayList Load(FertigungsauftragPosition fap)
		{
			// Returns every assignment of the given position, each with the position number from
			// the joined position table and with fap attached.
			ArrayList al = new ArrayList();
			string command = "";
			command += "SELECT num.*, fap.aPositionsNummer ";
			command += "FROM (EntnahmeEinlagerungZuo num, FertigungsauftragsPosition fap) ";
			command += "LEFT JOIN TechPosition tp ON fap.TechPosID = tp.PositionID ";
			command += "WHERE num.PositionID = fap.PositionID AND fap.PositionID = "+fap.ID;
			try
			{
				using(IDataReaderEx myReader = User.Current.Datenbankverbindung.getResultReaderEx(command))
				{
					while(myReader.Read())
					{
						EntnahmeEinlagerungZuo nummer = new EntnahmeEinlagerungZuo();
						nummer.auftragID = myReader.GetInt32("AuftragID");
						nummer.zuoID = myReader.GetInt32("ZuoID");
						nummer.bDurchgeführt = myReader.GetBoolean("bDurchgefuehrt"); 
						nummer.materialentnahmescheinID = myReader.GetNullsafeInt("MaterialentnahmescheinID");
						nummer.positionID = myReader.GetInt32("PositionID");
						nummer.lagerPlatzID = myReader.GetInt32("LagerplatzID");
						// Some fields are assigned through their setters, which raise isModified.
						// The flag is reset once the row is read.
						nummer.IstEntnahme = myReader.GetBoolean("bEntnahme");
						nummer.Serial = myReader.GetString("aSeriennummer");
						nummer.Charge = myReader.GetString("aChargennummer");
						nummer.Reststücknummer = myReader.GetString("aReststuecknummer");
						nummer.Menge = WE.GetWertEinheit(myReader, "fpMenge");
						nummer.Eintrag = myReader.GetFenvitoDate("dateEintrag");
						nummer.positionsnummer = myReader.GetString("aPositionsNummer");
						nummer.dateHerstellung = myReader.GetFenvitoDate("dateHerstellung");
						
						nummer.entnahmeVorschlagID = myReader.GetNullsafeInt("entnahmeVorschlagID");
						nummer.Bearbeiter = myReader.GetString("aBearbeiter");
						nummer.LagerEinzelobjektID = myReader.GetNullsafeInt("LagerEinzelobjektID");

						nummer.fap = fap;
						// Marks the freshly loaded row as unchanged, so SaveLazy writes nothing
						// until a property really changes.
						nummer.isModified = false;
						
						al.Add(nummer);
					}
				}
			}
			catch(Exception ex)
			{
				// Any reader or conversion error is rethrown as an ApplicationException with a
				// translated message and the original text.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Nummernzuordnung:\n{0}", ex.Message));
			}
			return al;
		}

		/// <summary>
		/// Load EntnahmeEinlagerungZuo from DB
		/// </summary>
		/// <returns>Array of EntnahmeEinlagerungZuo</returns>
		public static ArrayList Load(int auftragID, int materialentnahmescheinID, bool nurNichtDurchgeführt)
		{
			ArrayList al = new ArrayList();
			string command = "";
			command += "SELECT num.*, fap.aPositionsNummer ";
			command += "FROM (EntnahmeEinlagerungZuo num, FertigungsauftragsPosition fap) ";
			command += "LEFT JOIN TechPosition tp ON fap.TechPosID = tp.PositionID ";
			command += "WHERE num.PositionID = fap.PositionID";
			// The order filter wins over the slip filter. When both IDs are 0, every assignment
			// that has a matching position is returned.
			if(auftragID!=0) command += " AND num.AuftragID="+auftragID;
			else if(materialentnahmescheinID!=0) command += " AND num.MaterialentnahmescheinID="+materialentnahmescheinID;
			
			// Restricts the result to assignments not yet carried out.
			if(nurNichtDurchgeführt) command += " AND bDurchgefuehrt="+DbTools.ValueToDBValue(false);			
			
			try
			{
				using(IDataReaderEx myReader = User.Current.Datenbankverbindung.getResultReaderEx(command))
				{
					while(myReader.Read())
					{
						EntnahmeEinlagerungZuo nummer = new EntnahmeEinlagerungZuo();
						nummer.auftragID = myReader.GetInt32("AuftragID");
						nummer.zuoID = myReader.GetInt32("ZuoID");
						nummer.bDurchgeführt = myReader.GetBoolean("bDurchgefuehrt"); 
						nummer.materialentnahmescheinID = myReader.GetNullsafeInt("MaterialentnahmescheinID");
						nummer.positionID = myReader.GetInt32("PositionID");
						nummer.lagerPlatzID = myReader.GetInt32("LagerplatzID");
						nummer.IstEntnahme = myReader.GetBoolean("bEntnahme");
						nummer.Serial = myReader.GetString("aSeriennummer");
						nummer.Charge = myReader.GetString("aChargennummer");
						nummer.Reststücknummer = myReader.GetString("aReststuecknummer");
						nummer.Menge = WE.GetWertEinheit(myReader, "fpMenge");
						nummer.Eintrag = myReader.GetFenvitoDate("dateEintrag");
						nummer.positionsnummer = myReader.GetString("aPositionsNummer");
						nummer.dateHerstellung = myReader.GetFenvitoDate("dateHerstellung");
						
						nummer.entnahmeVorschlagID = myReader.GetNullsafeInt("entnahmeVorschlagID");
						nummer.Bearbeiter = myReader.GetString("aBearbeiter");
						nummer.LagerEinzelobjektID = myReader.GetNullsafeInt("LagerEinzelobjektID");
						// Unlike Load(fap), these rows keep fap null.
						nummer.isModified = false;
						
						al.Add(nummer);
					}
				}
			}
			catch(Exception ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Nummernzuordnung:\n{0}", ex.Message));
			}
			return al;
		}

		/// <summary>
		/// Save EntnahmeEinlagerungZuo to DB
		/// </summary>
		public void Save()
		{
			// Forces an update even when no property changed. A new record is inserted in any
			// case.
			isModified = true;
			SaveLazy();
		}


		/// <summary>
		/// Save EntnahmeEinlagerungZuo to DB if need
		/// </summary>
		public void SaveLazy()
		{
			if(deleted)
			{
				this.Delete();
				return;
			}

			try
			{
				// Takes the ID from an assigned slip object if none is stored yet, and keeps 0
				// when there is none.
				if(materialentnahmescheinID == 0)
					materialentnahmescheinID = this.Materialschein == null ? 0 : Materialschein.ID;
				// The two parameter sets differ in one column each. Withdrawals write
				// entnahmeVorschlagID, while put-aways write dateHerstellung instead. Each column
				// not written keeps its previous value on update.
				if(IstEntnahme){
					Parameter[] par = 
						{
							new Parameter("PositionID", PositionID),
							new Parameter("AuftragID", AuftragID),
							new Parameter("MaterialentnahmescheinID", DB_Connection.NullsafeInt(materialentnahmescheinID)),
							new Parameter("bEntnahme", IstEntnahme),
							new Parameter("bDurchgefuehrt", bDurchgeführt),
							new Parameter("aSeriennummer", Serial),
							new Parameter("aChargennummer", Charge),
							new Parameter("aReststuecknummer", Reststücknummer),
							new Parameter("fpMenge", Menge.Wert),
							new Parameter("fpMengeWE", Menge.AktEinheit),
							new Parameter("dateEintrag", Eintrag),
							new Parameter("LagerplatzID", lagerPlatzID),
							new Parameter("aBearbeiter", this.bearbeiter),
							new Parameter("entnahmeVorschlagID", DB_Connection.NullsafeInt(entnahmeVorschlagID)),
							new Parameter("LagerEinzelobjektID", DB_Connection.NullsafeInt(LagerEinzelobjektID))
						};
					if(IstNeu)
					{
						// Stores the generated key so that later updates and Delete can address
						// the row.
						zuoID = User.Current.Datenbankverbindung.InsertValues_ID("EntnahmeEinlagerungZuo", par);
						// This setter raises isModified again, but the flag is cleared below after
						// the write.
						IstNeu = false;
					}
					else if(isModified)
						User.Current.Datenbankverbindung.UpdateValues("EntnahmeEinlagerungZuo", "ZuoID="+this.ID, par);
				}
				else
				{
					Parameter[] par = 
						{
							new Parameter("PositionID", PositionID),
							new Parameter("AuftragID", AuftragID),
							new Parameter("MaterialentnahmescheinID", DB_Connection.NullsafeInt(materialentnahmescheinID)),
							new Parameter("bEntnahme", IstEntnahme),
							new Parameter("bDurchgefuehrt", bDurchgeführt),
							new Parameter("aSeriennummer", Serial),
							new Parameter("aChargennummer", Charge),
							new Parameter("aReststuecknummer", Reststücknummer),
							new Parameter("fpMenge", Menge.Wert),
							new Parameter("fpMengeWE", Menge.AktEinheit),
							new Parameter("dateEintrag", Eintrag),
							new Parameter("LagerplatzID", lagerPlatzID),
							new Parameter("aBearbeiter", this.bearbeiter),
							new Parameter("dateHerstellung", this.dateHerstellung),
							new Parameter("LagerEinzelobjektID", DB_Connection.NullsafeInt(LagerEinzelobjektID))
						};
					if(IstNeu)
					{
						zuoID = User.Current.Datenbankverbindung.InsertValues_ID("EntnahmeEinlagerungZuo", par);
						IstNeu = false;
					}
					else if(isModified)
						User.Current.Datenbankverbindung.UpdateValues("EntnahmeEinlagerungZuo", "ZuoID="+this.ID, par);
				}
				// Reached only when the write succeeded. After an exception the record stays dirty
				// and can be saved again.
				isModified = false; 
			}
			catch(Exception ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummernzuordnung:\n{0}", ex.Message));
			}
		}

		/// <summary>
		/// Deletes by the current ZuoID, so it targets ID 0 on a record that was never inserted.
		/// </summary>
		public void Delete()
		{
			User.Current.Datenbankverbindung.DeleteRow("EntnahmeEinlagerungZuo", "ZuoID="+this.ID);
		}

		/// <summary>
		/// Returns only withdrawals already carried out for one material line of one order. The
		/// match goes through the linked removal suggestion's MatPosID and the slip's AuftragID.
		/// With a null order or material line the list is empty.
		/// </summary>
		public static ArrayList GetEntnommenesMaterial(Fertigungsauftrag auftrag, MatZuordnungBase matPos)
		{
			ArrayList result = new ArrayList();
			if(auftrag != null && matPos != null)
			{
				try
				{
					string command = "SELECT e.* FROM EntnahmeEinlagerungZuo e " + 
						"JOIN Entnahmevorschlag ev ON e.EntnahmevorschlagID=ev.EntnahmevorschlagID "+
						"JOIN Materialentnahmeschein m ON e.MaterialentnahmescheinID = m.MaterialentnahmescheinID "+
						"WHERE e.bDurchgefuehrt=1 AND e.bEntnahme=1 AND ev.MatPosID="+matPos.MatZuOrdnungID+" AND m.AuftragID="+auftrag.ID;
					using(IDataReaderEx myReader = User.Current.Datenbankverbindung.getResultReaderEx(command))
					{
						while(myReader.Read())
						{
							EntnahmeEinlagerungZuo zuo = new EntnahmeEinlagerungZuo();
							zuo.auftragID = myReader.GetInt32("AuftragID");
							zuo.zuoID = myReader.GetInt32("ZuoID");
							zuo.bDurchgeführt = myReader.GetBoolean("bDurchgefuehrt"); 
							zuo.materialentnahmescheinID = myReader.GetNullsafeInt("MaterialentnahmescheinID");
							zuo.positionID = myReader.GetInt32("PositionID");
							zuo.lagerPlatzID = myReader.GetInt32("LagerplatzID");
							zuo.IstEntnahme = myReader.GetBoolean("bEntnahme");
							zuo.Serial = myReader.GetString("aSeriennummer");
							zuo.Charge = myReader.GetString("aChargennummer");
							zuo.Reststücknummer = myReader.GetString("aReststuecknummer");
							zuo.Menge = WE.GetWertEinheit(myReader, "fpMenge");
							zuo.Eintrag = myReader.GetFenvitoDate("dateEintrag");
							// These rows carry no position number, order position or stock object
							// ID.
							zuo.dateHerstellung = myReader.GetFenvitoDate("dateHerstellung");
						
							zuo.entnahmeVorschlagID = myReader.GetNullsafeInt("entnahmeVorschlagID");
							zuo.Bearbeiter = myReader.GetString("aBearbeiter");
							zuo.isModified = false;
						
							result.Add(zuo);
						}
					}
				}
				catch(Exception ex)
				{
					throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des entnommenen Materials:\n{0}", ex.Message));
				}
			}
			return result;
		}

		/// <summary>
		/// Adds up the quantities of all carried-out withdrawals. Returns null, not zero, when
		/// there are none. For example, rows of 2 and 3 give 5 via the WertEinheit addition
		/// operator.
		/// </summary>
		public static WertEinheit GetEntnommeneMenge(Fertigungsauftrag auftrag, MatZuordnungBase matPos)
		{
			ArrayList zuos = GetEntnommenesMaterial(auftrag, matPos);
			WertEinheit result = null;
			foreach(EntnahmeEinlagerungZuo zuo in zuos)
			{
				if(zuo.WurdeDurchgeführt)
				{
					if(result != null)
					{
						result += zuo.Menge;
					}
					else
					{
						// The first quantity becomes the running total itself, so the addition
						// starts from that object.
						result = zuo.Menge;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Saves a new, carried-out withdrawal of the given amount from one stock object, based on
		/// this record. It does not change this record.
		/// </summary>
		public void Create(int leoID, decimal menge)
		{
			LagerEinzelobjekt leo = new LagerEinzelobjekt(user, leoID);
			Artikel artikel = Artikel.Load(leo.VariantenID);
			// The amount is converted from the article's sales unit into its production unit, and
			// that unit becomes the new record's unit.
			EntnahmeEinlagerungZuo zuo = new EntnahmeEinlagerungZuo(this.fap, this.auftragID, this.lagerPlatzID, new WertEinheit(artikel.BasisArtikel.VkEinheitZuPpsEinheit(menge), artikel.BasisArtikel.PPSEinheit));
			zuo.LagerEinzelobjektID = leoID;
			// Set directly, because the constructor only takes the position from fap when fap is
			// not null.
			zuo.positionID = this.positionID;
			zuo.Bearbeiter = this.Bearbeiter;
			zuo.Bemerkungen = this.Bemerkungen;
			zuo.Bezeichnung = this.Bezeichnung;
			zuo.Charge = this.Charge;
			zuo.EinkaufsDatum = this.EinkaufsDatum;
			// Uses the database server's current time rather than the local clock.
			zuo.Eintrag = new FenvitoDate(User.Current.Datenbankverbindung.GetDateTime());
			if(this.EntnahmeVorschlagID != 0)
			{
				Entnahmevorschlag entnahmevorschlag = new Entnahmevorschlag(this.entnahmeVorschlagID);
				// Creates a new removal suggestion with the same article, place, position and
				// material line and a zero quantity in the new record's unit, and links the new
				// record to it. The original suggestion keeps its quantity.
				zuo.EntnahmeVorschlagID = (new Entnahmevorschlag(entnahmevorschlag.VarID, entnahmevorschlag.LagerPlatzID, entnahmevorschlag.FapID, new WertEinheit(0m, zuo.Menge.AktEinheit), entnahmevorschlag.MatPosID)).ID;
			}
			zuo.IstEntnahme = true;
			zuo.Lieferant = this.Lieferant;
			zuo.Materialschein = this.Materialschein;
			zuo.Positionsnummer = this.Positionsnummer;
			zuo.Serial = this.Serial;
			zuo.Reststücknummer = this.Reststücknummer;
			zuo.VerfallsDatum = this.VerfallsDatum;
			zuo.Version = this.Version;
			zuo.VKP = this.VKP;
			zuo.WurdeDurchgeführt = true;
			zuo.Zeichnungsnummer = this.Zeichnungsnummer;
			// Save forces a write, so the new record is always inserted here.
			zuo.Save();
		}

		#region PPSLagerverwaltung.IEntnahmeEinlagerungZuo-Members

		/// <summary>
		/// Identifier of the single stock object this assignment refers to. SaveLazy writes it in
		/// both cases.
		/// </summary>
		public int LagerEinzelobjektID
		{
			get
			{
				return this.leoID;
			}
			set
			{
				if(this.leoID == value)
				{
					return;
				}
				this.isModified = true;
				this.leoID = value;
			}
		}

		#endregion
	}
}
