namespace WindowsControlLibrary.Interface
{
	/// <summary>A contact entry (MarketingModul.Kontakt) as other modules read it.</summary>
	public interface IKontakt
	{
		FenvitoDate Date { get; }
		string Uhrzeit { get; }
		string Kontaktart { get; }
		string Betreff { get; }
		string Bemerkungen { get; }
	}
}
