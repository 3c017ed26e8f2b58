/*
 * Represents a project task stored in the Aufgaben table, with its dates, people, parent task and
 * lazily loaded attachments, resources and hours. The parameterless constructor starts a new task:
 * it logs creation, makes the current user the client and reserves the next running number from
 * Laufnummer; the id constructor hands loading to the base class, which the LoadFields,
 * GetSaveFields, ValidateBeforeSave, SaveAdditionalData and DeleteImpl overrides serve. Most
 * property setters first pass the old and new value to an AufgabenHistory created on first use,
 * then store the new value. Tasks nest one level deep through HauptaufgabenID, where a top-level
 * task points to itself.
 */
using System;

using WindowsControlLibrary;
using WindowsControlLibrary.Interface;
using WindowsControlLibrary.Data;

using Fenvito.Globalization;
using Fenvito.Base;
using Fenvito.Änderungsverfolgung;
using Fenvito.Dal;
using Fenvito.Dal.Schema;


using PersonalModul;
using ProjektModul.Ressourcen;
using Benutzerverwaltung;

namespace ProjektModul.Aufgaben
{
    /// <summary>
    /// Aufgabe.
    /// </summary>
    public class Aufgabe : FenvitoLockableDatenklasse, IAufgabe
    {
        private String bezeichnung = "";
        private String beschreibung = "";
        private AufgabenStatus aufgabenstatus = AufgabenStatus.Neu;
        private AufgabenPriorität aufgabenpriorität = AufgabenPriorität.Normal;
        /// <summary>
        /// This initializer calls the database for the current time on every instantiation,
        /// including the id constructor, where LoadFields later overwrites the value with the
        /// stored date.
        /// </summary>
        private FenvitoDate angelegtAm = (FenvitoDate)Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
        private int aufgabennummer;
        /// <summary>
        /// True only from the parameterless constructor until the first SaveAdditionalData, which
        /// then writes the counter once and clears the flag.
        /// </summary>
        private bool nummerReserviert = false;

        /// <summary>
        /// Only reached through the AufgabeNeuErstellt property; nothing in this class sets it.
        /// </summary>
        private bool aufgabeNeuErstellt = false;

        private User auftraggeber;
        private Personal bearbeiter;
        private Projekt projekt;
        private FenvitoDate start;
        private FenvitoDate abschluss;
        private FenvitoDate bestätigt;

        private FenvitoDate startGewünscht, abschlussGewünscht;
        private FenvitoDate startFrühester, abschlussFrühester;
        private FenvitoDate startSpätester, abschlussSpätester;
        /// <summary>
        /// A value of 0 means no parent; LoadFields and SaveAdditionalData replace 0 with this
        /// task's own ID, so a top-level task refers to itself.
        /// </summary>
        private int hauptaufgabe;
        private int fortschritt;
        private decimal stundenSoll;
        /// <summary>
        /// Schema reference shared by the parent-task query in HauptaufgabenID, by GetSaveFields
        /// and by LoadFields.
        /// </summary>
        private Fenvito.Dal.Schema.AufgabenTable table = Fenvito.Dal.Schema.Tables.Aufgaben;

        /// <summary>
        /// Stays null until the History property is first read; DeleteImpl reads this field
        /// directly rather than through the property.
        /// </summary>
        private AufgabenHistory history;
        private Kategorie kategorie;
        /// <summary>
        /// These three collections are cached after their first load and are not reloaded by this
        /// class, so later database changes are not seen by the same instance.
        /// </summary>
        private AufgabenAnhangCollection anhänge;
        private RessourcenCollection ressourcen;
        private ProjektstundenCollection stunden;

        /// <summary>
        /// Bekommt die Anhänge der Aufgabe.
        /// </summary>
        public AufgabenAnhangCollection Anhänge
        {
            get
            {
                // The first read queries the attachments for this task; later reads return the
                // same collection instance.
                if (anhänge == null)
                    anhänge = new AufgabenAnhangCollection(AufgabenAnhang.GetAnhängeFürAufgabe(this));

                return anhänge;
            } // get
        } // Anhänge

