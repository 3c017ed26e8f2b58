using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace GeschäftspartnerModul
{
	/// <summary>
	/// A customer or supplier (table kunden; eTyp tells which).
	/// </summary>
	public class Geschäftspartner
	{
		private int id;
		private GeschäftspartnerTyp typ;
		private string nummer = "";
		private string eigeneNummer = "";
		private string firmBez1 = "";
		private string firmBez2 = "";
		private readonly Anschrift anschrift = new Anschrift();

		private Geschäftspartner()
		{
		}

		/// <summary>The partner with this key (kunden.KundenID), or null.</summary>
		public static Geschäftspartner CreateGeschäftspartner(int kundenID)
		{
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM kunden WHERE KundenID=@id", new Parameter("id", kundenID)))
			{
				if (!rd.Read())
					return null;
				Geschäftspartner gp = new Geschäftspartner();
				gp.id = rd.GetInt32("KundenID");
				gp.typ = GeschäftspartnerTyp.GetByID(rd.GetInt32("eTyp"));
				gp.nummer = rd.GetString("Nummer");
				gp.eigeneNummer = rd.GetString("aEigeneNummer");
				gp.firmBez1 = rd.GetString("aFirmBez1");
				gp.firmBez2 = rd.GetString("aFirmBez2");
				gp.anschrift.Straße = rd.GetString("aStrasse");
				gp.anschrift.Postfach = rd.GetString("aPostfach");
				gp.anschrift.PLZ = rd.GetString("aPLZ");
				gp.anschrift.Ort = rd.GetString("aOrt");
				return gp;
			}
		}

		public int ID { get { return id; } }

		public GeschäftspartnerTyp Typ { get { return typ; } }

		/// <summary>The partner's number with us.</summary>
		public string Nummer { get { return nummer; } }

		/// <summary>Our own number with the partner (a supplier's customer number for us).</summary>
		public string EigeneNummer { get { return eigeneNummer; } }

		/// <summary>The two lines of the company name.</summary>
		public string FirmBez1 { get { return firmBez1; } }

		public string FirmBez2 { get { return firmBez2; } }

		/// <summary>The company name, both lines.</summary>
		public string Firmenname { get { return (firmBez1 + " " + firmBez2).Trim(); } }

		public Anschrift Anschrift { get { return anschrift; } }

		/// <summary>Writes name and address back to the partner's row.</summary>
		public void Save()
		{
			User.Current.Datenbankverbindung.UpdateValues("kunden", "KundenID=" + id,
				new Parameter("aFirmBez1", firmBez1), new Parameter("aFirmBez2", firmBez2),
				new Parameter("aStrasse", anschrift.Straße), new Parameter("aPostfach", anschrift.Postfach),
				new Parameter("aPLZ", anschrift.PLZ), new Parameter("aOrt", anschrift.Ort));
		}

		/// <summary>Releases the user's edit lock of the partner (see DataRowLocker), if he holds one.</summary>
		public void LeaveEditmode()
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM datensatzsperre WHERE aTabelle='kunden' AND DatensatzID=@id AND UserID=@u",
				new Parameter("id", id), new Parameter("u", User.Current.ID));
		}
	}
}
