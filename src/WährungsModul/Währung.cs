using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace WährungsModul
{
	/// <summary>
	/// A currency of the tenant (table waehrung): ISO code, short name, name and rate to the
	/// tenant's currency.
	/// </summary>
	public class Währung : IDatensatz
	{
		private int id;
		private string wkz = "";
		private string kurzbez = "";
		private string bezeichnung = "";
		private decimal kurs;

		private Währung()
		{
		}

		/// <summary>The currency with this ISO code (e.g. "EUR"), or null.</summary>
		public static Währung GetByTag(string tag)
		{
			string id = User.Current.Datenbankverbindung.gettext("SELECT WaehrungID FROM waehrung WHERE aWKZ=@t", new Parameter("t", tag));
			return id == null ? null : GetByID(int.Parse(id));
		}

		/// <summary>The currency with this key, or null.</summary>
		public static Währung GetByID(int id)
		{
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM waehrung WHERE WaehrungID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					return null;
				Währung w = new Währung();
				w.id = rd.GetInt32("WaehrungID");
				w.wkz = rd.GetString("aWKZ");
				w.kurzbez = rd.GetString("aKuerzel");
				w.bezeichnung = rd.GetString("aBezeichnung");
				w.kurs = rd.GetDecimal("fpKurs");
				return w;
			}
		}

		public int ID { get { return id; } }

		/// <summary>The ISO code, e.g. "EUR".</summary>
		public string WKZ { get { return wkz; } }

		public string Kurzbez { get { return kurzbez; } }

		public string Bezeichnung { get { return bezeichnung; } }

		public decimal Kurs { get { return kurs; } }

		private bool modified;

		public bool Modified { get { return modified; } }

		/// <summary>Writes the currency's rate and names back to its row.</summary>
		public void Save()
		{
			User.Current.Datenbankverbindung.UpdateValues("waehrung", "WaehrungID=" + id,
				new Parameter("aWKZ", wkz), new Parameter("aKuerzel", kurzbez),
				new Parameter("aBezeichnung", bezeichnung), new Parameter("fpKurs", kurs));
			modified = false;
		}

		/// <summary>The record is not stored yet (it has no key).</summary>
		public bool IsNew { get { return ID == 0; } }

		public void SetModified()
		{
			modified = true;
		}
	}
}
