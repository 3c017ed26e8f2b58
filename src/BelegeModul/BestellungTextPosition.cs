using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>A text line of a document (table belegtextpositionen); a new one gets its row on its first Save.</summary>
	public class BestellungTextPosition : ITextPosition
	{
		private readonly User user;
		private readonly IBeleg beleg;
		private int id;

		/// <summary>A new text line of the document, not stored yet.</summary>
		public BestellungTextPosition(IBeleg beleg)
		{
			user = User.Current;
			this.beleg = beleg;
		}

		/// <summary>The stored text line the reader stands on.</summary>
		internal BestellungTextPosition(IBeleg beleg, IDataReaderEx rd) : this(beleg)
		{
			int nummer;
			id = rd.GetInt32("BelegTextPositionenID");
			BelegPosition = int.TryParse(rd.GetString("aBelegPositionsNummer"), out nummer) ? nummer : 0;
			Bezeichnung = rd.GetNullsafeString("aBezeichnung");
			Rtf = rd.GetNullsafeString("aRtf");
		}

		public int ID { get { return id; } }

		/// <summary>A text line.</summary>
		public PositionsTyp PositionsTyp { get { return PositionsTyp.Text; } }
		public IBeleg Beleg { get { return beleg; } }
		public int BelegPosition { get; set; }
		public string Bezeichnung { get; set; } = "";
		public string Rtf { get; set; } = "";

		/// <summary>How the line is printed.</summary>
		public FormatPositionsTyp FormatPositionsTyp { get; set; }

		/// <summary>The line's plain text.</summary>
		public string Text { get { return Converter.ConvertRtfToText(Rtf); } }

		public void Save()
		{
			DB_Connection db = user.Datenbankverbindung;
			if (id == 0)
				id = db.InsertValues_ID("belegtextpositionen", new Parameter("BelegID", beleg.ID));
			db.UpdateValues("belegtextpositionen", "BelegTextPositionenID=" + id,
				new Parameter("aBelegPositionsNummer", BelegPosition.ToString()),
				new Parameter("aBezeichnung", Bezeichnung ?? ""), new Parameter("aRtf", Rtf ?? ""));
		}
	}
}
