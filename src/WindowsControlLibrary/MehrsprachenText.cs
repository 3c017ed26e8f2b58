using System.Collections;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A text kept in several languages: its number in table textzuordnung, one row a language in
	/// table sprachtext (TexteID = that number).
	/// </summary>
	public class MehrsprachenText
	{
		private readonly User user;
		private int id;
		private readonly ArrayList texte = new ArrayList();

		/// <summary>A new text, in the tenant's language, empty; it gets its number when saved.</summary>
		public MehrsprachenText(User user)
		{
			this.user = user;
			texte.Add(new SprachText(user.Mandant.SprachID, "", ""));
			gespeichert = Stand();
		}

		/// <summary>The stored text with this number.</summary>
		public MehrsprachenText(User user, int id)
		{
			this.user = user;
			this.id = id;
			using (IDataReaderEx rd = user.Datenbankverbindung.getResultReaderEx("SELECT SprachID, aText, aRtf FROM sprachtext WHERE TexteID=@id",
				new Parameter("id", id)))
				while (rd.Read())
					texte.Add(new SprachText(rd.GetInt32("SprachID"), rd["aText"] as string, rd["aRtf"] as string));
			gespeichert = Stand();
		}

		/// <summary>Copies all languages of the text to a new text number and returns it.</summary>
		public static int Duplicate(DB_Connection db, int id)
		{
			int neu = db.InsertValues_ID("textzuordnung", new Parameter("TextZuordnungID", null));
			db.nonquery("INSERT INTO sprachtext (TexteID, SprachID, aText, aRtf) SELECT @neu, SprachID, aText, aRtf FROM sprachtext WHERE TexteID=@alt",
				new Parameter("neu", neu), new Parameter("alt", id));
			return neu;
		}

		/// <summary>A new text (no number yet) with the languages and texts of the given one.</summary>
		public MehrsprachenText(MehrsprachenText quelle)
		{
			this.user = quelle.user;
			foreach (SprachText t in quelle.texte)
				texte.Add(new SprachText(t.SprachID, t.Text, t.Rtf));
		}

		public int ID { get { return id; } }

		private string gespeichert;

		private string Stand()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (SprachText t in texte)
				sb.Append(t.SprachID).Append('\u0001').Append(t.Text).Append('\u0001').Append(t.Rtf).Append('\u0002');
			return sb.ToString();
		}

		/// <summary>Whether a language's text was changed, added or dropped since the text was read or saved.</summary>
		public bool Modified
		{
			get { return Stand() != gespeichert; }
		}

		/// <summary>The text in the tenant's language.</summary>
		public string DefaultText
		{
			get { return this[user.Mandant.SprachID]; }
		}

		/// <summary>Whether the text has been stored (has its number).</summary>
		public bool IsSaved()
		{
			return id != 0;
		}

		/// <summary>The texts, one SprachText a language.</summary>
		public IList Texte { get { return texte; } }

		/// <summary>The text in this language ("" when it has none); set: the language's text (added if it has none).</summary>
		public string this[int sprachID]
		{
			get
			{
				foreach (SprachText t in texte)
					if (t.SprachID == sprachID)
						return t.Text ?? "";
				return "";
			}
			set
			{
				foreach (SprachText t in texte)
					if (t.SprachID == sprachID)
					{
						t.Text = value;
						return;
					}
				new SprachText(this, sprachID).Text = value;
			}
		}

		/// <summary>Drops all languages' texts (in memory; Save writes the ones added again).</summary>
		public void Reset()
		{
			texte.Clear();
		}

		internal User User { get { return user; } }

		public void Save()
		{
			DB_Connection db = user.Datenbankverbindung;
			if (id == 0)
				id = db.InsertValues_ID("textzuordnung", new Parameter("TextZuordnungID", null));
			foreach (SprachText t in texte)
				db.nonquery("REPLACE INTO sprachtext (TexteID, SprachID, aText, aRtf) VALUES (@id, @sprache, @text, @rtf)",
					new Parameter("id", id), new Parameter("sprache", t.SprachID), new Parameter("text", t.Text), new Parameter("rtf", t.Rtf));
			gespeichert = Stand();
		}

		public void Delete()
		{
			DB_Connection db = user.Datenbankverbindung;
			db.nonquery("DELETE FROM sprachtext WHERE TexteID=@id", new Parameter("id", id));
			db.nonquery("DELETE FROM textzuordnung WHERE TextZuordnungID=@id", new Parameter("id", id));
		}
	}
}
