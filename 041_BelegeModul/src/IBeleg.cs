using System.Collections;
using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>
	/// A sales or purchase document: header, partner, amounts and tax, currency and its lines.
	/// </summary>
	public interface IBeleg : ILockableDatensatz
	{
		BelegTyp BelegTyp { get; }
		string BelegNummer { get; }
		FenvitoDate BelegDatum { get; }
		FenvitoDate Erstellt { get; }
		GeschäftspartnerModul.Geschäftspartner Geschäftspartner { get; }
		FiBuModul.Zahlungsbedingung Zahlungsbedingung { get; }
		/// <summary>The tax keys of the document (three slots, unused ones null).</summary>
		FiBuModul.Steuerschlüssel[] Steuerschlüssel { get; }
		decimal NettoGesamtWert { get; }
		decimal SteuerBetrag { get; }
		decimal BruttoGesamtWert { get; }
		BruttoNetto BruttoNetto { get; }
		WährungsModul.Währung Währung { get; }
		decimal Kurs { get; }
		bool IsFremdwährung { get; set; }
		bool Umgerechnet { get; set; }
		IList ArtikelPositionen { get; }
		bool QueryEditmode();
		void Save();
	}
}
