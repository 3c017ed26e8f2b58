using System;
using Benutzerverwaltung;
using Fenvito.Änderungsverfolgung;
using PersonalModul;
using ProjektModul.Ressourcen;
using WindowsControlLibrary;

namespace ProjektModul
{
	/// <summary>
	/// A project: a row of Projekte (number, name, description, dates, responsible employee, lock,
	/// target hours, notes) with its yearly budget plan, resources, booked hours and history.
	/// A new project is written at once, so it has its ID and number while it is being edited;
	/// rejecting it deletes the row again.
	/// </summary>
	public class Projekt : ILockableDatensatz, WindowsControlLibrary.Interface.IProjekt
	{
		private DB_Connection dbConn;
		private int id;
		private string nummer = "";
		private string bezeichnung = "";
		private string beschreibung = "";
		private string text = "";
		private FenvitoDate start;
		private FenvitoDate abschluss;
		private Personal bearbeiter;
		private bool sperre;
		private decimal sollstunden;
		private bool isNew, modified, deleted, editiermodus;
		private ProjektPlanung planung;
		private ProjektHistory history;

		/// <summary>BearbeiterID as the mask sets it beside Bearbeiter.</summary>
		public int bearbeiterID;
		/// <summary>Status the mask worked out from the dates.</summary>
		public StatusTyp status = StatusTyp.offen;

		/// <summary>Legt ein neues Projekt an; die Nummer ist zunächst die ID.</summary>
		public Projekt()
		{
			dbConn = User.Current.Datenbankverbindung;
			id = dbConn.NextAvailableID("Projekte", "ProjektID");
			nummer = id.ToString();
			dbConn.InsertValues("Projekte", new Parameter("ProjektID", id), new Parameter("Nummer", nummer));
			isNew = true;
			editiermodus = true;
		}

		/// <summary>Lädt das Projekt mit der ID.</summary>
		public Projekt(int projektID)
		{
			dbConn = User.Current.Datenbankverbindung;
			id = projektID;
			Laden();
		}

		/// <summary>Kopie eines Projekts als neues Projekt, mit seiner Budgetplanung.</summary>
		public Projekt(Projekt original) : this()
		{
			bezeichnung = original.bezeichnung;
			beschreibung = original.beschreibung;
			text = original.text;
			start = original.start;
			abschluss = original.abschluss;
			bearbeiter = original.bearbeiter;
			bearbeiterID = original.bearbeiterID;
			sperre = original.sperre;
			sollstunden = original.sollstunden;
			status = original.status;
			ProjektPlanung.Materialkosten = original.ProjektPlanung.Materialkosten;
			ProjektPlanung.Personalkosten = original.ProjektPlanung.Personalkosten;
			modified = true;
		}

		private void Laden()
		{
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM Projekte WHERE ProjektID = @id", new Parameter("id", id)))
			{
				if (!dr.Read())
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Das Projekt wurde nicht gefunden."));
				nummer = dr["Nummer"] as string ?? "";
				bezeichnung = dr["aBezeichnung"] as string ?? "";
				beschreibung = dr["aBeschreibung"] as string ?? "";
				text = dr["aText"] as string ?? "";
				start = dr.GetFenvitoDate("dateStart");
				abschluss = dr.GetFenvitoDate("dateAbschluss");
				bearbeiterID = dr.GetNullsafeInt("BearbeiterID");
				sperre = dr.GetNullsafeInt("bSperre") != 0;
				sollstunden = dr["fpSollstunden"] is DBNull ? 0 : dr.GetDecimal("fpSollstunden");
				status = StatusTyp.GetByID(dr.GetNullsafeInt("eStatus")) ?? StatusTyp.offen;
			}
			bearbeiter = null;
			planung = null;
			modified = false;
		}

		public int ID { get { return id; } }
		public bool IsNew { get { return isNew; } }
		public bool Deleted { get { return deleted; } }
		public bool Editiermodus { get { return editiermodus; } }

		public bool Modified
		{
			get { return modified; }
			set { modified = value; }
		}

		public void SetModified()
		{
			modified = true;
		}

		public History History
		{
			get
			{
				if (history == null)
					history = new ProjektHistory(this);
				return history;
			}
		}

		private void Ändern(string feld, object alt, object neu)
		{
			if (!Equals(alt, neu))
			{
				History.OnUpdateValue(feld, alt, neu);
				modified = true;
			}
		}

		public string Nummer
		{
			get { return nummer; }
			set { Ändern("Nummer", nummer, value); nummer = value; }
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { Ändern("Bezeichnung", bezeichnung, value); bezeichnung = value; }
		}

		public string Beschreibung
		{
			get { return beschreibung; }
			set { Ändern("Beschreibung", beschreibung, value); beschreibung = value; }
		}

		public string Text
		{
			get { return text; }
			set { Ändern("Text", text, value); text = value; }
		}

