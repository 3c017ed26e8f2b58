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

		public string Vorname { get { return vorname; } }

		public string Nachname { get { return nachname; } }

		/// <summary>The language the partner is written to in (e.g. "Deutsch").</summary>
		public string Sprache { get { return sprache; } }

		/// <summary>The contact chosen for documents unless another is picked.</summary>
		public bool Standard { get { return standard; } }
	}
}
