using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>One stock item with its own serial or batch number (table lagereinzelobjekte).</summary>
	public class LagerEinzelobjekt
	{
		private int id;

		public LagerEinzelobjekt(User user, int id)
		{
			using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx("SELECT * FROM lagereinzelobjekte WHERE LagereinzelobjekteID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new FenvitoRecordNotFoundException();
				Read(rd);
			}
		}

		/// <summary>A new stock item with the article, numbers and quantity of the one given (stored by Save).</summary>
		public LagerEinzelobjekt(LagerEinzelobjekt vorlage)
		{
			VariantenID = vorlage.VariantenID;
			FertigungsauftragpositionID = vorlage.FertigungsauftragpositionID;
			Serial = vorlage.Serial;
			Charge = vorlage.Charge;
			Zeichnungsnummer = vorlage.Zeichnungsnummer;
			Menge = vorlage.Menge;
		}

		/// <summary>A new stock item (stored by Save).</summary>
		public LagerEinzelobjekt()
		{
		}

		private void Read(DataReaderEx rd)
		{
			id = rd.GetInt32("LagereinzelobjekteID");
			VariantenID = rd.GetNullsafeInt("VariantenID");
			FertigungsauftragpositionID = rd.GetNullsafeInt("FapID");
			Serial = rd.GetString("aSerial");
			Charge = rd.GetString("aCharge");
			Zeichnungsnummer = rd.GetString("aZeichnungsnummer");
			Menge = rd.GetDecimal("fpMenge");
			Bezeichnung = rd.GetString("aBezeichnung");
			EinkaufsDatum = rd.GetFenvitoDate("dateEinkauf");
			HerstellungsDatum = rd.GetFenvitoDate("dateHerstellung");
		}

		public int ID { get { return id; } }
		public int VariantenID { get; set; }
		public int FertigungsauftragpositionID { get; set; }
		public string Serial { get; set; } = "";
		public string Charge { get; set; } = "";
		public string Zeichnungsnummer { get; set; } = "";
		public decimal Menge { get; set; }
		public string Bezeichnung { get; private set; } = "";
		/// <summary>When the item was bought, or null.</summary>
		public FenvitoDate EinkaufsDatum { get; private set; }
		/// <summary>When the item was made, or null.</summary>
		public FenvitoDate HerstellungsDatum { get; private set; }

		public void Save()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			Parameter[] ps = new Parameter[]
			{
				new Parameter("VariantenID", VariantenID),
				new Parameter("FapID", FertigungsauftragpositionID),
				new Parameter("aSerial", Serial ?? ""),
				new Parameter("aCharge", Charge ?? ""),
				new Parameter("aZeichnungsnummer", Zeichnungsnummer ?? ""),
				new Parameter("fpMenge", Menge)
			};
			if (id == 0)
				id = db.InsertValues_ID("lagereinzelobjekte", ps);
			else
				db.UpdateValues("lagereinzelobjekte", "LagereinzelobjekteID=" + id, ps);
		}

		/// <summary>The stock items tied to an order position.</summary>
		public static LagerEinzelobjekt[] GetLagereinzelobjekteByFAP(int fapID)
		{
			ArrayList al = new ArrayList();
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM lagereinzelobjekte WHERE FapID=@f", new Parameter("f", fapID)))
			{
				while (rd.Read())
				{
					LagerEinzelobjekt leo = new LagerEinzelobjekt();
					leo.Read(rd);
					al.Add(leo);
				}
			}
			return (LagerEinzelobjekt[])al.ToArray(typeof(LagerEinzelobjekt));
		}

		/// <summary>
		/// The other items of the same article variant and batch (items still in stock for
		/// LEOTyp.LagerEinzelobjekt), e.g. to return material into.
		/// </summary>
		public static System.Collections.Generic.List<LagerEinzelobjekt> GetVerwandteLagereinzelobjekte(LagerEinzelobjekt leo, LEOTyp typ)
		{
			System.Collections.Generic.List<LagerEinzelobjekt> liste = new System.Collections.Generic.List<LagerEinzelobjekt>();
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM lagereinzelobjekte WHERE VariantenID=@v AND aCharge=@c AND LagereinzelobjekteID<>@id AND fpMenge>0",
				new Parameter("v", leo.VariantenID), new Parameter("c", leo.Charge ?? ""), new Parameter("id", leo.ID)))
			{
				while (rd.Read())
				{
					LagerEinzelobjekt l = new LagerEinzelobjekt();
					l.Read(rd);
					liste.Add(l);
				}
			}
			return liste;
		}

		/// <summary>The serial numbers of an article variant's items still in stock.</summary>
		public static System.Collections.Generic.List<string> GetEingelagerteSeriennummern(int variantenID)
		{
			System.Collections.Generic.List<string> liste = new System.Collections.Generic.List<string>();
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aSerial FROM lagereinzelobjekte WHERE VariantenID=@v AND fpMenge>0 AND aSerial<>''", new Parameter("v", variantenID)))
			{
				while (rd.Read())
					liste.Add(rd.GetString("aSerial"));
			}
			return liste;
		}

		/// <summary>Deletes the stock items with no quantity left that no order position holds.</summary>
		public static void LöscheUnbenutzteObjekte()
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM lagereinzelobjekte WHERE fpMenge=0 AND (FapID IS NULL OR FapID=0)");
		}
	}
}
