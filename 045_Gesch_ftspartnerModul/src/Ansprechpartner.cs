using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace GeschäftspartnerModul
{
	/// <summary>
	/// A contact person of a customer or supplier (table ansprechpartner).
	/// </summary>
	public class Ansprechpartner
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
					a.vorname = rd.GetString("aVorname");
					a.nachname = rd.GetString("aNachname");
					a.sprache = rd.GetString("aSprache");
					a.standard = rd.GetBoolean("bStandard");
					liste.Add(a);
				}
			}
			return liste;
		}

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
				new Parameter("KundenID", kundenID), new Parameter("aAnrede", anrede), new Parameter("aVorname", vorname),
				new Parameter("aNachname", nachname), new Parameter("aSprache", sprache), new Parameter("bStandard", standard),
				new Parameter("aFirmBez1", FirmBez1), new Parameter("aFirmBez2", FirmBez2), new Parameter("aFirmBez3", FirmBez3),
				new Parameter("aFunktion", Funktion), new Parameter("aTelefon", Telefon), new Parameter("aEmail", EMail),
				new Parameter("AnschriftID", anschrift.ID)
			};
			if (DatensatzToolkit.IsValidID(id))
				User.Current.Datenbankverbindung.UpdateValues("ansprechpartner", "AnsprechpartnerID=" + id, p);
			else
				id = User.Current.Datenbankverbindung.InsertValues_ID("ansprechpartner", p);
		}
	}
}
