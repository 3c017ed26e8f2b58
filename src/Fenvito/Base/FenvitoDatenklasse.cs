using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Fenvito.Base
{
	/// <summary>
	/// Base of the data classes: one record of a table, loaded by its ID through the logged-in
	/// user's connection, saved as an INSERT while it has no ID and as an UPDATE afterwards. A
	/// record of a dependent table (e.g. the federal states of a country) knows its parent.
	/// </summary>
	public abstract class FenvitoDatenklasse : IDatensatz
	{
		private int id;
		private EntityParams entityParams;
		private readonly FenvitoDatenklasse parent;
		private bool modified;
		private bool deleted;

		protected FenvitoDatenklasse()
		{
		}

		/// <summary>Loads the record with this ID.</summary>
		protected FenvitoDatenklasse(int id)
		{
			this.id = id;
			Load();
		}

		/// <summary>A new record that belongs to the parent record.</summary>
		protected FenvitoDatenklasse(FenvitoDatenklasse parent)
		{
			this.parent = parent;
		}

		/// <summary>Loads the record with this ID that belongs to the parent record.</summary>
		protected FenvitoDatenklasse(FenvitoDatenklasse parent, int id)
		{
			this.parent = parent;
			this.id = id;
			Load();
		}

		/// <summary>A record of the parent read from a row the caller's reader stands on.</summary>
		protected FenvitoDatenklasse(FenvitoDatenklasse parent, IDataReaderEx rd, int id)
		{
			this.parent = parent;
			this.id = id;
			LoadFields(rd);
		}

		/// <summary>As (parent, rd, id), the ID first.</summary>
		protected FenvitoDatenklasse(FenvitoDatenklasse parent, int id, IDataReaderEx rd) : this(parent, rd, id)
		{
		}

		/// <summary>A new record that belongs to the parent record a mask shows.</summary>
		protected FenvitoDatenklasse(IDatensatz parent) : this(parent as FenvitoDatenklasse)
		{
		}

		/// <summary>Loads the record with this ID that belongs to the parent record a mask shows.</summary>
		protected FenvitoDatenklasse(IDatensatz parent, int id) : this(parent as FenvitoDatenklasse, id)
		{
		}

		public int ID { get { return id; } protected set { id = value; } }

		public FenvitoDatenklasse Parent { get { return parent; } }

		/// <summary>Not saved yet: the record has no ID.</summary>
		public bool IsNew { get { return !DatensatzToolkit.IsValidID(id); } }

		/// <summary>Changed since it was loaded or saved.</summary>
		public bool Modified { get { return modified; } }

		public void SetModified()
		{
			modified = true;
		}

		/// <summary>The logged-in user's connection.</summary>
		protected DB_Connection Db { get { return User.Current.Datenbankverbindung; } }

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

		private string KeyColumn { get { return EntityParameter.Tabelle.PrimaryKey.ColumnName; } }

		/// <summary>The query that loads the record: its table's row whose key is ID.</summary>
		protected virtual string SelectQuery
		{
			get
			{
				return "SELECT * FROM " + EntityParameter.Tabelle.TableName + " WHERE " + KeyColumn + "=" + id;
			}
		}

		private void Load()
		{
			using (DataReaderEx rd = Db.getResultReaderEx(SelectQuery))
			{
				if (!rd.Read())
					throw new FenvitoIllegalOperationException(Fenvito.Globalization.Sprachtools.Translate("{0} {1} nicht gefunden", EntityParameter.EntityBezeichnung, id));
				LoadFields(rd);
			}
		}

		protected abstract void LoadFields(IDataReaderEx rd);

		protected abstract Parameter[] GetSaveFields();

		protected virtual void ValidateBeforeSave()
		{
		}

		/// <summary>Checks the record, writes its row and then what belongs to it.</summary>
		public virtual void Save()
		{
			ValidateBeforeSave();
			if (IsNew)
				Insert();
			else
				Update();
			SaveAdditionalData();
			modified = false;
		}

		/// <summary>Inserts the row and takes its new key.</summary>
		protected virtual void Insert()
		{
			id = Db.InsertValues_ID(EntityParameter.Tabelle.TableName, GetSaveFields());
		}

		protected virtual void Update()
		{
			Db.UpdateValues(EntityParameter.Tabelle.TableName, KeyColumn + "=" + id, GetSaveFields());
		}

		/// <summary>Saves what belongs to the record, after its own row.</summary>
		protected virtual void SaveAdditionalData()
		{
		}

		public virtual void Delete()
		{
			DeleteImpl();
		}

		/// <summary>Deletes the record's row.</summary>
		protected virtual void DeleteImpl()
		{
			Db.DeleteRow(EntityParameter.Tabelle.TableName, KeyColumn + "=" + id);
			deleted = true;
		}

		/// <summary>The record's row has been deleted.</summary>
		public bool Deleted { get { return deleted; } }
	}
}