        /// <summary>
        /// Bekommt die Kategorien der Aufgabe
        /// </summary>
        public Kategorie Kategorie
        {
            get
            {
                return this.kategorie;
            }
            set
            {
                //ArgumentNullExceptions bei eventuellen null-übergaben werfen.
                if (value == null)
                    throw new ArgumentNullException(Sprachtools.Translate("Kategorie"));

                // The history call has to come before the assignment, because afterwards the old
                // value is no longer available to pass along.
                History.OnUpdateValue("Kategorie", this.kategorie, value);

                this.kategorie = value;
            }
        }

        /// <summary>
        /// Überprüft auf Änderungen im Datensatz
        /// </summary>
        public History History
        {
            get
            {
                // The first setter call, or LogCreation in the constructor, creates the history,
                // so every instance that changes a value has one.
                if (history == null)
                    history = new AufgabenHistory(this);

                return history;
            }
        }

        /// <summary>
        /// Bekommt oder setzt die Aufgabennummer.
        /// </summary>
        public int Nummer
        {
            get
            {
                return this.aufgabennummer;
            }
            set
            {
                // Each setter in this class follows this order: report old and new value under a
                // fixed name, then assign. That name is handed to the history as written, so
                // changing a name changes what the history receives.
                History.OnUpdateValue("Nummer", this.aufgabennummer, value);

                this.aufgabennummer = value;
            }
        }


