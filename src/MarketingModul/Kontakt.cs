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
			string bedingung = "ProjektID=@projekt";
			if (von != null)
				bedingung += " AND dateDatum>=@von";
			if (bis != null)
				bedingung += " AND dateDatum<=@bis";
			return Laden(bedingung,
				new Parameter("projekt", projekt.ID),
				new Parameter("von", von == null ? (object)DBNull.Value : von.Date),
				new Parameter("bis", bis == null ? (object)DBNull.Value : bis.Date));
		}

		/// <summary>The contacts the condition selects (kontakte's columns), by date and time.</summary>
		internal static IKontakt[] Laden(string bedingung, params Parameter[] parameter)
		{
			List<IKontakt> kontakte = new List<IKontakt>();
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM kontakte WHERE " + bedingung + " ORDER BY dateDatum, dateUhrzeit", parameter))
				while (rd.Read())
					kontakte.Add(new Kontakt(rd));
			return kontakte.ToArray();
		}
	}
}
