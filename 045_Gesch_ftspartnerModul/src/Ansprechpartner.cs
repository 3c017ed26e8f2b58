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
		private int sprachID;
		private string firmBez1 = "";
		private string firmBez2 = "";
		private string email = "";
		private Anschrift anschrift = new Anschrift();

		private Ansprechpartner()
		{
		}

		/// <summary>The contact person with this key.</summary>
		public Ansprechpartner(User user, int id)
		{
			using (IDataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM ansprechpartner WHERE AnsprechpartnerID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new FenvitoRecordNotFoundException(Fenvito.Globalization.Sprachtools.Translate("Ansprechpartner {0} nicht gefunden", id));
				Lesen(rd);
			}
		}

		private void Lesen(IDataReaderEx rd)
		{
			id = rd.GetInt32("AnsprechpartnerID");
			anrede = rd.GetString("aAnrede");
			vorname = rd.GetString("aVorname");
			nachname = rd.GetString("aNachname");
			sprache = rd.GetString("aSprache");
			standard = rd.GetBoolean("bStandard");
			sprachID = rd.GetInt32("SprachID");
			firmBez1 = rd.GetString("aFirmBez1");
			firmBez2 = rd.GetString("aFirmBez2");
			email = rd.GetString("aEmail");
			if (DatensatzToolkit.IsValidID(rd.GetInt32("AnschriftID")))
				anschrift = new Anschrift(rd.GetInt32("AnschriftID"));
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
					a.Lesen(rd);
					liste.Add(a);
				}
			}
			return liste;
		}

		public int ID { get { return id; } }

		/// <summary>Salutation, e.g. "Herr", "Frau", "Firma".</summary>
		public string Anrede { get { return anrede; } }

		public string Vorname { get { return vorname; } }

		public string Nachname { get { return nachname; } }

		/// <summary>The language the partner is written to in (e.g. "Deutsch").</summary>
		public string Sprache { get { return sprache; } }

		/// <summary>The contact chosen for documents unless another is picked.</summary>
		public bool Standard { get { return standard; } }

		/// <summary>The language key of the letters to this contact (0: the tenant's).</summary>
		public int SprachID { get { return sprachID; } }

		/// <summary>The company lines the contact is written to under.</summary>
		public string FirmBez1 { get { return firmBez1; } }

		public string FirmBez2 { get { return firmBez2; } }

		public string EMail { get { return email; } }

		/// <summary>Salutation, first and last name.</summary>
		public string VollName { get { return (anrede + " " + vorname + " " + nachname).Trim(); } }

		public Anschrift Anschrift { get { return anschrift; } }
	}
}
