using System;

namespace WindowsControlLibrary
{
	/// <summary>A text in several languages: the rows of SprachText that share one TexteID.</summary>
	public static class MehrsprachenText
	{
		/// <summary>Copies all languages of the text to a new text ID and returns it.</summary>
		public static int Duplicate(DB_Connection db, int texteID)
		{
			int neu = db.NextAvailableID("SprachText", "TexteID");
			db.nonquery("INSERT INTO SprachText (TexteID, SprachID, aText) SELECT @neu, SprachID, aText FROM SprachText WHERE TexteID=@alt",
				new Parameter("neu", neu), new Parameter("alt", texteID));
			return neu;
		}
	}
}
