using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>
	/// A delivery address of a document (table lieferanschrift): the address, its contact and
	/// partner, and the customer's plant and unloading point it stands for in VDA call-offs.
	/// </summary>
	public class Lieferanschrift
	{
		private int id;
		private readonly IBeleg beleg;
		private readonly Anschrift anschrift;
		private GeschäftspartnerModul.Geschäftspartner geschäftspartner;
		private string vdaWk = "";
		private string vdaAs = "";

		public Lieferanschrift(IBeleg beleg, Anschrift anschrift)
		{
			this.beleg = beleg;
			this.anschrift = anschrift;
		}

		/// <summary>The stored delivery address with this key, or null.</summary>
		public static Lieferanschrift Laden(IBeleg beleg, int id)
		{
			foreach (Lieferanschrift l in Laden(beleg, "LieferanschriftID=@id", id))
				return l;
			return null;
		}

		/// <summary>The delivery addresses stored for the document.</summary>
		public static System.Collections.Generic.List<Lieferanschrift> LadeAlle(IBeleg beleg)
		{
			return Laden(beleg, "BelegID=@id", beleg.ID);
		}

		private static System.Collections.Generic.List<Lieferanschrift> Laden(IBeleg beleg, string bedingung, int id)
		{
			System.Collections.Generic.List<Lieferanschrift> liste = new System.Collections.Generic.List<Lieferanschrift>();
			System.Collections.Generic.List<int[]> zeilen = new System.Collections.Generic.List<int[]>();
			System.Collections.Generic.List<string[]> codes = new System.Collections.Generic.List<string[]>();
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM lieferanschrift WHERE " + bedingung + " ORDER BY LieferanschriftID", new Parameter("id", id)))
				while (rd.Read())
				{
					zeilen.Add(new int[] { rd.GetInt32("LieferanschriftID"), rd.GetInt32("AnschriftID"), rd.GetInt32("AnsprechpartnerID"), rd.GetInt32("KundenID") });
					codes.Add(new string[] { rd.GetString("aVDAwk"), rd.GetString("aVDAas") });
				}
			for (int i = 0; i < zeilen.Count; i++)
			{
				int[] z = zeilen[i];
				Lieferanschrift l = new Lieferanschrift(beleg, DatensatzToolkit.IsValidID(z[1]) ? new Anschrift(z[1]) : null);
				l.id = z[0];
				if (DatensatzToolkit.IsValidID(z[2]))
					l.Ansprechpartner = new GeschäftspartnerModul.Ansprechpartner(User.Current, z[2]);
				if (DatensatzToolkit.IsValidID(z[3]))
					l.geschäftspartner = GeschäftspartnerModul.Geschäftspartner.CreateGeschäftspartner(z[3]);
				l.VDAwk = codes[i][0];
				l.VDAas = codes[i][1];
				liste.Add(l);
			}
			return liste;
		}

		public int ID
		{
			get { return id; }
		}

		public IBeleg Beleg
		{
			get { return beleg; }
		}

		public Anschrift Anschrift
		{
			get { return anschrift; }
		}

		public GeschäftspartnerModul.Ansprechpartner Ansprechpartner { get; set; }

		public GeschäftspartnerModul.Geschäftspartner Geschäftspartner
		{
			get { return geschäftspartner; }
		}

		/// <summary>The customer's plant (VDA "Werk Kunde").</summary>
		public string VDAwk
		{
			get { return vdaWk; }
			set { vdaWk = value ?? ""; }
		}

		/// <summary>The customer's unloading point (VDA "Abladestelle").</summary>
		public string VDAas
		{
			get { return vdaAs; }
			set { vdaAs = value ?? ""; }
		}

		/// <param name="anschriftÜbernehmen">The partner's address is taken over as well (not done here: the address is given).</param>
		public void SetGeschäftspartner(GeschäftspartnerModul.Geschäftspartner gp, bool anschriftÜbernehmen)
		{
			geschäftspartner = gp;
		}

		/// <summary>Stores the delivery address (a new one gets its id).</summary>
		public void Save()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			Parameter[] p = {
				new Parameter("BelegID", beleg == null ? 0 : beleg.ID),
				new Parameter("AnschriftID", anschrift == null ? 0 : anschrift.ID),
				new Parameter("AnsprechpartnerID", Ansprechpartner == null ? 0 : Ansprechpartner.ID),
				new Parameter("KundenID", geschäftspartner == null ? 0 : geschäftspartner.ID),
				new Parameter("aVDAwk", vdaWk),
				new Parameter("aVDAas", vdaAs) };
			if (id == 0)
				id = db.InsertValues_ID("lieferanschrift", p);
			else
				db.UpdateValues("lieferanschrift", "LieferanschriftID=" + id, p);
		}
	}
}
