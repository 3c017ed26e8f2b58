using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Fenvito.Base
{
	/// <summary>
	/// Base of the data classes: one record of a table, loaded by its ID through the logged-in
	/// user's connection.
	/// </summary>
	public abstract class FenvitoLockableDatenklasse : ILockableDatensatz
	{
		private int id;
		private EntityParams entityParams;
		private bool modified;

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

		/// <summary>The logged-in user's connection.</summary>
		protected DB_Connection Db
		{
			get { return User.Current.Datenbankverbindung; }
		}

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
				Fenvito.Dal.Schema.Table table = EntityParameter.Tabelle;
				return "SELECT * FROM " + table.TableName + " WHERE " + table.KeyName + "=" + id;
			}
		}

		protected abstract void LoadFields(IDataReaderEx rd);

		protected abstract Parameter[] GetSaveFields();

		protected virtual void ValidateBeforeSave()
		{
		}

		/// <summary>
		/// Checks the record, writes its fields (a new record is inserted and gets its ID, an
		/// existing one is updated; empty slots of GetSaveFields are left out), then what the
		/// subclass keeps beside it.
		/// </summary>
		public virtual void Save()
		{
			ValidateBeforeSave();
			System.Collections.Generic.List<Parameter> fields = new System.Collections.Generic.List<Parameter>();
			foreach (Parameter p in GetSaveFields())
				if (p != null)
					fields.Add(p);
			Fenvito.Dal.Schema.Table table = EntityParameter.Tabelle;
			DB_Connection db = User.Current.Datenbankverbindung;
			if (id <= 0)
				id = db.InsertValues_ID(table.TableName, fields.ToArray());
			else
				db.UpdateValues(table.TableName, table.KeyName + "=" + id, fields.ToArray());
			SaveAdditionalData();
			modified = false;
		}

		public bool Modified
		{
			get { return modified; }
		}

		public void SetModified()
		{
			modified = true;
		}

		public virtual void LeaveEditmode()
		{
		}

		/// <summary>Writes what the subclass keeps beside its own row (after the row is saved).</summary>
		protected virtual void SaveAdditionalData()
		{
		}

		/// <summary>Deletes the record.</summary>
		public void Delete()
		{
			DeleteImpl();
		}

		protected virtual void DeleteImpl()
		{
			Fenvito.Dal.Schema.Table table = EntityParameter.Tabelle;
			User.Current.Datenbankverbindung.DeleteRow(table.TableName, table.KeyName + "=" + id);
		}
	}
}
