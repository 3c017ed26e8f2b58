/*
 * Represents a machine resource whose data spans the Maschine, RessourcenDetailDatensatz and
 * RessourcenHeader tables, plus reserved Wartungsdaten and SchichtModellSet rows. The
 * parameterless constructor reserves and links all these rows in one transaction. The ID and
 * number constructors read them back through Load. Most setters record old and new values in a
 * HistoryLogHelper. Load turns that logging off while it fills the fields. Save writes the tables,
 * the maintenance data and the image in one transaction, then saves the history. Editing is
 * guarded by a DataRowLocker on the header row, and QueryEditmode reloads the record whenever it
 * grants edit mode.
 */
using System;
using System.Data;
using System.Collections;

using AnlagenBuchhaltung.AnlagenGüter;
using Betriebskalender;
using Betriebskalender.EinsatzPlanung;
using FiBuModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.SpecialControls;
using Benutzerverwaltung;
using WindowsControlLibrary.Data;	// Data_Import

using PPS.Stammdaten;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Logging;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Enumerations;
using Fenvito.Globalization;
using PPS.Kalkulation;

namespace PPS.Ressourcen {
	/// <summary>
	/// Zusammenfassung für Maschine.
	/// </summary>
	public class Maschine : AbstractDetaildatensatz, IRessourcenInterface, ILockableDatensatz, ITechnologiePositionInterface, IDatensatz, IDatabaseRow, IMeldung
	{
	#region Member
		/// <summary>
		/// Set only by Delete and by SchichtModellLoeschen; exposed through Deleted.
		/// </summary>
		private bool deleted;
		/// <summary>
		/// True from the parameterless constructor until a successful Save; Reject relies on it to
		/// decide between deleting the reserved rows and just leaving edit mode.
		/// </summary>
		private bool isnew;
		private bool modified;
		private User user;
		private DB_Connection dbConn;
		/// <summary>
		/// Created on the header row. Load replaces it with a version-aware locker built from the
		/// header's VersionHash.
		/// </summary>
		private DataRowLocker rowLocker;

		/// <summary>
		/// Primary key of the Maschine row and the value of ID; distinct from headerID, which keys
		/// RessourcenHeader, reports and pools.
		/// </summary>
		private int maschinenID;
		private string serienNummer;
		private int wartungID;
		private int headerID;
		private Wartung wartung;
		/// <summary>
		/// Cached report list, filled on the first read of AlleMeldungen and never refreshed
		/// afterwards.
		/// </summary>
		private	ArrayList alleMeldungen;
		private int schichtmodellsetID;
		/// <summary>
		/// Built lazily by the ZeitPlanungObjekt property; DataTablelvSchichtModell clears it so
		/// the next access rebuilds it.
		/// </summary>
		private ZeitPlanungObjekt zpObjekt;
		private ArrayList abwesenheitListe;
		private byte[] imageData;
		private int langtextID;
		private Werkbereich werkbereich;
		private int werkbereichID;

		private LaufnummerAlpha lfdnr;
		private MehrsprachenText langBeschr;

		private WertEinheit laufzeitTageProJahr;
		private WertEinheit rüstenStundenProTag;
		private WertEinheit bearbeitenStundenProTag;
		private WertEinheit flächenBedarfQm;
		private decimal stromRüsten;
		private decimal stromBearbeiten;
		private decimal sonstigeKostenStundeRüsten;
		private decimal sonstigeKostenStundeBearbeiten;
		private decimal sonstigeKostenJahr;
		private decimal instandhaltungKostenJahr;
		private Anlagengut anlagenGut;

		private int nutzungsdauerKalkulatorisch;
		private int nutzungsdauerBilanziell;
		private int anschaffungsjahr;
		private decimal anschaffungskosten;
		private decimal wiederbeschaffungskosten;
		private decimal schrottwert;
		private decimal zinssatz;

		/// <summary>
		/// Tells whether imageData holds the stored or an assigned image; Savebild writes the blob
		/// only when this is true, so an image never read is not overwritten.
		/// </summary>
		private bool bildGeladen;
		/// <summary>
		/// Created on first use of History; Load switches it off while filling fields through
		/// logging setters.
		/// </summary>
		private HistoryLogHelper histLogHelper;
		
		private FenvitoDate datumStilllegung;
		private bool bArchiv;
	#endregion
	#region Properties
		/// <summary>
		/// Maschine stillgelegt
		/// </summary>
		public bool MaschineStillgelegt {
			get {
				// Plain accessor without history logging; MaschineStillegen writes the flag to the
				// database directly.
				return this.bArchiv;
			}
			set {
				this.bArchiv=value;
			}
		}

		/// <summary>
		/// Datum der Stillegung
		/// </summary>
		public FenvitoDate DatumStillegung {
			get {
				return this.datumStilllegung;
			}
			set {
				this.datumStilllegung=value;
			}
		}

