namespace WindowsControlLibrary
{
	/// <summary>One language's text of a MehrsprachenText (table sprachtext).</summary>
	public class SprachText
	{
		private readonly int sprachID;
		private readonly MehrsprachenText text;

		internal SprachText(int sprachID, string text, string rtf)
		{
			this.sprachID = sprachID;
			Text = text;
			Rtf = rtf;
		}

		/// <summary>A new, empty text of this language, added to the multilingual text.</summary>
		public SprachText(MehrsprachenText text, int sprachID)
		{
			this.text = text;
			this.sprachID = sprachID;
			Text = "";
			Rtf = "";
			text.Texte.Add(this);
		}

		/// <summary>A copy of the language's text, added to the multilingual text.</summary>
		public SprachText(MehrsprachenText text, SprachText quelle)
		{
			this.text = text;
			sprachID = quelle.sprachID;
			Text = quelle.Text;
			Rtf = quelle.Rtf;
			text.Texte.Add(this);
		}

		/// <summary>Writes this language's text under its multilingual text's number (which must have one).</summary>
		public void Save()
		{
			text.User.Datenbankverbindung.nonquery("REPLACE INTO sprachtext (TexteID, SprachID, aText, aRtf) VALUES (@id, @sprache, @text, @rtf)",
				new Parameter("id", text.ID), new Parameter("sprache", sprachID), new Parameter("text", Text), new Parameter("rtf", Rtf));
		}

		public int SprachID { get { return sprachID; } }

		public string Text { get; set; }

		public string Rtf { get; set; }
	}
}
