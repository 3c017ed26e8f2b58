using System;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The edit lock of one record: a row in datensatzsperre (table, key, user) while a user edits
	/// it. Another user's lock refuses the edit mode with EditmodeFailedException.
	/// </summary>
	public class DataRowLocker
	{
		private readonly User user;
		private readonly string tabelle;
		private readonly string schlüssel;
		private readonly int id;
		private bool editiermodus;

		public DataRowLocker(User user, string tabelle, string schlüssel, int id)
		{
			this.user = user;
			this.tabelle = tabelle.ToLowerInvariant();
			this.schlüssel = schlüssel;
			this.id = id;
		}

		public bool Editiermodus { get { return editiermodus; } }

		/// <summary>Takes the lock; true when this user holds it.</summary>
		public bool QueryEditmode()
		{
			if (editiermodus)
				return true;
			DB_Connection db = user.Datenbankverbindung;
			string sperrer = db.gettext("SELECT UserID FROM datensatzsperre WHERE aTabelle=@t AND DatensatzID=@id",
				new Parameter("t", tabelle), new Parameter("id", id));
			if (sperrer != null && DB_Connection.DBToInt(sperrer) != user.ID)
				throw new EditmodeFailedException(tabelle, id, DB_Connection.DBToInt(sperrer));
			if (sperrer == null)
				db.InsertValues("datensatzsperre", new Parameter("aTabelle", tabelle), new Parameter("DatensatzID", id),
					new Parameter("UserID", user.ID));
			editiermodus = true;
			return true;
		}

		/// <summary>Releases the lock.</summary>
		public void LeaveEditmode()
		{
			if (!editiermodus)
				return;
			user.Datenbankverbindung.nonquery("DELETE FROM datensatzsperre WHERE aTabelle=@t AND DatensatzID=@id AND UserID=@u",
				new Parameter("t", tabelle), new Parameter("id", id), new Parameter("u", user.ID));
			editiermodus = false;
		}

		/// <summary>
		/// Marks the locked record as changed by its holder. The lock row keeps no version, so
		/// there is nothing to record beside the lock itself.
		/// </summary>
		public void Modify()
		{
		}
	}
}