        /// <summary>
        /// Bekommt oder setzt die Bezeichnung der Aufgabe.
        /// </summary>
        public string Bezeichnung
        {
            get
            {
                return this.bezeichnung;
            }
            set
            {
                History.OnUpdateValue("Bezeichnung", this.bezeichnung, value);

                this.bezeichnung = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt den Status der Aufgabe.
        /// </summary>
        public AufgabenStatus Aufgabenstatus
        {
            get
            {
                return this.aufgabenstatus;
            }
            set
            {
                // The name passed here is "Status", not the property name; likewise "Priorität"
                // and "Sollstunden" below, and the lowercase "startGewünscht"-style names for the
                // planned dates.
                History.OnUpdateValue("Status", this.aufgabenstatus, value);

                this.aufgabenstatus = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt die Priorität der Aufgabe.
        /// </summary>
        public AufgabenPriorität Aufgabenpriorität
        {
            get
            {
                return this.aufgabenpriorität;
            }
            set
            {
                History.OnUpdateValue("Priorität", this.aufgabenpriorität, value);

                this.aufgabenpriorität = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt den Auftraggeber der Aufgabe.
        /// </summary>
        public User Auftraggeber
        {
            get
            {
                return this.auftraggeber;
            }
            set
            {
                //ArgumentNullExceptions bei eventuellen null-übergaben werfen.
                if (value == null)
                    throw new ArgumentNullException(Sprachtools.Translate("Auftraggeber"));

                // Unlike Bearbeiter, this setter rejects null, so a task always keeps a client
                // once one is set; the constructor sets the current user.
                History.OnUpdateValue("Auftraggeber", this.auftraggeber, value);

                this.auftraggeber = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt den Bearbeiter der Aufgabe.
        /// </summary>
        public Personal Bearbeiter
        {
            get
            {
                return this.bearbeiter;
            }
            set
            {
                // Accepts null, which is how a new task starts without an assignee;
                // ValidateBeforeSave rejects null only once the task exists.
                History.OnUpdateValue("Bearbeiter", this.bearbeiter, value);

                this.bearbeiter = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt das Projekt zu dem diese Aufgabe gehört.
        /// </summary>
        public Projekt Projekt
        {
            get
            {
                return this.projekt;
            }
            set
            {
                History.OnUpdateValue("Projekt", this.projekt, value);

                this.projekt = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt das Datum, an welchem diese Aufgabe angelegt wurde.
        /// </summary>
        public FenvitoDate AngelegtAm
        {
            get
            {
                return this.angelegtAm;
            }
            set
            {
                History.OnUpdateValue("AngelegtAm", this.angelegtAm, value);

                this.angelegtAm = value;
            }
        }
        /// <summary>
        /// Bekommt oder setzt das Datum an welchem diese Aufgabe beginnen soll.
        /// </summary>
        public FenvitoDate Start
        {
            get
            {
                return this.start;
            }
            set
            {
                History.OnUpdateValue("Start", this.start, value);

                this.start = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt das Datum an welchem diese Aufgabe abgeschlossen sein soll.
        /// </summary>
        public FenvitoDate Abschluss
        {
            get
            {
                return this.abschluss;
            }
            set
            {
                History.OnUpdateValue("Abschluss", this.abschluss, value);

                this.abschluss = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt das Datum der Bestätigung der Aufgabe.
        /// </summary>
        public FenvitoDate Bestätigt
        {
            get
            {
                return this.bestätigt;
            }
            set
            {
                History.OnUpdateValue("Bestätigt", this.bestätigt, value);

                this.bestätigt = value;
            }
        }

        /// <summary>
        /// Lehnt die Aufgabe ab
        /// </summary>
        public void Ablehnen(string reason)
        {
            //unter verwendung von LogUpdate() gibts bei updates & deletes strings.empty statt null
            History.OnUpdateValue("Ablehnungsgrund", "", reason);
            // The reason is kept in no field; it reaches the record only as a history change from
            // an empty string, and the task is saved at once so the entry is persisted.
            Save();
        }

        /// <summary>
        /// Bekommt oder setzt den Start-Wunschtermin der Aufgabe.
        /// </summary>
        public FenvitoDate StartGewünscht
        {
            get
            {
                return this.startGewünscht;
            }
            set
            {
                History.OnUpdateValue("startGewünscht", this.startGewünscht, value);

                this.startGewünscht = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt das Abschluss-Wunschtermin der Aufgabe.
        /// </summary>
        public FenvitoDate AbschlussGewünscht
        {
            get
            {
                return this.abschlussGewünscht;
            }
            set
            {
                History.OnUpdateValue("abschlussGewünscht", this.abschlussGewünscht, value);

                this.abschlussGewünscht = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt die Beschreibung der Aufgabe.
        /// </summary>
        public String Beschreibung
        {
            get
            {
                return this.beschreibung;
            }
            set
            {
                History.OnUpdateValue("Beschreibung", this.beschreibung, value);
                this.beschreibung = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt die Hauptaufgabe der Aufgabe.
        /// </summary>
        /// <example>
        ///     Aufgabe.HauptaufgabenID = Aufgabe2;
        /// </example>
        public Int32 HauptaufgabenID
        {
            get
            {
                return this.hauptaufgabe;
            }
            set
            {
                //argumentExeption werfen, wenn die ID der Hauptaufgabe ungültig ist.
                if (!DatensatzToolkit.IsValidID(value))
                    throw new ArgumentException(Sprachtools.Translate("Hauptaufgabe muss gültige ID sein"));


                // Setting the current value again does nothing: no lookup, no check and no history
                // entry.
                if (hauptaufgabe != value)
                {
                    // Loads the proposed parent from the database so its own parent can be
                    // checked.
                    var hauptAufgabe = new Aufgabe(value);
                    // Passing this task's own ID marks it as top-level and skips the parent check;
                    // any other parent must itself be top-level. Example: task 7 with
                    // HauptaufgabenID 7 or 0 is accepted as a parent, task 7 with HauptaufgabenID
                    // 3 is refused.
                    if(value != ID && hauptAufgabe.HauptaufgabenID != 0 && hauptAufgabe.HauptaufgabenID != hauptAufgabe.ID)
                        throw new FenvitoIllegalOperationException(Sprachtools.Translate("Die zugewiesene Aufgabe darf selbst keine übergeordnete Aufgabe besitzen."));
                    
                    //wenn diese aufgabe schon als hauptaufgabe dient keine übergeordnete Aufgabe zulassen
                    var sql = new SelectQuery();
                    // Counts tasks that name this one as parent, excluding rows that point to
                    // themselves. This check also runs when the value equals this task's ID.
                    sql.Select(sql.Functions.Count());
                    sql.From(table); 
                    sql.Where(table.HauptAufgabenID != table.AufgabenID & table.HauptAufgabenID == ID);

                    // A null result skips the check; any count other than the text "0" means this
                    // task already has children and cannot become a child.
                    string anzahl = Db.gettext(sql.QueryString);
                    if (anzahl != null)
                        if (anzahl != "0")
                            throw new FenvitoIllegalOperationException(Sprachtools.Translate("Dieser Aufgabe sind bereits andere Aufgaben zugeordnet."));

                    // The history records the parent's Nummer, not its ID, and the entry is
                    // written before the field changes.
                    History.LogUpdate("Zugeordnet zu", hauptAufgabe.Nummer);
                    hauptaufgabe = value;
                }
            }
        }


        /// <summary>
        /// Bekommt oder setzt den Fortschritt der Aufgabe.
        /// </summary>
        public Int32 Fortschritt
        {
            get
            {
                return this.fortschritt;
            }
            set
            {
                History.OnUpdateValue("Fortschritt", this.fortschritt, value);

                this.fortschritt = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt den Start-Frühesttermin der Aufgabe.
        /// </summary>
        public FenvitoDate StartFrühester
        {
            get
            {
                return this.startFrühester;
            }
            set
            {
                History.OnUpdateValue("startFrühester", this.startFrühester, value);

                this.startFrühester = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt den Abschluss-Frühesttermin der Aufgabe.
        /// </summary>
        public FenvitoDate AbschlussFrühester
        {
            get
            {
                return this.abschlussFrühester;
            }
            set
            {
                History.OnUpdateValue("abschlussFrühester", this.abschlussFrühester, value);
                this.abschlussFrühester = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt den Start-Spätesttermin der Aufgabe.
        /// </summary>
        public FenvitoDate StartSpätester
        {
            get
            {
                return this.startSpätester;
            }
            set
            {
                History.OnUpdateValue("startSpätester", this.startSpätester, value);

                this.startSpätester = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt den Abschluss-Spätesttermin der Aufgabe.
        /// </summary>
        public FenvitoDate AbschlussSpätester
        {
            get
            {
                return this.abschlussSpätester;
            }
            set
            {
                History.OnUpdateValue("abschlussSpätester", this.abschlussSpätester, value);

                this.abschlussSpätester = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt die geplanten Stunden der Aufgabe.
        /// </summary>
        public Decimal StundenSoll
        {
            get
            {
                return this.stundenSoll;
            }
            set
            {
                History.OnUpdateValue("Sollstunden", this.stundenSoll, value);

                this.stundenSoll = value;
            }
        }

        /// <summary>
        /// Bekommt oder setzt die Variable, ob eine Aufgabe gerade neu angelegt wurde
        /// </summary>
        public Boolean AufgabeNeuErstellt
        {
            get { return this.aufgabeNeuErstellt; }
            set { this.aufgabeNeuErstellt = value; }
        }


        /// <summary>
        /// Die Konstruktor-Methode für eine neue Aufgabe.        
        /// </summary>
        public Aufgabe()
        {
            // Creation is logged first, which also creates the history that the following setter
            // calls report to.
            History.LogCreation();

            Bearbeiter = null; //Bearbeiter explizit Null setzen wegen dem Bearbeiter setter
            Auftraggeber = User.Current;
            // Takes the next free value of the "Aufgabennummer" counter; the result comes back as
            // text, and int.Parse throws if it is not numeric.
            aufgabennummer = int.Parse(Laufnummer.GetLaufendeNummer("Aufgabennummer", Tables.Aufgaben, Tables.Aufgaben.AufgabenNummer));
            nummerReserviert = true;
            // Assigned to the field directly, so the default category gets no history entry and
            // bypasses the null check in the setter.
            this.kategorie = new Kategorie(Benutzerverwaltung.User.Current, (int)KategorienTyp.AufgabenKategorien);
        }

        /// <summary>
        /// Ruft eine vorhandene Aufgabe aus der Datenbank ab.
        /// </summary> 
        /// <param name="id">Einzigartige ID im System</param>
        public Aufgabe(Int32 id)
            : base(id)
        {
        }

        protected override void CreateEntityParameter(EntityParams parms)
        {
            // Tells the base class which table, display name and grammatical gender this entity
            // uses.
            parms.Tabelle = Fenvito.Dal.Schema.Tables.Aufgaben;
            parms.EntityBezeichnung = "Aufgabe";
            parms.EntityGeschlecht = Geschlecht.SächlichMännlich;
        }

        protected override Parameter[] GetSaveFields()
        {
            Parameter bearbeiterID;
            // A new task without an assignee is saved with BearbeiterID 1;
            // ValidateBeforeSave only requires an assignee once the task already exists.
            if (IsNew && Bearbeiter == null)
                bearbeiterID = new Parameter(table.BearbeiterID, 1);
            else
                bearbeiterID = new Parameter(table.BearbeiterID, Bearbeiter);

            // Each entry pairs a column with the current field value. The parent ID goes through
            // DbTools.NullSafeID, and the assignee is the bearbeiterID chosen above.
            return new Parameter[] {
				new Parameter(table.AufgabenNummer,					this.aufgabennummer),
				new Parameter(table.HauptAufgabenID,				DbTools.NullSafeID(this.hauptaufgabe)),
				new Parameter(table.ProjektID,						this.projekt),
				new Parameter(table.aBezeichnung,					this.bezeichnung),
				new Parameter(table.AuftraggeberID,					this.Auftraggeber),
				bearbeiterID,				
				new Parameter(table.ePrioritaet,					this.aufgabenpriorität),
				new Parameter(table.eStatus,						this.aufgabenstatus),
                new Parameter(table.Fortschritt,                    this.fortschritt),
				new Parameter(table.aBeschreibung,					this.beschreibung),
				new Parameter(table.dateStartGewuenscht,			this.startGewünscht),
				new Parameter(table.dateAbschlussGewuenscht,		this.abschlussGewünscht),
				new Parameter(table.dateStartFruehester,			this.startFrühester),
				new Parameter(table.dateAbschlussFruehester,		this.abschlussFrühester),
				new Parameter(table.dateStartSpaetester,			this.startSpätester),
				new Parameter(table.dateAbschlussSpaetester,		this.abschlussSpätester),
				new Parameter(table.fpStundenSoll,                  this.stundenSoll),
                new Parameter(table.dateStart,                      this.start),
				new Parameter(table.dateAbschluss,                  this.abschluss),
				new Parameter(table.dateAngelegtAm, 				this.angelegtAm),
                new Parameter(table.KategorienID,                   this.kategorie),
				new Parameter(table.dateBestaetigt,                 this.bestätigt)
			};
        }

        internal void CallValidateBeforeSave()
        {
            // Lets other code in this assembly run the protected checks without saving, for
            // example before showing a form as valid.
            ValidateBeforeSave();
        }

        protected override void ValidateBeforeSave()
        {
            // Existing tasks must have an assignee; new ones may be saved without one, matching
            // the placeholder ID used in GetSaveFields.
            if (Bearbeiter == null && !IsNew)
            {
                throw new FenvitoIllegalOperationException(Sprachtools.Translate("Bitte wählen Sie den zuständigen Bearbeiter aus."));
            }

            if (Auftraggeber == null)
            {
                throw new FenvitoIllegalOperationException(Sprachtools.Translate("Bitte wählen Sie den zuständigen Auftraggeber aus."));
            }

            // The comparison is left to FenvitoDate; whether unset dates pass this check depends
            // on that type.
            if (start > abschluss)
            {
                throw new FenvitoIllegalOperationException(Sprachtools.Translate("Der geplante Start muss vor dem geplanten Abschluss liegen"));
            }
        }

		protected override void LoadFields(IDataReaderEx rd)
        {
            #region L-Fall
			// Turned off while loading so the property setters used below (Auftraggeber,
			// Bearbeiter, Kategorie) do not record loaded values as changes; it is turned back on
			// at the end.
			History.Enabled = false;

            this.aufgabennummer = rd.GetInt32(table.AufgabenNummer.ColumnName);

            // A null parent column reads as 0 and is then changed to this task's own ID, so a
            // loaded task never holds 0.
            this.hauptaufgabe = rd.GetNullsafeInt(table.HauptAufgabenID.ColumnName);
            if (this.hauptaufgabe == 0)
            {
                this.hauptaufgabe = this.ID;
            }
            this.bezeichnung = rd.GetString(table.aBezeichnung.ColumnName);
            this.aufgabenstatus = AufgabenStatus.GetByID(rd.GetInt32(table.eStatus.ColumnName));
            this.aufgabenpriorität = AufgabenPriorität.GetByID(rd.GetInt32(table.ePrioritaet.ColumnName));
            this.fortschritt = rd.GetInt32(table.Fortschritt.ColumnName);

            int auftraggeberID = rd.GetNullsafeInt(table.AuftraggeberID.ColumnName);
            // Only a valid ID builds a client; otherwise it stays null, which ValidateBeforeSave
            // later rejects when saving.
            if (DatensatzToolkit.IsValidID(auftraggeberID))
                Auftraggeber = new User(User.Current, auftraggeberID);

            // Always built from the column, including the placeholder ID that GetSaveFields writes
            // for a new task with no assignee.
            Bearbeiter = new Personal(rd.GetInt32(table.BearbeiterID.ColumnName));

            int projektID = rd.GetNullsafeInt(table.ProjektID.ColumnName);
            // The project is optional; an invalid or missing ID leaves the field null.
            if (DatensatzToolkit.IsValidID(projektID))
                this.projekt = new Projekt(projektID);

            Kategorie = new Kategorie(User.Current, rd.GetInt32(table.KategorienID.ColumnName));

		    this.start                  = rd.GetFenvitoDate(table.dateStart.ColumnName);
            this.abschluss              = rd.GetFenvitoDate(table.dateAbschluss.ColumnName);
            this.startGewünscht         = rd.GetFenvitoDate(table.dateStartGewuenscht.ColumnName);
            this.abschlussGewünscht     = rd.GetFenvitoDate(table.dateAbschlussGewuenscht.ColumnName);
            this.startFrühester         = rd.GetFenvitoDate(table.dateStartFruehester.ColumnName);
            this.abschlussFrühester     = rd.GetFenvitoDate(table.dateAbschlussFruehester.ColumnName);
            this.startSpätester         = rd.GetFenvitoDate(table.dateStartSpaetester.ColumnName);
            this.abschlussSpätester     = rd.GetFenvitoDate(table.dateAbschlussSpaetester.ColumnName);
            this.stundenSoll            = rd.GetDecimal(table.fpStundenSoll.ColumnName);
		    this.angelegtAm             = rd.GetFenvitoDate(table.dateAngelegtAm.ColumnName);
            this.beschreibung           = rd.GetString(table.aBeschreibung.ColumnName); 
            this.bestätigt              = rd.GetFenvitoDate(table.dateBestaetigt.ColumnName);

		    History.Enabled = true;
            #endregion
        }

		protected override void SaveAdditionalData()
		{
		    // The base class runs its part first; the steps below depend on it.
		    base.SaveAdditionalData();

            // Stores the counter as this task's number plus one, only on the first save of a
            // task whose number was reserved by the constructor.
            if (nummerReserviert)
            {
                // Example: a reserved number 41 stores "42", so the next new task is offered 42.
                Laufnummer.SetNummer((this.aufgabennummer + 1).ToString(), "Aufgabennummer");
                nummerReserviert = false;
            }

		    // A task that was saved as top-level gets its own ID in memory, the same form
		    // LoadFields produces.
		    if(hauptaufgabe == 0)
		    {
				hauptaufgabe = this.ID;			
		    }
            // Reading Ressourcen loads the list on first use; every resource whose project differs
            // from this task's project is moved to it and saved on its own.
            foreach (Ressource item in Ressourcen)
               {
                    if (!DatensatzToolkit.Vergleich(item.Projekt, this.Projekt))
                    {
                        item.Projekt = this.Projekt;
                        item.Save();
                    }
               }

			// The history is written last, after the record, the counter and the resources have
			// been handled.
			History.Save();
		}

        protected override void DeleteImpl()
        {
			// The row is removed first, then its number is released in the counter, then its
			// history is deleted.
			base.DeleteImpl();

			Laufnummer.LöscheNummer("Aufgabennummer", this.aufgabennummer);
			
			this.history.Delete();
        }

        /// <summary>
        /// Liefert true wenn die Collection noch nicht abgeschlossene Unteraufstaben hält
        /// </summary>
        /// <returns></returns>
        public static Boolean NichtAbgeschlosseneUnteraufgabenExistieren(int aufgabenID)
        {
            // Counts child tasks of the given ID, leaving out the task itself and children whose
            // status is Abgebrochen or Abgeschlossen.
            AufgabenTable tb = Tables.Aufgaben;
            SelectQuery sql = new SelectQuery();
            sql.Select(sql.Functions.Count());
            sql.From(tb);
            sql.Where(tb.HauptAufgabenID == aufgabenID & tb.AufgabenID != aufgabenID &
                    tb.eStatus != AufgabenStatus.Abgebrochen.ID & tb.eStatus != AufgabenStatus.Abgeschlossen.ID);

            // Any result other than the text "0" gives true, and so does a null result.
            return (Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(sql.QueryString) != "0");
        }

        public static Aufgabe AufgabeLaden(int aufgabennummer)
        {
            // Looks up the database ID for a task number; a missing row returns null and leads to
            // the exception below, and otherwise the task is loaded by that ID.
            string id = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT AufgabenID FROM aufgaben WHERE AufgabenNummer=" + aufgabennummer);

            if (id == null)
                throw new ApplicationException(Sprachtools.Translate("Die Aufgabe konnte nicht gefunden werden."));

            return new Aufgabe(int.Parse(id));
        }

        /// <summary>
        /// Liefert die Ressourcen der Aufgabe.
        /// </summary>
        public RessourcenCollection Ressourcen
        {
            get
            {
                // Loaded by this task's ID on first read and cached; SaveAdditionalData relies on
                // this property to reach the resources.
                if (ressourcen == null)
                    ressourcen = RessourcenListen.GetAufgabenRessourcenListe(this.ID);

                return ressourcen;
            }
        }

        /// <summary>
        /// Liefert die geleisteten Stunden zur Aufgabe.
        /// </summary>
        public ProjektstundenCollection Stunden
        {
            get
            {
                if (stunden == null)
                    stunden = ProjektStundenListen.GetAufgabenStundenListe(this.ID);

                return stunden;
            }
        }

        public void TerminZuweisungAnBearbeiter()
        {
            // Calls a static method of the PIM module by assembly, type and method name, passing
            // this task, so there is no compile-time link; renaming the target breaks it only at
            // run time.
            ObjectSupport.InvokeStaticMethod(Dlls.PimModul, "PIMModul.Termin", "TerminZuweisungFürAufgabeAktualisieren", new object[] { this });
        }

        /// <summary>
        /// Methode, um den Datensatz textual darzustellen.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Shows the task number alone, not the title.
            return this.Nummer.ToString();
        }

    } // Aufgabe
}
