using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A stored special report: its head row in PPSBericht (kind, date, name); the report kind
	/// stores and deletes its own rows (SaveReport, DeleteReport), keyed by the head's ID.
	/// </summary>
	public abstract class SpezialBericht
	{
		protected int id;
		protected SpezialBerichtTyp typ;

		/// <summary>A new report of this kind (stored by Save).</summary>
		protected SpezialBericht(SpezialBerichtTyp typ)
		{
			this.typ = typ;
		}

		/// <summary>The stored report with this ID.</summary>
		protected SpezialBericht(int spezialBerichtID)
		{
			id = spezialBerichtID;
			string t = User.Current.Datenbankverbindung.gettext("SELECT eTyp FROM PPSBericht WHERE PPSBerichtID=@id", new Parameter("id", id));
			if (t == null)
				throw new FenvitoRecordNotFoundException(Fenvito.Globalization.Sprachtools.Translate("Der Bericht wurde nicht gefunden!"));
			typ = (SpezialBerichtTyp)DB_Connection.DBToInt(t);
		}

		public int ID { get { return id; } }

		public SpezialBerichtTyp Typ { get { return typ; } }

		/// <summary>The report's name.</summary>
		public string Bezeichnung { get; set; }

		/// <summary>Stores the report: a new head row, then the kind's own rows.</summary>
		public void Save()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			if (id == 0)
				id = db.InsertValues_ID("PPSBericht", new Parameter("eTyp", (int)typ), new Parameter("dateErstellt", db.GetDateTime()), new Parameter("aBezeichnung", Bezeichnung));
			SaveReport();
		}

		/// <summary>Deletes the kind's rows and the head row.</summary>
		public void Delete()
		{
			DeleteReport();
			User.Current.Datenbankverbindung.nonquery("DELETE FROM PPSBericht WHERE PPSBerichtID=@id", new Parameter("id", id));
		}

		protected abstract void SaveReport();

		protected abstract void DeleteReport();
	}
}
