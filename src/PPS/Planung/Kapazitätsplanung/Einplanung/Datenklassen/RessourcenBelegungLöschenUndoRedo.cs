/*
 * Records one resource booking that was deleted or created, so the change can be undone and
 * redone. The constructor copies the booking's data; from then on Undo and Redo must alternate,
 * and each either recreates the booking from that copy or deletes it. Each step moves the
 * production order between two given statuses. A step returns false and leaves undoRedo unchanged
 * when it is called out of turn, when the booking would collide, when the order has a third status
 * or when saving the order fails.
 */
using System.Collections;
using WindowsControlLibrary;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	/// <summary>
	/// Summary description for RessourcenBelegungLöschen.
	/// </summary>
	public class RessourcenBelegungLöschenUndoRedo : RessourcenBelegungBase, IUndoRedo
	{
		public const bool UNDO = true;
		public const bool REDO = false;

		public const bool GELÖSCHT = true;
		public const bool ERZEUGT  = false;

		/// <summary>
		/// True means Undo is due next; it is toggled only after a step succeeds.
		/// </summary>
		private bool undoRedo;
		private bool gelöschtErzeugt;

		/// <summary>
		/// Holds the ID of the recreated booking, and 0 after a deletion.
		/// </summary>
		private int id;

		private FertigungsauftragStatus fsWiederherstellen;
		private FertigungsauftragStatus fsLöschen;

		public bool UndoRedo
		{
			get
			{
				return undoRedo;
			}
		}

		/// <summary>
		/// Builds one entry for each booking, all sharing the same two statuses and the deleted
		/// flag.
		/// </summary>
		public static ArrayList GetUndoRedo(ArrayList ressourcenbelegungen, FertigungsauftragStatus fsUndo, FertigungsauftragStatus fsRedo, bool gelöscht)
		{
			ArrayList ret=new ArrayList();

			foreach(Ressourcenbelegung rb in ressourcenbelegungen)
			{
				ret.Add(new RessourcenBelegungLöschenUndoRedo(rb, fsUndo, fsRedo, gelöscht));
			}
			return ret;
		}
		public RessourcenBelegungLöschenUndoRedo(Ressourcenbelegung rb, FertigungsauftragStatus fsUndo, FertigungsauftragStatus fsRedo, bool gelöscht)
		{
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			ressourcenbelegungID = 0;

			auftragID = rb.AuftragID;
			posID = rb.TechPosID;
			dateVon = rb.DateVon;
			dateBis = rb.DateBis;
			fa_dateVon = rb.Fa_dateVon;
			fa_dateBis = rb.Fa_dateBis;
			// Clones the ArrayList, so later changes to the booking's list do not alter the stored
			// one; its elements are not copied.
			involvedRessourcen = (ArrayList)rb.InvolvedRessourcen.Clone();
			color = rb.Farbe;
			labelbezeichnung = rb.Labelbezeichnung;
			balkenbezeichnung = rb.Balkenbezeichnung;

			bearbeitungstyp = rb.BearbeitungsTyp;
			fertigungsauftragtyp = rb.Fertigungsauftragtyp;
			undoRedo = UNDO;
			// The statuses are swapped so that Undo always leaves the order at fsUndo and Redo at
			// fsRedo: for a deletion, Undo restores with fsUndo; for a creation, Undo deletes and
			// also sets fsUndo.
			if(gelöscht)
			{
				fsWiederherstellen = fsUndo;
				fsLöschen = fsRedo;
				gelöschtErzeugt = GELÖSCHT;
			}
			else
			{
				fsWiederherstellen  = fsRedo;
				fsLöschen = fsUndo;
				gelöschtErzeugt = ERZEUGT;
			}
		}

		public bool Undo(Fertigungsauftrag auftrag)
		{
			if(!undoRedo)
				return false;

			if(gelöschtErzeugt)
				return Wiederherstellen(auftrag);
			else
				return Löschen(auftrag);
		}

		public bool Redo(Fertigungsauftrag auftrag)
		{
			if(undoRedo)
				return false;

			if(!gelöschtErzeugt)
				return Wiederherstellen(auftrag);
			else
				return Löschen(auftrag);
		}

		private bool Wiederherstellen(Fertigungsauftrag fa)
		{
			// The collision check runs before the order status is touched, so a refused restore
			// changes nothing.
			if(Ressourcenbelegung.Kollidiert(dateVon, dateBis, involvedRessourcen))
				return false;

			// FA-Status auf terminiert setzen
			if(fa.Status!=fsWiederherstellen)
			{
				// The order status is changed only from the opposite status; if the order is
				// already at the target status, no save happens.
				if(fa.Status!=fsLöschen)
					return false;

				fa.Status = fsWiederherstellen;
				//Die Fertigungsauftragspositionen aktualisieren
				try
				{
					fa.Save(false, false, false);
					fa.QueryEditmode();
				}
				catch
				{
					// Fehlgeschlagen, kann evtl. nicht auf fsTerminiert gesetzt werden,
					// da bereits ganz oder teilweise produziert wurde...
					return false;
				}
			}
			// The recreated booking always gets status Terminiert and a new ID, and is then filled
			// from the stored copy.
			Ressourcenbelegung rb=new Ressourcenbelegung(auftragID, posID, color, bearbeitungstyp, fertigungsauftragtyp, FertigungsauftragStatus.Terminiert);
			id=rb.ID;
			undoRedo = !undoRedo;

			rb.Labelbezeichnung = labelbezeichnung;
			rb.Balkenbezeichnung = balkenbezeichnung;
			rb.DateVon = dateVon;
			rb.DateBis = dateBis;
			rb.Fa_dateVon = fa_dateVon;
			rb.Fa_dateBis = fa_dateBis;
			rb.InvolvedRessourcen  = (ArrayList)involvedRessourcen.Clone();
			rb.Save();

			return true;
		}

		private bool Löschen(Fertigungsauftrag fa)
		{
			if(fa.Status!=fsLöschen)
			{
				if(fa.Status!=fsWiederherstellen)
				{
					return false;
				}
				// FA-Status auf geplant setzen

				fa.Status = fsLöschen;
				//Die Fertigungsauftragspositionen aktualisieren
				try
				{
					fa.Save(false, false, false);
					fa.QueryEditmode();
				}
				catch
				{
					// Fehlgeschlagen, kann evtl. nicht auf fsGeplant gesetzt werden,
					// da bereits ganz oder teilweise produziert wurde...
					return false;
				}
			}
			// The booking is found by order, position and processing type.
			Ressourcenbelegung.DeleteRB(auftragID, posID, bearbeitungstyp);
			id=0;
			undoRedo = !undoRedo;

			return true;
		}
	}
}
