using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>
	/// A delivery address of a document (table bestellunglieferanschriften, which the lines'
	/// LieferanschriftID names): the address, its contact and partner, and the customer's plant and
	/// unloading point it stands for in VDA call-offs.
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
			foreach (Lieferanschrift l in Laden(beleg, "BestellungLieferanschriftenID=@id", id))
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
				"SELECT * FROM bestellunglieferanschriften WHERE " + bedingung + " ORDER BY BestellungLieferanschriftenID", new Parameter("id", id)))
				while (rd.Read())
				{
					zeilen.Add(new int[] { rd.GetInt32("BestellungLieferanschriftenID"), rd.GetInt32("AnschriftID"), rd.GetInt32("AnsprechpartnerID"), rd.GetInt32("KundenID") });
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

		/// <summary>
		/// Stores the delivery address (a new one gets its id), with the three lines it is shown in
		/// (the outsourced-orders report): the name of its partner, else of the customer of a sales
		/// document, else the tenant's (goods bought come to it); street; postcode and town.
		/// </summary>
		public void Save()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			GeschäftspartnerModul.Geschäftspartner empfänger = geschäftspartner ?? (beleg != null && BelegTypen.IsVerkaufbeleg(beleg.BelegTyp) ? beleg.Geschäftspartner : null);
			Parameter[] p = {
				new Parameter("BelegID", beleg == null ? 0 : beleg.ID),
				new Parameter("AnschriftID", anschrift == null ? 0 : anschrift.ID),
				new Parameter("AnsprechpartnerID", Ansprechpartner == null ? 0 : Ansprechpartner.ID),
				new Parameter("KundenID", geschäftspartner == null ? 0 : geschäftspartner.ID),
				new Parameter("aVDAwk", vdaWk),
				new Parameter("aVDAas", vdaAs),
				new Parameter("aBez", empfänger != null ? empfänger.Firmenname : User.Current.Mandant.Firma),
				new Parameter("aBez2", anschrift == null ? "" : anschrift.Straße),
				new Parameter("aBez3", anschrift == null ? "" : (anschrift.PLZ + " " + anschrift.Ort).Trim()) };
			if (id == 0)
				id = db.InsertValues_ID("bestellunglieferanschriften", p);
			else
				db.UpdateValues("bestellunglieferanschriften", "BestellungLieferanschriftenID=" + id, p);
		}
	}
}
