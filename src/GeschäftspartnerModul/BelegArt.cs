namespace GeschäftspartnerModul
{
	/// <summary>
	/// The kind of document a contact person is picked for (which of the partner's contacts is offered first).
	/// </summary>
	public enum BelegArt
	{
		Neutral = 0,
		Anfrage = 1
	}
}
