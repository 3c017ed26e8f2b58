using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace GeschäftspartnerModul
{
	/// <summary>
	/// A contact person of a customer or supplier (table ansprechpartner).
	/// </summary>
	public class Ansprechpartner : IDatabaseRow
	{
		private int id;
		private string anrede = "";
		private string vorname = "";
		private string nachname = "";
		private string sprache = "";
		private bool standard;

		private Ansprechpartner()
		{
		}

		/// <summary>The contact persons of the partner, in the order entered.</summary>
		public static IList Laden(int kundenID)
		{
			ArrayList liste = new ArrayList();
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM ansprechpartner WHERE KundenID=@id ORDER BY AnsprechpartnerID", new Parameter("id", kundenID)))
			{
				while (rd.Read())
				{
					Ansprechpartner a = new Ansprechpartner();
					a.id = rd.GetInt32("AnsprechpartnerID");
					a.anrede = rd.GetString("aAnrede");
					a.vorname = rd.GetString("aVName");
					a.nachname = rd.GetString("aName");
					a.sprache = rd.GetString("aSprache");
					a.standard = rd.GetBoolean("bStandard");
					a.Lesen(rd);
					liste.Add(a);
				}
			}
			return liste;
		}

		/// <summary>The contact person with this key.</summary>
		public Ansprechpartner(User user, int id)
		{
			using (IDataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM ansprechpartner WHERE AnsprechpartnerID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new FenvitoRecordNotFoundException(Fenvito.Globalization.Sprachtools.Translate("Ansprechpartner {0} nicht gefunden", id));
				this.id = rd.GetInt32("AnsprechpartnerID");
				anrede = rd.GetString("aAnrede");
				vorname = rd.GetString("aVName");
				nachname = rd.GetString("aName");
				sprache = rd.GetString("aSprache");
				standard = rd.GetBoolean("bStandard");
				Lesen(rd);
			}
		}

		/// <summary>Reads the contact person's row again (after others changed it).</summary>
		public void Reload()
		{
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM ansprechpartner WHERE AnsprechpartnerID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					return;
				anrede = rd.GetString("aAnrede");
				vorname = rd.GetString("aVName");
				nachname = rd.GetString("aName");
				sprache = rd.GetString("aSprache");
				standard = rd.GetBoolean("bStandard");
				Lesen(rd);
			}
		}

		/// <summary>Stores the VDA plant/unloading-point code the contact person stands for ("" for none).</summary>
		public void SaveCode(string code)
		{
			User.Current.Datenbankverbindung.UpdateValues("ansprechpartner", "AnsprechpartnerID=" + id, new Parameter("aVDAcode", code ?? ""));
		}

		/// <summary>The display name from its parts; the title only when it is to be shown.</summary>
		public static string GetVollName(string anrede, string vorname, string name, string titel, bool titelAnzeigen)
		{
			string n = anrede + " " + (titelAnzeigen ? titel + " " : "") + vorname + " " + name;
			return System.Text.RegularExpressions.Regex.Replace(n, " +", " ").Trim();
		}

		public string VollName { get { return (anrede + " " + vorname + " " + nachname).Trim(); } }

		public int ID { get { return id; } }

		/// <summary>Salutation, e.g. "Herr", "Frau", "Firma".</summary>
		public string Anrede { get { return anrede; } }

		public string Vorname { get { return vorname; } set { vorname = value; } }

		public string Nachname { get { return nachname; } set { nachname = value; } }

		/// <summary>The language the partner is written to in (e.g. "Deutsch").</summary>
		public string Sprache { get { return sprache; } }

		/// <summary>The contact chosen for documents unless another is picked.</summary>
		public bool Standard { get { return standard; } set { standard = value; } }

		private int kundenID;
		private WindowsControlLibrary.Anschrift anschrift = new WindowsControlLibrary.Anschrift();
		public string FirmBez1 = "";
		public string FirmBez2 = "";
		public string FirmBez3 = "";
		public string Funktion = "";
		public string Telefon = "";
		public string EMail = "";

		public int AnredeID;
		public int TitelID;
		public int SprachID;
		public string Vorw = "";
		public string HandyVorw = "";
		public string Handy = "";
		public string Fax = "";
		public string Notizen = "";
		/// <summary>Which documents and mail go to this contact person.</summary>
		public bool Auftrag, Angebot, Rechnung, Rueckgabe, Lieferschein, Gutschrift, VersandInfo, Mahnung, Post;
		private KategorienListe kategorienListe;

		/// <summary>The categories the contact person is in (table ansprechpartnerkategorienzuordnung).</summary>
		public KategorienListe KategorienListe
		{
			get
			{
				if (kategorienListe == null)
					kategorienListe = new KategorienListe("ansprechpartnerkategorienzuordnung", "AnsprechpartnerID", id);
				return kategorienListe;
			}
		}

		/// <summary>The fields beyond name, salutation and language, from a row of ansprechpartner.</summary>
		private void Lesen(IDataReaderEx rd)
		{
			kundenID = rd.GetInt32("KundenID");
			AnredeID = rd.GetInt32("AnredeID");
			TitelID = rd.GetInt32("TitelID");
			SprachID = rd.GetInt32("SprachID");
			FirmBez1 = rd.GetString("aFirmBez1");
			FirmBez2 = rd.GetString("aFirmBez2");
			FirmBez3 = rd.GetString("aFirmBez3");
			Funktion = rd.GetString("aFunktion");
			Telefon = rd.GetString("aTelefon");
			EMail = rd.GetString("aEmail");
			Vorw = rd.GetString("aVorw");
			HandyVorw = rd.GetString("aHandyVorw");
			Handy = rd.GetString("aHandy");
			Fax = rd.GetString("aFax");
			Notizen = rd.GetString("aNotizen");
			Auftrag = rd.GetBoolean("bAuftrag");
			Angebot = rd.GetBoolean("bAngebot");
			Rechnung = rd.GetBoolean("bRechnung");
			Rueckgabe = rd.GetBoolean("bRueckgabe");
			Lieferschein = rd.GetBoolean("bLieferschein");
			Gutschrift = rd.GetBoolean("bGutschrift");
			VersandInfo = rd.GetBoolean("bVersandInfo");
			Mahnung = rd.GetBoolean("bMahnung");
			Post = rd.GetBoolean("bPost");
			int anschriftID = rd.GetInt32("AnschriftID");
			if (DatensatzToolkit.IsValidID(anschriftID))
				anschrift = new WindowsControlLibrary.Anschrift(anschriftID);
		}

		/// <summary>
		/// The partner's contact person with this first and last name, salutation and title, or
		/// null when he has none.
		/// </summary>
		public static Ansprechpartner Finde(string vorname, string nachname, Geschäftspartner gp, int anredeID, int titelID)
		{
			foreach (Ansprechpartner a in Laden(gp.ID))
				if (a.vorname == vorname && a.nachname == nachname && a.AnredeID == anredeID && a.TitelID == titelID)
					return a;
			return null;
		}

		/// <summary>A new contact person of the business partner.</summary>
		public Ansprechpartner(Geschäftspartner gp) : this(gp.ID)
		{
		}

		/// <summary>A new contact person of the business partner with this ID.</summary>
		public Ansprechpartner(int kundenID)
		{
			this.kundenID = kundenID;
		}

		public WindowsControlLibrary.Anschrift Anschrift { get { return anschrift; } }

		/// <summary>Writes the contact person's row (a new one gets its ID) and its address.</summary>
		public void Save()
		{
			anschrift.Save();
			Parameter[] p = new Parameter[]
			{
				new Parameter("KundenID", kundenID), new Parameter("aAnrede", anrede), new Parameter("aVName", vorname),
				new Parameter("aName", nachname), new Parameter("aSprache", sprache), new Parameter("bStandard", standard),
				new Parameter("aFirmBez1", FirmBez1), new Parameter("aFirmBez2", FirmBez2), new Parameter("aFirmBez3", FirmBez3),
				new Parameter("aFunktion", Funktion), new Parameter("aTelefon", Telefon), new Parameter("aEmail", EMail),
				new Parameter("AnschriftID", anschrift.ID),
				new Parameter("AnredeID", AnredeID), new Parameter("TitelID", TitelID), new Parameter("SprachID", SprachID),
				new Parameter("aVorw", Vorw), new Parameter("aHandyVorw", HandyVorw), new Parameter("aHandy", Handy),
				new Parameter("aFax", Fax), new Parameter("aNotizen", Notizen),
				new Parameter("bAuftrag", Auftrag), new Parameter("bAngebot", Angebot), new Parameter("bRechnung", Rechnung),
				new Parameter("bRueckgabe", Rueckgabe), new Parameter("bLieferschein", Lieferschein), new Parameter("bGutschrift", Gutschrift),
				new Parameter("bVersandInfo", VersandInfo), new Parameter("bMahnung", Mahnung), new Parameter("bPost", Post)
			};
			if (DatensatzToolkit.IsValidID(id))
				User.Current.Datenbankverbindung.UpdateValues("ansprechpartner", "AnsprechpartnerID=" + id, p);
			else
				id = User.Current.Datenbankverbindung.InsertValues_ID("ansprechpartner", p);
			if (kategorienListe != null)
				kategorienListe.Speichern(id);
		}
	}
}
