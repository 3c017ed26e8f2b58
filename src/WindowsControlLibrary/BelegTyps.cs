namespace WindowsControlLibrary
{
	/// <summary>
	/// Kinds of incoming documents kept in table einkaufbeleg (column BelegTyp) that must be posted
	/// before a period is closed; Eingangsrechnung and Gutschrift share BelegeModul.BelegTyp's numbers.
	/// </summary>
	public enum BelegTyps
	{
		Gutschrift = 7,
		Eingangsrechnung = 0x60000005,
		Bareinkauf = 20,
		Tagesgeldanlage = 21
	}
}
