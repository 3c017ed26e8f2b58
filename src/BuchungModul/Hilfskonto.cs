/*
 * Holds one auxiliary account line in memory, with no database access of its own: an account, an
 * amount with its side, text, cost objects and a tax key. Betrag is read as net or gross according
 * to BruttoNetto. NettoBetrag and BruttoBetrag derive the other form from it using the tax key's
 * rate.
 */
namespace BuchungModul
{
	using WindowsControlLibrary;
	using FiBuModul;


	public class Hilfskonto
	{
		private int id;
		private IKontoInterface konto;
		private string bezeichnung;
		private decimal betrag;
		/// <summary>
		/// Starts as Netto, so until it is changed NettoBetrag returns Betrag unchanged and only
		/// BruttoBetrag is computed.
		/// </summary>
		private BruttoNetto bruttoNetto = BruttoNetto.Netto;
		private string buchungText;
		private Kostenstelle kostenträger;
		private Kostenstelle kostenstelle;
		private KontoSeite kontoSeite;
		private Steuerschlüssel aktSteuerschlüssel;

		public IKontoInterface Konto
		{
			get
			{
				return konto;
			}
			set
			{
				konto=value;
			}
		}

		public int ID
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		private string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				bezeichnung = value;
			}
		}

		public decimal Betrag
		{
			get
			{
				return betrag;
			}
			set
			{
				betrag = value;
			}
		}

		public decimal NettoBetrag
		{
			get
			{
				// Without a tax key the rate passed to FMath is 0; the result is rounded through
				// FMath.Round.
				return  BruttoNetto == BruttoNetto.Netto ? Betrag : FMath.Round(FMath.BruttoSteuernAbschlagen(Betrag, Steuerschlüssel == null ? 0 : Steuerschlüssel.Steuersatz));
			}
		}

		public BruttoNetto BruttoNetto
		{
			get
			{
				return bruttoNetto;
			}
			set
			{
				bruttoNetto = value;
			}
		}

		public decimal BruttoBetrag
		{
			get
			{
				return BruttoNetto == BruttoNetto.Brutto ? Betrag : FMath.Round(FMath.NettoSteuernAufschlagen(Betrag, Steuerschlüssel == null ? 0 : Steuerschlüssel.Steuersatz));
			}
		}

		public KontoSeite KontoSeite
		{
			get
			{
				return kontoSeite;
			}
			set
			{
				kontoSeite = value;
			}
		}

		public Steuerschlüssel Steuerschlüssel
		{
			get
			{
				return aktSteuerschlüssel;
			}
			set
			{
				aktSteuerschlüssel = value;
			}
		}

		public string BuchungText
		{
			get
			{
				return buchungText;
			}
			set
			{
				buchungText = value;
			}
		}

		public Kostenstelle Kostenstelle
		{
			get
			{
				return kostenstelle;
			}
			set
			{
				kostenstelle = value;
			}
		}

		public Kostenstelle Kostenträger
		{
			get
			{
				return kostenträger;
			}
			set
			{
				kostenträger = value;
			}
		}
	}
}
