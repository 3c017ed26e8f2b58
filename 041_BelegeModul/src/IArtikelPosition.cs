namespace BelegeModul
{
	/// <summary>
	/// One line of a document: its prices, the account and tax key it is booked with, and its
	/// cost centre and cost unit.
	/// </summary>
	public interface IArtikelPosition
	{
		IBeleg Beleg { get; }
		FiBuModul.IKontoInterface FiBuKonto { get; }
		FiBuModul.Steuerschlüssel Steuerschlüssel { get; }
		FiBuModul.Kostenstelle Kostenstelle { get; }
		FiBuModul.Kostenstelle Kostenträger { get; }
		decimal GesamtPreisNetto { get; }
		decimal GesamtPreisBrutto { get; }
		decimal EinzelPreis { get; set; }
		decimal EKP { get; set; }
		string BelegPositionsNummer { get; }
		void Save();
	}
}
