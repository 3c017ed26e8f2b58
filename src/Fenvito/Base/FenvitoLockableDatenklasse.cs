namespace Fenvito.Base
{
	/// <summary>
	/// Base of the data classes whose records are edited in a mask: one record of a table, loaded
	/// by its ID through the logged-in user's connection.
	/// </summary>
	public abstract class FenvitoLockableDatenklasse : FenvitoDatenklasse, WindowsControlLibrary.ILockableDatensatz
	{
		protected FenvitoLockableDatenklasse()
		{
		}

		/// <summary>Loads the record with this ID.</summary>
		protected FenvitoLockableDatenklasse(int id) : base(id)
		{
		}

		private WindowsControlLibrary.DataRowLocker locker;

		private WindowsControlLibrary.DataRowLocker Locker
		{
			get
			{
				if (locker == null)
					locker = new WindowsControlLibrary.DataRowLocker(Benutzerverwaltung.User.Current, EntityParameter.Tabelle.TableName,
						EntityParameter.Tabelle.PrimaryKey.ColumnName, ID);
				return locker;
			}
		}

		/// <summary>Takes the record's edit lock (a new record needs none); another user's lock refuses (EditmodeFailedException).</summary>
		public virtual bool QueryEditmode()
		{
			return IsNew || Locker.QueryEditmode();
		}

		/// <summary>This user may edit the record: it is new or he holds its lock.</summary>
		public bool Editiermodus
		{
			get { return IsNew || Locker.Editiermodus; }
		}

		/// <summary>Ends the mask's editing of the record: its lock is released.</summary>
		public virtual void LeaveEditmode()
		{
			if (!IsNew)
				Locker.LeaveEditmode();
		}
	}
}
