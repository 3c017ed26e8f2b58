using System;
using System.Collections.Generic;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Locks one row of a table for editing by one user of this program. A second user asking for
	/// the same row gets EditmodeFailedException naming the holder.
	/// </summary>
	public class DataRowLocker
	{
		private static readonly Dictionary<string, User> locks = new Dictionary<string, User>();
		private readonly User user;
		private readonly string key;
		private bool editiermodus;

		public DataRowLocker(User user, string table, string idColumn, int id)
		{
			this.user = user;
			key = table.ToLower() + "." + idColumn.ToLower() + "=" + id;
		}

		/// <summary>Takes the lock; true when this user holds it.</summary>
		public bool QueryEditmode()
		{
			lock (locks)
			{
				User holder;
				if (locks.TryGetValue(key, out holder) && holder != user)
					throw new EditmodeFailedException(holder);
				locks[key] = user;
				editiermodus = true;
				return true;
			}
		}

		public void LeaveEditmode()
		{
			lock (locks)
			{
				User holder;
				if (locks.TryGetValue(key, out holder) && holder == user)
					locks.Remove(key);
				editiermodus = false;
			}
		}

		public bool Editiermodus { get { return editiermodus; } }
	}
}
