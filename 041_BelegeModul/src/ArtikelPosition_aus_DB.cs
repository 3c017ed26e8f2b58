using Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul;

namespace BelegeModul
{
	/// <summary>
	/// A stored line of a document (table einkaufartikelpositionen): quantity and unit price, the
	/// general-ledger account and tax key it is booked with, cost centre and cost unit.
	/// </summary>
	public class ArtikelPosition_aus_DB : IArtikelPosition
	{
		private readonly User user;
		private readonly IBeleg beleg;
		private int id;
		private int sachkontoID;
		private int steuerschlüsselID;
		private int kostenstelleID;
		private int kostenträgerID;
		private decimal menge;
		private decimal einzelPreis;
		private decimal ekp;
		private string belegPositionsNummer = "";

		public ArtikelPosition_aus_DB(User user, IBeleg beleg, int id)
		{
			this.user = user;
			this.beleg = beleg;
			this.id = id;
			using (IDataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM einkaufartikelpositionen WHERE EinkaufArtikelPositionenID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new FenvitoRecordNotFoundException(Fenvito.Globalization.Sprachtools.Translate("Position {0} nicht gefunden", id));
				sachkontoID = rd.GetInt32("SachkontoID");
				steuerschlüsselID = rd.GetInt32("SteuerschluesselID");
				kostenstelleID = rd.GetInt32("KostenstelleID");
				kostenträgerID = rd.GetInt32("KostentraegerID");
				menge = rd.GetDecimal("fpMenge");
				einzelPreis = rd.GetDecimal("fpEinzelPreis");
				ekp = rd.GetDecimal("fpEKP");
				belegPositionsNummer = rd.GetString("aBelegPositionsNummer");
			}
		}

		/// <summary>A stored copy of another line, in the document given.</summary>
		public ArtikelPosition_aus_DB(User user, IBeleg beleg, IArtikelPosition quelle)
		{
			this.user = user;
			this.beleg = beleg;
			ArtikelPosition_aus_DB q = quelle as ArtikelPosition_aus_DB;
			if (q != null)
			{
				sachkontoID = q.sachkontoID;
				steuerschlüsselID = q.steuerschlüsselID;
				kostenstelleID = q.kostenstelleID;
				kostenträgerID = q.kostenträgerID;
				menge = q.menge;
			}
			einzelPreis = quelle.EinzelPreis;
			ekp = quelle.EKP;
			id = user.Datenbankverbindung.InsertValues_ID("einkaufartikelpositionen", new Parameter("BelegID", beleg.ID));
			Save();
		}

		public IBeleg Beleg { get { return beleg; } }

		/// <summary>The line's number as shown on the document.</summary>
		public string BelegPositionsNummer { get { return belegPositionsNummer; } }

		public IKontoInterface FiBuKonto
		{
			get { return DatensatzToolkit.IsValidID(sachkontoID) ? KontoFactory.CreateKonto(sachkontoID, KontoArt.Sachkonto) : null; }
		}

		public Steuerschlüssel Steuerschlüssel
		{
			get { return DatensatzToolkit.IsValidID(steuerschlüsselID) ? new Steuerschlüssel(user, steuerschlüsselID) : null; }
		}

		public Kostenstelle Kostenstelle
		{
			get { return DatensatzToolkit.IsValidID(kostenstelleID) ? new Kostenstelle(user, kostenstelleID) : null; }
		}

		public Kostenstelle Kostenträger
		{
			get { return DatensatzToolkit.IsValidID(kostenträgerID) ? new Kostenstelle(user, kostenträgerID) : null; }
		}

		/// <summary>Quantity times unit price, rounded to cents.</summary>
		public decimal GesamtPreisNetto { get { return FMath.Round(menge * einzelPreis); } }

		public decimal GesamtPreisBrutto
		{
			get
			{
				Steuerschlüssel st = Steuerschlüssel;
				return st == null ? GesamtPreisNetto : FMath.Round(FMath.NettoSteuernAufschlagen(GesamtPreisNetto, st.Steuersatz));
			}
		}

		public decimal EinzelPreis { get { return einzelPreis; } set { einzelPreis = value; } }

		public decimal EKP { get { return ekp; } set { ekp = value; } }

		public void Save()
		{
			user.Datenbankverbindung.UpdateValues("einkaufartikelpositionen", "EinkaufArtikelPositionenID=" + id,
				new Parameter("SachkontoID", DB_Connection.NullsafeInt(sachkontoID)),
				new Parameter("SteuerschluesselID", DB_Connection.NullsafeInt(steuerschlüsselID)),
				new Parameter("KostenstelleID", DB_Connection.NullsafeInt(kostenstelleID)),
				new Parameter("KostentraegerID", DB_Connection.NullsafeInt(kostenträgerID)),
				new Parameter("fpMenge", menge), new Parameter("fpEinzelPreis", einzelPreis), new Parameter("fpEKP", ekp));
		}
	}
}
