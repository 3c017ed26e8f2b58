namespace Stammdaten.Kontaktadressen
{
	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using Fenvito.Dal.Schema;

	/// <summary>
	/// The picture of a contact address (table kontaktadressenbild), read on first use and written
	/// only when it was set.
	/// </summary>
	public class KontaktadressenImage
	{
		private int id;
		private byte[] imageData;
		private bool loaded;
		private bool changed;
		private readonly KontaktadressenbildTable t = Tables.Kontaktadressenbild;

		public KontaktadressenImage(int id)
		{
			this.id = id;
		}

		public byte[] ImageData
		{
			get
			{
				if (!loaded && DatensatzToolkit.IsValidID(id))
					imageData = User.Current.Datenbankverbindung.ReadBlob(t.TableName, t.blobBild.ColumnName, t.PrimaryKey.ColumnName, id);
				loaded = true;
				return imageData;
			}
			set
			{
				imageData = value;
				loaded = true;
				changed = true;
			}
		}

		/// <summary>The contact the picture belongs to, once the contact has its ID.</summary>
		public void SetID(int id)
		{
			this.id = id;
		}

		/// <summary>Replaces the stored picture with the one set; no picture removes it.</summary>
		public void Save()
		{
			if (!changed)
				return;
			DB_Connection db = User.Current.Datenbankverbindung;
			db.DeleteMultipleRows(t.TableName, t.PrimaryKey.ColumnName + "=" + id);
			if (imageData != null)
				db.InsertValues(t.TableName, new Parameter(t.PrimaryKey.ColumnName, id), new Parameter(t.blobBild.ColumnName, imageData));
			changed = false;
		}
	}
}