		/// <summary>
		/// Anlagengut dieser Ressource
		/// </summary>
		public Anlagengut AnlagenGut {
			get { return anlagenGut; }
			set {
				// Three cases are logged: replace, assign and clear. When both the old and the new
				// value are null nothing is recorded.
				if(anlagenGut != null && value != null)
					History.AddEntry(new HistoryCheckEntry(this.AnlagenGut.Bezeichnung, value.Bezeichnung, "Zugew. Anlagengut"));
				else if(anlagenGut == null && value != null)
					History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, "Zugew. Anlagengut"), false);
				else if(anlagenGut != null && value == null)
					History.AddEntry(new HistoryCheckEntry("", "", "Zugew. Anlagengut"), false);
				this.anlagenGut = value;
			}
		}

		/// <summary>
		/// Geplante Laufzeit pro tag eingeben
		/// </summary>
		public WertEinheit LaufzeitTageProJahr {
			get { return laufzeitTageProJahr; }
			set {
				// Logs the old and the new WertEinheit before storing; the same pattern repeats
				// for the following quantity and cost setters.
				History.AddEntry(new HistoryCheckEntry(laufzeitTageProJahr, value, "Laufzeit"));
				laufzeitTageProJahr = value;
			}
		}

		/// <summary>
		/// Rüsten eingeben
		/// </summary>
		public WertEinheit RüstenStundenProTag {
			get { return rüstenStundenProTag; }
			set {
				History.AddEntry(new HistoryCheckEntry(rüstenStundenProTag, value, "Rüstzeit"));
				rüstenStundenProTag = value;
			}
		}

		/// <summary>
		/// Bearbeiten eingeben.
		/// </summary>
		public WertEinheit BearbeitenStundenProTag {
			get { return bearbeitenStundenProTag; }
			set {
				History.AddEntry(new HistoryCheckEntry(bearbeitenStundenProTag, value, "Bearbeitungszeit"));
				bearbeitenStundenProTag = value;
			}
		}

		/// <summary>
		/// Fläche eingeben.
		/// </summary>
		public WertEinheit FlächenBedarfQm {
			get { return flächenBedarfQm; }
			set {
				History.AddEntry(new HistoryCheckEntry(flächenBedarfQm, value, "Flächenbedarf"));
				flächenBedarfQm = value;
			}
		}

		/// <summary>
		/// Stromverbrauch Rüsten eingeben.
		/// </summary>
		public decimal StromRüsten {
			get { return stromRüsten; }
			set {
				History.AddEntry(new HistoryCheckEntry(stromRüsten, value, "Stromverbrauch Rüsten"));
				stromRüsten = value;
			}
		}

		/// <summary>
		/// Stromverbrauch Bearbeiten eingeben.
		/// </summary>
		public decimal StromBearbeiten {
			get { return stromBearbeiten; }
			set {
				History.AddEntry(new HistoryCheckEntry(stromBearbeiten, value, "Stromverbrauch Bearbeiten"));
				stromBearbeiten = value;
			}
		}

		/// <summary>
		/// Sonstige Kosten für Rüsten eingeben.
		/// </summary>
		public decimal SonstigeKostenStundeRüsten {
			get { return sonstigeKostenStundeRüsten; }
			set {
				History.AddEntry(new HistoryCheckEntry(sonstigeKostenStundeRüsten, value, "Sonstige Kosten Rüsten"));
				sonstigeKostenStundeRüsten = value;
			}
		}

		/// <summary>
		/// Sonstige Kosten für Bearbeiten eingeben.
		/// </summary>
		public decimal SonstigeKostenStundeBearbeiten {
			get { return sonstigeKostenStundeBearbeiten; }
			set {
				History.AddEntry(new HistoryCheckEntry(sonstigeKostenStundeBearbeiten, value, "Sonstige Kosten Bearbeiten"));
				sonstigeKostenStundeBearbeiten = value;
			}
		}

		/// <summary>
		/// Sonstige Kosten pro Jahr eingeben.
		/// </summary>
		public decimal SonstigeKostenJahr {
			get { return sonstigeKostenJahr; }
			set {
				History.AddEntry(new HistoryCheckEntry(sonstigeKostenJahr, value, "Sonstige Kosten Fix"));
				sonstigeKostenJahr = value;
			}
		}

		/// <summary>
		/// Instandhaltungskosten pro Jahr eingeben.
		/// </summary>
		public decimal InstandhaltungKostenJahr {
			get { return instandhaltungKostenJahr; }
			set {
				History.AddEntry(new HistoryCheckEntry(instandhaltungKostenJahr, value, "Instandhaltungskosten"));
				instandhaltungKostenJahr = value;
			}
		}

		/// <summary>
		/// Nutzungsdauer der Maschine in Jahren laut Kalkulatorik.
		/// </summary>
		public int NutzungsdauerKalkulatorisch {
			get { return nutzungsdauerKalkulatorisch; }
			// Unlike the cost setters above, this and the following depreciation values are stored
			// without a history entry.
			set { nutzungsdauerKalkulatorisch = value; }
		}

		/// <summary>
		/// Nutzungsdauer der Maschine in Jahren laut Bilanz.
		/// </summary>
		public int NutzungsdauerBilanziell {
			get { return nutzungsdauerBilanziell; }
			set { nutzungsdauerBilanziell = value; }
		}

		/// <summary>
		/// Anschaffungsjahr.
		/// </summary>
		public int Anschaffungsjahr {
			get { return anschaffungsjahr; }
			set { anschaffungsjahr = value; }
		}

		/// <summary>
		/// Anschaffungskosten der Maschine.
		/// </summary>
		public decimal Anschaffungskosten {
			get { return anschaffungskosten; }
			set { anschaffungskosten = value; }
		}

		/// <summary>
		/// Wiederbeschaffungskosten der Maschine.
		/// </summary>
		public decimal Wiederbeschaffungskosten {
			get { return wiederbeschaffungskosten; }
			set { wiederbeschaffungskosten = value; }
		}

		/// <summary>
		/// Schrottwert der Maschine.
		/// </summary>
		public decimal Schrottwert {
			get { return schrottwert; }
			set { schrottwert = value; }
		}

		/// <summary>
		/// Zinssatz für Anlagegut.
		/// </summary>
		public decimal Zinssatz {
			get { return zinssatz; }
			set { zinssatz = value; }
		}
		
		/// <summary>
		/// In der Maschinen-Klasse natürlich immmer false!
		/// </summary>
		public bool IsHumanRessource { get { return false; } }

		/// <summary>
		/// Werkbereich des Detaildatensatzes.
		/// </summary>
		public Werkbereich Werkbereich {
			get {
				// Lazy load: a stored machine initially only knows werkbereichID, so the object is
				// fetched once when the ID is valid and then kept.
				if (this.werkbereich == null && WindowsControlLibrary.DatensatzToolkit.IsValidID(this.werkbereichID)) {
					this.werkbereich = Werkbereich.GetWerkbereich(this.werkbereichID);
				}
				return this.werkbereich;
			}
			set {
				// The change is logged with both names: the current work area is read through the
				// getter, which loads a stored machine's area by its ID.
				History.AddEntry(new HistoryCheckEntry(this.Werkbereich.Bezeichnung, value.Bezeichnung, "Werkbereich"));
					this.werkbereich = value;
					// The ID is kept in step with the object so that both describe the same work
					// area.
					this.werkbereichID = DatensatzToolkit.GetNullSafeID(value);
				}
			}

		/// <summary>
		/// Die ID des zugehörigen RessourcenHeaders
		/// </summary>
		public int RessourcenHeaderID {
			get { return this.headerID; }
		}

		/// <summary>
		/// Strukturtyp der Maschine. (= Struktur.Maschine)
		/// </summary>
		public StrukturTyp StrukturTyp {
			get { return StrukturTyp.Maschine; }
		}

		/// <summary>
		/// Langtext zur Beschreibung der Ressource.
		/// </summary>
		public MehrsprachenText LangBeschreibung {
			get {
				// Loads the stored text only when a langtextID exists. A new machine already gets
				// an empty MehrsprachenText in its constructor.
				if(langBeschr == null && langtextID != 0)
					langBeschr = new MehrsprachenText(user, langtextID);
				return langBeschr;
			}
		}

		public override ZeitPlanungObjekt ZeitPlanungObjekt {
			get {
				// Created on first access and kept until DataTablelvSchichtModell resets it.
				if(this.zpObjekt == null)
					this.zpObjekt = new ZeitPlanungObjekt(this);
				return this.zpObjekt;
			}
		}

		/// <summary>
		/// Gets/Sets the status of this resource.
		/// </summary>
		public RessourcenStatus StatusRessource
		{
			get
			{
				// The getter recomputes the status from active reports and current occupancy, and
				// it writes any change straight to RessourcenHeader. Save reads this getter, so
				// saving can re-evaluate the status too.
				bool isFrei = true;
				bool changed = false;
				// The database clock is used so that every client compares against the same time.
				DateTime currentTime = User.Current.Datenbankverbindung.GetDateTime();

				// AlleMeldungen is cached on first access, so reports added later are not seen by
				// this instance.
				if(this.AlleMeldungen.Count > 0)
				{
					// 1. Check: Ist die Maschine durch eine Meldung gesperrt
					foreach(Meldung m in this.AlleMeldungen)
					{
						// A report counts as active when its start lies before now and it has no
						// end or ends after now. Example: a repair from yesterday with no end date
						// is active today.
						if(currentTime > m.DatetimeVon.Date)
						{
							if(m.DatetimeBis == null || currentTime < m.DatetimeBis.Date)
							{
								// The status changes only when it differs from the report type.
								// Wartung maps to Wartung, Reparatur to Reparatur, and any other
								// type to Gesperrt; an unchanged status is not written back.
								if(m.MeldungsTyp == MeldungsTyp.Wartung && this.ressourcenStatus != RessourcenStatus.Wartung)
								{// Wenn heute bei wartung
									this.ressourcenStatus = RessourcenStatus.Wartung;
									changed = true;
								}
								else if(m.MeldungsTyp == MeldungsTyp.Reparatur && this.ressourcenStatus != RessourcenStatus.Reparatur)
								{ // wenn heute Reparatur
									this.ressourcenStatus = RessourcenStatus.Reparatur;
									changed = true;
								}
								else if(m.MeldungsTyp != MeldungsTyp.Wartung && m.MeldungsTyp != MeldungsTyp.Reparatur && this.ressourcenStatus != RessourcenStatus.Gesperrt)
								{ // wenn meldung aber nicht Wartung oder Reparatur
									this.ressourcenStatus = RessourcenStatus.Gesperrt;
									changed = true;
								}
								// Only the first active report in list order decides the status.
								// Any active report marks the machine as not free, even if its
								// status was already correct.
								isFrei = false;
								break;
							}
						}
					}
				}
				else // Wenn es ersten checke, also keine Meldung vorhanden, ist der Maschine ohne Status weil alle Meldungen = abgeschlossen sind (siehe Funkionsaufruf von  this.AlleMeldungen )
				{
					isFrei = true;
				}

				// 2. Check: Die Maschine ist war gesperrt, ist jetzt aber frei
				if(isFrei && (this.ressourcenStatus == RessourcenStatus.Gesperrt || this.ressourcenStatus == RessourcenStatus.Reparatur || this.ressourcenStatus == RessourcenStatus.Wartung))
				{ // wenn die Maschine war gesperrt ist nun aber frei, dann:
					// dann wird hier noch spezial Check durch RessourcenChecker gemacht ob sie auch wirklich nicht verplant ist
					RessourcenChecker rC = new RessourcenChecker(currentTime, this);
					// Reached when no report is active but the status is still blocked. The
					// checker then decides between InProd and Frei, and the result is always
					// written back.
					if(rC.IsBelegt(currentTime))
					{ // wenn sie verplant ist dann `InProd`
						ressourcenStatus = RessourcenStatus.InProd;
					} 
					else
					{ // sie ist nämlich nicht verplant so wird wieder `Frei`
						ressourcenStatus = RessourcenStatus.Frei;
					}
					changed = true;
				} 
				// 3. Check: Die Maschine ist frei, wird aber nun verplant
				else if(ressourcenStatus == RessourcenStatus.Frei || ressourcenStatus == RessourcenStatus.InProd)
				{
					// Reached only without an active report, because an active report leaves a
					// blocked status. Here Frei and InProd are switched according to the current
					// planning occupancy.
					RessourcenChecker rC = new RessourcenChecker(currentTime, this);
					bool res = rC.IsBelegt(currentTime);
					// Example: status Frei while the checker reports the machine as planned now
					// gives InProd. Status InProd without occupancy goes back to Frei.
					if(res && ressourcenStatus == RessourcenStatus.Frei)
					{
						ressourcenStatus = RessourcenStatus.InProd;
						changed = true;
					}
					else if(!res && ressourcenStatus == RessourcenStatus.InProd)
					{
						ressourcenStatus = RessourcenStatus.Frei;
						changed = true;
					}
				}
			 
				// The new status is written in its own transaction on the header row; a failure
				// rolls back and surfaces as an ApplicationException carrying the original
				// message.
				if(changed) {
					try  {
						dbConn.BeginTransaction();
						dbConn.UpdateValues("RessourcenHeader", "RessourcenHeaderID = " + this.headerID, 
							new Parameter("eStatus", this.ressourcenStatus.ID));
						dbConn.Commit();
					}
					catch(Exception ex) {
						dbConn.Rollback();
						throw new ApplicationException(ex.Message);
					}
				}
				
				// The in-memory field already holds the new value, even if no change was detected.
				return ressourcenStatus;
			}
			set
			{
				// No entry is logged on the first assignment. Load sets the status through this
				// setter while History is disabled.
				if(this.ressourcenStatus != null) {
					History.AddEntry(new HistoryCheckEntry(this.ressourcenStatus.Bezeichnung, value.Bezeichnung, "Status"));
				}
				this.ressourcenStatus = value;
			}
		}

		/// <summary>
		/// Nummer der Maschine.
		/// </summary>
		public string MaschinenNummer
		{
			get
			{
				return this.Nummer;
			}
			set
			{
				// Number changes go through AendereNummer instead of a HistoryCheckEntry.
				History.AendereNummer(this.Nummer, value);
				this.nummer = value;
			}
		}

		/// <summary>
		/// Seriennummer der Maschine.
		/// </summary>
		public string SerienNummer
		{
			get
			{
				return this.serienNummer;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(this.serienNummer, value, "Seriennummer"));
				this.serienNummer = value;
			}
		}


		public override string Bemerkung {
			get { return base.Bemerkung; }
			set {
				History.AddEntry(new HistoryCheckEntry(this.Bemerkung, value, "Bemerkungen"));
				base.Bemerkung = value;
			}
		}

		public override string BemerkungHistory {
			get {
				return base.BemerkungHistory;
			}
			set {
				History.AddEntry(new HistoryCheckEntry(this.BemerkungHistory, value, "Historie-Bemerkungen"));
				base.BemerkungHistory=value;
			}
		}

		/// <summary>
		/// Gets/Sets the image of this resource.
		/// </summary>
		public byte[] ImageData
		{
			get
			{
				// The blob is read from the database only on the first access; LoadBild sets
				// bildGeladen even when no image exists, so a missing image is not queried again.
				if(!this.bildGeladen)
				{
					LoadBild();
				}
				return this.imageData;
			}
			set
			{
				// Marking the image as loaded makes the next Save write it, including an assigned
				// null.
				this.imageData = value;
				this.bildGeladen = true;	
			}
		}

		/// <summary>
		/// Gets the shiftmodelset id of this resource.
		/// </summary>
		public int SchichtModellSetID
		{
			get
			{
				return this.schichtmodellsetID;
			}
		}
		public ArrayList AlleMeldungen
		{
			get
			{
				// Once loaded, the list is reused. It is fetched by header ID with null as the
				// date argument, unlike AbwesenheitLoad, which passes today's date.
				if(this.alleMeldungen != null) { 
					return this.alleMeldungen;
				}

				return this.alleMeldungen = Meldung.GetAlleMeldungen(null, this.RessourcenHeaderID);
			}
		}

		public override Wartung Wartungsdaten {
			get {
				if(this.wartung != null) {
					return this.wartung;
				}
				else {
					// wartungID is 0 when no maintenance row is linked; then no Wartung is created
					// and null is returned each time.
					if(wartungID != 0) {
						return this.wartung = new Wartung(this.wartungID);
					}
					else {
						return null;
					}
				}
			}
		}

		/// <summary>
		/// Gets the absence list of this resource. (For the charts)
		/// </summary>
		public override ArrayList AbwesenheitListe
		{ 
			get
			{
				// Cached after the first build; AbwesenheitLoad is not called again for this
				// instance.
				if(this.abwesenheitListe != null)
				{
					return this.abwesenheitListe;
				}
				return this.abwesenheitListe = this.AbwesenheitLoad();
			}
		}

		public int ID
		{
			get {
				// The Maschine table key, not RessourcenHeaderID.
				return maschinenID;
			}
		}

		public bool IsNew
		{
			get {
				return isnew;
			}
		}

		public bool Deleted
		{
			get {
				return deleted;
			}
		}
		
		public bool Modified
		{
			get {
				return modified;
			}
		}

		/// <summary>
		/// Bezeichnung der Ressource.
		/// </summary>
		public override string Bezeichnung {
			get {
				return base.Bezeichnung;
			}
			set {
				History.AddEntry(new HistoryCheckEntry(this.Bezeichnung, value, "Bezeichnung"));
				base.Bezeichnung = value;
			}
		}

		public override string MatchCode {
			get {
				return base.MatchCode;
			}
			set {
				History.AddEntry(new HistoryCheckEntry(this.MatchCode, value, "Matchcode"));
				base.MatchCode = value;
			}
		}

		public override FiBuModul.Kostenstelle KST {
			get {
				return base.KST;
			}
			set {
				// Same three-case logging as AnlagenGut, here on the base class field kst. Two
				// nulls log nothing.
				if(kst != null && value == null) {
					History.AddEntry(new HistoryCheckEntry("", "", "Kostenstelle"), false);
				}
				else if(kst == null && value != null) {
					History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, "Kostenstelle"), false);
				}
				else if(kst != null && value != null) {
					History.AddEntry(new HistoryCheckEntry(kst.Bezeichnung, value.Bezeichnung, "Kostenstelle"));
				}
				base.KST = value;
			}
		}

		public HistoryLogHelper History{
			get {
				// One helper per instance, bound to the machine history table; all logging setters
				// share it.
				if(histLogHelper == null) {
					histLogHelper = new HistoryLogHelper(this, HistoryTables.Maschine);
				}
				return histLogHelper;
			}
		}

	#endregion

		/// <summary>
		/// Konstruktormethode für eine neue Ressource.
		/// </summary>
		public Maschine()
		{
			// The image counts as not loaded until it is read or assigned.
			bildGeladen = false;
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = this.user.Datenbankverbindung;
			this.isnew = true;
			this.modified = true;
			this.kostenobjekt = new Kostenobjekt();
			// Each quantity starts at zero with the same unit IDs that Load uses for it.
			this.laufzeitTageProJahr = new WertEinheit(0.0m, Einheiten.GetEinheitByID(14));
			this.rüstenStundenProTag = new WertEinheit(0.0m, Einheiten.GetEinheitByID(13));
			this.bearbeitenStundenProTag = new WertEinheit(0.0m, Einheiten.GetEinheitByID(13));
			this.flächenBedarfQm = new WertEinheit(0.0m, Einheiten.GetEinheitByID(23));
			// Load, called through QueryEditmode below, later replaces this with the status read
			// from the header row.
			this.ressourcenStatus = RessourcenStatus.Frei;
			this.langBeschr = new MehrsprachenText(this.user);
			// New machines start in the standard work area, so Save has a work area to write.
			this.werkbereich = Werkbereich.GetStandardwerkbereich();

			// All rows are reserved in one transaction. If any step fails, every reservation is
			// rolled back and an ApplicationException carrying the original message is thrown.
			try {
				// Es handelt sich um eine neue Ressource
				// => eine neue ID wird vergeben
				// => der aktuelle Zeitstempel wird vergeben

				this.dbConn.BeginTransaction();

				// The creation timestamp comes from the database clock and is written into the
				// header below.
				this.angelegtAm = this.dbConn.GetDateTime();

				// Detaildatensatz-ID reservieren
				this.detailDatensatzID = this.dbConn.InsertValues_ID("RessourcenDetailDatensatz");

				// Typ: Maschine
				this.typ = new Struktur(User.Current, (int)StrukturTyp.Maschine);

				// Maschinendatensatz reservieren
				this.maschinenID = this.dbConn.InsertValues_ID("Maschine");

				// Maschinennummer holen
				this.lfdnr = new LaufnummerAlpha(NummerTyp.Maschine, "RessourcenHeader", "aNummer", "TypID = " + (int)StrukturTyp.Maschine);
				// The next free number for machine headers, taken from aNummer of RessourcenHeader
				// rows filtered by TypID.
				this.nummer = this.lfdnr.Nummer;

				// RessourcenHeader aktualisieren
				this.headerID = this.dbConn.InsertValues_ID("RessourcenHeader", 
					new Parameter("dateAngelegtAm", this.AngelegtAm),
					new Parameter("RessourcenID", this.maschinenID),
					new Parameter("aNummer", this.nummer),
					new Parameter("TypID", this.Typ.StrukturID)
				);

				// Wartungsdatensatz reservieren
				this.wartungID = this.dbConn.InsertValues_ID("Wartungsdaten");
				
				// Schichtmodellset reservieren
				schichtmodellsetID = dbConn.InsertValues_ID("SchichtModellSet");

				// Maschine aktualisieren
				this.dbConn.UpdateValues("Maschine", "MaschinenID =" + this.maschinenID, 
					new Parameter("WartungID", this.wartungID), 
					new Parameter("DetailID", this.detailDatensatzID),
					new Parameter("RessourcenHeaderID", this.headerID),
					new Parameter("SchichtModellSetID", this.schichtmodellsetID)
				);

				// Initiale SchichtmodellsetHistory anlegen
				int ID = dbConn.NextAvailableID("SchichtModellHistorySet", "SchichtModellHistorySetID");
				// Initial shift-model history entry for the new set, dated with the database's
				// current date. The model and start-shift IDs are fixed values in the statement.
				string sql = "INSERT INTO SchichtModellHistorySet (SchichtmodellhistorysetID, SchichtmodellsetID, SchichtmodellID, Eintrittsdatum, AnfangsschichtID)  VALUES ("
					+ ID +","+schichtmodellsetID +","+1+",CURDATE(),"+1+")";

				this.dbConn.nonquery("update RessourcenHeader set RessourcenID ="+ maschinenID+" where RessourcenHeaderID ="+this.headerID);
				this.dbConn.nonquery(sql);

				// Rowlocker anlegen!
				this.rowLocker = this.CreateDataRowLocker();

				this.QueryEditmode();

				this.dbConn.Commit();
			}
			catch(Exception e) {
				dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}
		}


		/// <summary>
		/// Konstruktormethode für bestehende Ressourcen.
		/// </summary>
		/// <param name="id">Die ID der Ressource die geladen werden soll.</param>
		public Maschine(int id)
		{
			bildGeladen = false;
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = this.user.Datenbankverbindung;
			// Load throws FenvitoRecordNotFoundException when no machine row with this ID and
			// machine type exists.
			maschinenID = id;
			Load(id);
		}


		public Maschine(string maschinenNummer)
		{
			bildGeladen = false;
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = this.user.Datenbankverbindung;

			// Looks up the machine ID by header number through a join; the number is escaped
			// before being embedded. If several rows match, the first one read is used.
			using(IDataReaderEx reader = this.dbConn.getResultReaderEx("SELECT MaschinenID from Maschine a left join Ressourcenheader h on h.RessourcenHeaderID = a.ressourcenheaderId where aNummer='" + EscapeSqlText(maschinenNummer) + "'")) {
				if(!reader.Read()) {
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Die Maschine wurde nicht gefunden!"));
				}
				this.maschinenID = reader.GetInt32("MaschinenID");
			}

			Load(this.maschinenID);
		}

		private static string EscapeSqlText(string text)
		{
			// A null number yields an empty string. Backslashes and single quotes are doubled, so
			// O'Neil becomes O''Neil.
			if(text == null) {
				return "";
			}
			return text.Replace("\\", "\\\\").Replace("'", "''");
		}

		/// <summary>
		/// Static cache from machine ID to instance; null means caching is switched off.
		/// </summary>
		private static Hashtable ht_cacheMaschine;

		public static bool CacheDataFromDB
		{
			get
			{
				return ht_cacheMaschine != null;
			}
			set
			{
				// Setting false discards the cache and all cached instances. Setting true creates
				// a cache only if none exists, so existing entries survive.
				if(!value)
				{
					ht_cacheMaschine = null;
				}
				else
				{
					if(ht_cacheMaschine == null)
					{
						ht_cacheMaschine = new Hashtable();
					}
				}
			}
		}

		public static Maschine GetMaschine(int id)
		{
			// Without a cache, every call builds a fresh instance from the database.
			if(ht_cacheMaschine == null)
			{
				return new Maschine(id);
			}
			else
			{
				// With the cache on, repeated calls with the same ID return the same object, so
				// callers share its unsaved state and edit mode.
				if(ht_cacheMaschine.ContainsKey(id))
				{
					return (Maschine)ht_cacheMaschine[id];
				}
				else
				{
					Maschine neueMaschine = new Maschine(id);
					if(ht_cacheMaschine != null && !ht_cacheMaschine.ContainsKey(id))
					{
						ht_cacheMaschine.Add(id, neueMaschine);
					}
					return neueMaschine;
				}
			}
		}

		/// <summary>
		/// Lädt eine Ressource anhand der gegebenen ID.
		/// </summary>
		/// <param name="id">Die ID der Ressource die geladen werden soll.</param>
		private void Load(int id)
		{	
			// A fresh cost object, so values from an earlier load are not kept.
			kostenobjekt = new Kostenobjekt();
			ulong version = 0;

			// Joins machine, detail and header rows and requires the header type to be Maschine;
			// the aliases HeaderID, vh, Status and werkbereichID are read below.
			using(IDataReaderEx reader = dbConn.getResultReaderEx(@"Select m.*, d.*,h.*,h.RessourcenHeaderID as HeaderID,h.VersionHash as vh,h.estatus as Status, h.werkbereichid as werkbereichID from Maschine m, Ressourcendetaildatensatz d,RessourcenHeader h where MaschinenID=" + id + " and m.detailID = d.RessourcendetailID and h.RessourcenHeaderID = m.RessourcenHeaderID and h.TypID =" + (int)StrukturTyp.Maschine)) {
				if(!reader.Read()) {
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Die Maschine wurde nicht gefunden!"));
				}

				// Logging is off while fields are filled, because Bemerkung and StatusRessource
				// are assigned through setters that would otherwise create history entries.
				History.Enabled = false;

				this.headerID = reader.GetInt32("HeaderID");
				this.nummer = reader.GetString("aNummer");
				this.bezeichnung = reader.GetString("aBezeichnung");
				this.matchCode = reader.GetString("aMatchCode");
				this.Bemerkung = reader.GetString("aBemerkung");
				this.bemerkungHistory = reader.GetString("aBemerkungHistory");
				this.serienNummer = reader.GetString("aSeriennummer");
				this.angelegtAm = reader.GetDateTime("dateAngelegtAm");
				this.letzteÄnderung = reader.GetFenvitoDate("dateLetzteAenderung");
				this.detailDatensatzID = reader.GetInt32("DetailID");
				// Nullsafe reads yield 0 for missing links. Later code treats 0 as "none", as in
				// LangBeschreibung and Wartungsdaten.
				this.langtextID = reader.GetNullsafeInt("LangtextID");
				this.typID = reader.GetNullsafeInt("TypID");
				this.untertypID = reader.GetNullsafeInt("UnterTypID");
				this.kstID = reader.GetNullsafeInt("KostenstelleID");
				this.ktrID = reader.GetNullsafeInt("KostentraegerID");
				this.kostenobjekt.KostenTA = reader.GetDecimal("fpRuestkosten");
				this.kostenobjekt.KostenTSMasch = reader.GetDecimal("fpStueckkosten");
				this.kostenobjekt.KostenFix = reader.GetDecimal("fpKostenFIX");
				this.StatusRessource = RessourcenStatus.GetByID(reader.GetInt32("Status"));
				this.wartungID = reader.GetNullsafeInt("WartungID");
				this.schichtmodellsetID = reader.GetNullsafeInt("SchichtModellSetID");
				// Only the ID is refreshed; an already cached werkbereich object, wartung, report
				// list and image are not cleared by Load.
				this.werkbereichID = reader.GetNullsafeInt("werkbereichID");
				this.laufzeitTageProJahr = new WertEinheit(reader.GetDecimal("fpLaufzeitTageProJahr"), Einheiten.GetEinheitByID(14));
				this.rüstenStundenProTag = new WertEinheit(reader.GetDecimal("fpRuestenStundenProTag"), Einheiten.GetEinheitByID(13));
				this.bearbeitenStundenProTag = new WertEinheit(reader.GetDecimal("fpBearbeitenStundenProTag"), Einheiten.GetEinheitByID(13));
				this.flächenBedarfQm = new WertEinheit(reader.GetDecimal("fpFlaechenBedarf"), Einheiten.GetEinheitByID(23));
				this.stromRüsten = reader.GetDecimal("fpStromRuesten");
				this.stromBearbeiten = reader.GetDecimal("fpStromBearbeiten");
				this.sonstigeKostenStundeRüsten = reader.GetDecimal("fpSonstKostenStundeRuesten");
				this.sonstigeKostenStundeBearbeiten = reader.GetDecimal("fpSonstKostenStundeBearbeiten");
				this.sonstigeKostenJahr = reader.GetDecimal("fpSonstKostenJahr");
				this.instandhaltungKostenJahr = reader.GetDecimal("fpInstandhaltungKostenJahr");
				// An asset is loaded only when an ID is linked; otherwise the field keeps its
				// previous value.
				int anlagegutID = reader.GetNullsafeInt("anlagenGutID");
				if(anlagegutID != 0)
					this.anlagenGut = new Anlagengut(anlagegutID);
				this.bArchiv = reader.GetBoolean("bArchiv");
				this.datumStilllegung=DB_Connection.DBStringToFenvitoDate(reader["dateStillgelegt"]);

				this.nutzungsdauerKalkulatorisch = reader.GetInt32("NutzungsdauerKalkulatorisch");
				this.nutzungsdauerBilanziell = reader.GetInt32("NutzungsdauerBilanziell");
				this.anschaffungsjahr = reader.GetInt32("Anschaffungsjahr");
				this.anschaffungskosten = reader.GetDecimal("fpAnschaffungskosten");
				this.wiederbeschaffungskosten = reader.GetDecimal("fpWiederbeschaffungskosten");
				this.schrottwert = reader.GetDecimal("fpSchrottwert");
				this.zinssatz = reader.GetDecimal("fpZinssatz");
				History.Enabled = true;

				// The header's version hash is passed to the new row locker below for the
				// edit-mode check.
				version = (ulong)reader.GetInt64("vh");
			}

			this.rowLocker = this.CreateRowVersionInfo(version);
		}

		private void LoadBild()
		{
			// Reads the blob keyed by the Maschine ID, not by the header ID.
			byte[] blob = dbConn.ReadBlob("Maschine_Bild", "blobBild", "MaschineID", ID);

			// Set before the null check, so a machine without an image is also treated as loaded.
			this.bildGeladen = true;

			if(blob == null) {
				imageData = null;
				return;
			}
			this.imageData = blob;
		}

		public static string GetSQLarchivierteRessourcen(int fertigungsauftragsID) {
			// Builds, without running it, a query that lists the machine positions of one
			// production order whose machine has a shutdown date before now. Each row is joined
			// with its header and with the parent position's work step; positions with a deletion
			// marker are excluded.
			return @"SELECT rh.ressourcenheaderid, m.maschinenid AS ressourcenid, rh.anummer, rh.abezeichnung, fap.apositionsnummer, rh.typid, ag.abezeichnung AS agbez, ag.aarbeitsgangnummer FROM fertigungsauftragsposition fap JOIN maschine m ON fap.etyp=" + PositionsTyp.Maschine.ID + " AND m.maschinenid = fap.komponentenid AND m.datestillgelegt < NOW() JOIN ressourcenheader rh on rh.ressourcenheaderid=m.ressourcenheaderid JOIN fertigungsauftragsposition o ON o.positionid=fap.oberpositionid AND o.etyp=" + PositionsTyp.Arbeitsgang.ID + " JOIN arbeitsgang ag ON ag.arbeitsgangid=o.komponentenid WHERE fap.fapgeloeschtid IS NULL AND fap.auftragid=" + fertigungsauftragsID;
		}

		/// <summary>
		/// Kopiert eine Ressource <code>Maschine</code> zu einer Zielressource.<br/>
		/// Nummer sowie Bemerkungsfelder werden nicht zugewiesen
		/// </summary>
		/// <param name="zielMaschine">Die Zielressource in die die Daten kopiert werden.</param>
		public void Copy(Maschine zielMaschine)
		{
			// Fields are assigned mostly directly, which bypasses history logging; only
			// FlächenBedarfQm goes through its logging setter.
			zielMaschine.bezeichnung = "Kopie von " + this.bezeichnung;
			zielMaschine.angelegtAm = dbConn.GetDateTime();
			zielMaschine.anschaffungsjahr = this.anschaffungsjahr;
			zielMaschine.anschaffungskosten = this.anschaffungskosten;
			// The WertEinheit values are copied so that edits on the target do not change the
			// source.
			zielMaschine.bearbeitenStundenProTag = new WertEinheit(this.bearbeitenStundenProTag);
			zielMaschine.bemerkung = this.bemerkung;
			zielMaschine.beschreibung = this.beschreibung;
			zielMaschine.FlächenBedarfQm = new WertEinheit(this.flächenBedarfQm);
			// Reading ImageData loads the source image if it is not yet loaded, and the blob is
			// then cloned. The target's image counts as loaded, so its Save writes the copy.
			zielMaschine.imageData = (this.ImageData != null) ? (byte[])this.imageData.Clone() : null;
			zielMaschine.bildGeladen = true;
			zielMaschine.instandhaltungKostenJahr = this.instandhaltungKostenJahr;
			zielMaschine.kostenBeschaffung = this.kostenBeschaffung;
			zielMaschine.kostenFix = this.kostenFix;
			zielMaschine.kostenLagerung = this.kostenLagerung;
			// A separate cost object for the target, built from this machine's values.
			zielMaschine.kostenobjekt = kostenobjekt.Copy(this.kostenobjekt);
			zielMaschine.kostenTransport = this.kostenTransport;
			zielMaschine.laufzeitTageProJahr = new WertEinheit(this.laufzeitTageProJahr);
			zielMaschine.letzteÄnderung = new FenvitoDate(dbConn.GetDate());
			zielMaschine.matchCode = this.matchCode;
			zielMaschine.nutzungsdauerKalkulatorisch = this.nutzungsdauerKalkulatorisch;
			zielMaschine.rüstenStundenProTag = new WertEinheit(this.rüstenStundenProTag);
			zielMaschine.schrottwert = this.schrottwert;
			zielMaschine.sonstigeKostenJahr = this.sonstigeKostenJahr;
			zielMaschine.sonstigeKostenStundeBearbeiten = this.sonstigeKostenStundeBearbeiten;
			zielMaschine.sonstigeKostenStundeRüsten = this.sonstigeKostenStundeRüsten;
			// Copies the base class status field; ressourcenStatus is not copied.
			zielMaschine.status = this.status;
			zielMaschine.stromBearbeiten = this.stromBearbeiten;
			zielMaschine.stromRüsten = this.stromRüsten;
			zielMaschine.typ = this.typ;
			zielMaschine.untertyp = this.untertyp;
			zielMaschine.user = Benutzerverwaltung.User.Current;
			// Only the object is copied, not werkbereichID. Save reads the Werkbereich property,
			// which returns this object.
			zielMaschine.werkbereich = this.werkbereich;
			zielMaschine.wiederbeschaffungskosten = this.wiederbeschaffungskosten;
			zielMaschine.zinssatz = this.zinssatz;
			// The long text is duplicated and saved to the database immediately, before the target
			// itself is saved.
			zielMaschine.langBeschr = new MehrsprachenText(this.LangBeschreibung);
			zielMaschine.langBeschr.Save();
			// Both machines reference the same Anlagengut instance.
			zielMaschine.anlagenGut = this.anlagenGut;
		}

		public ArrayList AbwesenheitLoad()
		{
			ArrayList abwesenheit = new ArrayList();

			// One absence entry per report returned for today's date. Start and end times are set
			// only when the report has the corresponding date.
			foreach(Meldung meld in Meldung.GetAlleMeldungen(new FenvitoDate(User.Current.Datenbankverbindung.GetDate()), this.RessourcenHeaderID)) {
				AbwesenheitObj obj = new AbwesenheitObj();
				obj.AbwesenheitVon = meld.DatetimeVon;
				obj.AbwesenheitBis = meld.DatetimeBis;
				if(meld.DatetimeVon != null) {
					obj.AbwZeitVon = meld.DatetimeVon.Date;
				}
				if(meld.DatetimeBis != null) {
					obj.AbwZeitBis = meld.DatetimeBis.Date;
				}
				abwesenheit.Add(obj);
			}
			return abwesenheit;
		}

		public FenvitoDataTable DataTablelvSchichtModell()
		{
			// Lists the machine's shift-model history entries with model data and the name of the
			// start shift.
			string sql = 	@"SELECT Maschine.maschinenID, Maschine.SchichtModellSetID, 
											SchichtModell.AModellNummer, SchichtModell.aBezeichnung, 
											SchichtModell.SchichtModellID, 
											SchichtModellHistorySet.SchichtModellHistorySetID, 
											SchichtModellHistorySet.Eintrittsdatum, 
											SchichtModellHistorySet.Austrittsdatum,
											Betriebskalender.aBezeichnung as Anfangsschicht,
											SchichtModellHistorySet.AnfangsschichtID
									FROM Maschine LEFT JOIN SchichtModellHistorySet 
											ON Maschine.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID, SchichtModell, Betriebskalender
									WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID
									AND SchichtModellHistorySet.AnfangsschichtID = Betriebskalender.BetriebskalendarID
									AND Maschine.maschinenID = " + this.maschinenID;

			// Only the described columns are typed for the table, with MaschinenID as the key
			// column.
			FenvitoDataTable dt = new FenvitoDataTable(User.Current.Datenbankverbindung, "Maschine", sql, 
				new ColumnDescriptor[] {
					new ColumnDescriptor("aBezeichnung", "string"),
					new ColumnDescriptor("Eintrittsdatum", "FenvitoDate"),
					new ColumnDescriptor("Austrittsdatum", "FenvitoDate"),
					new ColumnDescriptor("Anfangsschicht", "string"),
					new ColumnDescriptor("SchichtModellID", "int") },
				new string[] { "MaschinenID" });

			// Clears the time-planning object so the next access builds it anew after shift data
			// may have changed.
			this.zpObjekt = null;

			return dt;
		}

		/// <summary>
		/// Speichern des Ressourcendatensatztes in die DB.
		/// </summary>
		public void Save()
		{
			try
			{
				// The transaction opens before the number check, so the empty-number exception is
				// caught by the ApplicationException handler, which rolls back.
				this.dbConn.BeginTransaction();
				if(this.nummer == null || nummer == "") {
					throw new ApplicationException(Sprachtools.Translate("Nummer darf nicht leer sein!"));
				}

				// The long text is saved first, so its ID is available for the LangtextID
				// parameter below.
				if(this.langBeschr != null) {
					this.langBeschr.Save();
				}
				ArrayList paramlist=new ArrayList();
				paramlist.Add(new Parameter("aSerienNummer", this.serienNummer));
				paramlist.Add(new Parameter("UnterTypID", this.UnterTyp != null ? this.UnterTyp.StrukturID : 0));
				paramlist.Add(new Parameter("KostenstelleID", this.kst));
				paramlist.Add(new Parameter("aBemerkungHistory", this.BemerkungHistory));
				paramlist.Add(new Parameter("aBemerkung", this.Bemerkung));
				paramlist.Add(new Parameter("aSerienNummer", this.serienNummer));
				paramlist.Add(new Parameter("fpLaufzeitTageProJahr", this.laufzeitTageProJahr.Wert));
				paramlist.Add(new Parameter("fpRuestenStundenProTag", this.rüstenStundenProTag.Wert));
				paramlist.Add(new Parameter("fpBearbeitenStundenProTag", this.bearbeitenStundenProTag.Wert));
				paramlist.Add(new Parameter("fpFlaechenBedarf", this.flächenBedarfQm.Wert));
				paramlist.Add(new Parameter("fpStromRuesten", this.stromRüsten));
				paramlist.Add(new Parameter("fpStromBearbeiten", this.stromBearbeiten));
				paramlist.Add(new Parameter("fpSonstKostenStundeRuesten", this.sonstigeKostenStundeRüsten));
				paramlist.Add(new Parameter("fpSonstKostenStundeBearbeiten", this.sonstigeKostenStundeBearbeiten));
				paramlist.Add(new Parameter("fpSonstKostenJahr", this.sonstigeKostenJahr));
				paramlist.Add(new Parameter("fpInstandhaltungKostenJahr", this.instandhaltungKostenJahr));
				paramlist.Add(new Parameter("anlagenGutID", this.anlagenGut));
				paramlist.Add(new Parameter("bArchiv", this.bArchiv));
				paramlist.Add(new Parameter("dateStillgelegt", this.datumStilllegung));
				paramlist.Add(new Parameter("NutzungsdauerKalkulatorisch", this.nutzungsdauerKalkulatorisch));
				paramlist.Add(new Parameter("NutzungsdauerBilanziell", this.nutzungsdauerBilanziell));
				paramlist.Add(new Parameter("Anschaffungsjahr", this.anschaffungsjahr));
				paramlist.Add(new Parameter("fpAnschaffungskosten", this.anschaffungskosten));
				paramlist.Add(new Parameter("fpWiederbeschaffungskosten", this.wiederbeschaffungskosten));
				paramlist.Add(new Parameter("fpSchrottwert", this.schrottwert));
				paramlist.Add(new Parameter("fpZinssatz", this.zinssatz));
				// Reading the property may load the stored text; the parameter is added only when
				// a text exists.
				if(this.LangBeschreibung != null) {
					paramlist.Add(new Parameter("LangtextID", this.langBeschr.ID));
				}
				Parameter[] pm=new Parameter[paramlist.Count];
				paramlist.CopyTo(pm);
				this.dbConn.UpdateValues("Maschine", "MaschinenID = " + this.maschinenID,pm);

				// Evaluating StatusRessource here can recompute the status and write it to the
				// header before this update.
				this.dbConn.UpdateValues("RessourcenDetaildatensatz", "RessourcenDetailID = " + this.detailDatensatzID, 
					new Parameter("eStatus", this.StatusRessource), 
					new Parameter("fpKostenFix", this.Kostenobjekt.KostenFix),
					new Parameter("fpRuestkosten", this.Kostenobjekt.KostenTA),
					new Parameter("fpStueckkosten", this.Kostenobjekt.KostenTSMasch)				
				);

				this.dbConn.UpdateValues("RessourcenHeader", "RessourcenHeaderID = " + this.headerID, 
					new Parameter("RessourcenID", this.ID),
					new Parameter("aBezeichnung", this.bezeichnung),
					new Parameter("amatchCode", this.matchCode),
					new Parameter("aNummer", this.Nummer),
					new Parameter("eStatus", this.ressourcenStatus),
					new Parameter("TypID", this.Typ.StrukturID),
					new Parameter("werkbereichID", this.Werkbereich)
				);

				// Maintenance data is saved only if it was loaded or assigned on this instance.
				if(wartung != null) {
					wartung.Save();
				}

				this.rowLocker.Modify();

				// Inside the transaction, so an image write failure also rolls back the data
				// changes.
				Savebild();

				this.dbConn.Commit();

				// History is saved only after the commit, so it records saved changes.
				History.Save(); 

				// The flags are reset only on success; on any failure they keep their previous
				// values.
				this.isnew = false;
				this.modified = false;

			}
			catch(FenvitoDuplicateEntryException)
			{
				this.dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Maschinennummer ist bereits vergeben!\nBitte wählen Sie eine andere aus!"));
			}
			catch(FenvitoIllegalOperationException ex)
			{
				this.dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
			catch(ApplicationException e) {
				this.dbConn.Rollback();
				throw e;
			}
			catch(Exception)
			{
				// Any other error is replaced by a generic message after rollback.
				this.dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern aufgetreten!"));
			}
		}

		private void Savebild()
		{
			// Skips the write when the image was never read or assigned, leaving the stored blob
			// untouched.
			if(this.bildGeladen)
			{
				this.dbConn.WriteBlob("Maschine_Bild", "blobBild", "MaschineID", this.ID, imageData);
			}
		}


		public override string ToString()
		{
			return this.Bezeichnung;
		}


		public void Delete()
		{
			// Requires edit mode first. It throws when another user holds the record, and a
			// granted lock reloads the data.
			this.QueryEditmode();

			try {
				dbConn.BeginTransaction();
				// A machine still assigned to a pool is not deleted. The constraint exception is
				// caught below and reported with the general "still in use" message.
				if( Convert.ToInt32( dbConn.gettext("SELECT COUNT(*) FROM poolZuo WHERE ressourcenHeaderID = " + this.RessourcenHeaderID)) > 0) {
					throw new FenvitoConstraintException(Sprachtools.Translate("Die Maschine wird noch in einem Maschinenpool verwendet!"));
				}
				// The machine, detail, maintenance and header rows are removed in one transaction.
				this.dbConn.DeleteRow("Maschine", "MaschinenID=" + this.ID);
				this.dbConn.DeleteRow("Ressourcendetaildatensatz", "RessourcenDetailID=" + this.detailDatensatzID);
				this.dbConn.DeleteRow("Wartungsdaten", "WartungID=" + this.wartungID);
				this.dbConn.DeleteRow("RessourcenHeader", "RessourcenHeaderID=" + this.headerID);
				// Runs inside the same transaction; its failure rolls back the row deletions too.
				DeleteSchichtModellSetUndHistory();

				// Flags are set before the commit; after a failed commit they stay set even though
				// the rows remain.
				this.isnew = false;
				this.deleted = true;
				this.modified = false;

				this.dbConn.Commit();
				// History is removed only after the rows were committed.
				History.Delete();
			} catch(Exception) {
				this.dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
			}
		}

		/// <summary>
		/// Only the archive flag and the shutdown date are written. Any other pending changes are
		/// not saved. datumStilllegung must be set before this call; it is kept across the reload
		/// QueryEditmode does.
		/// </summary>
		public void MaschineStillegen() {
			// The date is saved before QueryEditmode, because a granted lock reloads the record
			// and would replace it with the stored value.
			FenvitoDate datum = this.datumStilllegung;
			this.QueryEditmode();
			this.datumStilllegung = datum;
			try {
				this.dbConn.BeginTransaction();
				// Sets bArchiv to true regardless of the MaschineStillgelegt property.
				this.dbConn.UpdateValues("Maschine","MaschinenID = " + this.maschinenID,
					new Parameter[] {
					new Parameter("bArchiv", true),
					new Parameter("dateStillgelegt", this.datumStilllegung.Date) });
				this.dbConn.Commit();
			}
			catch(Exception) {
				this.dbConn.Rollback();
				throw new ApplicationException("Die Maschine konnte nicht stillgelegt werden.");
			}
		}

		private void DeleteSchichtModellSetUndHistory()
		{
			try {
				// History rows go first, then the set itself that they refer to by
				// SchichtModellSetID.
				dbConn.DeleteMultipleRows("SchichtModellHistorySet", "SchichtModellSetID = " + schichtmodellsetID);
				dbConn.DeleteRow("SchichtModellSet", "SchichtModellSetID = " + schichtmodellsetID);
			} catch(Exception) {
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
			}
		}

		public void SchichtModellLoeschen(int schichtModellHistorySetID)
		{
			// Requires edit mode and then deletes one history entry directly, without a
			// transaction of its own.
			this.QueryEditmode();
			try {
				this.dbConn.DeleteRow("SchichtModellHistorySet", "SchichtModellHistorySetID = " + schichtModellHistorySetID);
				
				this.isnew = false;
				this.deleted = true;
				this.modified = false;
			} catch(Exception) {
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
			}
		}

		#region Ressourcen- Funktionen
		/// <summary>
		/// Wertet aus, ob die Wartungsdaten zu einer WartungsMeldung führen müssen.
		/// </summary>
		public bool WartungFällig()
		{
			// Without maintenance data the answer is false.
			if (this.Wartungsdaten != null)
			{
				// Nächste Wartung bestimmen.
				Meldung letzteWartung = Meldung.GetLastMeldung(MeldungsTyp.Wartung, this.RessourcenHeaderID);
				// An open maintenance report, with no end, means maintenance is in progress, so
				// none is due. Without any previous maintenance report the result is also false.
				if (letzteWartung != null && letzteWartung.DatetimeBis == null)
				{
					return false;
				}
				else if (letzteWartung != null)
				{
					DateTime datumNächsteWartung = letzteWartung.DatetimeBis.Date;

					// Due once the interval has passed since the last maintenance ended. Example:
					// end 1 March, WartungNachWochen 4, so it is due from 29 March, measured by
					// the database clock.
					if (datumNächsteWartung.AddDays(7 * this.Wartungsdaten.WartungNachWochen) <= User.Current.Datenbankverbindung.GetDateTime())
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Wertet aus, ob die Wartungsdaten zu einer InspektionsMeldung führen müssen.
		/// </summary>
		public bool InspektionFällig()
		{
			// Same rules as WartungFällig, using inspection reports and InspektionNachWochen.
			if (this.Wartungsdaten != null)
			{
				// Nächste Inspektion bestimmen.
				Meldung letzteInspektion = Meldung.GetLastMeldung(MeldungsTyp.Inspektion, this.RessourcenHeaderID);
				if (letzteInspektion != null && letzteInspektion.DatetimeBis == null)
				{
					return false;
				}
				else if (letzteInspektion != null)
				{
					DateTime datumNächsteInspektion = letzteInspektion.DatetimeBis.Date;
			
					if (datumNächsteInspektion.AddDays(7 * this.Wartungsdaten.InspektionNachWochen) <= Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime())
					{
						return true;
					}
				}
			}
			return false;
		}
		#endregion

		public Kostenobjekt GetNeueKostenAusStamm()
		{
			// Re-reads the three cost values from the detail row into the existing cost object. It
			// returns that same instance and throws if the row is missing.
			if(dbConn == null)
			{
				dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			}

			string stamm = "select * from Ressourcendetaildatensatz where RESSOURCENDETAILID = "+this.detailDatensatzID;
			using(IDataReaderEx reader = dbConn.getResultReaderEx(stamm)) {

				if(!reader.Read()) {
					throw new ApplicationException(Sprachtools.Translate("Daten konnten nicht erneut abgerufen werden!"));
				}
				this.kostenobjekt.KostenTA = reader.GetDecimal("fpRuestkosten");
				this.kostenobjekt.KostenTSMasch = reader.GetDecimal("fpStueckkosten");
				this.kostenobjekt.KostenFix = reader.GetDecimal("fpKostenFIX");
			}
			return kostenobjekt;
		}

		public void SetModified()
		{
			this.modified = true;
		}

		public void Reject()
		{
			// A never-saved machine has its reserved rows deleted. A stored one only leaves edit
			// mode; in-memory changes are not reverted here.
			if(this.isnew) {
				Delete();
			} else {
				this.LeaveEditmode();
				this.modified = false;
			}
			// Discards pending history entries in both cases.
			History.Reject();
		}

		private DataRowLocker CreateRowVersionInfo()
		{
			// Builds the same locker as CreateDataRowLocker, on the header row.
			return new DataRowLocker(User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID);
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(User.Current, "RessourcenHeader", "RessourcenHeaderID", this.headerID);
		}

		private DataRowLocker CreateRowVersionInfo(ulong versionHash)
		{
			// Carries the version hash read in Load so that the locker can compare it when edit
			// mode is requested.
			return new DataRowLocker(User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID, versionHash);
		}

		public bool QueryEditmode()
		{
			try {
				// When edit mode is granted, the record is reloaded, which discards unsaved
				// in-memory changes. A refusal without an exception returns false.
				if(this.rowLocker.QueryEditmode()) {
					Load(this.ID);
					return true;
				}
				return false;
			} catch(EditmodeFailedException e) {
				// Locked by another user: reported with that user's full name.
				throw new ApplicationException(Sprachtools.Translate("Die Maschine kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", e.User.VollName));
			}
		}

		public void LeaveEditmode()
		{
			this.rowLocker.LeaveEditmode();
		}

		public bool Editiermodus 
		{
			get {
				return this.rowLocker.Editiermodus;
			}
		}

		#region IMeldung Members


		Wartung IMeldung.Wartungsdaten {
			get {
				// Returns the field as it is, without the lazy load done by the public
				// Wartungsdaten. A value set here is what Save persists.
				return this.wartung;
			}
			set {
				this.wartung = value;
			}
		}

		#endregion
	}
}