		public FenvitoDate Start
		{
			get { return start; }
			set { Ändern("Start", start == null ? (DateTime?)null : start.Date, value == null ? (DateTime?)null : value.Date); start = value; }
		}

		public FenvitoDate Abschluss
		{
			get { return abschluss; }
			set { Ändern("Abschluss", abschluss == null ? (DateTime?)null : abschluss.Date, value == null ? (DateTime?)null : value.Date); abschluss = value; }
		}

		public bool Sperre
		{
			get { return sperre; }
			set { Ändern("Sperre", sperre, value); sperre = value; }
		}

		public decimal Sollstunden
		{
			get { return sollstunden; }
			set { Ändern("Sollstunden", sollstunden, value); sollstunden = value; }
		}

		/// <summary>Der verantwortliche Mitarbeiter; null, wenn keiner gesetzt ist.</summary>
		public Personal Bearbeiter
		{
			get
			{
				if (bearbeiter == null && bearbeiterID != 0)
					bearbeiter = new Personal(bearbeiterID);
				return bearbeiter;
			}
			set
			{
				Ändern("Bearbeiter", bearbeiterID, value == null ? 0 : value.PersID);
				bearbeiter = value;
				bearbeiterID = value == null ? 0 : value.PersID;
			}
		}

		/// <summary>Die Budgetplanung des laufenden Jahres.</summary>
		public ProjektPlanung ProjektPlanung
		{
			get
			{
				if (planung == null)
					planung = new ProjektPlanung(this, dbConn.GetDateTime().Year);
				return planung;
			}
		}

		public RessourcenCollection Ressourcen
		{
			get { return RessourcenListen.GetProjektRessourcenListe(id); }
		}

		public ProjektstundenCollection Stunden
		{
			get { return ProjektStundenListen.GetProjektStundenListe(id); }
		}

		/// <summary>
		/// Offen before the start, abgeschlossen after the completion date, aktiv in between; a
		/// project without a start is offen, one without a completion date stays aktiv.
		/// </summary>
		public static StatusTyp GetStatus(FenvitoDate start, FenvitoDate abschluss, DateTime jetzt)
		{
			if (start == null || jetzt.Date < start.Date.Date)
				return StatusTyp.offen;
			if (abschluss != null && jetzt.Date > abschluss.Date.Date)
				return StatusTyp.abgeschlossen;
			return StatusTyp.aktiv;
		}

		/// <summary>Das Projekt mit der Nummer, oder null.</summary>
		public static Projekt GetProjektbyNumber(User user, string nummer)
		{
			string id = user.Datenbankverbindung.gettext("SELECT ProjektID FROM Projekte WHERE Nummer = @nr", new Parameter("nr", nummer));
			return id == null ? null : new Projekt(int.Parse(id));
		}

		/// <summary>Bearbeiten beginnen; true, wenn der Datensatz dabei neu geladen wurde.</summary>
		public bool QueryEditmode()
		{
			editiermodus = true;
			return false;
		}

		public void LeaveEditmode()
		{
			editiermodus = false;
		}

		/// <summary>
		/// Speichert das Projekt und seine Budgetplanung. Eine Nummer, die ein anderes Projekt
		/// schon trägt, wird abgelehnt.
		/// </summary>
		public bool SaveFirst()
		{
			string andere = dbConn.gettext("SELECT ProjektID FROM Projekte WHERE Nummer = @nr AND ProjektID <> @id",
				new Parameter("nr", nummer), new Parameter("id", id));
			if (andere != null)
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Projektnummer ist bereits vergeben."));

			dbConn.UpdateValues("Projekte", "ProjektID = " + id,
				new Parameter("Nummer", nummer),
				new Parameter("aBezeichnung", bezeichnung),
				new Parameter("aBeschreibung", beschreibung),
				new Parameter("aText", text),
				new Parameter("dateStart", start),
				new Parameter("dateAbschluss", abschluss),
				new Parameter("BearbeiterID", DbTools.NullSafeID(bearbeiterID)),
				new Parameter("bSperre", sperre),
				new Parameter("fpSollstunden", sollstunden),
				new Parameter("eStatus", status == null ? 0 : status.ID));
			ProjektPlanung.Save();
			History.Save();
			isNew = false;
			modified = false;
			return true;
		}

		public void Save()
		{
			SaveFirst();
		}

		/// <summary>Änderungen verwerfen; ein nie gespeichertes Projekt wird gelöscht.</summary>
		public void Reject()
		{
			if (isNew)
				Delete();
			else
				Laden();
			editiermodus = false;
		}

		/// <summary>Löscht das Projekt mit seiner Budgetplanung.</summary>
		public void Delete()
		{
			dbConn.nonquery("DELETE FROM projektPlanung WHERE projektID = @id", new Parameter("id", id));
			dbConn.DeleteRow("Projekte", "ProjektID = " + id);
			History.Delete();
			deleted = true;
			modified = false;
		}
	}
}
