using System;
using System.Collections.Generic;
using ArtikelModul;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>
	/// One planned stock movement (table lagerplanung): goods an order will produce, or stock
	/// reserved for an order's material position. The reserved quantities of a variant are summed
	/// into its committed stock (varianten.fpVerfuegt).
	/// </summary>
	public class Lagerplanung
	{
		private int id;
		private int variantenID;
		private Artikel artikel;
		private int lagerPlatzID;
		private LagerPlatz lagerPlatz;

		public Lagerplanung()
		{
		}

		/// <summary>Set while a view reads many plans in a row (the plans are read from the table each time all the same).</summary>
		public static bool CacheDataFromDB { get; set; }

		/// <summary>
		/// The stored entry with this ID; with no such row (an order that has none asks with ID 0)
		/// the entry stays empty and unsaved, and Delete does nothing.
		/// </summary>
		public Lagerplanung(int id)
		{
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM lagerplanung WHERE LagerplanungID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					return;
				this.id = id;
				variantenID = rd.GetNullsafeInt("VariantenID");
				lagerPlatzID = rd.GetNullsafeInt("LagerplatzID");
				Menge = rd.GetDecimal("fpMenge");
				Priorität = rd.GetNullsafeInt("iPrioritaet");
				if (!rd.IsDBNull("dateTermin"))
					Termin = rd.GetDateTime("dateTermin");
				if (!rd.IsDBNull("dateErstellt"))
					Erstellt = rd.GetDateTime("dateErstellt");
				LagerplanungsTyp = (LagerplanungsTyp)rd.GetNullsafeInt("ePlanungstyp");
				FertigungsauftragID = rd.GetNullsafeInt("FertigungsauftragID");
				MatPosID = rd.GetNullsafeInt("MatPosID");
				Geschäftspartner = rd.GetString("aGeschaeftspartner");
				Belegnummer = rd.GetString("aBelegnummer");
			}
		}

		public static Lagerplanung Load(int id)
		{
			return new Lagerplanung(id);
		}

		public int ID { get { return id; } }

		public Artikel Artikel
		{
			get
			{
				if (artikel == null && variantenID != 0)
					artikel = Artikel.Load(variantenID);
				return artikel;
			}
			set
			{
				artikel = value;
				variantenID = value == null ? 0 : value.VariantenID;
			}
		}

		public LagerPlatz LagerPlatz
		{
			get
			{
				if (lagerPlatz == null && lagerPlatzID != 0)
					lagerPlatz = LagerManager.GetLagerPlatz(User.Current, lagerPlatzID);
				return lagerPlatz;
			}
			set
			{
				lagerPlatz = value;
				lagerPlatzID = value == null ? 0 : value.ID;
			}
		}

		/// <summary>Quantity in the article's sales unit.</summary>
		public decimal Menge { get; set; }
		public int Priorität { get; set; }
		public DateTime Termin { get; set; }
		public DateTime Erstellt { get; set; }
		public LagerplanungsTyp LagerplanungsTyp { get; set; }
		public int FertigungsauftragID { get; set; }
		public int MatPosID { get; set; }
		public string Geschäftspartner { get; set; } = "";
		public string Belegnummer { get; set; } = "";

		public void Save()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			Parameter[] ps = new Parameter[]
			{
				new Parameter("VariantenID", variantenID),
				new Parameter("LagerplatzID", lagerPlatzID),
				new Parameter("fpMenge", Menge),
				new Parameter("iPrioritaet", Priorität),
				new Parameter("dateTermin", Termin == DateTime.MinValue ? (object)DBNull.Value : Termin),
				new Parameter("dateErstellt", Erstellt == DateTime.MinValue ? db.GetDateTime() : Erstellt),
				new Parameter("ePlanungstyp", (int)LagerplanungsTyp),
				new Parameter("FertigungsauftragID", FertigungsauftragID),
				new Parameter("MatPosID", MatPosID),
				new Parameter("aGeschaeftspartner", Geschäftspartner ?? ""),
				new Parameter("aBelegnummer", Belegnummer ?? "")
			};
			if (id == 0)
				id = db.InsertValues_ID("lagerplanung", ps);
			else
				db.UpdateValues("lagerplanung", "LagerplanungID=" + id, ps);
			UpdateLagervariante(variantenID);
		}

		public void Delete()
		{
			if (id == 0)
				return;
			User.Current.Datenbankverbindung.DeleteRow("lagerplanung", "LagerplanungID=" + id);
			id = 0;
			UpdateLagervariante(variantenID);
		}

		/// <summary>Deletes the given entries.</summary>
		public static void DeleteMultipleDatasets(List<Lagerplanung> liste)
		{
			foreach (Lagerplanung l in liste)
				l.Delete();
		}

		/// <summary>Sums the reserved quantities of the variant into its committed stock.</summary>
		public static void UpdateLagervariante(int variantenID)
		{
			User.Current.Datenbankverbindung.nonquery(
				"UPDATE varianten SET fpVerfuegt=(SELECT IFNULL(SUM(fpMenge),0) FROM lagerplanung WHERE VariantenID=@v AND ePlanungstyp=@t) WHERE VariantenID=@v",
				new Parameter("v", variantenID), new Parameter("t", (int)LagerplanungsTyp.Reserviert));
		}

		/// <summary>
		/// Stock of the variant on the place less what is reserved there up to the date with a
		/// priority up to the one given; with eigeneReservierungFrei the reservation reservID
		/// counts as available (the stock is kept per place, not per customer, so kundenIDs narrow
		/// nothing).
		/// </summary>
		public static decimal VerfügbarerLagerbestandAnDatum(int variantenID, LagerPlatz lagerPlatz, DateTime datum, int priorität, bool eigeneReservierungFrei, int reservID, int[] kundenIDs)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			int platzID = lagerPlatz == null ? 0 : lagerPlatz.ID;
			decimal bestand = Convert.ToDecimal(db.gettext("SELECT IFNULL(SUM(fpMenge),0) FROM lagerplatz WHERE ArtikelID=@v AND LagerplatzID=@p",
				new Parameter("v", variantenID), new Parameter("p", platzID)));
			decimal reserviert = Convert.ToDecimal(db.gettext("SELECT IFNULL(SUM(fpMenge),0) FROM lagerplanung WHERE VariantenID=@v AND LagerplatzID=@p AND ePlanungstyp=@t AND (dateTermin IS NULL OR dateTermin<=@d) AND iPrioritaet<=@prio AND LagerplanungID<>@r",
				new Parameter("v", variantenID), new Parameter("p", platzID), new Parameter("t", (int)LagerplanungsTyp.Reserviert), new Parameter("d", datum),
				new Parameter("prio", priorität), new Parameter("r", eigeneReservierungFrei ? reservID : 0)));
			return bestand - reserviert;
		}

		/// <summary>The reservations of the article for the order position (through its withdrawal proposals), newest first.</summary>
		public static List<Lagerplanung> LoadLagerplanungen(int artikelID, int fapID)
		{
			List<int> ids = new List<int>();
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT DISTINCT lp.LagerplanungID FROM lagerplanung lp JOIN entnahmevorschlag ev ON ev.reservID=lp.LagerplanungID WHERE lp.VariantenID=@a AND ev.FAPID=@f AND lp.ePlanungstyp=@t ORDER BY lp.LagerplanungID DESC",
				new Parameter("a", artikelID), new Parameter("f", fapID), new Parameter("t", (int)LagerplanungsTyp.Reserviert)))
			{
				while (rd.Read())
					ids.Add(rd.GetInt32("LagerplanungID"));
			}
			List<Lagerplanung> ret = new List<Lagerplanung>();
			foreach (int id in ids)
				ret.Add(new Lagerplanung(id));
			return ret;
		}

		/// <summary>Stock of the variant on the place.</summary>
		public static decimal Bestand(int variantenID, LagerPlatz lagerPlatz)
		{
			return Convert.ToDecimal(User.Current.Datenbankverbindung.gettext("SELECT IFNULL(SUM(fpMenge),0) FROM lagerplatz WHERE ArtikelID=@v AND LagerplatzID=@p",
				new Parameter("v", variantenID), new Parameter("p", lagerPlatz == null ? 0 : lagerPlatz.ID)));
		}

		/// <summary>Stock of the variant on the place less what is reserved there up to the date.</summary>
		public static decimal VerfügbarerLagerbestandAnDatum(int variantenID, int lagerPlatzID, DateTime datum)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			decimal bestand = Convert.ToDecimal(db.gettext("SELECT IFNULL(SUM(fpMenge),0) FROM lagerplatz WHERE ArtikelID=@v AND LagerplatzID=@p",
				new Parameter("v", variantenID), new Parameter("p", lagerPlatzID)));
			decimal reserviert = Convert.ToDecimal(db.gettext("SELECT IFNULL(SUM(fpMenge),0) FROM lagerplanung WHERE VariantenID=@v AND LagerplatzID=@p AND ePlanungstyp=@t AND dateTermin<=@d",
				new Parameter("v", variantenID), new Parameter("p", lagerPlatzID), new Parameter("t", (int)LagerplanungsTyp.Reserviert), new Parameter("d", datum)));
			return bestand - reserviert;
		}
	}
}
