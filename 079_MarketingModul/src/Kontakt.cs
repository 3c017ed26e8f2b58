using System;
using System.Collections.Generic;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Interface;

namespace MarketingModul
{
	/// <summary>A contact entry (table kontakte) as the project file lists it.</summary>
	public class Kontakt : IKontakt
	{
		private FenvitoDate datum;
		private DateTime uhrzeit;
		private string kontaktart;
		private string betreff;
		private string bemerkungen;

		private Kontakt(IDataReaderEx rd)
		{
			datum = rd.GetFenvitoDate("dateDatum");
			uhrzeit = rd.GetDateTime("dateUhrzeit");
			kontaktart = rd.GetString("aKontaktart");
			betreff = rd.GetString("aBetreff");
			bemerkungen = rd.GetString("aBemerkungen");
		}

		public FenvitoDate Date { get { return datum; } }
		public string Uhrzeit { get { return uhrzeit.ToShortTimeString(); } }
		public string Kontaktart { get { return kontaktart; } }
		public string Betreff { get { return betreff; } }
		public string Bemerkungen { get { return bemerkungen; } }

		/// <summary>
		/// The contacts kept for a project (kontakte.ProjektID, the project the contact list of the
		/// project mask shows), dated within von..bis (either may be null), by date and time.
		/// </summary>
		public static IKontakt[] ProjektKontakte(IProjekt projekt, FenvitoDate von, FenvitoDate bis)
		{
			string query = "SELECT * FROM kontakte WHERE ProjektID=@projekt";
			if (von != null)
				query += " AND dateDatum>=@von";
			if (bis != null)
				query += " AND dateDatum<=@bis";
			query += " ORDER BY dateDatum, dateUhrzeit";

			List<IKontakt> kontakte = new List<IKontakt>();
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(query,
				new Parameter("projekt", projekt.ID),
				new Parameter("von", von == null ? (object)DBNull.Value : von.Date),
				new Parameter("bis", bis == null ? (object)DBNull.Value : bis.Date)))
				while (rd.Read())
					kontakte.Add(new Kontakt(rd));
			return kontakte.ToArray();
		}
	}
}
