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
