namespace BelegeModul
{
	/// <summary>What a document search offers for the manual control centre: all documents, or those to plan (offers and orders).</summary>
	public enum LEFsuchmodus
	{
		Keiner,
		Planung
	}
}
