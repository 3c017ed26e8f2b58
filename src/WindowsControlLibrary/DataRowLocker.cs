using System;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The edit lock of one record: a row in datensatzsperre (table, key, user) while a user edits
	/// it. Another user's lock refuses the edit mode with EditmodeFailedException. The lock is the
	/// row, so every locker of the same record and user sees and releases the same lock.
	/// </summary>
	public class DataRowLocker
	{
		private readonly User user;
		private readonly string tabelle;
		private readonly string schlüssel;
		private readonly int id;
		private ulong versionHash;

		public DataRowLocker(User user, string tabelle, string schlüssel, int id)
		{
			this.user = user;
			this.tabelle = tabelle.ToLowerInvariant();
			this.schlüssel = schlüssel;
			this.id = id;
		}

		/// <param name="versionHash">The record's version (column VersionHash) as it was loaded.</param>
		public DataRowLocker(User user, string tabelle, string schlüssel, int id, ulong versionHash)
			: this(user, tabelle, schlüssel, id)
		{
			this.versionHash = versionHash;
		}

		private ulong GespeicherteVersion()
		{
			string v = user.Datenbankverbindung.gettext("SELECT VersionHash FROM " + tabelle + " WHERE " + schlüssel + "=@id", new Parameter("id", id));
			return v == null ? 0 : Convert.ToUInt64(v);
		}

		/// <summary>The record was saved by someone else since it was loaded (its version moved on).</summary>
		public bool Changed { get { return GespeicherteVersion() != versionHash; } }

		/// <summary>After saving: the lock is (still) taken, then released.</summary>
		public void Modify_and_LeaveEditmode()
		{
			Modify();
			LeaveEditmode();
		}

		/// <summary>The user who holds the lock, or 0.</summary>
		private int Sperrer()
		{
			return DB_Connection.DBToInt(user.Datenbankverbindung.gettext("SELECT UserID FROM datensatzsperre WHERE aTabelle=@t AND DatensatzID=@id",
				new Parameter("t", tabelle), new Parameter("id", id)));
		}

		/// <summary>This user holds the lock.</summary>
		public bool Editiermodus { get { return Sperrer() == user.ID; } }

		/// <summary>Takes the lock; true when this user holds it.</summary>
		public bool QueryEditmode()
		{
			int sperrer = Sperrer();
			if (sperrer != 0 && sperrer != user.ID)
				throw new EditmodeFailedException(tabelle, id, sperrer);
			if (sperrer == 0)
				user.Datenbankverbindung.InsertValues("datensatzsperre", new Parameter("aTabelle", tabelle),
					new Parameter("DatensatzID", id), new Parameter("UserID", user.ID));
			return true;
		}

		/// <summary>Takes the lock unless this user holds it already.</summary>
		public void Modify()
		{
			QueryEditmode();
		}

		/// <summary>Releases this user's lock.</summary>
		public void LeaveEditmode()
		{
			user.Datenbankverbindung.nonquery("DELETE FROM datensatzsperre WHERE aTabelle=@t AND DatensatzID=@id AND UserID=@u",
				new Parameter("t", tabelle), new Parameter("id", id), new Parameter("u", user.ID));
		}
	}
}
