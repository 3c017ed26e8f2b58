using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Textmodul
{
	/// <summary>
	/// A text block (table Textmodul) with its text in the tenant's language (table SprachText,
	/// by TexteID and SprachID).
	/// </summary>
	public class TextBaustein : IDatensatz, IDatabaseRow
	{
		private readonly User user;
		private readonly DB_Connection dbConn;
		private int id;
		private int texteID;
		private bool modified;

		public string TextNr = "";
		public string Code = "";
		public string Bezeichnung = "";
		private string text = "";

		/// <summary>A new text block, saved by Save.</summary>
		public TextBaustein(User user)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
		}

		/// <summary>Loads the text block with the ID.</summary>
		public TextBaustein(User user, int id) : this(user)
		{
			using (DataReaderEx dre = dbConn.getResultReaderEx("SELECT m.aTextNr, m.aCode, m.aBezeichnung, m.TexteID, t.aText FROM Textmodul m "
				+ "LEFT JOIN SprachText t ON t.TexteID=m.TexteID AND t.SprachID=@sprache WHERE m.glTextModulID=@id",
				new Parameter("sprache", user.Mandant.SprachID), new Parameter("id", id)))
			{
				if (!dre.Read())
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Textbaustein {0} existiert nicht.", id));
				this.id = id;
				TextNr = dre.GetString("aTextNr");
				Code = dre.GetString("aCode");
				Bezeichnung = dre.GetString("aBezeichnung");
				texteID = dre.GetInt32("TexteID");
				text = dre.GetString("aText");
			}
		}

		public int ID { get { return id; } }

		public bool IsNew { get { return id == 0; } }

		public bool Modified { get { return modified; } }

		public void SetModified()
		{
			modified = true;
		}

		/// <summary>The text (RTF) in the tenant's language.</summary>
		public string Text
		{
			get { return text; }
			set { text = value ?? ""; }
		}

		/// <summary>Writes the text block and its text; a new one gets its ID and a new TexteID.</summary>
		public void Save()
		{
			dbConn.BeginTransaction();
			try
			{
				if (id == 0)
				{
					texteID = dbConn.NextAvailableID("SprachText", "TexteID");
					id = dbConn.InsertValues_ID("Textmodul", new Parameter("aTextNr", TextNr), new Parameter("aCode", Code),
						new Parameter("aBezeichnung", Bezeichnung), new Parameter("TexteID", texteID));
				}
				else
					dbConn.UpdateValues("Textmodul", "glTextModulID=" + id, new Parameter("aTextNr", TextNr), new Parameter("aCode", Code),
						new Parameter("aBezeichnung", Bezeichnung));
				dbConn.nonquery("REPLACE INTO SprachText (TexteID, SprachID, aText) VALUES (@texte, @sprache, @text)",
					new Parameter("texte", texteID), new Parameter("sprache", user.Mandant.SprachID), new Parameter("text", text));
				dbConn.Commit();
				modified = false;
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>Deletes the text block and its texts in all languages.</summary>
		public void Delete()
		{
			dbConn.BeginTransaction();
			try
			{
				dbConn.DeleteMultipleRows("SprachText", "TexteID=" + texteID);
				dbConn.DeleteRow("Textmodul", "glTextModulID=" + id);
				dbConn.Commit();
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}
		}
	}
}
