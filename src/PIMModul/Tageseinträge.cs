using System;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace PIMModul
{
	/// <summary>
	/// The appointments of one day (not deleted), by start time: the user's own, or with
	/// alleBenutzer those of every user.
	/// </summary>
	public class Tageseinträge
	{
		private readonly ArrayList tListe = new ArrayList();

		public Tageseinträge(User user, DateTime tag, bool alleBenutzer)
		{
			string sql = "SELECT * FROM termine WHERE bDeleted=0 AND dateDatum >= @von AND dateDatum < @bis";
			if (!alleBenutzer)
				sql += " AND UserID=@user";
			using (IDataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(sql + " ORDER BY bOhneUhrzeit DESC, dateUhrzeit",
				new Parameter("von", tag.Date), new Parameter("bis", tag.Date.AddDays(1)), new Parameter("user", user.ID)))
			{
				while (rd.Read())
					tListe.Add(new Termin(rd));
			}
		}

		/// <summary>The appointments (Termin) of the day.</summary>
		public IList TListe
		{
			get { return tListe; }
		}
	}
}
