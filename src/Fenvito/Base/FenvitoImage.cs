using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Fenvito.Base
{
	/// <summary>
	/// The picture of a record, kept in a blob column of its row (table, key column, blob column,
	/// record ID); ID 0 stands for a record not saved yet, which has no picture.
	/// </summary>
	public class FenvitoImage
	{
		private readonly string tabelle;
		private readonly string schlüssel;
		private readonly string spalte;
		private readonly int id;
		private byte[] imageData;
		private bool geladen;

		public FenvitoImage(string tabelle, string schlüssel, string spalte, int id)
		{
			this.tabelle = tabelle;
			this.schlüssel = schlüssel;
			this.spalte = spalte;
			this.id = id;
			geladen = id <= 0;
		}

		/// <summary>The picture's bytes (null: no picture), read from the row the first time.</summary>
		public byte[] ImageData
		{
			get
			{
				if (!geladen)
				{
					geladen = true;
					using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
						"SELECT " + spalte + " FROM " + tabelle + " WHERE " + schlüssel + "=@id", new Parameter("id", id)))
						if (rd.Read() && !(rd[spalte] is System.DBNull))
							imageData = (byte[])rd[spalte];
				}
				return imageData;
			}
			set
			{
				geladen = true;
				imageData = value;
			}
		}
	}
}
