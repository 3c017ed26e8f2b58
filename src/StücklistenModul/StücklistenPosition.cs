/*
 * A bill-of-materials position belongs to one Stückliste and is either made new, registering
 * itself with the list, or read from a Stklst_Positionen row while the list loads. Stückliste.Save
 * calls Save with the list's key once the list has its row. An id of 0 marks a position not stored
 * yet, which Save inserts and gives its key, so later saves update that row.
 */
using Benutzerverwaltung;
using BelegeModul;
using WindowsControlLibrary;

namespace StücklistenModul
{
	/// <summary>A position of a bill of materials (table Stklst_Positionen), saved with its list.</summary>
	public class StücklistenPosition
	{
		private readonly Stückliste stückliste;
		/// <summary>
		/// 0 until the first Save inserts the row and keeps the key the insert returns.
		/// </summary>
		private int id;

		/// <summary>A new position, added to the list.</summary>
		public StücklistenPosition(Stückliste stückliste)
		{
			this.stückliste = stückliste;
			// Only this constructor adds itself; the reading one must not, since the list adds the
			// positions it reads, and each would otherwise be listed twice.
			stückliste.Hinzufügen(this);
		}

		/// <summary>A stored position of the list, read from its row.</summary>
		internal StücklistenPosition(Stückliste stückliste, IDataReaderEx rd)
		{
			this.stückliste = stückliste;
			// Reads the columns Save writes; the enum columns are cast from their stored int, so
			// those numbers must match PositionsTyp and SerialChargenTypes.
			id = rd.GetInt32("Stklst_PositionenID");
			Position = rd.GetInt32("iPosition");
			Art = (PositionsTyp)rd.GetInt32("ePositionsTyp");
			// ID columns that may be empty are read with GetNullsafeInt here and written with
			// NullsafeInt in Save.
			ArtikelID = rd.GetNullsafeInt("ArtikelID");
			Artikelnummer = rd.GetString("aArtikelnummer");
			Bezeichnung = rd.GetString("aBezeichnung");
			Beschreibung = rd.GetString("aBeschreibung");
			RichText = rd.GetString("aRichText");
			Beschreibung2 = rd.GetString("aBeschreibung2");
			Gesamtpreis = rd.GetDecimal("fpGesamtpreis");
			Einheit = rd.GetString("aEinheit");
			Menge = rd.GetDecimal("fpMenge");
			Einzelpreis = rd.GetDecimal("fpEinzelpreis");
			EkPreis = rd.GetDecimal("fpEkPreis");
			PreisProMenge = rd.GetDecimal("fpPreisProMenge");
			Rabatt = rd.GetDecimal("fpRabatt");
			DSZ = rd.GetDecimal("fpDSZ");
			EzLohnminuten = rd.GetDecimal("fpEzLohnminuten");
			SerialChargenType = (SerialChargenTypes)rd.GetInt32("eSerialChargenType");
			ZeichnungsNummer = rd.GetString("aZeichnungsNummer");
			ZeichnungsVersion = rd.GetString("aZeichnungsVersion");
			// A null drawing date stays null, and Save writes null back.
			ZeichnungsDatum = rd.IsDBNull("dateZeichnung") ? null : rd.GetFenvitoDate("dateZeichnung");
			StSchl_VK = rd.GetNullsafeInt("StSchl_VK");
			KostenstelleID = rd.GetNullsafeInt("KostenstelleID");
			KostentraegerID = rd.GetNullsafeInt("KostentraegerID");
		}

		public int ID { get { return id; } }

		/// <summary>Sets the values a new position starts with (quantity 1, price per 1); with ausStückliste also the list's tax key.</summary>
		public void SetInitValues(bool ausStückliste)
		{
			// Overwrites only quantity, price unit and type; without ausStückliste the tax key
			// keeps its value.
			Menge = 1;
			PreisProMenge = 1;
			Art = PositionsTyp.Artikel;
			if (ausStückliste)
				StSchl_VK = stückliste.SL_StSchl_VK;
		}

