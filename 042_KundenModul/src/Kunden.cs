using System.Collections;
using Benutzerverwaltung;
using GeschäftspartnerModul;
using WindowsControlLibrary;

namespace KundenModul
{
	/// <summary>
	/// A customer (or supplier) of table kunden, with its address (table anschrift), its
	/// categories and its contact persons. Its fields can be changed and saved under the edit lock.
	/// </summary>
	public class Kunden
	{
		private readonly int id;
		private readonly int nummer;
		private readonly Anschrift anschrift;
		private readonly KategorienListe kategorienListe;
		private readonly IList ansprechpartner;
		private readonly DataRowLocker locker;

		/// <summary>Loads the customer with this key (kunden.KundenID).</summary>
		public Kunden(int id)
		{
			this.id = id;
			DB_Connection db = User.Current.Datenbankverbindung;
			int anschriftID;
			using (DataReaderEx rd = db.getResultReaderEx("SELECT * FROM kunden WHERE KundenID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new FenvitoIllegalOperationException(Fenvito.Globalization.Sprachtools.Translate("Kunde {0} nicht gefunden", id));
				nummer = rd.GetInt32("Nummer");
				FirmBez1 = rd.GetString("aFirm1");
				FirmBez2 = rd.GetString("aFirm2");
				TelefonVorw = rd.GetString("aTelefonVorw");
				Telefon = rd.GetString("aTelefon");
				FaxVorw = rd.GetString("aFaxVorw");
				Fax = rd.GetString("aFax");
				Email = rd.GetString("aEmail");
				Web = rd.GetString("aWeb");
				anschriftID = rd.GetNullsafeInt("AnschriftID");
			}
			anschrift = DatensatzToolkit.IsValidID(anschriftID) ? new Anschrift(anschriftID) : new Anschrift();
			kategorienListe = new KategorienListe("kundenkategorienzuordnung", "KundenID", id);
			ansprechpartner = GeschäftspartnerModul.Ansprechpartner.Laden(id);
			locker = new DataRowLocker(User.Current, "kunden", "KundenID", id);
		}

		public int ID { get { return id; } }

		public int Nummer { get { return nummer; } }

		public string FirmBez1 { get; set; }

		public string FirmBez2 { get; set; }

		public string TelefonVorw { get; set; }

		public string Telefon { get; set; }

		public string FaxVorw { get; set; }

		public string Fax { get; set; }

		public string Email { get; set; }

		public string Web { get; set; }

		public Anschrift Anschrift { get { return anschrift; } }

		/// <summary>The categories the customer is in (table kundenkategorienzuordnung).</summary>
		public KategorienListe KategorienListe { get { return kategorienListe; } }

		/// <summary>The customer's contact persons.</summary>
		public IList Ansprechpartner { get { return ansprechpartner; } }

		/// <summary>Takes the edit lock of the customer.</summary>
		public bool QueryEditmode()
		{
			return locker.QueryEditmode();
		}

		public void LeaveEditmode()
		{
			locker.LeaveEditmode();
		}

		/// <summary>Writes the customer's fields and its address.</summary>
		public void Save()
		{
			anschrift.Save();
			User.Current.Datenbankverbindung.UpdateValues("kunden", "KundenID=" + id,
				new Parameter("aFirm1", FirmBez1), new Parameter("aFirm2", FirmBez2),
				new Parameter("aTelefonVorw", TelefonVorw), new Parameter("aTelefon", Telefon),
				new Parameter("aFaxVorw", FaxVorw), new Parameter("aFax", Fax),
				new Parameter("aEmail", Email), new Parameter("aWeb", Web),
				new Parameter("AnschriftID", anschrift.ID));
		}

		/// <summary>Deletes the customer with its category links and contact persons.</summary>
		public void Delete()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			db.nonquery("DELETE FROM kundenkategorienzuordnung WHERE KundenID=@id", new Parameter("id", id));
			db.nonquery("DELETE FROM ansprechpartner WHERE KundenID=@id", new Parameter("id", id));
			db.nonquery("DELETE FROM kunden WHERE KundenID=@id", new Parameter("id", id));
			if (DatensatzToolkit.IsValidID(anschrift.ID))
				db.nonquery("DELETE FROM anschrift WHERE AnschriftID=@id", new Parameter("id", anschrift.ID));
		}
	}
}
