namespace BelegeModul
{
	/// <summary>Which fields a document search compares its search text with.</summary>
	public enum Suchart
	{
		/// <summary>The document number and the partner's name.</summary>
		AlleFelder
	}
}
