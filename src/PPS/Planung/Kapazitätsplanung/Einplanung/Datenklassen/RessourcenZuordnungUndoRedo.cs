using WindowsControlLibrary;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	/// <summary>
	/// Diese Klasse stellt die Undo-Redo-Funktionalität der Klasse RessourcenZuordnung
	/// dar.
	/// </summary>
	public class RessourcenZuordnungUndoRedo : IUndoRedo
	{
		/// <summary>
		/// Der Wert der einem übergebenen Boolschen Wert
		/// entspricht wenn ein Datensatz gelöscht wurde
		/// </summary>
		public const bool GELÖSCHT = true;
		/// <summary>
		/// Der Wert der einem übergebenen Boolschen Wert
		/// entspricht wenn ein Datensatz erzeugt wurde
		/// </summary>
		public const bool ERZEUGT  = false;

		/// <summary>
		/// Der Wert der einem übergebenen Boolschen Wert
		/// entspricht wenn die Undo Methode
		/// aufgerufen wird.
		/// </summary>
		public const bool UNDO = true;
		/// <summary>
		/// Der Wert der einem übergebenen Boolschen Wert
		/// entspricht wenn die Redo Methode
		/// aufgerufen wird.
		/// </summary>
		public const bool REDO = false;

		/// <summary>
		/// Ist der Wert true, kann als nächstes Undo
		/// aufgerufen werden. Anderenfalls Redo
		/// </summary>
		private bool      undoRedo;
		/// <summary>
		/// Ist der Wert true muss bei dem nächsten
		/// undo oder redo aufruf die Wiederherstellen Methode aufgerufen
		/// werden. Anderenfalls die Löschen Methode
		/// </summary>
		private bool      gelöschtErzeugt;

		/// <summary>
		/// Only keys are stored; the booking is looked up again at undo/redo time because its ID
		/// can change when it is deleted and recreated.
		/// </summary>
		private int techPosID;
		private int headerID;
		private Bearbeitungstyp bearbeitungstyp;

		/// <summary>
		/// Erstellt eine neue RessourcenZuordnungUndoRedo
		/// </summary>
		/// <param name="gelöscht">RessourcenZuordnungUndoRedo.GELÖSCHT falls die Zuordnung
		/// gelöscht wurde. RessourcenZuordnungUndoRedo.ERZEUGT falls sie neu angelegt
		/// wurde</param>
		/// <param name="techPosID">Die ID der Technologieposition der
		/// Ressourcenbelegung zu der die Zuordnung gehört</param>
		/// <param name="headerID">Die HeaderID der Ressourcenbelegung
		/// zu der die Zuordnung gehört</param>
		/// <param name="bearbeitungstyp">Der Bearbeitungstyp der
		/// Ressourcenbelegung zu der die Zuordnung gehört</param>
		public RessourcenZuordnungUndoRedo(bool gelöscht, int techPosID, int headerID, Bearbeitungstyp bearbeitungstyp)
		{
			// The loaded booking is discarded here.
			Ressourcenbelegung.LoadRessourcenbelegung(bearbeitungstyp, techPosID);

			// Starts in UNDO state: the first allowed call is Undo, then Redo, alternating.
			undoRedo = UNDO;
			gelöschtErzeugt = gelöscht;

			this.techPosID = techPosID;
			this.bearbeitungstyp = bearbeitungstyp;
			this.headerID = headerID;
		}

		#region IUndoRedo Member

		/// <summary>
		/// Führt den Undo Schritt aus
		/// </summary>
		/// <param name="fa"><see cref="Fertigungsauftrag"/></param>
		/// <returns>True wenn der Schritt erfolgreich durchgeführt wurde.
		/// False falls mehrmals Undo oder Redo hintereinander aufgerufen wird
		/// oder der Vorgang gescheitert ist.</returns>
		public bool Undo(Fertigungsauftrag fa)
		{
			// Returns false when the previous call was also Undo, keeping the pair strictly
			// alternating.
			if(!undoRedo)
				return false;

			// A deleted assignment is undone by recreating it; a created one by deleting it.
			if(gelöschtErzeugt)
				return Wiederherstellen();
			else
				return Löschen();
		}

		/// <summary>
		/// Führt den Redo Schritt aus
		/// </summary>
		/// <param name="fa"><see cref="Fertigungsauftrag"/></param>
		/// <returns>True wenn der Schritt erfolgreich durchgeführt wurde.
		/// False falls mehrmals Undo oder Redo hintereinander aufgerufen wird
		/// oder der Vorgang gescheitert ist.</returns>
		public bool Redo(Fertigungsauftrag fa)
		{
			// Redo performs the opposite action of Undo for the same gelöschtErzeugt value.
			if(undoRedo)
				return false;

			if(!gelöschtErzeugt)
				return Wiederherstellen();
			else
				return Löschen();
		}


		#endregion

		/// <summary>
		/// Löscht die Ressourcenzuordnung
		/// </summary>
		/// <returns>True falls der Vorgang erfolgreich abgeschlossen wurde.
		/// <br>False falls ein Fehler aufgetreten ist</br></returns>
		private bool Löschen()
		{
			// The booking may have been recreated with a new ID, so it is resolved again from
			// processing type and position.
			int ressourcenbelegungsID = Ressourcenbelegung.GetRessourcenbelegungsID(bearbeitungstyp, techPosID);

			// ID 0 means no booking exists any more; the state is not flipped so the step can be
			// retried.
			if(ressourcenbelegungsID==0)
			{
				return false;
			}

			Ressourcenbelegung.RessourcenzuordnungLöschen(headerID, ressourcenbelegungsID);

			undoRedo = !undoRedo;
			return true;
		}

		/// <summary>
		/// (Wiederer)stellt die Zuordnung her
		/// </summary>
		/// <returns>True falls der Vorgang erfolgreich abgeschlossen wurde.
		/// <br>False falls ein Fehler aufgetreten ist</br></returns>
		private bool Wiederherstellen()
		{
			Ressourcenbelegung rb=Ressourcenbelegung.LoadRessourcenbelegung(bearbeitungstyp, techPosID);

			// Refuses when the booking is gone or the resource header is already booked in the
			// same period.
			if(rb.ID==0 || Ressourcenbelegung.Kollidiert(rb.DateVon, rb.DateBis, headerID))
			{
				return false;
			}

			// Inserts the link row directly, pairing the current booking ID with the resource
			// header.
			Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues("ressourcenZuordnung",new Parameter("ressourcenbelegungsID", rb.ID),new Parameter("ressourcenheaderID", headerID));

			// Flipped only on success, so a refused step leaves the direction unchanged.
			undoRedo = !undoRedo;
			return true;
		}
	}
}
