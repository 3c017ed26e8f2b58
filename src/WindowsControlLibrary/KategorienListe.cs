using System.Collections.Generic;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The categories (table kategorien) a record is assigned to through an assignment table
	/// (e.g. kundenkategorienzuordnung: KundenID, KategorienID).
	/// </summary>
	public class KategorienListe
	{
		public readonly List<Kategorie> Items = new List<Kategorie>();

		private readonly string zuordnung;
		private readonly string schlüssel;
		private readonly List<Kategorie> neu = new List<Kategorie>();

		/// <summary>Puts the record into the category with this ID (stored by Speichern).</summary>
		public void Add(int kategorienID, string bezeichnung)
		{
			foreach (Kategorie k in Items)
				if (k.ID == kategorienID)
					return;
			Kategorie kat = new Kategorie(kategorienID, bezeichnung, 0, 0, 0);
			Items.Add(kat);
			neu.Add(kat);
		}

		/// <summary>Stores the categories added since loading for the record with this ID.</summary>
		public void Speichern(int id)
		{
			foreach (Kategorie k in neu)
				User.Current.Datenbankverbindung.InsertValues(zuordnung, new Parameter(schlüssel, id), new Parameter("KategorienID", k.ID));
			neu.Clear();
		}

		/// <summary>The categories of the tree assigned to the record (key column schlüssel = id).</summary>
		public KategorienListe(User user, int id, string zuordnung, string schlüssel, KategorienTyp typ) : this(zuordnung, schlüssel, id)
		{
		}

		/// <summary>Loads the categories assigned to the record <paramref name="id"/>.</summary>
		public KategorienListe(string zuordnung, string schlüssel, int id)
		{
			this.zuordnung = zuordnung;
			this.schlüssel = schlüssel;
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT k.KategorienID, k.aBezeichnung, k.lft, k.rgt, k.root FROM " + zuordnung + " z JOIN kategorien k ON k.KategorienID = z.KategorienID WHERE z."
				+ schlüssel + " = @id ORDER BY k.lft", new Parameter("id", id)))
			{
				while (rd.Read())
					Items.Add(new Kategorie(rd.GetInt32("KategorienID"), rd.GetString("aBezeichnung"),
						rd.GetInt32("lft"), rd.GetInt32("rgt"), rd.GetInt32("root")));
			}
		}
	}
}
