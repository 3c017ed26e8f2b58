using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace StücklistenModul
{
	/// <summary>A bill of materials (table stuecklisten); locked while it is edited.</summary>
	public class Stückliste
	{
		private readonly DataRowLocker locker;

		public Stückliste(DB_Connection db, int id)
		{
			locker = new DataRowLocker(User.Current, "Stuecklisten", "StuecklistenID", id);
		}

		public bool QueryEditmode()
		{
			return locker.QueryEditmode();
		}

		public void LeaveEditmode()
		{
			locker.LeaveEditmode();
		}
	}
}
