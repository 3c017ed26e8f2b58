namespace BelegeModul
{
	/// <summary>Which positions of a document PositionenNeuNummerieren numbers.</summary>
	public enum PosNummerierungsOptionen
	{
		AllePositionen
	}
}
