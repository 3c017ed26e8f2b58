using System.Collections;
using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>
	/// A sales or purchase document: header, partner, amounts and tax, currency and its lines.
	/// </summary>
	public interface IBeleg : ILockableDatensatz
	{
		int ID { get; }
		BelegTyp BelegTyp { get; }
		/// <summary>The number of the document's supplier (its partner; 0: none).</summary>
		int Lieferantennummer { get; }
		/// <summary>The supplier's name as stored on the document.</summary>
		string LieferantenBez { get; }
		string BelegNummer { get; set; }
		string BelegNummer2 { get; set; }
		FenvitoDate BelegDatum { get; set; }
		FenvitoDate Erstellt { get; }
		FenvitoDate FälligkeitsDatum { get; set; }
		/// <summary>The second due date (of the second cash discount).</summary>
		FenvitoDate FälligkeitsDatum2 { get; set; }
		GeschäftspartnerModul.Geschäftspartner Geschäftspartner { get; set; }
		Benutzerverwaltung.User Bearbeiter { get; }
		FiBuModul.Zahlungsbedingung Zahlungsbedingung { get; set; }
		ZahlungsArt Zahlungsart { get; set; }
		/// <summary>The tax keys of the document (three slots, unused ones null).</summary>
		FiBuModul.Steuerschlüssel[] Steuerschlüssel { get; }
		/// <summary>Tax of each key slot.</summary>
		decimal[] SteuerschlüsselSteuerBetrag { get; }
		/// <summary>Net value of each key slot.</summary>
		decimal[] SteuerschlüsselGesamtWert { get; }
		decimal NettoGesamtWert { get; }
		decimal SteuerBetrag { get; }
		decimal BruttoGesamtWert { get; }
		/// <summary>The document's value (net).</summary>
		decimal Gesamtwert { get; }
		decimal Skontobetrag1 { get; }
		decimal Skontobetrag2 { get; }
		decimal ProformarechnungBetrag { get; }
		BruttoNetto BruttoNetto { get; set; }
		WährungsModul.Währung Währung { get; }
		decimal Kurs { get; }
		bool IsFremdwährung { get; set; }
		bool Umgerechnet { get; set; }
		/// <summary>An amount in the document's currency converted into the tenant's, rounded to the places given.</summary>
		decimal Wert_BW2MW(decimal wert, int nachkommastellen, WährungsModul.Währung währung);
		System.Collections.Generic.IList<IArtikelPosition> ArtikelPositionen { get; }
		/// <summary>All positions of the document, in their order; lines added here are stored with the document.</summary>
		System.Collections.Generic.IList<IPosition> Positionen { get; }
		/// <summary>The article line with the ID given (null: none).</summary>
		IArtikelPosition GetArtikelPositionByID(int id);
		/// <summary>The price list (0-5) the document's prices come from.</summary>
		int PreisListe { get; }
		FiBuModul.Kostenstelle DefaultKostenstelle { get; }
		FiBuModul.Kostenstelle DefaultKostenträger { get; }
		/// <summary>The second and third cost centre the document is split over.</summary>
		FiBuModul.Kostenstelle DefaultKostenstelle2 { get; }
		FiBuModul.Kostenstelle DefaultKostenstelle3 { get; }
		/// <summary>The document's representatives (sales agents).</summary>
		Vertreter DefaultVertreter1 { get; }
		Vertreter DefaultVertreter2 { get; }
		/// <summary>Discount on the whole document, in percent.</summary>
		decimal BelegRabatt { get; }
		/// <summary>The document has been printed.</summary>
		bool Ausgedruckt { get; }
		bool Barzahlung { get; set; }
		bool Abgeschlossen { get; set; }
		bool Verbucht { get; set; }
		bool Bezahlt { get; set; }
		decimal BereitsBezahlt { get; set; }
		bool IsDeleted { get; }
		/// <summary>The partner's contact the document is addressed to, or null.</summary>
		GeschäftspartnerModul.Ansprechpartner Ansprechpartner { get; set; }
		/// <summary>The tax key with this key as the document's lines use it.</summary>
		FiBuModul.Steuerschlüssel SteuerschlüsselTest(int steuerschlüsselID);
		bool QueryEditmode();
		/// <summary>Locks the document for editing (the flag is the caller's request to be asked on a lock; the lock is taken either way).</summary>
		bool QueryEditmode(bool nachfragen);
		void Save();
		void Delete();
		/// <summary>Deletes the document (the flag: with its lines, which a document always takes with it here).</summary>
		void Delete(bool mitPositionen);
	}
}
