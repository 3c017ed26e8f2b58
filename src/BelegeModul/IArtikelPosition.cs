using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>
	/// One line of a document: its article and quantity, prices, the account and tax key it is
	/// booked with, its cost centre and cost unit, its due date and delivery address.
	/// </summary>
	public interface IArtikelPosition : IPosition
	{
		FiBuModul.IKontoInterface FiBuKonto { get; }
		FiBuModul.Steuerschlüssel Steuerschlüssel { get; set; }
		FiBuModul.Kostenstelle Kostenstelle { get; set; }
		FiBuModul.Kostenstelle Kostenträger { get; set; }
		decimal GesamtPreisNetto { get; }
		decimal GesamtPreisBrutto { get; }
		decimal EinzelPreis { get; set; }
		decimal EKP { get; set; }
		string BelegPositionsNummer { get; set; }
		/// <summary>Discount of the line, in percent.</summary>
		decimal Rabatt { get; set; }
		/// <summary>The line counts toward the cash discount.</summary>
		bool Skontierbar { get; set; }
		/// <summary>The quantity the price is for.</summary>
		decimal PreisProMenge { get; set; }
		decimal MaxMenge { get; set; }
		decimal EinheitUmrechnungsFaktor { get; set; }
		string KurzText { get; set; }
		string LangText { get; set; }
		ProjektModul.Projekt Projekt { get; set; }
		/// <summary>The line's number in its document.</summary>
		int BelegPosition { get; set; }
		ArtikelModul.Artikel Artikel { get; set; }
		int ArtikelID { get; }
		string ArtikelNummer { get; set; }
		string ArtikelNummer2 { get; set; }
		string Bezeichnung1 { get; set; }
		string Bezeichnung2 { get; set; }
		string Version { get; set; }
		string Zeichnungsnummer { get; set; }
		decimal Menge { get; set; }
		string Einheit { get; set; }
		FenvitoDate FälligkeitsDatum { get; set; }
		Lieferanschrift Lieferanschrift { get; set; }
		/// <summary>The customer's order number of the line.</summary>
		string Bestellnummer { get; set; }
		/// <summary>The customer's mark and store (VDA "Zeichen Kunde", "Lager Kunde").</summary>
		string ZeichenKunde { get; set; }
		string LagerKunde { get; set; }
		VDA.VDAverwendungsschlüssel VDAverwSchl { get; set; }
		string Notizen { get; set; }
		/// <summary>A mark for the run of one job (not stored).</summary>
		bool Markiert { get; set; }
		/// <summary>The outsourcing assignment's mark of the line (not stored): +1 matches the planned article, +2 already assigned.</summary>
		int FremdleistungFlag { get; set; }
		/// <summary>The supplier catalogue item of the line (null: none).</summary>
		LieferantenkatalogModul.Lieferantenkatalog Lieferantenartikel { get; set; }
		/// <summary>The line was carried over into a following document.</summary>
		bool HatFolgeposition { get; }
		/// <summary>Quantity carried over into invoices.</summary>
		decimal InRechnung { get; }
		/// <summary>Quantity carried over into following documents of any kind.</summary>
		decimal AbgerufeneMenge { get; }
		GeschäftspartnerModul.Geschäftspartner ZugeordneterGeschäftspartner { get; }
		void LagerBebuchen();
		void Delete(bool lagerbuchungenStornieren, bool nachfragen, bool ausBelegEntfernen);
	}
}