		public int Position { get; set; }
		public PositionsTyp Art { get; set; }
		/// <summary>The variant (or, for a free-text position, the catalogue article) of the position.</summary>
		public int ArtikelID { get; set; }
		public string Artikelnummer { get; set; } = "";
		public string Bezeichnung { get; set; } = "";
		public string Beschreibung { get; set; } = "";
		public string RichText { get; set; } = "";
		public string Einheit { get; set; } = "";
		/// <summary>
		/// ZuStammartikelliste multiplies the list's quantities by this: Menge 2 with mengeVar 3
		/// gives MengeVarVKE 6; on a sub-list position it scales all of that sub-list's quantities.
		/// </summary>
		public decimal Menge { get; set; }
		public decimal Einzelpreis { get; set; }
		public decimal EkPreis { get; set; }
		public decimal PreisProMenge { get; set; }
		/// <summary>Discount in percent.</summary>
		public decimal Rabatt { get; set; }
		public decimal DSZ { get; set; }
		/// <summary>Labour minutes of one unit.</summary>
		public decimal EzLohnminuten { get; set; }
		public SerialChargenTypes SerialChargenType { get; set; }
		public string ZeichnungsNummer { get; set; } = "";
		public string ZeichnungsVersion { get; set; } = "";
		public FenvitoDate ZeichnungsDatum { get; set; }
		/// <summary>The sales tax key, cost centre and cost unit (0: none).</summary>
		public int StSchl_VK { get; set; }
		public int KostenstelleID { get; set; }
		public int KostentraegerID { get; set; }

		/// <summary>The second description of the position.</summary>
		public string Beschreibung2 { get; set; } = "";

		/// <summary>The position's total price.</summary>
		public decimal Gesamtpreis { get; set; }

		/// <summary>
		/// stücklistenID must be the list's stored key; Stückliste.Save passes it after inserting a
		/// new list.
		/// </summary>
		internal void Save(int stücklistenID)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			// The same values serve insert and update, so an update rewrites every column, the
			// list key included.
			Parameter[] werte = new Parameter[] {
				new Parameter("StuecklistenID", stücklistenID), new Parameter("iPosition", Position), new Parameter("ePositionsTyp", (int)Art),
				new Parameter("ArtikelID", DB_Connection.NullsafeInt(ArtikelID)), new Parameter("aArtikelnummer", Artikelnummer),
				new Parameter("aBezeichnung", Bezeichnung), new Parameter("aBeschreibung", Beschreibung), new Parameter("aRichText", RichText), new Parameter("aBeschreibung2", Beschreibung2), new Parameter("fpGesamtpreis", Gesamtpreis),
				new Parameter("aEinheit", Einheit), new Parameter("fpMenge", Menge), new Parameter("fpEinzelpreis", Einzelpreis),
				new Parameter("fpEkPreis", EkPreis), new Parameter("fpPreisProMenge", PreisProMenge), new Parameter("fpRabatt", Rabatt),
				new Parameter("fpDSZ", DSZ), new Parameter("fpEzLohnminuten", EzLohnminuten), new Parameter("eSerialChargenType", (int)SerialChargenType),
				new Parameter("aZeichnungsNummer", ZeichnungsNummer), new Parameter("aZeichnungsVersion", ZeichnungsVersion),
				new Parameter("dateZeichnung", ZeichnungsDatum == null ? null : (object)ZeichnungsDatum.Date),
				new Parameter("StSchl_VK", DB_Connection.NullsafeInt(StSchl_VK)), new Parameter("KostenstelleID", DB_Connection.NullsafeInt(KostenstelleID)),
				new Parameter("KostentraegerID", DB_Connection.NullsafeInt(KostentraegerID)) };
			if (id == 0)
				id = db.InsertValues_ID("Stklst_Positionen", werte);
			else
				db.UpdateValues("Stklst_Positionen", "Stklst_PositionenID=" + id, werte);
		}
	}
}
