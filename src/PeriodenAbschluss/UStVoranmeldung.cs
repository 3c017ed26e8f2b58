using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace PeriodenAbschluss
{
	/// <summary>
	/// A stored VAT return (table ustva, its positions in ustvapositionen): monthly, quarterly or
	/// yearly, with the flags printed on the form.
	/// </summary>
	public class UStVoranmeldung
	{
		private readonly DB_Connection dbConn;
		private readonly int id;

		public bool Berichtigt;
		public bool BelegeEingereicht;
		public bool Verrechnung;
		public decimal Anrechnung;
		public bool Widerruf;
		public int Periode;
		public int Jahr;
		public UStVoranmeldungArt Typ;
		public FenvitoDate Datum;

		/// <summary>Loads the stored return with this ID.</summary>
		public UStVoranmeldung(User user, int id)
		{
			dbConn = user.Datenbankverbindung;
			this.id = id;
			using (var rdr = dbConn.getResultReaderEx("SELECT * FROM ustva WHERE UStVAID=@id", new Parameter("id", id)))
			{
				if (!rdr.Read())
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Die Umsatzsteuer-Voranmeldung wurde nicht gefunden."));
				Berichtigt = rdr.GetBoolean("bBerichtigt");
				BelegeEingereicht = rdr.GetBoolean("bBelegeEingereicht");
				Verrechnung = rdr.GetBoolean("bVerrechngErstattgsbetrag");
				Anrechnung = rdr.GetDecimal("fpAnrechnung");
				Widerruf = rdr.GetBoolean("bWiderrufEinzugerm");
				Periode = rdr.GetInt32("Periode");
				Jahr = rdr.GetInt32("Jahr");
				Typ = UStVoranmeldungArt.GetByID(rdr.GetInt32("eTyp"));
				Datum = rdr.GetFenvitoDate("dateDatum");
			}
		}

		public int ID
		{
			get { return id; }
		}

		/// <summary>Deletes the return with its positions.</summary>
		public void Delete()
		{
			dbConn.nonquery("DELETE FROM ustvapositionen WHERE UStVAID=@id", new Parameter("id", id));
			dbConn.nonquery("DELETE FROM ustva WHERE UStVAID=@id", new Parameter("id", id));
		}

		/// <summary>
		/// Checks the positions a return is built from: without any position row (no form lines
		/// for the year) there is nothing to file.
		/// </summary>
		public static void UStVerprobung(FenvitoDataTable positionen)
		{
			if (positionen.RowCount == 0)
				throw new FenvitoException(Sprachtools.Translate("Es sind keine Positions-Daten für eine Umsatzsteuer-Voranmeldung vorhanden."));
		}
	}
}
