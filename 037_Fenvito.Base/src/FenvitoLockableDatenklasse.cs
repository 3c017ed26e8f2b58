using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Fenvito.Base
{
	/// <summary>
	/// Base of the data classes: one record of a table, loaded by its ID through the logged-in
	/// user's connection.
	/// </summary>
	public abstract class FenvitoLockableDatenklasse
	{
		private int id;
		private EntityParams entityParams;

		protected FenvitoLockableDatenklasse()
		{
		}

		/// <summary>Loads the record with this ID.</summary>
		protected FenvitoLockableDatenklasse(int id)
		{
			this.id = id;
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(SelectQuery))
			{
				if (!rd.Read())
					throw new FenvitoIllegalOperationException(Fenvito.Globalization.Sprachtools.Translate("{0} {1} nicht gefunden", EntityParameter.EntityBezeichnung, id));
				LoadFields(rd);
			}
		}

		public int ID { get { return id; } }

		public EntityParams EntityParameter
		{
			get
			{
				if (entityParams == null)
				{
					entityParams = new EntityParams();
					CreateEntityParameter(entityParams);
				}
				return entityParams;
			}
		}

		protected abstract void CreateEntityParameter(EntityParams parms);

		/// <summary>The query that loads the record: its table's row whose key (table name + "ID") is ID.</summary>
		protected virtual string SelectQuery
		{
			get
			{
				string table = EntityParameter.Tabelle.TableName;
				return "SELECT * FROM " + table + " WHERE " + table + "ID=" + id;
			}
		}

		protected abstract void LoadFields(IDataReaderEx rd);

		protected abstract Parameter[] GetSaveFields();

		protected virtual void ValidateBeforeSave()
		{
		}
	}
}
