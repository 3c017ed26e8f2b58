using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>A storage location (table LagerOrt).</summary>
	public class Lager
	{
		private readonly User user;
		private int id;
		private string bezeichnung = "";
		private bool lagersperre;

		/// <summary>A new location, stored by Save.</summary>
		public Lager(User user)
		{
			this.user = user;
		}

		public Lager(User user, int id)
		{
			this.user = user;
			this.id = id;
			using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx("SELECT * FROM LagerOrt WHERE LagerOrtID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new FenvitoRecordNotFoundException();
				bezeichnung = rd.GetString("aBez");
				lagersperre = rd.GetBoolean("bLagersperre");
			}
		}

		public int ID { get { return id; } }

		public string Bezeichnung { get { return bezeichnung; } set { bezeichnung = value; } }

		/// <summary>A locked location takes no bookings while Lagerverwaltung.LagersperreAktiv is set.</summary>
		public bool Lagersperre { get { return lagersperre; } set { lagersperre = value; } }

		public void QueryEditmode()
		{
		}

		/// <summary>Stores the location; a new one gets its standard area.</summary>
		public void Save()
		{
			DB_Connection db = user.Datenbankverbindung;
			if (id == 0)
			{
				id = db.InsertValues_ID("LagerOrt", new Parameter("aBez", bezeichnung), new Parameter("bLagersperre", lagersperre));
				db.InsertValues_ID("lagerbereich", new Parameter("LagerOrtID", id), new Parameter("aBez", bezeichnung), new Parameter("eTyp", LagerTyp.Normal.ID), new Parameter("bStandard", true));
			}
			else
				db.UpdateValues("LagerOrt", "LagerOrtID=" + id, new Parameter("aBez", bezeichnung), new Parameter("bLagersperre", lagersperre));
		}

		/// <summary>The location's areas, the standard area first.</summary>
		public ArrayList LagerBereiche
		{
			get
			{
				ArrayList ids = new ArrayList();
				using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx("SELECT LagerbereichID FROM lagerbereich WHERE LagerOrtID=@id ORDER BY bStandard DESC, LagerbereichID", new Parameter("id", id)))
				{
					while (rd.Read())
						ids.Add(rd.GetInt32("LagerbereichID"));
				}
				ArrayList ret = new ArrayList();
				foreach (int b in ids)
					ret.Add(new LagerBereich(user, b));
				return ret;
			}
		}
	
		/// <summary>The location's standard area (its first area if none is marked standard).</summary>
		public LagerBereich DefaultBereich
		{
			get
			{
				ArrayList bereiche = LagerBereiche;
				return bereiche.Count == 0 ? null : (LagerBereich)bereiche[0];
			}
		}

		/// <summary>The area of customer-supplied material (created if there is none).</summary>
		public static LagerBereich GetKundenbeistellLager(User user)
		{
			return LagerBereich.GetOderAnlegen(LagerTyp.Kundenbeistelllager, false);
		}
}
}
